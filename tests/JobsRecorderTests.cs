/*
 * Runs the program's recorder, device settings, barcode and speech-recognition chains end to end
 * through a shared program fixture. A recorder counts as plugged in while a fixed folder under
 * local application data exists: tests build that folder, wait for the controller to report the
 * connection, and delete it again in finally blocks. Each test first waits until no modal dialog
 * is left open. It then queues answers for the dialogs it expects before running the handler that
 * opens them, runs program calls on the UI thread, and checks the files and state that result.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.AutoDismiss;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.SR;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using static Zentevik.GALNENIA.SpeechExec.Worklist.Tests.TestData;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The recorder (a folder standing in for its drive), the SpeechMike and speech
    /// recognition, run through the program's own chains against the stand-ins.
    /// </summary>
    [Collection("Program")]
    public class JobsRecorderTests
    {
        /// <summary>
        /// The running program from the "Program" collection fixture; one instance serves every
        /// test in the collection, so each test must leave settings, dialogs and the recorder
        /// folder as it found them.
        /// </summary>
        private readonly ProgramFixture m_program;

        public JobsRecorderTests(ProgramFixture program)
        {
            m_program = program;
        }

        #region helpers

        /// <summary>The recorder's drive: the stand-in's default folder under the test home.</summary>
        private static string RecorderFolder
        {
            // The connect and disconnect helpers wait on the presence of this folder: creating it
            // makes the controller report a connected recorder, and deleting it makes it report a
            // disconnected one.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "zentevik", "speechexec", "dpm"); }
        }

        /// <summary>Waits until the dialogs opened earlier are closed, then forgets them.</summary>
        private void settle()
        {
            // Polls until no visible modal form other than the main form is open; progress windows
            // do not count, so a progress display that is still up does not make the wait fail.
            Assert.True(m_program.WaitFor(() => !Application.OpenForms.Cast().Any(f => f != m_program.MainForm && f.Visible && f.Modal && !(f is FrmProgressWindow))));
            m_program.TakeSeenDialogs();
        }

        /// <summary>
        /// Plugs the recorder in: its folder with the dictations and, if given, its state file
        /// (DPM_DEVICE.INI); waits for the program to see it. Automatic download stays off unless asked.
        /// </summary>
        private void connectRecorder(string deviceIni, bool autoDownload, params string[] dictations)
        {
            // The folder is filled under a sibling name and then renamed, so the program sees the
            // recorder appear with its dictations and state file already in place rather than half
            // written.
            Directory.CreateDirectory(RecorderFolder + ".new");
            foreach (string name in dictations)
            {
                TestData.writeWav(Path.Combine(RecorderFolder + ".new", name), 1200);
            }
            if (deviceIni != null)
            {
                File.WriteAllText(Path.Combine(RecorderFolder + ".new", "DPM_DEVICE.INI"), deviceIni);
            }
            // Auto download is set before the rename so the connect handling reads the wanted
            // value; the previous value is kept so it can be restored.
            bool oldAuto = m_program.SetBoolSetting(SettingIDs.DPM_AutoDownloadEnabled, autoDownload);
            Directory.Move(RecorderFolder + ".new", RecorderFolder);
            Assert.True(m_program.WaitFor(() => DPMController.I.IsConnected, 5000));
            if (!autoDownload)
            {
                // With download off, 300 ms of message pumping lets the connect handling run under
                // that setting before the previous value is put back.
                m_program.Pump(300);
                m_program.SetBoolSetting(SettingIDs.DPM_AutoDownloadEnabled, oldAuto);
            }
        }

        /// <summary>Unplugs the recorder.</summary>
        private void disconnectRecorder()
        {
            // The existence check makes a second call harmless, so finally blocks can disconnect
            // even when the test already did so or never connected.
            if (Directory.Exists(RecorderFolder))
            {
                Directory.Delete(RecorderFolder, true);
            }
            Assert.True(m_program.WaitFor(() => !DPMController.I.IsConnected, 5000));
        }

        /// <summary>The downloaded copy of a dictation in the author's finish folder (or below it).</summary>
        private string findInFinishFolder(string name)
        {
            // The finish folder path is read from the settings on the UI thread. The copy may sit
            // in any subfolder, hence the recursive search. Null means there is no folder or no
            // match yet, and callers poll on that.
            string finish = m_program.Ui(() => UserSettController.QuickAccess.AUTH_FINISH_FOLDER_PATH);
            return Directory.Exists(finish) ? Directory.GetFiles(finish, name, SearchOption.AllDirectories).FirstOrDefault() : null;
        }

        /// <summary>
        /// The most CPU time (clock ticks) a thread of the program takes in the next second: a
        /// download must leave no thread behind that keeps running (as a sound that never ends).
        /// </summary>
        private static long busiestThreadTicks()
        {
            // Maps each thread's /proc/self/task entry to its total CPU ticks; a thread that exits
            // between the listing and the read throws an IOException and counts as zero.
            Func<System.Collections.Generic.Dictionary<string, long>> ticks = () => Directory.GetDirectories("/proc/self/task").ToDictionary(d => d, d =>
            {
                try
                {
                    string sStat = File.ReadAllText(Path.Combine(d, "stat"));
                    // The command name in parentheses may hold spaces, so fields are split after
                    // the last ')'; skipping ") " makes f[0] the state field, so f[11] and f[12]
                    // are stat fields 14 and 15, user and system time.
                    string[] f = sStat.Substring(sStat.LastIndexOf(')') + 2).Split(' ');
                    return long.Parse(f[11]) + long.Parse(f[12]);   // utime + stime
                }
                catch (IOException) { return 0L; }
            });
            var before = ticks();
            System.Threading.Thread.Sleep(1000);
            // Gives each thread's growth over the second, measuring threads started in between
            // from zero; for example, 512 ticks before and 515 after gives 3, and the largest
            // growth of any thread is returned.
            return ticks().Max(kv => kv.Value - (before.ContainsKey(kv.Key) ? before[kv.Key] : 0));
        }

        #endregion

        [Fact]
        public void ConnectingTheRecorderDownloadsItsDictationsWithTheirProperties()
        {
            // Properties are created after download and the transcription-pending state is
            // enforced, so the downloaded file's properties can be checked below; both old values
            // go back in finally.
            bool oldProps = m_program.SetBoolSetting(SettingIDs.DPM_CreateDictationPropertiesAfterDownload, true);
            bool oldPending = m_program.SetBoolSetting(SettingIDs.DPM_EnforceTranPendingStateForDPMDownloadedFiles, true);
            try
            {
                settle();
                // Queued before connecting because auto download opens the file list during the
                // connect handling; marking everything and pressing OK downloads both dictations.
                m_program.Answer<FrmDPMDownloadFileList>(dlg => { dlg.markAllForDownload(); dlg.DialogResult = DialogResult.OK; });
                connectRecorder(null, true, "rec39a.wav", "rec39b.wav");
                // Allows up to 15 seconds for the download; on failure the message lists the
                // dialogs that appeared, which shows where the chain stopped.
                Assert.True(m_program.WaitFor(() => findInFinishFolder("rec39a.wav") != null && findInFinishFolder("rec39b.wav") != null, 15000), string.Join("\n", m_program.TakeSeenDialogs()));
                settle();

                string file = findInFinishFolder("rec39a.wav");
                var props = m_program.Ui(() => DictContWrapper.getDictationPropertyObject(file));
                Assert.Equal(enDictationState.TranscriptionPending, props.State);
                Assert.Contains("DPMDownloadDate", File.ReadAllText(props.XMLFileName));
                Assert.True(File.Exists(Path.Combine(RecorderFolder, "rec39a.wav")));   // the recorder keeps them (delete is off)
                Assert.InRange(busiestThreadTicks(), 0, 40);                               // the beep after it has ended
            }
            finally
            {
                disconnectRecorder();
                m_program.SetBoolSetting(SettingIDs.DPM_CreateDictationPropertiesAfterDownload, oldProps);
                m_program.SetBoolSetting(SettingIDs.DPM_EnforceTranPendingStateForDPMDownloadedFiles, oldPending);
            }
        }

        [Fact]
        public void ManualDownloadFromTheAssignedFolderWhenTheRecorderIsAlsoThere()
        {
            // A folder under the fixture's home acts as the manually assigned recorder path.
            // Automatic path assignment is turned off so that path is used, and the old path and
            // flag are restored afterward.
            string manual = Path.Combine(m_program.Home, "manualdpm40");
            TestData.writeWav(Path.Combine(manual, "man40.wav"), 1000);
            bool oldAutoPath = m_program.SetBoolSetting(SettingIDs.DPM_AssignPathAutomaticallyEnabled, false);
            string oldPath = m_program.Ui(() => UserSettController.I.getStringItem(SettingIDs.DPM_ManuallyAssignedPath).Value);
            m_program.Ui(() => { UserSettController.I.setStringItemValue(SettingIDs.DPM_ManuallyAssignedPath, manual); });
            try
            {
                settle();
                // The recorder also holds a dictation but is connected with auto download off, so
                // only the manual folder's file is expected to come down.
                connectRecorder(null, false, "dev40.wav");
                m_program.Answer<FrmManualDPMDLSelect>(dlg =>
                {
                    // The source dialog offers its choices as radio buttons; the one whose label
                    // contains the manual path is picked, and Single fails the test unless exactly
                    // one matches.
                    dlg.Controls.OfType<RadioButton>().Single(r => r.Text.Contains(manual)).Checked = true;
                    dlg.DialogResult = DialogResult.OK;
                });
                string[] listed = null;
                // Records which files the list dialog had selected when it opened, then confirms
                // it.
                m_program.Answer<FrmDPMDownloadFileList>(dlg => { listed = dlg.DPMSelectedFileNames; dlg.DialogResult = DialogResult.OK; });
                m_program.Ui(() => FunctionalityHandlers.performDPMManualDownload());
                settle();

                Assert.Equal(new[] { Path.Combine(manual, "man40.wav") }, listed);   // all files pre-marked
                Assert.NotNull(findInFinishFolder("man40.wav"));
                Assert.Null(findInFinishFolder("dev40.wav"));
                Assert.True(File.Exists(Path.Combine(manual, "man40.wav")));         // never deleted from the manual folder
                Assert.InRange(busiestThreadTicks(), 0, 40);                         // its beep too
            }
            finally
            {
                disconnectRecorder();
                m_program.SetBoolSetting(SettingIDs.DPM_AssignPathAutomaticallyEnabled, oldAutoPath);
                m_program.Ui(() => { UserSettController.I.setStringItemValue(SettingIDs.DPM_ManuallyAssignedPath, oldPath); });
                // After the old path is back, the recorder node's folder is refreshed so it no
                // longer reflects the manual path.
                m_program.Ui(() => DPMController.I.updateDPMNodeFolder());
            }
        }

        [Fact]
        public void ConnectSynchronisesTheClockLoadsTheSettingsAndShowsTheRecorderNode()
        {
            // Automatic settings loading is on, so connecting reads the recorder's settings from
            // its state file.
            bool oldLoad = m_program.SetBoolSetting(SettingIDs.DPM_LoadDPMSettingsAutomatically, true);
            try
            {
                settle();
                // The state file carries only a keyword value; after connecting, the program has
                // written clock and host entries back into it.
                connectRecorder("[Settings]\r\nKeyword1Values=j41author\r\n", false);
                string ini = File.ReadAllText(Path.Combine(RecorderFolder, "DPM_DEVICE.INI"));
                Assert.Contains("ClockSynchronized=", ini);
                Assert.Contains("HostOS=", ini);
                Assert.Equal("j41author", m_program.Ui(() => DPMController.I.Keyword1String));
                // The node's path is the recorder folder with a trailing separator, added by the
                // same helper the program uses.
                Assert.Equal(DirectoryHelper.addMissingBackslash(RecorderFolder), m_program.Ui(() => DPMNode.I.FolderPath));
                Assert.True(m_program.Ui(() => FunctionalityController.isFunctionalityEnabled(FunctionalityID.MNU_DPM_UPLOAD_SETT_TO_DEVICE)));

                // Disconnecting mid-test checks the reverse: the node path empties and the upload
                // menu item turns off. The disconnect in finally is then a no-op.
                disconnectRecorder();
                Assert.Equal("", m_program.Ui(() => DPMNode.I.FolderPath));
                Assert.False(m_program.Ui(() => FunctionalityController.isFunctionalityEnabled(FunctionalityID.MNU_DPM_UPLOAD_SETT_TO_DEVICE)));
            }
            finally
            {
                disconnectRecorder();
                m_program.SetBoolSetting(SettingIDs.DPM_LoadDPMSettingsAutomatically, oldLoad);
            }
        }

        /// <summary>
        /// The settings dialog without a recorder writes the device type's settings file; on a
        /// recorder a PUK is set, and a PIN change with a wrong, then the right PUK gives all attempts back.
        /// </summary>
        [Fact]
        public void RecorderSettingsFileAndPINChangeWithPUK()
        {
            settle();
            // The settings file for the chosen device type is deleted first, so the assertions
            // below see a file written by this run; File.Delete does not throw when the file is
            // absent.
            string typeFile = Path.Combine(DirectoryHelper.LOCAL_USER_PREF_FOLDER, "dpm_defaultePCDTS4.ini");
            File.Delete(typeFile);
            // Answers are queued before the handler that shows the dialogs. The first is the
            // device-type list, where the ePCDTS4 entry is chosen by its numeric id.
            m_program.Answer<FrmList>(dlg =>
            {
                dlg.SelectedItem = ((object[])dlg.Items).Cast<EnumValue>().Single(ev => ev.Value.Id == (int)enDpmDeviceType.ePCDTS4);
                dlg.DialogResult = DialogResult.OK;
            });
            // The next form is the settings editor: a label is set by reflection on the grid's
            // selected object, then the OK button in its button panel is clicked.
            m_program.Answer<Form>(dlg =>
            {
                PropertyGrid grid = dlg.Controls.OfType<PropertyGrid>().Single();
                grid.SelectedObject.GetType().GetProperty("Keyword3Label").SetValue(grid.SelectedObject, "j42label", null);
                dlg.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            });
            m_program.Answer(DialogResult.OK);   // no recorder to send the settings to
            m_program.Ui(() => FunctionalityHandlers.showDPMAdvSettings());
            settle();

            Assert.Equal(enDpmDeviceType.ePCDTS4, m_program.Ui(() => UserSettController.QuickAccess.DPM_DeviceType));
            string ini = File.ReadAllText(typeFile);
            Assert.Contains("DeviceType=ePCDTS4", ini);
            Assert.Contains("Keyword3Label=j42label", ini);
            // The same value also lands in the general settings file, not only the type file.
            Assert.Contains("Keyword3Label=j42label", File.ReadAllText(Path.Combine(DirectoryHelper.LOCAL_USER_PREF_FOLDER, "dpm_default.ini")));

            try
            {
                // The recorder's state file names its type; the PUK and PIN handlers below update
                // this state file, which the final assertion reads.
                connectRecorder("[Device]\r\nType=PocketMemo\r\n", false);
                settle();
                // Both code fields get the same value, so the confirmation always matches and only
                // the PUK decides the outcome.
                Action<FrmCodeDlg, string, string> type = (dlg, sPUK, sCode) =>
                {
                    field<TextBox>(dlg, "m_txtPUK").Text = sPUK;
                    field<TextBox>(dlg, "m_txtCode1").Text = field<TextBox>(dlg, "m_txtCode2").Text = sCode;
                    ((Button)dlg.AcceptButton).PerformClick();
                };
                // Sets the PUK: no old PUK is entered, and 4242 becomes the code.
                m_program.Answer<FrmCodeDlg>(dlg => type(dlg, "", "4242"));
                m_program.Ui(() => call(UserSettController.I, "onPrefConfigureDPMPukCodeButtonClicked", null, EventArgs.Empty));
                // BeginInvoke defers the typing until the dialog's message loop runs, so two
                // accept clicks can happen in one showing; if the second click still leaves the
                // dialog open, Cancel closes it so the test does not hang.
                m_program.Answer<FrmCodeDlg>(dlg => dlg.BeginInvoke((MethodInvoker)delegate
                {
                    type(dlg, "1111", "5678");   // wrong PUK: an attempt is used up
                    type(dlg, "4242", "5678");
                    if (dlg.DialogResult == DialogResult.None)
                        dlg.DialogResult = DialogResult.Cancel;
                }));
                m_program.Answer(DialogResult.OK);   // the PIN could not be set
                m_program.Ui(() => call(UserSettController.I, "onPrefConfigureDPMPinCodeButtonClicked", null, EventArgs.Empty));
                settle();
                // After the wrong PUK and then the right one, the attempt counter is back at 10.
                Assert.Contains("PINChangeAttempts=10", File.ReadAllText(Path.Combine(RecorderFolder, "DPM_DEVICE.INI")));
            }
            finally
            {
                disconnectRecorder();
            }
        }

        [Fact]
        public void SettingsDownloadedFromTheRecorderAreSavedToTheSettingsFiles()
        {
            try
            {
                settle();
                // The state file gives the device type and one label that the transfer should copy
                // into the settings files.
                connectRecorder("[Device]\r\nType=ePCDTS3\r\n[Settings]\r\nKeyword4Label=j43label\r\n", false);
                m_program.Answer(DialogResult.Yes);  // download the settings?
                m_program.Answer(DialogResult.OK);   // done
                m_program.Ui(() => FunctionalityHandlers.transferSettingsFromDPM());
                settle();

                // The label is saved both to the type-specific file named after ePCDTS3 and to the
                // general file.
                Assert.Contains("Keyword4Label=j43label", File.ReadAllText(Path.Combine(DirectoryHelper.LOCAL_USER_PREF_FOLDER, "dpm_defaultePCDTS3.ini")));
                Assert.Contains("Keyword4Label=j43label", File.ReadAllText(Path.Combine(DirectoryHelper.LOCAL_USER_PREF_FOLDER, "dpm_default.ini")));
            }
            finally
            {
                disconnectRecorder();
            }
        }

        [Fact]
        public void FirmwareUpdateIsCopiedToTheRecorder()
        {
            // The update source is a folder taken from the common registry settings. It gets a
            // firmware file and a list that names that file for the recorder type at version 2.10,
            // above the 1.00 the recorder reports.
            string updates = CommonRegistrySettings.CommonInstance.UpdateServer;
            Directory.CreateDirectory(updates);
            File.WriteAllText(Path.Combine(updates, "fw44.bin"), "firmware 2.10");
            File.WriteAllText(Path.Combine(updates, "updates.xml"), "<Updates><Firmware DeviceType=\"PocketMemo\" Version=\"2.10\" File=\"fw44.bin\"/></Updates>");
            try
            {
                settle();
                connectRecorder("[Device]\r\nType=PocketMemo\r\nFirmwareVersion=1.00\r\n", false);
                m_program.Answer<Form>(f => { f.DialogResult = DialogResult.Yes; });   // download the update?
                string sSteps = null;
                // Keeps the message box text from its private field, so the install steps can be
                // checked after the dialog is gone.
                m_program.Answer(f => { sSteps = field<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; return true; });   // steps explanation: install
                m_program.Answer(DialogResult.OK);                          // copied, disconnect now
                m_program.Ui(() => call(UserSettController.I, "onPrefCheckDPMUpdateNowButtonClicked", null, EventArgs.Empty));
                settle();

                // The firmware file's content has arrived in the recorder's root folder.
                Assert.Equal("firmware 2.10", File.ReadAllText(Path.Combine(RecorderFolder, "fw44.bin")));
                Assert.Contains("disconnect the recorder", sSteps);
            }
            finally
            {
                disconnectRecorder();
                File.Delete(Path.Combine(updates, "updates.xml"));
            }
        }

        /// <summary>An outside dialog that takes barcodes (as the program's search and property dialogs do).</summary>
        private sealed class FrmBarcodeTarget : FrmBase, IBarcodeScan
        {
            internal BarcodeScanArgs Received;
            public bool IsActive { get { return true; } }
            public void NewBarcodeScanned(BarcodeScanArgs arg) { Received = arg; }
        }

        [Fact]
        public void RecorderBarcodeGoesToTheTopDialogWithTheTargetProperties()
        {
            settle();
            string oldIds = m_program.Ui(() => UserSettController.I.getStringItem(SettingIDs.BarCode_ScanToPropertyIDs).Value);
            // Scans are to go to the Author property; the old id list is restored in finally.
            m_program.Ui(() => UserSettController.I.setStringItemValue(SettingIDs.BarCode_ScanToPropertyIDs, "Author"));
            try
            {
                using (FrmBarcodeTarget target = m_program.Ui(() => new FrmBarcodeTarget()))
                {
                    m_program.Answer<FrmBarcodeTarget>(f =>
                    {
                        // the recorder's scanner reports a barcode (the stand-in has no scanner)
                        DpmHandler dpm = DPMController.I.DPM;
                        // The handler's private event field is read by reflection and invoked
                        // directly, which raises the scanned event as the device would.
                        var scanned = (BarcodeStringScannedEvent)typeof(DpmHandler).GetField("BarcodeStringScanned", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dpm);
                        scanned(1, "BC-45");
                        f.DialogResult = DialogResult.OK;
                    });
                    // ShowDialog blocks on the UI thread until the queued answer has raised the
                    // scan and closed the form; the using block disposes the form.
                    m_program.Ui(() => target.ShowDialog(m_program.MainForm));
                    Assert.Equal("BC-45", target.Received.ScannedBarcode);
                    Assert.Equal(new[] { "Author" }, target.Received.ScanToPropertyIDs);
                }
            }
            finally
            {
                m_program.Ui(() => UserSettController.I.setStringItemValue(SettingIDs.BarCode_ScanToPropertyIDs, oldIds));
            }
        }

        [Fact]
        public void SpeechMikeWizardAndResetReportThatNoSpeechMikeIsConnected()
        {
            settle();
            // With no device attached, the wizard call only shows a message, which this OK closes;
            // its title is then checked through the seen-dialog list.
            m_program.Answer(DialogResult.OK);
            m_program.Ui(() => call(UserSettController.I, "onPrefSpeechMikeRelatedConfiguration", new SpeechMikeRelatedConfigurationEventArgs(SpeechMikeRelatedConfigurationTypeEnum.ShowConfigWizard)));
            Assert.Contains(m_program.TakeSeenDialogs(), d => d.EndsWith("SpeechMike configuration"));

            string sReset = null;
            // Captures the reset message's text before closing it.
            m_program.Answer(f => { sReset = field<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; return true; });
            m_program.Ui(() => call(UserSettController.I, "onPrefSpeechMikeRelatedConfiguration", new SpeechMikeRelatedConfigurationEventArgs(SpeechMikeRelatedConfigurationTypeEnum.ResetDevice)));
            Assert.Contains("No SpeechMike is connected", sReset);
        }

        [Fact]
        public void SelectedDictationsGoToTheChosenRecogniserWithoutTheUnsupportedOnes()
        {
            settle();
            // Two dictations go into the inbox folder. One has its header rewritten to a higher
            // rate, so only that one passes the engine's format check.
            PhysFolderNode inbox = m_program.FolderNodeByKey("INBOX_FOLDER");
            string folder = inbox.FolderPath;
            string good = TestData.writeWav(Path.Combine(folder, "sr47good.wav"), 1000);
            string bad = TestData.writeWav(Path.Combine(folder, "sr47low.wav"), 1000);
            using (FileStream fs = new FileStream(good, FileMode.Open))   // 16 kHz instead of 8 kHz
            {
                // In the canonical 44-byte WAV header, offset 24 holds the sample rate and offset
                // 28 the byte rate; 16000 samples per second at 2 bytes each gives 32000.
                fs.Position = 24;
                fs.Write(BitConverter.GetBytes(16000), 0, 4);
                fs.Write(BitConverter.GetBytes(32000), 0, 4);
            }
            // The assertions read this log for the file paths the engine received.
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "zentevik", "speechexec", "sr", "Dragon.log");
            try
            {
                // Selecting the inbox node fills the grid; rows are matched by the prefix of the
                // file-name cell.
                m_program.Ui(() => { inbox.Selected = true; });
                Func<string, bool> mine = n => n.StartsWith("sr47");
                Assert.True(m_program.WaitFor(() => MainGridController.ActiveGrid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().Count(r => mine((string)r.Cells["WL_FILENAME"].Value)) == 2));
                m_program.Ui(() =>
                {
                    foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in MainGridController.ActiveGrid.Rows)
                    {
                        // Every row is set, so rows that were selected earlier are cleared and
                        // only the two new dictations are sent.
                        row.Selected = mine((string)row.Cells["WL_FILENAME"].Value);
                    }
                });
                m_program.Answer<FrmChooseSREngine>(f =>   // both engines are installed (tests/App.config)
                {
                    // The engine is chosen by the prefix of its radio button label; Single fails
                    // the test if none or several match.
                    f.Controls.OfType<RadioButton>().Single(r => r.Text.StartsWith("Dragon")).Checked = true;
                    f.DialogResult = DialogResult.OK;
                });
                // Confirms the list of available and excluded dictations, so the send goes ahead
                // with the supported one.
                m_program.Answer<FrmSRAvailExcludedDictList>(f => { f.DialogResult = DialogResult.OK; });
                m_program.Ui(() => FunctionalityHandlers.sendSelectedDictationsToSR());
                settle();

                string text = File.ReadAllText(log);
                Assert.Contains(good, text);
                Assert.DoesNotContain(bad, text);
            }
            finally
            {
                File.Delete(good);
                File.Delete(bad);
            }
        }
    }
}
