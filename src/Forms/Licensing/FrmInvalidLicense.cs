using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Licensing
{
	/// <summary>
	/// Shown when no valid licence for the program was found.
	/// </summary>
	internal class FrmInvalidLicense : FrmLicenceMessageBase
	{
		private const string MESSAGE_TEXT = "No valid licence for SpeechExec was found. Please install a valid licence or contact your administrator.";

		private FrmInvalidLicense() : base(MESSAGE_TEXT)
		{
		}

		/// <summary>
		/// Shows the message modally; owner may be null (no window yet at start-up).
		/// </summary>
		internal static void show(FrmBase owner)
		{
			Trace.LogEnter("FrmInvalidLicense", "show");
			using (FrmInvalidLicense frm = new FrmInvalidLicense())
			{
				frm.ShowDialog(owner);
			}
		}
	}
}
