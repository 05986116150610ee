/*
 * Copies and moves dictations, changes their workflow state, converts their audio, builds
 * property-based target folders and opens the dictation property dialog, all as static helpers
 * that other worklist code calls. A copy or move passes through copyFile, which builds the
 * destination path, and then innerCopyFile. innerCopyFile decides what to do with a name clash: it
 * resolves the clash by itself when the user setting asks for that, applies a remembered "all"
 * choice, or asks the user in a modal dialog. It returns a FileOperationResult whose
 * AlwaysOverwriteExistingDestination the caller passes into the next call of a multi-file
 * operation. The setDictationState overloads all end in one method that changes properties only
 * when exclusive access to the file is granted. The DictFiles struct derives the XML,
 * special-instruction and temporary paths from one dictation path, and two static events are
 * raised around the overwrite dialog.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.IO;			  
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.PlayRec;
using Zentevik.GALNENIA.SpeechExec.SRInterface;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.UICommon.DictationPropertyEditor;
using FileOpDialogs = Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    /// <summary>
    /// This class contains functions to perform action on dictations as
    /// copying or moving files for example. Your may be willing to move
    /// an other class or part of this class to the dictation controller.
    /// </summary>
    internal sealed class WorkflowManager
    {
        #region Class attributes
        static private object m_SyncRoot = new object();
        #endregion Class attributes

        #region EventHandler overwrite dictation dialog

        /// <summary>
        /// Occurs when overwriting- or delete- dictation dialog is opened
        /// </summary>
        internal static event EventHandler OverwriteDictationDialogOpened;
        /// <summary>
        /// Occurs when overwriting- or delete- dictation dialog is closed
        /// </summary>
        internal static event EventHandler OverwriteDictationDialogClosed;

        #endregion EventHandler overwrite dictation dialog

        #region Constructor

        /// <summary>
        /// The constructor is private, so no instance is created from outside and the class is used
        /// through its static members.
        /// </summary>
        private WorkflowManager()
        {
            Trace.LogEnter("WorkflowManager", "WorkflowManager");
        }

        #endregion

        #region copyFile

        /// <summary>
        /// This overload passes false for bAutoDismiss, so an overwrite dialog shown for a clash
        /// stays open until the user answers.
        /// </summary>
        internal static FileOperationResult copyFile( string sSourceDict, string sDestDir,
			                                          bool bPerformDictationEqualityCheck, bool bDeleteSourceFile,
			                                          FileOpDialogs.enFileOpDialogResult AlwaysOverwriteExistingDestination,
			                                          bool bMultipleFiles )
        {
            return copyFile(sSourceDict, sDestDir, bPerformDictationEqualityCheck, bDeleteSourceFile, AlwaysOverwriteExistingDestination, bMultipleFiles, false);
        }

        /// <summary>
        /// The destination keeps the source's file name and only changes folder. For example,
        /// source C:\a\d1.dss and destination folder C:\b give C:\b\d1.dss, which is then handed to
        /// innerCopyFile with every flag unchanged.
        /// </summary>
        internal static FileOperationResult copyFile(string sSourceDict, string sDestDir,
                                                      bool bPerformDictationEqualityCheck, bool bDeleteSourceFile,
                                                      FileOpDialogs.enFileOpDialogResult AlwaysOverwriteExistingDestination,
                                                      bool bMultipleFiles, bool bAutoDismiss)
        {
            Trace.LogEnter("WorkflowManager", "copyFile", "{0}, {1}, {2}, {3}, {4}, {5}", sSourceDict, sDestDir, bPerformDictationEqualityCheck, bDeleteSourceFile, bMultipleFiles, bAutoDismiss);
            var ret = new FileOperationResult(false);

            var fiSource = new FileInfo(sSourceDict);
            var diDest = new DirectoryInfo(sDestDir);

            // A missing source file or a missing destination folder returns the freshly built
            // result untouched. Nothing is copied, no dialog is shown and no exception is raised.
            if (!fiSource.Exists || !diDest.Exists)
                return ret;

            // addMissingBackslash makes sure a separator sits between the folder and the name, so
            // "C:\b" and "C:\b\" both produce "C:\b\d1.dss".
            var fiDest = new FileInfo(DirectoryHelper.addMissingBackslash(diDest.FullName) + fiSource.Name);

            return innerCopyFile(fiSource, fiDest, bPerformDictationEqualityCheck, bDeleteSourceFile, AlwaysOverwriteExistingDestination, bMultipleFiles, bAutoDismiss);
        }

        /// <summary>
        /// checks if two dictations are identical. Compares length, creation time, author.
        /// </summary>
        /// <param name="dictSource">first dictation</param>
        /// <param name="dictDest">second dictation</param>
        /// <returns></returns>
        static private bool checkDictationsIdentical(IDictationProperty dictSource, IDictationProperty dictDest)
        {
            Trace.LogEnter("WorkflowManager", "checkDictationsIdentical");
            // If either side's properties could not be read, the pair counts as different. On the
            // auto-resolve path this sends the copy to a new unique name instead of overwriting.
            if (dictSource == null)
                return false;

            if (dictDest == null)
                return false;

            // All three criteria must hold. The author is compared without regard to case, and the
            // creation times are cut to whole seconds, so 10:00:00.2 and 10:00:00.9 match. The
            // dictation length must be exactly equal.
            return ((dictSource.Author.ToLower() == dictDest.Author.ToLower()) &&
                    (getDictationCreationTimesInSeconds(dictSource.CreationDateTime) == getDictationCreationTimesInSeconds(dictDest.CreationDateTime)) &&
                    (dictSource.DictationLength == dictDest.DictationLength));
        }

        /// <summary>
        /// Checks if two dictations are equal based on content
        /// </summary>
        /// <param name="fileSource"></param>
        /// <param name="fileDest"></param>
        /// <returns></returns>
		static private bool checkDictationsIdenticalByContent(string fileSource, string fileDest)
		{
			// innerCopyFile joins this check to checkDictationsIdentical with &&, so the content
			// comparison runs only for pairs whose author, creation second and length already
			// match.
			return DirectoryHelper.fileCompareByContent(fileSource, fileDest, true);
		}

		/// <summary>
        /// returns a string with information about a dictation to be used in an overwriting dialog
        /// </summary>
        /// <param name="sFullFileName"></param>
        /// <param name="dictPropInfo"></param>
        /// <returns></returns>
        static private string getDictationOverwriteDlgInfo(string sFullFileName, IDictationProperty dictPropInfo)
        {
            Trace.LogEnter("WorkflowManager", "getDictationOverwriteDlgInfo", "{0}", sFullFileName);
            // The text begins with the localized file-name label and the full path. Only this line
            // is returned when no properties object is given.
            string sRet = ResManWLStrings.GetString(WLResIDs.DBCOL_NAME_WL_FILENAME) + ": " + sFullFileName;

            if (dictPropInfo != null)
            {
				// Author, state and last modification are added as "label: value" lines separated
				// by \n. An empty modification date gives an empty value instead of a formatted
				// date. The caller places this text in the overwrite dialog message.
				sRet += "\n" +
				DictContWrapper.AuthorDisplayText + ": " + String.Format(dictPropInfo.Author) + "\n" +
					DictContWrapper.StateDisplayText + ": " + DictContWrapper.getEnumText("Status", (int)dictPropInfo.State) + "\n" +
					DictContWrapper.LastModifiedTimeDisplayText + ": " + (DateHelper.isEmptyDate(dictPropInfo.LastModificationDateTime) ? "" :
					DateHelper.dateTimeToDisplayedDateTimeString(dictPropInfo.LastModificationDateTime));
            }

            return sRet;
        }

        /// <summary>
        /// returns the (truncated) seconds of a DateTime (means no 100s of nanoseconds)
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private static long getDictationCreationTimesInSeconds(DateTime date)
        {
            Trace.LogEnter("WorkflowManager", "getDictationCreationTimesInSeconds", "{0}", date);
            // One tick is 100 ns, so there are 10,000,000 ticks per second, and integer division
            // drops the fraction. For example, 15,000,000 ticks (1.5 s) gives 1.
            return (date.Ticks / 10000000);
        }


        /// <summary>
        /// Copies or Moves a dictation.
        /// Please note: Before a dictation is moved, the destination is always checked for
        /// a dictation existing using the same name. A dialog will allow you to cancel
        /// the operation, or overwrite the destination with the source using two-levels
        /// of granularity. The first level is "all files" - note this does NOT mean a
        /// user won't get queried about a certain operation; the dialog will give three
        /// choices: overwrite one - overwrite all - don't overwrite.
        /// </summary>
        /// <param name="fiSource">Source file</param>
        /// <param name="fiDest">Destination path</param>
        /// <param name="bPerformDictationEqualityCheck">if set to true destination will be checked for equal dictations</param>
        /// <param name="bDeleteSourceFile">if set to true the source will be removed after the copy process</param>
        /// <returns>Result of the operation</returns>
        static private FileOperationResult innerCopyFile(FileInfo fiSource, FileInfo fiDest,
			                                               bool bPerformDictationEqualityCheck,
			                                               bool bDeleteSourceFile,
			                                               FileOpDialogs.enFileOpDialogResult AlwaysOverwriteExistingDestination,
			                                               bool bMultipleFiles, bool bAutoDismiss)
        {    
            // Entered only through copyFile. There fiDest is the source name in the destination
            // folder, so the name comparison below reduces to a check that the destination exists.
            Trace.LogEnter("WorkflowManager", "innerCopyFile", "{0}, {1}, {2}",
                bPerformDictationEqualityCheck, bDeleteSourceFile, bMultipleFiles);

            // True only when a file of the same name is already at the destination. Every dialog
            // and auto-resolve decision in this method depends on it.
            bool bOtherDictFileExists = false;
            // The source dictation; fiSource may be swapped to its XML file below.
            string sSourceDictation = fiSource.FullName;
			var ret = new FileOperationResult(false);
			// The caller's remembered choice is returned unchanged unless a dialog replaces it.
			// This is how YES_ALL or NO_ALL carries from one file to the next in a multi-file
			// loop.
			ret.AlwaysOverwriteExistingDestination = AlwaysOverwriteExistingDestination;

            // variable fiDestVar holds the actual destination; fiDest keeps the requested one
            var fiDestVar = new FileInfo(fiDest.FullName);

            // If source and destination are the same path (case-insensitive), nothing is copied or
            // deleted, and the result comes back with no operation recorded.
            if (fiSource.FullName.ToLower() == fiDest.FullName.ToLower())
                return ret; // no action

            // A clash needs both the same file name (case-insensitive) and an existing
            // destination. Without a clash the copy goes ahead with no question asked.
            bOtherDictFileExists = fiSource.Name.ToLower() == fiDest.Name.ToLower() && fiDest.Exists;

            // bDoCopy decides whether anything is written at all. bOtherWins selects a plain file
            // copy of the XML sidecar instead of a full dictation copy.
            bool bDoCopy = false;
            bool bOtherWins = false;
            if (bOtherDictFileExists)
            {
                // Either properties object may be null. getDictationOverwriteDlgInfo then shows
                // only the file name, and checkDictationsIdentical reports them as different.
                IDictationProperty dictProp1 = DictContWrapper.getDictationPropertyObject(fiSource.FullName);
                IDictationProperty dictProp2 = DictContWrapper.getDictationPropertyObject(fiDest.FullName);
                string sFile1Info = getDictationOverwriteDlgInfo(fiSource.FullName, dictProp1);
                string sFile2Info = getDictationOverwriteDlgInfo(fiDest.FullName, dictProp2);

                bool bDictationsIdentical = false;

                // With auto-resolve on, no dialog appears. The copy goes ahead by default and is
                // only held back when identical dictations already have an equal or newer XML at
                // the destination.
                if (UserSettController.QuickAccess.WL_AutoResolveFilenameConflicts)
                {
                    // autoresolve a little smarter than the users to make the end user experience better.

                    bDoCopy = true;

                    // Identical by properties and content leads to the XML-only refresh, or to no
                    // copy at all. If the source has no XML file, neither branch applies, and the
                    // destination dictation is replaced by the source as in a normal overwrite.
                    bDictationsIdentical = checkDictationsIdentical(dictProp1, dictProp2) &&
                        checkDictationsIdenticalByContent(fiSource.FullName, fiDest.FullName);

                    // When the dictations differ, the source goes beside the existing file under a
                    // numbered name instead of replacing it.
                    if (!bDictationsIdentical)
                    {
                        // Create a new unique filename.
                        var sUniqueFilename = "";
                        // The path without extension and the extension (with its dot, as the flag
                        // asks) are kept apart, so the counter can go between them.
                        var sPath = DirectoryHelper.getFullFileNameWithoutExtension(fiDest.FullName);
                        var sExtension = DirectoryHelper.getFileExtension(fiDest.FullName, true);

                        // Counters run from 2 to 9999, and the first free name is used. If all of
                        // them exist, fiDestVar keeps the requested destination, and the copy
                        // below replaces the existing file.
                        for (int i = 2; i < 10000; ++i)
                        {
                            // The counter is padded to four digits. For a destination C:\b\d1.dss
                            // and counter 2, the candidate is C:\b\d1_0002.dss.
                            sUniqueFilename = sPath + "_" + WorkflowManager.generatePaddedCounterString(4, i) + sExtension;
                            if (!DirectoryHelper.CommonFastFileExists(sUniqueFilename))
                            {
                                // Only fiDestVar changes. fiDest keeps the requested path for the
                                // later list refresh and for the source-name comparison above.
                                fiDestVar = new FileInfo(sUniqueFilename);
                                break;
                            }
                        }
                    }
                    else if (DirectoryHelper.CommonFastFileExists(dictProp1.XMLFileName))
                    {
                        // if the dictations are identitcal in content, we should check if the XML file of the source 
                        // is newer than that of the destination. If it's newer we copy the XML file over the 
                        // destination's one, otherwise the destination stays as it is.

                        FileInfo xmlSource = new FileInfo(dictProp1.XMLFileName);

                        // Both XML files exist, so the one written last decides. Nothing is done
                        // to the audio file in this case, because the content is identical.
                        if (DirectoryHelper.CommonFastFileExists(dictProp2.XMLFileName))
                        {
                            FileInfo xmlDest = new FileInfo(dictProp2.XMLFileName);

                            // Only a strictly newer source XML is copied. When the write times are
                            // equal or the destination's is newer, the destination stays as it is.
                            if (xmlSource.LastWriteTime > xmlDest.LastWriteTime)
                            {
                                // fiSource now points at the XML file instead of the dictation.
                                // This is why the dictation path was saved earlier for the source
                                // deletion on a move.
                                fiSource = xmlSource;
                                fiDestVar = xmlDest;
                                bOtherWins = true;
                            }
                            else
                            {
                                // else leave the destination in place.
                                bDoCopy = false;
                            }
                        }
                        else
                        {
                            // The destination has no XML, so the source XML is copied next to the
                            // destination dictation under its dictation file name plus ".xml".
                            fiSource = xmlSource;
                            fiDestVar = new FileInfo(dictProp2.DictationFileName + ".xml");
                            bOtherWins = true;
                        }
                    }
                }
                else if ((AlwaysOverwriteExistingDestination != FileOpDialogs.enFileOpDialogResult.NO_ALL) &&
                    (AlwaysOverwriteExistingDestination != FileOpDialogs.enFileOpDialogResult.YES_ALL))
                {
                    // The dialog is shown only when no "all" choice is remembered yet. The CANCEL
                    // default stays in place if showing the form throws before a result is read.
                    FileOpDialogs.enFileOpDialogResult dialogResult = FileOpDialogs.enFileOpDialogResult.CANCEL;
                    // The form is created through the worklist main window, and it is shown
                    // modally through the main form further down.
                    FileOpDialogs.FrmFileOpDlgBase formToShow = FormManager.I.WLMain.createFileOpDlgFormInWLThread();
                    try
                    {
                        // With auto-dismiss requested, the dialog's AutoDismissTime is set to 5.
                        // The dialog's own behaviour at that time is not part of this method.
                        if (bAutoDismiss) formToShow.AutoDismissTime = 5;

                        formToShow.Text = ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_OVERWRITE_DICT_GENERIC);
                        // The destination's information is passed first and the source's second,
                        // matching the order of the placeholders in the resource string "overwrite
                        // X with Y".
                        formToShow.DialogMessageText = String.Format(ResManWLStrings.GetString(WLResIDs.MESSAGE_CONFIRM_OVERWRITE_DICT_X_WITH_DICT_Y), sFile2Info + "\n", sFile1Info + "\n");
                        // The "all" buttons and Cancel are made visible only for multi-file
                        // operations, where a remembered answer or an abort of the batch has
                        // meaning.
                        formToShow.YesNoAllButtonsVisible = bMultipleFiles;
                        formToShow.CancelButtonVisible = bMultipleFiles;

                        try
                        {
                            // The opened event fires before the modal show. The closed event sits
                            // in a finally block, so listeners get the closed notice even if
                            // showing the form throws.
                            fireOverwriteDictationDialogOpenedEvent();
                            WorklistMainClass.I.NormalMainForm.showModalFormInWLThread(formToShow);
                        }
                        finally
                        {
                            fireOverwriteDictationDialogClosedEvent();
                        }

                        dialogResult = formToShow.FileOpDialogResult;
                        // Only YES and YES_ALL lead to a copy. NO, NO_ALL, CANCEL and any other
                        // result leave the destination untouched.
                        bDoCopy = ((dialogResult == enFileOpDialogResult.YES) || (dialogResult == enFileOpDialogResult.YES_ALL));
                        // The user's answer replaces the incoming choice in the result. An answer
                        // of YES_ALL or NO_ALL therefore skips the dialog on the caller's next
                        // call.
                        ret.AlwaysOverwriteExistingDestination = dialogResult;
                        // A Cancel answer is reported separately from a plain "no", so the caller
                        // can tell an abort from a skipped file.
                        ret.UserAborted = (dialogResult == FileOpDialogs.enFileOpDialogResult.CANCEL);
                    }
                    finally
                    {
                        // The form is disposed in finally, so it is released even when reading the
                        // result or raising the events throws.
                        if (formToShow != null) formToShow.Dispose();
                    }
                }
                else
                {
                    // This branch is reached only with NO_ALL or YES_ALL remembered, so in
                    // practice only YES_ALL leads to a copy here.
                    bDoCopy = (AlwaysOverwriteExistingDestination == FileOpDialogs.enFileOpDialogResult.YES) ||
						(AlwaysOverwriteExistingDestination == FileOpDialogs.enFileOpDialogResult.YES_ALL);
                }
            }
            else
                bDoCopy = true; // destination no existing; simply copy or move

            if (bDoCopy)
            {
                try
                {
					// This guards the cases where a new name or the XML swap leaves source and
					// destination on the same path. Copying a file onto itself is skipped, and no
					// operation is recorded.
					if (fiSource.FullName.ToLower() != fiDestVar.FullName.ToLower())
					{
						// For the XML-only refresh, a plain file copy replaces the destination's
						// XML. The list entry of the requested dictation path is then refreshed,
						// not the entry of the XML path.
						if (bOtherWins)
						{
							DirectoryHelper.copyFile(fiSource.FullName, fiDestVar.FullName);
							FolderDSManager.I.refreshDictationEntry(fiDest.FullName);
						}
						else
						{
							// The existing destination is deleted first so the dictation copy can
							// take its name. Errors are ignored, for example when a new unique
							// name was chosen and nothing exists there yet.
							try
							{
								DictContWrapper.deleteDictation(fiDestVar.FullName);
							}
							catch {}

							// The dictation copy gets the name of fiDestVar, which is either the
							// requested path or the numbered unique path.
							DictContWrapper.copyDictationWithNewName(fiSource.FullName, fiDestVar.FullName);

						}

						// On a move, the original dictation is removed only after the copy
						// succeeded. An exception from the copy skips this step through the outer
						// catch.
						if (bDeleteSourceFile)
						{
							try
							{
								// The saved dictation path is used because fiSource may now point
								// at the XML file. A failed delete is ignored and does not mark
								// the result as failed.
								DictContWrapper.deleteDictation(sSourceDictation);
							}
							catch {}
						}

                        // The actual destination is returned, which may be a numbered path or the
                        // XML file rather than the requested one.
                        ret.DestinationFileInfo = fiDestVar;	// returned value only used for move action
						ret.OperationHappened = true;
					}
                }
                catch (Exception ex)
                {
                    // Any exception from copying is recorded in the result and logged instead of
                    // being rethrown. OperationHappened stays unset when the copy itself threw.
                    ret.ErrorHappened = true;
                    ret.LastException = ex;
                    Trace.LogError(ex);
                }
            }

            // The result is returned on every path. Without a clash, without an accepted
            // overwrite, or after an error, it still carries the current "all" choice for the next
            // call.
            return ret;
        }

		/// <summary>
		/// The event is raised with a null sender. The null check covers the case where no listener
		/// is attached and the event field is null.
		/// </summary>
		static private void fireOverwriteDictationDialogOpenedEvent()
		{
			if (OverwriteDictationDialogOpened != null)
				OverwriteDictationDialogOpened(null, EventArgs.Empty);
		}

		/// <summary>
		/// This event is raised from a finally block in innerCopyFile, so it fires once for every
		/// dialog that was opened, including when showing the dialog threw.
		/// </summary>
		static private void fireOverwriteDictationDialogClosedEvent()
		{
			if (OverwriteDictationDialogClosed != null)
				OverwriteDictationDialogClosed(null, EventArgs.Empty);
		}

		#endregion copyFile

        #region isDictationEncrypted


        /// <summary>
        /// Unlike most checks here, this one throws ExInternalError when the properties cannot be
        /// read, instead of returning false.
        /// </summary>
        internal static bool isDictationEncrypted(string sDictFileSpec)
        {
            Trace.LogEnter("WorkflowManager", "isDictationEncrypted", "{0}", sDictFileSpec);
            IDictationProperty dict = DictContWrapper.getDictationPropertyObject(sDictFileSpec);
            
            if (dict == null)
            {
                throw new ExInternalError("Cannot get dictation properties!");
            }
            
            return dict.Encrypted;
        }

        #endregion isDictationEncrypted

        #region convertExistingDictation
        /// <summary>
        /// Converts an existing dictation into the given audio format before it is used, with
        /// the progress window of ConvertHelper. The original is replaced by the converted file;
        /// when its name changed (other extension), dictFiles is set to the new file. A dictation
        /// already in that format counts as converted.
        /// </summary>
        /// <returns>false when the conversion failed or was cancelled</returns>
        internal static bool convertExistingDictation(WAVEFORMATEX targetAudioFormat, ref DictFiles dictFiles)
        {
            // dictFiles is passed by ref because it is replaced whenever the conversion produces a
            // file at a different path.
            Trace.LogEnter("WorkflowManager", "convertExistingDictation", "{0}", dictFiles.OrigDictFileSpec);

            string sSource = dictFiles.OrigDictFileSpec;
            System.Collections.Specialized.NameValueCollection result =
                ConvertHelper.convertDictations(new string[] { sSource }, true, true, targetAudioFormat);

            // The result maps each converted source to its target; no entry means failed or
            // cancelled.
            string[] arrTargets = result == null ? null : result.GetValues(sSource);
            // A null collection, no entry for the source, or an empty first target all count as a
            // failed or cancelled conversion.
            if (arrTargets == null || arrTargets.Length == 0 || arrTargets[0] == null || arrTargets[0] == "")
            {
                return false;
            }
            // The paths are compared case-insensitively, so a target that differs from the source
            // only in letter case keeps the existing dictFiles.
            if (arrTargets[0].ToLower() != sSource.ToLower())
            {
                // The new DictFiles is built without a temporary folder, so its temporary paths
                // are empty strings. Any temporary paths the caller's struct held are dropped.
                dictFiles = new DictFiles(arrTargets[0]);
            }
            return true;
        }
        #endregion convertExistingDictation

        #region isDictationReadOnly
        ///<summary>
        /// Returns true if the dictation is read-only.
        ///</summary>
        ///<returns></returns>
        internal static bool isDictationReadOnly(string sDictFileSpec)
        {
            Trace.LogEnter("WorkflowManager", "isDictationReadOnly", "{0}", sDictFileSpec);
            // The read-only decision is left entirely to the dictation file manager of the
            // controller wrapper.
            return DictContWrapper.DictFileMan.IsDictationReadOnly(sDictFileSpec);
        }
        #endregion isDictationReadOnly
        #region getAndCreatePropertyBasedSubFolder
        /// <summary>
        /// Each configured property ID adds one folder level named after the dictation's value, in
        /// the configured order. For example, IDs for department and worktype with the values
        /// "Cardiology" and "Letter" turn base\ into base\Cardiology\Letter\.
        /// </summary>
        internal static string getAndCreatePropertyBasedSubFolder(string sBaseFolder, IDictationProperty dict)
        {
            string[] arsPropertyIDs = UserSettController.QuickAccess.Rules_CreateFinishSubfolderByDictPropertyIDs;
            // If the dictation is null or the feature is switched off, the base folder is returned
            // exactly as given, without an added backslash.
            if (dict == null || !UserSettController.QuickAccess.Rules_CreateFinishSubfolderByDictPropertyEnabled)
            {
                return sBaseFolder;
            }

            foreach (string sPropertyID in arsPropertyIDs)
            {
                // IDs that are no longer known to the dictation controller are skipped, so a stale
                // setting does not stop the remaining levels.
                if (DictContWrapper.isExistingDictPropertyID(sPropertyID))
                {
                    string path = getPropertyBasedSubFolderPath(sBaseFolder, dict, sPropertyID);

                     // The backslash is added only when a level was really added. This keeps the
                     // next level's Path.Combine and the final result consistent.
                     if (path != sBaseFolder) // it's only relevant then. because if we stay in the base folder, we don't have changed anything.
                    {
                        sBaseFolder = DirectoryHelper.addMissingBackslash(path);
                    }
                }
            }
            
            return sBaseFolder;
        }

        /// <summary>
        /// Returns the base folder unchanged whenever the value cannot be read or the subfolder is
        /// not writable. The caller treats that as "no level added".
        /// </summary>
        private static string getPropertyBasedSubFolderPath(string sBaseFolder, IDictationProperty dict, string sPropertyID)
        {
            string sNewSubFolder = "";
            object oPropValue = null;
            string sPropValue = "";

            try
            {
                // Any exception while reading the property or its type information ends in the
                // catch, which returns the base folder.
                dict.GetCustomProperty(sPropertyID, ref oPropValue);

                if (oPropValue != null)
                {
                    // The folder name comes from the text the user sees rather than the raw value:
                    // enum text for enums, and ToString for all other types.
                    switch (DictContWrapper.getDictationPropertyInfoObject(sPropertyID).Type)
                    {
                        case enBasicTypes.Enum:
                            sPropValue = DictContWrapper.getEnumText(sPropertyID, (int)oPropValue);
                            break;
                        case enBasicTypes.MultiEnumFlags:
                            string[] arsPropValues = DictContWrapper.getMultiEnumTextArray(sPropertyID, oPropValue.ToString());
                            // Only the text of the first selected flag is used. When no flag text
                            // exists, the value stays empty.
                            if (arsPropValues.Length > 0 && arsPropValues[0] != null && arsPropValues[0] != "") sPropValue = arsPropValues[0];
                            break;
                        default:
                            sPropValue = oPropValue.ToString();
                            break;
                    }
                }
            }
            catch
            {
                return sBaseFolder;
            }

            // The value is cleaned for use in a file name. If the cleaned value is empty,
            // Path.Combine returns the base folder itself, which the caller treats as no change.
            sPropValue = StringHelper.cleanFileNameString(sPropValue);

            sNewSubFolder = Path.Combine(sBaseFolder, sPropValue);

            bool bSubDirExisting = DirectoryHelper.directoryExists(sNewSubFolder);
            // Writability is checked on the subfolder path, whether or not it exists yet.
            bool bDestIsWritable = DirectoryHelper.directoryWritable(sNewSubFolder);

            if (!bDestIsWritable)
            {
                // otherwise conflicts between identical file names could not be resolved.
                return sBaseFolder;
            }

            // The tree nodes refreshed are those of configured physical folders whose path equals
            // the base folder, since that is where the new subfolder appears.
            if (!bSubDirExisting)
            {
                // body of if-clause is only to shortly update the folder tree after a new folder 
                // creation. folder-structure does not work otherwise properly.               
                FolderItem[] folderItems = UserSettController.I.getFolderItems();

                foreach (FolderItem subFolderItem in folderItems)
                {
                    PhysFolderNode tmpPhysFolderNode = FolderTreeController.getNode(subFolderItem.ID) as PhysFolderNode;

                    if (tmpPhysFolderNode != null && DirectoryHelper.dirCompareByPath(tmpPhysFolderNode.FolderPath, sBaseFolder))
                    {
                        tmpPhysFolderNode.refreshInfo();
                    }
                }
            }

            return sNewSubFolder;
        }
        #endregion getAndCreatePropertyBasedSubFolder
        #region isStateInFinish
        ///<summary>
        /// test for the dictation state 
        ///</summary>
        static private bool isStateInFinish(enDictationState state)
        {
            // Counts both the author's and the transcriptionist's finished states.
            Trace.LogEnter("WorkflowManager", "isStateInFinish");
            return ((state == enDictationState.Author_Finished) ||
                    (state == enDictationState.Transcriptionist_Finished)
                   );
        }
        #endregion isStateInFinish
        #region isStateInProgress
        ///<summary>
        /// test for the dictation state 
        ///</summary>
        internal static bool isStateInProgress(enDictationState state)
        {
            Trace.LogEnter("WorkflowManager", "isStateInProgress");
            // Counts both the author's and the transcriptionist's in-progress states.
            return ((state == enDictationState.Author_InProgress) ||
                    (state == enDictationState.Transcriptionist_InProgress));
        }
        #endregion isStateInProgress
        #region isStateInSuspended
        ///<summary>
        /// test for the dictation state 
        ///</summary>
        internal static bool isStateInSuspended(enDictationState state)
        {
            Trace.LogEnter("WorkflowManager", "isStateInSuspended");
            // Counts both the author's and the transcriptionist's suspended states.
            return ((state == enDictationState.Author_Suspended) ||
                    (state == enDictationState.Transcriptionist_Suspended));
        }
        #endregion isStateInSuspended
        #region isDictationProcessable
        ///<summary>
        /// test for the dictation state 
        ///</summary>
        internal static bool isDictationProcessable(string dictFileName, enDictationState dictState, bool lockedInDataRow)
        {
            Trace.LogEnter("WorkflowManager", "isDictationProcessable");
            // A row locked in the data source blocks processing before the file name or the state
            // is looked at.
            if (lockedInDataRow)
            {
                return false;
            }
            if (dictFileName == null || dictFileName == "")
            {
                return false;
            }

            // The Hashtable serves as a set of allowed states; the values are unused. Authors may
            // take Author_Suspended, Author_Finished and Transcriptionist_Finished.
            // Transcriptionists may take Author_Finished, Transcriptionist_Suspended and
            // Transcriptionist_Finished. A user who is neither gets false, and when both role
            // flags are set, the author branch wins.
            Hashtable statesToCheck = new Hashtable(3);
            if (RoleInfo.IsAuthor)
            {
                statesToCheck.Add(enDictationState.Author_Suspended, null);
                statesToCheck.Add(enDictationState.Author_Finished, null);
            }
            else if (RoleInfo.IsTranscriptionist)
            {
                statesToCheck.Add(enDictationState.Author_Finished, null);
                statesToCheck.Add(enDictationState.Transcriptionist_Suspended, null);
            }
            else
            {
                return false;
            }
            statesToCheck.Add(enDictationState.Transcriptionist_Finished, null);
            // Boxed enum keys match by value. A transcriptionist with a dictation in
            // Author_InProgress gets false here, for example.
            if (!statesToCheck.ContainsKey(dictState))
            {
                return false;
            }

            return true;
        }
        #endregion isDictationProcessable
        #region isDictationProcessable
        ///<summary>
        /// test for the dictation state 
        ///</summary>
        internal static bool isDictationProcessable(IDictationProperty _dict)
        {
            // This overload checks the live dictation: it must not be null, the file must be
            // accessible, the state must be allowed for the role, and the dictation must not be
            // locked.
            Trace.LogEnter("WorkflowManager", "isDictationProcessable");
            if (_dict == null)
            {
                return false;
            }
            if (!DictContWrapper.DictFileMan.CanAccess(_dict.DictationFileName))
            {
                return false;
            }
            // The allowed states per role are the same as in the overload that takes a file name
            // and a state.
            Hashtable statesToCheck = new Hashtable(3);
            if (RoleInfo.IsAuthor)
            {
                statesToCheck.Add(enDictationState.Author_Suspended, null);
                statesToCheck.Add(enDictationState.Author_Finished, null);
            }
            else if (RoleInfo.IsTranscriptionist)
            {
                statesToCheck.Add(enDictationState.Author_Finished, null);
                statesToCheck.Add(enDictationState.Transcriptionist_Suspended, null);
            }
            else
            {
                return false;
            }
            statesToCheck.Add(enDictationState.Transcriptionist_Finished, null);
            if (!statesToCheck.ContainsKey(_dict.State))
            {
                return false;
            }
            // The lock is checked last, so a locked dictation is refused even when its state is
            // allowed.
            if (_dict.Locked)
            {
                return false;
            }
            return true;
        }
        #endregion isDictationProcessable
        #region isDictationProcessable
        ///<summary>
        /// test for the dictation state 
        ///</summary>
        internal static bool isDictationProcessable(string sDictFileSpec, out IDictationProperty dictPropObj)
        {
            // The out value is null when the file cannot be accessed. Otherwise it holds the
            // loaded properties even when the dictation turns out not to be processable, so the
            // caller can reuse them.
            Trace.LogEnter("WorkflowManager", "isDictationProcessable", "{0}", sDictFileSpec);
            if (!DictContWrapper.DictFileMan.CanAccess(sDictFileSpec))
            {
                dictPropObj = null;
                return false;
            }
            IDictationProperty dict = DictContWrapper.getDictationPropertyObject(sDictFileSpec);
            dictPropObj = dict;
            // If loading the properties returned null, the overload returns false.
            return isDictationProcessable(dict);
        }
        #endregion isDictationProcessable
        #region setDictationState
        /// <summary>
        /// Reports the state and last user name that were in place before setDictationState changed
        /// them.
        /// </summary>
        internal class SetDictationStateReturnValue
        {
			/// <summary>
			/// -1 cast to the enum marks "unknown". A result still carrying it means no state was
			/// changed.
			/// </summary>
			internal enDictationState OldDictationState = unchecked((enDictationState)(-1));
            /// <summary>
            /// Null means no previous user name was read, which is the case whenever nothing was
            /// changed.
            /// </summary>
            internal string OldLastUserName = null;
        }
        /// <summary>
        /// Sets the dictation status. Nothing happens if file is not existing.
        /// <br/><br/>
        /// Note: This function doesn't throw exceptions. If you need
        /// exceptions thrown, use the overloaded function.
        /// </summary>
        /// <param name="sDictFileSpec">spec to the dict file; please note that xml files are
        /// handled automatically - own extended properties are handled separately here
        /// from the dictation properties.</param>
        /// <param name="newState">new state of the dictation</param>
        /// <returns>old state of the dictation</returns>
        static private SetDictationStateReturnValue setDictationState(string sDictFileSpec, enDictationState newState, string sLastUserName, bool bResetDictPos)
        {
            // bThrowExceptions is false, so a missing file or a failed access check gives a
            // default result instead of an exception.
            Trace.LogEnter("WorkflowManager", "setDictationState", "{0}, {1}", sDictFileSpec, sLastUserName);
            return setDictationState(sDictFileSpec, newState, false, sLastUserName, bResetDictPos);
        }
        /// <summary>
        /// Sets the dictation status.
        /// <br/><br/>
        /// Please note: DictationOpen* will be thrown if the user has no access ATM.
        /// <br/><br/>
        /// Note: This function throws exceptions if you pass true in the parameter
        /// bThrowExceptions. 
        /// </summary>
        /// <param name="sDictFileSpec">spec to the dict file; please note that xml files are
        /// handled automatically - own extended properties are handled separately here
        /// from the dictation properties.</param>
        /// <param name="newState">new state of the dictation</param>
        /// <returns>old state of the dictation</returns>
        internal static SetDictationStateReturnValue setDictationState(string sDictFileSpec, enDictationState newState, bool bThrowExceptions, 
            string sLastUserName, bool bResetDictPos)
        {
            Trace.LogEnter("WorkflowManager", "setDictationState", "{0}, {1}, {2}", sDictFileSpec, bThrowExceptions, sLastUserName);
            // A null properties object makes the main overload load the properties from the file
            // itself.
            return setDictationState(sDictFileSpec, null, newState, bThrowExceptions, sLastUserName, bResetDictPos);
        }

        /// <summary>
        /// Sets the dictation status.
        /// <br/><br/>
        /// Please note: DictationOpen* will be thrown if the user has no access ATM.
        /// <br/><br/>
        /// Note: This function throws exceptions if you pass true in the parameter
        /// bThrowExceptions. 
        /// </summary>
        /// <param name="sDictFileSpec">spec to the dict file; please note that xml files are
        /// handled automatically - own extended properties are handled separately here
        /// from the dictation properties.</param>
        /// <param name="newState">new state of the dictation</param>
        /// <returns>old state of the dictation</returns>
        internal static SetDictationStateReturnValue setDictationState(string sDictFileSpec, IDictationProperty sourceDictPropObj, enDictationState newState, bool bThrowExceptions, 
            string sLastUserName, bool bResetDictPos)
        {
            Trace.LogEnter("WorkflowManager", "setDictationState", "{0}, {1}, {2}", sDictFileSpec, bThrowExceptions, sLastUserName);
            bool bCanAccessExclusively = false;
			// The unknown marker cannot be stored as a state. The call is logged and returns a
			// default result.
			if (newState == unchecked((enDictationState)(-1)))
            {
                Trace.LogError("WorkflowManager.setDictationState: Dictation state cannot be set to UNKNOWN: " + sDictFileSpec);
                return new SetDictationStateReturnValue();
            }
            // The file must exist. Otherwise ExFileNotFound is thrown, or a default result is
            // returned, depending on bThrowExceptions.
            if (DirectoryHelper.CommonFastFileExists(sDictFileSpec))
            {
                try
                {
                    // If the access check throws, "throw;" rethrows it with its stack, or the
                    // error is logged and bCanAccessExclusively stays false.
                    DictContWrapper.DictFileMan.CanAccessExclusively(ref bCanAccessExclusively, sDictFileSpec);
                }
                catch (Exception ex)
                {
                    if (bThrowExceptions)
                    {
                        throw;
                    }
                    Trace.LogError(ex);
                }
            }
            else
            {
                if (bThrowExceptions)
                {
                    throw new ExFileNotFound(sDictFileSpec, sDictFileSpec);
                }
                else
                {
                    return new SetDictationStateReturnValue();
                }
            }
            SetDictationStateReturnValue ret = new SetDictationStateReturnValue();

            // Without exclusive access, no property is touched and the result keeps its unknown
            // defaults.
            if (bCanAccessExclusively)
            {
                IDictationProperty dict;
                // A properties object from the caller is changed and saved directly, so it also
                // carries any other changes the caller made to it.
                if (sourceDictPropObj == null)
                {
                    dict = DictContWrapper.getDictationPropertyObject(sDictFileSpec);
                }
                else
                {
                    dict = sourceDictPropObj;
                }
                // The old values are captured before anything is changed, so the result shows what
                // was replaced.
                ret.OldDictationState = dict.State;
                ret.OldLastUserName = dict.LastUserName;
                dict.State = newState;
                // The recording and transcription positions both go back to the start.
                if (bResetDictPos)
                {
                    dict.DictationPosition = 0;
                    dict.TranscriptionPosition = 0;
                }
                // Null leaves the last user name as it is; any other string, including an empty
                // one, replaces it.
                if (sLastUserName != null)
                {
                    dict.LastUserName = sLastUserName;
                }
                try
                {
                    // A failed save is logged and reported to the user in a dialog. It is not
                    // rethrown, even when bThrowExceptions is true, and ret still holds the old
                    // values.
                    dict.SaveDictationProperties();
                }
                catch (Exception _ex)
                {
                    Trace.LogError(_ex);
                    displayDictStateSettingIsDeniedDialog();
                }
            }
            return ret;
        }
        #endregion setDictationState

        #region updateXMLFromSoundFile

        /// <summary>
        /// Refreshes a dictation's XML from its audio file. It then optionally records the file's
        /// creation time and stores the stop position of a play or record session.
        /// </summary>
        static private void updateXMLFromSoundFile(string sXMLFile, string sAudioFile,
                                                   bool bSetCreationTime,
                                                   PlayRecResult playRecResult)
        {
            Trace.LogEnter("WorkflowManager", "updateXMLFromSoundFile", "{0}, {1}, {2}", sXMLFile, sAudioFile, bSetCreationTime);
            
            Trace.Log("updateXMLFromSoundFile: update XML with new soundfile info");
            var bXMLFileFound = DirectoryHelper.CommonFastFileExists(sXMLFile);
            
			if (bXMLFileFound)
			{
				// A read-only XML is logged and skipped. A failed update is also only logged, so
				// the property steps below still run.
				if (DirectoryHelper.isFileReadOnly(sXMLFile))
				{
					Trace.LogError("updateXMLFromSoundFile: Unable to update read-only file " + sXMLFile);
				}
				else
				{
				    try
				    {
						DictContWrapper.DictFileMan.UpdateDictationPropertiesWithSoundfileInformation(sXMLFile, sAudioFile);
					}
					catch (Exception ex)
					{
						Trace.LogError("updateXMLFromSoundFile: Unable to update from audio file " + sAudioFile);
						Trace.LogError(ex.Message);
					}
				}
			}
			else
			{
				Trace.Log("updateXMLFromSoundFile: XML file doesn't exist");
			}

			// The properties are loaded through the audio file path, whether or not the XML update
			// above succeeded.
			IDictationProperty dictPropObj = DictContWrapper.getDictationPropertyObject(sAudioFile);
			if (dictPropObj != null)
			{
				Trace.Log("updateXMLFromSoundFile: update the legacy headers with XML data");

				// set the creation time in the FS to the start time of the dict
				if (bSetCreationTime)
				{
					// DateTime.Now is only a fallback for when reading the file's creation time
					// throws.
					DateTime dateToSave = DateTime.Now;

					try
					{
						dateToSave = File.GetCreationTime(sAudioFile);
					}
					catch {}

                    dictPropObj.SetCustomProperty("CreationDateTime", dateToSave);
				}

                if (playRecResult != null)
                {
                    // A recording session stores its stop position as the dictation position; a
                    // playback session stores it as the transcription position.
                    if (playRecResult.Recording)
                    {
                        dictPropObj.DictationPosition = playRecResult.FilePositionWhenStopped;
                    }
                    else
                    {
                        dictPropObj.TranscriptionPosition = playRecResult.FilePositionWhenStopped;
                    }
                }

				// The save is not wrapped in a try block, so a save failure reaches the caller.
				dictPropObj.SaveDictationProperties();
				dictPropObj = null;
			}
			
			Trace.Log("updateXMLFromSoundFile END");
        }
        #endregion updateXMLFromSoundFile

        #region generatePaddedCounterString
        /// <summary>
        /// to parse the counter numbers of saved files, we need to be able to generate
        /// the counter part.
        /// We need specific versions of this function that take parameters for the counter width
        /// </summary>
        internal static string generatePaddedCounterString(int iCounterValue)
        {
            Trace.LogEnter("WorkflowManager", "generatePaddedCounterString", "{0}", iCounterValue);

            //  3 is the magic number here, used in all places where the counter is handled
            int iCounterWidth = 3;
            // A width of 3 pads the counter with leading zeros. For a counter text "7", for
            // example, the result is "007".
            return generatePaddedCounterString(iCounterWidth, iCounterValue);
        }
        /// <summary>
        /// overloaded version that takes two parameters (counter width + counter value)
        /// </summary>
        static private string generatePaddedCounterString(int iCounterWidth, int iCounterValue)
        {
            Trace.LogEnter("WorkflowManager", "generatePaddedCounterString", "{0}, {1}", iCounterWidth, iCounterValue);
            
            string sRet = NumberHelper.intToInnerString(iCounterValue);
            
            // Math.Max keeps counters longer than the width whole. With width 4, "12345" stays
            // "12345", while "2" becomes "0002".
            return sRet.PadLeft(Math.Max(sRet.Length, iCounterWidth), '0');
        }

        #endregion generatePaddedCounterString

        #region needToDisplayDictPropDlg

        /// <summary>
        /// Returns true when the role's setting for the next state asks for the dialog. Otherwise
        /// it returns true only when a property required for the current role is empty.
        /// </summary>
        static bool needToDisplayDictPropDlg(IDictationProperty dictPropObj, bool bNew, bool bDictating, enDictationState nextDictState)
        {
            Trace.LogEnter("WorkflowManager", "needToDisplayDictPropDlg", "{0}, {1}", bNew, bDictating);

            SettingID settingIDToCheck = null;
            bool bDoCheckNecessaryProperties = false;

            // bDictating selects the author settings, otherwise the transcriptionist settings. A
            // next state without a matching setting leaves settingIDToCheck null, so only the
            // required-property scan can still show the dialog.
            if (bDictating)
            {
                if (nextDictState == enDictationState.Author_InProgress)
                {
                    // For the author's in-progress state, a new dictation and the editing of an
                    // existing one have separate settings.
                    settingIDToCheck = (bNew ? SettingIDs.Dict_DispDictPropDialogBeforeNewDictAuth : SettingIDs.Dict_DispDictPropDialogBeforeEditDictAuth);
                }
                else if (nextDictState == enDictationState.Author_Suspended)
                {
                    settingIDToCheck = SettingIDs.Dict_DispDictPropDialogWhenSuspendDictAuth;
                }
                else if (nextDictState == enDictationState.Author_Finished)
                {
                    settingIDToCheck = SettingIDs.Dict_DispDictPropDialogWhenFinishDictAuth;
                }
            }
            else
            {
                if (nextDictState == enDictationState.Transcriptionist_InProgress)
                {
                    settingIDToCheck = SettingIDs.Dict_DispDictPropDialogBeforeStartTran;
                }
                else if (nextDictState == enDictationState.Transcriptionist_Suspended)
                {
                    settingIDToCheck = SettingIDs.Dict_DispDictPropDialogAtSuspendTran;
                }
                else if (nextDictState == enDictationState.Transcriptionist_Finished)
                {
                    settingIDToCheck = SettingIDs.Dict_DispDictPropDialogAtFinishTran;
                }
            }

            if (settingIDToCheck != null)
            {
                // A missing setting item leaves the flag false, which sends the decision to the
                // required-property scan.
                BoolSettingItem checkBoolItem = UserSettController.I.getBoolItem(settingIDToCheck);

                if (checkBoolItem != null)
                {
                    bDoCheckNecessaryProperties = checkBoolItem.BoolValue;
                }
            }

            // The scan runs only when no setting already asks for the dialog, and only when a
            // dictation is given.
            if (!bDoCheckNecessaryProperties && dictPropObj != null)
            {
                object propValue = null;
                bool bNecessaryPropertyIsEmpty = false;
                // check all required properties of the dictation for missing values
                foreach (IDictationPropertyInformation prop in DictContWrapper.AllDictPropInfos)
                {
                    // A property counts only when it is required for the role the user currently
                    // has.
                    if ((prop.RequiredByAuthor && RoleInfo.IsAuthor) ||
                        (prop.RequiredByTranscriptionist && RoleInfo.IsTranscriptionist))
                    {
                        propValue = null;
                        dictPropObj.GetCustomProperty(prop.PropertyIdentifier, true, ref propValue);

                        if (prop.Type == enBasicTypes.MultiEnumFlags)
                        {
                            // A multi-enum value is empty when it is null or an empty string, or
                            // when it casts to 0 (no flag set). A value that cannot be cast to int
                            // stays -1 and counts as filled.
                            if (propValue == null || (propValue as string) == "")
                            {
                                bNecessaryPropertyIsEmpty = true;
                            }
                            else
                            {
                                int valueAsInt = -1;
                                try
                                {
                                    valueAsInt = (int)propValue;
                                }
                                catch
                                {
                                }

                                if (valueAsInt == 0)
                                {
                                    bNecessaryPropertyIsEmpty = true;
                                }
                            }
                        }
                        else
                        {
                            // Values of non-enum types count as empty only when they are null or
                            // an empty string.
                            bool isInternallyConvertible = (prop.Type != enBasicTypes.Enum);

                            if (!isInternallyConvertible)
                            {
                                int valueAsInt = -1;
                                try
                                {
                                    // An enum value is valid only when it converts to an int that
                                    // matches one of the defined enum values. For example, with
                                    // values 1, 2 and 3 defined, a stored 0 counts as empty.
                                    valueAsInt = Convert.ToInt32(propValue);
                                }
                                catch
                                {
                                }

                                if (valueAsInt != -1)
                                {
                                    foreach (IEnumDescription enumItem in prop.EnumValues)
                                    {
                                        if (enumItem.Value == valueAsInt)
                                        {
                                            isInternallyConvertible = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (propValue == null || (propValue as string) == "" || !isInternallyConvertible)
                            {
                                bNecessaryPropertyIsEmpty = true;
                            }
                        }
                    }

                    // The scan stops at the first empty required property, since one is enough to
                    // show the dialog.
                    if (bNecessaryPropertyIsEmpty)
                    {
                        break;
                    }
                }
                bDoCheckNecessaryProperties = bNecessaryPropertyIsEmpty;
            }

            return bDoCheckNecessaryProperties;
        }
        #endregion needToDisplayDictPropDlg
        #region displayDictPropDlg
        
        internal static void displayDictPropDlg(string sFile, DictPropDialogButtonPressedEventHandler closeDialogEventHandler)
        {
            // The dialog opens without the welcome help and with the default OK caption.
            displayDictPropDlg(sFile, closeDialogEventHandler, false, null);
        }

        internal static void displayDictPropDlg(string sFile, DictPropDialogButtonPressedEventHandler closeDialogEventHandler, bool bShowWelcomeHelp)
        {
            // The OK caption is null here, which keeps the dialog's own caption.
            displayDictPropDlg(sFile, closeDialogEventHandler, bShowWelcomeHelp, null);
        }

        internal static void displayDictPropDlg(string sFile, DictPropDialogButtonPressedEventHandler closeDialogEventHandler, bool bShowWelcomeHelp, string sOKButtonCaption)
        {
            Trace.LogEnter("WorkflowManager", "displayDictPropDlg", "{0}", sFile);

            // A read-only dictation is shown in the dialog as locked.
            bool bIsReadOnly = isDictationReadOnly(sFile);

            // The role is set and the allowed-ID filter is cleared before the dialog is prepared,
            // so settings left by an earlier call do not carry over.
            DictContWrapper.DictPropUI.Role = RoleInfo.UserRole;
            DictContWrapper.DictPropUI.AllowedDictPropIDs = null;
            DictContWrapper.DictPropUI.ShowAsLocked = bIsReadOnly;
            DictContWrapper.DictPropUI.PrepareDialogBox(sFile, true);

            // The hidden IDs come from the user settings first. When these hold none, the locally
            // stored preferences for the current role are used instead.
            HiddenDictPropertiesInfo hiddenDictInfo = new HiddenDictPropertiesInfo(UserSettController.QuickAccess.Dict_HiddenDictPropIDs);

            if (hiddenDictInfo.HiddenPropertyIDs == null)
            {
                hiddenDictInfo = LocalPreferencesManager.I.loadHiddenDictationPropertiesInfo(RoleInfo.UserRoleAsInt);
            }

            if (hiddenDictInfo != null)
            {
                DictContWrapper.DictPropUI.HiddenPropertyIDs = hiddenDictInfo.HiddenPropertyIDs;
            }

            // HiddenDictPropertiesInfo is also used to parse the property order string, which is
            // read through its HiddenPropertyIDs.
            hiddenDictInfo = new HiddenDictPropertiesInfo(UserSettController.QuickAccess.Dict_DictPropsOrder);
            if (hiddenDictInfo != null && hiddenDictInfo.HiddenPropertyIDs != null)
            {
                DictContWrapper.DictPropUI.PropertiesOrder = hiddenDictInfo.HiddenPropertyIDs;
            }

            if (closeDialogEventHandler != null)
            {
                // Wrapping closeDialogEventHandler.Invoke in a new delegate works for removal
                // later, because .NET delegates compare equal when their target and method match.
                DictContWrapper.DictPropUI.CloseDialogBox += new DictPropDialogButtonPressedEventHandler(closeDialogEventHandler.Invoke);
            }

            // This subscription is removed in the finally block. Without that, each call would add
            // one more handler to the shared dialog object.
            DictContWrapper.DictPropUI.EditDictationPropertiesVisibilityAndOrder += new EditDictationPropertiesVisibilityAndOrderEventHandler(ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder);

            try
            {
                if (sOKButtonCaption != null)
                {
                    DictContWrapper.DictPropUI.OKButtonCaption = sOKButtonCaption;
                }
                DictContWrapper.DictPropUI.ShowWelcomeHelp = bShowWelcomeHelp;
                DictContWrapper.DictPropUI.ShowDialogBox(FormManager.I.TopMostForm, UserSettController.QuickAccess.PR_PlayerAlwaysOnTop);

                // After ShowDialogBox returns, the hidden IDs the user may have changed are
                // written to the user settings and to the local preferences for the role.
                hiddenDictInfo = new HiddenDictPropertiesInfo(DictContWrapper.DictPropUI.HiddenPropertyIDs);
                UserSettController.QuickAccess.Dict_HiddenDictPropIDs = hiddenDictInfo.HiddenPropertyIDsAsCommaSeparatedString;

                LocalPreferencesManager.I.storeHiddenDictationPropertiesInfo(RoleInfo.UserRoleAsInt, hiddenDictInfo.HiddenPropertyIDs);

                // The property order chosen in the dialog is stored back as a comma-separated
                // string.
                hiddenDictInfo = new HiddenDictPropertiesInfo(DictContWrapper.DictPropUI.PropertiesOrder);
                UserSettController.QuickAccess.Dict_DictPropsOrder = hiddenDictInfo.HiddenPropertyIDsAsCommaSeparatedString;
            }
            finally
            {
                // Both handlers are removed even when showing the dialog throws, and errors during
                // removal are ignored.
                if (closeDialogEventHandler != null)
                {
                    try
                    {
                        DictContWrapper.DictPropUI.CloseDialogBox -= new DictPropDialogButtonPressedEventHandler(closeDialogEventHandler.Invoke);
                    }
                    catch { }

                }

                try
                {
                    DictContWrapper.DictPropUI.EditDictationPropertiesVisibilityAndOrder -= new EditDictationPropertiesVisibilityAndOrderEventHandler(ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder);
                }
                catch { }
            }
        }
        #endregion displayDictPropDlg

		#region message displayers
        #region displayTempFolderNotAvailableError
        static private void displayTempFolderNotAvailableError(string sTempFolder)
        {
            Trace.LogEnter("WorkflowManager", "displayTempFolderNotAvailableError", "{0}", sTempFolder);
            string sMsg = ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_TEMP_FOLDER_X_UNAVAILABLE_FOR_NEW_DICTATION);
            sMsg = String.Format(sMsg, sTempFolder);
            // The temporary folder path is inserted into the localized message, which is shown as
            // a warning with only an OK button.
            MessageBox.Show(FormManager.I.TopMostForm, sMsg, ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        #endregion displayTempFolderNotAvailableError
        #region displayCancelConfirmationDialog
        static private DialogResult displayCancelConfirmationDialog()
        {
            Trace.LogEnter("WorkflowManager", "displayCancelConfirmationDialog");
            // "No" is the default button, so pressing Enter does not confirm the cancellation.
            return MessageBox.Show(FormManager.I.TopMostForm,
                ResManWLStrings.GetString(WLResIDs.MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_IN_WORKFLOW),
                ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_CANCEL_PLAYER_RECORDER_IN_WORKFLOW),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }
        #endregion displayCancelConfirmationDialog
        #region displayDictStateSettingIsDeniedDialog
        static private DialogResult displayDictStateSettingIsDeniedDialog()
        {
            Trace.LogEnter("WorkflowManager", "displayDictStateSettingIsDeniedDialog");
            // The dialog only informs the user; setDictationState shows it after a failed save.
            return FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_CANT_SET_DICT_STATE_ACCESS_DENIED,
                UICommon.Resources.ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
        #endregion displayDictStateSettingIsDeniedDialog
		#endregion message displayers
        #region sendMailNotifIfConfigured

        /// <summary>
        /// Only transcriptionists send these notifications. Any exception is shown to the user
        /// instead of being passed to the caller.
        /// </summary>
        static void sendMailNotifIfConfigured(string sDictationFile, enNotificationStates sendingState)
        {
            Trace.LogEnter("WorkflowManager", "sendMailNotifIfConfigured", "{0}", sDictationFile);
            try
            {
                if (RoleInfo.IsTranscriptionist)
                {
                    sendTranMailNotifIfConfigured(sDictationFile, sendingState);
                }
            }
            catch (Exception _ex)
            {
                ErrorHelper.ShowErrorMessage(_ex);
            }
        }

        static void sendTranMailNotifIfConfigured(string sDictationFile, enNotificationStates sendingState)
        {
            Trace.LogEnter("WorkflowManager", "sendTranMailNotifIfConfigured", "{0}", sDictationFile);

            // Stops when no e-mail delivery is available and quick send is switched off.
            if (!DeliveryController.IsAnyEmailAvailable && !UserSettController.QuickAccess.Del_EmailUseQuickSend)
                return;

            IDictationProperty dict = DictContWrapper.getDictationPropertyObject(sDictationFile);
            if (dict == null)
            {
                return;
            }

            // The dictation must list the given notification state. Otherwise nothing is saved or
            // sent.
            if (!isNotificationRequested(dict, sendingState))
            {
                return;
            }
            
            // The properties are saved before the XML path is handed on to the delivery
            // controller.
            dict.SaveDictationProperties();

            DictFiles dictFiles = new DictFiles(sDictationFile);
            bool bIncludeAttachmentFiles = dict.AskForNotificationAttachments;

            // The XML path of the dictation, its reply-to addresses and its attachment flag are
            // passed to the delivery controller.
            DeliveryController.I.manualEMailTranscriptionistNotificationsIfConfigured(dictFiles.OrigXmlFileSpec, dict.NotificationReplyToAddresses, bIncludeAttachmentFiles);
        }

        static private bool isNotificationRequested(IDictationProperty dict, enNotificationStates sendingState)
        {
            Trace.LogEnter("WorkflowManager", "isNotificationRequested");
            // A null or empty list of notification states means no notification was requested.
            if (dict.SendNotifications == null || dict.SendNotifications.Length == 0)
            {
                return false;
            }

            for (int i = 0; i < dict.SendNotifications.Length; i++)
            {
                // The states are stored as ints, so the enum value is cast for the comparison.
                if (dict.SendNotifications[i] == (int)sendingState)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion sendMailNotifIfConfigured
        #region CheckDictationIdentifier
        /// <summary>
        /// Because DictControl has a bug that doesn't always create the DictationId
        /// for an empty dictation. So we have to manually create the Identifier, otherwise
        /// Tran Notifications and Del Notifications will get corrupt.
        /// </summary>
        /// <param name="dictProp"></param>
        internal static void CheckDictationIdentifier(IDictationProperty dictProp)
        {
            // Only a null or empty identifier is replaced with a new GUID string. The new value is
            // set on the object and is not saved here.
            if (dictProp.DictationId == null || dictProp.DictationId == "")
            {
                dictProp.DictationId = Guid.NewGuid().ToString();
            }
        }
        #endregion CheckDictationIdentifier
        #region startExternalTranscriptionApplication

        private static void startExternalTranscriptionApplication()
        {
            Trace.LogEnter("WorkflowManager", "startExternalTranscriptionApplication");
            // The three setting IDs give the start switch, the program path and the command line
            // of the first external application.
            FunctionalityHandlers.startExternalApplication(SettingIDs.Dict_ExternalApp1StartWhenTranscriptionStarts,
                SettingIDs.Dict_ExternalApp1FileSpec,
                SettingIDs.Dict_ExternalApp1CommandLine);
        }

        #endregion startExternalTranscriptionApplication
        #region struct DictFiles
        /// <summary>
        /// a structure that holds information about dictation files
        /// and their paths (instead of having a long list of out params)
        /// </summary>
        internal struct DictFiles
        {
			/// <summary>
			/// Trimmed and lower-cased. The other original-name fields are taken from the untrimmed
			/// input and keep its letter case.
			/// </summary>
			internal string OrigDictFileSpec;
			internal string OrigDictFileName;
			internal string OrigDictFileNameWithExtension;
			internal string OrigDictFileFullPath;
			internal string OrigDictFileExtension;
			/// <summary>
			/// This is the lower-cased dictation path plus ".xml". For example, C:\D\Job1.dss gives
			/// c:\d\job1.dss.xml.
			/// </summary>
			internal string OrigXmlFileSpec;
			/// <summary>
			/// The file name plus "i" before the extension, in the same folder. For example,
			/// C:\D\Job1.dss gives C:\D\Job1i.dss.
			/// </summary>
			internal string OrigSpecInstrFileSpec;

			/// <summary>
			/// The three temporary fields stay empty strings unless a non-empty temporary folder is
			/// given.
			/// </summary>
			internal string TmpDictFileSpec;
			internal string TmpDictFileFullPath;
			internal string TmpXmlFileSpec;

            /// <summary>
            /// Constructor that takes only the filename of the original
            /// dictation - from this, the other fields are filled.
            /// </summary>
            /// <param name="origDictFileSpec">orig file spec to the dictation file</param>
            internal DictFiles(string origDictFileSpec)
                : this(origDictFileSpec, "")
            // please note that this constructor calls the ctor below and passes a ""
            // as value for the temporary folder
            {
                // This runs after the two-argument constructor has filled every field, with the
                // temporary fields empty.
                Trace.LogEnter("SetDictationStateReturnValue", "DictFiles", "{0}", origDictFileSpec);
            }
            /// <summary>
            /// Constructor that takes the filename of the original
            /// dictation - from this, the other fields are filled plus a parameter
            /// indicating a temporary folder
            /// </summary>
            /// <param name="origDictFileSpec">orig file spec to the dictation file</param>
            internal DictFiles(string origDictFileSpec, string sTempFolder)
            {
                Trace.LogEnter("SetDictationStateReturnValue", "DictFiles", "{0}, {1}", origDictFileSpec, sTempFolder);
                

                // Every field is set to "" first. A struct constructor must assign all fields, and
                // this also covers the early return below.
                OrigDictFileName = OrigDictFileFullPath = OrigDictFileExtension = OrigSpecInstrFileSpec = OrigDictFileNameWithExtension = "";
                TmpDictFileSpec = TmpDictFileFullPath = TmpXmlFileSpec = OrigXmlFileSpec = "";

                // A null argument fails here on Trim, so callers must pass a string.
                OrigDictFileSpec = origDictFileSpec.Trim().ToLower();

                // A blank path leaves every other field as an empty string.
                if (OrigDictFileSpec == "")
                    return;

                OrigDictFileName = DirectoryHelper.getFileNameWithoutExtension(origDictFileSpec);
                OrigDictFileFullPath = DirectoryHelper.getDirectory(origDictFileSpec, true);
                OrigDictFileExtension = DirectoryHelper.getFileExtension(origDictFileSpec, true);
                OrigDictFileNameWithExtension = DirectoryHelper.getFileName(origDictFileSpec, true);
                // The directory from getDirectory is joined directly with the name, so the "i"
                // file lands in the dictation's own folder.
                OrigSpecInstrFileSpec = OrigDictFileFullPath + OrigDictFileName + "i" + OrigDictFileExtension;
                OrigXmlFileSpec = OrigDictFileSpec + ".xml";
				
                // Without a temporary folder, the temporary fields stay empty strings.
                if (sTempFolder != null && sTempFolder != "")
				{
					sTempFolder = DirectoryHelper.addMissingBackslash(sTempFolder);
					
					TmpDictFileFullPath = sTempFolder;
					// The temporary copy keeps the original name and extension. For example,
					// folder C:\T and C:\D\Job1.dss give C:\T\Job1.dss and C:\T\Job1.dss.xml.
					TmpDictFileSpec = TmpDictFileFullPath + OrigDictFileNameWithExtension;
					TmpXmlFileSpec = TmpDictFileSpec + ".xml";
				} 	
            }
        }
        #endregion DictFiles
    }
}
