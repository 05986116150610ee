#region System


#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    ///   Enumeration of the available clipboard Operations
    /// </summary>
    internal enum ClipboardOperation
    {
        Cut, 
        Copy, 
        Other
    }
}
