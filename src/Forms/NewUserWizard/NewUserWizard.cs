/*
 * Walks the user through a sequence of tab pages, one at a time, and maps each answer onto user
 * settings. The constructor first builds seven pages from the designer code. It then removes the
 * pages that do not fit the user's role, loads current settings into the controls, and maps the
 * remaining pages to help IDs, in that order. A host moves through the pages with ShowNextPage and
 * ShowPreviousPage, which track the position in m_iCurrTabIndex, and calls ApplyChanges to write
 * the controls back. The folder page edits FolderItem objects held in an ArrayList bound to
 * lstFolders, rebinding a clone after every change.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NewUserWizard {

	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Collections.Specialized;
	using System.Windows.Forms;

	using GALNENIA.SpeechExec.UICommon;
	using GALNENIA.SpeechExec.UICommon.UIHelper;
	using GALNENIA.SpeechExec.UICommon.Help;
	using GALNENIA.SpeechExec.UICommon.Forms;
	using GALNENIA.SpeechExec.UICommon.Forms.Classes;
	using GALNENIA.SpeechExec.UICommon.Controls;
	using GALNENIA.SpeechExec.UICommon.Controls.FolderList;
	using GALNENIA.SpeechExec.UICommon.Resources;
	using GALNENIA.SpeechExec.Worklist.Controllers;
	using GALNENIA.SpeechExec.Worklist.Resources;
	using GALNENIA.SpeechExec.PropertyControls;
	using GALNENIA.SpeechExec.PropertyControls.Classes;
	using GALNENIA.SpeechExec.DictController;
	using GALNENIA.SpeechExec.Common;
	using GALNENIA.SpeechExec.Common.IDs;
	using GALNENIA.SpeechExec.Common.Enums;
	using GALNENIA.SpeechExec.Common.Utility;
	using GALNENIA.SpeechExec.Common.Property;
	using GALNENIA.SpeechExec.Common.Constants;
	using GALNENIA.SpeechExec.Common.SystemSettings;
	using GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
	using GALNENIA.SpeechExec.Common.SystemSettings.TypeConverters;
	using GALNENIA.SpeechExec.UICommon.UserSettings;

	using Infragistics.Win.UltraWinTabControl;
	using Infragistics.Win.UltraWinEditors;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.UltraWinTree;
	using Infragistics.Shared;

	/// <summary>
	/// This class adjusts certain system settings depending on the user's
	/// answers provided in a wizard-like UI.
	/// </summary>
	public class NewUserWizard : SettingsPanelBase {

		#region class members

		private System.Windows.Forms.GroupBox grpFrame;

		/// <summary>
		/// Its Tabs order is the page order of the wizard; SetTabs shrinks it to five tabs for
		/// every role, so indexes into Tabs only match the designer order up to the folder page.
		/// </summary>
		private UltraTabControl tcWizardPages;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		/// <summary>
		/// SetTabs sets the fields of removed pages to null, so code that runs afterwards must only
		/// touch a page that is kept for the current role or must check for null.
		/// </summary>
		private UltraTabPageControl tpWelcome;
		private UltraTabPageControl tpUserName;
		private UltraTabPageControl tpFolderSettings;
		private UltraTabPageControl tpSelectWorktype;
		private UltraTabPageControl tpDPMWizardSetting;
		private UltraTabPageControl tpAdditionalInfos;

		private System.Windows.Forms.Label lblWelcome;

		private System.Windows.Forms.Label lblUserNameDescription;

		private System.Windows.Forms.Label lblFolderSettings;

		private System.Windows.Forms.Label lblSelectWorktype;

		private System.Windows.Forms.Label lblDPMWizardSetting;

		private UltraTabPageControl tpNotification;
		private System.Windows.Forms.Label lblNotification;
		private System.Windows.Forms.Label lblAdditionalInfos;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.CheckBox chkNotification;
		private System.Windows.Forms.Button btnStartDPMWizard;

		private System.Windows.Forms.Label lblWorktype;
		private System.Windows.Forms.TextBox txtSetWorktype;
		private System.Windows.Forms.ComboBox cmbSelectWorktype;
		private System.Windows.Forms.RadioButton radUseCustomUserName;
		private System.Windows.Forms.RadioButton radUseWindowsUserName;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.ListBox lstFolders;
		private System.Windows.Forms.GroupBox grpFolders;
		private System.Windows.Forms.Button btnFolderModify;
		private System.Windows.Forms.GroupBox grpRemindControls;
		private System.Windows.Forms.Label lblNotifMinReminderInterval;
		private System.Windows.Forms.Label lblNotifReminderInterval;
		private System.Windows.Forms.CheckBox chkReminder;
		private GALNENIA.SpeechExec.UICommon.Controls.ExecUltraNumEditor numReminderInterval;
		private System.Windows.Forms.Button btnFolderRemove;
		private System.Windows.Forms.CheckBox chkStartNewUserWizard;
		private System.Windows.Forms.Button btnFolderAdd;

		/// <summary>
		/// Raised from the text box and radio-button handlers with the original sender and
		/// arguments, so a host can react to user-name edits.
		/// </summary>
		public event EventHandler OnUserNameTextChanged;
		public event EventHandler OnUseWindowsUserNameRadioButtonCheckedChanged;

		/// <summary>
		/// Index into tcWizardPages.Tabs of the page being shown; starts at 0 (the welcome page)
		/// and is changed only by ShowNextPage and ShowPreviousPage.
		/// </summary>
		private int m_iCurrTabIndex = 0;
		/// <summary>
		/// Keys are tab-page names and values are boxed help IDs; lookups by ActiveTab.Key work
		/// because the designer gives each tab a Key equal to its page's Name, e.g. "tpWelcome".
		/// </summary>
		private Hashtable m_hshTabToHelpIDRelation = new Hashtable(7);
		#endregion

		#region class constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public NewUserWizard() {

			// Must run before the steps below, because every one of them reads or changes controls
			// created here.
			InitializeComponent();

			// Any exception in the setup steps is logged and swallowed, so the panel is still
			// created even when some steps did not finish.
			try {

				// initalize the the strings of the controls

				InitControlStrings();

				// set the visibility of the controls
		
				SetControlsVisibility();

				// set the tabs depending on the user's role

				SetTabs();

				// get the settings, view them in the controls

				GetSettings();

				// Runs after SetTabs so that the null check on tpSelectWorktype sees the removal;
				// as a result the worktype help entry is not added when called from here.
				addTabToHelpIDRelations();

			} catch (Exception exc) {

				Trace.LogError(exc);
			}
		}
		#endregion

		#region public   interface
		/// <summary>
		/// This property flags whether the first page is shown.
		/// </summary>
		public bool IsFirstPage {

			get {
				// True at index 0; the "or below" also covers a negative index.
				return m_iCurrTabIndex <= 0;
			}
		}

		/// <summary>
		/// This method flags wheter a next pag is available or not.
		/// </summary>
		public bool IsLastPage {

			get {
				// After SetTabs, five tabs remain for every role, so the last page is at index 4.
				return m_iCurrTabIndex >= tcWizardPages.Tabs.Count - 1;
			}
		}

		public bool IsUserNamePage {
			get {
				// The user-name page is second for every role, because SetTabs never removes the
				// welcome or user-name tabs.
				return m_iCurrTabIndex == 1;
			}
		}
		
		protected override UltraTabControl TabCtrl {
			get {
				return tcWizardPages;
			}
		}

		/// <summary>
		/// Falls back to the base help ID when no tab is active or the active tab has no entry in
		/// the map.
		/// </summary>
		public override int HelpID {
			get {
				if (TabCtrl.ActiveTab != null) {
					Object obj = m_hshTabToHelpIDRelation[TabCtrl.ActiveTab.Key];
					if (obj != null) {
						return (int) obj;
					}
				}

				return base.HelpID;
			}
		}


		/// <summary>
		/// Built fresh from the list items in display order on each read; ApplyChanges relies on it
		/// for the folders to store.
		/// </summary>
		public FolderItem[] Folders {
			get {
				ArrayList alFolders = new ArrayList();
				foreach (FolderListItem item in lstFolders.Items) {
					alFolders.Add(item.FolderItem);
				}
				return (FolderItem[]) alFolders.ToArray(typeof(FolderItem));
			}
		}

		/// <summary>
		/// Null when no list entry is selected, which the modify and remove paths use to do
		/// nothing.
		/// </summary>
		protected FolderItem SelectedFolderItem {
			get {
				if (lstFolders.SelectedItem == null) {
					return null;
				}
				return ((FolderListItem) lstFolders.SelectedItem).FolderItem;
			}
		}

		/// <summary>
		/// Raw text of the box, without the Windows-name fallback that ApplyChanges applies to
		/// empty text.
		/// </summary>
		public string UserNameText {
			get {
				return this.txtUserName.Text;
			}
		}

		public bool UseCustomUserNameRadioButtonChecked {
			get {
				return radUseCustomUserName.Checked;
			}
		}

		/// <summary>
		/// This method shows the next page of the assistant.
		/// </summary>
		public String ShowNextPage() {

			Trace.LogEnter("NewUserWizard", "ShowNextPage");

			// On the last page nothing moves; the current tab's text is returned so the caller can
			// still show a caption.
			if (IsLastPage) {
				return tcWizardPages.ActiveTab.Text;
			}

			// Pre-increment advances the index before it is used, e.g. index 3 becomes 4 and
			// Tabs[4] is selected.
			tcWizardPages.SelectedTab = tcWizardPages.Tabs[++m_iCurrTabIndex];
			return tcWizardPages.SelectedTab.Text;
		}

		/// <summary>
		/// This method shows the previous page of the assistant.
		/// </summary>
		public String ShowPreviousPage() {

			Trace.LogEnter("NewUserWizard", "ShowPreviousPage");

			// On the first page nothing moves, mirroring ShowNextPage at the end.
			if (IsFirstPage) {
				return tcWizardPages.ActiveTab.Text;
			}

			tcWizardPages.SelectedTab = tcWizardPages.Tabs[--m_iCurrTabIndex];
			return tcWizardPages.SelectedTab.Text;
		}
		#endregion

		#region private  interface
		/// <summary>
		/// Build a dictionary of tab-page-name to help-id to help-file-link relations.
		/// </summary>
		protected virtual void addTabToHelpIDRelations() {

			Trace.LogEnter("NewUserWizard", "addTabToHelpIDRelations");

			// Clearing first lets the method run again without Hashtable.Add throwing on keys that
			// are already present.
			m_hshTabToHelpIDRelation.Clear();

			m_hshTabToHelpIDRelation.Add(tpWelcome.Name,                WLHelpIDs.IDH_SPEECHEXEC_NEW_USER_WIZARD_WELCOME);
			m_hshTabToHelpIDRelation.Add(tpUserName.Name,               WLHelpIDs.IDH_SPEECHEXEC_NEW_USER_WIZARD_USER_NAME);
			m_hshTabToHelpIDRelation.Add(tpFolderSettings.Name,         WLHelpIDs.IDH_SPEECHEXEC_NEW_USER_WIZARD_FOLDER_SETTINGS);

			// Each entry is added only under the same role and app-type conditions that keep its
			// page, so help IDs exist only for pages that can be shown.
			if (RoleInfo.IsAuthor) {
				
				m_hshTabToHelpIDRelation.Add(tpDPMWizardSetting.Name, WLHelpIDs.IDH_SPEECHEXEC_NEW_USER_WIZARD_DPM_WIZARD_SETTING);

				if (tpSelectWorktype != null && AppType.I.WorklistAppType == WorklistAppType.SpeechExec) {

					m_hshTabToHelpIDRelation.Add(tpSelectWorktype.Name, WLHelpIDs.IDH_SPEECHEXEC_NEW_USER_WIZARD_SELECT_WORKTYPE);
				}

			} else
			  
				if (AppType.I.WorklistAppType == WorklistAppType.SpeechExec) {
					m_hshTabToHelpIDRelation.Add(tpNotification.Name, WLHelpIDs.IDH_SPEECHEXEC_NEW_USER_WIZARD_NOTIFICATION);
				}

			// The additional-infos page is kept for every role, so its entry is added
			// unconditionally.
			m_hshTabToHelpIDRelation.Add(tpAdditionalInfos.Name, WLHelpIDs.IDH_SPEECHEXEC_NEW_USER_WIZARD_ADDITIONAL_INFOS);
		}

		/// <summary>
		/// This method reads the actual setting from the controller and it
		/// assigns the values to their controls
		/// </summary>
		private void GetSettings() {

			Trace.LogEnter("NewUserWizard", "GetSettings");

			radUseWindowsUserName.Checked = UserSettController.QuickAccess.Dict_UseWindowsUserName;
			radUseCustomUserName.Checked = UserSettController.QuickAccess.Dict_UseCustomUserName;
			// An empty stored display name falls back to the Windows account name.
			txtUserName.Text = (UserSettController.QuickAccess.User_DisplayedName == "") ? Environment.UserName : UserSettController.QuickAccess.User_DisplayedName;

			ArrayList alFoldersDataSource = new ArrayList();

			// Authors see only their single finish folder, while other roles see every pending
			// folder; each entry is wrapped in a FolderListItem for the list box.
			if (RoleInfo.IsAuthor) {
				alFoldersDataSource.Add(new FolderListItem(UserSettController.I.getFolderItem(FolderType.AUTH_FINISH_FOLDER)));
			} else {
				FolderItem[] folders = UserSettController.I.getFolderItems(FolderType.TRAN_PENDING_FOLDER);
				foreach (FolderItem folder in folders) {
					alFoldersDataSource.Add(new FolderListItem(folder));
				}
			}

			// The bound ArrayList becomes the working copy that the add, remove and modify paths
			// change and rebind.
			lstFolders.DataSource = alFoldersDataSource;

			if (RoleInfo.IsAuthor) {
				// When the worktype property has enumerated values, the combo box takes the text
				// box's place. Its items are the enum identifiers followed by any custom strings
				// for that property.
				IDictationPropertyInformation worktypePropertyInfo = DictContWrapper.getDictationPropertyInfoObject("Worktype");
				if (worktypePropertyInfo != null && worktypePropertyInfo.EnumValues != null) {
					this.txtSetWorktype.Visible = false;
					this.cmbSelectWorktype.Location = this.txtSetWorktype.Location;
				
					StringCollection lstWorktype = new StringCollection();
					int maxValue = 0;
					foreach (IEnumDescription enumDescr in worktypePropertyInfo.EnumValues) {
						lstWorktype.Add(enumDescr.Identifier);
						maxValue = enumDescr.Value > maxValue ? enumDescr.Value : maxValue;
					}

					string[] customStrings = UserCustomStringsController.I.GetCustomStringsByPropertyID(worktypePropertyInfo.PropertyIdentifier);
					if (customStrings.Length > 0) {
						lstWorktype.AddRange(customStrings);
					}

					this.cmbSelectWorktype.DataSource = lstWorktype;
				}
				else {
					// Without enumerated worktype values, the combo box is hidden and the text box
					// stays.
					cmbSelectWorktype.Visible = false;
				}
			}
			else if (AppType.I.WorklistAppType == WorklistAppType.SpeechExec) {

				// The one checkbox is shown as checked only when both notification flags are on;
				// ApplyChanges later writes its state back to both flags.
				chkNotification.Checked = UserSettController.QuickAccess.Notif_NotificationEnabled && UserSettController.QuickAccess.Notif_VisibleNotificationEnabled;
				chkReminder.Checked     = UserSettController.QuickAccess.Notif_ReminderEnabled;
				
				// The editor accepts 1 to 120, as set in InitializeComponent.
				numReminderInterval.Value = UserSettController.I.getIntItem(SettingIDs.Notif_ReminderIntervalMinutes).IntValue;
			}

			chkStartNewUserWizard.Checked = UserSettController.QuickAccess.WL_StartupNewUserWizard;
		}

		/// <summary>
		/// This method writes the state of the controls to the corresponding settings within the controller.
		/// </summary>
		internal void ApplyChanges() {

			Trace.LogEnter("NewUserWizard", "ApplyChanges");

			// The Windows account name is used when that option is checked or the box is empty;
			// e.g. the custom option with an empty box still stores Environment.UserName.
			string strUserName = radUseWindowsUserName.Checked || txtUserName.Text == "" ? Environment.UserName : txtUserName.Text;
			UserSettController.I.setBoolItemValue(SettingIDs.Dict_UseWindowsUserName, radUseWindowsUserName.Checked);
			UserSettController.I.setBoolItemValue(SettingIDs.Dict_UseCustomUserName,  radUseCustomUserName.Checked);
			UserSettController.I.setStringItemValue(SettingIDs.User_DisplayedName, strUserName);

			if (RoleInfo.IsAuthor) {
				// Authors can neither add nor remove folders, so the list still holds only the one
				// folder loaded in GetSettings, possibly edited in place.
				UserSettController.I.setFolderItem(Folders[0]);
			} else {
				UserSettController.I.setAllFolderItems(Folders, false);
			}

			// Notification values are written under the same condition under which GetSettings
			// loaded them, so settings for hidden controls are left untouched.
			if (!RoleInfo.IsAuthor && AppType.I.WorklistAppType == WorklistAppType.SpeechExec) {
				UserSettController.I.setBoolItemValue(SettingIDs.Notif_NotificationEnabled,        chkNotification.Checked);
				UserSettController.I.setBoolItemValue(SettingIDs.Notif_VisibleNotificationEnabled, chkNotification.Checked);
				UserSettController.I.setBoolItemValue(SettingIDs.Notif_ReminderEnabled,            chkReminder.Checked);
				UserSettController.I.setIntItemValue(SettingIDs.Notif_ReminderIntervalMinutes, Convert.ToInt32(numReminderInterval.Value));
			}

			// Worktype choices are not written here.
			UserSettController.QuickAccess.WL_StartupNewUserWizard = chkStartNewUserWizard.Checked;
		}

		/// <summary>
		/// This method reconfigures the wizard depending on the role the user is assigned to.
		/// </summary>
		private void SetTabs() {

			Trace.LogEnter("NewUserWizard", "SetTabs");

			// Each tab is found through getUltraTabByName and removed, and its field is nulled so
			// later code can tell the page is gone.
			if (RoleInfo.IsAuthor) { // auth. user role
				
				tcWizardPages.Tabs.Remove(getUltraTabByName(tpNotification.Name));
				tpNotification = null;

				tcWizardPages.Tabs.Remove(getUltraTabByName(tpSelectWorktype.Name));
				tpSelectWorktype = null;

			} else {                 // other user roles

				tcWizardPages.Tabs.Remove(getUltraTabByName(tpSelectWorktype.Name));
				tcWizardPages.Tabs.Remove(getUltraTabByName(tpDPMWizardSetting.Name));
				tpSelectWorktype = null;
				tpDPMWizardSetting = null;
			}
		}

		/// <summary>
		/// This method is responsible for the proper text of the controls.
		/// </summary>
		private void InitControlStrings() {

			Trace.LogEnter("NewUserWizard", "InitControlStrings");

			// Non-author roles get different label texts; authors keep the texts loaded from the
			// designer resources.
			if (!RoleInfo.IsAuthor) {

				lblUserNameDescription.Text = ResManWLStrings.GetString(WLResIDs.LABEL_NEW_USER_WIZARD_USER_NAME_DESCRIPTION_TRANSCRIBE);
				lblFolderSettings.Text      = ResManWLStrings.GetString(WLResIDs.LABEL_NEW_USER_WIZARD_FOLDER_SETTINGS);
				grpFolders.Text             = ResManWLStrings.GetString(WLResIDs.LABEL_NEW_USER_WIZARD_PENDING_FOLDERS);
			}
		}

		/// <summary>
		/// This method sets the visibilities of the controls.
		/// </summary>
		private void SetControlsVisibility() {

			Trace.LogEnter("NewUserWizard", "SetControlsVisibility");

			// Hiding these leaves authors only the modify button for their single folder.
			if (RoleInfo.IsAuthor) {
				btnFolderAdd.Visible = false;
				btnFolderRemove.Visible = false;
			}

			// this is a preparation to automatically enable/disable
			// the user-name text box, if the radio-button is checked/unchecked

			ControlAccessHelper.I.AddWatchedControl(radUseCustomUserName,txtUserName);
		}

		private void AddNewFolderItem(FolderItem newFolderItem) {

			if (newFolderItem != null) {
				
				// Adds to the bound list and then assigns a clone, so DataSource gets a different
				// instance and the list box rebinds to show the new entry. Later calls then work
				// on that clone.
				ArrayList alFolders = (ArrayList) lstFolders.DataSource;
				alFolders.Add(new FolderListItem(newFolderItem));
				lstFolders.DataSource = alFolders.Clone();

				btnFolderModify.Enabled = SelectedFolderItem != null;
				// Remove stays enabled only while more than one folder exists, so the button
				// cannot empty the list.
				btnFolderRemove.Enabled = alFolders.Count > 1;
			}
		}

		private void RemoveFolderItem(FolderItem folderItem) {

			if (folderItem != null) {

				ArrayList alFolders = (ArrayList) lstFolders.DataSource;
				// A new wrapper is built around the item, and ArrayList.Remove finds the entry
				// through its Equals.
				alFolders.Remove(new FolderListItem(folderItem));
				lstFolders.DataSource = alFolders.Clone();

				btnFolderModify.Enabled = SelectedFolderItem != null;
				btnFolderRemove.Enabled = alFolders.Count > 1;
			}
		}

		private void SaveChangesToFolderItem(PropertyColl properties, FolderItem folderItem) {

			if (folderItem != null) {

				// Only the display name and path are copied back, matched by UniqueID; the type
				// property is ignored.
				foreach (Property prop in properties) {
					if (prop.UniqueID == ResIdsUICommon.DBCOL_NAME_FLDR_DISPLAY_NAME) {
						folderItem.DisplayName = prop.Value;
					} else if (prop.UniqueID == ResIdsUICommon.DBCOL_NAME_FLDR_PATH) {
						folderItem.Path = prop.Value;
						// A non-empty path that does not exist is created on the spot; any failure
						// to create it is swallowed and the path is kept as entered.
						if (folderItem.Path != "" && !DirectoryHelper.directoryExists(folderItem.Path)) {
							try {
								DirectoryHelper.createDirectory(folderItem.Path);
							} catch (Exception) {
							}
						}
					}
				}

				ArrayList alFolders = (ArrayList) lstFolders.DataSource;
				// The FolderItem was changed in place, so rebinding a clone is what makes the list
				// box show the new text.
				lstFolders.DataSource = alFolders.Clone();
			}
		}

		private PropertyColl GetFolderItemPropColl(FolderItem folderItem) {

			if (folderItem == null) {
				return null;
			}

			PropertyColl propColl = new PropertyColl();
			// Name and path can be edited only while the override setting is not locked and the
			// folder is not locked for the current user.
			bool overrideAllowed = !UserSettController.I.getBoolItem(SettingIDs.Folder_OverrideSettingsItem).Locked;

			// type entity	
			Property property = new FolderNodeProperty(ResIdsUICommon.DBCOL_NAME_FLDR_TYPE);
			property.Value = FolderType.getLocalizedText(folderItem.Type);
			propColl.Add(property);

			// display name entity			
			property = new FolderNodeProperty(ResIdsUICommon.DBCOL_NAME_FLDR_DISPLAY_NAME);
			property.Value = folderItem.DisplayName;
			property.Editable = overrideAllowed && !folderItem.LockedForCurrentUser;
			property.Required = true;
			propColl.Add(property);

			// path entity
			property = new FolderNodeProperty(ResIdsUICommon.DBCOL_NAME_FLDR_PATH);
			// The path is typed as a directory string, which the OK handler checks through
			// validateDirectoryAndFileAttributes.
			property.Type = GALNENIA.SpeechExec.Shared.enBasicTypes.STRINGDIR;
			property.Value = folderItem.Path;
			property.Editable = overrideAllowed && !folderItem.LockedForCurrentUser;
			property.Required = true;
			propColl.Add(property);

			return propColl;
		}

		private void onShowFolderPropertiesOKButtonClick(PropertyListCancelEventArgs e) {

			Trace.LogEnter("FolderTreeController", "onShowFolderPropertiesOKButtonClick");

			// Required values are checked first, so at most one dialog appears, and setting
			// e.Cancel keeps the property window open for correction.
			if (!PropertyControlHelperFunctions.validateAllRequiredAttributes(e.Properties)) {
				e.Cancel = true;
				PropertyHelper.showMissingRequiredPropertiesDialog(FormManager.I.TopMostForm);
			} else if (!PropertyControlHelperFunctions.validateDirectoryAndFileAttributes(e.Properties, false)) {
				e.Cancel = true;
				PropertyHelper.showProblematicDirectoryAndFilePropertiesDialog(FormManager.I.TopMostForm);
			}
		}
		/// <summary>
		/// This methods initializes the DPM settings by a wizard.
		/// </summary>
		/// <param name="sender">NotUsed</param>
		/// <param name="e">NotUsed</param>
		private void btnStartDPMWizard_Click(object sender, System.EventArgs e) {
			
			Trace.LogEnter("NewUserWizard", "btnStartDPMWizard_Click");

			// The device settings dialog opens only when isOnlyOneDPMConnected returns true; the
			// two message resource IDs are passed to that check.
			if (DPMController.I.isOnlyOneDPMConnected(WLResIDs.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE, WLResIDs.MESSAGE_ERROR_TOO_MUCH_DEVICES)) {
					DPMController.I.showSettingsDialog(true);
			}
		}

		private void btnFolderModify_Click(object sender, System.EventArgs e) {

			Trace.LogEnter("NewUserWizard", "btnFolderModify_Click");

			// A null result means nothing is selected, so the handler returns without opening a
			// dialog.
			PropertyColl propColl = GetFolderItemPropColl(SelectedFolderItem);
			if (propColl == null) {
				return;
			}

			using (FrmPropertyList aFrmPropertyList = new FrmPropertyList()) {
				aFrmPropertyList.Text = ResManWLStrings.GetString(WLResIDs.FORM_TITLE_EDIT_FOLDER_PROPERTIES);
				aFrmPropertyList.HelpID = WLHelpIDs.IDH_SPEECHEXEC_USECASE_FOLDER_OPERATIONS;
				aFrmPropertyList.ViewStyle = AdvPropCtlViewStyleEnum.PropertyGrid;
				aFrmPropertyList.OKButtonClick += new PropertyListCancelEventHandler(onShowFolderPropertiesOKButtonClick);
				aFrmPropertyList.Properties = propColl;
				// Any result other than Cancel saves; SelectedFolderItem is read again here, which
				// is the same item that was edited while the dialog was modal.
				if (DialogResult.Cancel != aFrmPropertyList.ShowDialog(WorklistMainClass.I.MainForm)) {
					// save all changes
					SaveChangesToFolderItem(aFrmPropertyList.Properties, SelectedFolderItem);
				}
			} // dispose
		}

		private void btnFolderAdd_Click(object sender, System.EventArgs e) {

			Trace.LogEnter("NewUserWizard", "btnFolderAdd_Click");

			// The new pending folder exists only locally until the dialog is confirmed; a cancel
			// leaves the list unchanged.
			FolderItem newFolderItem = new FolderItem(FolderType.TRAN_PENDING_FOLDER, ResManUICommon.GetString(ResIdsUICommon.NEW_FOLDER_DISPLAY_NAME));
			newFolderItem.Visible = true;
			newFolderItem.ShowSubfoldersInTree = true;
			
			PropertyColl propColl = GetFolderItemPropColl(newFolderItem);
			using (FrmPropertyList aFrmPropertyList = new FrmPropertyList()) {
				aFrmPropertyList.Text = ResManWLStrings.GetString(WLResIDs.FORM_TITLE_CREATE_NEW_FOLDER);
				aFrmPropertyList.HelpID = WLHelpIDs.IDH_SPEECHEXEC_USECASE_FOLDER_OPERATIONS;
				aFrmPropertyList.ViewStyle = AdvPropCtlViewStyleEnum.PropertyGrid;
				aFrmPropertyList.OKButtonClick += new PropertyListCancelEventHandler(onShowFolderPropertiesOKButtonClick);
				aFrmPropertyList.Properties = propColl;
				if (DialogResult.Cancel != aFrmPropertyList.ShowDialog(WorklistMainClass.I.MainForm)) {
					// save all changes
					SaveChangesToFolderItem(aFrmPropertyList.Properties, newFolderItem);
					// Changes are saved to the item before it is added, so it appears in the list
					// with its final name.
					AddNewFolderItem(newFolderItem);
				}
			} // dispose
		}

		private void btnFolderRemove_Click(object sender, System.EventArgs e) {

			Trace.LogEnter("NewUserWizard", "btnFolderRemove_Click");
			
			RemoveFolderItem(SelectedFolderItem);
		}

		private void lstFolders_SelectedIndexChanged(object sender, System.EventArgs e) {

			ArrayList alFolders = (ArrayList) lstFolders.DataSource;
			btnFolderModify.Enabled = SelectedFolderItem != null;
			// The remove rule matches AddNewFolderItem and RemoveFolderItem: a selection must
			// exist and at least two folders must remain.
			btnFolderRemove.Enabled = SelectedFolderItem != null && alFolders != null && alFolders.Count > 1;
		}

		private void txtUserName_TextChanged(object sender, System.EventArgs e) {

			// The handler is raised only when a subscriber is attached.
			if(OnUserNameTextChanged != null)
				OnUserNameTextChanged(sender,e);
		}

		private void radUseWindowsUserName_CheckedChanged(object sender, System.EventArgs e) {

			if (OnUseWindowsUserNameRadioButtonCheckedChanged != null)
				OnUseWindowsUserNameRadioButtonCheckedChanged(sender, e);
		}

		private void NewUserWizard_Load(object sender, System.EventArgs e) {
		
		}
		#endregion

		#region component designer code
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Only container components are disposed here; the child controls are handled by
			// base.Dispose.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewUserWizard));
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.tpWelcome = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lblWelcome = new System.Windows.Forms.Label();
			this.tpUserName = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.radUseCustomUserName = new System.Windows.Forms.RadioButton();
			this.radUseWindowsUserName = new System.Windows.Forms.RadioButton();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblUserName = new System.Windows.Forms.Label();
			this.lblUserNameDescription = new System.Windows.Forms.Label();
			this.tpFolderSettings = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.grpFolders = new System.Windows.Forms.GroupBox();
			this.btnFolderRemove = new System.Windows.Forms.Button();
			this.btnFolderAdd = new System.Windows.Forms.Button();
			this.btnFolderModify = new System.Windows.Forms.Button();
			this.lstFolders = new System.Windows.Forms.ListBox();
			this.lblFolderSettings = new System.Windows.Forms.Label();
			this.tpSelectWorktype = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.cmbSelectWorktype = new System.Windows.Forms.ComboBox();
			this.txtSetWorktype = new System.Windows.Forms.TextBox();
			this.lblWorktype = new System.Windows.Forms.Label();
			this.lblSelectWorktype = new System.Windows.Forms.Label();
			this.tpDPMWizardSetting = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.btnStartDPMWizard = new System.Windows.Forms.Button();
			this.lblDPMWizardSetting = new System.Windows.Forms.Label();
			this.tpNotification = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.grpRemindControls = new System.Windows.Forms.GroupBox();
			this.numReminderInterval = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraNumEditor();
			this.lblNotifMinReminderInterval = new System.Windows.Forms.Label();
			this.lblNotifReminderInterval = new System.Windows.Forms.Label();
			this.chkReminder = new System.Windows.Forms.CheckBox();
			this.chkNotification = new System.Windows.Forms.CheckBox();
			this.lblNotification = new System.Windows.Forms.Label();
			this.tpAdditionalInfos = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.chkStartNewUserWizard = new System.Windows.Forms.CheckBox();
			this.lblAdditionalInfos = new System.Windows.Forms.Label();
			this.grpFrame = new System.Windows.Forms.GroupBox();
			this.tcWizardPages = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.tpWelcome.SuspendLayout();
			this.tpUserName.SuspendLayout();
			this.tpFolderSettings.SuspendLayout();
			this.grpFolders.SuspendLayout();
			this.tpSelectWorktype.SuspendLayout();
			this.tpDPMWizardSetting.SuspendLayout();
			this.tpNotification.SuspendLayout();
			this.grpRemindControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numReminderInterval)).BeginInit();
			this.tpAdditionalInfos.SuspendLayout();
			this.grpFrame.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tcWizardPages)).BeginInit();
			this.tcWizardPages.SuspendLayout();
			this.SuspendLayout();
			// 
			// panAll
			// 
			this.panAll.Name = "panAll";
			this.panAll.Size = ((System.Drawing.Size)(resources.GetObject("panAll.Size")));
			// 
			// tpWelcome
			// 
			this.tpWelcome.AccessibleDescription = resources.GetString("tpWelcome.AccessibleDescription");
			this.tpWelcome.AccessibleName = resources.GetString("tpWelcome.AccessibleName");
			this.tpWelcome.AutoScroll = ((bool)(resources.GetObject("tpWelcome.AutoScroll")));
			this.tpWelcome.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tpWelcome.AutoScrollMargin")));
			this.tpWelcome.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tpWelcome.AutoScrollMinSize")));
			this.tpWelcome.Controls.Add(this.lblWelcome);
			this.tpWelcome.Enabled = ((bool)(resources.GetObject("tpWelcome.Enabled")));
			this.tpWelcome.Font = ((System.Drawing.Font)(resources.GetObject("tpWelcome.Font")));
			this.tpWelcome.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tpWelcome.ImeMode")));
			this.tpWelcome.Location = ((System.Drawing.Point)(resources.GetObject("tpWelcome.Location")));
			this.tpWelcome.Name = "tpWelcome";
			this.tpWelcome.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tpWelcome.RightToLeft")));
			this.tpWelcome.Size = ((System.Drawing.Size)(resources.GetObject("tpWelcome.Size")));
			// 
			// lblWelcome
			// 
			this.lblWelcome.AccessibleDescription = resources.GetString("lblWelcome.AccessibleDescription");
			this.lblWelcome.AccessibleName = resources.GetString("lblWelcome.AccessibleName");
			this.lblWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblWelcome.Anchor")));
			this.lblWelcome.AutoSize = ((bool)(resources.GetObject("lblWelcome.AutoSize")));
			this.lblWelcome.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblWelcome.Dock")));
			this.lblWelcome.Enabled = ((bool)(resources.GetObject("lblWelcome.Enabled")));
			this.lblWelcome.Font = ((System.Drawing.Font)(resources.GetObject("lblWelcome.Font")));
			this.lblWelcome.Image = ((System.Drawing.Image)(resources.GetObject("lblWelcome.Image")));
			this.lblWelcome.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblWelcome.ImageAlign")));
			this.lblWelcome.ImageIndex = ((int)(resources.GetObject("lblWelcome.ImageIndex")));
			this.lblWelcome.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblWelcome.ImeMode")));
			this.lblWelcome.Location = ((System.Drawing.Point)(resources.GetObject("lblWelcome.Location")));
			this.lblWelcome.Name = "lblWelcome";
			this.lblWelcome.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblWelcome.RightToLeft")));
			this.lblWelcome.Size = ((System.Drawing.Size)(resources.GetObject("lblWelcome.Size")));
			this.lblWelcome.TabIndex = ((int)(resources.GetObject("lblWelcome.TabIndex")));
			this.lblWelcome.Text = resources.GetString("lblWelcome.Text");
			this.lblWelcome.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblWelcome.TextAlign")));
			this.lblWelcome.Visible = ((bool)(resources.GetObject("lblWelcome.Visible")));
			// 
			// tpUserName
			// 
			this.tpUserName.AccessibleDescription = resources.GetString("tpUserName.AccessibleDescription");
			this.tpUserName.AccessibleName = resources.GetString("tpUserName.AccessibleName");
			this.tpUserName.AutoScroll = ((bool)(resources.GetObject("tpUserName.AutoScroll")));
			this.tpUserName.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tpUserName.AutoScrollMargin")));
			this.tpUserName.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tpUserName.AutoScrollMinSize")));
			this.tpUserName.Controls.Add(this.radUseCustomUserName);
			this.tpUserName.Controls.Add(this.radUseWindowsUserName);
			this.tpUserName.Controls.Add(this.txtUserName);
			this.tpUserName.Controls.Add(this.lblUserName);
			this.tpUserName.Controls.Add(this.lblUserNameDescription);
			this.tpUserName.Enabled = ((bool)(resources.GetObject("tpUserName.Enabled")));
			this.tpUserName.Font = ((System.Drawing.Font)(resources.GetObject("tpUserName.Font")));
			this.tpUserName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tpUserName.ImeMode")));
			this.tpUserName.Location = ((System.Drawing.Point)(resources.GetObject("tpUserName.Location")));
			this.tpUserName.Name = "tpUserName";
			this.tpUserName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tpUserName.RightToLeft")));
			this.tpUserName.Size = ((System.Drawing.Size)(resources.GetObject("tpUserName.Size")));
			// 
			// radUseCustomUserName
			// 
			this.radUseCustomUserName.AccessibleDescription = resources.GetString("radUseCustomUserName.AccessibleDescription");
			this.radUseCustomUserName.AccessibleName = resources.GetString("radUseCustomUserName.AccessibleName");
			this.radUseCustomUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radUseCustomUserName.Anchor")));
			this.radUseCustomUserName.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radUseCustomUserName.Appearance")));
			this.radUseCustomUserName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radUseCustomUserName.BackgroundImage")));
			this.radUseCustomUserName.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radUseCustomUserName.CheckAlign")));
			this.radUseCustomUserName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radUseCustomUserName.Dock")));
			this.radUseCustomUserName.Enabled = ((bool)(resources.GetObject("radUseCustomUserName.Enabled")));
			this.radUseCustomUserName.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radUseCustomUserName.FlatStyle")));
			this.radUseCustomUserName.Font = ((System.Drawing.Font)(resources.GetObject("radUseCustomUserName.Font")));
			this.radUseCustomUserName.Image = ((System.Drawing.Image)(resources.GetObject("radUseCustomUserName.Image")));
			this.radUseCustomUserName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radUseCustomUserName.ImageAlign")));
			this.radUseCustomUserName.ImageIndex = ((int)(resources.GetObject("radUseCustomUserName.ImageIndex")));
			this.radUseCustomUserName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radUseCustomUserName.ImeMode")));
			this.radUseCustomUserName.Location = ((System.Drawing.Point)(resources.GetObject("radUseCustomUserName.Location")));
			this.radUseCustomUserName.Name = "radUseCustomUserName";
			this.radUseCustomUserName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radUseCustomUserName.RightToLeft")));
			this.radUseCustomUserName.Size = ((System.Drawing.Size)(resources.GetObject("radUseCustomUserName.Size")));
			this.radUseCustomUserName.TabIndex = ((int)(resources.GetObject("radUseCustomUserName.TabIndex")));
			this.radUseCustomUserName.Text = resources.GetString("radUseCustomUserName.Text");
			this.radUseCustomUserName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radUseCustomUserName.TextAlign")));
			this.radUseCustomUserName.Visible = ((bool)(resources.GetObject("radUseCustomUserName.Visible")));
			// 
			// radUseWindowsUserName
			// 
			this.radUseWindowsUserName.AccessibleDescription = resources.GetString("radUseWindowsUserName.AccessibleDescription");
			this.radUseWindowsUserName.AccessibleName = resources.GetString("radUseWindowsUserName.AccessibleName");
			this.radUseWindowsUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radUseWindowsUserName.Anchor")));
			this.radUseWindowsUserName.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radUseWindowsUserName.Appearance")));
			this.radUseWindowsUserName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radUseWindowsUserName.BackgroundImage")));
			this.radUseWindowsUserName.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radUseWindowsUserName.CheckAlign")));
			this.radUseWindowsUserName.Checked = true;
			this.radUseWindowsUserName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radUseWindowsUserName.Dock")));
			this.radUseWindowsUserName.Enabled = ((bool)(resources.GetObject("radUseWindowsUserName.Enabled")));
			this.radUseWindowsUserName.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radUseWindowsUserName.FlatStyle")));
			this.radUseWindowsUserName.Font = ((System.Drawing.Font)(resources.GetObject("radUseWindowsUserName.Font")));
			this.radUseWindowsUserName.Image = ((System.Drawing.Image)(resources.GetObject("radUseWindowsUserName.Image")));
			this.radUseWindowsUserName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radUseWindowsUserName.ImageAlign")));
			this.radUseWindowsUserName.ImageIndex = ((int)(resources.GetObject("radUseWindowsUserName.ImageIndex")));
			this.radUseWindowsUserName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radUseWindowsUserName.ImeMode")));
			this.radUseWindowsUserName.Location = ((System.Drawing.Point)(resources.GetObject("radUseWindowsUserName.Location")));
			this.radUseWindowsUserName.Name = "radUseWindowsUserName";
			this.radUseWindowsUserName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radUseWindowsUserName.RightToLeft")));
			this.radUseWindowsUserName.Size = ((System.Drawing.Size)(resources.GetObject("radUseWindowsUserName.Size")));
			this.radUseWindowsUserName.TabIndex = ((int)(resources.GetObject("radUseWindowsUserName.TabIndex")));
			this.radUseWindowsUserName.TabStop = true;
			this.radUseWindowsUserName.Text = resources.GetString("radUseWindowsUserName.Text");
			this.radUseWindowsUserName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radUseWindowsUserName.TextAlign")));
			this.radUseWindowsUserName.Visible = ((bool)(resources.GetObject("radUseWindowsUserName.Visible")));
			this.radUseWindowsUserName.CheckedChanged += new System.EventHandler(this.radUseWindowsUserName_CheckedChanged);
			// 
			// txtUserName
			// 
			this.txtUserName.AccessibleDescription = resources.GetString("txtUserName.AccessibleDescription");
			this.txtUserName.AccessibleName = resources.GetString("txtUserName.AccessibleName");
			this.txtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtUserName.Anchor")));
			this.txtUserName.AutoSize = ((bool)(resources.GetObject("txtUserName.AutoSize")));
			this.txtUserName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtUserName.BackgroundImage")));
			this.txtUserName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtUserName.Dock")));
			this.txtUserName.Enabled = ((bool)(resources.GetObject("txtUserName.Enabled")));
			this.txtUserName.Font = ((System.Drawing.Font)(resources.GetObject("txtUserName.Font")));
			this.txtUserName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtUserName.ImeMode")));
			this.txtUserName.Location = ((System.Drawing.Point)(resources.GetObject("txtUserName.Location")));
			this.txtUserName.MaxLength = ((int)(resources.GetObject("txtUserName.MaxLength")));
			this.txtUserName.Multiline = ((bool)(resources.GetObject("txtUserName.Multiline")));
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.PasswordChar = ((char)(resources.GetObject("txtUserName.PasswordChar")));
			this.txtUserName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtUserName.RightToLeft")));
			this.txtUserName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtUserName.ScrollBars")));
			this.txtUserName.Size = ((System.Drawing.Size)(resources.GetObject("txtUserName.Size")));
			this.txtUserName.TabIndex = ((int)(resources.GetObject("txtUserName.TabIndex")));
			this.txtUserName.Text = resources.GetString("txtUserName.Text");
			this.txtUserName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtUserName.TextAlign")));
			this.txtUserName.Visible = ((bool)(resources.GetObject("txtUserName.Visible")));
			this.txtUserName.WordWrap = ((bool)(resources.GetObject("txtUserName.WordWrap")));
			this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
			// 
			// lblUserName
			// 
			this.lblUserName.AccessibleDescription = resources.GetString("lblUserName.AccessibleDescription");
			this.lblUserName.AccessibleName = resources.GetString("lblUserName.AccessibleName");
			this.lblUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblUserName.Anchor")));
			this.lblUserName.AutoSize = ((bool)(resources.GetObject("lblUserName.AutoSize")));
			this.lblUserName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblUserName.Dock")));
			this.lblUserName.Enabled = ((bool)(resources.GetObject("lblUserName.Enabled")));
			this.lblUserName.Font = ((System.Drawing.Font)(resources.GetObject("lblUserName.Font")));
			this.lblUserName.Image = ((System.Drawing.Image)(resources.GetObject("lblUserName.Image")));
			this.lblUserName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblUserName.ImageAlign")));
			this.lblUserName.ImageIndex = ((int)(resources.GetObject("lblUserName.ImageIndex")));
			this.lblUserName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblUserName.ImeMode")));
			this.lblUserName.Location = ((System.Drawing.Point)(resources.GetObject("lblUserName.Location")));
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblUserName.RightToLeft")));
			this.lblUserName.Size = ((System.Drawing.Size)(resources.GetObject("lblUserName.Size")));
			this.lblUserName.TabIndex = ((int)(resources.GetObject("lblUserName.TabIndex")));
			this.lblUserName.Text = resources.GetString("lblUserName.Text");
			this.lblUserName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblUserName.TextAlign")));
			this.lblUserName.Visible = ((bool)(resources.GetObject("lblUserName.Visible")));
			// 
			// lblUserNameDescription
			// 
			this.lblUserNameDescription.AccessibleDescription = resources.GetString("lblUserNameDescription.AccessibleDescription");
			this.lblUserNameDescription.AccessibleName = resources.GetString("lblUserNameDescription.AccessibleName");
			this.lblUserNameDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblUserNameDescription.Anchor")));
			this.lblUserNameDescription.AutoSize = ((bool)(resources.GetObject("lblUserNameDescription.AutoSize")));
			this.lblUserNameDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblUserNameDescription.Dock")));
			this.lblUserNameDescription.Enabled = ((bool)(resources.GetObject("lblUserNameDescription.Enabled")));
			this.lblUserNameDescription.Font = ((System.Drawing.Font)(resources.GetObject("lblUserNameDescription.Font")));
			this.lblUserNameDescription.Image = ((System.Drawing.Image)(resources.GetObject("lblUserNameDescription.Image")));
			this.lblUserNameDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblUserNameDescription.ImageAlign")));
			this.lblUserNameDescription.ImageIndex = ((int)(resources.GetObject("lblUserNameDescription.ImageIndex")));
			this.lblUserNameDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblUserNameDescription.ImeMode")));
			this.lblUserNameDescription.Location = ((System.Drawing.Point)(resources.GetObject("lblUserNameDescription.Location")));
			this.lblUserNameDescription.Name = "lblUserNameDescription";
			this.lblUserNameDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblUserNameDescription.RightToLeft")));
			this.lblUserNameDescription.Size = ((System.Drawing.Size)(resources.GetObject("lblUserNameDescription.Size")));
			this.lblUserNameDescription.TabIndex = ((int)(resources.GetObject("lblUserNameDescription.TabIndex")));
			this.lblUserNameDescription.Text = resources.GetString("lblUserNameDescription.Text");
			this.lblUserNameDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblUserNameDescription.TextAlign")));
			this.lblUserNameDescription.Visible = ((bool)(resources.GetObject("lblUserNameDescription.Visible")));
			// 
			// tpFolderSettings
			// 
			this.tpFolderSettings.AccessibleDescription = resources.GetString("tpFolderSettings.AccessibleDescription");
			this.tpFolderSettings.AccessibleName = resources.GetString("tpFolderSettings.AccessibleName");
			this.tpFolderSettings.AutoScroll = ((bool)(resources.GetObject("tpFolderSettings.AutoScroll")));
			this.tpFolderSettings.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tpFolderSettings.AutoScrollMargin")));
			this.tpFolderSettings.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tpFolderSettings.AutoScrollMinSize")));
			this.tpFolderSettings.Controls.Add(this.grpFolders);
			this.tpFolderSettings.Controls.Add(this.lblFolderSettings);
			this.tpFolderSettings.Enabled = ((bool)(resources.GetObject("tpFolderSettings.Enabled")));
			this.tpFolderSettings.Font = ((System.Drawing.Font)(resources.GetObject("tpFolderSettings.Font")));
			this.tpFolderSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tpFolderSettings.ImeMode")));
			this.tpFolderSettings.Location = ((System.Drawing.Point)(resources.GetObject("tpFolderSettings.Location")));
			this.tpFolderSettings.Name = "tpFolderSettings";
			this.tpFolderSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tpFolderSettings.RightToLeft")));
			this.tpFolderSettings.Size = ((System.Drawing.Size)(resources.GetObject("tpFolderSettings.Size")));
			// 
			// grpFolders
			// 
			this.grpFolders.AccessibleDescription = resources.GetString("grpFolders.AccessibleDescription");
			this.grpFolders.AccessibleName = resources.GetString("grpFolders.AccessibleName");
			this.grpFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpFolders.Anchor")));
			this.grpFolders.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpFolders.BackgroundImage")));
			this.grpFolders.Controls.Add(this.btnFolderRemove);
			this.grpFolders.Controls.Add(this.btnFolderAdd);
			this.grpFolders.Controls.Add(this.btnFolderModify);
			this.grpFolders.Controls.Add(this.lstFolders);
			this.grpFolders.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpFolders.Dock")));
			this.grpFolders.Enabled = ((bool)(resources.GetObject("grpFolders.Enabled")));
			this.grpFolders.Font = ((System.Drawing.Font)(resources.GetObject("grpFolders.Font")));
			this.grpFolders.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpFolders.ImeMode")));
			this.grpFolders.Location = ((System.Drawing.Point)(resources.GetObject("grpFolders.Location")));
			this.grpFolders.Name = "grpFolders";
			this.grpFolders.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpFolders.RightToLeft")));
			this.grpFolders.Size = ((System.Drawing.Size)(resources.GetObject("grpFolders.Size")));
			this.grpFolders.TabIndex = ((int)(resources.GetObject("grpFolders.TabIndex")));
			this.grpFolders.TabStop = false;
			this.grpFolders.Text = resources.GetString("grpFolders.Text");
			this.grpFolders.Visible = ((bool)(resources.GetObject("grpFolders.Visible")));
			// 
			// btnFolderRemove
			// 
			this.btnFolderRemove.AccessibleDescription = resources.GetString("btnFolderRemove.AccessibleDescription");
			this.btnFolderRemove.AccessibleName = resources.GetString("btnFolderRemove.AccessibleName");
			this.btnFolderRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnFolderRemove.Anchor")));
			this.btnFolderRemove.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFolderRemove.BackgroundImage")));
			this.btnFolderRemove.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnFolderRemove.Dock")));
			this.btnFolderRemove.Enabled = ((bool)(resources.GetObject("btnFolderRemove.Enabled")));
			this.btnFolderRemove.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnFolderRemove.FlatStyle")));
			this.btnFolderRemove.Font = ((System.Drawing.Font)(resources.GetObject("btnFolderRemove.Font")));
			this.btnFolderRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnFolderRemove.Image")));
			this.btnFolderRemove.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnFolderRemove.ImageAlign")));
			this.btnFolderRemove.ImageIndex = ((int)(resources.GetObject("btnFolderRemove.ImageIndex")));
			this.btnFolderRemove.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnFolderRemove.ImeMode")));
			this.btnFolderRemove.Location = ((System.Drawing.Point)(resources.GetObject("btnFolderRemove.Location")));
			this.btnFolderRemove.Name = "btnFolderRemove";
			this.btnFolderRemove.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnFolderRemove.RightToLeft")));
			this.btnFolderRemove.Size = ((System.Drawing.Size)(resources.GetObject("btnFolderRemove.Size")));
			this.btnFolderRemove.TabIndex = ((int)(resources.GetObject("btnFolderRemove.TabIndex")));
			this.btnFolderRemove.Text = resources.GetString("btnFolderRemove.Text");
			this.btnFolderRemove.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnFolderRemove.TextAlign")));
			this.btnFolderRemove.Visible = ((bool)(resources.GetObject("btnFolderRemove.Visible")));
			this.btnFolderRemove.Click += new System.EventHandler(this.btnFolderRemove_Click);
			// 
			// btnFolderAdd
			// 
			this.btnFolderAdd.AccessibleDescription = resources.GetString("btnFolderAdd.AccessibleDescription");
			this.btnFolderAdd.AccessibleName = resources.GetString("btnFolderAdd.AccessibleName");
			this.btnFolderAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnFolderAdd.Anchor")));
			this.btnFolderAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFolderAdd.BackgroundImage")));
			this.btnFolderAdd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnFolderAdd.Dock")));
			this.btnFolderAdd.Enabled = ((bool)(resources.GetObject("btnFolderAdd.Enabled")));
			this.btnFolderAdd.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnFolderAdd.FlatStyle")));
			this.btnFolderAdd.Font = ((System.Drawing.Font)(resources.GetObject("btnFolderAdd.Font")));
			this.btnFolderAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnFolderAdd.Image")));
			this.btnFolderAdd.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnFolderAdd.ImageAlign")));
			this.btnFolderAdd.ImageIndex = ((int)(resources.GetObject("btnFolderAdd.ImageIndex")));
			this.btnFolderAdd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnFolderAdd.ImeMode")));
			this.btnFolderAdd.Location = ((System.Drawing.Point)(resources.GetObject("btnFolderAdd.Location")));
			this.btnFolderAdd.Name = "btnFolderAdd";
			this.btnFolderAdd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnFolderAdd.RightToLeft")));
			this.btnFolderAdd.Size = ((System.Drawing.Size)(resources.GetObject("btnFolderAdd.Size")));
			this.btnFolderAdd.TabIndex = ((int)(resources.GetObject("btnFolderAdd.TabIndex")));
			this.btnFolderAdd.Text = resources.GetString("btnFolderAdd.Text");
			this.btnFolderAdd.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnFolderAdd.TextAlign")));
			this.btnFolderAdd.Visible = ((bool)(resources.GetObject("btnFolderAdd.Visible")));
			this.btnFolderAdd.Click += new System.EventHandler(this.btnFolderAdd_Click);
			// 
			// btnFolderModify
			// 
			this.btnFolderModify.AccessibleDescription = resources.GetString("btnFolderModify.AccessibleDescription");
			this.btnFolderModify.AccessibleName = resources.GetString("btnFolderModify.AccessibleName");
			this.btnFolderModify.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnFolderModify.Anchor")));
			this.btnFolderModify.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFolderModify.BackgroundImage")));
			this.btnFolderModify.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnFolderModify.Dock")));
			this.btnFolderModify.Enabled = ((bool)(resources.GetObject("btnFolderModify.Enabled")));
			this.btnFolderModify.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnFolderModify.FlatStyle")));
			this.btnFolderModify.Font = ((System.Drawing.Font)(resources.GetObject("btnFolderModify.Font")));
			this.btnFolderModify.Image = ((System.Drawing.Image)(resources.GetObject("btnFolderModify.Image")));
			this.btnFolderModify.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnFolderModify.ImageAlign")));
			this.btnFolderModify.ImageIndex = ((int)(resources.GetObject("btnFolderModify.ImageIndex")));
			this.btnFolderModify.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnFolderModify.ImeMode")));
			this.btnFolderModify.Location = ((System.Drawing.Point)(resources.GetObject("btnFolderModify.Location")));
			this.btnFolderModify.Name = "btnFolderModify";
			this.btnFolderModify.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnFolderModify.RightToLeft")));
			this.btnFolderModify.Size = ((System.Drawing.Size)(resources.GetObject("btnFolderModify.Size")));
			this.btnFolderModify.TabIndex = ((int)(resources.GetObject("btnFolderModify.TabIndex")));
			this.btnFolderModify.Text = resources.GetString("btnFolderModify.Text");
			this.btnFolderModify.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnFolderModify.TextAlign")));
			this.btnFolderModify.Visible = ((bool)(resources.GetObject("btnFolderModify.Visible")));
			this.btnFolderModify.Click += new System.EventHandler(this.btnFolderModify_Click);
			// 
			// lstFolders
			// 
			this.lstFolders.AccessibleDescription = resources.GetString("lstFolders.AccessibleDescription");
			this.lstFolders.AccessibleName = resources.GetString("lstFolders.AccessibleName");
			this.lstFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lstFolders.Anchor")));
			this.lstFolders.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lstFolders.BackgroundImage")));
			this.lstFolders.ColumnWidth = ((int)(resources.GetObject("lstFolders.ColumnWidth")));
			this.lstFolders.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lstFolders.Dock")));
			this.lstFolders.Enabled = ((bool)(resources.GetObject("lstFolders.Enabled")));
			this.lstFolders.Font = ((System.Drawing.Font)(resources.GetObject("lstFolders.Font")));
			this.lstFolders.HorizontalExtent = ((int)(resources.GetObject("lstFolders.HorizontalExtent")));
			this.lstFolders.HorizontalScrollbar = ((bool)(resources.GetObject("lstFolders.HorizontalScrollbar")));
			this.lstFolders.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lstFolders.ImeMode")));
			this.lstFolders.IntegralHeight = ((bool)(resources.GetObject("lstFolders.IntegralHeight")));
			this.lstFolders.ItemHeight = ((int)(resources.GetObject("lstFolders.ItemHeight")));
			this.lstFolders.Location = ((System.Drawing.Point)(resources.GetObject("lstFolders.Location")));
			this.lstFolders.Name = "lstFolders";
			this.lstFolders.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lstFolders.RightToLeft")));
			this.lstFolders.ScrollAlwaysVisible = ((bool)(resources.GetObject("lstFolders.ScrollAlwaysVisible")));
			this.lstFolders.Size = ((System.Drawing.Size)(resources.GetObject("lstFolders.Size")));
			this.lstFolders.TabIndex = ((int)(resources.GetObject("lstFolders.TabIndex")));
			this.lstFolders.Visible = ((bool)(resources.GetObject("lstFolders.Visible")));
			this.lstFolders.SelectedIndexChanged += new System.EventHandler(this.lstFolders_SelectedIndexChanged);
			// 
			// lblFolderSettings
			// 
			this.lblFolderSettings.AccessibleDescription = resources.GetString("lblFolderSettings.AccessibleDescription");
			this.lblFolderSettings.AccessibleName = resources.GetString("lblFolderSettings.AccessibleName");
			this.lblFolderSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFolderSettings.Anchor")));
			this.lblFolderSettings.AutoSize = ((bool)(resources.GetObject("lblFolderSettings.AutoSize")));
			this.lblFolderSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFolderSettings.Dock")));
			this.lblFolderSettings.Enabled = ((bool)(resources.GetObject("lblFolderSettings.Enabled")));
			this.lblFolderSettings.Font = ((System.Drawing.Font)(resources.GetObject("lblFolderSettings.Font")));
			this.lblFolderSettings.Image = ((System.Drawing.Image)(resources.GetObject("lblFolderSettings.Image")));
			this.lblFolderSettings.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFolderSettings.ImageAlign")));
			this.lblFolderSettings.ImageIndex = ((int)(resources.GetObject("lblFolderSettings.ImageIndex")));
			this.lblFolderSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFolderSettings.ImeMode")));
			this.lblFolderSettings.Location = ((System.Drawing.Point)(resources.GetObject("lblFolderSettings.Location")));
			this.lblFolderSettings.Name = "lblFolderSettings";
			this.lblFolderSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFolderSettings.RightToLeft")));
			this.lblFolderSettings.Size = ((System.Drawing.Size)(resources.GetObject("lblFolderSettings.Size")));
			this.lblFolderSettings.TabIndex = ((int)(resources.GetObject("lblFolderSettings.TabIndex")));
			this.lblFolderSettings.Text = resources.GetString("lblFolderSettings.Text");
			this.lblFolderSettings.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFolderSettings.TextAlign")));
			this.lblFolderSettings.Visible = ((bool)(resources.GetObject("lblFolderSettings.Visible")));
			// 
			// tpSelectWorktype
			// 
			this.tpSelectWorktype.AccessibleDescription = resources.GetString("tpSelectWorktype.AccessibleDescription");
			this.tpSelectWorktype.AccessibleName = resources.GetString("tpSelectWorktype.AccessibleName");
			this.tpSelectWorktype.AutoScroll = ((bool)(resources.GetObject("tpSelectWorktype.AutoScroll")));
			this.tpSelectWorktype.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tpSelectWorktype.AutoScrollMargin")));
			this.tpSelectWorktype.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tpSelectWorktype.AutoScrollMinSize")));
			this.tpSelectWorktype.Controls.Add(this.cmbSelectWorktype);
			this.tpSelectWorktype.Controls.Add(this.txtSetWorktype);
			this.tpSelectWorktype.Controls.Add(this.lblWorktype);
			this.tpSelectWorktype.Controls.Add(this.lblSelectWorktype);
			this.tpSelectWorktype.Enabled = ((bool)(resources.GetObject("tpSelectWorktype.Enabled")));
			this.tpSelectWorktype.Font = ((System.Drawing.Font)(resources.GetObject("tpSelectWorktype.Font")));
			this.tpSelectWorktype.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tpSelectWorktype.ImeMode")));
			this.tpSelectWorktype.Location = ((System.Drawing.Point)(resources.GetObject("tpSelectWorktype.Location")));
			this.tpSelectWorktype.Name = "tpSelectWorktype";
			this.tpSelectWorktype.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tpSelectWorktype.RightToLeft")));
			this.tpSelectWorktype.Size = ((System.Drawing.Size)(resources.GetObject("tpSelectWorktype.Size")));
			// 
			// cmbSelectWorktype
			// 
			this.cmbSelectWorktype.AccessibleDescription = resources.GetString("cmbSelectWorktype.AccessibleDescription");
			this.cmbSelectWorktype.AccessibleName = resources.GetString("cmbSelectWorktype.AccessibleName");
			this.cmbSelectWorktype.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbSelectWorktype.Anchor")));
			this.cmbSelectWorktype.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbSelectWorktype.BackgroundImage")));
			this.cmbSelectWorktype.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbSelectWorktype.Dock")));
			this.cmbSelectWorktype.Enabled = ((bool)(resources.GetObject("cmbSelectWorktype.Enabled")));
			this.cmbSelectWorktype.Font = ((System.Drawing.Font)(resources.GetObject("cmbSelectWorktype.Font")));
			this.cmbSelectWorktype.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbSelectWorktype.ImeMode")));
			this.cmbSelectWorktype.IntegralHeight = ((bool)(resources.GetObject("cmbSelectWorktype.IntegralHeight")));
			this.cmbSelectWorktype.ItemHeight = ((int)(resources.GetObject("cmbSelectWorktype.ItemHeight")));
			this.cmbSelectWorktype.Location = ((System.Drawing.Point)(resources.GetObject("cmbSelectWorktype.Location")));
			this.cmbSelectWorktype.MaxDropDownItems = ((int)(resources.GetObject("cmbSelectWorktype.MaxDropDownItems")));
			this.cmbSelectWorktype.MaxLength = ((int)(resources.GetObject("cmbSelectWorktype.MaxLength")));
			this.cmbSelectWorktype.Name = "cmbSelectWorktype";
			this.cmbSelectWorktype.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbSelectWorktype.RightToLeft")));
			this.cmbSelectWorktype.Size = ((System.Drawing.Size)(resources.GetObject("cmbSelectWorktype.Size")));
			this.cmbSelectWorktype.TabIndex = ((int)(resources.GetObject("cmbSelectWorktype.TabIndex")));
			this.cmbSelectWorktype.Text = resources.GetString("cmbSelectWorktype.Text");
			this.cmbSelectWorktype.Visible = ((bool)(resources.GetObject("cmbSelectWorktype.Visible")));
			// 
			// txtSetWorktype
			// 
			this.txtSetWorktype.AccessibleDescription = resources.GetString("txtSetWorktype.AccessibleDescription");
			this.txtSetWorktype.AccessibleName = resources.GetString("txtSetWorktype.AccessibleName");
			this.txtSetWorktype.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtSetWorktype.Anchor")));
			this.txtSetWorktype.AutoSize = ((bool)(resources.GetObject("txtSetWorktype.AutoSize")));
			this.txtSetWorktype.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtSetWorktype.BackgroundImage")));
			this.txtSetWorktype.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtSetWorktype.Dock")));
			this.txtSetWorktype.Enabled = ((bool)(resources.GetObject("txtSetWorktype.Enabled")));
			this.txtSetWorktype.Font = ((System.Drawing.Font)(resources.GetObject("txtSetWorktype.Font")));
			this.txtSetWorktype.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtSetWorktype.ImeMode")));
			this.txtSetWorktype.Location = ((System.Drawing.Point)(resources.GetObject("txtSetWorktype.Location")));
			this.txtSetWorktype.MaxLength = ((int)(resources.GetObject("txtSetWorktype.MaxLength")));
			this.txtSetWorktype.Multiline = ((bool)(resources.GetObject("txtSetWorktype.Multiline")));
			this.txtSetWorktype.Name = "txtSetWorktype";
			this.txtSetWorktype.PasswordChar = ((char)(resources.GetObject("txtSetWorktype.PasswordChar")));
			this.txtSetWorktype.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtSetWorktype.RightToLeft")));
			this.txtSetWorktype.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtSetWorktype.ScrollBars")));
			this.txtSetWorktype.Size = ((System.Drawing.Size)(resources.GetObject("txtSetWorktype.Size")));
			this.txtSetWorktype.TabIndex = ((int)(resources.GetObject("txtSetWorktype.TabIndex")));
			this.txtSetWorktype.Text = resources.GetString("txtSetWorktype.Text");
			this.txtSetWorktype.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtSetWorktype.TextAlign")));
			this.txtSetWorktype.Visible = ((bool)(resources.GetObject("txtSetWorktype.Visible")));
			this.txtSetWorktype.WordWrap = ((bool)(resources.GetObject("txtSetWorktype.WordWrap")));
			// 
			// lblWorktype
			// 
			this.lblWorktype.AccessibleDescription = resources.GetString("lblWorktype.AccessibleDescription");
			this.lblWorktype.AccessibleName = resources.GetString("lblWorktype.AccessibleName");
			this.lblWorktype.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblWorktype.Anchor")));
			this.lblWorktype.AutoSize = ((bool)(resources.GetObject("lblWorktype.AutoSize")));
			this.lblWorktype.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblWorktype.Dock")));
			this.lblWorktype.Enabled = ((bool)(resources.GetObject("lblWorktype.Enabled")));
			this.lblWorktype.Font = ((System.Drawing.Font)(resources.GetObject("lblWorktype.Font")));
			this.lblWorktype.Image = ((System.Drawing.Image)(resources.GetObject("lblWorktype.Image")));
			this.lblWorktype.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblWorktype.ImageAlign")));
			this.lblWorktype.ImageIndex = ((int)(resources.GetObject("lblWorktype.ImageIndex")));
			this.lblWorktype.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblWorktype.ImeMode")));
			this.lblWorktype.Location = ((System.Drawing.Point)(resources.GetObject("lblWorktype.Location")));
			this.lblWorktype.Name = "lblWorktype";
			this.lblWorktype.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblWorktype.RightToLeft")));
			this.lblWorktype.Size = ((System.Drawing.Size)(resources.GetObject("lblWorktype.Size")));
			this.lblWorktype.TabIndex = ((int)(resources.GetObject("lblWorktype.TabIndex")));
			this.lblWorktype.Text = resources.GetString("lblWorktype.Text");
			this.lblWorktype.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblWorktype.TextAlign")));
			this.lblWorktype.Visible = ((bool)(resources.GetObject("lblWorktype.Visible")));
			// 
			// lblSelectWorktype
			// 
			this.lblSelectWorktype.AccessibleDescription = resources.GetString("lblSelectWorktype.AccessibleDescription");
			this.lblSelectWorktype.AccessibleName = resources.GetString("lblSelectWorktype.AccessibleName");
			this.lblSelectWorktype.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSelectWorktype.Anchor")));
			this.lblSelectWorktype.AutoSize = ((bool)(resources.GetObject("lblSelectWorktype.AutoSize")));
			this.lblSelectWorktype.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSelectWorktype.Dock")));
			this.lblSelectWorktype.Enabled = ((bool)(resources.GetObject("lblSelectWorktype.Enabled")));
			this.lblSelectWorktype.Font = ((System.Drawing.Font)(resources.GetObject("lblSelectWorktype.Font")));
			this.lblSelectWorktype.Image = ((System.Drawing.Image)(resources.GetObject("lblSelectWorktype.Image")));
			this.lblSelectWorktype.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSelectWorktype.ImageAlign")));
			this.lblSelectWorktype.ImageIndex = ((int)(resources.GetObject("lblSelectWorktype.ImageIndex")));
			this.lblSelectWorktype.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSelectWorktype.ImeMode")));
			this.lblSelectWorktype.Location = ((System.Drawing.Point)(resources.GetObject("lblSelectWorktype.Location")));
			this.lblSelectWorktype.Name = "lblSelectWorktype";
			this.lblSelectWorktype.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSelectWorktype.RightToLeft")));
			this.lblSelectWorktype.Size = ((System.Drawing.Size)(resources.GetObject("lblSelectWorktype.Size")));
			this.lblSelectWorktype.TabIndex = ((int)(resources.GetObject("lblSelectWorktype.TabIndex")));
			this.lblSelectWorktype.Text = resources.GetString("lblSelectWorktype.Text");
			this.lblSelectWorktype.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSelectWorktype.TextAlign")));
			this.lblSelectWorktype.Visible = ((bool)(resources.GetObject("lblSelectWorktype.Visible")));
			// 
			// tpDPMWizardSetting
			// 
			this.tpDPMWizardSetting.AccessibleDescription = resources.GetString("tpDPMWizardSetting.AccessibleDescription");
			this.tpDPMWizardSetting.AccessibleName = resources.GetString("tpDPMWizardSetting.AccessibleName");
			this.tpDPMWizardSetting.AutoScroll = ((bool)(resources.GetObject("tpDPMWizardSetting.AutoScroll")));
			this.tpDPMWizardSetting.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tpDPMWizardSetting.AutoScrollMargin")));
			this.tpDPMWizardSetting.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tpDPMWizardSetting.AutoScrollMinSize")));
			this.tpDPMWizardSetting.Controls.Add(this.btnStartDPMWizard);
			this.tpDPMWizardSetting.Controls.Add(this.lblDPMWizardSetting);
			this.tpDPMWizardSetting.Enabled = ((bool)(resources.GetObject("tpDPMWizardSetting.Enabled")));
			this.tpDPMWizardSetting.Font = ((System.Drawing.Font)(resources.GetObject("tpDPMWizardSetting.Font")));
			this.tpDPMWizardSetting.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tpDPMWizardSetting.ImeMode")));
			this.tpDPMWizardSetting.Location = ((System.Drawing.Point)(resources.GetObject("tpDPMWizardSetting.Location")));
			this.tpDPMWizardSetting.Name = "tpDPMWizardSetting";
			this.tpDPMWizardSetting.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tpDPMWizardSetting.RightToLeft")));
			this.tpDPMWizardSetting.Size = ((System.Drawing.Size)(resources.GetObject("tpDPMWizardSetting.Size")));
			// 
			// btnStartDPMWizard
			// 
			this.btnStartDPMWizard.AccessibleDescription = resources.GetString("btnStartDPMWizard.AccessibleDescription");
			this.btnStartDPMWizard.AccessibleName = resources.GetString("btnStartDPMWizard.AccessibleName");
			this.btnStartDPMWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnStartDPMWizard.Anchor")));
			this.btnStartDPMWizard.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnStartDPMWizard.BackgroundImage")));
			this.btnStartDPMWizard.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnStartDPMWizard.Dock")));
			this.btnStartDPMWizard.Enabled = ((bool)(resources.GetObject("btnStartDPMWizard.Enabled")));
			this.btnStartDPMWizard.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnStartDPMWizard.FlatStyle")));
			this.btnStartDPMWizard.Font = ((System.Drawing.Font)(resources.GetObject("btnStartDPMWizard.Font")));
			this.btnStartDPMWizard.Image = ((System.Drawing.Image)(resources.GetObject("btnStartDPMWizard.Image")));
			this.btnStartDPMWizard.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnStartDPMWizard.ImageAlign")));
			this.btnStartDPMWizard.ImageIndex = ((int)(resources.GetObject("btnStartDPMWizard.ImageIndex")));
			this.btnStartDPMWizard.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnStartDPMWizard.ImeMode")));
			this.btnStartDPMWizard.Location = ((System.Drawing.Point)(resources.GetObject("btnStartDPMWizard.Location")));
			this.btnStartDPMWizard.Name = "btnStartDPMWizard";
			this.btnStartDPMWizard.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnStartDPMWizard.RightToLeft")));
			this.btnStartDPMWizard.Size = ((System.Drawing.Size)(resources.GetObject("btnStartDPMWizard.Size")));
			this.btnStartDPMWizard.TabIndex = ((int)(resources.GetObject("btnStartDPMWizard.TabIndex")));
			this.btnStartDPMWizard.Text = resources.GetString("btnStartDPMWizard.Text");
			this.btnStartDPMWizard.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnStartDPMWizard.TextAlign")));
			this.btnStartDPMWizard.Visible = ((bool)(resources.GetObject("btnStartDPMWizard.Visible")));
			this.btnStartDPMWizard.Click += new System.EventHandler(this.btnStartDPMWizard_Click);
			// 
			// lblDPMWizardSetting
			// 
			this.lblDPMWizardSetting.AccessibleDescription = resources.GetString("lblDPMWizardSetting.AccessibleDescription");
			this.lblDPMWizardSetting.AccessibleName = resources.GetString("lblDPMWizardSetting.AccessibleName");
			this.lblDPMWizardSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDPMWizardSetting.Anchor")));
			this.lblDPMWizardSetting.AutoSize = ((bool)(resources.GetObject("lblDPMWizardSetting.AutoSize")));
			this.lblDPMWizardSetting.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDPMWizardSetting.Dock")));
			this.lblDPMWizardSetting.Enabled = ((bool)(resources.GetObject("lblDPMWizardSetting.Enabled")));
			this.lblDPMWizardSetting.Font = ((System.Drawing.Font)(resources.GetObject("lblDPMWizardSetting.Font")));
			this.lblDPMWizardSetting.Image = ((System.Drawing.Image)(resources.GetObject("lblDPMWizardSetting.Image")));
			this.lblDPMWizardSetting.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDPMWizardSetting.ImageAlign")));
			this.lblDPMWizardSetting.ImageIndex = ((int)(resources.GetObject("lblDPMWizardSetting.ImageIndex")));
			this.lblDPMWizardSetting.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDPMWizardSetting.ImeMode")));
			this.lblDPMWizardSetting.Location = ((System.Drawing.Point)(resources.GetObject("lblDPMWizardSetting.Location")));
			this.lblDPMWizardSetting.Name = "lblDPMWizardSetting";
			this.lblDPMWizardSetting.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDPMWizardSetting.RightToLeft")));
			this.lblDPMWizardSetting.Size = ((System.Drawing.Size)(resources.GetObject("lblDPMWizardSetting.Size")));
			this.lblDPMWizardSetting.TabIndex = ((int)(resources.GetObject("lblDPMWizardSetting.TabIndex")));
			this.lblDPMWizardSetting.Text = resources.GetString("lblDPMWizardSetting.Text");
			this.lblDPMWizardSetting.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDPMWizardSetting.TextAlign")));
			this.lblDPMWizardSetting.Visible = ((bool)(resources.GetObject("lblDPMWizardSetting.Visible")));
			// 
			// tpNotification
			// 
			this.tpNotification.AccessibleDescription = resources.GetString("tpNotification.AccessibleDescription");
			this.tpNotification.AccessibleName = resources.GetString("tpNotification.AccessibleName");
			this.tpNotification.AutoScroll = ((bool)(resources.GetObject("tpNotification.AutoScroll")));
			this.tpNotification.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tpNotification.AutoScrollMargin")));
			this.tpNotification.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tpNotification.AutoScrollMinSize")));
			this.tpNotification.Controls.Add(this.grpRemindControls);
			this.tpNotification.Controls.Add(this.chkNotification);
			this.tpNotification.Controls.Add(this.lblNotification);
			this.tpNotification.Enabled = ((bool)(resources.GetObject("tpNotification.Enabled")));
			this.tpNotification.Font = ((System.Drawing.Font)(resources.GetObject("tpNotification.Font")));
			this.tpNotification.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tpNotification.ImeMode")));
			this.tpNotification.Location = ((System.Drawing.Point)(resources.GetObject("tpNotification.Location")));
			this.tpNotification.Name = "tpNotification";
			this.tpNotification.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tpNotification.RightToLeft")));
			this.tpNotification.Size = ((System.Drawing.Size)(resources.GetObject("tpNotification.Size")));
			// 
			// grpRemindControls
			// 
			this.grpRemindControls.AccessibleDescription = resources.GetString("grpRemindControls.AccessibleDescription");
			this.grpRemindControls.AccessibleName = resources.GetString("grpRemindControls.AccessibleName");
			this.grpRemindControls.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpRemindControls.Anchor")));
			this.grpRemindControls.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpRemindControls.BackgroundImage")));
			this.grpRemindControls.Controls.Add(this.numReminderInterval);
			this.grpRemindControls.Controls.Add(this.lblNotifMinReminderInterval);
			this.grpRemindControls.Controls.Add(this.lblNotifReminderInterval);
			this.grpRemindControls.Controls.Add(this.chkReminder);
			this.grpRemindControls.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpRemindControls.Dock")));
			this.grpRemindControls.Enabled = ((bool)(resources.GetObject("grpRemindControls.Enabled")));
			this.grpRemindControls.Font = ((System.Drawing.Font)(resources.GetObject("grpRemindControls.Font")));
			this.grpRemindControls.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpRemindControls.ImeMode")));
			this.grpRemindControls.Location = ((System.Drawing.Point)(resources.GetObject("grpRemindControls.Location")));
			this.grpRemindControls.Name = "grpRemindControls";
			this.grpRemindControls.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpRemindControls.RightToLeft")));
			this.grpRemindControls.Size = ((System.Drawing.Size)(resources.GetObject("grpRemindControls.Size")));
			this.grpRemindControls.TabIndex = ((int)(resources.GetObject("grpRemindControls.TabIndex")));
			this.grpRemindControls.TabStop = false;
			this.grpRemindControls.Text = resources.GetString("grpRemindControls.Text");
			this.grpRemindControls.Visible = ((bool)(resources.GetObject("grpRemindControls.Visible")));
			// 
			// numReminderInterval
			// 
			this.numReminderInterval.AccessibleDescription = resources.GetString("numReminderInterval.AccessibleDescription");
			this.numReminderInterval.AccessibleName = resources.GetString("numReminderInterval.AccessibleName");
			this.numReminderInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numReminderInterval.Anchor")));
			this.numReminderInterval.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numReminderInterval.BackgroundImage")));
			this.numReminderInterval.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numReminderInterval.Dock")));
			this.numReminderInterval.Enabled = ((bool)(resources.GetObject("numReminderInterval.Enabled")));
			this.numReminderInterval.Font = ((System.Drawing.Font)(resources.GetObject("numReminderInterval.Font")));
			this.numReminderInterval.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numReminderInterval.ImeMode")));
			this.numReminderInterval.Location = ((System.Drawing.Point)(resources.GetObject("numReminderInterval.Location")));
			this.numReminderInterval.MaxValue = ((object)(120));
			this.numReminderInterval.MinValue = ((object)(1));
			this.numReminderInterval.Name = "numReminderInterval";
			this.numReminderInterval.PromptChar = ' ';
			this.numReminderInterval.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numReminderInterval.RightToLeft")));
			this.numReminderInterval.Size = ((System.Drawing.Size)(resources.GetObject("numReminderInterval.Size")));
			this.numReminderInterval.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			this.numReminderInterval.TabIndex = ((int)(resources.GetObject("numReminderInterval.TabIndex")));
			this.numReminderInterval.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.Field;
			this.numReminderInterval.Value = 1;
			this.numReminderInterval.Visible = ((bool)(resources.GetObject("numReminderInterval.Visible")));
			// 
			// lblNotifMinReminderInterval
			// 
			this.lblNotifMinReminderInterval.AccessibleDescription = resources.GetString("lblNotifMinReminderInterval.AccessibleDescription");
			this.lblNotifMinReminderInterval.AccessibleName = resources.GetString("lblNotifMinReminderInterval.AccessibleName");
			this.lblNotifMinReminderInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblNotifMinReminderInterval.Anchor")));
			this.lblNotifMinReminderInterval.AutoSize = ((bool)(resources.GetObject("lblNotifMinReminderInterval.AutoSize")));
			this.lblNotifMinReminderInterval.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblNotifMinReminderInterval.Dock")));
			this.lblNotifMinReminderInterval.Enabled = ((bool)(resources.GetObject("lblNotifMinReminderInterval.Enabled")));
			this.lblNotifMinReminderInterval.Font = ((System.Drawing.Font)(resources.GetObject("lblNotifMinReminderInterval.Font")));
			this.lblNotifMinReminderInterval.Image = ((System.Drawing.Image)(resources.GetObject("lblNotifMinReminderInterval.Image")));
			this.lblNotifMinReminderInterval.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblNotifMinReminderInterval.ImageAlign")));
			this.lblNotifMinReminderInterval.ImageIndex = ((int)(resources.GetObject("lblNotifMinReminderInterval.ImageIndex")));
			this.lblNotifMinReminderInterval.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblNotifMinReminderInterval.ImeMode")));
			this.lblNotifMinReminderInterval.Location = ((System.Drawing.Point)(resources.GetObject("lblNotifMinReminderInterval.Location")));
			this.lblNotifMinReminderInterval.Name = "lblNotifMinReminderInterval";
			this.lblNotifMinReminderInterval.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblNotifMinReminderInterval.RightToLeft")));
			this.lblNotifMinReminderInterval.Size = ((System.Drawing.Size)(resources.GetObject("lblNotifMinReminderInterval.Size")));
			this.lblNotifMinReminderInterval.TabIndex = ((int)(resources.GetObject("lblNotifMinReminderInterval.TabIndex")));
			this.lblNotifMinReminderInterval.Text = resources.GetString("lblNotifMinReminderInterval.Text");
			this.lblNotifMinReminderInterval.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblNotifMinReminderInterval.TextAlign")));
			this.lblNotifMinReminderInterval.Visible = ((bool)(resources.GetObject("lblNotifMinReminderInterval.Visible")));
			// 
			// lblNotifReminderInterval
			// 
			this.lblNotifReminderInterval.AccessibleDescription = resources.GetString("lblNotifReminderInterval.AccessibleDescription");
			this.lblNotifReminderInterval.AccessibleName = resources.GetString("lblNotifReminderInterval.AccessibleName");
			this.lblNotifReminderInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblNotifReminderInterval.Anchor")));
			this.lblNotifReminderInterval.AutoSize = ((bool)(resources.GetObject("lblNotifReminderInterval.AutoSize")));
			this.lblNotifReminderInterval.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblNotifReminderInterval.Dock")));
			this.lblNotifReminderInterval.Enabled = ((bool)(resources.GetObject("lblNotifReminderInterval.Enabled")));
			this.lblNotifReminderInterval.Font = ((System.Drawing.Font)(resources.GetObject("lblNotifReminderInterval.Font")));
			this.lblNotifReminderInterval.Image = ((System.Drawing.Image)(resources.GetObject("lblNotifReminderInterval.Image")));
			this.lblNotifReminderInterval.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblNotifReminderInterval.ImageAlign")));
			this.lblNotifReminderInterval.ImageIndex = ((int)(resources.GetObject("lblNotifReminderInterval.ImageIndex")));
			this.lblNotifReminderInterval.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblNotifReminderInterval.ImeMode")));
			this.lblNotifReminderInterval.Location = ((System.Drawing.Point)(resources.GetObject("lblNotifReminderInterval.Location")));
			this.lblNotifReminderInterval.Name = "lblNotifReminderInterval";
			this.lblNotifReminderInterval.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblNotifReminderInterval.RightToLeft")));
			this.lblNotifReminderInterval.Size = ((System.Drawing.Size)(resources.GetObject("lblNotifReminderInterval.Size")));
			this.lblNotifReminderInterval.TabIndex = ((int)(resources.GetObject("lblNotifReminderInterval.TabIndex")));
			this.lblNotifReminderInterval.Text = resources.GetString("lblNotifReminderInterval.Text");
			this.lblNotifReminderInterval.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblNotifReminderInterval.TextAlign")));
			this.lblNotifReminderInterval.Visible = ((bool)(resources.GetObject("lblNotifReminderInterval.Visible")));
			// 
			// chkReminder
			// 
			this.chkReminder.AccessibleDescription = resources.GetString("chkReminder.AccessibleDescription");
			this.chkReminder.AccessibleName = resources.GetString("chkReminder.AccessibleName");
			this.chkReminder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkReminder.Anchor")));
			this.chkReminder.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkReminder.Appearance")));
			this.chkReminder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkReminder.BackgroundImage")));
			this.chkReminder.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkReminder.CheckAlign")));
			this.chkReminder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkReminder.Dock")));
			this.chkReminder.Enabled = ((bool)(resources.GetObject("chkReminder.Enabled")));
			this.chkReminder.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkReminder.FlatStyle")));
			this.chkReminder.Font = ((System.Drawing.Font)(resources.GetObject("chkReminder.Font")));
			this.chkReminder.Image = ((System.Drawing.Image)(resources.GetObject("chkReminder.Image")));
			this.chkReminder.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkReminder.ImageAlign")));
			this.chkReminder.ImageIndex = ((int)(resources.GetObject("chkReminder.ImageIndex")));
			this.chkReminder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkReminder.ImeMode")));
			this.chkReminder.Location = ((System.Drawing.Point)(resources.GetObject("chkReminder.Location")));
			this.chkReminder.Name = "chkReminder";
			this.chkReminder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkReminder.RightToLeft")));
			this.chkReminder.Size = ((System.Drawing.Size)(resources.GetObject("chkReminder.Size")));
			this.chkReminder.TabIndex = ((int)(resources.GetObject("chkReminder.TabIndex")));
			this.chkReminder.Text = resources.GetString("chkReminder.Text");
			this.chkReminder.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkReminder.TextAlign")));
			this.chkReminder.Visible = ((bool)(resources.GetObject("chkReminder.Visible")));
			// 
			// chkNotification
			// 
			this.chkNotification.AccessibleDescription = resources.GetString("chkNotification.AccessibleDescription");
			this.chkNotification.AccessibleName = resources.GetString("chkNotification.AccessibleName");
			this.chkNotification.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkNotification.Anchor")));
			this.chkNotification.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkNotification.Appearance")));
			this.chkNotification.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkNotification.BackgroundImage")));
			this.chkNotification.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkNotification.CheckAlign")));
			this.chkNotification.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkNotification.Dock")));
			this.chkNotification.Enabled = ((bool)(resources.GetObject("chkNotification.Enabled")));
			this.chkNotification.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkNotification.FlatStyle")));
			this.chkNotification.Font = ((System.Drawing.Font)(resources.GetObject("chkNotification.Font")));
			this.chkNotification.Image = ((System.Drawing.Image)(resources.GetObject("chkNotification.Image")));
			this.chkNotification.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkNotification.ImageAlign")));
			this.chkNotification.ImageIndex = ((int)(resources.GetObject("chkNotification.ImageIndex")));
			this.chkNotification.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkNotification.ImeMode")));
			this.chkNotification.Location = ((System.Drawing.Point)(resources.GetObject("chkNotification.Location")));
			this.chkNotification.Name = "chkNotification";
			this.chkNotification.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkNotification.RightToLeft")));
			this.chkNotification.Size = ((System.Drawing.Size)(resources.GetObject("chkNotification.Size")));
			this.chkNotification.TabIndex = ((int)(resources.GetObject("chkNotification.TabIndex")));
			this.chkNotification.Text = resources.GetString("chkNotification.Text");
			this.chkNotification.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkNotification.TextAlign")));
			this.chkNotification.Visible = ((bool)(resources.GetObject("chkNotification.Visible")));
			// 
			// lblNotification
			// 
			this.lblNotification.AccessibleDescription = resources.GetString("lblNotification.AccessibleDescription");
			this.lblNotification.AccessibleName = resources.GetString("lblNotification.AccessibleName");
			this.lblNotification.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblNotification.Anchor")));
			this.lblNotification.AutoSize = ((bool)(resources.GetObject("lblNotification.AutoSize")));
			this.lblNotification.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblNotification.Dock")));
			this.lblNotification.Enabled = ((bool)(resources.GetObject("lblNotification.Enabled")));
			this.lblNotification.Font = ((System.Drawing.Font)(resources.GetObject("lblNotification.Font")));
			this.lblNotification.Image = ((System.Drawing.Image)(resources.GetObject("lblNotification.Image")));
			this.lblNotification.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblNotification.ImageAlign")));
			this.lblNotification.ImageIndex = ((int)(resources.GetObject("lblNotification.ImageIndex")));
			this.lblNotification.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblNotification.ImeMode")));
			this.lblNotification.Location = ((System.Drawing.Point)(resources.GetObject("lblNotification.Location")));
			this.lblNotification.Name = "lblNotification";
			this.lblNotification.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblNotification.RightToLeft")));
			this.lblNotification.Size = ((System.Drawing.Size)(resources.GetObject("lblNotification.Size")));
			this.lblNotification.TabIndex = ((int)(resources.GetObject("lblNotification.TabIndex")));
			this.lblNotification.Text = resources.GetString("lblNotification.Text");
			this.lblNotification.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblNotification.TextAlign")));
			this.lblNotification.Visible = ((bool)(resources.GetObject("lblNotification.Visible")));
			// 
			// tpAdditionalInfos
			// 
			this.tpAdditionalInfos.AccessibleDescription = resources.GetString("tpAdditionalInfos.AccessibleDescription");
			this.tpAdditionalInfos.AccessibleName = resources.GetString("tpAdditionalInfos.AccessibleName");
			this.tpAdditionalInfos.AutoScroll = ((bool)(resources.GetObject("tpAdditionalInfos.AutoScroll")));
			this.tpAdditionalInfos.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tpAdditionalInfos.AutoScrollMargin")));
			this.tpAdditionalInfos.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tpAdditionalInfos.AutoScrollMinSize")));
			this.tpAdditionalInfos.Controls.Add(this.chkStartNewUserWizard);
			this.tpAdditionalInfos.Controls.Add(this.lblAdditionalInfos);
			this.tpAdditionalInfos.Enabled = ((bool)(resources.GetObject("tpAdditionalInfos.Enabled")));
			this.tpAdditionalInfos.Font = ((System.Drawing.Font)(resources.GetObject("tpAdditionalInfos.Font")));
			this.tpAdditionalInfos.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tpAdditionalInfos.ImeMode")));
			this.tpAdditionalInfos.Location = ((System.Drawing.Point)(resources.GetObject("tpAdditionalInfos.Location")));
			this.tpAdditionalInfos.Name = "tpAdditionalInfos";
			this.tpAdditionalInfos.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tpAdditionalInfos.RightToLeft")));
			this.tpAdditionalInfos.Size = ((System.Drawing.Size)(resources.GetObject("tpAdditionalInfos.Size")));
			// 
			// chkStartNewUserWizard
			// 
			this.chkStartNewUserWizard.AccessibleDescription = resources.GetString("chkStartNewUserWizard.AccessibleDescription");
			this.chkStartNewUserWizard.AccessibleName = resources.GetString("chkStartNewUserWizard.AccessibleName");
			this.chkStartNewUserWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkStartNewUserWizard.Anchor")));
			this.chkStartNewUserWizard.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkStartNewUserWizard.Appearance")));
			this.chkStartNewUserWizard.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkStartNewUserWizard.BackgroundImage")));
			this.chkStartNewUserWizard.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkStartNewUserWizard.CheckAlign")));
			this.chkStartNewUserWizard.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkStartNewUserWizard.Dock")));
			this.chkStartNewUserWizard.Enabled = ((bool)(resources.GetObject("chkStartNewUserWizard.Enabled")));
			this.chkStartNewUserWizard.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkStartNewUserWizard.FlatStyle")));
			this.chkStartNewUserWizard.Font = ((System.Drawing.Font)(resources.GetObject("chkStartNewUserWizard.Font")));
			this.chkStartNewUserWizard.Image = ((System.Drawing.Image)(resources.GetObject("chkStartNewUserWizard.Image")));
			this.chkStartNewUserWizard.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkStartNewUserWizard.ImageAlign")));
			this.chkStartNewUserWizard.ImageIndex = ((int)(resources.GetObject("chkStartNewUserWizard.ImageIndex")));
			this.chkStartNewUserWizard.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkStartNewUserWizard.ImeMode")));
			this.chkStartNewUserWizard.Location = ((System.Drawing.Point)(resources.GetObject("chkStartNewUserWizard.Location")));
			this.chkStartNewUserWizard.Name = "chkStartNewUserWizard";
			this.chkStartNewUserWizard.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkStartNewUserWizard.RightToLeft")));
			this.chkStartNewUserWizard.Size = ((System.Drawing.Size)(resources.GetObject("chkStartNewUserWizard.Size")));
			this.chkStartNewUserWizard.TabIndex = ((int)(resources.GetObject("chkStartNewUserWizard.TabIndex")));
			this.chkStartNewUserWizard.Text = resources.GetString("chkStartNewUserWizard.Text");
			this.chkStartNewUserWizard.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkStartNewUserWizard.TextAlign")));
			this.chkStartNewUserWizard.Visible = ((bool)(resources.GetObject("chkStartNewUserWizard.Visible")));
			// 
			// lblAdditionalInfos
			// 
			this.lblAdditionalInfos.AccessibleDescription = resources.GetString("lblAdditionalInfos.AccessibleDescription");
			this.lblAdditionalInfos.AccessibleName = resources.GetString("lblAdditionalInfos.AccessibleName");
			this.lblAdditionalInfos.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblAdditionalInfos.Anchor")));
			this.lblAdditionalInfos.AutoSize = ((bool)(resources.GetObject("lblAdditionalInfos.AutoSize")));
			this.lblAdditionalInfos.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblAdditionalInfos.Dock")));
			this.lblAdditionalInfos.Enabled = ((bool)(resources.GetObject("lblAdditionalInfos.Enabled")));
			this.lblAdditionalInfos.Font = ((System.Drawing.Font)(resources.GetObject("lblAdditionalInfos.Font")));
			this.lblAdditionalInfos.Image = ((System.Drawing.Image)(resources.GetObject("lblAdditionalInfos.Image")));
			this.lblAdditionalInfos.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAdditionalInfos.ImageAlign")));
			this.lblAdditionalInfos.ImageIndex = ((int)(resources.GetObject("lblAdditionalInfos.ImageIndex")));
			this.lblAdditionalInfos.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblAdditionalInfos.ImeMode")));
			this.lblAdditionalInfos.Location = ((System.Drawing.Point)(resources.GetObject("lblAdditionalInfos.Location")));
			this.lblAdditionalInfos.Name = "lblAdditionalInfos";
			this.lblAdditionalInfos.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblAdditionalInfos.RightToLeft")));
			this.lblAdditionalInfos.Size = ((System.Drawing.Size)(resources.GetObject("lblAdditionalInfos.Size")));
			this.lblAdditionalInfos.TabIndex = ((int)(resources.GetObject("lblAdditionalInfos.TabIndex")));
			this.lblAdditionalInfos.Text = resources.GetString("lblAdditionalInfos.Text");
			this.lblAdditionalInfos.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAdditionalInfos.TextAlign")));
			this.lblAdditionalInfos.Visible = ((bool)(resources.GetObject("lblAdditionalInfos.Visible")));
			// 
			// grpFrame
			// 
			this.grpFrame.AccessibleDescription = resources.GetString("grpFrame.AccessibleDescription");
			this.grpFrame.AccessibleName = resources.GetString("grpFrame.AccessibleName");
			this.grpFrame.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpFrame.Anchor")));
			this.grpFrame.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpFrame.BackgroundImage")));
			this.grpFrame.Controls.Add(this.tcWizardPages);
			this.grpFrame.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpFrame.Dock")));
			this.grpFrame.Enabled = ((bool)(resources.GetObject("grpFrame.Enabled")));
			this.grpFrame.Font = ((System.Drawing.Font)(resources.GetObject("grpFrame.Font")));
			this.grpFrame.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpFrame.ImeMode")));
			this.grpFrame.Location = ((System.Drawing.Point)(resources.GetObject("grpFrame.Location")));
			this.grpFrame.Name = "grpFrame";
			this.grpFrame.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpFrame.RightToLeft")));
			this.grpFrame.Size = ((System.Drawing.Size)(resources.GetObject("grpFrame.Size")));
			this.grpFrame.TabIndex = ((int)(resources.GetObject("grpFrame.TabIndex")));
			this.grpFrame.TabStop = false;
			this.grpFrame.Text = resources.GetString("grpFrame.Text");
			this.grpFrame.Visible = ((bool)(resources.GetObject("grpFrame.Visible")));
			// 
			// tcWizardPages
			// 
			this.tcWizardPages.AccessibleDescription = resources.GetString("tcWizardPages.AccessibleDescription");
			this.tcWizardPages.AccessibleName = resources.GetString("tcWizardPages.AccessibleName");
			this.tcWizardPages.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tcWizardPages.Anchor")));
			this.tcWizardPages.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tcWizardPages.BackgroundImage")));
			this.tcWizardPages.Controls.Add(this.ultraTabSharedControlsPage1);
			this.tcWizardPages.Controls.Add(this.tpWelcome);
			this.tcWizardPages.Controls.Add(this.tpUserName);
			this.tcWizardPages.Controls.Add(this.tpFolderSettings);
			this.tcWizardPages.Controls.Add(this.tpSelectWorktype);
			this.tcWizardPages.Controls.Add(this.tpDPMWizardSetting);
			this.tcWizardPages.Controls.Add(this.tpNotification);
			this.tcWizardPages.Controls.Add(this.tpAdditionalInfos);
			this.tcWizardPages.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tcWizardPages.Dock")));
			this.tcWizardPages.Enabled = ((bool)(resources.GetObject("tcWizardPages.Enabled")));
			this.tcWizardPages.Font = ((System.Drawing.Font)(resources.GetObject("tcWizardPages.Font")));
			this.tcWizardPages.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tcWizardPages.ImeMode")));
			this.tcWizardPages.Location = ((System.Drawing.Point)(resources.GetObject("tcWizardPages.Location")));
			this.tcWizardPages.Name = "tcWizardPages";
			this.tcWizardPages.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tcWizardPages.RightToLeft")));
			this.tcWizardPages.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.tcWizardPages.Size = ((System.Drawing.Size)(resources.GetObject("tcWizardPages.Size")));
			this.tcWizardPages.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2002Dockable;
			this.tcWizardPages.TabIndex = ((int)(resources.GetObject("tcWizardPages.TabIndex")));
			ultraTab1.Key = "tpWelcome";
			ultraTab1.TabPage = this.tpWelcome;
			ultraTab1.Text = resources.GetString("ultraTab1.Text");
			ultraTab1.ToolTipText = resources.GetString("ultraTab1.ToolTipText");
			ultraTab2.Key = "tpUserName";
			ultraTab2.TabPage = this.tpUserName;
			ultraTab2.Text = resources.GetString("ultraTab2.Text");
			ultraTab2.ToolTipText = resources.GetString("ultraTab2.ToolTipText");
			ultraTab3.Key = "tpFolderSettings";
			ultraTab3.TabPage = this.tpFolderSettings;
			ultraTab3.Text = resources.GetString("ultraTab3.Text");
			ultraTab3.ToolTipText = resources.GetString("ultraTab3.ToolTipText");
			ultraTab4.Key = "tpSelectWorktype";
			ultraTab4.TabPage = this.tpSelectWorktype;
			ultraTab4.Text = resources.GetString("ultraTab4.Text");
			ultraTab4.ToolTipText = resources.GetString("ultraTab4.ToolTipText");
			ultraTab5.Key = "tpDPMWizardSetting";
			ultraTab5.TabPage = this.tpDPMWizardSetting;
			ultraTab5.Text = resources.GetString("ultraTab5.Text");
			ultraTab5.ToolTipText = resources.GetString("ultraTab5.ToolTipText");
			ultraTab6.Key = "tpNotification";
			ultraTab6.TabPage = this.tpNotification;
			ultraTab6.Text = resources.GetString("ultraTab6.Text");
			ultraTab6.ToolTipText = resources.GetString("ultraTab6.ToolTipText");
			ultraTab7.Key = "tpAdditionalInfos";
			ultraTab7.TabPage = this.tpAdditionalInfos;
			ultraTab7.Text = resources.GetString("ultraTab7.Text");
			ultraTab7.ToolTipText = resources.GetString("ultraTab7.ToolTipText");
			this.tcWizardPages.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																									ultraTab1,
																									ultraTab2,
																									ultraTab3,
																									ultraTab4,
																									ultraTab5,
																									ultraTab6,
																									ultraTab7});
			this.tcWizardPages.Visible = ((bool)(resources.GetObject("tcWizardPages.Visible")));
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.AccessibleDescription = resources.GetString("ultraTabSharedControlsPage1.AccessibleDescription");
			this.ultraTabSharedControlsPage1.AccessibleName = resources.GetString("ultraTabSharedControlsPage1.AccessibleName");
			this.ultraTabSharedControlsPage1.AutoScroll = ((bool)(resources.GetObject("ultraTabSharedControlsPage1.AutoScroll")));
			this.ultraTabSharedControlsPage1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ultraTabSharedControlsPage1.AutoScrollMargin")));
			this.ultraTabSharedControlsPage1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ultraTabSharedControlsPage1.AutoScrollMinSize")));
			this.ultraTabSharedControlsPage1.Font = ((System.Drawing.Font)(resources.GetObject("ultraTabSharedControlsPage1.Font")));
			this.ultraTabSharedControlsPage1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ultraTabSharedControlsPage1.ImeMode")));
			this.ultraTabSharedControlsPage1.Location = ((System.Drawing.Point)(resources.GetObject("ultraTabSharedControlsPage1.Location")));
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ultraTabSharedControlsPage1.RightToLeft")));
			this.ultraTabSharedControlsPage1.Size = ((System.Drawing.Size)(resources.GetObject("ultraTabSharedControlsPage1.Size")));
			// 
			// NewUserWizard
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.grpFrame);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "NewUserWizard";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.NewUserWizard_Load);
			this.Controls.SetChildIndex(this.panAll, 0);
			this.Controls.SetChildIndex(this.grpFrame, 0);
			this.tpWelcome.ResumeLayout(false);
			this.tpUserName.ResumeLayout(false);
			this.tpFolderSettings.ResumeLayout(false);
			this.grpFolders.ResumeLayout(false);
			this.tpSelectWorktype.ResumeLayout(false);
			this.tpDPMWizardSetting.ResumeLayout(false);
			this.tpNotification.ResumeLayout(false);
			this.grpRemindControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numReminderInterval)).EndInit();
			this.tpAdditionalInfos.ResumeLayout(false);
			this.grpFrame.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tcWizardPages)).EndInit();
			this.tcWizardPages.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
