// Part of the stand-in for the SpeechExec DictController library, written from this program's
// calls: the dictation property configuration (GALNENIA.SpeechExec.DictationPropConfiguration.xml),
// its reader, its default form and its updater.
//
// File format (version 1):
//   <DictationPropertyConfiguration Version="1">
//     <Property Id="Priority" DisplayName="Priority" Type="Int" Min="0" Max="15" Default="0"
//               EditableByAuthor="true" EditableByTranscriptionist="true"
//               RequiredByAuthor="false" RequiredByTranscriptionist="false" Custom="false">
//       <Value Value="1" Identifier="..."/>   (only for Enum, IntEnum and MultiEnum)
//     </Property>
//   </DictationPropertyConfiguration>
// Types: String, Int, Float, Bool, DateTime, Time, Enum, IntEnum (one int value of the list),
// MultiEnum (comma-separated int values of the list).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
	#region Property definitions

	/// <summary>
	/// Value kinds of the configuration file.
	/// </summary>
	internal enum enPropertyKind
	{
		String,
		Int,
		Float,
		Bool,
		DateTime,
		Time,
		Enum,
		IntEnum,
		MultiEnum
	}

	/// <summary>
	/// One enumeration value.
	/// </summary>
	internal sealed class EnumDescription : IEnumDescription
	{
		private readonly int m_iValue;
		private readonly string m_sIdentifier;

		internal EnumDescription(int iValue, string sIdentifier)
		{
			m_iValue = iValue;
			m_sIdentifier = sIdentifier;
		}

		public int Value { get { return m_iValue; } }

		public string Identifier { get { return m_sIdentifier; } }
	}

	/// <summary>
	/// One property definition read from the configuration.
	/// </summary>
	internal sealed class DictationPropertyInformation : IDictationPropertyInformation
	{
		internal string m_sID;
		internal string m_sDisplayName;
		internal enPropertyKind m_kind;
		internal string m_sDefault = "";
		internal double m_dMin = 0;
		internal double m_dMax = 0;
		internal bool m_bCustom;
		internal bool m_bEditableByAuthor;
		internal bool m_bEditableByTranscriptionist;
		internal bool m_bRequiredByAuthor;
		internal bool m_bRequiredByTranscriptionist;
		internal IEnumDescription[] m_arrEnumValues;

		public string PropertyIdentifier { get { return m_sID; } }

		public string DisplayName { get { return m_sDisplayName; } }

		public enBasicTypes Type
		{
			get
			{
				switch (m_kind)
				{
					case enPropertyKind.Int: return enBasicTypes.enIntType;
					case enPropertyKind.Float: return enBasicTypes.enFloatType;
					case enPropertyKind.Bool: return enBasicTypes.enBoolType;
					case enPropertyKind.DateTime: return enBasicTypes.enDateTimeType;
					case enPropertyKind.Time: return enBasicTypes.enTimeType;
					case enPropertyKind.Enum: return enBasicTypes.Enum;
					case enPropertyKind.IntEnum: return enBasicTypes.IntEnum;
					case enPropertyKind.MultiEnum: return enBasicTypes.type_multiple_enumeration;
					default: return enBasicTypes.biString;
				}
			}
		}

		public IEnumDescription[] EnumValues { get { return m_arrEnumValues; } }

		public bool CustomProperty { get { return m_bCustom; } }

		public bool EditableByAuthor { get { return m_bEditableByAuthor; } }

		public bool EditableByTranscriptionist { get { return m_bEditableByTranscriptionist; } }

		public bool RequiredByAuthor { get { return m_bRequiredByAuthor; } }

		public bool RequiredByTranscriptionist { get { return m_bRequiredByTranscriptionist; } }

		public double Min { get { return m_dMin; } }

		public double Max { get { return m_dMax; } }

		/// <summary>
		/// Turns a stored text into a value of the property's type; an empty text gives the
		/// property's default (strings: null).
		/// </summary>
		internal object fromStored(string sStored)
		{
			if (sStored == null || sStored == "")
			{
				sStored = m_sDefault;
			}
			if (m_kind == enPropertyKind.String || m_kind == enPropertyKind.MultiEnum)
			{
				return (sStored == "") ? null : sStored;
			}
			try
			{
				switch (m_kind)
				{
					case enPropertyKind.Int:
					case enPropertyKind.Enum:
					case enPropertyKind.IntEnum:
						return (sStored == "") ? 0 : int.Parse(sStored, CultureInfo.InvariantCulture);
					case enPropertyKind.Float:
						return (sStored == "") ? 0f : float.Parse(sStored, CultureInfo.InvariantCulture);
					case enPropertyKind.Bool:
						return (sStored == "") ? false : bool.Parse(sStored);
					default:
						return (sStored == "") ? DateTime.MinValue
							: DateTime.ParseExact(sStored, "s", CultureInfo.InvariantCulture);
				}
			}
			catch (Exception ex)
			{
				if (!(ex is FormatException) && !(ex is OverflowException))
				{
					throw;
				}
				// A damaged value reads as the type's empty value.
				switch (m_kind)
				{
					case enPropertyKind.Float: return 0f;
					case enPropertyKind.Bool: return false;
					case enPropertyKind.DateTime:
					case enPropertyKind.Time: return DateTime.MinValue;
					default: return 0;
				}
			}
		}

		/// <summary>
		/// Turns a value given by a caller (typed, or text) into the stored invariant text.
		/// </summary>
		internal string toStored(object value)
		{
			if (value == null || value == DBNull.Value)
			{
				return "";
			}
			switch (m_kind)
			{
				case enPropertyKind.Int:
				case enPropertyKind.Enum:
				case enPropertyKind.IntEnum:
					if (value is string)
					{
						string s = ((string)value).Trim();
						int iValue;
						if (s == "")
						{
							return "";
						}
						if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue))
						{
							iValue = enumValueOf(s);
						}
						return iValue.ToString(CultureInfo.InvariantCulture);
					}
					return System.Convert.ToInt32(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
				case enPropertyKind.Float:
					return System.Convert.ToSingle(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture);
				case enPropertyKind.Bool:
					if (value is string)
					{
						string s = ((string)value).Trim();
						return (s == "") ? "" : (s == "1" || s.ToLowerInvariant() == "true" || s.ToLowerInvariant() == "yes") ? "true" : "false";
					}
					return System.Convert.ToBoolean(value, CultureInfo.InvariantCulture) ? "true" : "false";
				case enPropertyKind.DateTime:
				case enPropertyKind.Time:
					if (value is string)
					{
						string s = ((string)value).Trim();
						if (s == "")
						{
							return "";
						}
						DateTime dt;
						if (!DateTime.TryParseExact(s, "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
						{
							dt = DateTime.Parse(s, CultureInfo.CurrentCulture);
						}
						return dt.ToString("s", CultureInfo.InvariantCulture);
					}
					return System.Convert.ToDateTime(value, CultureInfo.InvariantCulture).ToString("s", CultureInfo.InvariantCulture);
				case enPropertyKind.MultiEnum:
					if (value is int[])
					{
						return string.Join(",", Array.ConvertAll((int[])value, i => i.ToString(CultureInfo.InvariantCulture)));
					}
					return value.ToString();
				default:
					return value.ToString();
			}
		}

		/// <summary>Value of an enumeration identifier (case-insensitive); throws for unknown ones.</summary>
		private int enumValueOf(string sIdentifier)
		{
			if (m_arrEnumValues != null)
			{
				foreach (IEnumDescription ed in m_arrEnumValues)
				{
					if (string.Equals(ed.Identifier, sIdentifier, StringComparison.OrdinalIgnoreCase))
					{
						return ed.Value;
					}
				}
			}
			throw new FormatException("'" + sIdentifier + "' is no value of property " + m_sID);
		}
	}

	#endregion

	/// <summary>
	/// The loaded property configuration.
	/// </summary>
	public sealed class DictationPropertyConfiguration : IDictationPropertyConfiguration
	{
		/// <summary>Version of the file format written by this library.</summary>
		internal const int CURRENT_VERSION = 1;

		/// <summary>The properties the program cannot work without.</summary>
		internal static readonly string[] REQUIRED_IDS = new string[]
		{
			"Author", "Status", "Priority", "CreationDateTime", "LastModified", "LastUserName", "DictationLength"
		};

		private readonly List<DictationPropertyInformation> m_lstInfos = new List<DictationPropertyInformation>();
		private readonly Dictionary<string, DictationPropertyInformation> m_dicInfos
			= new Dictionary<string, DictationPropertyInformation>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Loads a configuration file. Throws ExInvalidPropertyConfig when the file cannot be read,
		/// is of an older version or lacks properties the program needs.
		/// </summary>
		public DictationPropertyConfiguration(string sConfigFile)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(sConfigFile);
			}
			catch (XmlException ex)
			{
				throw new ExInvalidPropertyConfig("The dictation property configuration is not valid XML: " + ex.Message,
					sConfigFile, new string[] { "DictationPropertyConfiguration" });
			}
			XmlElement root = doc.DocumentElement;
			if (root == null || root.Name != "DictationPropertyConfiguration")
			{
				throw new ExInvalidPropertyConfig("The file is no dictation property configuration.",
					sConfigFile, new string[] { "DictationPropertyConfiguration" });
			}
			int iVersion;
			if (!int.TryParse(root.GetAttribute("Version"), out iVersion) || iVersion != CURRENT_VERSION)
			{
				throw new ExInvalidPropertyConfig("The dictation property configuration has version '"
					+ root.GetAttribute("Version") + "', expected " + CURRENT_VERSION + ".",
					sConfigFile, new string[] { "Version" });
			}
			foreach (XmlElement e in root.SelectNodes("Property"))
			{
				DictationPropertyInformation info = readProperty(e);
				if (info != null && !m_dicInfos.ContainsKey(info.m_sID))
				{
					m_lstInfos.Add(info);
					m_dicInfos.Add(info.m_sID, info);
				}
			}
			List<string> lstMissing = new List<string>();
			foreach (string sID in REQUIRED_IDS)
			{
				if (!m_dicInfos.ContainsKey(sID))
				{
					lstMissing.Add(sID);
				}
			}
			if (lstMissing.Count > 0)
			{
				throw new ExInvalidPropertyConfig("The dictation property configuration lacks required properties.",
					sConfigFile, lstMissing.ToArray());
			}
		}

		public void GetDictationPropertyInformationForAll(ref IDictationPropertyInformation[] arrAll)
		{
			arrAll = m_lstInfos.ToArray();
		}

		/// <summary>Definition of a property, null for unknown IDs (case-insensitive).</summary>
		internal DictationPropertyInformation getInfo(string sID)
		{
			DictationPropertyInformation info;
			if (sID != null && m_dicInfos.TryGetValue(sID, out info))
			{
				return info;
			}
			return null;
		}

		/// <summary>All definitions in file order.</summary>
		internal IList<DictationPropertyInformation> Infos
		{
			get { return m_lstInfos; }
		}

		#region reading

		/// <summary>
		/// One Property element; null when it has no ID or an unknown type.
		/// </summary>
		internal static DictationPropertyInformation readProperty(XmlElement e)
		{
			string sID = e.GetAttribute("Id").Trim();
			enPropertyKind kind;
			if (sID == "" || !tryParseKind(e.GetAttribute("Type"), out kind))
			{
				return null;
			}
			DictationPropertyInformation info = new DictationPropertyInformation();
			info.m_sID = sID;
			info.m_sDisplayName = e.HasAttribute("DisplayName") ? e.GetAttribute("DisplayName") : sID;
			info.m_kind = kind;
			info.m_sDefault = e.GetAttribute("Default");
			info.m_dMin = readDouble(e, "Min");
			info.m_dMax = readDouble(e, "Max");
			info.m_bCustom = readBool(e, "Custom");
			info.m_bEditableByAuthor = readBool(e, "EditableByAuthor");
			info.m_bEditableByTranscriptionist = readBool(e, "EditableByTranscriptionist");
			info.m_bRequiredByAuthor = readBool(e, "RequiredByAuthor");
			info.m_bRequiredByTranscriptionist = readBool(e, "RequiredByTranscriptionist");
			if (kind == enPropertyKind.Enum || kind == enPropertyKind.IntEnum || kind == enPropertyKind.MultiEnum)
			{
				List<IEnumDescription> lstValues = new List<IEnumDescription>();
				foreach (XmlElement v in e.SelectNodes("Value"))
				{
					int iValue;
					if (int.TryParse(v.GetAttribute("Value"), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue))
					{
						lstValues.Add(new EnumDescription(iValue, v.GetAttribute("Identifier")));
					}
				}
				info.m_arrEnumValues = lstValues.ToArray();
			}
			return info;
		}

		private static bool tryParseKind(string sType, out enPropertyKind kind)
		{
			foreach (enPropertyKind k in Enum.GetValues(typeof(enPropertyKind)))
			{
				if (string.Equals(k.ToString(), sType, StringComparison.OrdinalIgnoreCase))
				{
					kind = k;
					return true;
				}
			}
			kind = enPropertyKind.String;
			return false;
		}

		private static bool readBool(XmlElement e, string sAttribute)
		{
			return string.Equals(e.GetAttribute(sAttribute), "true", StringComparison.OrdinalIgnoreCase);
		}

		private static double readDouble(XmlElement e, string sAttribute)
		{
			double d;
			return double.TryParse(e.GetAttribute(sAttribute), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
		}

		#endregion

		#region the default configuration

		/// <summary>
		/// The default properties: ID, display name, type, default, editable by author,
		/// editable by transcriptionist, min, max, custom, enumeration values ("value=identifier;...").
		/// </summary>
		private static readonly object[][] DEFAULT_PROPERTIES = new object[][]
		{
			new object[] { "Author", "Author", "String", "", true, false, 0, 0, false, null },
			new object[] { "Worktype", "Worktype", "String", "", true, true, 0, 0, false, null },
			new object[] { "Status", "State", "IntEnum", "3", false, false, 0, 0, false,
				"1=Dictation in progress;2=Dictation suspended;3=Transcription pending;4=Transcription in progress;"
				+ "5=Transcription suspended;6=Transcription finished;7=Recorded;8=Sent;9=Ready;10=Report or mail;11=Ongoing;12=Fully processed" },
			new object[] { "Priority", "Priority", "Int", "0", true, true, 0, 15, false, null },
			new object[] { "Title", "Title", "String", "", true, true, 0, 0, false, null },
			new object[] { "Keyword", "Keyword", "String", "", true, true, 0, 0, false, null },
			new object[] { "Comments", "Comments", "String", "", true, true, 0, 0, false, null },
			new object[] { "Transcriptionist", "Transcriptionist", "String", "", true, true, 0, 0, false, null },
			new object[] { "RevisionAuthor", "Revision author", "String", "", true, true, 0, 0, false, null },
			new object[] { "Department", "Department", "String", "", true, true, 0, 0, false, null },
			new object[] { "Workstation", "Workstation", "String", "", false, false, 0, 0, false, null },
			new object[] { "CreationDateTime", "Created", "DateTime", "", true, false, 0, 0, false, null },
			new object[] { "LastModified", "Last modified", "DateTime", "", false, false, 0, 0, false, null },
			new object[] { "LastUserName", "Last user", "String", "", false, false, 0, 0, false, null },
			new object[] { "DictationLength", "Length", "Int", "0", false, false, 0, 0, false, null },
			new object[] { "SpecialInstructionsLength", "Special instructions length", "Int", "0", false, false, 0, 0, false, null },
			new object[] { "DictationPosition", "Dictation position", "Int", "0", false, false, 0, 0, false, null },
			new object[] { "TranscriptionPosition", "Transcription position", "Int", "0", false, false, 0, 0, false, null },
			new object[] { "Encrypted", "Encrypted", "Bool", "false", false, false, 0, 0, false, null },
			new object[] { "Delivery", "Delivery", "String", "", false, false, 0, 0, false, null },
			new object[] { "DictationHistory", "History", "String", "", false, false, 0, 0, false, null },
			new object[] { "SendNotifications", "Send notifications", "MultiEnum", "", true, false, 0, 0, false,
				"1=Transcription started;2=Transcription suspended;3=Transcription finished" },
			new object[] { "NotificationAskForAttachments", "Ask for notification attachments", "Bool", "false", true, false, 0, 0, false, null },
			new object[] { "NotificationReplyToAddresses", "Notification reply-to addresses", "String", "", true, false, 0, 0, false, null },
			new object[] { "DPMKeywordContent1", "Recorder keyword 1", "String", "", false, false, 0, 0, false, null },
			new object[] { "DPMKeywordContent2", "Recorder keyword 2", "String", "", false, false, 0, 0, false, null },
			new object[] { "DPMKeywordContent3", "Recorder keyword 3", "String", "", false, false, 0, 0, false, null },
			new object[] { "DPMKeywordContent4", "Recorder keyword 4", "String", "", false, false, 0, 0, false, null },
			new object[] { "DPMKeywordContent5", "Recorder keyword 5", "String", "", false, false, 0, 0, false, null },
			new object[] { "DPMLabel1", "Recorder label 1", "String", "", false, false, 0, 0, false, null },
			new object[] { "DPMLabel2", "Recorder label 2", "String", "", false, false, 0, 0, false, null },
			new object[] { "DPMBarcode", "Barcode", "String", "", true, true, 0, 0, false, null },
			new object[] { "DPMDownloadDate", "Download date", "DateTime", "", false, false, 0, 0, false, null },
			new object[] { "Custom1", "Custom 1", "String", "", true, true, 0, 0, true, null },
			new object[] { "Custom2", "Custom 2", "String", "", true, true, 0, 0, true, null },
			new object[] { "Custom3", "Custom 3", "String", "", true, true, 0, 0, true, null },
			new object[] { "Custom4", "Custom 4", "String", "", true, true, 0, 0, true, null },
			new object[] { "Custom5", "Custom 5", "String", "", true, true, 0, 0, true, null }
		};

		/// <summary>
		/// The Property elements of the default configuration, in a document of its own.
		/// </summary>
		internal static XmlDocument createDefaultDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlElement root = doc.CreateElement("DictationPropertyConfiguration");
			root.SetAttribute("Version", CURRENT_VERSION.ToString(CultureInfo.InvariantCulture));
			doc.AppendChild(root);
			foreach (object[] arrDef in DEFAULT_PROPERTIES)
			{
				root.AppendChild(createDefaultElement(doc, arrDef));
			}
			return doc;
		}

		private static XmlElement createDefaultElement(XmlDocument doc, object[] arrDef)
		{
			XmlElement e = doc.CreateElement("Property");
			e.SetAttribute("Id", (string)arrDef[0]);
			e.SetAttribute("DisplayName", (string)arrDef[1]);
			e.SetAttribute("Type", (string)arrDef[2]);
			if ((string)arrDef[3] != "")
			{
				e.SetAttribute("Default", (string)arrDef[3]);
			}
			if ((int)arrDef[6] != 0 || (int)arrDef[7] != 0)
			{
				e.SetAttribute("Min", ((int)arrDef[6]).ToString(CultureInfo.InvariantCulture));
				e.SetAttribute("Max", ((int)arrDef[7]).ToString(CultureInfo.InvariantCulture));
			}
			e.SetAttribute("EditableByAuthor", ((bool)arrDef[4]) ? "true" : "false");
			e.SetAttribute("EditableByTranscriptionist", ((bool)arrDef[5]) ? "true" : "false");
			if ((bool)arrDef[8])
			{
				e.SetAttribute("Custom", "true");
			}
			string sValues = arrDef[9] as string;
			if (sValues != null)
			{
				foreach (string sPair in sValues.Split(';'))
				{
					int iEq = sPair.IndexOf('=');
					XmlElement v = doc.CreateElement("Value");
					v.SetAttribute("Value", sPair.Substring(0, iEq));
					v.SetAttribute("Identifier", sPair.Substring(iEq + 1));
					e.AppendChild(v);
				}
			}
			return e;
		}

		/// <summary>Writes a configuration document indented, as UTF-8.</summary>
		internal static void save(XmlDocument doc, string sFile)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "\t";
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter w = XmlWriter.Create(sFile, settings))
			{
				doc.Save(w);
			}
		}

		#endregion
	}

	/// <summary>
	/// Brings an outdated or damaged property configuration up to date, or writes the default one.
	/// </summary>
	public class DictationPropertyConfigUpdater
	{
		/// <summary>
		/// Updates the file to the current version: properties of the default configuration that
		/// the file lacks are added, properties that cannot be read (no ID, unknown type) are
		/// removed. Throws when the file is no property configuration at all.
		/// </summary>
		public void Update(string sConfigFile, string sLanguage, out StringCollection collAdded, out StringCollection collRemoved)
		{
			collAdded = new StringCollection();
			collRemoved = new StringCollection();

			XmlDocument doc = new XmlDocument();
			doc.Load(sConfigFile);
			XmlElement root = doc.DocumentElement;
			if (root == null || root.Name != "DictationPropertyConfiguration")
			{
				throw new ExInvalidPropertyConfig("The file is no dictation property configuration.",
					sConfigFile, new string[] { "DictationPropertyConfiguration" });
			}

			Dictionary<string, bool> dicKnown = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
			foreach (XmlElement e in root.SelectNodes("Property"))
			{
				if (DictationPropertyConfiguration.readProperty(e) == null || dicKnown.ContainsKey(e.GetAttribute("Id")))
				{
					collRemoved.Add(e.GetAttribute("Id"));
					root.RemoveChild(e);
				}
				else
				{
					dicKnown[e.GetAttribute("Id")] = true;
				}
			}
			XmlDocument docDefault = DictationPropertyConfiguration.createDefaultDocument();
			foreach (XmlElement e in docDefault.DocumentElement.SelectNodes("Property"))
			{
				if (!dicKnown.ContainsKey(e.GetAttribute("Id")))
				{
					collAdded.Add(e.GetAttribute("Id"));
					root.AppendChild(doc.ImportNode(e, true));
				}
			}
			root.SetAttribute("Version", DictationPropertyConfiguration.CURRENT_VERSION.ToString(CultureInfo.InvariantCulture));
			DictationPropertyConfiguration.save(doc, sConfigFile);
		}

		/// <summary>
		/// Writes the default configuration (display names in English for every language).
		/// </summary>
		/// <returns>false when the file could not be written</returns>
		public bool CreateDefaultPropConfigFile(string sLanguage, string sConfigFile)
		{
			try
			{
				if (File.Exists(sConfigFile))
				{
					File.SetAttributes(sConfigFile, FileAttributes.Normal);
				}
				DictationPropertyConfiguration.save(DictationPropertyConfiguration.createDefaultDocument(), sConfigFile);
				return true;
			}
			catch (IOException)
			{
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
		}
	}
}
