// Stand-in for the DPM (digital pocket memo) library's device handler, written from this program's calls.
// The recorder is a device, so this is a plain stand-in: the recorder's drive is a folder named by the
// appSettings key "DPM.DrivePath" (default: <local application data>/zentevik/speechexec/dpm). While that
// folder exists the recorder counts as connected; DeviceReady/DeviceDisconnected are raised when it appears
// or goes (polled once a second; raised on the thread that called Initialize, the program's UI thread).
// The device's own state (settings, clock sync, PIN/PUK/encryption key hashes, LED symbol, firmware version)
// is kept in DPM_DEVICE.INI in that folder. Barcodes are never scanned.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Delivery;

namespace Zentevik.GALNENIA.SpeechExec.DPM
{
	/// <summary>
	/// Connects the program to the recorder: detection, settings, security and LED symbols.
	/// </summary>
	public class DpmHandler
	{
		#region Constants

		/// <summary>File in the recorder folder that holds the device's own state.</summary>
		private const string	DEVICE_FILE_NAME		=	"DPM_DEVICE.INI";
		private const string	SECT_DEVICE				=	"Device";
		private const string	SECT_SECURITY			=	"Security";
		private const int		POLL_INTERVAL_MS		=	1000;
		internal const int		PIN_ATTEMPTS			=	10;
		private const long		DEVICE_ID				=	1;

		#endregion

		#region Events

		/// <summary>A barcode was scanned (never raised: this stand-in has no scanner).</summary>
		public event BarcodeStringScannedEvent		BarcodeStringScanned;
		/// <summary>The recorder folder appeared.</summary>
		public event DeviceReadyEvent				DeviceReady;
		/// <summary>The recorder folder went away.</summary>
		public event DeviceDisconnectedEvent		DeviceDisconnected;

		/// <summary>PIN button of the settings dialog.</summary>
		public event EventHandler								ConfigurePINCodeButtonClicked;
		/// <summary>PUK button of the settings dialog.</summary>
		public event EventHandler								ConfigurePUKCodeButtonClicked;
		/// <summary>Encryption button of the settings dialog.</summary>
		public event AcceptEncryptionSettingEventHandler		AcceptEncryptionSettingButtonClicked;
		/// <summary>Keyword transfer button of the settings dialog.</summary>
		public event TransferKeywordsEventHandler				TransferKeywordsButtonClicked;
		/// <summary>Asked when the dialog is closed with an unaccepted encryption change.</summary>
		public event DiscardEncryptionChangesEventHandler		DiscardEncryptionChanges;
		/// <summary>Asked when settings of another device type are to be sent to the device.</summary>
		public event DiscardTransferSettingsEventHandler		DiscardTransferSettingsToDifferentDeviceType;

		#endregion

		#region Lifecycle

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DpmHandler()
		{
			m_settings	=	createDefaultSettings(enDpmDeviceType.PocketMemo, "", "");
		}

		/// <summary>
		/// Starts watching the recorder folder.
		/// </summary>
		public void Initialize(string defaultAuthorUsageText, string authorKeyword)
		{
			m_settings			=	createDefaultSettings(m_settings.DeviceType, defaultAuthorUsageText, authorKeyword);
			m_sDrivePath		=	determineDrivePath();
			m_uiThreadControl	=	new Control();
			IntPtr	hCreated	=	m_uiThreadControl.Handle;
			m_timPoll			=	new System.Threading.Timer(new TimerCallback(this.onPoll), null, POLL_INTERVAL_MS, POLL_INTERVAL_MS);
		}

		/// <summary>
		/// Stops watching the recorder folder.
		/// </summary>
		public void Deinitialize()
		{
			if (m_timPoll != null)
			{
				m_timPoll.Dispose();
				m_timPoll	=	null;
			}
		}

		#endregion

		#region State

		/// <summary>The recorder is connected and its drive can be used.</summary>
		public bool IsReady { get { return IsConnected; } }

		/// <summary>The recorder is connected.</summary>
		public bool IsConnected { get { lock (m_lock) { return m_bConnected; } } }

		/// <summary>The recorder's drive (its folder with a trailing separator), "" when not connected.</summary>
		public string DriveLetter
		{
			get
			{
				if (!IsConnected)
				{
					return "";
				}
				string	sPath	=	m_sDrivePath;
				return sPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? sPath : sPath + Path.DirectorySeparatorChar;
			}
		}

		/// <summary>Firmware version reported by the device.</summary>
		public string FirmwareVersion { get { return readDevice().getValue(SECT_DEVICE, "FirmwareVersion", ""); } }

