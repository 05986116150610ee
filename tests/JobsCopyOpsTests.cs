using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// J30-J35: copying and moving dictations between folders (menu, clipboard, drag and drop,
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

        /// <summary>The folders of these tests, below the inbox; made together so that the tree's
        /// sub-folder list (cached a few seconds) is read once.</summary>
        private static readonly string[] FOLDERS = { "copyops j30 src", "copyops j30 dst", "copyops j31 src", "copyops j31 dst",
            "copyops j32 src", "copyops j32 dst", "copyops j33", "copyops j34 src", "copyops j34 dst" };
        private static bool s_bFoldersMade;

        /// <summary>One of the folders of <see cref="FOLDERS"/>, empty, shown in the tree.</summary>
        private string makeFolder(string sName)
        {
            Assert.Contains(sName, FOLDERS);
            PhysFolderNode inbox = m_program.Ui(() => (PhysFolderNode)FolderTreeController.getNode("INBOX_FOLDER"));
            if (!s_bFoldersMade)
            {
                foreach (string sFolder in FOLDERS)
                    Directory.CreateDirectory(Path.Combine(inbox.FolderPath, sFolder));
                s_bFoldersMade = true;
            }
            string sPath = Path.Combine(inbox.FolderPath, sName);
            foreach (string sFile in Directory.GetFiles(sPath))
                File.Delete(sFile);
            Assert.True(m_program.WaitFor(() => findNode(sPath) != null || (inbox.refreshInfo() && false)), "no tree node for " + sPath);
            return sPath;
        }

        /// <summary>The tree node of a folder below the inbox.</summary>
        private static PhysFolderNode findNode(string sPath)
        {
            PhysFolderNode inbox = (PhysFolderNode)FolderTreeController.getNode("INBOX_FOLDER");
            foreach (object o in inbox.Nodes)
            {
                PhysFolderNode n = o as PhysFolderNode;
                if (n != null && samePath(n.FolderPath, sPath))
                    return n;
            }
            return null;
        }

        private static bool samePath(string a, string b)
        {
            return string.Equals(a.TrimEnd('/', '\\'), b.TrimEnd('/', '\\'), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A dictation: WAV file plus the author in its property file, written by the program's property path.</summary>
        private string makeDictation(string sFolder, string sName, string sAuthor)
        {
            string sWav = TestData.writeWav(Path.Combine(sFolder, sName), 600);
            m_program.Ui(() =>
            {
                IDictationProperty prop = DictContWrapper.getDictationPropertyObject(sWav);
                prop.Author = sAuthor;
                prop.SaveDictationProperties();
            });
            Assert.True(File.Exists(sWav + ".xml"));
            return sWav;
        }

        /// <summary>The author stored in the property file of a dictation, read from disk.</summary>
        private static string authorOnDisk(string sWav)
        {
            string sXml = File.ReadAllText(sWav + ".xml");
            int i = sXml.IndexOf("Id=\"Author\">", StringComparison.Ordinal);
            if (i < 0)
                return "";
            i += "Id=\"Author\">".Length;
            return sXml.Substring(i, sXml.IndexOf('<', i) - i);
        }

        /// <summary>Selects the folder in the tree and waits until the grid lists n rows.</summary>
        private void showFolder(string sPath, int iRows)
        {
            m_program.Ui(() => { findNode(sPath).Selected = true; });
            Assert.True(m_program.WaitFor(() => MainGridController.ActiveController is FileListController
                && MainGridController.ActiveGrid.Rows.Count == iRows), "grid of " + sPath);
        }

        /// <summary>Selects the grid rows of the named files, as a click and Ctrl+clicks do.</summary>
        private void selectRows(params string[] arrNames)
        {
            m_program.Ui(() =>
            {
                UltraGrid grid = MainGridController.ActiveGrid;
                grid.Selected.Rows.Clear();
                foreach (UltraGridRow row in grid.Rows)
                {
                    if (arrNames.Contains((string)row.Cells["WL_FILENAME"].Value))
                        row.Selected = true;
                }
            });
        }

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

        private static T findControl<T>(Control parent, string sText = null) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T && (sText == null || c.Text == sText))
                    return (T)c;
                T t = findControl<T>(c, sText);
                if (t != null)
                    return t;
            }
            return null;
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

        /// <summary>A private field of a form or control (its buttons, panels ...).</summary>
        private static T field<T>(object o, string sName)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (fi != null)
                    return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, sName);
        }

        #endregion

        /// <summary>
        /// J30: Edit > Move to folder moves the selected dictations (audio and property file) to
        /// the folder chosen in the folder dialog; an existing one asks whether to overwrite.
        /// </summary>
        [Fact]
        public void MoveToFolderMovesTheSelectedDictationsAfterTheOverwriteQuestion()
        {
            string sSrc = makeFolder("copyops j30 src");
            string sDst = makeFolder("copyops j30 dst");
            makeDictation(sSrc, "j30a.wav", "Anna");
            makeDictation(sSrc, "j30b.wav", "Bert");
            makeDictation(sSrc, "j30c.wav", "Carl");
            makeDictation(sDst, "j30a.wav", "Old");
            showFolder(sSrc, 3);
            selectRows("j30a.wav", "j30b.wav");
            m_program.TakeSeenDialogs();

            answerFolderDialog(sDst);
            answerOverwrite("btnYes");
            m_program.Ui(() => FunctionalityHandlers.moveSelectedDictations());

            List<string> seen = m_program.TakeSeenDialogs();
            Assert.Contains(seen, s => s.StartsWith("FrmFolderInputTree"));
            Assert.Contains(seen, s => s.StartsWith("FrmFileOpDlgBase"));
            Assert.Equal("Anna", authorOnDisk(Path.Combine(sDst, "j30a.wav")));
            Assert.Equal("Bert", authorOnDisk(Path.Combine(sDst, "j30b.wav")));
            Assert.Equal(new[] { "j30c.wav", "j30c.wav.xml" }, Directory.GetFiles(sSrc).Select(Path.GetFileName).OrderBy(s => s));
        }
        /// <summary>
        /// J31: Edit > Cut puts the selected dictation on the clipboard as a file drop with the
        /// "cut" drop effect; Edit > Paste in another folder moves it there with its property file.
        /// Edit > Copy then Paste copies.
        /// </summary>
        [Fact]
        public void CutAndPasteMovesCopyAndPasteCopies()
        {
            string sSrc = makeFolder("copyops j31 src");
            string sDst = makeFolder("copyops j31 dst");
            makeDictation(sSrc, "j31cut.wav", "Anna");
            makeDictation(sSrc, "j31copy.wav", "Bert");
            showFolder(sSrc, 2);
            selectRows("j31cut.wav");
            m_program.Ui(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_EDIT_CUT));
            string[] arrClip = m_program.Ui(() => (string[])Clipboard.GetDataObject().GetData(DataFormats.FileDrop));
            Assert.Contains(Path.Combine(sSrc, "j31cut.wav.xml"), arrClip);

            showFolder(sDst, 0);
            m_program.Ui(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_EDIT_PASTE));
            Assert.Equal("Anna", authorOnDisk(Path.Combine(sDst, "j31cut.wav")));
            Assert.False(File.Exists(Path.Combine(sSrc, "j31cut.wav")));
            Assert.False(File.Exists(Path.Combine(sSrc, "j31cut.wav.xml")));

            showFolder(sSrc, 1);
            selectRows("j31copy.wav");
            m_program.Ui(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_EDIT_COPY));
            showFolder(sDst, 1);
            m_program.Ui(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_EDIT_PASTE));
            Assert.Equal("Bert", authorOnDisk(Path.Combine(sDst, "j31copy.wav")));
            Assert.Equal("Bert", authorOnDisk(Path.Combine(sSrc, "j31copy.wav")));
        }
        /// <summary>
        /// J32: dictation files dropped from a file manager on a tree folder are moved there (plain
        /// drag); dropped on the grid with Ctrl they are copied into the shown folder.
        /// </summary>
        [Fact]
        public void DroppedFilesAreMovedToTheTreeFolderAndCopiedIntoTheGridFolder()
        {
            string sSrc = makeFolder("copyops j32 src");
            string sDst = makeFolder("copyops j32 dst");
            string sMove = makeDictation(sSrc, "j32move.wav", "Anna");
            string sCopy = makeDictation(sSrc, "j32copy.wav", "Bert");
            showFolder(sSrc, 2);

            m_program.Ui(() =>
            {
                TreeView tree = m_program.MainForm.FolderTree;
                System.Drawing.Point pt = nodeScreenPoint(tree, findNode(sDst));
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { sMove, sMove + ".xml" });
                DragEventArgs e = new DragEventArgs(data, 0, pt.X, pt.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
                raiseDrag(tree, "DragEnter", e);
                raiseDrag(tree, "DragOver", e);
                Assert.Equal(DragDropEffects.Move, e.Effect);
                raiseDrag(tree, "DragDrop", e);
            });
            Assert.True(m_program.WaitFor(() => !File.Exists(sMove) && File.Exists(Path.Combine(sDst, "j32move.wav"))), "tree drop");
            Assert.Equal("Anna", authorOnDisk(Path.Combine(sDst, "j32move.wav")));
            Assert.False(File.Exists(sMove + ".xml"));

            showFolder(sDst, 1);
            m_program.Ui(() =>
            {
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { sCopy });
                raiseDrag(MainGridController.ActiveGrid, "DragDrop", new DragEventArgs(data, 8, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.Copy));
            });
            Assert.True(m_program.WaitFor(() => MainGridController.ActiveGrid.Rows.Count == 2), "grid drop");
            Assert.Equal("Bert", authorOnDisk(Path.Combine(sDst, "j32copy.wav")));
            Assert.True(File.Exists(sCopy + ".xml"));
        }
        /// <summary>
        /// J34: File > Import: the files chosen in the file dialog are listed, the destination is
        /// chosen in the folder dialog, and with "delete the source files" they are moved there.
        /// </summary>
        [Fact]
        public void ImportMovesTheChosenFilesIntoTheChosenFolder()
        {
            string sSrc = makeFolder("copyops j34 src");
            string sDst = makeFolder("copyops j34 dst");
            string sFile = makeDictation(sSrc, "j34.wav", "Anna");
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
            m_program.Ui(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_FILE_IMPORT_DICT));

            List<string> seen = m_program.TakeSeenDialogs();
            Assert.True(seen.Count == 3, string.Join(", ", seen));
            Assert.Equal("Anna", authorOnDisk(Path.Combine(sDst, "j34.wav")));
            Assert.Empty(Directory.GetFiles(sSrc));
        }
        /// <summary>J33: Edit > Select all selects every dictation of the shown folder.</summary>
        [Fact]
        public void SelectAllSelectsEveryDictationOfTheFolder()
        {
            string sFolder = makeFolder("copyops j33");
            makeDictation(sFolder, "j33a.wav", "Anna");
            makeDictation(sFolder, "j33b.wav", "Bert");
            makeDictation(sFolder, "j33c.wav", "Carl");
            showFolder(sFolder, 3);
            selectRows("j33b.wav");

            m_program.Ui(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_EDIT_SELECT_ALL));

            string[] arrSelected = m_program.Ui(() => ((FileListController)MainGridController.ActiveController).SelectedDictationFileSpecs);
            Assert.Equal(new[] { "j33a.wav", "j33b.wav", "j33c.wav" }, arrSelected.Select(Path.GetFileName).OrderBy(x => x));
        }

        /// <summary>
        /// J35: File > Move from local work folder moves the author's ready dictations to the
        /// finished folder and the ongoing ones to the suspended folder, property files along.
        /// </summary>
        [Fact]
        public void MoveFromLocalWorkMovesByState()
        {
            string sLocal = m_program.Ui(() => UserSettController.QuickAccess.USER_LOCALWORK_PATH);
            string sFinished = m_program.Ui(() => UserSettController.QuickAccess.AUTH_FINISH_FOLDER_PATH);
            string sSuspended = m_program.Ui(() => UserSettController.QuickAccess.AUTH_SUSPENDED_FOLDER_PATH);
            string sReady = makeDictation(sLocal, "j35ready.wav", "Anna");
            string sOnGoing = makeDictation(sLocal, "j35ongoing.wav", "Bert");
            m_program.Ui(() =>
            {
                IDictationProperty prop = DictContWrapper.getDictationPropertyObject(sReady);
                prop.State = enDictationState.Ready;
                prop.SaveDictationProperties();
                prop = DictContWrapper.getDictationPropertyObject(sOnGoing);
                prop.State = enDictationState.OnGoing;
                prop.SaveDictationProperties();
            });

            m_program.Ui(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_FILE_MOVE_FROM_LOCALWORK));

            Assert.Equal("Anna", authorOnDisk(Path.Combine(sFinished, "j35ready.wav")));
            Assert.Equal("Bert", authorOnDisk(Path.Combine(sSuspended, "j35ongoing.wav")));
            Assert.False(File.Exists(sReady) || File.Exists(sReady + ".xml") || File.Exists(sOnGoing) || File.Exists(sOnGoing + ".xml"));
        }
    }
}
