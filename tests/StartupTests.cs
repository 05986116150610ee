using System.IO;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The start-up chain on a new home creates the settings with system defaults and the
    /// main window with its tree and grid joined; selecting a folder lists its dictations.
    /// </summary>
    [Collection("Program")]
    public class StartupTests
    {
        private readonly ProgramFixture m_program;

        public StartupTests(ProgramFixture program)
        {
            m_program = program;
        }

        [Fact]
        public void MainWindowListsTheDictationsOfTheSelectedFolder()
        {
            Assert.True(m_program.Ui(() => m_program.MainForm.FolderTree.Nodes.Count) > 0);
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(m_program.Home, "speechexec/user"), "*.xml"));

            PhysFolderNode inbox = m_program.FolderNodeByKey("INBOX_FOLDER");
            TestData.writeWav(Path.Combine(inbox.FolderPath, "startup1.wav"), 1500);
            m_program.Ui(() => { inbox.Selected = true; });
            Assert.True(m_program.WaitFor(() => MainGridController.ActiveGrid.Rows.Count == 1));
            Assert.Equal("startup1.wav", m_program.Ui(() => (string)MainGridController.ActiveGrid.Rows[0].Cells["WL_FILENAME"].Value));
        }
    }
}
