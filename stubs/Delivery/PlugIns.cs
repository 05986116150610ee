// Stand-in for the Delivery library's plug-ins, written from this program's calls. The SMTP plug-in
// ("PlugInPOPSMTP") and the FTP plug-in ("PlugInFTP") really send, through System.Net.Mail.SmtpClient and
// FtpWebRequest, to the servers of their settings. The MAPI, Simple MAPI, GroupWise and Lotus Notes
// clients are plain stand-ins that report "not available".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Zentevik.GALNENIA.SpeechExec.Delivery
{
	/// <summary>
	/// A delivery plug-in with its settings.
	/// </summary>
	internal abstract class DeliveryPlugInBase
	{
		internal DeliveryPlugInBase(string sId, string sDisplayName)
		{
			m_sId			=	sId;
			m_sDisplayName	=	sDisplayName;
		}

		internal string Id { get { return m_sId; } }

		internal string DisplayName { get { return m_sDisplayName; } }

		/// <summary>The settings object (null for plug-ins that are not available).</summary>
		internal abstract object Settings { get; }

		/// <summary>Is the plug-in usable on this system?</summary>
		internal virtual bool Available { get { return Settings != null; } }

		/// <summary>Root element of the settings XML.</summary>
		internal string SettingsRoot { get { return m_sId + "Settings"; } }

		/// <summary>Applies the settings XML.</summary>
		internal void applyXml(string sXml)
		{
			if (Settings != null)
			{
				DeliverySettingsXml.fromXml(Settings, sXml, false);
			}
		}

		/// <summary>The settings as XML ("" for plug-ins that are not available).</summary>
		internal string fetchXml()
		{
			return Settings == null ? "" : DeliverySettingsXml.toXml(Settings, SettingsRoot);
		}

		/// <summary>
		/// Checks the plug-in (server answers). 
		/// </summary>
		/// <param name="sTrace">details</param>
		/// <returns>short result, or null when the plug-in works</returns>
		internal abstract string test(out string sTrace);

		/// <summary>The "not available" message.</summary>
		internal string NotAvailableMessage
		{
			get { return "The " + m_sDisplayName + " client is not available on this system."; }
		}

		/// <summary>
		/// Connects to a server and reads its greeting line.
		/// </summary>
		protected static string readGreeting(string sHost, int iPort)
		{
			using (TcpClient client = new TcpClient())
			{
				IAsyncResult	ar	=	client.BeginConnect(sHost, iPort, null, null);
				if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5)))
				{
					throw new TimeoutException("No answer from " + sHost + ":" + iPort + ".");
				}
				client.EndConnect(ar);
				client.ReceiveTimeout	=	5000;
				using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
				{
					return reader.ReadLine() ?? "";
				}
			}
		}

		private string	m_sId;
		private string	m_sDisplayName;
	}

	/// <summary>
	/// A mail client plug-in that is not available (MAPI, Simple MAPI, GroupWise, Lotus Notes).
	/// </summary>
	internal class UnavailablePlugIn : DeliveryPlugInBase
	{
		internal UnavailablePlugIn(string sId, string sDisplayName) : base(sId, sDisplayName) { }

		internal override object Settings { get { return null; } }

		internal override string test(out string sTrace)
		{
			sTrace	=	NotAvailableMessage + " (" + Id + " is a stand-in without a mail client.)";
			return NotAvailableMessage;
		}
	}

	/// <summary>
	/// The SMTP mail plug-in.
	/// </summary>
	internal class SmtpPlugIn : DeliveryPlugInBase
	{
		internal SmtpPlugIn() : base(Delivery.PLUGIN_SMTP, "SMTP/POP3") { }

		internal override object Settings { get { return m_settings; } }

		internal SmtpPlugInSettings SmtpSettings { get { return m_settings; } }

		internal override string test(out string sTrace)
		{
			if (m_settings.Server.Trim() == "")
			{
				sTrace	=	"No SMTP server is configured in the active e-mail profile.";
				return "Not configured";
			}
			try
			{
				string	sGreeting	=	readGreeting(m_settings.Server.Trim(), m_settings.Port);
				sTrace				=	m_settings.Server + ":" + m_settings.Port + " answered: " + sGreeting;
				return sGreeting.StartsWith("220") ? null : "Unexpected answer from the SMTP server";
			}
			catch (Exception e)
			{
				sTrace	=	m_settings.Server + ":" + m_settings.Port + ": " + e.Message;
				return "SMTP server not reachable: " + e.Message;
			}
		}

		private SmtpPlugInSettings	m_settings	=	new SmtpPlugInSettings();
	}

	/// <summary>
	/// The FTP plug-in as the plug-in list holds it.
	/// </summary>
	internal class FtpPlugInEntry : DeliveryPlugInBase
	{
		internal FtpPlugInEntry() : base(Delivery.PLUGIN_FTP, "FTP") { }

		internal override object Settings { get { return m_plugIn.FtpSettings; } }

		internal FTPPlugIn PlugIn { get { return m_plugIn; } }

		internal override string test(out string sTrace)
		{
			FtpPlugInSettings	settings	=	m_plugIn.FtpSettings;
			if (settings.FTPServer.Trim() == "")
			{
				sTrace	=	"No FTP server is configured in the FTP profile.";
				return "Not configured";
			}
			try
			{
				Uri		uri			=	m_plugIn.createUri(settings.FTPServer, "", "");
				string	sGreeting	=	readGreeting(uri.Host, uri.Port);
				sTrace				=	uri.Host + ":" + uri.Port + " answered: " + sGreeting;
				return sGreeting.StartsWith("220") ? null : "Unexpected answer from the FTP server";
			}
			catch (Exception e)
			{
				sTrace	=	settings.FTPServer + ": " + e.Message;
				return "FTP server not reachable: " + e.Message;
			}
		}

		private FTPPlugIn	m_plugIn	=	new FTPPlugIn();
	}

	/// <summary>
	/// The FTP plug-in: its settings and the upload.
	/// </summary>
	public class FTPPlugIn
	{
		internal FTPPlugIn() { }

		/// <summary>FTP server of the settings.</summary>
		public string FTPServer { get { return m_settings.FTPServer; } }

		/// <summary>Folder on the server of the settings.</summary>
		public string MainPath { get { return m_settings.MainPath; } }

		internal FtpPlugInSettings FtpSettings { get { return m_settings; } }

		/// <summary>
		/// Uploads one file to the folder on the server (the folders are created as needed).
		/// </summary>
		internal void upload(string sServer, string sMainPath, string sFile)
		{
			string	sFolder	=	"";
			foreach (string sPart in (sMainPath ?? "").Replace('\\', '/').Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				sFolder		=	sFolder + "/" + sPart;
				try
				{
					FtpWebRequest	mkd	=	createRequest(createUri(sServer, sFolder, ""), WebRequestMethods.Ftp.MakeDirectory);
					mkd.GetResponse().Close();
				}
				catch (WebException)
				{
					// The folder exists already (or cannot be made: the upload reports that).
				}
			}
			FtpWebRequest	request	=	createRequest(createUri(sServer, sFolder, Path.GetFileName(sFile)), WebRequestMethods.Ftp.UploadFile);
			using (Stream target = request.GetRequestStream())
			using (FileStream source = File.OpenRead(sFile))
			{
				source.CopyTo(target);
			}
			request.GetResponse().Close();
		}

		/// <summary>
		/// ftp://server[:port]/folder/file
		/// </summary>
		internal Uri createUri(string sServer, string sFolder, string sFile)
		{
			string	sBase	=	(sServer ?? "").Trim().TrimEnd('/');
			if (!sBase.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase))
			{
				sBase	=	"ftp://" + sBase;
			}
			UriBuilder	builder	=	new UriBuilder(sBase);
			if (builder.Port <= 0 || builder.Uri.IsDefaultPort)
			{
				builder.Port	=	m_settings.Port;
			}
			string	sPath	=	builder.Path.TrimEnd('/') + sFolder + (sFile == "" ? "" : "/" + sFile);
			builder.Path	=	sPath;
			return builder.Uri;
		}

		private FtpWebRequest createRequest(Uri uri, string sMethod)
		{
			FtpWebRequest	request	=	(FtpWebRequest)WebRequest.Create(uri);
			request.Method			=	sMethod;
			request.UseBinary		=	true;
			request.UsePassive		=	m_settings.PassiveMode;
			request.Timeout			=	60000;
			request.Credentials		=	m_settings.UserName.Trim() == ""
										?	new NetworkCredential("anonymous", "anonymous@")
										:	new NetworkCredential(m_settings.UserName, m_settings.Password);
			return request;
		}

		private FtpPlugInSettings	m_settings	=	new FtpPlugInSettings();
	}
}
