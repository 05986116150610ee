/*
 * Keeps one process-wide user settings object that is loaded from a per-user file, and exposes
 * typed getters and setters, author profile lookups, priority list decoding and the preferences
 * dialog flow on top of it. initialize first clears any earlier instance, which pushes its local
 * file to the shared user settings folder. It then pulls a newer, valid shared copy into the local
 * folder, loads or creates the local file, creates the quick-access helper and restores the custom
 * strings. Every setter writes into the shared settings object and saves the whole file. Setters,
 * dialog saves and folder changes can then raise the static UserSettingsChanged event through
 * OnUserSettingsChanged. Author profiles and the priority list are stored as base64 strings inside
 * string settings and are decoded again on each read.
 */
using System;
using System.IO;
using System.Text;
using System.IO.Ports;
using System.Drawing;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.UICommon.Delivery;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.PriorityList;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;

using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

using Zentevik.GALNENIA.SpeechExec.Shared;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    #region UserSettComtroller
    /// <summary>
    /// Controller class which handles user settings. It has public members which give access to the necessary data.
    /// </summary>
    internal sealed class UserSettController
    {
    #region privates
        #region singleton
        //the one and only instance of this object
        private static UserSettController m_Instance = null;
        #endregion singleton

        /// <summary>
        /// Created by initialize only after the instance has loaded its file, and set back to null
        /// by deinitialize, so QuickAccess returns null outside that window.
        /// </summary>
        private static UserSettingQuickAccessClass m_quickAccess = null;
        private static bool m_bFireUserSettingsChangedEvent = true;

        /// <summary>
        /// Raised only through OnUserSettingsChanged. Because it is static and deinitialize does
        /// not clear it, subscribers stay attached when the instance is replaced by a later
        /// initialize.
        /// </summary>
        internal static event DelUserSettingsChanged UserSettingsChanged;

        /// <summary>
        /// In-memory settings built and loaded in initInstance. Every getter and setter below reads
        /// or writes through it, so they all require initialize to have run.
        /// </summary>
        UICommon.UserSettings.UserSettings m_sett = null;
        /// <summary>
        /// Full local path of the settings file. initInstance sets it, deinitInstance blanks it,
        /// and save writes to disk only while it is not empty.
        /// </summary>
        string m_sSettingsFileSpec;
        /// <summary>
        /// Reset each time the dialog opens and set when OK or Apply has saved. Because of this,
        /// closing the dialog raises UserSettingsChanged once even when Apply was used and the
        /// dialog was then cancelled.
        /// </summary>
        bool m_bSettingsChangedInDialog = false;

        /// <summary>
        /// Lower-cased active author profile name captured when the dialog opens. save(frmPref)
        /// compares against it to detect an author change and then refreshes it, so a second Apply
        /// with the same name does not offer the DPM transfer again.
        /// </summary>
        string m_sUserNameBefore = null;

        #endregion privates

    #region singletonConstructor
        /// <summary>
        /// The one and only constructul UserSettController class.
        /// </summary>
        private UserSettController()
        {
        }

        /// <summary>
        /// Get the one and only instance of internal UserSettController class.
        /// </summary>
        internal static UserSettController I
        {
            // Null before the first initialize and again after deinitialize; callers reach every
            // instance member through this property.
            get { return m_Instance; }
        }
    #endregion singletonConstructor

    #region properties
        /// <summary>
        /// returns the user settings object
        /// </summary>
        internal UICommon.UserSettings.UserSettings SettingsObject
        {
            // Returns the live settings object itself; showGeneralSettingsDialog hands this same
            // reference to the preferences dialog.
            get { return m_sett; }
        }

        internal static UserSettingQuickAccessClass QuickAccess
        {
            get { return UserSettController.m_quickAccess; }
        }

        internal static bool FireUserSettingsChangedEventEnabled
        {
            get { return UserSettController.m_bFireUserSettingsChangedEvent; }
            set { UserSettController.m_bFireUserSettingsChangedEvent = value; }
        }
        #endregion properties


    #region public methods
        /// <summary>
        /// initializes the single personal settings instance
        /// </summary>
		internal static void initialize(string sLocalPath, string sUserFileName, enWorklistUserRoleEnum role)
		{
            string sMethodName = "UserSettController";
			string sMethodSignature = "initialize";
			string sMethodDescription = "{0}, {1}";
			Trace.LogEnter( sMethodName, sMethodSignature, sMethodDescription, sLocalPath, sUserFileName);

            // Runs first so that any earlier instance writes its local file out to the shared
            // settings folder before it is dropped; with no earlier instance it does nothing.
            deinitialize();

            string sSettFile = Path.Combine(sLocalPath, sUserFileName);

            // Must run before initInstance so that the file loaded below is already the newer copy
            // from the shared folder when one exists. For example, a shared copy written after the
            // local one replaces it, while an older shared copy leaves the local file as it is.
            synchronizeFromRemoteUserConfigFile(sLocalPath, sUserFileName);

            m_Instance = new UserSettController();
            // Loads the settings, creating the file with system defaults first if it is missing.
            m_Instance.initInstance(sSettFile, role);
            // Built only after m_Instance exists and has loaded its settings, since QuickAccess is
            // the static route callers use to reach those values.
            m_quickAccess = new UserSettingQuickAccessClass();
            // Runs last because it reads the base64 custom-strings setting through getStringItem
            // on the freshly loaded settings.
            m_Instance.initUserCustomStrings();
        }

        /// <summary>
        /// Pulls the settings file from the shared user settings folder into the local folder. It
        /// returns quietly when that folder or the file in it is missing, and leaves the timestamp
        /// and validation decision to synchronizeSettingFile.
        /// </summary>
        private static void synchronizeFromRemoteUserConfigFile(string sLocalPath, string sUserFileName)
        {
            string sMethodName = "UserSettController";
            string sMethodSignature = "synchronizeFromRemoteUserConfigFile";
            string sMethodDescription = "{0}, {1}";
            Trace.LogEnter(sMethodName, sMethodSignature, sMethodDescription, sLocalPath, sUserFileName);

            // The shared folder comes from the common registry settings, not from the sLocalPath
            // argument; only the file name is shared between the two locations.
            string sSettPath = CommonRegistrySettings.CommonInstance.UserSettingsPath;
            if (!DirectoryHelper.directoryExists(sSettPath))
            {
                return;
            }

            string sSettFile = Path.Combine(sSettPath, sUserFileName);

            if (!DirectoryHelper.CommonFastFileExists(sSettFile))
            {
                return;
            }

            string sLocalSettFile = Path.Combine(sLocalPath, sUserFileName);

            synchronizeSettingFile(sSettFile, sLocalSettFile);
        }

        /// <summary>
        /// Pushes the local settings file to the shared folder, which is the reverse of
        /// synchronizeFromRemoteUserConfigFile. It reads m_Instance.m_sSettingsFileSpec, so it must
        /// run while the instance still exists and before that path is blanked, which is the order
        /// deinitInstance keeps.
        /// </summary>
        private static void synchronizeToRemoteUserConfigFile()
        {
            string sMethodName = "UserSettController";
            string sMethodSignature = "synchronizeToRemoteUserConfigFile";
            Trace.LogEnter(sMethodName, sMethodSignature);

            string sSettPath = CommonRegistrySettings.CommonInstance.UserSettingsPath;

            try
            {
                // An empty path skips the creation attempt. A failure to create the folder is only
                // logged, and the existence check below then ends the method without copying.
                if ((sSettPath != "") && (!DirectoryHelper.directoryExists(sSettPath)))
                {
                    DirectoryHelper.createDirectory(sSettPath);
                }
            }
            catch (Exception e)
            {
                Trace.LogError("synchronizeToRemoteUserConfigFile: Path (" + sSettPath + ") can not be accessed/created. " + e.Message);
            }

            if (!DirectoryHelper.directoryExists(sSettPath))
            {
                return;
            }

            // The shared copy uses the same file name as the local settings file, just placed in
            // the shared folder.
            string sSettFileName = DirectoryHelper.getFileName(m_Instance.m_sSettingsFileSpec, true);
            string sSettFile = Path.Combine(sSettPath, sSettFileName);

            synchronizeSettingFile(m_Instance.m_sSettingsFileSpec, sSettFile);
        }

        /// <summary>
        /// Copy rule: the source must exist, and the copy happens when the destination is missing
        /// or the source's last write time is not older than the destination's, and then only if
        /// SettingsValidator accepts the source. For example, a source written at 10:05 replaces a
        /// destination from 10:00, while a source from 9:55 does not.
        /// </summary>
        private static void synchronizeSettingFile(string sSourceFile, string sDestFile)
        {
            string sMethodName = "UserSettController";
            string sMethodSignature = "synchronizeSettingFile";
            string sMethodDescription = "{0}, {1}";
            Trace.LogEnter(sMethodName, sMethodSignature, sMethodDescription, sSourceFile, sDestFile);

            bool copy = false;

            if (!DirectoryHelper.CommonFastFileExists(sSourceFile))
            {
                return;
            }

            if (DirectoryHelper.CommonFastFileExists(sDestFile))
            {
                FileInfo dest = new FileInfo(sDestFile);
                FileInfo src = new FileInfo(sSourceFile);

                // Using >= means identical timestamps still copy, so a file pair with equal times
                // is refreshed rather than skipped.
                if (src.LastWriteTime >= dest.LastWriteTime)
                {
                    copy = true;
                }
            }
            else
            {
                copy = true;
            }

            if (copy)
            {
                try
                {
                    // A source that fails validation leaves the destination untouched, so only
                    // files the validator accepts are propagated in either direction.
                    bool bValidateFile = SettingsValidator.validateFile(sSourceFile);
                    if (bValidateFile)
                    {
                        DirectoryHelper.copyFile(sSourceFile, sDestFile);
                    }
                }
                catch (Exception e)
                {
                    Trace.LogError(string.Format("Can't sync. user cfg. file from {0} to {1}", sSourceFile, sDestFile));
                    Trace.LogError(e.Message);
                }
            }
        }
        /// <summary>
        /// cleans up the single personal settings instance
        /// </summary>
        internal static void deinitialize()
        {
            Trace.LogEnter("UserSettController", "deinitialize");

            // With no instance this returns at once, which lets initialize call it
            // unconditionally.
            if (m_Instance == null)
                return;

            //clean up personal settings instance
            m_Instance.deinitInstance();

            m_quickAccess = null;
            m_Instance = null;
        }

        /// <summary>
        /// calls the event handlers
        /// </summary>
        /// <param name="e"></param>
        private static void OnUserSettingsChanged(UserSettingsChangedEventArgs e)
        {
            Trace.LogEnter("UserSettController", "OnUserSettingsChanged");

            // Every settings change first disables delivery transfer and then lets
            // DeliveryController re-enable send-now where it finds that possible, before any
            // subscriber is notified.
            DeliveryController.disableDeliveryTransfer();
            DeliveryController.enableDeliverySendNowIfPossible();

            // Skipped when there are no subscribers.
            if (UserSettingsChanged != null)
                UserSettingsChanged(e);
        }


        /// <summary>
        /// removes profile with oldName if it exists, adds profile with newName, eventually transfers data from/to DPM
        /// </summary>
        internal void UpdateUserNameRelatedSettings()
        {
            // Does nothing unless a DPM is connected. Otherwise it asks the user and, on Yes,
            // reads the device settings, writes the DPM controller's active author profile name
            // into keyword content slot (0, 0), and sends the settings back. Fetching first means
            // the write-back starts from the device's current settings.
            Trace.LogEnter("UserSettController", "OnApplyNewUserNameSettings");
            if (!DPMController.I.IsConnected)
            {
                return;
            }
            // The name is taken from DPMController, not from this settings object.
            string sNewUserName = DPMController.I.Rules_ActiveAuthorProfileName;
            DialogResult dRes = FrmAskQuestion.showDialog(WLResIDs.MESSAGE_TRANSFER_USER_NAME_TO_DPM);
            if (dRes == DialogResult.Yes)
            {
                DPMController.I.DPM.TransferSettingsFromDevice();
                DPMController.I.DPM.setKeywordContentString(0, 0, sNewUserName);
                DPMController.I.DPM.TransferSettingsToDevice();
            }
        }

        /// <summary>
        /// displays a user personal settings dialog
        /// </summary>
        internal void showGeneralSettingsDialog()
        {
            // Opens the dialog without preselecting the DPM or folders node.
            showGeneralSettingsDialog(enGeneralSettingsNode.Default);
        }

        internal void showGeneralSettingsDialog(enGeneralSettingsNode genSettingsNode)
        {
            Trace.LogEnter("UserSettController", "showGeneralSettingsDialog");
            // Cleared before showing, so the event decision below reflects only this dialog
            // session.
            m_bSettingsChangedInDialog = false;
            FrmPreferences frmPref = null;
            // Baseline for the author-change check in save(frmPref); it is lower-cased here and
            // compared case-insensitively there.
            m_sUserNameBefore = QuickAccess.Rules_ActiveAuthorProfileName.ToLower();
            try
            {
                // The wait cursor is put back to the default cursor in the finally block, whether
                // the dialog succeeds or throws.
                WorklistMainClass.I.MainForm.Cursor = Cursors.WaitCursor;
                frmPref = new FrmPreferences();
                using (frmPref)
                {
                    // Command-line protection flags lock parts of the dialog; ViewProtected below
                    // additionally locks the folder configuration.
                    frmPref.DPMConfigLocked = WorklistMainClass.CommandLineInfo.DPMProtected;

                    frmPref.AppType = WorklistMainClass.AppType;
                    frmPref.UserRole = RoleInfo.UserRole;
                    frmPref.DialupProfiles = DeliveryUIHelper.I.SystemDialupProfiles;
                    frmPref.ActiveAuthorProfileText = ResManWLStrings.GetString("LABEL_ACTIVE_AUTHOR_PROFILE").TrimEnd(':');

                    // Only DPM and Folders pick a start node; any other value leaves the dialog's
                    // own default.
                    if (genSettingsNode == enGeneralSettingsNode.DPM)
                        frmPref.selectDPMNodeAtNextShow();
                    else if (genSettingsNode == enGeneralSettingsNode.Folders)
                        frmPref.selectFoldersNodeAtNextShow();

                    // The dialog gets the live settings object rather than a copy, and save then
                    // writes that same object to file.
                    frmPref.SettingsObject = I.SettingsObject;
                    frmPref.PurgeNowVisible = true;

                    if (WorklistMainClass.CommandLineInfo.ViewProtected)
                    {
                        frmPref.FolderConfigLocked = true;
                    }

                    //registering events
                    registerSettingsDialogEvents(frmPref);

                    //open the dialog
                    if (DialogResult.OK == frmPref.ShowDialog(FormManager.I.TopMostForm))
                    {
                        save(frmPref);
                        m_bSettingsChangedInDialog = true;
                    }

                    // Also true when Apply saved earlier and the dialog was then cancelled,
                    // because onPrefFormApplyClicked sets the same flag.
                    if (m_bSettingsChangedInDialog)
                    {
                        UserSettingsChangedEventArgs eventArgs = new UserSettingsChangedEventArgs();
                        OnUserSettingsChanged(eventArgs);
                    }
                }
            }
            finally
            {
                // frmPref is null here only when the form constructor threw; otherwise the
                // handlers are detached even if showing or saving failed.
                if (frmPref != null)
                    unregisterSettingsDialogEvents(frmPref);

                // Requests a collection after the large dialog is closed and disposed.
                WorklistMainClass.forceGC();

                WorklistMainClass.I.MainForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// registers events originating from genral settings dialog
        /// </summary>
        /// <param name="frmPref"></param>
        private void registerSettingsDialogEvents(FrmPreferences frmPref)
        {
            // Each subscription here has a matching removal in unregisterSettingsDialogEvents;
            // adding a handler here without removing it there keeps the helper attached to the
            // disposed form.
            frmPref.EditDeliveryProfile += new EditProfileEventHandler(DeliveryUIHelper.I.genericEditDeliveryProfile);
            frmPref.EditEmailContents += new EditEmailContentsEventHandler(DeliveryUIHelper.I.genericEditEmailContents);
            frmPref.PurgeNowButtonClicked += new PurgeEventHandler(PurgeHelper.startPurge);
            frmPref.EditUserDefaultDictationProperties += new EditUserDefaultDictationPropertiesEventHandler(UserDefaultPropertiesHelper.I.OnEditUserDefaultDictationProperties);
            frmPref.EditPlayRecUserLabels += new RequestDictationPropertiesEventHandler(PlayRecUserLabelsHelper.I.OnSelectDictationProperties);
            frmPref.EditRenameByDictationProperties += new EditRenameByDictationPropertiesEventHandler(RenameByDictPropsHelper.I.OnEditRenameByDictationProperties);
            frmPref.EditCreateFinishedSubfolderPropertiesIDs += new RequestDictationPropertiesEventHandler(CreateFinishedSubfoldersByDictPropsConfigHelper.I.OnSelectDictationProperties);
            frmPref.CheckDPMUpdateNowButtonClicked += new EventHandler(onPrefCheckDPMUpdateNowButtonClicked);
            frmPref.ConfigureDPMPinCodeButtonClicked += new EventHandler(onPrefConfigureDPMPinCodeButtonClicked);
            frmPref.ConfigureDPMPukCodeButtonClicked += new EventHandler(onPrefConfigureDPMPukCodeButtonClicked);
            frmPref.DPMRelatedConfiguration += new DPMRelatedConfigurationEventHandler(onPrefDPMRelatedConfiguration);
            frmPref.MasterPasswordChanged += new MasterPassword2AuthorProfileEventHandler(onPrefMasterPasswordChanged);
            frmPref.EditBarcodeTargetPropertiesIDs += new RequestDictationPropertiesEventHandler(ScanBarcodeToDictPropsHelper.I.OnSelectDictationProperties);
            frmPref.EditDictationPropertiesVisibilityAndOrder += new EditDictationPropertiesVisibilityAndOrderEventHandler(ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder);
            frmPref.ApplyClicked += new EventHandler(onPrefFormApplyClicked);
            frmPref.CheckSpeechExecUpdateNowButtonClicked += new EventHandler(onPrefCheckSpeechExecUpdateNowButtonClicked);
            frmPref.SpeechMikeRelatedConfiguration += new SpeechMikeRelatedConfigurationEventHandler(onPrefSpeechMikeRelatedConfiguration);
        }

        /// <summary>
        /// Each removal has its own try block, so one throwing removal does not stop the rest.
        /// Removing through a newly created delegate works because delegates compare equal by
        /// target and method.
        /// </summary>
        private void unregisterSettingsDialogEvents(FrmPreferences frmPref)
        {
            try { frmPref.EditDeliveryProfile -= new EditProfileEventHandler(DeliveryUIHelper.I.genericEditDeliveryProfile); } catch { }
            try { frmPref.EditEmailContents -= new EditEmailContentsEventHandler(DeliveryUIHelper.I.genericEditEmailContents); } catch { }
            try { frmPref.EditUserDefaultDictationProperties -= new EditUserDefaultDictationPropertiesEventHandler(UserDefaultPropertiesHelper.I.OnEditUserDefaultDictationProperties); } catch { }
            try { frmPref.EditRenameByDictationProperties -= new EditRenameByDictationPropertiesEventHandler(RenameByDictPropsHelper.I.OnEditRenameByDictationProperties); } catch { }
            try { frmPref.EditPlayRecUserLabels -= new RequestDictationPropertiesEventHandler(PlayRecUserLabelsHelper.I.OnSelectDictationProperties); } catch { }
            try { frmPref.PurgeNowButtonClicked -= new PurgeEventHandler(PurgeHelper.startPurge); } catch { }
            try { frmPref.EditCreateFinishedSubfolderPropertiesIDs -= new RequestDictationPropertiesEventHandler(CreateFinishedSubfoldersByDictPropsConfigHelper.I.OnSelectDictationProperties); } catch { }
            try { frmPref.CheckDPMUpdateNowButtonClicked -= new EventHandler(onPrefCheckDPMUpdateNowButtonClicked); } catch { }
            try { frmPref.ConfigureDPMPinCodeButtonClicked -= new EventHandler(onPrefConfigureDPMPinCodeButtonClicked); } catch { }
            try { frmPref.ConfigureDPMPukCodeButtonClicked -= new EventHandler(onPrefConfigureDPMPukCodeButtonClicked); } catch { }
            try { frmPref.DPMRelatedConfiguration -= new DPMRelatedConfigurationEventHandler(onPrefDPMRelatedConfiguration); } catch { }
            try { frmPref.MasterPasswordChanged -= new MasterPassword2AuthorProfileEventHandler(onPrefMasterPasswordChanged); } catch { }
            try { frmPref.EditBarcodeTargetPropertiesIDs -= new RequestDictationPropertiesEventHandler(ScanBarcodeToDictPropsHelper.I.OnSelectDictationProperties); } catch { }
            try { frmPref.EditDictationPropertiesVisibilityAndOrder -= new EditDictationPropertiesVisibilityAndOrderEventHandler(ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder); } catch { }
            try { frmPref.ApplyClicked -= new EventHandler(onPrefFormApplyClicked); } catch { }
            try { frmPref.CheckSpeechExecUpdateNowButtonClicked -= new EventHandler(onPrefCheckSpeechExecUpdateNowButtonClicked); } catch { }
            try { frmPref.SpeechMikeRelatedConfiguration -= new SpeechMikeRelatedConfigurationEventHandler(onPrefSpeechMikeRelatedConfiguration); } catch { }
        }


        /// <summary>
        /// saves the current user settings to file and sends an relative event
        /// </summary>
        internal void save()
        {
            // Saves without a dialog, so the author-change check and DPM transfer offer in
            // save(frmPref) are skipped.
            save(null);
        }

        /// <summary>
        /// saves the current user settings to file and sends an relative event
        /// </summary>
        internal void save(FrmPreferences frmPref)
        {
            // Save steps in order: store the custom strings into the settings, update the
            // autostart registry entry, then handle an author change made in the dialog and write
            // the file when a file path is set, and finally pass foot control settings to the
            // player.
            Trace.LogEnter("UserSettController", "save");

            // Serializes the current custom strings to base64 so that they are part of the file
            // written below.
            setStringItemValue(SettingIDs.Dict_CustomStringPropValues, UserCustomStringsController.I.ToBase64());

            // Runs on every save, even when no file path is set, so the registry entry follows the
            // autostart settings.
            updateAutoStartSettingsInRegistry();

            // Empty after deinitInstance; in that state only the registry and foot control steps
            // below run.
            if (m_sSettingsFileSpec != "")
                //save settings into file
            {
                //store user name prefix related things
                if (frmPref != null)
                {
                    // Null until the dialog has been opened at least once, so the check is skipped
                    // for saves made from an Apply or OK before any dialog session.
                    if (m_sUserNameBefore != null)
                    {
                        // Case-insensitive comparison, so changing only the letter case of the
                        // active author name (e.g. from "smith" to "Smith") is not treated as a
                        // new author.
                        if (!StringHelper.compare(m_sUserNameBefore, QuickAccess.Rules_ActiveAuthorProfileName, true))
                        {
                            UpdateUserNameRelatedSettings();
                            // The folder data store reapplies its locked-by states after an author
                            // change.
                            FolderDSManager.I.reapplyLockedByStateValues();
                            // The baseline moves to the new name, so a later Apply in the same
                            // dialog does not trigger this block again.
                            m_sUserNameBefore = QuickAccess.Rules_ActiveAuthorProfileName.ToLower();
                        }
                    }
                }

                //save user settings to file
                m_sett.saveToFile(m_sSettingsFileSpec);
            }

            // Runs regardless of the file path check above; it is skipped only when no player
            // controller instance exists.
            storeFootControlSettingsInRegistry();
        }

        /// <summary>
        /// returns folderitem with named id (sID).
        /// </summary>
        /// <param name="sID"></param>
        /// <returns></returns>
        internal FolderItem getFolderItem(string sID)
        {
            string sMethodName = "UserSettController";
            string sMethodSignature = "getFolderItem";
            string sMethodDescription = "{0}";

            Trace.LogEnter(sMethodName, sMethodSignature, sMethodDescription, sID);

            // Thin pass-through to the settings object; any lookup behaviour for an unknown id is
            // that object's.
            return m_sett.getFolderItem(sID);
        }

        /// <summary>
        /// returns folderitem of the given folder type.
        /// </summary>
        /// <param name="folderType"></param>
		/// <returns></returns>
		internal FolderItem getFolderItem(FolderType folderType)
		{
			Trace.LogEnter("UserSettController", "getFolderItem");

			// Looks the folder up by type rather than by id.
			return m_sett.getFolderItem(folderType);
		}


		/// <summary>
		/// returns all hotkey items.
		/// </summary>
		internal HotkeyItem[] getAllHotkeyItems()
		{
			Trace.LogEnter("UserSettController", "getAllHotkeyItems");

			// Returns whatever array the settings object holds for hotkeys.
			return m_sett.getAllHotkeyItems();
		}

		/// <summary>
		/// returns hotkeyitem with the specified hotkey id (hotkeyID).
		/// </summary>
		internal HotkeyItem getHotkeyItem(HotkeyableFunctionID hotkeyID)
		{
			Trace.LogEnter("UserSettController", "getHotkeyItem");

			return m_sett.getHotkeyItem(hotkeyID);
		}

		/// <summary>
        /// returns an array of all folder items of m_sett object
        /// </summary>
        /// <returns></returns>
        internal FolderItem[] getFolderItems()
        {
            Trace.LogEnter("UserSettController", "getFolderItems");

            // All folder items, unfiltered; the overload below restricts the result to one folder
            // type.
            return m_sett.getFolderItems();
        }

		internal FolderItem[] getFolderItems(FolderType folderType)
		{
			Trace.LogEnter("UserSettController", "getFolderItems");

			return m_sett.getFolderItems(folderType);
		}

        /// <summary>
        /// returns the bool setting with the specified id.
        /// </summary>
        /// <param name="settID"></param>
        /// <returns></returns>
        internal BoolSettingItem getBoolItem(SettingID settID)
        {
            Trace.LogEnter("UserSettController", "getBoolItem");

            // The as cast returns null when the stored item is not a BoolSettingItem, so callers
            // must handle null, as setBoolItemValue does.
            return m_sett.getItem(settID) as BoolSettingItem;
        }

        /// <summary>
        /// returns the int setting with the specified id.
        /// </summary>
        /// <param name="settID"></param>
        /// <returns></returns>
        internal IntSettingItem getIntItem(SettingID settID)
        {
            Trace.LogEnter("UserSettController", "getIntItem");

            // Null when the item for this id is not an IntSettingItem.
            return m_sett.getItem(settID) as IntSettingItem;
        }

        /// <summary>
        /// returns the string setting with the specified id.
        /// </summary>
        /// <param name="settID"></param>
        /// <returns></returns>
        internal StringSettingItem getStringItem(SettingID settID)
        {
            Trace.LogEnter("UserSettController", "getStringItem");

            // Null when the item for this id is not a StringSettingItem; the base64 setting
            // readers below treat null and "" alike.
            return m_sett.getItem(settID) as StringSettingItem;
        }

        /// <summary>
        /// returns the audio item with the settings for the audio volume curve
        /// </summary>
        /// <param name="settID"></param>
        /// <returns></returns>
        internal AudioSettingItem getAudioItem(SettingID settID)
        {
            Trace.LogEnter("UserSettController", "getAudioItem");

            // Null when the item for this id is not an AudioSettingItem.
            return m_sett.getItem(settID) as AudioSettingItem;
        }

        /// <summary>
        /// sets a FolderItem (handling DefaultFolderID by itself).
        /// Sets the single item, then saves into the m_sett object. After that saves m_sett (all items) to file.
        /// </summary>
        /// <param name="folderItem"></param>
        internal void setFolderItem(FolderItem folderItem)
        {
            Trace.LogEnter("UserSettController", "setFolderItem");

            // Stores the folder item, writes the whole settings file, then raises the event with
            // FolderSettingsChanged set so subscribers can tell folder changes apart.
            m_sett.setFolderItem(folderItem);

            save();

            UserSettingsChangedEventArgs eventArgs = new UserSettingsChangedEventArgs();
            eventArgs.FolderSettingsChanged = true;
            OnUserSettingsChanged(eventArgs);
        }

        /// <summary>
        /// sets a FolderItem Array (handling DefaultFolderID by itself).
        /// Sets the single item, then saves into the m_sett object. After that saves m_sett (all items) to file.
        /// </summary>
        /// <param name="folderItem"></param>
        internal void setAllFolderItems(FolderItem[] folderItem, bool bDeleteExisting)
        {
            Trace.LogEnter("UserSettController", "setAllFolderItems");

            // bDeleteExisting is passed straight through; whether existing folders are dropped is
            // decided by the settings object.
            m_sett.setAllFolderItems(folderItem, bDeleteExisting);

            save();

            UserSettingsChangedEventArgs eventArgs = new UserSettingsChangedEventArgs();
            eventArgs.FolderSettingsChanged = true;
            OnUserSettingsChanged(eventArgs);
        }

        /// <summary>
        /// sets a SettingItem.
        /// Sets the single item, then saves into the m_sett object. After that saves m_sett (all items) to file.
        /// </summary>
        /// <param name="settItem"></param>
        internal void setItem(SettingItemBase settItem, bool fireEvent)
        {
            Trace.LogEnter("UserSettController", "setItem");
            // Compares the stored value for the same id with the new one; only a differing value
            // is stored, saved and optionally announced. Passing the same value therefore writes
            // nothing and raises no event.
            SettingItemBase oldItem = m_sett.getItem(settItem.ID);
            if (oldItem.Value != settItem.Value)
            {
                m_sett.setItem(settItem);

                save();

                // setActiveAuthorProfile passes false and handles its follow-up steps itself;
                // every other setter here goes through the overload below, which fires.
                if (fireEvent)
                {
                    UserSettingsChangedEventArgs eventArgs = new UserSettingsChangedEventArgs();
                    OnUserSettingsChanged(eventArgs);
                }
            }
        }

        internal void setItem(SettingItemBase settItem)
        {
            Trace.LogEnter("UserSettController", "setItem");
            // Default path for the typed setters: store, save and announce.
            setItem(settItem, true);
        }

        /// <summary>
        /// sets the specified new bool value for item with given id.
        /// </summary>
        /// <param name="settID"></param>
        /// <param name="bNewValue"></param>
        internal void setBoolItemValue(SettingID settID, bool bNewValue)
        {
            string sMethodName = "UserSettController";
            string sMethodSignature = "setBoolItemValue";
            string sMethodDescription = "{0}";

            Trace.LogEnter(sMethodName, sMethodSignature, sMethodDescription, bNewValue);

            // An unknown id or an id of another type gives null, and the call is then silently
            // ignored.
            BoolSettingItem item = getBoolItem(settID);
            if (item != null)
            {
                item.BoolValue = bNewValue;
                setItem(item as SettingItemBase);
            }
        }

        /// <summary>
        /// sets the specified new string value for item with given id.
        /// </summary>
        /// <param name="settID"></param>
        /// <param name="bNewValue"></param>
        internal void setStringItemValue(SettingID settID, string sNewValue)
        {
            string sMethodName = "UserSettController";
            string sMethodSignature = "setStringItemValue";

            Trace.LogEnter(sMethodName, sMethodSignature);

            // Also used by save for the custom strings and by addNewAuthorProfile for the base64
            // profile list.
            StringSettingItem item = getStringItem(settID);
            if (item != null)
            {
                item.Value = sNewValue;
                setItem(item as SettingItemBase);
            }
        }

        /// <summary>
        /// sets the specified new int value for item with given id.
        /// </summary>
        /// <param name="settID"></param>
        /// <param name="bNewValue"></param>
        internal void setIntItemValue(SettingID settID, int iNewValue)
        {
            string sMethodName = "UserSettController";
            string sMethodSignature = "setIntItemValue";
            string sMethodDescription = "{0}";

            Trace.LogEnter(sMethodName, sMethodSignature, sMethodDescription, iNewValue);

            // Missing or non-int items are ignored, like the bool and string variants.
            IntSettingItem item = getIntItem(settID);
            if (item != null)
            {
                item.IntValue = iNewValue;
                setItem(item as SettingItemBase);
            }
        }

        internal void increaseFileCounter()
        {
			Trace.LogEnter("UserSettController", "increaseFileCounter");

            // Adds one to the stored new-dictation file counter and stores it through setItem,
            // which saves the file; for example 41 becomes 42.
            IntSettingItem item = getIntItem(SettingIDs.NewDict_FileCounterValue);
            if (item != null)
                item.IntValue += 1;

            setItem(item as SettingItemBase);
        }

		internal void initUserCustomStrings()
        {
			// Loads the custom strings only once, at the first initialize where
			// UserCustomStringsController is not yet initialized; later calls return immediately.
			Trace.LogEnter("UserSettController", "getUserCustomStrings");

            if (UserCustomStringsController.I.Initialized)
                return;

            StringSettingItem item = getStringItem(SettingIDs.Dict_CustomStringPropValues);

            // A missing or empty setting leaves the custom strings controller untouched.
            if (item == null || item.Value == "")
                return;

            // A value that cannot be decoded is logged and shown to the user, but initialize still
            // completes.
            try
            {
                UserCustomStringsController.I.FromBase64(item.Value);
            }
			catch (Exception exc)
			{
                Trace.LogError("Unable to deserialize saved not simple strings of user from settings.\n" + exc.ToString());
                ErrorHelper.ShowErrorMessage(exc);
            }
		}

        /// <summary>
        /// Keeps the autostart registry command line in line with the user settings. When autostart
        /// is on, the command line is rebuilt from the quoted exe path, the existing parameters
        /// except any /w&lt;digits&gt; token, and a new /w&lt;seconds&gt; token when delayed start
        /// is on. When autostart is off, the entry is removed according to the name rules further
        /// down.
        /// </summary>
        internal void updateAutoStartSettingsInRegistry()
        {
            Trace.LogEnter("UserSettController", "updateAutoStartSettingsInRegistry");

            // get from the registry
            string sCurrentCommandLineInRegistry = CommonRegistrySettings.CommonInstance.AutoRunCommandLine.ToLower();

            Trace.Log("Auto-start command line in Registry: " + sCurrentCommandLineInRegistry);

            // get from user setting
            BoolSettingItem item = getBoolItem(SettingIDs.WL_StartupUseAutoStartup);

            // A missing autostart item counts as off.
            if (item != null && item.BoolValue)
            {
                // true, must write "our" setting into the registry

                StringBuilder bld = new StringBuilder();

                // parse the commandline

                // first take all that comes BEHIND "..exe", this is the original command line
                sCurrentCommandLineInRegistry = sCurrentCommandLineInRegistry.Replace("\"", "");
                if (sCurrentCommandLineInRegistry != "" && sCurrentCommandLineInRegistry.IndexOf(CommonRegistrySettings.CommonInstance.AppExeName.ToLower()) != -1)
                {
                    try
                    {
                        // Everything after the first occurrence of the exe name is treated as
                        // parameters. For example, a stored line "…\app.exe" /a /w10 with exe name
                        // app.exe yields "/a /w10".
                        string sParams = sCurrentCommandLineInRegistry.Substring(sCurrentCommandLineInRegistry.IndexOf(CommonRegistrySettings.CommonInstance.AppExeName.ToLower()) + CommonRegistrySettings.CommonInstance.AppExeName.Length).Trim();
                        string[] sParamList = sParams.Split(' ');
                        foreach (string p in sParamList)
                        {
                            // " /w".Trim() is "/w", so tokens such as /w10 are dropped, which
                            // keeps an old delay from being carried over next to the new one; a
                            // bare /w or /wx is kept.
                            if (p.StartsWith(" /w".Trim()) && p.Length > " /w".Trim().Length && Char.IsNumber(p[" /w".Trim().Length]))
                                continue;

                            // Empty tokens produced by repeated spaces are skipped, so the rebuilt
                            // line has single spaces.
                            if (p.Trim() == String.Empty)
                                continue;

                            bld.Append(" ");
                            bld.Append(p);
                        }
                    }
                    catch
                    {
                    }
                }

                item = getBoolItem(SettingIDs.WL_StartupDelayAutoStartup);
                if (item != null && item.BoolValue)
                {
                    IntSettingItem intItem = getIntItem(SettingIDs.WL_StartupDelaySeconds);
                    int delay = (intItem == null ? 0 : intItem.IntValue);
                    // A missing item or a stored value of zero or below becomes 5 seconds; a
                    // stored 12 gives " /w12".
                    delay = (delay <= 0 ? 5 : delay);

                    bld.Append(" ");
                    bld.Append("/w" + delay.ToString());
                }
                // With no parameters, only the quoted full exe path is written. Otherwise the
                // parameters follow it, e.g. the quoted path followed by " /a /w5".
                if (bld.ToString() == String.Empty)
                {
                    CommonRegistrySettings.CommonInstance.installAutoRunCommandLine("\"" + CommonRegistrySettings.CommonInstance.AppExeFullPath + "\"");
                }
                else
                {
                    CommonRegistrySettings.CommonInstance.installAutoRunCommandLine("\"" + CommonRegistrySettings.CommonInstance.AppExeFullPath + "\"" + bld.ToString());
                }
            }
            else
            {
                // false, must remove "our" setting from the registry

                bool alienSetting = false;
                // An empty registry entry is left alone. Otherwise the entry is deleted when it
                // contains none of the ".<name>.exe" patterns below. It is also deleted when it
                // contains one of them and this application's exe name. It is kept only when a
                // pattern matches but the exe name is absent.
                if (sCurrentCommandLineInRegistry != "")
                {
                    // we think, that if we are "set", then we set "our" path in the registry
                    alienSetting = true;

                    foreach (string exeName in new string[] { "Transcribe", "Dictate", "ProDictate", "ProTranscribe", "EnterpriseDictate", "EnterpriseTranscribe" })
                    {
                        string pattern = "." + exeName.ToLower() + ".exe";
                        // Each pass overwrites the flag, so after the loop it is false only when
                        // some pattern was found; the break stops at the first match.
                        alienSetting = (sCurrentCommandLineInRegistry.IndexOf(pattern) == -1);
                        if (!alienSetting)
                        {
                            break;
                        }
                    }
                    if (!alienSetting)
                    {
                        // Reached only after a pattern matched; the flag becomes true, and the
                        // entry is deleted, when this application's exe name also appears.
                        alienSetting = !(sCurrentCommandLineInRegistry.IndexOf(CommonRegistrySettings.CommonInstance.AppExeName.ToLower()) == -1);
                    }
                }
                if (alienSetting)
                {
                    CommonRegistrySettings.CommonInstance.deleteAutoRunCommandLine();
                }
            }
        }

        #region profile handling

        internal void addNewAuthorProfile(AuthorProfile prof)
        {
            // Adds or replaces a profile by author name. An empty or missing list starts a new
            // collection; otherwise the first entry whose name matches case-insensitively is
            // removed, the new profile is appended at the end, and the list is stored back as
            // base64 through setStringItemValue, which saves the file.
            ProfileCollection profCol = I.getAllAuthorProfiles();

            if (profCol == null)
            {
                profCol = new ProfileCollection();
            }
            else
            {
                //remove profile with the same name if exists
                int iFoundAt = -1;
                for (int i = 0; i < profCol.Count; i++)
                {
                    AuthorProfile prevProf = profCol[i] as AuthorProfile;
                    if( StringHelper.compare( prevProf.AuthorName, prof.AuthorName, true ) )
                    {
                        iFoundAt = i;
                        // Only the first matching name is removed.
                        break;
                    }
                }
                if (iFoundAt > -1)
                {
                    profCol.RemoveAt(iFoundAt);
                }
            }
            profCol.Add(prof);

            string sBase64DeliveryProfiles = XMLProfileListHelper.toBase64(profCol);

            I.setStringItemValue(SettingIDs.Rules_AuthorProfiles, sBase64DeliveryProfiles);
        }

        internal void setActiveAuthorProfile(string authorName, bool refreshComboBox)
        {
			Trace.LogEnter("UserSettController", "setActiveAuthorProfile", "{0}, {1}", authorName, refreshComboBox);

            // Only names that already exist as profiles can become active; unknown names are
            // ignored without an error.
            if (getAuthorProfile(authorName) != null)
			{
                StringSettingItem item = getStringItem(SettingIDs.Rules_ActiveAuthorProfileName);
                // A case-insensitive match counts as no change, so nothing is saved and no DPM
                // transfer is offered.
                if (!StringHelper.compare(item.Value, authorName, true))
                {
                    item.Value = authorName;
                    // Stored without raising UserSettingsChanged; the explicit save and the DPM
                    // transfer offer follow.
                    setItem(item, false);
                    save();
                    UpdateUserNameRelatedSettings();
                }
			}
		}

        internal void setActiveAuthorProfile(string authorName)
        {
            Trace.LogEnter("UserSettController", "setActiveAuthorProfile", "{0}", authorName);
            setActiveAuthorProfile(authorName, false);
        }

        internal AuthorProfile getActiveAuthorProfile()
        {
			Trace.LogEnter("UserSettController", "getActiveAuthorProfile");

			//get selected author
			string sActiveAuthorName = getStringItem(SettingIDs.Rules_ActiveAuthorProfileName).Value;

            return getAuthorProfile(sActiveAuthorName);
        }

        internal AuthorProfile getAuthorProfile(string sAuthorName)
        {
			Trace.LogEnter("UserSettController", "getAuthorProfile", "{0}", sAuthorName);

			// Null or empty names never match a profile.
			if ((sAuthorName == null) || (sAuthorName == ""))
				return null;

            // The whole base64 list is decoded on every lookup, so changes made through
            // addNewAuthorProfile are visible at once.
            ProfileCollection profList = getAllAuthorProfiles();
            if (profList != null && profList.Exists(sAuthorName))
            {
                return profList[sAuthorName] as AuthorProfile;
            }
            return null;
        }

        internal string getFileNamePrefixFromActiveAuthorProfile()
        {
            Trace.LogEnter("UserSettController", "getPasswordFromAuthorProfile");
            AuthorProfile AuthorProfile = getActiveAuthorProfile();

            if (AuthorProfile != null)
            {
                return AuthorProfile.FileNamePrefix;
            }
            else
            {
                // Without an active profile the prefix falls back to the operating system user
                // name in lower case.
                return System.Environment.UserName.ToLower();
            }
        }

        internal int getFileCounterWidthFromActiveAuthorProfile()
        {
            Trace.LogEnter("UserSettController", "getPasswordFromAuthorProfile");
            AuthorProfile AuthorProfile = getActiveAuthorProfile();

            if (AuthorProfile != null)
            {
                return AuthorProfile.FileCounterWidth;
            }
            else
            {
                // Width used when no active profile exists.
                return 3;
            }
        }

        internal string getDefaultDictPropsFromActiveAuthorProfile()
        {
            Trace.LogEnter("UserSettController", "getPasswordFromAuthorProfile");
            AuthorProfile AuthorProfile = getActiveAuthorProfile();

            if (AuthorProfile != null)
            {
                return AuthorProfile.DefaultDictationProperties;
            }
            else
            {
                // Empty string rather than null when no active profile exists.
                return "";
            }
        }

        internal string getPasswordFromActiveAuthorProfile()
        {
			Trace.LogEnter("UserSettController", "getPasswordFromAuthorProfile");
			AuthorProfile AuthorProfile = getActiveAuthorProfile();

			if (AuthorProfile != null)
			{
				return AuthorProfile.Password;
			}
			else
			{
				// Empty string when no active profile exists.
				return "";
			}
        }

        internal string getDestinationFolderFromActiveAuthorProfile()
        {
			Trace.LogEnter("UserSettController", "getDestinationFolderFromAuthorProfile");
			AuthorProfile AuthorProfile = getActiveAuthorProfile();

			// A destination is returned only when the profile enables it; the stored folder is
			// trimmed before it is returned.
			if ((AuthorProfile != null) && AuthorProfile.UseDestinationFolder)
			{
				return AuthorProfile.DestinationFolder.Trim();
			}
			else
			{
				return "";
			}
        }

        internal string getDefaultDictPropsFromAuthorProfile(string sAuthorName)
        {
            Trace.LogEnter("UserSettController", "getPasswordFromAuthorProfile", "{0}", sAuthorName);
            AuthorProfile AuthorProfile = getAuthorProfile(sAuthorName);

            if (AuthorProfile != null)
            {
                return AuthorProfile.DefaultDictationProperties;
            }
            else
            {
                // An unknown author name falls back to the active profile's default dictation
                // properties.
                return getDefaultDictPropsFromActiveAuthorProfile();
            }
        }

        internal string getPasswordFromAuthorProfile(string sAuthorName)
        {
			Trace.LogEnter("UserSettController", "getPasswordFromAuthorProfile", "{0}", sAuthorName);
			AuthorProfile AuthorProfile = getAuthorProfile(sAuthorName);

			if (AuthorProfile != null)
			{
				return AuthorProfile.Password;
			}
			else
			{
				// An unknown author name falls back to the active profile's password.
				return getPasswordFromActiveAuthorProfile();
			}
        }

        internal string getDestinationFolderFromAuthorProfile(string sAuthorName)
        {
			Trace.LogEnter("UserSettController", "getDestinationFolderFromAuthorProfile", "{0}", sAuthorName);
			AuthorProfile AuthorProfile = getAuthorProfile(sAuthorName);

            // Only an unknown name falls back to the active profile. A known profile with
            // UseDestinationFolder off returns "" and does not take the active profile's folder.
            if (AuthorProfile == null)
            {
                return getDestinationFolderFromActiveAuthorProfile();
            }
            else if ((AuthorProfile != null) && AuthorProfile.UseDestinationFolder)
			{
				return AuthorProfile.DestinationFolder.Trim();
			}
			else
			{
				return "";
			}
        }

        internal ProfileCollection getAllAuthorProfiles()
        {
			// Null when no profiles are stored, which addNewAuthorProfile and getAuthorProfile
			// both check for.
			return getProfileColl( SettingIDs.Rules_AuthorProfiles );
        }

		internal ProfileCollection getProfileColl(SettingID settID)
		{
			Trace.LogEnter("UserSettController", "getProfileColl");
			StringSettingItem item = getStringItem( settID );

			// A missing or empty setting gives null instead of an empty collection.
			if (item == null || item.Value == "")
				return null;

            // Returns a freshly decoded collection each time, so edits to it affect the settings
            // only once it is encoded and stored again.
            return XMLProfileListHelper.fromBase64(item.Value);
		}

        #endregion profile handling

        internal PriorityList getPriorityList()
        {
			Trace.LogEnter("UserSettController", "getProfileColl");
			// A new list is built on every call; a missing or empty setting yields the list's
			// defaults rather than null.
			PriorityList priorityList = new PriorityList();

			StringSettingItem item = getStringItem(SettingIDs.List_DictationPriorityList);

			if (item == null || item.Value == "")
			{
				priorityList.InitializeDefaults();
				return priorityList;
			}

			priorityList.fromBase64(item.Value);

            return priorityList;
        }

        internal Color GetPriorityColor(int iPriorityValue)
        {
            // Decodes the priority list again for each colour lookup.
            PriorityList priorityList = getPriorityList();
            return priorityList.GetColor(iPriorityValue);
        }

        internal bool IsPriorityUrgent(int iPriorityValue)
        {
            // Also decodes the priority list again per call.
            PriorityList priorityList = getPriorityList();
            return priorityList.IsUrgent(iPriorityValue);
        }
        #endregion public methods

    #region private methods
        /// <summary>
        /// performs clean-up of personal settings instance
        /// </summary>
        private void deinitInstance()
        {
            // Runs only when settings were loaded. The local file is pushed to the shared folder
            // before the path is blanked, because synchronizeToRemoteUserConfigFile reads
            // m_sSettingsFileSpec.
            if (m_sett != null)
            {
                synchronizeToRemoteUserConfigFile();
                //reset the personal settings filename
                m_sSettingsFileSpec = "";
            }
        }

        /// <summary>
        /// initialize the personal settings file
        /// - first check if the user settings file exists
        /// - if no, create one
        /// - load settings from file
        /// </summary>
        /// <param name="sSettingsFile"></param>
        private void initInstance(string sSettingsFile, enWorklistUserRoleEnum role)
        {
            // False here, and passed to both the file creation and the constructor so that the
            // defaults used by both match.
            bool bSADDefaults = false;

            m_sSettingsFileSpec = sSettingsFile;

            //if settings file doestn't exist create it with defaults
            if (!DirectoryHelper.CommonFastFileExists(sSettingsFile))
            {
                // Creates the file with system defaults so that initFromFile below has a file to
                // read on first use.
                UICommon.UserSettings.UserSettings.createNewWithSystemDefaults(sSettingsFile, bSADDefaults);
            }

            //create instance
            m_sett = new UICommon.UserSettings.UserSettings(true, role, bSADDefaults);
            //load settings from file
            m_sett.initFromFile(sSettingsFile);

        }

        /// <summary>
        /// store the control device settings (i.e. foot control settings like toggle function)
        /// in the registry so it can be accessed by the player and other applications.
        /// </summary>
        private void storeFootControlSettingsInRegistry()
        {
            Trace.LogEnter("UserSettController", "storeFootControlSettingsInRegistry");
            // Skipped when no player controller instance exists.
            if (PlayRecController.I != null)
                PlayRecController.I.transferFootControlSettingsToPlayer();
        }

        #region general settings dialog event handler

        private void onPrefFormApplyClicked(object sender, EventArgs e)
        {
            Trace.LogEnter("UserSettController", "onPrefFormApplyClicked");

            // Only acts when the sender is the preferences form. It disables Apply, saves through
            // the dialog overload so that the author-change check runs, and marks the session as
            // changed so that closing the dialog raises the event.
            FrmPreferences frmPref = sender as FrmPreferences;
            if (frmPref != null)
            {
                frmPref.ApplyButtonEnabled = false;
                save(frmPref);
                m_bSettingsChangedInDialog = true;
            }
        }

        private void onPrefCheckDPMUpdateNowButtonClicked(object sender, EventArgs e)
        {
            Trace.LogEnter("UserSettController", "onPrefCheckDPMUpdateNowButtonClicked");
            // Requires a DPM known to the controller with a drive letter; otherwise a warning is
            // shown and nothing is checked.
            if ((DPMController.I == null) || (DPMController.I.DriveLetter == ""))
            {
                FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_CHECK_FIRMWARE_UPDATE,
                    Zentevik.GALNENIA.SpeechExec.UICommon.Resources.ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (SWUpdateHelper.I != null)
            {
                // Devices whose type and firmware version the update helper rejects get a warning
                // and no online check.
                if (!SWUpdateHelper.I.IsDPMFirmwareUpdatePossible(DPMController.I.PhysicalDeviceType, DPMController.I.FirmwareVersion))
                {
                    FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_DPM_NOT_SUPPORT_FIRMWARE_UPDATE,
                                Zentevik.GALNENIA.SpeechExec.UICommon.Resources.ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                    return;
                }

                // The downloaded flag is sampled before the check; if the check flips it, a new
                // firmware package was fetched during this call.
                bool bOldIsOnServerFlag = SWUpdateHelper.I.IsDPMUpdateDownloaded;
                SWUpdateRetVal checkRes = SWUpdateHelper.I.checkForUpdates(false, true);
                // On a connection error the method returns silently, without a message from this
                // method.
                if (checkRes.ConnectionError)
                    return;
                if (!checkRes.DPMUpdateAvailable)
                {
                    FormManager.MsgBox(WLResIDs.MESSAGE_NO_DPM_SW_UPDATE_IS_AVAILABLE,
                                WLResIDs.FORM_TITLE_CHECKING_FOR_UPDATES,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                    return;
                }

                // For example, the flag is false before the check and true after it, so the
                // explanation is shown and OK starts the firmware installation. The flag is then
                // reset whether or not the user chose OK.
                if (bOldIsOnServerFlag != SWUpdateHelper.I.IsDPMUpdateDownloaded)
                {
                    DialogResult dRes = FormManager.MsgBox(WLResIDs.MESSAGE_DPM_UPDATE_STEPS_EXPLANATION,
                                WLResIDs.FORM_TITLE_UPDATE_HAS_BEEN_DOWNLOADED,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Information) ;
                    if (dRes == DialogResult.OK)
                    {
                        SWUpdateHelper.I.installDPMFirmwareUpgrade();
                    }
                    //reset the flag
                    SWUpdateHelper.I.IsDPMUpdateDownloaded = false;
                }
            }
        }

        private void onPrefSpeechMikeRelatedConfiguration(SpeechMikeRelatedConfigurationEventArgs e)
        {
            // Only device reset and the configuration wizard are supported; any other type shows
            // an error box naming the type.
            switch (e.ConfigType)
            {
            case SpeechMikeRelatedConfigurationTypeEnum.ResetDevice: 
                SpeechMike2ConfigHelper.I.resetConnectedSpeechMikeDevice(); 
                break;
            case SpeechMikeRelatedConfigurationTypeEnum.ShowConfigWizard: 
                SpeechMike2ConfigHelper.I.showSpeechMikeDeviceConfigWizard(); 
                break;
            default : 
                FormManager.MsgBox("UserSettController.onPrefSpeechMikeRelatedConfiguration: unsupported functionality! " + e.ConfigType.ToString(),
                   "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                break;
            }
        }
        private void onPrefDPMRelatedConfiguration(DPMRelatedConfigurationEventArgs e)
        {
            // Maps the requested DPM configuration type to a functionality id and runs it. Unknown
            // types return at once. When the event needs a connected device, exactly one DPM must
            // be connected first.
            FunctionalityManagement.FunctionalityID funcId = null;
            bool bNeedsConnectedDevice = e.NeedConnectedDevice;
            // Stays null for the types that don't set it, so the connection check then runs with
            // no specific not-connected message.
            WLResId messageErrorNotConnected = null;
            WLResId messageErrorTooMuch = WLResIDs.MESSAGE_ERROR_TOO_MUCH_DEVICES;
            switch (e.ConfigType)
            {
            default: 
                return;
            case DPMRelatedConfigurationTypeEnum.ExportDPMConfig:
                funcId = FunctionalityManagement.FunctionalityID.MNU_DPM_EXPORT_DPM_SETTINGS;
                break;
            case DPMRelatedConfigurationTypeEnum.ImportDPMConfig:
                funcId = FunctionalityManagement.FunctionalityID.MNU_DPM_IMPORT_DPM_SETTINGS;
                break;
            case DPMRelatedConfigurationTypeEnum.AdvancedSettingsRequest:
                switch (e.AdvancedSettingsPage)
                {
                case DPMAdvancedSettingsPage.DownloadConfiguration:
                    messageErrorNotConnected = WLResIDs.MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_CHANGE_DOWNLOAD_SETTINGS;
                    funcId = FunctionalityManagement.FunctionalityID.FUNC_DPM_CONFIG_DOWNLOAD_SETTINGS;
                    break;
                case DPMAdvancedSettingsPage.Common:
                // The Common page and any unknown page both open the general DPM configuration.
                default :
                     funcId = FunctionalityManagement.FunctionalityID.MNU_DPM_CONFIG;
                     break;
                }
                break;
            case DPMRelatedConfigurationTypeEnum.ConfigWizardRequest:
                funcId = FunctionalityManagement.FunctionalityID.MNU_DPM_WIZARD; 
                break;
            case DPMRelatedConfigurationTypeEnum.DownloadSettingsFromDevice:
            case DPMRelatedConfigurationTypeEnum.UploadSettingsToDevice:
                messageErrorNotConnected = WLResIDs.MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_TRANSFER_SETTINGS;
                // Download and upload share the same connection message and differ only in the
                // functionality id they run.
                funcId = (e.ConfigType == DPMRelatedConfigurationTypeEnum.DownloadSettingsFromDevice
                         ? FunctionalityManagement.FunctionalityID.MNU_DPM_DOWNLOAD_SETT_FROM_DEVICE 
                         : FunctionalityManagement.FunctionalityID.MNU_DPM_UPLOAD_SETT_TO_DEVICE);
                break;
            }

            // The device check comes before execution, so a failed check (none or several DPMs)
            // runs nothing.
            if (bNeedsConnectedDevice && !DPMController.I.isOnlyOneDPMConnected(messageErrorNotConnected, messageErrorTooMuch))
                return;

            if (funcId != null)
            {
                FunctionalityManagement.FunctionalityController.executeFunctionality(funcId);
            }
        }

        private void onPrefConfigureDPMPinCodeButtonClicked(object sender, EventArgs e)
        {
            Trace.LogEnter("UserSettController", "onPrefConfigureDPMPinCodeButtonClicked");
            // Forwarded to the DPM controller with the original sender and arguments.
            DPMController.I.changePINCode(sender, e);
        }

        private void onPrefConfigureDPMPukCodeButtonClicked(object sender, EventArgs e)
        {
            Trace.LogEnter("UserSettController", "onPrefConfigureDPMPukCodeButtonClicked");
            // Forwarded to the DPM controller like the PIN handler above.
            DPMController.I.changePUKCode(sender, e);
        }

        private void onPrefMasterPasswordChanged(AuthorProfile prof, string newPassword)
        {
            Trace.LogEnter("UserSettController", "onPrefMasterPasswordChanged");
            // A new non-empty password can be copied into the profile, and a null or empty one can
            // clear the profile password, in each case only after a Yes. Only the profile object
            // passed in is changed; nothing here saves it.
            if (prof != null)
            {
                if (newPassword != null && newPassword != "")
                {
                    if (FormManager.MsgBox(string.Format(ResManWLStrings.GetString(WLResIDs.MESSAGE_MASTER_PWD_CHANGED_SYNC_WITH_AUTHOR_PROFILE), prof.AuthorName),
                        WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.YesNo, MessageBoxIcon.Question) 
                        == DialogResult.Yes)
                    {
                        prof.Password = newPassword;
                    }
                }
                else if (FormManager.MsgBox(string.Format(ResManWLStrings.GetString(WLResIDs.MESSAGE_MASTER_PWD_DELETED_SYNC_WITH_AUTHOR_PROFILE), prof.AuthorName),
                    WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    prof.Password = null;
                }

            }

        }

        
        
        /// <summary>
        /// Start the SE-Update Service to check for internet update
        /// </summary>
        private void onPrefCheckSpeechExecUpdateNowButtonClicked(object sender, EventArgs e)
        {
            Trace.LogEnter("UserSettController", "onPrefCheckSpeechExecUpdateNowButtonClicked");
            if (SWUpdateHelper.I != null)
            {
                // Same pattern as the DPM check: a change in the downloaded flag during
                // checkForUpdates means an update was fetched, and only then are the installation
                // steps shown. Unlike the DPM path, nothing is installed here and the flag is not
                // reset.
                bool bOldIsOnServerFlag = SWUpdateHelper.I.IsSpeechExecUpdateDownloaded;
                SWUpdateRetVal checkRes = SWUpdateHelper.I.checkForUpdates(true,false);
                // A connection error ends the handler without a message from this method.
                if (checkRes.ConnectionError)
                    return;
                if (!checkRes.SpeechExecUpdateAvailable)
                {
                    FormManager.MsgBox(WLResIDs.MESSAGE_NO_EXEC_SW_UPDATE_IS_AVAILABLE,
                                WLResIDs.FORM_TITLE_CHECKING_FOR_UPDATES,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                    return;
                }
                if (bOldIsOnServerFlag != SWUpdateHelper.I.IsSpeechExecUpdateDownloaded)
                {
                    FormManager.MsgBox(WLResIDs.MESSAGE_APPLICATION_UPDATE_STEPS_EXPLANATION,
                                WLResIDs.FORM_TITLE_UPDATE_HAS_BEEN_DOWNLOADED,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                }
            }
        }
        #endregion general settings dialog event handler
        #endregion private methods
    }
    #endregion UserSettComtroller
}
