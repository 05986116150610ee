/*
 * Five file operation dialog results; CANCEL is 0, which is also the enum's default value.
 */
#region


#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs
{
    internal enum enFileOpDialogResult
    {
        CANCEL = 0, 
        YES = 1, 
        YES_ALL = 2, 
        NO = 3, 
        NO_ALL = 4
    }
}
