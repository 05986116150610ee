using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Infragistics.Win.UltraWinGrid;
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
    /// Starts the program once, as Main does (initializeInstance on a fresh home: the test
    /// command gives the process a temporary HOME), and runs its message loop on a UI thread of
    /// its own. Tests run their steps on that thread with <see cref="Ui"/>; modal dialogs the
    /// program opens on the way are answered by the handlers queued with <see cref="Answer"/>,
    /// else closed with Cancel.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        private readonly Thread m_uiThread;
        private readonly ManualResetEvent m_started = new ManualResetEvent(false);
        private readonly Queue<Func<Form, bool>> m_answers = new Queue<Func<Form, bool>>();
        private readonly List<string> m_seenDialogs = new List<string>();
        private readonly HashSet<Form> m_answeredForms = new HashSet<Form>();
        private Exception m_startError;
        private System.Windows.Forms.Timer m_dialogTimer;

        /// <summary>The program's main window.</summary>
        internal Forms.FrmWorkListMain MainForm { get; private set; }

        /// <summary>The data root of the run: every folder of the program is below it.</summary>
        public string Home { get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); } }

        public ProgramFixture()
        {
            m_uiThread = new Thread(uiThreadMain);
            m_uiThread.SetApartmentState(ApartmentState.STA);
            m_uiThread.IsBackground = true;
            m_uiThread.Start();
            if (!m_started.WaitOne(TimeSpan.FromSeconds(120)))
            {
                throw new TimeoutException("the program did not start");
            }
            if (m_startError != null)
            {
                throw new Exception("start-up failed", m_startError);
            }
            // the first paint's new-user wizard is answered before any test queues its answers; the
            // splash screen, closing on its own thread, owns the program's dialogs until it has gone
            WaitFor(() => !UserSettController.QuickAccess.WL_StartupNewUserWizard && !anyDialogOpen()
                && !(Forms.FormManager.I.TopMostForm is FrmSplashScreenBase), 30000);
        }

        private bool anyDialogOpen()
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f != MainForm && f.Visible && f.Modal)
                {
                    return true;
                }
            }
            return false;
        }

        private void uiThreadMain()
        {
            try
            {
                WorklistMainClass.CommandLineInfo = new CommandLineParameters();
                WorklistMainClass.CommandLineInfo.ParseCommandLineString("  ");
                m_dialogTimer = new System.Windows.Forms.Timer();
                m_dialogTimer.Interval = 150;
                m_dialogTimer.Tick += onDialogTimer;
                m_dialogTimer.Start();
                if (!WorklistMainClass.initializeInstance())
                {
                    throw new Exception("initializeInstance returned false");
                }
                MainForm = WorklistMainClass.I.NormalMainForm;
                MainForm.Shown += delegate { m_started.Set(); };
                Application.Run(MainForm);
            }
            catch (Exception ex)
            {
                m_startError = ex;
                m_started.Set();
            }
        }

        /// <summary>
        /// Answers the program's dialogs: a modal form other than the main window is handed to the
        /// queued handlers; one that takes it returns true. Unanswered dialogs get Cancel.
        /// </summary>
        private void onDialogTimer(object sender, EventArgs e)
        {
            foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
            {
                if (f == MainForm || !f.Visible || !f.Modal || f.IsDisposed || m_answeredForms.Contains(f))
                {
                    continue;
                }
                if (f is Forms.FrmProgressWindow)
                {
                    continue; // closes itself when its work ends; Cancel would abort the work
                }
                Func<Form, bool> leaveAlone = LeaveAlone;
                if (leaveAlone != null && leaveAlone(f))
                {
                    continue;
                }
                string name = f.GetType().Name + ": " + f.Text;
                lock (m_seenDialogs)
                {
                    m_seenDialogs.Add(name);
                }
                Func<Form, bool> answer = null;
                lock (m_answers)
                {
                    if (m_answers.Count > 0)
                    {
                        answer = m_answers.Dequeue();
                    }
                }
                if (answer == null || !answer(f))
                {
                    f.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    // A dialog its answer leaves open (e.g. to open nested ones) is not answered again.
                    m_answeredForms.RemoveWhere(x => x.IsDisposed || !x.Visible);
                    m_answeredForms.Add(f);
                }
                return;
            }
        }

        /// <summary>
        /// Dialogs this test leaves alone (not answered, not cancelled), e.g. a progress window
        /// that closes itself while the dialogs it opens are answered; null for none.
        /// </summary>
        public Func<Form, bool> LeaveAlone { get; set; }

        /// <summary>Queues the handler of the next dialog the program shows.</summary>
        public void Answer(Func<Form, bool> handler)
        {
            lock (m_answers)
            {
                m_answers.Enqueue(handler);
            }
        }

        /// <summary>Queues a plain answer: the next dialog closes with this result.</summary>
        public void Answer(DialogResult result)
        {
            Answer(f => { f.DialogResult = result; return true; });
        }

        /// <summary>Queues the answer of the next dialog of type T (a dialog of another type gets Cancel).</summary>
        public void Answer<T>(Action<T> act) where T : Form
        {
            Answer(f =>
            {
                T dlg = f as T;
                if (dlg == null)
                {
                    return false;
                }
                act(dlg);
                return true;
            });
        }

        /// <summary>The dialogs shown since the last call, by type name and caption.</summary>
        public List<string> TakeSeenDialogs()
        {
            lock (m_seenDialogs)
            {
                List<string> l = new List<string>(m_seenDialogs);
                m_seenDialogs.Clear();
                lock (m_answers)
                {
                    m_answers.Clear();
                }
                return l;
            }
        }

        /// <summary>Runs the step on the program's UI thread and waits for it.</summary>
        public void Ui(Action step)
        {
            Exception error = null;
            MainForm.Invoke((MethodInvoker)delegate
            {
                try { step(); }
                catch (Exception ex) { error = ex; }
            });
            if (error != null)
            {
                throw new Exception("UI step failed", error);
            }
        }

        /// <summary>Runs the function on the UI thread and returns its value.</summary>
        public T Ui<T>(Func<T> step)
        {
            T value = default(T);
            Ui(() => { value = step(); });
            return value;
        }

        /// <summary>Lets the UI thread work (timers, watchers, posted calls) for a while.</summary>
        public void Pump(int milliseconds)
        {
            Thread.Sleep(milliseconds);
            Ui(() => Application.DoEvents());
        }

        /// <summary>Waits until the condition, checked on the UI thread, holds.</summary>
        public bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                if (Ui(condition))
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        #region helpers of the job tests

        /// <summary>A folder node of the tree by its key (INBOX_FOLDER, AUTH_FINISH_FOLDER ...).</summary>
        internal PhysFolderNode FolderNodeByKey(string sKey)
        {
            return Ui(() => (PhysFolderNode)FolderTreeController.getNode(sKey));
        }

        /// <summary>A new, empty folder below the inbox, shown in the tree; returns its path.</summary>
        internal string MakeFolder(string sName)
        {
            PhysFolderNode inbox = FolderNodeByKey("INBOX_FOLDER");
            string sPath = Path.Combine(inbox.FolderPath, sName);
            if (Directory.Exists(sPath))
                Directory.Delete(sPath, true);
            Directory.CreateDirectory(sPath);
            Assert.True(WaitFor(() => { inbox.refreshInfo(); return NodeOf(sPath) != null; }), "no tree node for " + sPath);
            return sPath;
        }

        /// <summary>
        /// The current tree node of a folder (a root or below one), or null; on the UI thread. A
        /// folder refresh replaces the sub-folder nodes, so they are looked up each time.
        /// </summary>
        internal PhysFolderNode NodeOf(string sPath)
        {
            foreach (object o in MainForm.FolderTree.Nodes)
            {
                PhysFolderNode n = o as PhysFolderNode;
                if (n == null)
                    continue;
                if (TestData.samePath(n.FolderPath, sPath))
                    return n;
                foreach (object c in n.Nodes)
                {
                    PhysFolderNode cn = c as PhysFolderNode;
                    if (cn != null && TestData.samePath(cn.FolderPath, sPath))
                        return cn;
                }
            }
            return null;
        }

        /// <summary>
        /// A dictation: WAV file plus its property file with the author and any further
        /// properties, written by the program's property path.
        /// </summary>
        internal string MakeDictation(string sFolder, string sName, string sAuthor, int iMs = 600, Action<IDictationProperty> setProps = null)
        {
            string sWav = TestData.writeWav(Path.Combine(sFolder, sName), iMs);
            Ui(() =>
            {
                IDictationProperty prop = DictContWrapper.getDictationPropertyObject(sWav);
                prop.Author = sAuthor;
                if (setProps != null)
                    setProps(prop);
                prop.SaveDictationProperties();
            });
            Assert.True(File.Exists(sWav + ".xml"));
            return sWav;
        }

        /// <summary>Selects the folder's node and waits until the grid lists its given number of rows.</summary>
        internal void ShowFolder(string sPath, int iRows)
        {
            Assert.True(WaitFor(() =>
            {
                PhysFolderNode node = NodeOf(sPath);
                if (node == null)
                    return false;
                if (!node.Selected)
                    node.Selected = true;
                return FolderTreeController.SelectedFolderNode == node && MainGridController.ActiveController is FileListController
                    && MainGridController.ActiveGrid.Rows.Count == iRows;
            }), "grid of " + sPath + " did not show " + iRows + " rows");
        }

        /// <summary>Selects the grid rows of the named files, as a click and Ctrl+clicks do.</summary>
        internal void SelectRows(params string[] arrNames)
        {
            Ui(() =>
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

        /// <summary>Runs the functionality of a menu item as its click does, once it is enabled.</summary>
        internal void Run(FunctionalityID id)
        {
            Assert.True(WaitFor(() => FunctionalityController.isFunctionalityEnabled(id), 3000), id.ID + " stays disabled");
            Ui(() => FunctionalityController.executeFunctionality(id.ID));
        }

        /// <summary>Sets a yes/no user setting (announcing the change unless told not to); returns its old value.</summary>
        internal bool SetBoolSetting(SettingID id, bool bValue, bool bFireEvent = true)
        {
            return Ui(() =>
            {
                BoolSettingItem item = UserSettController.I.getBoolItem(id);
                bool bOld = item.BoolValue;
                item.BoolValue = bValue;
                UserSettController.I.setItem(item, bFireEvent);
                return bOld;
            });
        }

        #endregion

        public void Dispose()
        {
        }
    }

    internal static class FormCollectionExtensions
    {
        internal static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form f in forms)
            {
                yield return f;
            }
        }
    }

    /// <summary>All tests that use the running program share one start.</summary>
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
