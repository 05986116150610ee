// Stand-in for the maker's Updater library (online software/firmware updater), written from this
// program's calls. This is a plain stand-in for the update server: it answers from an update
// location on this machine or network, a folder or an http(s)/file URL. The location is the
// <UpdateServer> element of the local config file given in LocalConfigFile (an XML file beside the
// program, e.g. Galnenia.SpeechExec.Dictate.update.config), else the registry value
// CommonRegistrySettings.UpdateServer (default <home>/SpeechExec/Updates). The location holds
// "updates.xml":
//   <Updates>
//     <Application Id="Galnenia.SpeechExec.Dictate" Version="5.1.0.0" File="setup.exe"/>
//     <Firmware DeviceType="enDpmDeviceType_..." Version="2.10" File="fw.bin"/>
//   </Updates>
// An application update exists only when the listed version is newer than the running program's;
// a firmware update only when the listed version is newer than the device's. Nothing found means
// no update.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;

namespace Zentevik.GALNENIA.SpeechExec.Updater
{
    /// <summary>Asks the user whether an update is downloaded.</summary>
    public class QueryDownloadUpdateEventArgs : EventArgs
    {
        public QueryDownloadUpdateEventArgs(Form queryForm)
        {
            QueryForm = queryForm;
            QueryFormResult = DialogResult.None;
        }

        /// <summary>The question dialog (to be shown modally by the handler).</summary>
        public Form QueryForm { get; private set; }

        /// <summary>The user's answer.</summary>
        public DialogResult QueryFormResult { get; set; }
    }

    /// <summary>Result of a download.</summary>
    public class UpdateCompleteEventArgs : EventArgs
    {
        public UpdateCompleteEventArgs(bool bSucceeded, bool bAbortedByUser, Exception failure, IList binaries)
        {
            UpdateSucceeded = bSucceeded;
            AbortedByUser = bAbortedByUser;
            FailureException = failure;
            Binaries = binaries ?? new ArrayList();
        }

        /// <summary>Whether the download succeeded.</summary>
        public bool UpdateSucceeded { get; private set; }

        /// <summary>Whether the user cancelled.</summary>
        public bool AbortedByUser { get; private set; }

        /// <summary>The error of a failed download, or null.</summary>
        public Exception FailureException { get; private set; }

        /// <summary>Paths of the downloaded files.</summary>
        public IList Binaries { get; private set; }
    }

    /// <summary>Details of the last error.</summary>
    public class UpdaterErrorInformation
    {
        public UpdaterErrorInformation(string sLocation, string sMessage)
        {
            Location = sLocation;
            Message = sMessage;
        }

        /// <summary>The update location asked.</summary>
        public string Location { get; private set; }

        /// <summary>What went wrong.</summary>
        public string Message { get; private set; }

        public override string ToString()
        {
            return Location + ": " + Message;
        }
    }

    /// <summary>Looks for and downloads updates from the configured update location.</summary>
    public class SoftwareUpdater
    {
        public delegate void DownloadProgressEventHandler(string strFilename, int progressPercent, ref bool bCancelDownload);
        public delegate void QueryDownloadUpdateEventHandler(QueryDownloadUpdateEventArgs e);
        public delegate void UpdateCompleteEventHandler(object sender, UpdateCompleteEventArgs e);

        public event DownloadProgressEventHandler OnDownloadProgress;
        public event QueryDownloadUpdateEventHandler OnQueryDownloadUpdate;
        public event UpdateCompleteEventHandler OnUpdateComplete;

        private string m_sLocalConfigFile = "";
        private XmlElement m_foundEntry;
        private string m_sFoundLocation;

        public SoftwareUpdater()
        {
            Proxy = "";
        }

        /// <summary>Proxy "host:port" for URL locations ("" for none).</summary>
        public string Proxy { get; set; }

        /// <summary>Whether dialogs may be shown (the download question).</summary>
        public bool ShowUI { get; set; }

        /// <summary>Whether downloads run on a worker thread.</summary>
        public bool DownloadAsync { get; set; }

        /// <summary>The local config file naming the product and the update location.</summary>
        public string LocalConfigFile
        {
            get { return m_sLocalConfigFile; }
            set { m_sLocalConfigFile = value ?? ""; }
        }

        /// <summary>Details of the last error (null when none).</summary>
        public UpdaterErrorInformation ErrorInformation { get; private set; }

        #region application updates

        /// <summary>Whether a newer program version is offered; bConnectionError when the location could not be read.</summary>
        public bool CheckForUpdates(IWin32Window owner, out bool bConnectionError)
        {
            Version current = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            return find("Application", "Id", productId(), current, out bConnectionError);
        }

