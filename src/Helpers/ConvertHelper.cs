/*
 * Converts dictation files to another audio format on a background thread while a modal progress
 * window blocks the calling UI thread. convertDictations stores the run's settings in the static
 * m_threadParam, sets the effective target format and starts a thread that passes the same object
 * to innerConvertDictations. That method converts each file, asks before overwriting, deletes
 * replaced sources and publishes a source-to-target map through FilesInOperation. The parameter
 * object, progress label and last percentage are static fields shared by every run, so runs must
 * not overlap. convertToTemp converts a copy made in the user temp folder, and
 * showChooseTargetConvertFormatDialog sets the default target used by the overloads that take no
 * format.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using IDs = Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using System.Collections.Specialized;
using Zentevik.GALNENIA.SpeechExec.Shared.Diagnostics;
using ECR = Zentevik.GALNENIA.SpeechExec.EventChannel;
using Zentevik.GALNENIA.SpeechExec.Shared;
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
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;

using Zentevik.GALNENIA.SpeechExec.DPM.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.Audio;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	#region ConvertHelper

	/// <summary>
	/// ConvertHelper provides features for converting dictations to another audio format
	/// </summary>
	internal sealed class ConvertHelper
	{
		/// <summary>
		/// Target picked in the format dialog; Empty means nothing has been picked yet.
		/// </summary>
		static private WAVEFORMATEX m_ConvertTargetWaveFormat = WAVEFORMATEX.Empty;
		/// <summary>
		/// Default target for the convertDictations overloads without a format: the picked format,
		/// or CELP 8 kHz mono while none has been picked.
		/// </summary>
		static private WAVEFORMATEX ConvertTargetWaveFormat 
		{
			get
			{
				if (m_ConvertTargetWaveFormat != WAVEFORMATEX.Empty)
					return m_ConvertTargetWaveFormat;
				else
					return SupportedAudioFormats.CELP8kHzMono.WaveFormatEx;
			}
		}
		
		/// <summary>
		/// Format the current run actually writes, assigned once per run by convertDictations
		/// before the worker thread starts.
		/// </summary>
		static private WAVEFORMATEX m_ActualTargetWaveFormat = WAVEFORMATEX.Empty;
		/// <summary>
		/// innerConvertDictations reads this both for DictFileMan.CustomAudioFormat and for the
		/// target file extension, so the two always agree; the getter falls back to CELP 8 kHz mono
		/// like ConvertTargetWaveFormat.
		/// </summary>
		static private WAVEFORMATEX ActualTargetWaveFormat
		{
			get
			{
				if (m_ActualTargetWaveFormat != WAVEFORMATEX.Empty)
					return m_ActualTargetWaveFormat;
				else
					return SupportedAudioFormats.CELP8kHzMono.WaveFormatEx;
			}
			set
			{
                // In DSS mode a quality-play target is stored as standard play, so a run that
                // requests quality play writes standard play instead.
                if (UserSettController.QuickAccess.Dict_ModeDSS && (SupportedAudioFormats.isQualityPlay(value)))
                    m_ActualTargetWaveFormat = SupportedAudioFormats.STANDARDPLAY.WaveFormatEx;
                else
                    m_ActualTargetWaveFormat = value;
			}
		}
		
        private ConvertHelper()
		{
		}


		/// <summary>
		/// Current file name; the progress handler appends the percentage to it, e.g. "a.ds2 42%".
		/// </summary>
		static private string m_sProgressLabelBase = "";

		/// <summary>
		/// -1 means no percentage has been shown for the current file yet, so its first progress
		/// event always updates the label; reset before each file.
		/// </summary>
		static private int m_iLastProgressPercent = -1;

		/// <summary>
		/// Handler for DictFileMan.ConversionProgressEvent on the conversion thread. It sets
		/// e.Cancel while the progress window is aborting so the running conversion stops, and
		/// updates the window only when the percentage changes, so repeated events with the same
		/// value cost no UI calls.
		/// </summary>
		static private void onConversionProgressEvent(ConversionProgressEventArgs e)
		{
			if (m_threadParam.ProgressCallback != null && m_threadParam.ProgressCallback.IsAborting)
			{
				e.Cancel = true;
			}
			if (m_iLastProgressPercent != e.ProgressPercentage)
			{
				m_iLastProgressPercent = e.ProgressPercentage;
				m_threadParam.ProgressCallback.SetProgressLabel(m_sProgressLabelBase + string.Format(" {0}%", e.ProgressPercentage));
				// With one file the progress range was begun as 0..100, so the bar follows the
				// percentage; with several files the bar counts files and only the label shows the
				// percentage.
				if (m_threadParam.FileSpecs.Length==1)
				{
					m_threadParam.ProgressCallback.StepTo(e.ProgressPercentage);
				}
			}
		}

		/// <summary>
		/// Asks whether an existing target may be overwritten. Yes maps to YES, No to NO_ALL, and
		/// Cancel or any other close to CANCEL; Cancel is offered only when several files are being
		/// converted.
		/// </summary>
		static private enFileOpDialogResult displayOverwriteDialog(string sFileName, bool bMultipleFiles)
		{
			enFileOpDialogResult result = enFileOpDialogResult.CANCEL;
			DialogResult dlgRes;
			dlgRes = FormManager.I.WLMain.showMsgBoxInWLThread(
				string.Format(
					ResManWLStrings.GetString(WLResIDs.MESSAGE_CONFIRM_OVERWRITE_DICT_X),
					sFileName
				), ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_OVERWRITE_DICT_GENERIC),
					bMultipleFiles ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo,
					MessageBoxIcon.Question
			);
			if (dlgRes == DialogResult.Yes)	
			{
				result = enFileOpDialogResult.YES;
			}
			else if (dlgRes == DialogResult.No)
			{
				// The caller handles NO and NO_ALL alike by skipping just this file.
				result = enFileOpDialogResult.NO_ALL;
			}
			return result;
		}

        /// <summary>
        /// For each file it resets progress state, subscribes the progress handler, closes the file
        /// in the player, builds the target path, applies the skip rules and the overwrite
        /// question, converts, and deletes the source when a separate target was written. Results
        /// collect in three collections that the finally block uses, so after a break or an
        /// exception the converted files are still published and the replaced sources removed.
        /// </summary>
        static private void innerConvertDictations(string[] arrFileSpecs, ConvertFileOpThreadParam threadParam)
		{
			// We need to use the NameValueCollection class because there are possibly multiple entries
			// with a source file name as the key
			NameValueCollection arrFilesConverted = new NameValueCollection(arrFileSpecs.Length);
			// Sources that now have a different converted file and still exist; deleted and
			// removed from the folder view in finally.
			StringCollection arrSrcFilesNonEq = new StringCollection();
			// Targets whose folder entries are refreshed afterwards, including files left as they
			// were because their format already matched.
			StringCollection arrTgtFilesNonEq = new StringCollection();

			bool bUpdateProgressWindow = (threadParam!=null);
			bool bAbort = false;
			bool bMultipleFiles = (arrFileSpecs.Length > 1);

			bool bOverwriteDlgAppears = false;
			// Put back in finally: skipped files (continue) and aborts leave the loop before the
			// per-file restore below.
			bool bCanDeleteReadOnlyBefore = DictFileMan.CanDeleteReadOnlyFiles;

			if (bUpdateProgressWindow && arrFileSpecs.Length>0)
			{
				// Several files: the bar counts files (0..n); one file: it shows the conversion
				// percentage (0..100).
				threadParam.ProgressCallback.Begin(0, bMultipleFiles ? arrFileSpecs.Length : 100);
			}

			try
			{
				string sFilePath = "";
				string sTargetFile = "";

				foreach(string sFile in arrFileSpecs)
				{
					// Cleared per file so a skipped or failed file cannot record the previous
					// file's target.
					sTargetFile = "";
					bOverwriteDlgAppears = false;

					m_sProgressLabelBase = Path.GetFileName(sFile);
					// Checked before touching the file, so an abort between files stops the loop
					// at once.
					if (bUpdateProgressWindow && threadParam.ProgressCallback.IsAborting)
					{
						break;
					}
                    // Saved here and restored after each converted file; a skipped file or an
                    // abort is covered by the restore in finally.
                    bool can_backup = DictFileMan.CanDeleteReadOnlyFiles;
                    // Lets the conversion remove read-only files while this file is processed.
                    DictFileMan.CanDeleteReadOnlyFiles = true;
					FileOperationResult fileOpResult = new FileOperationResult(false);
					try
					{
						if (bUpdateProgressWindow && !threadParam.ProgressCallback.IsAborting)
						{
							threadParam.ProgressCallback.SetProgressLabel(m_sProgressLabelBase);
						}

						m_iLastProgressPercent = -1;
						try
						{
							// Removing first keeps a single subscription even though the handler
							// is added again for every file; the empty catch covers a removal that
							// fails.
							DictFileMan.ConversionProgressEvent -= new ConversionProgressDelegate(onConversionProgressEvent);
						}
						catch { } // might be not added before...
						DictFileMan.ConversionProgressEvent += new ConversionProgressDelegate(onConversionProgressEvent);
						// Must be set before Convert, which writes in this format.
						DictFileMan.CustomAudioFormat = ActualTargetWaveFormat;
						
						#region Close file if possibly opened in play/rec window

						// The file is closed in the play/record window so it is not held open
						// while it is converted and deleted.
						PlayRecController.I.closeFileIfOpened(sFile);

						#endregion

                        #region Check if file format is supported by converter

                        bool isEncrypted = DictFileMan.IsFileEncrypted(sFile);

                        #endregion

						#region Set up target file

						sFilePath = DirectoryHelper.getDirectory(sFile, true);

						string sExtension = "." + AudioFormatHelper.getFileExtensionByAudioFormat(ActualTargetWaveFormat).ToLower();

                        string extSrc = Path.GetExtension(sFile).ToLower();

                        // Same directory and base name with the new extension, e.g. source
                        // C:\dict\a.ds2 with a DSS target gives C:\dict\a.dss.
                        string targetfile = Path.Combine(sFilePath, Path.GetFileNameWithoutExtension(sFile) + sExtension);

                        // DS2 to DSS is skipped unless the thread parameter allows it; the file
                        // then counts as not converted.
                        if (extSrc == ".ds2" && sExtension == ".dss" && !threadParam.ConvertDS2ToDSS)
                        {
                            continue;
                        }

						// Only a changed extension can point at a different existing file; with
						// the same extension the target is the source itself.
						if (sExtension != extSrc && DirectoryHelper.CommonFastFileExists(targetfile))
						{
							enFileOpDialogResult overwriteRes = displayOverwriteDialog(targetfile , bMultipleFiles);
							if (overwriteRes == enFileOpDialogResult.CANCEL)
							{
								// Cancel ends the whole run; files already converted stay recorded
								// and are cleaned up in finally.
								break;
							}
							else if (overwriteRes == enFileOpDialogResult.NO || overwriteRes == enFileOpDialogResult.NO_ALL)
							{
								continue;
							}
							else
							{
								// Remembered so the existing target is deleted just before
								// converting rather than when the question is answered.
								bOverwriteDlgAppears = true;
							}
						}
	

						#endregion

                        string sSrcFile = sFile;
                        string sSrcFilePath = sFilePath;

                        // These skips come after the overwrite question, so a confirmed overwrite
                        // can still end in a skip that leaves the existing target untouched.
                        if ((RoleInfo.IsTranscriptionist) && (extSrc == ".ds2"))
                            continue;
                        
						if(isEncrypted)
						{
						    continue;
						}

						try
						{
							if (sSrcFile != "")
							{
                                if (bOverwriteDlgAppears && DirectoryHelper.CommonFastFileExists(targetfile))
								{
                                    DictContWrapper.deleteDictation(targetfile);
                                }
                                
								// Convert returns the written file through sTargetFile by ref; an
								// empty name, or one equal to the source, means no separate file
								// was written.
								DictFileMan.Convert(sSrcFile, sSrcFilePath, AudioFormatHelper.enAudioFormat.ecfWAV, ref sTargetFile);
								
								// Compared without case; the source is deleted only when a
								// separate target exists.
								if (sTargetFile.ToLower()!=sSrcFile.ToLower() && sTargetFile != "")
								{
									//succeed
									DictContWrapper.deleteDictation(sSrcFile);
								}
					
							}

						}
						catch (ExSPCAPIError exSPC)
						{
							// The file is recorded as not converted; with several files the user
							// may press Cancel to end the run, otherwise the loop moves on. Other
							// API errors are rethrown to the outer handler, which ends the run.
							if (exSPC.SPCAPIErrorCode==12 /*unsupported conversion target format*/)
							{
								sTargetFile = "";
								if (FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_UNSUPPORTED_CONVERSION_TARGET_FORMAT, 
									Zentevik.GALNENIA.SpeechExec.UICommon.Resources.ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE,
									bMultipleFiles ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK, 
									MessageBoxIcon.Error) == DialogResult.Cancel)
									break;
							}
							else
								throw;
						}
						catch(ExAudioFormatIdentical)
						{
							// A matching format counts as converted to itself, so the file appears
							// in the result and its entry is refreshed, but nothing is deleted.
							sTargetFile = sFile;
						}
						catch
						{
							throw;
						}

						if (bMultipleFiles)
						{
							if (bUpdateProgressWindow)
								threadParam.ProgressCallback.Increment(1);
						}

						// Only files that have a target are recorded in the result map.
						if (sTargetFile != "")
						{
							arrFilesConverted.Add(sFile, sTargetFile);
							fileOpResult.OperationHappened = true;
						}
					}
					catch (ThreadAbortException)
					{
						// Ends the run after this file; finally still publishes results and
						// restores state.
						bAbort = true;
					}
					catch(ExFileExists exFileExists)
					{
						// An existing-file error is only shown; the loop goes on with the next
						// file.
						Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.ErrorHelper.ShowErrorMessage(exFileExists);
					}
					catch( Exception ex )
					{
						// Any other error ends the whole run after the failing file name and the
						// error are logged.
						bAbort = true;
						Trace.LogError(sFile);
						Trace.LogError(ex);
						Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.ErrorHelper.ShowErrorMessage(ex);
					}

					if (bAbort)
					{
						break;
					}
					
					DictFileMan.CanDeleteReadOnlyFiles = can_backup;

					if (bUpdateProgressWindow && !threadParam.ProgressCallback.IsAborting)
					{
						threadParam.ProgressCallback.Increment(1);
					}
					if (fileOpResult.OperationHappened)
					{
						// A source is kept for deletion only when its target differs and it still
						// exists, so sources already deleted after Convert are not deleted twice.
						if (sFile.ToLower() != sTargetFile.ToLower())
						{
                            if (DirectoryHelper.CommonFastFileExists(sFile))
							    arrSrcFilesNonEq.Add(sFile);
						}
						arrTgtFilesNonEq.Add(sTargetFile);
					}
					if (bUpdateProgressWindow && threadParam.ProgressCallback.IsAborting)
					{
						break;
					}
				}
			}
			finally
			{
				// Restores the value seen before the run, whichever path left the loop.
				DictFileMan.CanDeleteReadOnlyFiles = bCanDeleteReadOnlyBefore;
				try
				{
					// Unsubscribes so later DictFileMan conversions do not call into this run's
					// progress window.
					DictFileMan.ConversionProgressEvent -= new ConversionProgressDelegate(onConversionProgressEvent);
				}
				catch {}

				// Published before the cleanup so convertDictations can read the result once its
				// dialog returns.
				threadParam.FilesInOperation = arrFilesConverted;
				
				try
				{
					// Batches the grid changes caused by the deletions and refreshes below.
					if (MainGridController.ActiveGrid != null)
						MainGridController.ActiveGrid.BeginUpdate();
					string[] sSrcFiles = new string[arrSrcFilesNonEq.Count];
					arrSrcFilesNonEq.CopyTo(sSrcFiles, 0);

					// Remaining sources are deleted permanently on this thread, not moved to the
					// recycle bin.
					DeleteHelper.deleteDictations(sSrcFiles, false, false);
					FolderDSManager.I.deleteDictationEntries(arrSrcFilesNonEq);
					FolderDSManager.I.refreshDictationEntries(arrTgtFilesNonEq);
				}
				finally
				{
					if (MainGridController.ActiveGrid != null)
						MainGridController.ActiveGrid.EndUpdate();
					if (bUpdateProgressWindow)
					{
						// Called last, after every cleanup step.
						threadParam.ProgressCallback.End();
					}
				}
			}
		}

		/// <summary>
		/// Copies one file into the user temp folder and converts the copy, so the conversion and
		/// its deletion of the source act on the copy, not on the original. FileSpec stays empty
		/// when the copy or the conversion yields nothing; UserCancelled is set only when the copy
		/// was aborted.
		/// </summary>
		internal static ConvertToTempResult convertToTemp(string sFileSpec, WAVEFORMATEX targetAudioFormat)
		{
			NameValueCollection convResult = null;
			ConvertToTempResult res = new ConvertToTempResult();

            string strUSER_TEMP_PATH = Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.UserSettController.QuickAccess.USER_TEMP_PATH;
			
			FileOpThreadParam fileOpRes =
				DictCopyHelper.copyDictations(	strUSER_TEMP_PATH, 
				new string[] {sFileSpec}, false, true);

			if (!fileOpRes.UserAborted)
			{
				
				if (fileOpRes.FilesInOperation != null && fileOpRes.FilesInOperation.Count > 0)
				{
					// Converts on a new thread without the DS2-to-DSS warning.
					convResult = convertDictations(new string[] {fileOpRes.FilesInOperation[0]}, true, false, targetAudioFormat);
                    
					if (convResult != null && convResult.Count > 0)
					{
						// The value stored for the first key: the converted file, or the copy
						// itself when its format already matched.
						res.FileSpec = convResult[0];
					}
				}
				else
				{
					Zentevik.Speech.Trace.LogError("convertToTemp: Copy to temp failed for: " + sFileSpec);
				}
			}
			else
			{
				res.UserCancelled = true;
				Zentevik.Speech.Trace.LogError("convertToTemp: Copy to temp aborted by user for: " + sFileSpec);
			}

			return res;
		}
		/// <summary>
		/// The shorter overloads supply defaults: warning shown, target from
		/// ConvertTargetWaveFormat, not a DPM download.
		/// </summary>
		internal static NameValueCollection convertDictations(string[] arrFileSpecs, bool bRunInNewThread)
		{
			return convertDictations(arrFileSpecs, bRunInNewThread, true);
		}
		internal static NameValueCollection convertDictations(string[] arrFileSpecs, bool bRunInNewThread, bool bShowWarning)
		{
			return convertDictations(arrFileSpecs, bRunInNewThread, bShowWarning, ConvertTargetWaveFormat);
		}
		internal static NameValueCollection convertDictations(string[] arrFileSpecs, bool bRunInNewThread, bool bShowWarning, WAVEFORMATEX targetAudioFormat)
		{
            return convertDictations(arrFileSpecs, bRunInNewThread, bShowWarning, targetAudioFormat, false);
        }

        /// <summary>
        /// Blocks the caller until the progress window closes, then returns a copy of the
        /// source-to-target pairs, or null when nothing was published or no new thread was
        /// requested.
        /// </summary>
        internal static NameValueCollection convertDictations(string[] arrFileSpecs, bool bRunInNewThread, bool bShowWarning, WAVEFORMATEX targetAudioFormat, bool isDPMDownload)
        {
            if (bRunInNewThread)
            {
                // A fresh object per run in the static field, which the new thread reads through
                // doConvertDictationsInOwnThread; it must be filled before the thread starts.
                m_threadParam = new ConvertFileOpThreadParam();
                m_threadParam.isDPMDownload = isDPMDownload;
                m_threadParam.FileSpecs = arrFileSpecs;

                if (bShowWarning == true)
                {
                    foreach (string file in arrFileSpecs)
                    {
                        // Warns only once, at the first DS2 file, when the target is DSS but not
                        // quality play.
                        if ((Path.GetExtension(file).ToLower() == ".ds2") && (targetAudioFormat.wFormatTag == (ushort)AudioFormatHelper.enAudioFormat.ecfDSS)
                            && (SupportedAudioFormats.isQualityPlay(targetAudioFormat) == false)
                            )
                        {
                            FormManager.MsgBox(Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResIDs.MESSAGE_DS2_TO_DSS_CONVERSION_WARNING,
                                Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    }
                }
                using (FrmProgressWindow dlg = new FrmProgressWindow())
                {
                    dlg.Text = ResManWLStrings.GetString(WLResIDs.PROGRESS_TITLE_CONVERTING);
                    m_threadParam.ProgressCallback = dlg;

                    // Assigned through the setter, so in DSS mode quality play becomes standard
                    // play before the worker reads it.
                    ActualTargetWaveFormat = targetAudioFormat;

                    Thread convertThread = new Thread(new ThreadStart(doConvertDictationsInOwnThread));
                    // A background thread does not keep the process running at exit.
                    convertThread.IsBackground = true;
                    convertThread.Name = "CONVERSION " + DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fffff");
                    convertThread.Priority = ThreadPriority.BelowNormal;
                    convertThread.Start();

                    // Modal: the UI thread waits here while the worker reports into dlg.
                    dlg.ShowDialog(WorklistMainClass.I.MainForm);
                }
                NameValueCollection fileOpResult = null;
                // Note: The thread might not yet be finished executing when the progress dialog
                // has closed down...
                if (m_threadParam.FilesInOperation != null)
                {
                    // Copied so the caller's result survives clearing m_threadParam; if the worker
                    // has not published yet, null is returned.
                    fileOpResult = new NameValueCollection(m_threadParam.FilesInOperation);
                }
                // Cleared so the next run starts from a new parameter object.
                m_threadParam = null;

                return fileOpResult;
            }
            else
            {
                // Without a new thread nothing is converted and null is returned.
                MessageBox.Show("Converting dictations in main thread is not implemented!");
            }
            return null;
        }
		

		/// <summary>
		/// Takes object to fit a thread-start callback; anything that is not a
		/// ConvertFileOpThreadParam raises ExArgument.
		/// </summary>
		static private void doConvertDictationsInThreadPool(object threadParam)
		{
			ConvertFileOpThreadParam conParam = threadParam as ConvertFileOpThreadParam;
			if (conParam == null)
				throw new ExArgument(
					"doConvertDictationsInThreadPool: Thread parameter can not be null!");

			innerConvertDictations(conParam.FileSpecs, conParam);
		}

		/// <summary>
		/// Entry point for the dedicated thread, which starts without a parameter, so it reads the
		/// static field.
		/// </summary>
		static private void doConvertDictationsInOwnThread()
		{
			doConvertDictationsInThreadPool(m_threadParam);
		}
		/// <summary>
		/// Shared by the UI thread and the conversion thread for the current run; null outside a
		/// run.
		/// </summary>
		static private ConvertFileOpThreadParam m_threadParam = null;

		/// <summary>
		/// Shows the target-format chooser preset with the current default and with DSS disabled;
		/// on OK the choice becomes the default for later conversions that take no format. Returns
		/// the dialog result.
		/// </summary>
		internal static DialogResult showChooseTargetConvertFormatDialog()
		{
            using (FrmChooseAudFormatBase frmMain = new FrmChooseAudFormatBase())
			{
                frmMain.Text = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString(Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResIDs.FORM_TITLE_CHOOSE_CONVERT_TARGET_FORMAT);
				frmMain.ConversionMode = true;
				frmMain.setSelectedAudioFormat(ConvertTargetWaveFormat);
				frmMain.DSSEnabled = false;
				DialogResult res = frmMain.ShowDialog(WorklistMainClass.I.MainForm);
				if (res == DialogResult.OK)
				{
					m_ConvertTargetWaveFormat = frmMain.SelectedWaveFormat;
				}
				return res;
			}
		}
	}
	#endregion

	/// <summary>
	/// Result of a conversion into the user's temporary folder
	/// </summary>
	internal class ConvertToTempResult
	{
		/// <summary>
		/// Path of the converted temp file; empty when none was produced.
		/// </summary>
		internal string FileSpec = "";
		/// <summary>
		/// True only when the user aborted the copy to the temp folder.
		/// </summary>
		internal bool UserCancelled = false;

		public ConvertToTempResult()
		{
		}
	}
}
