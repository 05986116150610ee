// Part of the stand-in for the DPM (digital pocket memo) library, written from this program's calls:
// the recorder settings that the settings dialog edits and the .ini files hold.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;

namespace Zentevik.GALNENIA.SpeechExec.DPM
{
	/// <summary>
	/// Recorder settings ([Settings] section of the .ini files).
	/// </summary>
	internal class DpmSettings
	{
		internal const int		KEYWORD_COUNT		=	5;
		internal const string	INI_SECTION			=	"Settings";

		/// <summary>Device type the settings are meant for.</summary>
		[Category("Device")]
		public enDpmDeviceType DeviceType { get; set; }

		/// <summary>Recorder runs in DSS Pro mode.</summary>
		[Category("Device")]
		public bool ProMode { get; set; }

		/// <summary>Automatic or manual download.</summary>
		[Category("Download")]
		public enDownloadMode DownloadMode { get; set; }

		/// <summary>Which files are downloaded automatically.</summary>
		[Category("Download")]
		public enDownloadFilter DownloadFilter { get; set; }

		/// <summary>Files are deleted from the recorder after the download.</summary>
		[Category("Download")]
		public bool DeleteFilesAfterDownload { get; set; }

		/// <summary>Text that tells how the author keyword is used.</summary>
		[Category("Keywords")]
		public string AuthorUsageText { get; set; }

		[Category("Keywords")] public string Keyword1Label { get { return m_arrLabels[0]; } set { m_arrLabels[0] = value ?? ""; } }
		[Category("Keywords")] public string Keyword1Values { get { return m_arrValues[0]; } set { m_arrValues[0] = value ?? ""; } }
		[Category("Keywords")] public string Keyword2Label { get { return m_arrLabels[1]; } set { m_arrLabels[1] = value ?? ""; } }
		[Category("Keywords")] public string Keyword2Values { get { return m_arrValues[1]; } set { m_arrValues[1] = value ?? ""; } }
		[Category("Keywords")] public string Keyword3Label { get { return m_arrLabels[2]; } set { m_arrLabels[2] = value ?? ""; } }
		[Category("Keywords")] public string Keyword3Values { get { return m_arrValues[2]; } set { m_arrValues[2] = value ?? ""; } }
		[Category("Keywords")] public string Keyword4Label { get { return m_arrLabels[3]; } set { m_arrLabels[3] = value ?? ""; } }
		[Category("Keywords")] public string Keyword4Values { get { return m_arrValues[3]; } set { m_arrValues[3] = value ?? ""; } }
		[Category("Keywords")] public string Keyword5Label { get { return m_arrLabels[4]; } set { m_arrLabels[4] = value ?? ""; } }
		[Category("Keywords")] public string Keyword5Values { get { return m_arrValues[4]; } set { m_arrValues[4] = value ?? ""; } }

		/// <summary>Key new dictations are encrypted with.</summary>
		[Category("Security")]
		public enEncryptionType EncryptionType { get; set; }

		/// <summary>Author profile whose password is the key (author encryption only).</summary>
		[Category("Security")]
		public string EncryptionAuthorProfile { get; set; }

		/// <summary>
		/// One value of a keyword (values are separated by ';').
		/// </summary>
		internal string getKeywordValue(int iKeyword, int iValue)
		{
			string[]	arrValues	=	m_arrValues[iKeyword].Split(';');
			return iValue < arrValues.Length ? arrValues[iValue] : "";
		}

		/// <summary>
		/// Sets one value of a keyword; the list grows as needed.
		/// </summary>
		internal void setKeywordValue(int iKeyword, int iValue, string sText)
		{
			string[]	arrValues	=	m_arrValues[iKeyword].Length == 0 ? new string[0] : m_arrValues[iKeyword].Split(';');
			if (iValue >= arrValues.Length)
			{
				Array.Resize(ref arrValues, iValue + 1);
			}
			arrValues[iValue]		=	(sText ?? "").Replace(";", ",");
			for (int i = 0; i < arrValues.Length; i++)
			{
				arrValues[i]	=	arrValues[i] ?? "";
			}
			m_arrValues[iKeyword]	=	string.Join(";", arrValues);
		}

		/// <summary>
		/// Writes every setting into the section of the ini file.
		/// </summary>
		internal void writeTo(DpmIniFile ini, string sSection)
		{
			foreach (PropertyInfo pi in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				object	value	=	pi.GetValue(this, null);
				ini.setValue(sSection, pi.Name, TypeDescriptor.GetConverter(pi.PropertyType).ConvertToInvariantString(value) ?? "");
			}
		}

		/// <summary>
		/// Reads the settings present in the section of the ini file; others keep their value.
		/// </summary>
		internal void readFrom(DpmIniFile ini, string sSection)
		{
			foreach (PropertyInfo pi in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				string	sValue	=	ini.getValue(sSection, pi.Name, null);
				if (sValue == null)
				{
					continue;
				}
				try
				{
					pi.SetValue(this, TypeDescriptor.GetConverter(pi.PropertyType).ConvertFromInvariantString(sValue), null);
				}
				catch (Exception e)
				{
					throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Invalid recorder setting {0}={1}", pi.Name, sValue), e);
				}
			}
		}

		/// <summary>
		/// A copy of the settings.
		/// </summary>
		internal DpmSettings clone()
		{
			DpmSettings	copy	=	(DpmSettings)MemberwiseClone();
			copy.m_arrLabels	=	(string[])m_arrLabels.Clone();
			copy.m_arrValues	=	(string[])m_arrValues.Clone();
			return copy;
		}

		private string[]	m_arrLabels		=	new string[] { "", "", "", "", "" };
		private string[]	m_arrValues		=	new string[] { "", "", "", "", "" };
	}
}