		/// <summary>Firmware build number reported by the device.</summary>
		public string FirmwareBuildNumber { get { return readDevice().getValue(SECT_DEVICE, "FirmwareBuildNumber", ""); } }

		/// <summary>MAC address reported by the device.</summary>
		public string MACAddress { get { return readDevice().getValue(SECT_DEVICE, "MACAddress", ""); } }

		/// <summary>Delete files from the device after the download.</summary>
		public bool DeleteFilesAfterDownload { get { return m_settings.DeleteFilesAfterDownload; } }

		/// <summary>Device type reported by the connected device (the settings' type when it reports none).</summary>
		public enDpmDeviceType DpmDeviceType
		{
			get
			{
				string	sType	=	readDevice().getValue(SECT_DEVICE, "Type", null);
				if (sType != null && Enum.IsDefined(typeof(enDpmDeviceType), sType))
				{
					return (enDpmDeviceType)Enum.Parse(typeof(enDpmDeviceType), sType);
				}
				return m_settings.DeviceType;
			}
		}

		/// <summary>Device type of the settings shown in the UI.</summary>
		public enDpmDeviceType DpmDeviceTypeUI { get { return m_settings.DeviceType; } }

		/// <summary>Download filter.</summary>
		public enDownloadFilter DownloadFilter { get { return m_settings.DownloadFilter; } }

		/// <summary>Download mode.</summary>
		public enDownloadMode DownloadMode { get { return m_settings.DownloadMode; } }

		/// <summary>The first value of the first keyword (the author keyword of this session).</summary>
		public string Keyword1String { get { return m_settings.getKeywordValue(0, 0); } }

		/// <summary>The device runs in DSS Pro mode.</summary>
		public bool ProMode { get { return deviceBool("ProMode", m_settings.ProMode); } }

		/// <summary>The device supports PIN/PUK.</summary>
		public bool Security { get { return deviceBool("Security", true); } }

		/// <summary>A PUK is set on the device.</summary>
		public bool HasPUK { get { return readDevice().getValue(SECT_SECURITY, "PUK", "") != ""; } }

		/// <summary>PIN change attempts left.</summary>
		public int PINChangeAttemptNumber
		{
			get
			{
				int	iValue;
				return int.TryParse(readDevice().getValue(SECT_SECURITY, "PINChangeAttempts", ""), out iValue) ? iValue : PIN_ATTEMPTS;
			}
			set
			{
				if (IsConnected)
				{
					writeDeviceValue(SECT_SECURITY, "PINChangeAttempts", value.ToString(CultureInfo.InvariantCulture));
				}
			}
		}

		/// <summary>The settings dialog does not allow changes.</summary>
		public bool SettingsReadOnly { set { m_bSettingsReadOnly = value; } }

		#endregion

		#region Device operations

		/// <summary>
		/// Tells the device which system it is connected to.
		/// </summary>
		public void updateOSSettingOnDevice()
		{
			writeDeviceValue(SECT_DEVICE, "HostOS", Environment.OSVersion.ToString());
		}

