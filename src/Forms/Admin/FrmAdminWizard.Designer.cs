using System;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTabControl;

using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Admin
{
    public partial class FrmAdminWizard : FrmBase
    {
        /// <summary>
        /// Tabs are added in wizard order; each tab's Key matches its page control name.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAdminWizard));
            Infragistics.Win.UltraWinGrid.UltraGridBand band1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("USR", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn USR_NAME_AUTHORColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn(USR_NAME_AUTHOR);
            Infragistics.Win.UltraWinGrid.UltraGridColumn USR_NAME_TRANSCRIPTIONISTColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn(USR_NAME_TRANSCRIPTIONIST);
            Infragistics.Win.UltraWinGrid.UltraGridColumn USR_FILENAMEColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn(USR_FILENAME);
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            UltraTab ultraTab1 = new UltraTab();
            UltraTab ultraTab2 = new UltraTab();
            UltraTab ultraTab3 = new UltraTab();
            UltraTab ultraTab4 = new UltraTab();
            UltraTab ultraTab5 = new UltraTab();

            tpUserSel = new UltraTabPageControl();
            panSharedTop = new System.Windows.Forms.Panel();
            sharedlbStepDesc = new System.Windows.Forms.Label();
            sharedlbStepName = new System.Windows.Forms.Label();
            tpSysSettFileSel = new UltraTabPageControl();
            tpUserRole = new UltraTabPageControl();
            tpSettings = new UltraTabPageControl();
            tpCompletion = new UltraTabPageControl();
            llTop = new LabeledLine();
            llBottom = new LabeledLine();
            grpUserSelection = new System.Windows.Forms.GroupBox();
            btnCopyUserFile = new Button();
            lblSelectedUserSettingsFile = new System.Windows.Forms.Label();
            txtSelectedUserSettingsFile = new TextBox();
            lblBrowseUserSettings = new System.Windows.Forms.Label();
            lblSelectFromDefaultLocation = new System.Windows.Forms.Label();
            griUsers = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGrid();
            m_dsUsers = new DSUSERSFORADMIN();
            btnBrowseUser = new Button();
            btnNewUser = new Button();
            txtSelGlobalSettFile = new System.Windows.Forms.TextBox();
            btnBrowseSystemFile = new Button();
            lblSelGlobalSettFile = new System.Windows.Forms.Label();
            panRoleRadioButtons = new System.Windows.Forms.Panel();
            lblCustomFolderPathExplanation = new System.Windows.Forms.Label();
            txtCustomRootFolderPath = new System.Windows.Forms.TextBox();
            chkIsCustomFolderPathUsed = new CheckBox();
            radTransRole = new System.Windows.Forms.RadioButton();
            radAuthorRole = new System.Windows.Forms.RadioButton();
            lblRoles = new System.Windows.Forms.Label();
            sett = new SettingsPanel();
            lblErrDesc = new System.Windows.Forms.Label();
            lblCompletionText = new System.Windows.Forms.Label();
            tab = new UltraTabControl();
            tpSharedControls = new UltraTabSharedControlsPage();
            btnBack = new System.Windows.Forms.Button();
            btnNext = new System.Windows.Forms.Button();
            errDescription = new System.Windows.Forms.ErrorProvider();
            btnExit = new System.Windows.Forms.Button();
            btnFinish = new System.Windows.Forms.Button();
            tabDummy = new System.Windows.Forms.TabControl();
            tpSettingsDummy = new System.Windows.Forms.TabPage();
            panDummy01 = new System.Windows.Forms.Panel();
            tpUserRoleDummy = new System.Windows.Forms.TabPage();
            panDummy03 = new System.Windows.Forms.Panel();
            tpUserSelDummy = new System.Windows.Forms.TabPage();
            panDummy04 = new System.Windows.Forms.Panel();
            tpSysSettFileSelDummy = new System.Windows.Forms.TabPage();
            panDummy02 = new System.Windows.Forms.Panel();
            tpCompletionDummy = new System.Windows.Forms.TabPage();
            panDummy05 = new System.Windows.Forms.Panel();

            this.tpUserSel.SuspendLayout();
            this.panSharedTop.SuspendLayout();
            this.grpUserSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.griUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dsUsers)).BeginInit();
            this.panRoleRadioButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tab)).BeginInit();
            this.tab.SuspendLayout();
            this.tpSharedControls.SuspendLayout();
            this.tabDummy.SuspendLayout();
            this.tpSettingsDummy.SuspendLayout();
            this.panDummy01.SuspendLayout();
            this.tpUserRoleDummy.SuspendLayout();
            this.panDummy03.SuspendLayout();
            this.tpUserSelDummy.SuspendLayout();
            this.panDummy04.SuspendLayout();
            this.tpSysSettFileSelDummy.SuspendLayout();
            this.panDummy02.SuspendLayout();
            this.tpCompletionDummy.SuspendLayout();
            this.panDummy05.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpUserSel
            // 
            resources.ApplyResources(this.tpUserSel, "tpUserSel");
            this.tpUserSel.Controls.Add(this.panSharedTop);
            this.errDescription.SetError(this.tpUserSel, resources.GetString("tpUserSel.Error"));
            this.tpUserSel.Font = ((System.Drawing.Font)(resources.GetObject("tpUserSel.Font")));
            this.errDescription.SetIconAlignment(this.tpUserSel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tpUserSel.IconAlignment"))));
            this.errDescription.SetIconPadding(this.tpUserSel, ((int)(resources.GetObject("tpUserSel.IconPadding"))));
            this.tpUserSel.Name = "tpUserSel";
            // 
            // panSharedTop
            // 
            resources.ApplyResources(this.panSharedTop, "panSharedTop");
            this.panSharedTop.BackColor = System.Drawing.SystemColors.Window;
            this.panSharedTop.Controls.Add(this.sharedlbStepDesc);
            this.panSharedTop.Controls.Add(this.sharedlbStepName);
            this.errDescription.SetError(this.panSharedTop, resources.GetString("panSharedTop.Error"));
            this.panSharedTop.Font = ((System.Drawing.Font)(resources.GetObject("panSharedTop.Font")));
            this.errDescription.SetIconAlignment(this.panSharedTop, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panSharedTop.IconAlignment"))));
            this.errDescription.SetIconPadding(this.panSharedTop, ((int)(resources.GetObject("panSharedTop.IconPadding"))));
            this.panSharedTop.Name = "panSharedTop";
            // 
            // sharedlbStepDesc
            // 
            resources.ApplyResources(this.sharedlbStepDesc, "sharedlbStepDesc");
            this.errDescription.SetError(this.sharedlbStepDesc, resources.GetString("sharedlbStepDesc.Error"));
            this.sharedlbStepDesc.Font = ((System.Drawing.Font)(resources.GetObject("sharedlbStepDesc.Font")));
            this.errDescription.SetIconAlignment(this.sharedlbStepDesc, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("sharedlbStepDesc.IconAlignment"))));
            this.errDescription.SetIconPadding(this.sharedlbStepDesc, ((int)(resources.GetObject("sharedlbStepDesc.IconPadding"))));
            this.sharedlbStepDesc.Name = "sharedlbStepDesc";
            // 
            // sharedlbStepName
            // 
            resources.ApplyResources(this.sharedlbStepName, "sharedlbStepName");
            this.errDescription.SetError(this.sharedlbStepName, resources.GetString("sharedlbStepName.Error"));
            this.sharedlbStepName.Font = ((System.Drawing.Font)(resources.GetObject("sharedlbStepName.Font")));
            this.errDescription.SetIconAlignment(this.sharedlbStepName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("sharedlbStepName.IconAlignment"))));
            this.errDescription.SetIconPadding(this.sharedlbStepName, ((int)(resources.GetObject("sharedlbStepName.IconPadding"))));
            this.sharedlbStepName.Name = "sharedlbStepName";
            // 
            // tpSysSettFileSel
            // 
            resources.ApplyResources(this.tpSysSettFileSel, "tpSysSettFileSel");
            this.errDescription.SetError(this.tpSysSettFileSel, resources.GetString("tpSysSettFileSel.Error"));
            this.tpSysSettFileSel.Font = ((System.Drawing.Font)(resources.GetObject("tpSysSettFileSel.Font")));
            this.errDescription.SetIconAlignment(this.tpSysSettFileSel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tpSysSettFileSel.IconAlignment"))));
            this.errDescription.SetIconPadding(this.tpSysSettFileSel, ((int)(resources.GetObject("tpSysSettFileSel.IconPadding"))));
            this.tpSysSettFileSel.Name = "tpSysSettFileSel";
            // 
            // tpUserRole
            // 
            resources.ApplyResources(this.tpUserRole, "tpUserRole");
            this.errDescription.SetError(this.tpUserRole, resources.GetString("tpUserRole.Error"));
            this.tpUserRole.Font = ((System.Drawing.Font)(resources.GetObject("tpUserRole.Font")));
            this.errDescription.SetIconAlignment(this.tpUserRole, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tpUserRole.IconAlignment"))));
            this.errDescription.SetIconPadding(this.tpUserRole, ((int)(resources.GetObject("tpUserRole.IconPadding"))));
            this.tpUserRole.Name = "tpUserRole";
            // 
            // tpSettings
            // 
            resources.ApplyResources(this.tpSettings, "tpSettings");
            this.errDescription.SetError(this.tpSettings, resources.GetString("tpSettings.Error"));
            this.tpSettings.Font = ((System.Drawing.Font)(resources.GetObject("tpSettings.Font")));
            this.errDescription.SetIconAlignment(this.tpSettings, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tpSettings.IconAlignment"))));
            this.errDescription.SetIconPadding(this.tpSettings, ((int)(resources.GetObject("tpSettings.IconPadding"))));
            this.tpSettings.Name = "tpSettings";
            // 
            // tpCompletion
            // 
            resources.ApplyResources(this.tpCompletion, "tpCompletion");
            this.errDescription.SetError(this.tpCompletion, resources.GetString("tpCompletion.Error"));
            this.tpCompletion.Font = ((System.Drawing.Font)(resources.GetObject("tpCompletion.Font")));
            this.errDescription.SetIconAlignment(this.tpCompletion, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tpCompletion.IconAlignment"))));
            this.errDescription.SetIconPadding(this.tpCompletion, ((int)(resources.GetObject("tpCompletion.IconPadding"))));
            this.tpCompletion.Name = "tpCompletion";
            // 
            // llTop
            // 
            resources.ApplyResources(this.llTop, "llTop");
            this.errDescription.SetError(this.llTop, resources.GetString("llTop.Error"));
            this.llTop.Font = ((System.Drawing.Font)(resources.GetObject("llTop.Font")));
            this.errDescription.SetIconAlignment(this.llTop, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("llTop.IconAlignment"))));
            this.errDescription.SetIconPadding(this.llTop, ((int)(resources.GetObject("llTop.IconPadding"))));
            this.llTop.Name = "llTop";
            this.llTop.TabStop = false;
            // 
            // llBottom
            // 
            resources.ApplyResources(this.llBottom, "llBottom");
            this.errDescription.SetError(this.llBottom, resources.GetString("llBottom.Error"));
            this.llBottom.Font = ((System.Drawing.Font)(resources.GetObject("llBottom.Font")));
            this.errDescription.SetIconAlignment(this.llBottom, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("llBottom.IconAlignment"))));
            this.errDescription.SetIconPadding(this.llBottom, ((int)(resources.GetObject("llBottom.IconPadding"))));
            this.llBottom.Name = "llBottom";
            this.llBottom.TabStop = false;
            // 
            // grpUserSelection
            // 
            resources.ApplyResources(this.grpUserSelection, "grpUserSelection");
            this.grpUserSelection.Controls.Add(this.btnCopyUserFile);
            this.grpUserSelection.Controls.Add(this.lblSelectedUserSettingsFile);
            this.grpUserSelection.Controls.Add(this.txtSelectedUserSettingsFile);
            this.grpUserSelection.Controls.Add(this.lblBrowseUserSettings);
            this.grpUserSelection.Controls.Add(this.lblSelectFromDefaultLocation);
            this.grpUserSelection.Controls.Add(this.griUsers);
            this.grpUserSelection.Controls.Add(this.btnBrowseUser);
            this.grpUserSelection.Controls.Add(this.btnNewUser);
            this.errDescription.SetError(this.grpUserSelection, resources.GetString("grpUserSelection.Error"));
            this.grpUserSelection.Font = ((System.Drawing.Font)(resources.GetObject("grpUserSelection.Font")));
            this.errDescription.SetIconAlignment(this.grpUserSelection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("grpUserSelection.IconAlignment"))));
            this.errDescription.SetIconPadding(this.grpUserSelection, ((int)(resources.GetObject("grpUserSelection.IconPadding"))));
            this.grpUserSelection.Name = "grpUserSelection";
            this.grpUserSelection.TabStop = false;
            // 
            // btnCopyUserFile
            // 
            resources.ApplyResources(this.btnCopyUserFile, "btnCopyUserFile");
            this.btnCopyUserFile.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.errDescription.SetError(this.btnCopyUserFile, resources.GetString("btnCopyUserFile.Error"));
            this.btnCopyUserFile.Font = ((System.Drawing.Font)(resources.GetObject("btnCopyUserFile.Font")));
            this.errDescription.SetIconAlignment(this.btnCopyUserFile, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnCopyUserFile.IconAlignment"))));
            this.errDescription.SetIconPadding(this.btnCopyUserFile, ((int)(resources.GetObject("btnCopyUserFile.IconPadding"))));
            this.btnCopyUserFile.Name = "btnCopyUserFile";
            this.btnCopyUserFile.Click += new System.EventHandler(this.btnCopyUserFile_Click);
            // 
            // lblSelectedUserSettingsFile
            // 
            resources.ApplyResources(this.lblSelectedUserSettingsFile, "lblSelectedUserSettingsFile");
            this.errDescription.SetError(this.lblSelectedUserSettingsFile, resources.GetString("lblSelectedUserSettingsFile.Error"));
            this.lblSelectedUserSettingsFile.Font = ((System.Drawing.Font)(resources.GetObject("lblSelectedUserSettingsFile.Font")));
            this.errDescription.SetIconAlignment(this.lblSelectedUserSettingsFile, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblSelectedUserSettingsFile.IconAlignment"))));
            this.errDescription.SetIconPadding(this.lblSelectedUserSettingsFile, ((int)(resources.GetObject("lblSelectedUserSettingsFile.IconPadding"))));
            this.lblSelectedUserSettingsFile.Name = "lblSelectedUserSettingsFile";
            // 
            // txtSelectedUserSettingsFile
            // 
            resources.ApplyResources(this.txtSelectedUserSettingsFile, "txtSelectedUserSettingsFile");
            this.errDescription.SetError(this.txtSelectedUserSettingsFile, resources.GetString("txtSelectedUserSettingsFile.Error"));
            this.txtSelectedUserSettingsFile.Font = ((System.Drawing.Font)(resources.GetObject("txtSelectedUserSettingsFile.Font")));
            this.errDescription.SetIconAlignment(this.txtSelectedUserSettingsFile, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtSelectedUserSettingsFile.IconAlignment"))));
            this.errDescription.SetIconPadding(this.txtSelectedUserSettingsFile, ((int)(resources.GetObject("txtSelectedUserSettingsFile.IconPadding"))));
            this.txtSelectedUserSettingsFile.Name = "txtSelectedUserSettingsFile";
            this.txtSelectedUserSettingsFile.PasswordChar = ((char)(resources.GetObject("txtSelectedUserSettingsFile.PasswordChar")));
            this.txtSelectedUserSettingsFile.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtSelectedUserSettingsFile.ScrollBars")));
            this.txtSelectedUserSettingsFile.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtSelectedUserSettingsFile.TextAlign")));
            // 
            // lblBrowseUserSettings
            // 
            resources.ApplyResources(this.lblBrowseUserSettings, "lblBrowseUserSettings");
            this.errDescription.SetError(this.lblBrowseUserSettings, resources.GetString("lblBrowseUserSettings.Error"));
            this.lblBrowseUserSettings.Font = ((System.Drawing.Font)(resources.GetObject("lblBrowseUserSettings.Font")));
            this.errDescription.SetIconAlignment(this.lblBrowseUserSettings, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblBrowseUserSettings.IconAlignment"))));
            this.errDescription.SetIconPadding(this.lblBrowseUserSettings, ((int)(resources.GetObject("lblBrowseUserSettings.IconPadding"))));
            this.lblBrowseUserSettings.Name = "lblBrowseUserSettings";
            // 
            // lblSelectFromDefaultLocation
            // 
            resources.ApplyResources(this.lblSelectFromDefaultLocation, "lblSelectFromDefaultLocation");
            this.errDescription.SetError(this.lblSelectFromDefaultLocation, resources.GetString("lblSelectFromDefaultLocation.Error"));
            this.lblSelectFromDefaultLocation.Font = ((System.Drawing.Font)(resources.GetObject("lblSelectFromDefaultLocation.Font")));
            this.errDescription.SetIconAlignment(this.lblSelectFromDefaultLocation, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblSelectFromDefaultLocation.IconAlignment"))));
            this.errDescription.SetIconPadding(this.lblSelectFromDefaultLocation, ((int)(resources.GetObject("lblSelectFromDefaultLocation.IconPadding"))));
            this.lblSelectFromDefaultLocation.Name = "lblSelectFromDefaultLocation";
            // 
            // griUsers
            // 
            resources.ApplyResources(this.griUsers, "griUsers");
            this.griUsers.AutoApplySorting = true;
            this.griUsers.DataSource = this.m_dsUsers.USR;
            band1.AddButtonCaption = resources.GetString("ultraGridBand1.AddButtonCaption");
            band1.AddButtonToolTipText = resources.GetString("ultraGridBand1.AddButtonToolTipText");
            USR_NAME_AUTHORColumn.Format = resources.GetString("ultraGridColumn1.Format");
            USR_NAME_AUTHORColumn.Header.Caption = resources.GetString("resource.Caption");
            USR_NAME_AUTHORColumn.Header.VisiblePosition = 0;
            USR_NAME_AUTHORColumn.MaskInput = resources.GetString("ultraGridColumn1.MaskInput");
            USR_NAME_AUTHORColumn.NullText = resources.GetString("ultraGridColumn1.NullText");
            USR_NAME_TRANSCRIPTIONISTColumn.Format = resources.GetString("ultraGridColumn2.Format");
            USR_NAME_TRANSCRIPTIONISTColumn.Header.Caption = resources.GetString("resource.Caption1");
            USR_NAME_TRANSCRIPTIONISTColumn.Header.VisiblePosition = 1;
            USR_NAME_TRANSCRIPTIONISTColumn.MaskInput = resources.GetString("ultraGridColumn2.MaskInput");
            USR_NAME_TRANSCRIPTIONISTColumn.NullText = resources.GetString("ultraGridColumn2.NullText");
            USR_FILENAMEColumn.Format = resources.GetString("ultraGridColumn3.Format");
            USR_FILENAMEColumn.Header.Caption = resources.GetString("resource.Caption2");
            USR_FILENAMEColumn.Header.VisiblePosition = 2;
            USR_FILENAMEColumn.MaskInput = resources.GetString("ultraGridColumn3.MaskInput");
            USR_FILENAMEColumn.NullText = resources.GetString("ultraGridColumn3.NullText");
            band1.Columns.AddRange(new object[] {
                                    USR_NAME_AUTHORColumn,
                                    USR_NAME_TRANSCRIPTIONISTColumn,
                                    USR_FILENAMEColumn});
            band1.SummaryFooterCaption = resources.GetString("ultraGridBand1.SummaryFooterCaption");
            this.griUsers.DisplayLayout.BandsSerializer.Add(band1);
            this.griUsers.DisplayLayout.Override.GroupByRowDescriptionMask = resources.GetString("resource.GroupByRowDescriptionMask");
            this.griUsers.DisplayLayout.Override.NullText = resources.GetString("resource.NullText");
            appearance1.BorderColor = System.Drawing.SystemColors.Control;
            this.griUsers.DisplayLayout.Override.RowAppearance = appearance1;
            this.errDescription.SetError(this.griUsers, resources.GetString("griUsers.Error"));
            this.griUsers.Font = ((System.Drawing.Font)(resources.GetObject("griUsers.Font")));
            this.griUsers.GridLinesVisible = true;
            this.errDescription.SetIconAlignment(this.griUsers, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("griUsers.IconAlignment"))));
            this.errDescription.SetIconPadding(this.griUsers, ((int)(resources.GetObject("griUsers.IconPadding"))));
            this.griUsers.Name = "griUsers";
            this.griUsers.Text = resources.GetString("griUsers.Text");
            this.griUsers.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.griUsers_AfterSelectChange);
            // 
            // m_dsUsers
            // 
            this.m_dsUsers.DataSetName = "DSUSERSFORADMIN";
            this.m_dsUsers.Locale = new System.Globalization.CultureInfo("en-US");
            // 
            // btnBrowseUser
            // 
            resources.ApplyResources(this.btnBrowseUser, "btnBrowseUser");
            this.btnBrowseUser.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.errDescription.SetError(this.btnBrowseUser, resources.GetString("btnBrowseUser.Error"));
            this.btnBrowseUser.Font = ((System.Drawing.Font)(resources.GetObject("btnBrowseUser.Font")));
            this.errDescription.SetIconAlignment(this.btnBrowseUser, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnBrowseUser.IconAlignment"))));
            this.errDescription.SetIconPadding(this.btnBrowseUser, ((int)(resources.GetObject("btnBrowseUser.IconPadding"))));
            this.btnBrowseUser.Name = "btnBrowseUser";
            this.btnBrowseUser.Click += new System.EventHandler(this.btnBrowseUser_Click);
            // 
            // btnNewUser
            // 
            resources.ApplyResources(this.btnNewUser, "btnNewUser");
            this.btnNewUser.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.errDescription.SetError(this.btnNewUser, resources.GetString("btnNewUser.Error"));
            this.btnNewUser.Font = ((System.Drawing.Font)(resources.GetObject("btnNewUser.Font")));
            this.errDescription.SetIconAlignment(this.btnNewUser, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnNewUser.IconAlignment"))));
            this.errDescription.SetIconPadding(this.btnNewUser, ((int)(resources.GetObject("btnNewUser.IconPadding"))));
            this.btnNewUser.Name = "btnNewUser";
            this.btnNewUser.Click += new System.EventHandler(this.btnNewUser_Click);
            // 
            // txtSelGlobalSettFile
            // 
            resources.ApplyResources(this.txtSelGlobalSettFile, "txtSelGlobalSettFile");
            this.errDescription.SetError(this.txtSelGlobalSettFile, resources.GetString("txtSelGlobalSettFile.Error"));
            this.txtSelGlobalSettFile.Font = ((System.Drawing.Font)(resources.GetObject("txtSelGlobalSettFile.Font")));
            this.errDescription.SetIconAlignment(this.txtSelGlobalSettFile, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtSelGlobalSettFile.IconAlignment"))));
            this.errDescription.SetIconPadding(this.txtSelGlobalSettFile, ((int)(resources.GetObject("txtSelGlobalSettFile.IconPadding"))));
            this.txtSelGlobalSettFile.Name = "txtSelGlobalSettFile";
            this.txtSelGlobalSettFile.PasswordChar = ((char)(resources.GetObject("txtSelGlobalSettFile.PasswordChar")));
            this.txtSelGlobalSettFile.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtSelGlobalSettFile.ScrollBars")));
            this.txtSelGlobalSettFile.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtSelGlobalSettFile.TextAlign")));
            // 
            // btnBrowseSystemFile
            // 
            resources.ApplyResources(this.btnBrowseSystemFile, "btnBrowseSystemFile");
            this.errDescription.SetError(this.btnBrowseSystemFile, resources.GetString("btnBrowseSystemFile.Error"));
            this.btnBrowseSystemFile.Font = ((System.Drawing.Font)(resources.GetObject("btnBrowseSystemFile.Font")));
            this.errDescription.SetIconAlignment(this.btnBrowseSystemFile, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnBrowseSystemFile.IconAlignment"))));
            this.errDescription.SetIconPadding(this.btnBrowseSystemFile, ((int)(resources.GetObject("btnBrowseSystemFile.IconPadding"))));
            this.btnBrowseSystemFile.Name = "btnBrowseSystemFile";
            this.btnBrowseSystemFile.Click += new System.EventHandler(this.btnBrowseSystemFile_Click);
            // 
            // lblSelGlobalSettFile
            // 
            resources.ApplyResources(this.lblSelGlobalSettFile, "lblSelGlobalSettFile");
            this.errDescription.SetError(this.lblSelGlobalSettFile, resources.GetString("lblSelGlobalSettFile.Error"));
            this.lblSelGlobalSettFile.Font = ((System.Drawing.Font)(resources.GetObject("lblSelGlobalSettFile.Font")));
            this.errDescription.SetIconAlignment(this.lblSelGlobalSettFile, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblSelGlobalSettFile.IconAlignment"))));
            this.errDescription.SetIconPadding(this.lblSelGlobalSettFile, ((int)(resources.GetObject("lblSelGlobalSettFile.IconPadding"))));
            this.lblSelGlobalSettFile.Name = "lblSelGlobalSettFile";
            // 
            // panRoleRadioButtons
            // 
            resources.ApplyResources(this.panRoleRadioButtons, "panRoleRadioButtons");
            this.panRoleRadioButtons.Controls.Add(this.lblCustomFolderPathExplanation);
            this.panRoleRadioButtons.Controls.Add(this.txtCustomRootFolderPath);
            this.panRoleRadioButtons.Controls.Add(this.chkIsCustomFolderPathUsed);
            this.panRoleRadioButtons.Controls.Add(this.radTransRole);
            this.panRoleRadioButtons.Controls.Add(this.radAuthorRole);
            this.errDescription.SetError(this.panRoleRadioButtons, resources.GetString("panRoleRadioButtons.Error"));
            this.panRoleRadioButtons.Font = ((System.Drawing.Font)(resources.GetObject("panRoleRadioButtons.Font")));
            this.errDescription.SetIconAlignment(this.panRoleRadioButtons, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panRoleRadioButtons.IconAlignment"))));
            this.errDescription.SetIconPadding(this.panRoleRadioButtons, ((int)(resources.GetObject("panRoleRadioButtons.IconPadding"))));
            this.panRoleRadioButtons.Name = "panRoleRadioButtons";
            this.panRoleRadioButtons.Text = resources.GetString("panRoleRadioButtons.Text");
            // 
            // lblCustomFolderPathExplanation
            // 
            resources.ApplyResources(this.lblCustomFolderPathExplanation, "lblCustomFolderPathExplanation");
            this.errDescription.SetError(this.lblCustomFolderPathExplanation, resources.GetString("lblCustomFolderPathExplanation.Error"));
            this.lblCustomFolderPathExplanation.Font = ((System.Drawing.Font)(resources.GetObject("lblCustomFolderPathExplanation.Font")));
            this.errDescription.SetIconAlignment(this.lblCustomFolderPathExplanation, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblCustomFolderPathExplanation.IconAlignment"))));
            this.errDescription.SetIconPadding(this.lblCustomFolderPathExplanation, ((int)(resources.GetObject("lblCustomFolderPathExplanation.IconPadding"))));
            this.lblCustomFolderPathExplanation.Name = "lblCustomFolderPathExplanation";
            // 
            // txtCustomRootFolderPath
            // 
            resources.ApplyResources(this.txtCustomRootFolderPath, "txtCustomRootFolderPath");
            this.errDescription.SetError(this.txtCustomRootFolderPath, resources.GetString("txtCustomRootFolderPath.Error"));
            this.txtCustomRootFolderPath.Font = ((System.Drawing.Font)(resources.GetObject("txtCustomRootFolderPath.Font")));
            this.errDescription.SetIconAlignment(this.txtCustomRootFolderPath, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtCustomRootFolderPath.IconAlignment"))));
            this.errDescription.SetIconPadding(this.txtCustomRootFolderPath, ((int)(resources.GetObject("txtCustomRootFolderPath.IconPadding"))));
            this.txtCustomRootFolderPath.Name = "txtCustomRootFolderPath";
            this.txtCustomRootFolderPath.PasswordChar = ((char)(resources.GetObject("txtCustomRootFolderPath.PasswordChar")));
            this.txtCustomRootFolderPath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtCustomRootFolderPath.ScrollBars")));
            this.txtCustomRootFolderPath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtCustomRootFolderPath.TextAlign")));
            // 
            // chkIsCustomFolderPathUsed
            // 
            resources.ApplyResources(this.chkIsCustomFolderPathUsed, "chkIsCustomFolderPathUsed");
            this.errDescription.SetError(this.chkIsCustomFolderPathUsed, resources.GetString("chkIsCustomFolderPathUsed.Error"));
            this.chkIsCustomFolderPathUsed.Font = ((System.Drawing.Font)(resources.GetObject("chkIsCustomFolderPathUsed.Font")));
            this.errDescription.SetIconAlignment(this.chkIsCustomFolderPathUsed, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkIsCustomFolderPathUsed.IconAlignment"))));
            this.errDescription.SetIconPadding(this.chkIsCustomFolderPathUsed, ((int)(resources.GetObject("chkIsCustomFolderPathUsed.IconPadding"))));
            this.chkIsCustomFolderPathUsed.Name = "chkIsCustomFolderPathUsed";
            this.chkIsCustomFolderPathUsed.CheckedChanged += new System.EventHandler(this.chkIsCustomFolderPathUsed_CheckedChanged);
            // 
            // radTransRole
            // 
            resources.ApplyResources(this.radTransRole, "radTransRole");
            this.errDescription.SetError(this.radTransRole, resources.GetString("radTransRole.Error"));
            this.radTransRole.Font = ((System.Drawing.Font)(resources.GetObject("radTransRole.Font")));
            this.errDescription.SetIconAlignment(this.radTransRole, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radTransRole.IconAlignment"))));
            this.errDescription.SetIconPadding(this.radTransRole, ((int)(resources.GetObject("radTransRole.IconPadding"))));
            this.radTransRole.Name = "radTransRole";
            this.radTransRole.CheckedChanged += new System.EventHandler(this.radRole_CheckedChanged);
            // 
            // radAuthorRole
            // 
            resources.ApplyResources(this.radAuthorRole, "radAuthorRole");
            this.errDescription.SetError(this.radAuthorRole, resources.GetString("radAuthorRole.Error"));
            this.radAuthorRole.Font = ((System.Drawing.Font)(resources.GetObject("radAuthorRole.Font")));
            this.errDescription.SetIconAlignment(this.radAuthorRole, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radAuthorRole.IconAlignment"))));
            this.errDescription.SetIconPadding(this.radAuthorRole, ((int)(resources.GetObject("radAuthorRole.IconPadding"))));
            this.radAuthorRole.Name = "radAuthorRole";
            this.radAuthorRole.CheckedChanged += new System.EventHandler(this.radRole_CheckedChanged);
            // 
            // lblRoles
            // 
            resources.ApplyResources(this.lblRoles, "lblRoles");
            this.errDescription.SetError(this.lblRoles, resources.GetString("lblRoles.Error"));
            this.lblRoles.Font = ((System.Drawing.Font)(resources.GetObject("lblRoles.Font")));
            this.errDescription.SetIconAlignment(this.lblRoles, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblRoles.IconAlignment"))));
            this.errDescription.SetIconPadding(this.lblRoles, ((int)(resources.GetObject("lblRoles.IconPadding"))));
            this.lblRoles.Name = "lblRoles";
            // 
            // sett
            // 
            resources.ApplyResources(this.sett, "sett");
            this.sett.AppType = Zentevik.GALNENIA.SpeechExec.Common.Enums.WorklistAppType.Wizard;
            this.errDescription.SetError(this.sett, resources.GetString("sett.Error"));
            this.sett.Font = ((System.Drawing.Font)(resources.GetObject("sett.Font")));
            this.errDescription.SetIconAlignment(this.sett, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("sett.IconAlignment"))));
            this.errDescription.SetIconPadding(this.sett, ((int)(resources.GetObject("sett.IconPadding"))));
            this.sett.Name = "sett";
            this.sett.SelectedTreeNodeKey = "";
            this.sett.SettingsObject = null;
            this.sett.UserRole = ((Zentevik.GALNENIA.SpeechExec.Shared.enWorklistUserRoleEnum)(-1));
            this.sett.WorkingStyle = Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsWorkingStyleEnum.Wizard;
            // 
            // lblErrDesc
            // 
            resources.ApplyResources(this.lblErrDesc, "lblErrDesc");
            this.errDescription.SetError(this.lblErrDesc, resources.GetString("lblErrDesc.Error"));
            this.lblErrDesc.Font = ((System.Drawing.Font)(resources.GetObject("lblErrDesc.Font")));
            this.errDescription.SetIconAlignment(this.lblErrDesc, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblErrDesc.IconAlignment"))));
            this.errDescription.SetIconPadding(this.lblErrDesc, ((int)(resources.GetObject("lblErrDesc.IconPadding"))));
            this.lblErrDesc.Name = "lblErrDesc";
            // 
            // lblCompletionText
            // 
            resources.ApplyResources(this.lblCompletionText, "lblCompletionText");
            this.errDescription.SetError(this.lblCompletionText, resources.GetString("lblCompletionText.Error"));
            this.lblCompletionText.Font = ((System.Drawing.Font)(resources.GetObject("lblCompletionText.Font")));
            this.errDescription.SetIconAlignment(this.lblCompletionText, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblCompletionText.IconAlignment"))));
            this.errDescription.SetIconPadding(this.lblCompletionText, ((int)(resources.GetObject("lblCompletionText.IconPadding"))));
            this.lblCompletionText.Name = "lblCompletionText";
            // 
            // tab
            // 
            resources.ApplyResources(this.tab, "tab");
            this.tab.Controls.Add(this.tpSharedControls);
            this.tab.Controls.Add(this.tpUserRole);
            this.tab.Controls.Add(this.tpUserSel);
            this.tab.Controls.Add(this.tpSettings);
            this.tab.Controls.Add(this.tpCompletion);
            this.tab.Controls.Add(this.tpSysSettFileSel);
            this.errDescription.SetError(this.tab, resources.GetString("tab.Error"));
            this.tab.Font = ((System.Drawing.Font)(resources.GetObject("tab.Font")));
            this.errDescription.SetIconAlignment(this.tab, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tab.IconAlignment"))));
            this.errDescription.SetIconPadding(this.tab, ((int)(resources.GetObject("tab.IconPadding"))));
            this.tab.Name = "tab";
            this.tab.SharedControls.AddRange(new System.Windows.Forms.Control[] {
                                        this.panSharedTop});
            this.tab.SharedControlsPage = this.tpSharedControls;
            this.tab.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.tab.TabStop = false;
            ultraTab1.Key = "tpUserSel";
            ultraTab1.TabPage = this.tpUserSel;
            ultraTab1.Text = resources.GetString("ultraTab1.Text");
            ultraTab1.ToolTipText = resources.GetString("ultraTab1.ToolTipText");
            ultraTab2.Key = "tpSysSettFileSel";
            ultraTab2.TabPage = this.tpSysSettFileSel;
            ultraTab2.Text = resources.GetString("ultraTab2.Text");
            ultraTab2.ToolTipText = resources.GetString("ultraTab2.ToolTipText");
            ultraTab3.Key = "tpUserRole";
            ultraTab3.TabPage = this.tpUserRole;
            ultraTab3.Text = resources.GetString("ultraTab3.Text");
            ultraTab3.ToolTipText = resources.GetString("ultraTab3.ToolTipText");
            ultraTab4.Key = "tpSettings";
            ultraTab4.TabPage = this.tpSettings;
            ultraTab4.Text = resources.GetString("ultraTab4.Text");
            ultraTab4.ToolTipText = resources.GetString("ultraTab4.ToolTipText");
            ultraTab5.Key = "tpCompletion";
            ultraTab5.TabPage = this.tpCompletion;
            ultraTab5.Text = resources.GetString("ultraTab5.Text");
            ultraTab5.ToolTipText = resources.GetString("ultraTab5.ToolTipText");
            this.tab.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
                                        ultraTab1,
                                        ultraTab2,
                                        ultraTab3,
                                        ultraTab4,
                                        ultraTab5});
            // 
            // tpSharedControls
            // 
            resources.ApplyResources(this.tpSharedControls, "tpSharedControls");
            this.tpSharedControls.Controls.Add(this.panSharedTop);
            this.errDescription.SetError(this.tpSharedControls, resources.GetString("tpSharedControls.Error"));
            this.tpSharedControls.Font = ((System.Drawing.Font)(resources.GetObject("tpSharedControls.Font")));
            this.errDescription.SetIconAlignment(this.tpSharedControls, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tpSharedControls.IconAlignment"))));
            this.errDescription.SetIconPadding(this.tpSharedControls, ((int)(resources.GetObject("tpSharedControls.IconPadding"))));
            this.tpSharedControls.Name = "tpSharedControls";
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.errDescription.SetError(this.btnBack, resources.GetString("btnBack.Error"));
            this.btnBack.Font = ((System.Drawing.Font)(resources.GetObject("btnBack.Font")));
            this.errDescription.SetIconAlignment(this.btnBack, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnBack.IconAlignment"))));
            this.errDescription.SetIconPadding(this.btnBack, ((int)(resources.GetObject("btnBack.IconPadding"))));
            this.btnBack.Name = "btnBack";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.errDescription.SetError(this.btnNext, resources.GetString("btnNext.Error"));
            this.btnNext.Font = ((System.Drawing.Font)(resources.GetObject("btnNext.Font")));
            this.errDescription.SetIconAlignment(this.btnNext, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnNext.IconAlignment"))));
            this.errDescription.SetIconPadding(this.btnNext, ((int)(resources.GetObject("btnNext.IconPadding"))));
            this.btnNext.Name = "btnNext";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // errDescription
            // 
            this.errDescription.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errDescription.ContainerControl = this;
            this.errDescription.Icon = ((System.Drawing.Icon)(resources.GetObject("errDescription.Icon")));
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.errDescription.SetError(this.btnExit, resources.GetString("btnExit.Error"));
            this.btnExit.Font = ((System.Drawing.Font)(resources.GetObject("btnExit.Font")));
            this.errDescription.SetIconAlignment(this.btnExit, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnExit.IconAlignment"))));
            this.errDescription.SetIconPadding(this.btnExit, ((int)(resources.GetObject("btnExit.IconPadding"))));
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnFinish
            // 
            resources.ApplyResources(this.btnFinish, "btnFinish");
            this.errDescription.SetError(this.btnFinish, resources.GetString("btnFinish.Error"));
            this.btnFinish.Font = ((System.Drawing.Font)(resources.GetObject("btnFinish.Font")));
            this.errDescription.SetIconAlignment(this.btnFinish, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnFinish.IconAlignment"))));
            this.errDescription.SetIconPadding(this.btnFinish, ((int)(resources.GetObject("btnFinish.IconPadding"))));
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // tabDummy (its pages have no error-provider entries: Mono puts the icon window into
            // the page's parent, and a TabControl takes only TabPages)
            // 
            resources.ApplyResources(this.tabDummy, "tabDummy");
            this.tabDummy.Controls.Add(this.tpSettingsDummy);
            this.tabDummy.Controls.Add(this.tpUserRoleDummy);
            this.tabDummy.Controls.Add(this.tpUserSelDummy);
            this.tabDummy.Controls.Add(this.tpSysSettFileSelDummy);
            this.tabDummy.Controls.Add(this.tpCompletionDummy);
            this.errDescription.SetError(this.tabDummy, resources.GetString("tabDummy.Error"));
            this.tabDummy.Font = ((System.Drawing.Font)(resources.GetObject("tabDummy.Font")));
            this.errDescription.SetIconAlignment(this.tabDummy, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tabDummy.IconAlignment"))));
            this.errDescription.SetIconPadding(this.tabDummy, ((int)(resources.GetObject("tabDummy.IconPadding"))));
            this.tabDummy.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabDummy.ItemSize")));
            this.tabDummy.Name = "tabDummy";
            this.tabDummy.Padding = ((System.Drawing.Point)(resources.GetObject("tabDummy.Padding")));
            this.tabDummy.SelectedIndex = 0;
            this.tabDummy.ShowToolTips = ((bool)(resources.GetObject("tabDummy.ShowToolTips")));
            // 
            // tpSettingsDummy
            // 
            resources.ApplyResources(this.tpSettingsDummy, "tpSettingsDummy");
            this.tpSettingsDummy.Controls.Add(this.panDummy01);
            this.tpSettingsDummy.Font = ((System.Drawing.Font)(resources.GetObject("tpSettingsDummy.Font")));
            this.tpSettingsDummy.Name = "tpSettingsDummy";
            // 
            // panDummy01
            // 
            resources.ApplyResources(this.panDummy01, "panDummy01");
            this.panDummy01.Controls.Add(this.sett);
            this.panDummy01.Controls.Add(this.lblErrDesc);
            this.errDescription.SetError(this.panDummy01, resources.GetString("panDummy01.Error"));
            this.panDummy01.Font = ((System.Drawing.Font)(resources.GetObject("panDummy01.Font")));
            this.errDescription.SetIconAlignment(this.panDummy01, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panDummy01.IconAlignment"))));
            this.errDescription.SetIconPadding(this.panDummy01, ((int)(resources.GetObject("panDummy01.IconPadding"))));
            this.panDummy01.Name = "panDummy01";
            this.panDummy01.Text = resources.GetString("panDummy01.Text");
            // 
            // tpUserRoleDummy
            // 
            resources.ApplyResources(this.tpUserRoleDummy, "tpUserRoleDummy");
            this.tpUserRoleDummy.Controls.Add(this.panDummy03);
            this.tpUserRoleDummy.Font = ((System.Drawing.Font)(resources.GetObject("tpUserRoleDummy.Font")));
            this.tpUserRoleDummy.Name = "tpUserRoleDummy";
            // 
            // panDummy03
            // 
            resources.ApplyResources(this.panDummy03, "panDummy03");
            this.panDummy03.Controls.Add(this.panRoleRadioButtons);
            this.panDummy03.Controls.Add(this.lblRoles);
            this.errDescription.SetError(this.panDummy03, resources.GetString("panDummy03.Error"));
            this.panDummy03.Font = ((System.Drawing.Font)(resources.GetObject("panDummy03.Font")));
            this.errDescription.SetIconAlignment(this.panDummy03, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panDummy03.IconAlignment"))));
            this.errDescription.SetIconPadding(this.panDummy03, ((int)(resources.GetObject("panDummy03.IconPadding"))));
            this.panDummy03.Name = "panDummy03";
            this.panDummy03.Text = resources.GetString("panDummy03.Text");
            // 
            // tpUserSelDummy
            // 
            resources.ApplyResources(this.tpUserSelDummy, "tpUserSelDummy");
            this.tpUserSelDummy.Controls.Add(this.panDummy04);
            this.tpUserSelDummy.Font = ((System.Drawing.Font)(resources.GetObject("tpUserSelDummy.Font")));
            this.tpUserSelDummy.Name = "tpUserSelDummy";
            // 
            // panDummy04
            // 
            resources.ApplyResources(this.panDummy04, "panDummy04");
            this.panDummy04.Controls.Add(this.grpUserSelection);
            this.errDescription.SetError(this.panDummy04, resources.GetString("panDummy04.Error"));
            this.panDummy04.Font = ((System.Drawing.Font)(resources.GetObject("panDummy04.Font")));
            this.errDescription.SetIconAlignment(this.panDummy04, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panDummy04.IconAlignment"))));
            this.errDescription.SetIconPadding(this.panDummy04, ((int)(resources.GetObject("panDummy04.IconPadding"))));
            this.panDummy04.Name = "panDummy04";
            this.panDummy04.Text = resources.GetString("panDummy04.Text");
            // 
            // tpSysSettFileSelDummy
            // 
            resources.ApplyResources(this.tpSysSettFileSelDummy, "tpSysSettFileSelDummy");
            this.tpSysSettFileSelDummy.Controls.Add(this.panDummy02);
            this.tpSysSettFileSelDummy.Font = ((System.Drawing.Font)(resources.GetObject("tpSysSettFileSelDummy.Font")));
            this.tpSysSettFileSelDummy.Name = "tpSysSettFileSelDummy";
            // 
            // panDummy02
            // 
            resources.ApplyResources(this.panDummy02, "panDummy02");
            this.panDummy02.Controls.Add(this.txtSelGlobalSettFile);
            this.panDummy02.Controls.Add(this.lblSelGlobalSettFile);
            this.panDummy02.Controls.Add(this.btnBrowseSystemFile);
            this.errDescription.SetError(this.panDummy02, resources.GetString("panDummy02.Error"));
            this.panDummy02.Font = ((System.Drawing.Font)(resources.GetObject("panDummy02.Font")));
            this.errDescription.SetIconAlignment(this.panDummy02, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panDummy02.IconAlignment"))));
            this.errDescription.SetIconPadding(this.panDummy02, ((int)(resources.GetObject("panDummy02.IconPadding"))));
            this.panDummy02.Name = "panDummy02";
            this.panDummy02.Text = resources.GetString("panDummy02.Text");
            // 
            // tpCompletionDummy
            // 
            resources.ApplyResources(this.tpCompletionDummy, "tpCompletionDummy");
            this.tpCompletionDummy.Controls.Add(this.panDummy05);
            this.tpCompletionDummy.Font = ((System.Drawing.Font)(resources.GetObject("tpCompletionDummy.Font")));
            this.tpCompletionDummy.Name = "tpCompletionDummy";
            // 
            // panDummy05
            // 
            resources.ApplyResources(this.panDummy05, "panDummy05");
            this.panDummy05.Controls.Add(this.lblCompletionText);
            this.errDescription.SetError(this.panDummy05, resources.GetString("panDummy05.Error"));
            this.panDummy05.Font = ((System.Drawing.Font)(resources.GetObject("panDummy05.Font")));
            this.errDescription.SetIconAlignment(this.panDummy05, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panDummy05.IconAlignment"))));
            this.errDescription.SetIconPadding(this.panDummy05, ((int)(resources.GetObject("panDummy05.IconPadding"))));
            this.panDummy05.Name = "panDummy05";
            this.panDummy05.Text = resources.GetString("panDummy05.Text");
            // 
            // FrmAdminWizard
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.llTop);
            this.Controls.Add(this.tabDummy);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tab);
            this.Controls.Add(this.llBottom);
            this.Name = "FrmAdminWizard";
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.FrmAdminWizard_Load);
            this.tpUserSel.ResumeLayout(false);
            this.panSharedTop.ResumeLayout(false);
            this.grpUserSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.griUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dsUsers)).EndInit();
            this.panRoleRadioButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tab)).EndInit();
            this.tab.ResumeLayout(false);
            this.tpSharedControls.ResumeLayout(false);
            this.tabDummy.ResumeLayout(false);
            this.tpSettingsDummy.ResumeLayout(false);
            this.panDummy01.ResumeLayout(false);
            this.tpUserRoleDummy.ResumeLayout(false);
            this.panDummy03.ResumeLayout(false);
            this.tpUserSelDummy.ResumeLayout(false);
            this.panDummy04.ResumeLayout(false);
            this.tpSysSettFileSelDummy.ResumeLayout(false);
            this.panDummy02.ResumeLayout(false);
            this.tpCompletionDummy.ResumeLayout(false);
            this.panDummy05.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
