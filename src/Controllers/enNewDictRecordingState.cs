#region System


#endregion
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    ///   Enumerations with possible states of sound recorder.
    /// </summary>
    internal enum enNewDictRecordingState
    {
        /// <summary>
        /// Numeric values are explicit and not sequential; keep them when adding states.
        /// </summary>
        STOP = 1, 
        RECORD_PAUSE = 9, 
        RECORD = 5
    }
}
