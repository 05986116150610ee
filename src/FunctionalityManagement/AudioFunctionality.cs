/*
 * Delegate type for an audio action keyed by a FunctionalityID, returning nothing.
 */
#region


#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    internal delegate void DelAudioFunctionality(FunctionalityID funcID);
}
