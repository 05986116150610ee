#region System

using System;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    /// <summary>
    ///   Raised when an enabled tree receives a drag drop event for a set of files
    /// </summary>
    internal delegate void ValidFileSetDragDroppedHandler(String[] fileNames, Boolean deleteSourceFiles);
}
