using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.AutoDismiss
{
	/// <summary>
	/// Asks where a manual download takes its dictations from when both are possible: the
	/// connected recorder or the manually assigned folder (ManualPath).
	/// </summary>
	internal class FrmManualDPMDLSelect : FrmBase
	{
		private RadioButton	m_radDevice;
		private RadioButton	m_radManualPath;
		private Button		m_btnOK;
		private Button		m_btnCancel;
		private string		m_sManualPath = "";

		internal FrmManualDPMDLSelect()
		{
			Trace.LogEnter("FrmManualDPMDLSelect", "FrmManualDPMDLSelect");
			InitializeComponent();
			this.Text = ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_DPM_DL_GENERIC);
			this.RestoreSizeInFirstPaint = false;
		}

		private void InitializeComponent()
		{
			this.m_radDevice		= new RadioButton();
			this.m_radManualPath	= new RadioButton();
			this.m_btnOK			= new Button();
			this.m_btnCancel		= new Button();
			this.SuspendLayout();

			this.m_radDevice.Location		= new Point(12, 12);
			this.m_radDevice.Size			= new Size(376, 20);
			this.m_radDevice.Text			= "Download from the connected recorder";
			this.m_radDevice.Checked		= true;

			this.m_radManualPath.AutoEllipsis	= true;
			this.m_radManualPath.Location		= new Point(12, 38);
			this.m_radManualPath.Size			= new Size(376, 20);
			this.m_radManualPath.Text			= "Download from the folder";

			DialogLayoutHelper.setButton(this.m_btnOK, "OK", DialogResult.OK, 232, 70);

			DialogLayoutHelper.setButton(this.m_btnCancel, "Cancel", DialogResult.Cancel, 313, 70);

			this.AcceptButton				= this.m_btnOK;
			this.CancelButton				= this.m_btnCancel;
			DialogLayoutHelper.setFixedDialogFrame(this, 400, 104);
			this.Controls.Add(this.m_radDevice);
			this.Controls.Add(this.m_radManualPath);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The manually assigned download folder, shown with its choice.
		/// </summary>
		internal string ManualPath
		{
			get { return m_sManualPath; }
			set
			{
				m_sManualPath = value == null ? "" : value;
				m_radManualPath.Text = "Download from the folder " + m_sManualPath;
			}
		}

		/// <summary>
		/// True when the user chose the manual folder, false for the recorder.
		/// </summary>
		internal bool UseManualPathForDownload
		{
			get { return m_radManualPath.Checked; }
		}
	}
}
