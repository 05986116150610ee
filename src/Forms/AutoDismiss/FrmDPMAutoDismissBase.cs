using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.AutoDismiss
{
	/// <summary>
	/// Message box for the end of a recorder download that closes itself after a few seconds, so
	/// an unattended download does not wait for the user. Derived forms set the message.
	/// </summary>
	internal class FrmDPMAutoDismissBase : FrmBase
	{
		/// <summary>
		/// Seconds until the box closes itself.
		/// </summary>
		private const int AUTO_DISMISS_SECONDS = 5;

		private Label	m_lblMessage;
		private Button	m_btnOK;
		private Timer	m_timDismiss;

		internal FrmDPMAutoDismissBase()
		{
			Trace.LogEnter("FrmDPMAutoDismissBase", "FrmDPMAutoDismissBase");
			InitializeComponent();
			this.Text = ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_DPM_DL_GENERIC);
			this.RestoreSizeInFirstPaint = false;
		}

		private void InitializeComponent()
		{
			this.m_lblMessage	= new Label();
			this.m_btnOK		= new Button();
			this.m_timDismiss	= new Timer();
			this.SuspendLayout();

			this.m_lblMessage.Location		= new Point(12, 12);
			this.m_lblMessage.Size			= new Size(336, 48);

			DialogLayoutHelper.setButton(this.m_btnOK, "OK", DialogResult.OK, 273, 68);

			this.m_timDismiss.Interval		= AUTO_DISMISS_SECONDS * 1000;
			this.m_timDismiss.Tick			+= new EventHandler(this.m_timDismiss_Tick);

			this.AcceptButton				= this.m_btnOK;
			this.CancelButton				= this.m_btnOK;
			DialogLayoutHelper.setFixedDialogFrame(this, 360, 102);
			this.Controls.Add(this.m_lblMessage);
			this.Controls.Add(this.m_btnOK);
			this.TopMost					= true;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The message shown.
		/// </summary>
		protected string MessageText
		{
			get { return m_lblMessage.Text; }
			set { m_lblMessage.Text = value; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			m_timDismiss.Start();
		}

		private void m_timDismiss_Tick(object sender, EventArgs e)
		{
			m_timDismiss.Stop();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_timDismiss.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
