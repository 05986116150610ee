// Stand-in for the UICommon settings library (UICommon.Controls.SettingsClasses), written from this
// program's calls: the event arguments and delegates the settings dialog (FrmPreferences) and the
// settings panel raise for the program to handle.
using System;
using Zentevik.GALNENIA.SpeechExec.UICommon.Delivery;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses
{
	#region delegates

	/// <summary>Asks the program for a destination folder.</summary>
	public delegate void BrowseForFolderEventHandler(BrowseForFolderEventArgs e);
	/// <summary>Recorder (DPM) configuration request.</summary>
	public delegate void DPMRelatedConfigurationEventHandler(DPMRelatedConfigurationEventArgs e);
	/// <summary>Edit the visibility and order of the dictation properties.</summary>
	public delegate void EditDictationPropertiesVisibilityAndOrderEventHandler(EditDictationPropertiesVisibilityAndOrderEventArgs e);
	/// <summary>Edit the contents of a mail.</summary>
	public delegate void EditEmailContentsEventHandler(EditEmailContentsEventArgs e);
	/// <summary>Choose and order dictation properties.</summary>
	public delegate void RequestDictationPropertiesEventHandler(RequestDictationPropertiesEventArgs e);
	/// <summary>Choose the dictation properties a file name is built from.</summary>
	public delegate void EditRenameByDictationPropertiesEventHandler(EditRenameByDictationPropertiesEventArgs e);
	/// <summary>Edit the default dictation properties of an author profile.</summary>
	public delegate void EditUserDefaultDictationPropertiesEventHandler(EditUserDefaultDictationPropertiesEventArgs e);
	/// <summary>The master password changed; offers it to the active author profile.</summary>
	public delegate void MasterPassword2AuthorProfileEventHandler(AuthorProfile prof, string newPassword);
	/// <summary>Purge now with the given number of days.</summary>
	public delegate void PurgeEventHandler(int days);
	/// <summary>SpeechMike configuration request.</summary>
	public delegate void SpeechMikeRelatedConfigurationEventHandler(SpeechMikeRelatedConfigurationEventArgs e);

	#endregion

	#region enums

	/// <summary>Start page of the recorder's advanced settings dialog.</summary>
	public enum DPMAdvancedSettingsPage
	{
		None,
		Common,
		DownloadConfiguration,
		DownloadingSettings,
		UnattendedDeliverySettings
	}

	/// <summary>Kind of recorder configuration asked for.</summary>
	public enum DPMRelatedConfigurationTypeEnum
	{
		ConfigWizardRequest,
		AdvancedSettingsRequest,
		DownloadSettingsFromDevice,
		UploadSettingsToDevice,
		ImportDPMConfig,
		ExportDPMConfig
	}

	/// <summary>Kind of SpeechMike configuration asked for.</summary>
	public enum SpeechMikeRelatedConfigurationTypeEnum
	{
		ShowConfigWizard,
		ResetDevice
	}

	#endregion

	#region event args

	/// <summary>Arguments of BrowseForFolderEventHandler.</summary>
	public class BrowseForFolderEventArgs : EventArgs
	{
		private bool m_bCancel = true;
		private string m_sNewFolderPath = "";
		private string m_sNewFolderDisplayedText = "";

		public bool Cancel { get { return m_bCancel; } set { m_bCancel = value; } }
		public string NewFolderPath { get { return m_sNewFolderPath; } set { m_sNewFolderPath = value; } }
		public string NewFolderDisplayedText { get { return m_sNewFolderDisplayedText; } set { m_sNewFolderDisplayedText = value; } }
	}

	/// <summary>Arguments of DPMRelatedConfigurationEventHandler.</summary>
	public class DPMRelatedConfigurationEventArgs : EventArgs
	{
		private DPMRelatedConfigurationTypeEnum m_configType;
		private DPMAdvancedSettingsPage m_page;
		private bool m_bNeedConnectedDevice;

		public DPMRelatedConfigurationEventArgs(DPMRelatedConfigurationTypeEnum configType, DPMAdvancedSettingsPage page, bool bNeedConnectedDevice)
		{
			m_configType = configType;
			m_page = page;
			m_bNeedConnectedDevice = bNeedConnectedDevice;
		}

		public DPMRelatedConfigurationTypeEnum ConfigType { get { return m_configType; } }
		public DPMAdvancedSettingsPage AdvancedSettingsPage { get { return m_page; } }
		public bool NeedConnectedDevice { get { return m_bNeedConnectedDevice; } }
	}

	/// <summary>Arguments of EditDictationPropertiesVisibilityAndOrderEventHandler (no data).</summary>
	public class EditDictationPropertiesVisibilityAndOrderEventArgs : EventArgs
	{
		private bool m_bCancel;
		public bool Cancel { get { return m_bCancel; } set { m_bCancel = value; } }
	}

	/// <summary>Arguments of EditEmailContentsEventHandler.</summary>
	public class EditEmailContentsEventArgs : EventArgs
	{
		private DeliveryProfileBase m_activeMailProfile;
		private string m_sActiveMailProfileName;
		private bool m_bQuickSend;
		private string m_sMailContentsXML;
		private bool m_bAlwaysDisplayMailDialog;
		private bool m_bCancel;

		public EditEmailContentsEventArgs(DeliveryProfileBase activeMailProfile, string sActiveMailProfileName, bool bQuickSend, string sMailContentsXML, bool bAlwaysDisplayMailDialog)
		{
			m_activeMailProfile = activeMailProfile;
			m_sActiveMailProfileName = sActiveMailProfileName;
			m_bQuickSend = bQuickSend;
			m_sMailContentsXML = sMailContentsXML;
			m_bAlwaysDisplayMailDialog = bAlwaysDisplayMailDialog;
		}

		public DeliveryProfileBase ActiveMailProfile { get { return m_activeMailProfile; } }
		public string ActiveMailProfileName { get { return m_sActiveMailProfileName; } }
		public bool QuickSend { get { return m_bQuickSend; } }
		public string MailContentsXML { get { return m_sMailContentsXML; } set { m_sMailContentsXML = value; } }
		public bool AlwaysDisplayMailDialog { get { return m_bAlwaysDisplayMailDialog; } set { m_bAlwaysDisplayMailDialog = value; } }
		public bool Cancel { get { return m_bCancel; } set { m_bCancel = value; } }
	}

	/// <summary>Arguments of RequestDictationPropertiesEventHandler: a comma-separated list of property IDs, in and out.</summary>
	public class RequestDictationPropertiesEventArgs : EventArgs
	{
		private string m_sDictPropIDs;
		private bool m_bCancel;

		public RequestDictationPropertiesEventArgs(string sDictPropIDs)
		{
			m_sDictPropIDs = sDictPropIDs == null ? "" : sDictPropIDs;
		}

		public string DictPropIDs { get { return m_sDictPropIDs; } set { m_sDictPropIDs = value; } }
		public bool Cancel { get { return m_bCancel; } set { m_bCancel = value; } }
	}

	/// <summary>Arguments of EditRenameByDictationPropertiesEventHandler: property IDs plus the separator.</summary>
	public class EditRenameByDictationPropertiesEventArgs : RequestDictationPropertiesEventArgs
	{
		private bool m_bNeedSeparator;
		private string m_sSeparator;

		public EditRenameByDictationPropertiesEventArgs(string sDictPropIDs, bool bNeedSeparator, string sSeparator)
			: base(sDictPropIDs)
		{
			m_bNeedSeparator = bNeedSeparator;
			m_sSeparator = sSeparator == null ? "" : sSeparator;
		}

		public bool NeedSeparator { get { return m_bNeedSeparator; } }
		public string Separator { get { return m_sSeparator; } set { m_sSeparator = value; } }
	}

	/// <summary>Arguments of EditUserDefaultDictationPropertiesEventHandler: the author's default
	/// dictation properties as base64 of the Unicode dictation XML.</summary>
	public class EditUserDefaultDictationPropertiesEventArgs : EventArgs
	{
		private string m_sAuthorProfileName;
		private string m_sBase64String;
		private bool m_bCancel;

		public EditUserDefaultDictationPropertiesEventArgs(string sAuthorProfileName, string sBase64String)
		{
			m_sAuthorProfileName = sAuthorProfileName;
			m_sBase64String = sBase64String == null ? "" : sBase64String;
		}

		public string AuthorProfileName { get { return m_sAuthorProfileName; } }
		public string Base64String { get { return m_sBase64String; } set { m_sBase64String = value; } }
		public bool Cancel { get { return m_bCancel; } set { m_bCancel = value; } }
	}

	/// <summary>Arguments of SpeechMikeRelatedConfigurationEventHandler.</summary>
	public class SpeechMikeRelatedConfigurationEventArgs : EventArgs
	{
		private SpeechMikeRelatedConfigurationTypeEnum m_configType;

		public SpeechMikeRelatedConfigurationEventArgs(SpeechMikeRelatedConfigurationTypeEnum configType)
		{
			m_configType = configType;
		}

		public SpeechMikeRelatedConfigurationTypeEnum ConfigType { get { return m_configType; } }
	}

	#endregion

	/// <summary>Entry of a check list of dictation properties: ID and caption.</summary>
	public class VisPropCheckItem
	{
		private string m_sUniqueID;
		private string m_sCaption;

		public VisPropCheckItem(string sUniqueID, string sCaption)
		{
			m_sUniqueID = sUniqueID;
			m_sCaption = sCaption;
		}

		public string UniqueID { get { return m_sUniqueID; } }
		public string Caption { get { return m_sCaption; } }

		public override string ToString()
		{
			return m_sCaption;
		}
	}
}
