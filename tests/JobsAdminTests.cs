/*
 * Drives the worklist's admin wizards, new-user wizard, preferences dialog, update check and purge
 * through a shared program fixture, and checks what they leave on disk. UI work runs on the
 * fixture's UI thread through Ui. Modal dialogs are handled by answers queued with Answer before
 * the triggering call, and TakeSeenDialogs reports and clears which dialogs appeared. Private
 * controls and handlers are reached by field name through the statically imported field, call and
 * findControl helpers. Results are read back from the settings XML files, so a test fails if the
 * program changed only memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Admin;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using static Zentevik.GALNENIA.SpeechExec.Worklist.Tests.TestData;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The admin wizards, the new-user wizard, preferences, software update and purge.
    /// </summary>
    [Collection("Program")]
    public class JobsAdminTests
    {
        /// <summary>
        /// One fixture instance shared by every test in the "Program" collection, so state one test
        /// changes is seen by the next.
        /// </summary>
        private readonly ProgramFixture m_program;

        public JobsAdminTests(ProgramFixture program)
        {
            m_program = program;
        }

        #region helpers

        /// <summary>The editor of a setting on the settings panel.</summary>
        private static Control editor(SettingsPanel panel, SettingID id)
        {
            // Looks up the panel's private editor map by the setting's name; it throws
            // KeyNotFoundException when the panel has no editor for that setting.
            return field<Dictionary<string, Control>>(panel, "m_valueEditors")[id.Name];
        }

        /// <summary>The value of a setting as written in a settings file.</summary>
        private static string settingInFile(string sFile, SettingID id)
        {
            XmlDocument doc = new XmlDocument();
            // Throws if the file is missing or not well-formed XML.
            doc.Load(sFile);
            XmlNode n = doc.SelectSingleNode("/SpeechExecSettings/Setting[@ID='" + id.Name + "']");
            // A null return means the setting is absent from the file, so callers can tell absent
            // from an empty value.
            return n == null ? null : n.InnerText;
        }

        /// <summary>Runs the wizard pages: Next until Finish shows, then Finish.</summary>
        private void nextToFinish(FrmAdminWizard wiz, Action<SettingsPanel> onSettingsPage)
        {
            // The whole page walk runs in one UI call, so each click and page change completes
            // before the next check.
            m_program.Ui(() =>
            {
                Button btnNext = field<Button>(wiz, "btnNext");
                Button btnFinish = field<Button>(wiz, "btnFinish");
                SettingsPanel sett = field<SettingsPanel>(wiz, "sett");
                // At most five Next clicks, stopping as soon as Finish shows; if Finish appears
                // after the third click, the loop runs three times.
                for (int i = 0; i < 5 && !btnFinish.Visible; i++)
                {
                    btnNext.PerformClick();
                    // The callback runs only on the first pass where the settings page is visible.
                    if (field<Control>(wiz, "tpSettings").Visible && onSettingsPage != null)
                    {
                        onSettingsPage(sett);
                        // Clearing it keeps later passes from setting the value again on the same
                        // page.
                        onSettingsPage = null;
                    }
                }
                Assert.True(btnFinish.Visible, "the wizard did not reach its last page");
                btnFinish.PerformClick();
            });
        }

        #endregion

        [Fact]
        public void UserAdminWizardEditsAUserFileAndKeepsABackup()
        {
            // The file goes into the common user settings folder so that the wizard's first page
            // lists it.
            string sFile = Path.Combine(CommonRegistrySettings.CommonInstance.UserSettingsPath, "j9user.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(sFile));
            // Starts from a copy of the running user's settings file; overwrite is true so a
            // leftover file from an earlier run is replaced.
            File.Copy(m_program.Ui(() => UserSettController.I.SettingsObject.FileName), sFile, true);
            // The value before the wizard runs is kept to compare against the backup file later.
            string sOldDays = settingInFile(sFile, SettingIDs.WL_PurgingDays);

            // Created and shown on the UI thread; attachHelpers is called before Show.
            FrmAdminWizard wiz = m_program.Ui(() =>
            {
                FrmAdminWizard w = new FrmAdminWizard();
                w.WizardType = SettingsWorkingStyleEnum.UserAdmin;
                w.attachHelpers();
                w.Show();
                return w;
            });
            try
            {
                // first page: the users of the user settings folder
                Assert.True(m_program.Ui(() => field<Control>(wiz, "tpUserSel").Visible));
                // Scans the wizard's user table for a row whose file name equals sFile exactly.
                bool bListed = m_program.Ui(() =>
                {
                    foreach (DSUSERSFORADMIN.USRRow r in field<DSUSERSFORADMIN>(wiz, "m_dsUsers").USR.Rows)
                        if (r.USR_FILENAME == sFile) return true;
                    return false;
                });
                Assert.True(bListed);
                // Sets the selection text box directly instead of clicking a row in the list.
                m_program.Ui(() => { field<TextBox>(wiz, "txtSelectedUserSettingsFile").Text = sFile; });

                // "edit another user?" gets the fixture's Cancel: the wizard closes
                nextToFinish(wiz, sett => ((NumericUpDown)editor(sett, SettingIDs.WL_PurgingDays)).Value = 63);
                // The wizard closes only after Finish and the follow-up question are handled, so
                // the check polls instead of reading Visible once.
                Assert.True(m_program.WaitFor(() => !wiz.Visible));
            }
            finally
            {
                // Disposal and clearing the seen dialogs run even when an assertion fails, so no
                // form or dialog record is left for the next test.
                m_program.Ui(() => wiz.Dispose());
                m_program.TakeSeenDialogs();
            }
            // After Finish, the edited file holds the new value 63.
            Assert.Equal("63", settingInFile(sFile, SettingIDs.WL_PurgingDays));
            // The backup sits beside the file with .bkp appended and keeps the value read before
            // the edit.
            Assert.Equal(sOldDays, settingInFile(sFile + ".bkp", SettingIDs.WL_PurgingDays));
            Assert.Contains("TRAN_PENDING_FOLDER", File.ReadAllText(sFile + ".bkp"));   // the other role's folders stay
            Assert.Contains("TRAN_PENDING_FOLDER", File.ReadAllText(sFile));
        }

        [Fact]
        public void SystemAdminWizardWritesANewSystemSettingsFile()
        {
            // a system file that does not exist yet (as on a machine where no user has started)
            string sFile = Path.Combine(m_program.Home, "j10-" + Guid.NewGuid().ToString("N"), "SystemDefaultSettings.xml");

            // twice: the new file, then the file read back
            for (int iPass = 0; iPass < 2; iPass++)
            {
                // Each pass builds and shows a fresh wizard on the same file path.
                FrmAdminWizard wiz = m_program.Ui(() =>
                {
                    FrmAdminWizard w = new FrmAdminWizard();
                    w.WizardType = SettingsWorkingStyleEnum.SysAdmin;
                    w.attachHelpers();
                    w.Show();
                    return w;
                });
                try
                {
                    // the wizard opens on the system file page
                    Assert.True(m_program.Ui(() => field<Control>(wiz, "tpSysSettFileSel").Visible));
                    // The path is typed into the text box, so the folder and file do not need to
                    // exist yet.
                    m_program.Ui(() => { field<TextBox>(wiz, "txtSelGlobalSettFile").Text = sFile; });
                    // The auto-send setting is checked so a non-default value can be found in the
                    // written file.
                    nextToFinish(wiz, sett => ((CheckBox)editor(sett, SettingIDs.WL_AutoSendEnabled)).Checked = true);
                    Assert.True(m_program.WaitFor(() => !wiz.Visible));
                }
                finally
                {
                    m_program.Ui(() => wiz.Dispose());
                    m_program.TakeSeenDialogs();
                }
                Assert.True(File.Exists(sFile));
                // No backup is made on the first pass, because the file did not exist yet. The
                // second pass overwrites it, so a .bkp appears: false, then true.
                Assert.Equal(iPass == 1, File.Exists(sFile + ".bkp"));
            }
            // the folder paths keep the data root placeholder, filled in for each user
            XmlDocument doc = new XmlDocument();
            doc.Load(sFile);
            // The finish folder path is stored with the data root token at its start, not as a
            // resolved path.
            Assert.StartsWith(SettingsBase.DATA_ROOT_TOKEN, ((XmlElement)doc.SelectSingleNode("//Folder[@Type='AUTH_FINISH_FOLDER']")).GetAttribute("Path"));
            SysSettings sys = new SysSettings();
            // Reading the file back through SysSettings with the author role shows that the
            // written file loads.
            sys.initFromFile(sFile, Shared.enWorklistUserRoleEnum.Author);
            Assert.Equal(SettingsType.SystemSettings, sys.SettingsType);
            Assert.Equal("True", settingInFile(sFile, SettingIDs.WL_AutoSendEnabled));
            // The author's finish folder is found after loading, so the tokenised path is
            // accepted.
            Assert.NotNull(sys.getFolderItem(FolderType.AUTH_FINISH_FOLDER));
            Assert.NotNull(doc.SelectSingleNode("//Folder[@Type='TRAN_PENDING_FOLDER']"));   // the other role's folders stay
        }

        [Fact]
        public void NewUserWizardAtFirstPaintSavesTheUserAndCopiesTheWelcomeDictation()
        {
            // the sample is not shipped; a test copy stands where the installer would put it
            string sSample = Path.Combine(Common.Utility.DirectoryHelper.getSpeechExecAppDirectoryForActualLanguage(), "WelcomeToSpeechExec.dss");
            // The folder may not exist yet in the test environment.
            Directory.CreateDirectory(Path.GetDirectoryName(sSample));
            // 2048 zero bytes; only the file's presence and copying are checked, not its content.
            File.WriteAllBytes(sSample, new byte[2048]);
            // The copy is expected in the current user's finish folder, read before the wizard
            // runs.
            string sFinish = m_program.Ui(() => UserSettController.I.getFolderItem(FolderType.AUTH_FINISH_FOLDER).Path);
            string sCopy = Path.Combine(sFinish, "WelcomeToSpeechExec.dss");
            try
            {
                // Queued before the first paint: choose a custom user name, type it, then press
                // Next up to ten times until the wizard's result is OK.
                m_program.Answer<FrmNewUserWizard>(f =>
                {
                    Control pan = field<Control>(f, "m_panWizard");
                    field<RadioButton>(pan, "radUseCustomUserName").Checked = true;
                    field<TextBox>(pan, "txtUserName").Text = "Wizard Tester";
                    Button btnNext = field<Button>(f, "m_btnNext");
                    for (int i = 0; i < 10 && f.DialogResult != DialogResult.OK; i++)
                        btnNext.PerformClick();
                });
                m_program.Ui(() =>
                {
                    // The startup flag makes the first paint open the wizard.
                    UserSettController.QuickAccess.WL_StartupNewUserWizard = true;
                    // Calls the private first-paint handler by reflection with paint arguments
                    // built from the main form's own graphics and client area.
                    call(m_program.MainForm, "OnFirstPaint", new PaintEventArgs(m_program.MainForm.CreateGraphics(), m_program.MainForm.ClientRectangle));
                });
                Assert.Contains(m_program.TakeSeenDialogs(), s => s.StartsWith("FrmNewUserWizard"));

                string sSettings = m_program.Ui(() => UserSettController.I.SettingsObject.FileName);
                Assert.Equal("Wizard Tester", settingInFile(sSettings, SettingIDs.User_DisplayedName));
                Assert.Equal("True", settingInFile(sSettings, SettingIDs.Dict_UseCustomUserName));
                // The startup flag is written back as False, so the wizard does not open again on
                // the next start.
                Assert.Equal("False", settingInFile(sSettings, SettingIDs.WL_StartupNewUserWizard));
                Assert.True(File.Exists(sCopy));
                // The copied welcome dictation is given the SENT state.
                Assert.Equal(DictController.enDictationState.SENT, m_program.Ui(() => DictContWrapper.getDictationPropertyObject(sCopy).State));
            }
            finally
            {
                // File.Delete does not throw for a missing file, so cleanup works even if the copy
                // never happened.
                File.Delete(sSample);
                File.Delete(sCopy);
                File.Delete(sCopy + ".xml");
            }
        }

        [Fact]
        public void PreferencesApplyAndOkSaveTheUserSettingsFile()
        {
            string sSettings = m_program.Ui(() => UserSettController.I.SettingsObject.FileName);
            // Both values are captured inside the dialog handler and asserted only after the
            // dialog has closed.
            string sAfterApply = null;
            bool[] aApplyEnabled = null;
            // BeginInvoke lets the clicks run after the preferences dialog has started its own
            // modal loop, where the nested text-input and plug-in dialogs can open and take their
            // queued answers.
            m_program.Answer<FrmPreferences>(pref => pref.BeginInvoke((MethodInvoker)delegate
            {
                try
                {
                    SettingsPanel panel = field<SettingsPanel>(pref, "m_panel");
                    ((NumericUpDown)editor(panel, SettingIDs.WL_PurgingDays)).Value = 41;
                    panel.selectTreeNode(SettingsPanel.TreeNodeKeysEnum.DELIVERY_ROOT);   // Apply keeps the page shown
                    // Apply has to write the file right away: the read just after expects 41
                    // before OK is pressed.
                    field<Button>(pref, "m_btnApply").PerformClick();
                    sAfterApply = settingInFile(sSettings, SettingIDs.WL_PurgingDays);
                    bool bAfterApply = pref.ApplyButtonEnabled;
                    findControl<Button>(panel, "Add SMTP profile...").PerformClick();   // cancelled in its plug-in settings
                    bool bAfterCancelled = pref.ApplyButtonEnabled;
                    findControl<Button>(panel, "Add FTP profile...").PerformClick();   // its name, then its plug-in settings
                    bool bAfterProfile = pref.ApplyButtonEnabled;
                    ((NumericUpDown)editor(panel, SettingIDs.WL_PurgingDays)).Value = 42;
                    // Expected order false, false, true, true. Apply is off after Apply and stays
                    // off after the cancelled SMTP profile. The added FTP profile turns it on, and
                    // it stays on after the change to 42.
                    aApplyEnabled = new[] { bAfterApply, bAfterCancelled, bAfterProfile, pref.ApplyButtonEnabled };
                    ((Button)pref.AcceptButton).PerformClick();
                }
                finally
                {
                    // If something throws before OK, the dialog is cancelled so the modal call
                    // returns and the test does not hang.
                    if (pref.DialogResult == DialogResult.None)
                        pref.DialogResult = DialogResult.Cancel;
                }
            }));
            // Answers are taken in the order the dialogs appear: SMTP name, its plug-in settings
            // cancelled, FTP name, its plug-in settings accepted.
            m_program.Answer<FrmTextInput>(dlg => { dlg.TextInput = "j48smtp"; dlg.DialogResult = DialogResult.OK; });
            m_program.Answer(DialogResult.Cancel);
            m_program.Answer<FrmTextInput>(dlg => { dlg.TextInput = "j48ftp"; dlg.DialogResult = DialogResult.OK; });
            m_program.Answer(DialogResult.OK);
            // The General settings menu command opens the preferences dialog, which the queued
            // answers then drive.
            m_program.Run(FunctionalityID.MNU_SETT_GENERAL);
            Assert.Contains(m_program.TakeSeenDialogs(), s => s.StartsWith("FrmPreferences"));
            Assert.Equal("41", sAfterApply);
            Assert.Equal(new[] { false, false, true, true }, aApplyEnabled);
            Assert.Equal("42", settingInFile(sSettings, SettingIDs.WL_PurgingDays));
            // The in-memory setting matches the file, so OK updated both.
            Assert.Equal(42, m_program.Ui(() => UserSettController.I.getIntItem(SettingIDs.WL_PurgingDays).IntValue));
        }

        [Fact]
        public void UpdateCheckDownloadsOnlyANewerVersionFromTheUpdateFolder()
        {
            // The configured update server is used as a plain folder path.
            string sUpdates = CommonRegistrySettings.CommonInstance.UpdateServer;
            Directory.CreateDirectory(sUpdates);
            // A new file name on each run, so a download left from another run cannot make the
            // test pass.
            string sSetup = "j50setup-" + Guid.NewGuid().ToString("N") + ".exe";
            File.WriteAllText(Path.Combine(sUpdates, sSetup), "installer");
            string sDownloaded = Path.Combine(Path.Combine(Path.GetTempPath(), "SpeechExecUpdates"), sSetup);
            string sList = Path.Combine(sUpdates, "updates.xml");
            // Builds an update list that offers the installer under the given version number.
            Func<string, string> list = v => "<Updates><Application Id=\"Galnenia.SpeechExec.Dictate\" Version=\"" + v + "\" File=\"" + sSetup + "\"/></Updates>";
            // The controller is captured as an object so its private button handler can be invoked
            // by name.
            object settController = m_program.Ui(() => (object)UserSettController.I);
            // Progress windows are left to close on their own instead of taking a queued answer.
            m_program.LeaveAlone = f => f is FrmProgressWindow;
            try
            {
                // nothing newer: no download
                File.WriteAllText(sList, list("0.0.0.1"));
                m_program.Ui(() => call(settController, "onPrefCheckSpeechExecUpdateNowButtonClicked", null, EventArgs.Empty));
                Assert.False(m_program.Ui(() => SWUpdateHelper.I.IsSpeechExecUpdateDownloaded));
                Assert.False(File.Exists(sDownloaded));

                // a newer version: the question is answered Yes and the installer is fetched
                File.WriteAllText(sList, list("9999.0"));
                string sNext = null;
                // Returning false for the progress window lets it pass by, so this answer is used
                // up only by the Yes/No question.
                m_program.Answer(f => { if (f is FrmProgressWindow) return false; f.DialogResult = DialogResult.Yes; return true; });
                // The message box after the download is answered OK, and its text is kept to check
                // what the user is told.
                m_program.Answer(f => { sNext = field<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; return true; });
                m_program.Ui(() => call(settController, "onPrefCheckSpeechExecUpdateNowButtonClicked", null, EventArgs.Empty));
                Assert.True(m_program.Ui(() => SWUpdateHelper.I.IsSpeechExecUpdateDownloaded));
                Assert.Equal("installer", File.ReadAllText(sDownloaded));
                Assert.Contains("installed when you close the program", sNext);   // what happens next

                // a newer offer declined: the download made before stays the one installed at exit
                File.WriteAllText(sList, list("9999.1"));
                m_program.Answer(f => { if (f is FrmProgressWindow) return false; f.DialogResult = DialogResult.No; return true; });
                m_program.Ui(() => call(settController, "onPrefCheckSpeechExecUpdateNowButtonClicked", null, EventArgs.Empty));
                // After the second offer is declined, the last result still reports success.
                Assert.True(m_program.Ui(() => SWUpdateHelper.I.LastSpeechExecApplicationUpdateResults.UpdateSucceeded));
                // The first binary is still the earlier download.
                Assert.Equal(sDownloaded, m_program.Ui(() => SWUpdateHelper.I.LastSpeechExecApplicationUpdateResults.Binaries[0]));
            }
            finally
            {
                m_program.LeaveAlone = null;
                m_program.TakeSeenDialogs();
                File.Delete(sList);
                // Removed so that a later run starts with no downloaded installer.
                File.Delete(sDownloaded);
                // no installer start at the end of the test run
                m_program.Ui(() => SWUpdateHelper.initialize());
            }
        }

        [Fact]
        public void PurgeDeletesOnlyArchiveFoldersOlderThanTheDays()
        {
            // Read on the UI thread, where the settings controller lives.
            string sArchive = m_program.Ui(() => UserSettController.QuickAccess.COMMON_ARCHIVE_PATH);
            // A folder stamped with the year 2000 is far older than any purge limit.
            string sOld = Path.Combine(sArchive, "ARCH_20000101_j51");
            // Today's stamp makes this folder zero days old.
            string sToday = Path.Combine(sArchive, "ARCH_" + DateTime.Today.ToString("yyyyMMdd") + "_j51");
            TestData.writeWav(Path.Combine(sOld, "old.wav"), 200);
            TestData.writeWav(Path.Combine(sToday, "new.wav"), 200);
            m_program.LeaveAlone = f => f is FrmProgressWindow;
            try
            {
                // With a limit of 30 days, the folder from 2000 is removed and today's folder
                // stays.
                m_program.Ui(() => PurgeHelper.startPurge(30));
                Assert.False(Directory.Exists(sOld));
                Assert.True(File.Exists(Path.Combine(sToday, "new.wav")));
            }
            finally
            {
                m_program.LeaveAlone = null;
                m_program.TakeSeenDialogs();
                // Only today's folder needs cleanup, because the purge itself removed the old one.
                if (Directory.Exists(sToday)) Directory.Delete(sToday, true);
            }
        }
    }
}
