/*
 * Runs the admin wizard's tab checks and its final save, in two modes: one for a single user's
 * settings file and one for the system settings file. Each BeforeGotoNextTab handler reacts to one
 * pair of tabs and sets bCancel to allow or stop the move. Along the way it checks the chosen
 * file, loads it into a settings object and hands that object to the settings panel `sett` through
 * refillSettControl. btnFinish_Click reads the edited values back from the panel, backs up the
 * target file and saves it. The steps share the file text boxes, m_editedXmlFilePath,
 * m_newXmlFileName and htUserNamesByUserConfigFiles, and m_newXmlFileName must be set on the
 * user-selection step before changeFolderPath reads it.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.API;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.Keys;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Settings.Settings.Profiles;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIControls.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Admin
{
	/// <summary>
	/// Main wizard class
	/// </summary>
	public partial class FrmAdminWizard : FrmBase
	{
		/// <summary>
		/// shows an open file dialog and returns the chosen file path
		/// </summary>
		protected string getFile(string sDlgTitle)
		{
            // Offers XML files only; returns the chosen path trimmed, or an empty string when the
            // dialog is cancelled, so callers test for "" rather than null.
            Trace.LogEnter(nameof(FrmAdminWizard), nameof(getFile), "{0}", sDlgTitle);

			var openFileDialog = OpenFileHelper.getOpenFileDialog(ResManCommon.GetString(ResIdsCommon.FILE_FILTER_XML_FILES));
			var sPath = "";

			// The using block disposes the dialog even when ShowDialog throws.
			using ( openFileDialog ) {
				openFileDialog.Title = sDlgTitle;

				DialogResult dlgResult = openFileDialog.ShowDialog(this);
				if (dlgResult == DialogResult.OK)
				{
					sPath = openFileDialog.FileName;
				}

			}

            return sPath.Trim();
		}

		private void closeWizard()
		{
            Trace.LogEnter(nameof(FrmAdminWizard), nameof(closeWizard));
			Close();
		}

		//==============================================
		// btnExit_Click
		//==============================================
		private void btnExit_Click(object sender, EventArgs e)
		{
            Trace.LogEnter(nameof(FrmAdminWizard), nameof(btnExit_Click));
            closeWizard();
		}

		#region Init UI

		private void updateFormCaption(string fileName)
		{
			// Builds a caption without a role part.
			updateFormCaption( fileName, null);
		}
		private void updateFormCaption(string fileName, string roleName)
		{
			this.Text = m_mainFormCaption;

			if (roleName != null && roleName != "")
				this.Text += " - " + roleName;

			if (fileName != null && fileName != "")
				this.Text += " - " + fileName;
		}

		#endregion

		#region GotoLastTab events implementation

		//==============================================
		// btnFinish_Click
		//==============================================
		private void btnFinish_Click(object sender, EventArgs e)
		{
            Trace.LogEnter(nameof(FrmAdminWizard), nameof(btnFinish_Click));

            try
			{
				this.Cursor = Cursors.WaitCursor;
                

                // Stays true unless the user-admin prompt below is answered Yes, in which case the
                // wizard restarts instead of closing.
                bool closeAfterLastPanel = true;
                // Must run before the save: it moves the values the user edited from the panel
                // controls into sett.SettingsObject, whose FileName is the target written below.
                sett.transferSettingsFromControls();
                string settingsFileName = sett.SettingsObject.FileName;

                byte[] originalContent = null;
                // create BACKUP
                if (DirectoryHelper.CommonFastFileExists(settingsFileName))
                {
                    // No backup is made when the target is the file recorded in
                    // m_sLastCreatedUserXML; a file that does not exist yet needs none either.
                    if (settingsFileName != m_sLastCreatedUserXML)
                    {
                        try
                        {
                            // The backup sits next to the file with ".bkp" appended, e.g.
                            // "user1.xml" becomes "user1.xml.bkp", and replaces any earlier backup
                            // only as far as copyFile does.
                            DirectoryHelper.copyFile(settingsFileName, settingsFileName + ".bkp");
                        }
                        catch (System.Exception ex)
                        {
                            // A failed backup is logged, the original content is kept in memory,
                            // and the save still goes ahead.
                            Trace.LogError(ex);
                            originalContent = File.ReadAllBytes(settingsFileName);
                        }
                    }
                }
                
				// The old file is deleted before saving, so the new content never merges with the
				// old one. If saveToFile throws, the .bkp copy is left, or the content kept in
				// memory is written back when no backup could be made.
				DirectoryHelper.deleteFile(settingsFileName);
                try
                {
                    sett.SettingsObject.saveToFile();
                }
                catch
                {
                    // originalContent is set only when the backup copy failed, so the bytes are
                    // restored only in that case; otherwise the .bkp file is the way back.
                    if (originalContent != null)
                        File.WriteAllBytes(settingsFileName, originalContent);
                    // Rethrows with the original stack, and the outer finally still resets the
                    // cursor.
                    throw;
                }
				
                
				// Only in user administration mode is the administrator asked whether to edit
				// another user's settings. The default button is No, so the dialog defaults to closing the
				// wizard.
				if (m_WizardType == SettingsWorkingStyleEnum.UserAdmin && 
					DialogResult.Yes == MessageBox.Show(this, 
						ResManWLStrings.GetString(WLResIDs.MESSAGE_CONFIRM_EDITING_ANOTHER_USERS_SETTINGS_FROM_ADMIN), 
						m_sMessageBoxCaption,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                    closeAfterLastPanel = false;


                // Stores the system settings file box as the default in both modes, before the
                // wizard closes or restarts.
                SystemsDefaultSettingsFileName = txtSelGlobalSettFile.Text;
                if (closeAfterLastPanel)
                {
                    closeWizard();
                }
                else
                    restartWizard();
            }
			finally
			{
				// Runs on success and on a failed save, so the wait cursor never stays on.
				this.Cursor = Cursors.Default;
			}
		}

        
        /// <summary>
        /// In single-user mode, acts only on the move from the role tab to the settings tab. It
        /// checks the selected user file, loads it for the chosen role, can move its folder roots
        /// to a custom path, and fills the panel. When the file is empty or invalid it shows a
        /// message and returns, leaving bCancel as the caller passed it; only a failure while
        /// loading sets it to true.
        /// </summary>
        private void onSingleUserAdmBeforeGotoNextTabForDictateAndTranscribe(UltraTab activeTab, UltraTab nextTab, ref bool bCancel)
        {
            // User Role TAB -> Settings TAB
            if (activeTab == tpUserRole.Tab && nextTab == tpSettings.Tab)
            {
                // The role depends on the Author radio button alone: checked gives the author
                // role, anything else the transcriptionist role.
                enWorklistUserRoleEnum worklistUserRole = (radAuthorRole.Checked ? enWorklistUserRoleEnum.ADMWIZ_AUTHOR : enWorklistUserRoleEnum.ADMWIZ_TRANS);
                string selectedUserSettingsFile = txtSelectedUserSettingsFile.Text;
                string sRole;
                switch (worklistUserRole)
                {
                    case enWorklistUserRoleEnum.ADMWIZ_AUTHOR:
                        sRole = ResManWLStrings.GetString(WLResIDs.ROLE_NAME_AUTHOR);
                        break;
                    case enWorklistUserRoleEnum.ADMWIZ_TRANS:
                        sRole = ResManWLStrings.GetString(WLResIDs.ROLE_NAME_TRANSCRIPTIONIST);
                        break;
                    default:
                        sRole = "";
                        break;
                }
                updateFormCaption(selectedUserSettingsFile, sRole);

                string sFile = txtSelectedUserSettingsFile.Text.Trim();
                if (sFile == "")
                {
                    MessageBox.Show(this, ResManWLStrings.GetString(WLResIDs.MESSAGE_ADMINWIZ_SELECT_USER_SETT_FILE), 
                        ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Exclamation);
                    return;
                }

                bool bOk = false;
                // A file passes only if validateFile accepts it and it also loads as
                // SettingsType.UserSettings, so a well-formed file of another settings type is
                // still turned away.
                if (SettingsValidator.validateFile(sFile))
                {
                    bool initSettingsInMemory = false;
                    // A throwaway object used only to read SettingsType; it always uses the author
                    // role whichever role is selected.
                    UICommon.UserSettings.UserSettings settObj = new UICommon.UserSettings.UserSettings(false, enWorklistUserRoleEnum.ADMWIZ_AUTHOR, initSettingsInMemory);
                    settObj.initFromFile(sFile);
                    bOk = settObj.SettingsType == SettingsType.UserSettings;
                }
                if (!bOk)
                {
                    MessageBox.Show(this, ResManWLStrings.GetString(WLResIDs.MESSAGE_ADMINWIZ_INVALID_USER_SETT_FILE), 
                        ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Exclamation);
                
                    return;
                }

                txtSelectedUserSettingsFile.Text = sFile;
			

                //We cancel Next Tab only if we have Problems to inits the Settings
                bCancel = false;

                //init standard settings for the selected user type
                try
                {
                    bool initSettingsInMemory = false;
                    // A second load, this time with the chosen role and first argument true; this
                    // is the object the panel edits and later saves.
                    UICommon.UserSettings.UserSettings settObj = new UICommon.UserSettings.UserSettings(true, worklistUserRole, initSettingsInMemory);
                    settObj.initFromFile(txtSelectedUserSettingsFile.Text);

                    if (chkIsCustomFolderPathUsed.Checked)
                    {
                        // Both roles are rewritten whatever role is selected, so the folders of
                        // the other role move to the custom root as well.
                        enWorklistUserRoleEnum[] roles = new enWorklistUserRoleEnum[] { enWorklistUserRoleEnum.ADMWIZ_AUTHOR, enWorklistUserRoleEnum.ADMWIZ_TRANS };

                        foreach (enWorklistUserRoleEnum role in roles)
                        {
                            // replace the rootpaths in all folders fro the currently loaded xml
                            string newRootPath = txtCustomRootFolderPath.Text.Trim();
                            FolderItem[] oldRootArray = settObj.getFolderItems((int)role);
                            string oldUserName = null;
                            // The previous user name comes from the map filled by fillUserSelGrid,
                            // keyed by the trimmed full path; for a file not in the map it stays
                            // null and only the current Windows user name is tried.
                            if (htUserNamesByUserConfigFiles.ContainsKey(txtSelectedUserSettingsFile.Text.Trim()))
                            {
                                oldUserName = htUserNamesByUserConfigFiles[txtSelectedUserSettingsFile.Text.Trim()].ToString();
                            }
                            settObj.setAllFolderItems(changeFolderItemRootPaths(oldRootArray, newRootPath, oldUserName), true, (int)role);
                        }
                    }
                    refillSettControl(worklistUserRole, settObj);
                    bCancel = false;
                }

                catch (Exception e)
                {
                    Trace.LogError(e);
                    ErrorHelper.ShowErrorMessage(e);
                    bCancel = true;
                }
            }

        }

        /// <summary>
        /// Only the visibility follows bEnabled: the checkbox is always unchecked and the path box
        /// always disabled, so the custom root has to be switched on again each time this step is
        /// entered.
        /// </summary>
        private void enableCustomRootFolderControls(bool bEnabled)
        {
            chkIsCustomFolderPathUsed.Enabled = bEnabled;
            chkIsCustomFolderPathUsed.Checked = false;
            txtCustomRootFolderPath.Enabled = false;
            chkIsCustomFolderPathUsed.Visible = bEnabled;
            txtCustomRootFolderPath.Visible = bEnabled;
            lblCustomFolderPathExplanation.Visible = bEnabled;
        }

		//==================================================
		// onSingleUserAdmBeforeGotoNextTab
		//==================================================
		private void onSingleUserAdmBeforeGotoNextTab(UltraTab activeTab, UltraTab nextTab, ref bool bCancel)
		{
			// Single-user dispatcher. It first runs the role-to-settings handler, then the
			// branches for the user selection tab and the settings-to-completion check; only one
			// pair of tabs matches per call.
			Trace.LogEnter(nameof(FrmAdminWizard), nameof(onSingleUserAdmBeforeGotoNextTab), "{0}", bCancel);

			//Call the Dictate and Transcribe Separat

			this.onSingleUserAdmBeforeGotoNextTabForDictateAndTranscribe(activeTab, nextTab, ref bCancel);

			
			// ...any TAB navigation from/to this TAB
			if (activeTab == null && nextTab == tpUserSel.Tab || 
				(activeTab == tpUserSel.Tab && nextTab == tpUserSel.Tab))
			{
				// Runs on the first entry (no active tab) and when the tab is re-entered: it
				// refreshes the user list and clears the selected file, so a stale choice is not
				// carried over.
				reinitUserSelTab();
				bCancel = false;
				return;
			}


			// USER Select TAB -> User Role TAB
			if (activeTab == tpUserSel.Tab && nextTab == tpUserRole.Tab)
			{
                // The grid column widths are saved before leaving the grid tab, so
                // SetGridColumnCaptions can restore them on return.
                SaveGridColumnWidths();
                enableCustomRootFolderControls(true);

				string sFile = txtSelectedUserSettingsFile.Text.Trim();

				// Set before the empty check, so it can hold "" when the user goes no further.
				m_editedXmlFilePath = sFile;

				// As with the later handler, an empty or invalid file returns with bCancel
				// unchanged.
				if (sFile == "")
				{
					MessageBox.Show(this, ResManWLStrings.GetString(WLResIDs.MESSAGE_ADMINWIZ_SELECT_USER_SETT_FILE), 
						ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Exclamation);
					return;
				}

				bool bOk = false;
				if (SettingsValidator.validateFile(sFile))
				{
					bool initSettingsInMemory = false;
					UICommon.UserSettings.UserSettings settObj = new UICommon.UserSettings.UserSettings(false, enWorklistUserRoleEnum.ADMWIZ_AUTHOR, initSettingsInMemory);
					settObj.initFromFile(sFile);
					bOk = settObj.SettingsType == SettingsType.UserSettings;

				}
				if (!bOk)
				{
					MessageBox.Show(this, ResManWLStrings.GetString(WLResIDs.MESSAGE_ADMINWIZ_INVALID_USER_SETT_FILE), 
						ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Exclamation);
					return;
				}

				txtSelectedUserSettingsFile.Text = sFile;
			

				//We cancel Next Tab only if we have Problems to inits the Settings
				bCancel = false;

				string sNewUserName = DirectoryHelper.getFileNameWithoutExtension(sFile);

				txtCustomRootFolderPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments).Replace(Environment.UserName, sNewUserName);
                // Read by changeFolderPath when the folder roots are rewritten on the next step.
                m_newXmlFileName = sNewUserName;
				updateFormCaption(sFile);
				return;
			}

            // Moving to the completion tab needs the folder values in the panel to pass
            // validation; otherwise the move is cancelled.
            if (activeTab == tpSettings.Tab && nextTab == tpCompletion.Tab)
            {
                bCancel = !validateFolderSettings();
            }

		}

		//==================================================
		// onSysAdmBeforeGotoNextTabForDictateAndTranscribe
		//==================================================
		private void onSysAdmBeforeGotoNextTabForDictateAndTranscribe(UltraTab activeTab, UltraTab nextTab, ref bool bCancel)
		{
			// Handles a direct jump from the system file selection to the settings tab. bCancel
			// starts as true, so a failed file check cancels the move.
			if (activeTab == tpSysSettFileSel.Tab && nextTab == tpSettings.Tab)
			{
				bCancel = true;
				string sFile = txtSelGlobalSettFile.Text.Trim();

				if (!this.checkSelectedSysSettFile(sFile))
					return;

				bCancel = false;

				// A new SysSettings is loaded for the selected role and handed to the panel; a
				// load error is shown and cancels the move.
				SysSettings sysConfig = new SysSettings();

				enWorklistUserRoleEnum worklistUserRole = (radAuthorRole.Checked ? enWorklistUserRoleEnum.ADMWIZ_AUTHOR : enWorklistUserRoleEnum.ADMWIZ_TRANS);

				try
				{
					sysConfig.initFromFile(sFile, worklistUserRole);

					refillSettControl(worklistUserRole, sysConfig);
					bCancel = false;
				}
				catch (Exception e)
				{
					Trace.LogError(e);
					ErrorHelper.ShowErrorMessage(e);
					bCancel = true;
				}
			}




		}

        /// <summary>
        /// Rewrites the paths of the given items in place and returns the same array. For each item
        /// it tries the current Windows user name first and the previous owner's name second, and
        /// keeps the first result that differs from the stored path.
        /// </summary>
        private FolderItem[] changeFolderItemRootPaths(FolderItem[] arFolderItems, string newRootPath, string oldUserName)
        {
            foreach (FolderItem currentItem in arFolderItems)
            {

                try
                {
                    // GetLongPathName expands short path forms; an empty result falls back to the
                    // stored path. The result is lowercased, so every rewritten path ends up
                    // lowercase.
                    string currentPath = APIHelper.GetLongPathName(currentItem.Path).ToLower();
                    if (currentPath == "")
                        currentPath = currentItem.Path.ToLower();
                    if (currentPath != "")
                    {
                        string newPath = changeFolderPath(currentPath, newRootPath, System.Environment.UserName);
                        if (newPath != currentPath)
                        {
                            currentItem.Path = newPath;
                            continue;
                        }
                        if (oldUserName != null && oldUserName != "")
                        {
                            newPath = changeFolderPath(currentPath, newRootPath, oldUserName);
                            if (newPath != currentPath)
                            {
                                currentItem.Path = newPath;
                                continue;
                            }
                        }
                    }
                }
                catch (System.Exception)
                { }
            }
            return arFolderItems;
        }

        private string changeFolderPath(string oldPath, string newRootPath, string oldUserName)
        {
            oldUserName = oldUserName.ToLower();
            // The prefix is the current user's Documents folder with the user name swapped and a
            // trailing backslash added, so only a whole folder prefix matches.
            string oldPrefix = DirectoryHelper.addMissingBackslash(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments).ToLower().Replace(Environment.UserName.ToLower(),oldUserName)).ToLower();
            string newPath = APIHelper.GetLongPathName(oldPath.ToLower()).ToLower().Replace(oldPrefix, DirectoryHelper.addMissingBackslash(newRootPath).ToLower()).ToLower();
            if (newPath == "")
            {
                newPath = oldPath.ToLower().Replace(oldPrefix, DirectoryHelper.addMissingBackslash(newRootPath).ToLower()).ToLower();
            }
            // The comparison is with the lowercased path, which is why the caller passes oldPath
            // already lowercased.
            if (newPath != null && newPath != "" && oldPath != newPath)
                return newPath;

            // if it is a folder 
            if (newPath == oldPath)
            {
                // The temp folder path gets the same fallback to the unresolved path when it
                // cannot be expanded.
                string tempFolderPath = APIHelper.GetLongPathName(Path.GetTempPath()).ToLower();
                if (tempFolderPath == "") tempFolderPath = Path.GetTempPath().ToLower();
                tempFolderPath = tempFolderPath.Replace(Environment.UserName.ToLower(), oldUserName.ToLower());

                string resolvedFile = APIHelper.GetLongPathName(oldPath).ToLower();
                if (resolvedFile =="") resolvedFile = oldPath.ToLower();
                newPath = resolvedFile.Replace(tempFolderPath, DirectoryHelper.addMissingBackslash(tempFolderPath.Replace(oldUserName.ToLower(), m_newXmlFileName.ToLower())).ToLower());
                if (newPath != null && newPath != "" && newPath != oldPath)
                    return newPath;

            }
            // The last fallback swaps the user name anywhere in the path; oldUserName was
            // lowercased at the top, so it matches the lowercased paths the caller passes in.
            return oldPath.Replace(oldUserName, m_newXmlFileName.ToLower());

        }

        //==================================================
        // onSysAdmBeforeGotoNextTab
        //==================================================
        private void onSysAdmBeforeGotoNextTab(UltraTab activeTab, UltraTab nextTab, ref bool bCancel)
        {
            // System-admin dispatcher. It runs the direct-jump handler first, then one branch per
            // pair of tabs: staying on the file tab, file tab to role tab, role tab to settings
            // tab, and settings tab to completion tab.
            Trace.LogEnter(nameof(FrmAdminWizard), nameof(onSysAdmBeforeGotoNextTab), "{0}", bCancel);

            this.onSysAdmBeforeGotoNextTabForDictateAndTranscribe(activeTab, nextTab, ref bCancel);

            // DO NOTHING IF WIZARD INITS ITSELF
            if (activeTab == tpSysSettFileSel.Tab && nextTab == tpSysSettFileSel.Tab)
            {
                bCancel = false;
                return;
            }

            if (activeTab == tpSysSettFileSel.Tab && nextTab == tpUserRole.Tab)
            {
                // Cancelled until the file check passes; the caption and m_editedXmlFilePath are
                // updated even when the check fails.
                bCancel = true;
                string sFile = txtSelGlobalSettFile.Text.Trim();
                m_editedXmlFilePath = sFile;
                updateFormCaption(sFile);
                if (!this.checkSelectedSysSettFile(sFile))
                    return;

                //We cancel Next Tab only if we have Problems to inits the Settings
                bCancel = false;
                return;
            }

            if (activeTab == tpUserRole.Tab && nextTab == tpSettings.Tab)
            {
                // The system file is loaded again for the role chosen on the role tab, so going
                // back and switching the role reloads the settings for the new role.
                SysSettings sysConfig = new SysSettings();

                string fName = txtSelGlobalSettFile.Text.Trim();
                enWorklistUserRoleEnum worklistUserRole = (radAuthorRole.Checked ? enWorklistUserRoleEnum.ADMWIZ_AUTHOR : enWorklistUserRoleEnum.ADMWIZ_TRANS);

                string sRole;
                switch (worklistUserRole)
                {
                    case enWorklistUserRoleEnum.ADMWIZ_AUTHOR:
                        sRole = ResManWLStrings.GetString(WLResIDs.ROLE_NAME_AUTHOR);
                        break;
                    case enWorklistUserRoleEnum.ADMWIZ_TRANS:
                        sRole = ResManWLStrings.GetString(WLResIDs.ROLE_NAME_TRANSCRIPTIONIST);
                        break;
                    default:
                        sRole = "";
                        break;
                }
                updateFormCaption(fName, sRole);

                try
                {
                    sysConfig.initFromFile(fName, worklistUserRole);

                    refillSettControl(worklistUserRole, sysConfig);
                    bCancel = false;
                }
                catch (Exception e)
                {
                    Trace.LogError(e);
                    ErrorHelper.ShowErrorMessage(e);
                    bCancel = true;
                }
            }
            else if (activeTab == tpSettings.Tab && nextTab == tpCompletion.Tab)
            {
                bCancel = !validateFolderSettings();
            }
        }

        /// <summary>
        /// Checks the folder values still held in the panel controls. On failure it selects the
        /// folder root node, so the user lands on the faulty entries, and shows a warning; the
        /// return value becomes the inverted bCancel.
        /// </summary>
        private bool validateFolderSettings()
        {
            bool validSetting = sett.ValidateNotTransferredFolderSettings();
            if (!validSetting)
            {
                sett.selectTreeNode(SettingsPanel.TreeNodeKeysEnum.FOLDER_ROOT);
                FormManager.MsgBox(ResManUICommon.GetString(ResIdsUICommon.ERROR_DIR_OR_FILE_PROPERTY_IS_INVALID),
                    ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return validSetting;
        }

		//==================================================
		// refillSettControl
		//==================================================
		private void refillSettControl(enWorklistUserRoleEnum userRole, SettingsBase settObj)
		{
			Trace.LogEnter(nameof(FrmAdminWizard), nameof(refillSettControl));
			// The type, role and dial-up profiles are set before the settings object, and
			// transferSettingsToControls runs only after SettingsObject is assigned, since it
			// fills the controls from that object.
			sett.AppType = WorklistAppType.SRWorklist;
			sett.UserRole = userRole;

			sett.DialupProfiles = DeliveryUIHelper.I.SystemDialupProfiles;

			sett.SettingsObject = settObj;
			sett.transferSettingsToControls();

            // The purge-now control is hidden for every settings object shown in this wizard.
            sett.PurgeNowVisible = false;

            // klicke zuletzt auf den ersten FOLDER
            // damit im Browser der erste Folder erscheint
            sett.selectFirstTreeNode();
		}

		//=======================================================
		// checkSelectedSysSettFile
		//=======================================================
		private bool checkSelectedSysSettFile(string sFile)
		{
			// Returns true only when the file can be written, and it has side effects: a missing
			// folder is created, a missing file is created and deleted again as a probe, and an
			// existing file loses its read-only attribute. An empty or blank name returns false
			// without a message; every other failure is logged and shown.
			Trace.LogEnter(nameof(FrmAdminWizard), nameof(checkSelectedSysSettFile), "{0}", sFile);

			bool bOk = false;

			sFile = sFile.Trim();
			if (sFile == "")
				return false;

			//Create the directory structure if it does not exist.
			string sFolder = "";
			try
			{
				sFolder = DirectoryHelper.getDirectory(sFile,true);
			}
			catch(Exception e)
			{
				Trace.LogError(e);
				ErrorHelper.ShowErrorMessage(e);
				return false;
			}

			if (!Directory.Exists(sFolder))
			{
				try
				{
					Directory.CreateDirectory(sFolder);
				}
				catch (Exception e)
				{
					Trace.LogError(e);
					ErrorHelper.ShowErrorMessage(e);
					return false;
				}
			}

			FileStream fs = null;

			if (!DirectoryHelper.CommonFastFileExists(sFile))
			{
				//Check the path where the Central Setting will be saved.
				//If the file does not exist try to create it and Delete it imediatliy
				try
				{
					// The probe file is closed and deleted at once, so no empty settings file is
					// left behind; fs is cleared so the finally does not close it twice.
					fs = File.Create(sFile);
					fs.Close();
					fs = null;
					DirectoryHelper.deleteFile(sFile);
					bOk = true;
				}
				catch (Exception e)
				{
					Trace.LogError(e);
					ErrorHelper.ShowErrorMessage(e);
					return false;
				}
				finally
				{
					if (fs != null)
						fs.Close();
				}
			}
			else
			{
				//If the File exist try to Open it to check if it is writable
				try
				{
					// The read-only attribute stays cleared even when the open below fails.
					DirectoryHelper.clearReadOnlyFileAttribute(sFile);
					// OpenWrite opens without truncating, so the contents of the existing file are
					// left untouched.
					fs = File.OpenWrite(sFile);
					bOk = true;
				}
				catch (Exception e)
				{
					Trace.LogError(e);
					// In this branch a failure does not return early; bOk stays false and is
					// returned below.
					ErrorHelper.ShowErrorMessage(e);
				}
				finally
				{
					if (fs != null)
						fs.Close();
				}
			}
			return bOk;
		}


		//==============================================
		// reinitUserSelTab
		//==============================================
		private void reinitUserSelTab()
		{
			// Clears the selection, reloads the rows, then sets the captions, which also restores
			// the saved column widths, and finally clears the selected file box.
			Trace.LogEnter(nameof(FrmAdminWizard), nameof(reinitUserSelTab));
			GridHelper.clearSelectionRowsFast(griUsers);
            fillUserSelGrid();
            SetGridColumnCaptions();
            txtSelectedUserSettingsFile.Text = "";
		}

		// fillUserSelGrid
		//==============================================
		/// <summary>
		/// Lists every user settings file (*.xml) of the user settings folder with the displayed
		/// user name of each role. A file that cannot be read as user settings is left out.
		/// htUserNamesByUserConfigFiles gets the user name of each listed file, unless it already
		/// holds one (a copied file keeps the name of the user it was copied from).
		/// </summary>
		private void fillUserSelGrid()
		{
			Trace.LogEnter(nameof(FrmAdminWizard), nameof(fillUserSelGrid));

			// Rows are cleared first, so a reload never shows duplicate entries.
			m_dsUsers.USR.Clear();
			string sFolder = ResolvedUserSettingsPath;
			if (!Directory.Exists(sFolder))
			{
				// Even with no folder, the emptied table is committed, so the grid shows no rows
				// and no pending changes.
				m_dsUsers.AcceptChanges();
				return;
			}

			string[] arrFiles = Directory.GetFiles(sFolder, "*.xml");
			// An ordinal, case-insensitive sort keeps the list order stable whatever order the
			// file system returns.
			Array.Sort(arrFiles, StringComparer.OrdinalIgnoreCase);
			foreach (string sFile in arrFiles)
			{
				try
				{
					// Each file is loaded twice, once for each role; an exception from either load
					// drops the whole row.
					string sAuthorName = getDisplayedUserName(sFile, enWorklistUserRoleEnum.Author);
					string sTranscriptionistName = getDisplayedUserName(sFile, enWorklistUserRoleEnum.Transcriptionist);
					m_dsUsers.USR.AddUSRRow(sAuthorName, sTranscriptionistName, sFile);
					if (!htUserNamesByUserConfigFiles.ContainsKey(sFile))
					{
						// With no author name, the file name is used instead, e.g. "user1.xml"
						// maps to "user1".
						htUserNamesByUserConfigFiles.Add(sFile, sAuthorName != "" ? sAuthorName : DirectoryHelper.getFileNameWithoutExtension(sFile));
					}
				}
				catch (Exception ex)
				{
					Trace.LogWarning("fillUserSelGrid: " + sFile + " skipped: " + ex.Message);
				}
			}
			m_dsUsers.AcceptChanges();
		}

		/// <summary>
		/// The displayed user name stored for the role in a user settings file.
		/// </summary>
		private string getDisplayedUserName(string sFile, enWorklistUserRoleEnum role)
		{
			// A temporary settings object for the given role; only the displayed name is read from
			// it.
			UICommon.UserSettings.UserSettings settTmp = new UICommon.UserSettings.UserSettings(false, role, false, IsInTranscribe);
			settTmp.initFromFile(sFile, false);
			StringSettingItem item = settTmp.getItem(Common.Constants.SettingIDs.User_DisplayedName) as StringSettingItem;
			// A missing item, an item that is not a StringSettingItem, or a null value all give
			// "".
			return (item == null || item.Value == null) ? "" : item.Value;
		}
        #endregion GotoLastTab events implementation

        /// <summary>
        /// The first call only sets the flag; later calls turn off AutoFitColumns before reading
        /// the widths, so the widths read are not recomputed by auto-fit.
        /// </summary>
        private void SaveGridColumnWidths()
        {
            // since we change the checkbox in the column allways the minimum of the column width is changed
            // so we store it vor switch to the tab and restore them afterwards
            if (!firstWidthSaved)
                firstWidthSaved = true;
            else
                griUsers.DisplayLayout.AutoFitColumns = false;
            authorColumnMinWidth = griUsers.Columns[USR_NAME_AUTHOR].Width;
            transcriptionistColumnMinWidth = griUsers.Columns[USR_NAME_TRANSCRIPTIONIST].Width;
        }
        private void ResetGridColumnWidths()
        {
            // A width of zero or less is not applied, so columns that were never saved keep their
            // current width.
            if (authorColumnMinWidth > 0)
                griUsers.Columns[USR_NAME_AUTHOR].Width = authorColumnMinWidth;
            if (transcriptionistColumnMinWidth > 0)
                griUsers.Columns[USR_NAME_TRANSCRIPTIONIST].Width = transcriptionistColumnMinWidth;
        }

        //==========================================================================================================
        // SetGridColumnCaptions - initialize Grid column header captions for this screen
        //==========================================================================================================
        private void SetGridColumnCaptions()
        {
            // Captions combine the name column title with the role, e.g. "<Name> (<Author>)", so
            // the two name columns can be told apart.
            griUsers.Columns[USR_NAME_AUTHOR].Header.Caption = ResManWLStrings.GetString(WLResIDs.DBCOL_NAME_USR_NAME) + " (" + ResManWLStrings.GetString(WLResIDs.ROLE_NAME_AUTHOR) + ")";
            griUsers.Columns[USR_NAME_TRANSCRIPTIONIST].Header.Caption = ResManWLStrings.GetString(WLResIDs.DBCOL_NAME_USR_NAME) + " (" + ResManWLStrings.GetString(WLResIDs.ROLE_NAME_TRANSCRIPTIONIST) + ")";
            griUsers.Columns[USR_FILENAME].Header.Caption = ResManWLStrings.GetString(WLResIDs.DBCOL_NAME_USR_FILENAME);
            ResetGridColumnWidths();
        }


		//==============================================
		// ResolvedUserSettingsPath
		//==============================================
		private string ResolvedUserSettingsPath
		{
			get
			{
				// Uses the configured user settings path, and USER_ROOT_FOLDER when that setting
				// is an empty string.
				string resolvedUserConfigPath = CommonRegistrySettings.CommonInstance.UserSettingsPath;
				if (resolvedUserConfigPath == "")
					resolvedUserConfigPath = DirectoryHelper.USER_ROOT_FOLDER;
				return resolvedUserConfigPath;
			}
		}
	}
}
