/*
 * Delegate type for handlers that receive a PlayRecCancelEventArgs and return nothing.
 */
#region System


#endregion
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal delegate void PlayRecCancelEventHandler(PlayRecCancelEventArgs e);
}
