using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	/// <summary>
	/// Layout pieces shared by the small dialogs that are laid out in code: the buttons of the
	/// bottom row and the fixed dialog frame.
	/// </summary>
	internal static class DialogLayoutHelper
	{
		/// <summary>
		/// Sets up a button of the bottom row (75 x 23) with its text, its place and the result it
		/// closes the dialog with (None keeps the dialog open).
		/// </summary>
		internal static void setButton(Button btn, string sText, DialogResult result, int iLeft, int iTop)
		{
			btn.DialogResult	= result;
			btn.Location		= new Point(iLeft, iTop);
			btn.Size			= new Size(75, 23);
			btn.Text			= sText;
		}

		/// <summary>
		/// Makes the form a dialog of fixed size (the given client size) without minimize and
		/// maximize boxes and without a taskbar entry, centred on its owner.
		/// </summary>
		internal static void setFixedDialogFrame(Form frm, int iWidth, int iHeight)
		{
			frm.ClientSize		= new Size(iWidth, iHeight);
			frm.FormBorderStyle	= FormBorderStyle.FixedDialog;
			frm.MaximizeBox		= false;
			frm.MinimizeBox		= false;
			frm.ShowInTaskbar	= false;
			frm.StartPosition	= FormStartPosition.CenterParent;
		}
	}
}
