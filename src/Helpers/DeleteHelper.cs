/*
 * Deletes dictation files, either inline or on a thread-pool thread behind a modal progress
 * window, and reports which files are gone. deleteDictations fills a DeleteFilesThreadParam, runs
 * innerDeleteDictations directly or queues it, and returns the parameter's DeletedFiles.
 * innerDeleteDictations allows read-only files to be deleted for the duration, closes each file in
 * the player, deletes it or moves it to the recycle bin, drops it from the property cache and
 * shows device status symbols for DPM files. Missing files count as deleted, and an unexpected
 * error stops the run but keeps the list of files deleted before it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Threading;

using IDs = Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Shared.Diagnostics;
using ECR = Zentevik.GALNENIA.SpeechExec.EventChannel;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictController.Exceptions;
using Zentevik.GALNENIA.SpeechExec.SRController;
using Zentevik.GALNENIA.SpeechExec.SRController.Exceptions;
using Zentevik.GALNENIA.SpeechExec.InsertionHelper;

using PH = Zentevik.GALNENIA.SpeechExec.Common.Utility.PathHelper;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using static Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DictContWrapper;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Utility.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	/// <summary>
	/// DeleteHelper provides features for deleting dictations
	/// </summary>
	internal sealed class DeleteHelper
	{
		
        private DeleteHelper()
		{
		}

		/// <summary>
		/// Returns the files now gone, including those that were already missing; on the threaded
		/// path it reads DeletedFiles after the progress window closes.
		/// </summary>
		internal static FilesByFolderCollection deleteDictations(string[] arrFileSpecs, bool bDeleteToRecycleBin, bool bRunInNewThread)
		{
			DeleteFilesThreadParam threadParam = new DeleteFilesThreadParam();
			threadParam.RunInNewThread = bRunInNewThread;

			// Avoid "two sided" progress dialog...
			if (bRunInNewThread && arrFileSpecs.Length <= 1)
			{
				// With zero or one file the deletion runs inline on the caller's thread without a
				// window.
				threadParam.RunInNewThread = false;
			}

			threadParam.FileSpecs = arrFileSpecs;
			threadParam.DeleteToRecycleBin = bDeleteToRecycleBin;

			if (threadParam.RunInNewThread)
			{
				using(FrmProgressWindow dlg = new FrmProgressWindow())
				{
					// The user may cancel; the worker checks IsAborting between files.
					dlg.CancelButtonEnabled = true;
					dlg.Text = ResManWLStrings.GetString(WLResIDs.PROGRESS_TITLE_DELETING);
					threadParam.ProgressCallback = dlg;

					// The pool thread reports into dlg through ProgressCallback while ShowDialog
					// below blocks this thread.
					ThreadPool.QueueUserWorkItem(new WaitCallback(doDeleteDictationsInThreadPoolThread), threadParam);

					dlg.ShowDialog(FormManager.I.TopMostForm);
				}
			}
			else
			{
				innerDeleteDictations(threadParam);
			}

			return threadParam.DeletedFiles;
		}

		static void doDeleteDictationsInThreadPoolThread(Object threadParam)
		{
            // An argument of another type becomes null here.
            innerDeleteDictations(threadParam as DeleteFilesThreadParam);
		}

		static void innerDeleteDictations(DeleteFilesThreadParam threadParam)
		{
			string[] sFileNames = threadParam.FileSpecs;
			// Set first so the early return for empty input still leaves an empty, non-null
			// collection.
			threadParam.DeletedFiles = new FilesByFolderCollection();

			// Empty input returns an empty collection without Begin/End, so it never runs with
			// the progress dialog.
			if (sFileNames.Length == 0)
			{
				return;
			}

			// Only the threaded path has a progress window to update.
			bool bUpdateProgressWindow = threadParam.RunInNewThread;
			bool bAbort = false;

			if (bUpdateProgressWindow && sFileNames.Length > 0)
			{
				threadParam.ProgressCallback.Begin(0, sFileNames.Length);
			}

			// Set CanDeleteReadOnlyFiles explicitely after all files
			// were deleted for sure. Also handle this property outside catch block
			// because seemingly this property can also be set in canceled state...
			bool canDeleteReadOnlyFilesOriginal = DictFileMan.CanDeleteReadOnlyFiles;

            bool isDpmFile = false;
			// Collected locally and published in finally, so an abort or exception still reports
			// the files deleted before it.
			FilesByFolderCollection tmpDeletedFiles = new FilesByFolderCollection();
            try
            {
			    // Set inside try so finally restores the saved value even if the loop throws.
			    DictFileMan.CanDeleteReadOnlyFiles = true;
                foreach (string sFile in sFileNames)
                {
                    // Null or empty entries are skipped and not counted.
                    if (sFile == null || sFile == String.Empty)
                    {
                        continue;
                    }

                    if (bUpdateProgressWindow && threadParam.ProgressCallback.IsAborting)
                    {
                        break;
                    }

                    isDpmFile = DictContWrapper.isDPMFile(sFile); 

                    try
                    {

                        // A missing file counts as deleted without touching the device symbols.
                        if (!DirectoryHelper.CommonFastFileExists(sFile))
                        {
                            tmpDeletedFiles.Add(sFile);
                        }
                        else
                        {
                            if (bUpdateProgressWindow && !threadParam.ProgressCallback.IsAborting)
                            {
                                threadParam.ProgressCallback.SetProgressLabel(sFile);
                            }

                            // Transfer and success symbols are shown for DPM files except on
                            // PocketMemo and SmartPocketMemo200 devices.
                            if (isDpmFile &&
                                DPMController.I.UIDeviceType !=
                                Zentevik.GALNENIA.SpeechExec.DPM.Enums.enDpmDeviceType.PocketMemo &&
                                (DPMController.I.UIDeviceType != Zentevik.GALNENIA.SpeechExec.DPM.Enums.enDpmDeviceType.SmartPocketMemo200))
                            {
                                DPMController.showTransferSymbolSafe();
                            }

                            // Clears the read-only flag so the delete or move below can remove the
                            // file.
                            DictFileMan.HandleReadOnlyFlag(sFile, false);

                            //close file if opened
                            PlayRecController.I.closeFileIfOpened(sFile);

                            // do it
                            if (threadParam.DeleteToRecycleBin)
                            {
                                // Passes true so a recycle-bin failure reaches the catch below and
                                // stops the run instead of only showing a message.
                                deleteToRecycleBin(sFile, true);
                            }
                            else
                            {
                                //DELETE DICT
                                DictFileMan.Delete(sFile);
                            }
                            //DESCRIPTION: Delete dict from cache. If audio length is not available in cache
                            //then the new dict file may return it's length incorrect.
                            DictPropController.DeleteFileFromCache(sFile);


                            // Reached only when the delete call returned without an exception.
                            tmpDeletedFiles.Add(sFile);

                            if (isDpmFile &&
                                DPMController.I.UIDeviceType !=
                                Zentevik.GALNENIA.SpeechExec.DPM.Enums.enDpmDeviceType.PocketMemo &&
                                (DPMController.I.UIDeviceType != Zentevik.GALNENIA.SpeechExec.DPM.Enums.enDpmDeviceType.SmartPocketMemo200))
                            {
                                DPMController.showSuccessSymbolDelayedSafe();
                            }
                        }
                    }
                    catch (FileNotFoundException)
                    {
                        // file was already deleted --> accept
                        tmpDeletedFiles.Add(sFile);
                    }
                    catch (ExFileNotFound)
                    {
                        // file was already deleted --> accept
                        tmpDeletedFiles.Add(sFile);
                    }
                    catch (Exception ex)
                    {
                        // The failure symbol is shown for any DPM file, without the device-type
                        // check used for transfer and success.
                        if (isDpmFile)
                        {
                            DPMController.showFailureSymbolSafe();
                        }
                        
                        // Any other error stops the whole run after the file name is logged; files
                        // deleted before it stay in the result.
                        bAbort = true;
                        Zentevik.Speech.Trace.LogError(ex.Message + " (" + sFile + ")");
                        ErrorHelper.ShowErrorMessage(ex);
                    }

                    if (bAbort)
                    {
                        break;
                    }

                    if (bUpdateProgressWindow && !threadParam.ProgressCallback.IsAborting)
                    {
                        threadParam.ProgressCallback.Increment(1);
                    }

                    // Checked again after counting the file, so a cancel pressed during this file
                    // stops before the next one.
                    if (bUpdateProgressWindow && threadParam.ProgressCallback.IsAborting)
                    {
                        break;
                    }
                }
            }
			finally
			{
				// Publishes the partial or full list on every exit path.
				threadParam.DeletedFiles = tmpDeletedFiles;
				DictFileMan.CanDeleteReadOnlyFiles = canDeleteReadOnlyFilesOriginal;
				if (bUpdateProgressWindow)
				{
					threadParam.ProgressCallback.End();
				}
			}
		}



		/// <summary>
		/// Variant that shows errors instead of throwing them.
		/// </summary>
		static private void deleteToRecycleBin(string sFile)
		{
			deleteToRecycleBin(sFile, false);
		}

		/// <summary>
		/// Moves a file to the recycle bin. On failure it either rethrows to the caller or shows
		/// the error and returns normally, in which case the caller cannot tell that the move
		/// failed.
		/// </summary>
		internal static void deleteToRecycleBin(string sFile, bool bThrowExceptions)
		{
			try
			{
				DictFileMan.MoveToRecycleBin(sFile);
			}
			catch (Exception ex)
			{
				if (bThrowExceptions)
					throw;
				else
				{
					Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.ErrorHelper.ShowErrorMessage(ex);
				}
			}
		}
	}
}
