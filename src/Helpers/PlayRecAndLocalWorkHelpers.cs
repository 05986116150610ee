/*
 * Three helpers for the worklist. LocalWorkSyncHelper.Synchronize reads the dictations in the
 * user's local work folder and sorts them by role and state into a move list and an archive list.
 * It can ask for confirmation, then moves the files through DictCopyHelper and warns if any file
 * remains. PlayRecUserLabelsHelper is a singleton, created by initialize and cleared by
 * deinitialize, that restricts which dictation properties can be selected and builds label text
 * from the configured property IDs. PlayStopToggleHelper plays a dictation hidden from a toolbar
 * toggle by chaining PlayRecController state-event handlers. A start handler checks the button
 * once playing begins and swaps itself for a stop handler, which unchecks the buttons, closes the
 * player and deletes temp files.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Data;
	using System.Windows.Forms;

	using Zentevik.GALNENIA.FWorks.OS.FWAudioCom;
	using Zentevik.GALNENIA.Speechmike;
	using Zentevik.GALNENIA.Speechmike.util;
	using Zentevik.GALNENIA.UI.Resources;

	using Zentevik.GALNENIA.SpeechExec.Common;
	using Zentevik.GALNENIA.SpeechExec.Common.Constants;
	using Zentevik.GALNENIA.SpeechExec.Common.IDs;
	using Zentevik.GALNENIA.SpeechExec.Common.Property;
	using Zentevik.GALNENIA.SpeechExec.Common.Resources;
	using Zentevik.GALNENIA.SpeechExec.Common.Resources.IDs;
	using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
	using Zentevik.GALNENIA.SpeechExec.Common.Utility;
	using Zentevik.GALNENIA.SpeechExec.Delivery;
	using Zentevik.GALNENIA.SpeechExec.Delivery.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.Delivery.Recipient;
	using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.Dictation;
	using Zentevik.GALNENIA.SpeechExec.Dictation.DeliveryPluginManager;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Karaoke;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.EnterpriseLicensing.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Resources;
	using Zentevik.GALNENIA.SpeechExec.DictController;
	using Zentevik.GALNENIA.SpeechExec.DPM;
	using Zentevik.GALNENIA.SpeechExec.Dss;
	using Zentevik.GALNENIA.SpeechExec.Internal;
	using Zentevik.GALNENIA.SpeechExec.Internal.Licensing.IDs;
	using Zentevik.GALNENIA.SpeechExec.Internal.Licensing.ObjectModel;
	using Zentevik.GALNENIA.SpeechExec.Internal.ReportGen;
	using Zentevik.GALNENIA.SpeechExec.Plugin.Delivery;
	using Zentevik.GALNENIA.SpeechExec.Plugin.Delivery.EmailPreConfigurations;
	using Zentevik.GALNENIA.SpeechExec.Shared;
	using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.UICommon;
	using Zentevik.GALNENIA.SpeechExec.UICommon.CommonHelpers;
	using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
	using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
	using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
	using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
	using Zentevik.GALNENIA.SpeechExec.UpdaterSupport.Base;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
	using static Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DictContWrapper;
	using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
	using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;

	using Resources = Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

	/// <summary>
	/// takes care of local work sync
	/// </summary>
	internal sealed class LocalWorkSyncHelper
	{
		private LocalWorkSyncHelper()
		{
		}

		/// <summary>
		/// Returns false only when an exception reaches the outer catch, after showing it. Every
		/// other exit returns true, including no files, the user declining and the user aborting.
		/// </summary>
		internal static bool Synchronize(bool bAskBeforeMoving)
		{
			IDictationProperty[] aDictPropsLocWork = null;
			try
			{
				string strLocWork = UserSettController.QuickAccess.USER_LOCALWORK_PATH;

				try
				{
					// A read failure is logged and treated as an empty folder, so the method
					// returns true.
					DictContWrapper.DictPropController.GetDictationPropertiesOfAllFiles(strLocWork, false, ref aDictPropsLocWork, false);
				}
				catch (Exception _ex)
				{
					Trace.LogError("LocalWorkSyncHelper.Synchronize");
					Trace.LogError(_ex);
					aDictPropsLocWork = null;
				}

				if (aDictPropsLocWork == null || aDictPropsLocWork.Length == 0)
				{
					Trace.Log("Synchronize: no files to sync!");
					return true;
				}
				Trace.Log("Files in local work folder: " + aDictPropsLocWork.Length);
				ArrayList lstArchive = new ArrayList();
				ArrayList lstMove = new ArrayList(aDictPropsLocWork.Length);
				// Sized to all files but filled in step with lstMove, because i advances only when
				// a file is added. For example, files in states Ready, OnGoing and Ready give
				// destinations finish, suspended and finish at indexes 0, 1 and 2. If a file is
				// skipped, the trailing slots stay null.
				string[] strDestPaths = new string[aDictPropsLocWork.Length];
				string strAuthFinDir, strAuthSuspDir, strArchiveDir;

				// For the author role, Ready and ReportOrMail files go to the finish folder and
				// OnGoing files go to the suspended folder. Files in any other state are left in
				// place.
				if (RoleInfo.IsAuthor)
				{
					strAuthFinDir = UserSettController.QuickAccess.AUTH_FINISH_FOLDER_PATH;
					strAuthSuspDir = UserSettController.QuickAccess.AUTH_SUSPENDED_FOLDER_PATH;
					int i = 0;
					foreach (IDictationProperty dictProp in aDictPropsLocWork)
					{
						if (
							dictProp.State == enDictationState.Ready ||
							dictProp.State == enDictationState.ReportOrMail
							)
						{
							lstMove.Add(dictProp.DictationFileName);
							strDestPaths[i] = strAuthFinDir;
							i++;
						}
						else if (dictProp.State == enDictationState.OnGoing)
						{
							lstMove.Add(dictProp.DictationFileName);
							strDestPaths[i] = strAuthSuspDir;
							i++;
						}
					}
				}
				else
				{
					strArchiveDir = UserSettController.QuickAccess.COMMON_ARCHIVE_PATH;
					string strTranSuspDir = UserSettController.QuickAccess.TRAN_SUSPENDED_FOLDER_PATH;
					int i = 0;
					// For other roles, FullyProcessed files go to the archive list and Ready or
					// ReportOrMail files go to the transcription suspended folder. Files in other
					// states are left in place.
					foreach (IDictationProperty dictProp in aDictPropsLocWork)
					{
						if (dictProp.State == enDictationState.FullyProcessed)
						{
							lstArchive.Add(dictProp.DictationFileName);
						}
						else if (
							dictProp.State == enDictationState.Ready ||
							dictProp.State == enDictationState.ReportOrMail
							)
						{
							lstMove.Add(dictProp.DictationFileName);
							strDestPaths[i] = strTranSuspDir;
							i++;
						}
					}
				}

				//	if nothing to sync then return with success
				if (lstMove == null)
				{
					return true;
				}

				//	if nothing to sync then return with success
				int nCompleteSyncFilesCount = lstMove.Count + lstArchive.Count;
				if (nCompleteSyncFilesCount == 0)
				{
					return true;
				}

				//	if user confirmation needed then ask for it
				if (bAskBeforeMoving)
				{
					string strCaption = WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC;
					string strPrompt = string.Format(ResManWLStrings.GetString(WLResIDs.MESSAGE_CONFIRM_LOCALWORKFOLDER_SYNCHRONIZE), nCompleteSyncFilesCount);
					DialogResult dr = MessageBox.Show(strPrompt, strCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					// Declining counts as success and leaves every file in place.
					if (dr == DialogResult.No)
					{
						return true;
					}
				}

				//	move files to their destination by executing the move command
				if (lstMove.Count > 0)
				{
					if (strDestPaths == null || strDestPaths.Length == 0)
					{
						throw new ExInternalError("Count of destination paths 0");
					}
					Trace.Log("Files to move: " + lstMove.Count);
					string[] srcDicts = new string[lstMove.Count];
					lstMove.CopyTo(srcDicts);
					FileOpThreadParam oParam = null;
					// This overload takes per-file destinations in the same order as srcDicts, and
					// runs a threaded move with a progress title.
					oParam = DictCopyHelper.copyDictations(srcDicts, strDestPaths, true /*bThreaded*/, true /*bOnlyMove*/, ResManWLStrings.GetString(WLResIDs.PROGRESS_TITLE_MOVING));

					//	if the user aborted then return (stop synchronization)
					if (oParam != null && oParam.UserAborted)
					{
						Trace.Log("copyDictations aborted by user!");
						return true;
					}
				}

				//	move files to the common archive dir
				if (lstArchive.Count > 0)
				{
					// The archive folder is created from the current time and the user role. This
					// overload takes the single destination folder first.
					string strCommArchiveDir = ArchiveHelper.createArchiveFolder(System.DateTime.Now, RoleInfo.UserRole);
					string[] srcDicts = new string[lstArchive.Count];
					lstArchive.CopyTo(srcDicts);
					FileOpThreadParam oParam = null;
					oParam = DictCopyHelper.copyDictations(strCommArchiveDir /* destination folder */, srcDicts, true /*bThreaded*/, true /*bOnlyMove*/, ResManWLStrings.GetString(WLResIDs.PROGRESS_TITLE_ARCHIVING));

					//	if the user aborted then return (stop synchronization)
					if (oParam != null && oParam.UserAborted)
					{
						Trace.Log("copyDictations to archive folder aborted by user!");
						return true;
					}
				}

				//	report if any dictation remained in the local work folder
				foreach (IDictationProperty dictProp in aDictPropsLocWork)
				{
					if (DirectoryHelper.CommonFastFileExists(dictProp.DictationFileName))
					{
						FormManager.MsgBox(WLResIDs.MESSAGE_WARNING_NOT_ALL_LOCALWORK_DICTATION_COULD_BE_SYNCHRONIZED, Zentevik.GALNENIA.SpeechExec.Common.Resources.ResManCommon.GetString(ResIdsCommon.WARNING), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						break; // ONE ERROR IS ENOUGH, all files are moved together
					}
				}

			}
			catch (Exception ex)
			{
				Trace.LogError(ex);
				ErrorHelper.ShowErrorMessage(ex);
				return false;
			}

			return true;
		}
	}


	/// <summary>
	/// Helper class to cooperate with PlayRec.usrfld property collection
	/// </summary>
	internal sealed class PlayRecUserLabelsHelper : DictPropSelectorHelperBase
	{
		private static PlayRecUserLabelsHelper m_I = null;

		private PlayRecUserLabelsHelper()
		{
			// Whitelist of selectable property IDs: seven built-in IDs plus every custom property
			// identifier.
			AllowedDictPropIDs.Add("Author");
			AllowedDictPropIDs.Add("RevisionAuthor");
			AllowedDictPropIDs.Add("Title");
			AllowedDictPropIDs.Add("Keyword");
			AllowedDictPropIDs.Add("Comments");
			AllowedDictPropIDs.Add("Worktype");
			AllowedDictPropIDs.Add("Transcriptionist");
			AllowedDictPropIDs.AddRange(DictContWrapper.CustomPropertyIdentifiers);
		}

		internal static PlayRecUserLabelsHelper I
		{
			get
			{
				return m_I;
			}
		}

		internal static void initialize()
		{
			// The old instance is dropped first, so repeated calls always build a fresh list.
			deinitialize();
			m_I = new PlayRecUserLabelsHelper();
		}

		internal static void deinitialize()
		{
			m_I = null;
		}

		internal void OnSelectDictationProperties(RequestDictationPropertiesEventArgs e)
		{
			showSelectDictationProperties(ResManWLStrings.GetString(WLResIDs.FORM_TITLE_CONFIG_USER_LABELS_FOR_RECORDER), e);
		}

		internal string createUserLabelsString(string sDictFileName)
		{
			PropertyColl pc = null;
			string[] aProps = null;

			try
			{
				StringCollection scPropIDs = new StringCollection();
				// The setting holds property IDs separated by commas, for example "Author,Title"
				// gives ["Author","Title"]. An empty string splits into one empty element, so the
				// count is still 1.
				string strPropIDs = ((SettingItemBase)UserSettController.I.getStringItem(SettingIDs.PR_UserLabelIDs)).Value;
				aProps = strPropIDs.Split(char.Parse(","));
				scPropIDs.AddRange(aProps);

				if (scPropIDs.Count > 0)
				{
					// This is a quick and dirty way to get the appropriate output :)
					DictContWrapper.DictPropUI.DisplayDictPropsOnly = true;

					DictContWrapper.DictPropUI.AllowedDictPropIDs = scPropIDs;
					DictContWrapper.DictPropUI.PrepareDialogBox(sDictFileName);
					pc = DictContWrapper.DictPropUI.PreparedProperties;
				}
			}
			catch (Exception _ex)
			{
				Trace.LogError(_ex);
				ErrorHelper.ShowErrorMessage(_ex);
			}
			finally
			{
				DictContWrapper.DictPropUI.DisplayDictPropsOnly = false;
			}

			// If anything above failed, pc stays null and the result is the empty string.
			string strPropList = "";
			if (pc != null && aProps != null && aProps.Length > 0)
			{
				// collect the properties in the order of the configured IDs
				PropertyColl pcOrdered = new PropertyColl();
				Property oProp = null;
				// Builds the output in the configured ID order, not in the order of pc. An ID the
				// indexer rejects is skipped, and oProp is reset each pass so a previous property
				// cannot be added twice.
				for (int i = 0; i < aProps.Length; i++)
				{
					try
					{
						oProp = pc[aProps[i]];
					}
					catch
					{ }
					if (oProp != null)
					{
						pcOrdered.Add(oProp);
					}
					oProp = null;
				}
				strPropList = PropertyHelper.createClipboardStringFromPropertyCollection(pcOrdered);
			}
			return strPropList;
		}

		internal string[] createUserLabelsStringArray(string sDictFileName)
		{
			string strList = createUserLabelsString(sDictFileName);
			// For example, "Author<field>A<row>Title<field>B" becomes ["Author: A","Title: B"]. A
			// trailing row delimiter would yield a final empty element, and an empty string yields
			// one empty element.
			strList = strList.Replace(PropertyHelper.CLIPBOARD_FIELD_DELIMITER, ": ");
			strList = strList.Replace(PropertyHelper.CLIPBOARD_ROW_DELIMITER, "\n");

			return strList.Split('\n');
		}
	}


	/// <summary>
	/// helper class to play file and stop playing it by the same button
	/// </summary>
	internal sealed class PlayStopToggleHelper
	{
		private PlayStopToggleHelper()
		{
		}

		/// <summary>
		/// Closes the player, then unchecks both buttons, detaches the stop handler and deletes
		/// temp files.
		/// </summary>
		internal static void stop()
		{
			PlayRecController.I.close();
			removePlayStopToggleStopStateEvent();
		}

		/// <summary>
		/// The pressed button's checked state is read before the reset clears it. If that button
		/// was already checked, the press only stops playback. For example, the main toggle is
		/// checked and bPlaySpecInstr is false, so playback stops and nothing new is played.
		/// </summary>
		internal static void playSelectedDictation(bool bPlaySpecInstr)
		{
			Trace.LogEnter("FunctionalityHandlers", "playSelectedDictation");

			// do not do anything if the player is visible => the play-stop has been used for playing the main dictation voice file, which is not hidden (user may control) => no interference wanted
			if (PlayRecController.I.IsPlayerVisible)
			{
				return;
			}

			// get tools check states
			bool bToggleMainPlayingState = MainToolbarController.getStateToolCheckedState(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID);
			bool bToggleSpecInstrState = MainToolbarController.getStateToolCheckedState(FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR.ID);

			// stop if playing anything at the begining
			PlayRecController.I.stop();
			PlayRecController.I.close();
			removePlayStopToggleStartStateEvent(true);
			removePlayStopToggleStopStateEvent();

			// check which tool state applies here (do not anticipate that both are true)
			if ((bPlaySpecInstr == true && bToggleSpecInstrState == true) ||
				(bPlaySpecInstr == false && bToggleMainPlayingState == true))
			{
				return;
			}

			try
			{
				FileListController oFLC = MainGridController.ActiveController as FileListController;
				if (oFLC == null)
				{
					MessageBox.Show("FunctionalityHandlers.playSelectedDictation() problem");
					return; //only file list is playable
				}
				string filePath = oFLC.SelectedDictationFileSpec;

				if (filePath == null || filePath == "")
				{
					return; //if nothing is selected, no play opps
				}

				// verify that no encrypted speaker document file is opended
				if (WorkflowManager.isDictationEncrypted(filePath))
				{
					FormManager.MsgBoxError(ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_ENCRYPTED_DICTATION_CANNOT_BE_OPENED));
					return;
				}

				// modify filename if searched for spec instr file name
				if (bPlaySpecInstr)
				{
					// Replaces filePath in place with the special instruction file name.
					DictContWrapper.DictFileMan.GetSpecialInstructionFileName(ref filePath, filePath);
				}

				// if the selected dictation is available then play (it will be restored from any of the delivery targets if it's unavailable)
				if (oFLC.isDictationAvailable(filePath))
				{
					// setting up state event handler here, so the button will be in sync with the state
					addPlayStopToggleStartStateEvent(bPlaySpecInstr);
					PlayRecController.I.playFileHidden(filePath);
				}
			}
			catch (Exception ex)
			{
				// On failure the start handlers are removed and both buttons are unchecked.
				removePlayStopToggleStartStateEvent(true);
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		private static void removePlayStopToggleStartStateEvent(bool bChangeButtonState)
		{
			// Both start handlers are removed whichever one was added, each in its own try so one
			// failure does not skip the other.
			try
			{
				PlayRecController.I.StateEvent -= new StateDelegate(onPlayStopToggleStartDictStateEvent);
			}
			catch
			{ }
			try
			{
				PlayRecController.I.StateEvent -= new StateDelegate(onPlayStopToggleStartSpecInstrStateEvent);
			}
			catch
			{ }

			// if state should be changed then always reset both states
			if (bChangeButtonState)
			{
				MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID, false, false);
				MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR.ID, false, false);
			}
		}

		private static void addPlayStopToggleStartStateEvent(bool bPlaySpecInstr)
		{
			// adding the proper state depending on what will be played
			if (bPlaySpecInstr)
			{
				PlayRecController.I.StateEvent += new StateDelegate(onPlayStopToggleStartSpecInstrStateEvent);
			}
			else
			{
				// default will be the toggler button as usual, just in case...
				PlayRecController.I.StateEvent += new StateDelegate(onPlayStopToggleStartDictStateEvent);
			}
		}

		private static void onPlayStopToggleStartDictStateEvent(enAudioState enState)
		{
			onPlayStopToggleStartCommon(enState, FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE);
		}

		private static void onPlayStopToggleStartSpecInstrStateEvent(enAudioState enState)
		{
			onPlayStopToggleStartCommon(enState, FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR);
		}

		/// <summary>
		/// Reacts only to STATE_PLAY. It checks the triggering button, then removes the start
		/// handlers without clearing the buttons and attaches the stop handler. Other states leave
		/// the start handler waiting.
		/// </summary>
		private static void onPlayStopToggleStartCommon(enAudioState enState, FunctionalityID triggeringFuncID)
		{
			switch (enState)
			{
				case enAudioState.STATE_PLAY:
				{
					MainToolbarController.setStateToolCheckedState(triggeringFuncID.ID, true, false);
					removePlayStopToggleStartStateEvent(false);
					addPlayStopToggleStopStateEvent();
					break;
				}
			}
		}

		private static void addPlayStopToggleStopStateEvent()
		{
			try
			{
				PlayRecController.I.StateEvent += new StateDelegate(onPlayStopToggleStopStateEvent);
			}
			catch
			{ }
		}

		private static void onPlayStopToggleStopStateEvent(enAudioState enState)
		{
			// Either STATE_STOP or STATE_FINISHED ends the toggle and runs the cleanup.
			switch (enState)
			{
				case enAudioState.STATE_STOP:
				case enAudioState.STATE_FINISHED:
				{
					removePlayStopToggleStopStateEvent();
					break;
				}
			}
		}

		/// <summary>
		/// Runs from stop, at the start of each playSelectedDictation, and from the stop handler.
		/// It always unchecks both buttons, closes the player and deletes temp files.
		/// </summary>
		private static void removePlayStopToggleStopStateEvent()
		{
			MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID, false, false);
			MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR.ID, false, false);
			try
			{
				PlayRecController.I.StateEvent -= new StateDelegate(onPlayStopToggleStopStateEvent);
			}
			catch
			{ }
			PlayRecController.I.close();
			deleteTempFiles();
		}

		internal static void deleteTempFiles()
		{
			// Tries to delete each tracked file. A file whose deletion throws and which still
			// exists is kept for the next call. One whose deletion throws but is already gone is
			// dropped.
			StringCollection scNotDeleted = new StringCollection();
			string strTemp = "";

			for (int i = 0; i < m_collTempFiles.Count; i++)
			{
				strTemp = m_collTempFiles[i];
				try
				{
					DictContWrapper.deleteDictation(strTemp);
				}
				catch (Exception)
				{
					if (DirectoryHelper.CommonFastFileExists(strTemp))
					{
						scNotDeleted.Add(strTemp);
					}
				}
			}
			m_collTempFiles = scNotDeleted;
		}

		/// <summary>
		/// Static list of temp file paths shared by every call to deleteTempFiles.
		/// </summary>
		private static StringCollection m_collTempFiles = new StringCollection();
	}
}
