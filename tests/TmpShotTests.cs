using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    [Collection("Program")]
    public class TmpShotTests
    {
        private readonly ProgramFixture m_program;
        public TmpShotTests(ProgramFixture program) { m_program = program; }

        private void mk(string folder, string name, int ms, int status, int prio, string author, string wt)
        {
            string sWav = TestData.writeWav(Path.Combine(folder, name), ms);
            m_program.Ui(() =>
            {
                IDictationProperty prop = DictContWrapper.getDictationPropertyObject(sWav);
                prop.SetCustomProperty("Status", status);
                prop.SetCustomProperty("Priority", prio);
                prop.Author = author;
                prop.SetCustomProperty("Worktype", wt);
                prop.SaveDictationProperties();
            });
        }

        [Fact]
        public void Shot()
        {
            PhysFolderNode inbox = m_program.Ui(() => (PhysFolderNode)FolderTreeController.getNode("INBOX_FOLDER"));
            mk(inbox.FolderPath, "shot1.wav", 65000, 6, 5, "Alice", "Letter");
            mk(inbox.FolderPath, "shot2.wav", 3000, 3, 0, "Bob", "Memo");
            mk(inbox.FolderPath, "shot3.wav", 125000, 1, 15, "Carol", "Report");
            m_program.Ui(() => { m_program.MainForm.WindowState = System.Windows.Forms.FormWindowState.Maximized; inbox.Selected = true; });
            Assert.True(m_program.WaitFor(() => MainGridController.ActiveGrid.Rows.Count == 3, 20000), "rows: " + m_program.Ui(() => MainGridController.ActiveGrid.Rows.Count));
            m_program.Pump(1500);
            Process.Start("import", "-window root /tmp/folders-shots/" + (Environment.GetEnvironmentVariable("SHOT") ?? "shot") + ".png").WaitForExit();
        }
    }
}
