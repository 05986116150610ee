using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.AutoDismiss
{
	/// <summary>
	/// Tells that the recorder holds no dictation to download; closes itself.
	/// </summary>
	internal class FrmDPMNoFilesToDownload : FrmDPMAutoDismissBase
	{
		internal FrmDPMNoFilesToDownload()
		{
			this.MessageText = ResManWLStrings.GetString(WLResIDs.MESSAGE_DPM_DL_NO_FILES_TO_DOWNLOAD);
		}
	}
}
