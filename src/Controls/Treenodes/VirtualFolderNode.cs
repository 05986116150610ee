/*
 * A folder node with no folder on disk behind it, since its DictationList is always null. It shows
 * no subfolders, can be renamed and removed, and starts with the default typist tray text as its
 * name and the typist tray icon.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.Common.IDs;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
    using System.Data;

    internal class VirtualFolderNode : PseudoFolderNode
    {
        private string m_sCustomizableName;

        public VirtualFolderNode(string sKey) : base(sKey, FolderType.VIRTUAL_FOLDER)
        {
            Trace.LogEnter("VirtualFolderNode", "VirtualFolderNode", "{0}", new object[] { sKey });
            m_bShowSubfoldersInTree = false;
            m_bRenamable = true;
            m_bRemovable = true;
            CustomizableName = ResManWLStrings.GetString(WLResIDs.TYPIST_TRAY_DEFAULT_TEXT);
            base.Image = getNodeIconImage(Resources.FolderIcons.FolderIconsEnum.typist_tray);
        }

        internal virtual string CustomizableName
        {
            get
            {
                return m_sCustomizableName;
            }
            set
            {
                // This class has no setNodeText override, so the name goes straight to the
                // inherited setNodeText with no fallback to other text.
                m_sCustomizableName = value;
                setNodeText(m_sCustomizableName);
            }
        }

        internal override DataView DictationList
        {
            get
            {
                return null;
            }
        }
    }
}
