/*
 * A plain on-disk folder node. The parameterless constructor makes a deletable PUREPHYS_FOLDER
 * node with a new key and labels it with its folder name. rename moves the directory on disk
 * before the node is renamed. refreshInfo runs on the control's thread, and when the path is not
 * accessible it hands activation to the parent node instead of refreshing.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.Common.IDs;
    using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
    using System.IO;
    using System.Windows.Forms;

    internal class PurePhysFolderNode : PhysFolderNode
    {
        public PurePhysFolderNode(string sKey) : base(sKey)
        {
            Trace.LogEnter("PurePhysFolderNode", "PurePhysFolderNode", "{0}", new object[] { sKey });
        }

        public PurePhysFolderNode() : base(FolderItem.createFolderKey(), "", FolderType.PUREPHYS_FOLDER)
        {
            Trace.LogEnter("PurePhysFolderNode", "PurePhysFolderNode");
            m_bDeletable = true;
            setNodeText(FolderName);
        }

        internal override void rename(string sNewName)
        {
            Trace.LogEnter("PurePhysFolderNode", "rename", "{0}", new object[] { sNewName });
            // Renaming to the current name skips the disk move and only runs the base rename.
            if (sNewName != m_sFolderName)
            {
                DirectoryInfo info = new DirectoryInfo(FolderPath);
                // Example: path C:\Work\Old renamed to New targets C:\Work\New, a sibling in the
                // same parent directory.
                string path = Path.Combine(info.Parent.FullName, sNewName);
                // An existing target stops the rename after the message, so neither the disk nor
                // the node changes.
                if (Directory.Exists(path))
                {
                    FormManager.MsgBox(WLResIDs.MESSAGE_ERROR_FOLDER_ALREADY_EXISTS, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                Directory.Move(FolderPath, path);
                FolderPath = path;
            }
            base.rename(sNewName);
        }

        internal override bool refreshInfo()
        {
            Trace.LogEnter("PurePhysFolderNode", "refreshInfo");
            if (base.Control.InvokeRequired)
            {
                // Re-runs this method on the control's thread and returns that call's result.
                return (bool) base.Control.Invoke(new DelEmptyBool(refreshInfo));
            }
            if (!PathAccessible)
            {
                // With an inaccessible path the parent is activated. If the parent was not
                // selected it is selected; if it already was, its info is refreshed directly. This
                // node reports false in every such case.
                FolderNodeBase parent = base.Parent as FolderNodeBase;
                if (parent != null)
                {
                    parent.activate();
                    if (!parent.Selected)
                    {
                        parent.Selected = true;
                        return false;
                    }
                    parent.refreshInfo();
                }
                return false;
            }
            return base.refreshInfo();
        }
    }
}
