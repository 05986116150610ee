/*
 * A temporary folder node named after the TEMP_FOLDER type text. It can be removed and renamed but
 * not deleted. It lists subfolders in the tree but keeps their contents out of the file list, and
 * its path cannot be changed by the user.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.Common.IDs;

    internal class TempFolderNode : SpecialPhysFolderNode
    {
        public TempFolderNode(string sKey) : base(sKey)
        {
            Trace.LogEnter("TempFolderNode", "TempFolderNode", "{0}", new object[] { sKey });
        }

        public TempFolderNode(string sKey, string sPath) : base(sKey, sPath, FolderType.TEMP_FOLDER)
        {
            Trace.LogEnter("TempFolderNode", "TempFolderNode", "{0}, {1}", new object[] { sKey, sPath });
            CustomizableName = FolderType.TEMP_FOLDER.Text;
            m_bRemovable = true;
            m_bShowSubfoldersInTree = true;
            m_bShowSubfolderContentsInFileList = false;
            m_bDeletable = false;
            m_bRenamable = true;
            FolderPathModifiableByUser = false;
        }
    }
}
