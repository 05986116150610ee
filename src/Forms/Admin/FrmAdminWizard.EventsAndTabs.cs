using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Data;
using System.Xml.XPath;

using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.Help;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Admin
{
	#region FrmAdminWizard : base admin wizard window
	/// <summary>
	/// This is a base wizard form that servers as a basis for all
	/// user & system admin operations wizards (and
	/// all wizards created in future for our software).
	/// </summary>
	public partial class FrmAdminWizard : UICommon.Forms.FrmBase
	{
		#region Events

        #region EditDictationPropertiesVisibilityAndOrder - [event]

		/// <summary>
		/// Occurs when edit dictation properties visibility and order sub setting is edited on the setting panel by the user.
		/// Passes the new dataset that reflects the currently edited visibility and order settings in its xml.
		/// Handle this event in order to populate the dataset with the available sub settings (e.g. populate the dataset 
		/// with the available dictation properties, and pass it via the event's parameter property).
		/// </summary>
		public event EditDictationPropertiesVisibilityAndOrderEventHandler EditDictationPropertiesVisibilityAndOrder;
        #endregion

		#endregion

        #region Access properties for internal functions

        #region WizardType

        /// <summary>
        /// Sets the <see cref="WorklistTypes.WorklistType"/> of
        /// the settings loaded and also performs additional
        /// setup (e.g. main form title).
        /// Please set this property first when running the wizard.
        /// </summary>
        internal UICommon.Controls.SettingsWorkingStyleEnum WizardType
        {
            get
            {
                return m_WizardType;
            }
            set
            {
                m_WizardType = value;
				// The caption chosen here is reused as the window title on load and as the caption
				// of warning boxes, so the wizard type must be set before the form loads.
				m_sMessageBoxCaption = ResManWLStrings.GetString(value==UICommon.Controls.SettingsWorkingStyleEnum.UserAdmin ? WLResIDs.FORM_TITLE_USER_ADMIN : WLResIDs.FORM_TITLE_SYSTEM_ADMIN);
            }
        }

        #region IsInTranscribe

        /// <summary>
        /// <see langword="true"/> when the current worklist
        /// is in transcribe.
        /// </summary>
        protected bool IsInTranscribe
        {
            get
            {
                // Always false in this form, so settings created or copied here are built with the
                // non-transcribe variant.
                return false;
            }
        }

        #endregion

        #endregion

        #endregion

        #region UI Event handling

        #region Navigation buttons

        #region btnNext_Click

        /// <summary>
        /// Handles the click event of the "next" button by
        /// going to the next page in the page collection of the
        /// main tab control.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmAdminWizard", "btnNext_Click");

            gotoNext ();
        }
        #endregion

        #region btnBack_Click

        /// <summary>
        /// Handles the click event of the "back" button by
        /// going to the previous page in the page collection of the
        /// main tab control.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmAdminWizard", "btnBack_Click");

            gotoPrevious ();
        }
        #endregion

        #region btnCancel_Click

        /// <summary>
        /// Closes the dialog by cancelling the selections.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmAdminWizard", "btnCancel_Click");

            Close();
        }
        #endregion

        #endregion

        #region btnBrowseUsers_Click

        /// <summary>
        /// Handles request for browsing for a user file
        /// to one of the several supported (editing/deleting/setting as session) ways.
        /// </summary>
        private void btnBrowseUser_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmAdminWizard", "btnBrowseUser_Click");

            // Select file:
            string fileName = getFile (ResManWLStrings.GetString(WLResIDs.FORM_TITLE_LOCATE_USER_SETT_FILE));

            // Update the display in case something has been selected and OK pressed:
            if (fileName != "")
            {
                txtSelectedUserSettingsFile.Text = fileName;
                onBrowseButtonClickEvent (new ButtonBrowseEventArgs (fileName));
            }
        }

        private void btnCopyUserFile_Click(object sender, EventArgs e)
        {
            DSUSERSFORADMIN.USRRow selectedRow = griUsers.SelectedDataRow as DSUSERSFORADMIN.USRRow;
            if (selectedRow == null)
            {
                // If some odd case occured when no user
                // is selected any more, return:
                return;
            }
            // The source file name is assigned again below; the copy happens in the FileOk
            // handler, which reads both members while the dialog is open.
            m_tmpSourceUserFile = selectedRow.USR_FILENAME;

            // Ask for a filename to copy to:
            System.Windows.Forms.SaveFileDialog saveFileDlg =
                UICommon.UIHelper.OpenFileHelper.getSaveFileDialog (
                Path.GetFullPath (m_tmpSourceUserFile),
                Common.Resources.ResManCommon.GetString(Common.Resources.ResIdsCommon.FILE_FILTER_XML_FILES));

            m_tmpSourceUserFile = selectedRow.USR_FILENAME;
            m_tmpSaveFileDlg = saveFileDlg;
            try
            {
                using (saveFileDlg)
                {
                    // Copying in FileOk lets a failure cancel the confirmation and keep the dialog
                    // open for another name.
                    saveFileDlg.FileOk += new CancelEventHandler(onCopyUserFile_FileOk);

                    // Show the dialog and exit if xml file was successfully copied:
                    System.Windows.Forms.DialogResult res = saveFileDlg.ShowDialog (this);
                    if (res == DialogResult.OK)
                    {
                        fillUserSelGrid ();
                        UICommon.UIHelper.GridHelper.selectRowByColumnValue (griUsers, USR_FILENAME, saveFileDlg.FileName);
                        UICommon.UIHelper.GridHelper.scrollSelectedGridRowIntoView (griUsers);
                    }
                }
            }
            finally
            {
                // Cleared in finally so a later FileOk handler never sees a stale dialog or source
                // file.
                m_tmpSaveFileDlg = null;
                m_tmpSourceUserFile = "";
            }
        }

        private void onCopyUserFile_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Get file selected in the dialog:
            string fileNameSelected = m_tmpSaveFileDlg.FileName;

            // Setup Display name for user:
            if (fileNameSelected == null || fileNameSelected == "")
            {
                e.Cancel = true;
            }

            // Check if selected file is the same as source file.
            // In this case - don't proceed (file will be emptied):
            if (fileNameSelected.ToLower() == m_tmpSourceUserFile.ToLower())
            {
                FormManager.MsgBox (WLResIDs.MESSAGE_ERROR_CANNOT_COPY_FILE_TO_ITSELF, WLResIDs.FORM_TITLE_ADMIN_TYPE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            // Next copy the file:
            string displayName = Path.GetFileNameWithoutExtension (fileNameSelected);
            try
            {
                Common.Utility.DirectoryHelper.copyFileWithReadOnlyClear (m_tmpSourceUserFile, fileNameSelected);
                // A copy over a listed file replaces that file's user name with the one it was
                // copied from.
                htUserNamesByUserConfigFiles[fileNameSelected] = Common.Utility.DirectoryHelper.getFileNameWithoutExtension (m_tmpSourceUserFile);
			}
			catch (Exception excp)
			{
				Helpers.ErrorHelper.ShowErrorMessage (excp);
				e.Cancel = true;
				return;
			}

			// Update the display name for user (for both roles) 
            // in the copied file:
			UICommon.UserSettings.UserSettings settTmp = new UICommon.UserSettings.UserSettings (false, Zentevik.GALNENIA.SpeechExec.Shared.enWorklistUserRoleEnum.Author, false, IsInTranscribe);
            settTmp.initFromFile (fileNameSelected, false);
            settTmp.setItem (Common.Constants.SettingIDs.User_DisplayedName, displayName, (int)Common.Constants.enUserRole.Author);
            settTmp.setItem (Common.Constants.SettingIDs.User_DisplayedName, displayName, (int)Common.Constants.enUserRole.Transcriptionist);
            try
            {
                // A save failure is only reported; the copy itself is kept and the dialog still
                // closes.
                settTmp.saveToFile ();
            }
            catch (Exception excp)
            {
                Helpers.ErrorHelper.ShowErrorMessage (excp);
            }
        }
        #endregion

        #region btnBrowseSystemFile_Click

        private void btnBrowseSystemFile_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmAdminWizard", "btnBrowseSystemFile_Click");

            // Select file:
            string fileName = getFile (ResManWLStrings.GetString(WLResIDs.FORM_TITLE_LOCATE_SYS_SETT_FILE));

            // Update the display in case something has been selected and OK pressed:
            if (fileName != "")
            {
                txtSelGlobalSettFile.Text = fileName;
            }
        }
        #endregion

        #region btnNewUser_Click

        private void btnNewUser_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmAdminWizard", "btnNewUser_Click");

            // Display basic dialog for creating new file:
            // First retrieve form directory:
            System.Windows.Forms.SaveFileDialog saveFileDlg = UICommon.UIHelper.OpenFileHelper.getSaveFileDialog(this.ResolvedUserSettingsPath, Common.Resources.ResManCommon.GetString(Common.Resources.ResIdsCommon.FILE_FILTER_XML_FILES));

            // Then retrieve file name:
			string displayName = UICommon.UserSettings.UserSettings.CurrentUserFileName;
            // The dialog proposes the current user's file name in the resolved user settings
            // folder.
            saveFileDlg.FileName = displayName;
            saveFileDlg.AddExtension = true;

            // Show the dialog and ensure non-empty result:
            using (saveFileDlg)
            {
				System.Windows.Forms.DialogResult res = saveFileDlg.ShowDialog (this);
				if (res == DialogResult.Cancel)
                {
                    return;
                }

                string newSettingsFilePath = saveFileDlg.FileName.Trim();
                if (newSettingsFilePath == "")
                {
                    return;
                }
                displayName = Common.Utility.DirectoryHelper.getFileNameWithoutExtension(newSettingsFilePath);

                // First create a brand-new settings file:
                UICommon.UserSettings.UserSettings.createNewWithSystemDefaults (newSettingsFilePath, IsInTranscribe);

                // Next, do some small manual settings changes that usually have to be done:
                // 1) Set display name:

				UICommon.UserSettings.UserSettings usrSett = null;
				// Each role is saved separately into the same file; the author role is written
				// before the transcriptionist role.
				usrSett = new UICommon.UserSettings.UserSettings (false, Zentevik.GALNENIA.SpeechExec.Shared.enWorklistUserRoleEnum.Author, IsInTranscribe);
                usrSett.setItem (Common.Constants.SettingIDs.User_DisplayedName, displayName, (int)Common.Constants.enUserRole.Author);
                // A file created here does not open the new-user startup wizard on first use.
                usrSett.setItem (Common.Constants.SettingIDs.WL_StartupNewUserWizard, "false", (int)Common.Constants.enUserRole.Author);
                usrSett.saveToFile (newSettingsFilePath);

				usrSett = new UICommon.UserSettings.UserSettings (false, Zentevik.GALNENIA.SpeechExec.Shared.enWorklistUserRoleEnum.Transcriptionist, IsInTranscribe);
                usrSett.setItem (Common.Constants.SettingIDs.User_DisplayedName, displayName, (int)Common.Constants.enUserRole.Transcriptionist);
                usrSett.setItem (Common.Constants.SettingIDs.WL_StartupNewUserWizard, "false", (int)Common.Constants.enUserRole.Transcriptionist);
                usrSett.saveToFile (newSettingsFilePath);

                // Remember and show the new file:
                m_sLastCreatedUserXML = newSettingsFilePath;
                txtSelectedUserSettingsFile.Text = newSettingsFilePath;

                fillUserSelGrid ();
                // The grid is refilled so the new file appears, then selected by its full path.
                UICommon.UIHelper.GridHelper.selectRowByColumnValue (griUsers, USR_FILENAME, saveFileDlg.FileName);
                UICommon.UIHelper.GridHelper.scrollSelectedGridRowIntoView (griUsers);
            }
        }
        #endregion

        #region FrmAdminWizard_Load

        /// <summary>
        /// Performs basic setup of the form.
        /// </summary>
		private void FrmAdminWizard_Load(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmAdminWizard", "FrmAdminWizard_Load");

            // Reset everything in the form back to initial values so user
            // wizard state of Worklist is refreshed completely:
            restartWizard();

			Text = m_sMessageBoxCaption;
        }
        #endregion

        #region griUsers_AfterSelectChange

        private void griUsers_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
			Trace.LogEnter("FrmAdminWizard", "griUsers_AfterSelectChange");

			// Copying works on one file, so multi-selection or no selection disables the copy
			// button and leaves the text box unchanged.
			bool bSingleRowSelected = griUsers.Selected.Rows.Count == 1;

            // Button is enabled only when single row is selected:
            btnCopyUserFile.Enabled = bSingleRowSelected;
            
            // Also update the textbox: 
            if (bSingleRowSelected)
            {
                DSUSERSFORADMIN.USRRow selectedRow = griUsers.SelectedDataRow as DSUSERSFORADMIN.USRRow;
                if (selectedRow == null)
                {
                    // If some odd case occured when no user
                    // is selected any more, return:
                    return;
                }
                txtSelectedUserSettingsFile.Text = selectedRow.USR_FILENAME;
            }
        }
        #endregion

        #region chkIsCustomFolderPathUsed_CheckedChanged

        private void chkIsCustomFolderPathUsed_CheckedChanged(object sender, System.EventArgs e)
        {
            txtCustomRootFolderPath.Enabled = chkIsCustomFolderPathUsed.Checked;
        }
        #endregion

        #region radRole_CheckedChanged

        /// <summary>
        /// Handles enabling of next button based on selection of radio buttons.
        /// </summary>
        private void radRole_CheckedChanged(object sender, System.EventArgs e)
        {
            btnNext.Enabled = true;
        }
        #endregion

        #endregion

        #region Event propagation functions

        #region attachHelpers

		/// <summary>
		/// Connects the settings panel's requests for dictation property selections to the
		/// property helpers (initialized by WorklistMainClass.initializeAdmin before this call),
		/// and its visibility and order request to this form's own event.
		/// </summary>
		internal void attachHelpers()
		{
			Trace.LogEnter("FrmAdminWizard", "attachHelpers");

			sett.EditUserDefaultDictationProperties += new EditUserDefaultDictationPropertiesEventHandler(Helpers.UserDefaultPropertiesHelper.I.OnEditUserDefaultDictationProperties);
			sett.EditPlayRecUserLabels += new RequestDictationPropertiesEventHandler(Helpers.PlayRecUserLabelsHelper.I.OnSelectDictationProperties);
			sett.EditRenameByDictationProperties += new EditRenameByDictationPropertiesEventHandler(Helpers.RenameByDictPropsHelper.I.OnEditRenameByDictationProperties);
			sett.EditCreateFinishedSubfolderPropertiesIDs += new RequestDictationPropertiesEventHandler(Helpers.CreateFinishedSubfoldersByDictPropsConfigHelper.I.OnSelectDictationProperties);
			sett.EditBarcodeTargetPropertiesIDs += new RequestDictationPropertiesEventHandler(Helpers.ScanBarcodeToDictPropsHelper.I.OnSelectDictationProperties);
			sett.EditDictationPropertiesVisibilityAndOrder += new EditDictationPropertiesVisibilityAndOrderEventHandler(sett_EditDictationPropertiesVisibilityAndOrder);
		}
        #endregion

        #region sett_EditDictationPropertiesVisibilityAndOrder

		/// <summary>
		/// Propagates the settings panel's editdictation properties visibility and order event.
		/// Call this method as a result of the setting panel's editdictation properties visibility and order event occured.
		/// </summary>
		/// <param name="e">Specifies the new dataset (as a value of public property) that reflects the currently 
        /// edited visibility and order settings in its xml.
        /// Populate this dataset with the available dictation properties and add the available templates as rows. 
        /// Pass the dataset back via the same public property.
        /// </param>
		private void sett_EditDictationPropertiesVisibilityAndOrder(Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses.EditDictationPropertiesVisibilityAndOrderEventArgs e)
		{
			// Without subscribers the request is dropped and the event arguments are left
			// untouched.
			if (EditDictationPropertiesVisibilityAndOrder != null)
			{
				EditDictationPropertiesVisibilityAndOrder(e);
			}
		}
        #endregion

        #endregion

        #region OnFirstPaint

        protected override void OnFirstPaint(PaintEventArgs e)
        {
            Trace.LogEnter("FrmAdminWizard", "OnFirstPaint");

            // The splash screen is hidden only once the wizard first paints, so it stays until the
            // wizard is visible.
            WorklistMainClass.I.hideSplashScreen ();
            
            base.OnFirstPaint (e);
        }
        #endregion

        #region OnHelp

        public override void ShowHelp()
        {
            Trace.LogEnter("FrmAdminWizard", "ShowHelp");

            // Help is shown only for the known pages of the current wizard type; any other page or
            // wizard type returns without help.
            int nHelpId = 0;
            UltraTabPageControl myTab = tab.ActiveTab.TabPage as UltraTabPageControl;

            if (WizardType == UICommon.Controls.SettingsWorkingStyleEnum.UserAdmin)
            {
                #region admin wizard tab pages 

                if ( myTab == tpUserSel )
                {
                    nHelpId = WLHelpIDs.IDH_SPEECHEXEC_USER_WIZARD_1;
                }
                else if ( myTab == tpUserRole )
                {
                    nHelpId = WLHelpIDs.IDH_SPEECHEXEC_USER_WIZARD_2;
                }
                else if ( myTab == tpSettings )
                {
                    nHelpId = WLHelpIDs.IDH_SPEECHEXEC_USER_WIZARD_3;
                }
                else if ( myTab == tpCompletion )
                {
                    nHelpId = WLHelpIDs.IDH_SPEECHEXEC_USER_WIZARD_4;
                }
                else
                {
                    return;
                }
                #endregion
            }
            else if (WizardType == UICommon.Controls.SettingsWorkingStyleEnum.SystemAdmin)
            {
                #region system admin wizard tab pages 

                if ( myTab == tpSysSettFileSel )
                {
                    nHelpId = WLHelpIDs.IDH_SPEECHEXEC_SYSADMIN_WIZARD_1;
                }
                else if ( myTab == tpUserRole )
                {
                    nHelpId = WLHelpIDs.IDH_SPEECHEXEC_SYSADMIN_WIZARD_2;
                }
                else if ( myTab == tpSettings )
                {
                    nHelpId = WLHelpIDs.IDH_SPEECHEXEC_SYSADMIN_WIZARD_3;
                }
                else if ( myTab == tpCompletion )
                {
                    nHelpId = WLHelpIDs.IDH_SPEECHEXEC_SYSADMIN_WIZARD_4;
                }
                else
                {
                    return;
                }
                #endregion
            }
            else
            {
                return;
            }

            this.HelpID = nHelpId;
            base.ShowHelp ();
        }
        #endregion

        #region createUltraTabs

        /// <summary>
        /// VS .NET has no way to add new tabs to tab controls in the designer. Therefore
        /// this is implemented manually in this function.
        /// The functions introduces some code duplicates, because there is no flexible way
        /// to transfer the panels from dummy to ultratab controls.
        /// </summary>
        protected void createUltraTabsFromDummies()
        {
            Trace.LogEnter("FrmAdminWizard", "createUltraTabsFromDummies");

            Panel myPanel = null;
            for (int i = 0; i < tabDummy.TabPages.Count; i++)
            {
                #region Find panel to move:

                myPanel = null;
                for (int j = 0; j < tabDummy.TabPages[i].Controls.Count; j++)
                {
                    // Only panels whose name contains "panDummy" are moved; a dummy page without
                    // one is skipped.
                    myPanel = tabDummy.TabPages[i].Controls[j] as Panel;
                    if (myPanel != null && myPanel.Name.IndexOf ("panDummy") > -1)
                    {
                        break;
                    }
                    myPanel = null;
                }
                if (myPanel == null)
                {
                    continue;
                }
                #endregion
                #region Move panel from dummy to real tab:

                // The target tab key is the dummy page name with "Dummy" removed, so every dummy
                // page holding a panel needs an UltraTab with that key.
                UltraTab myTab = tab.Tabs[tabDummy.TabPages[i].Name.Replace("Dummy", "")];
                myTab.Appearance.BackColor = this.BackColor;
                // Reparenting removes the panel from the dummy page's control collection, which is
                // why the inner loop stops as soon as it finds the panel.
                myPanel.Parent = myTab.TabPage;
                myPanel.Dock = DockStyle.Fill;
                #endregion
            }
        }
        #endregion

        #region restartWizard

        /// <summary>
        /// Sets the form into the "basic" state (e.g. shows only the
        /// needed tabs).
        /// Hint: The worklist type needs to be set here!
        /// </summary>
        protected void restartWizard ()
        {
            Trace.LogEnter("FrmAdminWizard", "restartWizard");

            // Reset important member variables:
            m_sLastCreatedUserXML = "";

            // Set worklist type (no worklist types displayed for this version):
            sett.WorkingStyle = this.m_WizardType;

            // Setup tab views for current settings type:
            hideAllTabs();
            // Only the first page differs by wizard type: user selection for the user admin,
            // system file selection for the system admin; the role, settings and completion pages
            // follow for both.
            switch (m_WizardType)
            {
                case UICommon.Controls.SettingsWorkingStyleEnum.UserAdmin:
                    #region user settings

                    tab.Tabs[tpUserSel.Name].Visible = true;
                    break;
                #endregion
                case UICommon.Controls.SettingsWorkingStyleEnum.SystemAdmin:
                    #region system settings

                    tab.Tabs[tpSysSettFileSel.Name].Visible = true;
                    // The system wizard starts with the default system settings file already
                    // filled in.
                    txtSelGlobalSettFile.Text = SpeechExec.Common.SystemSettings.CommonRegistrySettings.CommonInstance.SystemDefaultSettingsFile;
                    break;
                    #endregion
                default:
                    #region unknown settings

                    // Any other working style is rejected here, so WizardType must be set to
                    // UserAdmin or SystemAdmin before the form loads.
                    throw new System.ArgumentException("Unknown settings type set when re-starting admin wizard!");
                    #endregion
            }
            tab.Tabs[tpUserRole.Name].Visible = true;
            // Only the author role is offered: it is pre-checked and the transcriptionist option
            // is hidden and disabled, so the role page can always move on.
            lblRoles.Visible = false; // needed as Dictation/Transcription only to show radioboxes in settings panel
            radAuthorRole.Checked = true;
            radTransRole.Visible = false;
            radTransRole.Enabled = false;
            tab.Tabs[tpSettings.Name].Visible = true;
            tab.Tabs[tpCompletion.Name].Visible = true;

            // Reset button states:
            resetNavigationButtonStates ();

            // Set form title:
            this.Text = m_mainFormCaption;

            // Step to first tab:
            gotoFirst ();
        }
        #endregion

        #region getFirst+Last+Prev+NextTab

        /// <summary>
        /// Helper for retrieving first tab.
        /// </summary>
        protected UltraTab getFirstTab ()
        {
            Trace.LogEnter("FrmAdminWizard", "getFirstTab");

            // Returns null when every tab is hidden; hideAllTabs keeps the shared-controls tab
            // visible, so the first tab is shared controls if it precedes the wizard pages.
            UltraTab tmpTab = null;
            for (int i = 0; i < tab.Tabs.Count; i++)
            {
                tmpTab = tab.Tabs[i];
                if (tmpTab.Visible)
                {
                    return tmpTab;
                }
            }
            return null;
        }
        /// <summary>
        /// Helper for retrieving last tab.
        /// </summary>
        protected UltraTab getLastTab ()
        {
            Trace.LogEnter("FrmAdminWizard", "getLastTab");

            UltraTab tmpTab = null;
            for (int i = tab.Tabs.Count - 1; i >= 0; i--)
            {
                tmpTab = tab.Tabs[i];
                if (tmpTab.Visible)
                {
                    return tmpTab;
                }
            }
            return null;
        }
        /// <summary>
        /// Helper for retrieving prev. tab.
        /// </summary>
        protected UltraTab getPreviousTab (UltraTab tabPage)
        {
            Trace.LogEnter("FrmAdminWizard", "getPreviousTab");

            if (tabPage == null)
            {
                return null;
            }
            UltraTab tmpTab = null;
            // Walks down from the tab just before tabPage; returns null when tabPage is the first
            // visible tab, which setActiveTab then ignores.
            for (int i = tabPage.Index; i > 0; i--)
            {
                tmpTab = tab.Tabs[i-1];
                if (tmpTab.Visible)
                {
                    break;
                }
                tmpTab = null;
            }
            return tmpTab;
        }
        /// <summary>
        /// Helper for retrieving next tab.
        /// </summary>
        protected UltraTab getNextTab(UltraTab tabPage)
        {
            Trace.LogEnter("FrmAdminWizard", "getNextTab");

            if (tabPage == null)
            {
                return null;
            }
            UltraTab tmpTab = null;
            // Stops one short of the end because tab i + 1 is read; for the last visible tab the
            // result is null, so a step forward from there does nothing.
            for (int i = tabPage.Index; i < tab.Tabs.Count - 1; i++)
            {
                // Always true given the loop bound.
                if (i != tab.Tabs.Count - 1)
                {
                    tmpTab = tab.Tabs[i + 1];
                    if (tmpTab.Visible)
                    {
                        break;
                    }
                    tmpTab = null;
                }
            }
            return tmpTab;
        }
        #endregion

        #region setActiveTab

        /// <summary>
        /// Displays the passed tab for the main tab control.
        /// </summary>
        protected void setActiveTab(UltraTab newSelected)
        {
            Trace.LogEnter("FrmAdminWizard", "setActiveTab");

            if (newSelected != null)
            {
                try 
                {
                    // Assignment can throw; errors are swallowed and the assignment is retried
                    // once if the tab did not change.
                    tab.SelectedTab = newSelected;
                } 
                catch {}
                
                // Try a second time (for some reason, happens sometimes...we don't know, workaround):
                if (tab.SelectedTab != newSelected)
                {
                    try 
                    {
                        tab.SelectedTab = newSelected;
                    } 
                    catch {}
                }
                // Runs even if both attempts failed, so buttons then reflect whichever tab is
                // still active.
                onAfterTabNavigation ();
            }
        }


        #endregion

        #region onBeforeGotoNextTab

        /// <summary>
        /// This function handles the basic prerequisites for stepping to another tab.
        /// </summary>
        protected void onBeforeGotoNextTab (UltraTab activeTab, UltraTab nextTab, ref bool bCancel)
        {
            Trace.LogEnter("FrmAdminWizard", "onBeforeGotoNextTab", "{0}", bCancel);
            // Navigation is cancelled by default; only the wizard-specific checks, or the
            // settings-to-completion step, clear bCancel.
            bCancel = true;

            // Check prerequisites:
            if (activeTab == tpUserRole.Tab && nextTab == tpSettings.Tab)
            {
                if (!radAuthorRole.Checked && !radTransRole.Checked)
                {
                    // Both radio buttons unchecked -> User needs to
                    // first select a role in order to continue.
                    return;
                }
            }
            // Leaving the settings page for completion always proceeds, before the wizard-specific
            // checks run, so the settings are reloaded on every pass through this step.
            if (activeTab == tpSettings.Tab && nextTab == tpCompletion.Tab)
            {
                // Display settings no matter what the wizard-specific checks will
                // do. This is because the settings need to be reloaded *always* in
                // the basic wizard navigation, and onBefore+AfterGotoNextTab
                // is the only place for doing this
                bCancel = false;
            }

            // Further prerequisite checks:
            if (WizardType == UICommon.Controls.SettingsWorkingStyleEnum.SystemAdmin)
            {
                // The wizard-specific check receives bCancel by ref and may override both the
                // default and the settings-to-completion override above.
                onSysAdmBeforeGotoNextTab(activeTab, nextTab, ref bCancel);
            }
            else if (WizardType == UICommon.Controls.SettingsWorkingStyleEnum.UserAdmin)
            {
                onSingleUserAdmBeforeGotoNextTab(activeTab, nextTab, ref bCancel);
            }
            else
            {
                MessageBox.Show(this, "Invalid working style (FrmAdminWizard.onBeforeGotoNextTab): " + ((Enum)WizardType).ToString (), this.m_sMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // onAfterTabNavigation runs here and again in setActiveTab, so button states and step
            // texts are refreshed twice on a successful step.
            if (!bCancel)
            {
                onAfterTabNavigation();
            }
        }
        #endregion

        #region onBeforeGotoPreviousTab

        /// <summary>
        /// This function handles the basic prerequisites for stepping to another tab.
        /// </summary>
        protected void onBeforeGotoPreviousTab (UltraTab activeTab, UltraTab prevTab, ref bool bCancel)
        {
            Trace.LogEnter("FrmAdminWizard", "onBeforeGotoPreviousTab", "{0}", bCancel);
            // Going back is allowed by default; only leaving the settings page asks for
            // confirmation, and Cancel in that box keeps the user on the page.
            bCancel = false;

            if (activeTab == tpSettings.Tab)
            {
                bCancel = (DialogResult.Cancel == FormManager.MsgBox (WLResIDs.MESSAGE_ADMINWIZ_CONFIRM_NAVIGATE_BACK_FROM_SETTINGS, WLResIDs.FORM_TITLE_ADMIN_TYPE_SPECIFIC, MessageBoxButtons.OKCancel, MessageBoxIcon.Question));
            }
            
            // Caption update:
            if (prevTab == tpUserSel.Tab)
            {
                // Back on user selection no file is being edited yet, so both caption parts are
                // cleared.
                updateFormCaption ("", "");
            }
            else if (prevTab == tpUserRole.Tab)
            {
                updateFormCaption (m_editedXmlFilePath);
            }
            else if (prevTab == tpSysSettFileSel.Tab)
            {
                updateFormCaption ("");
            }
        }
        #endregion

        #region gotoNext + gotoPrevious + gotoFirst

        /// <summary>
        /// This function handles the basic prerequisites for stepping to another tab.
        /// </summary>
        protected void gotoNext ()
        {
            Trace.LogEnter("FrmAdminWizard", "gotoNext");

            bool bCancel = true;
            UltraTab source = tab.ActiveTab;
            // Navigation follows the order of tab.Tabs and skips hidden tabs, so step order is the
            // tab collection order and restartWizard decides which steps exist.
            UltraTab target = getNextTab (tab.ActiveTab);

            onBeforeGotoNextTab (source, target, ref bCancel);
            if (!bCancel)
            {
                setActiveTab (target);
            }
       }

        /// <summary>
        /// This function handles the basic prerequisites for stepping to another tab.
        /// </summary>
        protected void gotoPrevious ()
        {
            Trace.LogEnter("FrmAdminWizard", "gotoPrevious");

            bool bCancel = true;
            UltraTab source = tab.ActiveTab;
            UltraTab target = getPreviousTab (tab.ActiveTab);

            onBeforeGotoPreviousTab (source, target, ref bCancel);
            if (!bCancel)
            {
                setActiveTab (target);
            }
        }

        /// <summary>
        /// Helper for simplifying tab setup.
        /// </summary>
        protected void gotoFirst()
        {
            Trace.LogEnter("FrmAdminWizard", "gotoFirst");

            bool bCancel = true;
            UltraTab source = tab.ActiveTab;
            UltraTab target = getFirstTab();

            // The first step is reached through the forward checks with the current tab as source;
            // if those checks keep bCancel true, the active tab stays where it was.
            onBeforeGotoNextTab(source, target, ref bCancel);
            if (!bCancel)
            {
                setActiveTab(target);
            }
        }
        /// <summary>
        /// Helper for simplifying tab setup.
        /// </summary>
        protected void hideAllTabs ()
        {
            Trace.LogEnter("FrmAdminWizard", "hideAllTabs");

            // The shared-controls page stays visible and so counts as a step in getFirstTab,
            // getLastTab and navigation.
            foreach (UltraTab myTab in tab.Tabs)
            {
                if (myTab.TabPage != tpSharedControls)
                {
                    myTab.Visible = false;
                }
            }
        }
        #endregion

        #region onAfterTabNavigation

        /// <summary>
        /// This function handles the basic stuff once a tab was navigated to.
        /// </summary>
        protected void onAfterTabNavigation ()
        {
            Trace.LogEnter("FrmAdminWizard", "onAfterTabNavigation");

            resetNavigationButtonStates ();
            setTabInfoTexts ();
            try 
            { 
                // Focus errors are ignored so a page that cannot take focus does not block
                // navigation.
                tab.ActiveTab.TabPage.Focus (); 
            } 
            catch {}
        }

        /// <summary>
        /// Sets up the texts of the fixed stuff on the additional panel
        /// shown at the top of the wizard.
        /// </summary>
        protected void setTabInfoTexts ()
        {
            Trace.LogEnter("FrmAdminWizard", "setTabInfoTexts");

            String tabKey = "";
                    UltraTabPageControl uTab = tab.ActiveTab.TabPage;

            #region Get currently active ultra tab page name:

            if ( uTab == tpUserSel )
            {
                tabKey = "USER_SEL";
            }
            else if ( uTab == tpSysSettFileSel )
            {
                tabKey = "SYSFILE_SEL";
            }
            else if ( uTab == tpUserRole )
            {
                tabKey = "ROLE_SEL";
            }
            else if ( uTab == tpSettings )
            {
                tabKey = "SETT";
            }
            else if ( uTab == tpCompletion )
            {
                tabKey = "FINISH";
            }
            #endregion

            if (tabKey != "")
            {
                #region Set texts from resources:
                
                // Resource keys are built from the page key, for example
                // "ADMIN_WIZ_STEP_NAME_SETT" for the settings page; every key listed below needs
                // both a name and a description entry.
                sharedlbStepName.Text = ResManWLStrings.GetString("ADMIN_WIZ_STEP_NAME_" + tabKey);
                sharedlbStepDesc.Text = ResManWLStrings.GetString("ADMIN_WIZ_STEP_DESC_" + tabKey);
                #endregion
            }
            else
            {
                #region No match - show empty:
                
                // Pages without a key, such as the shared-controls page, show empty step texts.
                sharedlbStepName.Text = "";
                sharedlbStepDesc.Text = "";
                #endregion
            }
        }

        /// <summary>
        /// Helper for simplifying navigation button reset.
        /// </summary>
        protected void resetNavigationButtonStates ()
        {
            Trace.LogEnter("FrmAdminWizard", "resetNavigationButtonStates");

            // No matter at which tab, reset default button to next first:
            this.AcceptButton = btnNext;

            // Back control: only enabled on tabs other than first:
            btnBack.Enabled = (tab.ActiveTab != getFirstTab ());
            
            // Next/Finish control: both visible & enabled only on tabs other than last:
            bool bLastTab = (tab.ActiveTab == getLastTab ());
            // On the last visible tab Finish replaces Next; elsewhere Next is shown and Finish
            // hidden.
            btnFinish.Visible = btnFinish.Enabled = bLastTab;
            btnNext.Enabled = btnNext.Visible = !bLastTab;
            
            // Set enabling based on other considerations:
            if (tab.ActiveTab == tpUserRole.Tab)
            {
                // On the role page Next also requires a role; with the author role checked at
                // restart this is normally true.
                btnNext.Enabled = radAuthorRole.Checked || radTransRole.Checked;
            }
            if (bLastTab)
            {
                // Enter triggers Finish on the last tab and Next on every other tab.
                this.AcceptButton = btnFinish;
            }
        }
        #endregion

    }
	#endregion
}
