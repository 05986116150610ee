using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Licensing
{
	/// <summary>
	/// Message box for a licence that is refused: the message and OK. The program's own error
	/// handling decides what happens next (at start-up it ends). Derived forms give the message.
	/// </summary>
	internal class FrmLicenceMessageBase : FrmBase
	{
		private Label	m_lblMessage;
		private Button	m_btnOK;

		protected FrmLicenceMessageBase(string sMessage)
		{
			Trace.LogEnter("FrmLicenceMessageBase", "FrmLicenceMessageBase");
			InitializeComponent();
			m_lblMessage.Text = sMessage;
			this.RestoreSizeInFirstPaint = false;
		}

		private void InitializeComponent()
		{
			this.m_lblMessage	= new Label();
			this.m_btnOK		= new Button();
			this.SuspendLayout();

			this.m_lblMessage.Location		= new Point(12, 12);
			this.m_lblMessage.Size			= new Size(376, 48);

			DialogLayoutHelper.setButton(this.m_btnOK, "OK", DialogResult.OK, 313, 68);

			this.AcceptButton				= this.m_btnOK;
			this.CancelButton				= this.m_btnOK;
			DialogLayoutHelper.setFixedDialogFrame(this, 400, 102);
			this.Controls.Add(this.m_lblMessage);
			this.Controls.Add(this.m_btnOK);
			// There may be no window yet at start-up: the box is centred on the screen and has a
			// taskbar entry.
			this.ShowInTaskbar				= true;
			this.StartPosition				= FormStartPosition.CenterScreen;
			this.Text						= "SpeechExec";
			this.ResumeLayout(false);
		}
	}
}
