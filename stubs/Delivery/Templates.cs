// Stand-in for the Delivery library's send templates, written from this program's calls. A template is
// one outbox item being prepared: its attachment folder (created by Delivery.PrepareSend*), the dictation,
// and the mail or FTP data. SubmitItem writes the item description (delivery.xml) into that folder.
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace Zentevik.GALNENIA.SpeechExec.Delivery
{
	/// <summary>
	/// Base of the send templates.
	/// </summary>
	public class TemplateClass
	{
		/// <summary>
		/// When the send dialog is shown.
		/// </summary>
		public enum enShowSendDialog
		{
			/// <summary>Only when data is missing (e.g. no recipient).</summary>
			SHOW_IF_NEEDED,
			/// <summary>Always.</summary>
			SHOW_ALWAYS,
			/// <summary>Never.</summary>
			SHOW_NEVER
		}

		internal TemplateClass(Delivery owner, string sPlugInId, enMsgTypes msgType, string sAttachmentPath)
		{
			m_owner				=	owner;
			m_sPlugInId			=	sPlugInId;
			m_msgType			=	msgType;
			m_sAttachmentPath	=	sAttachmentPath;
		}

		/// <summary>Folder of this item; everything in it is sent.</summary>
		public string AttachmentPath { get { return m_sAttachmentPath; } }

		/// <summary>File name of the dictation.</summary>
		public string DictationFile { get { return m_sDictationFile; } set { m_sDictationFile = value ?? ""; } }

		/// <summary>When the send dialog is shown.</summary>
		public enShowSendDialog ShowSendMsgDialog { get { return m_showSendDialog; } set { m_showSendDialog = value; } }

		/// <summary>Added to the title of the send dialog.</summary>
		public string SendDlgTitlePostfix { get { return m_sTitlePostfix; } set { m_sTitlePostfix = value ?? ""; } }

		/// <summary>Id of the dictation this item was made from.</summary>
		public string OriginalGUID { get { return m_sOriginalGUID; } set { m_sOriginalGUID = value ?? ""; } }

		internal string PlugInId { get { return m_sPlugInId; } }

		internal enMsgTypes MsgType { get { return m_msgType; } }

		/// <summary>
		/// Shows the send dialog if needed and gives the item's XML.
		/// </summary>
		/// <param name="owner">owner of the dialog (null: asked through Delivery.RequestWindowHandle)</param>
		/// <param name="xmlData">the item description</param>
		/// <param name="aborted">the user cancelled the dialog</param>
		public void ApplySettingsAndCreateXML(IWin32Window owner, ref string xmlData, ref bool aborted)
		{
			aborted		=	false;
			if (m_showSendDialog == enShowSendDialog.SHOW_ALWAYS
				|| (m_showSendDialog == enShowSendDialog.SHOW_IF_NEEDED && isDialogNeeded()))
			{
				if (owner == null)
				{
					owner	=	m_owner.requestOwnerWindow();
				}
				m_owner.raiseCustomWindowDisplayed();
				try
				{
					aborted		=	!showSendDialog(owner, "Send" + (m_sTitlePostfix == "" ? "" : " - " + m_sTitlePostfix));
				}
				finally
				{
					m_owner.raiseCustomWindowClosed();
				}
			}
			xmlData		=	createItemXml().OuterXml;
		}

		/// <summary>
		/// The item description written to delivery.xml.
		/// </summary>
		internal XmlDocument createItemXml()
		{
			XmlDocument	doc		=	new XmlDocument();
			XmlElement	root	=	doc.CreateElement(Delivery.ITEM_ROOT);
			doc.AppendChild(root);
			root.SetAttribute("PlugIn", m_sPlugInId);
			root.SetAttribute("Type", m_msgType.ToString());
			root.SetAttribute("Created", DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
			addElement(root, "DictationFile", m_sDictationFile);
			addElement(root, "OriginalGUID", m_sOriginalGUID);
			writeItemData(root);
			return doc;
		}

		/// <summary>Adds one text element.</summary>
		internal static void addElement(XmlElement parent, string sName, string sValue)
		{
			XmlElement	el	=	parent.OwnerDocument.CreateElement(sName);
			el.InnerText	=	sValue ?? "";
			parent.AppendChild(el);
		}

		/// <summary>Is data missing so that the dialog must be shown?</summary>
		internal virtual bool isDialogNeeded() { return false; }

		/// <summary>Shows the send dialog; false when cancelled.</summary>
		internal virtual bool showSendDialog(IWin32Window owner, string sTitle) { return true; }

		/// <summary>Writes the plug-in specific data.</summary>
		internal virtual void writeItemData(XmlElement root) { }

		private Delivery			m_owner;
		private string				m_sPlugInId;
		private enMsgTypes			m_msgType;
		private string				m_sAttachmentPath;
		private string				m_sDictationFile		=	"";
		private enShowSendDialog	m_showSendDialog		=	enShowSendDialog.SHOW_IF_NEEDED;
		private string				m_sTitlePostfix			=	"";
		private string				m_sOriginalGUID			=	"";
	}

	/// <summary>
	/// A mail (dictation or notification) to be sent.
	/// </summary>
	public class MailTemplateClass : TemplateClass
	{
		internal MailTemplateClass(Delivery owner, string sPlugInId, enMsgTypes msgType, string sAttachmentPath)
			: base(owner, sPlugInId, msgType, sAttachmentPath)
		{
		}

		/// <summary>Recipients.</summary>
		public string[] To
		{
			get { return DeliverySettingsXml.splitList(m_contents.To); }
			set { m_contents.To = value == null ? "" : string.Join("; ", value); }
		}

		/// <summary>Extra files the user attached in the send dialog (full paths).</summary>
		public string[] Attachments
		{
			get { return m_contents.Attachments.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries); }
		}

		/// <summary>Subject.</summary>
		public string Subject
		{
			get { return m_contents.Subject; }
			set { m_contents.Subject = value ?? ""; }
		}

		/// <summary>
		/// Applies mail contents given as XML.
		/// </summary>
		/// <param name="sXml">mail contents (To, Cc, Bcc, Subject, Body, Attachments)</param>
		/// <param name="bOnlyEmpty">only fields that are still empty are taken</param>
		public void ApplySettingsAsXML(string sXml, bool bOnlyEmpty)
		{
			DeliverySettingsXml.fromXml(m_contents, sXml, bOnlyEmpty);
		}

		internal override bool isDialogNeeded()
		{
			return To.Length == 0;
		}

		internal override bool showSendDialog(IWin32Window owner, string sTitle)
		{
			MailContents	edited	=	m_contents.clone();
			using (FrmStandInPropertyDialog dlg = new FrmStandInPropertyDialog(sTitle, edited))
			{
				dlg.ValidateOK	=	delegate()
				{
					if (DeliverySettingsXml.splitList(edited.To).Length == 0)
					{
						MessageBox.Show(dlg, "Enter at least one recipient.", dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
					return true;
				};
				if (dlg.ShowDialog(owner) != DialogResult.OK)
				{
					return false;
				}
			}
			m_contents	=	edited;
			return true;
		}

		internal override void writeItemData(XmlElement root)
		{
			addElement(root, "To", m_contents.To);
			addElement(root, "Cc", m_contents.Cc);
			addElement(root, "Bcc", m_contents.Bcc);
			addElement(root, "Subject", m_contents.Subject);
			addElement(root, "Body", m_contents.Body);
		}

		private MailContents	m_contents	=	new MailContents();
	}

	/// <summary>
	/// A dictation to be uploaded by FTP.
	/// </summary>
	public class FTP_Template : TemplateClass
	{
		internal FTP_Template(Delivery owner, string sPlugInId, string sAttachmentPath)
			: base(owner, sPlugInId, enMsgTypes.DICTATION, sAttachmentPath)
		{
		}

		/// <summary>FTP server.</summary>
		public string FTPServer { get { return m_target.FTPServer; } set { m_target.FTPServer = value ?? ""; } }

		/// <summary>Folder on the server.</summary>
		public string MainPath { get { return m_target.MainPath; } set { m_target.MainPath = value ?? ""; } }

		internal override bool isDialogNeeded()
		{
			return FTPServer.Trim() == "";
		}

		internal override bool showSendDialog(IWin32Window owner, string sTitle)
		{
			FtpTarget	edited	=	new FtpTarget();
			edited.FTPServer	=	FTPServer;
			edited.MainPath		=	MainPath;
			using (FrmStandInPropertyDialog dlg = new FrmStandInPropertyDialog(sTitle, edited))
			{
				if (dlg.ShowDialog(owner) != DialogResult.OK)
				{
					return false;
				}
			}
			m_target	=	edited;
			return true;
		}

		internal override void writeItemData(XmlElement root)
		{
			addElement(root, "FTPServer", FTPServer);
			addElement(root, "MainPath", MainPath);
		}

		/// <summary>Where the item goes.</summary>
		internal class FtpTarget
		{
			public string FTPServer { get; set; }
			public string MainPath { get; set; }
			internal FtpTarget() { FTPServer = ""; MainPath = ""; }
		}

		private FtpTarget	m_target	=	new FtpTarget();
	}
}
