// Stand-in for the maker's Common.Constants library, written from this program's calls: the keys
// of every user/system setting the program reads, each with its value type and system default.
using System;
using System.Collections.Generic;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.Constants
{
    /// <summary>
    /// The setting keys. The third argument is the system default a new user starts with; it is
    /// written into the system default settings file when that file is created.
    /// </summary>
    public static class SettingIDs
    {
        public static readonly SettingID Audio_AcousticFeedbackEnabled = new SettingID("Audio_AcousticFeedbackEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID Audio_AcousticRecordStandbyIndication = new SettingID("Audio_AcousticRecordStandbyIndication", SettingValueType.Bool, "False");
        public static readonly SettingID Audio_AcousticRecordingStartedIndication = new SettingID("Audio_AcousticRecordingStartedIndication", SettingValueType.Bool, "True");
        public static readonly SettingID Audio_AcousticSpokenInstructionIndication = new SettingID("Audio_AcousticSpokenInstructionIndication", SettingValueType.Bool, "False");
        public static readonly SettingID Audio_AutoBackspaceEnabled = new SettingID("Audio_AutoBackspaceEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID Audio_AutoBackspaceSeconds = new SettingID("Audio_AutoBackspaceSeconds", SettingValueType.Int, "1");
        public static readonly SettingID Audio_EnableRecordStandby = new SettingID("Audio_EnableRecordStandby", SettingValueType.Bool, "True");
        public static readonly SettingID Audio_VoiceActivationLevel = new SettingID("Audio_VoiceActivationLevel", SettingValueType.Int, "50");
        public static readonly SettingID Audio_WindingSpeed = new SettingID("Audio_WindingSpeed", SettingValueType.Int, "2");
        public static readonly SettingID AutoConv_AtDPMDownloadAutoConvEnabled = new SettingID("AutoConv_AtDPMDownloadAutoConvEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID AutoConv_AtDPMDownloadWAVAudioFormatBinary = new SettingID("AutoConv_AtDPMDownloadWAVAudioFormatBinary", SettingValueType.Audio, audioDefault(Audio.AudioFormatHelper.Pcm16kHzMonoFormat));
        public static readonly SettingID AutoConv_AtFinishAutoConvEnabled = new SettingID("AutoConv_AtFinishAutoConvEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID AutoConv_AtFinishWAVAudioFormatBinary = new SettingID("AutoConv_AtFinishWAVAudioFormatBinary", SettingValueType.Audio, audioDefault(Audio.AudioFormatHelper.Pcm16kHzMonoFormat));
        public static readonly SettingID AutoConv_AtOpenAutoConvEnabled = new SettingID("AutoConv_AtOpenAutoConvEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID AutoConv_AtOpenWAVAudioFormatBinary = new SettingID("AutoConv_AtOpenWAVAudioFormatBinary", SettingValueType.Audio, audioDefault(Audio.AudioFormatHelper.Pcm16kHzMonoFormat));
        public static readonly SettingID BarCode_ConfirmCreateDictationWithScannedBarcode = new SettingID("BarCode_ConfirmCreateDictationWithScannedBarcode", SettingValueType.Bool, "False");
        public static readonly SettingID BarCode_ConfirmOpenDictationWithScannedBarcode = new SettingID("BarCode_ConfirmOpenDictationWithScannedBarcode", SettingValueType.Bool, "False");
        public static readonly SettingID BarCode_ConfirmScan = new SettingID("BarCode_ConfirmScan", SettingValueType.Bool, "False");
        public static readonly SettingID BarCode_CreateDictationWithScannedBarcode = new SettingID("BarCode_CreateDictationWithScannedBarcode", SettingValueType.Bool, "False");
        public static readonly SettingID BarCode_CreateOrOpenDictationWithPropertyID = new SettingID("BarCode_CreateOrOpenDictationWithPropertyID", SettingValueType.String, "");
        public static readonly SettingID BarCode_DoNothingWithScannedBarcode = new SettingID("BarCode_DoNothingWithScannedBarcode", SettingValueType.Bool, "True");
        public static readonly SettingID BarCode_EnableEventTriggeredScan = new SettingID("BarCode_EnableEventTriggeredScan", SettingValueType.Bool, "False");
        public static readonly SettingID BarCode_OpenDictationWithScannedBarcode = new SettingID("BarCode_OpenDictationWithScannedBarcode", SettingValueType.Bool, "False");
        public static readonly SettingID BarCode_OpenOrCreateDictationWithScannedBarcode = new SettingID("BarCode_OpenOrCreateDictationWithScannedBarcode", SettingValueType.Bool, "False");
        public static readonly SettingID BarCode_ScanToPropertyIDs = new SettingID("BarCode_ScanToPropertyIDs", SettingValueType.String, "");
        public static readonly SettingID DPM_ActiveMailProfileIDAfterDownload = new SettingID("DPM_ActiveMailProfileIDAfterDownload", SettingValueType.String, "");
        public static readonly SettingID DPM_AlwaysDisplayMailDialogAfterDownload = new SettingID("DPM_AlwaysDisplayMailDialogAfterDownload", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_AssignPathAutomaticallyEnabled = new SettingID("DPM_AssignPathAutomaticallyEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID DPM_AudioNotifEnabled = new SettingID("DPM_AudioNotifEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID DPM_AudioNotifSoundfile = new SettingID("DPM_AudioNotifSoundfile", SettingValueType.String, "");
        public static readonly SettingID DPM_AutoDownloadEnabled = new SettingID("DPM_AutoDownloadEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID DPM_BackupAfterDownload = new SettingID("DPM_BackupAfterDownload", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_CreateDictationPropertiesAfterDownload = new SettingID("DPM_CreateDictationPropertiesAfterDownload", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_DPMConfigButtonEnabled = new SettingID("DPM_DPMConfigButtonEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID DPM_DPMWizardButtonEnabled = new SettingID("DPM_DPMWizardButtonEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID DPM_DeviceType = new SettingID("DPM_DeviceType", SettingValueType.Int, "0");
        public static readonly SettingID DPM_DispDictPropDialogAfterDPMDownloadAuth = new SettingID("DPM_DispDictPropDialogAfterDPMDownloadAuth", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_DispDictPropDialogAfterDPMDownloadTran = new SettingID("DPM_DispDictPropDialogAfterDPMDownloadTran", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_EncryptAfterDPMDownloadAuth = new SettingID("DPM_EncryptAfterDPMDownloadAuth", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_EncryptAfterDPMDownloadTrans = new SettingID("DPM_EncryptAfterDPMDownloadTrans", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_EnforceTranPendingStateForDPMDownloadedFiles = new SettingID("DPM_EnforceTranPendingStateForDPMDownloadedFiles", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_LoadDPMSettingsAutomatically = new SettingID("DPM_LoadDPMSettingsAutomatically", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_MailContentsXMLAfterDownload = new SettingID("DPM_MailContentsXMLAfterDownload", SettingValueType.String, "");
        public static readonly SettingID DPM_ManuallyAssignedPath = new SettingID("DPM_ManuallyAssignedPath", SettingValueType.String, "");
        public static readonly SettingID DPM_RemoveSuccessfulDeliveriesAfterDownload = new SettingID("DPM_RemoveSuccessfulDeliveriesAfterDownload", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_RenameDownloadedDictFilenameDictPropIDs = new SettingID("DPM_RenameDownloadedDictFilenameDictPropIDs", SettingValueType.String, "");
        public static readonly SettingID DPM_RenameDownloadedDictFilenameSeparator = new SettingID("DPM_RenameDownloadedDictFilenameSeparator", SettingValueType.String, "_");
        public static readonly SettingID DPM_RenameDownloadedDictFilenameUsingDictProps = new SettingID("DPM_RenameDownloadedDictFilenameUsingDictProps", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_SendByFTPAfterDownload = new SettingID("DPM_SendByFTPAfterDownload", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_SendByMailAfterDownload = new SettingID("DPM_SendByMailAfterDownload", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_StartExternalAppAfterDownloadEnabled = new SettingID("DPM_StartExternalAppAfterDownloadEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID DPM_StartExternalAppCommandLine = new SettingID("DPM_StartExternalAppCommandLine", SettingValueType.String, "");
        public static readonly SettingID DPM_StartExternalAppPath = new SettingID("DPM_StartExternalAppPath", SettingValueType.String, "");
        public static readonly SettingID DPM_SynchronizeTimeEnabled = new SettingID("DPM_SynchronizeTimeEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID Del_EmailUseQuickSend = new SettingID("Del_EmailUseQuickSend", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_ActiveMailProfileIDWhenDictFinished = new SettingID("Dict_ActiveMailProfileIDWhenDictFinished", SettingValueType.String, "");
        public static readonly SettingID Dict_AlwaysDisplayMailDialogWhenDictFinished = new SettingID("Dict_AlwaysDisplayMailDialogWhenDictFinished", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_ArchiveWhenFinishedTrans = new SettingID("Dict_ArchiveWhenFinishedTrans", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_AuthorNotifReceivedDeleteFromSentItems = new SettingID("Dict_AuthorNotifReceivedDeleteFromSentItems", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_AuthorNotifReceivedMoveToArchiveFromSentItems = new SettingID("Dict_AuthorNotifReceivedMoveToArchiveFromSentItems", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_AuthorNotifReceivedNoAction = new SettingID("Dict_AuthorNotifReceivedNoAction", SettingValueType.Bool, "True");
        public static readonly SettingID Dict_AutoStartNextDictation = new SettingID("Dict_AutoStartNextDictation", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_CustomStringPropValues = new SettingID("Dict_CustomStringPropValues", SettingValueType.String, "");
        public static readonly SettingID Dict_DeleteWhenFinishedTrans = new SettingID("Dict_DeleteWhenFinishedTrans", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_DictPropsOrder = new SettingID("Dict_DictPropsOrder", SettingValueType.String, "");
        public static readonly SettingID Dict_DispDictPropDialogAtFinishTran = new SettingID("Dict_DispDictPropDialogAtFinishTran", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_DispDictPropDialogAtSuspendTran = new SettingID("Dict_DispDictPropDialogAtSuspendTran", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_DispDictPropDialogBeforeEditDictAuth = new SettingID("Dict_DispDictPropDialogBeforeEditDictAuth", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_DispDictPropDialogBeforeNewDictAuth = new SettingID("Dict_DispDictPropDialogBeforeNewDictAuth", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_DispDictPropDialogBeforeStartTran = new SettingID("Dict_DispDictPropDialogBeforeStartTran", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_DispDictPropDialogWhenFinishDictAuth = new SettingID("Dict_DispDictPropDialogWhenFinishDictAuth", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_DispDictPropDialogWhenSuspendDictAuth = new SettingID("Dict_DispDictPropDialogWhenSuspendDictAuth", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_ExternalApp1CommandLine = new SettingID("Dict_ExternalApp1CommandLine", SettingValueType.String, "");
        public static readonly SettingID Dict_ExternalApp1FileSpec = new SettingID("Dict_ExternalApp1FileSpec", SettingValueType.String, "");
        public static readonly SettingID Dict_ExternalApp1StartWhenTranscriptionStarts = new SettingID("Dict_ExternalApp1StartWhenTranscriptionStarts", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_HiddenDictPropIDs = new SettingID("Dict_HiddenDictPropIDs", SettingValueType.String, "");
        public static readonly SettingID Dict_MailContentsXMLWhenDictFinished = new SettingID("Dict_MailContentsXMLWhenDictFinished", SettingValueType.String, "");
        public static readonly SettingID Dict_ModeDSS = new SettingID("Dict_ModeDSS", SettingValueType.Bool, "True");
        public static readonly SettingID Dict_ModeDSSPro = new SettingID("Dict_ModeDSSPro", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_MoveSuspTransToTransSuspFolderTrans = new SettingID("Dict_MoveSuspTransToTransSuspFolderTrans", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_RemoveSuccessfulDeliveriesFromFinish = new SettingID("Dict_RemoveSuccessfulDeliveriesFromFinish", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_RenameNewDictFilenameDictPropIDs = new SettingID("Dict_RenameNewDictFilenameDictPropIDs", SettingValueType.String, "");
        public static readonly SettingID Dict_RenameNewDictFilenameSeparator = new SettingID("Dict_RenameNewDictFilenameSeparator", SettingValueType.String, "_");
        public static readonly SettingID Dict_RenameNewDictFilenameUsingDictProps = new SettingID("Dict_RenameNewDictFilenameUsingDictProps", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_SendByFTPWhenDictFinished = new SettingID("Dict_SendByFTPWhenDictFinished", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_SendByMailWhenDictFinished = new SettingID("Dict_SendByMailWhenDictFinished", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_StartNextTransWhenFinishedPrevious = new SettingID("Dict_StartNextTransWhenFinishedPrevious", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_UseCustomUserName = new SettingID("Dict_UseCustomUserName", SettingValueType.Bool, "False");
        public static readonly SettingID Dict_UseWindowsUserName = new SettingID("Dict_UseWindowsUserName", SettingValueType.Bool, "True");
        public static readonly SettingID Encr_AlwaysAskPwd = new SettingID("Encr_AlwaysAskPwd", SettingValueType.Bool, "False");
        public static readonly SettingID Encr_EncryptAllSuspendedFinishedAuth = new SettingID("Encr_EncryptAllSuspendedFinishedAuth", SettingValueType.Bool, "False");
        public static readonly SettingID Encr_EncryptSentByMailFtpAuth = new SettingID("Encr_EncryptSentByMailFtpAuth", SettingValueType.Bool, "False");
        public static readonly SettingID Encr_MasterPassword = new SettingID("Encr_MasterPassword", SettingValueType.String, "");
        public static readonly SettingID Encr_UseAuthorProfilePwd = new SettingID("Encr_UseAuthorProfilePwd", SettingValueType.Bool, "False");
        public static readonly SettingID Encr_UseDssProEncryptionWhenRecordingNewDss = new SettingID("Encr_UseDssProEncryptionWhenRecordingNewDss", SettingValueType.Bool, "False");
        public static readonly SettingID Encr_UseMasterPwd = new SettingID("Encr_UseMasterPwd", SettingValueType.Bool, "False");
        public static readonly SettingID Enterprise_LicenseServerAddress = new SettingID("Enterprise_LicenseServerAddress", SettingValueType.String, "");
        public static readonly SettingID Folder_OverrideSettingsItem = new SettingID("Folder_OverrideSettingsItem", SettingValueType.Bool, "True");
        public static readonly SettingID FootC_COMPort = new SettingID("FootC_COMPort", SettingValueType.Int, "1");
        public static readonly SettingID FootC_HandsFreeMode = new SettingID("FootC_HandsFreeMode", SettingValueType.Bool, "False");
        public static readonly SettingID List_DictationInfoTooltipDisplaySeconds = new SettingID("List_DictationInfoTooltipDisplaySeconds", SettingValueType.Int, "5");
        public static readonly SettingID List_DictationPriorityList = new SettingID("List_DictationPriorityList", SettingValueType.String, "");
        public static readonly SettingID List_PollingEnabled = new SettingID("List_PollingEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID List_PollingInterval = new SettingID("List_PollingInterval", SettingValueType.Int, "10");
        public static readonly SettingID ManDel_ActiveMailProfileID = new SettingID("ManDel_ActiveMailProfileID", SettingValueType.String, "");
        public static readonly SettingID ManDel_AlwaysDisplayMailDialog = new SettingID("ManDel_AlwaysDisplayMailDialog", SettingValueType.Bool, "False");
        public static readonly SettingID ManDel_AskToRemoveOriginalDict = new SettingID("ManDel_AskToRemoveOriginalDict", SettingValueType.Bool, "False");
        public static readonly SettingID ManDel_EMailEnabled = new SettingID("ManDel_EMailEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID ManDel_FTPEnabled = new SettingID("ManDel_FTPEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID ManDel_LeaveOriginalDict = new SettingID("ManDel_LeaveOriginalDict", SettingValueType.Bool, "True");
        public static readonly SettingID ManDel_MailContentsXML = new SettingID("ManDel_MailContentsXML", SettingValueType.String, "");
        public static readonly SettingID ManDel_RemoveOriginalDict = new SettingID("ManDel_RemoveOriginalDict", SettingValueType.Bool, "False");
        public static readonly SettingID NewDict_FileCounterValue = new SettingID("NewDict_FileCounterValue", SettingValueType.Int, "1");
        public static readonly SettingID NewDict_WAVAudioFormatBinary = new SettingID("NewDict_WAVAudioFormatBinary", SettingValueType.Audio, audioDefault(Audio.AudioFormatHelper.DssStandardPlayFormat));
        public static readonly SettingID Notif_ForUrgentDictationsOnly = new SettingID("Notif_ForUrgentDictationsOnly", SettingValueType.Bool, "False");
        public static readonly SettingID Notif_NotificationEnabled = new SettingID("Notif_NotificationEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID Notif_ReminderEnabled = new SettingID("Notif_ReminderEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID Notif_ReminderIntervalMinutes = new SettingID("Notif_ReminderIntervalMinutes", SettingValueType.Int, "15");
        public static readonly SettingID Notif_VisibleNotificationEnabled = new SettingID("Notif_VisibleNotificationEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID PR_EditToolsDisplayed = new SettingID("PR_EditToolsDisplayed", SettingValueType.Bool, "True");
        public static readonly SettingID PR_PlayerAlwaysOnTop = new SettingID("PR_PlayerAlwaysOnTop", SettingValueType.Bool, "False");
        public static readonly SettingID PR_PlayerUIMode = new SettingID("PR_PlayerUIMode", SettingValueType.Int, "0");
        public static readonly SettingID PR_SpokenInstructionsEnabled = new SettingID("PR_SpokenInstructionsEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID PR_UserLabelIDs = new SettingID("PR_UserLabelIDs", SettingValueType.String, "");
        public static readonly SettingID PR_UserLabelsEnabled = new SettingID("PR_UserLabelsEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID Rules_ActiveAuthorProfileName = new SettingID("Rules_ActiveAuthorProfileName", SettingValueType.String, "");
        public static readonly SettingID Rules_AuthorProfiles = new SettingID("Rules_AuthorProfiles", SettingValueType.String, "");
        public static readonly SettingID Rules_CreateFinishSubfolderByDictPropertyEnabled = new SettingID("Rules_CreateFinishSubfolderByDictPropertyEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID Rules_CreateFinishSubfolderByDictPropertyIDs = new SettingID("Rules_CreateFinishSubfolderByDictPropertyIDs", SettingValueType.String, "");
        public static readonly SettingID SpeechM_EOLDoubleClickForPriority = new SettingID("SpeechM_EOLDoubleClickForPriority", SettingValueType.Bool, "False");
        public static readonly SettingID SpeechM_EnableCMDForSpokenInstruction = new SettingID("SpeechM_EnableCMDForSpokenInstruction", SettingValueType.Bool, "False");
        public static readonly SettingID UPD_CheckAutoForDPMDays = new SettingID("UPD_CheckAutoForDPMDays", SettingValueType.Int, "7");
        public static readonly SettingID UPD_CheckAutoForDPMEnabled = new SettingID("UPD_CheckAutoForDPMEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID UPD_CheckAutoForSpeechexecDays = new SettingID("UPD_CheckAutoForSpeechexecDays", SettingValueType.Int, "7");
        public static readonly SettingID UPD_CheckAutoForSpeechexecEnabled = new SettingID("UPD_CheckAutoForSpeechexecEnabled", SettingValueType.Bool, "True");
        public static readonly SettingID UPD_ProxyAddress = new SettingID("UPD_ProxyAddress", SettingValueType.String, "");
        public static readonly SettingID UPD_ProxyPort = new SettingID("UPD_ProxyPort", SettingValueType.Int, "8080");
        public static readonly SettingID UPD_UseProxyEnabled = new SettingID("UPD_UseProxyEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID User_DisplayedName = new SettingID("User_DisplayedName", SettingValueType.String, "");
        public static readonly SettingID WL_AllowTypistToDeleteDictManually = new SettingID("WL_AllowTypistToDeleteDictManually", SettingValueType.Bool, "False");
        public static readonly SettingID WL_AllowTypistToRenameDictManually = new SettingID("WL_AllowTypistToRenameDictManually", SettingValueType.Bool, "False");
        public static readonly SettingID WL_AutoResolveFilenameConflicts = new SettingID("WL_AutoResolveFilenameConflicts", SettingValueType.Bool, "True");
        public static readonly SettingID WL_AutoSendEnabled = new SettingID("WL_AutoSendEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID WL_AutoSendMinutes = new SettingID("WL_AutoSendMinutes", SettingValueType.Int, "10");
        public static readonly SettingID WL_AutomaticallyResetDictationPositionsWhenChangingDictationState = new SettingID("WL_AutomaticallyResetDictationPositionsWhenChangingDictationState", SettingValueType.Bool, "False");
        public static readonly SettingID WL_CloseAppWhenClickingX = new SettingID("WL_CloseAppWhenClickingX", SettingValueType.Bool, "False");
        public static readonly SettingID WL_DeleteToRecycleBin = new SettingID("WL_DeleteToRecycleBin", SettingValueType.Bool, "True");
        public static readonly SettingID WL_DialUpConfirmBeforeConnecting = new SettingID("WL_DialUpConfirmBeforeConnecting", SettingValueType.Bool, "False");
        public static readonly SettingID WL_DialUpConfirmBeforeDisconnecting = new SettingID("WL_DialUpConfirmBeforeDisconnecting", SettingValueType.Bool, "False");
        public static readonly SettingID WL_DialUpProfileName = new SettingID("WL_DialUpProfileName", SettingValueType.String, "");
        public static readonly SettingID WL_DialUpUseDialUp = new SettingID("WL_DialUpUseDialUp", SettingValueType.Bool, "False");
        public static readonly SettingID WL_DragDropDictOutsideWithMetadata = new SettingID("WL_DragDropDictOutsideWithMetadata", SettingValueType.Bool, "False");
        public static readonly SettingID WL_EMailProfiles = new SettingID("WL_EMailProfiles", SettingValueType.String, "");
        public static readonly SettingID WL_FTPActiveProfileID = new SettingID("WL_FTPActiveProfileID", SettingValueType.String, "");
        public static readonly SettingID WL_FTPProfiles = new SettingID("WL_FTPProfiles", SettingValueType.String, "");
        public static readonly SettingID WL_LicenseServer = new SettingID("WL_LicenseServer", SettingValueType.String, "");
        public static readonly SettingID WL_PurgingDays = new SettingID("WL_PurgingDays", SettingValueType.Int, "30");
        public static readonly SettingID WL_PurgingEnabled = new SettingID("WL_PurgingEnabled", SettingValueType.Bool, "False");
        public static readonly SettingID WL_ShowAppWhenDPMConnected = new SettingID("WL_ShowAppWhenDPMConnected", SettingValueType.Bool, "True");
        public static readonly SettingID WL_ShowAppWhenFinishingOrSuspendingTranscription = new SettingID("WL_ShowAppWhenFinishingOrSuspendingTranscription", SettingValueType.Bool, "True");
        public static readonly SettingID WL_StartupDelayAutoStartup = new SettingID("WL_StartupDelayAutoStartup", SettingValueType.Bool, "False");
        public static readonly SettingID WL_StartupDelaySeconds = new SettingID("WL_StartupDelaySeconds", SettingValueType.Int, "5");
        public static readonly SettingID WL_StartupHiddenMode = new SettingID("WL_StartupHiddenMode", SettingValueType.Bool, "False");
        public static readonly SettingID WL_StartupNewUserWizard = new SettingID("WL_StartupNewUserWizard", SettingValueType.Bool, "True");
        public static readonly SettingID WL_StartupUseAutoStartup = new SettingID("WL_StartupUseAutoStartup", SettingValueType.Bool, "False");
        public static readonly SettingID WL_UseLicenseServer = new SettingID("WL_UseLicenseServer", SettingValueType.Bool, "False");
        public static readonly SettingID WL_WorklistVisibleWhenDictateTranscribeAppActive = new SettingID("WL_WorklistVisibleWhenDictateTranscribeAppActive", SettingValueType.Bool, "False");

        private static SettingID[] m_arrAll;

        /// <summary>All setting keys, in name order.</summary>
        public static SettingID[] All
        {
            get
            {
                if (m_arrAll == null)
                {
                    List<SettingID> list = new List<SettingID>();
                    foreach (FieldInfo fi in typeof(SettingIDs).GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        SettingID id = fi.GetValue(null) as SettingID;
                        if (id != null)
                        {
                            list.Add(id);
                        }
                    }
                    m_arrAll = list.ToArray();
                }
                return m_arrAll;
            }
        }

        /// <summary>The key of the given name, or null.</summary>
        public static SettingID getByName(string sName)
        {
            foreach (SettingID id in All)
            {
                if (id.Name == sName)
                {
                    return id;
                }
            }
            return null;
        }

        private static string audioDefault(WAVEFORMATEX wfx)
        {
            return BitConverter.ToString(wfx.ToBytes()).Replace("-", "");
        }
    }

    /// <summary>User role as the admin wizard stores it.</summary>
    public enum enUserRole
    {
        Author = 0,
        Transcriptionist = 1,
    }

    /// <summary>
    /// Media file extensions and their numbers (the numbers of Common.Enums.MediaExtension).
    /// </summary>
    public static class ExtensionConstants
    {
        /// <summary>The number of an extension (".dss" or "dss"); -1 when unknown.</summary>
        public static int getMediaExtensionID(string sExtension)
        {
            string s = (sExtension ?? "").Trim().TrimStart('.').ToLowerInvariant();
            foreach (Enums.MediaExtension me in Enum.GetValues(typeof(Enums.MediaExtension)))
            {
                if (me.ToString().ToLowerInvariant() == s)
                {
                    return (int)me;
                }
            }
            return -1;
        }
    }
}
