// Stand-in for the UICommon help library (UICommon.Help), written from this program's calls:
// opens the product's help file with the system's default viewer.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Help
{
	/// <summary>
	/// Opens a help file (.chm) at a topic. The file is handed to the default viewer of the system;
	/// when the file is missing a plain message says so.
	/// </summary>
	public class HelpWrapper
	{
		private string m_sHelpFileDirectory;
		private string m_sHelpFileName;
		private Process m_helpProcess;

		public HelpWrapper(string sHelpFileDirectory, string sHelpFileName)
		{
			m_sHelpFileDirectory = sHelpFileDirectory == null ? "" : sHelpFileDirectory;
			m_sHelpFileName = sHelpFileName == null ? "" : sHelpFileName;
		}

		/// <summary>Full path of the current help file.</summary>
		public string HelpFilePath
		{
			get { return Path.Combine(m_sHelpFileDirectory.Replace('\\', Path.DirectorySeparatorChar), m_sHelpFileName); }
		}

		/// <summary>Sets another help file of the same directory.</summary>
		public void SetHelpFileName(string sHelpFileName)
		{
			m_sHelpFileName = sHelpFileName == null ? "" : sHelpFileName;
		}

		/// <summary>Shows the help file at the given topic.</summary>
		public void Help(int iHelpID)
		{
			string sFile = HelpFilePath;
			if (!File.Exists(sFile))
			{
				MessageBox.Show("The help file " + sFile + " is not installed (topic " + iHelpID + ").", "Help",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			KillHelpProcessIfExists();
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo(sFile);
				psi.UseShellExecute = true;
				m_helpProcess = Process.Start(psi);
			}
			catch (Exception ex)
			{
				MessageBox.Show("The help file " + sFile + " could not be opened: " + ex.Message, "Help",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>Closes the help viewer started by this object.</summary>
		public void KillHelpProcessIfExists()
		{
			try
			{
				if (m_helpProcess != null && !m_helpProcess.HasExited)
					m_helpProcess.Kill();
			}
			catch
			{
			}
			m_helpProcess = null;
		}
	}

	/// <summary>Help topic IDs of the worklist.</summary>
	public static class WLHelpIDs
	{
		public const int IDH_SPEECHEXEC_MAIN_WINDOW = 1000;
		public const int IDH_SPEECHEXEC_WELCOME = 1001;
		public const int IDH_SPEECHEXEC_WORKSET_FOLDERS = 1002;
		public const int IDH_SPEECHEXEC_SPEECH_RECOGNITION_OVERVIEW = 1003;
		public const int IDH_SPEECHEXEC_USECASE_DICTATION_PROPERTIES = 1100;
		public const int IDH_SPEECHEXEC_USECASE_DOWNLOAD_DPM = 1101;
		public const int IDH_SPEECHEXEC_USECASE_FOLDER_OPERATIONS = 1102;
		public const int IDH_SPEECHEXEC_SYSADMIN_WIZARD_1 = 1201;
		public const int IDH_SPEECHEXEC_SYSADMIN_WIZARD_2 = 1202;
		public const int IDH_SPEECHEXEC_SYSADMIN_WIZARD_3 = 1203;
		public const int IDH_SPEECHEXEC_SYSADMIN_WIZARD_4 = 1204;
		public const int IDH_SPEECHEXEC_USER_WIZARD_1 = 1301;
		public const int IDH_SPEECHEXEC_USER_WIZARD_2 = 1302;
		public const int IDH_SPEECHEXEC_USER_WIZARD_3 = 1303;
		public const int IDH_SPEECHEXEC_USER_WIZARD_4 = 1304;
		public const int IDH_SPEECHEXEC_NEW_USER_WIZARD_WELCOME = 1401;
		public const int IDH_SPEECHEXEC_NEW_USER_WIZARD_USER_NAME = 1402;
		public const int IDH_SPEECHEXEC_NEW_USER_WIZARD_FOLDER_SETTINGS = 1403;
		public const int IDH_SPEECHEXEC_NEW_USER_WIZARD_SELECT_WORKTYPE = 1404;
		public const int IDH_SPEECHEXEC_NEW_USER_WIZARD_NOTIFICATION = 1405;
		public const int IDH_SPEECHEXEC_NEW_USER_WIZARD_DPM_WIZARD_SETTING = 1406;
		public const int IDH_SPEECHEXEC_NEW_USER_WIZARD_ADDITIONAL_INFOS = 1407;
	}
}
