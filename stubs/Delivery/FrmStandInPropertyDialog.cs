// Part of the stand-ins for the Delivery and DPM libraries, written from this program's calls:
// the plain settings dialog they show (a property grid with OK/Cancel and optional extra buttons),
// on the base form of the program's windows (which keeps a resizable window's least height).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Delivery
{
	/// <summary>
	/// Modal dialog that edits the public properties of one settings object.
	/// </summary>
	internal class FrmStandInPropertyDialog : UICommon.Forms.FrmBase
	{
		/// <summary>
		/// Creates the dialog for the settings object.
		/// </summary>
		internal FrmStandInPropertyDialog(string sTitle, object settings)
		{
			Text				=	sTitle;
			StartPosition		=	FormStartPosition.CenterParent;
			FormBorderStyle		=	FormBorderStyle.Sizable;
			MinimizeBox			=	false;
			MaximizeBox			=	false;
			ShowInTaskbar		=	false;
			ClientSize			=	new Size(460, 400);

			m_grid				=	new PropertyGrid();
			m_grid.Dock			=	DockStyle.Fill;
			m_grid.ToolbarVisible	=	false;
			m_grid.SelectedObject	=	settings;

			m_pnlButtons		=	new FlowLayoutPanel();
			m_pnlButtons.Dock	=	DockStyle.Bottom;
			m_pnlButtons.FlowDirection	=	FlowDirection.RightToLeft;
			m_pnlButtons.Height	=	36;

			Button	btnCancel	=	new Button();
			btnCancel.Text		=	"Cancel";
			btnCancel.DialogResult	=	DialogResult.Cancel;
			Button	btnOK		=	new Button();
			btnOK.Text			=	"OK";
			btnOK.Click			+=	new EventHandler(this.onOKClick);
			m_pnlButtons.Controls.Add(btnCancel);
			m_pnlButtons.Controls.Add(btnOK);

			Controls.Add(m_grid);
			Controls.Add(m_pnlButtons);
			AcceptButton		=	btnOK;
			CancelButton		=	btnCancel;
		}

		/// <summary>
		/// Called when OK is pressed; returning false keeps the dialog open.
		/// </summary>
		internal Func<bool> ValidateOK;

		/// <summary>
		/// Makes the settings read-only.
		/// </summary>
		internal bool ReadOnly
		{
			set { m_grid.Enabled = !value; }
		}

		/// <summary>
		/// Adds a button beside OK/Cancel.
		/// </summary>
		internal void addButton(string sText, EventHandler handler)
		{
			Button	btn		=	new Button();
			btn.Text		=	sText;
			btn.AutoSize	=	true;
			btn.Click		+=	handler;
			m_pnlButtons.Controls.Add(btn);
		}

		private void onOKClick(object sender, EventArgs e)
		{
			if (ValidateOK != null && !ValidateOK())
			{
				return;
			}
			DialogResult	=	DialogResult.OK;
		}

		private PropertyGrid		m_grid;
		private FlowLayoutPanel		m_pnlButtons;
	}
}
