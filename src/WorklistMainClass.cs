/*
 * Starts and shuts down the worklist desktop application. Main first makes sure only one instance
 * runs, using named system mutexes. It then parses the command line, hooks process-wide exception
 * and assembly-resolve handlers and calls initializeInstance, which chooses either the admin
 * wizard path or the normal worklist path. The normal path loads user settings, shows a splash
 * screen, requests a license, loads audio formats and then initializes controllers, helpers, the
 * main form, the folder tree and the functionalities in a fixed order, updating splash progress as
 * it goes. The created form is held by the static singleton m_Instance and run with
 * Application.Run. deinitializeInstance tears the controllers down in a set order once the message
 * loop ends or start-up fails.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Reflection;

using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Admin;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources.AppIcons;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;

using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing;

using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.Audio;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.API;

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    //*****************************************************************************
    /// <summary> This class holds WorkList's main method as well as some worklist-global
    ///  variables and methods.
    /// </summary>
    //*****************************************************************************
    internal sealed class WorklistMainClass
    {
        //=============================================================================
        /// <summary> License type identifier of the desktop software. </summary>
        //=============================================================================
        private const string MY_DICTATE_SP_LICENSE_TYPE = "5EA6B0A5-21F0-41a6-A067-D989C5B34C79";

        //=============================================================================
        /// <summary> Holds whether the system runs on NT or 2000. </summary>
        //=============================================================================
        private static bool m_bIsOSWin2000 = false;

        //=============================================================================
        /// <summary> Holds the access pointer to the single instance. </summary>
        //=============================================================================
        private static WorklistMainClass m_Instance = null;

        //=============================================================================
        /// <summary> Holds whether the application runs in admin mode. </summary>
        //=============================================================================
        private static bool m_bAdminMode = false;

        //=============================================================================
        /// <summary> Holds the single instance checker. </summary>
        //=============================================================================
        private static SingleInstance m_singleInstance = null;

        //=============================================================================
        /// <summary> Holds whether an 'UpgradeDongle' license has been obtained. </summary>
        //=============================================================================
        private static bool m_IsUpgradeProDongleMode = false;

        //=============================================================================
        /// <summary> Holds whether an enterprise license has been requested. </summary>
        //=============================================================================
        private static bool entLicRequested = false;

        //---------------------------------------------------------------------
        /// <summary> Holds reference to splash screen manager object. </summary>
        //---------------------------------------------------------------------
        private SplashScreenManager m_splashScreenMan = null;

        //-----------------------------------------------------------------------
        /// <summary> Holds reference to main form instance. </summary>
        //-----------------------------------------------------------------------
        private Form m_MainForm = null;

        //----------------------------------------------------------------------------------
        /// <summary> Holds tha command line info. </summary>
        //----------------------------------------------------------------------------------
        internal static CommandLineParameters CommandLineInfo;

        //=====================================================================
        internal class SingleInstance : IDisposable
        {
            /// <summary>
            /// Named mutexes are visible to every process in the session. Whichever process creates
            /// the common one first counts as the first instance, and the two variant mutexes let a
            /// dictate process tell whether another variant is already running. The names must
            /// match in any process that is meant to detect this one.
            /// </summary>
            private const string SPEECHEXEC_COMMON_MUTEX_NAME = "SpeechExec_1234567890987654321";
            private const string SPEECHEXEC_DICT_MUTEX_NAME = "SpeechExecDictate_987654321";
            private const string SPEECHEXEC_TRAN_MUTEX_NAME = "SpeechExecTranscribe_432198765";
            /// <summary>
            /// Every top-level window title is compared against this prefix in FindWindowCallback
            /// to find the window of an instance that is already running.
            /// </summary>
            private const string SPEECHEXEC_COMMON_WINDOW_CAPTION_PREFIX = "SpeechExec ";

            /// <summary>
            /// True only while this process owns the common mutex. Dispose releases the mutex only
            /// in that case, because ReleaseMutex throws when called by a non-owner.
            /// </summary>
            private bool m_bCommonOwnedByThisProcess = false;

            private Mutex m_mtxCommonSingleInstance = null;

            /// <summary>
            /// Built by setAppDependentWindowCaptionPrefix from the common prefix plus a
            /// role-dependent part.
            /// </summary>
            private string m_sAppDependentWindowCaptionPrefix;

            /// <summary>
            /// Outcome of the constructor's checks, published through IsFirst; stays false when
            /// another instance was found.
            /// </summary>
            private bool m_bIsFirst = false;

            /// <summary>
            /// Out value of the dictate mutex creation: true only if this call created the mutex
            /// and so received initial ownership.
            /// </summary>
            private bool m_bDictateOwned = false;
            private Mutex m_mtxDictSingleInstance = null;

            private bool m_bTranscribeOwned = false;
            private Mutex m_mtxTranSingleInstance = null;

            //================================================================
            /// <summary> Constructor. </summary>
            //================================================================
            internal SingleInstance()
            {
                setAppDependentWindowCaptionPrefix();
                // Requesting initial ownership means the out flag is true only for the process
                // that creates the mutex; every later process opens the existing mutex, gets false
                // and does not own it.
                m_mtxDictSingleInstance = new Mutex(true, SPEECHEXEC_DICT_MUTEX_NAME, out m_bDictateOwned);
                m_mtxCommonSingleInstance = new Mutex(true, SPEECHEXEC_COMMON_MUTEX_NAME,
                    out m_bCommonOwnedByThisProcess);

                // Creating the common mutex means no other instance exists, so there is no window
                // to search for.
                if (m_bCommonOwnedByThisProcess)
                {
                    m_bIsFirst = true;
                    return;
                }

                bool bTranOwned = false;
                // The transcribe mutex is created or opened without ownership only to learn
                // whether it already existed: bTranOwned is true when this call created it. The
                // handle is closed at once because nothing waits on it.
                m_mtxTranSingleInstance = new Mutex(false, SPEECHEXEC_TRAN_MUTEX_NAME, out bTranOwned);
                m_mtxTranSingleInstance.Close();

                // Another process has already created the transcribe mutex, but none had created
                // the dictate mutex. This dictate process may therefore run next to it. Trace:
                // common = false, dictate = true, transcribe created = false, so IsFirst becomes
                // true.
                if (m_bDictateOwned && !bTranOwned)
                {
                    m_bIsFirst = true;
                    return;
                }

                // In any other case an instance is already running: its window is located by
                // caption and brought to the front. Failures are only logged, so the second
                // process can still exit quietly.
                try
                {
                    IntPtr hWnd = IntPtr.Zero;
                    // EnumWindows calls FindWindowCallback once for each top-level window until
                    // the callback returns false. If no title matches, hWnd stays IntPtr.Zero and
                    // the calls below receive a zero handle.
                    APIHelper.EnumWindows(
                        new APIHelper.EnumWindowsProcType(FindWindowCallback), ref hWnd);

                    // A minimized window is restored with OpenIcon; a window that is not minimized
                    // is only brought to the foreground.
                    if (APIHelper.IsIconic(hWnd))
                    {
                        APIHelper.OpenIcon(hWnd);
                    }
                    else
                    {
                        APIHelper.SetForegroundWindow(hWnd);
                    }
                }
                catch (Exception ex)
                {
                    // A lookup failure is logged as a warning; m_bIsFirst stays false, so Main
                    // still exits.
                    Trace.LogWarning(ex.ToString());
                }
            }

            //================================================================
            /// <summary> Destructor. </summary>
            //================================================================
            public void Dispose()
            {
                Trace.LogEnter("SingleInstance", "Dispose");

                // Release happens only when this process owns the common mutex. Clearing the flag
                // turns a second Dispose call into a no-op. Exceptions from ReleaseMutex, for
                // example when it is called from a thread that does not own the mutex, are ignored
                // because this runs during shutdown.
                if (m_bCommonOwnedByThisProcess)
                {
                    try
                    {
                        m_mtxCommonSingleInstance.ReleaseMutex();
                    }
                    catch (Exception)
                    {
                    }
                    m_bCommonOwnedByThisProcess = false;
                }
            }


            //================================================================
            /// <summary> Is the first instance running. </summary>
            //================================================================
            internal bool IsFirst
            {
                get
                {
                    return m_bIsFirst;
                }
            }


            //================================================================
            ///<summary> Callback method for EnumWindows API call
            ///            for the current process and the siblings. </summary>
            //================================================================
            private bool FindWindowCallback(IntPtr hWnd, ref IntPtr lParam)
            {
                Trace.LogEnter("SingleInstance", "FindWindowCallback");

                // Titles longer than 99 characters are cut off. Only the leading prefix is
                // compared, so this does not affect matching.
                System.Text.StringBuilder sb = new System.Text.StringBuilder(100);
                APIHelper.GetWindowText(hWnd, sb, sb.Capacity);

                // only compare up to the prefix, the mode(admin/normal) need not be the same
                if (sb.ToString().StartsWith(SPEECHEXEC_COMMON_WINDOW_CAPTION_PREFIX))
                {
                    // The handle travels back to the constructor through the ref parameter.
                    // Returning false stops the enumeration, so the first matching window wins.
                    lParam = hWnd;
                    return false;
                }
                return true;
            }

            //----------------------------------------------------------------------------------
            /// <summary> Sets the <see cref="m_sAppDependentWindowCaptionPrefix"/>  member variable
            ///           depending on the value of <see cref="RoleInfo.IsAuthor"/>.  </summary>
            //----------------------------------------------------------------------------------                        
            private void setAppDependentWindowCaptionPrefix()
            {
                // Starts from the shared prefix, appends a part chosen by RoleInfo.IsAuthor and
                // then a common suffix.
                m_sAppDependentWindowCaptionPrefix = SPEECHEXEC_COMMON_WINDOW_CAPTION_PREFIX;

                if (RoleInfo.IsAuthor)
                {
                    m_sAppDependentWindowCaptionPrefix += "Pro Dic";
                }
                else
                {
                    m_sAppDependentWindowCaptionPrefix += "Pro Tra";
                }
                m_sAppDependentWindowCaptionPrefix += "Dic";
            }
        }

        //----------------------------------------------------------------------------------
        /// <summary> static constructor. </summary>
        //----------------------------------------------------------------------------------
        static WorklistMainClass()
        {
            // Check if the OS version is NT
            Version oOsVersion = Environment.OSVersion.Version;
            // The static constructor runs once, before any static member is used, so IsOSWin2000
            // is already set when initializeInstance checks it.
            PlatformID oOsPlatform = Environment.OSVersion.Platform;
            // Windows 2000 reports the NT platform with version 5.0. XP, for example, reports 5.1,
            // so the result there is false.
            m_bIsOSWin2000 = (oOsPlatform == PlatformID.Win32NT) && (oOsVersion.Major == 5) && (oOsVersion.Minor == 0);
        }

        //----------------------------------------------------------------------------------
        /// <summary> Constructor. </summary>
        //----------------------------------------------------------------------------------
        internal void WorkListMainClass()
        {
            Trace.LogEnter("WorklistMainClass", "WorkListMainClass");

        }


        //----------------------------------------------------------------------------------
        /// <summary> De-initializes the application instance. Last method to call in
        /// Main() method. Does NOT re-throw exceptions. </summary>
        //----------------------------------------------------------------------------------
        internal static void deinitializeInstance()
        {
            // The whole teardown is wrapped so that no exception escapes, because Main calls this
            // on every exit path, including from a finally block.
            try
            {
                // Admin mode never runs initializeWLInstance, so there are no worklist controllers
                // to tear down.
                if (m_bAdminMode == false)
                {
                    deinitializeWLInstance();                    
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only; a dialog at this point could appear after the main form
                // has gone.
                Trace.LogError(ex);
                // Do not re-throw exception, because this method is
                // always called when the application is about to end.
            }
        }

        //----------------------------------------------------------------------------------
        /// <summary> Initializes the application instance. First method to call in
        /// Main() method. </summary>
        /// <returns> False if the login has not been successful or the user cancels it,
        ///             true if everything goes well. </returns>
        //----------------------------------------------------------------------------------
        internal static bool initializeInstance()
        {
            //Instantiate self.
            m_Instance = new WorklistMainClass();
           
            // Names the UI thread after the application type and role, for example "Dictate_"
            // followed by the role value, so its trace output can be told apart.
            Thread.CurrentThread.Name = AppType.ToString() + "_" + RoleInfo.UserRole.ToString();

            bool bOnlyReadAppTypeAndRole = false;            
            bool bFireSpeechExecSettingsChangedEventOnLoad = false;  
            // The registry settings must be loaded here, because the culture change below reads
            // UILanguage from CommonRegistrySettings.CommonInstance.
            CommonRegistrySettings.initialize(bOnlyReadAppTypeAndRole, AppType, RoleInfo.UserRole, bFireSpeechExecSettingsChangedEventOnLoad, false);

            //**** migrates all necessary folders (if exists) from 1.xx to 2.00+ version structure
            Zentevik.GALNENIA.SpeechExec.Common.Utility.DirectoryHelper.migrateOldUserDirectories();

            //**** Initialize the Resource Manager to the appropriate language.
            CultureInfoManager.changeCulture(CommonRegistrySettings.CommonInstance.UILanguage);
            // Resource lookups use CurrentUICulture, so it must be set before any form or message
            // text is created.
            Thread.CurrentThread.CurrentUICulture = CultureInfoManager.CurrentSpeechExecCultureInfo;
            Trace.Log("CurrentUICulture set to:" + Thread.CurrentThread.CurrentUICulture.Name);
           
            // Either admin flag selects the admin wizard path. If both are set, UserAdmin wins
            // when WizardType is chosen below.
            m_bAdminMode = (CommandLineInfo.UserAdmin || CommandLineInfo.SysAdmin);

            // Visual styles are enabled on every system except Windows 2000, as detected in the
            // static constructor.
            if (m_bIsOSWin2000 == false)
            {
                Trace.Log("EnableVisualStyles");
                Application.EnableVisualStyles();
                Application.DoEvents();
            }

            // FormManager is set up before the two paths split, because both paths show message
            // boxes through it, including during error handling.
            FormManager.initialize();

            if (m_bAdminMode == true)
            {
                // The common application type is configured with admin true and
                // transcribe-with-dictate false. The normal path passes false for admin.
                Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.AppType.I.SetAppTypeAndRoleForCommon(AppType, RoleInfo.IsAuthor, false, true);
                
                // The admin path loads audio formats itself because it skips initializeWLInstance.
                // An empty format list throws, and Main's catch shows the error and ends start-up.
                loadAudioFormats();

                Trace.Log("createAdminMainForm");
                // The form must exist before WizardType is set, because AdminMainForm casts
                // m_MainForm and would be null beforehand.
                m_Instance.createAdminMainForm();

                Trace.Log("set WizardType");
                if (CommandLineInfo.UserAdmin)
                {
                    m_Instance.AdminMainForm.WizardType = SettingsWorkingStyleEnum.UserAdmin;
                }
                else if (CommandLineInfo.SysAdmin)
                {
                    m_Instance.AdminMainForm.WizardType = SettingsWorkingStyleEnum.SysAdmin;
                }
                Trace.Log("set WizardType done");

                Trace.Log("initializeAdmin");
                // Admin start-up succeeds or fails with initializeAdmin; there is no licensing or
                // controller setup on this path.
                return initializeAdmin();
            }
            else
            {
                Trace.Log("start initializeWLInstance");
                bool bResult = false;
                // Failures that end in a thrown exception, such as licensing errors, leave this
                // method and are handled by Main's catch. A false result means DictContWrapper
                // could not start.
                bResult = initializeWLInstance();
                Trace.Log("finished initializeWLInstance");

                return bResult;
            }

        }
        
        //----------------------------------------------------------------------------------
        /// <summary> load audio formats </summary>
        //----------------------------------------------------------------------------------
        private static void loadAudioFormats()
        {
            Trace.LogEnter("WorklistMainClass", "LoadAudioFormats");

            try
            {
                // load the allowed formats from a file
                Trace.Log("SupportedAudioFormats.initialize");
                // A missing or unreadable definition file falls into the catch below, and the
                // built-in defaults remain in use.
                SupportedAudioFormats.initialize(CommonRegistrySettings.CommonInstance.SupportedAudioFormatsFile);
            }
            catch
            {
                Trace.Log(CommonRegistrySettings.CommonInstance.SupportedAudioFormatsFile + " audio definition file is not found, using defaults.");
            }

            //Refill the format list 
            Trace.Log("refreshAudioFormats started");
            // The format list is refilled whether the file was read or the defaults apply.
            AudioFormatHelper.refreshAudioFormats();
            Trace.Log("refreshAudioFormats finished");

            // Zero subformats means no audio format can be used. The exception aborts start-up
            // through the caller.
            if (AudioFormatHelper.NumOfAllSubformats == 0)
            {
                throw new ExACMFormatEnumInvalParam();
            }
        }

        //-----------------------------------------------------------
        /// <summary> Free any held licenses. </summary>
        //-----------------------------------------------------------	
        internal static void FreeLicenses()
        {
          //----------------------------------------------------------
          // Free licenses (if available)
            ISpeechExecLicensing oLic =(PlayRecController.I == null) ? null : 
                                    PlayRecController.I.Dictation.Licensing;
          // PlayRecController.I is null if start-up failed before licensing was set up; in that
          // case there is nothing to free. The subtype matches the one requested for the current
          // role in requestLicense.
          if (oLic != null)
          {
              oLic.FreeSiteLicenseEx(RoleInfo.IsAuthor ? LicenseSubType.AUTHORSITE : LicenseSubType.ASSISTANTSITE);
          }
        }

        //----------------------------------------------------------------------------------
        /// <summary> De-initializes the WorkList application instance. </summary>
        //----------------------------------------------------------------------------------
        internal static void deinitializeWLInstance()
        {
            try
            {
              // The dictation cache is saved first, while every controller that feeds it is still
              // alive.
              DictContWrapper.saveDictationCache();

                // Free any licenses
                FreeLicenses();

              // Device, play/record, speech recognition and delivery controllers shut down before
              // the folder and settings layers they depend on.
              DPMController.deinitialize();
              PlayRecController.deinitialize();
              // Temporary files from play/stop toggling are deleted after PlayRecController has
              // stopped using them.
              PlayStopToggleHelper.deleteTempFiles();
              Controllers.SRController.deinitialize();
              DeliveryController.deinitialize();

              // Free SpeechMike2 opened editors
              SpeechMike2ConfigHelper.deinitialize();

              // Order is important !
              FolderDSManager.deinitialize();
              // The tree controller detaches only after the folder data source has been shut down.
              FolderTreeController.detach();

              // detach from main grid view instance's event handlers
              MainGridController.deactivateAll();

              // Property helpers are released before UserSettController, which the following
              // comment requires to go last among the helpers.
              UserDefaultPropertiesHelper.deinitialize();
              RenameByDictPropsHelper.deinitialize();

              // careful ! detaches from GALNENIA.SpeechExec.Shared.Registry events, do last from Helpers
              UserSettController.deinitialize();

              // DictContWrapper is torn down after every helper that was initialized on top of it.
              DictContWrapper.deinitialize();

              // The toolbar is reset and then detached, the reverse of attach followed by
              // initMainToolbarMan in initializeWLInstance.
              MainToolbarController.reset();
              MainToolbarController.detach();

              // FormManager is deinitialized after the controllers, mirroring its early setup in
              // initializeInstance.
              FormManager.deinitialize();

              try
              {
                // Failure to end the help process is ignored so the remaining shutdown is not
                // blocked.
                Help.I.KillHelpProcessIfExists();
              }
              catch (Exception) { }
            }
            finally
            {
                // The finally block runs the pending application update even when a teardown step
                // throws. That exception still propagates to deinitializeInstance, which logs it.
                if (SWUpdateHelper.I != null)
                {
                    SWUpdateHelper.I.installSpeechExecAppUpdate();
                }
            }
        }

        //----------------------------------------------------------------------------------
        /// <summary>
        /// Initializes the admin application instance immediately after
        /// startup. First method to call at admin application start.
        /// </summary>
        //----------------------------------------------------------------------------------
        internal static bool initializeAdmin()
        {
            // Sets up the pieces the admin wizard needs: the dictation container and the property
            // helpers, then attaches them to the wizard form.
            Trace.LogEnter("WorklistMainClass", "initializeAdmin");

            // On failure the user has already seen an error dialog in initDictContWrapper;
            // returning false makes Main deinitialize and exit.
            if (initDictContWrapper() == false)
            {
                return false;
            }

            Trace.Log("UserDefaultPropertiesHelper.initialize");
            // The admin path passes false here, while the normal path passes true.
            UserDefaultPropertiesHelper.initialize(false);

            Trace.Log("RenameByDictPropsHelper.initialize");
            RenameByDictPropsHelper.initialize();

            Trace.Log("PlayRecUserLabelsHelper.initialize");
            PlayRecUserLabelsHelper.initialize();

            Trace.Log("ScanBarcodeToDictPropsHelper.initialize");
            ScanBarcodeToDictPropsHelper.initialize();

            Trace.Log("CreateFinishedSubfoldersByDictPropsConfigHelper.initialize");
            CreateFinishedSubfoldersByDictPropsConfigHelper.initialize();

            (m_Instance.MainForm as FrmAdminWizard).attachHelpers();

            // Reaching here means every helper initialized without throwing; any exception before
            // this point propagates to Main's catch.
            return true;
        }

        //----------------------------------------------------------------------------------
        /// <summary> Initsalizes DictContWrapper.</summary>
        //----------------------------------------------------------------------------------
        private static bool initDictContWrapper()
        {
            Trace.LogEnter("WorklistMainClass", "initDictContWrapper");

            try
            {
                Trace.Log("DictContWrapper.initialize");
                // Any failure is turned into an error dialog and a false result, so callers only
                // need to check the return value.
                DictContWrapper.initialize();
            }
            catch (ExInvalidPropertyConfig ex1)
            {
                // The message names the corrupt configuration file and lists each missing tag on
                // its own line.
                String sSpecMessage = string.Format(ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_CORRUPT_DICT_PROP_CONFIG_FILE),
                    ex1.CorruptDictPropConfigFileSpec, String.Join("\n", ex1.MissingTags));
                FormManager.MsgBox(sSpecMessage,
                    WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The specific catch for a corrupt property configuration must stay before the
                // general Exception catch, or it would never be reached.
                return false;
            }
            catch (Exception ex)
            {
                // Any other initialization error is shown through the generic error dialog.
                ErrorHelper.ShowErrorMessage(ex);
                return false;
            }
            return true;
        }

        //-------------------------------------------------------------------------
        /// <summary> Shows the message that notify the user in how many days the
        /// enterprise license will be expire on local server.
        /// </summary>
        //-------------------------------------------------------------------------
        private static void showSiteLicenseRemainingDays(long numOfRemainingDays)
        {
            // The remaining day count fills the placeholder of the localized message.
            FormManager.MsgBox(
                string.Format(ResManWLStrings.GetString(WLResIDs.MESSAGE_SITE_LICENSE_X_REMAINING_DAYS), numOfRemainingDays),
                WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            return;
        }

        //----------------------------------------------------------------------------------
        /// <summary> Tries to retrieve an 'Upgrade-dongle license'. </summary>
        /// <returns> True if the license could be retrieved. </returns>
        //----------------------------------------------------------------------------------
        private static bool requestUpgradeDongleLicense()
        {
            // Only the author role of the DictContr type can fall back to an upgrade-dongle
            // license. Every other combination returns false, and requestLicense then throws.
            if ((AppType == WorklistAppType.DictContr) && RoleInfo.IsAuthor)
            {
                Trace.Log("Trying to retrieve an 'Upgrade-dongle license'");
                // Needs PlayRecController.I and its licensing object, which
                // PlayRecController.initializeLicensing creates before requestLicense runs.
                return PlayRecController.I.Dictation.Licensing.RequestLicenseEx(
                    LicenseSubType.UPGRADEDONGLE);
            }
            else
            {
                return false;
            }
        }

        //----------------------------------------------------------------------------------
        /// <summary> Display the 'enterprise license warning' message box. </summary>
        //----------------------------------------------------------------------------------
        private static void ShowEnterpriseLicenseWarningMessage(string message)
        {
            FormManager.MsgBox(message,
                    ResManWLStrings.GetString(WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        //-------------------------------------------------------------
        /// <summary>
        /// Request a license if it is not yet available.
        /// </summary>
        //-------------------------------------------------------------
        private static void requestLicense()
        {
            // The licensing object is cast to the concrete License type to reach SetLicenseType.
            // Below, it is also cast to ISpeechExecLicensing to set the server name.
            License oLicense    = (License)PlayRecController.I.Dictation.Licensing;        
            switch(AppType)
            {
                    // Dictate desktop software
                case WorklistAppType.Dictate:     
                    // Sets the desktop license type and then requests an author site license.
                    oLicense.SetLicenseType(MY_DICTATE_SP_LICENSE_TYPE);
                    oLicense.RequestLicenseEx(LicenseSubType.AUTHORSITE);
                    break;
                    // Transcribe desktop software
                case WorklistAppType.Transcribe:  
                    oLicense.SetLicenseType(MY_DICTATE_SP_LICENSE_TYPE);
                    // A failed transcribe request throws ExInvalidLicense, which leaves
                    // initializeInstance and ends start-up in Main.
                    if(!oLicense.RequestLicenseEx(LicenseSubType.TRANSCRIBESITE))
                    {
                        throw new ExInvalidLicense();
                    }
                    break;

                    // Pro dictation / transcription software
                default: 
                { 
                        // Retrieve 'Site-license use' settings
                    LicenseSubType subType   = (RoleInfo.IsAuthor) ? LicenseSubType.AUTHORSITE : LicenseSubType.ASSISTANTSITE;
                    // This reads user settings, so UserSettController must already be initialized;
                    // initializeWLInstance does that before calling this method.
                    bool           useSiteLic= UserSettController.QuickAccess.WL_UseLicenseServer;
                    bool           bHasSiteLic = false;
                    
                    // Site-license usage switched on?
                    if (useSiteLic)
                    {
                        Trace.Log("Use site lic. licensing");                        
                        // The progress bar stays at 40 percent while the server is set up and
                        // while the license is requested below.
                        m_Instance.setSplashScreenProgress(
                            ResManWLStrings.GetString((ResId)WLResIDs.SPLASH_CONNECTING_LICENSE_SERVER), 40);
                        // Retrieve manual licensing setting
                        string licenseServerNameBuf = UserSettController.QuickAccess.WL_LicenseServer;
                        // Set 'manual license connection' is available
                        if (licenseServerNameBuf != "")
                        {
                            // bHasSiteLic means only that a server name was accepted, not that a
                            // license was granted.
                            if (((ISpeechExecLicensing)oLicense).SetSiteLicenseServer(licenseServerNameBuf))
                            {
                                bHasSiteLic = true;
                            }
                            else
                            {
                                Trace.Log("Unable to set site lic. server name!");
                            }
                        }
                        else
                        {
                            Trace.Log("Empty site lic. server name");
                        }
                        
                    }

                    
                    m_Instance.setSplashScreenProgress(
                        ResManWLStrings.GetString((ResId)WLResIDs.SPLASH_REQUESTING_LICENSE), 40);
                    // Try a site license request
                    Trace.Log("request non-trial (dongle/site lic.) license");

                    // On failure: with site licensing on and a server set, ExInvalidSiteLicense is
                    // thrown. With site licensing on but no server, or with it off, an
                    // upgrade-dongle license is tried; if that also fails,
                    // ExCantConnectSiteLicenseServer or ExInvalidLicense is thrown, respectively.
                    if (!oLicense.RequestLicenseEx(subType))
                    {
                        // Site license use active?
                        if (useSiteLic)
                        {
                            // Site license available
                            if (bHasSiteLic)
                            {
                                throw new ExInvalidSiteLicense();
                            }
                            else
                            {
                                // Try a upgrade-dongle license request
                                if (requestUpgradeDongleLicense() == false)
                                {
                                    throw new ExCantConnectSiteLicenseServer();
                                }
                                else
                                {
                                    // A dongle fallback skips the site-license validity checks
                                    // below.
                                    m_IsUpgradeProDongleMode = true;
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Try a upgrade-dongle license request
                            if (requestUpgradeDongleLicense() == false)
                            {
                                throw new ExInvalidLicense();
                            }
                            else
                            {
                                // Same fallback as the site branch, but reached when site
                                // licensing is switched off.
                                m_IsUpgradeProDongleMode = true;
                                return;
                            }
                        }
                    }
                    else
                    {                    
                        // Server details and offline status are checked only when a site license
                        // server is in use.
                        if (useSiteLic)
                        {
                            SITEINFO siteLicInfo = new SITEINFO();
                            oLicense.GetSiteLicenseInfo(ref siteLicInfo);                        

                            // remove the null characters so that the text can be compared
                            string sSiteLicenseInfo = "";
                            try
                            {
                                // sCustomInfo holds bytes decoded with the system default code
                                // page, and embedded null characters are removed. A decoding
                                // failure leaves the string empty, so no info is stored or shown.
                                sSiteLicenseInfo = (System.Text.Encoding.Default.GetString(siteLicInfo.sCustomInfo)).Replace("\0", "");
                            }
                            catch(Exception)
                            {
                            }

                            if (sSiteLicenseInfo != "")
                            {
                                // The formatted text is stored in SiteLicHelper for later display,
                                // independently of the splash screen.
                                SiteLicHelper.I.SiteLicInfo =
                                    string.Format(ResManWLStrings.GetString((ResId)WLResIDs.SPLASH_LABEL_SITELIC_INFO),
                                    "\n" + sSiteLicenseInfo.Replace("\0", ""));
                            }


                            if (sSiteLicenseInfo != "")
                            {
                                // setSplashScreenSiteLicInfo formats the raw text itself, so it is
                                // passed unformatted.
                                m_Instance.setSplashScreenSiteLicInfo(sSiteLicenseInfo);
                            }                        

                            // expired starts true and turns false only when bOffline converts to a
                            // boolean. A conversion failure leaves it true and ends in
                            // ExInvalidSiteLicense.
                            bool expired = true;
                            bool offlineFlag = false;
                            try
                            {
                                offlineFlag = Convert.ToBoolean(siteLicInfo.bOffline);
                                expired = false;
                            }
                            catch
                            {
                            }

                            if (!expired)
                            {
                                // An online license needs no further check. An offline license is
                                // valid only while days remain: with 5 remaining days the user is
                                // told 5 and the value is stored; with 0, expired becomes true and
                                // an exception is thrown.
                                if (offlineFlag)
                                {
                                    if (siteLicInfo.lRemainingOfflineDays > 0)
                                    {
                                        expired = false;

                                        showSiteLicenseRemainingDays(siteLicInfo.lRemainingOfflineDays);

                                        SiteLicHelper.I.RemainingOfflineDays = siteLicInfo.lRemainingOfflineDays;                                        
                                    }
                                    else
                                    {
                                        expired = true;
                                    }
                                }
                            }
                            // An expired or unreadable site license aborts start-up through the
                            // caller.
                            if (expired)
                            {
                                throw new ExInvalidSiteLicense();
                            }      
                        }
                    }
                    break;
                }
            }
        }

        //----------------------------------------------------------------------------------
        /// <summary>
        /// Initializes the application instance. First method to call in
        /// Main() method.
        /// </summary>
        /// <returns> False if the login has not been successful or the user cancels it,
        ///             true if everything goes well. </returns>
        //----------------------------------------------------------------------------------
        internal static bool initializeWLInstance()
        {
            bool bTranscribeWithDictate = false;

            // Sets the common application type for the normal path: transcribe-with-dictate false
            // and admin false.
            Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.AppType.I.SetAppTypeAndRoleForCommon(AppType, RoleInfo.IsAuthor, bTranscribeWithDictate, false);

            Trace.Log("UserSettController.initialize");
            // User settings load first, because the splash decision, the startup delay and the
            // license settings below all read QuickAccess.
            UserSettController.initialize(DirectoryHelper.USER_ROOT_FOLDER, UICommon.UserSettings.UserSettings.CurrentUserFileName, RoleInfo.UserRole);

            // Show splashscreen if required
            if (!CommandLineInfo.Hidden && !UserSettController.QuickAccess.WL_StartupHiddenMode)
            {
                Trace.Log("Show splashscreen");
                // With hidden start-up from the command line or settings, no splash appears.
                // m_splashScreenMan then stays null, and every progress update below does nothing.
                m_Instance.showSplashScreen();
            }

            m_Instance.setSplashScreenProgress(ResManWLStrings.GetString((ResId)WLResIDs.SPLASH_LOAD_USER_SETTINGS), 10);

            // Auto-start settings are written to the registry from the user settings just loaded.
            UserSettController.I.updateAutoStartSettingsInRegistry();
            
            // Optionally delay initialization
            delayStartupIfNecessary(CommandLineInfo);

            // Licensing: license request
            PlayRecController.initializeLicensing();
            // requestLicense throws on failure, so nothing after this line runs without a license
            // or a dongle fallback.
            requestLicense();

            //**** Load audio format lists
            m_Instance.setSplashScreenProgress(ResManWLStrings.GetString((ResId)WLResIDs.SPLASH_LOAD_AUDIO_FORMATS), 50);
            // Formats load after licensing and before PlayRecController.initialize. An empty list
            // throws and ends start-up.
            loadAudioFormats();

            Trace.Log("PlayRecController.initialize");
            m_Instance.setSplashScreenProgress(ResManWLStrings.GetString((ResId)WLResIDs.SPLASH_INIT_AUDIO_COMPONENTS), 60);
            // Audio components initialize after the formats they rely on are available.
            PlayRecController.initialize();


            Trace.Log("LocalPreferencesManager.create");
            // Local preferences are created before the device controller and functionality setup
            // that follow.
            LocalPreferencesManager.create();

            Trace.Log("DPMController.initialize");
            try
            {
                // A device controller error is shown here and then rethrown so start-up stops.
                DPMController.initialize();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
                throw;
            }

            SWUpdateHelper.initialize();
            // Waits two seconds while pumping messages with DoEvents, so UI-thread work keeps
            // being processed; Thread.Sleep would block it.
            if (SWUpdateHelper.I.IsUpdateCheckForDPMNecessary)
            {
                // give the update check some time to finish
                DateTime now = DateTime.Now;
                while ((DateTime.Now - now).TotalSeconds < 2)
                {
                    Application.DoEvents();
                }
            }

            Trace.Log("FunctionalityController.initialize");
            // Functionalities are initialized before the main form. They are registered only
            // later, once folders and toolbar exist.
            FunctionalityController.initialize();

            // A false result ends start-up; Main then calls deinitializeInstance.
            if (!initDictContWrapper())
            {
                return false;
            }

            // Dictation caching starts once DictContWrapper is initialized.
            DictContWrapper.initDictationCaching();

            Trace.Log("createNormalMainForm");
            m_Instance.setSplashScreenProgress(ResManWLStrings.GetString((ResId)WLResIDs.SPLASH_INIT_APP_WINDOW), 80);
            // The form must exist before the toolbar and folder tree controllers, which attach to
            // its ToolbarMan, FolderTree and DeviceFolderTree.
            m_Instance.createNormalMainForm();
            // FormManager receives the main window so later dialogs can use it.
            FormManager.I.WLMain = m_Instance.NormalMainForm;

            Trace.Log("UserDefaultPropertiesHelper.initialize");
            // The normal path passes true here, while the admin path passes false.
            UserDefaultPropertiesHelper.initialize(true);

            Trace.Log("RenameByDictPropsHelper.initialize");
            RenameByDictPropsHelper.initialize();

            Trace.Log("PlayRecUserLabelsHelper.initialize");
            PlayRecUserLabelsHelper.initialize();

            Trace.Log("CreateFinishedSubfoldersByDictPropsConfigHelper.initialize");
            CreateFinishedSubfoldersByDictPropsConfigHelper.initialize();

            Trace.Log("ScanBarcodeToDictPropsHelper.initialize");
            ScanBarcodeToDictPropsHelper.initialize();

            Trace.Log("MainToolbarController.attach");
            // The toolbar controller attaches first, then MainToolbarInitHelper fills the same
            // toolbar manager.
            MainToolbarController.attach(m_Instance.NormalMainForm.ToolbarMan);

            Trace.Log("MainToolbarInitHelper.initMainToolbarMan");
            Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.InitHelpers.MainToolbarInitHelper.initMainToolbarMan(m_Instance.NormalMainForm.ToolbarMan);

            //**** Load folder information
            Trace.Log("FolderDSManager.initialize");
            m_Instance.setSplashScreenProgress(ResManWLStrings.GetString((ResId)WLResIDs.SPLASH_LOAD_FOLDER_INFO), 90);
            // The folder data source loads before the tree attaches. The tree attaches before the
            // user folders load and before polling is configured.
            FolderDSManager.initialize();

            Trace.Log("FolderTreeController.attach");
            FolderTreeController.attach(m_Instance.NormalMainForm.FolderTree, m_Instance.NormalMainForm.DeviceFolderTree);
            Trace.Log("FolderTreeController.loadUserFolders");
            FolderTreeController.loadUserFolders();
            Trace.Log("FolderDSManager.setPollingConfiguration");
            FolderDSManager.I.setPollingConfiguration();

            Trace.Log("register functionalities");
            // Functionalities are registered for the application type and then for the role.
            // fireEnabledStateChangedEvents then pushes the initial enabled states to the attached
            // UI.
            FunctionalityController.registerAppDependentFunctionalities(AppType);
            FunctionalityController.registerRoleDependentFunctionalities(AppType, RoleInfo.UserRole);
            FunctionalityController.fireEnabledStateChangedEvents();

            Trace.Log("DeliveryController.initialize");
            // Delivery starts once folders and functionalities are in place.
            Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DeliveryController.initialize();

            Trace.Log("SpeechMike2ConfigHelper.initialize");
            // Device configuration is skipped under terminal services. Elsewhere its errors are
            // shown but do not stop start-up.
            if (!APIHelper.IsRunningInTerminalServices)
            {
                try
                {
                    Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.SpeechMike2ConfigHelper.initialize();
                }
                catch (Exception ex)
                {
                    Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.ErrorHelper.ShowErrorMessage(ex);
                }
            }

            //**** Start filtering by the saved filter conditions
            Trace.Log("loadSavedFilter");
            // The saved filter is applied after folders and polling exist, followed by the
            // preselected folder and the expanded state of the tree.
            FolderDSManager.I.loadSavedFilter();

            Trace.Log("loadPreSelectedFolder");
            FolderTreeController.loadPreSelectedFolder();

            FolderTreeController.loadFoldersExpandedState();

            // An empty text at 100 percent marks the end of start-up on the splash screen.
            m_Instance.setSplashScreenProgress("", 100);

            return true;
        }

        //============================================================
        /// <summary>
        /// Main method, starting WorkList
        /// </summary>
        //============================================================
        [STAThread]
        internal static void Main(string[] cmdLineargs)
        {
            // The empty log lines separate this run from earlier output in the trace.
            Trace.LogEnter("WorklistMainClass", "Main");
            Trace.Log("");
            Trace.Log("");
            Trace.Log("");

            Trace.Log("SingleInstance check");
            try
            {
                // If the mutex check itself throws, a plain MessageBox is used because FormManager
                // is not initialized yet.
                m_singleInstance = new SingleInstance();
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                MessageBox.Show("SpeechExec couldn't start for the following reason:\n" + ex.Message);
                return;
            }

            // A second instance exits at once; its constructor has already brought the running
            // instance's window to the front.
            if (!m_singleInstance.IsFirst)
            {
                Trace.Log("An instance is already running.");
                return;
            }

            // Command line parameter parsing needs to be done before initialization
            CommandLineInfo = new CommandLineParameters();
            // Joins the arguments with a space added at both ends, so each token is surrounded by
            // spaces. For example, {"/a","/b"} becomes " /a /b ".
            CommandLineInfo.ParseCommandLineString(
                " " + string.Join(" ", cmdLineargs) + " ");


            // Add exception handler for .NET framework level exceptions.
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(onAppDomain_UnhandledException);

            // Add assembly resolve handler.
            AppDomain.CurrentDomain.AssemblyResolve +=
                new ResolveEventHandler(onAppDomain_AssemblyResolve);

                // Add exception handler for .NET UI thread exceptions.
                Application.ThreadException +=
                    new ThreadExceptionEventHandler(onApplication_ThreadException);
                // The handlers are registered before initialization. Exceptions thrown directly
                // during start-up still land in the catch below, which shows them and
                // deinitializes.
                try
                {
                    // A false result means start-up was cancelled or failed after a dialog.
                    // Cleanup runs and no message loop starts.
                    if (false == initializeInstance())
                    {
                        deinitializeInstance();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    ErrorHelper.ShowErrorMessage(ex);
                    deinitializeInstance();
                    return;
                }
           
            try
            {
                // Both start-up paths create a form before returning true, so MainForm is set
                // here. using disposes it once Application.Run returns.
                using (I.MainForm)
                {
                    // Only the normal worklist form can start minimized; the admin wizard always
                    // starts in its normal state.
                    if (I.NormalMainForm != null)
                    {
                        // Hidden start from the command line or settings minimizes the window,
                        // unless the new-user wizard or automatic creation of a new dictation is
                        // enabled for start-up.
                        if ((CommandLineInfo.Hidden ||
                             UserSettController.QuickAccess.WL_StartupHiddenMode) &&
                             (!UserSettController.QuickAccess.WL_StartupNewUserWizard &&
                              !UserSettController.QuickAccess.WL_StartupAutomaticallyCreateNewDictation))
                        {
                            I.NormalMainForm.WindowState = FormWindowState.Minimized;
                        }
                    }
                    // Run the main form
                    Application.Run(I.MainForm);
                }
            }
            finally
            {
                // Teardown runs after a normal exit and also when Run throws; the exception still
                // propagates.
                deinitializeInstance();
            }
        }

        //---------------------------------------------------------------------
        /// <summary> Delays startup if necessary. </summary>
        //---------------------------------------------------------------------
        private static void delayStartupIfNecessary(CommandLineParameters cmdLineInfo)
        {
            // A command-line wait takes precedence over the settings delay. For example,
            // WaitAtStartup with 15 seconds and a settings delay of 30 seconds gives 15 seconds.
            int delayTimeSeconds = cmdLineInfo.WaitAtStartupSeconds;

            // Check if we need to delay
            if ((cmdLineInfo.WaitAtStartup && delayTimeSeconds > 0) ||
                (UserSettController.QuickAccess.WL_StartupDelayAutoStartup &&
                UserSettController.QuickAccess.WL_StartupDelaySeconds > 0))
            {
                // Get delay seconds
                delayTimeSeconds = (cmdLineInfo.WaitAtStartup) ? cmdLineInfo.WaitAtStartupSeconds :
                    UserSettController.QuickAccess.WL_StartupDelaySeconds;

                // Delay startup...
                try
                {
                    // Logging failures are ignored so the delay itself still happens.
                    Trace.Log(String.Format("Delaying startup ({0})", delayTimeSeconds));
                }
                catch { }

                // The remaining start-up steps are held at 20 percent while the delay runs.
                m_Instance.setSplashScreenProgress(
                    String.Format(ResManWLStrings.GetString((ResId)WLResIDs.SPLASH_DELAYING_STARTUP), delayTimeSeconds), 20);
                try
                {
                    // Blocks the calling thread for the whole delay; an exception from Sleep is
                    // swallowed, and start-up goes on at once.
                    Thread.Sleep(delayTimeSeconds * 1000);
                }
                catch
                { }
            }
        }


        //----------------------------------------------------------------
        /// <summary> Forces immediate garbage collection. Use to decrease
        /// memory footprint. </summary>
        //----------------------------------------------------------------
        internal static void forceGC()
        {
            // Collect, wait for finalizers, then collect again, so objects released by finalizers
            // are reclaimed in the second pass.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
        }

        #region Event handlers

        //-----------------------------------------------------------------------------------
        /// <summary> This implementation of AppDomain_UnHandled needs to handle all
        ///           exceptions (caused by CustomAssemblyResolver, Form.show). </summary>
        //-----------------------------------------------------------------------------------
        private static void onAppDomain_UnhandledException(Object sender, UnhandledExceptionEventArgs e)
        {
            // Logs the event, then hands the exception to the shared handler.
            Trace.LogError("WorklistMainClass._UnhandledException: unhandled exception detected");
            // ExceptionObject is typed as object; a value that is not an Exception becomes null
            // here.
            onCommonUnhandledException(e.ExceptionObject as Exception);
        }

        //-----------------------------------------------------------------------------------
        /// <summary>
        /// This function is called from the event (“ThreadException”) that signals that a user
        /// interface exception has occurred.
        /// </summary>        
        //-----------------------------------------------------------------------------------

        private static void onApplication_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // UI-thread exceptions are logged and then handled the same way as domain-level ones.
            Trace.LogError("WorklistMainClass._ThreadException: unhandled thread exception detected");
            onCommonUnhandledException(e.Exception);
        }

        //---------------------------------------------------------------------
        /// <summary> Common handling of unhandled exceptions. </summary>
        //---------------------------------------------------------------------
        private static void onCommonUnhandledException(Exception ex)
        {
            Trace.LogEnter("WorklistMainClass", "onCommonUnhandledException");

            //In contrast to the other MessageBox, in cases of
            //unhandled exceptions, one can not access the FormManager yet.

            ExternalException exEx = ex as ExternalException;
            // External exceptions whose text mentions GDI+ are only logged, with no dialog, and
            // the application keeps running.
            if (exEx != null)
            {
                String str = exEx.ToString();
                if (str.IndexOf("GDI+") > -1)
                {
                    // Some images passed in may have more than 72 DPI or some other problem                    
                    Trace.LogError(ex);
                    return;
                }
            }

            NullReferenceException nulrefex = ex as NullReferenceException;
            if (nulrefex != null)
            {
                String str = nulrefex.ToString();
                // Null reference exceptions whose stack text contains this grid element method are
                // only traced, not shown.
                if (str.IndexOf("Infragistics.Win.UIElement.VerifyChildElements") > -1)
                {
                    // occurs in Infragistics when the SpeechMike cable is unplugged during activity
                    Trace.Log(ex.ToString());
                    return;
                }
            }
            // Every other exception is shown to the user through ErrorHelper.
            ErrorHelper.ShowErrorMessage(ex);
        }

        #endregion

        //===============================================================
        // Public Members of the class
        //===============================================================
        #region Public members

        //---------------------------------------------------------------
        /// <summary>Instance access method.</summary>
        //---------------------------------------------------------------
        internal static WorklistMainClass I
        {
            get
            {
                // Null until initializeInstance creates the instance.
                return m_Instance;
            }
        }

        //---------------------------------------------------------------
        /// <summary>Gets reference to main form.</summary>
        //---------------------------------------------------------------
        internal Form MainForm
        {
            get
            {
                // Either the worklist form or the admin wizard, depending on the mode chosen in
                // initializeInstance.
                return m_MainForm;
            }
        }

        //---------------------------------------------------------------
        /// <summary>Gets reference to normal main form.</summary>
        //---------------------------------------------------------------
        internal FrmWorkListMain NormalMainForm
        {
            get
            {
                // Null when the admin wizard is the main form, or before any form exists.
                return m_MainForm as FrmWorkListMain;
            }
        }

        //---------------------------------------------------------------
        /// <summary>Gets reference to admin main form.</summary>
        //---------------------------------------------------------------
        internal FrmAdminWizard AdminMainForm
        {
            get
            {
                // Null when the normal worklist form is the main form.
                return m_MainForm as FrmAdminWizard;
            }
        }

        #endregion

        //===============================================================
        // Internal interface
        //===============================================================		
        #region Internal members

        //---------------------------------------------------------------------
        /// <summary> Return the current application type. This returns
        /// Dictate always. </summary>
        //---------------------------------------------------------------------
        internal static WorklistAppType AppType
        {
            get
            {
                // The application type is fixed, so every check of AppType in this class sees
                // Dictate.
                return WorklistAppType.Dictate;
            }
        }

        //--------------------------------------------------------------------
        /// <summary> Is the OS Win2000. </summary>
        //--------------------------------------------------------------------
        internal static bool IsOSWin2000
        {
            get
            {
                return m_bIsOSWin2000;
            }
        }

        //--------------------------------------------------------------------
        /// <summary> Licensing: Indicate 'UpgradeDongle' license request. </summary>
        //--------------------------------------------------------------------
        internal bool IsUpgradeProDongleMode
        {
            get
            {
                // Set by requestLicense only when the upgrade-dongle fallback succeeds.
                return m_IsUpgradeProDongleMode;
            }
        }

        //----------------------------------------------------------------------------------
        /// <summary> create normal main form </summary>
        //----------------------------------------------------------------------------------
        internal void createNormalMainForm()
        {
            Trace.LogEnter("WorklistMainClass", "createNormalMainForm");

            // Only stores the form; the helpers and controllers are attached to it afterwards in
            // initializeWLInstance.
            m_MainForm = new FrmWorkListMain();
        }

        //----------------------------------------------------------------------------------
        /// <summary> create admin main form </summary>
        //----------------------------------------------------------------------------------
        internal void createAdminMainForm()
        {
            Trace.LogEnter("WorklistMainClass", "createAdminMainForm");

            FrmAdminWizard afm = new FrmAdminWizard();

            // The handler is attached before the wizard is stored as the main form, and it
            // requires the ChangeDictPropsVisibilityAndOrderHelper singleton to exist.
            afm.EditDictationPropertiesVisibilityAndOrder += new EditDictationPropertiesVisibilityAndOrderEventHandler(Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder);

            m_MainForm = afm;
        }

        //---------------------------------------------------------------
        /// <summary> Show the splash screen. </summary>
        //---------------------------------------------------------------
        internal void showSplashScreen()
        {
            Trace.LogEnter("WorklistMainClass", "createSplashScreen");

            // If no image is found, no splash manager is created, and every later splash call does
            // nothing.
            Image bmpSplashscreen = loadSplashScreenBitmap();
            if (bmpSplashscreen != null)
            {
                m_splashScreenMan = new SplashScreenManager();
                m_splashScreenMan.showSplashScreen(
                    WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC,
                    bmpSplashscreen,
                    ResManWLAppIcons.AppIcon);
            }
        }

        //----------------------------------------------------------------------------------
        /// <summary> Load the appropriate splash screen bitmap into a Bitmap object. </summary>
        //----------------------------------------------------------------------------------
        private Image loadSplashScreenBitmap()
        {
            Trace.LogEnter("WorklistMainClass", "loadSplashScreenBitmap");

            Image bmpSplashscreen = null;
            
           
            // The base file name depends on application type and role. An unknown type gives an
            // empty name, no image and no splash.
            string sFileName = (AppType == WorklistAppType.Transcribe) ? "TranscribeSplashscreen" :
                (AppType == WorklistAppType.Dictate) ? "DictateSplashscreen" :
                (AppType == WorklistAppType.DictContr) ? ((RoleInfo.IsAuthor) ? "ProDictateSplashscreen" : "ProTranscribeSplashscreen") :
                "";

            if (sFileName != "")
            {
                // The base name is joined to the language-specific application directory.
                string sPathFileName = DirectoryHelper.getSpeechExecAppDirectoryForActualLanguage() + sFileName;

                // Extensions are tried in the order gif, jpg, bmp. The first file that exists and
                // loads wins; a file that fails to load is skipped.
                string[] sExtension = { ".gif", ".jpg", ".bmp" };
                for (int i = 0; i < sExtension.Length; i++)
                {
                    try
                    {
                        if (DirectoryHelper.CommonFastFileExists(sPathFileName + sExtension[i]))
                        {
                            // Image.FromFile keeps the file locked until the image is disposed.
                            bmpSplashscreen = Image.FromFile(sPathFileName + sExtension[i]);
                        }
                    }
                    catch
                    {
                    }

                    if (bmpSplashscreen != null)
                    {
                        break;
                    }
                }
            }
            return bmpSplashscreen;
        }

        //---------------------------------------------------------------
        /// <summary> Set the text of the progress information on the 
        /// splashscreen. </summary>
        //---------------------------------------------------------------
        internal void setSplashScreenProgress(String sText, int iPercentage)
        {
            // Progress updates are silently dropped when no splash screen is shown.
            if (m_splashScreenMan != null)
            {
                m_splashScreenMan.setProgressInfo(sText, iPercentage);
            }
        }

        //---------------------------------------------------------------
        /// <summary> Set the text of the site license information on the 
        /// splashscreen. </summary>
        //---------------------------------------------------------------
        private void setSplashScreenSiteLicInfo(String sText)
        {
            if (m_splashScreenMan != null)
            {
                // Fills the localized label with a line break followed by the license text.
                m_splashScreenMan.setSiteLicInfo(String.Format(ResManWLStrings.GetString((ResId)WLResIDs.SPLASH_LABEL_SITELIC_INFO), "\n" + sText));
            }
        }

        //---------------------------------------------------------------
        /// <summary> Hide the splash screen. </summary>
        //---------------------------------------------------------------
        internal void hideSplashScreen()
        {
            Trace.LogEnter("WorklistMainClass", "hideSplashScreen");

            if (m_splashScreenMan != null)
            {
                // Hiding is also skipped when no splash manager was created.
                m_splashScreenMan.hideSplashScreen();
            }
        }

        //---------------------------------------------------------------
        /// <summary> Resolves assemblies that could not be found. </summary>
        //---------------------------------------------------------------
        private static Assembly onAppDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Trace.LogEnter("WorklistMainClass", "onAppDomain_AssemblyResolve");            
            // Requests for an assembly whose name contains this interop fragment are served by a
            // dedicated loader. Every other unresolved assembly is searched for in the common
            // directory.
            if (args.Name.IndexOf("Interop.Domino") != -1)
            {
                return Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.LotusNotesInterop.LotusNotesInteropHelper.loadLotusNotesInterop();
            }

            return AssemblyHelper.LoadResourceFromSpeechExecCommonDirectory(args.Name);
        }

        #endregion
    }
}
