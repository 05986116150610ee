/*
 * Delegate type for handlers given an Infragistics UltraGridRow, returning nothing.
 */
#region Infragistics

using Infragistics.Win.UltraWinGrid;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    internal delegate void DictationGridRowUpdatedEventHandler(UltraGridRow gridRow);
}
