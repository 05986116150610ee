/*
 * Outbox mail folder node whose available and unavailable images are both the outbox icon.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.Common.IDs;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.InitHelpers;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

    internal class OutboxFolderNode : MailFolderNode
    {
        public OutboxFolderNode(string sKey) : base(sKey, FolderType.OUTBOX_FOLDER)
        {
            Trace.LogEnter("OutboxFolderNode", "OutboxFolderNode", "{0}", new object[] { sKey });
            // m_imgAvailable is read here, and determineImages sets it and m_imgUnAvailable to the
            // same icon. The node therefore looks the same whether or not its folder is available.
            base.Image = m_imgAvailable;
        }

        protected override void determineImages()
        {
            Trace.LogEnter("OutboxFolderNode", "determineImages");
            m_imgAvailable = m_imgUnAvailable = FolderTreeInitHelper.getNodeImage(Resources.FolderIcons.FolderIconsEnum.outbox);
        }
    }
}
