/*
 * A physical folder node whose displayed text can be replaced by a user-chosen name. setNodeText
 * shows m_sCustomizableName whenever it is nonempty and otherwise shows the text passed in. The
 * CustomizableName setter and rename both store the name, and copyOwnMembers carries it into
 * clones.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.Common.IDs;

    internal class SpecialPhysFolderNode : PhysFolderNode
    {
        /// <summary>
        /// Null or empty means the caller's text is displayed instead.
        /// </summary>
        private string m_sCustomizableName;

        public SpecialPhysFolderNode(string sKey) : base(sKey)
        {
            Trace.LogEnter("SpecialPhysFolderNode", "SpecialPhysFolderNode", "{0}", new object[] { sKey });
            m_bShowItemsCountInText = true;
        }

        public SpecialPhysFolderNode(string sKey, string sPath, FolderType folderType) : base(sKey, sPath, folderType)
        {
            Trace.LogEnter("SpecialPhysFolderNode", "SpecialPhysFolderNode", "{0}, {1}", new object[] { sKey, sPath });
            m_bRemovable = true;
            m_bShowSubfoldersInTree = true;
            m_bShowItemsCountInText = true;
            setCanShowSubfolderContentsInFileList(true);
        }

        protected override void copyOwnMembers(ref object clone)
        {
            Trace.LogEnter("SpecialPhysFolderNode", "copyOwnMembers");
            base.copyOwnMembers(ref clone);
            SpecialPhysFolderNode node = (SpecialPhysFolderNode) clone;
            // Assigning through the property also refreshes the clone's node text.
            node.CustomizableName = m_sCustomizableName;
        }

        internal override void rename(string sNewName)
        {
            Trace.LogEnter("SpecialPhysFolderNode", "rename", "{0}", new object[] { sNewName });
            // The name is stored before the base rename, so any setNodeText that call makes
            // already shows the new name.
            m_sCustomizableName = sNewName;
            base.rename(sNewName);
        }

        protected override void setNodeText(string sText)
        {
            Trace.LogEnter("SpecialPhysFolderNode", "setNodeText", "{0}", new object[] { sText });
            // Example: with the name "Drafts", setNodeText("X") shows "Drafts"; with a null or
            // empty name it shows "X".
            string str = (m_sCustomizableName != null) && (m_sCustomizableName != "") ? this.m_sCustomizableName : sText;
            base.setNodeText(str);
        }

        internal virtual string CustomizableName
        {
            get
            {
                return m_sCustomizableName;
            }
            set
            {
                m_sCustomizableName = value;
                // Setting null or an empty string sends that same value on as the text, because
                // setNodeText falls back to its argument.
                setNodeText(m_sCustomizableName);
            }
        }
    }
}
