// Part of the stand-in for the Delivery library, written from this program's calls: the plug-in settings
// and mail contents that travel as XML strings (profile SpecialSettingString, mail contents settings).
// Format: <Root><PropertyName>value</PropertyName>...</Root>; unknown elements are ignored.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Zentevik.GALNENIA.SpeechExec.Delivery
{
	/// <summary>
	/// Settings of the SMTP mail plug-in ("PlugInPOPSMTP").
	/// </summary>
	internal class SmtpPlugInSettings
	{
		// Not "Server": Mono's property grid drops a category named like one of its properties.
		[Category("Mail server")] public string Server { get; set; }
		[Category("Mail server")] public int Port { get; set; }
		[Category("Mail server")] public bool UseSsl { get; set; }
		[Category("Mail server")] public string UserName { get; set; }
		[Category("Mail server"), PasswordPropertyText(true)] public string Password { get; set; }
		[Category("Sender")] public string SenderAddress { get; set; }
		[Category("Sender")] public string SenderName { get; set; }

		internal SmtpPlugInSettings()
		{
			Server = ""; Port = 25; UserName = ""; Password = ""; SenderAddress = ""; SenderName = "";
		}
	}

	/// <summary>
	/// Settings of the FTP plug-in ("PlugInFTP").
	/// </summary>
	internal class FtpPlugInSettings
	{
		[Category("Server")] public string FTPServer { get; set; }
		[Category("Server")] public int Port { get; set; }
		[Category("Server")] public bool PassiveMode { get; set; }
		[Category("Server")] public string UserName { get; set; }
		[Category("Server"), PasswordPropertyText(true)] public string Password { get; set; }
		[Category("Target")] public string MainPath { get; set; }

		internal FtpPlugInSettings()
		{
			FTPServer = ""; Port = 21; PassiveMode = true; UserName = ""; Password = ""; MainPath = "";
		}
	}

	/// <summary>
	/// Contents of a mail: recipients, subject, text and extra attachments (full paths, ';'-separated).
	/// </summary>
	internal class MailContents
	{
		public string To { get; set; }
		public string Cc { get; set; }
		public string Bcc { get; set; }
		public string Subject { get; set; }
		public string Body { get; set; }
		public string Attachments { get; set; }

		internal MailContents()
		{
			To = ""; Cc = ""; Bcc = ""; Subject = ""; Body = ""; Attachments = "";
		}

		internal MailContents clone()
		{
			return (MailContents)MemberwiseClone();
		}
	}

	/// <summary>
	/// Converts the settings objects to and from their XML strings.
	/// </summary>
	internal static class DeliverySettingsXml
	{
		/// <summary>
		/// The object's public properties as XML.
		/// </summary>
		internal static string toXml(object settings, string sRootName)
		{
			XmlDocument	doc		=	new XmlDocument();
			XmlElement	root	=	doc.CreateElement(sRootName);
			doc.AppendChild(root);
			foreach (PropertyInfo pi in settings.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				XmlElement	el	=	doc.CreateElement(pi.Name);
				el.InnerText	=	TypeDescriptor.GetConverter(pi.PropertyType).ConvertToInvariantString(pi.GetValue(settings, null)) ?? "";
				root.AppendChild(el);
			}
			return doc.OuterXml;
		}

		/// <summary>
		/// Sets the properties found in the XML; an empty string changes nothing.
		/// </summary>
		/// <param name="bOnlyEmpty">only properties that are still empty are set</param>
		internal static void fromXml(object settings, string sXml, bool bOnlyEmpty)
		{
			if (sXml == null || sXml.Trim() == "")
			{
				return;
			}
			XmlDocument	doc		=	new XmlDocument();
			try
			{
				doc.LoadXml(sXml);
			}
			catch (XmlException e)
			{
				throw new ExBaseDeliveryException("The delivery settings are not valid XML: " + e.Message, e);
			}
			foreach (PropertyInfo pi in settings.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				XmlNode	node	=	doc.DocumentElement.SelectSingleNode(pi.Name);
				if (node == null)
				{
					continue;
				}
				if (bOnlyEmpty && !string.IsNullOrEmpty(Convert.ToString(pi.GetValue(settings, null), CultureInfo.InvariantCulture)))
				{
					continue;
				}
				try
				{
					pi.SetValue(settings, TypeDescriptor.GetConverter(pi.PropertyType).ConvertFromInvariantString(node.InnerText), null);
				}
				catch (Exception e)
				{
					throw new ExBaseDeliveryException("Invalid delivery setting " + pi.Name + ": " + e.Message, e);
				}
			}
		}

		/// <summary>
		/// Splits a list of addresses or files separated by ';' or ','.
		/// </summary>
		internal static string[] splitList(string sList)
		{
			if (string.IsNullOrEmpty(sList))
			{
				return new string[0];
			}
			System.Collections.Generic.List<string>	list	=	new System.Collections.Generic.List<string>();
			foreach (string s in sList.Split(';', ','))
			{
				if (s.Trim() != "")
				{
					list.Add(s.Trim());
				}
			}
			return list.ToArray();
		}
	}
}
