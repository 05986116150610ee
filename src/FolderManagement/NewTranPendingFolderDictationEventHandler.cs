#region Zentevik.GALNENIA.Shared

using Zentevik.GALNENIA.SpeechExec.DictController;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement
{
    /// <summary>
    ///   This event gets fired when a dictation is addded to the Pending Tranascription Folder. It must not be fired from FolderManagement.checkForNewTranscriptions() because FolderManagement tries then to read the properties of the sound file (audio format, audio length) but the file is not closed properly by the sound recorder control (bug otherwise in recorder?).
    /// </summary>
    internal delegate void NewTranPendingFolderDictationEventHandler(
        Controllers.DSFILELIST newDictRowDS,
        IDictationProperty dictProperties);
}
