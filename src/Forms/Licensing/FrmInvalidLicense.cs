using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Licensing
{
	/// <summary>
	/// Shown when no valid licence for the program was found. The program's own error handling decides what happens next (at start-up it ends).
	/// </summary>
	internal class FrmInvalidLicense : FrmBase
	{
		private const string MESSAGE_TEXT = "No valid licence for SpeechExec was found. Please install a valid licence or contact your administrator.";

		private Label	m_lblMessage;
		private Button	m_btnOK;

		private FrmInvalidLicense()
		{
			Trace.LogEnter("FrmInvalidLicense", "FrmInvalidLicense");
			InitializeComponent();
			this.RestoreSizeInFirstPaint = false;
		}

		private void InitializeComponent()
		{
			this.m_lblMessage	= new Label();
			this.m_btnOK		= new Button();
			this.SuspendLayout();

			this.m_lblMessage.Location		= new Point(12, 12);
			this.m_lblMessage.Size			= new Size(376, 48);
			this.m_lblMessage.Text			= MESSAGE_TEXT;

			this.m_btnOK.DialogResult		= DialogResult.OK;
			this.m_btnOK.Location			= new Point(313, 68);
			this.m_btnOK.Size				= new Size(75, 23);
			this.m_btnOK.Text				= "OK";

			this.AcceptButton				= this.m_btnOK;
			this.CancelButton				= this.m_btnOK;
			this.ClientSize					= new Size(400, 102);
			this.Controls.Add(this.m_lblMessage);
			this.Controls.Add(this.m_btnOK);
			this.FormBorderStyle			= FormBorderStyle.FixedDialog;
			this.MaximizeBox				= false;
			this.MinimizeBox				= false;
			this.StartPosition				= FormStartPosition.CenterScreen;
			this.Text						= "SpeechExec";
			this.ResumeLayout(false);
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
