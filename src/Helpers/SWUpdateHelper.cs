namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	using System;
	using System.Windows.Forms;
	using System.IO;
	using System.Threading;

	using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
	using Zentevik.GALNENIA.SpeechExec.Common.Constants;
	using Zentevik.GALNENIA.SpeechExec.Common.Enums;
	using Zentevik.GALNENIA.SpeechExec.Common;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
	using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
	using Zentevik.GALNENIA.SpeechExec.Updater;
    using Zentevik.GALNENIA.SpeechExec.DPM;
    using Zentevik.GALNENIA.SpeechExec.DPM.Enums;
    using Zentevik.GALNENIA.SpeechExec.Common.Utility;

	/// <summary>
	/// This class is intended to provide eaily way to every form/user control in Worklist to use update functionality
	/// offered by the Updater provider. Because update functionality is a global functionality the natural approach
	/// to implement it would be to use singleton pattern. But as current implementation of Updater provider offers
	/// it's functionality asynchronously (to the calling thread) and issues feedback events in the same thread 
	/// update downloading was started, singleton
	/// instance must be per thread and this would be conseqence of singleton pattern usage thread local static storage (TLS).
	/// TLS can harm performance heavily and this is the reason this class is not a real singleton,
	/// but still there is only one instance and one may use it via static property .I
	/// </summary>
	internal sealed class SWUpdateHelper
	{
        // constants related to update downloading
        internal const string DPM_UPD_LOCAL_CONFIG_FILE_NAME                = "Galnenia.SpeechExec.dpm.update.config";
        internal const string UPDATEINFO_PRODICTATE_ID                      = "PROD";   // value for table field sys_updinfo.u_id
        internal const string UPDATEINFO_PROTRANSCRIBE_ID                   = "PROT";   // value for table field sys_updinfo.u_id
        internal const string UPDATEINFO_DICTATE_ID                         = "DICT";   // value for table field sys_updinfo.u_id
        internal const string UPDATEINFO_TRANSCRIBE_ID                      = "TRAN";   // value for table field sys_updinfo.u_id
        internal const string UPDATEINFO_DPM_ID                             = "DPM";    // value for table field sys_updinfo.u_id

		private static SWUpdateHelper                   m_I                 = null;

        // private members
        private bool m_bIsSpeechExecUpdateDownloaded = false; // flag indicating a downloaded speechexec application update
        private bool m_bIsDPMUpdateDownloaded = false; // flag indicating a downloaded dpm firmware update
        private bool m_bIsSpeechExecApplicationUpdateDownloadRunning = false; // indicates that a speechexec application update download is currently running
        private bool m_bIsDPMUpdateDownloadRunning = false; // indicates that a dpm firmware update download is currently running
        private UpdateCompleteEventArgs m_LastSpeechExecApplicationUpdateResults = null; // delivered by SoftwareUpdate.UpdateDownloadCompleteEvent()
        private UpdateCompleteEventArgs m_LastDPMUpdateResults = null; // delivered by SoftwareUpdate.UpdateDownloadCompleteEvent()
        private SWUpdateProgressThreadParam             m_actualThreadParam         = null;

        /// <summary>
        /// The constructor of singleton class – it cannot be public accessible
        /// </summary>
        private SWUpdateHelper()
        {
        }

		/// <summary>
		/// Singleton instance of the class.
		/// </summary>
		internal static SWUpdateHelper I
		{
			// This returns null until initialize() has been called. Every member that locks on m_I
			// depends on that call having happened first.
			get { return m_I; }
		}

        /// <summary>
        /// Get the local config filename of the SpeechExec application, e.g.
        /// "Galnenia.SpeechExec.Dictate.update.config", "Galnenia.SpeechExec.Transcribe.update.config", 
        /// "Galnenia.SpeechExec.Prodictate.update.config" or "Galnenia.SpeechExec.Protranscribe.update.config".
        /// </summary>
        internal string SPEECHEXEC_UPD_LOCAL_CONFIG_FILE_NAME
        {
            get
            {
                // The file name depends on both the application type and, for the combined type,
                // the current role. An author gets the Prodictate config and any other role gets
                // the Protranscribe config.
                switch (WorklistMainClass.AppType)
                {
                    case WorklistAppType.DictateTranscribe:
                        if (!RoleInfo.IsAuthor)
                            return "Galnenia.SpeechExec.Protranscribe.update.config";
                        else
                            return "Galnenia.SpeechExec.Prodictate.update.config";
                    case WorklistAppType.Dictate:
                        // speech user
                        return "Galnenia.SpeechExec.Dictate.update.config";
                    case WorklistAppType.Transcribe:
                        // transcribe user
                        return "Galnenia.SpeechExec.Transcribe.update.config";
                    default:
                        // An unknown application type yields an empty file name, which is then
                        // assigned unchanged as the updater's local config file.
                        return "";
                }
            }
        }

        /// <summary>
        /// Get the update info ID related to the SpeechExec application, "PROD", "PROT", "DICT" or "TRAN".
        /// </summary>
        internal string RoleDependentSpeechExecAppUpdateInfoID
        {
            get
            {
                // This must stay in step with SPEECHEXEC_UPD_LOCAL_CONFIG_FILE_NAME so that the
                // config file and the update info ID always describe the same application.
                switch (WorklistMainClass.AppType)
                {
                    case WorklistAppType.DictateTranscribe:
                        if (!RoleInfo.IsAuthor)
                            return UPDATEINFO_PROTRANSCRIBE_ID;
                        else
                            return UPDATEINFO_PRODICTATE_ID;
                    case WorklistAppType.Dictate:
                        // speech user
                        return UPDATEINFO_DICTATE_ID;
                    case WorklistAppType.Transcribe:
                        // transcribe user
                        return UPDATEINFO_TRANSCRIBE_ID;
                    default:
                        // An unknown application type yields an empty ID. The interval check and
                        // the stored timestamps then use that empty key.
                        return "";
                }
            }
        }

        /// <summary>
        /// Convenience method to get boolean setting item "check autom. for updates (SpeechExec app.)" from 
        /// UserSettings.
        /// </summary>
        internal bool UPD_CheckAutoForSpeechExecEnabled
        {
            get
            {
                return UserSettController.I.getBoolItem(SettingIDs.UPD_CheckAutoForSpeechexecEnabled).BoolValue;
            }
        }

        /// <summary>
        /// Convenience method to get boolean setting item "check autom. for updates (DPM)" from 
        /// UserSettings.
        /// </summary>
        internal bool UPD_CheckAutoForDPMEnabled
        {
            get
            {
                return UserSettController.I.getBoolItem(SettingIDs.UPD_CheckAutoForDPMEnabled).BoolValue;
            }
        }

        /// <summary>
        /// Convenience method to get integer setting item "days for updates recheck (DPM)" from 
        /// UserSettings.
        /// </summary>
        internal int UPD_CheckAutoForDPMDays
        {
            get
            {
                return UserSettController.I.getIntItem(SettingIDs.UPD_CheckAutoForDPMDays).IntValue;
            }
        }

        /// <summary>
        /// Convenience method to get integer setting item "interval in days for updates recheck (SpeechExec app.)" 
        /// from UserSettings.
        /// </summary>
        internal int UPD_CheckAutoForSpeechexecDays
        {
            get
            {
                return UserSettController.I.getIntItem(SettingIDs.UPD_CheckAutoForSpeechexecDays).IntValue;
            }
        }

        /// <summary>
        /// Convenience method to get boolean setting item "use proxy" from 
        /// UserSettings.
        /// </summary>
        internal bool UPD_UseProxy
        {
            get
            {
                return UserSettController.I.getBoolItem(SettingIDs.UPD_UseProxyEnabled).BoolValue;
            }
        }

        /// <summary>
        /// Convenience method to get string setting item "proxy address" from 
        /// UserSettings.
        /// </summary>
        internal string UPD_ProxyAddress
        {
            get
            {
                return UserSettController.I.getStringItem(SettingIDs.UPD_ProxyAddress).Value;
            }
        }

        /// <summary>
        /// Convenience method to get integer setting item "proxy port" from 
        /// UserSettings.
        /// </summary>
        internal int UPD_ProxyPort
        {
            get
            {
                return UserSettController.I.getIntItem(SettingIDs.UPD_ProxyPort).IntValue;
            }
        }

        /// <summary>
        /// This calculation takes into account following user settings: CheckAutoForSpeechExecEnabled,
        /// CheckAutoForSpeechexecDays and information from uplink: check time and last run time.
        /// </summary>
        internal bool IsUpdateCheckForSpeechExecNecessary
        {
            get
            {
                // The interval check reads the stored info under the current role, so a role
                // change can switch which timestamp is used.
                return
                    calculateUpdateCheckNecessary(UPD_CheckAutoForSpeechExecEnabled,
                                                  UPD_CheckAutoForSpeechexecDays,
                                                  SWUpdateHelper.I.RoleDependentSpeechExecAppUpdateInfoID);
            }
        }

        /// <summary>
        /// This calculation takes into account following user settings: CheckAutoForDPMEnabled,
        /// CheckAutoForDPMDays and information from uplink: check time and last run time.
        /// </summary>
        internal bool IsUpdateCheckForDPMNecessary
        {
            get
            {
                return
                    calculateUpdateCheckNecessary(UPD_CheckAutoForDPMEnabled,
                                                  UPD_CheckAutoForDPMDays,
                                                  SWUpdateHelper.UPDATEINFO_DPM_ID);
            }
        }

        /// <summary>
        /// Calculation which uses user settings and uplink as input. Currently we don't restrict the
        /// calculation per user, so one user could influence checking time there will be done for all users
        /// on the same computer. Would anyway be hard to implement a better strategy - and the current strategy
        /// seems reasonable.
        /// </summary>
        /// <param name="bEnabledFlag">The bool user setting which enables or disables the update check, e.g. "CheckAutoForSpeechExecEnabled".</param>
        /// <param name="iRecheckDays">The int user setting wich specifies the recheck interval, e.g. "CheckAutoForSpeechexecDays".</param>
        /// <param name="sUpdateInfoID">The ID related to the app. to update, e.g. RoleDependentUpdateInfoID.</param>
        private bool calculateUpdateCheckNecessary(bool bEnabledFlag, int iRecheckDays, string sUpdateInfoID)
        {
            // no update check if this is switched off in the user settings
            if (!bEnabledFlag)
                return false;

            // get update infos from uplink
            Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings.UpdaterInfo oUpdaterInfo = 
                LocalPreferencesManager.I.loadUpdaterInfo(RoleInfo.UserRoleAsInt, sUpdateInfoID);
            // With no stored info, or with a last run date of DateTime.MinValue, a check is always
            // reported as necessary. This means a first run, or a role or ID with no stored
            // record, always checks.
            if ((oUpdaterInfo != null) && (oUpdaterInfo.LastRunDateTime != DateTime.MinValue))
            {
                DateTime dtNow = DateTime.Now;
                // Both dates are truncated to midnight so the interval counts calendar days, not
                // elapsed hours. A check last run at 23:50 yesterday gives a difference of 1 day
                // at 00:10 today.
                dtNow = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 0, 0, 0);

                DateTime dtLastRunTime = new DateTime(oUpdaterInfo.LastRunDateTime.Year, oUpdaterInfo.LastRunDateTime.Month, oUpdaterInfo.LastRunDateTime.Day, 0, 0, 0);
                TimeSpan tsDifference = dtNow - dtLastRunTime;

                // TotalDays is a whole number here because both dates sit at midnight, so Floor
                // only converts it to int. A last run on the 3rd checked on the 10th gives 7.
                int iCheckIntervalOverdueInDays = (int)Math.Floor(tsDifference.TotalDays);
                // A recheck interval of 0 or less makes every call return true. A last run date
                // later than today gives a negative count, which delays the next check until that
                // date plus the interval is reached.
                bool bCheckingTimeReached = iCheckIntervalOverdueInDays >= iRecheckDays;

                return bCheckingTimeReached;
            }
            else
            {
                // This is the never-checked case, and it ignores the interval setting entirely.
                return true;
            }
        }

        /// <summary>
        /// Indicates that SpeechExec application update download is currently running, may be accessed
        /// from worker thread and UI thread via mutex
        /// </summary>
        internal bool IsSpeechExecApplicationUpdateDownloadRunning
        {
            get
            {
                bool bIsRunning;
                // This locks on the singleton itself, so initialize() must have run before this
                // point. Locking on a null m_I throws ArgumentNullException.
                lock (m_I)
                {
                    bIsRunning = m_bIsSpeechExecApplicationUpdateDownloadRunning;
                }
                return bIsRunning;
            }

        }

        /// <summary>
        /// Method to protect setting of IsSpeechExecApplicationUpdateDownloadRunning property from parallel 
        /// access (via lock()), may be accessed
        /// from worker thread and UI thread via mutex
        /// </summary>
        private void setIsSpeechExecApplicationUpdateDownloadRunning(bool bRunning)
        {
            // This uses the same lock object as the getter, so the worker thread and the UI thread
            // see a consistent flag.
            lock (m_I)
            {
                m_bIsSpeechExecApplicationUpdateDownloadRunning = bRunning;
            }
        }

        /// <summary>
        /// Indicates that DPM firmware update download is currently running, may be accessed
        /// from worker thread and UI thread via mutex
        /// </summary>
        internal bool IsDPMUpdateDownloadRunning
        {
            get
            {
                bool bIsRunning;
                // This shares the singleton lock with the SpeechExec flag, so both download flags
                // are serialized against each other.
                lock (m_I)
                {
                    bIsRunning = m_bIsDPMUpdateDownloadRunning;
                }
                return bIsRunning;
            }

        }

        /// <summary>
        /// Method to protect setting of IsDPMUpdateDownloadRunning property from parallel 
        /// access (via lock()), may be accessed
        /// from worker thread and UI thread via mutex
        /// </summary>
        private void setIsDPMUpdateDownloadRunning(bool bRunning)
        {
            // This is the DPM counterpart of setIsSpeechExecApplicationUpdateDownloadRunning and
            // shares the same singleton lock.
            lock (m_I)
            {
                m_bIsDPMUpdateDownloadRunning = bRunning;
            }
        }

        /// <summary>
        /// Flag indicating a download of the SpeechExec application which is currently not installed -
        /// for this state the current update mechanism using external installation process must be used.
        /// </summary>
        internal bool IsSpeechExecUpdateDownloaded
        {
            get
            {
                return m_bIsSpeechExecUpdateDownloaded;
            }
        }

        /// <summary>
        /// This field is set with the results from last run to download the speechexec application. It allows to analyze
        /// some problems in case of exceptions, e.g. there might be http errors to analyze.
        /// </summary>
        internal UpdateCompleteEventArgs LastSpeechExecApplicationUpdateResults
        {
            get
            {
                return m_LastSpeechExecApplicationUpdateResults;
            }
        }

        /// <summary>
        /// This field is set with the results from last run to download the DPM firmware. It allows to analyze
        /// some problems in case of exceptions, e.g. there might be http errors to analyze.
        /// </summary>
        internal UpdateCompleteEventArgs LastDPMUpdateResults
        {
            get
            {
                return m_LastDPMUpdateResults;
            }
        }

        /// <summary>
        /// Flag indicating a download of the DPM firmware file - this one will automatically be installed
        /// via file copying if the DPM buttons on the toolbar are pressed.
        /// </summary>
        internal bool IsDPMUpdateDownloaded
        {
            get
            {
                return m_bIsDPMUpdateDownloaded;
            }
            set
            {
                m_bIsDPMUpdateDownloaded = value;
            }
        }

        internal static void initialize()
        {
            // Each call replaces the instance and drops all download flags and results held by the
            // previous one.
            m_I = new SWUpdateHelper();
        }

        /// <summary>
        /// Could be called at SpeechExec startup - it asks using user settings and information coming from hub /uplink server
        /// if update check is really necessary.
        /// </summary>
        internal void checkForUpdatesAtStartup()
        {
            // using a UpdaterProvider check if it is necessary to check for updates for current app. and DPM
            bool bUpdateCheckForSpeechExecNecessary = IsUpdateCheckForSpeechExecNecessary;
            // Both flags are computed before any check runs. The checks themselves store new
            // timestamps, which would otherwise change the result.
            bool bUpdateCheckForDPMNecessary = IsUpdateCheckForDPMNecessary;

            if ( bUpdateCheckForSpeechExecNecessary || bUpdateCheckForDPMNecessary)
            {
                // This blocks until the progress dialog closes, so the downloaded flags tested
                // below reflect this run's outcome.
                checkForUpdates(bUpdateCheckForSpeechExecNecessary, bUpdateCheckForDPMNecessary);
            }

            // The steps explanation appears only when this startup run performed the SpeechExec
            // check. A download left over from an earlier manual check is not announced again
            // here.
            if (bUpdateCheckForSpeechExecNecessary && IsSpeechExecUpdateDownloaded)
            {
                FormManager.MsgBox(WLResIDs.MESSAGE_APPLICATION_UPDATE_STEPS_EXPLANATION,
                                   WLResIDs.FORM_TITLE_UPDATE_HAS_BEEN_DOWNLOADED,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Information);
            }

            // The firmware copy is offered right away at startup, using the same retry and cancel
            // loop as the toolbar path.
            if (bUpdateCheckForDPMNecessary && IsDPMUpdateDownloaded)
            {
                installDPMFirmwareUpgrade();
            }
        }

        /// <summary>
        /// Check for updates of SpeechExec application and for DPM firmware, offers necessary GUI. The respectively
        /// updates would be downloaded using worker thread (event is passed as value of the current thread when it was triggered).
        /// </summary>
        /// <param name="bCheckSpeechExecUpdates">Flag to indicate that SpeechExec updates should be checked.</param>
        /// <param name="bCheckDPMUpdates">Flag to indicate that DPM firmware updates should be checked.</param>
        /// <returns>Result parameters delivered via SWUpdateRetVal instance.</returns>
        internal SWUpdateRetVal checkForUpdates(bool bCheckSpeechExecUpdates, bool bCheckDPMUpdates)
        {
            SWUpdateProgressThreadParam param             = new SWUpdateProgressThreadParam();
            // RunInNewThread is set here but not read in this method. The worker is always queued
            // on the thread pool below.
            param.RunInNewThread                        = true;
            param.CheckDPMUpdates                       = bCheckDPMUpdates;
            param.CheckSpeechExecUpdates                = bCheckSpeechExecUpdates;

            param.ShowProgressIndication                = true;
            param.ShowUIForChecking                     = true;

            // The dialog is disposed when the using block ends. The worker's End() call in its
            // finally block may arrive after disposal, which is why that call is wrapped in a
            // catch.
            FrmProgressWindow frmProgress = new FrmProgressWindow();
            using(frmProgress)
            {
                frmProgress.Text        = ResManWLStrings.GetString(WLResIDs.FORM_TITLE_CHECKING_FOR_UPDATES);
                frmProgress.CancelButtonEnabled = true;     // Cancel == cancel the update check
                param.ProgressCallback      = frmProgress;
                // The worker must be queued before ShowDialog, because ShowDialog blocks this
                // thread until the worker's End() closes the dialog.
                ThreadPool.QueueUserWorkItem(new WaitCallback(innerCheckForUpdatesInThread), param);
                frmProgress.ShowDialog(Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager.I.TopMostForm);
            }
            // This holds whatever the worker wrote before it ended the dialog. Flags stay unset
            // for steps skipped by cancel.
            return param.UpdateReturnValues;
        }

        /// <summary>
        /// Asks the updater whether a firmware update is possible for the given device type and firmware version.
        /// </summary>
        /// <returns>True if for the connected device a firmware update download is possible.</returns>
        internal bool IsDPMFirmwareUpdatePossible(enDpmDeviceType devType, string strFirmware)
        {
            UpdaterPerformerBase updater                = new UpdaterPerformerBase();

            return updater.IsDPMFirmwareUpdatePossible(devType, strFirmware);

        }

        /// <summary>
        /// Starts the installation of a downloaded SpeechExec application update.
        /// </summary>
        internal void installSpeechExecAppUpdate()
        {
            if (IsSpeechExecUpdateDownloaded)
            {
                SoftwareUpdater.StartInstallation(this.m_LastSpeechExecApplicationUpdateResults);
            }
        }

        /// <summary>
        /// Install of the DPM firmware update is possible via folder/file copy after the update file was downloaded. When the 
        /// hardware gets re-connected the firmware update is automatically installed/applied.
        /// </summary>
        internal void installDPMFirmwareUpgrade()
        {
            if (IsDPMUpdateDownloaded)
            {
                bool performINstall = false;
                                
                bool canInstall = false;
                
                // The loop repeats until the device is connected, supports the update and has a
                // writable drive, or until the user presses Cancel. Retry re-evaluates all three
                // conditions.
                do
                {
                    canInstall = DPMController.I.IsConnected &&
                    DPMController.I.IsDPMFirmwareUpdatePossibleWithConnectedDPM && DPMController.I.IsDPMDriveWritable;

                    if ( ! canInstall)
                    {
                        // The variable is true only when Cancel was pressed, which means it
                        // signals "abort" despite its name.
                        performINstall = Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager.MsgBox(WLResIDs.MESSAGE_DPM_UPDATE_CANT_START_REASONS,
                            WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning)
                            == DialogResult.Cancel;
                    }
                
                } while (!performINstall && !canInstall);
                
                // user pressed cancel button in message box
                if (performINstall == true)
                    return;



                try
                {
                    // The firmware path is taken from the last DPM download result. With no result
                    // or an empty list, the method logs and returns, but the finally block below
                    // still clears the downloaded flag.
                    if (this.m_LastDPMUpdateResults == null || 
                        this.m_LastDPMUpdateResults.Binaries == null ||
                        this.m_LastDPMUpdateResults.Binaries.Count == 0)
                    {
                        Trace.LogError("installDPMFirmwareUpgrade: Couldn't find firmware file info in LastDPMUpdateResults.Binaries");
                        return;
                    }

                    // Only the first binary is copied. A non-string entry becomes null and is
                    // rejected below.
                    String firmwareFilePath = this.m_LastDPMUpdateResults.Binaries[0] as String;

                    if (firmwareFilePath == null || firmwareFilePath == "")
                    {
                        Trace.LogError("installDPMFirmwareUpgrade: Firmware file info is empty in LastDPMUpdateResults.Binaries");
                        return;
                    }

                    // The file keeps its own name and goes into the root of the recorder drive.
                    // The device applies it there after it is reconnected.
                    String destFirmwareFilePath = Path.Combine(DPMController.I.DriveLetter,  
                        Zentevik.GALNENIA.SpeechExec.Common.Utility.DirectoryHelper.getFileName(firmwareFilePath, true));


                    // delete file with same name on device prior
                    // copy file to DPM root folder
                    Zentevik.GALNENIA.SpeechExec.Common.Utility.DirectoryHelper.deleteFileSafe(destFirmwareFilePath);
                    // A copy failure is shown to the user and ends the method without the
                    // disconnect prompt, but the downloaded flag is still cleared.
                    try
                    {
                        Zentevik.GALNENIA.SpeechExec.Common.Utility.DirectoryHelper.copyFileWithReadOnlyClear(firmwareFilePath, destFirmwareFilePath);
                    }
                    catch (Exception e)
                    {
                        ErrorHelper.ShowErrorMessage(e);
                        return;
                    }


                }
                finally
                {
                    // in any case - we assume the drag&drop of the file is successful and once user had
                    // this chance he should be able to perform a new update. So we can't show the "apply
                    // firmware" button any longer.
                    I.IsDPMUpdateDownloaded = false;
                }

                // This prompt is reached only after a successful copy, because every failure path
                // above returns early.
                FormManager.MsgBox(WLResIDs.MESSAGE_DPM_FIRMWARE_FILE_COPIED_DISCONNECT_NOW,
                    WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }

        /// <summary>
        /// Check for updates of SpeechExec application and for DPM firmware - this works all in a worker thread.
        /// </summary>
        /// <param name="oThreadParam">Param of type SWUpdateProgressThreadParam.</param>
        private void innerCheckForUpdatesInThread(object oThreadParam)
        {
            // The finally block below dereferences param without a null check. A wrong argument
            // type therefore ends in a NullReferenceException from the finally block, replacing
            // the ArgumentException.
            SWUpdateProgressThreadParam param = oThreadParam as SWUpdateProgressThreadParam;
            try
            {
                if (param == null)
                    throw new ArgumentException("Incorrect thread parameter.", "oThreadParam");

                // API for progress indication is called only if flag is set
                if (param.ShowProgressIndication)
                {
                    param.ProgressCallback.Begin();
                    // The download progress handler reads this field to reach the dialog. It is
                    // set only when progress is shown and is cleared in the finally block.
                    m_actualThreadParam = param;
                }

                // the whole code for DPM fw and SpeechExec application update is within one method,
                // both checks and downloads are done in one thread.
                UpdaterPerformerBase updater            = null;

                SWUpdateRetVal oRetVal;
                // The DPM check runs before the SpeechExec check. The DPM updater instance created
                // here is reused for the DPM download further down.
                if (param.CheckDPMUpdates && !param.IsProgressCancelPressed)
                {
                    updater									= new UpdaterPerformerBase();
                    updater.reConfigure();
                    updater.LocalConfigFile                 = SWUpdateHelper.DPM_UPD_LOCAL_CONFIG_FILE_NAME;

                    // optional handling of user interaction
                    if( param.ShowProgressIndication )
                    {
                        param.ProgressCallback.SetProgressLabel(ResManWLStrings.GetString(WLResIDs.FORM_TITLE_CHECKING_FOR_DPM_UPDATES));
                    }

                    // first scenario, we want only to check for update and then ask the user to download
                    oRetVal                                 = updater.checkForUpdateForDPMAndDownload( param.ShowUIForChecking, false );

                    // update the timestamp for DPM update check
                    LocalPreferencesManager.I.storeUpdaterInfo(RoleInfo.UserRoleAsInt, UPDATEINFO_DPM_ID, DateTime.Now);

                    // copy to external struct
                    param.UpdateReturnValues.ConnectionError    = oRetVal.ConnectionError; // we KNOW that user wants to get DPM update, so signal now connection error
                    
                    if (oRetVal.DPMUpdateAvailable)
                    {
                        Trace.Log("DPM firmware update available.");

                        // A cancel during the check suppresses the availability flag, which also
                        // prevents the download block below from running.
                        if (!param.IsProgressCancelPressed)
                        {
                            param.UpdateReturnValues.DPMUpdateAvailable = true;
                        }
                    }
                }

                // check for an update of the respective SpeechExec app.
                UpdaterPerformerBase updater2 = null;
                if (param.CheckSpeechExecUpdates && !param.IsProgressCancelPressed)
                {
                    updater2 = new UpdaterPerformerBase();
                    updater2.reConfigure();
                    updater2.LocalConfigFile = SWUpdateHelper.I.SPEECHEXEC_UPD_LOCAL_CONFIG_FILE_NAME;

                    // optional handling of user interaction
                    if (param.ShowProgressIndication)
                    {
                        param.ProgressCallback.SetProgressLabel(ResManWLStrings.GetString(WLResIDs.FORM_TITLE_CHECKING_FOR_SW_UPDATES));
                    }

                    // store update check timestamp before the update check, even if it should only check for the update later on.
                    LocalPreferencesManager.I.storeUpdaterInfo(RoleInfo.UserRoleAsInt, this.RoleDependentSpeechExecAppUpdateInfoID, DateTime.Now);

                    // first scenario, we want only to check for update and then ask the user to download
                    SWUpdateRetVal oRetVal2 = updater2.checkForUpdateAndDownload(param.ShowUIForChecking, false);

                    // copy to external struct
                    param.UpdateReturnValues.ConnectionError = oRetVal2.ConnectionError;
                    param.UpdateReturnValues.DetailedErrorInfo = oRetVal2.DetailedErrorInfo;

                    if (oRetVal2.SpeechExecUpdateAvailable)
                    {
                        Trace.Log("SpeechExec app. update available.");
                        // dont' deliver result in case progress was aborted - it could cause confusion in GUI, e.g. in FrmUpdatesAvailable if 
                        // it become visible
                        if (!param.IsProgressCancelPressed)
                        {
                            param.UpdateReturnValues.SpeechExecUpdateAvailable = true;
                        }
                    }
                }

                // start the downloads of the available updates
                if (!param.IsProgressCancelPressed && param.CheckDPMUpdates && param.UpdateReturnValues.DPMUpdateAvailable)
                {
                    try
                    {
                        if (param.ShowProgressIndication && !param.ProgressCallback.IsAborting)
                        {
                            // The progress handler is attached only while the dialog is showing
                            // and not aborting. Without it, the download runs with no cancel path
                            // from the dialog.
                            updater.DownloadProgressEvent += new SoftwareUpdater.DownloadProgressEventHandler(onSWUpdaterDownloadProgressEvent);
                        }

                        updater.QueryDownloadUpdateEvent += new SoftwareUpdater.QueryDownloadUpdateEventHandler(onSWUpdatersQueryDownloadUpdateEvent);
                        if (!param.IsProgressCancelPressed)
                        {
                            // The running flag is raised before the complete handler is attached.
                            // The complete handler and the finally block below both lower it.
                            setIsDPMUpdateDownloadRunning(true);
                            updater.UpdateDownloadCompleteEvent += new SoftwareUpdater.UpdateCompleteEventHandler(onDPMUpdateDownloadComplete);

                            try
                            {
                                // The true argument means download. Exceptions are shown to the
                                // user and are not rethrown, so the SpeechExec step still runs
                                // afterwards.
                                updater.checkForUpdateForDPMAndDownload(param.ShowUIForChecking, true);
                            }
                            catch (Exception ex)
                            {
                                ErrorHelper.ShowErrorMessage(ex);
                            }
                        }
                    }
                    finally
                    {
                        // as the same UpdaterPerformerBase instance for SpeechExec app. and DPM firmware
                        // would be reused, we must free the EventHandlers here!
                        try
                        {
                            // Removing a handler that was never added is a no-op for a standard
                            // event. The catch blocks only cover custom accessors.
                            updater.DownloadProgressEvent -= new SoftwareUpdater.DownloadProgressEventHandler(onSWUpdaterDownloadProgressEvent);
                        }
                        catch (Exception)
                        {
                            // nothing to do here - really.
                            // Unregistration could fail if GUI closed before eventhandler is unregistered, this is an 
                            // acceptable behaviour since there is nothing to unregister which has been registered
                        }
                        try
                        {
                            updater.UpdateDownloadCompleteEvent -= new SoftwareUpdater.UpdateCompleteEventHandler(onDPMUpdateDownloadComplete);
                        }
                        catch (Exception)
                        {
                            // nothing to do here - really.
                            // Unregistration could fail if GUI closed before eventhandler is unregistered, this is an 
                            // acceptable behaviour since there is nothing to unregister which has been registered
                        }
                        try
                        {
                            updater.QueryDownloadUpdateEvent -= new SoftwareUpdater.QueryDownloadUpdateEventHandler(onSWUpdatersQueryDownloadUpdateEvent);
                        }
                        catch (Exception)
                        {
                            // nothing to do here - really.
                            // Unregistration could fail if GUI closed before eventhandler is unregistered, this is an 
                            // acceptable behaviour since there is nothing to unregister which has been registered
                        }
                        // The flag is lowered even if the download ended without the complete
                        // event firing.
                        setIsDPMUpdateDownloadRunning(false);
                    }
                }
                // The SpeechExec download reuses updater2 from the check above. That instance is
                // non-null whenever SpeechExecUpdateAvailable is set.
                if (!param.IsProgressCancelPressed && param.CheckSpeechExecUpdates && param.UpdateReturnValues.SpeechExecUpdateAvailable)
                {
                    try
                    {
                        if (param.ShowProgressIndication && !param.ProgressCallback.IsAborting)
                        {
                            updater2.DownloadProgressEvent += new SoftwareUpdater.DownloadProgressEventHandler(onSWUpdaterDownloadProgressEvent);
                        }

                        updater2.QueryDownloadUpdateEvent += new SoftwareUpdater.QueryDownloadUpdateEventHandler(onSWUpdatersQueryDownloadUpdateEvent);

                        if (!param.IsProgressCancelPressed)
                        {
                            // This follows the same order as the DPM block: the flag is raised
                            // first, then the complete handler is attached, and both are undone in
                            // the finally block.
                            setIsSpeechExecApplicationUpdateDownloadRunning(true);
                            updater2.UpdateDownloadCompleteEvent += new SoftwareUpdater.UpdateCompleteEventHandler(onSpeechExecAppUpdateDownloadComplete);

                            try
                            {
                                updater2.checkForUpdateAndDownload(param.ShowUIForChecking, true);
                            }
                            catch (Exception ex)
                            {
                                ErrorHelper.ShowErrorMessage(ex);
                            }

                        }
                    }
                    finally
                    {
                        // as the same UpdaterPerformerBase instance for SpeechExec app. and DPM firmware
                        // would be reused, we must free the EventHandlers here!
                        try
                        {
                            updater2.DownloadProgressEvent -= new SoftwareUpdater.DownloadProgressEventHandler(onSWUpdaterDownloadProgressEvent);
                        }
                        catch (Exception)
                        {
                            // nothing to do here - really.
                            // Unregistration could fail if GUI closed before eventhandler is unregistered, this is an 
                            // acceptable behaviour since there is nothing to unregister which has been registered
                        }
                        try
                        {
                            updater2.UpdateDownloadCompleteEvent -= new SoftwareUpdater.UpdateCompleteEventHandler(onSpeechExecAppUpdateDownloadComplete);
                        }
                        catch (Exception)
                        {
                            // nothing to do here - really.
                            // Unregistration could fail if GUI closed before eventhandler is unregistered, this is an 
                            // acceptable behaviour since there is nothing to unregister which has been registered
                        }
                        try
                        {
                            updater2.QueryDownloadUpdateEvent -= new SoftwareUpdater.QueryDownloadUpdateEventHandler(onSWUpdatersQueryDownloadUpdateEvent);
                        }
                        catch (Exception)
                        {
                            // nothing to do here - really.
                            // Unregistration could fail if GUI closed before eventhandler is unregistered, this is an 
                            // acceptable behaviour since there is nothing to unregister which has been registered
                        }
                        // The flag is always lowered here, even if the complete handler did not
                        // run.
                        setIsSpeechExecApplicationUpdateDownloadRunning(false);

                    }
                }
            }
            finally
            {
                // The field is cleared before End(), so a late progress event finds no parameter
                // and leaves the closing dialog alone.
                m_actualThreadParam = null;
                if (param.ProgressCallback != null)
                {
                    try 
                    {
                        // End() closes the dialog and releases ShowDialog in checkForUpdates. If
                        // it is never called, the UI thread stays blocked.
                        param.ProgressCallback.End();
                    }
                    catch
                    {
                        // skip errors from form if invoked from not main thread, for instance because 
                        // thread has canceld form
                    }
                }
            }
        }

        /// <summary>
        /// Handler for event QueryDownloadUpdateEventHandler()
        /// </summary>
        private void onSWUpdatersQueryDownloadUpdateEvent(QueryDownloadUpdateEventArgs e)
        {
            // The query is forwarded to the main form so the download question is asked from there
            // rather than from this worker thread.
            FormManager.I.WLMain.swUpdatersQueryDownloadUpdateInWLThread(e);
        }

        /// <summary>
        /// Progress callback handler for download/installation of speechexec
        /// </summary>
        private void onSWUpdaterDownloadProgressEvent(string strFilename, int progressPercent, ref bool bCancelDownload)
        {
            if( m_actualThreadParam != null)
            {
                if( m_actualThreadParam.ProgressCallback != null )
                {
                    // Cancel in the dialog is turned into a download cancel through the ref flag,
                    // and the dialog is closed right away.
                    if (m_actualThreadParam.ProgressCallback.IsAborting)
                    {
                        // cancel on window
                        bCancelDownload                 = true;
                        m_actualThreadParam.UserCancelled   = true;
                        m_actualThreadParam.ProgressCallback.End();
                        return;
                    }
                    else
                    {
                        // The label is updated before StepTo on every progress event, so the file
                        // name shown always matches the current percentage.
                        m_actualThreadParam.ProgressCallback.SetProgressLabel(string.Format(ResManWLStrings.GetString(WLResIDs.DOWNLOADING_FILE_X_ELLIPSIS), strFilename));
                        m_actualThreadParam.ProgressCallback.StepTo(progressPercent);
                    }
                }
            }
        }

        /// <summary>
        /// Registered as event handler for the SpeechExec application update downloading complete event.
        /// </summary>
        /// <param name="e">Carries success/failure information.</param>
        private void onSpeechExecAppUpdateDownloadComplete(object sender, UpdateCompleteEventArgs e)
        {
            // On success the timestamp is stored again at completion time, which moves the next
            // automatic check forward past the one stored before the check.
            if (e.UpdateSucceeded)
            {
                // store update info into DB
                Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings.LocalPreferencesManager.I.storeUpdaterInfo(
                    RoleInfo.UserRoleAsInt,
                    this.RoleDependentSpeechExecAppUpdateInfoID,
                    DateTime.Now);
            }
            else
            {
                // signal errors
                if (e.FailureException != null)
                {
                    ErrorHelper.ShowErrorMessage(e.FailureException);
                }
            }

            // set result properties
            this.m_LastSpeechExecApplicationUpdateResults = e;


            setIsSpeechExecApplicationUpdateDownloadRunning(false);

            // The flag is only ever set to true here. A failed or aborted download leaves an
            // earlier true value unchanged.
            if (e.UpdateSucceeded && !e.AbortedByUser)
            {
                this.m_bIsSpeechExecUpdateDownloaded = true;
            }
        }

        /// <summary>
        /// Registered as event handler for the DPM firmware update downloading complete event.
        /// </summary>
        private void onDPMUpdateDownloadComplete(object sender, UpdateCompleteEventArgs e)
        {
            // This is the DPM counterpart of the SpeechExec completion handler and stores the DPM
            // timestamp on success.
            if (e.UpdateSucceeded)
            {
                // store update info into DB
                Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings.LocalPreferencesManager.I.storeUpdaterInfo(
                    RoleInfo.UserRoleAsInt,
                    SWUpdateHelper.UPDATEINFO_DPM_ID,
                    DateTime.Now);
            }
            else
            {
                // signal errors
                if (e.FailureException != null)
                {
                    ErrorHelper.ShowErrorMessage(e.FailureException);
                }
            }

            // set result properties
            this.m_LastDPMUpdateResults = e;

            setIsDPMUpdateDownloadRunning(false);

            if (e.UpdateSucceeded && !e.AbortedByUser)
            {
                // A successful DPM download enables the firmware copy step.
                // installDPMFirmwareUpgrade clears this flag again once it has run.
                this.m_bIsDPMUpdateDownloaded = true;
            }
        }
    }
}
