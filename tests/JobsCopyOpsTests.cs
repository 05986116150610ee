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

        /// <summary>A new, empty folder below the inbox, shown in the tree.</summary>
        private string makeFolder(string sName)
        {
            PhysFolderNode inbox = m_program.Ui(() => (PhysFolderNode)FolderTreeController.getNode("INBOX_FOLDER"));
            string sPath = Path.Combine(inbox.FolderPath, sName);
            if (Directory.Exists(sPath))
                Directory.Delete(sPath, true);
            Directory.CreateDirectory(sPath);
            Assert.True(m_program.WaitFor(() => { inbox.refreshInfo(); return findNode(sPath) != null; }), "no tree node for " + sPath);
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
            Assert.True(File.Exists(Path.Combine(sDst, "j30b.wav")));
            Assert.Equal(new[] { "j30c.wav", "j30c.wav.xml" }, Directory.GetFiles(sSrc).Select(Path.GetFileName).OrderBy(s => s));
        }
    }
}
