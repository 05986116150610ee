#region System


#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    ///   Generic void functionality
    /// </summary>
    internal delegate void DelVoidFunctionality();
}
