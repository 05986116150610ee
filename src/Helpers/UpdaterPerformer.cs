/*
 * Wraps one SoftwareUpdater to check for, and optionally download, application updates and DPM
 * device firmware updates, returning the outcome in an SWUpdateRetVal. The constructor subscribes
 * to the updater's three events and re-raises each through this class's own internal events, so
 * callers subscribe here instead of to the updater. Proxy and local config settings are pushed
 * onto the updater by reConfigure or the LocalConfigFile setter before a check. Each check method
 * runs the check first and, only when an update is found and download is requested, switches the
 * updater to synchronous download on the same instance. SWUpdateProgressThreadParam bundles check
 * options, a cancel test and the results.
 */
using System;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Updater;

using DPM = Zentevik.GALNENIA.SpeechExec.DPM;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
  #region UpdaterPerformerBase

  /// <summary>Class that itself uses a SoftwareUpdater object.</summary>
  class UpdaterPerformerBase
  {
    /// <summary>
    /// Kept for the object's lifetime; every check, setting and event here goes through this one
    /// instance, so settings made by reConfigure persist for later checks.
    /// </summary>
    SoftwareUpdater m_upd = new SoftwareUpdater();

    #region interface

    internal UpdaterPerformerBase()
    {
      // Wired once here with no unsubscribe; each handler forwards to the matching internal event
      // below.
      m_upd.OnDownloadProgress += new SoftwareUpdater.DownloadProgressEventHandler(onUpdaterOnDownloadProgress);
      m_upd.OnUpdateComplete   += new SoftwareUpdater.UpdateCompleteEventHandler(onUpdaterOnUpdateComplete);
      m_upd.OnQueryDownloadUpdate += new SoftwareUpdater.QueryDownloadUpdateEventHandler(onUpdaterOnQueryDownloadUpdate);
    }

    /// <summary>
    /// Re-reads the proxy and clears the updater's local config file, so a path set earlier through
    /// LocalConfigFile must be set again after this call if still needed.
    /// </summary>
    internal void reConfigure()
    {
      reConfigureProxy();
      m_upd.LocalConfigFile = "";
    }

    protected void reConfigureProxy()
    {
      // Cleared first so that switching the proxy option off, or leaving the address blank,
      // removes a proxy set by an earlier call.
      m_upd.Proxy = "";

      if (SWUpdateHelper.I.UPD_UseProxy)
      {
        string sProxy = SWUpdateHelper.I.UPD_ProxyAddress.Trim();
        if (sProxy != null && sProxy != "")
        {
          // Address and port are joined as "host:port", e.g. address "myproxy" with port 8080
          // becomes "myproxy:8080".
          sProxy += ":" + Common.Utility.NumberHelper.intToInnerString(SWUpdateHelper.I.UPD_ProxyPort);
          m_upd.Proxy = sProxy;
        }
      }
    }

    internal string LocalConfigFile
    {
      set
      {
        if (value != null && value != "")
        {
          value = System.IO.Path.Combine(Common.Utility.DirectoryHelper.getDirectory(Application.ExecutablePath), System.IO.Path.GetFileName(value));
        }
        m_upd.LocalConfigFile = value;
      }
    }
    
    /// <summary>
    /// With bDownloadIfUpdateAvailable false only the check runs; otherwise a found update with no
    /// connection error is downloaded synchronously and the download call's result replaces
    /// SpeechExecUpdateAvailable.
    /// </summary>
    internal SWUpdateRetVal checkForUpdateAndDownload(bool bShowUI, bool bDownloadIfUpdateAvailable)
    {
      SWUpdateRetVal retVal = new SWUpdateRetVal();

      m_upd.ShowUI = bShowUI;
      Form topMostForm = FormManager.I.TopMostForm;

      retVal.SpeechExecUpdateAvailable = m_upd.CheckForUpdates((IWin32Window)topMostForm, out retVal.ConnectionError);

      // Taken after the first check only, so it does not reflect the later download step.
      retVal.DetailedErrorInfo = m_upd.ErrorInformation;

      if (!retVal.ConnectionError && retVal.SpeechExecUpdateAvailable)
      {
        if (bDownloadIfUpdateAvailable)
        {
          m_upd.DownloadAsync = false;
          retVal.SpeechExecUpdateAvailable = m_upd.CheckForUpdatesAndDownload((IWin32Window)topMostForm);
        }
      }
      return retVal;
    }

    internal SWUpdateRetVal checkForUpdateForDPMAndDownload(bool bShowUI, bool bDownloadIfUpdateAvailable)
    {
      SWUpdateRetVal retVal = new SWUpdateRetVal();
      retVal.DPMUpdateAvailable = false;

      // With no controller or an empty drive letter the method returns with every flag false and
      // the updater is not called.
      if (DPMController.I == null || DPMController.I.DriveLetter == "")
      {
        return retVal;
      }

      m_upd.ShowUI = bShowUI;

      DPM.Enums.enDpmDeviceType et = DPMController.I.PhysicalDeviceType;
      string sFirmware = DPMController.I.FirmwareVersion;
      string strMacAddress = DPMController.I.MACAddress;

      // Short-circuit: when the local test says a firmware update is not possible, the online
      // check is skipped and ConnectionError stays false.
      if (!IsDPMFirmwareUpdatePossible(et, sFirmware) ||
          !m_upd.CheckForDpmFirmwareUpdates((IWin32Window)FormManager.I.TopMostForm,
                                             et,
                                             sFirmware,
                                             strMacAddress,
                                             out retVal.ConnectionError))
      {
        retVal.DPMUpdateAvailable = false;
        return retVal;
      }

      retVal.DPMUpdateAvailable = true;

      if (bDownloadIfUpdateAvailable)
      {
        m_upd.DownloadAsync = false;
        // Device type and firmware are read again from the controller; DPMUpdateAvailable stays
        // true whatever this call returns.
        m_upd.CheckForDpmFirmwareUpdatesAndDownload((IWin32Window)FormManager.I.TopMostForm,
                                                                     DPMController.I.PhysicalDeviceType,
                                                                     DPMController.I.FirmwareVersion);
      }
      return retVal;
    }

    /// <summary>
    /// Static test from SoftwareUpdater, also used as the first gate in
    /// checkForUpdateForDPMAndDownload.
    /// </summary>
    internal bool IsDPMFirmwareUpdatePossible(DPM.Enums.enDpmDeviceType devType, string strFirmware)
    {
      return SoftwareUpdater.IsFirmwareUpdatePossible(devType, strFirmware);
    }

    #endregion interface

    #region Update eventing

    private void onUpdaterOnDownloadProgress(string strFilename, int progressPercent, ref bool bCancelDownload)
    {
      OnDownloadProgressEvent(strFilename, progressPercent, ref bCancelDownload);
    }

    /// <summary>
    /// Virtual so a derived class can intercept progress; bCancelDownload is passed by reference,
    /// so a subscriber setting it to true reaches the updater's handler.
    /// </summary>
    protected virtual void OnDownloadProgressEvent(string sFilename, int iProgressPercent, ref bool bCancelDownload)
    {
      if (DownloadProgressEvent != null)
      {
        DownloadProgressEvent.Invoke(sFilename, iProgressPercent, ref bCancelDownload);
      }
    }

    /// <summary>
    /// With no subscriber the updater's event is simply dropped.
    /// </summary>
    private void onUpdaterOnUpdateComplete(object sender, UpdateCompleteEventArgs e)
    {
      if (UpdateDownloadCompleteEvent != null)
      {
        UpdateDownloadCompleteEvent(sender, e);
      }
    }

    private void onUpdaterOnQueryDownloadUpdate(QueryDownloadUpdateEventArgs e)
    {
      if (QueryDownloadUpdateEvent != null)
      {
        QueryDownloadUpdateEvent(e);
      }
    }

    /// <summary>Event fired when software update is available and user has not yet been asked if shall be downloaded</summary>
    internal event SoftwareUpdater.QueryDownloadUpdateEventHandler QueryDownloadUpdateEvent;

    internal event SoftwareUpdater.DownloadProgressEventHandler DownloadProgressEvent;
    internal event SoftwareUpdater.UpdateCompleteEventHandler UpdateDownloadCompleteEvent;
    
    #endregion Update eventing
  }

  #endregion UpdaterPerformerBase
  
  #region SWUpdateProgressThreadParam

  /// <summary>
  /// IsProgressCancelPressed reports false when no ProgressCallback is attached.
  /// </summary>
  internal class SWUpdateProgressThreadParam : ProgressOpThreadParamBase
  {
    internal bool IsProgressCancelPressed
    {
      get { return ProgressCallback != null && ProgressCallback.IsAborting; }
    }
    
    internal bool                CheckSpeechExecUpdates = false;
    internal bool                CheckDPMUpdates = false;
    internal bool                ShowUIForChecking = false;
    internal bool                ShowProgressIndication = false;
    
    internal bool                UserCancelled = false;
    internal SWUpdateRetVal      UpdateReturnValues = new SWUpdateRetVal();
  }

  #endregion SWUpdateProgressThreadParam

  #region SWUpdateRetVal

  /// <summary>
  /// Plain fields rather than properties, so the check methods can pass ConnectionError straight in
  /// as an out argument.
  /// </summary>
  internal class SWUpdateRetVal
  {
    internal bool      SpeechExecUpdateAvailable = false;
    internal bool      DPMUpdateAvailable = false;
    internal bool      ConnectionError = false;
    internal UpdaterErrorInformation DetailedErrorInfo = null;

    public SWUpdateRetVal()
    {
    }
  }

  #endregion SWUpdateRetVal
}
