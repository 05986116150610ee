namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// This class represents the functionality id for hotkeyable adaptive playback. It encapsulates
    /// optimizedPlayback in regards to forward and backward hotkeying.
    /// </summary>
    internal class AdaptivePlaybackHotkeyableFunctionalityID : AudioFeatureHotkeyableFunctionalityID
    {
        /// <summary>
        /// This constructor is used to create an instance usually used for a backward hotkey
        /// </summary>
        /// <param name="idBase">the base of the id</param>
        /// <param name="iAdaptivePBSeconds">the amount by which the adaptive playback value is changed</param>
        internal AdaptivePlaybackHotkeyableFunctionalityID(string idBase, int iAdaptivePBSeconds)
            : base(idBase, enFunctionalityType.AdaptivePlayback, iAdaptivePBSeconds)
        {
            // Every instance of this class reports AdaptivePlayback as its type.
            // iAdaptivePBSeconds becomes ChangeBy, e.g. 5 changes the adaptive playback value by
            // five per hotkey use.
            setType(enFunctionalityType.AdaptivePlayback);
        }
    }
}
