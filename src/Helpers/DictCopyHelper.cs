using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using System.Threading;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	/// <summary>
	/// Used instead of the Disptools.CopyFileHelper which does not handle options we need.
	/// </summary>
	internal sealed class DictCopyHelper
	{
		private DictCopyHelper(){}

		/// <summary>
		/// copyDictations with ProgressDialog, and bAutoDismiss=false.
		/// </summary>
		internal static FileOpThreadParam copyDictations(string sDestFolder, string[] arrFileSpecs, bool bDeleteSourceFiles, bool bRunInNewThread, string sProgressDialogText)
		{
			return copyDictations(sDestFolder, arrFileSpecs, bDeleteSourceFiles, bRunInNewThread, sProgressDialogText, true, false);
		}

		/// <summary>
		/// Copies or moves given dictation files to the destination folder, optionally showing Dpm transfer symbol.
		/// Displays progress indication, and optionally performs the copying / moving in a new thread.
		/// </summary>
		internal static FileOpThreadParam copyDictations(string sDestFolder, string[] arrFileSpecs, bool bDeleteSourceFiles,
			bool bRunInNewThread, string sProgressDialogText, bool bShowDPMIcons, bool bAutoDismiss)
		{
			bool bIsDPMOperation = false;
			bool bChangeFileList = false;
			StringCollection notDeleteFileList = new StringCollection();

			// DPM checks only apply when an author or DSS app copies to the drive of a connected
			// DPM; other copies only look for DPM source files.
			if((RoleInfo.IsAuthor || WorklistMainClass.AppType == WorklistAppType.DSS) 
				&& DPMController.I.IsConnected 
				&& sDestFolder.StartsWith(DPMController.I.DriveLetter ))
			{
				//if operation is Upload 'ds2' files in DPM not supported device,
				//hide symbol of transfer and  uploads only wav file
				bool bDS2Exists = false;
				// True for ERU and ERU PRO devices in pro mode; the DS2 warning below is shown
				// only when this is false.
				bool bNoDS2Support = 
					((DPMController.I.UIDeviceType == enDpmDeviceType.DigitalRecorder_ERU 
					|| DPMController.I.UIDeviceType == enDpmDeviceType.DigitalRecorder_ERU_PRO))
					&& (DPMController.I.DPM.ProMode == true);
				bool bConfirmCopyStatus = false;
				foreach(string sFile in arrFileSpecs)
				{
					bIsDPMOperation = (bIsDPMOperation 
										 || DictContWrapper.isDPMFile(sFile));

					//if operation is Upload 'ds2' files in DPM not supported device,
					//hide symbol of transfer and  uploads only wav file
					if(Path.GetExtension(sFile).ToLower() == ".ds2")
					{
						bDS2Exists = true;
					}
					//copy not encrypted files
					if(DictContWrapper.getDictationPropertyObject(sFile).Encrypted == false)
					{
						notDeleteFileList.Add(sFile);
					}
					//if at least one of selected files is encrypted, 
					else if(bConfirmCopyStatus == false)
					{
						DialogResult dr = FormManager.MsgBox(WLResIDs.MESSAGE_CONFIRM_COPY_ENCRYPTED_FILES_TP_DPM
							,WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.YesNoCancel ,MessageBoxIcon.Question);
						bConfirmCopyStatus = true;
						if(dr == DialogResult.No)
						{
							bChangeFileList = true;
						}
						else if(dr == DialogResult.Cancel)
						{
							// Cancel stops before any file is copied and before any DPM symbol is
							// shown.
							return new FileOpThreadParam(){UserAborted = true};
						}
					}
				}

				if(bDS2Exists == true && bNoDS2Support == false)
				{
					FormManager.MsgBox(WLResIDs.MESSAGE_DPM_UPLOAD_DS2_FILES_TO_NOT_SUPPORTED_DEVICE
						,WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				//if multiple file copy is applied, check if one of the file to apply is a DPM dictation
				foreach(string sFile in arrFileSpecs)
				{
					bIsDPMOperation = (bIsDPMOperation 
						|| DictContWrapper.isDPMFile(sFile));
				}
			}

			
			// After a No only the non-encrypted files are copied; otherwise the full input list,
			// encrypted files included.
			string[] arrCopyFileList = new string[bChangeFileList? notDeleteFileList.Count : arrFileSpecs.Length];
			if(bChangeFileList == true)
			{
				notDeleteFileList.CopyTo(arrCopyFileList, 0); 
			}
			else
			{
				arrFileSpecs.CopyTo(arrCopyFileList, 0);
			}

			// Every file goes to the same folder; the per-file overload needs one folder entry per
			// source file.
			string[] arrDestFolderList = new string[arrCopyFileList.Length];
			for (int i = 0; i < arrCopyFileList.Length; i++)
			{
				arrDestFolderList[i] = sDestFolder;
			}

			//Show Dpm progress symbol
			if(bShowDPMIcons && arrCopyFileList.Length > 0 && DPMController.I.IsConnected)
			{
				// The transfer symbol shows when a DPM file is a source or the DPM drive is the
				// target.
				if(bIsDPMOperation || sDestFolder.StartsWith(DPMController.I.DriveLetter))
				{
					DPMController.showTransferSymbolSafe();							
				}
			}

			// In the threaded path this returns only after the modal progress window closes, so
			// the success symbol follows the copy.
			FileOpThreadParam retFileOpThreadParam = copyDictations(arrCopyFileList, arrDestFolderList, bDeleteSourceFiles, bRunInNewThread, sProgressDialogText, bAutoDismiss);
			//Show Dpm completion symbol
			if(bShowDPMIcons && arrCopyFileList.Length > 0 && DPMController.I.IsConnected)
			{
				if(bIsDPMOperation || sDestFolder.StartsWith(DPMController.I.DriveLetter))
				{
					DPMController.showSuccessSymbolDelayedSafe();							
				}
			}
			return retFileOpThreadParam;
		}

		/// <summary>
		/// copyDictations with ProgressDialog, and bAutoDismiss = false.
		/// </summary>
		internal static FileOpThreadParam copyDictations(string[] arrFileSpecs, string[] arrDestFolders, bool bDeleteSourceFiles,
			bool bRunInNewThread, string sProgressDialogText)
		{
			return copyDictations(arrFileSpecs, arrDestFolders, bDeleteSourceFiles, bRunInNewThread, sProgressDialogText, false);
		}

		/// <summary>
		/// Copies or moves given dictation files to the folders specified in arrDestFolders.
		/// Displays progress indication, and optionally performs the copying / moving in a new
		/// thread.
		/// </summary>
		/// <param name="arrFileSpecs">Full paths of source files.</param>
		/// <param name="arrDestFolders">Destinations for source files, must have just as many
		/// elements as arrFileSpecs.</param>
		/// <param name="bDeleteSourceFiles">true if the original files should be deleted after
		/// the copying, false if they should remain.</param>
		/// <param name="bRunInNewThread"></param>
		/// <param name="sProgressDialogText"></param>
		/// <returns>If bRunInNewThread is true, than return argument is just initialized thread parameter object. If bRunInNewThread is false, 
		/// than return argument is FileOpThreadParam object which is result of performed operation</returns>
		internal static FileOpThreadParam copyDictations(string[] arrFileSpecs, string[] arrDestFolders, bool bDeleteSourceFiles,
			bool bRunInNewThread, string sProgressDialogText, bool bAutoDismiss)
		{
			//initialize params to new thread
			FileOpThreadParam param = new FileOpThreadParam();

			param.RunInNewThread = bRunInNewThread;
			param.FileSpecs = arrFileSpecs;
			param.DeleteSourceFiles = bDeleteSourceFiles;
			// The per-file folder list is always used; an empty entry makes the performer skip
			// that file.
			param.UseFileSpecificDestFolders = true;
			param.FileSpecificDestFolders = arrDestFolders;


			if (bRunInNewThread)
			{
				using(FrmProgressWindow pw = new FrmProgressWindow())
				{                   
					pw.CancelButtonEnabled = true;
					pw.Text = sProgressDialogText;
					param.ProgressCallback = pw;
					param.AutoDismiss = bAutoDismiss;

					// The worker runs on a pool thread while ShowDialog blocks this thread; the
					// performer's End call is what closes the window.
					ThreadPool.QueueUserWorkItem(new WaitCallback(doCopyDictationsInThread), param);

					pw.ShowDialog(WorklistMainClass.I.MainForm);
					
				}
			}
			else
			{
				//create the performer, and perform operation
				FileCopyPerformer fcp = new FileCopyPerformer(arrFileSpecs,bDeleteSourceFiles,param, bAutoDismiss);
				fcp.innerCopyDictations();
                // The returned param is the same object passed in, now holding FilesInOperation
                // and UserAborted.
                param = fcp.ThreadParam;
			}
			return param;
		}

		/// <summary>
		/// Copy with Progress (dialog), never align destfolder with dpm folder
		/// </summary>
		internal static FileOpThreadParam copyDictations(string sDestFolder,string[] arrFileSpecs
			,bool bDeleteSourceFiles,bool bRunInNewThread)
		{
			if (bDeleteSourceFiles)
				return copyDictations(sDestFolder, arrFileSpecs, bDeleteSourceFiles, bRunInNewThread
					, Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString(Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResIDs.PROGRESS_TITLE_MOVING));
			else
				return copyDictations(sDestFolder, arrFileSpecs, bDeleteSourceFiles, bRunInNewThread
					, Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString(Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResIDs.PROGRESS_TITLE_COPYING));
		}

		

		/// <summary>
		/// Thread entry point for copyDictations. 
		/// Forwards params to FileCopyPerformer.innerCopyDictations.
		/// </summary>
		/// <param name="threadParam"></param>
		private static void doCopyDictationsInThread(object threadParam)
		{
			FileOpThreadParam param = threadParam as FileOpThreadParam;
			// Throwing here, on a pool thread, would end the process, since nothing catches it.
			if (param == null)
				throw new  Zentevik.GALNENIA.SpeechExec.Shared.Exceptions.ExArgument("Thread parameter can not be null!");

			FileCopyPerformer fcp = new FileCopyPerformer(param.FileSpecs,param.DeleteSourceFiles, param, param.AutoDismiss);
			fcp.innerCopyDictations();
            param = fcp.ThreadParam;
		}
		
		private delegate void CopyProgressDelegate(CopyProgressEventArgs e);
		private class CopyProgressEventArgs : PercentProgressEventArgsBase
		{
			internal CopyProgressEventArgs(int iProgressPercentage)
				: base(iProgressPercentage) {}
		}


		
	}

	/// <summary>
	/// Copies files one at a time and reports progress to the param's callback; the first error or
	/// user abort stops the loop.
	/// </summary>
	internal sealed class FileCopyPerformer 
	{
		private string[] m_arrFileSpecs;
		private bool m_bDeleteSourceFiles;
		private bool m_bAutoDismiss;
		private FileOpThreadParam m_threadParam = null;
		private System.Threading.Timer m_fakeTimer = null;
		private string m_sProgressLabelBase = "";
        private int m_iLastProgressPercent = -1;

        public FileCopyPerformer(string[] arrFileSpecs, bool bDeleteSourceFiles, FileOpThreadParam threadParam, bool bAutoDismiss)
        {
            m_arrFileSpecs = arrFileSpecs;
            m_bDeleteSourceFiles = bDeleteSourceFiles;
            m_threadParam = threadParam;
            m_bAutoDismiss = bAutoDismiss;
        }

		public void innerCopyDictations()
		{
			NameValueCollection filesInOperation = new NameValueCollection();

			bool bInThread = m_threadParam.RunInNewThread;
			bool bErrorHappened = false;

			FileOperationResult result = new FileOperationResult(false);

			bool bMultipleFileOperation = m_arrFileSpecs.Length > 1;

			if (bInThread)
			{
				// Multi-file progress counts files; a single file uses a 0-100 range that the
				// timer fills.
				if (m_arrFileSpecs.Length > 0)
					m_threadParam.ProgressCallback.Begin(0, bMultipleFileOperation ? m_arrFileSpecs.Length : 100);
			}

			System.Threading.Timer t = null;	//fake timer to provide some progress on single file copy

			try
			{
				if (bInThread)
					m_fakeTimer = t = new System.Threading.Timer(new TimerCallback(copyTimerCallback), null, -1, -1);

				registerForOverwriteDialogEvents();
				for (int i = 0; i < m_arrFileSpecs.Length; i++)
				{
					string sourceFile = m_arrFileSpecs[i];
					string destinationFolder = "";

					m_sProgressLabelBase = DirectoryHelper.getFileName(sourceFile);

					if (m_threadParam.UseFileSpecificDestFolders)
						destinationFolder = m_threadParam.FileSpecificDestFolders[i];

					if (destinationFolder != "")
					{
						// Only the overwrite-all choice from the previous file is carried forward;
						// the other result flags are reset before each copy.
						result.UserAborted = false;
						result.DestinationFileInfo = null;
						result.ErrorHappened = false;
						result.OperationHappened = false;

						if (bInThread && m_threadParam.ProgressCallback.IsAborting)
							break;

						bool bWasReadOnly = DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles;
						// Read-only files are allowed to be deleted during this copy; the earlier
						// value is restored on both the error path and the success path.
						DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles = true;
						try
						{
							if (bInThread && !m_threadParam.ProgressCallback.IsAborting)
								m_threadParam.ProgressCallback.SetProgressLabel(m_sProgressLabelBase);
							if(m_bDeleteSourceFiles)
							{
								// A file being moved is closed in the player first so its source
								// can be deleted.
								PlayRecController.I.closeFileIfOpened(sourceFile);
							}
							m_iLastProgressPercent = -1;
							if (t != null)
								restartFakeTimer();

							// Passing result.AlwaysOverwriteExistingDestination back keeps an
							// overwrite-all answer in force for the remaining files.
							result = WorkflowManager.copyFile(sourceFile, destinationFolder, false, m_bDeleteSourceFiles, result.AlwaysOverwriteExistingDestination
								, (m_arrFileSpecs.Length > 1), m_bAutoDismiss);

							if (t != null)
								pauseFakeTimer();

							if (bInThread && !m_threadParam.ProgressCallback.IsAborting)
							{
								m_threadParam.ProgressCallback.SetProgressLabel(m_sProgressLabelBase + string.Format(" {0}%", 100)); //just in case

								if (!bMultipleFileOperation)
									m_threadParam.ProgressCallback.StepToMax();
							}

							bErrorHappened = result.ErrorHappened || result.UserAborted;
						}
						catch (Exception e)
						{
							if (t != null)
								pauseFakeTimer();

							bErrorHappened = true;
							Trace.LogError(e);
							ErrorHelper.ShowErrorMessage(e);
						}

						if (bErrorHappened)
						{
							DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles = bWasReadOnly;
							// Any failure, an abort included, ends the whole loop; files already
							// processed stay in FilesInOperation.
							m_threadParam.UserAborted = result.UserAborted;
							if (result.UserAborted)
								break;

							string sMessage = string.Format(ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_WHILE_COPYING_FILE_X), sourceFile);
							if (result.LastException != null)
								sMessage += Environment.NewLine + ErrorHelper.ErrorString(result.LastException);
							FormManager.MsgBox(sMessage, ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);

							break;
						}

						DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles = bWasReadOnly;
						if (bInThread && !m_threadParam.ProgressCallback.IsAborting)
							m_threadParam.ProgressCallback.Increment(1);

						// No OperationHappened means the user declined to overwrite, so the file
						// is counted for progress but not recorded.
						if (result.OperationHappened) // Copy operation may finished with no real operation (user cancelled in overwrite dialog)
						{
							Trace.Log("innerCopyDictations: " + sourceFile);
							filesInOperation.Add(sourceFile, result.DestinationFileInfo.FullName);
						}

						if (bInThread && m_threadParam.ProgressCallback.IsAborting)
							break;
					}
				} // for
			}
			finally
			{
				unregisterOverwriteDialogEvents();
				if (t != null)
					t.Dispose();
				m_fakeTimer = null;
				// Set in finally so the caller gets the partial list even when the loop throws or
				// breaks early.
				m_threadParam.FilesInOperation = filesInOperation;
				if (bInThread)
				{
					// A cancel from the progress window is also reported as a user abort, unless
					// an abort was already recorded.
					if (!m_threadParam.UserAborted)
						m_threadParam.UserAborted = m_threadParam.ProgressCallback.IsAborting;
					m_threadParam.ProgressCallback.End();
				}
			}
		}

		private void copyTimerCallback(object timerStateInfo)
		{
			if (m_threadParam == null || m_threadParam.ProgressCallback == null)
				return;

            // The percent is capped at 100 and goes up by one per tick, every 5 seconds; for
            // example, 60 ticks show 59% from a start of -1.
            if (m_iLastProgressPercent < 100)
                m_iLastProgressPercent++;
            m_threadParam.ProgressCallback.SetProgressLabel(m_sProgressLabelBase + string.Format(" {0}%", m_iLastProgressPercent));
            if(m_threadParam.FileSpecs.Length == 1)
            {
                m_threadParam.ProgressCallback.StepTo(m_iLastProgressPercent);
            }
		}

		private void pauseFakeTimer()
		{
			if (m_fakeTimer != null)
				m_fakeTimer.Change(Timeout.Infinite, Timeout.Infinite);
		}

        private void restartFakeTimer()
        {
            if (m_fakeTimer != null)
                m_fakeTimer.Change(0, 5000);
        }

        private void registerForOverwriteDialogEvents()
        {
            // Unsubscribing first keeps a repeated call from adding the handlers twice.
            unregisterOverwriteDialogEvents();
            WorkflowManager.OverwriteDictationDialogOpened += new EventHandler(OnWorkflowManager_OverwriteDictationDialogOpened);
            WorkflowManager.OverwriteDictationDialogClosed += new EventHandler(OnWorkflowManager_OverwriteDictationDialogClosed);
        }

        private void unregisterOverwriteDialogEvents()
        {
            try
            {
                WorkflowManager.OverwriteDictationDialogOpened -= new EventHandler(OnWorkflowManager_OverwriteDictationDialogOpened);
            }
            catch {}
            try
            {
                WorkflowManager.OverwriteDictationDialogClosed -= new EventHandler(OnWorkflowManager_OverwriteDictationDialogClosed);
            }
            catch {}
        }

        private void OnWorkflowManager_OverwriteDictationDialogOpened(object sender, EventArgs e)
        {
            // Progress stops while the user is answering the overwrite question.
            pauseFakeTimer();
        }

        private void OnWorkflowManager_OverwriteDictationDialogClosed(object sender, EventArgs e)
        {
            restartFakeTimer();
        }

      public FileOpThreadParam ThreadParam
      {
        get{ return m_threadParam; }
      }
	}
}
