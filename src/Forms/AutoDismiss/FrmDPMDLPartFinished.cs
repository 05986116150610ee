using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.AutoDismiss
{
	/// <summary>
	/// Tells that the recorder download is done and the device may be disconnected; closes
	/// itself.
	/// </summary>
	internal class FrmDPMDLPartFinished : FrmDPMAutoDismissBase
	{
		internal FrmDPMDLPartFinished()
		{
			this.MessageText = ResManWLStrings.GetString(WLResIDs.MESSAGE_DPM_DL_PART_FINISHED);
		}
	}
}
