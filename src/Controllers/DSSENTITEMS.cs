/*
 * Declares DSSENTITEMS as a direct subclass of DSMAILLISTBASE. Its only member is a constructor
 * that writes a trace entry, so all of its list behavior comes from its base classes.
 */
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Common.ExceptionHandling.Exceptions;

using Zentevik.GALNENIA.SpeechExec.ErrorProvider;
using Zentevik.GALNENIA.SpeechExec.DpMgr;
using Zentevik.GALNENIA.SpeechExec.DpMgr.Secure;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.ToolbarTools;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

using Zentevik.GALNENIA.SpeechExec.DpMgr.SecureGUI;
using Zentevik.GALNENIA.SpeechExec.DpMgr.SecureGUI.DirectoryControls;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.ExceptionHandling;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.DictController.CustomDod.JobInformation;
using Zentevik.GALNENIA.SpeechExec.UICommon.Properties;
using Zentevik.GALNENIA.SpeechExec.DictController.CustomDod;
using Zentevik.SpeechExec.ErrorProvider;
using Zentevik.SpeechExec.Security;
using Zentevik.SpeechExec.Security.ClearTextPassword;
using Zentevik.GALNENIA.SpeechExec.Shared.AuthDialog;
using Zentevik.GALNENIA.SpeechExec.Security;
using Zentevik.GALNENIA.SpeechExec.Security.ClearTextPassword;
using Zentevik.GALNENIA.SpeechExec.Security.ClearTextPassword.Exceptions;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// Summary description for DSSENTITEMS.
	/// </summary>
	public class DSSENTITEMS : DSMAILLISTBASE
	{
		/// <summary>
		/// Construction runs DSFILELIST, then DSMAILLISTBASE, then this body, in the same order as
		/// DSOUTBOX.
		/// </summary>
		public DSSENTITEMS()
		{
			// Logs under its own class name for both arguments. Trace output can therefore tell a
			// DSSENTITEMS instance apart from a DSOUTBOX one.
			Trace.LogEnter("DSSENTITEMS","DSSENTITEMS");
		}
	}
}
