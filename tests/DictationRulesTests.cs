/*
 * Integration tests that drive the running program through ProgramFixture, making each program
 * call on its UI thread via Ui and polling asynchronous effects with WaitFor. Each test builds its
 * own folders and writes WAV dictations through DictContWrapper's property path. It then checks
 * file names, property files read back as XML, or rows of the watched folder's DataView. Dialogs
 * are answered ahead with Answer and counted with TakeSeenDialogs, so an answer must be queued
 * before the call that opens the dialog and the seen list cleared before counting. Tests sharing
 * the "Program" collection share one fixture, so changes to auto-resolve, filter and sort are
 * undone in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The rules of the dictation side the jobs rest on: property objects typed by the
    /// configuration, the files that travel with a dictation, read-only handling, state changes,
    /// the overwrite answers of copying, conversion to the same format, and the watched folder's
    /// rows, filter and sort. Each test works in folders of its own.
    /// </summary>
    [Collection("Program")]
    public class DictationRulesTests
    {
        /// <summary>
        /// The program instance shared by the collection; its Home folder holds the plain test
        /// folders.
        /// </summary>
        private readonly ProgramFixture m_program;

        public DictationRulesTests(ProgramFixture program)
        {
            m_program = program;
        }

        #region Helpers

        /// <summary>A new, empty folder outside the program's folders (not watched).</summary>
        private string plainFolder(string sName)
        {
            string sPath = Path.Combine(m_program.Home, "rulesdict", sName);
            if (Directory.Exists(sPath))
            {
                // Files left read-only by an earlier run would make the recursive delete fail, so
                // each file's attributes are reset to Normal first.
                foreach (string s in Directory.GetFiles(sPath, "*", SearchOption.AllDirectories))
                    File.SetAttributes(s, FileAttributes.Normal);
                Directory.Delete(sPath, true);
            }
            Directory.CreateDirectory(sPath);
            return sPath;
        }

        /// <summary>A new folder below the inbox, selected in the tree (so watched); returns its view.</summary>
        private DataView watchedFolder(string sName, out string sPath)
        {
            string sKey;
            return watchedFolder(sName, out sPath, out sKey);
        }

        private DataView watchedFolder(string sName, out string sPath, out string sKey)
        {
            // The inbox node is read on the UI thread; its folder becomes the parent of the
            // watched test folder.
            PhysFolderNode inbox = m_program.Ui(() => (PhysFolderNode)FolderTreeController.getNode("INBOX_FOLDER"));
            string sDir = Path.Combine(inbox.FolderPath, sName);
            // A folder left by an earlier run is removed so the new one starts empty.
            if (Directory.Exists(sDir))
                Directory.Delete(sDir, true);
            Directory.CreateDirectory(sDir);
            PhysFolderNode node = null;
            // The tree learns of the new directory only after refreshInfo, so each poll refreshes
            // and then looks for a child whose path, without a trailing separator and ignoring
            // case, equals sDir.
            Assert.True(m_program.WaitFor(() =>
            {
                inbox.refreshInfo();
                node = inbox.Nodes.Cast<object>().OfType<PhysFolderNode>().FirstOrDefault(n =>
                    string.Equals(n.FolderPath.TrimEnd('/', '\\'), sDir, StringComparison.OrdinalIgnoreCase));
                return node != null;
            }), "no tree node for " + sDir);
            // Selecting the node starts the watching; the DataView exists only afterwards, so a
            // second wait fetches it by the node's Key.
            m_program.Ui(() => { node.Selected = true; });
            DataView dv = null;
            Assert.True(m_program.WaitFor(() => (dv = FolderDSManager.I.getWatchedFolderDV(node.Key)) != null), "folder not watched");
            sPath = sDir;
            sKey = node.Key;
            return dv;
        }

        /// <summary>A dictation: WAV file plus the properties set, saved by the program's property path.</summary>
        private string makeDictation(string sFolder, string sName, Action<IDictationProperty> setProps = null)
        {
            // The length 600 given here is what the property test later reads back as
            // DictationLength.
            string sWav = TestData.writeWav(Path.Combine(sFolder, sName), 600);
            m_program.Ui(() =>
            {
                // Author is set before setProps, so a callback can replace it; saving writes the
                // "<wav>.xml" property file that onDisk reads.
                IDictationProperty prop = DictContWrapper.getDictationPropertyObject(sWav);
                prop.Author = "rules";
                if (setProps != null)
                    setProps(prop);
                prop.SaveDictationProperties();
            });
            return sWav;
        }

        /// <summary>A property as stored in the dictation's property file; "" when absent.</summary>
        private static string onDisk(string sWav, string sID)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(sWav + ".xml");
            // Picks the Property element by its Id attribute; sID goes into the XPath unquoted, so
            // it must not contain an apostrophe. Values come back as text, e.g. "8" for a
            // priority.
            System.Xml.XmlNode n = doc.SelectSingleNode("/DictationProperties/Property[@Id='" + sID + "']");
            return n == null ? "" : n.InnerText;
        }

        private static string[] names(string sFolder)
        {
            // Only the top-level file names, sorted ordinally so that whole arrays can be compared
            // in a fixed order.
            return Directory.GetFiles(sFolder).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        /// <summary>Answers the overwrite dialog by pressing one of its buttons (btnYes, btnNoAll ...).</summary>
        private void answerOverwrite(string sButtonField)
        {
            m_program.Answer(f =>
            {
                // The button is a private instance field of the dialog, reached by reflection; a
                // form that is not an FrmFileOpDlgBase, or has no such field, gets false and no
                // click.
                FieldInfo fi = f.GetType().GetField(sButtonField, BindingFlags.Instance | BindingFlags.NonPublic);
                if (!(f is FrmFileOpDlgBase) || fi == null)
                    return false;
                ((Button)fi.GetValue(f)).PerformClick();
                return true;
            });
        }

        private static DataRowView rowOf(DataView dv, string sFileName)
        {
            // Rows store the file name lower-cased, so the given name is lowered before comparing;
            // "Watch1.wav" matches a row holding "watch1.wav".
            return dv.Cast<DataRowView>().FirstOrDefault(r => (string)r["WL_FILENAME"] == sFileName.ToLower());
        }

        #endregion

        /// <summary>
        /// Property objects follow the configuration: texts are typed (Priority text gives an int,
        /// an enumeration identifier its value), an unknown ID or an unconvertible value throws;
        /// a non-dictation file and a special instruction give no property object, a stand-alone
        /// property file gives one without audio file; the wrapper's enumeration texts.
        /// </summary>
        [Fact]
        public void PropertyObjectsAreTypedByTheConfiguration()
        {
            string sDir = plainFolder("props");
            string sWav = makeDictation(sDir, "typed.wav", p =>
            {
                // The padded " 8 " and the status text are stored typed: the file later holds "8"
                // and "6".
                p.SetCustomProperty("Priority", " 8 ");
                p.SetCustomProperty("Status", "transcription finished");
            });
            File.WriteAllText(Path.Combine(sDir, "notes.txt"), "no dictation");
            // Next to "typed.wav", "typedi.wav" is its special instruction by the "<name>i" rule.
            TestData.writeWav(Path.Combine(sDir, "typedi.wav"), 200);
            string sSolo = Path.Combine(sDir, "solo.xml");
            // A root of DictationProperties with no audio file yields a property object whose
            // DictationFileName is empty.
            File.WriteAllText(sSolo, "<DictationProperties Version=\"1\" DictationId=\"s1\"><Property Id=\"Author\">solo</Property></DictationProperties>");
            string sOther = Path.Combine(sDir, "other.xml");
            // A different root element makes the XML file no dictation at all.
            File.WriteAllText(sOther, "<Settings><Author>none</Author></Settings>");

            m_program.Ui(() =>
            {
                IDictationProperty prop = DictContWrapper.getDictationPropertyObject(sWav);
                object value;
                prop.GetCustomProperty("Priority", out value);
                // GetCustomProperty hands back the typed value, so the boxed int equals 8; a
                // string "8" would not.
                Assert.Equal(8, value);
                Assert.Equal(enDictationState.Transcriptionist_Finished, prop.State);
                Assert.Equal(600, prop.DictationLength);
                Assert.Equal(Path.Combine(sDir, "typedi.wav"), prop.SpecialInstructionFileName);
                // An unknown ID throws ArgumentException on both get and set, and a text that
                // cannot become the property's type throws FormatException.
                Assert.Throws<ArgumentException>(() => prop.GetCustomProperty("NoSuchProperty", out value));
                Assert.Throws<ArgumentException>(() => prop.SetCustomProperty("NoSuchProperty", "x"));
                Assert.Throws<FormatException>(() => prop.SetCustomProperty("Priority", "urgent"));

                Assert.Null(DictContWrapper.getDictationPropertyObject(Path.Combine(sDir, "notes.txt")));
                // Although it is a WAV, the special instruction yields no property object of its
                // own.
                Assert.Null(DictContWrapper.getDictationPropertyObject(Path.Combine(sDir, "typedi.wav")));
                Assert.True(DictContWrapper.isSpecInstrFile(Path.Combine(sDir, "typedi.wav")));
                Assert.False(DictContWrapper.isSpecInstrFile(sWav));
                // The file whose root is not DictationProperties gives no property object.
                Assert.Null(DictContWrapper.getDictationPropertyObject(sOther));

                IDictationProperty solo = DictContWrapper.getDictationPropertyObject(sSolo);
                Assert.NotNull(solo);
                Assert.Equal("", solo.DictationFileName);
                Assert.Equal(sSolo, solo.XMLFileName);
                Assert.Equal("solo", solo.Author);

                // getEnumText maps a number to its display text and an unknown number to "";
                // getMultiEnumText splits a comma list and joins the texts with ";".
                Assert.Equal("Transcription finished", DictContWrapper.getEnumText("Status", 6));
                Assert.Equal("", DictContWrapper.getEnumText("Status", 99));
                Assert.Equal("Transcription started;Transcription finished", DictContWrapper.getMultiEnumText("SendNotifications", "1,3"));
                Assert.Null(DictContWrapper.getDictationPropertyInfoObject("NoSuchProperty"));
            });
            // Read after the UI block: the property file keeps the numbers, not the texts.
            Assert.Equal("8", onDisk(sWav, "Priority"));
            Assert.Equal("6", onDisk(sWav, "Status"));
        }

        /// <summary>
        /// The property file and the special instruction ("&lt;name&gt;i" or "&lt;name&gt;_i")
        /// travel with copy, copy under a new name and move, and go with delete; a move onto an
        /// existing dictation throws and changes nothing.
        /// </summary>
        [Fact]
        public void CompanionFilesTravelWithCopyMoveAndDelete()
        {
            string sA = plainFolder("companions a");
            string sB = plainFolder("companions b");
            // The two dictations use the two special-instruction forms, "reci.wav" and
            // "two_i.wav", so both are checked.
            string sRec = makeDictation(sA, "rec.wav", p => p.Author = "recauthor");
            TestData.writeWav(Path.Combine(sA, "reci.wav"), 200);
            string sTwo = makeDictation(sA, "two.wav");
            TestData.writeWav(Path.Combine(sA, "two_i.wav"), 200);

            // A plain copy keeps the name and brings the property file and the special instruction
            // along.
            m_program.Ui(() => DictContWrapper.copyDictation(sRec, sB));
            Assert.Equal(new[] { "rec.wav", "rec.wav.xml", "reci.wav" }, names(sB));
            Assert.Equal("recauthor", onDisk(Path.Combine(sB, "rec.wav"), "Author"));

            // Under a new name the companions are renamed to match: "reci.wav" becomes
            // "renamedi.wav".
            m_program.Ui(() => DictContWrapper.copyDictationWithNewName(sRec, Path.Combine(sB, "renamed.wav")));
            Assert.Equal(new[] { "rec.wav", "rec.wav.xml", "reci.wav", "renamed.wav", "renamed.wav.xml", "renamedi.wav" }, names(sB));

            // The move renames "two_i.wav" to "moved_i.wav", keeping the "_i" form, and leaves
            // nothing of "two" behind.
            m_program.Ui(() => DictContWrapper.moveDictation(sTwo, Path.Combine(sB, "moved.wav")));
            Assert.Equal(new[] { "rec.wav", "rec.wav.xml", "reci.wav" }, names(sA));
            Assert.Contains("moved_i.wav", names(sB));
            Assert.Contains("moved.wav.xml", names(sB));

            // Ui hands an exception from the UI thread back wrapped in a plain Exception, so the
            // library's ExFileExists is checked as the inner exception.
            Exception ex = Assert.Throws<Exception>(() => m_program.Ui(() => DictContWrapper.moveDictation(sRec, Path.Combine(sB, "rec.wav"))));
            Assert.IsType<ExFileExists>(ex.InnerException);
            // The failed move leaves all three source files in place.
            Assert.Equal(new[] { "rec.wav", "rec.wav.xml", "reci.wav" }, names(sA));

            // Deleting a dictation also removes its property file and special instruction, so only
            // the plain copy's three files remain.
            m_program.Ui(() => DictContWrapper.deleteDictation(Path.Combine(sB, "renamed.wav")));
            m_program.Ui(() => DictContWrapper.deleteDictation(Path.Combine(sB, "moved.wav")));
            Assert.Equal(new[] { "rec.wav", "rec.wav.xml", "reci.wav" }, names(sB));
        }

        /// <summary>
        /// A read-only dictation: the library refuses to delete it unless allowed; the question
        /// before changing it keeps it on Cancel and clears the flag on OK; the program's delete
        /// paths clear the flag and delete, and put the library's permission back.
        /// </summary>
        [Fact]
        public void ReadOnlyDictationsAreAskedForAndDeletedByTheProgram()
        {
            string sDir = plainFolder("readonly");
            string sWav = makeDictation(sDir, "ro.wav");
            string sWav2 = makeDictation(sDir, "ro2.wav");
            m_program.Ui(() =>
            {
                // Setting the flag marks the property file read-only too, as checked next.
                DictContWrapper.DictFileMan.HandleReadOnlyFlag(sWav, true);
                DictContWrapper.DictFileMan.HandleReadOnlyFlag(sWav2, true);
            });
            Assert.True((File.GetAttributes(sWav + ".xml") & FileAttributes.ReadOnly) != 0);
            Assert.True(m_program.Ui(() => WorkflowManager.isDictationReadOnly(sWav)));

            // With the permission off, the library's own Delete throws UnauthorizedAccessException
            // and both files stay.
            m_program.Ui(() => DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles = false);
            Exception ex = Assert.Throws<Exception>(() => m_program.Ui(() => DictContWrapper.DictFileMan.Delete(sWav)));
            Assert.IsType<UnauthorizedAccessException>(ex.InnerException);
            Assert.True(File.Exists(sWav) && File.Exists(sWav + ".xml"));

            // Clears the seen dialogs so the count below covers just the two questions asked here.
            m_program.TakeSeenDialogs();
            // Answers are queued before the call that shows the question.
            m_program.Answer(DialogResult.Cancel);
            FunctionalityHandlers.RemoveReadOnlyResult res = m_program.Ui(() =>
                FunctionalityHandlers.showRemoveReadOnlyFlagOfDictation(sWav, Resources.WLResIDs.MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_PROP_EDIT));
            Assert.True(res.UserCanceled);
            Assert.True(m_program.Ui(() => WorkflowManager.isDictationReadOnly(sWav)));
            m_program.Answer(DialogResult.OK);
            res = m_program.Ui(() =>
                FunctionalityHandlers.showRemoveReadOnlyFlagOfDictation(sWav, Resources.WLResIDs.MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_PROP_EDIT));
            // On OK the result reports the flag removed and no cancel, and the dictation is
            // writable again.
            Assert.True(res.ReadOnlyRemoved && !res.UserCanceled);
            Assert.False(m_program.Ui(() => WorkflowManager.isDictationReadOnly(sWav)));
            Assert.Equal(2, m_program.TakeSeenDialogs().Count);

            // The flag is set again so the program's delete path has to clear it itself.
            m_program.Ui(() => DictContWrapper.DictFileMan.HandleReadOnlyFlag(sWav, true));
            m_program.Ui(() => DictContWrapper.deleteDictation(sWav));
            Assert.False(File.Exists(sWav) || File.Exists(sWav + ".xml"));

            // The second delete path also removes a read-only dictation, leaving the folder empty.
            m_program.Ui(() => DeleteHelper.deleteDictations(new[] { sWav2 }, false, true));
            Assert.Equal(new string[0], names(sDir));
            // Both delete paths leave the library's permission as this test set it, false.
            Assert.False(m_program.Ui(() => DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles));
        }

        /// <summary>
        /// setDictationState writes the state and returns the old state and user; a null user
        /// keeps the stored one, "" clears it; positions are reset only when asked; the unknown
        /// state, a missing file and a dictation someone else holds open change nothing. The
        /// state dialog's helper clears the last user and resets the positions.
        /// </summary>
        [Fact]
        public void SetDictationStateWritesStateUserAndPositionsAsAsked()
        {
            string sDir = plainFolder("state");
            // Starts from a suspended author state with a stored user and both positions non-zero,
            // so each later step shows what it keeps or resets.
            string sWav = makeDictation(sDir, "st.wav", p =>
            {
                p.State = enDictationState.Author_Suspended;
                p.LastUserName = "otto";
                p.DictationPosition = 500;
                p.TranscriptionPosition = 700;
            });

            // A null user keeps the stored one and false keeps the positions; the returned values
            // are those before the call.
            WorkflowManager.SetDictationStateReturnValue ret = m_program.Ui(() =>
                WorkflowManager.setDictationState(sWav, enDictationState.Transcriptionist_InProgress, true, null, false));
            Assert.Equal(enDictationState.Author_Suspended, ret.OldDictationState);
            Assert.Equal("otto", ret.OldLastUserName);
            // Transcriptionist_InProgress is stored as "4".
            Assert.Equal("4", onDisk(sWav, "Status"));
            Assert.Equal("otto", onDisk(sWav, "LastUserName"));
            Assert.Equal("500", onDisk(sWav, "DictationPosition"));
            Assert.Equal("700", onDisk(sWav, "TranscriptionPosition"));

            // An empty user clears the stored one and true resets both positions to 0; the old
            // state returned is the one written by the call before.
            ret = m_program.Ui(() => WorkflowManager.setDictationState(sWav, enDictationState.Transcriptionist_Suspended, true, "", true));
            Assert.Equal(enDictationState.Transcriptionist_InProgress, ret.OldDictationState);
            Assert.Equal("5", onDisk(sWav, "Status"));
            Assert.Equal("", onDisk(sWav, "LastUserName"));
            Assert.Equal("0", onDisk(sWav, "DictationPosition"));
            Assert.Equal("0", onDisk(sWav, "TranscriptionPosition"));

            // Undefined is refused: the call returns Undefined as the old state and the file still
            // holds "5".
            ret = m_program.Ui(() => WorkflowManager.setDictationState(sWav, enDictationState.Undefined, true, "x", true));
            Assert.Equal(enDictationState.Undefined, ret.OldDictationState);
            Assert.Equal("5", onDisk(sWav, "Status"));

            string sMissing = Path.Combine(sDir, "missing.wav");
            // With the third argument true, a missing file throws ExFileNotFound, wrapped by Ui.
            Exception ex = Assert.Throws<Exception>(() => m_program.Ui(() => WorkflowManager.setDictationState(sMissing, enDictationState.Author_Finished, true, null, false)));
            Assert.IsType<ExFileNotFound>(ex.InnerException);
            // The same call with false returns Undefined instead of throwing.
            Assert.Equal(enDictationState.Undefined, m_program.Ui(() => WorkflowManager.setDictationState(sMissing, enDictationState.Author_Finished, false, null, false)).OldDictationState);

            // Holding the WAV open elsewhere, even with read-write sharing, makes the call change
            // nothing and return Undefined.
            using (new FileStream(sWav, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                ret = m_program.Ui(() => WorkflowManager.setDictationState(sWav, enDictationState.Author_Finished, true, null, false));
            }
            Assert.Equal(enDictationState.Undefined, ret.OldDictationState);
            Assert.Equal("5", onDisk(sWav, "Status"));

            m_program.Ui(() =>
            {
                IDictationProperty p = DictContWrapper.getDictationPropertyObject(sWav);
                p.LastUserName = "anna";
                p.DictationPosition = 300;
                p.SaveDictationProperties();
            });
            // The state dialog's helper stores Author_Finished as "3", clears the user and resets
            // the position to 0.
            m_program.Ui(() => DictStateHelper.ChangeDictationState(new[] { sWav }, enDictationState.Author_Finished, true));
            Assert.Equal("3", onDisk(sWav, "Status"));
            Assert.Equal("", onDisk(sWav, "LastUserName"));
            Assert.Equal("0", onDisk(sWav, "DictationPosition"));
        }

        /// <summary>
        /// copyFile onto an existing dictation: the dialog's Yes copies, No keeps the target,
        /// Cancel aborts; a YES_ALL / NO_ALL carried in decides without a dialog; with deleting
        /// the source it moves; a file onto itself does nothing; auto-resolve picks a new name.
        /// </summary>
        [Fact]
        public void CopyFileFollowsTheOverwriteAnswers()
        {
            string sSrc = plainFolder("overwrite src");
            string sDst = plainFolder("overwrite dst");
            string sSource = makeDictation(sSrc, "a.wav", p => p.Author = "new");
            string sTarget = Path.Combine(sDst, "a.wav");
            // Recreates the target with the old author, so each answer starts from the same
            // conflict.
            Action resetTarget = () =>
            {
                makeDictation(sDst, "a.wav", p => p.Author = "old");
            };
            // Wraps copyFile with the carried-in answer, the move flag and the several-files flag.
            Func<enFileOpDialogResult, bool, bool, FileOperationResult> copy = (always, bMove, bMultiple) =>
                m_program.Ui(() => WorkflowManager.copyFile(sSource, sDst, false, bMove, always, bMultiple));

            // Auto-resolve is switched off so that a name conflict opens the overwrite dialog; the
            // shared setting is restored in finally.
            m_program.Ui(() => UserSettController.QuickAccess.ForceNonAutoResolveFilenameConflicts = true);
            try
            {
                resetTarget();
                m_program.TakeSeenDialogs();
                answerOverwrite("btnNo");
                FileOperationResult res = copy(enFileOpDialogResult.NO, false, false);
                Assert.False(res.OperationHappened || res.UserAborted);
                // After No, the carried-in NO comes back unchanged as
                // AlwaysOverwriteExistingDestination.
                Assert.Equal(enFileOpDialogResult.NO, res.AlwaysOverwriteExistingDestination);
                Assert.Equal("old", onDisk(sTarget, "Author"));

                answerOverwrite("btnYes");
                res = copy(enFileOpDialogResult.NO, false, false);
                Assert.True(res.OperationHappened);
                // Yes overwrites in place: the destination is the existing target path and the
                // source remains.
                Assert.Equal(sTarget, res.DestinationFileInfo.FullName);
                Assert.Equal("new", onDisk(sTarget, "Author"));
                Assert.True(File.Exists(sSource));
                // Two overwrite dialogs were seen since the clear, the No and the Yes; other
                // dialogs are left out by the name filter.
                Assert.Equal(2, m_program.TakeSeenDialogs().Count(s => s.StartsWith("FrmFileOpDlgBase")));

                resetTarget();
                answerOverwrite("btnCancel");
                // With the several-files flag set, Cancel reports the user aborted and keeps the
                // target.
                res = copy(enFileOpDialogResult.NO, false, true);
                Assert.True(res.UserAborted);
                Assert.False(res.OperationHappened);
                Assert.Equal("old", onDisk(sTarget, "Author"));
                m_program.TakeSeenDialogs();

                // NO_ALL carried in decides without a dialog and keeps the target.
                res = copy(enFileOpDialogResult.NO_ALL, false, true);
                Assert.False(res.OperationHappened);
                Assert.Equal("old", onDisk(sTarget, "Author"));
                // YES_ALL with the move flag overwrites, returns YES_ALL again and removes the
                // source and its property file, still without any dialog.
                res = copy(enFileOpDialogResult.YES_ALL, true, true);
                Assert.True(res.OperationHappened);
                Assert.Equal(enFileOpDialogResult.YES_ALL, res.AlwaysOverwriteExistingDestination);
                Assert.Equal("new", onDisk(sTarget, "Author"));
                Assert.False(File.Exists(sSource) || File.Exists(sSource + ".xml"));
                Assert.Empty(m_program.TakeSeenDialogs());

                // Copying the target into its own folder does nothing even with YES_ALL, and the
                // file survives.
                res = m_program.Ui(() => WorkflowManager.copyFile(sTarget, sDst, false, false, enFileOpDialogResult.YES_ALL, false));
                Assert.False(res.OperationHappened);
                Assert.True(File.Exists(sTarget));
            }
            finally
            {
                m_program.Ui(() => UserSettController.QuickAccess.ForceNonAutoResolveFilenameConflicts = false);
            }

            // auto-resolve (the default): a different dictation of the same name gets a new name
            sSource = makeDictation(sSrc, "a.wav", p => p.Author = "third");
            // The move removed the source, so a new one with a third author was made; with
            // auto-resolve back on, no dialog appears and the copy lands as "a_0002.wav" beside
            // the untouched target.
            FileOperationResult auto = copy(enFileOpDialogResult.NO, false, false);
            Assert.True(auto.OperationHappened);
            Assert.Equal(Path.Combine(sDst, "a_0002.wav"), auto.DestinationFileInfo.FullName);
            Assert.Equal("new", onDisk(sTarget, "Author"));
            Assert.Equal("third", onDisk(Path.Combine(sDst, "a_0002.wav"), "Author"));
            Assert.Empty(m_program.TakeSeenDialogs());
        }

        /// <summary>
        /// Copying several dictations: an "all" answer in the first overwrite dialog holds for the
        /// rest (one dialog); files not overwritten are not reported as copied; a read-only target
        /// is overwritten and the library's read-only permission is put back afterwards.
        /// </summary>
        [Fact]
        public void CopyingSeveralDictationsKeepsTheAllAnswer()
        {
            string sSrc = plainFolder("copyall src");
            string sDst = plainFolder("copyall dst");
            // Three sources with one author and three same-named targets with another give three
            // conflicts for one copy call.
            string[] arrSources = new[] { "c1.wav", "c2.wav", "c3.wav" }.Select(s => makeDictation(sSrc, s, p => p.Author = "src")).ToArray();
            foreach (string s in new[] { "c1.wav", "c2.wav", "c3.wav" })
                makeDictation(sDst, s, p => p.Author = "dst");
            m_program.Ui(() =>
            {
                // The middle target is made read-only and the permission turned off, to see that
                // the copy overwrites it and then puts the permission back.
                DictContWrapper.DictFileMan.HandleReadOnlyFlag(Path.Combine(sDst, "c2.wav"), true);
                DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles = false;
                UserSettController.QuickAccess.ForceNonAutoResolveFilenameConflicts = true;
            });
            try
            {
                m_program.TakeSeenDialogs();
                answerOverwrite("btnNoAll");
                FileOpThreadParam res = m_program.Ui(() => DictCopyHelper.copyDictations(sDst, arrSources, false, false));
                // FilesInOperation counts only files actually copied: 0 after No to all.
                Assert.Equal(0, res.FilesInOperation.Count);
                Assert.All(new[] { "c1.wav", "c2.wav", "c3.wav" }, s => Assert.Equal("dst", onDisk(Path.Combine(sDst, s), "Author")));
                // One dialog only: the first answer covered the other two conflicts.
                Assert.Single(m_program.TakeSeenDialogs());

                answerOverwrite("btnYesAll");
                res = m_program.Ui(() => DictCopyHelper.copyDictations(sDst, arrSources, false, false));
                // Yes to all copies all three, the read-only target included.
                Assert.Equal(3, res.FilesInOperation.Count);
                Assert.All(new[] { "c1.wav", "c2.wav", "c3.wav" }, s => Assert.Equal("src", onDisk(Path.Combine(sDst, s), "Author")));
                Assert.Single(m_program.TakeSeenDialogs());
                Assert.False(m_program.Ui(() => DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles));
            }
            finally
            {
                m_program.Ui(() => UserSettController.QuickAccess.ForceNonAutoResolveFilenameConflicts = false);
            }
        }

        /// <summary>
        /// Converting to the format the dictation already has keeps it (the source is its own
        /// result, nothing deleted); a target the converter cannot make reports the error and
        /// gives no result.
        /// </summary>
        [Fact]
        public void ConvertToTheSameFormatKeepsTheDictation()
        {
            string sDir = plainFolder("convert");
            string sWav = makeDictation(sDir, "same.wav");
            byte[] arrBefore = File.ReadAllBytes(sWav);
            // Converting to this format leaves the file unchanged below, so the test expects it to
            // be the format the test WAVs already have.
            WAVEFORMATEX pcm8k = new WAVEFORMATEX(1, 1, 8000, 16000, 2, 16, 0);

            // The result maps each source to its output files; for the same format the source's
            // only entry is itself.
            NameValueCollection result = m_program.Ui(() => ConvertHelper.convertDictations(new[] { sWav }, true, false, pcm8k));
            Assert.Equal(new[] { sWav }, result.GetValues(sWav));
            Assert.Equal(arrBefore, File.ReadAllBytes(sWav));
            Assert.True(File.Exists(sWav + ".xml"));

            WorkflowManager.DictFiles files = new WorkflowManager.DictFiles(sWav);
            // convertExistingDictation reports success and keeps OrigDictFileSpec on the same
            // file.
            Assert.True(m_program.Ui(() => WorkflowManager.convertExistingDictation(pcm8k, ref files)));
            Assert.Equal(sWav, files.OrigDictFileSpec);

            m_program.TakeSeenDialogs();
            // OK is queued for the error message of the failing conversion that follows.
            m_program.Answer(DialogResult.OK);
            files = new WorkflowManager.DictFiles(sWav);
            // A target the converter cannot make returns false, leaves the bytes as they were and
            // shows exactly one dialog.
            Assert.False(m_program.Ui(() => WorkflowManager.convertExistingDictation(SupportedAudioFormats.CELP8kHzMono.WaveFormatEx, ref files)));
            Assert.Equal(arrBefore, File.ReadAllBytes(sWav));
            Assert.Single(m_program.TakeSeenDialogs());

            // an encrypted dictation is skipped; the library's read-only permission is put back
            string sEnc = makeDictation(sDir, "enc.wav", p => p.SetCustomProperty("Encrypted", true));
            WAVEFORMATEX pcm16k = new WAVEFORMATEX(1, 1, 16000, 32000, 2, 16, 0);
            // The permission is switched off before and checked after, to see that the conversion
            // puts it back.
            m_program.Ui(() => DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles = false);
            result = m_program.Ui(() => ConvertHelper.convertDictations(new[] { sEnc }, true, false, pcm16k));
            // An encrypted dictation gets no entry in the result; its bytes match arrBefore
            // because both WAVs were written by makeDictation with the same length.
            Assert.Null(result.GetValues(sEnc));
            Assert.Equal(arrBefore, File.ReadAllBytes(sEnc));
            Assert.False(m_program.Ui(() => DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles));
        }

        /// <summary>
        /// The watched folder's rows follow the files: a new dictation adds a row (its special
        /// instruction none, but marks it), a changed property file updates it (priority typed,
        /// suspended by another user locks it), a vanished one removes it; a refresh of a file
        /// that is gone removes its row too, and a stand-alone property file is a row.
        /// </summary>
        [Fact]
        public void WatchedFolderRowsFollowTheFiles()
        {
            string sDir, sKey;
            DataView dv = watchedFolder("rules watched", out sDir, out sKey);
            // A freshly created watched folder starts with no rows.
            Assert.Equal(0, m_program.Ui(() => dv.Count));

            string sWav = makeDictation(sDir, "Watch1.wav", p => p.Author = "first");
            // Rows arrive through the folder watching, not at once, so the test polls for them.
            Assert.True(m_program.WaitFor(() => rowOf(dv, "watch1.wav") != null), "no row for a new dictation");
            TestData.writeWav(Path.Combine(sDir, "Watch1i.wav"), 200);
            // The special instruction adds no row of its own but marks WL_HASSPECINSTR on its
            // dictation's row, so the count stays 1.
            Assert.True(m_program.WaitFor(() => (bool)rowOf(dv, "watch1.wav")["WL_HASSPECINSTR"]), "special instruction not marked");
            Assert.Equal(1, m_program.Ui(() => dv.Count));

            m_program.Ui(() =>
            {
                IDictationProperty p = DictContWrapper.getDictationPropertyObject(sWav);
                p.Author = "second";
                p.SetCustomProperty("Priority", "8");
                p.State = enDictationState.Author_Suspended;
                p.LastUserName = "somebody else";
                p.SaveDictationProperties();
            });
            // Waits for the changed property file to reach the row, using the Author column as the
            // sign.
            Assert.True(m_program.WaitFor(() => (string)rowOf(dv, "watch1.wav")["Author"] == "second"), "row not updated");
            m_program.Ui(() =>
            {
                // The typed row holds the priority as the int 8; a suspended author state with
                // another user sets LOCKED but not LOCKED_BY_STATE.
                DSFILELIST.DICTATIONRow row = (DSFILELIST.DICTATIONRow)rowOf(dv, "watch1.wav").Row;
                Assert.Equal(8, row.INNER_PRIORITY);
                Assert.True(row.LOCKED);
                Assert.False(row.LOCKED_BY_STATE);
            });

            // All three files are removed, so the row must go as well.
            File.Delete(sWav + ".xml");
            File.Delete(Path.Combine(sDir, "Watch1i.wav"));
            File.Delete(sWav);
            Assert.True(m_program.WaitFor(() => dv.Count == 0), "row of a vanished dictation stays");

            // a stand-alone property file outside a notification folder is no row, also when the
            // folder is loaded again
            string sWav2 = makeDictation(sDir, "watch2.wav");
            Assert.True(m_program.WaitFor(() => rowOf(dv, "watch2.wav") != null));
            File.WriteAllText(Path.Combine(sDir, "solo.xml"), "<DictationProperties Version=\"1\" DictationId=\"s2\"><Property Id=\"Author\">alone</Property></DictationProperties>");
            // After the stand-alone property file is written, the folder is reloaded and its view
            // fetched again by key.
            m_program.Ui(() => FolderDSManager.I.reloadWatchedFolder(sDir));
            dv = m_program.Ui(() => FolderDSManager.I.getWatchedFolderDV(sKey));
            // Only the dictation is listed: the stand-alone property file gives no row here.
            Assert.Equal(new[] { "watch2.wav" }, m_program.Ui(() => dv.Cast<DataRowView>().Select(r => (string)r["WL_FILENAME"]).ToArray()));
            // Events are turned off so the row can be removed only by refreshDictationEntry and
            // not by the watcher; they are turned on again in finally.
            m_program.Ui(() => FolderDSManager.I.DictationEventsEnabled = false);
            try
            {
                File.Delete(sWav2 + ".xml");
                File.Delete(sWav2);
                m_program.Ui(() => FolderDSManager.I.refreshDictationEntry(sWav2));
                Assert.Null(m_program.Ui(() => rowOf(dv, "watch2.wav")));
            }
            finally
            {
                m_program.Ui(() => FolderDSManager.I.DictationEventsEnabled = true);
            }
        }

        /// <summary>
        /// Filter and sort of the watched folder's view: the sort applies at once; the filter only
        /// while filters are in use, also to rows that come later; a filter naming no column
        /// leaves the view unfiltered.
        /// </summary>
        [Fact]
        public void WatchedFolderViewIsFilteredAndSorted()
        {
            string sDir;
            DataView dv = watchedFolder("rules filtered", out sDir);
            makeDictation(sDir, "f1.wav", p => p.Author = "Bert");
            makeDictation(sDir, "f2.wav", p => p.Author = "Anna");
            makeDictation(sDir, "f3.wav", p => p.Author = "Carl");
            // All three rows must be loaded before filter and sort are checked.
            Assert.True(m_program.WaitFor(() => dv.Count == 3), "rows not loaded");

            GridFilter oldFilter = null;
            string sOldFilter = null, sOldSort = null;
            bool bOldUse = false;
            m_program.Ui(() =>
            {
                // The current filter, sort and use flag are saved here and put back in finally,
                // since the manager is shared.
                oldFilter = FolderDSManager.I.FileListFilter;
                sOldFilter = FolderDSManager.I.FileListFilterString;
                sOldSort = FolderDSManager.I.FileListSortString;
                bOldUse = FolderDSManager.I.UseFilters;
            });
            Func<string[]> authors = () => m_program.Ui(() => dv.Cast<DataRowView>().Select(r => (string)r["Author"]).ToArray());
            try
            {
                m_program.Ui(() =>
                {
                    // With filters not in use the sort applies at once, while the filter string is
                    // stored but not applied, so the excluded author still shows.
                    FolderDSManager.I.UseFilters = false;
                    FolderDSManager.I.setFileListSort("Author DESC");
                    FolderDSManager.I.setFileListFilter(null, "Author <> 'Anna'");
                });
                Assert.Equal(new[] { "Carl", "Bert", "Anna" }, authors());

                // Turning filters on applies the stored filter to the existing view.
                m_program.Ui(() => FolderDSManager.I.UseFilters = true);
                Assert.Equal(new[] { "Carl", "Bert" }, authors());
                makeDictation(sDir, "f4.wav", p => p.Author = "Anna");
                makeDictation(sDir, "f5.wav", p => p.Author = "Dora");
                // Rows added later are filtered and sorted too: three of five are visible, the
                // alphabetically last author first under descending order.
                Assert.True(m_program.WaitFor(() => dv.Count == 3 && (string)dv[0]["Author"] == "Dora"), string.Join(",", authors()));
                // The table keeps all five rows; the filter acts only on the view.
                Assert.Equal(5, m_program.Ui(() => dv.Table.Rows.Count));

                // A filter naming an unknown column leaves all five rows visible.
                m_program.Ui(() => FolderDSManager.I.setFileListFilter(null, "NoSuchColumn = 1"));
                Assert.Equal(5, m_program.Ui(() => dv.Count));
            }
            finally
            {
                m_program.Ui(() =>
                {
                    FolderDSManager.I.setFileListSort(sOldSort);
                    FolderDSManager.I.setFileListFilter(oldFilter, sOldFilter);
                    FolderDSManager.I.UseFilters = bOldUse;
                });
            }
        }

        /// <summary>
        /// Which dictations the user may process: by the role's states, never a locked row or one
        /// someone else holds open, never a missing file (no property object then).
        /// </summary>
        [Fact]
        public void ProcessableDictationsFollowRoleStateAndLock()
        {
            string sDir = plainFolder("processable");
            string sWav = makeDictation(sDir, "proc.wav", p => p.State = enDictationState.Author_Suspended);
            // The file is in a suspended author state, so the expected result follows the current
            // user's role.
            bool bAuthor = m_program.Ui(() => RoleInfo.IsAuthor);
            IDictationProperty prop = null;

            Assert.Equal(bAuthor, m_program.Ui(() => WorkflowManager.isDictationProcessable(sWav, out prop)));
            Assert.NotNull(prop);
            // With an explicit state and flag: Author_Suspended with true and
            // Transcriptionist_InProgress with false are not processable,
            // Transcriptionist_Finished with false is.
            Assert.False(m_program.Ui(() => WorkflowManager.isDictationProcessable(sWav, enDictationState.Author_Suspended, true)));
            Assert.False(m_program.Ui(() => WorkflowManager.isDictationProcessable(sWav, enDictationState.Transcriptionist_InProgress, false)));
            Assert.True(m_program.Ui(() => WorkflowManager.isDictationProcessable(sWav, enDictationState.Transcriptionist_Finished, false)));

            // A file opened elsewhere with no sharing is not processable and gives no property
            // object.
            using (new FileStream(sWav, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.False(m_program.Ui(() => WorkflowManager.isDictationProcessable(sWav, out prop)));
                Assert.Null(prop);
            }
            // A missing file is not processable and gives no property object either.
            Assert.False(m_program.Ui(() => WorkflowManager.isDictationProcessable(Path.Combine(sDir, "gone.wav"), out prop)));
            Assert.Null(prop);
        }
    }
}
