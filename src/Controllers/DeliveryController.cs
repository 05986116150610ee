using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;
using System.Timers;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.ErrorHandling.Exceptions;
using Zentevik.GALNENIA.SpeechExec.UICommon.Delivery;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;

using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;


/************************INITIALISATION / DEINITIALISATION****************************/

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// This class implements the basic functionality necessary to display the Deliver window.
    /// </summary>
    internal sealed class DeliveryController
    {
		/************************INSTANCE SECTION*********************************/

		#region "Instance section"

		/***********************PROPERTIES********************************/

		#region Controller

		private static DeliveryController m_I = null;									// STATIC_CHECKED 

		internal static DeliveryController I
		{
			get
			{
				return m_I;
			}
		}

		#endregion Controller


		#endregion "Instance section"


		/*******************INITIALISATION / DEINITIALISATION *************************/

		#region Initialisation / Deinitialisation

		private DeliveryController()
		{
			Trace.LogEnter("DeliveryController", "DeliveryController");
		}


		internal static void initialize()
		{
			Trace.LogEnter("DeliveryController", "initialize");

			// A repeated initialize first tears down the old instance, which deletes its receiving
			// folder.
			DeliveryController.deinitialize();
			m_I = new DeliveryController();
			m_I.initializeInstance();
		}

		internal static void deinitialize()
		{
			Trace.LogEnter("DeliveryController", "deinitialize");

			if (m_I == null) return;

			m_I.deinitializeInstance();
			m_I = null;
		}

		#endregion


		/************************INSTANCE SECTION*********************************/
		#region "Instance section"


		/**************************CONSTANTS***********************************/

		#region Constants

		private const string RECEIVING_FOLDER_PREFIX = "RCV";
		private Zentevik.GALNENIA.SpeechExec.Delivery.Delivery			m_objDel = null;

		#endregion


		/***********************VARIABLES********************************/

		#region Variables

		private string m_sReceivingPath = "";			// path that holds the actual receiving folder
		private string m_sInbox = "";					// inbox path
		private string m_sOutbox = "";					// outbox path
		private string m_sSentItems = "";				// sent items path

		private FrmDeliveryProgress m_frmPrg;			// progress form

		private System.Timers.Timer m_timDelivery;

		private DeliveryPerformer m_delPerformer = null;	// performs the actual work

		#endregion


		/***********************HELPERS********************************/

		/// <summary>
		/// Gets the root folder of the receiving folder.
		/// </summary>
		private string ReceivingPath
		{
			get
			{
				return m_sReceivingPath;
			}
		}

		/// <summary>
		/// Gets the inbox folder
		/// </summary>
		private string InboxPath
		{
			get
			{
				return m_sInbox;
			}
		}

		/// <summary>
		/// Gets the outbox folder
		/// </summary>
		private string OutboxPath
		{
			get
			{
				return m_sOutbox;
			}
		}

		/// <summary>
		/// Gets the sent items folder
		/// </summary>
		private string SentItemsPath
		{
			get
			{
				return m_sSentItems;
			}
		}


		/// <summary>
		/// Create new Receiving folder with respect to the Receiving permissions
		/// </summary>
		internal void makeReceivingFolder()
		{
			Trace.LogEnter("DeliveryController", "makeReceivingFolder");

			// The user-specific folder name is built only once. Later calls reuse it unless it is
			// no longer writable.
			if (m_sReceivingPath == "")
			{//user-specific Receiving folder
				m_sReceivingPath = DirectoryHelper.addMissingBackslash(createReceivingFolderName(UserSettController.QuickAccess.USER_TEMP_PATH));
			}


			// If the folder is not writable, a new folder is created under the machine temp
			// directory. That new path is not checked again here.
			if (!DirectoryHelper.directoryWritable(this.ReceivingPath))
			{//There was no permission: create another receiving directory in machine's temp directory
				m_sReceivingPath = createReceivingFolderName(DirectoryHelper.getTempDirectory());
				DirectoryHelper.createDirectory(this.ReceivingPath);
			}
		}

		/// <summary>
		/// Creates a new receiving folder name, based on the RECEIVING_FOLDER_PREFIX.
		/// </summary>
		private string createReceivingFolderName(string sBaseFolder)
		{
			// Builds "RCV" + TickCount + "_" + the first 5 hex digits of a new GUID, for example
			// "RCV8812345_3fa9c". TickCount can be negative, which adds a minus sign.
			return Path.Combine(
				sBaseFolder
				,RECEIVING_FOLDER_PREFIX + Environment.TickCount.ToString() + "_" + System.Guid.NewGuid().ToString("N").Substring(0, 5));
		}


		internal bool TestPlugins(ArrayList logItems)
		{
			Hashtable errorDescriptions = new Hashtable(6);
			Hashtable tracelogDescriptions = new Hashtable(6);

			bool anyInitialized = m_objDel.TestPlugins(errorDescriptions, tracelogDescriptions);

			LogItem logItem;
			// Each plugin with an error description becomes one log entry. Unknown keys keep the
			// default item name.
			foreach (string key in errorDescriptions.Keys)
			{
				logItem = new LogItem();
				logItem.Description = errorDescriptions[key].ToString();
				// The trace-log table must have an entry for every key of the error table, or
				// ToString throws.
				logItem.FullDescription = tracelogDescriptions[key].ToString();

				switch (key)
				{
					case "PlugInSMAPI":
						logItem.ItemNameResID = WLResIDs.DELIVERY_SIMPLE_MAPI;
						break;

					case "PlugInMAPI":
						logItem.ItemNameResID = WLResIDs.DELIVERY_EXTENDED_MAPI;
						break;

					case "PlugInPOPSMTP":
						logItem.ItemNameResID = WLResIDs.DELIVERY_SMTP_POP;
						break;

					case "PlugInFTP":
						logItem.ItemNameResID = WLResIDs.DELIVERY_FTP;
						break;

					case "PlugInGroupwise":
						logItem.ItemNameResID = WLResIDs.DELIVERY_NOVELL_GROUPWISE;
						break;

					case "PlugInNotes":
						logItem.ItemNameResID = WLResIDs.DELIVERY_LOTUS_NOTES;
						break;
				}

				logItems.Add(logItem);
			}

			return anyInitialized;
		}


		private void UpdateDeliveryFolderPaths()
		{
			// init the paths
			m_sInbox = UserSettController.QuickAccess.USER_INBOX_PATH;
			Trace.Log("DeliveryController.initializeInstance: inbox. path: " + m_sInbox);
			m_sOutbox = UserSettController.QuickAccess.USER_OUTBOX_PATH;
			Trace.Log("DeliveryController.initializeInstance: outbox. path: " + m_sOutbox);
			m_sSentItems = UserSettController.QuickAccess.USER_SENT_FOLDER_PATH;
			Trace.Log("DeliveryController.initializeInstance: sentitems path: " + m_sSentItems);
		}

		/// <summary>
		/// initializes the DeliveryController.
		/// </summary>
		private void initializeInstance()
		{
			try
			{
				//initialise FrmDeliveryProgress form
				m_frmPrg = new FrmDeliveryProgress();
				// Reading Handle forces the progress form to create its window now, before any
				// delivery thread reports to it.
				IntPtr hwndProgressWindow = m_frmPrg.Handle;

				m_objDel = new Zentevik.GALNENIA.SpeechExec.Delivery.Delivery();

				Zentevik.GALNENIA.SpeechExec.Delivery.Delivery.DeleteTempDirectories();

				deleteUnusedReceivingFolders();
				makeReceivingFolder();

				Trace.Log("DeliveryController.initializeInstance: receiving path: " + m_sReceivingPath);

				UpdateDeliveryFolderPaths();


				// Initialize the Delivery System.
				m_objDel.Initialize(
					(IDictationPropertyControl)DictContWrapper.DictPropController
					, m_sInbox
					, m_sOutbox
					, m_sSentItems
					, this.ReceivingPath
					, LocalPreferencesManager.I.LocalPreferencesFilePath);

				initDeliveryPerformer();

				// register event handlers
				UserSettController.UserSettingsChanged += new DelUserSettingsChanged(this.onUserSettingsChanged);

				// enable or disable starting transmission
				enableDeliverySendNowIfPossible();

				m_timDelivery = new System.Timers.Timer();
				m_timDelivery.Stop();
				m_timDelivery.Elapsed += new ElapsedEventHandler(this.onDeliveryTimerElapsed);
				setDeliveryTimer();
			}
			catch (Exception ex)
			{
				Trace.LogError("Delivery cannot be initialised!");
				Trace.LogError(ex);
				deinitializeInstance();

				FormManager.MsgBox(ErrorHelper.ErrorString(ex)
					, "Delivery initialisation error"
					, MessageBoxButtons.OK
					, MessageBoxIcon.Error);
			}
		}

		private void setDeliveryTimer()
		{
			Trace.LogEnter("DeliveryController", "setDeliveryTimer");


			// UserSettController.I may be null during start-up or shutdown. Auto-send is then
			// treated as off.
			bool lAutoSendEnabled = UserSettController.I != null && UserSettController.QuickAccess.WL_AutoSendEnabled;

			if (!lAutoSendEnabled)
			{
				m_timDelivery.Stop();
				return;
			}

			int iInterval = UserSettController.I.getIntItem(SettingIDs.WL_AutoSendMinutes).IntValue;

			//convert minutes to milliseconds
			iInterval *= 60000;
			// The setting is in minutes, for example 5 becomes 300000 ms. Zero disables automatic
			// sending.
			if (iInterval == 0)
			{
				m_timDelivery.Stop();
				return;
			}

			if (m_timDelivery.Enabled)
			{//timer value was changed
				// Assigning Interval restarts the countdown, so it is written only when the value
				// has really changed.
				if (m_timDelivery.Interval != iInterval)
				{
					m_timDelivery.Stop();
					m_timDelivery.Interval = iInterval;
				}
			}
			else
			{
				m_timDelivery.Interval = iInterval;
			}

			// Reached only with auto-send enabled, so this always starts or keeps the timer
			// running.
			m_timDelivery.Enabled = lAutoSendEnabled;
		}

		private void onDeliveryTimerElapsed(object sender, ElapsedEventArgs e)
		{
			Trace.LogEnter("DeliveryController", "onDeliveryTimerElapsed");

			// A timer tick starts a pass only while Send Now is enabled.
			if (FunctionalityController.isFunctionalityEnabled(FunctionalityID.MNU_FILE_SEND_NOW))
				this.startByTimer();
		}

		/// <summary>
		/// Handler of the Controller's UserSettingsChanged event
		/// </summary>
		/// <param name="e">event parameters</param>
		private void onUserSettingsChanged(UserSettingsChangedEventArgs e)
		{
			Trace.LogEnter("DeliveryController", "onUserSettingsChanged");

			UpdateDeliveryFolderPaths();
			enableDeliverySendNowIfPossible();
			setDeliveryTimer();
		}


		/// <summary>
		/// init the object that does the delivery
		/// </summary>
		private void initDeliveryPerformer()
		{
			this.m_delPerformer = new DeliveryPerformer();
			this.m_delPerformer.DeliveryThreadStopped += new EventHandler(this.m_delPerformer_DeliveryThreadStopped);
			this.m_delPerformer.DeliveryProgressItemPrepared += new DelDeliveryProgressItemPrepared(this.m_delPerformer_DeliveryProgressItemPrepared);
			this.m_delPerformer.DeliveryProgressItemUpdated += new DelDeliveryProgressItemUpdated(this.m_delPerformer_DeliveryProgressItemUpdated);
			this.m_delPerformer.DeliveryInitSuccessful += new EventHandler(this.m_delPerformer_DeliveryInitSuccessful);
			this.m_delPerformer.DeliveryRoutingStarted += new EventHandler(this.m_delPerformer_DeliveryRoutingStarted);
		}


        /// <summary>
		/// explicitly called deinitialize function
		/// </summary>
		private void deinitializeInstance()
		{
            // Deletes the receiving folder with its contents. Callers of initialize then need
            // makeReceivingFolder again.
            DirectoryHelper.deleteDirectorySafe(m_sReceivingPath, true);
			m_sReceivingPath = "";

			UserSettController.UserSettingsChanged -= new DelUserSettingsChanged(this.onUserSettingsChanged);
			if (m_timDelivery != null)
			{
				m_timDelivery.Stop();
				m_timDelivery.Elapsed -= new ElapsedEventHandler(this.onDeliveryTimerElapsed);
			}

			m_sInbox = "";
			m_sOutbox = "";
			m_sSentItems = "";
		}

		~DeliveryController()
		{
			// The finalizer must not throw, so any failure while deleting is ignored.
			try { deinitializeInstance(); }
			catch { /* exceptions are ignored */ }
		}

		/// <summary>
		/// Checks whether the delivery subsystem is initialized successfully.
		/// </summary>
		internal static bool IsDeliverySubsystemAvailable
		{
			get
			{
				return m_I != null && m_I.m_objDel != null;
			}
		}

        internal static bool IsDeliveryTransferPossible
        {
            get
            {
                // Only called after IsAnyEmailAvailable or IsAnyFTPAvailable, both of which
                // require m_I to be non-null.
                return (IsAnyEmailAvailable || IsAnyFTPAvailable) && m_I.m_delPerformer != null;
            }
        }

		/// <summary>
		/// Determines whether there is any default e-mail address available.
		/// </summary>
		internal static bool IsAnyEmailAvailable
		{
			get
			{
				return DeliveryController.IsDeliverySubsystemAvailable && DeliveryController.I.getManDelActiveEmailProfile() != null;
			}
		}

		/// <summary>
		/// Checks whether any E-mail profile is configured for manual E-mail delivery.
		/// </summary>
		internal static bool IsManDelEmailAvailable
		{
			get
			{
				return DeliveryController.IsDeliverySubsystemAvailable 
					&& UserSettController.QuickAccess.ManDel_EMailEnabled
					&& 
					(
						DeliveryController.I.getManDelActiveEmailProfile() != null
							|| UserSettController.QuickAccess.Del_EmailUseQuickSend
					);
			}
		}

		/// <summary>
		/// Checks whether any E-mail profile is configured for immediate E-mail sending when the dictation has been finished.
		/// </summary>
		internal static bool IsDictFinishDelEmailAvailable
		{
			get
			{
				return DeliveryController.IsDeliverySubsystemAvailable 
					&& UserSettController.QuickAccess.Dict_SendByMailWhenDictFinished
					&& 
					(
						DeliveryController.I.getManDelActiveEmailProfile() != null 
							|| UserSettController.QuickAccess.Del_EmailUseQuickSend
					);
			}
		}

		/// <summary>
		/// Checks whether any FTP profile is configured for manual FTP delivery.
		/// </summary>
		internal static bool IsAnyFTPAvailable
		{
			get
			{
				return DeliveryController.IsDeliverySubsystemAvailable && DeliveryController.I.getManDelActiveFTPProfile() != null;
			}
		}

		/// <summary>
		/// Checks whether the FTP transmission is enabled and configured for manual delivery.
		/// </summary>
		internal static bool IsManDelFTPAvailable
		{
			get
			{
				return DeliveryController.IsDeliverySubsystemAvailable 
					&& UserSettController.QuickAccess.ManDel_FTPEnabled
					&& DeliveryController.I.getManDelActiveFTPProfile() != null;
			}
		}

		/// <summary>
		/// Checks whether the FTP transmission is enabled and configured for immediate FTP transmission when the dictation has been finished.
		/// </summary>
		internal static bool IsDictFinishDelFTPAvailable
		{
			get
			{
				return DeliveryController.IsDeliverySubsystemAvailable 
					&& UserSettController.QuickAccess.Dict_SendByFTPWhenDictFinished
					&& DeliveryController.I.getManDelActiveFTPProfile() != null;
			}
		}



		/// <summary>
		/// Determines whether the delivery or transcriptionist notification is currently running or not.
		/// </summary>
		internal bool IsDeliveryRunning
		{
			get
			{
				return this.m_delPerformer != null && this.m_delPerformer.DeliveryRunning;
			}
		}

		/// <summary>
		/// Gets the Handle of the delivery's progress window.
		/// </summary>
		internal System.IntPtr ProgressWindowHandle
		{
			get
			{
				System.IntPtr hwndProgressWindow = System.IntPtr.Zero;

				// A handle is returned only for a visible, undisposed progress form. Otherwise
				// Zero is returned.
				if (m_frmPrg != null && !m_frmPrg.IsDisposed && m_frmPrg.Visible)
				{
					try
					{
						hwndProgressWindow = m_frmPrg.Handle;
					}
					catch { }
				}

				return hwndProgressWindow;
			}
		}




		/// <summary>
		/// get active profile for DPM Download Event e-mail sending
		/// </summary>
		/// <returns>active EMail profile for DPM Download transmission</returns>
		private EMailProfileBase	getDPMDownloadDelActiveEmailProfile()
		{
			Trace.LogEnter("DeliveryController", "getDPMDownloadDelActiveEmailProfile");

			return this.getActiveProfile(SettingIDs.DPM_ActiveMailProfileIDAfterDownload, SettingIDs.WL_EMailProfiles) as EMailProfileBase;
		}

		/// <summary>
		/// get active profile for DDF Server dictfinished event e-mail sending
		/// </summary>
		/// <returns>active EMail profile for DictFinished event transmission</returns>
		private EMailProfileBase	getDictFinishDelActiveEmailProfile()
		{
			Trace.LogEnter("DeliveryController", "getDictFinishDelActiveEmailProfile");

			return this.getActiveProfile(SettingIDs.Dict_ActiveMailProfileIDWhenDictFinished, SettingIDs.WL_EMailProfiles) as EMailProfileBase;
		}


		/// <summary>
		/// get active profile for DPM Download Event FTP sending
		/// </summary>
		/// <returns>active FTP profile for DPM Download transmission</returns>
		private FTPProfile	getDPMDownloadDelActiveFTPProfile()
		{
			Trace.LogEnter("DeliveryController", "getDPMDownloadDelActiveFTPProfile");

			return getManDelActiveFTPProfile();
		}

		/// <summary>
		/// get active profile for DDF Server dictfinished event FTP sending
		/// </summary>
		/// <returns>active FTP profile for DictFinished event transmission</returns>
		private FTPProfile	getDictFinishDelActiveFTPProfile()
		{
			Trace.LogEnter("DeliveryController", "getDictFinishDelActiveFTPProfile");

			return getManDelActiveFTPProfile();
		}

		/// <summary>
		/// get active profile for manual e-mail sending
		/// </summary>
		/// <returns>active EMail profile for manual transmission</returns>
		private EMailProfileBase	getManDelActiveEmailProfile()
		{
			Trace.LogEnter("DeliveryController", "getManDelActiveEmailProfile");

			return this.getActiveProfile(SettingIDs.ManDel_ActiveMailProfileID, SettingIDs.WL_EMailProfiles) as EMailProfileBase;
		}

		/// <summary>
		/// get active profile for FTP user-initiated sending
		/// </summary>
		/// <returns>FTP active profile for user-initiated transmission</returns>
		private FTPProfile	getManDelActiveFTPProfile()
		{
			Trace.LogEnter("DeliveryController", "getManDelActiveFTPProfile");

			return this.getActiveProfile(SettingIDs.WL_FTPActiveProfileID, SettingIDs.WL_FTPProfiles) as FTPProfile;
		}

		/// <summary>
		/// get the active profile
		/// </summary>
		/// <param name="activeProfileSettID">ID holding the name of active profile</param>
		/// <param name="profileCollSettID">ID holding the collection of available profiles</param>
		/// <returns>active profile</returns>
		private DeliveryProfileBase getActiveProfile(Zentevik.GALNENIA.SpeechExec.Common.IDs.SettingID activeProfileSettID, Zentevik.GALNENIA.SpeechExec.Common.IDs.SettingID profileCollSettID)
		{
			Trace.LogEnter("DeliveryController", "getActiveProfile");

			string sActiveEditedMailProfileID = UserSettController.I.getStringItem(activeProfileSettID).Value;
			// An empty active-profile ID means no profile is selected. A name missing from the
			// collection also gives null.
			if (sActiveEditedMailProfileID == "")
				return (DeliveryProfileBase)null;

			ProfileCollection profileColl = UserSettController.I.getProfileColl(profileCollSettID);
			if (profileColl != null)
			{
				if (profileColl.Exists(sActiveEditedMailProfileID))
					return profileColl[sActiveEditedMailProfileID] as DeliveryProfileBase;
			}

			return (DeliveryProfileBase)null;
		}




        /// <summary>
        /// Sends an XML dictionary-based delivery notification mail with optional attachments,
		/// if it is configured so.
        /// </summary>
		internal bool dictFinishEMailDeliverDictationIfConfigured(string sDictFileSpec)
		{
			Trace.LogEnter("DeliveryController", "dictFinishEMailDeliverDictationIfConfigured", "{0}", sDictFileSpec);
			return this.dictFinishEMailDeliverDictationIfConfigured(sDictFileSpec, true);
		}

		/// <summary>
		/// Sends an XML dictionary-based delivery notification mail with optional attachments,
		/// if it is configured so.
		/// </summary>
		internal bool dictFinishEMailDeliverDictationIfConfigured(string sDictFileSpec, bool bHandleError)
		{
			Trace.LogEnter("DeliveryController", "dictFinishEMailDeliverDictationIfConfigured", "{0}, {1}", sDictFileSpec, bHandleError);
			Trace.Log("start dictFinishEMailDeliverDictationIfConfigured");

			string sPluginID = "";
			try
			{
				if (UserSettController.QuickAccess.Dict_SendByMailWhenDictFinished)
				{
					if (UserSettController.QuickAccess.Del_EmailUseQuickSend)
					{//using QuickSend
						return this.quickSendDictationsWithDefaultProgram(sDictFileSpec, UserSettController.QuickAccess.Dict_MailContentsXMLWhenDictFinished);
					}
					else
					{//using delivery plugins with the selected profile

						EMailProfileBase emailProfile = this.getDictFinishDelActiveEmailProfile();
						if (emailProfile == null)
						{
							Trace.Log("dictFinishEMailDeliverDictationIfConfigured: No active e-mail profile");
							return false;
						}
						sPluginID = DeliveryUIHelper.I.getPluginIDFromProfile(emailProfile);

						this.m_objDel.ApplyXMLSettingsString(sPluginID, emailProfile.SpecialSettingString);

						return this.queueDictation(sDictFileSpec, sPluginID, UserSettController.QuickAccess.Dict_MailContentsXMLWhenDictFinished, UserSettController.QuickAccess.Dict_AlwaysDisplayMailDialogWhenDictFinished);
					}
				}
				else
					Trace.Log("dictFinishEMailDeliverDictationIfConfigured: E-mail is not enabled");
			}
			catch (Exception ex)
			{
				// bHandleError=false rethrows, so the caller receives the original exception.
				if (bHandleError)
				{
					ErrorHelper.ShowErrorMessage(ex);
				}
				else
				{
					throw;
				}
			}

			return false;
		}




		/// <summary>
		/// Sends a set of DPM Download prepared via SMTP, if this is configured.
		/// </summary>
		/// <returns>the successfully queued dictation files</returns>
		internal StringCollection batchDeliverDPMDownloadedDictationsIfConfigured(string[] arrDictFileSpec
			, bool bUseDPMDownloadSettings
			, bool bDoEmail, bool bDoFTP)
		{
			Trace.LogEnter("DeliveryController", "batchDeliverDictationsIfConfigured", "{0}, {1}, {2}"
				, bUseDPMDownloadSettings
				, bDoEmail
				, bDoFTP
				);

			StringCollection collSuccessList = new StringCollection();
			// A null or empty list returns an empty collection without touching any settings.
			if (arrDictFileSpec == null || arrDictFileSpec.Length == 0)
				return collSuccessList;

			// The caller's flag can only be narrowed by settings. For example, bDoEmail=true with
			// e-mail disabled in the chosen settings becomes false.
			if (bDoEmail) bDoEmail = (bUseDPMDownloadSettings ?
							UserSettController.QuickAccess.DPM_SendByMailAfterDownload :
							UserSettController.QuickAccess.ManDel_EMailEnabled);
			if (bDoFTP) bDoFTP = (bUseDPMDownloadSettings ?
							UserSettController.QuickAccess.DPM_SendByFTPAfterDownload :
							UserSettController.QuickAccess.ManDel_FTPEnabled);

			if (!bDoEmail && !bDoFTP)
				return collSuccessList;

			string sPluginID = "";
			bool bAlwaysDispEmailDialog = false;
			string sPreConfEmailContents = "";

			if (bDoEmail)
			{
				EMailProfileBase emailProfile =
					(bUseDPMDownloadSettings) ?
						getDPMDownloadDelActiveEmailProfile()
						: getManDelActiveEmailProfile();

				if (emailProfile == null)
				{
					bDoEmail = false;
				}
				else
				{
					sPluginID = DeliveryUIHelper.I.getPluginIDFromProfile(emailProfile);
					// A profile without a plugin ID disables e-mail for this batch.
					bDoEmail = sPluginID != "";

					if (bDoEmail)
					{
						bAlwaysDispEmailDialog = (bUseDPMDownloadSettings ?
							UserSettController.QuickAccess.DPM_AlwaysDisplayMailDialogAfterDownload
							: UserSettController.QuickAccess.ManDel_AlwaysDisplayMailDialog);

						sPreConfEmailContents = bUseDPMDownloadSettings ?
							UserSettController.QuickAccess.DPM_MailContentsXMLAfterDownload
							: UserSettController.QuickAccess.ManDel_MailContentsXML;

						// QuickSend handles e-mail at once. The plugin e-mail path is turned off,
						// and the whole list counts as queued if QuickSend reports an attempt.
						if (UserSettController.QuickAccess.Del_EmailUseQuickSend)
						{
							bDoEmail = false;
							if (this.quickSendDictationsWithDefaultProgram(arrDictFileSpec, sPreConfEmailContents))
								collSuccessList.AddRange(arrDictFileSpec);
						}
					}
				}
			}

			if (bDoFTP)
			{
				FTPProfile ftpProfile =
					(bUseDPMDownloadSettings) ?
						getDPMDownloadDelActiveFTPProfile()
						: getManDelActiveFTPProfile();

				bDoFTP = ftpProfile != null;
			}

			if (!bDoEmail && !bDoFTP)
				return collSuccessList;

			if (bDoEmail)
			{
				if (bUseDPMDownloadSettings)
					this.m_objDel.ApplyXMLSettingsString(sPluginID, getDPMDownloadDelActiveEmailProfile().SpecialSettingString);
				else
					this.applyEMailConfiguration(this.m_objDel);
			}

			return this.startBatchDelivery(arrDictFileSpec, bDoEmail, sPluginID, bAlwaysDispEmailDialog, sPreConfEmailContents, bDoFTP
				, ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_DELIVERY_GENERIC));
		}


		private StringCollection startBatchDelivery(string[] arrFileSpecs, bool bDoEmail, string sEmailPluginID, bool bAlwaysDispEmailDialog, string sPreConfEmailContents, bool bDoFtp, string sProgressDialogText)
		{
			Trace.LogEnter("DeliveryController", "startBatchDelivery", "{0}, {1}, {2}, {3}, {4}, {5}"
				, bDoEmail
				, sEmailPluginID
				, bAlwaysDispEmailDialog
				, sPreConfEmailContents
				, bDoFtp
				, sProgressDialogText
				);

			DeliveryThreadParam op = new DeliveryThreadParam();
			op.RunInNewThread = true;

			op.DoEMail = bDoEmail;

			op.EmailPluginID = sEmailPluginID;
			op.PreConfEmailContents = sPreConfEmailContents;
			op.AlwaysDispEmailDialog = bAlwaysDispEmailDialog;
			op.DoFTP = bDoFtp;

			op.FileSpecs = arrFileSpecs;

			using (FrmProgressWindow dlgProgress = new FrmProgressWindow())
			{
				dlgProgress.Text = sProgressDialogText;
				op.ProgressCallback = dlgProgress;

				// The worker is queued before ShowDialog, which blocks here until the worker calls
				// End. The modal loop keeps processing messages, so the worker's Invoke calls onto
				// the main form still run.
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.doBatchDeliveryInThread), op);

				dlgProgress.ShowDialog(WorklistMainClass.I.MainForm);
			}

			// Read after the dialog has closed, when the worker has finished adding to the list.
			return op.SuccessfullyQueuedFiles;
		}

		private void doBatchDeliveryInThread(object threadParam)
		{
			Trace.LogEnter("DeliveryController", "doBatchDeliveryInThread");

			DeliveryThreadParam dtp = threadParam as DeliveryThreadParam;

			NameValueCollection nvcLocalUserSettings = new NameValueCollection();

			bool bRunInNewThread = dtp.RunInNewThread;

			bool bEndless = false;
			string[] fileSpecsToDeliver = dtp.FileSpecs;

			FileOperationResult fioResult = new FileOperationResult(false);

			if (bRunInNewThread && fileSpecsToDeliver.Length > 0)
				dtp.ProgressCallback.Begin(0, fileSpecsToDeliver.Length);

			try
			{
				bool bSuccessfullyQueued = false;

				for (int ciFileCounter = 0; ciFileCounter < fileSpecsToDeliver.Length; ciFileCounter++)
				{
					bSuccessfullyQueued = false;
					string sCurrentFileSpec = fileSpecsToDeliver[ciFileCounter];

					// A stop requested in the progress window is honoured before each file, not in
					// the middle of one.
					if (bRunInNewThread && dtp.ProgressCallback.IsAborting)
						break;

					try
					{
						if (bRunInNewThread && !dtp.ProgressCallback.IsAborting)
							dtp.ProgressCallback.SetProgressLabel(DirectoryHelper.getFileName(sCurrentFileSpec));

						if (dtp.DoEMail)
						{
							bSuccessfullyQueued = DeliveryController.I.queueDictation(
								sCurrentFileSpec, dtp.EmailPluginID, dtp.PreConfEmailContents, dtp.AlwaysDispEmailDialog);
						}

						if (dtp.DoFTP)
						{
							bSuccessfullyQueued = DeliveryController.I.queueDictationToFTP(
								sCurrentFileSpec, this.getManDelActiveFTPProfile());
						}


						if (bSuccessfullyQueued)
							dtp.SuccessfullyQueuedFiles.Add(sCurrentFileSpec);
					}
					catch (Exception ex)
					{
						// Any exception for one file stops the rest of the batch. Files queued
						// before it stay in the success list.
						bEndless = true;
						Trace.LogError(ex);
					}

					if (bEndless)
						break;


					if (bRunInNewThread && !dtp.ProgressCallback.IsAborting)
						dtp.ProgressCallback.Increment(1);

					if (bRunInNewThread && dtp.ProgressCallback.IsAborting)
						break;
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally
			{
				if (bRunInNewThread)
					dtp.ProgressCallback.End();
			}
		}


        /// <summary>
        /// Transfers the specified dictation file to another directory when the
        /// specified manual dictation file delivery option is enabled.
        /// </summary>
		internal bool dictFinishFTPDeliverDictationIfConfigured(string sDictFileSpec)
		{
			Trace.LogEnter("DeliveryController", "dictFinishFTPDeliverDictationIfConfigured", "{0}", sDictFileSpec);
			return this.dictFinishFTPDeliverDictationIfConfigured(sDictFileSpec, true);
		}

		/// <summary>
		/// Transfers the specified dictation file through FTP if this is configured so.
		/// </summary>
		internal bool dictFinishFTPDeliverDictationIfConfigured(string sDictFileSpec, bool bHandleError)
		{
			Trace.LogEnter("DeliveryController", "dictFinishFTPDeliverDictationIfConfigured", "{0}, {1}", sDictFileSpec, bHandleError);
			Trace.Log("start manualFTPDeliverDictationIfConfigured");

			try
			{
				if (UserSettController.QuickAccess.Dict_SendByFTPWhenDictFinished)
				{
					// get active profile
					FTPProfile activeProfile = this.getDictFinishDelActiveFTPProfile();
					if (activeProfile == null)
					{
						Trace.Log("dictFinishFTPDeliverDictationIfConfigured: No active FTP profile");
						return false;
					}

					return this.queueDictationToFTP(sDictFileSpec, activeProfile);
				}
				else
					Trace.Log("dictFinishFTPDeliverDictationIfConfigured: FTP is not enabled");
			}
			catch (Exception ex)
			{
				if (bHandleError)
				{
					ErrorHelper.ShowErrorMessage(ex);
				}
				else
				{
					throw;
				}
			}

			return false;
		}


		internal void manualEMailTranscriptionistNotificationsIfConfigured(string sDictXMLSpec, string[] arrToAddresses, bool bForceAttachmentsDialog)
		{
			Trace.LogEnter("DeliveryController", "manualEMailTranscriptionistNotificationsIfConfigured", "{0}, {1}", sDictXMLSpec, bForceAttachmentsDialog);
			Trace.Log("start manualEMailTranscriptionistNotificationsIfConfigured");

			// With QuickSend active, the notification goes straight to the default mail program
			// and no plugin profile is needed.
			if (UserSettController.QuickAccess.Del_EmailUseQuickSend)
			{
				this.quickSendNotificationWithDefaultProgram(sDictXMLSpec, arrToAddresses);
				return;
			}

			string sPluginID = "";

			EMailProfileBase emailProfile = this.getManDelActiveEmailProfile();
			if (emailProfile == null)
			{
				Trace.Log("manualEMailTranscriptionistNotificationsIfConfigured: No active e-mail profile");
				return;
			}

			sPluginID = DeliveryUIHelper.I.getPluginIDFromProfile(emailProfile);

			this.queueNotification(sDictXMLSpec, sPluginID, arrToAddresses, bForceAttachmentsDialog);
		}



		internal bool quickSendNotificationWithDefaultProgram(string sXmlFileSpec, string[] recipients)
		{
			return m_objDel.QuickSend(new string[] { sXmlFileSpec }, UserSettController.QuickAccess.ManDel_MailContentsXML
				, System.IO.Path.GetFileName(sXmlFileSpec)
				, enMsgTypes.NOTIFICATION
				, recipients);
		}

		/// <summary>
		/// QuickSends the files with the default mailer and returns true if an attempt was made to send and mail (even if user aborted later).
		/// </summary>
		/// <param name="sDictFileSpecs"></param>
		/// <returns></returns>
		internal bool quickSendDictationsWithDefaultProgram(string sDictFileSpecs, string mailSettingsXml)
		{
			return quickSendDictationsWithDefaultProgram(new string[] {sDictFileSpecs}, mailSettingsXml);
		}


		/// <summary>
		/// QuickSends the files with the default mailer and returns true if an attempt was made to send and mail (even if user aborted later).
		/// </summary>
		/// <param name="sDictFileSpecs"></param>
		/// <returns></returns>
		internal bool quickSendDictationsWithDefaultProgram(string[] sDictFileSpecs, string mailSettingsXml)
		{
			Trace.LogEnter("DeliveryController", "QuickSendDictationsWithDefaultProgram");

			ArrayList attachmentList = new ArrayList();
			string[] attachments = null;
			string subject = "";
			string dictPath;
			foreach (string sDictFile in sDictFileSpecs)
			{
				dictPath = Path.GetDirectoryName(sDictFile);

				// The returned names are relative to the dictation's folder, so they are combined
				// with it.
				DictContWrapper.DictFileMan.GetDictationFiles(ref attachments, sDictFile);

				foreach (string file in attachments)
				{
					attachmentList.Add(Path.Combine(dictPath, file));
				}
				// For multiple files the subject lists all names, for example "a.dss; b.dss".
				StringHelper.addPostfixIfNotEmpty(ref subject, "; ");
				subject += Path.GetFileName(sDictFile);
			}

			// With no attachments found, QuickSend is not called and false is returned.
			if (attachmentList.Count > 0)
			{
				return m_objDel.QuickSend((string[])attachmentList.ToArray(typeof(string))
					, mailSettingsXml
					, subject
					, enMsgTypes.DICTATION);
			}
			return false;
		}



		/************************************************************/


		/// <summary>
		/// Sends an XML dictionary-based delivery notification mail with optional attachments,
		/// if it is configured so.
		/// </summary>
		internal bool manualEMailDeliverDictationIfConfigured(string sDictFileSpec)
		{
			Trace.LogEnter("DeliveryController", "manualEMailDeliverDictationIfConfigured", "{0}", sDictFileSpec);
			Trace.Log("start manualEMailDeliverDictationIfConfigured");

			string sPluginID = "";

			if (UserSettController.QuickAccess.ManDel_EMailEnabled)
			{
				EMailProfileBase emailProfile = this.getManDelActiveEmailProfile();
				if (emailProfile == null)
				{
					Trace.Log("manualEMailDeliverDictationIfConfigured: No active e-mail profile");
					return false;
				}

				sPluginID = DeliveryUIHelper.I.getPluginIDFromProfile(emailProfile);

				this.applyEMailConfiguration(this.m_objDel);

				return this.queueDictation(sDictFileSpec, sPluginID, UserSettController.QuickAccess.ManDel_MailContentsXML, UserSettController.QuickAccess.ManDel_AlwaysDisplayMailDialog);
			}
			else
				Trace.Log("manualEMailDeliverDictationIfConfigured: E-mail is not enabled");

			return false;
		}


		/// <summary>
		/// Transfers the specified dictation file to another directory when the
		/// specified manual dictation file delivery option is enabled.
		/// </summary>
		internal bool manualFTPDeliverDictationIfConfigured(string sDictFileSpec)
		{
			Trace.LogEnter("DeliveryController", "manualFTPDeliverDictationIfConfigured", "{0}", sDictFileSpec);
			Trace.Log("start manualFTPDeliverDictationIfConfigured");

			if (UserSettController.QuickAccess.ManDel_FTPEnabled)
			{
				// get active profile
				FTPProfile activeProfile = this.getManDelActiveFTPProfile();
				if (activeProfile == null)
				{
					Trace.Log("manualFTPDeliverDictationIfConfigured: No active FTP profile");
					return false;
				}

				return this.queueDictationToFTP(sDictFileSpec, activeProfile);
			}
			else
				Trace.Log("manualFTPDeliverDictationIfConfigured: FTP is not enabled");

			return false;
		}


		internal bool queueDictationToFTP(string sDictFileSpec, FTPProfile oFTPProfile)
		{
			Trace.LogEnter("DeliveryController", "queueDictationToFTP", "{0}", sDictFileSpec);

			if (oFTPProfile != null)
			{
				string sPreConfDeliveryOptionsXML = oFTPProfile.SpecialSettingString;
				// FTP items always use the "PlugInFTP" plugin with the profile's settings XML, and
				// the mail dialog is never forced.
				return this.queueDictation(sDictFileSpec, "PlugInFTP", sPreConfDeliveryOptionsXML, false);
			}

			return false;
		}



		/*************************************************************/




		private void setMailTemplateToAddresses(MailTemplateClass template, string[] arrToAddresses)
		{
			Trace.LogEnter("DeliveryController", "setMailTemplateToAddresses");

			template.To = arrToAddresses;
		}

		private string[] getMailTemplateAttachments(MailTemplateClass template)
		{
			Trace.LogEnter("DeliveryController", "getMailTemplateAttachments");

			if (template != null)
				return template.Attachments;

			return null;
		}

		/// <summary>
		/// copies the specified contents of the array to the specified string collection
		/// </summary>
		private void addAttachmentsToColl(string[] arrAttachFiles, ref StringCollection collTarget)
		{
			Trace.LogEnter("DeliveryController", "addAttachmentsToColl");

			if (collTarget == null)
				collTarget = new StringCollection();

			if (arrAttachFiles == null || arrAttachFiles.Length == 0)
				return;

			for (int i = 0; i < arrAttachFiles.Length; i++)
			{
				if (!collTarget.Contains(arrAttachFiles[i]))
					collTarget.Add(arrAttachFiles[i]);
			}
		}






        /// <summary>
        /// Sends an XML dictionary-based delivery notification mail with optional attachments.
        /// </summary>
		internal void queueNotification(string sDictXMLSpec, string sDlvrPluginID, string[] arrToAddresses, bool bForceMailDialogDisplay)
		{
			Trace.LogEnter("DeliveryController", "queueNotification", "{0}, {1}, {2}", sDictXMLSpec, sDlvrPluginID, bForceMailDialogDisplay);

			TemplateClass dlvrTemplate = null;

			Trace.Log("queueNotification.PrepareSendDictation: " + sDictXMLSpec + "\n [" + sDlvrPluginID + "] pluginID");

			string sDictFileName = DirectoryHelper.getFileName(sDictXMLSpec, true);

			// prepare template
			this.m_objDel.PrepareSendNotification(sDlvrPluginID, sDictFileName, out dlvrTemplate);

			MailTemplateClass mailTemplate = dlvrTemplate as MailTemplateClass;
			if (mailTemplate == null)
			{
				Trace.Log("queueNotification: Unable to create delivery template!");
				return;
			}

			// set the "To" addresses
			setMailTemplateToAddresses(mailTemplate, arrToAddresses);

			bool bErrorOccured = true;
			string sDestinationDir = "";

			try
			{
				// set dictionation file name
				dlvrTemplate.DictationFile = sDictFileName;
				// set the subject of the message
				mailTemplate.Subject = sDictFileName;

				Trace.Log("queueNotification: ApplySettingsAndCreateXML");

				if (bForceMailDialogDisplay)
					dlvrTemplate.ShowSendMsgDialog = TemplateClass.enShowSendDialog.SHOW_ALWAYS;

				applyDialogTitlePostfix(mailTemplate, Path.GetFileName(sDictFileName));

				ApplySettingsAndCreateXMLInfo asacx = new ApplySettingsAndCreateXMLInfo();
				asacx = this.invokedApplySettingsAndCreateXML(mailTemplate);

				bErrorOccured = asacx.Aborted;

				// The attachment folder is read after ApplySettingsAndCreateXML, which runs before
				// it.
				sDestinationDir = DirectoryHelper.addMissingBackslash(dlvrTemplate.AttachmentPath);

				if (!bErrorOccured)
				{
					// create attachment list
					StringCollection attachments = new StringCollection();

					// The notification XML goes first. addAttachmentsToColl then skips any
					// template attachment with the same path.
					attachments.Add(sDictXMLSpec);

					this.addAttachmentsToColl(getMailTemplateAttachments(mailTemplate), ref attachments);

					//some message plugins allow only certain files to be copied.
					//eg. SimpleMAPI delivers all files except dict files (.dct)
					//DeliveryManager checks that.

					Trace.Log("queueNotification: copyFile to: " + sDestinationDir);
					string sNewEmailAttach = "";
					foreach (string sFileToCopy in attachments)
					{
						sDictFileName = DirectoryHelper.getFileName(sFileToCopy, true);
						sNewEmailAttach = sDestinationDir + sDictFileName;
						Trace.Log("queueNotification: copy to: " + sFileToCopy);

						// Read-only is cleared before the copy so an existing target can be
						// overwritten. It is cleared again afterwards because the copy may carry
						// the flag over.
						DirectoryHelper.clearReadOnlyFileAttributeSafe(sNewEmailAttach);
						try
						{
							DirectoryHelper.copyFile(sFileToCopy,
								sDestinationDir + sDictFileName);
							// A failed copy is only logged, and the item is still submitted
							// without that file.
							DirectoryHelper.clearReadOnlyFileAttributeSafe(sNewEmailAttach);
						}
						catch (Exception ex)
						{
							Trace.LogError(ex);
						}
					}


					Trace.Log("queueNotification: SubmitItem");
					this.m_objDel.SubmitItem(dlvrTemplate);
					bErrorOccured = false;
				}
				else
				{
					Trace.Log("queueNotification: ApplySettingsAndCreateXML aborted!");
				}
			}
			finally
			{
				if (bErrorOccured)
				{//kill attachment error folder, since template was neither queued or sent
					// sDestinationDir is still empty if the failure came before AttachmentPath was
					// read.
					DirectoryHelper.deleteDirectorySafe(sDestinationDir, true);
				}
			}
		}

		private void applyDialogTitlePostfix(TemplateClass dlvrTemplate, string sPostFix)
		{
			if (dlvrTemplate != null)
				dlvrTemplate.SendDlgTitlePostfix = sPostFix;
		}

        /// <summary>
        /// Sends the (dictated) file with the optional attachments.
        /// </summary>
		internal bool queueDictation(string sDictFileSpec, string sDlvrPluginID, string sPreConfMailContentsXML, bool bForceMailDialogDisplay)
		{
			Trace.LogEnter("DeliveryController", "queueDictation", "{0}, {1}, {2}, {3}", sDictFileSpec, sDlvrPluginID, sPreConfMailContentsXML, bForceMailDialogDisplay);

			TemplateClass dlvrTemplate = null;

			Trace.Log("queueDictation.PrepareSendDictation: " + sDictFileSpec + "\n [" + sDlvrPluginID + "] pluginID");

			string sOrigGUID = "";

			// prepare template
			this.m_objDel.PrepareSendDictation(sDlvrPluginID, out dlvrTemplate, out sOrigGUID);
			if (dlvrTemplate == null)
			{
				Trace.Log("queueDictation: Unable to create delivery template!");
				return false;
			}

			bool bErrorOccured = true;
			string sDestinationDir = "";

			try
			{
				// copy the selected file to the dictfile directory (attachments directory)
				sDestinationDir = DirectoryHelper.addMissingBackslash(dlvrTemplate.AttachmentPath);
				Trace.Log("queueDictation: copyFile to: " + sDestinationDir);

				FileOperationResult fioResult = null;
				fioResult = WorkflowManager.copyFile(sDictFileSpec, sDestinationDir, false, false
					, Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs.enFileOpDialogResult.YES_ALL, true);

				// This returns from inside the try while bErrorOccured is still true, so the
				// finally block deletes the attachment folder.
				if (fioResult.ErrorHappened)
				{
					bErrorOccured = true;
					return false;
				}

				//needed for other processing phase: kill the read-only flags
				DictContWrapper.DictFileMan.HandleReadOnlyFlag(fioResult.DestinationFileInfo.FullName, false);


				// set the name of the dictation to be sent.
				// it is assumed that the needed XML infos are already written out!
				dlvrTemplate.DictationFile = DirectoryHelper.getFileName(sDictFileSpec, true);
				string sPreconfSettingsForProcessing = sPreConfMailContentsXML;

				Trace.Log("queueDictation: ApplySettingsAsXML");
				FTP_Template ftpTemplate = dlvrTemplate as FTP_Template;
				if (ftpTemplate != null)
				{
					this.m_objDel.ApplyXMLSettingsString("PlugInFTP", sPreConfMailContentsXML);
					FTPPlugIn ftpPlugin = this.m_objDel.GetPlugIn("PlugInFTP") as FTPPlugIn;
					// The FTP settings XML is applied to the plugin first. Server and main path
					// are then taken from the plugin, not parsed from the XML.
					ftpTemplate.FTPServer = ftpPlugin.FTPServer;
					ftpTemplate.MainPath = ftpPlugin.MainPath;
				}
				else
					this.applyPreconfEmailContentsToTemplate(dlvrTemplate as MailTemplateClass, sPreconfSettingsForProcessing);



				if (bForceMailDialogDisplay)
					dlvrTemplate.ShowSendMsgDialog = TemplateClass.enShowSendDialog.SHOW_ALWAYS;
				else if (dlvrTemplate is MailTemplateClass)
				{// use the (auto)dictation file name when Subject is empty
					// Uses the copied file name as the subject when the subject is null or only
					// whitespace. This applies only when the dialog is not forced.
					if (((MailTemplateClass)dlvrTemplate).Subject == null || ((MailTemplateClass)dlvrTemplate).Subject.Trim() == "")
						((MailTemplateClass)dlvrTemplate).Subject = Path.GetFileName(fioResult.DestinationFileInfo.Name);
				}

				applyDialogTitlePostfix(dlvrTemplate, Path.GetFileName(fioResult.DestinationFileInfo.Name));


				Trace.Log("queueDictation: ApplySettingsAndCreateXML");

				dlvrTemplate.OriginalGUID = sOrigGUID;

				// Reset before the settings dialog, so the result depends only on whether the user
				// aborted it.
				bErrorOccured = false;
				try
				{
					// Removing first keeps the handler from being attached twice. Removing a
					// handler that is not attached does nothing.
					this.m_objDel.RequestWindowHandle -= new RequestWindowHandleEventHandler(this.m_delPerformer.onRequestWindowHandle);
				}
				catch { }
				this.m_objDel.RequestWindowHandle += new RequestWindowHandleEventHandler(this.m_delPerformer.onRequestWindowHandle);
				ApplySettingsAndCreateXMLInfo asacx = new ApplySettingsAndCreateXMLInfo();
				asacx = this.invokedApplySettingsAndCreateXML(dlvrTemplate);
				bErrorOccured = asacx.Aborted;
				try
				{
					// Detached again so the handler is attached only while
					// ApplySettingsAndCreateXML runs.
					this.m_objDel.RequestWindowHandle -= new RequestWindowHandleEventHandler(this.m_delPerformer.onRequestWindowHandle);
				}
				catch { }


				string sNewEmailAttachments = "";

				if (!bErrorOccured)
				{
					sNewEmailAttachments = asacx.XMLData;

					// create attachment list
					StringCollection attachments = new StringCollection();

					this.addAttachmentsToColl(getMailTemplateAttachments(dlvrTemplate as MailTemplateClass), ref attachments);

					//some message plugins allow only certain files to be copied.
					//eg. SimpleMAPI delivers all files except dict files (.dct)
					//DeliveryManager checks that.

					sDestinationDir = DirectoryHelper.addMissingBackslash(dlvrTemplate.AttachmentPath);
					Trace.Log("queueNotification: copyFile to: " + sDestinationDir);
					string sNewEmailAttach = "";

					string origFileName = "";
					string extension = "";
					string fileWithoutExtension = "";

					foreach (string file in attachments)
					{
						origFileName = Path.GetFileName(file);
						extension = Path.GetExtension(origFileName);
						fileWithoutExtension = Path.GetFileNameWithoutExtension(origFileName);
						sNewEmailAttach = Path.Combine(sDestinationDir, origFileName);
						int i = 0;
						// If the name is already taken in the attachment folder, a suffix of "_"
						// plus a counter padded to three characters is tried, counting up until a
						// free name is found. The extension is kept.
						while (DirectoryHelper.CommonFastFileExists(sNewEmailAttach))
						{
							i++;
							sNewEmailAttach = Path.Combine(sDestinationDir, fileWithoutExtension + ("_" + NumberHelper.intToInnerString(i).PadLeft(3, '0')) + extension);
						}
						DirectoryHelper.clearReadOnlyFileAttributeSafe(sNewEmailAttach);
						try
						{
							DirectoryHelper.copyFile(file, sNewEmailAttach);
							DirectoryHelper.clearReadOnlyFileAttributeSafe(sNewEmailAttach);
						}
						catch (Exception ex)
						{
							Trace.LogError(ex);
						}
					}


					Trace.Log("queueDictation: SubmitItem");
					this.m_objDel.SubmitItem(dlvrTemplate);
					bErrorOccured = false;
				}
				else
				{
					Trace.Log("queueDictation: ApplySettingsAndCreateXML aborted!");
				}
			}
			finally
			{
				// Cleanup happens only when the template was neither queued nor sent. After
				// SubmitItem the folder belongs to the queued item.
				if (bErrorOccured)
				{//kill attachment error folder, since template was neither queued or sent
					DirectoryHelper.deleteDirectorySafe(sDestinationDir, true);
				}
			}


			return !bErrorOccured;
		}



		private delegate ApplySettingsAndCreateXMLInfo DelApplySettingsAndCreateXML(TemplateClass template);
		private ApplySettingsAndCreateXMLInfo invokedApplySettingsAndCreateXML(TemplateClass template)
		{
			// The template may show its send dialog with TopMostForm as owner, so the call must
			// run on the main form's thread. Batch delivery reaches this from a pool thread.
			if (FormManager.I.WLMain.InvokeRequired)
			{
				return FormManager.I.WLMain.Invoke(new DelApplySettingsAndCreateXML(this.invokedApplySettingsAndCreateXML), new object[] { template }) as ApplySettingsAndCreateXMLInfo;
			}

			ApplySettingsAndCreateXMLInfo result = new ApplySettingsAndCreateXMLInfo();
			template.ApplySettingsAndCreateXML(FormManager.I.TopMostForm,
				ref result.XMLData,
				ref result.Aborted);
			return result;
		}

		private class ApplySettingsAndCreateXMLInfo
		{
			internal string XMLData = null;
			internal bool Aborted = false;
		}




		/// <summary>
		/// Sets the profile information of the actual profile to be used.
		/// </summary>
		private string applyEMailConfiguration(Zentevik.GALNENIA.SpeechExec.Delivery.Delivery objDel)
		{
			Trace.LogEnter("DeliveryController", "applyEMailConfiguration");

			// update plugin information

			string sPluginID = "";

			EMailProfileBase profile = DeliveryController.I.getManDelActiveEmailProfile();
			if (profile != null)
			{
				sPluginID = DeliveryUIHelper.I.getPluginIDFromProfile(profile);
				objDel.ApplyXMLSettingsString(sPluginID, profile.SpecialSettingString);
			}

			return sPluginID;
		}


		private void applyPreconfEmailContentsToTemplate(MailTemplateClass template, string sPreconfXMLContents)
		{
			Trace.LogEnter("DeliveryController", "applyPreconfEmailContentsToTemplate", "{0}", sPreconfXMLContents);

			// An empty or whitespace-only string leaves the template unchanged. A null string
			// throws here.
			sPreconfXMLContents = sPreconfXMLContents.Trim();
			if (sPreconfXMLContents != "")
				template.ApplySettingsAsXML(sPreconfXMLContents, false);
		}


		// helpers
		internal static void disableDeliveryTransfer()
		{
			Trace.LogEnter("DeliveryController", "disableDeliveryTransfer");

			FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_SEND_NOW);
		}

        /// <summary>
		/// enables the sending of dictations with email, if it is possible
		/// </summary>
		internal static void enableManualEMailIfPossible()
		{
			Trace.LogEnter("DeliveryController", "enableManualEMailIfPossible");

			// enable default mail sending if possible
            if (DeliveryController.IsManDelEmailAvailable)
				FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_SEND_EMAIL);
		}

        /// <summary>
		/// enables the sending of dictations with FTP, if it is possible
		/// </summary>
		internal static void enableManualFTPIfPossible()
		{
			Trace.LogEnter("DeliveryController", "enableManualFTPIfPossible");

			// enable FTP file transfer if possible
            if (DeliveryController.IsManDelFTPAvailable)
				FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_UPLOAD_FTP);
		}

        /// <summary>
		/// enables the sending of dictations, if it is possible
		/// </summary>
		internal static void enableDeliverySendNowIfPossible()
		{
			Trace.LogEnter("DeliveryController", "enableDeliverySendNowIfPossible");

			// Send Now also stays enabled while a pass is running, even if no transfer is
			// configured any more.
			bool lPossible = DeliveryController.IsDeliveryTransferPossible
                || (DeliveryController.I != null && DeliveryController.I.IsDeliveryRunning);

            FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_FILE_SEND_NOW, lPossible, true);
		}


		/// <summary>
		/// shows dictation delivery property dialog
		/// </summary>
		/// <param name="sDictFileName">name of dictation file</param>
		/// <param name="sDelInfo">delivery info</param>
		internal void showDictationDeliveryPropDialog(string sDictFileName, string sDelInfo)
		{
			Trace.LogEnter("DeliveryController", "showDictationDeliveryPropDialog", "{0}, {1}", sDictFileName, sDelInfo);

			this.m_objDel.DisplayDeliveryItem(FormManager.I.TopMostForm,
				sDictFileName,
				sDelInfo);

		}


        /// <summary>
		/// stops the delivery
		/// </summary>
		internal void requestStop()
		{
			Trace.LogEnter("DeliveryController", "requestStop");

            if (this.m_delPerformer != null && this.m_delPerformer.DeliveryRunning)
				this.m_delPerformer.RequestStop();
		}

		/// <summary>
		/// starts the delivery
		/// </summary>
		internal void	start()
		{
			Trace.LogEnter("DeliveryController", "start");

			this.innerStart(true);
		}

		private void startByTimer()
		{
			Trace.LogEnter("DeliveryController", "startByTimer");

			// System.Timers.Timer raises Elapsed on a pool thread. The start is marshalled to the
			// main form's thread because it touches the progress form.
			if (FormManager.I.WLMain.InvokeRequired)
			{
				FormManager.I.WLMain.Invoke(new DelEmpty(this.startByTimer), null);

				return;
			}

			this.innerStart(false);
		}

		private void innerStart(bool bShowProgressForm)
		{
			Trace.LogEnter("DeliveryController", "innerStart", "{0}", bShowProgressForm);

			if (bShowProgressForm)
			{
				// The main window becomes owner before Show so the progress form stays in front of
				// it.
				m_frmPrg.Owner = FormManager.I.WLMain;				
                m_frmPrg.Show();
			}


			// A manual start while a pass is running only shows the form again.
			if (this.m_delPerformer != null && !this.IsDeliveryRunning)
			{
				// The auto-send timer is paused for the whole pass.
				// m_delPerformer_DeliveryThreadStopped restarts it through setDeliveryTimer.
				this.m_timDelivery.Stop();
				this.m_frmPrg.reinit();
				this.m_delPerformer.start();
			}
		}

		private void deleteUnusedReceivingFolders()
		{
			Trace.LogEnter("DeliveryController", "deleteUnusedReceivingFolders");

			string[] arrFolders = null;
			try
			{
				// If the user temp path cannot be listed, cleanup is skipped.
				arrFolders = Directory.GetDirectories(UserSettController.QuickAccess.USER_TEMP_PATH, DeliveryController.RECEIVING_FOLDER_PREFIX + "*");
			}
			catch { }

			if (arrFolders != null && arrFolders.Length > 0)
			{
				string[] arrSubfolders = null;
				string[] arrFiles = null;
				foreach (string folderName in arrFolders)
				{
					try
					{
						try
						{
							//check if subfolders
							arrSubfolders = Directory.GetDirectories(folderName);
						}
						catch { }

						// Folders that still hold subfolders or files are left in place. Only
						// empty RCV folders are deleted.
						if (arrSubfolders != null && arrSubfolders.Length > 0)
						{
							Trace.LogError("Old receiving folder has subfolders:" + folderName);
							continue;
						}

						try
						{
							//check if files
							arrFiles = Directory.GetFiles(folderName);
						}
						catch { }

						if (arrFiles != null && arrFiles.Length > 0)
						{
							Trace.LogError("Old receiving folder contains files:" + folderName);
							continue;
						}


						DirectoryHelper.deleteDirectorySafe(folderName, true);

					}
					catch
					{
						Trace.LogError("Couldn't delete old receiving folder:" + folderName);
					}
					// Reset so results from the previous folder are not applied to the next one.
					arrSubfolders = null;
					arrFiles = null;
				}
			}
		}



		
		internal void enableProgressWindow()
		{
			if (m_frmPrg != null)
			{
				try { m_frmPrg.Enabled = true; }
				catch { }
			}
		}

		internal void disableProgressWindow()
		{
			if (m_frmPrg != null)
			{
				try { m_frmPrg.Enabled = false; }
				catch { }
			}
		}

		internal delegate void DelDeliveryProgressItemPrepared (DeliveryProgressEventArgs e);
		internal class DeliveryProgressEventArgs : CancelEventArgs
		{
			internal DeliveryProgressItem ProgItem;
		}

		internal delegate void DelDeliveryProgressItemUpdated (DeliveryProgressEventArgs e);






		/// <summary>
		/// handler for the performer's deliveryProgressItemPrepared event
		/// </summary>
		/// <param name="e">event parameters</param>
		private void m_delPerformer_DeliveryProgressItemPrepared(DeliveryProgressEventArgs e)
		{
			Trace.LogEnter("DeliveryPerformer", "m_delPerformer_DeliveryProgressItemPrepared");

			m_frmPrg.addProgressItem(e.ProgItem);
		}

		/// <summary>
		/// handler for the performer's deliveryProgressItemUpdated event
		/// </summary>
		/// <param name="e">event parameters</param>
		private void m_delPerformer_DeliveryProgressItemUpdated(DeliveryProgressEventArgs e)
		{
			Trace.LogEnter("DeliveryPerformer", "m_delPerformer_DeliveryProgressItemUpdated");

			m_frmPrg.updateProgItem(e.ProgItem);
		}

		/// <summary>
		/// handler for the performer's deliveryInitSuccessful event
		/// </summary>
		/// <param name="e">event parameters</param>
		private void m_delPerformer_DeliveryInitSuccessful(object sender, EventArgs e)
		{
			Trace.LogEnter("DeliveryPerformer", "m_delPerformer_DeliveryInitSuccessful");

			// The stop button is enabled only once configuration has succeeded.
			m_frmPrg.StopButtonEnabled = true;
		}

		/// <summary>
		/// handler for the performer's deliveryRoutingStarted event
		/// </summary>
		/// <param name="e">event parameters</param>
		private void m_delPerformer_DeliveryRoutingStarted(object sender, EventArgs e)
		{
			Trace.LogEnter("DeliveryPerformer", "m_delPerformer_DeliveryRoutingStarted");

			// this function is workaround for a bug in CDO - the routing dialog cannot be aborted.
			m_frmPrg.StopButtonEnabled = false;
		}

		/// <summary>
		/// handler for the performer's deliveryThreadStopped event
		/// </summary>
		/// <param name="e">event parameters</param>
		private void m_delPerformer_DeliveryThreadStopped(object sender, EventArgs e)
		{
			Trace.LogEnter("DeliveryPerformer", "m_delPerformer_DeliveryThreadStopped");

			// enable the start transmission button
			m_frmPrg.StopButtonEnabled = false;
			DeliveryController.enableDeliverySendNowIfPossible();
			this.setDeliveryTimer();
		}



		/// <summary>
		/// the object which does the real delivery in a thread
		/// </summary>
		private sealed class DeliveryPerformer
		{
			private bool m_bDeliveryRunning = false;                            // field member indicating whether the delivery is running or not
			private bool m_bStopRequested = false;								//is the stop requested
			/// <summary>
			/// Starts signalled so the first start does not block. Each later start waits until the
			/// previous delivery thread has set DeliveryRunning.
			/// </summary>
			private System.Threading.AutoResetEvent m_evStartSynchronizingEvent = new System.Threading.AutoResetEvent(true);										// event fired when the thread head starts executing
			private System.Threading.Thread m_threadDel = null;				// the delivery thread
			private object m_LockObj = new object();

			/// <summary>
			/// gets whether the delivery process is running or not
			/// </summary>
			internal bool DeliveryRunning
			{
				get
				{
					bool lvalRes;
					lock(this.m_LockObj)
					{
						lvalRes = this.m_bDeliveryRunning;
					}

					return lvalRes;
				}
			}

			/// <summary>
			/// gets whether the delivery is in progress but asked to abort
			/// </summary>
			private bool	StopRequested
			{
				get
				{
					bool lvalRes;
					lock(this.m_LockObj)
					{
						lvalRes = this.m_bStopRequested;
					}

					return lvalRes;
				}
			}



			/// <summary>
			/// Starts the delivery process
			/// </summary>
			internal void start()
			{
				Trace.LogEnter("DeliveryPerformer", "start");

				if (!this.DeliveryRunning && DeliveryController.IsDeliverySubsystemAvailable)
					this.startThread();
			}

			/// <summary>
			/// Requests the delivery process to stop when the current item is delivered.
			/// </summary>
			internal void RequestStop()
			{
				Trace.LogEnter("DeliveryPerformer", "RequestStop");

				lock (this.m_LockObj)
				{
					this.m_bStopRequested = true;
				}
			}

			/// <summary>
			/// marks the delivery process as started / stopped
			/// </summary>
			/// <param name="bRunning">whether the delivery process is running</param>
			private void setDeliveryRunning(bool bRunning)
			{
				Trace.LogEnter("DeliveryPerformer", "setDeliveryRunning", "{0}", bRunning);

				lock (this.m_LockObj)
				{
					this.m_bDeliveryRunning = bRunning;
				}
			}

			private Zentevik.GALNENIA.SpeechExec.Delivery.Delivery m_objDel = null;

			/// <summary>
			/// starts the delivery in a separate thread.
			/// </summary>
			private void startThread()
			{
				Trace.LogEnter("DeliveryPerformer", "startThread");

				// m_threadDel is cleared only in OnDeliveryThreadStopped, so while a thread object
				// exists no new thread is created.
				if (this.m_threadDel == null)
				{
					// Takes the start signal, which begins signalled. The new thread sets it again
					// only after it has marked itself running, so a second caller waits here and
					// then leaves at the running check below. This keeps two delivery threads from
					// starting at once.
					this.m_evStartSynchronizingEvent.WaitOne();
					if (this.DeliveryRunning)
						return;

					// Written without the lock because no delivery thread is running at this
					// point. A stop request from an earlier run must not cancel the new one.
					this.m_bStopRequested = false;
					this.m_threadDel = new Thread(new ThreadStart(this.doDeliveryInThread));
					this.m_threadDel.Name = "WL_DELIVERY " + DateTime.Now.ToString();
					// A foreground thread, so the process stays alive until the current delivery
					// pass has finished.
					this.m_threadDel.IsBackground = false;
					this.m_threadDel.Start();
				}
			}


			/// <summary>
			/// Keeps only UNKNOWN failures, at most one per dictation name, and the first
			/// occurrence wins. Other failure types are reported in their own steps.
			/// </summary>
			private DeliveryFailInfo[] CollectDistinctUnknownDeliveryFailInfos(DeliveryFailInfo[] arFailInfos)
			{
				ArrayList collRes = new ArrayList();
				bool bContainsIt;
				foreach (DeliveryFailInfo dfiOuter in arFailInfos)
				{
					if (dfiOuter.FailInfoType == DeliveryFailInfoType.UNKNOWN)
					{
						bContainsIt = false;
						foreach (DeliveryFailInfo dfiInner in collRes)
						{
							if (dfiInner.DictationName == dfiOuter.DictationName)
							{
								bContainsIt = true;
								break;
							}
						}

						if (!bContainsIt)
							collRes.Add(dfiOuter);
					}
				}

				return (DeliveryFailInfo[])collRes.ToArray(typeof(DeliveryFailInfo));
			}


			/// <summary>
			/// The delivery function started in a separate thread.
			/// </summary>
			private void	doDeliveryInThread()
			{
				Trace.LogEnter("DeliveryPerformer", "doDeliveryInThread");

				try
				{
					// indicate that the delivery is in progress
					this.setDeliveryRunning(true);
					// request the thread head to continue executing
					this.m_evStartSynchronizingEvent.Set();

					// Handlers on the Delivery object from the previous pass are detached before
					// it is replaced, so it cannot update the new progress items.
					if (this.m_objDel != null)
					{
						try { this.m_objDel.DeliveryProgressEvent -= new DeliveryProgressDelegate(this.onDeliveryProgressEvent); }
						catch { /* exceptions are ignored */ }

						// event unregistration

						try { m_objDel.DeliveryCustomWindowDisplayed -= new EventHandler(this.onDeliveryCustomWindowDisplayed); }
						catch { /* exceptions are ignored */ }

						try { m_objDel.DeliveryCustomWindowClosed -= new EventHandler(this.onDeliveryCustomWindowClosed); }
						catch { /* exceptions are ignored */ }

						try { m_objDel.RequestWindowHandle -= new RequestWindowHandleEventHandler(this.onRequestWindowHandle); }
						catch { /* exceptions are ignored */ }
					}

					// delete previous objects to prevent duplications
					m_actualProgressItem = null;
					m_objDel = new Zentevik.GALNENIA.SpeechExec.Delivery.Delivery();


					// event registration

					this.m_objDel.DeliveryCustomWindowDisplayed += new EventHandler(this.onDeliveryCustomWindowDisplayed);
					this.m_objDel.DeliveryCustomWindowClosed += new EventHandler(this.onDeliveryCustomWindowClosed);
					this.m_objDel.RequestWindowHandle += new RequestWindowHandleEventHandler(this.onRequestWindowHandle);
					this.m_objDel.DeliveryProgressEvent += new DeliveryProgressDelegate(this.onDeliveryProgressEvent);



					//
					// 1.: reinitialise the Delivery Manager


					DeliveryProgressItem item;

					ReconfigureDeliveryResult rdr;


					// create the progress item
					item = new DeliveryProgressItem();
					item.ItemNameResID = WLResIDs.DELIVERY_STEP_CONFIGURING;
					fireDeliveryProgressItemPrepared(item);

					try
					{
						rdr = this.reconfigureDelivery();
						fireDeliveryProgressItemUpdated(item);

						bool bEditor = RoleInfo.IsAuthor;

						item.setStatusDone();
						this.OnDeliveryInitSuccessful();
					}
					catch (Exception ex)
					{
						item.setStatusFailed();
						item.Description = ErrorHelper.ErrorString(ex);
						fireDeliveryProgressItemUpdated(item);
						// A failed configuration ends the pass here. The finally block still
						// reports the end.
						return;
					}


					// send position has been updated
					fireDeliveryProgressItemUpdated(item);


					// break processing if the stop is requested
					if (this.StopRequested)
						return;




					DeliveryProgressItem item2;

					//
					// 2.: connect to the internet if the Delivery Manager should do so

					if (rdr.UseDialUp)
					{
						// create the progress item
						item = new DeliveryProgressItem();
						item.ItemNameResID = WLResIDs.DELIVERY_STEP_DIALUP_CONNECT;
						fireDeliveryProgressItemPrepared(item);

						if (!this.StopRequested)
						{
							item.setStatusInProgress();
							fireDeliveryProgressItemUpdated(item);

							try
							{
								m_objDel.PrepareDialUpConnectionIfNecessary();
								item.setStatusDone();
							}
							catch (Exception ex)
							{
								item.setStatusFailed();
								item.Description = ErrorHelper.ErrorString(ex);
								Trace.LogError(ex);
							}
						}
						else
							item.setStatusCanceled();

						// send position has been updated
						fireDeliveryProgressItemUpdated(item);

					}


					System.Collections.ArrayList collErrors = new System.Collections.ArrayList();

					//
					// 3.: send email notifications

					// create the progress item
					m_actualProgressItem = null;
					item = new DeliveryProgressItem();
					item.ItemNameResID = WLResIDs.DELIVERY_STEP_EMAIL_SENDING;
					fireDeliveryProgressItemPrepared(item);

					if (!this.StopRequested)
					{
						item.setStatusInProgress();
						fireDeliveryProgressItemUpdated(item);

						try
						{
							m_actualProgressItem = item;
							bool bErrorsExist = false;
							DeliveryFailInfo[] arErrorMsgs = new DeliveryFailInfo[0];

							// While QuickSend is active, queued e-mails are not sent by the
							// plugins. The step is shown as cancelled with an explanation.
							if (UserSettController.QuickAccess.Del_EmailUseQuickSend)
							{
								item.setStatusCanceled(ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_MAIL_SENDING_CANCELED_BECAUSE_QUICKSEND_ACTIVE));
							}
							else
							{
								this.m_objDel.SendEmailsNow(out bErrorsExist, out arErrorMsgs);

								collErrors.AddRange(arErrorMsgs);

								m_actualProgressItem = null;
								// manage whether everything succeeded
								if (bErrorsExist)
								{
									// errors occured
									string sErrorDescription = "";
									// Builds the numbered error text, for example "1.
									// name:\r\nmessage", then a blank line, then "2. …". Only
									// SIMPLE_MESSAGING failures are listed here.
									int i = 1;
									foreach (DeliveryFailInfo dfi in arErrorMsgs)
									{
										if (dfi.FailInfoType == DeliveryFailInfoType.SIMPLE_MESSAGING)
										{
											if (i > 1)
												sErrorDescription += "\r\n\r\n";

											sErrorDescription += i + ". " + dfi.DictationName + ":";
											sErrorDescription += "\r\n" + dfi.FailMessage;

											i++;
										}
									}

									item.setStatusErrorsOccurred(sErrorDescription);
								}
									// set the final status: done or canceled
								else
								{
									if (item.Canceled)
										item.setStatusCanceled();
									else
										item.setStatusDone();
								}
							}
						}
						catch (Exception ex)
						{
							m_actualProgressItem = null;
							item.setStatusFailed();
							item.Description = ErrorHelper.ErrorString(ex);
							Trace.LogError(ex);
						}
					}
					else
						item.setStatusCanceled();

					// send position has been updated
					fireDeliveryProgressItemUpdated(item);

					
					// The FTP step runs only for the author role.
					if (RoleInfo.IsAuthor)
					{
						//
						// 4.: ftp task
						// create the progress item
						item2 = new DeliveryProgressItem();
						item2.ItemNameResID = WLResIDs.DELIVERY_STEP_FTP_SENDING;

						if (!this.StopRequested)
						{
							fireDeliveryProgressItemPrepared(item2);
							item2.setStatusInProgress();
							fireDeliveryProgressItemUpdated(item2);

							try
							{
								m_actualProgressItem = item2;
								bool bErrorsExist = false;
								DeliveryFailInfo[] arErrorMsgs = new DeliveryFailInfo[0];

								this.m_objDel.SendFtpNow(out bErrorsExist, out arErrorMsgs);

								collErrors.AddRange(arErrorMsgs);

								m_actualProgressItem = null;
								// manage whether everything succeeded
								if (bErrorsExist)
								{
									// errors occured
									string sErrorDescription = "";
									int i = 1;
									foreach (DeliveryFailInfo dfi in arErrorMsgs)
									{
										// Only FTP failures are listed in this step. UNKNOWN
										// failures from either step are gathered in step 5.
										if (dfi.FailInfoType == DeliveryFailInfoType.FTP)
										{
											if (i > 1)
												sErrorDescription += "\r\n\r\n";

											sErrorDescription += i + ". " + dfi.DictationName + ":";
											sErrorDescription += "\r\n" + dfi.FailMessage;

											i++;
										}
									}

									item2.setStatusErrorsOccurred(sErrorDescription);
								}

								// set the final status: done or canceled
								if (!bErrorsExist)
								{
									if (item2.Canceled)
										item2.setStatusCanceled();
									else
										item2.setStatusDone();
								}
							}
							catch (Exception ex)
							{
								m_actualProgressItem = null;
								item2.setStatusFailed();
								item2.Description = ErrorHelper.ErrorString(ex);
								Trace.LogError(ex);
							}
						}
						else
							item2.setStatusCanceled();

						// send position has been updated
						fireDeliveryProgressItemUpdated(item2);
					}



					DeliveryFailInfo[] unknownDeliveryResults = CollectDistinctUnknownDeliveryFailInfos(
																(DeliveryFailInfo[])collErrors.ToArray(typeof(DeliveryFailInfo)));


					//
					// 5: Aggregate unknown errors, if there are any
					if (unknownDeliveryResults.Length > 0)
					{
						// create the progress item
						item2 = new DeliveryProgressItem();
						item2.ItemNameResID = WLResIDs.DELIVERY_STEP_OUTBOX_PROCESSING_ERRORS;
						fireDeliveryProgressItemPrepared(item2);

						// create error lines
						string sError = "";
						int i = 1;
						foreach (DeliveryFailInfo info in unknownDeliveryResults)
						{
							if (i > 1)
								sError += "\r\n\r\n";

							sError += i + ". " + info.DictationName + ":";
							sError += "\r\n" + info.FailMessage;

							i++;
						}

						item2.setStatusNumOfErrorsOccured(unknownDeliveryResults.Length, sError);

						// send position has been updated
						fireDeliveryProgressItemUpdated(item2);
					}


					//
					// 6.: disconnect from the internet if requested

					if (rdr.UseDialUp)
					{
						// create the progress item
						item2 = new DeliveryProgressItem();
						item2.ItemNameResID = WLResIDs.DELIVERY_STEP_DIALUP_CONNECT;
						fireDeliveryProgressItemPrepared(item2);

						if (!this.StopRequested)
						{
							item2.setStatusInProgress();
							fireDeliveryProgressItemUpdated(item2);

							try
							{
								m_objDel.CloseDialUpConnectionIfNecessary();
								item2.setStatusDone();
							}
							catch (Exception ex)
							{
								item2.setStatusFailed();
								item2.Description = ErrorHelper.ErrorString(ex);
								Trace.LogError(ex);
							}
						}
						else
							item2.setStatusCanceled();


						// send position has been updated
						fireDeliveryProgressItemUpdated(item2);
					}



				}
				finally
				{
					// Runs on every exit path, including the early returns after a failed
					// configuration or a stop request.
					try { this.m_objDel.DeliveryProgressEvent -= new DeliveryProgressDelegate(this.onDeliveryProgressEvent); }
					catch { /* exceptions are ignored */ }

					this.m_actualProgressItem = null;
					// Cleared before DeliveryThreadStopped is raised, so its handler sees no
					// running delivery. It can then re-enable Send Now and restart the timer.
					this.setDeliveryRunning(false);
					this.OnDeliveryThreadStopped();
				}
			}

			private DeliveryProgressItem m_actualProgressItem = null;
			private void onDeliveryCustomWindowDisplayed(object sender, System.EventArgs e)
			{
				// disable the progress window
				DeliveryController.I.disableProgressWindow();
			}

			private void onDeliveryCustomWindowClosed(object sender, System.EventArgs e)
			{
				// enable the progress window
				DeliveryController.I.enableProgressWindow();
			}

			internal void onRequestWindowHandle(RequestWindowHandleEventArgs e)
			{
				Form form = FormManager.I.TopMostForm;
				// Leaves e.Handle unchanged when there is no top-most form.
				if (form != null)
					e.Handle = form.Handle.ToInt32();
			}

			/// <summary>
			/// handler for the delivery's progress event
			/// </summary>
			/// <param name="e">event parameters</param>
			private void onDeliveryProgressEvent(Zentevik.GALNENIA.SpeechExec.Delivery.DeliveryProgressEventArgs e)
			{
				Trace.LogEnter("DeliveryPerformer", "onDeliveryProgressEvent");

				if (this.m_actualProgressItem != null)
				{
					this.m_actualProgressItem.setStatusInProgress(e.iPercentageCompleted);
					// A stop request reaches the delivery library through e.Cancel, so a transfer
					// can be cut short at its next progress report.
					e.Cancel = this.StopRequested;
					this.m_actualProgressItem.Canceled = this.StopRequested;
					this.fireDeliveryProgressItemUpdated(this.m_actualProgressItem);
				}
			}

			/// <summary>
			/// calls the registered eventhandler for the DeliveryProgressEvent
			/// </summary>
			private void callDeliveryProgressEvent(int iValueDone, int iMaxCount)
			{
				Trace.LogEnter("DeliveryPerformer", "callDeliveryProgressEvent", "{0}, {1}", iValueDone, iMaxCount);

				// create argument - calculate percentage.
				Zentevik.GALNENIA.SpeechExec.Delivery.DeliveryProgressEventArgs eArgs = new Zentevik.GALNENIA.SpeechExec.Delivery.DeliveryProgressEventArgs();
				// Clamped to 0–100. For example, 3 of 4 gives 75. A count of 0 with a non-zero
				// done value divides to infinity and is clamped to 100.
				eArgs.iPercentageCompleted = (int)Math.Min(
					100.0f,
					Math.Max(
					0.0f,
					((float)iValueDone / (float)iMaxCount) * 100.0f
					)
					);

				// call the action function
				this.onDeliveryProgressEvent(eArgs);
			}

			/// <summary>
			/// removes all attachment files except dictation with the specified name from the specified array.
			/// </summary>
			/// <param name="sDictName">the dictation to keep in the array</param>
			/// <param name="arrAttachments">array of attachment file specifications</param>
			/// <returns></returns>
			private string[] removeDictXMLFromAttachments(string sDictName, string[] arrAttachments)
			{
				Trace.LogEnter("DeliveryPerformer", "removeDictXMLFromAttachments", "{0}", sDictName);

				ArrayList colAttachmentsOut = new ArrayList();

				if (arrAttachments != null && arrAttachments.Length > 0)
				{
					foreach (string sAttach in arrAttachments)
					{
						if (sAttach != null && DirectoryHelper.getFileName(sAttach).ToLower() != sDictName.ToLower())
							colAttachmentsOut.Add(sAttach);
					}
				}

				return colAttachmentsOut.ToArray(typeof(string)) as string[];
			}

			private struct ReconfigureDeliveryResult
			{
				internal bool UseEmail;
				internal string EMailPluginID;
				internal bool UseFTP;
				internal bool UseDialUp;
			}


			/// <summary>
			/// refreshes the Delivery Manager's settings with the current ones
			/// </summary>
			private ReconfigureDeliveryResult reconfigureDelivery()
			{
				Trace.LogEnter("DeliveryPerformer", "reconfigureDelivery");

				ReconfigureDeliveryResult rdr = new ReconfigureDeliveryResult();

				// Re-checks the receiving folder before each pass, since it may have been deleted
				// or become unwritable since start-up.
				DeliveryController.I.makeReceivingFolder();

				this.m_objDel.Initialize(
					(IDictationPropertyControl)DictContWrapper.DictPropController
					, DeliveryController.I.InboxPath
					, DeliveryController.I.OutboxPath
					, DeliveryController.I.SentItemsPath
					, DeliveryController.I.ReceivingPath
					, LocalPreferencesManager.I.LocalPreferencesFilePath);

				rdr.EMailPluginID = DeliveryController.I.applyEMailConfiguration(this.m_objDel);
				// E-mail counts only when the active profile maps to a plugin ID and the subsystem
				// reports an available profile.
				rdr.UseEmail = rdr.EMailPluginID != "" && DeliveryController.IsAnyEmailAvailable;

				FTPProfile ftpProfile = DeliveryController.I.getManDelActiveFTPProfile();
				
				// update plugin information
				if (ftpProfile != null)
				{
					this.m_objDel.ApplyXMLSettingsString(DeliveryUIHelper.I.getPluginIDFromProfile(ftpProfile), ftpProfile.SpecialSettingString);
					rdr.UseFTP = true;
				}

				// update dial-up information
				rdr.UseDialUp = this.m_objDel.UseDialUpConnection = UserSettController.QuickAccess.WL_DialUpUseDialUp;
				if (rdr.UseDialUp)
				{
					this.m_objDel.DialUpProfile = UserSettController.QuickAccess.WL_DialUpProfileName;
					this.m_objDel.WarnBeforeSwitchingToDialUpConnection = UserSettController.QuickAccess.WL_DialUpConfirmBeforeConnecting;
					// Hang-up happens automatically only when no confirmation before disconnecting
					// is wanted.
					this.m_objDel.HangUpAfterTransmissionHasBeenFinished = !UserSettController.QuickAccess.WL_DialUpConfirmBeforeDisconnecting;
				}

				return rdr;
			}




			/// <summary>
			/// signalises the end of the delivery.
			/// </summary>
			private void OnDeliveryThreadStopped()
			{
				Trace.LogEnter("DeliveryPerformer", "OnDeliveryThreadStopped");

				if (this.m_threadDel != null)
				{
					this.m_threadDel = null;
				}

				// create last progress item, marking whether delivery has been stopped or not

				DeliveryProgressItem item = new DeliveryProgressItem();
				item.ItemNameResID = WLResIDs.DELIVERY_STEP_FINISHED;
				// A final "finished" item is added on every end of the thread, whether the pass
				// completed, failed or was stopped.
				fireDeliveryProgressItemPrepared(item);

				if (this.DeliveryThreadStopped != null) this.DeliveryThreadStopped(this, System.EventArgs.Empty);
			}

			/// <summary>
			/// signalises the successful initialisation of the delivery
			/// </summary>
			private void OnDeliveryInitSuccessful()
			{
				Trace.LogEnter("DeliveryPerformer", "OnDeliveryInitSuccessful");

				if (this.DeliveryInitSuccessful != null) this.DeliveryInitSuccessful(this, System.EventArgs.Empty);
			}
            /// <summary>
            /// signalises the beginning of the delivery routing (message sending)
            /// </summary>
            private void OnDeliveryRoutingStarted()
            {
                Trace.LogEnter("DeliveryPerformer", "OnDeliveryRoutingStarted");

                if (this.DeliveryRoutingStarted != null) this.DeliveryRoutingStarted(this, System.EventArgs.Empty);
            }

			/// <summary>
			/// raises the deliveryProgressItemPrepared event
			/// </summary>
			/// <param name="e">event parameters</param>
			private void OnDeliveryProgressItemPrepared(DeliveryProgressEventArgs e)
			{
				Trace.LogEnter("DeliveryPerformer", "OnDeliveryProgressItemPrepared");

				if (this.DeliveryProgressItemPrepared != null) this.DeliveryProgressItemPrepared(e);
			}
			/// <summary>
			/// raises the deliveryProgressItemPrepared event
			/// </summary>
			/// <param name="prgItem">progress item</param>
			private DeliveryProgressEventArgs fireDeliveryProgressItemPrepared(DeliveryProgressItem prgItem)
			{
				Trace.LogEnter("DeliveryPerformer", "fireDeliveryProgressItemPrepared");

				DeliveryProgressEventArgs eArgs = new DeliveryProgressEventArgs();
				eArgs.ProgItem = prgItem;
				this.OnDeliveryProgressItemPrepared(eArgs);

				return eArgs;
			}
			/// <summary>
			/// raises the deliveryProgressItemUpdated event
			/// </summary>
			/// <param name="e">event parameters</param>
			private void OnDeliveryProgressItemUpdated(DeliveryProgressEventArgs e)
			{
				Trace.LogEnter("DeliveryPerformer", "OnDeliveryProgressItemUpdated");

				if (this.DeliveryProgressItemUpdated != null) this.DeliveryProgressItemUpdated(e);
			}
			/// <summary>
			/// raises the deliveryProgressItemUpdated event
			/// </summary>
			/// <param name="prgItem">progress item</param>
			private DeliveryProgressEventArgs fireDeliveryProgressItemUpdated(DeliveryProgressItem prgItem)
			{
				Trace.LogEnter("DeliveryPerformer", "fireDeliveryProgressItemUpdated");

				DeliveryProgressEventArgs eArgs = new DeliveryProgressEventArgs();
				eArgs.ProgItem = prgItem;
				this.OnDeliveryProgressItemUpdated(eArgs);

				return eArgs;
			}


			/// <summary>
			/// event fired when the delivery thread stops
			/// </summary>
			internal event EventHandler	DeliveryThreadStopped;
			/// <summary>
			/// event fired when the delivery has been initialised successfully
			/// </summary>
			internal event EventHandler	DeliveryInitSuccessful;
			/// <summary>
			/// event fired when the delivery routing (message sending) begins
			/// </summary>
			internal event EventHandler DeliveryRoutingStarted;
			/// <summary>
			/// event fired when the delivery manager has prepared a progress item
			/// </summary>
			internal event DelDeliveryProgressItemPrepared	DeliveryProgressItemPrepared;
			/// <summary>
			/// event fired when the delivery manager has updated a progress item
			/// </summary>
			internal event DelDeliveryProgressItemUpdated	DeliveryProgressItemUpdated;
		}


		#endregion
	}
}
