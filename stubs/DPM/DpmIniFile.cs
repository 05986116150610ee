// Part of the stand-in for the DPM (digital pocket memo) library, written from this program's calls:
// reading and writing the recorder settings files (.ini: [section] and key=value lines).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Zentevik.GALNENIA.SpeechExec.DPM
{
	/// <summary>
	/// An .ini file held in memory.
	/// </summary>
	internal class DpmIniFile
	{
		/// <summary>
		/// Reads the file; a missing file gives an empty one.
		/// </summary>
		internal static DpmIniFile load(string sFile)
		{
			DpmIniFile	ini			=	new DpmIniFile();
			if (!File.Exists(sFile))
			{
				return ini;
			}
			string		sSection	=	"";
			foreach (string sRawLine in File.ReadAllLines(sFile, Encoding.UTF8))
			{
				string	sLine	=	sRawLine.Trim();
				if (sLine.Length == 0 || sLine.StartsWith(";"))
				{
					continue;
				}
				if (sLine.StartsWith("[") && sLine.EndsWith("]"))
				{
					sSection	=	sLine.Substring(1, sLine.Length - 2).Trim();
					continue;
				}
				int		iEq		=	sLine.IndexOf('=');
				if (iEq > 0)
				{
					ini.setValue(sSection, sLine.Substring(0, iEq).Trim(), sLine.Substring(iEq + 1).Trim());
				}
			}
			return ini;
		}

		/// <summary>
		/// Writes the file.
		/// </summary>
		internal void save(string sFile)
		{
			StringBuilder	sb	=	new StringBuilder();
			foreach (KeyValuePair<string, SortedDictionary<string, string>> section in m_sections)
			{
				sb.Append('[').Append(section.Key).Append("]\r\n");
				foreach (KeyValuePair<string, string> item in section.Value)
				{
					sb.Append(item.Key).Append('=').Append(item.Value).Append("\r\n");
				}
				sb.Append("\r\n");
			}
			string	sDir	=	Path.GetDirectoryName(sFile);
			if (!string.IsNullOrEmpty(sDir))
			{
				Directory.CreateDirectory(sDir);
			}
			File.WriteAllText(sFile, sb.ToString(), Encoding.UTF8);
		}

		/// <summary>
		/// Value of a key, or the default when it is missing.
		/// </summary>
		internal string getValue(string sSection, string sKey, string sDefault)
		{
			SortedDictionary<string, string>	section;
			string								sValue;
			if (m_sections.TryGetValue(sSection, out section) && section.TryGetValue(sKey, out sValue))
			{
				return sValue;
			}
			return sDefault;
		}

		/// <summary>
		/// Sets the value of a key.
		/// </summary>
		internal void setValue(string sSection, string sKey, string sValue)
		{
			SortedDictionary<string, string>	section;
			if (!m_sections.TryGetValue(sSection, out section))
			{
				section					=	new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				m_sections[sSection]	=	section;
			}
			section[sKey]	=	(sValue ?? "").Replace("\r", " ").Replace("\n", " ");
		}

		private SortedDictionary<string, SortedDictionary<string, string>>	m_sections	=
			new SortedDictionary<string, SortedDictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
	}
}
