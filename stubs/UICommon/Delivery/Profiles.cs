// Stand-in for the UICommon delivery-profile library (UICommon.Delivery), written from this
// program's calls: author profiles and mail/FTP delivery profiles, kept as base64 XML in the user
// settings (Rules_AuthorProfiles, WL_EMailProfiles, WL_FTPProfiles).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Delivery
{
	/// <summary>
	/// A named profile. Its data are named text fields; the plugin settings (XML) of a delivery
	/// profile are in SpecialSettingString.
	/// </summary>
	public abstract class DeliveryProfileBase
	{
		private string m_sName = "";
		private readonly SortedDictionary<string, string> m_fields = new SortedDictionary<string, string>(StringComparer.Ordinal);

		protected DeliveryProfileBase(string sName)
		{
			m_sName = sName == null ? "" : sName;
		}

		/// <summary>Name (key) of the profile.</summary>
		public virtual string Name { get { return m_sName; } set { m_sName = value == null ? "" : value; } }

		/// <summary>The settings of the delivery plugin (XML); "" when never configured.</summary>
		public virtual string SpecialSettingString
		{
			get { return getField("SpecialSettings", ""); }
			set { setField("SpecialSettings", value); }
		}

		/// <summary>Kind name written into the profile list.</summary>
		internal abstract string TypeName { get; }

		internal IDictionary<string, string> Fields { get { return m_fields; } }

		protected string getField(string sName, string sDefault)
		{
			string s;
			return m_fields.TryGetValue(sName, out s) ? s : sDefault;
		}

		protected void setField(string sName, string sValue)
		{
			m_fields[sName] = sValue == null ? "" : sValue;
		}

		protected int getIntField(string sName, int iDefault)
		{
			int i;
			return int.TryParse(getField(sName, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : iDefault;
		}

		protected bool getBoolField(string sName, bool bDefault)
		{
			string s = getField(sName, "");
			return s == "" ? bDefault : s == "True";
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>Base of the mail profiles.</summary>
	public abstract class EMailProfileBase : DeliveryProfileBase
	{
		protected EMailProfileBase(string sName) : base(sName) { }
	}

	/// <summary>Mail through the MAPI (or simple MAPI) client of the system.</summary>
	public class MAPIProfile : EMailProfileBase
	{
		public MAPIProfile(string sName, EMailProtocolTypeEnum protocol) : base(sName) { EMailProtocolType = protocol; }
		public MAPIProfile() : this("", EMailProtocolTypeEnum.MAPI) { }

		public EMailProtocolTypeEnum EMailProtocolType
		{
			get { return getField("Protocol", "MAPI") == "SMAPI" ? EMailProtocolTypeEnum.SMAPI : EMailProtocolTypeEnum.MAPI; }
			set { setField("Protocol", value.ToString()); }
		}

		internal override string TypeName { get { return "MAPI"; } }
	}

	/// <summary>Mail through an SMTP server (a setting; by default this machine).</summary>
	public class SMTPProfile : EMailProfileBase
	{
		public SMTPProfile(string sName) : base(sName) { }
		public SMTPProfile() : this("") { }

		internal override string TypeName { get { return "SMTP"; } }
	}

	/// <summary>Mail through Lotus Notes.</summary>
	public class LotusNotesProfile : EMailProfileBase
	{
		public LotusNotesProfile(string sName) : base(sName) { }
		public LotusNotesProfile() : this("") { }
		internal override string TypeName { get { return "LotusNotes"; } }
	}

	/// <summary>Mail through GroupWise.</summary>
	public class GroupWiseProfile : EMailProfileBase
	{
		public GroupWiseProfile(string sName) : base(sName) { }
		public GroupWiseProfile() : this("") { }
		internal override string TypeName { get { return "GroupWise"; } }
	}

	/// <summary>Delivery to an FTP server (a setting; by default this machine).</summary>
	public class FTPProfile : DeliveryProfileBase
	{
		public FTPProfile(string sName) : base(sName) { }
		public FTPProfile() : this("") { }

		internal override string TypeName { get { return "FTP"; } }
	}

	/// <summary>
	/// An author (user name) profile: file naming of new dictations, default dictation properties,
	/// encryption password and destination folder.
	/// </summary>
	public class AuthorProfile : DeliveryProfileBase
	{
		public AuthorProfile(string sAuthorName) : base(sAuthorName) { }
		public AuthorProfile() : this("") { }

		/// <summary>The author name (key of the profile).</summary>
		public string AuthorName { get { return Name; } set { Name = value; } }
		/// <summary>Prefix of new dictation file names; the author name when not set.</summary>
		public string FileNamePrefix { get { return getField("FileNamePrefix", AuthorName); } set { setField("FileNamePrefix", value); } }
		/// <summary>Number of digits of the file counter (default 3).</summary>
		public int FileCounterWidth { get { return getIntField("FileCounterWidth", 3); } set { setField("FileCounterWidth", value.ToString(CultureInfo.InvariantCulture)); } }
		/// <summary>Default dictation properties: base64 of the Unicode dictation XML.</summary>
		public string DefaultDictationProperties { get { return getField("DefaultDictationProperties", ""); } set { setField("DefaultDictationProperties", value); } }
		/// <summary>Encrypted password (FrmPwdDlg.EncryptionObject); null or "" when none.</summary>
		public string Password { get { return getField("Password", ""); } set { setField("Password", value); } }
		public bool UseDestinationFolder { get { return getBoolField("UseDestinationFolder", false); } set { setField("UseDestinationFolder", value ? "True" : "False"); } }
		public string DestinationFolder { get { return getField("DestinationFolder", ""); } set { setField("DestinationFolder", value); } }

		internal override string TypeName { get { return "Author"; } }
	}

	/// <summary>Profiles in order, reachable by position and by name (case-insensitive).</summary>
	public class ProfileCollection : IEnumerable
	{
		private readonly List<DeliveryProfileBase> m_list = new List<DeliveryProfileBase>();

		public int Count { get { return m_list.Count; } }
		public DeliveryProfileBase this[int i] { get { return m_list[i]; } }

		public DeliveryProfileBase this[string sName]
		{
			get
			{
				int i = indexOf(sName);
				return i < 0 ? null : m_list[i];
			}
		}

		public bool Exists(string sName) { return indexOf(sName) >= 0; }

		public int indexOf(string sName)
		{
			for (int i = 0; i < m_list.Count; i++)
				if (string.Compare(m_list[i].Name, sName, StringComparison.OrdinalIgnoreCase) == 0)
					return i;
			return -1;
		}

		public void Add(DeliveryProfileBase profile) { if (profile != null) m_list.Add(profile); }
		public void RemoveAt(int i) { m_list.RemoveAt(i); }
		public void Remove(DeliveryProfileBase profile) { m_list.Remove(profile); }
		public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
	}

	/// <summary>The stored form of a profile list: base64 of its UTF-8 XML.</summary>
	public static class XMLProfileListHelper
	{
		public static string toBase64(ProfileCollection coll)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("Profiles");
			doc.AppendChild(root);
			if (coll != null)
			{
				foreach (DeliveryProfileBase p in coll)
				{
					XmlElement el = doc.CreateElement("Profile");
					el.SetAttribute("Type", p.TypeName);
					el.SetAttribute("Name", p.Name);
					foreach (KeyValuePair<string, string> kv in p.Fields)
					{
						XmlElement f = doc.CreateElement("Field");
						f.SetAttribute("Name", kv.Key);
						f.InnerText = kv.Value;
						el.AppendChild(f);
					}
					root.AppendChild(el);
				}
			}
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(doc.OuterXml));
		}

		/// <summary>The profiles of a stored list; an empty collection for "" or unreadable text.</summary>
		public static ProfileCollection fromBase64(string sBase64)
		{
			ProfileCollection coll = new ProfileCollection();
			if (sBase64 == null || sBase64.Trim() == "")
				return coll;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(sBase64.Trim())));
				foreach (XmlElement el in doc.DocumentElement.SelectNodes("Profile"))
				{
					DeliveryProfileBase p = createProfile(el.GetAttribute("Type"), el.GetAttribute("Name"));
					if (p == null)
						continue;
					foreach (XmlElement f in el.SelectNodes("Field"))
						p.Fields[f.GetAttribute("Name")] = f.InnerText;
					coll.Add(p);
				}
			}
			catch (FormatException)
			{
			}
			catch (XmlException)
			{
			}
			return coll;
		}

		/// <summary>A new profile of the given kind ("Author", "MAPI", "SMTP", "LotusNotes", "GroupWise", "FTP").</summary>
		public static DeliveryProfileBase createProfile(string sType, string sName)
		{
			switch (sType)
			{
				case "Author": return new AuthorProfile(sName);
				case "MAPI": return new MAPIProfile(sName, EMailProtocolTypeEnum.MAPI);
				case "SMTP": return new SMTPProfile(sName);
				case "LotusNotes": return new LotusNotesProfile(sName);
				case "GroupWise": return new GroupWiseProfile(sName);
				case "FTP": return new FTPProfile(sName);
				default: return null;
			}
		}
	}
}
