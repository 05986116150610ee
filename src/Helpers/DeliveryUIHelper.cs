/*
 * Holds one shared Delivery object behind a lazily created static instance I, and routes the
 * worklist UI's delivery plugin work through it. It maps a profile to a plugin id, fetches or
 * applies plugin XML settings, and shows the plugin configuration and send-preconfiguration
 * dialogs. genericEditDeliveryProfile chains getPluginIDFromProfile, FetchXMLSettingsString and
 * DisplayConfigurationDialog, and writes the settings back to the profile unless the dialog was
 * cancelled. In both dialog methods, a delivery exception found in the inner-exception chain is
 * shown in an error box and reported as DialogResult.Abort; any other exception is rethrown.
 */
using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	internal sealed class DeliveryUIHelper
	{

		private DeliveryUIHelper()
		{
			// The Delivery object goes into a static field, so each construction replaces it for
			// all callers. If Initialize throws, the error is only logged and later calls still go
			// to this object.
			m_objDlvr = new Delivery.Delivery();
			try
			{
				// The local preferences file path is passed only when LocalPreferencesManager.I
				// exists; otherwise an empty string is passed.
				m_objDlvr.Initialize(null, "", Zentevik.GALNENIA.SpeechExec.Common.Utility.DirectoryHelper.getTempDirectory(), "", "", LocalPreferencesManager.I == null ? "" : LocalPreferencesManager.I.LocalPreferencesFilePath);
			}
			catch (Exception exc)
			{
				Trace.LogError(exc);
			}

		}

		internal static DeliveryUIHelper I
		{
			get
			{
				// The instance is built on first access and reused after that.
				if(m_I == null)
				{
					initialize();
				}

				return m_I;
			}
		}

		internal string[] SystemDialupProfiles
		{
			get
			{
				// Callers get an empty array rather than null when no Delivery object exists.
				string[] arrRetVal = new string[0];
				if (m_objDlvr != null)
					arrRetVal = m_objDlvr.GetAvailableDialUpConnections();
				return arrRetVal;
				
			}

		}

		private static void initialize()
		{
			// Clears the reference before building a new instance, and the new constructor also
			// replaces the shared Delivery object.
			deinitialize();
			m_I = new DeliveryUIHelper();
		}

		private static void deinitialize()
		{
			m_I = null;
		}

		/// <summary>
		/// Do nothing, and returns empty string if the plugin is not yet "connected" 
		/// by calling ApplyXMLSettingsString, OTHERWISE returns the XML settings string from
		/// the plugin.
		/// </summary>
		/// <param name="sPlugInId">ProgID of the plugin</param>
		/// <returns></returns>
		internal string FetchXMLSettingsString(string sPlugInId)
		{
			// The out parameter overwrites the initial empty string with whatever the plugin
			// returns.
			string sRetVal = "";
			m_objDlvr.FetchXMLSettingsString(sPlugInId, out sRetVal);

			return sRetVal;
		}

		/// <summary>
		/// Displays the plugin configuration dialog.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="sPlugInId">ProgID of the plugin</param>
		/// <param name="rsSettingsAsXML">As IN parameter, contains settings as XML string. 
		/// As OUT parameter, contains the new settings xml string if the dialog was OKed, or the same string
		/// if the dialog was cancelled.</param>
		/// <returns>DialogResult.OK</returns>
		/// <returns>DialogResult.Cancel</returns>
		internal DialogResult DisplayConfigurationDialog(IWin32Window owner, string sPlugInId, ref string rsSettingsAsXML)
		{
			bool bCanceled = false;
			try
			{
				m_objDlvr.DisplayConfigurationDialog(owner, sPlugInId, true, ref rsSettingsAsXML, out bCanceled);
			}
			catch (Exception e)
			{
				// Only a delivery exception becomes an error message and Abort, so callers can
				// tell a plugin failure apart from a user cancel.
				ExBaseDeliveryException dex = Zentevik.GALNENIA.SpeechExec.Shared.Exceptions.ExecBaseException.GetDeepestInnerException(e, typeof(ExBaseDeliveryException)) as ExBaseDeliveryException;
				if (dex != null)
				{
					Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager.MsgBoxError(dex.Message);
					return DialogResult.Abort;
				}
				else
					throw;
			}
			if (bCanceled)
				return DialogResult.Cancel;

			return DialogResult.OK;
		}

		internal string getPluginIDFromProfile(SpeechExec.UICommon.Delivery.DeliveryProfileBase profile)
		{
			SpeechExec.UICommon.Delivery.MAPIProfile mapiProfile = profile as SpeechExec.UICommon.Delivery.MAPIProfile;
			// A MAPIProfile whose protocol is MAPI yields "PlugInMAPI", and one with any other
			// protocol yields "PlugInSMAPI". FTP, SMTP, Notes and GroupWise profiles map to their
			// own ids, and any other type, including null, yields "".
			string sPluginID = mapiProfile != null
							? mapiProfile.EMailProtocolType == UICommon.Enums.EMailProtocolTypeEnum.MAPI
									? "PlugInMAPI" : "PlugInSMAPI"
							: (profile is Zentevik.GALNENIA.SpeechExec.UICommon.Delivery.FTPProfile ? "PlugInFTP" 
							: (profile is Zentevik.GALNENIA.SpeechExec.UICommon.Delivery.SMTPProfile ? "PlugInPOPSMTP"
							: (profile is Zentevik.GALNENIA.SpeechExec.UICommon.Delivery.LotusNotesProfile ? "PlugInNotes" 
							: (profile is Zentevik.GALNENIA.SpeechExec.UICommon.Delivery.GroupWiseProfile ? "PlugInGroupwise" : ""))));
			return sPluginID;
		}

		/// <summary>
		/// Handler for EditProfile event of SettingsUserControl. Displays a plugin-specific setting dialog
		/// for specific profiles, eg. inner nodes (Account classes, "Accounts", "MAPI", "Notes", "SMAPI", "SMTP").
		/// </summary>
		/// <param name="e"></param>
		internal void genericEditDeliveryProfile(UICommon.Controls.EditProfileEventArgs e)
		{
			// Any result other than Cancel clears e.Cancel. This includes Abort after a delivery
			// error, in which case sSettingsAsXML is still stored on the profile.
			e.Cancel = true; //this is the default
			UICommon.Delivery.DeliveryProfileBase profile = e.Profile as UICommon.Delivery.DeliveryProfileBase;
			string sPluginID = getPluginIDFromProfile(profile);

			// An empty stored string falls back to the plugin's current settings.
			string sSettingsAsXML = profile.SpecialSettingString;
			if (sSettingsAsXML == "")
				sSettingsAsXML = this.FetchXMLSettingsString(sPluginID);
			
			DialogResult dlgResult = this.DisplayConfigurationDialog(Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager.I.TopMostForm, sPluginID, ref sSettingsAsXML); 
			if (dlgResult != DialogResult.Cancel)
			{
				profile.SpecialSettingString = sSettingsAsXML;
				e.Cancel = false;
			}
			return;
			
		}

		internal void genericEditEmailContents(UICommon.Controls.SettingsClasses.EditEmailContentsEventArgs e)
		{
			// Without an active mail profile only quick send may go on; otherwise a warning is
			// shown and e.Cancel is left as it was.
			if (e.ActiveMailProfile == null && !e.QuickSend)
			{
				System.Windows.Forms.MessageBox.Show(Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager.I.TopMostForm
					, Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString(Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResIDs.MESSAGE_ERROR_NO_DEFAULT_MAIL_PROFILE_SET)
					, Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResIDs.FORM_TITLE_ADMIN_TYPE_SPECIFIC
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string sPlugInID = "";
			if(e.ActiveMailProfile != null)
			{
				sPlugInID = getPluginIDFromProfile(e.ActiveMailProfile);
				// Loads the profile's stored settings into the plugin before the contents form
				// opens.
				m_objDlvr.ApplyXMLSettingsString(sPlugInID, e.ActiveMailProfile.SpecialSettingString);
			}

			using (Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FrmEmailContentsConfig frm = new Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FrmEmailContentsConfig())
			{
				if (e.ActiveMailProfile != null)
				{
					frm.ActiveMailProfileName = e.ActiveMailProfileName;
					frm.ActiveMailProfilePluginID = sPlugInID;
				}
				frm.MailContentsXML = e.MailContentsXML;
				frm.AlwaysDisplayMailDialog = e.AlwaysDisplayMailDialog;
				frm.QuickSend = e.QuickSend;

				// Only a Cancel result cancels the edit; any other result copies the form's values
				// back into e.
				e.Cancel = (frm.ShowDialog(Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager.I.TopMostForm) == DialogResult.Cancel);

				if (!e.Cancel)
				{
					e.MailContentsXML = frm.MailContentsXML;
					e.AlwaysDisplayMailDialog = frm.AlwaysDisplayMailDialog;
				}
			}
		}

		internal DialogResult displayEmailContents(string sPluginID, ref string sContentsAsXML)
		{
			bool bCanceled = false;

			// Works on a copy, so the caller's string changes only when the dialog is not
			// cancelled.
			string sAsXML = sContentsAsXML;
			try
			{
				// An empty plugin id selects the quick-send dialog; a non-empty id opens the
				// plugin's full send dialog.
				if (sPluginID == "")
				{
					//canned text - use MAPI to send it
					m_objDlvr.DisplayPreconfigureSendDialogForQuickSend(Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager.I.TopMostForm, ref sAsXML, out bCanceled);
				}
				else
				{
					//full message (including recipients, subject, attachments, and body)
					m_objDlvr.DisplayPreconfigureSendDialog(Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager.I.TopMostForm
						, sPluginID, ref sAsXML, out bCanceled);
				}
			}
			catch(Exception e)
			{
				ExBaseDeliveryException dex = Zentevik.GALNENIA.SpeechExec.Shared.Exceptions.ExecBaseException.GetDeepestInnerException(e,typeof(ExBaseDeliveryException)) as ExBaseDeliveryException;
				if (dex != null)
				{
					Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager.MsgBoxError(dex.Message);
					return DialogResult.Abort;
				}
				else
					throw;
			}

			if (!bCanceled)
				sContentsAsXML = sAsXML;

			// A user cancel returns Abort here, not Cancel as in DisplayConfigurationDialog, so
			// callers cannot tell it apart from a delivery error by the result alone.
			if (!bCanceled)
				return DialogResult.OK;
			else
				return DialogResult.Abort;
		}

		private static DeliveryUIHelper m_I = null;
		/// <summary>
		/// Static, so every instance and every call shares this one Delivery object.
		/// </summary>
		private static Delivery.Delivery m_objDlvr = null;

	}
}
