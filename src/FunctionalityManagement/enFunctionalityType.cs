#region System

using System;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    ///   Enum with the possible different functionality types
    /// </summary>
    internal enum enFunctionalityType
    {
        /// <summary>
        /// Standard is the default type; the others mark playback adjustments.
        /// </summary>
        Standard, 
        AdaptivePlayback, 
        Volume, 
        Speed, 
        Tone, 
    }
}
