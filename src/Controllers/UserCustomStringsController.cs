using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Xml;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// Keeps the user's own extra values for enumerated dictation properties (for example
	/// additional worktypes), listed per property ID. They are stored in the user setting
	/// Dict_CustomStringPropValues as Base64 of an XML text in UTF-16:
	/// &lt;CustomStrings&gt;&lt;Property ID="Worktype"&gt;&lt;String&gt;Letter&lt;/String&gt;&lt;/Property&gt;&lt;/CustomStrings&gt;
	/// </summary>
	internal sealed class UserCustomStringsController
	{
		#region Constants
		private const string XML_ROOT		= "CustomStrings";
		private const string XML_PROPERTY	= "Property";
		private const string XML_ID			= "ID";
		private const string XML_STRING		= "String";
		#endregion

		#region Private members
		private static readonly UserCustomStringsController m_I = new UserCustomStringsController();

		/// <summary>
		/// Property ID -> StringCollection of its custom values, in the order they were stored.
		/// </summary>
		private Hashtable m_hshStringsByPropertyID = new Hashtable();
		private bool m_bInitialized = false;
		#endregion

		private UserCustomStringsController()
		{
		}

		/// <summary>
		/// Instance
		/// </summary>
		internal static UserCustomStringsController I
		{
			get { return m_I; }
		}

		/// <summary>
		/// True once the values have been read from the settings (FromBase64).
		/// </summary>
		internal bool Initialized
		{
			get { return m_bInitialized; }
		}

		/// <summary>
		/// The custom values of one property; an empty array when it has none.
		/// </summary>
		internal string[] GetCustomStringsByPropertyID(string sPropertyID)
		{
			lock (m_hshStringsByPropertyID)
			{
				StringCollection coll = sPropertyID == null ? null : m_hshStringsByPropertyID[sPropertyID] as StringCollection;
				if (coll == null)
				{
					return new string[0];
				}
				string[] result = new string[coll.Count];
				coll.CopyTo(result, 0);
				return result;
			}
		}

		/// <summary>
		/// Replaces all values by the ones stored in the Base64 text. Throws when the text is not
		/// Base64 or not the expected XML.
		/// </summary>
		internal void FromBase64(string sBase64)
		{
			Trace.LogEnter("UserCustomStringsController", "FromBase64");

			Hashtable hshNew = new Hashtable();
			if (sBase64 != null && sBase64.Trim() != "")
			{
				string sXml = Encoding.Unicode.GetString(Convert.FromBase64String(sBase64.Trim()));
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(sXml);
				foreach (XmlNode propNode in doc.DocumentElement.SelectNodes(XML_PROPERTY))
				{
					XmlAttribute attrID = propNode.Attributes[XML_ID];
					if (attrID == null || attrID.Value == "")
					{
						continue;
					}
					StringCollection coll = new StringCollection();
					foreach (XmlNode strNode in propNode.SelectNodes(XML_STRING))
					{
						if (!coll.Contains(strNode.InnerText))
						{
							coll.Add(strNode.InnerText);
						}
					}
					hshNew[attrID.Value] = coll;
				}
			}

			lock (m_hshStringsByPropertyID)
			{
				m_hshStringsByPropertyID = hshNew;
				m_bInitialized = true;
			}
		}

		/// <summary>
		/// All values as the Base64 text that FromBase64 reads back.
		/// </summary>
		internal string ToBase64()
		{
			Trace.LogEnter("UserCustomStringsController", "ToBase64");

			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			using (XmlWriter writer = XmlWriter.Create(new StringWriter(sb), settings))
			{
				writer.WriteStartElement(XML_ROOT);
				lock (m_hshStringsByPropertyID)
				{
					foreach (DictionaryEntry entry in m_hshStringsByPropertyID)
					{
						writer.WriteStartElement(XML_PROPERTY);
						writer.WriteAttributeString(XML_ID, (string)entry.Key);
						foreach (string s in (StringCollection)entry.Value)
						{
							writer.WriteElementString(XML_STRING, s);
						}
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
			}
			return Convert.ToBase64String(Encoding.Unicode.GetBytes(sb.ToString()));
		}
	}
}
