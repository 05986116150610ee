using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Licensing
{
	/// <summary>
	/// Shown when the trial period of the program has ended.
	/// </summary>
	internal class FrmTrialExpired : FrmLicenceMessageBase
	{
		private const string MESSAGE_TEXT = "The trial period of SpeechExec has expired. Please install a full licence to go on using the program.";

		private FrmTrialExpired() : base(MESSAGE_TEXT)
		{
		}

		/// <summary>
		/// Shows the message modally; owner may be null (no window yet at start-up).
		/// </summary>
		internal static void show(FrmBase owner)
		{
			Trace.LogEnter("FrmTrialExpired", "show");
			using (FrmTrialExpired frm = new FrmTrialExpired())
			{
				frm.ShowDialog(owner);
			}
		}
	}
}
