using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Help;
using Zentevik.GALNENIA.SpeechExec.UICommon;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// This class represents the functionality of the Folder input dialog
    /// in a reusable way.
    /// </summary>
    internal sealed class FolderInputHelper
    {
        /// <summary>
        /// The single instance is created eagerly when the class is first used.
        /// </summary>
        private static FolderInputHelper m_I = new FolderInputHelper();
        
        private FolderInputHelper()
        {
            Trace.LogEnter("FolderInputHelper", "FolderInputHelper");
        }

        /// <summary>
        /// return the singleton instance
        /// </summary>
        internal static FolderInputHelper I
        {
            get
            {
                return m_I;
            }
        }

        /// <summary>
        /// Shows the folder input user dialog that allows to connect the recording to be created to
        /// a specific folder.
        /// </summary>
        /// <param name="treeNodes">the root nodes of the folder tree</param>
        internal string showDialog(Infragistics.Win.UltraWinTree.TreeNodesCollection treeNodes, string sTitle)
        {
            // Without an explicit help ID, the dialog uses the welcome help topic.
            return showDialog(treeNodes, sTitle, UICommon.Help.WLHelpIDs.IDH_SPEECHEXEC_WELCOME);
        }
        

        /// <summary>
        /// Shows the folder input user dialog that allows to connect the recording to be created to
        /// a specific folder.
        /// </summary>
        /// <param name="treeNodes">the root nodes of the folder tree</param>
        internal string showDialog(Infragistics.Win.UltraWinTree.TreeNodesCollection treeNodes, string sTitle, int iHelpID)
        {
            Trace.LogEnter("FolderInputHelper", "showDialog", "{0}", sTitle);
            // Stays empty on Cancel, so callers read an empty string as no folder chosen.
            string result = "";
            FrmFolderInputTree dlg = new FrmFolderInputTree();
            try
            {
                dlg.HelpID = iHelpID;
                dlg.setFolders(treeNodes);
                dlg.Text = sTitle;
                dlg.HelpWrapperObject = Help.I;
                // The main form is the owner, so the dialog stays modal over it.
                DialogResult dlgres = dlg.ShowDialog(WorklistMainClass.I.MainForm);
                if (dlgres != DialogResult.Cancel)
                {
					result = dlg.SelectedPhysFolder;
                }
            }
            finally
            {
                // Runs in finally, so the dialog is disposed even if setup or ShowDialog throws.
                if (dlg != null)
                    dlg.Dispose();
            }
            return result;
        }
    }
}
