using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// J22-J29: the operations on the selected dictations (player, quick play, properties,
    /// delivery information, delete, rename, state, conversion). Each test works in a folder of
    /// its own below the inbox, selects the rows as the user does and runs the menu's handler.
    /// </summary>
    [Collection("Program")]
    public class JobsDictOpsTests
    {
        private readonly ProgramFixture m_program;

        public JobsDictOpsTests(ProgramFixture program)
        {
            m_program = program;
        }

        #region Helpers

        /// <summary>A new, empty folder below the inbox, shown in the tree and selected.</summary>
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

        private static PhysFolderNode findNode(string sPath)
        {
            PhysFolderNode inbox = (PhysFolderNode)FolderTreeController.getNode("INBOX_FOLDER");
            foreach (object o in inbox.Nodes)
            {
                PhysFolderNode n = o as PhysFolderNode;
                if (n != null && string.Equals(n.FolderPath.TrimEnd('/', '\\'), sPath.TrimEnd('/', '\\'), StringComparison.OrdinalIgnoreCase))
                    return n;
            }
            return null;
        }

        /// <summary>A dictation: WAV file plus its property file, written by the program's property path.</summary>
        private string makeDictation(string sFolder, string sName, int iMs = 600)
        {
            string sWav = TestData.writeWav(Path.Combine(sFolder, sName), iMs);
            m_program.Ui(() =>
            {
                IDictationProperty prop = DictContWrapper.getDictationPropertyObject(sWav);
                prop.Author = "dictops";
                prop.SaveDictationProperties();
            });
            Assert.True(File.Exists(sWav + ".xml"));
            return sWav;
        }

        /// <summary>A property as stored in the dictation's property file.</summary>
        private static string propertyOnDisk(string sWav, string sID)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(sWav + ".xml");
            System.Xml.XmlNode n = doc.SelectSingleNode("/DictationProperties/Property[@Id='" + sID + "']");
            return n == null ? null : n.InnerText;
        }

        /// <summary>Shows the folder in the grid and selects the rows of the named files.</summary>
        private void select(string sFolder, int iRows, params string[] arrNames)
        {
            m_program.Ui(() => { findNode(sFolder).Selected = true; });
            Assert.True(m_program.WaitFor(() => MainGridController.ActiveController is FileListController
                && MainGridController.ActiveGrid.Rows.Count == iRows), "grid of " + sFolder);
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

        /// <summary>Runs the functionality of a menu item as its click does.</summary>
        private void run(FunctionalityID id)
        {
            m_program.Ui(() => FunctionalityController.executeFunctionality(id.ID));
        }

        /// <summary>The newest open modal dialog (a nested dialog lies over its owner).</summary>
        private static Form newestDialog()
        {
            Form found = null;
            foreach (Form f in Application.OpenForms)
                if (f.Modal && f.Visible && !f.IsDisposed)
                    found = f;
            return found;
        }

        /// <summary>Queues the answer of the newest dialog open at the next check.</summary>
        private void answerNewest(Func<Form, bool> handler)
        {
            m_program.Answer(f => handler(newestDialog() ?? f));
        }

        private static T field<T>(object o, string sName)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null)
                    return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, sName);
        }

        private static Button button(Control parent, string sText)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button && c.Text == sText)
                    return (Button)c;
                Button b = button(c, sText);
                if (b != null)
                    return b;
            }
            return null;
        }

        /// <summary>Types a value into the property dialog and presses OK.</summary>
        private static bool answerPropertyDialog(Form f, string sID, string sValue)
        {
            FrmPropertyList frm = f as FrmPropertyList;
            if (frm == null)
                return false;
            field<Dictionary<string, Control>>(frm, "m_editors")[sID].Text = sValue;
            button(frm, "OK").PerformClick();
            return true;
        }

        private void setBoolSetting(SettingID id, bool bValue)
        {
            m_program.Ui(() =>
            {
                BoolSettingItem item = UserSettController.I.getBoolItem(id);
                item.BoolValue = bValue;
                UserSettController.I.setItem(item, false);
            });
        }

        /// <summary>Clicks the tool of the functionality on the main toolbar, as the user does.</summary>
        private void clickToolbar(FunctionalityID id)
        {
            m_program.Ui(() =>
            {
                ToolStripItem item = toolItems(m_program.MainForm).FirstOrDefault(i =>
                    i.Tag is Infragistics.Win.UltraWinToolbars.ToolBase
                    && ((Infragistics.Win.UltraWinToolbars.ToolBase)i.Tag).Key == id.ID && i is ToolStripButton);
                Assert.True(item != null && item.Enabled, "no enabled toolbar button " + id.ID);
                item.PerformClick();
            });
        }

        private static IEnumerable<ToolStripItem> toolItems(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                ToolStrip ts = c as ToolStrip;
                if (ts != null)
                    foreach (ToolStripItem i in ts.Items)
                        yield return i;
                foreach (ToolStripItem i in toolItems(c))
                    yield return i;
            }
        }

        private bool toolChecked(FunctionalityID id)
        {
            return m_program.Ui(() => MainToolbarController.getStateToolCheckedState(id.ID));
        }

        #endregion

        /// <summary>J22: the player opens the selected dictation; its INFO button edits the properties.</summary>
        [Fact]
        public void J22_OpenInPlayer_InfoSavesProperties()
        {
            string sDir = makeFolder("dictops_j22");
            string sWav = makeDictation(sDir, "player1.wav");
            select(sDir, 1, "player1.wav");

            string sOpened = null;
            answerNewest(f =>
            {
                sOpened = Controllers.PlayRecController.I.OpenedFileName;
                f.BeginInvoke((MethodInvoker)delegate { button(f, "Info").PerformClick(); });
                return true;
            });
            answerNewest(f => answerPropertyDialog(f, "Comments", "said in the player"));
            answerNewest(f => { button(f, "Close").PerformClick(); return true; });
            run(FunctionalityID.MNU_FILE_OPEN_DICTATION);
            m_program.Ui(() => { if (!m_program.MainForm.Visible) m_program.MainForm.Visible = true; });

            List<string> seen = m_program.TakeSeenDialogs();
            Assert.True(sOpened != null && sOpened.EndsWith("player1.wav"), string.Join("; ", seen));
            Assert.Equal("said in the player", propertyOnDisk(sWav, "Comments"));
            Assert.False(m_program.Ui(() => Controllers.PlayRecController.I.IsPlayerVisible));
        }

        /// <summary>J23: Play/Stop plays the selected dictation hidden; the button follows the player's state.</summary>
        [Fact]
        public void J23_QuickPlay_ButtonFollowsPlayerState()
        {
            string sDir = makeFolder("dictops_j23");
            makeDictation(sDir, "quick1.wav", 1200);
            select(sDir, 1, "quick1.wav");

            clickToolbar(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE);
            Assert.True(m_program.WaitFor(() => Controllers.PlayRecController.I.IsFileOpen, 2000), "nothing plays");
            Assert.True(toolChecked(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE));
            Assert.False(m_program.Ui(() => Controllers.PlayRecController.I.IsPlayerVisible));
            Assert.EndsWith("quick1.wav", m_program.Ui(() => Controllers.PlayRecController.I.OpenedFileName));

            // the end of the file stops the player and releases the button
            Assert.True(m_program.WaitFor(() => !Controllers.PlayRecController.I.IsFileOpen, 5000), "playback did not end");
            Assert.False(toolChecked(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE));

            // a second click while playing stops
            clickToolbar(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE);
            Assert.True(m_program.WaitFor(() => Controllers.PlayRecController.I.IsFileOpen, 2000));
            clickToolbar(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE);
            Assert.False(m_program.Ui(() => Controllers.PlayRecController.I.IsFileOpen));
            Assert.False(toolChecked(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE));
        }
    }
}
