using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	/// <summary>
	/// The first-run wizard window. It hosts the NewUserWizard panel (welcome, user name,
	/// folders, ...) and pages through it with Back and Next; on the last page Next becomes
	/// Finish, which writes the panel's choices into the user settings and closes with OK. The
	/// caller saves the settings.
	/// </summary>
	internal class FrmNewUserWizard : FrmBase
	{
		private NewUserWizard.NewUserWizard	m_panWizard;
		private Button						m_btnBack;
		private Button						m_btnNext;
		private Button						m_btnCancel;

		internal FrmNewUserWizard()
		{
			Trace.LogEnter("FrmNewUserWizard", "FrmNewUserWizard");
			InitializeComponent();
			this.Text = WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC;
			this.HelpWrapperObject = Help.I;
			m_panWizard.OnUserNameTextChanged						+= new EventHandler(this.onWizardInputChanged);
			m_panWizard.OnUseWindowsUserNameRadioButtonCheckedChanged	+= new EventHandler(this.onWizardInputChanged);
			updateButtons();
		}

		private void InitializeComponent()
		{
			this.m_panWizard	= new NewUserWizard.NewUserWizard();
			this.m_btnBack		= new Button();
			this.m_btnNext		= new Button();
			this.m_btnCancel	= new Button();
			this.SuspendLayout();

			this.m_panWizard.Dock			= DockStyle.Top;

			this.m_btnBack.Anchor			= AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_btnBack.Size				= new Size(75, 23);
			this.m_btnBack.Text				= "< Back";
			this.m_btnBack.Click			+= new EventHandler(this.m_btnBack_Click);

			this.m_btnNext.Anchor			= AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_btnNext.Size				= new Size(75, 23);
			this.m_btnNext.Click			+= new EventHandler(this.m_btnNext_Click);

			this.m_btnCancel.Anchor			= AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_btnCancel.DialogResult	= DialogResult.Cancel;
			this.m_btnCancel.Size			= new Size(75, 23);
			this.m_btnCancel.Text			= "Cancel";

			// The window takes the panel's designed size plus a button row.
			int iWidth	= Math.Max(this.m_panWizard.Width, 400);
			int iTop	= this.m_panWizard.Height + 10;
			this.m_btnCancel.Location		= new Point(iWidth - 87, iTop);
			this.m_btnNext.Location			= new Point(iWidth - 174, iTop);
			this.m_btnBack.Location			= new Point(iWidth - 255, iTop);

			this.CancelButton				= this.m_btnCancel;
			this.ClientSize					= new Size(iWidth, iTop + 35);
			this.Controls.Add(this.m_panWizard);
			this.Controls.Add(this.m_btnBack);
			this.Controls.Add(this.m_btnNext);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle			= FormBorderStyle.FixedDialog;
			this.MaximizeBox				= false;
			this.MinimizeBox				= false;
			this.StartPosition				= FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		public override int HelpID
		{
			get { return m_panWizard.HelpID; }
		}

		private void m_btnBack_Click(object sender, EventArgs e)
		{
			Trace.LogEnter("FrmNewUserWizard", "m_btnBack_Click");
			m_panWizard.ShowPreviousPage();
			updateButtons();
		}

		private void m_btnNext_Click(object sender, EventArgs e)
		{
			Trace.LogEnter("FrmNewUserWizard", "m_btnNext_Click");
			if (!m_panWizard.IsLastPage)
			{
				m_panWizard.ShowNextPage();
				updateButtons();
				return;
			}

			// Finish: the choices go into the user settings; the caller saves them.
			try
			{
				m_panWizard.ApplyChanges();
			}
			catch (Exception ex)
			{
				Helpers.ErrorHelper.ShowErrorMessage(ex);
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void onWizardInputChanged(object sender, EventArgs e)
		{
			updateButtons();
		}

		/// <summary>
		/// Back is off on the first page; Next is off on the user name page while a custom name
		/// is chosen but not typed; on the last page Next reads Finish.
		/// </summary>
		private void updateButtons()
		{
			m_btnBack.Enabled = !m_panWizard.IsFirstPage;
			m_btnNext.Text = ResManWLStrings.GetString(m_panWizard.IsLastPage ? WLResIDs.BUTTON_CAPTION_NEW_USER_WIZARD_FINISH : WLResIDs.BUTTON_CAPTION_NEW_USER_WIZARD_NEXT);
			m_btnNext.Enabled = !(m_panWizard.IsUserNamePage
				&& m_panWizard.UseCustomUserNameRadioButtonChecked
				&& m_panWizard.UserNameText.Trim() == "");
		}
	}
}
