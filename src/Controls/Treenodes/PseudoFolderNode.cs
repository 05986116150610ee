/*
 * Abstract base for folder nodes built directly on FolderNodeBase rather than on a physical folder
 * node. Both constructors pass their arguments through and turn on the item count in the node
 * text.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.Common.IDs;

    internal abstract class PseudoFolderNode : FolderNodeBase
    {
        protected PseudoFolderNode(string sKey) : base(sKey)
        {
            Trace.LogEnter("PseudoFolderNode", "PseudoFolderNode", "{0}", new object[] { sKey });
            m_bShowItemsCountInText = true;
        }

        public PseudoFolderNode(string sKey, FolderType folderType) : base(sKey, folderType)
        {
            Trace.LogEnter("PseudoFolderNode", "PseudoFolderNode", "{0}", new object[] { sKey });
            m_bShowItemsCountInText = true;
        }
    }
}
