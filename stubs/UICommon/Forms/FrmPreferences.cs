// Stand-in for the UICommon forms library (UICommon.Forms.FrmPreferences), written from this
// program's calls: the user's settings dialog (a SettingsPanel with OK, Cancel and Apply).
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// The settings dialog. It edits the UserSettings object given in SettingsObject; OK and
	/// Apply write the edited values into it (the caller saves it), Apply raises ApplyClicked.
	/// The requests of the settings pages are raised as this dialog's events.
	/// </summary>
	public class FrmPreferences : FrmDialogBase
	{
		private SettingsPanel m_panel;
		private Button m_btnApply;

		/// <summary>Raised by Apply (sender: the dialog) after the values went into the settings object.</summary>
		public event EventHandler ApplyClicked;

		public FrmPreferences()
		{
			Text = "Settings";
			FormBorderStyle = FormBorderStyle.Sizable;
			ClientSize = new Size(760, 520);
			m_panel = new SettingsPanel();
			m_panel.Dock = DockStyle.Fill;
			m_panel.WorkingStyle = SettingsWorkingStyleEnum.UserSettings;
			ContentPanel.Controls.Add(m_panel);
			m_btnApply = addButtonLeftOfOK("Apply", new EventHandler(onApply));
			m_panel.SettingsChanged += delegate { m_btnApply.Enabled = true; };
		}

		#region properties

		public UserSettings.UserSettings SettingsObject
		{
			get { return m_panel.SettingsObject as UserSettings.UserSettings; }
			set { m_panel.SettingsObject = value; }
		}

		public bool DPMConfigLocked { set { m_panel.DPMConfigLocked = value; } }
		public bool FolderConfigLocked { set { m_panel.FolderConfigLocked = value; m_panel.transferSettingsToControls(); } }
		public WorklistAppType AppType { set { m_panel.AppType = value; } }
		public enWorklistUserRoleEnum UserRole { set { m_panel.UserRole = value; } }
		public string[] DialupProfiles { set { m_panel.DialupProfiles = value; } }
		public string ActiveAuthorProfileText { set { m_panel.ActiveAuthorProfileText = value; } }
		public bool PurgeNowVisible { set { m_panel.PurgeNowVisible = value; m_panel.transferSettingsToControls(); } }
		public bool ApplyButtonEnabled { get { return m_btnApply.Enabled; } set { m_btnApply.Enabled = value; } }

		public void selectDPMNodeAtNextShow() { m_panel.SelectedTreeNodeKey = SettingsPanel.TreeNodeKeysEnum.DPM_ROOT.ToString(); }
		public void selectFoldersNodeAtNextShow() { m_panel.SelectedTreeNodeKey = SettingsPanel.TreeNodeKeysEnum.FOLDER_ROOT.ToString(); }

		#endregion

		#region events of the settings pages

		public event EditProfileEventHandler EditDeliveryProfile { add { m_panel.EditDeliveryProfile += value; } remove { m_panel.EditDeliveryProfile -= value; } }
		public event EditEmailContentsEventHandler EditEmailContents { add { m_panel.EditEmailContents += value; } remove { m_panel.EditEmailContents -= value; } }
		public event PurgeEventHandler PurgeNowButtonClicked { add { m_panel.PurgeNowButtonClicked += value; } remove { m_panel.PurgeNowButtonClicked -= value; } }
		public event EditUserDefaultDictationPropertiesEventHandler EditUserDefaultDictationProperties { add { m_panel.EditUserDefaultDictationProperties += value; } remove { m_panel.EditUserDefaultDictationProperties -= value; } }
		public event RequestDictationPropertiesEventHandler EditPlayRecUserLabels { add { m_panel.EditPlayRecUserLabels += value; } remove { m_panel.EditPlayRecUserLabels -= value; } }
		public event EditRenameByDictationPropertiesEventHandler EditRenameByDictationProperties { add { m_panel.EditRenameByDictationProperties += value; } remove { m_panel.EditRenameByDictationProperties -= value; } }
		public event RequestDictationPropertiesEventHandler EditCreateFinishedSubfolderPropertiesIDs { add { m_panel.EditCreateFinishedSubfolderPropertiesIDs += value; } remove { m_panel.EditCreateFinishedSubfolderPropertiesIDs -= value; } }
		public event RequestDictationPropertiesEventHandler EditBarcodeTargetPropertiesIDs { add { m_panel.EditBarcodeTargetPropertiesIDs += value; } remove { m_panel.EditBarcodeTargetPropertiesIDs -= value; } }
		public event EditDictationPropertiesVisibilityAndOrderEventHandler EditDictationPropertiesVisibilityAndOrder { add { m_panel.EditDictationPropertiesVisibilityAndOrder += value; } remove { m_panel.EditDictationPropertiesVisibilityAndOrder -= value; } }
		public event DPMRelatedConfigurationEventHandler DPMRelatedConfiguration { add { m_panel.DPMRelatedConfiguration += value; } remove { m_panel.DPMRelatedConfiguration -= value; } }
		public event MasterPassword2AuthorProfileEventHandler MasterPasswordChanged { add { m_panel.MasterPasswordChanged += value; } remove { m_panel.MasterPasswordChanged -= value; } }
		public event SpeechMikeRelatedConfigurationEventHandler SpeechMikeRelatedConfiguration { add { m_panel.SpeechMikeRelatedConfiguration += value; } remove { m_panel.SpeechMikeRelatedConfiguration -= value; } }
		public event EventHandler CheckDPMUpdateNowButtonClicked { add { m_panel.CheckDPMUpdateNowButtonClicked += value; } remove { m_panel.CheckDPMUpdateNowButtonClicked -= value; } }
		public event EventHandler CheckSpeechExecUpdateNowButtonClicked { add { m_panel.CheckSpeechExecUpdateNowButtonClicked += value; } remove { m_panel.CheckSpeechExecUpdateNowButtonClicked -= value; } }
		public event EventHandler ConfigureDPMPinCodeButtonClicked { add { m_panel.ConfigureDPMPinCodeButtonClicked += value; } remove { m_panel.ConfigureDPMPinCodeButtonClicked -= value; } }
		public event EventHandler ConfigureDPMPukCodeButtonClicked { add { m_panel.ConfigureDPMPukCodeButtonClicked += value; } remove { m_panel.ConfigureDPMPukCodeButtonClicked -= value; } }

		#endregion

		#region OK / Apply

		private bool takeOver()
		{
			if (!m_panel.ValidateNotTransferredFolderSettings())
				return false;
			m_panel.transferSettingsFromControls();
			return true;
		}

		protected override bool onOKClicking()
		{
			return takeOver();
		}

		private void onApply(object sender, EventArgs e)
		{
			if (!takeOver())
				return;
			if (ApplyClicked != null)
				ApplyClicked(this, EventArgs.Empty);
			// the values are taken over: the pages show the settings object again
			m_panel.transferSettingsToControls();
		}

		#endregion
	}
}
