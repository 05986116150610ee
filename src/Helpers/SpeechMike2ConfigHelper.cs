using System;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.API;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Exceptions;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.Classes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
     /// <summary>
    /// Helps Speech Mike2 specific tasks
    /// </summary>
    internal sealed class SpeechMike2ConfigHelper
    {

        private static SpeechMike2ConfigHelper m_I = null;
        /// <summary>
        /// Null until initMike2Obj runs; IsMikeObjValid tests exactly this.
        /// </summary>
        private DCWizard m_mikeWiz = null;

        /// <summary>
        /// Singleton class
        /// </summary>
        private SpeechMike2ConfigHelper()
        {
        }


        /// <summary>
        /// Instance
        /// </summary>
        internal static SpeechMike2ConfigHelper I
        {
            get 
            {
                // If initialize throws, the exception leaves this getter and m_I stays null, so
                // the next access tries again.
                if(m_I == null)
                    initialize();

                return m_I; 
            }
        }

        /// <summary>
        /// Initializes 
        /// </summary>
        internal static void initialize()
        {            
            // Tears down any previous instance first, so its wizard is deactivated and
            // unsubscribed before it is replaced.
            deinitialize();            
            m_I = new SpeechMike2ConfigHelper();
            try
            {
                m_I.initMike2Obj();
            }
            catch
            {
                // deinit if init goes wrong
                deinitialize();                
                // The instance has already been cleared, so no half-built helper stays reachable.
                throw; // re-throw to caller
            }
        }
        /// <summary>
        /// Clears
        /// </summary>
        internal static void deinitialize()
        {
            if (m_I != null)
            {
                if (m_I.IsMikeObjValid == true)
                {
                    // Deactivates before unsubscribing. Both steps log or ignore their own errors,
                    // so m_I is always cleared.
                    m_I.deactivateMike();
                    m_I.deinitMike2Obj();
                }

                m_I = null;
            }
        }

        /// <summary>
        /// Deactivates SpeechMike and stops LED blinking
        /// </summary>
        internal void deactivateMike()
        {
            if (this.IsMikeObjValid == true)
            {
                try
                {
                    m_mikeWiz.Deactivate();
                }
                catch ( Exception ex )
                {
                    // Logged only, so deinitialize goes on even if the device refuses.
                    Trace.LogError("deactivateMike: " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Activates SpeechMike and activates LED blinking
        /// </summary>
        internal void activateMike()
        {
            if (this.IsMikeObjValid == true)
            {
                try
                {
                    m_mikeWiz.Activate();
                }
                catch (Exception ex)
                {
                    Trace.LogError("activateMike: " + ex.Message);
                }
            }
        }

 
        /// <summary>
        /// Resets SpeechMike device if it is connected
        /// </summary>
        internal void resetConnectedSpeechMikeDevice()
        {
            if (this.IsMikeObjValid == false)
            {
                // Returns silently when there is no wizard.
                return;
            }

            // handle if running under Citrix TS (resetting device not supported at all)
            if( APIHelper.IsRunningInTerminalServices == true )
            {
                FormManager.MsgBox(ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_SPEECHMIKE_RESET_NOT_SUPPORTED_UNDER_CITRIX_TS), 
                    UICommon.Resources.ResManUICommon.GetString(UICommon.Resources.ResIdsUICommon.ERROR_GENERIC_TITLE), 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            try
            {
                try
                {
                    // Wait cursor on the top-most form. The finally restores it even when
                    // ResetDevice throws something else, which then propagates to the caller.
                    FormManager.I.TopMostForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    m_mikeWiz.ResetDevice();
                }
                catch (ExNotSupportedOnTerminalServices exNotSupported)
                {
                    ErrorHelper.ShowErrorMessage(exNotSupported);
                }
            }
            finally
            {
                FormManager.I.TopMostForm.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Configures SpeechMike2 device
        /// </summary>
        internal void showSpeechMikeDeviceConfigWizard()
        {
            // handle if running under Citrix TS (wizard not working at all)
            if( APIHelper.IsRunningInTerminalServices == true )
            {
                FormManager.MsgBox(ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_SPEECHMIKE_WIZARD_NOT_SUPPORTED_UNDER_CITRIX_TS), 
                    UICommon.Resources.ResManUICommon.GetString(UICommon.Resources.ResIdsUICommon.ERROR_GENERIC_TITLE), 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            try
            {
                // The top-most form is passed to the wizard. Only the terminal services exception
                // is handled here, and others propagate.
                m_mikeWiz.ShowWizard(FormManager.I.TopMostForm);
            }
            catch( ExNotSupportedOnTerminalServices exNotSupported )
            {
                ErrorHelper.ShowErrorMessage( exNotSupported );
            }
        }

        /// <summary>
        /// returns a string describing the connected SpeechMike device (e.g. for dialog About box)
        /// </summary>
        internal string ConnectedSpeechMikeInfo
        {
            get
            {

                try
                {
                    DeviceInfo[] devices = new DeviceInfo[0];
                    // Only the first device found is reported.
                    m_mikeWiz.GetDeviceInfo(out devices);
                    if (devices.Length > 0)
                    {
                        DeviceInfo deviceInfo = devices[0];

                        string sDeviceVersion = deviceInfo.FirmwareVersion;
                        string sDeviceName = deviceInfo.DeviceName;

                        // Null or empty name and version are shown as "-".
                        if (sDeviceVersion == null || sDeviceVersion == "")
                        {
                            sDeviceVersion = "-";
                        }
                        if (sDeviceName == null || sDeviceName == "")
                        {
                            sDeviceName = "-";
                        }

                        return string.Format(ResManWLStrings.GetString(WLResIDs.SPEECHMIKE_ABOUT_BOX_INFO), sDeviceName, sDeviceVersion);

                    } // if num==0 devices found        
                }
                catch (ExNotSupportedOnTerminalServices)
                {
                    // The not-supported message is put into the text in place of device details.
                    string sDeviceVersion = ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_NOT_SUPPORTED_UNDER_CITRIX_TS);
                    string sDeviceName = "-";
                    return string.Format(ResManWLStrings.GetString(WLResIDs.SPEECHMIKE_ABOUT_BOX_INFO), sDeviceVersion, sDeviceName);
                }
                catch( Exception e )
                {
                    // Other errors are shown to the user, and the code then falls through to the
                    // "-" text.
                    ErrorHelper.ShowErrorMessage(e);
                }

                // Reached when no device is found or after a general error.
                return string.Format(ResManWLStrings.GetString(WLResIDs.SPEECHMIKE_ABOUT_BOX_INFO), "-", "-");
            }
        }

        /// <summary>
        /// returns number of detected DPMs     - or 0 if problem
        ///</summary>
        internal int NumberOfDPMs
        {
            get
            {
                int iDPMsConnected = 0;
                try
                { // call SpeechMikeWiz
                    // Any exception, including one from a missing wizard, leaves the result at 0.
                    iDPMsConnected = m_mikeWiz.GetNumberOfDPMs();

                }
                catch (System.Exception)
                {
                    // couldn't load SpeechMikeWizard controller or it simply didn't detect any device
                }

                return iDPMsConnected;
            }
        }

        /// <summary>
        /// returns true if string is null or empty...
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private bool isNonInitializedSerialNummaString(string s)
        {
            // Only null or "" count as not initialized; whitespace does not.
            if (s == null || s == "")
            {
                return true;
            }

            return false;
        }



        /// <summary>
        /// true if SpeechMike2 object is valid
        /// </summary>
        private bool IsMikeObjValid
        {
            get
            {
                return m_mikeWiz != null;
            }
        }

        /// <summary>
        /// initializes SpeechMikeWiz2 object to retrieve Device-info
        /// </summary>
        private void initMike2Obj()
        {
            m_mikeWiz = new DCWizard();
            // Subscribed here and removed in deinitMike2Obj. Removing with a new delegate works
            // because delegates compare by target and method.
            m_mikeWiz.BarcodeScanned += new DCWizard.BarcodeScannedEventHandler(m_mikeWiz_BarcodeScanned);
        }

        /// <summary>
        /// deinitializes SpeechMike2 object to retrieve Device-info
        /// </summary>
        private void deinitMike2Obj()
        {
            if (m_mikeWiz != null)
            {
                try
                {
                    // Errors here are ignored, so the wizard reference is always dropped.
                    m_mikeWiz.BarcodeScanned -= new DCWizard.BarcodeScannedEventHandler(m_mikeWiz_BarcodeScanned);

                }
                catch
                {
                }

                m_mikeWiz = null;
            }
        }


        private void m_mikeWiz_BarcodeScanned(BarcodeScannedEventArgs e)
        {
            IBarcodeScan barcodeScanningForm = FormManager.I.TopMostForm as IBarcodeScan;

            // Scans are dropped unless the top-most form implements IBarcodeScan and is active.
            if (barcodeScanningForm == null || barcodeScanningForm.IsActive == false)
                return;

            BarcodeScanArgs barcodeScanArgs = new BarcodeScanArgs(e.ScannedBarcode);
            // Settings are read at each scan, so changes take effect on the next barcode.
            barcodeScanArgs.ConfirmScan = UserSettController.QuickAccess.BarCode_ConfirmScan;
            barcodeScanArgs.EventTriggeredScan = UserSettController.QuickAccess.BarCode_EnableEventTriggeredScan;
            barcodeScanArgs.ScanToPropertyIDs = UserSettController.QuickAccess.BarCode_ScanToPropertyIDs;
            barcodeScanningForm.NewBarcodeScanned(barcodeScanArgs);
        }
    }
}
