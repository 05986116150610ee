// Stand-in for the Delivery library's main class, written from this program's calls.
// It keeps the outbox queue as the program expects: every queued item is a folder in the outbox
// (its attachment folder) holding the files to send and delivery.xml (plug-in, recipients, subject,
// text or FTP target). Sending really sends: e-mail through System.Net.Mail.SmtpClient to the SMTP server
// of the applied mail plug-in settings, FTP through FtpWebRequest; a sent item's folder moves to the sent
// items folder and its dictations get the "Delivery" property. MAPI/Simple MAPI/GroupWise/Notes clients and
// dial-up connections are plain stand-ins that report "not available". Plug-in settings last applied are
// remembered in DeliveryPlugIns.xml beside the local preferences file, shared by all Delivery objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Delivery
{
	/// <summary>
	/// Queues dictations and notifications and sends them by e-mail or FTP.
	/// </summary>
	public class Delivery
	{
		#region Constants

		internal const string	PLUGIN_SMAPI			=	"PlugInSMAPI";
		internal const string	PLUGIN_MAPI				=	"PlugInMAPI";
		internal const string	PLUGIN_SMTP				=	"PlugInPOPSMTP";
		internal const string	PLUGIN_FTP				=	"PlugInFTP";
		internal const string	PLUGIN_GROUPWISE		=	"PlugInGroupwise";
		internal const string	PLUGIN_NOTES			=	"PlugInNotes";

		internal const string	ITEM_ROOT				=	"DeliveryItem";
		private const string	ITEM_FILE				=	"delivery.xml";
		private const string	TEMP_FOLDER				=	"SpeechExecDelivery";
		private const string	PLUGIN_SETTINGS_FILE	=	"DeliveryPlugIns.xml";
		private const string	NOTIFICATION_PREFIX		=	"__SpeechExecNotification__";
		private const string	NOTIFICATION_POSTFIX	=	"__End_SpeechExecNotification__";
		private const string	DELIVERY_PROPERTY_ID	=	"Delivery";

		#endregion

		#region Events

		/// <summary>Progress of SendEmailsNow/SendFtpNow; Cancel stops the pass.</summary>
		public event DeliveryProgressDelegate			DeliveryProgressEvent;
		/// <summary>Asks for the owner window of a dialog.</summary>
		public event RequestWindowHandleEventHandler	RequestWindowHandle;
		/// <summary>A dialog of the delivery was opened.</summary>
		public event EventHandler						DeliveryCustomWindowDisplayed;
		/// <summary>A dialog of the delivery was closed.</summary>
		public event EventHandler						DeliveryCustomWindowClosed;

		#endregion

		#region Setup

		/// <summary>
		/// Creates the delivery with its plug-ins.
		/// </summary>
		public Delivery()
		{
			addPlugIn(new UnavailablePlugIn(PLUGIN_SMAPI, "Simple MAPI"));
			addPlugIn(new UnavailablePlugIn(PLUGIN_MAPI, "Extended MAPI"));
			addPlugIn(new SmtpPlugIn());
			addPlugIn(new FtpPlugInEntry());
			addPlugIn(new UnavailablePlugIn(PLUGIN_GROUPWISE, "Novell GroupWise"));
			addPlugIn(new UnavailablePlugIn(PLUGIN_NOTES, "Lotus Notes"));
		}

		/// <summary>
		/// Deletes the delivery's temporary folder.
		/// </summary>
		public static void DeleteTempDirectories()
		{
			string	sTemp	=	TempFolder;
			if (Directory.Exists(sTemp))
			{
				Directory.Delete(sTemp, true);
			}
		}

		/// <summary>
		/// Sets the folders and loads the remembered plug-in settings.
		/// </summary>
		/// <param name="dpc">dictation properties (may be null); used to record the "Delivery" property</param>
		/// <param name="sInbox">inbox folder</param>
		/// <param name="sOutbox">outbox folder (queued items)</param>
		/// <param name="sSentItems">sent items folder</param>
		/// <param name="sReceivingDir">folder for received items</param>
		/// <param name="sLocalPrefsFile">local preferences file; the plug-in settings are kept beside it</param>
		public void Initialize(IDictationPropertyControl dpc, string sInbox, string sOutbox, string sSentItems, string sReceivingDir, string sLocalPrefsFile)
		{
			m_dpc				=	dpc;
			m_sInbox			=	sInbox ?? "";
			m_sOutbox			=	sOutbox ?? "";
			m_sSentItems		=	sSentItems ?? "";
			m_sReceivingDir		=	sReceivingDir ?? "";
			m_sPlugInSettingsFile	=	string.IsNullOrEmpty(sLocalPrefsFile) ? "" : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(sLocalPrefsFile)), PLUGIN_SETTINGS_FILE);
			loadPlugInSettings();
		}

		#endregion

		#region Plug-ins and configuration

		/// <summary>
		/// Checks every plug-in.
		/// </summary>
		/// <param name="errorDescByPluginId">plug-in id → short result</param>
		/// <param name="traceByPluginId">plug-in id → details</param>
		/// <returns>true when at least one plug-in works</returns>
		public bool TestPlugins(Hashtable errorDescByPluginId, Hashtable traceByPluginId)
		{
			// The settings may have been applied through another Delivery object since Initialize.
			loadPlugInSettings();
			bool	bAnyWorking	=	false;
			foreach (DeliveryPlugInBase plugIn in m_plugIns.Values)
			{
				string	sTrace;
				string	sError	=	plugIn.test(out sTrace);
				if (sError == null)
				{
					bAnyWorking	=	true;
					sError		=	"OK";
				}
				errorDescByPluginId[plugIn.Id]	=	sError;
				traceByPluginId[plugIn.Id]		=	sTrace;
			}
			return bAnyWorking;
		}

		/// <summary>
		/// Applies settings to a plug-in and remembers them.
		/// </summary>
		public void ApplyXMLSettingsString(string sPlugInId, string sXml)
		{
			DeliveryPlugInBase	plugIn	=	getPlugInEntry(sPlugInId);
			// Reload first, so the other plug-ins' settings applied elsewhere are saved unchanged.
			loadPlugInSettings();
			plugIn.applyXml(sXml);
			m_appliedIds[plugIn.Id]		=	true;
			savePlugInSettings();
		}

		/// <summary>
		/// Settings of a plug-in; "" while none were applied.
		/// </summary>
		public void FetchXMLSettingsString(string sPlugInId, out string sXml)
		{
			DeliveryPlugInBase	plugIn	=	getPlugInEntry(sPlugInId);
			sXml	=	m_appliedIds.ContainsKey(plugIn.Id) ? plugIn.fetchXml() : "";
		}

		/// <summary>
		/// The plug-in object (FTPPlugIn for "PlugInFTP").
		/// </summary>
		public object GetPlugIn(string sPlugInId)
		{
			DeliveryPlugInBase	plugIn	=	getPlugInEntry(sPlugInId);
			FtpPlugInEntry		ftp		=	plugIn as FtpPlugInEntry;
			return ftp != null ? (object)ftp.PlugIn : plugIn;
		}

		/// <summary>
		/// Dial-up connections of the system: none (dial-up is not available).
		/// </summary>
		public string[] GetAvailableDialUpConnections()
		{
			return new string[0];
		}

		#endregion

		#region Dialogs

		/// <summary>
		/// Edits the settings of a plug-in.
		/// </summary>
		public void DisplayConfigurationDialog(IWin32Window owner, string sPlugInId, bool bApplySettings, ref string sXml, out bool bCanceled)
		{
			DeliveryPlugInBase	plugIn		=	getPlugInEntry(sPlugInId);
			if (!plugIn.Available)
			{
				throw new ExBaseDeliveryException(plugIn.NotAvailableMessage);
			}
			object		settings;
			if (plugIn is SmtpPlugIn)
			{
				settings	=	new SmtpPlugInSettings();
			}
			else
			{
				settings	=	new FtpPlugInSettings();
			}
			DeliverySettingsXml.fromXml(settings, sXml, false);
			bCanceled	=	!showDialog(owner, plugIn.DisplayName + " Settings", settings);
			if (!bCanceled)
			{
				sXml	=	DeliverySettingsXml.toXml(settings, plugIn.SettingsRoot);
				if (bApplySettings)
				{
					ApplyXMLSettingsString(sPlugInId, sXml);
				}
			}
		}

		/// <summary>
		/// Edits preset mail contents (recipients, subject, text) for a plug-in.
		/// </summary>
		public void DisplayPreconfigureSendDialog(IWin32Window owner, string sPlugInId, ref string sXml, out bool bCanceled)
		{
			DeliveryPlugInBase	plugIn	=	getPlugInEntry(sPlugInId);
			if (!plugIn.Available)
			{
				throw new ExBaseDeliveryException(plugIn.NotAvailableMessage);
			}
			editMailContents(owner, "E-mail Contents - " + plugIn.DisplayName, ref sXml, out bCanceled);
		}

		/// <summary>
		/// Edits preset mail contents for quick send (the default mail program).
		/// </summary>
		public void DisplayPreconfigureSendDialogForQuickSend(IWin32Window owner, ref string sXml, out bool bCanceled)
		{
			editMailContents(owner, "E-mail Contents - Default Mail Program", ref sXml, out bCanceled);
		}

		/// <summary>
		/// Shows the delivery information of a dictation.
		/// </summary>
		public void DisplayDeliveryItem(Form owner, string sDictFile, string sDeliveryInfo)
		{
			string	sText	=	Path.GetFileName(sDictFile ?? "") + "\r\n\r\n"
								+	(string.IsNullOrEmpty(sDeliveryInfo) ? "No delivery information." : sDeliveryInfo);
			raiseCustomWindowDisplayed();
			try
			{
				MessageBox.Show(owner, sText, "Delivery Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				raiseCustomWindowClosed();
			}
		}

		#endregion

		#region Queueing

		/// <summary>
		/// Opens the default mail program with a new mail (mailto:). Attachments cannot travel in a mailto
		/// link, so their paths are listed in the text.
		/// </summary>
		/// <returns>true when the mail program was started</returns>
		public bool QuickSend(string[] arrFiles, string sMailXml, string sSubject, enMsgTypes msgType)
		{
			return QuickSend(arrFiles, sMailXml, sSubject, msgType, null);
		}

		/// <summary>
		/// Opens the default mail program with a new mail to the recipients (mailto:).
		/// </summary>
		/// <returns>true when the mail program was started</returns>
		public bool QuickSend(string[] arrFiles, string sMailXml, string sSubject, enMsgTypes msgType, string[] arrRecipients)
		{
			MailContents	contents	=	new MailContents();
			DeliverySettingsXml.fromXml(contents, sMailXml, false);
			string[]		arrTo		=	(arrRecipients != null && arrRecipients.Length > 0) ? arrRecipients : DeliverySettingsXml.splitList(contents.To);
			StringBuilder	sbBody		=	new StringBuilder(contents.Body);
			if (arrFiles != null && arrFiles.Length > 0)
			{
				sbBody.Append("\r\n\r\n").Append(msgType == enMsgTypes.NOTIFICATION ? "Notification:" : "Dictation files:");
				foreach (string sFile in arrFiles)
				{
					sbBody.Append("\r\n").Append(sFile);
				}
			}
			StringBuilder	sbUri		=	new StringBuilder("mailto:");
			sbUri.Append(string.Join(",", Array.ConvertAll(arrTo, delegate(string s) { return Uri.EscapeDataString(s); })));
			sbUri.Append("?subject=").Append(Uri.EscapeDataString(string.IsNullOrEmpty(sSubject) ? contents.Subject : sSubject));
			if (contents.Cc != "")
			{
				sbUri.Append("&cc=").Append(Uri.EscapeDataString(contents.Cc));
			}
			sbUri.Append("&body=").Append(Uri.EscapeDataString(sbBody.ToString()));
			try
			{
				ProcessStartInfo	psi		=	new ProcessStartInfo(sbUri.ToString());
				psi.UseShellExecute			=	true;
				Process.Start(psi);
				return true;
			}
			catch (Exception)
			{
				// No default mail program is registered.
				return false;
			}
		}

		/// <summary>
		/// Creates the template and attachment folder of a dictation to be sent.
		/// </summary>
		public void PrepareSendDictation(string sPlugInId, out TemplateClass template, out string sOriginalGuid)
		{
			DeliveryPlugInBase	plugIn	=	getPlugInEntry(sPlugInId);
			string				sGuid	=	Guid.NewGuid().ToString("N");
			// lower case: the program keeps lower-cased paths (file names ignore case on Windows)
			string				sFolder	=	createItemFolder("dlv_" + sGuid);
			sOriginalGuid		=	sGuid;
			if (plugIn is FtpPlugInEntry)
			{
				template		=	new FTP_Template(this, plugIn.Id, sFolder);
			}
			else
			{
				template		=	new MailTemplateClass(this, plugIn.Id, enMsgTypes.DICTATION, sFolder);
			}
		}

		/// <summary>
		/// Creates the mail template and attachment folder of a notification.
		/// </summary>
		public void PrepareSendNotification(string sPlugInId, string sDictFileName, out TemplateClass template)
		{
			DeliveryPlugInBase	plugIn	=	getPlugInEntry(sPlugInId);
			template	=	null;
			if (plugIn is FtpPlugInEntry)
			{
				return;
			}
			string	sFolder	=	createItemFolder(NOTIFICATION_PREFIX + Guid.NewGuid().ToString("N") + NOTIFICATION_POSTFIX);
			MailTemplateClass	mail	=	new MailTemplateClass(this, plugIn.Id, enMsgTypes.NOTIFICATION, sFolder);
			mail.DictationFile			=	sDictFileName;
			template					=	mail;
		}

		/// <summary>
		/// Puts the prepared item into the outbox queue.
		/// </summary>
		public void SubmitItem(TemplateClass template)
		{
			if (template == null || !Directory.Exists(template.AttachmentPath))
			{
				throw new ExBaseDeliveryException("The delivery item has no attachment folder.");
			}
			XmlDocument	doc		=	template.createItemXml();
			doc.Save(Path.Combine(template.AttachmentPath, ITEM_FILE));
			XmlElement	item	=	doc.DocumentElement;
			string		sInfo;
			if (item.GetAttribute("PlugIn") == PLUGIN_FTP)
			{
				string	sServer, sMainPath;
				getFtpTarget(item, out sServer, out sMainPath);
				sInfo	=	string.Format(CultureInfo.CurrentCulture, "Queued for upload by FTP to {0}/{1} since {2}.", sServer.TrimEnd('/'), sMainPath.Trim('/'), DateTime.Now);
			}
			else
			{
				sInfo	=	string.Format(CultureInfo.CurrentCulture, "Queued for e-mail to {0} since {1}.", string.Join("; ", DeliverySettingsXml.splitList(itemText(item, "To"))), DateTime.Now);
			}
			recordDeliveryProperty(template.AttachmentPath, sInfo);
		}

		#endregion

		#region Sending

		/// <summary>
		/// Sends every queued e-mail of the outbox.
		/// </summary>
		public void SendEmailsNow(out bool bErrorsExist, out DeliveryFailInfo[] arrFails)
		{
			arrFails		=	sendQueued(false);
			bErrorsExist	=	arrFails.Length > 0;
		}

		/// <summary>
		/// Uploads every queued FTP item of the outbox.
		/// </summary>
		public void SendFtpNow(out bool bErrorsExist, out DeliveryFailInfo[] arrFails)
		{
			arrFails		=	sendQueued(true);
			bErrorsExist	=	arrFails.Length > 0;
		}

		/// <summary>Use a dial-up connection for sending.</summary>
		public bool UseDialUpConnection { get { return m_bUseDialUp; } set { m_bUseDialUp = value; } }

		/// <summary>Dial-up profile to use.</summary>
		public string DialUpProfile { set { m_sDialUpProfile = value ?? ""; } }

		/// <summary>Ask before dialing.</summary>
		public bool WarnBeforeSwitchingToDialUpConnection { set { m_bWarnBeforeDialUp = value; } }

		/// <summary>Hang up after sending.</summary>
		public bool HangUpAfterTransmissionHasBeenFinished { set { m_bHangUp = value; } }

		/// <summary>
		/// Dials the connection if dial-up is used; dial-up is not available, so that fails.
		/// </summary>
		public void PrepareDialUpConnectionIfNecessary()
		{
			if (m_bUseDialUp)
			{
				throw new ExBaseDeliveryException("Dial-up connections are not available on this system (profile \"" + m_sDialUpProfile + "\").");
			}
		}

		/// <summary>
		/// Hangs up a dialed connection; none is ever dialed.
		/// </summary>
		public void CloseDialUpConnectionIfNecessary()
		{
		}

		/// <summary>
		/// Sends the outbox items of one kind (e-mail or FTP).
		/// </summary>
		private DeliveryFailInfo[] sendQueued(bool bFtp)
		{
			List<DeliveryFailInfo>	listFails	=	new List<DeliveryFailInfo>();
			List<string>			listItems	=	new List<string>();
			if (m_sOutbox != "" && Directory.Exists(m_sOutbox))
			{
				foreach (string sDir in Directory.GetDirectories(m_sOutbox))
				{
					string	sItemFile	=	Path.Combine(sDir, ITEM_FILE);
					if (!File.Exists(sItemFile))
					{
						continue;
					}
					XmlDocument	doc		=	new XmlDocument();
					try
					{
						doc.Load(sItemFile);
					}
					catch (Exception e)
					{
						listFails.Add(new DeliveryFailInfo(DeliveryFailInfoType.UNKNOWN, Path.GetFileName(sDir), "Unreadable outbox item: " + e.Message));
						continue;
					}
					if ((doc.DocumentElement.GetAttribute("PlugIn") == PLUGIN_FTP) == bFtp)
					{
						listItems.Add(sDir);
					}
				}
			}
			listItems.Sort(delegate(string a, string b) { return Directory.GetCreationTime(a).CompareTo(Directory.GetCreationTime(b)); });

			for (int i = 0; i < listItems.Count; i++)
			{
				if (raiseProgress(i * 100 / listItems.Count))
				{
					break;
				}
				string		sDir		=	listItems[i];
				XmlDocument	doc			=	new XmlDocument();
				doc.Load(Path.Combine(sDir, ITEM_FILE));
				XmlElement	item		=	doc.DocumentElement;
				string		sName		=	itemText(item, "DictationFile");
				if (sName == "")
				{
					sName	=	Path.GetFileName(sDir);
				}
				try
				{
					string	sInfo	=	bFtp ? sendFtpItem(sDir, item) : sendMailItem(sDir, item);
					moveToSentItems(sDir, doc, sInfo);
				}
				catch (Exception e)
				{
					string	sMessage	=	e.Message;
					for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
					{
						sMessage		+=	" " + inner.Message;
					}
					listFails.Add(new DeliveryFailInfo(bFtp ? DeliveryFailInfoType.FTP : DeliveryFailInfoType.SIMPLE_MESSAGING, sName, sMessage));
				}
			}
			raiseProgress(100);
			return listFails.ToArray();
		}

		/// <summary>
		/// Sends one mail item; returns the delivery information.
		/// </summary>
		private string sendMailItem(string sDir, XmlElement item)
		{
			DeliveryPlugInBase	plugIn	=	getPlugInEntry(item.GetAttribute("PlugIn"));
			SmtpPlugIn			smtp	=	plugIn as SmtpPlugIn;
			if (smtp == null)
			{
				throw new ExBaseDeliveryException(plugIn.NotAvailableMessage);
			}
			SmtpPlugInSettings	settings	=	smtp.SmtpSettings;
			if (settings.Server.Trim() == "" || settings.SenderAddress.Trim() == "")
			{
				throw new ExBaseDeliveryException("The SMTP server and the sender address must be set in the e-mail profile.");
			}
			string[]	arrTo	=	DeliverySettingsXml.splitList(itemText(item, "To"));
			if (arrTo.Length == 0)
			{
				throw new ExBaseDeliveryException("The e-mail has no recipient.");
			}
			using (MailMessage msg = new MailMessage())
			{
				msg.From		=	new MailAddress(settings.SenderAddress.Trim(), settings.SenderName);
				foreach (string s in arrTo) msg.To.Add(s);
				foreach (string s in DeliverySettingsXml.splitList(itemText(item, "Cc"))) msg.CC.Add(s);
				foreach (string s in DeliverySettingsXml.splitList(itemText(item, "Bcc"))) msg.Bcc.Add(s);
				msg.Subject		=	itemText(item, "Subject");
				msg.Body		=	itemText(item, "Body");
				foreach (string sFile in getItemFiles(sDir))
				{
					msg.Attachments.Add(new Attachment(sFile));
				}
				using (SmtpClient client = new SmtpClient(settings.Server.Trim(), settings.Port))
				{
					client.EnableSsl		=	settings.UseSsl;
					client.DeliveryMethod	=	SmtpDeliveryMethod.Network;
					client.Timeout			=	60000;
					if (settings.UserName.Trim() != "")
					{
						client.Credentials	=	new System.Net.NetworkCredential(settings.UserName, settings.Password);
					}
					try
					{
						client.Send(msg);
					}
					finally
					{
						// Mono's MailMessage.Dispose leaves the attachment files open; the property
						// files could not be written afterwards.
						foreach (Attachment att in msg.Attachments) att.Dispose();
					}
				}
			}
			return string.Format(CultureInfo.CurrentCulture, "Sent by e-mail ({0}) to {1} on {2}.", settings.Server, string.Join("; ", arrTo), DateTime.Now);
		}

		/// <summary>
		/// Uploads one FTP item; returns the delivery information.
		/// </summary>
		private string sendFtpItem(string sDir, XmlElement item)
		{
			FtpPlugInEntry	entry		=	(FtpPlugInEntry)getPlugInEntry(PLUGIN_FTP);
			string			sServer, sMainPath;
			getFtpTarget(item, out sServer, out sMainPath);
			if (sServer.Trim() == "")
			{
				throw new ExBaseDeliveryException("No FTP server is set in the FTP profile.");
			}
			string[]	arrFiles	=	getItemFiles(sDir);
			for (int i = 0; i < arrFiles.Length; i++)
			{
				entry.PlugIn.upload(sServer, sMainPath, arrFiles[i]);
			}
			return string.Format(CultureInfo.CurrentCulture, "Uploaded by FTP to {0}/{1} on {2}.", sServer.TrimEnd('/'), sMainPath.Trim('/'), DateTime.Now);
		}

		/// <summary>
		/// The FTP server and path of an item; an item without a server goes to the FTP profile's.
		/// </summary>
		private void getFtpTarget(XmlElement item, out string sServer, out string sMainPath)
		{
			FtpPlugInEntry	entry	=	(FtpPlugInEntry)getPlugInEntry(PLUGIN_FTP);
			sServer		=	itemText(item, "FTPServer");
			sMainPath	=	itemText(item, "MainPath");
			if (sServer.Trim() == "")
			{
				sServer		=	entry.PlugIn.FTPServer ?? "";
				sMainPath	=	entry.PlugIn.MainPath;
			}
			sMainPath	=	sMainPath ?? "";
		}

		/// <summary>
		/// Moves a sent item to the sent items folder and records the delivery information.
		/// </summary>
		private void moveToSentItems(string sDir, XmlDocument doc, string sInfo)
		{
			TemplateClass.addElement(doc.DocumentElement, "Sent", sInfo);
			doc.Save(Path.Combine(sDir, ITEM_FILE));
			string	sTarget	=	sDir;
			if (m_sSentItems != "")
			{
				Directory.CreateDirectory(m_sSentItems);
				sTarget		=	Path.Combine(m_sSentItems, Path.GetFileName(sDir));
				for (int i = 1; Directory.Exists(sTarget); i++)
				{
					sTarget	=	Path.Combine(m_sSentItems, Path.GetFileName(sDir) + "_" + i.ToString(CultureInfo.InvariantCulture));
				}
				Directory.Move(sDir, sTarget);
			}
			else
			{
				Directory.Delete(sDir, true);
				return;
			}
			recordDeliveryProperty(sTarget, sInfo);
		}

		/// <summary>
		/// Writes the delivery information into the "Delivery" property of the item's dictations.
		/// </summary>
		private void recordDeliveryProperty(string sDir, string sInfo)
		{
			DictationPropertyControl	dpc	=	m_dpc as DictationPropertyControl;
			if (dpc == null)
			{
				return;
			}
			foreach (string sFile in Directory.GetFiles(sDir))
			{
				if (!File.Exists(sFile + ".xml"))
				{
					continue;
				}
				try
				{
					IDictationProperty	prop	=	null;
					dpc.GetDictationProperty(sFile, ref prop);
					if (prop != null)
					{
						prop.SetCustomProperty(DELIVERY_PROPERTY_ID, sInfo);
						prop.SaveDictationProperties();
					}
				}
				catch (Exception)
				{
					// The information stays in delivery.xml.
				}
			}
		}

		#endregion

		#region Helpers for templates

		/// <summary>
		/// The owner window the program names through RequestWindowHandle (null: none).
		/// </summary>
		internal IWin32Window requestOwnerWindow()
		{
			if (RequestWindowHandle == null)
			{
				return null;
			}
			RequestWindowHandleEventArgs	e	=	new RequestWindowHandleEventArgs();
			RequestWindowHandle(e);
			return e.Handle == 0 ? null : Control.FromHandle(new IntPtr(e.Handle));
		}

		internal void raiseCustomWindowDisplayed()
		{
			if (DeliveryCustomWindowDisplayed != null) DeliveryCustomWindowDisplayed(this, EventArgs.Empty);
		}

		internal void raiseCustomWindowClosed()
		{
			if (DeliveryCustomWindowClosed != null) DeliveryCustomWindowClosed(this, EventArgs.Empty);
		}

		#endregion

		#region Private helpers

		/// <summary>The delivery's temporary folder.</summary>
		private static string TempFolder { get { return Path.Combine(Path.GetTempPath(), TEMP_FOLDER); } }

		private void addPlugIn(DeliveryPlugInBase plugIn)
		{
			m_plugIns[plugIn.Id]	=	plugIn;
		}

		private DeliveryPlugInBase getPlugInEntry(string sPlugInId)
		{
			DeliveryPlugInBase	plugIn;
			if (sPlugInId == null || !m_plugIns.TryGetValue(sPlugInId, out plugIn))
			{
				throw new ExBaseDeliveryException("Unknown delivery plug-in \"" + sPlugInId + "\".");
			}
			return plugIn;
		}

		/// <summary>
		/// Creates an item folder in the outbox (in the temporary folder when there is no outbox).
		/// </summary>
		private string createItemFolder(string sName)
		{
			string	sBase	=	m_sOutbox != "" ? m_sOutbox : TempFolder;
			string	sFolder	=	Path.Combine(sBase, sName);
			Directory.CreateDirectory(sFolder);
			return sFolder;
		}

		/// <summary>
		/// The files of an item that are sent (all but delivery.xml).
		/// </summary>
		private static string[] getItemFiles(string sDir)
		{
			List<string>	list	=	new List<string>();
			foreach (string sFile in Directory.GetFiles(sDir))
			{
				if (!string.Equals(Path.GetFileName(sFile), ITEM_FILE, StringComparison.OrdinalIgnoreCase))
				{
					list.Add(sFile);
				}
			}
			list.Sort(StringComparer.OrdinalIgnoreCase);
			return list.ToArray();
		}

		private static string itemText(XmlElement item, string sName)
		{
			XmlNode	node	=	item.SelectSingleNode(sName);
			return node == null ? "" : node.InnerText;
		}

		/// <summary>
		/// Reports progress; true when the program asked to cancel.
		/// </summary>
		private bool raiseProgress(int iPercent)
		{
			DeliveryProgressDelegate	handler	=	DeliveryProgressEvent;
			if (handler == null)
			{
				return false;
			}
			DeliveryProgressEventArgs	e	=	new DeliveryProgressEventArgs();
			e.iPercentageCompleted		=	iPercent;
			handler(e);
			return e.Cancel;
		}

		/// <summary>
		/// Shows a property dialog between the custom window events.
		/// </summary>
		private bool showDialog(IWin32Window owner, string sTitle, object settings)
		{
			if (owner == null)
			{
				owner	=	requestOwnerWindow();
			}
			raiseCustomWindowDisplayed();
			try
			{
				using (FrmStandInPropertyDialog dlg = new FrmStandInPropertyDialog(sTitle, settings))
				{
					return dlg.ShowDialog(owner) == DialogResult.OK;
				}
			}
			finally
			{
				raiseCustomWindowClosed();
			}
		}

		private void editMailContents(IWin32Window owner, string sTitle, ref string sXml, out bool bCanceled)
		{
			MailContents	contents	=	new MailContents();
			DeliverySettingsXml.fromXml(contents, sXml, false);
			bCanceled	=	!showDialog(owner, sTitle, contents);
			if (!bCanceled)
			{
				sXml	=	DeliverySettingsXml.toXml(contents, "MailContents");
			}
		}

		/// <summary>
		/// Loads the remembered plug-in settings.
		/// </summary>
		private void loadPlugInSettings()
		{
			if (m_sPlugInSettingsFile == "" || !File.Exists(m_sPlugInSettingsFile))
			{
				return;
			}
			XmlDocument	doc	=	new XmlDocument();
			doc.Load(m_sPlugInSettingsFile);
			foreach (XmlElement el in doc.DocumentElement.SelectNodes("PlugIn"))
			{
				DeliveryPlugInBase	plugIn;
				if (m_plugIns.TryGetValue(el.GetAttribute("Id"), out plugIn))
				{
					plugIn.applyXml(el.InnerText);
					m_appliedIds[plugIn.Id]	=	true;
				}
			}
		}

		/// <summary>
		/// Remembers the applied plug-in settings.
		/// </summary>
		private void savePlugInSettings()
		{
			if (m_sPlugInSettingsFile == "")
			{
				return;
			}
			XmlDocument	doc		=	new XmlDocument();
			XmlElement	root	=	doc.CreateElement("DeliveryPlugIns");
			doc.AppendChild(root);
			foreach (string sId in m_appliedIds.Keys)
			{
				XmlElement	el	=	doc.CreateElement("PlugIn");
				el.SetAttribute("Id", sId);
				el.InnerText	=	m_plugIns[sId].fetchXml();
				root.AppendChild(el);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(m_sPlugInSettingsFile));
			doc.Save(m_sPlugInSettingsFile);
		}

		#endregion

		#region Members

		private Dictionary<string, DeliveryPlugInBase>	m_plugIns		=	new Dictionary<string, DeliveryPlugInBase>();
		private Dictionary<string, bool>				m_appliedIds	=	new Dictionary<string, bool>();
		private IDictationPropertyControl				m_dpc			=	null;
		private string			m_sInbox				=	"";
		private string			m_sOutbox				=	"";
		private string			m_sSentItems			=	"";
		private string			m_sReceivingDir			=	"";
		private string			m_sPlugInSettingsFile	=	"";
		private bool			m_bUseDialUp			=	false;
		private string			m_sDialUpProfile		=	"";
		private bool			m_bWarnBeforeDialUp		=	false;
		private bool			m_bHangUp				=	false;

		#endregion
	}
}
