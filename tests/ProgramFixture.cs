using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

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
            // the first paint's new-user wizard is answered before any test queues its answers
            WaitFor(() => !Controllers.UserSettController.QuickAccess.WL_StartupNewUserWizard && !anyDialogOpen(), 30000);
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