        /// <summary>Checks, asks (with ShowUI) and downloads an offered program update; true when downloaded.</summary>
        public bool CheckForUpdatesAndDownload(IWin32Window owner)
        {
            bool bConnectionError;
            if (!CheckForUpdates(owner, out bConnectionError))
            {
                return false;
            }
            return askAndDownload();
        }

        /// <summary>Starts the downloaded installer of a successful download.</summary>
        public static void StartInstallation(UpdateCompleteEventArgs e)
        {
            if (e == null || !e.UpdateSucceeded || e.Binaries.Count == 0)
            {
                return;
            }
            string sFile = e.Binaries[0] as string;
            if (!string.IsNullOrEmpty(sFile) && File.Exists(sFile))
            {
                System.Diagnostics.Process.Start(sFile);
            }
        }

        #endregion

        #region firmware updates

        /// <summary>Whether the device's firmware can be updated at all (a device type and a firmware version are known).</summary>
        public static bool IsFirmwareUpdatePossible(DPM.Enums.enDpmDeviceType deviceType, string sFirmware)
        {
            return !string.IsNullOrEmpty(sFirmware) && parseVersion(sFirmware) != null;
        }

        /// <summary>Whether newer firmware for the device type is offered.</summary>
        public bool CheckForDpmFirmwareUpdates(IWin32Window owner, DPM.Enums.enDpmDeviceType deviceType, string sFirmware, string sMacAddress, out bool bConnectionError)
        {
            return find("Firmware", "DeviceType", deviceType.ToString(), parseVersion(sFirmware) ?? new Version(0, 0), out bConnectionError);
        }

        /// <summary>Checks, asks (with ShowUI) and downloads offered firmware; true when downloaded.</summary>
        public bool CheckForDpmFirmwareUpdatesAndDownload(IWin32Window owner, DPM.Enums.enDpmDeviceType deviceType, string sFirmware)
        {
            bool bConnectionError;
            if (!CheckForDpmFirmwareUpdates(owner, deviceType, sFirmware, "", out bConnectionError))
            {
                return false;
            }
            return askAndDownload();
        }

        #endregion

        #region work

        private string productId()
        {
            string sName = Path.GetFileName(m_sLocalConfigFile ?? "");
            const string SUFFIX = ".update.config";
            if (sName.EndsWith(SUFFIX, StringComparison.OrdinalIgnoreCase))
            {
                return sName.Substring(0, sName.Length - SUFFIX.Length);
            }
            return "Galnenia.SpeechExec";
        }

