/*
 * Offers a choice between two speech recognition engines as radio buttons. Setting either Enabled
 * property disables its button, moves the check to the other engine when that one is enabled, and
 * recomputes whether OK is enabled. The Selected getters count a button only when it is both
 * enabled and checked. OK is therefore enabled only when a usable engine is checked; with both
 * engines disabled it stays off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.SR
{
	/// <summary>
	/// Lets the user pick the speech recognition engine when both SpeechMagic and Dragon are
	/// available. Exactly one engine is selected when the dialog closes with OK.
	/// </summary>
	internal class FrmChooseSREngine : FrmBase
	{
		private RadioButton	m_radSM;
		private RadioButton	m_radDragon;
		private Button		m_btnOK;
		private Button		m_btnCancel;

		internal FrmChooseSREngine()
		{
			Trace.LogEnter("FrmChooseSREngine", "FrmChooseSREngine");
			InitializeComponent();
			this.Text = WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC;
			this.RestoreSizeInFirstPaint = false;
		}

		private void InitializeComponent()
		{
			this.m_radSM		= new RadioButton();
			this.m_radDragon	= new RadioButton();
			this.m_btnOK		= new Button();
			this.m_btnCancel	= new Button();
			this.SuspendLayout();

			this.m_radSM.Location			= new Point(12, 12);
			this.m_radSM.Size				= new Size(296, 20);
			this.m_radSM.Text				= "SpeechMagic";
			this.m_radSM.Checked			= true;
			this.m_radSM.CheckedChanged		+= new EventHandler(this.onRadioCheckedChanged);

			this.m_radDragon.Location		= new Point(12, 38);
			this.m_radDragon.Size			= new Size(296, 20);
			this.m_radDragon.Text			= "Dragon NaturallySpeaking";
			this.m_radDragon.CheckedChanged	+= new EventHandler(this.onRadioCheckedChanged);

			DialogLayoutHelper.setButton(this.m_btnOK, "OK", DialogResult.OK, 152, 70);

			DialogLayoutHelper.setButton(this.m_btnCancel, "Cancel", DialogResult.Cancel, 233, 70);

			this.AcceptButton				= this.m_btnOK;
			this.CancelButton				= this.m_btnCancel;
			DialogLayoutHelper.setFixedDialogFrame(this, 320, 104);
			this.Controls.Add(this.m_radSM);
			this.Controls.Add(this.m_radDragon);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Whether SpeechMagic may be chosen.
		/// </summary>
		internal bool SMEnabled
		{
			set { m_radSM.Enabled = value; fixSelection(); }
		}

		/// <summary>
		/// Whether Dragon may be chosen.
		/// </summary>
		internal bool DragonEnabled
		{
			set { m_radDragon.Enabled = value; fixSelection(); }
		}

		internal bool SMSelected
		{
			get { return m_radSM.Enabled && m_radSM.Checked; }
		}

		internal bool DragonSelected
		{
			get { return m_radDragon.Enabled && m_radDragon.Checked; }
		}

		/// <summary>
		/// A disabled engine never stays selected.
		/// </summary>
		private void fixSelection()
		{
			// Example: SpeechMagic is checked and SMEnabled is set to false while Dragon is
			// enabled, so Dragon becomes checked. With both disabled the check stays where it is,
			// but both Selected getters return false.
			if (!m_radSM.Enabled && m_radSM.Checked && m_radDragon.Enabled)
			{
				m_radDragon.Checked = true;
			}
			else if (!m_radDragon.Enabled && m_radDragon.Checked && m_radSM.Enabled)
			{
				m_radSM.Checked = true;
			}
			// Changing only Enabled raises no CheckedChanged, so the OK state is recomputed here.
			onRadioCheckedChanged(this, EventArgs.Empty);
		}

		private void onRadioCheckedChanged(object sender, EventArgs e)
		{
			m_btnOK.Enabled = SMSelected || DragonSelected;
		}
	}
}
