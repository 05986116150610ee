/*
 * Changes the state of a batch of dictation files on a thread-pool worker while a modal progress
 * window stays open on the UI thread. ChangeDictationState packs the files, target state and reset
 * flag into one parameter object, queues doChangeDictationState, and then shows the dialog that
 * also serves as the worker's progress callback. The worker turns off dictation events, handles
 * the files in order until the user aborts, and afterwards refreshes the entries, turns events
 * back on and restores the cursor in a finally block.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Dict.Types;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	/// <summary>
	/// Changes the state of dictation files while showing a progress window.
	/// </summary>
	internal sealed class DictStateHelper
	{
		private DictStateHelper()
		{
		}

        /// <summary>
        /// This method changes the state of the passed dictationfiles.
        /// </summary>
        /// <param name="arrDictationFiles"></param>
        /// <param name="newState"></param>
        /// <param name="resetPosition"></param>
        internal static void ChangeDictationState(string[] arrDictationFiles, enDictationState newState, bool resetPosition)
        {
            // The worker gets only this single object, so every input, including the dialog that
            // receives progress, has to be stored in it before the work item is queued.
            ChangeDictationStateThreadParam tParam = new ChangeDictationStateThreadParam();

            tParam.FileSpecs = arrDictationFiles;
            tParam.NewState = newState;
            tParam.ResetDictationPosition = resetPosition;
            using (FrmProgressWindow dialog = new FrmProgressWindow())
            {
                dialog.Text = ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_CHANGING_DICT_STATES);
                // The dialog is handed to the worker before ShowDialog runs, because ShowDialog
                // blocks this thread until the dialog closes.
                tParam.ProgressCallback = dialog;

                // The work is queued before the modal dialog opens, so it runs on a pool thread
                // while the UI thread sits inside ShowDialog.
                ThreadPool.QueueUserWorkItem(new WaitCallback(doChangeDictationState), tParam);

                dialog.ShowDialog(WorklistMainClass.I.MainForm);
            }
        }

        /// <summary>
		/// This method changes the state of the passed dictation files.
		/// </summary>
		/// <param name="state"></param>
        private static void doChangeDictationState(object state)
        {
            ChangeDictationStateThreadParam tParam = state as ChangeDictationStateThreadParam;

            if (state != null)
            {
                tParam.ProgressCallback.Begin(0, 100);

                string[] fileSpecs = tParam.FileSpecs;
                enDictationState newState = tParam.NewState;
                bool resetPosition = tParam.ResetDictationPosition;

                System.Collections.ArrayList processedFiles = new ArrayList();
                System.Collections.ArrayList failedFiles = new ArrayList();
                bool showErrorMsg = false;

                try
                {
                    // Events stay off during the whole loop, and the entries are refreshed once in
                    // the finally block instead of once for each file.
                    FolderDSManager.I.DictationEventsEnabled = false;
                    // The worker is not on the UI thread, so it changes the main form's cursor
                    // through Invoke.
                    FormManager.I.WLMain.Invoke((MethodInvoker)delegate { FormManager.I.WLMain.Cursor = Cursors.WaitCursor; });

                    double stepSize = 0;
                    try
                    {
                        // Each file moves the bar an equal share of 0 to 100. With four files the
                        // step is 25, and file index 2 reports 50.
                        stepSize = 100d / fileSpecs.Length;
                    }
                    catch (Exception) { }

	                for (int ii = 0;ii < fileSpecs.Length;ii++)
                    {
                        if (
                            tParam.ProgressCallback.IsAborting
                            )
                        {
                            break;
                        }
                        // First, if changing state to unread, closed or unclosed, check if any of these are flagged with readOnly and show a message in such a case.
                        if (!(FunctionalityHandlers.showRemoveReadOnlyFlagOfDictation(fileSpecs[ii], WLResIDs.MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_CHANGE_STATE).UserCanceled))
                        {
                            try
                            {
                                // Progress is reported before the file is processed, so the last
                                // of four files reports 75.
                                tParam.ProgressCallback.StepTo((int)(ii * stepSize));
                                tParam.ProgressCallback.SetProgressLabel(fileSpecs[ii]);
                                WorkflowManager.setDictationState(fileSpecs[ii], newState,true,"",resetPosition);
                            }
                            catch (Exception)
                            {
                                // A file that fails is recorded and skipped, and the loop goes on
                                // with the next file. Only exceptions outside this inner block set
                                // showErrorMsg.
                                failedFiles.Add(fileSpecs[ii]);
                                continue;
                            }
                            processedFiles.Add(fileSpecs[ii]);
                        }
                    }
                }
                catch (Exception clsException)
                {
                    showErrorMsg = true;
                    Trace.LogError(clsException);
                }
                finally
                {
                    tParam.ProgressCallback.SetProgressLabel(ResManWLStrings.GetString(WLResIDs.MESSAGE_TEXT_REFRESHING_DICTATION_ENTRIES));
                    // All requested files are refreshed, including those that failed or were
                    // skipped by a cancelled read-only prompt.
                    FolderDSManager.I.refreshDictationEntries(fileSpecs);
                    FolderDSManager.I.DictationEventsEnabled = true;

                    FormManager.I.WLMain.Invoke((MethodInvoker)delegate { FormManager.I.WLMain.Cursor = Cursors.Default; });
                }

                tParam.ProgressCallback.End();
                if (showErrorMsg)
                {
                    FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_CHANGING_DICT_STATE, ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
	}
}
