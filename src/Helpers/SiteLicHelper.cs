using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Helps Site licensing feature
    /// </summary>
    internal sealed class SiteLicHelper
    {
        private string m_siteLicInfo = "";
        private long m_remainingOfflineDays = 0;

        private SiteLicHelper()
        {
        } // SiteLicHelper()

        internal string SiteLicInfo
        {
            get { return m_siteLicInfo; }
            set { m_siteLicInfo = value; }
        } // SiteLicInfo

        internal long RemainingOfflineDays
        {
            get { return m_remainingOfflineDays; }
            set { m_remainingOfflineDays = value; }
        } // RemainingOfflineDays

        internal string RemainingOfflineDayText
        {
            get
            {
                // Zero or negative counts give an empty string, so callers can show nothing.
                if (m_remainingOfflineDays > 0)
                    return string.Format(ResManWLStrings.GetString(WLResIDs.MESSAGE_SITE_LICENSE_X_REMAINING_DAYS), m_remainingOfflineDays);

                return "";
            }
        } // RemainingOfflineDayText

        internal static SiteLicHelper I
        {
            get
            {
                if( null == m_instance )
                {
                    m_instance = new SiteLicHelper();
                }
                return m_instance;
            }
         } // I



        /// <summary>
        /// Created eagerly, and nothing shown sets it back to null.
        /// </summary>
        private static SiteLicHelper m_instance = new SiteLicHelper();
    } // SiteLicHelper
} // namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
