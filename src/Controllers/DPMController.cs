using System;
using System.IO;
using System.Timers;
using System.Collections.Specialized;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTree;

using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.VDL;

using Zentevik.GALNENIA.SpeechExec.UICommon.Delivery;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.Classes;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;

using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// DPM (dictation product manager) related operations
	/// </summary>
	internal sealed class DPMController
	{
		#region Constructor & Destructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		private DPMController()
		{
			Trace.LogEnter("DPMController", "DPMController");
		}

		#endregion


		#region Initialization/Deinitialization

		/// <summary>
		/// DPMController object
		/// </summary>
		internal static DPMController	I
		{
			get
			{
				return m_I;
			}
		}

		/// <summary>
		/// Initialize object: create the instance
		/// </summary>
		internal static void initialize()
		{
			Trace.LogEnter("DPMController", "initialize");
			DPMController	dDPMController	=	new DPMController();
			dDPMController.initializeInstance();
			// The static instance is published only after initializeInstance has finished, so the
			// Safe methods see null rather than a half initialized controller.
			m_I	=	dDPMController;
		}
	
		/// <summary>
		/// Deinitialize object: free the instance
		/// </summary>
		internal static void deinitialize()
		{
			Trace.LogEnter("DPMController", "deinitialize");
			// Calling deinitialize twice, or before initialize, does nothing.
			if (m_I == null)
			{
				return;
			}
			m_I.deinitializeInstance();
			m_I	=	null;
		}

		#endregion


		#region Operations which are save to call in the main thread

		/// <summary>
		/// Shows the transfer symbol.
		/// It is save to call this function also when the DPMController object was not initialized yet or it is already deinitialized.
		/// </summary>
		internal static void showTransferSymbolSafe()
		{
			Trace.LogEnter("DPMController", "showTransferSymbolSafe");
			if (m_I != null)
			{
				try
				{
					m_I.showTransferSymbol();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Shows the success symbol in a delayed manner.
		/// It is save to call this function also when the DPMController object was not initialized yet or it is already deinitialized.
		/// </summary>
		internal static void showSuccessSymbolDelayedSafe()
		{
			Trace.LogEnter("DPMController", "showSuccessSymbolDelayedSafe");
			if (m_I != null)
			{
				// Outside Windows 2000 the success symbol is shown at once; on Windows 2000 it is
				// shown through a 30 second one-shot timer, which only exists on that system.
				if (!WorklistMainClass.IsOSWin2000)
				{
					// for not 2000 LED events seems stay stable,
					// no delayer is needed, and we make it switch on immediately
					try
					{
						m_I.showSuccessSymbol();
						
					}
					catch
					{
					}
				}
				else
				{
					// This path is not wrapped in try/catch, unlike the other branch.
					m_I.startSuccessIconDelayerTimerSafe();
				}
			}
		}

		/// <summary>
		/// Shows the connected symbol.
		/// It is save to call this function also when the DPMController object was not initialized yet or it is already deinitialized.
		/// ]]]DVPAV00397810 - worklist doesn't show green LED until DPM volume is adjusted]]]
		/// </summary>
		internal static void showConnectedSymbolSafe()
		{
			Trace.LogEnter("DPMController", "showConnectedSymbolSafe");
			try
			{
				if (m_I != null)
				{
					m_I.showConnectedSymbol();
				}
			}
			catch
			{
			}
		}

        /// <summary>
		/// Shows the failure symbol.
		/// It is save to call this function also when the DPMController object was not initialized yet or it is already deinitialized.
		/// <DLCLICK PATCH>
		/// </summary>
		internal static void showFailureSymbolSafe()
		{
			Trace.LogEnter("DPMController", "showFailureSymbolSafe");
			if (m_I != null)
			{
				try
				{
					m_I.showFailureSymbol();
				}
				catch
				{
				}
			}
		}

		#endregion


		#region Properties

		/// <summary>
		/// DPM (Dictation Product Management) handler object
		/// </summary>
		internal DpmHandler	DPM
		{
			get
			{
				return m_dpm;
			}
		}

		/// <summary>
		/// Is the DPM (dictation product manager) device connected?
		/// </summary>
		internal	bool	IsConnected
		{
			get
			{
				return m_dpm.IsReady;
			}
		}

		/// <summary>
		/// Drive letter (tree node path) of the DPM of the connected device (e.g. "E:\")
		/// </summary>
		internal	string	DriveLetter
		{
			get
			{
				string	sDriveLetter	=	m_dpm.DriveLetter;
				if (sDriveLetter != null)
				{
					sDriveLetter	=	sDriveLetter.Trim();
				}
				return sDriveLetter;
			}
		}

		/// <summary>
		/// Is the DPM (dictation product manager) device writable?
		/// </summary>
		internal	bool	IsDPMDriveWritable
		{
			get
			{
				string	sDrive	=	DriveLetter;
				// Only an empty string returns early here; a null drive letter is passed on to
				// directoryWritable.
				if (sDrive == "")
				{
					return false;
				}
				
				bool	bResult	=	false;
				try
				{
					bResult		=	DirectoryHelper.directoryWritable(sDrive);
				}
				catch (Exception e)
				{
					Trace.LogError("IsDPMDriveWritable: " + e.Message);
				}
				
				return bResult;
			}
		}
		
		/// <summary>
		/// Firmware version string 1.xx
		/// </summary>
		internal	string	FirmwareVersion
		{
			get
			{
				return m_dpm.FirmwareVersion;
			}
		}
		
		/// <summary>
		/// Firmware build number string (4 digit decimal number string)
		/// </summary>
		internal	string	FirmwareBuildNumber
		{
			get
			{
				return m_dpm.FirmwareBuildNumber;
			}
		}

		/// <summary>
		/// MAC address of the DPM.
		/// </summary>
		internal	string	MACAddress
		{
			get
			{
				return m_dpm.MACAddress;
			}
		}

		/// <summary>
		/// Should we show the DPM update button? (the latest DPM firmware is created for a different type than the connected DPM is)
		/// </summary>
		internal	bool	IsDPMFirmwareUpdatePossibleWithConnectedDPM
		{
			get
			{
				if (!IsConnected)
				{
					return false;
				}
				return SWUpdateHelper.I.IsDPMFirmwareUpdatePossible(PhysicalDeviceType, FirmwareVersion);
			}
		}
		
		/// <summary>
		/// Delete files from the device after download?
		/// </summary>
		internal	bool	DeleteFilesAfterDownload
		{
			get
			{
				return	m_dpm.DeleteFilesAfterDownload;
			}
		}

		/// <summary>
		/// Is the configured DPM device type a DTS DPM type (Nuance or EU or Africa)
		/// </summary>
		internal	bool	IsDTSDevice
		{
			get
			{
				return		enDpmDeviceType.enDpmDeviceType_D2NuanceSlide == m_dpm.DpmDeviceType
						||	enDpmDeviceType.enDpmDeviceType_D2NuanceClick == m_dpm.DpmDeviceType
						||	enDpmDeviceType.enDpmDeviceType_D2AfricaSlide == m_dpm.DpmDeviceType;
			}
		}
		
		/// <summary>
		/// Description string of the DPM device type.
		/// </summary>
		internal	string	UIDeviceTypeString
		{
			get
			{
				return	DPMDeviceTypeEnum.getItemText(UIDeviceType);
			}
		}

		/// <summary>
		/// The DPM device type which is reported by the connected device.
		/// </summary>
		internal enDpmDeviceType PhysicalDeviceType
		{
			get
			{
				return m_dpm.DpmDeviceType;
			}
		}

		/// <summary>
		/// The DPM device type which is shown in the UI.
		/// </summary>
		internal enDpmDeviceType UIDeviceType
		{
			get
			{
				return m_dpm.DpmDeviceTypeUI;
			}
		}

		/// <summary>
		/// Dictation download filter.
		/// </summary>
		internal enDownloadFilter DownloadFilter
		{
			get
			{
				return m_dpm.DownloadFilter;
			}
		}

		/// <summary>
		/// Author profile name to set as DPM keyword.
		/// </summary>
		internal	string	Rules_ActiveAuthorProfileName
		{
			get
			{
				// The profile name is cut to 15 characters, the maximum DPM keyword length; for
				// example, a 20 character name keeps its first 15.
				if (UserSettController.QuickAccess.Rules_ActiveAuthorProfileName.Length <= DPM_MAX_KEYWORD_STRINGLEN)
				{
					return	UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;
				}
				else
				{
					return	UserSettController.QuickAccess.Rules_ActiveAuthorProfileName.Substring(0, DPM_MAX_KEYWORD_STRINGLEN);
				}
			}
		}
		
		/// <summary>
		/// Author and Author Profile name to set as DPM keyword.
		/// </summary>
		internal	string	Keyword1String
		{
			get
			{
				return	m_dpm.Keyword1String;
			}
		}

		/// <summary>
		/// Gets the string of DPM information that is displayed in about box.
		/// </summary>
		internal	string	DPMInfoForAboutBox
		{
			get
			{
				string	sContent			=	"";
				try
				{
					// Unlike the other properties this one tolerates a null handler; without a
					// connected device each field shows "-".
					bool	bIsRunning		=	(m_dpm != null && m_dpm.IsConnected);
					string	sDeviceType		=	(bIsRunning? this.UIDeviceTypeString: "-");
					// The firmware field reads as version, ".b" and build number, for example
					// "1.20.b0123".
					string	sFirmwareVer		=	(bIsRunning? m_dpm.FirmwareVersion + ".b" + m_dpm.FirmwareBuildNumber: "-");
					string	sMACAddress		=	(bIsRunning? m_dpm.MACAddress                                        : "-");

					sContent			=	ResManWLStrings.GetString(WLResIDs.DPM_ABOUT_BOX_INFO);
					sContent			=	String.Format(sContent, sDeviceType, sFirmwareVer, sMACAddress);
				}
				catch (Exception e)
				{
					Trace.LogError(e);
				}

				return	sContent;
			}
		}

		/// <summary>
		/// Default DPM settings file in the local user preferences folder.
		/// </summary>
		private	string	DpmDefaultSettFile
		{
			get
			{
				if (m_DpmDefaultSettFile == null)
				{
					m_DpmDefaultSettFile	=	DirectoryHelper.LOCAL_USER_PREF_FOLDER + DPM_DEFAULT_SETT_FILE_NAME;
				}
				return m_DpmDefaultSettFile;
			}
		}
		
		#endregion


		#region Member functions

		/// <summary>
		/// Deinitialize instance
		/// </summary>
		private void deinitializeInstance()
		{
			// Handlers are detached before saving and deinitializing so no device event reaches
			// this object while the handler is being torn down.
			disableDeviceEventHandlers();
			saveSettingsToDefSettFileSafe();
			m_dpm.Deinitialize();
		}

		/// <summary>
		/// Initialize instance
		/// </summary>
		private void initializeInstance()
		{
			m_dpm	=	new DpmHandler();
			m_dpm.Initialize(ResManWLStrings.GetString(WLResIDs.DPM_DEFAULT_AUTHOR_USAGE_TEXT), Rules_ActiveAuthorProfileName);

			// The installed default file is copied first so that the following load finds a user
			// copy on first start; an existing user copy is never overwritten.
			createUserDefSettFileFromInstalledDefSettFile();
			loadSettingsFromDefSettFileSafe();

			// Handlers are attached only after the default settings are loaded; loading earlier
			// with handlers attached would raise onDeviceReady events that are not needed.
			enableDeviceEventHandlers();	// Must be called after loading settings from file - otherwise we are going to get unnecessary onDeviceReady events.

			initializeDelayerTimers();
		}

		/// <summary>
		/// Initializes delayer timers.
		/// </summary>
		private void initializeDelayerTimers()
		{
			if (WorklistMainClass.IsOSWin2000)
			{
				// Initialize the timer for the delayed LED.
				m_timSuccessIconDPMDelayer			=	new System.Timers.Timer();
				// 30000 ms is 30 seconds; AutoReset false makes the timer fire once per start.
				m_timSuccessIconDPMDelayer.Interval	=	30000;			// Once in half a minute should we update the success icon (uploading successfull) on the DPM in order not to get lost in case if something is wrong.
				m_timSuccessIconDPMDelayer.AutoReset	=	false;
				// A new timer is not enabled, so this Stop only makes the disabled start state
				// explicit before the handler is attached.
				m_timSuccessIconDPMDelayer.Stop();			// Disable the timer from the beginning => avoid ElapsedEvent when we don't see it any way.
				m_timSuccessIconDPMDelayer.Elapsed	+=	new ElapsedEventHandler(this.onDPMSuccessIconDelayerTimer_Elapsed);
			}					
			
			// DVPAV00397810 - worklist doesn't show green LED until DPM volume is adjusted
			m_timConnectedIconDPMDelayer			=	new System.Timers.Timer();
			// 5000 ms is 5 seconds; the timer is started by showSuccessSymbol and, when it fires,
			// switches the LED back to the connected symbol.
			m_timConnectedIconDPMDelayer.Interval	=	5000;			// Once in 5 seconds we "refresh" in order to show LED constantly on
			m_timConnectedIconDPMDelayer.AutoReset	=	false;
			m_timConnectedIconDPMDelayer.Stop();		// Disable the timer from the beginning => avoid ElapsedEvent when we don't see it any way.
			m_timConnectedIconDPMDelayer.Elapsed	+=	new ElapsedEventHandler(this.onDPMConnectedIconDelayerTimer_Elapsed);
		}
	
		/// <summary>
		/// Enable device event handlers.
		/// </summary>
		private void enableDeviceEventHandlers()
		{
			Trace.LogEnter("DPMController", "enableDeviceEventHandlers");
			m_dpm.BarcodeStringScanned	+=	new BarcodeStringScannedEvent(this.onBarcodeStringScanned);
			m_dpm.DeviceReady			+=	new DeviceReadyEvent(this.onDeviceReady);
			m_dpm.DeviceDisconnected	+=	new DeviceDisconnectedEvent(this.onDeviceDisconnected);

			PlayRecController.I.DPMDLClicked	+=	new EventHandler(this.onDPMDLClicked);

		}

		/// <summary>
		/// Disable device event handlers.
		/// </summary>
		private void disableDeviceEventHandlers()
		{
			Trace.LogEnter("DPMController", "disableDeviceEventHandlers");

			try
			{
				m_dpm.BarcodeStringScanned	-=	new BarcodeStringScannedEvent(this.onBarcodeStringScanned);
			}
			catch
			{}
			try
			{
				m_dpm.DeviceReady			-=	new DeviceReadyEvent(this.onDeviceReady);
			}
			catch
			{}
			try
			{
				m_dpm.DeviceDisconnected	-=	new DeviceDisconnectedEvent(this.onDeviceDisconnected);
			}
			catch
			{}
			
			try
			{
				PlayRecController.I.DPMDLClicked	-=	new EventHandler(this.onDPMDLClicked);
			}
			catch
			{}
			
		}

		/// <summary>
		/// Copy installed default dpm settings file to DPM user location
		/// </summary>
		private void createUserDefSettFileFromInstalledDefSettFile()
		{
			string	sInstalledSettFile	=	CommonRegistrySettings.CommonInstance.InstallationPath + DPM_DEFAULT_SETT_FILE_NAME;
			try
			{
				if (!DirectoryHelper.CommonFastFileExists(DpmDefaultSettFile)
					&&  DirectoryHelper.CommonFastFileExists(sInstalledSettFile)
				)
				{
					DirectoryHelper.copyFileWithReadOnlyClear(sInstalledSettFile, DpmDefaultSettFile);
				}
			}
			catch (Exception e)
			{
				Trace.LogError("Couldn't copy installed DPM def. file. Error:" + e.Message);
			}
		}

		/// <summary>
		/// Event handler for device ready event.
		/// </summary>
		/// <param name="Id"></param>
		/// <param name="dpmDiskInfo"></param>
		private void onDeviceReady(long Id, enDiskInfo dpmDiskInfo)
		{
			Trace.LogEnter("DPMController", "onDeviceReady");
			try
			{
				try
				{
					//Make sure it become clear immediately when the device is connected.
					m_dpm.updateOSSettingOnDevice();
				}
				catch (Exception expt)
				{
					Trace.LogError(expt);
				}
			
				// Settings are read from the device without confirmation and without a success
				// message, because this runs on connect.
				if (UserSettController.QuickAccess.DPM_LoadDPMSettingsAutomatically)
				{
					transferSettingsFromDPM(false/*bWithConfirmMsg*/, false/*bConfirmAfterDownload*/);
				}

				if (UserSettController.QuickAccess.DPM_SynchronizeTimeEnabled)
				{
					synchTimeWithPC();
				}

				if (UserSettController.QuickAccess.WL_ShowAppWhenDPMConnected && PlayRecController.I != null && !PlayRecController.I.IsPlayerVisible)
				{
					FunctionalityManagement.FunctionalityHandlers.activateApplication();
				}

				// Set optical drive letter in the DictFileMan, so that the delivery profiles can handle the optical DPM device, too.
				DictContWrapper.DPM2Path	=	m_dpm.DriveLetter;

				// Note: It is important not to call SpeechExec.config changing events before the whole dict. ctrl. is set to get proper dependend functionalities!

				updateDPMNodeFolder();	// Set DPM node folder after DPM settings have been re-imported - DLL puts a dummy path in place for ex DDT2/NL/NL

				// Only automatic download mode starts a download here; manual mode starts it from
				// onDPMDLClicked.
				if (this.m_dpm.DownloadMode == enDownloadMode.enDownloadMode_Automatic)
				{
					startDPMDownloadIfNotRunning();
				}

				FunctionalityController.enableFunctionality(FunctionalityID.MNU_DPM_DOWNLOAD_SETT_FROM_DEVICE);
				FunctionalityController.enableFunctionality(FunctionalityID.MNU_DPM_UPLOAD_SETT_TO_DEVICE);
			}
			finally
			{
				// The suppression flag is always cleared when the connect handling ends, even if a
				// step throws.
				m_bDPMDownloadSupressedCreateNewDict	=	false;
			}
		}

		/// <summary>
		/// Event handler for receiving barcode string
		/// </summary>
		/// <param name="Id"></param>
		/// <param name="barcode"></param>
		private void onBarcodeStringScanned(long Id, string barcode)
		{
			// Insert barcode into the active blank field of the advanced search window
			IBarcodeScan	frmIBarcodeScan	=	FormManager.I.TopMostForm as IBarcodeScan;
			// The barcode is dropped when the top-most form does not accept barcodes or is not
			// active.
			if (frmIBarcodeScan == null)
			{
				return;
			}
			if (!frmIBarcodeScan.IsActive)
			{
				return;
			}
			
			// Insert barcode
			BarcodeScanArgs	bargs	=	new BarcodeScanArgs(barcode);
			bargs.ConfirmScan			=	UserSettController.QuickAccess.BarCode_ConfirmScan;
			bargs.EventTriggeredScan	=	UserSettController.QuickAccess.BarCode_EnableEventTriggeredScan;
			bargs.ScanToPropertyIDs		=	UserSettController.QuickAccess.BarCode_ScanToPropertyIDs;
			frmIBarcodeScan.NewBarcodeScanned(bargs);
		}

		/// <summary>
		/// Synch DPM device with pc.
		/// </summary>
		private	void	synchTimeWithPC()
		{
			Trace.LogEnter("DPMController", "synchTimeWithPC");
			if (m_dpm.IsReady)
			{
				m_dpm.SynchronizeDateTime();
			}
		}

		/// <summary>
		/// Event handler for device removal
		/// </summary>
		/// <param name="Id"></param>
		private void onDeviceDisconnected(long Id)
		{
			Trace.LogEnter("DPMController", "onDeviceDisconnected");
			
			stopSuccessIconDelayerTimerSafe();
			stopConnectedIconDelayerTimerSafe();
			
			// Reset optical drive letter in the SpeechExec.config, so that the delivery profiles cannot handle the optical DPM device any more.
			DictContWrapper.DPM2Path	=	"";

			// Note: It is important not to call SpeechExec.config changing events before the whole dict. ctrl. is set to get proper dependend functionalities!
			
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_DPM_DOWNLOAD_SETT_FROM_DEVICE);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_DPM_UPLOAD_SETT_TO_DEVICE);

			// Reset optical dpm node path in the tree, if it is set:
			bool	bIsSelected	=	DPMNode.I.Selected;
			// Selection is cleared and restored around the refresh so the node's annotations
			// update even when it was selected.
			DPMNode.I.Selected	=	false;						// We reset the selection, because we might not be on the DPM tree node ...
			updateDPMNodeFolder();					// ... now we need to deselect and select again after the refresh to get annotations updated.
			DPMNode.I.Selected	=	bIsSelected;
		}

		//[DLCLICK PATCH]
		/// <summary>
		/// Event handler DPM DL clicked.
		/// </summary>
		private void onDPMDLClicked(object sender, EventArgs e)
		{
			Trace.LogEnter("DPMController", "onDPMDLClicked");
			//]]]DVPAV00429936 - [DLCLICK PATCH]
			if (this.m_dpm.DownloadMode == enDownloadMode.enDownloadMode_Manual) 
			{
				startDPMDownloadIfNotRunning();
			}
		}

		/// <summary>
		/// Checks whether everything is correct for starting
		/// a DPMDownload operation and if so, starts it.
		/// </summary>
		private void startDPMDownloadIfNotRunning()
		{
			Trace.LogEnter("DPMController", "startDPMDownloadIfNotRunning");
			// A download starts only when the device is ready, none is running and auto download
			// is enabled in the settings.
			if (        m_dpm.IsReady 
						&& (!DPMDownloadRunning) 
						&& UserSettController.QuickAccess.DPM_AutoDownloadEnabled
			)
			{
				// Start the download
				try
				{
					// The flag stays set while the functionality runs and is always cleared
					// afterwards, even on exception, so a second start during the run is skipped.
					DPMDownloadRunning	=	true;

					// Execute following functionality - this will transfer the files and execute the Split New too.
					FunctionalityController.executeFunctionality(FunctionalityID.FUNC_DPM_AUTO_DOWNLOAD);
				}
				finally
				{
					DPMDownloadRunning	=	false;
				}
			}
		}
		
		/// <summary>
		/// Determines whether or not a DPM download operation is already running.
		/// </summary>
		internal	bool	DPMDownloadRunning
		{
			get
			{
				bool	bRunning;
				// The flag is read and written under m_lockObj because device events and timers
				// may call in from other threads.
				lock (m_lockObj)
				{
					bRunning			=	m_bDPMDownloadRunning;
				}
				return bRunning;
			}
			set
			{
				lock (m_lockObj)
				{
					m_bDPMDownloadRunning		=	value;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether opeartion should be suppressed when DPMDownload is running.
		/// </summary>
		internal bool DPMDownloadSupressedCreateNewDict
		{
			set
			{
				m_bDPMDownloadSupressedCreateNewDict	=	value;
			}
		}
		
		internal	bool	IsDPMDownloadPossible
		{
			get
			{
				// A download is possible with a manually assigned path even when no device is
				// connected.
				return UserSettController.QuickAccess.DPM_AssignPathManuallyEnabled	||	IsConnected;
			}
		}

		internal void updateStartDPMDownloadFunctionality()
		{
			FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_FILE_START_DPM_DOWNLOAD, IsDPMDownloadPossible, true);
		}		
	
		internal	void	updateDPMNodeFolder()
		{
			Trace.LogEnter("DPMController", "updateDPMNodeFolder");
			string	sFolder	=	"";
			// A manually assigned path takes precedence over the drive letter of the connected
			// device.
			if (UserSettController.QuickAccess.DPM_AssignPathManuallyEnabled)
			{
				sFolder		=	UserSettController.QuickAccess.DPM_ManuallyAssignedPath;
			}
			else
			{
				sFolder		=	m_dpm.DriveLetter;
			}
			DPMNode.I.FolderPath	=	sFolder;	// This is necessary when the DPM was already connected before settings were changed.
			DPMNode.I.refreshInfoWithReselect();
			updateStartDPMDownloadFunctionality();
		}
		
		
				
		/// <summary>
		/// Update DPM.
		/// </summary>
		internal	bool	transferSettingsToDPM()
		{
			string	sFile	=	getDeviceDependentSettFile(m_dpm.DpmDeviceType);
			return	transferSettingsToDPM(sFile);
		}

		/// <summary>
		/// Transfers given settings to DPM
		/// </summary>
		private	bool	transferSettingsToDPM(string deviceSettFile)
		{
			Trace.LogEnter("DPMController", "transferSettingsToDPM");

			if (m_dpm.IsReady)
			{
				// The user must confirm before anything is written to the device; "No" returns
				// false without a message.
				if (DialogResult.Yes != FormManager.MsgBox(WLResIDs.MESSAGE_CONFIRM_UPLOAD_SETT_TO_DPM, WLResIDs.MESSAGE_TITLE_UPLOAD_SETT_TO_DPM, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					return false;
				}

				try
				{
					// First import the right device dependent settings
					if (DirectoryHelper.CommonFastFileExists(deviceSettFile))
					{
						// The device dependent file is imported first when it exists, then the
						// general settings are transferred.
						importDPMSettingsFromFile(deviceSettFile, true/*bImportToDPM*/);
					}
					
					// Transfer general settings
					m_dpm.TransferSettingsToDevice();

					FormManager.MsgBox(WLResIDs.MESSAGE_UPLOAD_SETT_TO_DPM_IS_DONE, WLResIDs.MESSAGE_TITLE_UPLOAD_SETT_TO_DPM, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return true;
				}
				catch (Exception e)
				{
					Trace.LogError("DPMController.transferSettingsToDPM: " + e.Message);
					Trace.LogError(e.Message);

					FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_WHEN_UPLOADING_SETT_TO_DPM, WLResIDs.MESSAGE_TITLE_UPLOAD_SETT_TO_DPM, MessageBoxButtons.OK, MessageBoxIcon.Warning);

					// After a failed upload the device's current settings are written back to the
					// device dependent file.
					exportDPMSettingsToFile(getDeviceDependentSettFile(m_dpm.DpmDeviceType), true/*bExportFromDPM*/);

					return false;
				}
			}
			else
			{
				FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_NO_DPM_CONNECTED_WHEN_UPLOADING_SETT_TO_DPM, WLResIDs.MESSAGE_TITLE_UPLOAD_SETT_TO_DPM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return false;
		}

		/// <summary>
		/// Gets the DPM settings (Menu Handler).
		/// </summary>
		/// <returns>false if downloading the settings from the device failed, otherwise true</returns>
		internal	bool transferSettingsFromDPM()
		{
			Trace.LogEnter("DPMController", "transferSettingsFromDPM");
			// Both the confirmation and the success message are shown because this is the menu
			// entry point.
			bool bSuccess = transferSettingsFromDPM(true/*bWithConfirmMsg*/, true/*bConfirmAfterDownload*/);

			// Do an export of the settings, as some (machine specific) settings need saving in file for later import of the same machine - ex: DDT2 and DDVC are both defined as
			//DDT2, changing from one to the other now saves the settings in the correct file for later import.
			exportDPMSettingsToFile(getDeviceDependentSettFile(m_dpm.DpmDeviceType), true/*bExportFromDPM*/);
			
			// Save the settings as the new dpm_default.ini as well to keep up to date
			saveSettingsToDefSettFileSafe();

			return bSuccess;
		}

		/// <summary>
		/// Downloads the settings from the DPM device, optionally asking for confirmation and reporting success.
		/// </summary>
		/// <returns>false if downloading the settings failed, otherwise true</returns>
		private	bool	transferSettingsFromDPM(bool bWithConfirmMsg, bool bConfirmAfterDownload)
		{
			Trace.LogEnter("DPMController", "transferSettingsFromDPM", "{0}", bWithConfirmMsg, bConfirmAfterDownload);

			if (m_dpm.IsReady)
			{
				// When the device is not ready or the user declines, the method still returns
				// true; only an exception from the transfer gives false.
				if (!bWithConfirmMsg || DialogResult.Yes == FormManager.MsgBox(WLResIDs.MESSAGE_CONFIRM_DOWNLOAD_SETT_FROM_DPM, WLResIDs.MESSAGE_TITLE_DOWNLOAD_SETT_FROM_DPM, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					try
					{
						m_dpm.TransferSettingsFromDevice();

						if (bConfirmAfterDownload)
						{
							FormManager.MsgBox(WLResIDs.MESSAGE_DOWNLOAD_SETT_FROM_DPM_IS_DONE, WLResIDs.MESSAGE_TITLE_DOWNLOAD_SETT_FROM_DPM, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
					catch (Exception e)
					{
						Trace.LogError("DPMController.transferSettingsFromDPM: " + e.Message);
						Trace.LogError(e.Message);

						FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_WHEN_DOWNLOADING_SETT_FROM_DPM, WLResIDs.MESSAGE_TITLE_DOWNLOAD_SETT_FROM_DPM, MessageBoxButtons.OK, MessageBoxIcon.Question);
						return false;
					}
				}
			}

			return true;
		}
		
		/// <summary>
		/// Shows the success symbol - An instant function
		/// </summary>
		internal	void	showSuccessSymbol()
		{
			Trace.LogEnter("DPMController", "showSuccessSymbol");
			m_dpm.DisplaySymbol(enSymbol.enSymbol_Success);

			// After the success symbol, the connected symbol follows 5 seconds later through the
			// connected icon timer.
			startConnectedIconDelayerTimerSafe();
		}

	  /// <summary>
		/// Shows the connected symbol - An instant function
		/// </summary>
		internal	void	showConnectedSymbol()
		{
			Trace.LogEnter("DPMController", "showSuccessSymbol");
			
			try
			{
				m_dpm.DisplaySymbol(enSymbol.enSymbol_Connected);
			}
			catch {}
		}

		/// <summary>
		/// Displays transfer symbol on the DPM - An instant function
		/// </summary>
		internal	void	showTransferSymbol()
		{
			Trace.LogEnter("DPMController", "showTransferSymbol");
			// The success timer is stopped so a pending delayed success symbol cannot overwrite
			// the busy symbol.
			stopSuccessIconDelayerTimerSafe();
			m_dpm.DisplaySymbol(enSymbol.enSymbol_Busy);
		}

		/// <summary>
		/// Displays failure symbol on the DPM - An instant function
		/// </summary>
		internal	void		showFailureSymbol()
		{
			Trace.LogEnter("DPMController", "showFailureSymbol");
			// The success timer is stopped so a pending delayed success symbol cannot overwrite
			// the failure symbol.
			stopSuccessIconDelayerTimerSafe();
			m_dpm.DisplaySymbol(enSymbol.enSymbol_Failure);
		}

		/// <summary>
		/// Imports device dependent DPM settings to the connected DPM device.
		/// </summary>
		internal void importDPMSettingsFromFile()
		{
			Trace.LogEnter("DPMController", "importDPMSettingsFromFile");
			
			// [1] Get the UI file name
			string	sFileSpec	=	"";

			// Show file selection dialog
			using (OpenFileDialog dOpenFileDialog = OpenFileHelper.getOpenFileDialog(ResManWLStrings.GetString(WLResIDs.FILE_FILTER_DPM_INI_FILES)))
			{
				if (DialogResult.Cancel == dOpenFileDialog.ShowDialog(FormManager.I.TopMostForm))
				{
					return;
				}
				sFileSpec	=	dOpenFileDialog.FileName;
			}

			// [2] Transfer the settings to DPM

			importDPMSettingsFromFile(sFileSpec, true/*bImportToDPM*/);
		}

		/// <summary>
		/// Imports device dependent DPM settings to the DPM device and optionally to UI,
		/// using the specified file.
		/// </summary>
		private void importDPMSettingsFromFile(string sFileSpec, bool bImportToDPM)
		{
			Trace.LogEnter("DPMController", "importDPMSettingsFromFile", "{0}", sFileSpec);

			// A null, empty or blank file name is ignored without a message.
			if (sFileSpec == null)
			{
				return;
			}
			sFileSpec	=	sFileSpec.Trim();
			if (sFileSpec == "")
			{
				return;
			}

			// Importing to the device requires exactly one connected device; an import into the UI
			// settings only does not.
			if (bImportToDPM && !isOnlyOneDPMConnected(WLResIDs.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE, WLResIDs.MESSAGE_ERROR_TOO_MUCH_DEVICES))
			{
				return;
			}

			try
			{
				m_dpm.ImportSettings(sFileSpec, bImportToDPM);
			}
			catch (Exception e)
			{
				ErrorHelper.ShowErrorMessage(e);
			}
		}

		/// <summary>
		/// Exports DPM settings from the DPM device to a file.
		/// </summary>
		internal void exportDPMSettingsToFile()
		{
			Trace.LogEnter("DPMController", "exportDPMSettingsToFile");

			// [1] Get the UI file name
			string	sFileSpec	=	"";
			using (SaveFileDialog dSaveFileDialog = OpenFileHelper.getSaveFileDialog("", ResManWLStrings.GetString(WLResIDs.FILE_FILTER_DPM_INI_FILES)))
			{
				if (DialogResult.Cancel == dSaveFileDialog.ShowDialog(FormManager.I.TopMostForm))
				{
					return;
				}
				sFileSpec	=	dSaveFileDialog.FileName;
			}

			// [2] Transfer the settings to UI
			exportDPMSettingsToFile(sFileSpec, true/*bExportFromDPM*/);
		}

		/// <summary>
		/// Exports DPM settings from the DPM device or teh UI into a file, depending on parameters.
		/// </summary>
		private void	exportDPMSettingsToFile(string sFileSpec, bool bExportFromDPM)
		{
			Trace.LogEnter("DPMController", "exportDPMSettingsToFile", "{0}", sFileSpec);

			if (sFileSpec == null)
			{
				return;
			}
			sFileSpec	=	sFileSpec.Trim();
			if (sFileSpec == "")
			{
				return;
			}

			if (bExportFromDPM && !isOnlyOneDPMConnected(WLResIDs.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE, WLResIDs.MESSAGE_ERROR_TOO_MUCH_DEVICES))
			{
				return;
			}

			try
			{
				// The target file is deleted first so the export writes a fresh file.
				DirectoryHelper.deleteFileSafe(sFileSpec);
				m_dpm.ExportSettings(sFileSpec, bExportFromDPM);
			}
			catch (Exception e)
			{
				ErrorHelper.ShowErrorMessage(e);
			}
		}

		/// <summary>
		/// Opens appropriated device specific dialogs to change settings.
		/// </summary>
		internal DialogResult showSettingsDialog(bool bShowWizard)
		{
			return showSettingsDialog(bShowWizard, DPMAdvancedSettingsPage.None);
		}

		/// <summary>
		/// Opens appropriated device specific dialogs to change settings.
		/// </summary>
		internal DialogResult showSettingsDialog(bool bShowWizard, DPMAdvancedSettingsPage advsettPage)
		{
			Trace.LogEnter("DPMController", "showSettDialog", "{0}", bShowWizard);

			// Outbound settings.
			m_dpm.SettingsReadOnly	=	WorklistMainClass.CommandLineInfo.DPMProtected;

			// Local variables
			DialogResult	drResult;
			enDpmDeviceType	devType		=	UserSettController.QuickAccess.DPM_DeviceType;	// Pre-default value
			string			sFile		=	"";	// Device dependent default settings file (dpm_eu, dpm_fr ... dpm_nuance), or the temp settings file if a physical device is connected.


			// [1] Determine the DPM device type, tempfile, and whether the connection is physical ("Connected") or not
			if (m_dpm.IsConnected)
			{
				// Check number of DPM devices: Do not allow if more than 1 DPM connected
				if (SpeechMike2ConfigHelper.I.NumberOfDPMs > 1)
				{
					FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_TOO_MUCH_DEVICES, WLResIDs.FORM_TITLE_ERROR_TOO_MUCH_DEVICES, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return DialogResult.Cancel;
				}

				// Everything is OK: It is a physical connection. 
				// => Retreive the settings from DPM to a tempfile and show the settings from that
			
				// DPM device type
				devType					=	m_dpm.DpmDeviceType;

				// Create an empty tempfile name
				sFile					=	getTempSettFile();
				// A leftover temp file is removed so the export below writes a fresh one.
				if (DirectoryHelper.CommonFastFileExists(sFile))
				{
					// Remove - If it exists, for robustness
					DirectoryHelper.deleteFileSafe(sFile);
				}
				// Device settings are downloaded without messages, then exported from the UI
				// settings into the temp file.
				transferSettingsFromDPM(false/*bWithConfirmMsg*/,false/*bConfirmAfterDownload*/);	// Create temp file by download device settings to the file
				exportDPMSettingsToFile(sFile, false/*bExportFromDPM*/);
			}
			else
			{
				// Get device type. The DPM device type will come from an advance settings dialog: Belgie/France... or other DSlim/DSlice EU or US specific type
				using (FrmList	dlist	= new FrmList())
				{
					// Set the data source
					dlist.DataSource		=	DPMDeviceTypeEnumItems.AllAsEnumValues.Clone();
					
					// Update form titlebar and instruction text
					dlist.Text				=	ResManWLStrings.GetString(WLResIDs.FORM_TITLE_CHOOSE_DEVICE_TYPE);
					dlist.Description		=	ResManWLStrings.GetString(WLResIDs.MESSAGE_CHOOSE_DEVICE_TYPE);

					// Point to the pre-selectd value
					foreach (EnumValue ev in (Object[])dlist.Items)
					{
						if (ev.Value.Id == (int)devType)
						{
							dlist.SelectedItem	=	ev;
							break;
						}
					}

					// Process dialog OK or Cancel
					if (DialogResult.OK == dlist.ShowDialog(FormManager.I.TopMostForm))
					{
						// Save the *.ini file switch setting: dpm_nl, dpm_be, dpm_fr ... etc
						devType				=	(enDpmDeviceType)((EnumValue)dlist.SelectedValue).Value.Id;

						// Save the setting persistent - next time will be automatically selected
						UserSettController.QuickAccess.DPM_DeviceType	=	devType;

						// Prepare the correct settings file
						sFile				=	getDeviceDependentSettFile(devType);
					}
					else
					{
						return DialogResult.Cancel;
					}
				}
			}

			// [2] Import the device dependent settings 
			if (DirectoryHelper.CommonFastFileExists(sFile))
			{
				importDPMSettingsFromFile(sFile, false/*bImportToDPM*/);
			}
			else
			{
				// Import default settings
				StringCollection	scDefaultHelpTexts		=	new StringCollection();
				// When the worktype info is missing, an empty help text keeps its place in the
				// list, and the worktype enum loop is skipped.
				IDictationPropertyInformation	info	=	DictContWrapper.getDictationPropertyInfoObject("Author");	// This should work for an SCE5 dictation server as well as SCE4
				scDefaultHelpTexts.Add(info.DisplayName);
				info	=	DictContWrapper.getDictationPropertyInfoObject("Worktype");
				scDefaultHelpTexts.Add(info != null ? info.DisplayName : "");
				
				// Mantis 1603
				StringCollection	scDictationWorktypeEnumIds	=	new StringCollection();
				if (info != null && info.EnumValues != null)
				{
					foreach (IEnumDescription info2 in info.EnumValues)
					{
						scDictationWorktypeEnumIds.Add(info2.Identifier);
					}
				}

				// The three empty entries are placeholders that keep the help text list in its
				// fixed order.
				scDefaultHelpTexts.Add("");
				scDefaultHelpTexts.Add("");	//Index Card Data List
				scDefaultHelpTexts.Add("");	//Barcode from DPM

				m_dpm.ApplyDefaultSettings(devType, scDefaultHelpTexts, Rules_ActiveAuthorProfileName, scDictationWorktypeEnumIds);
			}

			// [3] Configure PIN, PUK, Encryption and Keyword transfer buttons
			// Get all author profile entries; the author profiles with UISelectable property set are selected from them
			ProfileCollection allAuthorProfiles	=	UserSettController.I.getAllAuthorProfiles();

			// The dialog button handlers are attached only while the dialog is open and detached
			// right after it closes.
			m_dpm.ConfigurePINCodeButtonClicked							+=	this.changePINCode;
			m_dpm.ConfigurePUKCodeButtonClicked							+=	this.changePUKCode;
			m_dpm.AcceptEncryptionSettingButtonClicked					+=	this.changeEncryption;
			m_dpm.TransferKeywordsButtonClicked							+=	this.transferKeywords;
			m_dpm.DiscardEncryptionChanges								+=	this.discardEncryptionChanges;
			m_dpm.DiscardTransferSettingsToDifferentDeviceType			+=	this.discardTransferSettingsToDifferentDeviceType;

			// [4] Show dialog
			drResult	=	bShowWizard?
								m_dpm.ShowWizardDialog(		new DpmSettingsDialogArgs(	FormManager.I.TopMostForm,				
																						devType,
																						UserSettController.QuickAccess.Dict_ModeDSSPro)
															)
															:
								m_dpm.ShowSettingsDialog(	new DpmSettingsDialogArgs(	FormManager.I.TopMostForm,				
																						devType,
																						UserSettController.QuickAccess.Dict_ModeDSSPro,
																						allAuthorProfiles,
																						advsettPage)
															);

			try
			{
				m_dpm.ConfigurePINCodeButtonClicked						-=	this.changePINCode;
			}
			catch
			{}
			try
			{
				m_dpm.ConfigurePUKCodeButtonClicked						-=	this.changePUKCode;
			}
			catch
			{}
			try
			{
				m_dpm.AcceptEncryptionSettingButtonClicked				-=	this.changeEncryption;
			}
			catch
			{}
			try
			{
				m_dpm.TransferKeywordsButtonClicked						-=	this.transferKeywords;
			}
			catch
			{}
			try
			{
				m_dpm.DiscardEncryptionChanges							-=	this.discardEncryptionChanges;
			}
			catch
			{}
			try
			{
				m_dpm.DiscardTransferSettingsToDifferentDeviceType		-=	this.discardTransferSettingsToDifferentDeviceType;
			}
			catch
			{}

			// [2.5 > 3]
			if (drResult != DialogResult.Cancel)
			{
				// With no device ready, a temp file selected earlier no longer matches a device,
				// so the settings also go to the device dependent file.
				if (sFile == getTempSettFile()/*as set in code*/ && !m_dpm.IsReady)
				{
					// No physical connection, the user value preserving temp file is not valid any more: actualize it
					exportDPMSettingsToFile(getDeviceDependentSettFile(devType), false/*bExportFromDPM*/);
				}
				// Store settings in file and in DPM
				// [2012.04.24] Store the setting for the current DPM
				exportDPMSettingsToFile(sFile, false/*bExportFromDPM*/);
				saveSettingsToDefSettFileSafe();	// Save the settings as the new dpm_default.ini
				// [2012.04.24] For safety write to DPM in any case. Since the encryption set-up is done outside yet.
				if (!transferSettingsToDPM(sFile))
				{
					drResult			=		DialogResult.Cancel;
				}
			}

			// [4] Remove temp files if necessary
			string	sTempFile			=	getTempSettFile();
			if (DirectoryHelper.CommonFastFileExists(sTempFile))
			{
				DirectoryHelper.deleteFileSafe(sTempFile);
			}
			
			// Return
			return drResult;
		}
		
		#endregion

		#region Validity check functions
		
		/// <summary>
		/// Checks whether only one DPM device is connected and if not, it shows appropriate error messages and functions returns false
		/// </summary>
		/// <param name="errorNoConnected">resource string, text to be shown if no device is connected</param>
		/// <param name="errorTooManyConnected">resource string, text to be shown if more than one devices are connected</param>
		/// <returns></returns>
		internal bool	isOnlyOneDPMConnected(WLResId	errorNoConnected, WLResId errorTooManyConnected)
		{
			// A null resource ID suppresses the message but still returns false.
			if (!IsConnected)
			{
				if (errorNoConnected != null)
				{
					FormManager.MsgBox(errorNoConnected, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return false;
			}
			else if (SpeechMike2ConfigHelper.I.NumberOfDPMs > 1)
			{
				if (errorTooManyConnected != null)
				{
					FormManager.MsgBox(errorTooManyConnected, WLResIDs.FORM_TITLE_ERROR_TOO_MUCH_DEVICES, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return false;
			}

			return true;
		}

		#endregion

		#region PIN, PUK and Encryption changes

		/// <summary>
		/// PIN change event handler
		/// </summary>
		internal void	changePINCode(object sender, EventArgs e)
		{
			if (isOnlyOneDPMConnected(WLResIDs.MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_CONFIGURE_PIN_PUK, WLResIDs.MESSAGE_ERROR_TOO_MUCH_DEVICES))
			{
				// Check settings
				if (!m_dpm.Security)
				{
					FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_DPM_PIN_PUK_NOT_SUPPORTED, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// With no PIN change attempts left, the dialog is refused.
				if (m_dpm.PINChangeAttemptNumber <= 0)
				{
					FormManager.MsgBox(string.Format(ResManUICommon.GetString(ResIdsUICommon.ERROR_PIN_CODE_CANNOT_BE_CHANGED_WRONG_PUK_NO_MORE_ATTEMPT), 10), 
										ResManWLStrings.GetString(WLResIDs.FORM_TITLE_ERROR_TOO_MUCH_DEVICES), 
											MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				//Get new PIN
				using (FrmCodeDlg	dlg	=	new FrmCodeDlg())
				{
					dlg.Text						=	ResManWLStrings.GetString("FORM_TITLE_CHANGE_PIN_CODE");
					
					dlg.SetPINCode					=	true;
					dlg.HasPUKCode					=	m_dpm.HasPUK;
					dlg.PINChangeAttemptNumber		=	m_dpm.PINChangeAttemptNumber;
					dlg.OKButtonClick				+=	new System.ComponentModel.CancelEventHandler(PINPUKCodeHelper.commonOnEncryCodeOKButtonClick);
					dlg.SetPINEvent					+=	new Zentevik.GALNENIA.SpeechExec.UICommon.Forms.SetPINEventHandler(m_dpm.setPIN);
					
					// Process OK and Cancel
					if (DialogResult.OK != dlg.ShowDialog(FormManager.I.TopMostForm))
					{
						// After a cancel the counter is set to 10, but the next line always
						// overwrites it with the dialog's value.
						m_dpm.PINChangeAttemptNumber	=	 10;	// Reset PINChangeAttemptNumber - setPIN function will count it down if the PIN is incorrect but dialog was opened after Reset
					}
					m_dpm.PINChangeAttemptNumber		=	 dlg.PINChangeAttemptNumber;
				}
			}
		}


		/// <summary>
		/// PUK change event handler
		/// </summary>
		internal void	changePUKCode(object sender, EventArgs e)
		{
			if (isOnlyOneDPMConnected(WLResIDs.MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_CONFIGURE_PIN_PUK, WLResIDs.MESSAGE_ERROR_TOO_MUCH_DEVICES))
			{
				// Check settings
				if (!m_dpm.Security)
				{
					FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_DPM_PIN_PUK_NOT_SUPPORTED, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// A PUK that is already set cannot be changed.
				if (m_dpm.HasPUK)
				{
					FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_DPM_PUK_CANNOT_BE_CHANGED, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// Get new PUK
				using (FrmCodeDlg	dlg	=	new FrmCodeDlg())
				{
					dlg.Text						=	ResManWLStrings.GetString("FORM_TITLE_CHANGE_PUK_CODE");
					
					dlg.SetPINCode					=	false;
					dlg.OKButtonClick				+=	new System.ComponentModel.CancelEventHandler(PINPUKCodeHelper.commonOnEncryCodeOKButtonClick);
					
					// Process OK and Cancel
					if (DialogResult.Cancel != dlg.ShowDialog(FormManager.I.TopMostForm))
					{
						// Set dpm PUK
						try
						{
							m_dpm.setPUK(dlg.NewCode1Plain);
						}
						catch
						{
							FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_DPM_PUK_CANNOT_BE_CHANGED, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
		}
	
		/// <summary>
		/// Change encryption - Event handler for reacting to the encryption change button.
		/// </summary>
		/// <param name="encType">Encryption type. none, master_password, author_profile password</param>
		/// <param name="authorProfileName">Author profile name - optional: not used for masterpassword or none option</param>
		/// <returns>successfull or failed</returns>
		internal bool	changeEncryption(enEncryptionType encType, string authorProfileName)
		{
			// Check prerequisites
			if (!isOnlyOneDPMConnected(WLResIDs.MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_SET_ENCRYPTION_KEY, WLResIDs.MESSAGE_ERROR_TOO_MUCH_DEVICES))
			{
				return false;
			}

			// [1] Get current/historical key: only necessary encryption key must be entered:  This is used only for decrypting the dss file
			string	sCurrEncKey		=	"";
			using (FrmPwdDlg	dlg	=	new FrmPwdDlg())
			{
				dlg.ConfirmPasswordEditable		=	false;
				dlg.Text						=	ResManWLStrings.GetString("FORM_TITLE_CHANGE_ENCRYPTION_KEY");
				dlg.NewPassword1Label			=	ResManWLStrings.GetString("LABEL_ENTER_OLD_ENCRYPTION_KEY");
				dlg.AuthorProfileExplanationVisible		=	true;
				dlg.AuthorProfileExplanationLabel		=	ResManWLStrings.GetString("LABEL_WARNING_EMPTY_OLD_ENCRYPTION_KEY");
				// Process OK and Cancel
				if (dlg.ShowDialog(FormManager.I.TopMostForm) == DialogResult.Cancel)
				{
					return false;
				}
				sCurrEncKey	=	dlg.NewPassword1Plain;
			}

			// Again? Prerequisites may have changed
			if (!isOnlyOneDPMConnected(WLResIDs.MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_SET_ENCRYPTION_KEY, WLResIDs.MESSAGE_ERROR_TOO_MUCH_DEVICES))
			{
				return false;
			}
			
			try
			{
				switch (encType)
				{
					case enEncryptionType.enEncryptionNone:		// None
						m_dpm.setEncryptionKey(sCurrEncKey, "");
						break;

					case enEncryptionType.enEncryptionMasterPass:	// Master password key
						string sMasterKey	=	UserSettController.QuickAccess.Encr_MasterPassword;
						// A missing or empty master password stops the change before any key is
						// sent to the device.
						if (sMasterKey == null || sMasterKey == "")
						{
							FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_ENCRYPTION_KEY_CANNOT_BE_SET_EMPTY_MASTER_PASSWORD, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						m_dpm.setEncryptionKey(sCurrEncKey, FrmPwdDlg.EncryptionObject.DecryptString(sMasterKey));
						break;

					case enEncryptionType.enEncryptionAuthor:	// Author password
						AuthorProfile	authorProfile	=	UserSettController.I.getAuthorProfile(authorProfileName);
						m_dpm.setEncryptionKey(sCurrEncKey, FrmPwdDlg.EncryptionObject.DecryptString(authorProfile.Password));
						break;
				}
			}
			catch (ArgumentException)
			{
				FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_ENCRYPTION_KEYS_ARE_DIFFERENT, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;	
			}
			return true;
		}

		/// <summary>
		/// Shows result of keyword transferring
		/// </summary>
		internal	void	transferKeywords(bool success)
		{
			if (success)
			{
				FormManager.MsgBox(WLResIDs.MESSAGE_UPLOAD_SETT_TO_DPM_IS_DONE, WLResIDs.MESSAGE_TITLE_UPLOAD_SETT_TO_DPM, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_WHEN_UPLOADING_SETT_TO_DPM, WLResIDs.MESSAGE_TITLE_UPLOAD_SETT_TO_DPM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Msg box asking the user about discarding encryption changes
		/// </summary>
		/// <returns>true if the user answers No, false otherwise</returns>
		internal bool	discardEncryptionChanges()
		{
			DialogResult	drUserRes	=		FormManager.MsgBox(	ResManUICommon.GetString(ResIdsUICommon.MESSAGE_ENCR_CHANGES_WILL_BE_LOST), 
																WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, 
																MessageBoxButtons.YesNo, 
																MessageBoxIcon.Question
															);
			// Returns true only for "No", so closing the box or answering "Yes" discards the
			// changes.
			if (drUserRes == DialogResult.No)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Msg box asking the user about transferring settings to a different DPM device type
		/// </summary>
		/// <returns>true if the user cancels, false otherwise</returns>
		internal bool discardTransferSettingsToDifferentDeviceType(enDpmDeviceType devType)
		{
			DialogResult	drUserRes	=		FormManager.MsgBox(	WLResIDs.MESSAGE_WARNING_DIFFERENT_DEVICE_TYPES_WHEN_TRANSFERRING, 
																WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, 
																MessageBoxButtons.OKCancel, 
																MessageBoxIcon.Question
															);
			// Returns true only for "Cancel"; "OK" allows transfer to a different device type.
			if (drUserRes == DialogResult.Cancel)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	
		#endregion


		#region Private helper functions

		/// <summary>
		/// Save the DPM settings to the default settings file and, when a device is connected, to its device dependent settings file
		/// </summary>
		private void	saveSettingsToDefSettFileEx()
		{
			Trace.LogEnter("DPMController", "saveSettingsToDefSettFileEx");

			if (m_dpm != null)
			{
				StringCollection	sFileList	=	new StringCollection();
				
				// Create the default file
				sFileList.Add(DpmDefaultSettFile);
				
				// Create the Device dependent file extension file (dpm_eu, dpm_fr ... dpm_nuance)
				if (m_dpm.IsConnected)
				{
					// With a device connected the settings are also written to its device
					// dependent file.
					sFileList.Add ( getDeviceDependentSettFile(m_dpm.DpmDeviceType) ); 
				}

				foreach (string sFile in sFileList)
				{
					FileInfo	fi			=	new FileInfo(sFile);
					// The folder is created if needed and the old file deleted before each export.
					DirectoryHelper.createDirectory(fi.DirectoryName);
					DirectoryHelper.deleteFileSafe(sFile);
					m_dpm.ExportSettings(sFile, false);
				}
			}
		}
		/// <summary>
		/// Load the DPM settings from the default settings file, if it exists
		/// </summary>
		private void	loadSettingsFromDefSettFileEx()
		{
			Trace.LogEnter("DPMController", "loadSettingsFromDefSettFileEx");

			// Check if the file exists: Yes:
			if (m_dpm != null && DirectoryHelper.CommonFastFileExists(DpmDefaultSettFile))
			{
				m_dpm.ImportSettings(DpmDefaultSettFile, false);
			}
		}

		/// <summary>
		/// Wraps loadSettingsFromDefSettFileEx method and shows an error message if it fails
		/// </summary>
		/// <returns>true on success</returns>
		private bool	loadSettingsFromDefSettFileSafe()
		{
			Trace.LogEnter("DPMController", "loadSettingsFromDefSettFileSafe");

			try
			{
				loadSettingsFromDefSettFileEx();
				return true;
			}
			catch (Exception exp)
			{
				Trace.LogError("DPMController.loadSettingsFromDefSettFileSafe: " + exp.Message);
				// Failures are logged and shown to the user, and false is returned instead of an
				// exception.
				ErrorHelper.ShowErrorMessage(exp);
				return false;
			}
		}

		/// <summary>
		/// Wraps saveSettingsToDefSettFileEx method and shows an error message if it fails
		/// </summary>
		/// <returns>true on success</returns>
		private bool	saveSettingsToDefSettFileSafe()
		{
			Trace.LogEnter("DPMController", "saveSettingsToDefSettFileSafe");

			try
			{
				saveSettingsToDefSettFileEx();
				return true;
			}
			catch (Exception exp)
			{
				Trace.LogError("DPMController.saveSettingsToDefSettFileSafe: " + exp.Message);
				ErrorHelper.ShowErrorMessage(exp);
				return false;
			}
		}

		/// <summary>
		/// Gets the device dependent settings file of the given DPM device type
		/// </summary>
		private string getDeviceDependentSettFile(enDpmDeviceType dpmDeviceType)
		{
			// Convert enum value to file extension name

			string	enumDevicdeTypeString	=	dpmDeviceType.ToString();
			// Derives the file suffix from the enum name: the first step drops everything before
			// the second underscore-delimited segment, the second cuts at the next underscore. For
			// a name such as "enDpmDeviceType_D2NuanceSlide" the suffix is "_D2NuanceSlide",
			// giving "dpm_default_D2NuanceSlide.ini"; a name with a further underscore keeps only
			// the segment up to it. A name with no underscore after the first character is used
			// whole.
			enumDevicdeTypeString			=	enumDevicdeTypeString.IndexOf("_", 1) == -1		? enumDevicdeTypeString			: enumDevicdeTypeString.Substring(enumDevicdeTypeString.IndexOf("_", 1));
			enumDevicdeTypeString			=	enumDevicdeTypeString.IndexOf("_", 1) == -1		? enumDevicdeTypeString			: enumDevicdeTypeString.Substring(0, enumDevicdeTypeString.IndexOf("_", 1));
			// The suffix is inserted between the base name and the extension of
			// DPM_DEFAULT_SETT_FILE_NAME, so all device dependent files live beside
			// dpm_default.ini in the local user preferences folder.
			string	sFile					=	DirectoryHelper.LOCAL_USER_PREF_FOLDER
													+	Path.GetFileNameWithoutExtension(DPM_DEFAULT_SETT_FILE_NAME)
													+	enumDevicdeTypeString
													+	Path.GetExtension(DPM_DEFAULT_SETT_FILE_NAME);
			return sFile;
		}

		/// <summary>
		/// Gets the temporary settings file
		/// </summary>
		private	string getTempSettFile()
		{
			string	sFile					=	DirectoryHelper.LOCAL_USER_PREF_FOLDER
													+	Path.GetFileNameWithoutExtension(DPM_DEFAULT_SETT_FILE_NAME)
													+	"_temp"
													+	Path.GetExtension(DPM_DEFAULT_SETT_FILE_NAME);
			return	sFile;
		}

		
		/// <summary>
		/// Callback triggered when the delayer timer times out.
		/// </summary>
		private void onDPMSuccessIconDelayerTimer_Elapsed(	object sender, 
															ElapsedEventArgs e )
		{
			Trace.LogEnter("DPMController", "onDPMSuccessIconDelayerTimer_Elapsed");
			showSuccessSymbol();
		}

		/// <summary>
		/// Stop the timer if running.
		/// </summary>
		private void stopSuccessIconDelayerTimerSafe()
		{
			Trace.LogEnter("DPMController", "stopSuccessIconDelayerTimerSafe");
			if (m_timSuccessIconDPMDelayer != null)
			{
				m_timSuccessIconDPMDelayer.Stop();
			}
		}

		/// <summary>
		/// (Re-)Start the timer.
		/// </summary>
		private	void startSuccessIconDelayerTimerSafe()
		{
			Trace.LogEnter("DPMController", "startSuccessIconDelayerTimerSafe");
			if (m_timSuccessIconDPMDelayer != null)
			{
				// Stop followed by Start restarts the full interval when the timer is already
				// running.
				m_timSuccessIconDPMDelayer.Stop();
				m_timSuccessIconDPMDelayer.Start();
			}
		}

	
		/// <summary>
		/// Callback triggered when the delayer timer times out.
		/// </summary>
		private void onDPMConnectedIconDelayerTimer_Elapsed(	object sender, 
																ElapsedEventArgs e )
		{
			Trace.LogEnter("DPMController", "onDPMConnectedIconDelayerTimer_Elapsed");
			// The timer has AutoReset false, so this Stop only makes sure it stays off until
			// showSuccessSymbol restarts it.
			stopConnectedIconDelayerTimerSafe();
			
			showConnectedSymbol();
		}

		/// <summary>
		/// Stop the timer if running.
		/// </summary>
		private void stopConnectedIconDelayerTimerSafe()
		{
			Trace.LogEnter("DPMController", "stopConnectedIconDelayerTimerSafe");
			if (m_timConnectedIconDPMDelayer != null)
			{
				m_timConnectedIconDPMDelayer.Stop();
			}
		}

		/// <summary>
		/// (Re-)Start the timer.
		/// </summary>
		private void startConnectedIconDelayerTimerSafe()
		{
			Trace.LogEnter("DPMController", "startConnectedIconDelayerTimerSafe");
			if (m_timConnectedIconDPMDelayer != null)
			{
				// Stop followed by Start restarts the full 5 second interval when the timer is
				// already running.
				m_timConnectedIconDPMDelayer.Stop();
				m_timConnectedIconDPMDelayer.Start();
			}
		}
		#endregion


		#region Private members and constants

		private static	DPMController			m_I						=	null;				// This object is valid between initialize() and deinitialize() calls
		private	string							m_DpmDefaultSettFile	=	null;				// Default settings file name

		private object							m_lockObj				=	new object();		// Lock to make thread safe 'DPMDownloadRunning' property.
		private	bool					m_bDPMDownloadRunning			=	false;				// If [true], indicates a DPM download operation in progress.
		
		private	bool					m_bDPMDownloadSupressedCreateNewDict
																		=	false;				// Should we supress anything which triggers create new dictation while DPM Download is running?

		private System.Timers.Timer					m_timSuccessIconDPMDelayer				=	null;				// Timer for the LED - that success is by warming up
		private System.Timers.Timer					m_timConnectedIconDPMDelayer			=	null;				// Timer for the LED - that connected lamp has to be on all the time no matter what

		/// <summary>
		/// SpeechExec dpm controller/handler to build a bridge to DPM API handler
		/// </summary>
		private	DpmHandler				m_dpm					=	null;
		
		/// <summary>
		/// Common DPM default settings file name to save and read settings from DPM device
		/// </summary>
		private	const	string			DPM_DEFAULT_SETT_FILE_NAME		=	"dpm_default.ini";

		/// <summary>
		/// Maximum string length of DPM keyword
		/// </summary>
		private	const	int				DPM_MAX_KEYWORD_STRINGLEN		=	15;

		#endregion
	}
}
