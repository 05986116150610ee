/*
 * Downloads dictations from a connected DPM device, or from a manually configured folder, into a
 * fresh timestamped folder under the local work path, then post-processes them for the current
 * user role. performDPMManualDownload and performDPMAutoDownload choose the source, the delete
 * flag and the filter, and both hand over to performDPMDownload. performDPMDownload lists and
 * sorts the matching dictation objects, lets the user pick files when the filter is All, and
 * copies them. It then runs backup, XML update, property dialogs, renaming, delivery and the copy
 * to role-specific destination folders, in that order. Each long step runs on a thread-pool worker
 * that reports to a modal progress window, which blocks the UI thread. The class is a singleton
 * reached through I, and m_lockObj serializes determineFolder across the UI thread and the
 * workers.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.API;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.AutoDismiss;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using static Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.UserSettController;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    internal sealed class DPMAutoDownloadHelper
    {
        #region Singleton stuff       

        /// <summary>
        /// The private constructor and the static instance below mean the single object is reached
        /// only through I; the class keeps no per-download state in fields.
        /// </summary>
        private DPMAutoDownloadHelper() { }        

        static DPMAutoDownloadHelper m_I = new DPMAutoDownloadHelper();
        internal static DPMAutoDownloadHelper I { get { return m_I; } }

        /// <summary>
        /// Taken only by determineFolder, which is called from the UI thread and from the prepare
        /// worker thread.
        /// </summary>
        static object m_lockObj = new object();

        #endregion

        #region Download

        /// <summary>
        /// Refreshes the controller's start-download functionality before showing the warning, so
        /// the UI state matches the failed attempt while the message box is open.
        /// </summary>
        private void showDPMManualDownloadNotPossibleErrorMessage()
        {
            DPMController.I.updateStartDPMDownloadFunctionality();
            FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_DPM_MANUAL_DOWNLOAD_NOT_POSSIBLE, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Reports through the ref parameters and never throws. When the device is not connected,
        /// bPathAvailable becomes false and sDPMPath is left as passed in. When connected, sDPMPath
        /// becomes the drive letter and the flag reflects its accessibility. An empty drive letter
        /// gives false. Any exception from the accessibility check is logged and gives false.
        /// </summary>
        private void checkDPMPathForManualDownload(ref string sDPMPath, ref bool bPathAvailable)
        {
            bPathAvailable = DPMController.I.IsConnected;

            if (bPathAvailable)
            {
                sDPMPath = DPMController.I.DriveLetter;

                try
                {
                    bPathAvailable = (sDPMPath != "") ? bPathAvailable = DirectoryHelper.isPathAccessible(sDPMPath) : false;
                }
                catch (Exception e)
                {
                    bPathAvailable = false;
                    Trace.LogError("checkDPMPathForManualDownload: Determine DPM device path failed!");
                    Trace.LogError(e);
                }
            }
        }

        /// <summary>
        /// Manual download entry point. It resolves up to two candidate sources (the configured
        /// manual folder and the device drive) and asks the user when both exist. It then starts
        /// performDPMDownload with the All filter, every file pre-marked.
        /// </summary>
        internal void performDPMManualDownload()
        {
            // Stops before any path checks when the controller reports that download is not
            // possible.
            if (!DPMController.I.IsDPMDownloadPossible)
            {
                showDPMManualDownloadNotPossibleErrorMessage();
                return;
            }

            // The manual path counts only when the option is enabled; it is trimmed so a
            // whitespace-only setting becomes empty and is treated as unavailable below.
            bool bPathAvailable = QuickAccess.DPM_AssignPathManuallyEnabled;
            string sManualPath = QuickAccess.DPM_ManuallyAssignedPath.Trim();
            if (bPathAvailable)
            {
                //check specified manual path
                try
                {
                    bPathAvailable = (sManualPath != "") ? DirectoryHelper.isPathAccessible(sManualPath) : false;
                }
                catch (Exception e)
                {
                    bPathAvailable = false;
                    Trace.LogError("performDPMManualDownload: Determine manual path failed!");
                    Trace.LogError(e);
                }
            }

            bool bDPMPathAvailable = false;
            string sDPMPath = "";
            // The device path is checked independently of the manual path, so either source alone
            // is enough to continue.
            checkDPMPathForManualDownload(ref sDPMPath, ref bDPMPathAvailable);

            if (!bPathAvailable && !bDPMPathAvailable)
            {
                showDPMManualDownloadNotPossibleErrorMessage();
                return;
            }

            // Only when both sources are usable does the selection dialog appear; afterwards
            // exactly one of the two flags is true, and Cancel ends the download with nothing
            // done.
            if (bPathAvailable) //&& DPM path available with this option in dialog to choose
            {
                if (bDPMPathAvailable)
                {
                    using (FrmManualDPMDLSelect dlg = new FrmManualDPMDLSelect())
                    {
                        dlg.ManualPath = sManualPath;
                        DialogResult dlgResult = FormManager.I.WLMain.showModalFormInWLThread(dlg);
                        if (dlgResult == DialogResult.Cancel)
                        {
                            return;
                        }

                        bPathAvailable = dlg.UseManualPathForDownload;
                        bDPMPathAvailable = !bPathAvailable;
                    }
                }
            }

            // Checks the device path again, so a device that was disconnected while the selection
            // dialog was open produces the error message instead of a download attempt. This also
            // runs when only the device path was available.
            if (bDPMPathAvailable)
            {
                checkDPMPathForManualDownload(ref sDPMPath, ref bDPMPathAvailable);
                if (!bDPMPathAvailable)
                {
                    showDPMManualDownloadNotPossibleErrorMessage();
                    return;
                }
            }

            // The manual folder wins whenever its flag is set. Example: manual enabled and
            // accessible, user picks it, so sSourceDirectory is the manual path and
            // bDeleteFilesAfterDL is false. Files are never deleted from a manual folder, only
            // from the device when the controller's setting asks for it.
            string sSourceDirectory = bPathAvailable ? sManualPath : bDPMPathAvailable ? sDPMPath : "";
            bool bDeleteFilesAfterDL = (bPathAvailable) ? false : DPMController.I.DeleteFilesAfterDownload;

            // Filter All makes performDPMDownload show the file-list dialog, and the last argument
            // pre-marks every file in it.
            performDPMDownload(sSourceDirectory, bDeleteFilesAfterDL, enDownloadFilter.All, true);
        }

        /// <summary>
        /// Automatic download entry point. Source, delete flag and filter all come from the
        /// controller. Files are not pre-marked, so with the All filter the user still sees an
        /// unmarked file list.
        /// </summary>
        internal void performDPMAutoDownload()
        {
            bool bDeleteFilesAfterDL = DPMController.I.DeleteFilesAfterDownload;
            enDownloadFilter filter = DPMController.I.DownloadFilter;
            string sSourceDirectory = DPMController.I.DriveLetter;

            performDPMDownload(sSourceDirectory, bDeleteFilesAfterDL, filter, false);
        }

        /// <summary>
        /// Main pipeline. An empty source path returns at once. An empty selection, a cancelled
        /// dialog, a failed download-folder creation or a copy exception each end it before any
        /// file is post-processed.
        /// </summary>
        private void performDPMDownload(string sSourcePath, bool bDeleteFilesAfterDL, enDownloadFilter filter, bool bMarkAllFilesForDownload)
        {
            string sSourceDirectory = sSourcePath;

            if (sSourceDirectory == "")
            {
                return;
            }

            string[] arrSelectedFileNames = null;

            // Stays true until the selection phase completes, so the finally block below reacts to
            // every early return (no files, cancel, empty selection) and to exceptions in that
            // phase.
            bool bErrorOccured = true;

            try
            {
                DPMController.showTransferSymbolSafe();

                Trace.Log("performDPMDownload: getDictObjsToDownload START");

                // Returns null when the source is inaccessible or reading fails, and an empty
                // array when nothing passes the filter; both cases lead to the no-files dialog.
                IDictationProperty[] arrDictObjs = getDictObjsToDownload(filter, sSourceDirectory);

                Trace.Log("performDPMDownload: getDictObjsToDownload END");

                if (arrDictObjs == null || arrDictObjs.Length == 0)
                {
                    showNoFilesToDownloadDialog();
                    return;
                }

                // Only the All filter involves the user; the other filters download every matching
                // file without asking.
                if (filter == enDownloadFilter.All)
                {
                    using (FrmDPMDownloadFileList dlg = new FrmDPMDownloadFileList(arrDictObjs))
                    {
                        if (bMarkAllFilesForDownload)
                        {
                            dlg.markAllForDownload();
                        }

                        // The checkbox starts from the caller's delete flag, and its final state
                        // replaces the flag even though the dialog result is checked afterwards.
                        dlg.DeleteDownloadedFilesChecked = bDeleteFilesAfterDL;
                        DialogResult dlgResult = dlg.ShowDialog(FormManager.I.TopMostForm);
                        bDeleteFilesAfterDL = dlg.DeleteDownloadedFilesChecked;
                        FormManager.I.TopMostForm.Refresh();

                        if (dlgResult == DialogResult.Cancel)
                        {
                            return;
                        }

                        arrSelectedFileNames = dlg.DPMSelectedFileNames;

                        if (arrSelectedFileNames.Length == 0)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // Takes the dictation file names in the sorted order produced by
                    // getDictObjsToDownload.
                    arrSelectedFileNames = getFileNamesToDownload(arrDictObjs);
                }

                bErrorOccured = false;
            }
            finally
            {
                if (bErrorOccured)
                {
                    DPMController.showSuccessSymbolDelayedSafe();
                }
            }

            // An empty string means the user cancelled the retry prompt for creating the download
            // folder, so nothing is copied.
            string sDownloadDirectory = determineDownloadDirectory();
            if (sDownloadDirectory == "")
            {
                return;
            }

            FileOpThreadParam result = null;
            bool bUserAborted = false;
            try
            {
                //show wait cursor
                WorklistMainClass.I.MainForm.Cursor = Cursors.WaitCursor;

                DPMController.showTransferSymbolSafe();

                // The source is checked again because the dialogs above may have kept the device
                // waiting.
                if (!DirectoryHelper.isPathAccessible(sSourcePath))
                {
                    FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_DPM_IS_NOT_CONNECTED_TO_DOWNLOAD_FILES, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DPMController.showFailureSymbolSafe();
                    return;
                }

                // Deleting from a read-only volume is switched off. Example: the user ticked
                // delete (true) and ReadOnly is true, so the flag becomes true && !true = false.
                VolumeInfo CheckSourceDeviceInfo = new VolumeInfo(sSourceDirectory);
                bDeleteFilesAfterDL = bDeleteFilesAfterDL && !CheckSourceDeviceInfo.ReadOnly;

                Trace.Log("performDPMDownload copy dicts to tmp START");
                // Copies the selected files into the temporary download folder, deleting the
                // originals when the flag is still set. The progress window appears only when the
                // DPM progress setting is on.
                result = DictCopyHelper.copyDictations(sDownloadDirectory,
                                                       arrSelectedFileNames,
                                                       bDeleteFilesAfterDL,
                                                       QuickAccess.DPM_ShowDownloadProgress,
                                                       ResManWLStrings.GetString(WLResIDs.PROGRESS_TITLE_DOWNLOADING_DPM));
                Trace.Log("performDPMDownload copy dicts to tmp END");

                // Any user abort is carried forward and makes the run count as unsuccessful below.
                bUserAborted = result.UserAborted;
            }
            catch (Exception r)
            {
                // An exception ends the whole download after the failure symbol and the error
                // message; no post-processing runs, and the temporary folder is left in place.
                bUserAborted = true;
                DPMController.I.showFailureSymbol();
                Trace.LogError(r);
                ErrorHelper.ShowErrorMessage(r);
                //restore original mouse cursor icon
                WorklistMainClass.I.MainForm.Cursor = Cursors.Default;
                return;
            }
            finally
            {
                //restore original mouse cursor icon
                WorklistMainClass.I.MainForm.Cursor = Cursors.Default;
            }

            // These entries are the downloaded files that all later steps work on; files that
            // failed to copy are not in them.
            string[] arrFilesInOperation = new string[result.FilesInOperation.Count];
            result.FilesInOperation.CopyTo(arrFilesInOperation, 0);

            // Success needs no abort and one entry for each selected file. Example: 5 selected, 4
            // copied, so bSuccess is false and the failure symbol is shown. The 4 copied files
            // still get backup, XML update, property dialogs and the copy to destination folders,
            // but renaming and delivery are skipped.
            bool bSuccess = !bUserAborted && arrFilesInOperation.Length == arrSelectedFileNames.Length;
            if (!bSuccess)
            {
                DPMController.showFailureSymbolSafe();
            }

            // Nothing was copied: the empty temporary folder is removed (errors ignored) and the
            // success symbol is shown before returning.
            if (result.FilesInOperation.Count == 0)
            {
                try
                {
                    DirectoryHelper.deleteDirectory(sDownloadDirectory, true);
                }
                catch
                { }

                DPMController.I.showSuccessSymbol();

                return;
            }

            //for now don't support backup of encrypted or converted files - otherwise a second creation step would be needed
            createBackupCopies(arrFilesInOperation, WLResIDs.MESSAGE_TITLE_DPM_DL_BACKUP);

            // Runs after the backup, so the backup copies are taken before the state and download
            // date are written.
            updateOrCreateXMLs(arrFilesInOperation);

            // Property dialogs run before the renaming below, so renameByDictProps sees the values
            // the user just entered.
            displayDictPropDialogs(arrFilesInOperation);

            StringCollection collSuccessfullyQueuedFiles = null;
            bool bRemoveSuccessfullyQueuedFilesFromCopyToDestFolders = false;
            if (bSuccess)
            {
                // The array is replaced with the renamed paths, so delivery and the copy step use
                // the new names.
                arrFilesInOperation = convertRenameAndEncrypt(arrFilesInOperation);

                collSuccessfullyQueuedFiles = doDelivery(arrFilesInOperation);

                //so we don't copy to some destination folders when they're active delivery queue folders, meaning dictations physically are in "two" places
                bRemoveSuccessfullyQueuedFilesFromCopyToDestFolders = QuickAccess.DPM_RemoveSuccessfulDeliveriesAfterDownload
                                                                        && collSuccessfullyQueuedFiles != null
                                                                        && collSuccessfullyQueuedFiles.Count > 0;
            }

            // The queued-file list is passed only when the removal setting is on and something was
            // queued; otherwise null is passed.
            copyToDestFolders(arrFilesInOperation, (bRemoveSuccessfullyQueuedFilesFromCopyToDestFolders) ? collSuccessfullyQueuedFiles : null);

            //check the temporary download directory, if the directory is now empty, delete it
            bool bDirIsEmpty = false;
            try
            {
                // Directory.GetFiles lists files only, so a folder holding only subdirectories
                // still counts as empty. An exception is logged and leaves bDirIsEmpty false,
                // which keeps the folder.
                string[] arrFilesInDLDir = System.IO.Directory.GetFiles(sDownloadDirectory);

                bDirIsEmpty = (arrFilesInDLDir == null || arrFilesInDLDir.Length == 0);
            }
            catch (Exception cx)
            {
                Trace.LogError(cx);
            }

            if (bDirIsEmpty)
            {
                try
                {
                    DirectoryHelper.deleteDirectory(sDownloadDirectory, true);
                }
                catch
                { }
            }

            // Notification, success symbol and the auto-dismiss dialog follow the cleanup, even
            // after a partial download.
            performSoundNotification();

            DPMController.showSuccessSymbolDelayedSafe();

            showDownloadPartFinishedDialog();

            // Launches the configured external program; its outcome is not checked.
            if (QuickAccess.DPM_StartExternalAppAfterDownloadEnabled)
            {
                //no return value processing since maybe the application is everything else but ordinary app
                FunctionalityHandlers.startExternalApplication(SettingIDs.DPM_StartExternalAppAfterDownloadEnabled, SettingIDs.DPM_StartExternalAppPath, SettingIDs.DPM_StartExternalAppCommandLine);
            }
        }

        /// <summary>
        /// Returns the files that delivery queued. On an exception the message is shown and the
        /// empty collection created here is returned, so the caller continues with copying.
        /// </summary>
        private StringCollection doDelivery(string[] arrFileNames)
        {
            StringCollection collSuccessfullyQueuedFiles = new StringCollection();
            try
            {
                collSuccessfullyQueuedFiles = DeliveryController.I.batchDeliverDPMDownloadedDictationsIfConfigured(arrFileNames, true, true, true);
            }
            catch (Exception dx)
            {
                ErrorHelper.ShowErrorMessage(dx);
            }
            return collSuccessfullyQueuedFiles;
        }

        /// <summary>
        /// Applies only the renaming step and returns the array that renameByDictProps produced.
        /// </summary>
        private string[] convertRenameAndEncrypt(string[] arrFileNames)
        {
            arrFileNames = renameByDictProps(arrFileNames);

            return arrFileNames;
        }

        /// <summary>
        /// Fills the thread parameter with a source-to-destination-folder map. The worker runs on
        /// the thread pool while the modal progress window, whose Cancel button is disabled, blocks
        /// this thread. The parameter is read only after ShowDialog returns.
        /// </summary>
        private DPMAutoDLCopyToFinalPrepareThreadParam prepareCopyToDestFolders(string[] arrFileNames, StringCollection collSuccessfullyQueuedFiles)
        {
            DPMAutoDLCopyToFinalPrepareThreadParam CopyThreadParam = new DPMAutoDLCopyToFinalPrepareThreadParam();
            CopyThreadParam.FileSpecs = arrFileNames;

            using (FrmProgressWindow dlg = new FrmProgressWindow())
            {
                dlg.Text = ResManWLStrings.GetString(WLResIDs.PROGRESS_TITLE_DOWNLOADING_DPM);
                dlg.CancelButtonEnabled = false;
                CopyThreadParam.ProgressCallback = dlg;

                // SuccessfullyQueuedFiles is assigned only when a collection is given; the worker
                // checks it only for author dictations in the TranscriptionPending state.
                if (collSuccessfullyQueuedFiles != null)
                {
                    CopyThreadParam.SuccessfullyQueuedFiles = collSuccessfullyQueuedFiles;
                }

                ThreadPool.QueueUserWorkItem(new WaitCallback(prepareCopyToDestFoldersInThread), CopyThreadParam);
                dlg.ShowDialog(WorklistMainClass.I.MainForm);
            }

            return CopyThreadParam;
        }


        /// <summary>
        /// Returns firstTryFolder only when it is non-null, non-empty and writable; otherwise it
        /// returns sFallbackFolder without checking it. Example: an empty inbox path with the local
        /// work path as fallback returns the local work path.
        /// </summary>
        internal static string determineFolder(string firstTryFolder, string sFallbackFolder)
        {
            string result = "";
            lock (m_lockObj)
            {
                if (firstTryFolder != null && firstTryFolder != "" && DirectoryHelper.directoryWritable(firstTryFolder))
                {
                    result = firstTryFolder;
                }
                else
                {
                    result = sFallbackFolder;
                }
            }
            return result;
        }        

        /// <summary>
        /// Worker for prepareCopyToDestFolders. For each downloaded file it records a destination
        /// folder chosen by role and dictation state; an empty value marks a file that needs no
        /// copy.
        /// </summary>
        private static void prepareCopyToDestFoldersInThread(object threadParam)
        {
            DPMAutoDLCopyToFinalPrepareThreadParam CopyThreadParam = threadParam as DPMAutoDLCopyToFinalPrepareThreadParam;
            if (CopyThreadParam == null)
            {
                throw new ExArgument("Thread parameter can not be null!");
            }

            string[] arrFileSpecs = CopyThreadParam.FileSpecs;
            new FileOperationResult(false);

            // Transcriptionists default to the inbox when it is writable, otherwise the local work
            // root; the local work root is also the destination for files without a property
            // object.
            string sLocalRootDefaultFolder = QuickAccess.USER_LOCALWORK_PATH;
            string sTranFolder = determineFolder(QuickAccess.USER_INBOX_PATH, sLocalRootDefaultFolder);
            string sCorFolder = "";
            string sAuthFolder = "";
            try
            {
                // With no files it returns without Begin, but the finally block still calls End on
                // the progress window.
                if (arrFileSpecs.Length > 0)
                {
                    CopyThreadParam.ProgressCallback.Begin(0, arrFileSpecs.Length);
                }
                else
                {
                    return;
                }

                CopyThreadParam.FilesInOperation = new NameValueCollection(arrFileSpecs.Length);

                //if we are author, use authors Correct/Suspended folders instead!
                bool bUseAppendedSubfolders = false;
                // Authors use the suspended folder for dictations not yet pending and the finish
                // folder for pending ones, each falling back to the local work root.
                if (RoleInfo.IsAuthor)
                {
                    //fallback is local root folder
                    sCorFolder = determineFolder(QuickAccess.AUTH_SUSPENDED_FOLDER_PATH, sLocalRootDefaultFolder);
                    //fallback is local root folder
                    sAuthFolder = determineFolder(QuickAccess.AUTH_FINISH_FOLDER_PATH, sLocalRootDefaultFolder);

                    // if author folder didn't fallback (which it does when unreachable for example) -> force usage of subfolders (= workflow) in the end
                    if (sAuthFolder == QuickAccess.AUTH_FINISH_FOLDER_PATH)
                    {
                        bUseAppendedSubfolders = true;
                    }
                }

                foreach (string sFile in arrFileSpecs)
                {
                    // Abort is checked before and after each file, so at most the current file is
                    // finished after an abort.
                    if (CopyThreadParam.ProgressCallback.IsAborting) break; // cancel

                    try
                    {
                        CopyThreadParam.ProgressCallback.SetProgressLabel(DirectoryHelper.getFileName(sFile));

                        IDictationProperty dictObj = DictContWrapper.getDictationPropertyObject(sFile);

                        string destFolder = sLocalRootDefaultFolder;

                        if (dictObj != null)
                        {
                            if (RoleInfo.IsAuthor)
                            {
                                // Author and pending: a file already queued for delivery is
                                // deleted here and gets an empty destination. Any other pending
                                // file goes to the author-profile folder, or the finish folder
                                // when no profile folder is set, optionally inside a
                                // property-based subfolder.
                                if (dictObj.State == enDictationState.TranscriptionPending)
                                {
                                    //was successfully queued, nothing to do, just delete .xml
                                    if (CopyThreadParam.SuccessfullyQueuedFiles.Contains(sFile))
                                    {
                                        DictContWrapper.deleteDictation(sFile);
                                        destFolder = "";
                                        //nothing to do, copy remove code will be called later on but will return quicky
                                    }
                                    else
                                    {
                                        // check if dictation has assigned Author. Then get possible author specific "final" folder and override
                                        string strAuthorsCorFolder = UserSettController.I.getDestinationFolderFromAuthorProfile(dictObj.Author);

                                        if (strAuthorsCorFolder != "")
                                        {
                                            // The author-profile folder falls back to the local
                                            // work path when it is not writable.
                                            strAuthorsCorFolder = determineFolder(strAuthorsCorFolder, QuickAccess.USER_LOCALWORK_PATH);

                                            destFolder = (bUseAppendedSubfolders) ? WorkflowManager.getAndCreatePropertyBasedSubFolder(strAuthorsCorFolder, dictObj) : strAuthorsCorFolder;
                                        }
                                        else
                                        {
                                            destFolder = (bUseAppendedSubfolders) ? WorkflowManager.getAndCreatePropertyBasedSubFolder(sAuthFolder, dictObj) : sAuthFolder;
                                        }
                                    }
                                }
                                else // - state != TranscriptionPending
                                {
                                    destFolder = sCorFolder;
                                }
                            }
                            else
                            {
                                // Transcriptionist
                                destFolder = sTranFolder;

                                string sAuthTransFolder = "";
                                try
                                {
                                    // A failed profile lookup keeps the empty string, so
                                    // determineFolder falls back to the transcriptionist folder.
                                    sAuthTransFolder = UserSettController.I.getDestinationFolderFromAuthorProfile(dictObj.Author);
                                }
                                catch { }

                                destFolder = determineFolder(sAuthTransFolder, sTranFolder);
                            }
                        }

                        // Reached only when no exception occurred, so a file that failed above
                        // gets no entry and is left out of the final copy.
                        CopyThreadParam.FilesInOperation.Add(sFile, destFolder);
                    }
                    catch (Exception e)
                    {
                        Trace.LogError("doPrepareCopyToDestFoldersInThread: " + sFile + " " + e.Message);
                    }

                    if (CopyThreadParam.ProgressCallback.IsAborting) break; // cancel

                    // Progress still advances for a file that failed, so the bar reaches its end.
                    CopyThreadParam.ProgressCallback.Increment(1);
                }
            }
            finally
            {
                CopyThreadParam.ProgressCallback.End();
            }
        }

        /// <summary>
        /// Builds the destination map first; the property XMLs are deleted only afterwards, because
        /// the preparation reads each file's dictation properties.
        /// </summary>
        private void copyToDestFolders(string[] arrFileNames, StringCollection collSuccessfullyQueuedFiles)
        {
            FileOpThreadParam CopyThreadParam = prepareCopyToDestFolders(arrFileNames, collSuccessfullyQueuedFiles);

            if (!QuickAccess.DPM_CreateDictationPropertiesAfterDownload)
            {
                deleteXMLs(arrFileNames);
            }

            // Nothing is copied when the preparation was aborted early or every file failed.
            if (CopyThreadParam.FilesInOperation != null && CopyThreadParam.FilesInOperation.Count > 0)
            {
                string[] arrDestFiles = new string[CopyThreadParam.FilesInOperation.Count];
                CopyThreadParam.FilesInOperation.CopyTo(arrDestFiles, 0);

                // The two arrays are paired by index. Both are taken from the prepared entries, so
                // files without an entry are left out.
                string[] arrSrcFiles = CopyThreadParam.FilesInOperation.AllKeys;
                DictCopyHelper.copyDictations(arrSrcFiles, arrDestFiles, true, true, ResManWLStrings.GetString(WLResIDs.PROGRESS_TITLE_COPYING), DPMController.I.IsDTSDevice);
            }
        }

        /// <summary>
        /// Returns the same array unchanged when the rename setting is off. Otherwise it overwrites
        /// entries in place, and only for files that were actually renamed.
        /// </summary>
        private string[] renameByDictProps(string[] arrFileNames)
        {
            if (!QuickAccess.DPM_RenameDownloadedDictFilenameUsingDictProps)
            {
                return arrFileNames;
            }

            string sSrcFileName = "";
            //hint: rename files one by one to allow individual error handling - and in case of error we get the original name of the file which could not be renamed
            for (int i = 0; i < arrFileNames.Length; i++)
            {
                sSrcFileName = arrFileNames[i];
                FileOperationResult result = RenameByDictPropsHelper.I.renameByDictProps(sSrcFileName, false, true);
                if (result.OperationHappened)
                {
                    arrFileNames[i] = result.DestinationFileInfo.FullName;
                }
            }

            return arrFileNames;
        }

        /// <summary>
        /// Determine new names of files after converting
        /// </summary>
        /// <param name="arrOrigFiles">array that contains the original file names</param>
        /// <param name="collOrigNameNewNamePairs">collection that contains key value pairs: key = original file name, value = new file name</param>
        /// <returns>array with new file names</returns>
        internal string[] determineNewNamesAfterConversion(string[] arrOrigFiles, NameValueCollection collOrigNameNewNamePairs)
        {
            // Keeps names in first-seen order and drops duplicates after lowercasing.
            ArrayList fileNames = new ArrayList();

            for (int i = 0; i < arrOrigFiles.Length; i++)
            {
                string sSrcFileName = arrOrigFiles[i];
                string sDstFileName = null;

                try
                {
                    // NameValueCollection returns null for a missing key, which makes the original
                    // name be used below.
                    sDstFileName = collOrigNameNewNamePairs[sSrcFileName];
                }
                catch
                {
                }

                string lowerCaseFileName = "";

                // Example: originals A.dss and b.dss with the pair A.dss to B.DSS give b.dss for
                // the first file; the second lowercases to the same name and is skipped, so the
                // result is just b.dss.
                lowerCaseFileName = (sDstFileName != null && sDstFileName != "") ? sDstFileName.ToLower() : sSrcFileName.ToLower();

                if (!fileNames.Contains(lowerCaseFileName))
                {
                    fileNames.Add(lowerCaseFileName);
                }
            }

            return (string[])(fileNames.ToArray(typeof(string)));
        }

        /// <summary>
        /// Shows one property dialog per downloaded file when the setting is on, saving edits
        /// unless cancelled. A single DictationPropertyUI is reused for every file; if it cannot be
        /// created the error is shown and no dialogs appear.
        /// </summary>
        private void displayDictPropDialogs(string[] arrFileNames)
        {
            if (!QuickAccess.DPM_DisplayDictationPropertiesAfterDownload)
            {
                return;
            }

            DictationPropertyUI dictPropUI = null;
            try
            {
                dictPropUI = DictContWrapper.createDictPropUI();
            }
            catch (Exception e)
            {
                Trace.LogError(e);
                ErrorHelper.ShowErrorMessage(e);
                return;
            }            

            // i counts the files handled without an exception; it drives the skip-all option.
            int i = 0;
            HiddenDictPropertiesInfo info;
            foreach (string sFile in arrFileNames)
            {
                try
                {
                    dictPropUI.AllowedDictPropIDs = null;
                    dictPropUI.Role = RoleInfo.UserRole;

                    dictPropUI.PrepareDialogBox(sFile);

                    // Skip all is offered on every dialog except the last. Example: 3 files give
                    // true, true, false.
                    dictPropUI.SkipAllVisible = i < (arrFileNames.Length - 1);

                    // Hidden property IDs come from the settings string first, and from the role's
                    // local preferences only when that string yields no IDs.
                    info = new HiddenDictPropertiesInfo(QuickAccess.Dict_HiddenDictPropIDs);
                    if (info.HiddenPropertyIDs == null)
                    {
                        info = LocalPreferencesManager.I.loadHiddenDictationPropertiesInfo(RoleInfo.UserRoleAsInt);
                    }
                    if (info != null && info.HiddenPropertyIDs != null)
                    {
                        dictPropUI.HiddenPropertyIDs = info.HiddenPropertyIDs;
                    }

                    info = new HiddenDictPropertiesInfo(QuickAccess.Dict_DictPropsOrder);
                    if (info != null && info.HiddenPropertyIDs != null)
                    {
                        dictPropUI.PropertiesOrder = info.HiddenPropertyIDs;
                    }

                    // Handlers are attached before each dialog and removed in finally; because the
                    // same UI object is reused, leaving them attached would add another call per
                    // file.
                    dictPropUI.CloseDialogBox += new DictPropDialogButtonPressedEventHandler(onDictPropsDialog_CloseDialogBox);

                    dictPropUI.EditDictationPropertiesVisibilityAndOrder += new EditDictationPropertiesVisibilityAndOrderEventHandler(ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder);
                    try
                    {
                        dictPropUI.ShowDialogBox(WorklistMainClass.I.MainForm);
                    }
                    finally
                    {
                        try
                        {
                            dictPropUI.CloseDialogBox -= new DictPropDialogButtonPressedEventHandler(onDictPropsDialog_CloseDialogBox);
                        }
                        catch
                        { }

                        try
                        {
                            dictPropUI.EditDictationPropertiesVisibilityAndOrder -= new EditDictationPropertiesVisibilityAndOrderEventHandler(ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder);
                        }
                        catch
                        { }
                    }

                    // The user's changes to visibility and order are written back after every
                    // dialog, so the next file's dialog starts from them.
                    info = new HiddenDictPropertiesInfo(dictPropUI.HiddenPropertyIDs);
                    QuickAccess.Dict_HiddenDictPropIDs = info.HiddenPropertyIDsAsCommaSeparatedString;

                    LocalPreferencesManager.I.storeHiddenDictationPropertiesInfo(RoleInfo.UserRoleAsInt, info.HiddenPropertyIDs);

                    info = new HiddenDictPropertiesInfo(dictPropUI.PropertiesOrder);
                    QuickAccess.Dict_DictPropsOrder = info.HiddenPropertyIDsAsCommaSeparatedString;

                    // A normal cancel moves on to the next file without saving; a cancel through
                    // skip all ends the loop for all remaining files.
                    if (!dictPropUI.DialogCanceled)
                    {
                        dictPropUI.SaveDictationProperties();
                    }
                    else if (dictPropUI.SkipAllCanceled)
                    {
                        break;
                    }

                    i++;
                }
                catch (Exception e)
                {
                    Trace.LogError("DPMAutoDownloadHelper.displayDictPropDialogs: " + sFile + " " + e.Message);
                    Trace.LogError(e);
                }
            }
        }

        /// <summary>
        /// Runs the required-property validation when a dialog button is pressed.
        /// </summary>
        private void onDictPropsDialog_CloseDialogBox(DictPropDialogButtonPressedEventArgs e)
        {
            FunctionalityHandlers.validateRequiredDictPropsInDialog(e);
        }

        /// <summary>
        /// Runs doUpdateCreateXMLsInThread on the thread pool behind a modal progress window
        /// without a Cancel button, and returns the parameter after the window closes.
        /// </summary>
        private static FileOpThreadParam updateOrCreateXMLs(string[] arrFileSpecs)
        {
            FileOpThreadParam ThreadParam = new FileOpThreadParam();
            ThreadParam.FileSpecs = arrFileSpecs;

            using (FrmProgressWindow dlg = new FrmProgressWindow())
            {
                dlg.Text = ResManWLStrings.GetString(WLResIDs.MESSAGE_UPDATING_DPM_DL_DICTATIONS);
                dlg.CancelButtonEnabled = false;
                ThreadParam.ProgressCallback = dlg;

                ThreadPool.QueueUserWorkItem(new WaitCallback(doUpdateCreateXMLsInThread), ThreadParam);
                dlg.ShowDialog(WorklistMainClass.I.MainForm);
            }

            return ThreadParam;
        }

        private static void doUpdateCreateXMLsInThread(object threadParam)
        {
            FileOpThreadParam ThreadParam = threadParam as FileOpThreadParam;
            if (ThreadParam == null)
            {
                throw new ExArgument("Thread parameter can not be null!");
            }

            string[] arrFileSpecs = ThreadParam.FileSpecs;
            new FileOperationResult(false);
            try
            {
                if (arrFileSpecs.Length > 0)
                {
                    ThreadParam.ProgressCallback.Begin(0, arrFileSpecs.Length);
                }
                else
                {
                    return;
                }

                // When the setting is on every file gets TranscriptionPending; otherwise the state
                // is written back unchanged.
                bool bEnforceTranPendingState = QuickAccess.DPM_EnforceTranPendingStateForDPMDownloadedFiles;

                bool bReadOnly;
                IDictationProperty dicTags;
                enDictationState newState;
                foreach (string sFile in arrFileSpecs)
                {
                    if (ThreadParam.ProgressCallback.IsAborting) break; // cancel

                    try
                    {
                        ThreadParam.ProgressCallback.SetProgressLabel(DirectoryHelper.getFileName(sFile));

                        // The read-only state is read first, so the flag cleared below can be set
                        // again after saving.
                        bReadOnly = WorkflowManager.isDictationReadOnly(sFile);

                        DictContWrapper.DictFileMan.HandleReadOnlyFlag(sFile, false);

                        dicTags = null;
                        dicTags = DictContWrapper.getDictationPropertyObject(sFile);
                        if (dicTags != null)
                        {
                            newState = (bEnforceTranPendingState) ? enDictationState.TranscriptionPending : dicTags.State;
                            dicTags.State = newState;

                            // The download date is set to the local time of processing, and the
                            // properties are saved for every file that has a property object.
                            dicTags.DownloadDate = System.DateTime.Now;
                            dicTags.SaveDictationProperties();
                            dicTags = null;
                        }

                        if (bReadOnly)
                        {
                            DictContWrapper.DictFileMan.HandleReadOnlyFlag(sFile, true);
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.LogError("doUpdateCreateXMLsInThread: " + sFile + " " + e.Message);
                    }

                    if (ThreadParam.ProgressCallback.IsAborting) break; // cancel

                    ThreadParam.ProgressCallback.Increment(1);
                }
            }
            finally
            {
                ThreadParam.ProgressCallback.End();
            }
        }

        /// <summary>
        /// Same threading pattern as updateOrCreateXMLs, running doDeleteXMLsInThread.
        /// </summary>
        private static FileOpThreadParam deleteXMLs(string[] arrFileSpecs)
        {
            FileOpThreadParam ThreadParam = new FileOpThreadParam();
            ThreadParam.FileSpecs = arrFileSpecs;

            using (FrmProgressWindow dlg = new FrmProgressWindow())
            {
                dlg.Text = ResManWLStrings.GetString(WLResIDs.MESSAGE_UPDATING_DPM_DL_DICTATIONS);
                dlg.CancelButtonEnabled = false;
                ThreadParam.ProgressCallback = dlg;

                ThreadPool.QueueUserWorkItem(new WaitCallback(doDeleteXMLsInThread), ThreadParam);
                dlg.ShowDialog(WorklistMainClass.I.MainForm);
            }

            return ThreadParam;
        }

        private static void doDeleteXMLsInThread(object threadParam)
        {
            FileOpThreadParam ThreadParam = threadParam as FileOpThreadParam;
            if (ThreadParam == null)
            {
                throw new ExArgument("Thread parameter can not be null!");
            }

            string[] arrFileSpecs = ThreadParam.FileSpecs;
            new FileOperationResult(false);
            try
            {
                if (arrFileSpecs.Length > 0)
                {
                    ThreadParam.ProgressCallback.Begin(0, arrFileSpecs.Length);
                }
                else
                {
                    return;
                }

                IDictationProperty dicTags;
                foreach (string sFile in arrFileSpecs)
                {
                    if (ThreadParam.ProgressCallback.IsAborting) break; // cancel

                    try
                    {
                        ThreadParam.ProgressCallback.SetProgressLabel(DirectoryHelper.getFileName(sFile));

                        dicTags = null;
                        dicTags = DictContWrapper.getDictationPropertyObject(sFile);
                        // Deletes only when the property object names an XML file; per-file errors
                        // are logged and the loop continues.
                        if (dicTags != null && dicTags.XMLFileName != "")
                        {
                            DirectoryHelper.deleteFileSafe(dicTags.XMLFileName);
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.LogError("doDeleteXMLsInThread: " + sFile + " " + e.Message);
                    }

                    if (ThreadParam.ProgressCallback.IsAborting) break; // cancel

                    ThreadParam.ProgressCallback.Increment(1);
                }
            }
            finally
            {
                ThreadParam.ProgressCallback.End();
            }
        }

        /// <summary>
        /// Plays the configured sound when notification is enabled and the file exists, and beeps
        /// when the setting item is missing or the file is absent.
        /// </summary>
        private void performSoundNotification()
        {
            try
            {
                bool bSoundNotif = UserSettController.I.getBoolItem(SettingIDs.DPM_AudioNotifEnabled).BoolValue;

                if (bSoundNotif)
                {
                    StringSettingItem SoundFileName = UserSettController.I.getStringItem(SettingIDs.DPM_AudioNotifSoundfile);

                    if (SoundFileName == null || !DirectoryHelper.CommonFastFileExists(SoundFileName.Value))
                    {
                        APIHelper.Beep();
                    }
                    else
                    {
                        //play sound
                        APIHelper.sndPlaySound(SoundFileName.Value, sndPlaySoundFlags.SND_ASYNC | sndPlaySoundFlags.SND_NODEFAULT);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.LogError(e.Message);
                ErrorHelper.ShowErrorMessage(e);
            }
        }

        /// <summary>
        /// Copies the downloaded files into the backup folder only when a backup path is set and
        /// backup after download is on; otherwise it returns an empty parameter object.
        /// </summary>
        internal FileOpThreadParam createBackupCopies(string[] arrDownloadedFiles, ResId progressDlgTextResId)
        {
            FileOpThreadParam result = new FileOpThreadParam();
            string sBackupFolder = QuickAccess.USER_BACKUP_PATH;

            if (sBackupFolder != "" && QuickAccess.DPM_BackupAfterDownload)
            {
                // Try to create target directory
                try
                {
                    DirectoryHelper.createDirectory(sBackupFolder);

                    // Same overload as the device copy: the sources are not deleted and progress
                    // is shown with the given title.
                    result = DictCopyHelper.copyDictations(sBackupFolder,
                                                            arrDownloadedFiles,
                                                            false,
                                                            true,
                                                            ResManWLStrings.GetString(progressDlgTextResId));
                }
                catch (Exception e)
                {
                    Trace.LogError(e);
                    ErrorHelper.ShowErrorMessage(e);
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes the device originals only when the controller's delete setting is on. Read-only
        /// deletion is allowed for the call, and the previous setting is restored in finally even
        /// if deleting fails.
        /// </summary>
        private void deleteDownloadedFiles(string[] arrOrigDPMFiles)
        {
            if (DPMController.I.DeleteFilesAfterDownload)
            {
                bool bOldDeleteWriteProtectedFiles = DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles;

                try
                {
                    DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles = true;
                    FunctionalityHandlers.deleteDictations(arrOrigDPMFiles, true, false);
                }
                catch (Exception e)
                {
                    Trace.Log(e.ToString());
                    ErrorHelper.ShowErrorMessage(e);
                }
                finally
                {
                    DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles = bOldDeleteWriteProtectedFiles;
                }
            }
        }

        private string determineDownloadDirectory()
        {
            // The local work path is joined without adding a separator, so it must already end
            // with one. Each run gets a new name from the current time.
            string sDLDir = QuickAccess.USER_LOCALWORK_PATH + "DPMDL_" + DateHelper.dateTimeToCompactString(System.DateTime.Now);

            bool bShowErrorMsg;
            // Creates the folder when missing and checks that it is writable. On failure the user
            // may retry with the same name or cancel, which returns an empty string.
            do
            {
                bShowErrorMsg = false;

                if (!DirectoryHelper.directoryExists(sDLDir))
                {
                    try
                    {
                        DirectoryHelper.createDirectory(sDLDir);
                    }
                    catch
                    {
                        bShowErrorMsg = true;
                    }
                }

                if (!bShowErrorMsg)
                {
                    bShowErrorMsg = !DirectoryHelper.directoryWritable(sDLDir);
                }

                if (bShowErrorMsg)
                {
                    DialogResult dlgResult = MessageBox.Show(FormManager.I.TopMostForm,
                                                             string.Format(ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_DPM_DL_DIR_CANNOT_CREATE), sDLDir),
                                                             ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_DPM_DL_GENERIC),
                                                             MessageBoxButtons.RetryCancel,
                                                             MessageBoxIcon.Error);
                    if (dlgResult == DialogResult.Cancel)
                    {
                        return "";
                    }
                }
            }
            while (bShowErrorMsg);

            return sDLDir;
        }
        #endregion

        /// <summary>
        /// Maps dictation objects to file names, keeping the array order.
        /// </summary>
        private string[] getFileNamesToDownload(IDictationProperty[] arrDictObjs)
        {
            string[] arrFileNames = new string[arrDictObjs.Length];

            int i = 0;
            foreach (IDictationProperty dictObj in arrDictObjs)
            {
                arrFileNames[i] = dictObj.DictationFileName;
                i++;
            }

            return arrFileNames;
        }

        /// <summary>
        /// Reads the properties of every dictation in the source folder, including subfolders when
        /// the DPM folder setting says so. It keeps those that pass the filter and returns them
        /// ordered by a time-plus-name key.
        /// </summary>
        private IDictationProperty[] getDictObjsToDownload(enDownloadFilter filter, string sDPMPath)
        {
            IDictationProperty[] arrDictObjsAll = null;

            sDPMPath = DirectoryHelper.addMissingBackslash(sDPMPath);

            // Determine files to open...
            bool bOpenFilesFromThisFolder = true;
            try
            {
                Trace.Log("getDictObjsToDownload.isPathAccessible START");
                // An empty path counts as accessible; an inaccessible path or an exception during
                // the check returns null.
                bOpenFilesFromThisFolder = (sDPMPath.Equals(""))
                                               ? true
                                               : DirectoryHelper.isPathAccessible(sDPMPath);
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorMessage(e, ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_DPM_DL_GENERIC));
                bOpenFilesFromThisFolder = false;
            }
            Trace.Log("getDictObjsToDownload.isPathAccessible END");

            if (!bOpenFilesFromThisFolder)
            {
                return null;
            }

            try
            {
                Trace.Log("getDictObjsToDownload GetDictationPropertiesOfAllFiles start");

                SettingItemBase settingItem = UserSettController.I.getFolderItem(FolderType.DPM_FOLDER);
                // The subfolder option is read from the DPM folder item; without that item only
                // the top folder is read.
                bool includeSubfolders = (settingItem != null) ? ((FolderItem)settingItem).ShowSubfolderContents : false;
                DictContWrapper.DictPropController.GetDictationPropertiesOfAllFiles(sDPMPath, false, out arrDictObjsAll, includeSubfolders);

                Trace.Log("getDictObjsToDownload GetDictationPropertiesOfAllFiles end");
            }
            catch (Exception ex)
            {
                Trace.PublishException(ex);
                arrDictObjsAll = null;
                ErrorHelper.ShowErrorMessage(ex);
            }

            // Sorting...
            Trace.Log("getDictObjsToDownload sorting START");

            SortedList arrSortedDictObjs = new SortedList(20);

            if (arrDictObjsAll != null && arrDictObjsAll.Length > 0)
            {
                string sortKey = "";
                FileInfo fileInfo = null;
                foreach (IDictationProperty dictObj in arrDictObjsAll)
                {
                    fileInfo = null;

                    switch (filter)
                    {
                        // All and AllExceptAdHoc keep every file here; only EOL_Files and
                        // Session_Files drop files.
                        case enDownloadFilter.All:
                            break;

                        case enDownloadFilter.AllExceptAdHoc:
                            break;

                        case enDownloadFilter.EOL_Files:
                            if (!dictObj.EOL) continue; // filter doesn't apply to this file
                            break;

                        case enDownloadFilter.Session_Files:
                            // Session files are those whose first keyword equals the controller's
                            // current Keyword1String.
                            if (dictObj.Keyword1 != DPMController.I.Keyword1String) continue; // filter doesn't apply to this file
                            break;
                    }

                    try
                    {
                        // The file's last write time is preferred; if FileInfo cannot be created,
                        // the modification time stored in the properties is used.
                        fileInfo = new FileInfo(dictObj.DictationFileName);
                    }
                    catch
                    {
                        //assign null
                    }

                    // Appending the file name keeps keys distinct when two files share a
                    // timestamp; SortedList.Add throws on a duplicate key.
                    sortKey = DateHelper.dateTimeToInnerString((fileInfo != null) ? fileInfo.LastWriteTime : dictObj.LastModificationDateTime)
                                + dictObj.DictationFileName;

                    arrSortedDictObjs.Add(sortKey, dictObj);
                }
            }

            IDictationProperty[] result = new IDictationProperty[arrSortedDictObjs.Count];
            arrSortedDictObjs.GetValueList().CopyTo(result, 0);

            Trace.Log("getDictObjsToDownload sorting END");

            return result;
        }

        private void showNoFilesToDownloadDialog()
        {
            using (FrmDPMNoFilesToDownload frm = new FrmDPMNoFilesToDownload())
            {
                frm.ShowDialog(FormManager.I.TopMostForm);
            }

        }

        private void showDownloadPartFinishedDialog()
        {
            using (FrmDPMAutoDismissBase frm = new FrmDPMDLPartFinished())
            {
                frm.ShowDialog(FormManager.I.TopMostForm);
            }
        }

        /// <summary>
        /// Adds no members; it gives the prepare step its own parameter type, which
        /// copyToDestFolders uses as a FileOpThreadParam.
        /// </summary>
        private sealed class DPMAutoDLCopyToFinalPrepareThreadParam : SuccessfullyQueuedThreadParamBase { }
    }
}
