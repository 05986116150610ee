/*
 * Abstract base for mail-style special folders. The constructors take a folder type, with outbox
 * as the default, and use its Text as the customizable name. The node can be removed and renamed
 * but not deleted. It shows no subfolders and allows no path edits or new subfolders.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.Common.IDs;

    internal abstract class MailFolderNode : SpecialPhysFolderNode
    {
        public MailFolderNode(string sKey) : this(sKey, FolderType.OUTBOX_FOLDER)
        {
            Trace.LogEnter("MailFolderNode", "MailFolderNode", "{0}", new object[] { sKey });
        }

        public MailFolderNode(string sKey, FolderType folderType) : base(sKey, "", folderType)
        {
            Trace.LogEnter("MailFolderNode", "MailFolderNode", "{0}", new object[] { sKey });
            CustomizableName = folderType.Text;
            ShowSubfoldersInTree = false;
            m_bRemovable = true;
            m_bRenamable = true;
            m_bDeletable = false;
            FolderPathModifiableByUser = false;
            CanCreateSubfolders = false;
        }
    }
}
