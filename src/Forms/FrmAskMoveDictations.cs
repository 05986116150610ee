/*
 * Builds a fixed-size dialog whose Yes and No buttons close it with DialogResult.Yes or
 * DialogResult.No, and Enter and Escape pick those same buttons. The caller shows it, checks that
 * result, and reads the subfolder checkbox state through IsMoveSubfoldersCheckboxChecked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	/// <summary>
	/// Asks, after a folder's path has changed, whether its dictations are moved to the new
	/// folder (Yes/No), and whether the dictations of its subfolders go along.
	/// </summary>
	internal class FrmAskMoveDictations : FrmBase
	{
		private Label		m_lblQuestion;
		private CheckBox	m_chkMoveSubfolders;
		private Button		m_btnYes;
		private Button		m_btnNo;

		internal FrmAskMoveDictations()
		{
			Trace.LogEnter("FrmAskMoveDictations", "FrmAskMoveDictations");
			InitializeComponent();
			this.Text				= WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC;
			// Must follow InitializeComponent, because the label exists only after that call.
			m_lblQuestion.Text		= ResManWLStrings.GetString(WLResIDs.MESSAGE_CONFIRM_MOVE_DICTATIONS_TO_NEW_FOLDER);
			this.RestoreSizeInFirstPaint = false;
		}

		private void InitializeComponent()
		{
			this.m_lblQuestion			= new Label();
			this.m_chkMoveSubfolders	= new CheckBox();
			this.m_btnYes				= new Button();
			this.m_btnNo				= new Button();
			this.SuspendLayout();

			this.m_lblQuestion.Location			= new Point(12, 12);
			this.m_lblQuestion.Size				= new Size(376, 48);

			this.m_chkMoveSubfolders.Location	= new Point(12, 64);
			this.m_chkMoveSubfolders.Size		= new Size(376, 20);
			this.m_chkMoveSubfolders.Text		= "Also move the dictations in subfolders";

			DialogLayoutHelper.setButton(this.m_btnYes, "Yes", DialogResult.Yes, 232, 96);

			DialogLayoutHelper.setButton(this.m_btnNo, "No", DialogResult.No, 313, 96);

			this.AcceptButton					= this.m_btnYes;
			this.CancelButton					= this.m_btnNo;
			DialogLayoutHelper.setFixedDialogFrame(this, 400, 130);
			this.Controls.Add(this.m_lblQuestion);
			this.Controls.Add(this.m_chkMoveSubfolders);
			this.Controls.Add(this.m_btnYes);
			this.Controls.Add(this.m_btnNo);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Whether the dictations of subfolders are moved too.
		/// </summary>
		internal bool IsMoveSubfoldersCheckboxChecked
		{
			get { return m_chkMoveSubfolders.Checked; }
		}
	}
}
