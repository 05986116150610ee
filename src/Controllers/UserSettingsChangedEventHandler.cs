/*
 * Delegate type for handlers given a UserSettingsChangedEventArgs, returning nothing.
 */
#region System


#endregion
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal delegate void DelUserSettingsChanged(UserSettingsChangedEventArgs e);
}
