/*
 * Holds one entry of a delivery progress list: a key fixed at creation, a localized item name, a
 * status text and a description. The item name is resolved from a resource ID when that ID is
 * assigned. Each status setter overwrites the status text with a localized string, and some also
 * append a percentage or a count, or replace the description. The Canceled flag is kept apart from
 * the status text, and no setter here changes it.
 */
using System;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	internal class DeliveryProgressItem
	{
		internal string ItemKey { get { return m_sItemKey; } }
		internal string StatusText { get { return m_sStatusText; } }
		internal ResId ItemNameResID
		{
			// Write-only: assigning the ID resolves it into ItemName at once, so a later direct
			// assignment to ItemName overrides it.
			set
			{
				m_ItemNameResID = value;
				ItemName = ResManWLStrings.GetString(m_ItemNameResID);
			}
		}

		/// <summary>
		/// A new GUID for each instance, so two items with identical names still get distinct keys.
		/// </summary>
		private string m_sItemKey = Guid.NewGuid().ToString();
		private ResId m_ItemNameResID;
		internal string ItemName = "";
		internal string Description = "";
		/// <summary>
		/// Changed only through the status setters below, each of which replaces the previous text.
		/// </summary>
		private string m_sStatusText = "";

		internal bool Canceled = false;

		#region Status helper methods
		private void setStatusName(ResId resID)
		{
			Trace.LogEnter("DeliveryProgressItem", "setStatusName");
			m_sStatusText = ResManWLStrings.GetString(resID);
		}

		private void setStatusName(string statusText)
		{
			Trace.LogEnter("DeliveryProgressItem", "setStatusName");
			m_sStatusText = statusText;
		}
			
		#endregion

		#region Status setters

		internal void setStatusInProgress()
		{
			Trace.LogEnter("DeliveryProgressItem", "setStatusInProgress");
			setStatusName(WLResIDs.DELIVERY_STATUS_INPROGRESS);
		}

		/// <summary>
		/// Appends the percentage to the in-progress text; 45 gives the localized in-progress text
		/// followed by " 45%".
		/// </summary>
		internal void setStatusInProgress(int iPercent)
		{
			Trace.LogEnter("DeliveryProgressItem", "setStatusInProgress", "{0}", iPercent);
			setStatusInProgress();
			m_sStatusText += string.Format(" {0}%", iPercent);
		}

		/// <summary>
		/// The status becomes the generic error title from the common UI resources, and the
		/// localized "errors occurred" text goes into Description.
		/// </summary>
		internal void setStatusErrorsOccurred()
		{
			Trace.LogEnter("DeliveryProgressItem", "setStatusErrorsOccurred");
			setStatusName(ResManUICommon.GetString(ResIdsUICommon.ERROR_GENERIC_TITLE));
			Description = ResManWLStrings.GetString(WLResIDs.DELIVERY_STATUS_ERRORS_OCCURRED);
		}


		internal void setStatusErrorsOccurred(string errorMessage)
		{
			Trace.LogEnter("DeliveryProgressItem", "setStatusErrorsOccurred");
			setStatusName(WLResIDs.DELIVERY_STATUS_FAILED);
			Description = errorMessage;
		}

		internal void setStatusNumOfErrorsOccured(int numOfErrors, string errorMessage)
		{
			Trace.LogEnter("DeliveryProgressItem", "setStatusErrorsOccurred");
			// The localized format string receives the count as its first argument, so 3 yields
			// that text with 3 filled in; Description takes the given message.
			setStatusName(string.Format(ResManWLStrings.GetString(WLResIDs.WL_ERRORS_FOUND), numOfErrors));
			Description = errorMessage;
		}

		internal void setStatusFailed()
		{
			Trace.LogEnter("DeliveryProgressItem", "setStatusFailed");
			setStatusName(WLResIDs.DELIVERY_STATUS_FAILED);
		}

		internal void setStatusDone()
		{
			Trace.LogEnter("DeliveryProgressItem", "setStatusDone");
			setStatusName(WLResIDs.DELIVERY_STATUS_DONE);
		}

		internal void setStatusCanceled()
		{
			Trace.LogEnter("DeliveryProgressItem", "setStatusCanceled");
			setStatusName(WLResIDs.DELIVERY_STATUS_CANCELED);
		}

		internal void setStatusCanceled(string cancelMessage)
		{
			Trace.LogEnter("DeliveryProgressItem", "setStatusCanceled");
			setStatusName(WLResIDs.DELIVERY_STATUS_CANCELED);
			Description = cancelMessage;
		}
		#endregion
	}
}
