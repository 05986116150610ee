/*
 * Sent-items mail folder node that uses the send icon for both its available and unavailable
 * images and assigns it as its image when constructed.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.Common.IDs;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.InitHelpers;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

    internal class SentItemsFolderNode : MailFolderNode
    {
        public SentItemsFolderNode(string sKey) : base(sKey, FolderType.SENT_FOLDER)
        {
            Trace.LogEnter("SentItemsFolderNode", "SentItemsFolderNode", "{0}", new object[] { sKey });
            base.Image = m_imgAvailable;
        }

        protected override void determineImages()
        {
            Trace.LogEnter("SentItemsFolderNode", "determineImages");
            // Both states share one icon, so availability does not change how the node looks.
            m_imgAvailable = m_imgUnAvailable = FolderTreeInitHelper.getNodeImage(Resources.FolderIcons.FolderIconsEnum.send);
        }
    }
}
