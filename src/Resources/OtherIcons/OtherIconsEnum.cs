namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources.OtherIcons
{
    /// <summary>
    /// Do not modify, any changes MUST be reflected in WORKLIST.IMG !
    /// </summary>
    internal enum OtherIconsEnum
    {
        /// <summary>
        /// Values rise by one from zero, so each name depends on its place in the list; append new
        /// icons at the end.
        /// </summary>
        NOTHING = 0,
        Dictation_locked,
        Dictation_encrypted,
        Special_instructions,
        Priority,
        Delivery,
        Dictation_dss,
		Dictation_ds2,
        Dictation_mp3,
        Dictation_wav,
        Dictation_wma,
    }
}
