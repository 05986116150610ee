/*
 * Turns exceptions into text for the user and shows that text in an error message box. ErrorString
 * picks the text by testing the exception's type in a fixed order. ShowErrorMessage starts from
 * that text and then applies overrides for license, terminal-services, SpeechMike control and
 * timeout cases. It then decides what to log using a static table of exact exception types, which
 * the static constructor fills. ShowAudioErrorMessage looks up recorder error text through
 * ResManRecorder using the enum name.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	using Zentevik.GALNENIA.SpeechExec.Common;
	using Zentevik.GALNENIA.SpeechExec.Common.Constants;
	using Zentevik.GALNENIA.SpeechExec.Common.IDs;
	using Zentevik.GALNENIA.SpeechExec.Common.Licensing.IDs;
	using Zentevik.GALNENIA.SpeechExec.Common.Licensing.ObjectModel;
	using Zentevik.GALNENIA.SpeechExec.Common.Property;
	using Zentevik.GALNENIA.SpeechExec.Common.Resources;
	using Zentevik.GALNENIA.SpeechExec.Common.Resources.IDs;
	using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
	using Zentevik.GALNENIA.SpeechExec.Common.Utility;
	using Zentevik.GALNENIA.SpeechExec.Delivery;
	using Zentevik.GALNENIA.SpeechExec.Delivery.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.Delivery.Recipient;
	using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.Dictation;
	using Zentevik.GALNENIA.SpeechExec.Dictation.DeliveryPluginManager;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Karaoke;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.EnterpriseLicensing.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Resources;
	using Zentevik.GALNENIA.SpeechExec.DictController;
	using Zentevik.GALNENIA.SpeechExec.Internal;
	using Zentevik.GALNENIA.SpeechExec.Internal.Licensing.ObjectModel;
	using Zentevik.GALNENIA.SpeechExec.Plugin.Delivery.EmailPreConfigurations;
	using Zentevik.GALNENIA.SpeechExec.Shared;
	using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.UICommon;
	using Zentevik.GALNENIA.SpeechExec.UICommon.CommonHelpers;
	using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
	using static Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DictContWrapper;
	using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Licensing;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

	/// <summary>
	/// creates and displays error messages
	/// </summary>
	internal sealed class ErrorHelper
	{
		// Speechmike control ClassId
		private const string CLASSID_SPMIKECTRL = "AAA44754-CC81-4692-91AF-7064E58EB22A";

		/// <summary>
		/// Exception types matched by exact runtime type through GetType, so subclasses of these
		/// types are not matched. Values are unused; only the keys matter.
		/// </summary>
		private static Hashtable m_hshNonLoggedExceptionTypes;

		static ErrorHelper()
		{
			// Capacity 3 matches the three types added below.
			m_hshNonLoggedExceptionTypes = new Hashtable(3);
			m_hshNonLoggedExceptionTypes.Add(typeof(ExCantConnectSiteLicenseServer), null);
			m_hshNonLoggedExceptionTypes.Add(typeof(ExTrialPeriodExpired), null);
			m_hshNonLoggedExceptionTypes.Add(typeof(ExInvalidSiteLicense), null);
		}

		/// <summary>
		/// creates an error message string to display for the user, duplicated from the logic of the Common.CommonErrorHelper.ErrorEventHandler() method
		/// </summary>
		internal static string ErrorString(Exception ex)
		{
			// Only the fallback branch assigns this; every other branch returns directly.
			string strError = "";

			if (ex is ExAudioComException)
			{
				ExAudioComException exAudio = (ExAudioComException) ex;
				// The HResult is cast to enError, and the member's name from ToString is the
				// resource key. An HResult with no matching member gives a numeric string as the
				// key.
				enError errorID = (enError) exAudio.HResult;
				return ResManRecorder.GetString(errorID.ToString());
			}

			// Delivery errors -- direct messages are OK here, there are no further specializations (msg->sub ex)
			if(ex is ExBaseDeliveryException)
			{
				return ex.Message;
			}

			// NOT SUPPORTED EXCEPTIONS - we display the clear "Not Supported" messages instead of a non understandable technical message
			if(ex is ExNotSupported)
			{
				return ex.Message;
			}

			// Enterprise license errors -- they converted the plain errors' messages to generic ones (direct messages OK)
			if(ex is Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.EnterpriseLicensing.Exceptions.EnterpriseLicenseBaseException)
			{
				string exMessage = ex.Message;
				// Only the message two levels down is appended, for example "Base text
				// (inner-inner text).". With a single inner exception nothing is added.
				if(ex.InnerException != null && ex.InnerException.InnerException != null)
				{
					exMessage += " (" + ex.InnerException.InnerException.Message + ").";
				}
				return exMessage;
			}

			// SpeechEx standard errors
			if(ex is ExecBaseException)
			{
				return GALNENIA.SpeechExec.Common.Utility.CommonErrorHelper.ErrorString(ex);
			}
			else if(ex is IOException)
			{
				return ex.Message;
			}
			else
			{
				// Fallback: the generic internal-error text followed by the raw message in
				// parentheses, for example "<internal text>(Access denied)".
				strError = ResManCommonErrors.GetString(ResIdsCommonErrors.INTERNAL);
				strError += "(" + ex.Message + ")";
			}

			return strError;
		}


		/// <summary>
		/// displays audio com - recorder specific error message
		/// </summary>
		internal static void ShowAudioErrorMessage(enError nError)
		{
			string strErr = ResManRecorder.GetString(nError.ToString());
			// The caption constant is passed straight to FormManager.MsgBox with no lookup in this
			// method.
			string strCaption = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC;
			FormManager.MsgBox(strErr, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// displays error message on the UI using formatting created by ErrorString()
		/// </summary>
		internal static void ShowErrorMessage(Exception ex)
		{
			string strCaption = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC;
			ShowErrorMessage(ex, strCaption);
		}

		internal static void ShowErrorMessage(Exception ex, string strCaption)
		{
			// Computed first so that the special cases below can replace it.
			string strErr = ErrorString(ex);
			bool bDoLog = true;
			bool bShowTechDetails = true;

			// Invalid-license and trial-expired exceptions show their own forms and return, with
			// no message box and no logging. This means ExTrialPeriodExpired never reaches the
			// non-logged table check below.
			if (ex is ExInvalidLicense)
			{
				// The "as" cast yields null when the topmost form is not an FrmBase.
				FrmInvalidLicense.show(FormManager.I.TopMostForm as Zentevik.GALNENIA.SpeechExec.UICommon.Forms.FrmBase);
				return;
			}

			if (ex is ExTrialPeriodExpired)
			{
				FrmTrialExpired.show(FormManager.I.TopMostForm as Zentevik.GALNENIA.SpeechExec.UICommon.Forms.FrmBase);
				return;
			}

			// Citrix & Terminal Services exception
			if (ex is ExNotSupportedOnTerminalServices)
			{
				strErr = ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_SPEECHMIKE_FUNCTIONALITY_NOT_SUPPORTED_UNDER_CITRIX_TS);
			}

			// This matches a COM exception whose message contains the SpeechMike control class id,
			// and replaces the text with a fixed English sentence rather than a resource string.
			if ((ex as COMException) != null && ex.Message.IndexOf(CLASSID_SPMIKECTRL) > -1)
			{
				strErr = "The Spmikectrl.dll (SpeechMike SDK DLL) is either not valid or not registered!";
			}

			if ((ex as ExEnterpriseLicenseServerNotSpecified) != null)
			{
				// This suppresses only the exception-detail log; the message text is still logged.
				bShowTechDetails = false;
			}

			if(ex is EnterpriseLicenseTimeoutException)
			{
				strErr = ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_ENTERPRISE_LICENSE_TIMED_OUT);
			}

			// filter logging
			if(m_hshNonLoggedExceptionTypes.ContainsKey(ex.GetType()))
			{
				bDoLog = false;
				bShowTechDetails = false;
			}

			// log
			if(bDoLog)
			{
				// The user-facing text is logged first, then the full exception object.
				Trace.LogError(strErr);
			}
			if(bShowTechDetails)
			{
				Trace.LogError(ex);
			}

			FormManager.MsgBox(strErr, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
