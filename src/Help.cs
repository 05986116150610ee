/*
 * Opens help topics from a compiled help file chosen by the launch mode. System or user
 * administration each get their own file; otherwise the dictate or transcribe file is used,
 * depending on the user's role. A single lazily created instance, reached through I, holds the
 * language-specific application directory and the current file name. SetHelpFileType swaps the
 * name on that instance, and Show passes a topic ID to the inherited help call.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.Help;
using Zentevik.GALNENIA.SpeechExec.SpeechMike.TransCfgForm;
using Zentevik.GALNENIA.SpeechExec.Worklist;



namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>
    /// This class allows to call the help file
    /// </summary>
    internal sealed class Help : Zentevik.GALNENIA.SpeechExec.UICommon.Help.HelpWrapper
    {
        private static Help m_I;
        /// <summary>
        /// Evaluated once at type initialization, so the command-line flags and role seen at first
        /// use decide the default; SysAdmin takes precedence over UserAdmin, which takes precedence
        /// over the role check.
        /// </summary>
        private static string HELP_FILE_NAME =
            WorklistMainClass.CommandLineInfo.SysAdmin ? "SpeechExecSystemConfiguration.chm" :
            WorklistMainClass.CommandLineInfo.UserAdmin ? "SpeechExecUserConfiguration.chm" :
                                RoleInfo.IsAuthor ? "SpeechExecWorklistDictate.chm" : "SpeechExecWorklistTranscribe.chm";

        internal static void SetHelpFileType(HelpFileType helpType)
        {
            switch (helpType)
            {
                case HelpFileType.SystemConfiguration:
                    HELP_FILE_NAME = "SpeechExecSystemConfiguration.chm";
                    break;
                case HelpFileType.UserConfiguration:
                    HELP_FILE_NAME = "SpeechExecUserConfiguration.chm";
                    break;
                case HelpFileType.WorklistDictate:
                    HELP_FILE_NAME = "SpeechExecWorklistDictate.chm";
                    break;
                case HelpFileType.WorklistTranscribe:
                    HELP_FILE_NAME = "SpeechExecWorklistTranscribe.chm";
                    break;
            }

            I.SetHelpFileName(HELP_FILE_NAME);
        }

        private Help(string sHelpFileDirectory, string sHelpFileName)
            : base(sHelpFileDirectory, sHelpFileName)
        {
           Trace.LogEnter("Help", "Help", "{0}, {1}", sHelpFileDirectory, sHelpFileName);
        
        }

        internal static Help I
        {
            get
            {
                if (m_I == null)
                {                  
                    // The directory gets a trailing backslash so the base class can append the
                    // file name directly.
                    string helpFileDirectory = 
                        DirectoryHelper.addMissingBackslash(DirectoryHelper.getSpeechExecAppDirectoryForActualLanguage());
                    Trace.Log("Helpfile directory:" + helpFileDirectory);
                    m_I = new Help(helpFileDirectory, HELP_FILE_NAME);
                }
                return m_I;
            }
        }

        internal void Show(int helpID)
        {
            Trace.LogEnter("Help", "Show", "{0}", helpID);
            Help(helpID);
        }


    }
}
