/*
 * Gives the worklist code one place to read and write user settings, and each property turns that
 * into a single lookup on the shared UserSettController.I by a setting ID from
 * Common.Constants.SettingIDs. Nothing is cached here, so every get reads the controller's current
 * item and sees changes made elsewhere at once. A few properties combine that lookup with
 * RoleInfo.IsAuthor, the app type or other properties, or return a fixed value. The few setters
 * change the controller's item and most then call save(). The one piece of state this class holds
 * is a static flag that forces filename conflicts not to be auto-resolved.
 */
using System;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// Summary description for UserSettingQuickAccessClass.
	/// </summary>
	internal sealed class UserSettingQuickAccessClass
	{

	#region User settings with controller
		/// <summary>
		/// Only logs entry through Trace; the constructor sets up no state, because every property
		/// asks the controller on each access.
		/// </summary>
		internal UserSettingQuickAccessClass()
		{
			Trace.LogEnter("UserSettingQuickAccessClass", "UserSettingQuickAccessClass");
		}

		#region Transcribe application
		
		#region List items
		//int
		internal int List_PollingInterval
		{
			// A plain read of the integer item's IntValue; no range check is done here, so the
			// caller gets whatever interval is stored.
			get { return UserSettController.I.getIntItem(Common.Constants.SettingIDs.List_PollingInterval).IntValue; }
		}

		//bool
		internal bool List_PollingEnabled
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.List_PollingEnabled).BoolValue; }
		}

		//The value 0 will be used to turn off the Info Tooltip
		internal int List_DictationInfoTooltipDisplaySeconds
		{
			// Stores the tooltip duration, and the enabled state below is derived from it, so
			// there is no separate stored on/off flag for the tooltip.
			get { return UserSettController.I.getIntItem(Common.Constants.SettingIDs.List_DictationInfoTooltipDisplaySeconds).IntValue; }
		}
		internal bool List_DictationInfoTooltipEnabled
		{
			// Derived, not stored: a stored value of 5 gives true, while 0 or any negative value
			// gives false, so setting the seconds to 0 is the only way to switch the tooltip off.
			get { return List_DictationInfoTooltipDisplaySeconds > 0; }
		}

		#endregion

		#region Autoconvert items

		// if AUtoConv_AtOpen is set we need AUTOCONV_AtOpenWAVSettings
		internal bool AutoConv_AtOpenAutoConvEnabled
		{
			// Each auto-convert point (open, finish, DPM download) is a pair of an enabled flag
			// and an audio format item, and this class reads the two independently.
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.AutoConv_AtOpenAutoConvEnabled).BoolValue; }
		}

		internal WAVEFORMATEX AutoConv_AtOpenWAVAudioFormatBinary
		{
			// Returns only the WaveFormatEX structure from the audio item, not the item itself, so
			// callers cannot write back through this property.
			get { return UserSettController.I.getAudioItem(Common.Constants.SettingIDs.AutoConv_AtOpenWAVAudioFormatBinary).WaveFormatEX; }
		}

		// if AUtoConv_AtFinish is set we need AUTOCONV_AtFinishWAVSettings
		internal bool AutoConv_AtFinishAutoConvEnabled
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.AutoConv_AtFinishAutoConvEnabled).BoolValue; }
		}

		internal WAVEFORMATEX AutoConv_AtFinishWAVAudioFormatBinary
		{
			get { return UserSettController.I.getAudioItem(Common.Constants.SettingIDs.AutoConv_AtFinishWAVAudioFormatBinary).WaveFormatEX; }
		}

		// if AutoConv_AtDPMDownload is set we need AutoConv_AtDPMDownloadWAVSettings
		internal bool AutoConv_AtDPMDownloadAutoConvEnabled
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.AutoConv_AtDPMDownloadAutoConvEnabled).BoolValue; }
		}

		internal WAVEFORMATEX AutoConv_AtDPMDownloadWAVAudioFormatBinary
		{
			get { return UserSettController.I.getAudioItem(Common.Constants.SettingIDs.AutoConv_AtDPMDownloadWAVAudioFormatBinary).WaveFormatEX; }
		}

		#endregion

		#region Dictation Settings

		/// <summary>
		/// DSS and DSS Pro modes are read as two separate bool items; nothing in this class stops
		/// both being true or both false at once.
		/// </summary>
		internal bool Dict_ModeDSS
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_ModeDSS).BoolValue; }
		}

		internal bool Dict_ModeDSSPro
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_ModeDSSPro).BoolValue; }
		}

		internal bool Dict_AutoStartNextDictation
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_AutoStartNextDictation).BoolValue; }
		}

		internal bool Dict_StartNextTransWhenFinishedPrevious
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_StartNextTransWhenFinishedPrevious).BoolValue; }
		}

		internal bool Dict_RemoveSuccessfulDeliveriesFromFinish
		{
			// Role gate with short-circuit: for a non-author the stored setting is not even read
			// and the result is always false.
			get { return RoleInfo.IsAuthor && UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_RemoveSuccessfulDeliveriesFromFinish).BoolValue; }
		}
		#endregion

		#region Notification Settings

		internal bool Notif_NotificationEnabled
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Notif_NotificationEnabled).BoolValue; }
		}

		internal bool Notif_VisibleNotificationEnabled
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Notif_VisibleNotificationEnabled).BoolValue; }
		}

		internal bool Notif_ForUrgentDictationsOnly
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Notif_ForUrgentDictationsOnly).BoolValue; }
		}

		internal bool Notif_ReminderEnabled
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Notif_ReminderEnabled).BoolValue; }
		}

		#endregion

		#region WorklistSettings

		internal bool WL_AutoSendEnabled	// WorklistController
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_AutoSendEnabled).BoolValue; }
		}

		internal int WL_AutoSendMinutes	// OK in WorklistController
		{
			get { return UserSettController.I.getIntItem(Common.Constants.SettingIDs.WL_AutoSendMinutes).IntValue; }
		}

		internal bool WL_AutoResolveFilenameConflicts	// OK in WorklistController
		{
			// The static ForceNonAutoResolveFilenameConflicts flag wins: while it is set this
			// returns false whatever the stored setting says, and only when it is clear is the
			// stored value read.
			get { return ForceNonAutoResolveFilenameConflicts ? false : UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_AutoResolveFilenameConflicts).BoolValue; }
		}

		internal bool WL_StartupUseAutoStartup	// OK in WorklistMainClass
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_StartupUseAutoStartup).BoolValue; }
		}

		internal bool WL_StartupDelayAutoStartup	// OK in WorklistMainClass
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_StartupDelayAutoStartup).BoolValue; }
		}

		internal int WL_StartupDelaySeconds	// OK in WorklistMainClass
		{
			get { return UserSettController.I.getIntItem(Common.Constants.SettingIDs.WL_StartupDelaySeconds).IntValue; }
		}

		internal bool WL_StartupAutomaticallyCreateNewDictation	// OK in WorklistMainClass
		{
			// Always false: no setting is read, so changing a stored value with a similar name has
			// no effect through this property.
			get { return false; }
		}

		internal bool WL_StartupNewUserWizard	// OK in WorklistMainClass
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_StartupNewUserWizard).BoolValue; }
			// Writes the bool and saves right away, so a change made here is persisted without the
			// caller doing anything more.
			set { UserSettController.I.setBoolItemValue(Common.Constants.SettingIDs.WL_StartupNewUserWizard, value); UserSettController.I.save(); }
		}

		internal bool WL_StartupHiddenMode	// OK in WorklistMainClass
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_StartupHiddenMode).BoolValue; }
		}

		// Skip alert for file renaming, eg. used by document installer
		internal bool ForceNonAutoResolveFilenameConflicts  // OK in WorklistController
		{
			// An instance property over a static field, so setting it through any instance changes
			// it for every instance in the process; it is not stored in the settings and starts as
			// false on each run.
			get { return m_bForceNonAutoFileRename;}
			set { m_bForceNonAutoFileRename = value;}
		}

		/// <summary>
		/// Backing field for ForceNonAutoResolveFilenameConflicts; static, so it is shared
		/// process-wide and is read by WL_AutoResolveFilenameConflicts.
		/// </summary>
		private static bool m_bForceNonAutoFileRename = false;

		internal bool WL_DeleteToRecycleBin	// OK in WorklistController
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_DeleteToRecycleBin).BoolValue; }
		}

		internal bool WL_AllowTypistToDeleteDictManually	// OK in WorklistController
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_AllowTypistToDeleteDictManually).BoolValue; }
		}

		internal bool WL_AllowTypistToRenameDictManually	// OK in WorklistController
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_AllowTypistToRenameDictManually).BoolValue; }
		}
		
		internal bool WL_AutomaticallyResetDictationPositionsWhenChangingDictationState	// OK in WorklistController
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_AutomaticallyResetDictationPositionsWhenChangingDictationState).BoolValue; }
		}

		/// <summary>
		/// These three author-notification actions are read as separate bool items; this class does
		/// not enforce that exactly one of them is set.
		/// </summary>
		internal bool Dict_AuthorNotifReceivedMoveToArchiveFromSentItems	// OK in WorklistController
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_AuthorNotifReceivedMoveToArchiveFromSentItems).BoolValue; }
		}

		internal bool Dict_AuthorNotifReceivedNoAction	// OK in WorklistController
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_AuthorNotifReceivedNoAction).BoolValue; }
		}

		internal bool Dict_AuthorNotifReceivedDeleteFromSentItems	// OK in WorklistController
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_AuthorNotifReceivedDeleteFromSentItems).BoolValue; }
		}

		internal bool WL_PurgingEnabled	// OK in PurgingClass
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_PurgingEnabled).BoolValue; }
		}
		
		/// <summary>
		/// Returned as stored; no lower or upper bound is checked here, and it pairs with
		/// WL_PurgingEnabled, which is read separately.
		/// </summary>
		internal int WL_PurgingDays	// OK in PurgingClass
		{
			get { return UserSettController.I.getIntItem(Common.Constants.SettingIDs.WL_PurgingDays).IntValue; }
		}

		internal bool Dict_RenameNewDictFilenameUsingDictProps	// in WorklistController
		{			
			// Both conditions must hold: with the flag on and an ID list such as "A,B" the result
			// is true, but with the flag on and an empty ID list it is false, so renaming never
			// starts without properties to build the name from.
			get { bool b = UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_RenameNewDictFilenameUsingDictProps).BoolValue
					&& "" != Dict_RenameNewDictFilenameDictPropIDs;
				return b; }
		}
		internal string Dict_RenameNewDictFilenameDictPropIDs
		{
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.Dict_RenameNewDictFilenameDictPropIDs).Value; }
		}
		/// <summary>
		/// The separator string is handed back exactly as stored, so any spaces it contains are
		/// kept.
		/// </summary>
		internal string Dict_RenameNewDictFilenameSeparator
		{
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.Dict_RenameNewDictFilenameSeparator).Value; }
		}

		#endregion

		#region Encryption Settings

		internal bool Encr_UseDssProEncryptionWhenRecordingNewDss
		{
			// Author-only: the encryption flag is read only when RoleInfo.IsAuthor is true,
			// otherwise the result is false.
			get { return RoleInfo.IsAuthor && UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Encr_UseDssProEncryptionWhenRecordingNewDss).BoolValue; }
		}

		internal bool Encr_EncryptAllSuspendedFinishedAuth
		{
			get { return RoleInfo.IsAuthor && UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Encr_EncryptAllSuspendedFinishedAuth).BoolValue; }
		}

		internal bool Encr_EncryptSentByMailFtpAuth
		{
			// Three conditions joined with short-circuit &&: an author in a Pro app with the
			// setting on gives true, while an author in any other app type, or any non-author,
			// gets false without the setting being read.
			get { return RoleInfo.IsAuthor && (WorklistMainClass.AppType == Common.Enums.WorklistAppType.Pro)
						&& UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Encr_EncryptSentByMailFtpAuth).BoolValue; }
		}

		/// <summary>
		/// Returns the stored string as it is held by the string item; this class does no
		/// transformation on it.
		/// </summary>
		internal string Encr_MasterPassword
		{
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.Encr_MasterPassword).Value; }
		}

		internal bool Encr_UseAuthorProfilePwd
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Encr_UseAuthorProfilePwd).BoolValue; }
		}

		internal bool Encr_UseMasterPwd
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Encr_UseMasterPwd).BoolValue; }
		}

		internal bool Encr_AlwaysAskPwd
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Encr_AlwaysAskPwd).BoolValue; }
		}

		#endregion

		#region Rules Settings

		internal bool Dict_ArchiveWhenFinishedTrans
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_ArchiveWhenFinishedTrans).BoolValue; }
		}

		internal bool Dict_MoveSuspTransToTransSuspFolderTrans
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_MoveSuspTransToTransSuspFolderTrans).BoolValue; }
		}

		internal bool Dict_DeleteWhenFinishedTrans
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_DeleteWhenFinishedTrans).BoolValue; }
		}

		internal bool Dict_UseWindowsUserName
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_UseWindowsUserName).BoolValue; }
		}

		/// <summary>
		/// Read by Rules_ActiveAuthorProfileName to decide whether the displayed name replaces the
		/// login name.
		/// </summary>
		internal bool Dict_UseCustomUserName
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_UseCustomUserName).BoolValue; }
		}

		internal string Dict_DictPropsOrder
		{
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.Dict_DictPropsOrder).Value; }
			// Fetches the item first so only its Value changes; if the controller has no such item
			// the setter does nothing and no save happens.
			set {	StringSettingItem item = UserSettController.I.getStringItem(Common.Constants.SettingIDs.Dict_DictPropsOrder);
					if (item != null) 
					{
						item.Value = value;
						// setItem must come before save so the saved state includes the new value.
						UserSettController.I.setItem(item, false); //without updateGui flag
						UserSettController.I.save();
					}
				}
		}

		internal string Dict_HiddenDictPropIDs
		{
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.Dict_HiddenDictPropIDs).Value; }
			// Same write pattern as Dict_DictPropsOrder: change the existing item's Value, hand it
			// back without the GUI update flag, then save; a missing item makes this a no-op.
			set {	StringSettingItem item = UserSettController.I.getStringItem(Common.Constants.SettingIDs.Dict_HiddenDictPropIDs);
					if (item != null) 
					{
						item.Value = value;
						UserSettController.I.setItem(item, false); //without updateGui flag
						UserSettController.I.save();
					}
				}
		}

		internal bool Rules_CreateFinishSubfolderByDictPropertyEnabled
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Rules_CreateFinishSubfolderByDictPropertyEnabled).BoolValue; }
		}

		internal string[] Rules_CreateFinishSubfolderByDictPropertyIDs
		{
			// The empty check is needed because splitting "" on ',' would return one empty element
			// rather than none; "A,B" gives { "A", "B" }, and entries are not trimmed, so "A, B"
			// gives " B" with a leading space.
			get { string s = UserSettController.I.getStringItem(Common.Constants.SettingIDs.Rules_CreateFinishSubfolderByDictPropertyIDs).Value;
					return (s == "") ? (new string[] { }) : s.Split(',');
			}
		}

		#endregion

		//Recording Settings
		internal AudioSettingItem NewDict_WAVAudioFormatBinary
		{
			// Returns the whole AudioSettingItem rather than only its format, so callers can read
			// item properties and the setter below can reuse it.
			get { return UserSettController.I.getAudioItem(Common.Constants.SettingIDs.NewDict_WAVAudioFormatBinary); }
		}
		//For simple setter of audioSetting latest value:
		internal WAVEFORMATEX NewDict_WAVAudioFormatBinaryWAVEFORMATEX
		{
			// Set-only: takes the item from NewDict_WAVAudioFormatBinary, replaces its
			// WaveFormatEX, passes it to setItem (the one-argument form, unlike the string
			// setters) and saves; if the item is missing, nothing is written.
			set { AudioSettingItem item = NewDict_WAVAudioFormatBinary;
				if (item != null)
				{
					item.WaveFormatEX = value;
					UserSettController.I.setItem(item);
					UserSettController.I.save();
				}
			}
		}

		// User settings
		internal string User_DisplayedName // OK 
		{
			get { return UserSettController.I.getStringItem (Common.Constants.SettingIDs.User_DisplayedName).Value; }
		}
		
		internal string Rules_ActiveAuthorProfileName // OK in Worklist and others
		{
			get {
				// Reads the custom-name flag through UserSettController.QuickAccess rather than
				// this instance, and falls back to the login name unless that flag is on and the
				// displayed name is non-empty; flag on with "" still gives Environment.UserName.
				return (UserSettController.QuickAccess.Dict_UseCustomUserName && (User_DisplayedName != ""))
						? User_DisplayedName
						: System.Environment.UserName;
			}
		}

		#region Window Settings

		internal bool WL_ShowAppWhenDPMConnected
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_ShowAppWhenDPMConnected).BoolValue; }
		}

		internal bool WL_ShowAppWhenFinishingOrSuspendingTranscription
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_ShowAppWhenFinishingOrSuspendingTranscription).BoolValue; }
		}

		internal bool WL_DragDropDictOutsideWithMetadata
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_DragDropDictOutsideWithMetadata).BoolValue; }
		}

		internal bool WL_CloseAppWhenClickingX
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_CloseAppWhenClickingX).BoolValue; }
		}
		#endregion

		#region DPM settings

		//bool
		internal bool DPM_LoadDPMSettingsAutomatically
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_LoadDPMSettingsAutomatically).BoolValue; }
		}

		internal bool DPM_SynchronizeTimeEnabled
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_SynchronizeTimeEnabled).BoolValue; }
		}

		internal bool DPM_AssignPathManuallyEnabled
		{
			// Inverted: this reads the "assign automatically" setting and returns its negation, so
			// a stored true gives false here.
			get { return !UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_AssignPathAutomaticallyEnabled).BoolValue; }
		}

		internal bool DPM_DPMConfigButtonEnabled// used in WorklistController
		{
			// Looks at the item's Locked state, not its BoolValue: a missing item or an unlocked
			// one gives true, and only a locked item disables the button.
			get	{ SettingItemBase item = UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_DPMConfigButtonEnabled);
						return (item == null || !item.Locked);	}
		}

		internal bool DPM_DPMWizardButtonEnabled// used in WorklistController
		{
			// Same rule as the config button: enabled unless the item exists and is locked.
			get { SettingItemBase item = UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_DPMWizardButtonEnabled);
						return (item == null || !item.Locked);	}
		}

		internal bool DPM_StartExternalAppAfterDownloadEnabled// used in WorklistController
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_StartExternalAppAfterDownloadEnabled).BoolValue; }
		}


		internal bool DPM_AutoDownloadEnabled
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_AutoDownloadEnabled).BoolValue; }
		}

		internal bool DPM_ShowDownloadProgress
		{
			// Always true; no stored setting is consulted.
			get { return true; }
		}

		internal string DPM_ManuallyAssignedPath
		{
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.DPM_ManuallyAssignedPath).Value; }
		}

		internal bool DPM_CreateDictationPropertiesAfterDownload
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_CreateDictationPropertiesAfterDownload).BoolValue; }
		}

		internal bool DPM_DisplayDictationPropertiesAfterDownload
		{
			// The role picks which of two setting IDs is read, so authors and transcriptionists
			// keep separate values for the same behaviour.
			get { Common.IDs.SettingID dID = RoleInfo.IsAuthor ? (Common.Constants.SettingIDs.DPM_DispDictPropDialogAfterDPMDownloadAuth) :
													(Common.Constants.SettingIDs.DPM_DispDictPropDialogAfterDPMDownloadTran);
					return UserSettController.I.getBoolItem(dID).BoolValue; }
		}

		internal bool DPM_EncryptDownloadedDictations
		{
			// Same role-based choice of setting ID as the properties dialog above, here for
			// encrypting downloaded dictations.
			get { Common.IDs.SettingID dID = RoleInfo.IsAuthor ? (Common.Constants.SettingIDs.DPM_EncryptAfterDPMDownloadAuth):
											(Common.Constants.SettingIDs.DPM_EncryptAfterDPMDownloadTrans);
					return UserSettController.I.getBoolItem(dID).BoolValue; }
		}

		internal bool DPM_BackupAfterDownload
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_BackupAfterDownload).BoolValue; }
		}

		internal bool DPM_EnforceTranPendingStateForDPMDownloadedFiles
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_EnforceTranPendingStateForDPMDownloadedFiles).BoolValue; }
		}
			
		internal bool DPM_RenameDownloadedDictFilenameUsingDictProps
		{
			// Same rule as the new-dictation rename: the flag alone is not enough, the property ID
			// list must also be non-empty.
			get { bool b = UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_RenameDownloadedDictFilenameUsingDictProps).BoolValue
						&& "" != DPM_RenameDownloadedDictFilenameDictPropIDs;
					return b; }
		}
		internal string DPM_RenameDownloadedDictFilenameDictPropIDs
		{
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.DPM_RenameDownloadedDictFilenameDictPropIDs).Value; }
		}
		internal string DPM_RenameDownloadedDictFilenameSeparator
		{
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.DPM_RenameDownloadedDictFilenameSeparator).Value; }
		}

		internal DPM.Enums.enDpmDeviceType DPM_DeviceType
		{
			// The stored integer is cast straight to the enum; C# does not reject an integer
			// outside the enum's members, so such a value comes back as an unnamed enum value
			// rather than an error.
			get { return (DPM.Enums.enDpmDeviceType)UserSettController.I.getIntItem(Common.Constants.SettingIDs.DPM_DeviceType).IntValue; }
			// Writes through setIntItemValue; unlike the other setters in this class, no save()
			// call is made here.
			set { UserSettController.I.setIntItemValue(Common.Constants.SettingIDs.DPM_DeviceType, (int)value); }
		}

		internal bool DPM_SendByMailAfterDownload
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_SendByMailAfterDownload).BoolValue; }
		}

		internal bool DPM_AlwaysDisplayMailDialogAfterDownload
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_AlwaysDisplayMailDialogAfterDownload).BoolValue; }
		}

		internal string DPM_MailContentsXMLAfterDownload	//Xml for email
		{
			// The mail contents are an XML string returned unparsed; building the mail from it is
			// left to the caller.
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.DPM_MailContentsXMLAfterDownload).Value; }
		}

		internal bool DPM_SendByFTPAfterDownload
		{
			// Author-only, like the other delivery removal and FTP flags: a non-author always gets
			// false.
			get { return RoleInfo.IsAuthor && UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_SendByFTPAfterDownload).BoolValue; }
		}

		internal bool DPM_RemoveSuccessfulDeliveriesAfterDownload
		{
			// Author-only as well; for non-authors the stored setting is not read.
			get { return RoleInfo.IsAuthor && UserSettController.I.getBoolItem(Common.Constants.SettingIDs.DPM_RemoveSuccessfulDeliveriesAfterDownload).BoolValue; }
		}
		#endregion DPM settings

		#region Playback settings

		internal bool PR_PlayerAlwaysOnTop
		{
			get	{	return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.PR_PlayerAlwaysOnTop).BoolValue;	}
		}
		
		internal bool PR_UserLabelsEnabled
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.PR_UserLabelsEnabled).BoolValue; }
		}

		#endregion Playback settings

		#region Speech Keyboard settings
		internal bool SpeechM_EOLDoubleClickForPriority
		{
			get	{ return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.SpeechM_EOLDoubleClickForPriority).BoolValue; }
		}
		#endregion

		#region Barcode read settings
		internal bool BarCode_ConfirmScan
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.BarCode_ConfirmScan).BoolValue; }
		}
		internal bool BarCode_EnableEventTriggeredScan
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.BarCode_EnableEventTriggeredScan).BoolValue; }
		}
		internal string[] BarCode_ScanToPropertyIDs
		{
			// Splits the comma-separated list as Rules_CreateFinishSubfolderByDictPropertyIDs
			// does, then renames any entry equal to "Barcode" to "DPMBarcode".
			get {	string s = UserSettController.I.getStringItem(Common.Constants.SettingIDs.BarCode_ScanToPropertyIDs).Value;
					string [] ar = (s == "") ? (new string [] { }) : s.Split(',');
					// Example: "X,Barcode" becomes { "X", "DPMBarcode" }; the match is exact, so "
					// Barcode" with a space is left unchanged.
					for (int i = 0; i < ar.Length; i++)
						if (ar[i] == "Barcode")
							ar[i] = "DPMBarcode";
							return ar;
			}
		}
		internal string BarCode_CreateOrOpenDictationWithPropertyID
		{	//For the singular value we return first of the multiple:
			// Uses the first entry of BarCode_ScanToPropertyIDs, so the "Barcode" mapping applies
			// here too: "Barcode,X" gives "DPMBarcode".
			get { String [] ar = BarCode_ScanToPropertyIDs;
				// Only when the list is empty is the separate single-value setting read, for
				// example when the stored list is "".
				return ar.Length > 0 ? ar[0] : UserSettController.I.getStringItem(Common.Constants.SettingIDs.BarCode_CreateOrOpenDictationWithPropertyID).Value;
			}
		}

		/// <summary>
		/// The barcode actions (do nothing, open, open or create, create) and their confirmations
		/// are each read as separate bool items; this class does not check that only one action is
		/// chosen.
		/// </summary>
		internal bool BarCode_DoNothingWithScannedBarcode
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.BarCode_DoNothingWithScannedBarcode).BoolValue; }
		}
		internal bool BarCode_OpenDictationWithScannedBarcode
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.BarCode_OpenDictationWithScannedBarcode).BoolValue; }
		}
		internal bool BarCode_OpenOrCreateDictationWithScannedBarcode
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.BarCode_OpenOrCreateDictationWithScannedBarcode).BoolValue; }
		}
		internal bool BarCode_CreateDictationWithScannedBarcode
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.BarCode_CreateDictationWithScannedBarcode).BoolValue; }
		}
		internal bool BarCode_ConfirmOpenDictationWithScannedBarcode
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.BarCode_ConfirmOpenDictationWithScannedBarcode).BoolValue; }
		}
		internal bool BarCode_ConfirmCreateDictationWithScannedBarcode
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.BarCode_ConfirmCreateDictationWithScannedBarcode).BoolValue; }
		}

		#endregion

		#region Delivery settings
		internal bool ManDel_FTPEnabled
		{
			get
			{	return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.ManDel_FTPEnabled).BoolValue;	}
		}

		/// <summary>
		/// Returns only the ID of the active FTP profile; resolving it to the profile's data
		/// happens outside this class.
		/// </summary>
		internal string WL_FTPActiveProfileID 
		{
			get
			{
				return UserSettController.I.getStringItem(Common.Constants.SettingIDs.WL_FTPActiveProfileID).Value;
			}
		}
		
		internal bool Del_EmailUseQuickSend   
		{
			get
			{	return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Del_EmailUseQuickSend).BoolValue;	}
		}
		
		/// <summary>
		/// Like the FTP profile, the active mail profile is stored and returned as an ID string.
		/// </summary>
		internal string ManDel_ActiveMailProfileID
		{
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.ManDel_ActiveMailProfileID).Value; }
		}

		internal bool ManDel_EMailEnabled		//bool
		{
			get
			{	return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.ManDel_EMailEnabled).BoolValue;	}
		}

		internal bool ManDel_AlwaysDisplayMailDialog			//bool
		{
			get
			{	return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.ManDel_AlwaysDisplayMailDialog).BoolValue;	}
		}

		/// <summary>
		/// Manual delivery, finished-dictation delivery and DPM download delivery each have their
		/// own mail XML and dialog flags, so changing one group does not affect the others.
		/// </summary>
		internal string ManDel_MailContentsXML  //Xml storage for email
		{
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.ManDel_MailContentsXML).Value; }
		}

		/// <summary>
		/// Leave, remove and ask-to-remove are three independent bools here; which one wins when
		/// several are set is decided by the caller.
		/// </summary>
		internal bool ManDel_LeaveOriginalDict
		{
			get
			{	return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.ManDel_LeaveOriginalDict).BoolValue;	}
		}

		internal bool ManDel_RemoveOriginalDict
		{
			get
			{	return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.ManDel_RemoveOriginalDict).BoolValue;	}
		}

		internal bool ManDel_AskToRemoveOriginalDict
		{
			get
			{	return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.ManDel_AskToRemoveOriginalDict).BoolValue;	}
		}

		internal bool Dict_SendByMailWhenDictFinished
		{
			get
			{	return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_SendByMailWhenDictFinished).BoolValue;	}
		}

		internal bool	Dict_AlwaysDisplayMailDialogWhenDictFinished
		{
			get
			{	return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_AlwaysDisplayMailDialogWhenDictFinished).BoolValue;	}
		}

		internal string Dict_MailContentsXMLWhenDictFinished	//Xml for email
		{
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.Dict_MailContentsXMLWhenDictFinished).Value; }
		}

		internal bool Dict_SendByFTPWhenDictFinished
		{
			get
			{	return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.Dict_SendByFTPWhenDictFinished).BoolValue;	}
		}		
		#endregion
		#region Modem Dial settings

		internal bool WL_DialUpUseDialUp
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_DialUpUseDialUp).BoolValue; }
		}
		
		//active modem dial up profile
		internal string WL_DialUpProfileName
		{
			// Holds the name of the dial-up profile to use, and is read whether or not
			// WL_DialUpUseDialUp is on.
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.WL_DialUpProfileName).Value; }
		}
		internal bool WL_DialUpConfirmBeforeConnecting
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_DialUpConfirmBeforeConnecting).BoolValue; }
		}

		internal bool WL_DialUpConfirmBeforeDisconnecting
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_DialUpConfirmBeforeDisconnecting).BoolValue; }
		}
		#endregion

		internal string ChimesDotWavFile	//used in WorklistController
		{
			// Builds the path from the system folder without normalising it: for a system folder
			// of C:\Windows\System32 it returns C:\Windows\System32\..\media\chimes.wav, which
			// Windows resolves to C:\Windows\media; the file's existence is not checked.
			get { return Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\..\media\chimes.wav"; }
		}

		internal string DingDotWavFile		//used in WorklistController
		{
			// Same path building as ChimesDotWavFile, for ding.wav.
			get { return Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\..\media\ding.wav"; }
		}

		internal string WL_LicenseServer
		{
			// The server string is returned whether or not WL_UseLicenseServer is on; callers
			// check that flag separately.
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.WL_LicenseServer).Value; }
		}

		internal bool WL_UseLicenseServer
		{
			get { return UserSettController.I.getBoolItem(Common.Constants.SettingIDs.WL_UseLicenseServer).BoolValue; }
		}

		internal string Ent_EnterpriseLicenseServer //used in SplashScreenForm
		{
			// Reads the setting stored under Enterprise_LicenseServerAddress, which is separate
			// from WL_LicenseServer.
			get { return UserSettController.I.getStringItem(Common.Constants.SettingIDs.Enterprise_LicenseServerAddress).Value; }
		}
		#endregion Transcribe application

	#endregion
	#region published common settings from the other settings classes

		internal string COMMON_ARCHIVE_PATH
		{
			get	{
					// The role selects between the author and transcriptionist archive folders, so
					// the same property gives each role its own path.
					Common.IDs.FolderType folderType = RoleInfo.IsAuthor? Common.IDs.FolderType.AUTH_ARCHIVE_FOLDER : Common.IDs.FolderType.TRAN_ARCHIVE_FOLDER;
					FolderItem item = UserSettController.I.getFolderItem(folderType);
					if (item != null)
					{	return item.Path;	}

					// An empty string means no folder item was found for that type.
					return "";
				}
		}
		internal string USER_TEMP_PATH
		{
			get
			{
				// Unlike the other folder getters here, this returns Path straight from the item,
				// with no empty-string fallback.
				return UserSettController.I.getFolderItem(Zentevik.GALNENIA.SpeechExec.Common.IDs.FolderType.TEMP_FOLDER).Path;
			}
		}
		internal string USER_BACKUP_PATH
		{
			get
			{
				// Same pattern as the archive path: look up the folder item by type and return its
				// Path, or "" when the controller has no item.
				FolderItem item = UserSettController.I.getFolderItem(Common.IDs.FolderType.BACKUP_FOLDER);
				if (item != null)
				{	return item.Path;	}

				return "";
			}
        }

		internal string USER_LOCALWORK_PATH
		{
			get
			{
				FolderItem item = UserSettController.I.getFolderItem(Common.IDs.FolderType.LOCAL_WORK_FOLDER);
				if (item != null)
				{	return item.Path;	}

				return "";
			}
		}

		internal string USER_INBOX_PATH			//used in WorklistController
		{
			get
			{
				FolderItem item = UserSettController.I.getFolderItem(Common.IDs.FolderType.INBOX_FOLDER);
				if (item != null)
				{	return item.Path;	}

				return "";
			}
		}

		internal string USER_OUTBOX_PATH		//used in WorklistController
		{
			get
			{
				FolderItem item = UserSettController.I.getFolderItem(Common.IDs.FolderType.OUTBOX_FOLDER);
				if (item != null)
				{	return item.Path;	}

				return "";
			}
		}

		internal string USER_SENT_FOLDER_PATH			//used in WorklistController
		{
			get
			{
				FolderItem item = UserSettController.I.getFolderItem(Common.IDs.FolderType.SENT_FOLDER);
				if (item != null)
				{	return item.Path;	}

				return "";
			}
		}

		internal string TRAN_SUSPENDED_FOLDER_PATH	//used in WorklistController
		{
			get
			{
				// The suspended folders are read by fixed type, not by role, so callers choose
				// between the transcriptionist and author versions themselves.
				FolderItem item = UserSettController.I.getFolderItem(Common.IDs.FolderType.TRAN_SUSPENDED_FOLDER);
				if (item != null)
				{	return item.Path;	}

				return "";
			}
		}
		
		internal string AUTH_SUSPENDED_FOLDER_PATH	//used in WorklistController
		{
			get
			{
				FolderItem item = UserSettController.I.getFolderItem(Common.IDs.FolderType.AUTH_SUSPENDED_FOLDER);
				if (item != null)
				{	return item.Path;	}

				return "";
			}
		}

		internal string AUTH_FINISH_FOLDER_PATH	//used in WorklistController
		{
			get
			{
				// Returns the author finish folder by fixed type, with "" when no such item
				// exists.
				FolderItem item = UserSettController.I.getFolderItem(Common.IDs.FolderType.AUTH_FINISH_FOLDER);
				if (item != null)
				{	return item.Path;	}

				return "";
			}
		}

	#endregion published common settings from the other settings classes

	}
}
