// Part of the UICommon forms stand-in: the OK/Cancel frame shared by the small dialogs, built in
// code.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// A fixed dialog with an OK and a Cancel button at the bottom right. Derived dialogs place
	/// their controls in ContentPanel and may veto OK in onOKClicking.
	/// </summary>
	public class FrmDialogBase : FrmBase
	{
		protected Panel ContentPanel;
		protected Button OKButton;
		protected Button CancelButtonControl;
		private Panel m_panButtons;

		public FrmDialogBase()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			RestoreSizeInFirstPaint = false;
			ClientSize = new Size(420, 200);

			m_panButtons = new Panel();
			m_panButtons.Dock = DockStyle.Bottom;
			m_panButtons.Height = 44;

			OKButton = new Button();
			OKButton.Text = "OK";
			OKButton.Size = new Size(88, 26);
			OKButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			OKButton.Click += new EventHandler(onOKButtonClicked);

			CancelButtonControl = new Button();
			CancelButtonControl.Text = "Cancel";
			CancelButtonControl.Size = new Size(88, 26);
			CancelButtonControl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			CancelButtonControl.DialogResult = DialogResult.Cancel;

			m_panButtons.Controls.Add(OKButton);
			m_panButtons.Controls.Add(CancelButtonControl);
			m_panButtons.Layout += delegate
			{
				CancelButtonControl.Location = new Point(m_panButtons.ClientSize.Width - 98, 9);
				OKButton.Location = new Point(m_panButtons.ClientSize.Width - 194, 9);
			};

			ContentPanel = new Panel();
			ContentPanel.Dock = DockStyle.Fill;
			ContentPanel.Padding = new Padding(10);

			Controls.Add(ContentPanel);
			Controls.Add(m_panButtons);
			AcceptButton = OKButton;
			CancelButton = CancelButtonControl;
		}

		/// <summary>Adds a button left of OK.</summary>
		internal Button addButtonLeftOfOK(string sText, EventHandler onClick)
		{
			Button b = new Button();
			b.Text = sText;
			b.Size = new Size(88, 26);
			b.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			b.Click += onClick;
			m_panButtons.Controls.Add(b);
			m_panButtons.Layout += delegate { b.Location = new Point(m_panButtons.ClientSize.Width - 290, 9); };
			return b;
		}

		/// <summary>Caption of the OK button.</summary>
		internal string OKButtonText { get { return OKButton.Text; } set { OKButton.Text = value; } }

		/// <summary>Called when OK is pressed; return false to keep the dialog open.</summary>
		protected virtual bool onOKClicking()
		{
			return true;
		}

		/// <summary>Closes the dialog with OK if onOKClicking agrees.</summary>
		protected void performOK()
		{
			if (!onOKClicking())
				return;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void onOKButtonClicked(object sender, EventArgs e)
		{
			performOK();
		}

		/// <summary>A label at the given place of the content panel.</summary>
		protected Label addLabel(string sText, int x, int y, int w, int h)
		{
			Label lbl = new Label();
			lbl.Text = sText;
			lbl.Location = new Point(x, y);
			lbl.Size = new Size(w, h);
			ContentPanel.Controls.Add(lbl);
			return lbl;
		}

		/// <summary>A text box at the given place of the content panel.</summary>
		protected TextBox addTextBox(int x, int y, int w, bool bPassword)
		{
			TextBox tb = new TextBox();
			tb.Location = new Point(x, y);
			tb.Width = w;
			if (bPassword)
				tb.UseSystemPasswordChar = true;
			ContentPanel.Controls.Add(tb);
			return tb;
		}
	}
}
