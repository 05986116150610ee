// Part of the stand-in for the SpeechExec DictController library, written from this program's
// calls: the properties of one dictation. They live in the property file "<audio file>.xml"
// (or in a stand-alone .xml file):
//   <DictationProperties Version="1" DictationId="..." EOL="false">
//     <Property Id="Author">...</Property>   (invariant text: ints, "true"/"false", ISO dates)
//   </DictationProperties>
// The length of a WAVE dictation comes from its header; for other formats from the property file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
	/// <summary>
	/// The properties of one dictation; detached from the files until SaveDictationProperties.
	/// </summary>
	internal sealed class DictationProperty : IDictationProperty
	{
		#region Constants

		internal const string ROOT_ELEMENT = "DictationProperties";

		#endregion

		#region Member variables

		private readonly DictationPropertyConfiguration m_config;
		private readonly string m_sDictationFile;
		private string m_sXMLFile;
		private string m_sSpecialInstructionFile;
		private bool m_bLocked;
		private string m_sDictationId = "";
		private bool m_bEOL;
		private readonly Dictionary<string, string> m_dicValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		#endregion

		#region Construction / loading

		private DictationProperty(DictationPropertyConfiguration config, string sDictationFile, string sXMLFile)
		{
			m_config = config;
			m_sDictationFile = sDictationFile ?? "";
			m_sXMLFile = sXMLFile ?? "";
		}

		/// <summary>
		/// Properties of an audio file; its property file is read when it exists.
		/// </summary>
		internal static DictationProperty loadForAudio(DictationPropertyConfiguration config, string sAudioFile)
		{
			string sXML = DictationFiles.getXMLFile(sAudioFile);
			DictationProperty prop = new DictationProperty(config, sAudioFile, File.Exists(sXML) ? sXML : "");
			if (prop.m_sXMLFile != "")
			{
				prop.readXML(prop.m_sXMLFile);
			}
			prop.refreshFromAudio();
			return prop;
		}

		/// <summary>
		/// Properties of an .xml file: the dictation of a property file whose audio file exists,
		/// otherwise the stand-alone property file. Null when the file is no property file.
		/// </summary>
		internal static DictationProperty loadForXML(DictationPropertyConfiguration config, string sXMLFile)
		{
			string sAudio = sXMLFile.Substring(0, sXMLFile.Length - 4);
			if (DictationFiles.isAudioFile(sAudio) && File.Exists(sAudio))
			{
				return loadForAudio(config, sAudio);
			}
			DictationProperty prop = new DictationProperty(config, "", sXMLFile);
			if (!prop.readXML(sXMLFile))
			{
				return null;
			}
			return prop;
		}

		/// <summary>
		/// Reads the property file; false when it is no property file.
		/// </summary>
		private bool readXML(string sXMLFile)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				using (FileStream fs = new FileStream(sXMLFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
				{
					doc.Load(fs);
				}
			}
			catch (XmlException)
			{
				return false;
			}
			XmlElement root = doc.DocumentElement;
			if (root == null || root.Name != ROOT_ELEMENT)
			{
				return false;
			}
			m_sDictationId = root.GetAttribute("DictationId");
			m_bEOL = string.Equals(root.GetAttribute("EOL"), "true", StringComparison.OrdinalIgnoreCase);
			foreach (XmlElement e in root.SelectNodes("Property"))
			{
				string sID = e.GetAttribute("Id");
				if (sID != "")
				{
					m_dicValues[sID] = e.InnerText;
				}
			}
			return true;
		}

		/// <summary>
		/// Takes what the audio file itself tells: special instruction, lengths, lock, and the file
		/// times for dictations that have no property file yet.
		/// </summary>
		private void refreshFromAudio()
		{
			if (m_sDictationFile == "" || !File.Exists(m_sDictationFile))
			{
				return;
			}
			m_sSpecialInstructionFile = DictationFiles.getSpecialInstructionFile(m_sDictationFile);
			int iLength = WaveFile.getLengthMs(m_sDictationFile);
			if (iLength >= 0)
			{
				setRaw("DictationLength", iLength.ToString(CultureInfo.InvariantCulture));
			}
			if (m_sSpecialInstructionFile != "")
			{
				int iSILength = WaveFile.getLengthMs(m_sSpecialInstructionFile);
				if (iSILength >= 0)
				{
					setRaw("SpecialInstructionsLength", iSILength.ToString(CultureInfo.InvariantCulture));
				}
			}
			if (getRaw("CreationDateTime") == "")
			{
				setRaw("CreationDateTime", File.GetCreationTime(m_sDictationFile).ToString("s", CultureInfo.InvariantCulture));
			}
			if (getRaw("LastModified") == "")
			{
				string sTimeFile = (m_sXMLFile != "") ? m_sXMLFile : m_sDictationFile;
				setRaw("LastModified", File.GetLastWriteTime(sTimeFile).ToString("s", CultureInfo.InvariantCulture));
			}
			m_bLocked = DictationFiles.isHeldByOther(m_sDictationFile);
		}

		/// <summary>
		/// A copy that can be changed without touching this object (used by the cache).
		/// </summary>
		internal DictationProperty clone()
		{
			DictationProperty prop = new DictationProperty(m_config, m_sDictationFile, m_sXMLFile);
			prop.m_sSpecialInstructionFile = m_sSpecialInstructionFile;
			prop.m_bLocked = m_bLocked;
			prop.m_sDictationId = m_sDictationId;
			prop.m_bEOL = m_bEOL;
			foreach (KeyValuePair<string, string> kv in m_dicValues)
			{
				prop.m_dicValues[kv.Key] = kv.Value;
			}
			return prop;
		}

		#endregion

		#region raw values

		private string getRaw(string sID)
		{
			string s;
			return m_dicValues.TryGetValue(sID, out s) ? s : "";
		}

		private void setRaw(string sID, string sValue)
		{
			m_dicValues[sID] = sValue ?? "";
		}

		/// <summary>Typed value of a property; properties missing from the configuration read raw.</summary>
		private object getTyped(string sID)
		{
			DictationPropertyInformation info = m_config.getInfo(sID);
			if (info != null)
			{
				return info.fromStored(getRaw(sID));
			}
			string s = getRaw(sID);
			return (s == "") ? null : s;
		}

		private int getInt(string sID)
		{
			int i;
			return int.TryParse(getRaw(sID), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : intDefault(sID);
		}

		private int intDefault(string sID)
		{
			object o = getTyped(sID);
			return (o is int) ? (int)o : 0;
		}

		private DateTime getDate(string sID)
		{
			DateTime dt;
			return DateTime.TryParseExact(getRaw(sID), "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) ? dt : DateTime.MinValue;
		}

		private bool getBool(string sID)
		{
			object o = getTyped(sID);
			if (o is bool)
			{
				return (bool)o;
			}
			return string.Equals(getRaw(sID), "true", StringComparison.OrdinalIgnoreCase);
		}

		private DictationPropertyInformation requireInfo(string sPropertyID)
		{
			DictationPropertyInformation info = m_config.getInfo(sPropertyID);
			if (info == null)
			{
				throw new ArgumentException("Unknown dictation property: " + sPropertyID, "sPropertyID");
			}
			return info;
		}

		#endregion

		#region IDictationProperty – files

		public string DictationFileName
		{
			get { return m_sDictationFile; }
		}

		public string XMLFileName
		{
			get { return m_sXMLFile; }
		}

		public string SpecialInstructionFileName
		{
			get { return m_sSpecialInstructionFile ?? ""; }
		}

		#endregion

		#region IDictationProperty – named properties

		public enDictationState State
		{
			get { return (enDictationState)getInt("Status"); }
			set { setRaw("Status", ((int)value).ToString(CultureInfo.InvariantCulture)); }
		}

		public string Author
		{
			get { return getRaw("Author"); }
			set { setRaw("Author", value); }
		}

		public string LastUserName
		{
			get { return getRaw("LastUserName"); }
			set { setRaw("LastUserName", value); }
		}

		public string DictationId
		{
			get { return m_sDictationId; }
			set { m_sDictationId = value ?? ""; }
		}

		public DateTime CreationDateTime
		{
			get { return getDate("CreationDateTime"); }
		}

		public DateTime LastModificationDateTime
		{
			get { return getDate("LastModified"); }
		}

		public DateTime DownloadDate
		{
			set { setRaw("DPMDownloadDate", value.ToString("s", CultureInfo.InvariantCulture)); }
		}

		public int DictationLength
		{
			get { return getInt("DictationLength"); }
		}

		public int DictationPosition
		{
			set { setRaw("DictationPosition", value.ToString(CultureInfo.InvariantCulture)); }
		}

		public int TranscriptionPosition
		{
			set { setRaw("TranscriptionPosition", value.ToString(CultureInfo.InvariantCulture)); }
		}

		public bool Locked
		{
			get { return m_bLocked; }
		}

		public bool Encrypted
		{
			get { return getBool("Encrypted"); }
		}

		public bool EOL
		{
			get { return m_bEOL; }
		}

		public string Keyword1
		{
			get { return getRaw("DPMKeywordContent1"); }
		}

		public int[] SendNotifications
		{
			get
			{
				List<int> lst = new List<int>();
				foreach (string s in getRaw("SendNotifications").Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					int i;
					if (int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
					{
						lst.Add(i);
					}
				}
				return lst.ToArray();
			}
		}

		public string[] NotificationReplyToAddresses
		{
			get
			{
				List<string> lst = new List<string>();
				foreach (string s in getRaw("NotificationReplyToAddresses").Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					if (s.Trim() != "")
					{
						lst.Add(s.Trim());
					}
				}
				return lst.ToArray();
			}
		}

		public bool AskForNotificationAttachments
		{
			get { return getBool("NotificationAskForAttachments"); }
		}

		#endregion

		#region IDictationProperty – properties by ID

		/// <summary>
		/// Value of a property, typed as the configuration says (strings may be null); an unknown
		/// ID throws.
		/// </summary>
		void IDictationPropertyRefBase.GetCustomProperty(string sPropertyID, ref object value)
		{
			value = requireInfo(sPropertyID).fromStored(getRaw(sPropertyID));
		}

		public void GetCustomProperty(string sPropertyID, out object value)
		{
			value = requireInfo(sPropertyID).fromStored(getRaw(sPropertyID));
		}

		/// <summary>
		/// Same as the two-argument form: the values are always returned as stored.
		/// </summary>
		void IDictationPropertyRefBase.GetCustomProperty(string sPropertyID, bool bRawValue, ref object value)
		{
			GetCustomProperty(sPropertyID, out value);
		}

		public void GetCustomProperty(string sPropertyID, bool bRawValue, out object value)
		{
			GetCustomProperty(sPropertyID, out value);
		}

		/// <summary>
		/// Sets a property; the value is converted to the configured type (texts are parsed,
		/// enumeration identifiers give their value). An unknown ID or an unconvertible value throws.
		/// </summary>
		public void SetCustomProperty(string sPropertyID, object value)
		{
			setRaw(sPropertyID, requireInfo(sPropertyID).toStored(value));
		}

		public void GetDictationPropertyIdentifiers(out string[] arrIDs)
		{
			IList<DictationPropertyInformation> lst = m_config.Infos;
			arrIDs = new string[lst.Count];
			for (int i = 0; i < lst.Count; i++)
			{
				arrIDs[i] = lst[i].m_sID;
			}
		}

		#endregion

		#region Saving

		public void SaveDictationProperties()
		{
			SaveDictationProperties(enPropertySaveMode.dpsmChangedProperties);
		}

		/// <summary>
		/// Writes the property file ("&lt;audio&gt;.xml", or the stand-alone file). A read-only or
		/// locked file throws.
		/// </summary>
		public void SaveDictationProperties(enPropertySaveMode mode)
		{
			string sTarget = m_sXMLFile;
			if (sTarget == "")
			{
				if (m_sDictationFile == "")
				{
					throw new InvalidOperationException("The dictation property object has no file.");
				}
				sTarget = DictationFiles.getXMLFile(m_sDictationFile);
			}
			setRaw("LastModified", DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
			if (m_sDictationId == "")
			{
				m_sDictationId = Guid.NewGuid().ToString();
			}

			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlElement root = doc.CreateElement(ROOT_ELEMENT);
			root.SetAttribute("Version", "1");
			root.SetAttribute("DictationId", m_sDictationId);
			if (m_bEOL)
			{
				root.SetAttribute("EOL", "true");
			}
			doc.AppendChild(root);

			Dictionary<string, bool> dicWritten = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
			foreach (DictationPropertyInformation info in m_config.Infos)
			{
				string sValue = getRaw(info.m_sID);
				if (sValue == "" && mode == enPropertySaveMode.dpsmAllPropertiesAlways)
				{
					sValue = info.m_sDefault ?? "";
				}
				if (sValue != "" || mode == enPropertySaveMode.dpsmAllPropertiesAlways)
				{
					appendProperty(doc, root, info.m_sID, sValue);
				}
				dicWritten[info.m_sID] = true;
			}
			// Properties of another configuration are kept as they were.
			foreach (KeyValuePair<string, string> kv in m_dicValues)
			{
				if (!dicWritten.ContainsKey(kv.Key) && kv.Value != "")
				{
					appendProperty(doc, root, kv.Key, kv.Value);
				}
			}

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding(false);
			using (FileStream fs = new FileStream(sTarget, FileMode.Create, FileAccess.Write, FileShare.Read))
			using (XmlWriter w = XmlWriter.Create(fs, settings))
			{
				doc.Save(w);
			}
			m_sXMLFile = sTarget;
		}

		private static void appendProperty(XmlDocument doc, XmlElement root, string sID, string sValue)
		{
			XmlElement e = doc.CreateElement("Property");
			e.SetAttribute("Id", sID);
			e.InnerText = sValue;
			root.AppendChild(e);
		}

		/// <summary>
		/// Writes an empty property file (no values: every property reads as its default).
		/// </summary>
		internal static void writeEmptyFile(string sXMLFile)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlElement root = doc.CreateElement(ROOT_ELEMENT);
			root.SetAttribute("Version", "1");
			root.SetAttribute("DictationId", Guid.NewGuid().ToString());
			doc.AppendChild(root);
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter w = XmlWriter.Create(sXMLFile, settings))
			{
				doc.Save(w);
			}
		}

		#endregion
	}
}
