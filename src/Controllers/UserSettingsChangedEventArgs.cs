/*
 * Holds three flags naming which user settings changed; each starts as true.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	internal class UserSettingsChangedEventArgs
	{
		internal bool UserNameChanged = true;
		internal bool FolderSettingsChanged = true;
		internal bool PriorityThresholdChanged = true;
	}
}
