#region System

using System.Data;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement
{
    /// <summary>
    ///   This event gets fired before a dictation is deleted from the Pending Transcription Folder.
    /// </summary>
    internal delegate void DeletingGridDSRowEventHandler(DataRow row);
}
