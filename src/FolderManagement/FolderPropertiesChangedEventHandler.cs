#region System

using System;

#endregion

#region

using Zentevik.GALNENIA.SpeechExec.Common.IDs;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement
{
    /// <summary>
    ///   This event gets fired if something happens in the work manager module which influences the PROPERTIES of the folder (dictation added,removed, folderproperties changed, etc.)
    /// </summary>
    internal delegate void FolderPropertiesChangedEventHandler(String sFolderID, FolderType folderType);
}
