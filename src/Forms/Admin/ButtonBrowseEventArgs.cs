using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Admin
{
	/// <summary>
	/// Arguments of ButtonBrowseEventHandler: the path the user chose with a browse button of the
	/// admin wizard.
	/// </summary>
	internal class ButtonBrowseEventArgs : EventArgs
	{
		private string m_sPath = "";

		internal ButtonBrowseEventArgs(string path)
		{
			m_sPath = path == null ? "" : path;
		}

		/// <summary>
		/// The chosen path.
		/// </summary>
		internal string Path
		{
			get { return m_sPath; }
		}
	}
}
