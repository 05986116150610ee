/*
 * Turns the executable's command line into read-only switches. ParseCommandLineString pads the
 * line, asks extractParamSection (through isCommandLineParamPresent for plain flags) whether each
 * space-delimited switch appears, and stores the answers in fields that the properties expose. The
 * wait switch carries a number, which is parsed and capped to give a startup delay. Until
 * ParseCommandLineString runs, every property keeps its false or zero default.
 */
#region

using System;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>
    ///   This class is used for initializing the Worklist with all the command line arguments that were passed to it.
    /// </summary>
    internal sealed class CommandLineParameters
    {
        #region Methods

        /// <summary>
        ///   Parse the command line string and set the flags for the parameters found
        /// </summary>
        /// <param name = "sCmdLine">the command line of the executable</param>
        internal void ParseCommandLineString(String sCmdLine)
        {
            const String METHOD_NAME = "CommandLineParameters";
            const String METHOD_SIGNATURE = "ParseCommandLineString";
            const String METHOD_PARAM_PATTERN = "{0}";

            Trace.LogEnter(METHOD_NAME, METHOD_SIGNATURE, METHOD_PARAM_PATTERN, new object[] {sCmdLine});

            // Padding lets a switch at the very start or end of the line still match the
            // space-wrapped constants; e.g. "/h" becomes " /h ", which contains " /h ".
            sCmdLine = " " + sCmdLine + " ";
            m_bSysAdmin = isCommandLineParamPresent(sCmdLine, C_SYSADMIN_PARAM);
            m_bUserAdmin = isCommandLineParamPresent(sCmdLine, C_USERADMIN_PARAM);
            m_bHidden = isCommandLineParamPresent(sCmdLine, C_HIDDEN_PARAM);
            m_bDPMProtected = isCommandLineParamPresent(sCmdLine, C_DPM_PROTECTED_PARAM);
            m_bViewProtected = isCommandLineParamPresent(sCmdLine, C_VIEW_PROTECTED_PARAM);

            // For "app /W15" the lowercased section is " /w15", trimmed to "/w15" and then
            // stripped to "15", which parses to 15 seconds; "/w" alone leaves an empty string, so
            // there is no wait.
            m_sWaitAtStartupSection = extractParamSection(sCmdLine, C_WAIT_AT_STARTUP_PARAM).Trim();

            if (m_sWaitAtStartupSection != "")
            {
                m_sWaitAtStartupSection = m_sWaitAtStartupSection.Replace(C_WAIT_AT_STARTUP_PARAM.Trim(), "");

                if (m_sWaitAtStartupSection != "")
                {
                    Int32 iSeconds = 0;
                    try
                    {
                        iSeconds = Int32.Parse(m_sWaitAtStartupSection);
                        // Values over 60 are capped, so "/w90" waits 60 seconds.
                        if (iSeconds > m_iMAX_WAIT_AT_STARTUP_SECONDS)
                        {
                            iSeconds = m_iMAX_WAIT_AT_STARTUP_SECONDS;
                        }
                    }
                    catch
                    {
                        // Non-numeric text, or a number beyond Int32 range, makes Parse throw;
                        // here that simply disables the wait.
                        iSeconds = 0;
                    }
                    // Zero or negative values leave WaitAtStartup false and the seconds at 0.
                    if (iSeconds > 0)
                    {
                        m_iWaitAtStartupSeconds = iSeconds;
                        m_bWaitAtStartup = true;
                    }
                }
            }
        }

        private Boolean isCommandLineParamPresent(String sCmdLine, String sParam)
        {
            return extractParamSection(sCmdLine, sParam) != "";
        }

        /// <summary>
        /// Returns the lowercased text from the switch's leading space up to the next space, so
        /// matching ignores case; returns "" when the line is empty or the switch is absent.
        /// </summary>
        private String extractParamSection(String sCmdLine, String sParam)
        {
            if (sCmdLine.Length == 0)
            {
                return "";
            }
            sCmdLine = sCmdLine.ToLower();

            Int32 iFirstPos = sCmdLine.IndexOf(sParam);
            if (iFirstPos == -1)
            {
                return "";
            }

            // Starting the search one past the match skips the constant's own leading space.
            Int32 iSecondPos = sCmdLine.IndexOf(' ', iFirstPos + 1);
            if (iSecondPos == -1)
            {
                // ParseCommandLineString never reaches this branch, because its trailing pad
                // always leaves a space after any match.
                iSecondPos = sCmdLine.Length - 1;
            }
            return sCmdLine.Substring(iFirstPos, iSecondPos - iFirstPos);
        }
        #endregion

        #region Properties

        internal Boolean WaitAtStartup
        {
            get { return m_bWaitAtStartup; }
        }

        internal Int32 WaitAtStartupSeconds
        {
            get { return m_iWaitAtStartupSeconds; }
        }

        internal Boolean SysAdmin
        {
            get { return m_bSysAdmin; }
        }

        internal Boolean UserAdmin
        {
            get { return m_bUserAdmin; }
        }

        internal Boolean Hidden
        {
            get { return m_bHidden; }
        }

        internal Boolean DPMProtected
        {
            get { return m_bDPMProtected; }
        }

        internal Boolean ViewProtected
        {
            get { return m_bViewProtected; }
        }

        #endregion

        #region Fields

        private Boolean m_bSysAdmin = false;
        private Boolean m_bUserAdmin = false;
        private Boolean m_bHidden = false;
        private Boolean m_bDPMProtected = false;
        private Boolean m_bViewProtected = false;

        private String m_sWaitAtStartupSection = "";
        private Boolean m_bWaitAtStartup = false;
        private Int32 m_iWaitAtStartupSeconds = 0;

        /// <summary>
        /// Leading and trailing spaces force whole-token matches, so "/hidden" does not count as
        /// "/h".
        /// </summary>
        private const String C_SYSADMIN_PARAM = " /systemadmin ";
        private const String C_USERADMIN_PARAM = " /useradmin ";
        private const String C_HIDDEN_PARAM = " /h ";
        private const String C_DPM_PROTECTED_PARAM = " /p ";
        private const String C_VIEW_PROTECTED_PARAM = " /v ";
        /// <summary>
        /// This constant has no trailing space, so the seconds can follow directly, as in "/w30".
        /// </summary>
        private const String C_WAIT_AT_STARTUP_PARAM = " /w";
		private const int m_iMAX_WAIT_AT_STARTUP_SECONDS = 60;

        #endregion
    }
}
