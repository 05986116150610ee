/*
 * Declares DSOUTBOX, which takes all behavior from DSMAILLISTBASE and DSFILELIST unchanged and
 * adds only a traced constructor. DSSENTITEMS is the other direct subclass of DSMAILLISTBASE shown
 * here, and neither class overrides anything. Here the two differ only in their type, which
 * calling code can test with is or as.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Shared.AuthDialog;
using Zentevik.GALNENIA.SpeechExec.DictController.Dictation;
using Zentevik.GALNENIA.SpeechExec.DictController.CustomDod.JobInformation;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Common.ExceptionHandling.Exceptions;
using Zentevik.GALNENIA.SpeechExec.DictController.CustomDod;
using Zentevik.GALNENIA.SpeechExec.DictController.CustomDod.ExtendedProperties;
using Zentevik.GALNENIA.SpeechExec.DictController.CustomDod.Property;
using Zentevik.GALNENIA.SpeechExec.DictController.CustomDod.Template;
using Zentevik.GALNENIA.SpeechExec.DpMgr.FileTransfer;
using Zentevik.GALNENIA.SpeechExec.DpMgr.TransferQueue;
using Zentevik.GALNENIA.SpeechExec.SR;
using Zentevik.GALNENIA.SpeechExec.Updater;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Dialogs;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.DpMgr;
using Zentevik.GALNENIA.SpeechExec.DpMgr.Secure;
using Zentevik.GALNENIA.SpeechExec.DpMgr.SecureGUI;
using Zentevik.GALNENIA.SpeechExec.DpMgr.SecureGUI.DirectoryControls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.ToolbarTools;
using Zentevik.GALNENIA.SpeechExec.UICommon.ExceptionHandling;
using Zentevik.GALNENIA.SpeechExec.UICommon.Properties;
using Zentevik.SpeechExec.ErrorProvider;
using Zentevik.SpeechExec.Security;
using Zentevik.SpeechExec.Security.ClearTextPassword;
using Zentevik.SpeechExec.Security.ClearTextPassword.Exceptions;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
	
{
	/// <summary>
	/// Summary description for DSOUTBOX.
	/// </summary>
	public class DSOUTBOX : DSMAILLISTBASE
	{
		/// <summary>
		/// Creating an instance runs the DSFILELIST constructor, then the DSMAILLISTBASE
		/// constructor, then this body. The trace therefore shows the DSMAILLISTBASE entry before
		/// the DSOUTBOX one.
		/// </summary>
		public DSOUTBOX()
		{
			// The first argument names the class and the second names the method. For a
			// constructor both are the class name, so this entry can be told apart from the base
			// class entry written just before it.
			Trace.LogEnter("DSOUTBOX","DSOUTBOX");
		}
	}

}
