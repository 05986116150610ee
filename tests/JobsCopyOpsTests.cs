using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using static Zentevik.GALNENIA.SpeechExec.Worklist.Tests.TestData;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// Copying and moving dictations between folders (menu, clipboard, drag and drop,
    /// import, local work folder). Each test works in folders of its own below the inbox.
    /// </summary>
    [Collection("Program")]
    public class JobsCopyOpsTests
    {
        private readonly ProgramFixture m_program;

        public JobsCopyOpsTests(ProgramFixture program)
        {
            m_program = program;
        }

        #region Helpers

        /// <summary>Answers the folder dialog: picks the folder's node and presses OK.</summary>
        private void answerFolderDialog(string sFolder)
        {
            m_program.Answer(f =>
            {
                TreeView tree = findControl<TreeView>(f);
                tree.SelectedNode = allNodes(tree.Nodes).First(n => samePath((string)n.Tag, sFolder));
                findControl<Button>(f, "OK").PerformClick();
                return true;
            });
        }

        /// <summary>Answers an overwrite question by pressing the named button (btnYes, btnNo ...).</summary>
        private void answerOverwrite(string sButtonField)
        {
            m_program.Answer(f =>
            {
                FieldInfo fi = f.GetType().GetField(sButtonField, BindingFlags.Instance | BindingFlags.NonPublic);
                if (fi == null)
                    return false;
                ((Button)fi.GetValue(f)).PerformClick();
                return true;
            });
        }

        private static IEnumerable<TreeNode> allNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in allNodes(n.Nodes))
                    yield return c;
            }
        }

        /// <summary>Raises a drag event of a control as WinForms does (OnDragEnter, OnDragOver, OnDragDrop).</summary>
        private static void raiseDrag(Control c, string sEvent, DragEventArgs e)
        {
            typeof(Control).GetMethod("On" + sEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        /// <summary>The screen point in the middle of a folder's node in the folder tree.</summary>
        private static System.Drawing.Point nodeScreenPoint(TreeView tree, PhysFolderNode node)
        {
            TreeNode view = allNodes(tree.Nodes).First(n => n.Tag == node);
            view.EnsureVisible();
            System.Drawing.Rectangle r = view.Bounds;
            return tree.PointToScreen(new System.Drawing.Point(r.X + r.Width / 2, r.Y + r.Height / 2));
        }

        #endregion

        /// <summary>
        /// Edit > Move to folder moves the selected dictations (audio and property file) to
        /// the folder chosen in the folder dialog; an existing one asks whether to overwrite.
        /// </summary>
        [Fact]
        public void MoveToFolderMovesTheSelectedDictationsAfterTheOverwriteQuestion()
        {
            string sSrc = m_program.MakeFolder("copyops j30 src");
            string sDst = m_program.MakeFolder("copyops j30 dst");
            m_program.MakeDictation(sSrc, "j30a.wav", "Anna");
            m_program.MakeDictation(sSrc, "j30b.wav", "Bert");
            m_program.MakeDictation(sSrc, "j30c.wav", "Carl");
            m_program.MakeDictation(sDst, "j30a.wav", "Old");
            m_program.ShowFolder(sSrc, 3);
            m_program.SelectRows("j30a.wav", "j30b.wav");
            m_program.TakeSeenDialogs();

            answerFolderDialog(sDst);
            answerOverwrite("btnYes");
            m_program.Ui(() => FunctionalityHandlers.moveSelectedDictations());

            List<string> seen = m_program.TakeSeenDialogs();
            Assert.Contains(seen, s => s.StartsWith("FrmFolderInputTree"));
            Assert.Contains(seen, s => s.StartsWith("FrmFileOpDlgBase"));
            Assert.Equal("Anna", propertyOnDisk(Path.Combine(sDst, "j30a.wav"), "Author"));
            Assert.Equal("Bert", propertyOnDisk(Path.Combine(sDst, "j30b.wav"), "Author"));
            Assert.Equal(new[] { "j30c.wav", "j30c.wav.xml" }, Directory.GetFiles(sSrc).Select(Path.GetFileName).OrderBy(s => s));
        }
        /// <summary>
        /// Edit > Cut puts the selected dictation on the clipboard as a file drop with the
        /// "cut" drop effect; Edit > Paste in another folder moves it there with its property file.
        /// Edit > Copy then Paste copies.
        /// </summary>
        [Fact]
        public void CutAndPasteMovesCopyAndPasteCopies()
        {
            string sSrc = m_program.MakeFolder("copyops j31 src");
            string sDst = m_program.MakeFolder("copyops j31 dst");
            m_program.MakeDictation(sSrc, "j31cut.wav", "Anna");
            m_program.MakeDictation(sSrc, "j31copy.wav", "Bert");
            m_program.ShowFolder(sSrc, 2);
            m_program.SelectRows("j31cut.wav");
            m_program.Run(FunctionalityID.MNU_EDIT_CUT);
            string[] arrClip = m_program.Ui(() => (string[])Clipboard.GetDataObject().GetData(DataFormats.FileDrop));
            Assert.Contains(Path.Combine(sSrc, "j31cut.wav.xml"), arrClip);

            m_program.ShowFolder(sDst, 0);
            m_program.Run(FunctionalityID.MNU_EDIT_PASTE);
            Assert.Equal("Anna", propertyOnDisk(Path.Combine(sDst, "j31cut.wav"), "Author"));
            Assert.False(File.Exists(Path.Combine(sSrc, "j31cut.wav")));
            Assert.False(File.Exists(Path.Combine(sSrc, "j31cut.wav.xml")));

            m_program.ShowFolder(sSrc, 1);
            m_program.SelectRows("j31copy.wav");
            m_program.Run(FunctionalityID.MNU_EDIT_COPY);
            m_program.ShowFolder(sDst, 1);
            m_program.Run(FunctionalityID.MNU_EDIT_PASTE);
            Assert.Equal("Bert", propertyOnDisk(Path.Combine(sDst, "j31copy.wav"), "Author"));
            Assert.Equal("Bert", propertyOnDisk(Path.Combine(sSrc, "j31copy.wav"), "Author"));

            // cut onto the same dictation with an older property file: that file is replaced and
            // the source dictation is gone
            string sSame = m_program.MakeDictation(sSrc, "j31same.wav", "Dora");
            File.Copy(sSame, Path.Combine(sDst, "j31same.wav"));
            File.Copy(sSame + ".xml", Path.Combine(sDst, "j31same.wav.xml"));
            File.SetLastWriteTime(Path.Combine(sDst, "j31same.wav.xml"), DateTime.Now.AddHours(-1));
            m_program.Ui(() => { IDictationProperty prop = DictContWrapper.getDictationPropertyObject(sSame); prop.SetCustomProperty("Comments", "newer"); prop.SaveDictationProperties(); });
            m_program.ShowFolder(sSrc, 2);
            m_program.SelectRows("j31same.wav");
            m_program.Run(FunctionalityID.MNU_EDIT_CUT);
            m_program.ShowFolder(sDst, 3);
            m_program.Run(FunctionalityID.MNU_EDIT_PASTE);
            Assert.Equal("newer", propertyOnDisk(Path.Combine(sDst, "j31same.wav"), "Comments"));
            Assert.False(File.Exists(sSame) || File.Exists(sSame + ".xml"));
        }
        /// <summary>
        /// Dictation files dropped from a file manager on a tree folder are moved there (plain
        /// drag); dropped on the grid with Ctrl they are copied into the shown folder.
        /// </summary>
        [Fact]
        public void DroppedFilesAreMovedToTheTreeFolderAndCopiedIntoTheGridFolder()
        {
            string sSrc = m_program.MakeFolder("copyops j32 src");
            string sDst = m_program.MakeFolder("copyops j32 dst");
            string sMove = m_program.MakeDictation(sSrc, "j32move.wav", "Anna");
            string sCopy = m_program.MakeDictation(sSrc, "j32copy.wav", "Bert");
            m_program.ShowFolder(sSrc, 2);

            m_program.Ui(() =>
            {
                TreeView tree = m_program.MainForm.FolderTree;
                System.Drawing.Point pt = nodeScreenPoint(tree, m_program.NodeOf(sDst));
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { sMove, sMove + ".xml" });
                DragEventArgs e = new DragEventArgs(data, 0, pt.X, pt.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
                raiseDrag(tree, "DragEnter", e);
                raiseDrag(tree, "DragOver", e);
                Assert.Equal(DragDropEffects.Move, e.Effect);
                raiseDrag(tree, "DragDrop", e);
            });
            Assert.True(m_program.WaitFor(() => !File.Exists(sMove) && File.Exists(Path.Combine(sDst, "j32move.wav"))), "tree drop");
            Assert.Equal("Anna", propertyOnDisk(Path.Combine(sDst, "j32move.wav"), "Author"));
            Assert.False(File.Exists(sMove + ".xml"));

            m_program.ShowFolder(sDst, 1);
            m_program.Ui(() =>
            {
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { sCopy });
                raiseDrag(MainGridController.ActiveGrid, "DragDrop", new DragEventArgs(data, 8, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.Copy));
            });
            Assert.True(m_program.WaitFor(() => MainGridController.ActiveGrid.Rows.Count == 2), "grid drop");
            Assert.Equal("Bert", propertyOnDisk(Path.Combine(sDst, "j32copy.wav"), "Author"));
            Assert.True(File.Exists(sCopy + ".xml"));
        }
        /// <summary>
        /// File > Import: the files chosen in the file dialog are listed, the destination is
        /// chosen in the folder dialog, and with "delete the source files" they are moved there.
        /// </summary>
        [Fact]
        public void ImportMovesTheChosenFilesIntoTheChosenFolder()
        {
            string sSrc = m_program.MakeFolder("copyops j34 src");
            string sDst = m_program.MakeFolder("copyops j34 dst");
            string sFile = m_program.MakeDictation(sSrc, "j34.wav", "Anna");
            m_program.TakeSeenDialogs();

            m_program.Answer(f =>
            {
                // The user's steps in the import dialog, each waiting for its own dialog.
                f.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        field<Button>(field<Control>(f, "m_panImport"), "btnBrowse").PerformClick();
                        field<Button>(f, "m_btnBrowseDestination").PerformClick();
                        field<CheckBox>(f, "m_chkDeleteSourceFiles").Checked = true;
                        field<Button>(f, "m_btnOK").PerformClick();
                    }
                    finally
                    {
                        if (f.DialogResult == DialogResult.None)
                            f.DialogResult = DialogResult.Cancel;
                    }
                });
                return true;
            });
            m_program.Answer(f =>
            {
                // The file dialog (Mono's): the file typed in and Open pressed.
                OpenFileDialog dlg = field<OpenFileDialog>(f, "owner");
                field<Control>(dlg, "fileNameComboBox").Text = sFile;
                field<Button>(dlg, "openSaveButton").PerformClick();
                return true;
            });
            answerFolderDialog(sDst);
            m_program.Run(FunctionalityID.MNU_FILE_IMPORT_DICT);

            List<string> seen = m_program.TakeSeenDialogs();
            Assert.True(seen.Count == 3, string.Join(", ", seen));
            Assert.Equal("Anna", propertyOnDisk(Path.Combine(sDst, "j34.wav"), "Author"));
            Assert.Empty(Directory.GetFiles(sSrc));
        }
        /// <summary>Edit > Select all selects every dictation of the shown folder.</summary>
        [Fact]
        public void SelectAllSelectsEveryDictationOfTheFolder()
        {
            string sFolder = m_program.MakeFolder("copyops j33");
            m_program.MakeDictation(sFolder, "j33a.wav", "Anna");
            m_program.MakeDictation(sFolder, "j33b.wav", "Bert");
            m_program.MakeDictation(sFolder, "j33c.wav", "Carl");
            m_program.ShowFolder(sFolder, 3);
            m_program.SelectRows("j33b.wav");

            m_program.Run(FunctionalityID.MNU_EDIT_SELECT_ALL);

            string[] arrSelected = m_program.Ui(() => ((FileListController)MainGridController.ActiveController).SelectedDictationFileSpecs);
            Assert.Equal(new[] { "j33a.wav", "j33b.wav", "j33c.wav" }, arrSelected.Select(Path.GetFileName).OrderBy(x => x));
        }

        /// <summary>
        /// File > Move from local work folder moves the author's ready dictations to the
        /// finished folder and the ongoing ones to the suspended folder, property files along.
        /// </summary>
        [Fact]
        public void MoveFromLocalWorkMovesByState()
        {
            string sLocal = m_program.Ui(() => UserSettController.QuickAccess.USER_LOCALWORK_PATH);
            string sFinished = m_program.Ui(() => UserSettController.QuickAccess.AUTH_FINISH_FOLDER_PATH);
            string sSuspended = m_program.Ui(() => UserSettController.QuickAccess.AUTH_SUSPENDED_FOLDER_PATH);
            string sReady = m_program.MakeDictation(sLocal, "j35ready.wav", "Anna");
            string sOnGoing = m_program.MakeDictation(sLocal, "j35ongoing.wav", "Bert");
            m_program.Ui(() =>
            {
                IDictationProperty prop = DictContWrapper.getDictationPropertyObject(sReady);
                prop.State = enDictationState.Ready;
                prop.SaveDictationProperties();
                prop = DictContWrapper.getDictationPropertyObject(sOnGoing);
                prop.State = enDictationState.OnGoing;
                prop.SaveDictationProperties();
            });

            m_program.Run(FunctionalityID.MNU_FILE_MOVE_FROM_LOCALWORK);

            Assert.Equal("Anna", propertyOnDisk(Path.Combine(sFinished, "j35ready.wav"), "Author"));
            Assert.Equal("Bert", propertyOnDisk(Path.Combine(sSuspended, "j35ongoing.wav"), "Author"));
            Assert.False(File.Exists(sReady) || File.Exists(sReady + ".xml") || File.Exists(sOnGoing) || File.Exists(sOnGoing + ".xml"));
        }
    }
}
