using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	/// <summary>
	/// Edits the preset contents of the e-mails a mail delivery profile sends: recipients, copy
	/// recipients, subject and body, kept as XML with the elements To, Cc, Subject and Body under
	/// one root (other elements of the XML are kept). Also edits whether the mail dialog is
	/// always shown before sending; with quick send the default mail program shows it anyway.
	/// </summary>
	internal class FrmEmailContentsConfig : FrmBase
	{
		private const string XML_ROOT		= "MailContents";
		private static readonly string[] XML_FIELDS = new string[] { "To", "Cc", "Subject", "Body" };

		private Label		m_lblProfile;
		private Label[]		m_arrLabels		= new Label[XML_FIELDS.Length];
		private TextBox[]	m_arrTextBoxes	= new TextBox[XML_FIELDS.Length];
		private CheckBox	m_chkAlwaysDisplayMailDialog;
		private Button		m_btnOK;
		private Button		m_btnCancel;

		private string		m_sActiveMailProfileName		= "";
		private string		m_sActiveMailProfilePluginID	= "";
		private string		m_sMailContentsXML				= "";

		internal FrmEmailContentsConfig()
		{
			Trace.LogEnter("FrmEmailContentsConfig", "FrmEmailContentsConfig");
			InitializeComponent();
			this.Text = ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_DELIVERY_GENERIC);
		}

		private void InitializeComponent()
		{
			this.m_lblProfile					= new Label();
			this.m_chkAlwaysDisplayMailDialog	= new CheckBox();
			this.m_btnOK						= new Button();
			this.m_btnCancel					= new Button();
			this.SuspendLayout();

			this.m_lblProfile.Location	= new Point(12, 12);
			this.m_lblProfile.Size		= new Size(456, 20);
			this.Controls.Add(this.m_lblProfile);

			int iTop = 40;
			for (int i = 0; i < XML_FIELDS.Length; i++)
			{
				bool bBody = XML_FIELDS[i] == "Body";
				m_arrLabels[i]				= new Label();
				m_arrLabels[i].Location		= new Point(12, iTop + 3);
				m_arrLabels[i].Size			= new Size(70, 20);
				m_arrLabels[i].Text			= XML_FIELDS[i] + ":";
				m_arrTextBoxes[i]			= new TextBox();
				m_arrTextBoxes[i].Location	= new Point(88, iTop);
				m_arrTextBoxes[i].Multiline	= bBody;
				m_arrTextBoxes[i].AcceptsReturn	= bBody;
				m_arrTextBoxes[i].ScrollBars	= bBody ? ScrollBars.Vertical : ScrollBars.None;
				m_arrTextBoxes[i].Size		= new Size(380, bBody ? 120 : 20);
				this.Controls.Add(m_arrLabels[i]);
				this.Controls.Add(m_arrTextBoxes[i]);
				iTop += bBody ? 128 : 28;
			}

			this.m_chkAlwaysDisplayMailDialog.Location	= new Point(88, iTop);
			this.m_chkAlwaysDisplayMailDialog.Size		= new Size(380, 20);
			this.m_chkAlwaysDisplayMailDialog.Text		= "Always show the mail dialog before sending";
			iTop += 32;

			DialogLayoutHelper.setButton(this.m_btnOK, "OK", DialogResult.OK, 312, iTop);
			this.m_btnOK.Click				+= new EventHandler(this.m_btnOK_Click);

			DialogLayoutHelper.setButton(this.m_btnCancel, "Cancel", DialogResult.Cancel, 393, iTop);

			this.CancelButton				= this.m_btnCancel;
			DialogLayoutHelper.setFixedDialogFrame(this, 480, iTop + 35);
			this.Controls.Add(this.m_chkAlwaysDisplayMailDialog);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.ResumeLayout(false);
		}

		#region Properties
		/// <summary>
		/// Name of the mail profile the contents are for; shown at the top.
		/// </summary>
		internal string ActiveMailProfileName
		{
			get { return m_sActiveMailProfileName; }
			set
			{
				m_sActiveMailProfileName = value == null ? "" : value;
				m_lblProfile.Text = m_sActiveMailProfileName;
			}
		}

		/// <summary>
		/// ID of the delivery plug-in of that profile.
		/// </summary>
		internal string ActiveMailProfilePluginID
		{
			get { return m_sActiveMailProfilePluginID; }
			set { m_sActiveMailProfilePluginID = value == null ? "" : value; }
		}

		/// <summary>
		/// The contents as XML. Setting it fills the fields; after OK it holds the edited values.
		/// </summary>
		internal string MailContentsXML
		{
			get { return m_sMailContentsXML; }
			set
			{
				m_sMailContentsXML = value == null ? "" : value;
				XmlDocument doc = loadContents(m_sMailContentsXML);
				for (int i = 0; i < XML_FIELDS.Length; i++)
				{
					XmlNode node = doc.DocumentElement.SelectSingleNode(XML_FIELDS[i]);
					m_arrTextBoxes[i].Text = node == null ? "" : node.InnerText;
				}
			}
		}

		internal bool AlwaysDisplayMailDialog
		{
			get { return m_chkAlwaysDisplayMailDialog.Checked; }
			set { m_chkAlwaysDisplayMailDialog.Checked = value; }
		}

		/// <summary>
		/// With quick send the default mail program always shows its own dialog, so the option
		/// is not offered.
		/// </summary>
		internal bool QuickSend
		{
			set { m_chkAlwaysDisplayMailDialog.Enabled = !value; }
		}
		#endregion

		private void m_btnOK_Click(object sender, EventArgs e)
		{
			XmlDocument doc = loadContents(m_sMailContentsXML);
			for (int i = 0; i < XML_FIELDS.Length; i++)
			{
				XmlNode node = doc.DocumentElement.SelectSingleNode(XML_FIELDS[i]);
				if (node == null)
				{
					node = doc.DocumentElement.AppendChild(doc.CreateElement(XML_FIELDS[i]));
				}
				node.InnerText = m_arrTextBoxes[i].Text;
			}
			m_sMailContentsXML = doc.OuterXml;
		}

		/// <summary>
		/// The stored XML, or an empty one when there is none or it cannot be read.
		/// </summary>
		private static XmlDocument loadContents(string sXml)
		{
			XmlDocument doc = new XmlDocument();
			if (sXml != null && sXml.Trim() != "")
			{
				try
				{
					doc.LoadXml(sXml);
					return doc;
				}
				catch (XmlException ex)
				{
					Trace.LogError("Invalid mail contents XML: " + ex.Message);
					doc = new XmlDocument();
				}
			}
			doc.AppendChild(doc.CreateElement(XML_ROOT));
			return doc;
		}
	}
}
