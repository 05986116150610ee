using System.Windows.Forms;
using System.Drawing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources.FolderIcons;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.InitHelpers
{
    /// <summary>
    /// The class encapsulates common taks for initialization and modification of folder tree
    /// </summary>
    internal sealed class FolderTreeInitHelper
    {
        /// <summary>
        /// The constructor made private to avoid instances of that object
        /// </summary>
        private FolderTreeInitHelper()
        {
        }

        /// <summary>
        /// returns the folder bitmap for a specific tree folder node
        /// </summary>
        /// <param name="iconID">the id of the folder icon</param>
        /// <returns>the image of the folder icon</returns>
        internal static Image getNodeImage(FolderIconsEnum iconID)
        {
            // The entry is traced on every call, so filling a large tree writes one trace line per
            // node.
            Trace.LogEnter("FolderTreeInitHelper", "getNodeImage");
            // Image lookup is delegated to the folder icon resource manager; this helper adds no
            // caching or fallback of its own.
            return ResManWLFolderIcons.GetImage(iconID);
        }
    }
}
