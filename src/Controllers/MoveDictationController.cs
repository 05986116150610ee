using System;
using System.IO;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.Common.SR;
using Zentevik.GALNENIA.SpeechExec.Common.Services;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;

using static Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DictContWrapper;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.CommonDictationUtility;
using Zentevik.GALNENIA.SpeechExec.UICommon.Session;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;

using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Moves a dictation including its related documents (if any) from a source
    /// folder to a target folder.
    /// </summary>
    internal sealed class MoveDictationController 
    {
        static private MoveDictationController m_instance;

        private bool m_bIsShowMoveDictationQuestion;


        /// <summary>
        /// Initializes a new instance of the <see cref="MoveDictationController"/> class.
        /// </summary>
        static MoveDictationController()
        {
            if (m_instance == null)
            {
                m_instance = new MoveDictationController();
            }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="MoveDictationController"/> class from being created.
        /// </summary>
        private MoveDictationController()
        {
            m_bIsShowMoveDictationQuestion = true;
        }
        /// <summary>
        /// Gets the i.
        /// </summary>
        /// <value>The I.</value>
        internal static MoveDictationController I
        {
            get
            {
                return m_instance;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is show move dictation question.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is show move dictation question; otherwise, <c>false</c>.
        /// </value>
        internal bool IsShowMoveDictationQuestion
        {
            get
            {
                return m_bIsShowMoveDictationQuestion;
            }
            set
            {
                m_bIsShowMoveDictationQuestion = value;
            }
        }

        /// <summary>
        /// Moves the dictations to new folder if needed.
        /// </summary>
        /// <param name="oldFolder">The old folder.</param>
        /// <param name="newFolder">The new folder.</param>
        internal void MoveDictationsToNewFolderIfNeeded(String oldFolder, String newFolder)
        {
            try
            {
                // Nothing is moved when the old path is malformed or not reachable, or when the
                // two paths differ only in case. Any exception from these checks also skips the
                // move.
                if (!( DirectoryHelper.isPathWellFormed( oldFolder) 
                    && DirectoryHelper.isPathAccessible(oldFolder))
                    || (oldFolder.ToLower() == newFolder.ToLower()))
                {
                    return;
                }                
            }
            catch
            {
                return;
            }
            //old,new folder are differnt, folder exists.
            using (FrmAskMoveDictations moveDlg = new FrmAskMoveDictations())
            {
                // When the question is turned off, the dialog is never shown and no move happens
                // at all.
                if (IsShowMoveDictationQuestion
                && DialogResult.Yes == moveDlg.ShowDialog(FormManager.I.TopMostForm))
                {
                    MoveDictations(oldFolder,
                                   newFolder,
                                   moveDlg.IsMoveSubfoldersCheckboxChecked);
                }
            }            
        }
        /// <summary>
        /// Moves the dictations.
        /// </summary>
        /// <param name="sourceFolder">The source folder.</param>
        /// <param name="destFolder">The destination folder.</param>
        /// <param name="moveSubfolders">if set to <c>true</c> [move subfolders].</param>
        private void MoveDictations(String sourceFolder, String destFolder, bool moveSubfolders)
        {
            // A trailing backslash is added on both sides, so "C:\a" and "c:\A\" count as the same
            // folder.
            if (DirectoryHelper.addMissingBackslash(sourceFolder.ToLower()) ==
                DirectoryHelper.addMissingBackslash(destFolder.ToLower()))
            {
                return;
            }
            IDictationProperty[] dictPropertyCol = null;
            DictPropController.GetDictationPropertiesOfAllFiles(sourceFolder, false, ref dictPropertyCol, moveSubfolders);
            if (dictPropertyCol.Length > 0)
            {
                String[] aSource = new String[dictPropertyCol.Length];
                String[] aDest = new String[dictPropertyCol.Length];
                for (int i = 0; i < dictPropertyCol.Length; i++)
                {
                    String oldDir = DirectoryHelper.addMissingBackslash(DirectoryHelper.getDirectory(dictPropertyCol[i].DictationFileName));
                    // The relative subfolder is kept under the target. For example, source "C:\a"
                    // with file dir "C:\a\x\" and target "D:\b" gives "D:\b\" + "\x\", so
                    // "D:\b\\x\". This relies on each file's directory starting with sourceFolder.
                    String newDir = DirectoryHelper.addMissingBackslash(destFolder) + oldDir.Substring(sourceFolder.Length, oldDir.Length - sourceFolder.Length);
                    // Each target directory is created before copying, because one call copies all
                    // the files together.
                    if (!Directory.Exists(newDir))
                    {
                        Directory.CreateDirectory(newDir);
                    }
                    aSource[i] = dictPropertyCol[i].DictationFileName;
                    aDest[i] = newDir;

                }
                DictCopyHelper.copyDictations(aSource, aDest, true, true, "");
            }
        }
    }
}
