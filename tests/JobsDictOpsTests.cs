/*
 * Exercises the menu operations on selected dictations against real files. Each test creates its
 * own folder, writes dictations into it, shows the folder with its expected row count and selects
 * rows. It then queues dialog answers, runs the functionality, and checks the files on disk and
 * the grid. Nested dialogs are handled in three ways: by answering the newest modal form, by
 * posting button clicks with BeginInvoke so the answer returns before the next dialog opens, and
 * by later, which acts once a closing dialog has gone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using static Zentevik.GALNENIA.SpeechExec.Worklist.Tests.TestData;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The operations on the selected dictations (player, quick play, properties,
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

        /// <summary>The newest open modal dialog (a nested dialog lies over its owner).</summary>
        private static Form newestDialog()
        {
            // OpenForms lists forms in the order they were opened, so keeping the last visible,
            // undisposed modal form gives the newest; the result is null when none is open.
            Form found = null;
            foreach (Form f in Application.OpenForms)
                if (f.Modal && f.Visible && !f.IsDisposed)
                    found = f;
            return found;
        }

        /// <summary>Queues the answer of the newest dialog open at the next check.</summary>
        private void answerNewest(Func<Form, bool> handler)
        {
            // Falls back to the form the fixture offers when no modal dialog is found.
            m_program.Answer(f => handler(newestDialog() ?? f));
        }

        /// <summary>
        /// Runs a step on the UI thread a little later, when the nested dialog that is closing now
        /// has gone (a dialog an answer left open is not offered to the answers again).
        /// </summary>
        private static void later(Action step)
        {
            // A Windows Forms timer ticks on the UI thread. Stopping and disposing it in the first
            // tick makes the step run exactly once, about 300 ms later.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 300;
            t.Tick += delegate { t.Stop(); t.Dispose(); step(); };
            t.Start();
        }

        /// <summary>Types a value into the property dialog and presses OK.</summary>
        private static bool answerPropertyDialog(Form f, string sID, string sValue)
        {
            // Returns false for any other form, so a handler that uses it can decline that dialog.
            FrmPropertyList frm = f as FrmPropertyList;
            if (frm == null)
                return false;
            // m_editors maps a property ID to its editor control; the new text is set there before
            // OK is clicked.
            field<Dictionary<string, Control>>(frm, "m_editors")[sID].Text = sValue;
            findControl<Button>(frm, "OK").PerformClick();
            return true;
        }

        /// <summary>Clicks the tool of the functionality on the main toolbar, as the user does.</summary>
        private void clickToolbar(FunctionalityID id)
        {
            // Waits up to 3000 ms for the functionality to become enabled, since enabling follows
            // the row selection.
            Assert.True(m_program.WaitFor(() => FunctionalityController.isFunctionalityEnabled(id), 3000), id.ID + " stays disabled");
            m_program.Ui(() =>
            {
                // Searches every ToolStrip on the main form for a button whose tag is a toolbar
                // tool carrying the functionality's key.
                ToolStripItem item = controls<ToolStrip>(m_program.MainForm).SelectMany(ts => ts.Items.Cast<ToolStripItem>()).FirstOrDefault(i =>
                    i.Tag is Infragistics.Win.UltraWinToolbars.ToolBase
                    && ((Infragistics.Win.UltraWinToolbars.ToolBase)i.Tag).Key == id.ID && i is ToolStripButton);
                Assert.True(item != null && item.Enabled, "no enabled toolbar button " + id.ID);
                item.PerformClick();
            });
        }

        private bool toolChecked(FunctionalityID id)
        {
            return m_program.Ui(() => MainToolbarController.getStateToolCheckedState(id.ID));
        }

        #endregion

        /// <summary>The player opens the selected dictation; its INFO button edits the properties.</summary>
        [Fact]
        public void OpenInPlayer_InfoSavesProperties()
        {
            string sDir = m_program.MakeFolder("dictops_j22");
            string sWav = m_program.MakeDictation(sDir, "player1.wav", "dictops");
            m_program.ShowFolder(sDir, 1);
            m_program.SelectRows("player1.wav");

            string sOpened = null;
            // The first dialog is the player. The handler records the file the player opened, then
            // posts the Info click so this answer returns before the property dialog opens.
            answerNewest(f =>
            {
                sOpened = Controllers.PlayRecController.I.OpenedFileName;
                f.BeginInvoke((MethodInvoker)delegate { findControl<Button>(f, "Info").PerformClick(); });
                return true;
            });
            // The second dialog is the property dialog opened by Info; its owner is the player, or
            // the player is found by its title. The player's Close click is scheduled with later
            // so it happens after the property dialog is gone.
            answerNewest(f =>
            {
                Form player = f.Owner ?? Application.OpenForms.Cast().First(o => o.Text == "SpeechExec Player");
                later(() => findControl<Button>(player, "Close").PerformClick());
                return answerPropertyDialog(f, "Comments", "said in the player");
            });
            m_program.Run(FunctionalityID.MNU_FILE_OPEN_DICTATION);

            List<string> seen = m_program.TakeSeenDialogs();
            // The seen dialogs are put into the failure message to show what opened instead of the
            // player.
            Assert.True(sOpened != null && sOpened.EndsWith("player1.wav"), string.Join("; ", seen));
            Assert.Equal("said in the player", propertyOnDisk(sWav, "Comments"));
            Assert.False(m_program.Ui(() => Controllers.PlayRecController.I.IsPlayerVisible));
            // The worklist must be visible again once the player has closed.
            Assert.True(m_program.Ui(() => m_program.MainForm.Visible), "the worklist stays hidden after the player");
        }

        /// <summary>Play/Stop plays the selected dictation hidden; the button follows the player's state.</summary>
        [Fact]
        public void QuickPlay_ButtonFollowsPlayerState()
        {
            string sDir = m_program.MakeFolder("dictops_j23");
            m_program.MakeDictation(sDir, "quick1.wav", "dictops", 1200);
            m_program.ShowFolder(sDir, 1);
            m_program.SelectRows("quick1.wav");

            clickToolbar(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE);
            // Playback must start within 2000 ms, and the toggle's checked state must follow it.
            Assert.True(m_program.WaitFor(() => Controllers.PlayRecController.I.IsFileOpen, 2000), "nothing plays");
            Assert.True(toolChecked(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE));
            Assert.False(m_program.Ui(() => Controllers.PlayRecController.I.IsPlayerVisible));
            Assert.EndsWith("quick1.wav", m_program.Ui(() => Controllers.PlayRecController.I.OpenedFileName));

            // the end of the file stops the player and releases the button
            Assert.True(m_program.WaitFor(() => !Controllers.PlayRecController.I.IsFileOpen, 5000), "playback did not end");
            Assert.False(toolChecked(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE));

            // the File menu's item plays too; a second click while playing stops
            m_program.Ui(() => { ToolStripMenuItem file = (ToolStripMenuItem)m_program.MainForm.MainMenuStrip.Items[0]; file.ShowDropDown();
                // Opens the File menu's drop-down and clicks the item whose state-button tool has
                // the play/stop key, then closes the drop-down.
                file.DropDownItems.Cast<ToolStripItem>().First(i => i.Tag is Infragistics.Win.UltraWinToolbars.StateButtonTool && ((Infragistics.Win.UltraWinToolbars.ToolBase)i.Tag).Key == FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID).PerformClick(); file.HideDropDown(); });
            Assert.True(m_program.WaitFor(() => Controllers.PlayRecController.I.IsFileOpen, 2000));
            clickToolbar(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE);
            // Stopping is checked without waiting: the second click must have closed the file once
            // the click returns.
            Assert.False(m_program.Ui(() => Controllers.PlayRecController.I.IsFileOpen));
            Assert.False(toolChecked(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE));
        }

        /// <summary>
        /// The properties dialog saves an edited property; its "Fields..." button hides a
        /// property for the next showing (ChangeDictPropsVisibilityAndOrderHelper).
        /// </summary>
        [Fact]
        public void Properties_SavedAndFieldChoiceKept()
        {
            string sDir = m_program.MakeFolder("dictops_j24");
            string sWav = m_program.MakeDictation(sDir, "props1.wav", "dictops");
            m_program.ShowFolder(sDir, 1);
            m_program.SelectRows("props1.wav");

            // The first answer gets the property dialog and posts its "Fields..." click, which
            // opens the field list over it.
            answerNewest(f =>
            {
                f.BeginInvoke((MethodInvoker)delegate { findControl<Button>(f, "Fields...").PerformClick(); });
                return true;
            });
            // The field list unchecks Keyword. The title edit on the property dialog is scheduled
            // with later so it runs after the list has closed, and then the list is confirmed with
            // OK.
            answerNewest(f =>
            {
                FrmCheckBoxListWithSeparator frm = (FrmCheckBoxListWithSeparator)f;
                object[] items = frm.Items;
                int i = Array.FindIndex(items, o => ((VisPropCheckItem)o).UniqueID == "Keyword");
                frm.SetItemChecked(i, false);
                Form props = Application.OpenForms.Cast().OfType<FrmPropertyList>().First();
                later(() => answerPropertyDialog(props, "Title", "edited title"));
                findControl<Button>(frm, "OK").PerformClick();
                return true;
            });
            m_program.Run(FunctionalityID.MNU_EDIT_DICT_PROPERTIES);
            m_program.TakeSeenDialogs();

            Assert.Equal("edited title", propertyOnDisk(sWav, "Title"));
            // Hidden properties are stored as a comma-separated list of IDs in the user settings.
            Assert.Contains("Keyword", m_program.Ui(() => UserSettController.QuickAccess.Dict_HiddenDictPropIDs).Split(','));

            // the next showing leaves the hidden property out
            bool bKeywordShown = true;
            // The second showing records whether an editor for Keyword exists and then cancels.
            answerNewest(f =>
            {
                bKeywordShown = field<Dictionary<string, Control>>(f, "m_editors").ContainsKey("Keyword");
                f.DialogResult = DialogResult.Cancel;
                return true;
            });
            m_program.Run(FunctionalityID.MNU_EDIT_DICT_PROPERTIES);
            m_program.TakeSeenDialogs();
            Assert.False(bKeywordShown);
            // Clears the hidden list so other tests see every property.
            m_program.Ui(() => { UserSettController.QuickAccess.Dict_HiddenDictPropIDs = ""; });
        }

        /// <summary>A double-click on a sent dictation in the Sent list shows its delivery information.</summary>
        [Fact]
        public void DeliveryInformation_Shown()
        {
            // A sent dictation lies in its item folder below the sent items folder, as the delivery leaves it.
            string sItem = Path.Combine(m_program.Ui(() => UserSettController.QuickAccess.USER_SENT_FOLDER_PATH), "dlv_j25");
            // The custom Delivery property is the text the Delivery Information dialog is expected
            // to show.
            m_program.MakeDictation(sItem, "sent1.wav", "dictops", 600, prop => prop.SetCustomProperty("Delivery", "E-mail to typist@localhost"));
            try
            {
                var sent = m_program.FolderNodeByKey("SENT_FOLDER");
                m_program.Ui(() => { sent.Selected = true; });
                // Waits until the Sent folder is selected and its list contains the file.
                Assert.True(m_program.WaitFor(() => FolderTreeController.SelectedFolderNode == sent && rowIndex("sent1.wav") >= 0), "the Sent list does not list sent1.wav");

                string sShown = null;
                // Records the dialog's title and its message text in a single string for the
                // asserts below.
                m_program.Answer(f => { sShown = f.Text + ": " + field<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; return true; });
                m_program.Ui(() =>
                {
                    DataGridView grid = MainGridController.ActiveGrid;
                    // Aims at the middle of the file name cell, so the mouse events land on the
                    // row.
                    Rectangle rc = grid.GetCellDisplayRectangle(grid.Columns["WL_FILENAME"].Index, rowIndex("sent1.wav"), false);
                    MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, rc.X + rc.Width / 2, rc.Y + rc.Height / 2, 0);
                    // The grid's mouse-down, mouse-up and double-click handlers are called in the
                    // order a real double-click raises them.
                    call(grid, "OnMouseDown", e);
                    call(grid, "OnMouseUp", e);
                    call(grid, "OnDoubleClick", EventArgs.Empty);
                });
                m_program.TakeSeenDialogs();
                Assert.NotNull(sShown);
                Assert.StartsWith("Delivery Information: sent1.wav", sShown);
                Assert.Contains("E-mail to typist@localhost", sShown);
            }
            finally
            {
                // Removes the item folder with the dictation so the Sent folder is left as it was.
                Directory.Delete(sItem, true);
            }
        }

        /// <summary>The grid row of the named file, or -1.</summary>
        private static int rowIndex(string sName)
        {
            // Compares the WL_FILENAME cell of each row in the active grid and returns the first
            // matching row's index.
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in MainGridController.ActiveGrid.Rows)
                if ((string)row.Cells["WL_FILENAME"].Value == sName)
                    return row.Index;
            return -1;
        }

        /// <summary>Deleting two dictations (progress window, worker thread) moves them to the recycle bin.</summary>
        [Fact]
        public void Delete_ToRecycleBin()
        {
            string sDir = m_program.MakeFolder("dictops_j26");
            string sWav1 = m_program.MakeDictation(sDir, "del1.wav", "dictops");
            string sWav2 = m_program.MakeDictation(sDir, "del2.wav", "dictops");
            // keep.wav stays unselected, so it checks that only the selected rows are deleted.
            m_program.MakeDictation(sDir, "keep.wav", "dictops");
            m_program.ShowFolder(sDir, 3);
            m_program.SelectRows("del1.wav", "del2.wav");
            // The recycle bin is switched on only for this test and switched off again in the
            // finally block.
            m_program.SetBoolSetting(SettingIDs.WL_DeleteToRecycleBin, true, false);
            try
            {
                // Answers the delete confirmation with Yes.
                m_program.Answer(DialogResult.Yes);
                m_program.Run(FunctionalityID.MNU_EDIT_DELETE_DICT);
            }
            finally
            {
                m_program.SetBoolSetting(SettingIDs.WL_DeleteToRecycleBin, false, false);
            }
            m_program.TakeSeenDialogs();

            Assert.False(File.Exists(sWav1) || File.Exists(sWav2) || File.Exists(sWav1 + ".xml"));
            Assert.True(File.Exists(Path.Combine(sDir, "keep.wav")));
            // The recycle bin below local application data is searched recursively, matching by
            // file name alone.
            string sBin = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "speechexec", "recyclebin");
            string[] binned = Directory.GetFiles(sBin, "*", SearchOption.AllDirectories).Select(Path.GetFileName).ToArray();
            Assert.Contains("del1.wav", binned);
            Assert.Contains("del2.wav.xml", binned);
            // After deletion, only the keep.wav row remains in the grid.
            Assert.True(m_program.WaitFor(() => MainGridController.ActiveGrid.Rows.Count == 1), "rows not removed");
        }

        /// <summary>Renaming a dictation renames its audio and property files.</summary>
        [Fact]
        public void Rename_MovesAllParts()
        {
            string sDir = m_program.MakeFolder("dictops_j27");
            string sWav = m_program.MakeDictation(sDir, "old.wav", "dictops");
            m_program.ShowFolder(sDir, 1);
            m_program.SelectRows("old.wav");

            m_program.Answer(f =>
            {
                ((FrmTextInput)f).TextInput = "new name";
                findControl<Button>(f, "OK").PerformClick();
                return true;
            });
            m_program.Run(FunctionalityID.MNU_EDIT_RENAME_DICT);
            m_program.TakeSeenDialogs();

            Assert.False(File.Exists(sWav) || File.Exists(sWav + ".xml"));
            Assert.True(File.Exists(Path.Combine(sDir, "new name.wav")));
            // The property file moved along with the audio, since the Author property is still
            // read back under the new name.
            Assert.Equal("dictops", propertyOnDisk(Path.Combine(sDir, "new name.wav"), "Author"));
            Assert.True(m_program.WaitFor(() => MainGridController.ActiveGrid.Rows.Count == 1
                && (string)MainGridController.ActiveGrid.Rows[0].Cells["WL_FILENAME"].Value == "new name.wav"), "grid not updated");
        }

        /// <summary>The chosen state is written into the property file of each selected dictation.</summary>
        [Fact]
        public void ChangeState_WrittenToPropertyFiles()
        {
            string sDir = m_program.MakeFolder("dictops_j28");
            string sWav1 = m_program.MakeDictation(sDir, "st1.wav", "dictops");
            string sWav2 = m_program.MakeDictation(sDir, "st2.wav", "dictops");
            m_program.ShowFolder(sDir, 2);
            m_program.SelectRows("st1.wav", "st2.wav");

            m_program.Answer(f =>
            {
                // Chooses the state behind radTranFin and posts the OK click so this answer
                // returns first.
                field<RadioButton>(f, "radTranFin").Checked = true;
                f.BeginInvoke((MethodInvoker)delegate { field<Button>(f, "btnOK").PerformClick(); });
                return true;
            });
            // A further dialog that follows the state dialog is answered with OK.
            answerNewest(f => { f.DialogResult = DialogResult.OK; return true; });
            m_program.Run(FunctionalityID.MNU_EDIT_CHANGE_STATE);
            m_program.TakeSeenDialogs();

            // The state is stored in the property file as the enum's integer value.
            string sFinished = ((int)enDictationState.Transcriptionist_Finished).ToString();
            Assert.Equal(sFinished, propertyOnDisk(sWav1, "Status"));
            Assert.Equal(sFinished, propertyOnDisk(sWav2, "Status"));
        }

        /// <summary>Converting to another PCM format rewrites the WAV file in that format.</summary>
        [Fact]
        public void Convert_RewritesWav()
        {
            string sDir = m_program.MakeFolder("dictops_j29");
            string sWav = m_program.MakeDictation(sDir, "conv1.wav", "dictops", 1000);
            m_program.ShowFolder(sDir, 1);
            m_program.SelectRows("conv1.wav");

            string sChosen = null;
            m_program.Answer(f =>
            {
                ListBox list = (ListBox)field<ListBox>(f, "m_list");
                for (int i = 0; i < list.Items.Count; i++)
                {
                    Common.Audio.SupportedFormats.SupportedAudioFormat fmt = (Common.Audio.SupportedFormats.SupportedAudioFormat)list.Items[i];
                    // Picks the first PCM entry (format tag 1) whose sample rate is not 8000 Hz,
                    // and keeps that rate for the check below.
                    if (fmt.WaveFormatEx.wFormatTag == 1 && fmt.WaveFormatEx.nSamplesPerSec != 8000)
                    {
                        list.SelectedIndex = i;
                        sChosen = fmt.WaveFormatEx.nSamplesPerSec.ToString();
                        break;
                    }
                }
                findControl<Button>(f, "OK").PerformClick();
                return true;
            });
            m_program.Run(FunctionalityID.MNU_FILE_CONVERT);
            m_program.TakeSeenDialogs();

            Assert.NotNull(sChosen);
            using (BinaryReader r = new BinaryReader(File.OpenRead(sWav)))
            {
                // In a canonical WAV header, the RIFF id, RIFF size, WAVE id, fmt id, fmt size,
                // format tag and channel count take 4+4+4+4+4+2+2 = 24 bytes, so the next Int32 is
                // the sample rate.
                r.ReadBytes(24);
                Assert.Equal(sChosen, r.ReadInt32().ToString());
            }
            // The property file is still present after the audio has been rewritten.
            Assert.True(File.Exists(sWav + ".xml"));
        }
    }
}
