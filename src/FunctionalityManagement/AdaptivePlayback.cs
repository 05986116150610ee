/*
 * Delegate type for an adaptive playback action keyed by a FunctionalityID.
 */
#region


#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    internal delegate void DelAdaptivePBFunctionality(FunctionalityID funcID);
}
