using System;
using System.ComponentModel;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using static Zentevik.GALNENIA.SpeechExec.Worklist.Workflow.WorkflowManager;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	/// <summary>
	/// This class displays a input dialog which asks the user for a new name of the passed dictation file.
	/// </summary>
	internal sealed class DictRenameHelper
	{
        /// <summary>
        /// This is shared static state that createNewFullFileName reads; renameDictation sets it
        /// to the file being renamed before the dialog opens.
        /// </summary>
        static DictFiles m_dictFile;

        /// <summary>
        /// Private constructor.
        /// </summary>
        private DictRenameHelper()
        {
        }
        /// <summary>
        /// Asks for a new name of the dictation (without folder and extension) and renames the
        /// dictation with all its files (sound, property XML, special instruction) through the
        /// dictation library. The dialog stays open until the name is valid or the user cancels.
        /// </summary>
        /// <param name="sDictFileSpec">full path of the dictation's sound file</param>
        /// <returns>the new full path, or "" when the dictation was not renamed</returns>
        internal static string renameDictation(string sDictFileSpec)
        {
            Trace.LogEnter("DictRenameHelper", "renameDictation", "{0}", sDictFileSpec);

            m_dictFile = new DictFiles(sDictFileSpec);
            using (FrmTextInput frm = new FrmTextInput())
            {
                frm.Text = ResManWLStrings.GetString(WLResIDs.FORM_TITLE_RENAME_DICTATION);
                frm.TextInput = m_dictFile.OrigDictFileName;
                frm.OKButtonClick += new CancelEventHandler(onDictRenameOKButtonClicked);

                if (frm.ShowDialog(FormManager.I.TopMostForm) != DialogResult.OK)
                {
                    return "";
                }

                string sNewName = frm.TextInput.Trim();
                // The same name (also in another case) leaves the dictation as it is.
                if (sNewName == "" || sNewName.ToLower() == m_dictFile.OrigDictFileName.ToLower())
                {
                    return "";
                }

                string sNewFileSpec = createNewFullFileName(sNewName);
                Controllers.DictContWrapper.DictFileMan.Move(sDictFileSpec, sNewFileSpec);
                return sNewFileSpec;
            }
        }

        /// <summary>
        /// Event handler for the OK button of the dialog: Checks if the specified name is valid. If it is, 
        /// the dialog closes and the name change is carried out.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void onDictRenameOKButtonClicked(object sender, CancelEventArgs e)
        {
            FrmTextInput clsDialogForm = sender as FrmTextInput;

            // The cancel flag is set first so the dialog stays open on every early return; only a
            // name that passes the check lets it close.
            e.Cancel = true;

            if (clsDialogForm == null)
            {
                MessageBox.Show("Internal error in DictRenameHelper.onDictRenameOKButtonClicked!");
                return;
            }

            e.Cancel = !isNewFileNameValid(createNewFullFileName(clsDialogForm.TextInput));
        }
        /// <summary>
        /// This methos creates the new full file name using the sNewName and the m_dictFile object.
        /// </summary>
        /// <param name="sNewName"></param>
        /// <returns></returns>
        static string createNewFullFileName(string sNewName)
        {
            // This is plain string concatenation, so OrigDictFileFullPath must already end with a
            // directory separator and the extension must include its dot.
            return m_dictFile.OrigDictFileFullPath + sNewName + m_dictFile.OrigDictFileExtension;
        }
        /// <summary>
        /// Validate the new name: Try to create file. If it doesn't work, the name isn't valid.
        /// </summary>
        /// <param name="sFullNewName"></param>
        /// <returns></returns>
        private static bool isNewFileNameValid(string sFullNewName)
        {
            try
            {
                // An existing file is reported with its own message, so it is never overwritten by
                // the test create below.
                if (DirectoryHelper.CommonFastFileExists(sFullNewName))
                {
                    displayFileExistsErrorMsg();
                    return false;
                }

                // Creating the file checks for invalid characters, path length and write
                // permission all at once; any failure lands in the catch below and is shown to the
                // user.
                DirectoryHelper.createFile(sFullNewName);

                // If file created successfully, delete file and return true (must delete file before actual rename in step 2
                try
                {
                    // The test file has to be removed before the real rename, or the rename would
                    // find the name already taken. A failed delete is ignored and the name still
                    // counts as valid.
                    DirectoryHelper.deleteFileSafe(sFullNewName);
                }
                catch // no exception: the ufi file could not be deleted, because it was not existing. But no problem for it used so before.
                {
                }
            }
            catch (System.Exception clsException)
            {
                displayErrorMsg(ErrorHelper.ErrorString(clsException));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Displays: "This file name already exists. Enter different name" to inform the user
        /// of the fact that his/her typed file name already exists in the folder.
        /// </summary>
        /// <returns></returns>
        private static DialogResult displayFileExistsErrorMsg()
        {
            return displayErrorMsg(ResManUICommon.GetString(ResIdsUICommon.ERROR_FILE_ALREADY_EXISTS));
        }

        /// <summary>
        /// Shows a generic error message with the given text
        /// </summary>
        /// <param name="sText"></param>
        /// <returns></returns>
        private static DialogResult displayErrorMsg(string sText)
        {
            // A resource ID is passed as the caption; the file-exists text is looked up through
            // ResManUICommon, but this caption is not.
            return displayErrorMsg(sText, ResIdsUICommon.RESSTR_ERROR_GENERIC_TITLE);
        }

        /// <summary>
        /// Shows a generic error message with the given text with the given caption.
        /// </summary>
        /// <param name="sCaption"></param>
        /// <param name="sText"></param>
        /// <returns></returns>
        private static DialogResult displayErrorMsg(string sText, string sCaption)
        {
            return FormManager.MsgBox(sText, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

	}
}
