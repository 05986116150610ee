#region System

using System;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    /// <summary>
    ///   Raised when an enabled tree receives a drag drop event for files on a folder
    /// </summary>
    internal delegate
        void ValidFilesDragDroppedHandler(WorklistTree tree,Treenodes.FolderNodeBase folder, String[] fileName, Boolean deleteSourceFiles);
}
