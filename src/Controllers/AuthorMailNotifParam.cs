/*
 * Carries the data for a mail notification to the author about one received dictation: where it
 * arrived, its name and state, any attachment paths and whether attachments may be saved.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	internal class AuthorMailNotifParam
	{
		internal bool HasAttachments { get { return Attachments != null && Attachments.Length > 0; } }

		internal string ReceivingPath = "";
		internal string DictationName = "";
		internal string[] Attachments = null;
		internal Zentevik.GALNENIA.SpeechExec.DictController.enDictationState DictationState = Zentevik.GALNENIA.SpeechExec.DictController.enDictationState.esUnknown;
		internal bool SaveAttachmentsEnabled = false;
	}
}
