// Stand-in for the maker's licence service client (Dictation.Licensing), written from this
// program's calls. This is a plain stand-in for a licence server / dongle: it ALWAYS refuses.
// No key, no trial and no site licence is ever granted; the program's own code decides what a
// refusal means (see WorklistMainClass.requestLicense).
using System;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing
{
    /// <summary>Kinds of licence that can be requested.</summary>
    public enum LicenseSubType
    {
        AUTHORSITE = 0,
        ASSISTANTSITE = 1,
        TRANSCRIBESITE = 2,
        UPGRADEDONGLE = 3,
    }

    /// <summary>Site-licence information as the licence server reports it.</summary>
    public struct SITEINFO
    {
        /// <summary>Customer text, NUL padded.</summary>
        public byte[] sCustomInfo;
        /// <summary>Non-zero when the licence runs in offline mode.</summary>
        public int bOffline;
        /// <summary>Days left in offline mode.</summary>
        public int lRemainingOfflineDays;
    }

    /// <summary>The licensing interface of the player component.</summary>
    public interface ISpeechExecLicensing
    {
        /// <summary>Requests a licence; true when granted.</summary>
        bool RequestLicenseEx(LicenseSubType subType);
        /// <summary>Names the site-licence server; true when it could be used.</summary>
        bool SetSiteLicenseServer(string serverName);
        /// <summary>Gives a site licence back.</summary>
        void FreeSiteLicenseEx(LicenseSubType subType);
    }

    /// <summary>
    /// Licence client stand-in. There is no licence server and no dongle: every request is
    /// refused and logged.
    /// </summary>
    public class License : ISpeechExecLicensing
    {
        private string m_sLicenseType = "";
        private string m_sSiteLicenseServer = "";

        /// <summary>Sets the product licence type asked for.</summary>
        public void SetLicenseType(string licenseType)
        {
            m_sLicenseType = licenseType ?? "";
        }

        /// <summary>Always refused: no licence is available from this stand-in.</summary>
        public bool RequestLicenseEx(LicenseSubType subType)
        {
            Internal.Logging.Logger.GetLogger("Licensing").Warn(
                "Licence request refused (type '" + m_sLicenseType + "', " + subType + ", server '" + m_sSiteLicenseServer + "'): no licence service.");
            return false;
        }

        /// <summary>The server name is kept, but no server can be reached, so the answer is false.</summary>
        public bool SetSiteLicenseServer(string serverName)
        {
            m_sSiteLicenseServer = serverName ?? "";
            return false;
        }

        /// <summary>Nothing was granted, so nothing is given back.</summary>
        public void FreeSiteLicenseEx(LicenseSubType subType)
        {
        }

        /// <summary>No site licence: empty text, online, no offline days.</summary>
        public void GetSiteLicenseInfo(ref SITEINFO info)
        {
            info.sCustomInfo = new byte[0];
            info.bOffline = 0;
            info.lRemainingOfflineDays = 0;
        }
    }

    /// <summary>The site-licence server could not be reached.</summary>
    [Serializable]
    public class ExCantConnectSiteLicenseServer : ExecBaseException
    {
        public ExCantConnectSiteLicenseServer() : base("The site licence server cannot be reached.") { }
    }

    /// <summary>No valid licence.</summary>
    [Serializable]
    public class ExInvalidLicense : ExecBaseException
    {
        public ExInvalidLicense() : base("No valid licence is available.") { }
    }

    /// <summary>The site-licence server refused the licence.</summary>
    [Serializable]
    public class ExInvalidSiteLicense : ExecBaseException
    {
        public ExInvalidSiteLicense() : base("The site licence is not valid.") { }
    }

    /// <summary>A function is not supported by the licence.</summary>
    [Serializable]
    public class ExNotSupported : ExecBaseException
    {
        public ExNotSupported() : base("This function is not supported.") { }
        public ExNotSupported(string message) : base(message) { }
    }

    /// <summary>The trial period is over.</summary>
    [Serializable]
    public class ExTrialPeriodExpired : ExecBaseException
    {
        public ExTrialPeriodExpired() : base("The trial period has expired.") { }
    }
}

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.EnterpriseLicensing.Exceptions
{
    /// <summary>Base of the enterprise licence errors.</summary>
    [Serializable]
    public class EnterpriseLicenseBaseException : ExecBaseException
    {
        public EnterpriseLicenseBaseException(string message) : base(message) { }
        public EnterpriseLicenseBaseException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>The enterprise licence server did not answer in time.</summary>
    [Serializable]
    public class EnterpriseLicenseTimeoutException : EnterpriseLicenseBaseException
    {
        public EnterpriseLicenseTimeoutException() : base("The enterprise licence server did not answer in time.") { }
    }

    /// <summary>No enterprise licence server is configured.</summary>
    [Serializable]
    public class ExEnterpriseLicenseServerNotSpecified : EnterpriseLicenseBaseException
    {
        public ExEnterpriseLicenseServerNotSpecified() : base("No enterprise licence server is configured.") { }
    }
}
