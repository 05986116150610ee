namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Admin
{
    /// <summary>
    ///   This event is raised when the user clicked the browse while he used a FrmBrowse
    /// </summary>
    internal delegate void ButtonBrowseEventHandler(ButtonBrowseEventArgs path);
}
