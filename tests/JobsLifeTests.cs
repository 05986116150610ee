using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Infragistics.Win.UltraWinToolbars;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using static Zentevik.GALNENIA.SpeechExec.Worklist.Tests.TestData;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// Life-cycle jobs: start, single instance, licence gate, hidden start,
    /// delay and autostart, settings roaming, window and tray, exit, and the
    /// Settings/Help menu items OS audio, help and about.
    /// </summary>
    [Collection("Program")]
    public class JobsLifeTests
    {
        private readonly ProgramFixture m_program;

        public JobsLifeTests(ProgramFixture program)
        {
            m_program = program;
        }

        private FrmWorkListMain Main { get { return m_program.MainForm; } }

        private static bool? s_bCanMinimize;

        /// <summary>
        /// Whether this display minimizes windows at all: a bare X server without a window manager
        /// (as under xvfb-run) leaves a minimized window as it is.
        /// </summary>
        private bool CanMinimize
        {
            get
            {
                if (s_bCanMinimize == null)
                {
                    Form probe = null;
                    m_program.Ui(() => { probe = new Form(); probe.ShowInTaskbar = false; probe.Show(); probe.WindowState = FormWindowState.Minimized; });
                    m_program.Pump(300);
                    s_bCanMinimize = m_program.Ui(() => probe.WindowState == FormWindowState.Minimized);
                    m_program.Ui(() => probe.Dispose());
                }
                return s_bCanMinimize.Value;
            }
        }

        /// <summary>Minimized, where the display can minimize.</summary>
        private void assertMinimized()
        {
            if (CanMinimize)
            {
                Assert.Equal(FormWindowState.Minimized, m_program.Ui(() => Main.WindowState));
            }
        }

        /// <summary>Brings the main window back to its normal, shown state.</summary>
        private void restoreWindow()
        {
            m_program.Ui(() => Main.activateWindow());
            m_program.Pump(200);
        }

        /// <summary>A new home gets settings with system defaults and the whole main window.</summary>
        [Fact]
        public void NewUserStartShowsTheMainWindowWithSystemDefaultSettings()
        {
            string sUserFile = Path.Combine(m_program.Home, "speechexec/user/" + UICommon.UserSettings.UserSettings.CurrentUserFileName);
            Assert.True(File.Exists(sUserFile));
            string sDefaults = File.ReadAllText(CommonRegistrySettings.CommonInstance.SystemDefaultSettingsFile);
            Assert.Contains("WL_StartupHiddenMode", sDefaults);
            Assert.False(m_program.Ui(() => UserSettController.QuickAccess.WL_StartupHiddenMode));

            string[] menus = m_program.Ui(() => Main.MainMenuStrip.Items.Cast<ToolStripItem>().Where(i => i.Visible).Select(i => i.Text.Replace("&", "")).ToArray());
            Assert.Equal(new[] { "File", "Edit", "Folder", "Settings", "View", "Help" }, menus);
            Assert.True(m_program.Ui(() => MainToolbarController.MainToolbar.Visible));
            Assert.True(m_program.Ui(() => Main.FolderTree.Visible && Main.FolderTree.Nodes.Count > 0));
            Assert.True(m_program.Ui(() => MainGridController.ActiveGrid != null && MainGridController.ActiveGrid.Visible));
            Assert.True(m_program.Ui(() => field<Control>(Main, "SB").Visible));
            // the splash is gone, the main window runs its message loop
            Assert.DoesNotContain(m_program.Ui(() => Application.OpenForms.Cast().Select(f => f.GetType().Name).ToArray()), n => n.Contains("Splash"));
        }

        /// <summary>
        /// A second start while one runs is not first and brings the running window to the
        /// front. Both instances are made in this process: Mono sees named mutexes only inside one process.
        /// </summary>
        [Fact]
        public void SecondInstanceIsNotFirstAndBringsTheWindowForward()
        {
            WorklistMainClass.SingleInstance first = null, second = null;
            try
            {
                m_program.Ui(() => Main.minimizeApplication(false));
                m_program.Pump(200);
                m_program.Ui(() => { first = new WorklistMainClass.SingleInstance(); });
                Assert.True(first.IsFirst);
                m_program.Ui(() => { second = new WorklistMainClass.SingleInstance(); });
                Assert.False(second.IsFirst);
                // the minimized window was restored (OpenIcon)
                Assert.Equal(FormWindowState.Normal, m_program.Ui(() => Main.WindowState));
            }
            finally
            {
                m_program.Ui(() =>
                {
                    if (second != null) second.Dispose();
                    if (first != null) first.Dispose();
                    foreach (string f in new[] { "m_mtxDictSingleInstance", "m_mtxCommonSingleInstance" })
                    {
                        foreach (WorklistMainClass.SingleInstance si in new[] { second, first })
                        {
                            System.Threading.Mutex m = si == null ? null : field<System.Threading.Mutex>(si, f);
                            if (m != null) m.Close();
                        }
                    }
                });
                restoreWindow();
            }
        }

        /// <summary>The licence is asked for at start-up and refused; the Dictate start goes on.</summary>
        [Fact]
        public void RefusedLicenceRequestLetsTheDictateStartGoOn()
        {
            string sLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SpeechExec/Logs/Licensing.log");
            string sText = File.ReadAllText(sLog);
            Assert.Contains("refused (type '5EA6B0A5-21F0-41a6-A067-D989C5B34C79', AUTHORSITE", sText);
            Assert.True(m_program.Ui(() => Main.Visible));
            // the release at exit goes through the same licensing object without error
            m_program.Ui(() => WorklistMainClass.FreeLicenses());
        }

        /// <summary>
        /// With /h the main window goes to the tray and leaves the taskbar; Mono/X11 drops a
        /// minimize made before the window is shown, so the load itself leaves the window as it is.
        /// </summary>
        [Fact]
        public void HiddenStartMinimizesToTheTray()
        {
            CommandLineParameters before = WorklistMainClass.CommandLineInfo;
            try
            {
                CommandLineParameters hidden = new CommandLineParameters();
                hidden.ParseCommandLineString(" /h ");
                WorklistMainClass.CommandLineInfo = hidden;
                Assert.True(m_program.Ui(() => { call(Main, "OnLoad", EventArgs.Empty); return Main.ShowInTaskbar; }));
                m_program.Pump(300);
                assertMinimized();
                Assert.False(m_program.Ui(() => Main.ShowInTaskbar));
                TrayIconWrapper tray = field<TrayIconWrapper>(Main, "m_trayIconWrapper");
                Assert.True(m_program.Ui(() => tray.TrayIconVisible));
            }
            finally
            {
                WorklistMainClass.CommandLineInfo = before;
                restoreWindow();
                // restoring gives the taskbar entry back where a window manager reports the size change
                m_program.Ui(() => { if (!Main.ShowInTaskbar) Main.ShowInTaskbar = true; });
            }
            Assert.Equal(FormWindowState.Normal, m_program.Ui(() => Main.WindowState));
        }

        /// <summary>Saving the autostart settings writes "exe /wN" under the Run key; /w1 waits a second.</summary>
        [Fact]
        public void AutostartEntryAndStartupDelay()
        {
            try
            {
                m_program.Ui(() =>
                {
                    UserSettController.I.setBoolItemValue(SettingIDs.WL_StartupUseAutoStartup, true);
                    UserSettController.I.setBoolItemValue(SettingIDs.WL_StartupDelayAutoStartup, true);
                    UserSettController.I.setIntItemValue(SettingIDs.WL_StartupDelaySeconds, 7);
                    UserSettController.I.save();
                });
                string sExe = CommonRegistrySettings.CommonInstance.AppExeFullPath;
                Assert.Equal("\"" + sExe + "\" /w7", CommonRegistrySettings.CommonInstance.AutoRunCommandLine);
            }
            finally
            {
                m_program.Ui(() =>
                {
                    UserSettController.I.setBoolItemValue(SettingIDs.WL_StartupUseAutoStartup, false);
                    UserSettController.I.setBoolItemValue(SettingIDs.WL_StartupDelayAutoStartup, false);
                    UserSettController.I.save();
                });
            }
            Assert.Equal("", CommonRegistrySettings.CommonInstance.AutoRunCommandLine);

            CommandLineParameters wait = new CommandLineParameters();
            wait.ParseCommandLineString(" /w1 ");
            Stopwatch sw = Stopwatch.StartNew();
            m_program.Ui(() => call(typeof(WorklistMainClass), "delayStartupIfNecessary", wait));
            Assert.InRange(sw.ElapsedMilliseconds, 950, 5000);
        }

        /// <summary>
        /// Re-initializing the user settings pushes the local file to the roaming folder, and
        /// a newer roaming file is taken over at the next start.
        /// </summary>
        [Fact]
        public void UserSettingsRoamBothWays()
        {
            string sFileName = UICommon.UserSettings.UserSettings.CurrentUserFileName;
            string sRemote = Path.Combine(CommonRegistrySettings.CommonInstance.UserSettingsPath, sFileName);
            Action reinit = () => m_program.Ui(() => UserSettController.initialize(DirectoryHelper.USER_ROOT_FOLDER, sFileName, RoleInfo.UserRole));

            m_program.Ui(() => { UserSettController.I.setIntItemValue(SettingIDs.WL_StartupDelaySeconds, 11); UserSettController.I.save(); });
            reinit();
            Assert.Contains("<Setting ID=\"WL_StartupDelaySeconds\" Locked=\"False\">11</Setting>", File.ReadAllText(sRemote));

            // another machine saved a newer file
            File.WriteAllText(sRemote, File.ReadAllText(sRemote).Replace(
                "<Setting ID=\"WL_StartupDelaySeconds\" Locked=\"False\">11</Setting>",
                "<Setting ID=\"WL_StartupDelaySeconds\" Locked=\"False\">12</Setting>"));
            File.SetLastWriteTime(sRemote, DateTime.Now.AddMinutes(5));
            reinit();
            Assert.Equal(12, m_program.Ui(() => UserSettController.QuickAccess.WL_StartupDelaySeconds));
        }

        /// <summary>
        /// File > Minimize from the menu bar, the title-bar close button hides to the tray,
        /// the tray menu's Show brings the window back.
        /// </summary>
        [Fact]
        public void MinimizeCloseToTrayAndShowFromTray()
        {
            try
            {
                string[] captions = m_program.Ui(() =>
                {
                    ToolStripMenuItem file = (ToolStripMenuItem)Main.MainMenuStrip.Items[0];
                    file.ShowDropDown();
                    ToolStripItem[] items = file.DropDownItems.Cast<ToolStripItem>().Where(i => !(i is ToolStripSeparator)).ToArray();
                    ToolStripItem minimize = items.First(i => ((ToolBase)i.Tag).Key == FunctionalityID.MNU_FILE_MINIMIZE_APP.ID);
                    minimize.PerformClick();
                    file.HideDropDown();
                    return items.Select(i => i.Text).ToArray();
                });
                Assert.DoesNotContain(captions, string.IsNullOrWhiteSpace);
                assertMinimized();
                Assert.True(m_program.Ui(() => Main.ShowInTaskbar));
                restoreWindow();

                // the close button of the title bar: Mono's X11 driver sends SC_CLOSE, then WM_CLOSE
                bool bClosing = false;
                FormClosingEventHandler veto = (s, e) => { bClosing = true; e.Cancel = true; };
                m_program.Ui(() =>
                {
                    Main.FormClosing += veto;
                    call(Main, "WndProc", new object[] { Message.Create(Main.Handle, 0x0112, new IntPtr(0xF060), IntPtr.Zero) });
                    call(Main, "WndProc", new object[] { Message.Create(Main.Handle, 0x0010, IntPtr.Zero, IntPtr.Zero) });
                    Main.FormClosing -= veto;
                });
                m_program.Pump(200);
                Assert.False(bClosing);
                assertMinimized();

                // tray menu: Show
                TrayIconWrapper tray = field<TrayIconWrapper>(Main, "m_trayIconWrapper");
                bool bCanMinimize = CanMinimize;
                m_program.Ui(() =>
                {
                    call(tray, "onCtx_Popup", null, EventArgs.Empty);
                    ContextMenu ctx = field<ContextMenu>(tray, "m_Ctx");
                    string[] items = ctx.MenuItems.Cast<MenuItem>().Select(m => m.Text.Replace("&", "").Split(' ')[0]).ToArray();
                    Assert.Equal(bCanMinimize ? new[] { "Show", "-", "Exit" } : new[] { "Show", "Hide", "-", "Exit" }, items);
                    ctx.MenuItems[0].PerformClick();
                });
                m_program.Pump(200);
                Assert.Equal(FormWindowState.Normal, m_program.Ui(() => Main.WindowState));
            }
            finally
            {
                restoreWindow();
            }
        }

        /// <summary>
        /// File > Exit closes the main window after storing the window state; here the close is
        /// vetoed by the window's FormClosing subscriber so the shared program stays up. The
        /// selected folder is saved after the window (and the tree's handle) has gone; the tray
        /// icon is disposed with the window, not finalized after the display has closed.
        /// </summary>
        [Fact]
        public void ExitStoresTheWindowStateBeforeClosing()
        {
            string sPrefs = Path.Combine(m_program.Home, "speechexec/user/preferences/LocalPreferences.xml");
            bool bClosing = false;
            FormClosingEventHandler veto = (s, e) => { bClosing = true; e.Cancel = true; };
            m_program.Ui(() => Main.FormClosing += veto);
            try
            {
                int iWidth = m_program.Ui(() => Main.getFolderTreeWidth()) + 7;
                m_program.Ui(() => Main.setFolderTreeWidth(iWidth));
                m_program.Run(FunctionalityID.MNU_FILE_EXIT_APP);
                Assert.True(bClosing);
                Assert.Contains("\"" + iWidth + "\"", File.ReadAllText(sPrefs));
                Assert.False(m_program.Ui(() => Main.IsDisposed));
                System.ComponentModel.IContainer components = (System.ComponentModel.IContainer)typeof(SpecialMinimizableForm)
                    .GetField("components", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Main);
                NotifyIcon icon = field<NotifyIcon>(field<TrayIconWrapper>(Main, "m_trayIconWrapper"), "m_trayIconControl");
                Assert.Contains(icon, components.Components.Cast<System.ComponentModel.IComponent>());

                m_program.Ui(() => FolderTreeController.getNode("AUTH_SUSPENDED_FOLDER").Selected = true);
                m_program.Ui(() => { call(Main.FolderTree, "DestroyHandle"); FolderTreeController.saveSelectedFolder(); });
                Assert.Equal(FolderType.AUTH_SUSPENDED_FOLDER, m_program.Ui(() =>
                    UICommon.UserSettings.LocalPreferencesManager.I.loadSelectedFolderInfo(RoleInfo.UserRoleAsInt).StoredFolderType));

                // the next start puts a window closed in the normal state at its place and size, not
                // maximized as the designer made it; one that covered the screen was maximized
                System.Drawing.Rectangle rcNormal = new System.Drawing.Rectangle(60, 50, 900, 700);
                m_program.Ui(() => { Main.Bounds = rcNormal; Main.storeSizeToUserLocalPreferences(); Main.Bounds = new System.Drawing.Rectangle(0, 0, 1000, 700); });
                m_program.Ui(() => call(Main, "OnLoad", EventArgs.Empty));
                Assert.Equal(rcNormal, m_program.Ui(() => Main.Bounds));
                System.Drawing.Rectangle rcStored;
                FormWindowState stored = FormWindowState.Normal;
                m_program.Ui(() =>
                {
                    Main.Bounds = System.Drawing.Rectangle.Inflate(Screen.FromControl(Main).WorkingArea, 4, 4);
                    Main.storeSizeToUserLocalPreferences();
                    UICommon.UserSettings.LocalPreferencesManager.I.loadWindowPlacement(typeof(FrmWorkListMain).FullName, out rcStored, out stored);
                    Main.Bounds = rcNormal;
                    Main.storeSizeToUserLocalPreferences();
                });
                Assert.Equal(FormWindowState.Maximized, stored);
            }
            finally
            {
                m_program.Ui(() => { Main.FormClosing -= veto; IntPtr hTree = Main.FolderTree.Handle; FolderTreeController.getNode("AUTH_FINISH_FOLDER").Selected = true; });
            }
        }

        /// <summary>Settings > Windows audio properties starts the control panel; where there is none the failure is only logged.</summary>
        [Fact]
        public void OsAudioPropertiesShowsNoErrorDialog()
        {
            m_program.TakeSeenDialogs();
            m_program.Run(FunctionalityID.MNU_SETT_OS_AUDIO_PROPERTIES);
            m_program.Pump(300);
            Assert.Empty(m_program.TakeSeenDialogs());
        }

        /// <summary>Help > Contents opens the author's help file, or says that it is not installed.</summary>
        [Fact]
        public void HelpContentsOpensTheDictateHelpFile()
        {
            m_program.TakeSeenDialogs();
            m_program.Run(FunctionalityID.MNU_HELP_CONTENTS);
            Assert.Contains(m_program.TakeSeenDialogs(), d => d.EndsWith(": Help"));
            Assert.Contains("SpeechExecWorklistDictate.chm", Help.I.HelpFilePath);
        }

        /// <summary>Help > About shows the product name of the main window and the recorder state, every line readable.</summary>
        [Fact]
        public void AboutBoxShowsProductAndRecorderInfo()
        {
            m_program.TakeSeenDialogs();
            string sProduct = null, sDPM = null;
            string[] aCut = null;
            m_program.Answer(f =>
            {
                Common.Forms.FrmAboutBoxBase about = (Common.Forms.FrmAboutBoxBase)f;
                sProduct = about.GALNENIAProdName;
                sDPM = about.DPMInfo;
                aCut = controls<Label>(f).Where(l => l.Height < l.GetPreferredSize(new System.Drawing.Size(l.Width, 0)).Height).Select(l => l.Text).ToArray();
                f.DialogResult = DialogResult.OK;
                return true;
            });
            m_program.Run(FunctionalityID.MNU_HELP_ABOUT);
            Assert.Equal(m_program.Ui(() => Main.Text), sProduct);
            Assert.False(string.IsNullOrEmpty(sDPM));
            Assert.Empty(aCut);
        }
    }
}
