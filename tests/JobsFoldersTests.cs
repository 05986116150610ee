/*
 * Drives the running worklist program through its shared fixture to test the dictation list and
 * folder jobs. Most tests make their own folder and dictations and show that folder. They then
 * trigger a job by its FunctionalityID, or by clicking a menu item, and check the grid, the folder
 * tree, the disk and the stored settings. A dialog that a job opens is answered by a callback
 * queued with Answer before the job runs. Tests that change shared view state undo it in finally
 * blocks, since the one program instance serves every test of the "Program" collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Infragistics.Win.UltraWinToolbars;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.FolderList;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using static Zentevik.GALNENIA.SpeechExec.Worklist.Tests.TestData;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// Browsing, refreshing, filtering, sorting the list; view options; creating,
    /// changing, removing and deleting folders. Each test works in folders of its own below the inbox.
    /// </summary>
    [Collection("Program")]
    public class JobsFoldersTests
    {
        /// <summary>
        /// The fixture holds the program under test. xUnit hands the same instance to every class
        /// in the "Program" collection, so the grid, tree and settings it exposes carry over
        /// between tests.
        /// </summary>
        private readonly ProgramFixture m_program;

        /// <summary>
        /// xUnit supplies the collection fixture through this parameter. The class creates no
        /// program of its own.
        /// </summary>
        public JobsFoldersTests(ProgramFixture program)
        {
            m_program = program;
        }

        #region Helpers

        /// <summary>The painted text of a column in the row of a file (the grid's formatted value).</summary>
        private string cellText(string sFile, string sColumn)
        {
            // The lookup runs inside m_program.Ui, and the result of the lambda is passed back to
            // the test.
            return m_program.Ui(() =>
            {
                // ActiveGrid is cast to DataGridView here, so rows and cells are read with the
                // DataGridView API and the columns are addressed by their names.
                DataGridView dgv = MainGridController.ActiveGrid;
                // The rows are compared on the raw WL_FILENAME value, and the first row with that
                // file name wins.
                foreach (DataGridViewRow r in dgv.Rows)
                    if ((string)r.Cells["WL_FILENAME"].Value == sFile)
                        return (string)r.Cells[sColumn].FormattedValue;
                // A file that has no row gives null, so an assertion on it fails with a null
                // actual value rather than an exception.
                return null;
            });
        }

        /// <summary>The grid of the list.</summary>
        private static ExecUltraGrid grid()
        {
            // The same active grid is used through its ExecUltraGrid type, for column, sort and
            // selection state that the DataGridView helpers do not read.
            return (ExecUltraGrid)MainGridController.ActiveGrid;
        }

        /// <summary>Clicks the button with the given caption on a dialog.</summary>
        private static bool clickButton(Control parent, string sText)
        {
            // Only a visible button whose caption matches exactly is taken; of several, the first
            // in control order is clicked.
            Button b = controls<Button>(parent).FirstOrDefault(c => c.Text == sText && c.Visible);
            if (b != null)
                b.PerformClick();
            // The result tells whether a button was found. Dialog answers return it, so a missing
            // button shows up as a failed answer.
            return b != null;
        }

        /// <summary>Writes a value into the editor of a property of a FrmPropertyList.</summary>
        private static void setProperty(Form f, string sID, string sValue)
        {
            // Find searches nested controls as well. Single throws when no control, or more than
            // one, carries the property ID, so a dialog change fails loudly here.
            Control c = f.Controls.Find(sID, true).Single();
            ComboBox cbo = c as ComboBox;
            // A combo box editor gets the value as its selected item, which must then be one of
            // its entries. Any other editor takes the value as its Text.
            if (cbo != null)
                cbo.SelectedItem = sValue;
            else
                c.Text = sValue;
        }

        /// <summary>The shown menu item of a tool key among the items (searched in open drop-downs too).</summary>
        private static ToolStripMenuItem findItem(ToolStripItemCollection items, string sKey)
        {
            // Only the items of the given collection are scanned. A nested drop-down is searched
            // by calling this again on that item's DropDownItems, as the sort test does.
            foreach (ToolStripItem it in items)
            {
                // Menu items carry their toolbar tool in Tag, and the tool's Key identifies the
                // command regardless of its caption or language.
                ToolBase t = it.Tag as ToolBase;
                if (t != null && t.Key == sKey)
                    return it as ToolStripMenuItem;
            }
            // Null is returned when no tool matches, or when the matching item is not a
            // ToolStripMenuItem.
            return null;
        }

        /// <summary>The main window's menu bar.</summary>
        private MenuStrip menuBar()
        {
            // The first MenuStrip among the main form's controls is taken; null if the form has
            // none.
            return controls<MenuStrip>(m_program.MainForm).FirstOrDefault();
        }

        /// <summary>
        /// Creates a top-level generic folder as the Tree menu does: its command (enabled) shows the
        /// menu of folder kinds (a modal menu); the click on its "generic" entry runs the handler
        /// called here, which opens the properties dialog, filled and confirmed.
        /// </summary>
        private PhysFolderNode createTopFolder(string sName, string sPath)
        {
            // The folder exists on disk before the dialog confirms its path.
            Directory.CreateDirectory(sPath);
            // The command must be enabled for the test to stand for what a user can reach through
            // the menu.
            Assert.True(m_program.Ui(() => FunctionalityController.isFunctionalityEnabled(FunctionalityID.MNU_TREE_CREATE_TOP_FOLDER)));
            // The answer is queued before the handler runs, because the handler opens the
            // properties dialog itself.
            m_program.Answer(f =>
            {
                // The display name and the path are typed into the editors found by their resource
                // IDs, then the dialog is closed with OK.
                setProperty(f, ResIdsUICommon.DBCOL_NAME_FLDR_DISPLAY_NAME.ResourceID, sName);
                setProperty(f, ResIdsUICommon.DBCOL_NAME_FLDR_PATH.ResourceID, sPath);
                ((FrmPropertyList)f).CloseWithOK();
                return true;
            });
            // A menu item object of the generic folder kind is built and passed as the sender, as
            // if its entry in the menu had been clicked.
            m_program.Ui(() => FolderTreeController.onNewFolderCtxMenuItem(
                new FolderListPanel.NewFolderMenuItem(FolderType.GENERIC_FOLDER, null), EventArgs.Empty));
            // The node is looked up by its display name afterwards, so the result is null if the
            // folder was not added to the tree.
            return m_program.Ui(() => topNode(sName));
        }

        /// <summary>The root node of the main tree with the given name, or null.</summary>
        private PhysFolderNode topNode(string sName)
        {
            // Only the top-level nodes of the tree are examined; subfolders are not searched.
            foreach (object o in m_program.MainForm.FolderTree.Nodes)
            {
                PhysFolderNode n = o as PhysFolderNode;
                // Nodes that are not PhysFolderNode are skipped, and the first one whose BaseText
                // equals the name is returned.
                if (n != null && n.BaseText == sName)
                    return n;
            }
            return null;
        }

        /// <summary>The user settings file, as saved on disk.</summary>
        private string userSettingsOnDisk()
        {
            // The settings folder lies under the fixture's home directory; GetFiles throws if that
            // folder does not exist.
            string sDir = Path.Combine(m_program.Home, "speechexec/user");
            // Every XML file there is read and joined with newlines, so Contains checks pass
            // whichever file holds the text.
            return string.Join("\n", Directory.GetFiles(sDir, "*.xml").Select(File.ReadAllText).ToArray());
        }

        #endregion

        /// <summary>The grid shows the dictation properties as the program formats them.</summary>
        [Fact]
        public void GridShowsPropertiesAsFormatted()
        {
            string sFolder = m_program.MakeFolder("j12list");
            // A length of 65000 is expected as 00:01:05, that is 65 seconds, or 1 minute 5
            // seconds.
            m_program.MakeDictation(sFolder, "j12a.wav", "Alice", 65000, p =>
            {
                p.SetCustomProperty("Status", 6);
                p.SetCustomProperty("Priority", 5);
                p.SetCustomProperty("Worktype", "Letter");
            });
            // The count passed along with the folder matches the number of dictations made in it.
            m_program.ShowFolder(sFolder, 1);

            Assert.Equal("Transcription finished", cellText("j12a.wav", "Status"));
            Assert.Equal("Alice", cellText("j12a.wav", "Author"));
            Assert.Equal("Letter", cellText("j12a.wav", "Worktype"));
            Assert.Equal("00:01:05", cellText("j12a.wav", "DictationLength"));
            Assert.Equal("5", cellText("j12a.wav", "Priority"));
            // The separators of the date may be any non-digit, so the check does not depend on the
            // date format of the locale, only on the field widths and order.
            Assert.Matches(@"^\d{4}\D\d{2}\D\d{2} \d{2}:\d{2}:\d{2}$", cellText("j12a.wav", "CreationDateTime"));
        }
        /// <summary>Refresh reloads the list, keeps the selection and updates the status bar.</summary>
        [Fact]
        public void RefreshReloadsAndKeepsSelection()
        {
            string sFolder = m_program.MakeFolder("j13refresh");
            m_program.MakeDictation(sFolder, "j13a.wav", "A", 500);
            m_program.ShowFolder(sFolder, 1);
            // The first row is selected before a second file arrives, so the later check shows
            // that the selection survived the reload.
            m_program.Ui(() => { MainGridController.ActiveGrid.Rows[0].Selected = true; });
            m_program.MakeDictation(sFolder, "j13b.wav", "B", 500);
            // The list picks up the new file on its own. Waiting for two rows first keeps the
            // refresh from racing that update.
            Assert.True(m_program.WaitFor(() => MainGridController.ActiveGrid.Rows.Count == 2));

            m_program.Run(FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER);

            Assert.Equal(2, m_program.Ui(() => MainGridController.ActiveGrid.Rows.Count));
            Assert.Equal(new[] { "j13a.wav" }, m_program.Ui(() =>
                grid().SelectedRows.Cast<UltraGridRow>().Select(r => (string)r.Cells["WL_FILENAME"].Value).ToArray()));
            // The row count of the dictations info is the figure the status bar shows.
            Assert.Equal(2, m_program.Ui(() => MainGridController.getActiveGridDictationsInfo().RowCount));
        }

        /// <summary>The filter designer's filter limits the list; the toggle switches it off; it is stored.</summary>
        [Fact]
        public void FilterLimitsTheListAndIsStored()
        {
            string sFolder = m_program.MakeFolder("j14filter");
            m_program.MakeDictation(sFolder, "j14a.wav", "Alice", 500);
            m_program.MakeDictation(sFolder, "j14b.wav", "Bob", 500);
            // j14c is the only dictation given a Status, and the expected result holds it next to
            // Bob's dictation.
            m_program.MakeDictation(sFolder, "j14c.wav", "Carol", 500, p => p.SetCustomProperty("Status", 9));
            m_program.ShowFolder(sFolder, 3);
            try
            {
                // "Author is Bob OR State is Ready", the state picked from its list
                m_program.Answer(f =>
                {
                    GridFilter filter = new GridFilter();
                    // With MatchAll false the conditions are joined by OR, so a row that meets
                    // either one stays in the list.
                    filter.MatchAll = false;
                    filter.Conditions.Add(new GridFilterCondition("Author", enGridFilterOperator.Equals, "Bob"));
                    filter.Conditions.Add(new GridFilterCondition("Status", enGridFilterOperator.Equals, "1"));
                    ((FrmFilterDesigner)f).Filter = filter;
                    // The state editor is found as the one combo box offering "Ready". Single
                    // fails if no such box exists, or more than one.
                    ComboBox cboState = controls<ComboBox>(f).Single(c => c.Items.Cast<object>().Any(o => o.ToString() == "Ready"));
                    cboState.SelectedItem = cboState.Items.Cast<object>().Single(o => o.ToString() == "Ready");
                    return clickButton(f, "OK");
                });
                m_program.Run(FunctionalityID.MNU_VIEW_EDIT_FILTER);
                Assert.True(m_program.WaitFor(() => MainGridController.ActiveGrid.Rows.Count == 2));
                // The file names are sorted before comparing, so the order of the rows does not
                // matter.
                Assert.Equal(new[] { "j14b.wav", "j14c.wav" }, m_program.Ui(() => ((DataGridView)MainGridController.ActiveGrid).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["WL_FILENAME"].Value).OrderBy(n => n).ToArray()));
                // The filter is read back from the local preferences of the user role, which shows
                // that it was stored and not only applied.
                FilteringInfo stored = m_program.Ui(() => LocalPreferencesManager.I.loadFilteringInfo(RoleInfo.UserRoleAsInt));
                Assert.True(stored.FilterActive);
                Assert.Equal("Author", stored.Filter.Conditions[0].ColumnID);

                // The same command toggles filtering off again, and all three rows return.
                m_program.Run(FunctionalityID.MNU_VIEW_FILTERED_VIEW);
                Assert.True(m_program.WaitFor(() => MainGridController.ActiveGrid.Rows.Count == 3));
            }
            finally
            {
                // The filter is switched off only if it is still on. A failed assertion then does
                // not leave later tests with a filtered list.
                m_program.Ui(() => { if (FolderDSManager.I.UseFilters) FunctionalityController.executeFunctionality(FunctionalityID.MNU_VIEW_FILTERED_VIEW.ID); });
            }
        }

        /// <summary>
        /// View > Sort sorts by a column; the column dialog hides a column and keeps the order
        /// of the others; the layout comes back in a new grid, as after a restart.
        /// </summary>
        [Fact]
        public void SortMenuAndColumnDialog()
        {
            string sFolder = m_program.MakeFolder("j15sort");
            m_program.MakeDictation(sFolder, "j15a.wav", "Zed", 500);
            m_program.MakeDictation(sFolder, "j15b.wav", "Amy", 500);
            m_program.ShowFolder(sFolder, 2);

            m_program.Ui(() =>
            {
                // The sort command is reached through View, then Sort, then the author entry, as a
                // user would click it; every item is located by its tool key.
                MenuStrip mb = menuBar();
                ToolStripMenuItem view = findItem(mb.Items, "MNU_VIEW_TOP");
                view.ShowDropDown();
                ToolStripMenuItem sort = findItem(view.DropDownItems, FunctionalityID.MNU_VIEW_SORT_TOP.ID);
                sort.ShowDropDown();
                findItem(sort.DropDownItems, "MNU_VIEW_SORT_TEMP_Author").PerformClick();
                view.HideDropDown();
            });
            // Amy sorts before Zed, so she is the first row only after an ascending sort by
            // author.
            Assert.True(m_program.WaitFor(() => (string)MainGridController.ActiveGrid.Rows[0].Cells["Author"].Value == "Amy"));
            Assert.Equal(SortIndicator.Ascending, m_program.Ui(() => grid().Columns["Author"].SortIndicator));

            // Visible columns are listed in their on-screen order, taken from VisiblePosition, so
            // the check after the dialog covers order as well as visibility.
            Func<string[]> shown = () => m_program.Ui(() => grid().Columns.OfType<UltraGridColumn>().Where(c => !c.Hidden)
                .OrderBy(c => c.Header.VisiblePosition).Select(c => c.Key).ToArray());
            string[] before = shown();
            m_program.Answer(f =>
            {
                FrmCheckBoxList frm = (FrmCheckBoxList)f;
                // Only the Worktype entry is unchecked; every other column keeps its state.
                for (int i = 0; i < frm.Items.Length; i++)
                    if (frm.Items[i].ToString() == "Worktype")
                        frm.SetItemChecked(i, false);
                return clickButton(f, "OK");
            });
            // The controller and its current grid are captured before the dialog runs, so the
            // simulated restart and the cleanup can put that grid back.
            GridControllerBase ctrl = m_program.Ui(() => MainGridController.ActiveController);
            WorklistGrid old = m_program.Ui(() => ctrl.Grid);
            try
            {
                m_program.Run(FunctionalityID.MNU_VIEW_COLUMNS_DIALOG);
                Assert.True(m_program.Ui(() => grid().Columns["Worktype"].Hidden));
                Assert.Equal(before.Where(k => k != "Worktype"), shown());

                // a restart: changeView stores the settings of a grid not yet bound, then the bound grid loads them
                m_program.Ui(() =>
                {
                    // The current layout is stored, then a fresh FileListGrid is attached and its
                    // settings are stored as well. The original grid is then reattached and
                    // activated, so it must load the stored layout as a restarted program would.
                    ctrl.storeGridColumnSettings();
                    ctrl.attachGrid(new FileListGrid());
                    MainGridController.storeGridSettings();
                    // The temporary grid is disposed once its settings are written, and the
                    // original grid returns before activate.
                    ctrl.Grid.Dispose();
                    ctrl.attachGrid(old);
                    ctrl.activate();
                });
                Assert.True(m_program.Ui(() => grid().Columns["Worktype"].Hidden));
                Assert.Equal(SortIndicator.Ascending, m_program.Ui(() => grid().Columns["Author"].SortIndicator));
            }
            finally
            {
                // If an assertion failed while the temporary grid was attached, the original grid
                // is put back first.
                m_program.Ui(() => { if (ctrl.Grid != old) { ctrl.attachGrid(old); ctrl.activate(); } });
                // Worktype is shown again and the author sort is cleared, so later tests see the
                // default layout.
                m_program.Ui(() => grid().setColumnVisibleState("Worktype", true));
                m_program.Ui(() => grid().clearColumnSorting("Author"));
            }
        }

        /// <summary>Toolbar, status bar, tree and grid lines toggle and their state is stored.</summary>
        [Fact]
        public void ViewTogglesAreStored()
        {
            // The four flags are read in the same order as keys and ids, so index i pairs a view
            // part with its command and its stored key.
            Func<bool[]> state = () => m_program.Ui(() => new[]
            {
                MainToolbarController.MainToolbar.Visible,
                m_program.MainForm.StatusBar.Visible,
                FolderTreeController.IsFolderTreeVisible,
                grid().GridLinesVisible
            });
            string[] keys = { "TB", "SB", "FT", "GLS" };
            FunctionalityID[] ids = { FunctionalityID.MNU_VIEW_TOOLBAR, FunctionalityID.MNU_VIEW_STATUSBAR, FunctionalityID.MNU_VIEW_TREE, FunctionalityID.MNU_VIEW_GRIDLINES };
            bool[] before = state();
            try
            {
                foreach (FunctionalityID id in ids)
                    m_program.Run(id);
                bool[] after = state();
                for (int i = 0; i < keys.Length; i++)
                {
                    Assert.Equal(!before[i], after[i]);
                    // The stored visibility under each key must equal the new on-screen state.
                    Assert.Equal(after[i], m_program.Ui(() => LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, keys[i]).Visible));
                }
            }
            finally
            {
                // Running each command a second time flips every part back. The final assertion
                // then checks that the view is restored.
                foreach (FunctionalityID id in ids)
                    m_program.Run(id);
            }
            Assert.Equal(before, state());
        }

        /// <summary>A new top-level folder gets a tree node and is saved in the user settings.</summary>
        [Fact]
        public void CreateTopLevelFolder()
        {
            string sPath = Path.Combine(m_program.Home, "j17top");
            PhysFolderNode node = createTopFolder("Created Top", sPath);
            Assert.NotNull(node);
            // Both paths are normalized and their trailing separators trimmed, so a separator at
            // the end of either path does not fail the comparison.
            Assert.Equal(Path.GetFullPath(sPath).TrimEnd('/'), node.FolderPath.TrimEnd('/', '\\'));
            // The folder must appear in the settings file saved on disk, not only in memory.
            Assert.Contains("Created Top", userSettingsOnDisk());
        }

        /// <summary>Folder > Create subfolder makes "New folder" below the selected folder.</summary>
        [Fact]
        public void CreateSubfolder()
        {
            string sFolder = m_program.MakeFolder("j18sub");
            m_program.ShowFolder(sFolder, 0);
            m_program.Run(FunctionalityID.MNU_FOLDER_CREATE_SUB_FOLDER);
            // The new folder must exist on disk as the single subdirectory.
            Assert.Single(Directory.GetDirectories(sFolder));
            Assert.True(m_program.WaitFor(() => m_program.NodeOf(sFolder).Nodes.Count == 1));
            // the new folder lists what is put in it
            m_program.MakeDictation(Directory.GetDirectories(sFolder)[0], "j18a.wav", "A", 500);
            // The assignment selects the new node and yields true, so WaitFor keeps selecting it
            // until the grid lists the one dictation.
            Assert.True(m_program.WaitFor(() => (m_program.NodeOf(sFolder).Nodes[0].Selected = true) && MainGridController.ActiveGrid.Rows.Count == 1));

            // Folder > Rename renames it in place; it keeps listing its dictation
            Func<string, Func<Form, bool>> rename = sName => f =>
            {
                setProperty(f, ResIdsUICommon.DBCOL_NAME_FLDR_DISPLAY_NAME.ResourceID, sName);
                ((FrmPropertyList)f).CloseWithOK();
                return true;
            };
            m_program.Answer(rename("projects"));
            m_program.Run(FunctionalityID.MNU_FOLDER_RENAME);
            string sRenamed = Path.Combine(sFolder, "projects");
            // The subfolder is renamed on disk, not only relabelled in the tree.
            Assert.Equal(new[] { sRenamed }, Directory.GetDirectories(sFolder));
            Assert.True(File.Exists(Path.Combine(sRenamed, "j18a.wav")));
            // The node must now point to the renamed path, and the grid must still list the
            // dictation.
            Assert.True(m_program.WaitFor(() => samePath(((PhysFolderNode)m_program.NodeOf(sFolder).Nodes[0]).FolderPath, sRenamed) && MainGridController.ActiveGrid.Rows.Count == 1));

            // a name that is taken is refused with a message
            Directory.CreateDirectory(Path.Combine(sFolder, "taken"));
            string sShown = null;
            // Two answers are queued in order: the properties dialog first, then the message box
            // that refuses the name.
            m_program.Answer(rename("taken"));
            // The message text is read from the box before it is closed with OK.
            m_program.Answer(f => { sShown = field<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; return true; });
            m_program.Run(FunctionalityID.MNU_FOLDER_RENAME);
            Assert.Equal(Resources.ResManWLStrings.GetString(Resources.WLResIDs.MESSAGE_ERROR_FOLDER_ALREADY_EXISTS), sShown);
            // The refused rename leaves the dictation where it was.
            Assert.True(File.Exists(Path.Combine(sRenamed, "j18a.wav")));
        }

        /// <summary>Rename and a new path of a folder; its dictations move along when confirmed.</summary>
        [Fact]
        public void FolderPropertiesRenameAndMove()
        {
            string sOld = Path.Combine(m_program.Home, "j19old");
            string sNew = Path.Combine(m_program.Home, "j19new");
            // The target folder exists before the path is changed.
            Directory.CreateDirectory(sNew);
            PhysFolderNode node = createTopFolder("Folder To Rename", sOld);
            m_program.MakeDictation(sOld, "j19a.wav", "Moved", 500);
            m_program.ShowFolder(sOld, 1);

            m_program.Answer(f =>
            {
                setProperty(f, ResIdsUICommon.DBCOL_NAME_FLDR_DISPLAY_NAME.ResourceID, "Renamed Folder");
                setProperty(f, ResIdsUICommon.DBCOL_NAME_FLDR_PATH.ResourceID, sNew);
                ((FrmPropertyList)f).CloseWithOK();
                return true;
            });
            // Yes answers the question that follows the properties dialog, and the dictations are
            // then moved along with the folder.
            m_program.Answer(DialogResult.Yes);
            m_program.Run(FunctionalityID.MNU_FOLDER_PROPERTIES);

            Assert.Equal("Renamed Folder", m_program.Ui(() => node.BaseText));
            Assert.True(File.Exists(Path.Combine(sNew, "j19a.wav")));
            // The XML file next to the audio moves too.
            Assert.True(File.Exists(Path.Combine(sNew, "j19a.wav.xml")));
            Assert.False(File.Exists(Path.Combine(sOld, "j19a.wav")));
            Assert.True(m_program.WaitFor(() => MainGridController.ActiveGrid.Rows.Count == 1));
            string sSettings = userSettingsOnDisk();
            Assert.Contains("Renamed Folder", sSettings);
            // Both the new name and the new path are saved in the settings.
            Assert.Contains("j19new", sSettings);
        }

        /// <summary>Removing a folder from the tree hides it and stores that; the files stay.</summary>
        [Fact]
        public void RemoveFolderFromTree()
        {
            string sPath = Path.Combine(m_program.Home, "j20top");
            PhysFolderNode node = createTopFolder("Removed Top", sPath);
            string sWav = m_program.MakeDictation(sPath, "j20a.wav", "Kept", 500);
            m_program.ShowFolder(sPath, 1);

            m_program.Run(FunctionalityID.MNU_FOLDER_REMOVE_FROM_TREE);

            // The node is hidden, not deleted.
            Assert.False(m_program.Ui(() => node.Visible));
            // The hidden state is stored in the user settings for that folder item, under the
            // node's key.
            Assert.False(m_program.Ui(() => UserSettController.I.getFolderItem(node.Key).Visible));
            // The dictation stays on disk.
            Assert.True(File.Exists(sWav));
        }

        /// <summary>Deleting a subfolder from disk removes it and its dictations after Yes.</summary>
        [Fact]
        public void DeleteFolderFromDisk()
        {
            string sFolder = m_program.MakeFolder("j21del");
            m_program.MakeDictation(sFolder, "j21a.wav", "Gone", 500);
            m_program.ShowFolder(sFolder, 1);
            // Yes confirms the deletion, which removes the folder together with its dictation.
            m_program.Answer(DialogResult.Yes);
            m_program.Run(FunctionalityID.MNU_FOLDER_DELETE);
            Assert.False(Directory.Exists(sFolder));
        }
    }
}