        private string updateLocation()
        {
            string sConfig = Common.Utility.DirectoryHelper.normalize(m_sLocalConfigFile);
            if (!string.IsNullOrEmpty(sConfig) && File.Exists(sConfig))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(sConfig);
                    XmlNode n = doc.SelectSingleNode("//UpdateServer");
                    if (n != null && n.InnerText.Trim() != "")
                    {
                        return Environment.ExpandEnvironmentVariables(n.InnerText.Trim());
                    }
                }
                catch (XmlException ex)
                {
                    log("Update config " + sConfig + " not readable: " + ex.Message);
                }
            }
            return CommonRegistrySettings.CommonInstance.UpdateServer;
        }

        private bool isUrl(string sLocation)
        {
            return sLocation.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                || sLocation.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                || sLocation.StartsWith("file://", StringComparison.OrdinalIgnoreCase);
        }

        private string combine(string sLocation, string sFile)
        {
            return isUrl(sLocation) ? sLocation.TrimEnd('/') + "/" + sFile : Path.Combine(Common.Utility.DirectoryHelper.normalize(sLocation), sFile);
        }

        private WebClient createWebClient()
        {
            WebClient wc = new WebClient();
            if (!string.IsNullOrEmpty(Proxy))
            {
                wc.Proxy = new WebProxy("http://" + Proxy);
            }
            return wc;
        }

        private bool find(string sElement, string sKeyAttribute, string sKey, Version current, out bool bConnectionError)
        {
            bConnectionError = false;
            ErrorInformation = null;
            m_foundEntry = null;
            string sLocation = updateLocation();
            m_sFoundLocation = sLocation;
            XmlDocument doc = new XmlDocument();
            try
            {
                string sManifest = combine(sLocation, "updates.xml");
                if (isUrl(sLocation))
                {
                    using (WebClient wc = createWebClient())
                    {
                        doc.LoadXml(wc.DownloadString(sManifest));
                    }
                }
                else
                {
                    if (!File.Exists(sManifest))
                    {
                        log("No update list at " + sManifest + ": no update.");
                        return false;
                    }
                    doc.Load(sManifest);
                }
            }
            catch (Exception ex)
            {
                bConnectionError = true;
                ErrorInformation = new UpdaterErrorInformation(sLocation, ex.Message);
                log("Update location " + sLocation + " not readable: " + ex.Message);
                return false;
            }
            foreach (XmlNode n in doc.DocumentElement == null ? new XmlNode[0] as IEnumerable : doc.DocumentElement.SelectNodes(sElement))
            {
                XmlElement el = (XmlElement)n;
                if (!string.Equals(el.GetAttribute(sKeyAttribute), sKey, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                Version offered = parseVersion(el.GetAttribute("Version"));
                if (offered != null && offered > current && el.GetAttribute("File") != "")
                {
                    m_foundEntry = el;
                    return true;
                }
            }
            return false;
        }

        private bool askAndDownload()
        {
            if (m_foundEntry == null)
            {
                return false;
            }
            if (ShowUI && OnQueryDownloadUpdate != null)
            {
                using (Form frm = createQueryForm(m_foundEntry.GetAttribute("Version")))
                {
                    QueryDownloadUpdateEventArgs q = new QueryDownloadUpdateEventArgs(frm);
                    OnQueryDownloadUpdate(q);
                    if (q.QueryFormResult != DialogResult.Yes && q.QueryFormResult != DialogResult.OK)
                    {
                        // declined: no download ran, so an earlier download stays the one to install
                        return false;
                    }
                }
            }
            if (DownloadAsync)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += delegate { download(); };
                bw.RunWorkerAsync();
                return true;
            }
            return download();
        }

        private bool download()
        {
            string sFile = m_foundEntry.GetAttribute("File");
            string sSource = combine(m_sFoundLocation, sFile);
            string sTarget = Path.Combine(Path.Combine(Path.GetTempPath(), "SpeechExecUpdates"), Path.GetFileName(sFile));
            bool bCancel = false;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
                progress(sFile, 0, ref bCancel);
                if (!bCancel)
                {
                    if (isUrl(m_sFoundLocation))
                    {
                        using (WebClient wc = createWebClient())
                        {
                            wc.DownloadFile(sSource, sTarget);
                        }
                    }
                    else
                    {
                        File.Copy(sSource, sTarget, true);
                    }
                    progress(sFile, 100, ref bCancel);
                }
                if (bCancel)
                {
                    raiseComplete(new UpdateCompleteEventArgs(false, true, null, null));
                    return false;
                }
                ArrayList binaries = new ArrayList();
                binaries.Add(sTarget);
                raiseComplete(new UpdateCompleteEventArgs(true, false, null, binaries));
                return true;
            }
            catch (Exception ex)
            {
                ErrorInformation = new UpdaterErrorInformation(m_sFoundLocation, ex.Message);
                raiseComplete(new UpdateCompleteEventArgs(false, false, ex, null));
                return false;
            }
        }

        private void progress(string sFile, int iPercent, ref bool bCancel)
        {
            if (OnDownloadProgress != null)
            {
                OnDownloadProgress(sFile, iPercent, ref bCancel);
            }
        }

        private void raiseComplete(UpdateCompleteEventArgs e)
        {
            if (OnUpdateComplete != null)
            {
                OnUpdateComplete(this, e);
            }
        }

        private static Form createQueryForm(string sVersion)
        {
            Form frm = new Form();
            frm.Text = Common.Resources.ResManCommon.GetString("UPDATE_QUERY_TITLE");
            frm.FormBorderStyle = FormBorderStyle.FixedDialog;
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.MinimizeBox = false;
            frm.MaximizeBox = false;
            frm.ShowInTaskbar = false;
            frm.ClientSize = new Size(360, 110);
            Label lbl = new Label();
            lbl.Text = string.Format(Common.Resources.ResManCommon.GetString("UPDATE_QUERY_TEXT"), sVersion);
            lbl.SetBounds(12, 12, 336, 50);
            Button btnYes = new Button();
            btnYes.Text = "&Yes";
            btnYes.DialogResult = DialogResult.Yes;
            btnYes.SetBounds(192, 75, 75, 25);
            Button btnNo = new Button();
            btnNo.Text = "&No";
            btnNo.DialogResult = DialogResult.No;
            btnNo.SetBounds(273, 75, 75, 25);
            frm.Controls.AddRange(new Control[] { lbl, btnYes, btnNo });
            frm.AcceptButton = btnYes;
            frm.CancelButton = btnNo;
            return frm;
        }

        private static Version parseVersion(string s)
        {
            Version v;
            if (string.IsNullOrEmpty(s))
            {
                return null;
            }
            string t = s.Trim();
            if (t.IndexOf('.') < 0)
            {
                t += ".0";
            }
            return Version.TryParse(t, out v) ? v : null;
        }

        private static void log(string sMessage)
        {
            Internal.Logging.Logger.GetLogger("Updater").Info(sMessage);
        }

        #endregion
    }
}
