/*
 * Tests settings, start switches, stored preferences, the file-list filter, resources, error
 * display and recorder settings on the one running program that the "Program" collection shares.
 * Every call into the program goes through the fixture's Ui so it runs on the program's UI thread.
 * Dialogs a step opens are answered by handlers queued beforehand, which the fixture's timer pops
 * while the step blocks inside the dialog. Some helpers read and write the settings XML directly
 * so assertions see what is on disk. The program stays up between tests, so each test restores
 * what it changed in its finally block and clears leftover answers with TakeSeenDialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The rules of the settings, UI, error and recorder side the jobs rest on, run through the
    /// program's own code: user settings over the system defaults and the roaming copy, locked
    /// settings and the start switches, the local preferences read back at start, the file-list
    /// filter, resources, the error mapping and the recorder's settings files.
    /// </summary>
    [Collection("Program")]
    public class SettingsRulesTests
    {
        /// <summary>
        /// The shared fixture; the same instance serves every test of the collection, so state one
        /// test leaves behind is seen by the next.
        /// </summary>
        private readonly ProgramFixture m_program;

        /// <summary>
        /// xUnit injects the collection's fixture here; no start happens per test.
        /// </summary>
        public SettingsRulesTests(ProgramFixture program)
        {
            m_program = program;
        }

        #region helpers

        /// <summary>
        /// The current user's settings file name, used both for the local copy below
        /// USER_ROOT_FOLDER and for the roaming copy below UserSettingsPath.
        /// </summary>
        private static string FileName { get { return UserSettings.CurrentUserFileName; } }

        /// <summary>Loads the user settings as the start does (roaming sync included).</summary>
        private void initUserSettings(string sFolder, string sFile)
        {
            // Replaces the controller's loaded settings, so every later QuickAccess read reflects
            // this file; a test that loads another file must reload the program's own one
            // afterwards.
            m_program.Ui(() => UserSettController.initialize(sFolder, sFile, RoleInfo.UserRole));
        }

        /// <summary>
        /// Puts the program back on its own settings file after a test loaded another file or
        /// changed the roaming copy.
        /// </summary>
        private void reloadOwnUserSettings()
        {
            initUserSettings(DirectoryHelper.USER_ROOT_FOLDER, FileName);
        }

        /// <summary>
        /// Reads the value straight from the XML file, bypassing the program, so a test checks what
        /// was written and not what is held in memory; null when the file has no Setting element
        /// with that ID.
        /// </summary>
        private static string settingInFile(string sFile, SettingID id)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(sFile);
            XmlNode n = doc.SelectSingleNode("/SpeechExecSettings/Setting[@ID='" + id.Name + "']");
            return n == null ? null : n.InnerText;
        }

        /// <summary>
        /// Edits the file directly; if the setting is missing, the cast yields null and the
        /// assignment throws, so the test fails instead of writing nothing.
        /// </summary>
        private static void setSettingInFile(string sFile, SettingID id, string sValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(sFile);
            ((XmlElement)doc.SelectSingleNode("/SpeechExecSettings/Setting[@ID='" + id.Name + "']")).InnerText = sValue;
            doc.Save(sFile);
        }

        /// <summary>Stores a setting with its lock flag, as the user admin wizard leaves it in the file.</summary>
        private void setLocked(SettingID id, string sValue, bool bLocked)
        {
            // Value and lock flag are set together and saved, so the next load or dialog sees the
            // lock.
            m_program.Ui(() =>
            {
                SettingItemBase item = UserSettController.I.SettingsObject.getItem(id);
                item.Value = sValue;
                item.Locked = bLocked;
                UserSettController.I.SettingsObject.setItem(item);
                // Without this save the lock would exist only in memory.
                UserSettController.I.save();
            });
        }

        /// <summary>
        /// Also used as a method group in Where(enabled) in the start-switch test.
        /// </summary>
        private bool enabled(FunctionalityID id)
        {
            return m_program.Ui(() => FunctionalityController.isFunctionalityEnabled(id));
        }

        /// <summary>An empty folder below the inbox, selected; its tree node.</summary>
        private PhysFolderNode selectEmptyFolder(string sName)
        {
            // An empty fill with zero rows expected; CreateDirectory does not fail on an existing
            // folder, so reusing a name reuses the folder.
            showNewFolder(sName, s => { }, 0);
            // showNewFolder has just selected this folder's node, so the selected node is the one
            // returned.
            return m_program.Ui(() => (PhysFolderNode)FolderTreeController.SelectedFolderNode);
        }

        /// <summary>The text a dialog shows: a message box's text, else its type and caption.</summary>
        private static string dialogText(Form f)
        {
            // Message box forms carry a private instance field with their text; other forms don't,
            // and fi stays null.
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            // A message box gives "MessageBox: " plus its text, any other form its type name, ": "
            // and its caption, e.g. "FrmPreferences: " plus the caption.
            return fi != null ? "MessageBox: " + (string)fi.GetValue(f) : f.GetType().Name + ": " + f.Text;
        }

        /// <summary>Runs the step and returns the dialogs it opened (each closed with OK).</summary>
        private List<string> dialogsOf(Action step)
        {
            // Drops earlier seen dialogs and any answers still queued, so the three handlers below
            // are first in line.
            m_program.TakeSeenDialogs();
            List<string> seen = new List<string>();
            // Three handlers record and OK at most three dialogs; a fourth dialog would get the
            // fixture's Cancel and would not appear in the returned list.
            for (int i = 0; i < 3; i++)
            {
                m_program.Answer(f => { seen.Add(dialogText(f)); f.DialogResult = DialogResult.OK; return true; });
            }
            // The step runs synchronously on the UI thread; a modal dialog it opens runs its own
            // message loop, in which the fixture's forms timer still ticks and answers it, so all
            // of them are closed when Ui returns.
            m_program.Ui(step);
            // Removes the handlers the step did not use, so they cannot answer a later step's
            // dialogs.
            m_program.TakeSeenDialogs();
            return seen;
        }

        /// <summary>Answers the next (Mono) file dialog with the given file.</summary>
        private void answerFileDialog(string sFile)
        {
            // Reaches into the file dialog form's private fields: its owning FileDialog, the file
            // name box and the open/save button, then types the name and clicks, as a user would.
            m_program.Answer(f =>
            {
                FileDialog dlg = TestData.field<FileDialog>(f, "owner");
                TestData.field<Control>(dlg, "fileNameComboBox").Text = sFile;
                TestData.field<Button>(dlg, "openSaveButton").PerformClick();
                // True marks the form as answered, so the fixture does not cancel it; the click
                // itself closes the dialog.
                return true;
            });
        }

        /// <summary>
        /// Log of one module under the application data folder; a missing log gives an empty
        /// string, so DoesNotContain passes and Contains fails on it.
        /// </summary>
        private static string logText(string sModule)
        {
            string sLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SpeechExec", "Logs", sModule + ".log");
            return File.Exists(sLog) ? File.ReadAllText(sLog) : "";
        }

        /// <summary>A new folder below the inbox with dictations, shown in the grid.</summary>
        private string showNewFolder(string sName, Action<string> fill, int iRows)
        {
            // The node is fetched on the UI thread; its FolderPath is then read from the test
            // thread.
            PhysFolderNode inbox = m_program.Ui(() => (PhysFolderNode)FolderTreeController.getNode("INBOX_FOLDER"));
            string sPath = Path.Combine(inbox.FolderPath, sName);
            // An existing folder is kept with its files; the preferences test calls this twice on
            // the same name, the second time only to show it again.
            Directory.CreateDirectory(sPath);
            fill(sPath);
            // Looked up again on every try, since a refresh replaces the sub-folder nodes; the
            // path is compared without a trailing '/' and ignoring case.
            Func<PhysFolderNode> node = () => inbox.Nodes.Cast<object>().OfType<PhysFolderNode>()
                .FirstOrDefault(n => string.Equals(n.FolderPath.TrimEnd('/'), sPath, StringComparison.OrdinalIgnoreCase));
            // Each try refreshes the inbox so the new folder gets a node, selects that node once,
            // and succeeds only when selection and the grid's row count both match, within the
            // default ten seconds.
            Assert.True(m_program.WaitFor(() =>
            {
                inbox.refreshInfo();
                PhysFolderNode n = node();
                if (n != null && !n.Selected)
                    n.Selected = true;
                // Row count checked after selection, so a grid still showing the previous folder
                // does not pass.
                return n != null && FolderTreeController.SelectedFolderNode == n && MainGridController.ActiveGrid.Rows.Count == iRows;
            }), "grid did not show " + sName);
            return sPath;
        }

        /// <summary>
        /// Writes a half-second WAV and saves its properties through the program's property object,
        /// so the grid reads them as it reads any dictation.
        /// </summary>
        private void makeDictation(string sFolder, string sName, Action<IDictationProperty> setProps)
        {
            string sWav = TestData.writeWav(Path.Combine(sFolder, sName), 500);
            m_program.Ui(() =>
            {
                IDictationProperty prop = DictContWrapper.getDictationPropertyObject(sWav);
                setProps(prop);
                prop.SaveDictationProperties();
            });
        }

        /// <summary>
        /// File names of the listed rows, sorted so assertions don't depend on the grid's own
        /// order.
        /// </summary>
        private string[] gridFiles()
        {
            return m_program.Ui(() => MainGridController.ActiveGrid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>()
                .Select(r => (string)r.Cells["WL_FILENAME"].Value).OrderBy(s => s).ToArray());
        }

        #endregion

        /// <summary>
        /// A new user's file is made from the system default settings file (values, and the
        /// folders of both roles); the object reads only its role's folders, and a save keeps the
        /// other role's folders in the file; values and folder changes come back on reload.
        /// </summary>
        [Fact]
        public void UserFileStartsFromTheSystemDefaultsAndKeepsValuesAndFoldersOverSaveAndReload()
        {
            // The system default settings file is edited on disk; its text is kept and written
            // back in finally.
            string sSysFile = CommonRegistrySettings.CommonInstance.SystemDefaultSettingsFile;
            string sSysBefore = File.ReadAllText(sSysFile);
            // A new user folder below the run's home; the file does not exist yet, so the load
            // builds it from the system defaults.
            string sDir = Path.Combine(m_program.Home, "rs_users");
            string sFile = Path.Combine(sDir, "rs_user1.xml");
            try
            {
                // An unusual value, so reading 77 proves the new file was built from the edited
                // defaults.
                setSettingInFile(sSysFile, SettingIDs.WL_PurgingDays, "77");
                initUserSettings(sDir, "rs_user1.xml");
                Assert.Equal(77, m_program.Ui(() => UserSettController.QuickAccess.WL_PurgingDays));
                // The new file holds the transcriptionist role's folders too, while the object
                // loaded for the user role returns no such folder.
                Assert.Contains("Type=\"TRAN_PENDING_FOLDER\"", File.ReadAllText(sFile));
                Assert.Null(m_program.Ui(() => UserSettController.I.getFolderItem(FolderType.TRAN_PENDING_FOLDER)));

                // Changes a value (77 to 5) and an author folder's display name, then saves them
                // to the test user's file.
                m_program.Ui(() =>
                {
                    UserSettController.I.setIntItemValue(SettingIDs.WL_PurgingDays, 5);
                    FolderItem fi = UserSettController.I.getFolderItem(FolderType.AUTH_ARCHIVE_FOLDER);
                    fi.DisplayName = "rs archive";
                    UserSettController.I.SettingsObject.setFolderItem(fi);
                    UserSettController.I.save();
                });
                // Reloading the same file must bring back both changes.
                initUserSettings(sDir, "rs_user1.xml");
                Assert.Equal(5, m_program.Ui(() => UserSettController.QuickAccess.WL_PurgingDays));
                Assert.Equal("rs archive", m_program.Ui(() => UserSettController.I.getFolderItem(FolderType.AUTH_ARCHIVE_FOLDER).DisplayName));
                // The save kept the other role's folder entries that the object never loaded.
                Assert.Contains("Type=\"TRAN_PENDING_FOLDER\"", File.ReadAllText(sFile));
            }
            finally
            {
                // Defaults are restored before the own settings are reloaded.
                File.WriteAllText(sSysFile, sSysBefore);
                reloadOwnUserSettings();
                // Removes the test user's file from the roaming settings path as well, so no later
                // load picks it up.
                File.Delete(Path.Combine(CommonRegistrySettings.CommonInstance.UserSettingsPath, "rs_user1.xml"));
            }
        }

        /// <summary>
        /// The roaming copy replaces the local file only when it is newer and passes the settings
        /// validator: an older copy is overwritten by the local file, a newer but damaged or
        /// invalid one is left and the local settings stay.
        /// </summary>
        [Fact]
        public void RoamingCopyIsTakenOnlyWhenNewerAndValid()
        {
            string sLocal = Path.Combine(DirectoryHelper.USER_ROOT_FOLDER, FileName);
            string sRemote = Path.Combine(CommonRegistrySettings.CommonInstance.UserSettingsPath, FileName);
            // Kept to restore at the end; 21 below is just a value that differs from the other
            // copies' 22 and 23.
            int iOld = m_program.Ui(() => UserSettController.QuickAccess.WL_StartupDelaySeconds);
            try
            {
                // The change is saved to the local file, whose text is then taken as the
                // known-good copy.
                m_program.Ui(() => UserSettController.I.setIntItemValue(SettingIDs.WL_StartupDelaySeconds, 21));
                string sGood = File.ReadAllText(sLocal);

                Directory.CreateDirectory(Path.GetDirectoryName(sRemote));
                // A roaming copy holding 22, dated an hour older than now.
                File.WriteAllText(sRemote, sGood.Replace(">21</Setting>", ">22</Setting>"));
                File.SetLastWriteTime(sRemote, DateTime.Now.AddHours(-1));
                // Older roaming copy: the local 21 stays in use, and the roaming file is
                // overwritten with it, so it now reads 21.
                reloadOwnUserSettings();
                Assert.Equal(21, m_program.Ui(() => UserSettController.QuickAccess.WL_StartupDelaySeconds));
                Assert.Equal("21", settingInFile(sRemote, SettingIDs.WL_StartupDelaySeconds));

                // Each holds 23 and is damaged one way: cut to half its length, a wrong
                // SettingsType, or a setting with an empty ID.
                string[] damaged =
                {
                    sGood.Replace(">21</Setting>", ">23</Setting>").Substring(0, sGood.Length / 2),
                    sGood.Replace(">21</Setting>", ">23</Setting>").Replace("SettingsType=\"UserSettings\"", "SettingsType=\"Other\""),
                    sGood.Replace(">21</Setting>", ">23</Setting>").Replace("ID=\"WL_PurgingDays\"", "ID=\"\""),
                };
                foreach (string sBad in damaged)
                {
                    File.WriteAllText(sRemote, sBad);
                    // Dated an hour newer, so only the validator can keep the copy out.
                    File.SetLastWriteTime(sRemote, DateTime.Now.AddHours(1));
                    reloadOwnUserSettings();
                    // Rejected: 21 stays both in memory and in the local file.
                    Assert.Equal(21, m_program.Ui(() => UserSettController.QuickAccess.WL_StartupDelaySeconds));
                    Assert.Equal("21", settingInFile(sLocal, SettingIDs.WL_StartupDelaySeconds));
                }
            }
            finally
            {
                // The roaming copy is removed before the value is set back.
                File.Delete(sRemote);
                m_program.Ui(() => UserSettController.I.setIntItemValue(SettingIDs.WL_StartupDelaySeconds, iOld));
            }
        }

        /// <summary>
        /// A locked setting keeps its value when the Preferences dialog is closed with OK even if
        /// its editor was changed; a locked folder setting makes the folder properties read-only
        /// and takes away the folder commands beyond Properties.
        /// </summary>
        [Fact]
        public void LockedSettingsAreNotOverwrittenAndLockTheFolderCommands()
        {
            // Original values, kept for the restore in finally.
            int iPurge = m_program.Ui(() => UserSettController.QuickAccess.WL_PurgingDays);
            int iDelay = m_program.Ui(() => UserSettController.QuickAccess.WL_StartupDelaySeconds);
            string sOverride = m_program.Ui(() => UserSettController.I.getBoolItem(SettingIDs.Folder_OverrideSettingsItem).Value);
            try
            {
                // Locks the purging days at their current value.
                setLocked(SettingIDs.WL_PurgingDays, iPurge.ToString(), true);
                // For the Preferences dialog: raises purging days by 7 and startup delay by 3
                // through the panel's private editor map keyed by setting name, then clicks OK;
                // any other dialog returns false and is cancelled.
                m_program.Answer(f =>
                {
                    FrmPreferences pref = f as FrmPreferences;
                    if (pref == null) return false;
                    Dictionary<string, Control> editors = TestData.field<Dictionary<string, Control>>(TestData.field<SettingsPanel>(pref, "m_panel"), "m_valueEditors");
                    ((NumericUpDown)editors[SettingIDs.WL_PurgingDays.Name]).Value = iPurge + 7;
                    ((NumericUpDown)editors[SettingIDs.WL_StartupDelaySeconds.Name]).Value = iDelay + 3;
                    ((Button)pref.AcceptButton).PerformClick();
                    return true;
                });
                // The dialog opens inside this call and is answered by the handler above before it
                // returns.
                m_program.Ui(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_SETT_GENERAL));
                // The unlocked delay took the +3; the locked purging days kept their value in
                // memory and in the file.
                Assert.Equal(iDelay + 3, m_program.Ui(() => UserSettController.QuickAccess.WL_StartupDelaySeconds));
                Assert.Equal(iPurge, m_program.Ui(() => UserSettController.QuickAccess.WL_PurgingDays));
                Assert.Equal(iPurge.ToString(), settingInFile(Path.Combine(DirectoryHelper.USER_ROOT_FOLDER, FileName), SettingIDs.WL_PurgingDays));

                PhysFolderNode node = selectEmptyFolder("rs_lockdir");
                // Updates the folder commands for the selected folder, then reads: any editable
                // folder property, create sub-folder, delete, properties.
                Func<bool[]> folderState = () => m_program.Ui(() =>
                {
                    FolderTreeController.updateFolderRelatedFunctionality();
                    return new[]
                    {
                        FolderTreeController.getFolderNodePropColl(node).Cast<Property>().Any(p => p.Editable),
                        FunctionalityController.isFunctionalityEnabled(FunctionalityID.MNU_FOLDER_CREATE_SUB_FOLDER),
                        FunctionalityController.isFunctionalityEnabled(FunctionalityID.MNU_FOLDER_DELETE),
                        FunctionalityController.isFunctionalityEnabled(FunctionalityID.MNU_FOLDER_PROPERTIES),
                    };
                });
                // Unlocked: everything available.
                Assert.Equal(new[] { true, true, true, true }, folderState());
                // Locks the override setting at its current value, so only the lock changes.
                setLocked(SettingIDs.Folder_OverrideSettingsItem, sOverride, true);
                // Properties stays enabled but shows nothing editable; create and delete go away.
                Assert.Equal(new[] { false, false, false, true }, folderState());
            }
            finally
            {
                // Unlocks both settings, restores the delay, refreshes folder commands and drops
                // dialogs the test left.
                setLocked(SettingIDs.WL_PurgingDays, iPurge.ToString(), false);
                setLocked(SettingIDs.Folder_OverrideSettingsItem, sOverride, false);
                m_program.Ui(() => UserSettController.I.setIntItemValue(SettingIDs.WL_StartupDelaySeconds, iDelay));
                m_program.Ui(() => FolderTreeController.updateFolderRelatedFunctionality());
                m_program.TakeSeenDialogs();
            }
        }

        /// <summary>
        /// The start switches as Main sets them: /p disables the recorder commands and /v the
        /// folder and column commands for good (they cannot be enabled later, and the menu items
        /// follow); without switches a locked recorder-configuration button disables only its command.
        /// </summary>
        [Fact]
        public void ProtectSwitchesAndALockedRecorderButtonDisableTheirCommands()
        {
            // The command line the fixture set, restored in finally.
            CommandLineParameters original = WorklistMainClass.CommandLineInfo;
            // Snapshot, via a private static field, of every UI-dependent functionality's enabled
            // state, to put back after the restarts below.
            Dictionary<string, bool> before = m_program.Ui(() =>
                ((EnabledFunctionalities)typeof(FunctionalityController).GetField("m_UIDependentFunctionalities", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))
                    .AllFunctionalty.ToDictionary(f => f.FuncID.ID, f => f.Enabled));
            // Repeats the start's functionality setup for the given switches: parse, reinitialize,
            // register by application and role, then fire the state events so menus and toolbars
            // follow.
            Action<string> start = sArgs => m_program.Ui(() =>
            {
                CommandLineParameters p = new CommandLineParameters();
                // Padded with spaces, as the fixture parses its empty line.
                p.ParseCommandLineString(" " + sArgs + " ");
                WorklistMainClass.CommandLineInfo = p;
                FunctionalityController.initialize();
                FunctionalityController.registerAppDependentFunctionalities(WorklistMainClass.AppType);
                FunctionalityController.registerRoleDependentFunctionalities(WorklistMainClass.AppType, RoleInfo.UserRole);
                FunctionalityController.fireEnabledStateChangedEvents();
            });
            // Recorder commands that /p must disable.
            FunctionalityID[] dpm =
            {
                FunctionalityID.MNU_DPM_CONFIG, FunctionalityID.MNU_DPM_WIZARD, FunctionalityID.MNU_DPM_DOWNLOAD_SETT_FROM_DEVICE,
                FunctionalityID.MNU_DPM_UPLOAD_SETT_TO_DEVICE, FunctionalityID.MNU_DPM_IMPORT_DPM_SETTINGS,
                FunctionalityID.MNU_DPM_EXPORT_DPM_SETTINGS, FunctionalityID.FUNC_DPM_CONFIG_DOWNLOAD_SETTINGS,
            };
            // Folder and column commands that /v must disable.
            FunctionalityID[] view =
            {
                FunctionalityID.MNU_FOLDER_PROPERTIES, FunctionalityID.MNU_FOLDER_REMOVE_FROM_TREE, FunctionalityID.MNU_FOLDER_DELETE,
                FunctionalityID.MNU_FOLDER_RENAME, FunctionalityID.MNU_TREE_CREATE_TOP_FOLDER, FunctionalityID.MNU_VIEW_COLUMNS_DIALOG,
            };
            try
            {
                // With a folder selected these folder commands would normally be enabled.
                selectEmptyFolder("rs_protectdir");
                start("/p /v");
                // Enabling them explicitly must not undo the switches.
                m_program.Ui(() =>
                {
                    foreach (FunctionalityID id in dpm.Concat(view))
                        FunctionalityController.enableFunctionality(id);
                    FolderTreeController.updateFolderRelatedFunctionality();
                });
                // Lists the IDs still enabled, so a failure names them; none may remain.
                Assert.Empty(dpm.Concat(view).Where(enabled).Select(id => id.ID));
                Assert.False(enabled(FunctionalityID.MNU_FOLDER_CREATE_SUB_FOLDER));
                // The toolbar item follows its command.
                Assert.False(m_program.Ui(() => m_program.MainForm.ToolbarMan.Tools[FunctionalityID.MNU_VIEW_COLUMNS_DIALOG.ID].SharedProps.Enabled));
                // A command neither switch covers stays enabled.
                Assert.True(enabled(FunctionalityID.MNU_SETT_GENERAL));

                // A start without switches lifts both blocks.
                start("");
                m_program.Ui(() => FolderTreeController.updateFolderRelatedFunctionality());
                Assert.True(enabled(FunctionalityID.MNU_FOLDER_CREATE_SUB_FOLDER) && enabled(FunctionalityID.MNU_FOLDER_RENAME));
                Assert.True(enabled(FunctionalityID.MNU_DPM_CONFIG) && enabled(FunctionalityID.MNU_VIEW_COLUMNS_DIALOG));
                Assert.True(m_program.Ui(() => m_program.MainForm.ToolbarMan.Tools[FunctionalityID.MNU_VIEW_COLUMNS_DIALOG.ID].SharedProps.Enabled));
                // The recorder-configuration button setting is True but locked; the restart must
                // then disable the configuration command and its download only.
                setLocked(SettingIDs.DPM_DPMConfigButtonEnabled, "True", true);
                start("");
                Assert.False(enabled(FunctionalityID.MNU_DPM_CONFIG));
                Assert.False(enabled(FunctionalityID.FUNC_DPM_CONFIG_DOWNLOAD_SETTINGS));
                Assert.True(enabled(FunctionalityID.MNU_DPM_WIZARD));
            }
            finally
            {
                // Unlocks, then rebuilds functionality with the original command line and writes
                // back the snapshot states, followed by one round of state events.
                setLocked(SettingIDs.DPM_DPMConfigButtonEnabled, "True", false);
                m_program.Ui(() =>
                {
                    WorklistMainClass.CommandLineInfo = original;
                    FunctionalityController.initialize();
                    FunctionalityController.registerAppDependentFunctionalities(WorklistMainClass.AppType);
                    FunctionalityController.registerRoleDependentFunctionalities(WorklistMainClass.AppType, RoleInfo.UserRole);
                    FolderTreeController.updateFolderRelatedFunctionality();
                    foreach (KeyValuePair<string, bool> kv in before)
                        FunctionalityController.setFunctionalityEnabledState(new FunctionalityID(kv.Key, false), kv.Value, false);
                    FunctionalityController.fireEnabledStateChangedEvents();
                });
            }
        }

        /// <summary>
        /// What the program stores of its tree and filter at exit is read back from the
        /// preferences file at start: the selected top folder, the expanded state of the top
        /// folders, and the filter with its on/off state.
        /// </summary>
        [Fact]
        public void TreeAndFilterPreferencesAreReadBackFromTheFileAtStart()
        {
            // Two dictations by different authors, both listed before any filter is set.
            string sPath = showNewFolder("rs_prefs", s =>
            {
                makeDictation(s, "rsp_pia.wav", p => p.Author = "Pia");
                makeDictation(s, "rsp_quinn.wav", p => p.Author = "Quinn");
            }, 2);
            Func<string, FolderNodeBase> root = sKey => m_program.Ui(() => FolderTreeController.getNode(sKey));
            FolderNodeBase inbox = root("INBOX_FOLDER"), finish = root("AUTH_FINISH_FOLDER"), sent = root("SENT_FOLDER");
            // Role index under which the preferences store the filter.
            int iRole = RoleInfo.UserRoleAsInt;
            try
            {
                // Sets up the state as at exit: a top folder selected, inbox expanded, author
                // folder collapsed, an author filter stored and turned on, then writes selection,
                // expanded state and preferences to the file.
                m_program.Ui(() =>
                {
                    sent.Selected = true;
                    inbox.Expanded = true;
                    finish.Expanded = false;
                    GridFilter filter = new GridFilter();
                    filter.Conditions.Add(new GridFilterCondition("Author", enGridFilterOperator.Equals, "Pia"));
                    LocalPreferencesManager.I.storeFilteringInfo(iRole, true, filter);
                    FolderTreeController.saveSelectedFolder();
                    FolderTreeController.saveFoldersExpandedState();
                    LocalPreferencesManager.safeUpdatePreferences();
                    string sFile = LocalPreferencesManager.I.LocalPreferencesFilePath;
                    // The preferences file as written at exit.
                    string sAtExit = File.ReadAllText(sFile);

                    // the state changes; the next start reads the file as it was written at exit
                    LocalPreferencesManager.I.storeFilteringInfo(iRole, false, null);
                    // Writing the changed state overwrites the file; the exit text is then put
                    // back, so memory and file now disagree.
                    inbox.Selected = true;
                    inbox.Expanded = false;
                    finish.Expanded = true;
                    LocalPreferencesManager.safeUpdatePreferences();
                    File.WriteAllText(sFile, sAtExit);
                    // The loads the start does; they must restore the exit state from the file
                    // alone.
                    LocalPreferencesManager.create();
                    FolderDSManager.I.loadSavedFilter();
                    FolderTreeController.loadPreSelectedFolder();
                    FolderTreeController.loadFoldersExpandedState();
                });
                // Selection and expanded flags joined as text, e.g. "True True False".
                Assert.Equal("True True False", m_program.Ui(() => sent.Selected + " " + inbox.Expanded + " " + finish.Expanded));
                Assert.True(m_program.Ui(() => FolderDSManager.I.UseFilters));
                // Same folder shown again; the restored filter leaves one row.
                showNewFolder("rs_prefs", s => { }, 1);
                Assert.Equal(new[] { "rsp_pia.wav" }, gridFiles());
            }
            finally
            {
                m_program.Ui(() =>
                {
                    // Turns filtering off and clears the filter so later tests see all rows.
                    LocalPreferencesManager.I.storeFilteringInfo(iRole, false, null);
                    FolderDSManager.I.setFileListFilter(null, "");
                    FunctionalityHandlers.changeFilteringOfDictationList(false);
                });
                Directory.Delete(sPath, true);
            }
        }

        /// <summary>
        /// A saved filter becomes the grid's row filter over the filterable columns: text,
        /// number, date (whole days) and ID conditions, joined with AND or OR; the filter designer
        /// keeps a text condition on the file name as it is.
        /// </summary>
        [Fact]
        public void SavedFilterConditionsLimitTheListByTextNumberDateAndId()
        {
            // Priorities 1, 5 and 9; download times on three consecutive days, the second late in
            // the evening and the third just after midnight, to test whole-day date comparison.
            string sPath = showNewFolder("rs_filter", s =>
            {
                makeDictation(s, "rsf_alpha.wav", p => { p.Author = "Ann"; p.SetCustomProperty("Priority", 1); p.DownloadDate = new DateTime(2021, 3, 1, 10, 0, 0); });
                makeDictation(s, "rsf_beta.wav", p => { p.Author = "Bob"; p.SetCustomProperty("Priority", 5); p.DownloadDate = new DateTime(2021, 3, 2, 23, 30, 0); });
                makeDictation(s, "rsf_gamma.wav", p => { p.Author = "Ann"; p.SetCustomProperty("Priority", 9); p.DownloadDate = new DateTime(2021, 3, 3, 0, 10, 0); });
            }, 3);
            int iRole = RoleInfo.UserRoleAsInt;
            // Each condition is "column operator value" split on spaces, so a value cannot contain
            // a space; MatchAll true joins them with AND, false with OR.
            Func<bool, string[], string[]> rows = (bAnd, conds) =>
            {
                GridFilter filter = new GridFilter();
                filter.MatchAll = bAnd;
                foreach (string c in conds)
                {
                    string[] p = c.Split(' ');
                    filter.Conditions.Add(new GridFilterCondition(p[0], (enGridFilterOperator)Enum.Parse(typeof(enGridFilterOperator), p[1]), p[2]));
                }
                // Stores and loads the filter as a start would, then pumps so the grid applies it.
                m_program.Ui(() => { LocalPreferencesManager.I.storeFilteringInfo(iRole, true, filter); FolderDSManager.I.loadSavedFilter(); });
                m_program.Pump(100);
                // Strips the four-character prefix and the ".wav" ending: "rsf_gamma.wav" has 13
                // characters, Substring(4, 5) gives "gamma".
                return gridFiles().Select(f => f.Substring(4, f.Length - 8)).ToArray();
            };
            try
            {
                // AND: alpha matches the author but has priority 1, so only gamma (9) passes.
                Assert.Equal(new[] { "gamma" }, rows(true, new[] { "Author Equals Ann", "Priority Greater 3" }));
                // OR: beta by author, gamma by priority 9.
                Assert.Equal(new[] { "beta", "gamma" }, rows(false, new[] { "Author Equals Bob", "Priority GreaterOrEqual 9" }));
                Assert.Equal(new[] { "alpha", "beta" }, rows(true, new[] { "Priority LessOrEqual 5" }));
                // Beta's late-evening time still equals its day.
                Assert.Equal(new[] { "beta" }, rows(true, new[] { "DPMDownloadDate Equals 2021-03-02" }));
                // Gamma, just after midnight of the third day, is not before that day.
                Assert.Equal(new[] { "alpha", "beta" }, rows(true, new[] { "DPMDownloadDate Less 2021-03-03" }));
                // Beta's late evening is not after its own day.
                Assert.Equal(new[] { "gamma" }, rows(true, new[] { "DPMDownloadDate Greater 2021-03-02" }));
                // The extension column filters by the enum's integer value.
                Assert.Equal(new[] { "alpha", "beta", "gamma" }, rows(true, new[] { "WL_EXTENSION Equals " + (int)Common.Enums.MediaExtension.wav }));
                Assert.Empty(rows(true, new[] { "WL_EXTENSION NotEquals " + (int)Common.Enums.MediaExtension.wav }));
                // Only "rsf_beta.wav" contains "ta".
                Assert.Equal(new[] { "beta" }, rows(true, new[] { "WL_FILENAME Contains ta" }));
                Assert.Equal(new[] { "alpha" }, rows(true, new[] { "WL_FILENAME StartsWith rsf_a" }));

                // the designer opened on this filter and closed with OK changes nothing
                m_program.Answer(f => { ((Form)f).AcceptButton.PerformClick(); return true; });
                // The designer opens inside this call and is closed with OK by the handler queued
                // above.
                m_program.Ui(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_VIEW_EDIT_FILTER));
                // Single throws unless exactly one condition is left.
                GridFilterCondition cond = m_program.Ui(() => FolderDSManager.I.FileListFilter.Conditions.Single());
                Assert.Equal("WL_FILENAME StartsWith rsf_a", cond.ColumnID + " " + cond.Operator + " " + cond.Value);
                Assert.Equal(new[] { "rsf_alpha.wav" }, gridFiles());
            }
            finally
            {
                // Turns filtering off, clears the filter and drops leftover dialogs before the
                // folder goes.
                m_program.Ui(() =>
                {
                    LocalPreferencesManager.I.storeFilteringInfo(iRole, false, null);
                    FolderDSManager.I.setFileListFilter(null, "");
                    FunctionalityHandlers.changeFilteringOfDictationList(false);
                });
                m_program.TakeSeenDialogs();
                Directory.Delete(sPath, true);
            }
        }

        /// <summary>
        /// Menu texts and shortcuts come from the program's string resources; a missing string
        /// comes back as its key and is logged, a missing shortcut (asked for without logging)
        /// gives no shortcut and no log line.
        /// </summary>
        [Fact]
        public void ResourceLookupGivesTheTextOrTheKeyAndLogsOnlyWhenAsked()
        {
            // The copy tool as the toolbar was built at start.
            ToolBase copy = m_program.Ui(() => m_program.MainForm.ToolbarMan.Tools[FunctionalityID.MNU_EDIT_COPY.ID]);
            // The ampersand marking the mnemonic is removed before comparing.
            Assert.Equal("Copy", m_program.Ui(() => copy.SharedProps.Caption.Replace("&", "")));
            Assert.Equal(Shortcut.CtrlC, m_program.Ui(() => copy.SharedProps.Shortcut));

            // A tool that is not on the toolbar, used only to run the lookup.
            ButtonTool tool = new ButtonTool("rs_tool");
            // Calls the private static initializer by reflection with a key that has no resource
            // string.
            m_program.Ui(() => typeof(Helpers.InitHelpers.MainToolbarInitHelper)
                .GetMethod("initLocalizedToolProperties", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { tool, "RS_NO_SUCH_TEXT" }));
            // Caption falls back to the key; no shortcut is set.
            Assert.Equal("RS_NO_SUCH_TEXT", tool.SharedProps.Caption);
            Assert.Equal(Shortcut.None, tool.SharedProps.Shortcut);
            string sLog = logText("Resources");
            // The missing text is logged, but not its shortcut key, the key with "SHORTCUT_" in
            // front.
            Assert.Contains("Missing resource entry 'RS_NO_SUCH_TEXT'", sLog);
            Assert.DoesNotContain("SHORTCUT_RS_NO_SUCH_TEXT", sLog);
        }

        /// <summary>
        /// The error display maps exceptions to forms and messages: a refused licence and an
        /// expired trial open their own forms, delivery and file errors show their own message,
        /// any other error the internal-error text with its message; site-licence errors are not logged.
        /// </summary>
        [Fact]
        public void ErrorsAreShownByKindAndLicenceErrorsOpenTheirForms()
        {
            // Shows the error through dialogsOf and requires exactly one dialog, whose text or
            // type is returned.
            Func<Exception, string> shown = ex =>
            {
                List<string> seen = dialogsOf(() => ErrorHelper.ShowErrorMessage(ex));
                Assert.Single(seen);
                return seen[0];
            };
            Assert.StartsWith("FrmInvalidLicense", shown(new Dictation.Licensing.ExInvalidLicense()));
            Assert.StartsWith("FrmTrialExpired", shown(new Dictation.Licensing.ExTrialPeriodExpired()));
            Assert.Equal("MessageBox: rs mail server refused", shown(new Delivery.ExBaseDeliveryException("rs mail server refused")));
            Assert.Equal("MessageBox: rs disk full", shown(new IOException("rs disk full")));
            // Internal-error text followed directly by the message in parentheses.
            Assert.Equal("MessageBox: " + Common.Resources.ResManCommonErrors.GetString(Common.Resources.ResIdsCommonErrors.INTERNAL) + "(rs odd state)",
                shown(new InvalidOperationException("rs odd state")));
            // A general error also reaches the log.
            Assert.Contains("rs odd state", logText("Worklist"));

            // Its message is shown but must not appear in the log.
            Exception site = new Dictation.Licensing.ExInvalidSiteLicense();
            Assert.Equal("MessageBox: " + site.Message, shown(site));
            Assert.DoesNotContain(site.Message, logText("Worklist"));
        }

        /// <summary>
        /// The recorder's settings go to an .ini file and come back from one onto the recorder
        /// (File dialogs as the menu items open them); without a recorder the export says so and
        /// writes nothing.
        /// </summary>
        [Fact]
        public void RecorderSettingsRoundTripThroughAnIniFileAndNeedTheRecorder()
        {
            // The recorder drive folder below local application data; once it exists the program
            // reports a connected recorder, and deleting it disconnects it.
            string sDrive = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "zentevik", "speechexec", "dpm");
            string sExport = Path.Combine(m_program.Home, "rs_recorder.ini");
            string sImport = Path.Combine(m_program.Home, "rs_recorder_in.ini");
            // No dialog may be open before the test starts, or it would take the queued answers.
            Assert.True(m_program.WaitFor(() => !Application.OpenForms.Cast().Any(f => f != m_program.MainForm && f.Visible && f.Modal)));
            m_program.TakeSeenDialogs();
            // Kept to restore in finally; switched off for the test.
            bool bAuto = m_program.Ui(() => UserSettController.I.getBoolItem(SettingIDs.DPM_AutoDownloadEnabled).BoolValue);
            try
            {
                m_program.Ui(() => UserSettController.I.setBoolItemValue(SettingIDs.DPM_AutoDownloadEnabled, false));
                // Built under another name and then moved, so the folder appears at once with its
                // INI file.
                Directory.CreateDirectory(sDrive + ".new");
                File.WriteAllText(Path.Combine(sDrive + ".new", "DPM_DEVICE.INI"), "[Settings]\r\nKeyword4Label=rs_label\r\n");
                Directory.Move(sDrive + ".new", sDrive);
                // Waits for the connection, pumps, then drops dialogs the connection opened.
                Assert.True(m_program.WaitFor(() => DPMController.I.IsConnected, 5000));
                m_program.Pump(300);
                m_program.TakeSeenDialogs();

                // Queued before the command, since the file dialog opens inside it.
                answerFileDialog(sExport);
                m_program.Ui(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_DPM_EXPORT_DPM_SETTINGS));
                Assert.Contains("Keyword4Label=rs_label", File.ReadAllText(sExport));

                // Import file equal to the export except for the changed label.
                File.WriteAllText(sImport, File.ReadAllText(sExport).Replace("Keyword4Label=rs_label", "Keyword4Label=rs_changed"));
                answerFileDialog(sImport);
                m_program.Ui(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_DPM_IMPORT_DPM_SETTINGS));
                // The import wrote the changed value into the recorder's INI file.
                Assert.Contains("Keyword4Label=rs_changed", File.ReadAllText(Path.Combine(sDrive, "DPM_DEVICE.INI")));

                // Disconnects and removes the export, so its absence afterwards proves the failed
                // export wrote nothing.
                Directory.Delete(sDrive, true);
                Assert.True(m_program.WaitFor(() => !DPMController.I.IsConnected, 5000));
                File.Delete(sExport);
                List<string> seen = dialogsOf(() => FunctionalityController.executeFunctionality(FunctionalityID.MNU_DPM_EXPORT_DPM_SETTINGS));
                // The only dialog is the no-connected-device message.
                Assert.Equal(new[] { "MessageBox: " + Resources.ResManWLStrings.GetString(Resources.WLResIDs.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE) }, seen);
                Assert.False(File.Exists(sExport));
            }
            finally
            {
                // Removes the drive folder if a failure left it, waits for disconnect, restores
                // the setting and clears dialogs.
                if (Directory.Exists(sDrive))
                    Directory.Delete(sDrive, true);
                m_program.WaitFor(() => !DPMController.I.IsConnected, 5000);
                m_program.Ui(() => UserSettController.I.setBoolItemValue(SettingIDs.DPM_AutoDownloadEnabled, bAuto));
                m_program.TakeSeenDialogs();
            }
        }
    }
}
