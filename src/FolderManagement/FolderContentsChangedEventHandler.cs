#region System

using System;

#endregion

#region

using Zentevik.GALNENIA.SpeechExec.Common.IDs;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement
{
    /// <summary>
    ///   This event gets fired if something happens in the work manager module which influences the number of FILES (either new, or removed)
    /// </summary>
    internal delegate void FolderContentsChangedEventHandler (String sFolderID, FolderType folderType);
}
