/*
 * Checks outbox delivery end to end by driving the worklist as a user would. Each test fills in an
 * e-mail or FTP profile through the plug-in's settings dialog and writes it into the user settings
 * as the active profile. It then creates a dictation in the finished folder, runs a menu
 * functionality, and checks three things: the item folders in the outbox, what the local server
 * received, and the Delivery Information text. Dialogs are answered by handlers queued on the
 * shared fixture before the functionality runs, and UI state is read or changed through
 * m_program.Ui. Every test ends in cleanUp, which empties the profile settings and the outbox so
 * the next test's Assert.Single on outbox items holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Delivery;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using static Zentevik.GALNENIA.SpeechExec.Worklist.Tests.TestData;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// Sending dictations by e-mail and FTP through the outbox to servers on this
    /// machine (tests/LocalServers.cs), the send-now pass with its progress window, and the system
    /// check of the delivery plug-ins. The profiles are edited as in Preferences (the plug-in's
    /// settings dialog) and stored in the user settings.
    /// </summary>
    [Collection("Program")]
    public class JobsDeliveryTests
    {
        /// <summary>
        /// Used both as the profile's name and as the active profile ID written to the settings, so
        /// delivery picks exactly this profile.
        /// </summary>
        private const string MAIL_PROFILE = "dlv smtp";
        private const string FTP_PROFILE = "dlv ftp";
        /// <summary>
        /// Written into the mail contents XML by useMailProfile; the tests look for it again in
        /// delivery.xml, in the received mail and in the delivery information text.
        /// </summary>
        private const string RECIPIENT = "typist@localhost";

        /// <summary>
        /// One program instance serves the whole "Program" collection, so settings and outbox items
        /// left by one test are seen by the next; hence the finally blocks.
        /// </summary>
        private readonly ProgramFixture m_program;

        public JobsDeliveryTests(ProgramFixture program)
        {
            m_program = program;
        }

        [Fact]
        public void EMailToolQueuesTheDictationAndSendNowMailsItToTheProfilesSmtpServer()
        {
            // The server is started before the profile is edited because the profile needs its
            // port; disposing it at the end stops it.
            using (LocalSmtpServer smtp = new LocalSmtpServer())
            {
                string dict = null;
                // The finally block runs cleanUp even when an assertion fails; a leftover outbox
                // item would make Assert.Single fail in later tests.
                try
                {
                    useMailProfile(smtp.Port);
                    dict = selectNewDictation("dlv_mail1.wav");
                    // With a dictation selected and an SMTP profile active, the e-mail
                    // functionality must already be enabled before it is run.
                    Assert.True(m_program.Ui(() => FunctionalityController.isFunctionalityEnabled(FunctionalityID.MNU_FILE_SEND_EMAIL)));

                    m_program.Run(FunctionalityID.MNU_FILE_SEND_EMAIL);

                    // Queuing creates exactly one outbox item folder, marked by its delivery.xml,
                    // holding a copy of the audio next to the delivery description.
                    string item = Assert.Single(outboxItems());
                    Assert.True(File.Exists(Path.Combine(item, "dlv_mail1.wav")));
                    Assert.Contains(RECIPIENT, File.ReadAllText(Path.Combine(item, "delivery.xml")));
                    showInMailFolder("OUTBOX_FOLDER", "dlv_mail1.wav");
                    Assert.Contains("Queued for e-mail to " + RECIPIENT, deliveryInfoIn("OUTBOX_FOLDER", "dlv_mail1.wav"));

                    // Queuing alone sends nothing; the send-now pass is what contacts the SMTP
                    // server.
                    sendNow();
                    string mail = Assert.Single(smtp.Messages);
                    Assert.Contains(RECIPIENT, mail);
                    // The attachment decoded from the raw message must equal the original file
                    // byte for byte.
                    Assert.Equal(File.ReadAllBytes(dict), LocalSmtpServer.attachment(mail, "dlv_mail1.wav"));
                    // A successful send moves the item out of the outbox, and its information is
                    // then read from the Sent folder.
                    Assert.Empty(outboxItems());
                    Assert.Contains("Sent by e-mail (localhost) to " + RECIPIENT, deliveryInfoIn("SENT_FOLDER", "dlv_mail1.wav"));
                }
                finally
                {
                    cleanUp(dict);
                }
            }
        }

        [Fact]
        public void RemovingTheOriginalsAfterSendingKeepsADictationWhoseSendWasCancelled()
        {
            string kept = null, gone = null;
            try
            {
                // Nothing listens on a free port, which is harmless here because this test only
                // checks queuing and never sends.
                useMailProfile(LocalServerBase.freePort());
                m_program.Ui(() =>
                {
                    // RemoveOriginalDict deletes a dictation's original once it is queued;
                    // AlwaysDisplayMailDialog makes a send dialog appear for each selected
                    // dictation.
                    UserSettController.I.setBoolItemValue(SettingIDs.ManDel_RemoveOriginalDict, true);
                    UserSettController.I.setBoolItemValue(SettingIDs.ManDel_AlwaysDisplayMailDialog, true);
                });
                kept = selectNewDictation("dlv_keep1.wav");
                gone = selectNewDictation("dlv_gone1.wav");
                m_program.SelectRows("dlv_keep1.wav", "dlv_gone1.wav");
                // Two answers are queued, one per send dialog. Each answer takes only a form whose
                // title starts with "Send", then chooses OK or Cancel by which file name the title
                // contains.
                for (int i = 0; i < 2; i++)
                {
                    answer(f =>
                    {
                        if (!f.Text.StartsWith("Send")) return false;
                        f.DialogResult = f.Text.Contains("dlv_gone1") ? DialogResult.OK : DialogResult.Cancel;
                        return true;
                    });
                }

                m_program.Run(FunctionalityID.MNU_FILE_SEND_EMAIL);

                // Only the dictation answered with OK reaches the outbox, so the single item holds
                // dlv_gone1.wav.
                Assert.Contains("dlv_gone1.wav", Directory.GetFiles(Assert.Single(outboxItems())).Select(Path.GetFileName));
                // The queued dictation's original is removed, while the cancelled one stays in
                // place.
                Assert.False(File.Exists(gone));
                Assert.True(File.Exists(kept));
            }
            finally
            {
                // Both switches are reset here because they would otherwise change the dialogs and
                // file removal in later tests.
                m_program.Ui(() =>
                {
                    UserSettController.I.setBoolItemValue(SettingIDs.ManDel_RemoveOriginalDict, false);
                    UserSettController.I.setBoolItemValue(SettingIDs.ManDel_AlwaysDisplayMailDialog, false);
                });
                cleanUp(gone);
                cleanUp(kept);
            }
        }

        [Fact]
        public void FtpToolQueuesTheDictationAndSendNowUploadsItToTheProfilesFtpServer()
        {
            // The FTP server serves files from this folder below the program's home, so uploads
            // can be read back directly.
            string root = Path.Combine(m_program.Home, "dlv_ftproot");
            using (LocalFtpServer ftp = new LocalFtpServer(root))
            {
                string dict = null;
                try
                {
                    useFtpProfile(ftp.Port);
                    dict = selectNewDictation("dlv_ftp1.wav");
                    Assert.True(m_program.Ui(() => FunctionalityController.isFunctionalityEnabled(FunctionalityID.MNU_FILE_UPLOAD_FTP)));

                    m_program.Run(FunctionalityID.MNU_FILE_UPLOAD_FTP);

                    string item = Assert.Single(outboxItems());
                    Assert.True(File.Exists(Path.Combine(item, "dlv_ftp1.wav")));
                    Assert.Contains("Queued for upload by FTP to localhost/dictations/dlv", deliveryInfoIn("OUTBOX_FOLDER", "dlv_ftp1.wav"));
                    // The nodes are captured before sending, and the finished folder is selected
                    // so that neither the outbox nor the sent node is selected while the pass
                    // runs.
                    PhysFolderNode outbox = m_program.FolderNodeByKey("OUTBOX_FOLDER"), sent = m_program.FolderNodeByKey("SENT_FOLDER");
                    PhysFolderNode finished = m_program.FolderNodeByKey("AUTH_FINISH_FOLDER");
                    m_program.Ui(() => { finished.Selected = true; });
                    // The sent node's text before sending is the baseline; any change to it shows
                    // that the tree's count was updated.
                    string sentText = m_program.Ui(() => sent.Text);

                    sendNow();
                    // The tree's counts follow without the folders being selected again.
                    Assert.True(m_program.WaitFor(() => outbox.Text == outbox.BaseText && sent.Text != sentText), "tree shows " + outbox.Text + ", " + sent.Text);
                    // The upload lands below the server root at the profile's MainPath,
                    // dictations/dlv.
                    string uploaded = Path.Combine(root, "dictations", "dlv", "dlv_ftp1.wav");
                    Assert.True(File.Exists(uploaded));
                    Assert.Equal(File.ReadAllBytes(dict), File.ReadAllBytes(uploaded));
                    Assert.Empty(outboxItems());
                    Assert.Contains("Uploaded by FTP to localhost/dictations/dlv", deliveryInfoIn("SENT_FOLDER", "dlv_ftp1.wav"));
                }
                finally
                {
                    cleanUp(dict);
                }
            }
        }

        [Fact]
        public void SendNowReportsAServerThatIsDownAndMovesTheItemToSentOnceItAnswers()
        {
            // The port stays free for now, so the first pass fails to connect; the SMTP server is
            // started on this same port later.
            int port = LocalServerBase.freePort();
            string dict = null;
            try
            {
                useMailProfile(port);
                dict = selectNewDictation("dlv_retry1.wav");
                // Queues through the delivery controller directly instead of the menu; the call
                // returns true when a mail profile is configured.
                Assert.True(m_program.Ui(() => DeliveryController.I.manualEMailDeliverDictationIfConfigured(dict)));
                string item = Assert.Single(outboxItems());

                // The first pass fails. Its mail-sending row has the Failed status and names the
                // file, the last row is still the finished step, and the item folder stays in the
                // outbox.
                string[][] rows = sendNow();
                string[] mailStep = rows.Single(r => r[0] == text(WLResIDs.DELIVERY_STEP_EMAIL_SENDING));
                Assert.Equal(text(WLResIDs.DELIVERY_STATUS_FAILED), mailStep[1]);
                Assert.Contains("dlv_retry1.wav", mailStep[2]);
                Assert.Equal(text(WLResIDs.DELIVERY_STEP_FINISHED), rows.Last()[0]);
                Assert.True(Directory.Exists(item));

                // With a server now listening on the same port, the next pass retries the
                // still-queued item and succeeds.
                using (LocalSmtpServer smtp = new LocalSmtpServer(port))
                {
                    rows = sendNow();
                    Assert.Equal(text(WLResIDs.DELIVERY_STATUS_DONE), rows.Single(r => r[0] == text(WLResIDs.DELIVERY_STEP_EMAIL_SENDING))[1]);
                    Assert.Single(smtp.Messages);
                }
                Assert.False(Directory.Exists(item));
                // The item folder keeps its outbox folder name when it moves below the user's sent
                // folder.
                string sent = Path.Combine(m_program.Ui(() => UserSettController.QuickAccess.USER_SENT_FOLDER_PATH), Path.GetFileName(item));
                Assert.True(File.Exists(Path.Combine(sent, "dlv_retry1.wav")));
                // After a successful delivery, delivery.xml records a Sent element.
                Assert.Contains("<Sent>", File.ReadAllText(Path.Combine(sent, "delivery.xml")));
            }
            finally
            {
                cleanUp(dict);
            }
        }

        [Fact]
        public void DeletingAQueuedDictationInTheOutboxRemovesItsItemFolder()
        {
            string dict = null;
            try
            {
                // Nothing listens on this port, and that is fine because the test only needs a
                // queued item and never sends.
                useFtpProfile(LocalServerBase.freePort());
                dict = selectNewDictation("dlv_del1.wav");
                m_program.Run(FunctionalityID.MNU_FILE_UPLOAD_FTP);
                string item = Assert.Single(outboxItems());

                showInMailFolder("OUTBOX_FOLDER", "dlv_del1.wav");
                m_program.SelectRows("dlv_del1.wav");
                // Answers the delete confirmation with Yes.
                answer(f => { f.DialogResult = DialogResult.Yes; return true; });
                m_program.Run(FunctionalityID.MNU_EDIT_DELETE_DICT);

                Assert.False(Directory.Exists(item));
                Assert.True(m_program.WaitFor(() => rowOf("dlv_del1.wav") == null));
                // Deleting in the outbox removes only the queued copy's item folder; the original
                // in the finished folder remains.
                Assert.True(File.Exists(dict));
            }
            finally
            {
                cleanUp(dict);
            }
        }

        [Fact]
        public void SystemCheckListsTheStateOfEachDeliveryPlugIn()
        {
            using (LocalSmtpServer smtp = new LocalSmtpServer())
            {
                try
                {
                    useMailProfile(smtp.Port);
                    Dictionary<string, string> shown = null;
                    // The handler passes over dialogs until a FrmSummary with a grid appears, then
                    // copies each row's LOG_NAME to LOG_DESC pair into shown. A repeated name
                    // would overwrite the earlier entry.
                    answer(f =>
                    {
                        ExecUltraGrid grid = controls<ExecUltraGrid>(f).FirstOrDefault();
                        if (!(f is FrmSummary) || grid == null) return false;
                        shown = new Dictionary<string, string>();
                        for (int i = 0; i < grid.Rows.Count; i++)
                        {
                            shown[grid.Rows[i].Cells["LOG_NAME"].Value.ToString()] = grid.Rows[i].Cells["LOG_DESC"].Value.ToString();
                        }
                        f.DialogResult = DialogResult.OK;
                        return true;
                    });

                    m_program.Run(FunctionalityID.MNU_HELP_SYSTEM_CHECK);

                    Assert.NotNull(shown);
                    // Six entries are expected. The SMTP/POP entry reports OK while the local
                    // server is reachable, and the two other plug-ins checked here are reported as
                    // not available.
                    Assert.Equal(6, shown.Count);
                    Assert.Equal("OK", shown[text(WLResIDs.DELIVERY_SMTP_POP)]);
                    Assert.Contains("not available", shown[text(WLResIDs.DELIVERY_EXTENDED_MAPI)]);
                    Assert.Contains("not available", shown[text(WLResIDs.DELIVERY_LOTUS_NOTES)]);
                }
                finally
                {
                    // No dictation was created, so cleanUp only clears the settings and any outbox
                    // items.
                    cleanUp(null);
                }
            }
        }

        // ------------------------------------------------------------------ helpers

        private static string text(Common.IDs.ResId id)
        {
            // Looks up the program's own resource strings, so the assertions compare against the
            // same text the UI shows.
            return ResManWLStrings.GetString(id);
        }

        /// <summary>
        /// Queues the answer to the dialog the handler takes; other dialogs shown first (e.g. the
        /// new-user wizard of a fresh home) get Cancel and the handler waits for the next one.
        /// </summary>
        private void answer(Func<Form, bool> handler)
        {
            // A declined dialog makes the handler queue itself again before returning false. The
            // handler then keeps waiting for later dialogs, with one new answer queued per dialog
            // it passes over.
            m_program.Answer(f =>
            {
                if (handler(f)) return true;
                answer(handler);
                return false;
            });
        }

        /// <summary>
        /// Creates a delivery profile as Preferences does: the plug-in's settings dialog opens and
        /// the values are entered in the fields it shows.
        /// </summary>
        private DeliveryProfileBase editProfile(string kind, string name, Dictionary<string, object> values)
        {
            // The profile starts with only its kind and name; everything else is entered through
            // the dialog below.
            DeliveryProfileBase profile = XMLProfileListHelper.createProfile(kind, name);
            List<string> missing = new List<string>();
            // The handler walks up from the selected grid item to the root and searches the whole
            // tree for a property row whose label equals each key. Labels it cannot find are
            // collected, so Assert.Empty on the test thread reports them instead of the UI
            // callback throwing.
            answer(f =>
            {
                PropertyGrid grid = controls<PropertyGrid>(f).FirstOrDefault();
                if (grid == null) return false;
                GridItem root = grid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                foreach (KeyValuePair<string, object> kv in values)
                {
                    GridItem item = gridItems(root).FirstOrDefault(i => i.GridItemType == GridItemType.Property && i.Label == kv.Key);
                    if (item == null) { missing.Add(kv.Key); continue; }
                    item.Select();
                    // Writing through the property descriptor on the grid's selected object sets
                    // the value just as typing it into the row would.
                    item.PropertyDescriptor.SetValue(grid.SelectedObject, kv.Value);
                }
                f.DialogResult = DialogResult.OK;
                return true;
            });
            EditProfileEventArgs e = new EditProfileEventArgs(profile);
            // Opens the plug-in's settings dialog for the profile; e.Cancel stays false when the
            // dialog is closed with OK.
            m_program.Ui(() => DeliveryUIHelper.I.genericEditDeliveryProfile(e));
            Assert.False(e.Cancel);
            Assert.Empty(missing);
            return profile;
        }

        private static IEnumerable<GridItem> gridItems(GridItem parent)
        {
            foreach (GridItem item in parent.GridItems)
            {
                yield return item;
                foreach (GridItem inner in gridItems(item)) yield return inner;
            }
        }

        private void useMailProfile(int port)
        {
            DeliveryProfileBase profile = editProfile("SMTP", MAIL_PROFILE, new Dictionary<string, object>
            {
                { "Server", "localhost" }, { "Port", port }, { "SenderAddress", "author@localhost" },
            });
            // The settings store a base64-serialized collection; this one holds only the single
            // profile.
            ProfileCollection coll = new ProfileCollection();
            coll.Add(profile);
            m_program.Ui(() =>
            {
                UserSettController.I.setStringItemValue(SettingIDs.WL_EMailProfiles, XMLProfileListHelper.toBase64(coll));
                UserSettController.I.setStringItemValue(SettingIDs.ManDel_ActiveMailProfileID, MAIL_PROFILE);
                // The mail contents give the recipient and body used for every queued mail.
                UserSettController.I.setStringItemValue(SettingIDs.ManDel_MailContentsXML,
                    "<MailContents><To>" + RECIPIENT + "</To><Body>Please type.</Body></MailContents>");
            });
        }

        private void useFtpProfile(int port)
        {
            DeliveryProfileBase profile = editProfile("FTP", FTP_PROFILE, new Dictionary<string, object>
            {
                { "FTPServer", "localhost" }, { "Port", port }, { "UserName", "author" }, { "Password", "secret" },
                { "MainPath", "dictations/dlv" },
            });
            // As for mail, the collection holds the single FTP profile, and its name becomes the
            // active FTP profile ID.
            ProfileCollection coll = new ProfileCollection();
            coll.Add(profile);
            m_program.Ui(() =>
            {
                UserSettController.I.setStringItemValue(SettingIDs.WL_FTPProfiles, XMLProfileListHelper.toBase64(coll));
                UserSettController.I.setStringItemValue(SettingIDs.WL_FTPActiveProfileID, FTP_PROFILE);
            });
        }

        /// <summary>Writes a dictation (audio and property file) into the finished folder and selects it in the grid.</summary>
        private string selectNewDictation(string fileName)
        {
            PhysFolderNode inbox = m_program.FolderNodeByKey("INBOX_FOLDER");
            PhysFolderNode finished = m_program.FolderNodeByKey("AUTH_FINISH_FOLDER");
            string path = m_program.MakeDictation(finished.FolderPath, fileName, "dlv", 800);
            // Selecting the inbox first makes the following selection of the finished folder a
            // change, so the finished list is shown again with the new file in it.
            m_program.Ui(() => { inbox.Selected = true; });
            m_program.Ui(() => { finished.Selected = true; });
            // Row loading follows the selection, so the test waits for the row before selecting
            // it.
            Assert.True(m_program.WaitFor(() => rowOf(fileName) != null));
            m_program.SelectRows(fileName);
            return path;
        }

        private static Infragistics.Win.UltraWinGrid.UltraGridRow rowOf(string fileName)
        {
            // Compares the WL_FILENAME cell of each row in the active grid and gives null when no
            // row matches.
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in MainGridController.ActiveGrid.Rows)
            {
                if ((string)row.Cells["WL_FILENAME"].Value == fileName) return row;
            }
            return null;
        }

        /// <summary>Selects the mail folder (OUTBOX_FOLDER, SENT_FOLDER) and waits until its list shows the dictation.</summary>
        private void showInMailFolder(string key, string fileName)
        {
            PhysFolderNode node = m_program.FolderNodeByKey(key);
            m_program.Ui(() => { node.Selected = true; });
            // Waits for both the selection and the row, since the list of the newly selected
            // folder fills in after the selection changes.
            Assert.True(m_program.WaitFor(() => FolderTreeController.SelectedFolderNode == node && rowOf(fileName) != null), key + " does not list " + fileName);
        }

        /// <summary>Edit > Delivery information on the dictation in the mail folder's list; gives the text shown.</summary>
        private string deliveryInfoIn(string key, string fileName)
        {
            showInMailFolder(key, fileName);
            m_program.SelectRows(fileName);
            string shown = null;
            answer(f =>
            {
                // Only the dialog titled "Delivery Information" is taken; its message text is read
                // from the msgbox_text field.
                if (f.Text != "Delivery Information") return false;
                shown = field<string>(f, "msgbox_text");
                f.DialogResult = DialogResult.OK;
                return true;
            });
            m_program.Run(FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO);
            // Gives an empty string when no dialog was answered, so the caller's Assert.Contains
            // fails with a message rather than on null.
            return shown ?? "";
        }

        private string[] outboxItems()
        {
            string outbox = m_program.Ui(() => UserSettController.QuickAccess.USER_OUTBOX_PATH);
            // Only subfolders that contain a delivery.xml count as queued items.
            return Directory.GetDirectories(outbox).Where(d => File.Exists(Path.Combine(d, "delivery.xml"))).ToArray();
        }

        /// <summary>
        /// Runs File > Send now and waits for the pass to end; gives the rows of the progress
        /// window (step, status, description).
        /// </summary>
        private string[][] sendNow()
        {
            m_program.Run(FunctionalityID.MNU_FILE_SEND_NOW);
            string finished = text(WLResIDs.DELIVERY_STEP_FINISHED);
            string[][] rows = null;
            Assert.True(m_program.WaitFor(() =>
            {
                // Rows are read afresh on each poll from the progress window's single ListView,
                // one string array per item holding the subitem texts.
                FrmDeliveryProgress form = Application.OpenForms.Cast().OfType<FrmDeliveryProgress>().Single();
                rows = controls<ListView>(form).Single().Items.Cast<ListViewItem>()
                    .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
                // The pass counts as ended when the window is visible, its last row is the
                // finished step, and the controller reports no delivery running, with up to 30000
                // ms allowed; the rows from the last poll are returned.
                return form.Visible && rows.Length > 0 && rows.Last()[0] == finished && !DeliveryController.I.IsDeliveryRunning;
            }, 30000));
            return rows;
        }

        /// <summary>Hides the progress window, removes the dictation and the delivery settings.</summary>
        private void cleanUp(string dict)
        {
            m_program.Ui(() =>
            {
                // Progress windows are hidden rather than closed, which leaves no visible progress
                // window for the next test.
                foreach (FrmDeliveryProgress f in Application.OpenForms.Cast().OfType<FrmDeliveryProgress>().ToList()) f.Hide();
                UserSettController.I.setStringItemValue(SettingIDs.WL_EMailProfiles, "");
                UserSettController.I.setStringItemValue(SettingIDs.ManDel_ActiveMailProfileID, "");
                UserSettController.I.setStringItemValue(SettingIDs.ManDel_MailContentsXML, "");
                UserSettController.I.setStringItemValue(SettingIDs.WL_FTPProfiles, "");
                UserSettController.I.setStringItemValue(SettingIDs.WL_FTPActiveProfileID, "");
            });
            if (dict != null)
            {
                // A dictation has two files, the audio and its .xml property file, and both are
                // removed.
                File.Delete(dict);
                File.Delete(dict + ".xml");
            }
            // Item folders are deleted recursively, together with their audio copy and
            // delivery.xml.
            foreach (string item in outboxItems()) Directory.Delete(item, true);
            // Empties the fixture's log of seen dialogs so the next test's log starts empty.
            m_program.TakeSeenDialogs();
        }
    }
}
