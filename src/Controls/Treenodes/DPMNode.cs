namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.Common.IDs;
    using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
    using Zentevik.GALNENIA.SpeechExec.Worklist;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
    using System;

    internal sealed class DPMNode : PhysFolderNode
    {
        /// <summary>
        /// Instance field initializers run before the base constructor, so these localized strings
        /// are already set whenever setNodeText is reached.
        /// </summary>
        private readonly string DPM_DISCONNECTED_NODE_TEXT = ResManWLStrings.GetString(WLResIDs.DPM_DISCONNECTED_NODE_TEXT);
        private readonly string DPM_NODE_TEXT = ResManWLStrings.GetString(WLResIDs.DPM_NODE_TEXT);
        private static DPMNode m_I = new DPMNode(FolderItem.createFolderKey());

        public DPMNode(string sKey) : base(sKey, "", FolderType.DPM_FOLDER)
        {
            Trace.LogEnter("DPMNode", "DPMNode", "{0}", new object[] { sKey });
            Deletable = false;
            m_bRemovable = true;
            m_bShowSubfolderContentsInFileList = true;
            m_bCanShowSubfolderContentsInFileList = true;
            m_bShowSubfoldersInTree = false;
            m_bRenamable = false;
            FolderPathModifiableByUser = false;
            setNodeText(DPM_DISCONNECTED_NODE_TEXT);
        }

        internal bool refreshInfoWithReselect()
        {
            Trace.LogEnter("DPMNode", "refreshInfoWithReselect");
            bool flag = refreshInfo();
            // Toggling Selected off and on makes selection-change handling run again for the
            // refreshed content; an unselected node is left as it is.
            if (Selected)
            {
                Selected = false;
                Selected = true;
            }
            return flag;
        }

        protected override void setNodeText(string sText)
        {
            Trace.LogEnter("DPMNode", "setNodeText", "{0}", new object[] { sText });
            // When no controller exists, the incoming text is passed to the base unchanged.
            if (DPMController.I != null)
            {
                string driveLetter = DPMController.I.DriveLetter;
                sText = DPM_NODE_TEXT;
                string folderPath = FolderPath;
                // Example: drive "E:" and path "e:" give the device type string plus " (e:)".
                // Drive "", path "" and an empty folder name give the disconnected text with
                // nothing appended. Path "D:\x" with drive "E:" gives the generic device text plus
                // " (D:\x)".
                if (folderPath.ToLower() == driveLetter.ToLower())
                {
                    if (driveLetter != "")
                    {
                        sText = DPMController.I.UIDeviceTypeString;
                    }
                    else if (FolderName == "")
                    {
                        sText = DPM_DISCONNECTED_NODE_TEXT;
                    }
                }
                if ((folderPath != null) && (folderPath != ""))
                {
                    sText = sText + string.Format(" ({0})", folderPath);
                }
            }
            base.setNodeText(sText);
        }

        internal static DPMNode I
        {
            get
            {
                return m_I;
            }
        }
    }
}
