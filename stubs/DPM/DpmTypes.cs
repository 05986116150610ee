// Stand-in for the DPM (digital pocket memo) library's small types, written from this program's calls:
// the download filter, the device events, the settings dialog arguments and the device type lists.
using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.Delivery;

namespace Zentevik.GALNENIA.SpeechExec.DPM
{
	/// <summary>
	/// Which dictations of the recorder are downloaded automatically.
	/// </summary>
	public enum enDownloadFilter
	{
		All,
		AllExceptAdHoc,
		EOL_Files,
		Session_Files
	}

	/// <summary>A barcode was scanned with the recorder.</summary>
	public delegate void BarcodeStringScannedEvent(long id, string barcode);

	/// <summary>The recorder was connected and its drive is ready.</summary>
	public delegate void DeviceReadyEvent(long id, enDiskInfo diskInfo);

	/// <summary>The recorder was disconnected.</summary>
	public delegate void DeviceDisconnectedEvent(long id);

	/// <summary>The settings dialog asks the program to accept a new encryption setting.</summary>
	public delegate bool AcceptEncryptionSettingEventHandler(enEncryptionType encType, string authorProfileName);

	/// <summary>The keywords were transferred to the recorder (or the transfer failed).</summary>
	public delegate void TransferKeywordsEventHandler(bool success);

	/// <summary>The settings dialog asks whether unaccepted encryption changes may be dropped; true keeps the dialog open.</summary>
	public delegate bool DiscardEncryptionChangesEventHandler();

	/// <summary>The settings dialog asks whether settings of another device type may be sent; true cancels.</summary>
	public delegate bool DiscardTransferSettingsEventHandler(enDpmDeviceType deviceType);

	/// <summary>
	/// Arguments of the recorder settings dialog and wizard.
	/// </summary>
	public class DpmSettingsDialogArgs
	{
		/// <summary>Arguments for the wizard.</summary>
		public DpmSettingsDialogArgs(Form owner, enDpmDeviceType deviceType, bool bDssProMode)
			: this(owner, deviceType, bDssProMode, null, DPMAdvancedSettingsPage.None)
		{
		}

		/// <summary>Arguments for the settings dialog.</summary>
		public DpmSettingsDialogArgs(Form owner, enDpmDeviceType deviceType, bool bDssProMode, ProfileCollection authorProfiles, DPMAdvancedSettingsPage startPage)
		{
			m_owner				=	owner;
			m_deviceType		=	deviceType;
			m_bDssProMode		=	bDssProMode;
			m_authorProfiles	=	authorProfiles;
		}

		/// <summary>Owner window of the dialog.</summary>
		public Form Owner { get { return m_owner; } }

		/// <summary>Device type whose settings are edited.</summary>
		public enDpmDeviceType DeviceType { get { return m_deviceType; } }

		/// <summary>DSS Pro mode of the program.</summary>
		public bool DssProMode { get { return m_bDssProMode; } }

		/// <summary>Author profiles offered for the author encryption key (may be null).</summary>
		public ProfileCollection AuthorProfiles { get { return m_authorProfiles; } }

		private Form						m_owner;
		private enDpmDeviceType				m_deviceType;
		private bool						m_bDssProMode;
		private ProfileCollection			m_authorProfiles;
	}

	/// <summary>
	/// Display texts of the device types.
	/// </summary>
	public static class DPMDeviceTypeEnum
	{
		/// <summary>Display text of a device type.</summary>
		public static string getItemText(enDpmDeviceType deviceType)
		{
			switch (deviceType)
			{
				case enDpmDeviceType.enDpmDeviceType_D2NuanceSlide:	return "Digital Pocket Memo (Nuance, slide switch)";
				case enDpmDeviceType.enDpmDeviceType_D2NuanceClick:	return "Digital Pocket Memo (Nuance, push button)";
				case enDpmDeviceType.enDpmDeviceType_D2AfricaSlide:	return "Digital Pocket Memo (Africa, slide switch)";
				case enDpmDeviceType.DigitalRecorder_ERU:			return "Digital Recorder";
				case enDpmDeviceType.DigitalRecorder_ERU_PRO:		return "Digital Recorder Pro";
				case enDpmDeviceType.PocketMemo:					return "Pocket Memo";
				case enDpmDeviceType.SmartPocketMemo200:			return "Smart Pocket Memo 200";
				case enDpmDeviceType.ePCDTS:						return "Pocket Memo DTS";
				case enDpmDeviceType.ePCDTS3:						return "Pocket Memo DTS 3";
				case enDpmDeviceType.ePCDTS4:						return "Pocket Memo DTS 4";
				case enDpmDeviceType.eZentevikPCDTSLFH0388:			return "Pocket Memo LFH0388";
				case enDpmDeviceType.eZentevikPCDTSLFH2308:			return "Pocket Memo LFH2308";
			}
			return deviceType.ToString();
		}
	}

	/// <summary>
	/// The device types as enum values for choice lists.
	/// </summary>
	public static class DPMDeviceTypeEnumItems
	{
		/// <summary>All device types; the array is shared, so callers clone it.</summary>
		public static EnumValue[] AllAsEnumValues
		{
			get
			{
				if (m_arrAll == null)
				{
					Array		arrTypes	=	Enum.GetValues(typeof(enDpmDeviceType));
					EnumValue[]	arrValues	=	new EnumValue[arrTypes.Length];
					for (int i = 0; i < arrTypes.Length; i++)
					{
						enDpmDeviceType	devType	=	(enDpmDeviceType)arrTypes.GetValue(i);
						arrValues[i]	=	new EnumValue((int)devType, DPMDeviceTypeEnum.getItemText(devType));
					}
					m_arrAll	=	arrValues;
				}
				return m_arrAll;
			}
		}

		private static EnumValue[]	m_arrAll	=	null;
	}
}
