namespace Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement
{
    /// <summary>
    ///   This event gets fired when a dictation is deleted from the Pending Transcription Folder.
    /// </summary>
    internal delegate void DeletedTranPendingFolderDictationEventHandler(string sSoundFile);
}