		/// <summary>
		/// Sets the device clock to the PC's time.
		/// </summary>
		public void SynchronizeDateTime()
		{
			writeDeviceValue(SECT_DEVICE, "ClockSynchronized", DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Writes the settings to the device.
		/// </summary>
		public void TransferSettingsToDevice()
		{
			DpmIniFile	ini		=	readConnectedDevice();
			m_settings.writeTo(ini, DpmSettings.INI_SECTION);
			ini.save(DeviceFile);
		}

		/// <summary>
		/// Reads the settings from the device (settings the device has none of keep their value).
		/// </summary>
		public void TransferSettingsFromDevice()
		{
			m_settings.readFrom(readConnectedDevice(), DpmSettings.INI_SECTION);
		}

		/// <summary>
		/// Reads the settings from an .ini file, and writes them to the device if asked.
		/// </summary>
		public void ImportSettings(string sIniFile, bool bToDevice)
		{
			if (!File.Exists(sIniFile))
			{
				throw new FileNotFoundException("Recorder settings file not found.", sIniFile);
			}
			DpmSettings	settings	=	m_settings.clone();
			settings.readFrom(DpmIniFile.load(sIniFile), DpmSettings.INI_SECTION);
			m_settings	=	settings;
			if (bToDevice)
			{
				TransferSettingsToDevice();
			}
		}

		/// <summary>
		/// Writes the settings (first read from the device if asked) to an .ini file.
		/// </summary>
		public void ExportSettings(string sIniFile, bool bFromDevice)
		{
			if (bFromDevice)
			{
				TransferSettingsFromDevice();
			}
			DpmIniFile	ini		=	DpmIniFile.load(sIniFile);
			m_settings.writeTo(ini, DpmSettings.INI_SECTION);
			ini.save(sIniFile);
		}

		/// <summary>
		/// Resets the settings to the defaults of a device type.
		/// </summary>
		/// <param name="deviceType">device type</param>
		/// <param name="helpTexts">labels of the keywords, in keyword order</param>
		/// <param name="authorKeyword">the author keyword value</param>
		/// <param name="worktypeIds">values of the second (worktype) keyword</param>
		public void ApplyDefaultSettings(enDpmDeviceType deviceType, StringCollection helpTexts, string authorKeyword, StringCollection worktypeIds)
		{
			DpmSettings	settings	=	createDefaultSettings(deviceType, m_settings.AuthorUsageText, authorKeyword);
			string[]	arrLabels	=	new string[] { "", "", "", "", "" };
			for (int i = 0; helpTexts != null && i < helpTexts.Count && i < DpmSettings.KEYWORD_COUNT; i++)
			{
				arrLabels[i]	=	helpTexts[i] ?? "";
			}
			settings.Keyword1Label	=	arrLabels[0];
			settings.Keyword2Label	=	arrLabels[1];
			settings.Keyword3Label	=	arrLabels[2];
			settings.Keyword4Label	=	arrLabels[3];
			settings.Keyword5Label	=	arrLabels[4];
			for (int i = 0; worktypeIds != null && i < worktypeIds.Count; i++)
			{
				settings.setKeywordValue(1, i, worktypeIds[i]);
			}
			m_settings	=	settings;
		}

		/// <summary>
		/// Shows a symbol on the device (recorded in its state file).
		/// </summary>
		public void DisplaySymbol(enSymbol symbol)
		{
			writeDeviceValue(SECT_DEVICE, "Symbol", symbol.ToString());
		}

		#endregion

		#region Security and keywords

		/// <summary>
		/// Changes the device's encryption key. The old key must match the device's key.
		/// </summary>
		/// <exception cref="ArgumentException">the old key does not match</exception>
		public void setEncryptionKey(string sOldKey, string sNewKey)
		{
			DpmIniFile	ini			=	readConnectedDevice();
			string		sStored		=	ini.getValue(SECT_SECURITY, "EncryptionKey", "");
			if (sStored != "" && sStored != hash(sOldKey))
			{
				throw new ArgumentException("The old encryption key does not match the key of the recorder.", "sOldKey");
			}
			ini.setValue(SECT_SECURITY, "EncryptionKey", string.IsNullOrEmpty(sNewKey) ? "" : hash(sNewKey));
			ini.save(DeviceFile);
		}

		/// <summary>
		/// Sets a new PIN. With a PUK on the device the PUK must be given; a wrong one uses up an attempt.
		/// </summary>
		/// <returns>true when the PIN was set</returns>
		public bool setPIN(string sPUK, string sNewPIN)
		{
			DpmIniFile	ini			=	readConnectedDevice();
			string		sStoredPUK	=	ini.getValue(SECT_SECURITY, "PUK", "");
			if (sStoredPUK != "" && sStoredPUK != hash(sPUK))
			{
				int	iLeft	=	Math.Max(0, PINChangeAttemptNumber - 1);
				ini.setValue(SECT_SECURITY, "PINChangeAttempts", iLeft.ToString(CultureInfo.InvariantCulture));
				ini.save(DeviceFile);
				return false;
			}
			ini.setValue(SECT_SECURITY, "PIN", string.IsNullOrEmpty(sNewPIN) ? "" : hash(sNewPIN));
			ini.setValue(SECT_SECURITY, "PINChangeAttempts", PIN_ATTEMPTS.ToString(CultureInfo.InvariantCulture));
			ini.save(DeviceFile);
			return true;
		}

		/// <summary>
		/// Sets the PUK; a PUK cannot be changed once set.
		/// </summary>
		public void setPUK(string sPUK)
		{
			DpmIniFile	ini		=	readConnectedDevice();
			if (ini.getValue(SECT_SECURITY, "PUK", "") != "")
			{
				throw new InvalidOperationException("The PUK of the recorder is already set.");
			}
			ini.setValue(SECT_SECURITY, "PUK", hash(sPUK));
			ini.save(DeviceFile);
		}

		/// <summary>
		/// Sets one value of a keyword in the settings.
		/// </summary>
		public void setKeywordContentString(int iKeyword, int iValue, string sText)
		{
			if (iKeyword < 0 || iKeyword >= DpmSettings.KEYWORD_COUNT || iValue < 0)
			{
				throw new ArgumentOutOfRangeException("iKeyword");
			}
			m_settings.setKeywordValue(iKeyword, iValue, sText);
		}

		#endregion

		#region Dialogs

		/// <summary>
		/// Shows the settings wizard.
		/// </summary>
		public DialogResult ShowWizardDialog(DpmSettingsDialogArgs args)
		{
			return showDialog(args, "Recorder Settings Wizard");
		}

		/// <summary>
		/// Shows the settings dialog.
		/// </summary>
		public DialogResult ShowSettingsDialog(DpmSettingsDialogArgs args)
		{
			return showDialog(args, "Recorder Settings");
		}

		/// <summary>
		/// Edits a copy of the settings; OK takes it over.
		/// </summary>
		private DialogResult showDialog(DpmSettingsDialogArgs args, string sTitle)
		{
			DpmSettings	edited				=	m_settings.clone();
			edited.DeviceType				=	args.DeviceType;
			edited.ProMode					=	args.DssProMode;
			enEncryptionType	acceptedEnc	=	edited.EncryptionType;

			using (Delivery.FrmStandInPropertyDialog dlg = new Delivery.FrmStandInPropertyDialog(sTitle + " - " + DPMDeviceTypeEnum.getItemText(args.DeviceType), edited))
			{
				dlg.ReadOnly	=	m_bSettingsReadOnly;
				dlg.addButton("PIN...", delegate(object s, EventArgs e)
				{
					if (ConfigurePINCodeButtonClicked != null) ConfigurePINCodeButtonClicked(this, EventArgs.Empty);
				});
				dlg.addButton("PUK...", delegate(object s, EventArgs e)
				{
					if (ConfigurePUKCodeButtonClicked != null) ConfigurePUKCodeButtonClicked(this, EventArgs.Empty);
				});
				dlg.addButton("Apply encryption", delegate(object s, EventArgs e)
				{
					string	sProfile	=	edited.EncryptionAuthorProfile ?? "";
					if (edited.EncryptionType == enEncryptionType.enEncryptionAuthor && !isAuthorProfile(args.AuthorProfiles, sProfile))
					{
						MessageBox.Show(dlg, "Enter the name of an author profile for the author encryption key.", dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if (AcceptEncryptionSettingButtonClicked != null && AcceptEncryptionSettingButtonClicked(edited.EncryptionType, sProfile))
					{
						acceptedEnc		=	edited.EncryptionType;
					}
				});
				dlg.addButton("Transfer keywords", delegate(object s, EventArgs e)
				{
					bool	bSuccess	=	false;
					try
					{
						DpmIniFile	ini		=	readConnectedDevice();
						edited.writeTo(ini, DpmSettings.INI_SECTION);
						ini.save(DeviceFile);
						bSuccess	=	true;
					}
					catch (Exception)
					{
					}
					if (TransferKeywordsButtonClicked != null) TransferKeywordsButtonClicked(bSuccess);
				});
				dlg.ValidateOK	=	delegate()
				{
					if (edited.EncryptionType != acceptedEnc && DiscardEncryptionChanges != null && DiscardEncryptionChanges())
					{
						return false;
					}
					if (IsConnected && edited.DeviceType != DpmDeviceType
						&& DiscardTransferSettingsToDifferentDeviceType != null && DiscardTransferSettingsToDifferentDeviceType(edited.DeviceType))
					{
						return false;
					}
					return true;
				};

				DialogResult	drResult	=	dlg.ShowDialog(args.Owner);
				if (drResult == DialogResult.OK && !m_bSettingsReadOnly)
				{
					edited.EncryptionType	=	acceptedEnc;
					m_settings				=	edited;
				}
				return drResult;
			}
		}

		/// <summary>
		/// Is the name one of the author profiles?
		/// </summary>
		private static bool isAuthorProfile(ProfileCollection profiles, string sName)
		{
			if (profiles == null)
			{
				return sName != "";
			}
			foreach (object o in profiles)
			{
				AuthorProfile	profile	=	o as AuthorProfile;
				if (profile != null && profile.AuthorName == sName)
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Helpers

		/// <summary>
		/// The recorder folder from the settings.
		/// </summary>
		private static string determineDrivePath()
		{
			string	sPath	=	ConfigurationManager.AppSettings["DPM.DrivePath"];
			if (string.IsNullOrEmpty(sPath))
			{
				sPath	=	Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "zentevik"), "speechexec"), "dpm");
			}
			return Path.GetFullPath(Environment.ExpandEnvironmentVariables(sPath));
		}

		/// <summary>
		/// Default settings.
		/// </summary>
		private static DpmSettings createDefaultSettings(enDpmDeviceType deviceType, string sAuthorUsageText, string sAuthorKeyword)
		{
			DpmSettings	settings			=	new DpmSettings();
			settings.DeviceType				=	deviceType;
			settings.DownloadMode			=	enDownloadMode.enDownloadMode_Automatic;
			settings.DownloadFilter			=	enDownloadFilter.All;
			settings.AuthorUsageText		=	sAuthorUsageText ?? "";
			settings.EncryptionType			=	enEncryptionType.enEncryptionNone;
			settings.EncryptionAuthorProfile	=	"";
			settings.setKeywordValue(0, 0, sAuthorKeyword ?? "");
			return settings;
		}

		/// <summary>
		/// Timer callback: raises DeviceReady/DeviceDisconnected when the folder appears or goes.
		/// </summary>
		private void onPoll(object state)
		{
			bool	bExists		=	Directory.Exists(m_sDrivePath);
			bool	bChanged;
			lock (m_lock)
			{
				bChanged		=	bExists != m_bConnected;
				m_bConnected	=	bExists;
			}
			if (!bChanged)
			{
				return;
			}
			SendOrPostCallback	raise	=	delegate(object o)
			{
				if (bExists)
				{
					enDiskInfo	diskInfo	=	(new DirectoryInfo(m_sDrivePath).Attributes & FileAttributes.ReadOnly) != 0
												?	enDiskInfo.enDiskInfo_ReadOnly : enDiskInfo.enDiskInfo_Writable;
					if (DeviceReady != null) DeviceReady(DEVICE_ID, diskInfo);
				}
				else
				{
					if (DeviceDisconnected != null) DeviceDisconnected(DEVICE_ID);
				}
			};
			if (m_uiThreadControl != null && m_uiThreadControl.InvokeRequired)
			{
				m_uiThreadControl.BeginInvoke((MethodInvoker)delegate { raise(null); });
			}
			else
			{
				raise(null);
			}
		}

		/// <summary>The device's state file.</summary>
		private string DeviceFile { get { return Path.Combine(m_sDrivePath ?? "", DEVICE_FILE_NAME); } }

		/// <summary>
		/// The device's state file (empty when no device is connected).
		/// </summary>
		private DpmIniFile readDevice()
		{
			return IsConnected ? DpmIniFile.load(DeviceFile) : new DpmIniFile();
		}

		/// <summary>
		/// The device's state file; throws when no device is connected.
		/// </summary>
		private DpmIniFile readConnectedDevice()
		{
			if (!IsConnected || !Directory.Exists(m_sDrivePath))
			{
				throw new InvalidOperationException("No recorder is connected.");
			}
			return DpmIniFile.load(DeviceFile);
		}

		/// <summary>
		/// Writes one value to the device's state file (nothing when no device is connected; a
		/// write must not create the folder of a recorder just unplugged).
		/// </summary>
		private void writeDeviceValue(string sSection, string sKey, string sValue)
		{
			if (!IsConnected || !Directory.Exists(m_sDrivePath))
			{
				return;
			}
			DpmIniFile	ini	=	DpmIniFile.load(DeviceFile);
			ini.setValue(sSection, sKey, sValue);
			ini.save(DeviceFile);
		}

		/// <summary>
		/// A boolean value of the device's [Device] section.
		/// </summary>
		private bool deviceBool(string sKey, bool bDefault)
		{
			bool	bValue;
			return bool.TryParse(readDevice().getValue(SECT_DEVICE, sKey, ""), out bValue) ? bValue : bDefault;
		}

		/// <summary>
		/// Codes are kept on the device only as hashes.
		/// </summary>
		private static string hash(string sCode)
		{
			using (SHA256 sha = SHA256.Create())
			{
				return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(sCode ?? "")));
			}
		}

		#endregion

		#region Members

		private readonly object					m_lock					=	new object();
		private bool							m_bConnected			=	false;
		private string							m_sDrivePath			=	"";
		private System.Threading.Timer			m_timPoll				=	null;
		/// <summary>Created on the thread that initializes the handler (the UI thread): device events are raised there.</summary>
		private Control							m_uiThreadControl		=	null;
		private DpmSettings						m_settings;
		private bool							m_bSettingsReadOnly		=	false;

		#endregion
	}
}
