#region using

using System.Windows.Forms;
using System.Resources;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Constants
{
	/// <summary>
	/// constants for command line keywords
	/// </summary>
	internal sealed class CommandLineConsts
	{
		// System admin mode
		internal const string SYSADMIN = " /systemadmin ";
		// User admin mode
		internal const string USERADMIN = " /useradmin ";
        // Hidden mode
        internal const string HIDDENMODE = " /h ";
		// protected mode
		internal const string DPM_PROTECTED = " /p ";
        // viewmode
        internal const string VIEW_PROTECTED = " /v ";
        // wait at startup
        internal const string WAIT_AT_STARTUP = " /w";
	}
}
