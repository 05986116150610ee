using System;
using System.Collections.Specialized;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	/// <summary>
	/// Handles the "visible dictation properties and their order" request of the settings
	/// dialogs and of the dictation property dialog: it offers every configured dictation
	/// property in the check box list; the checked ones are the visible ones, in the order the
	/// user leaves them. The result goes to the user settings Dict_HiddenDictPropIDs and
	/// Dict_DictPropsOrder (comma-separated IDs), which the property dialog reads.
	/// </summary>
	internal sealed class ChangeDictPropsVisibilityAndOrderHelper : DictPropSelectorHelperBase
	{
		/// <summary>
		/// Caption of the selection dialog.
		/// </summary>
		private const string FORM_TITLE = "Dictation properties: visibility and order";

		private static ChangeDictPropsVisibilityAndOrderHelper m_I = null;
		private static readonly object m_oInstanceLock = new object();

		private ChangeDictPropsVisibilityAndOrderHelper()
		{
		}

		/// <summary>
		/// Instance. Callers subscribe it without initializing it first, so it is created on first
		/// use.
		/// </summary>
		internal static ChangeDictPropsVisibilityAndOrderHelper I
		{
			get
			{
				lock (m_oInstanceLock)
				{
					if (m_I == null)
					{
						m_I = new ChangeDictPropsVisibilityAndOrderHelper();
					}
					return m_I;
				}
			}
		}

		internal void OnEditDictationPropertiesVisibilityAndOrder(EditDictationPropertiesVisibilityAndOrderEventArgs e)
		{
			Trace.LogEnter("ChangeDictPropsVisibilityAndOrderHelper", "OnEditDictationPropertiesVisibilityAndOrder");

			// The settings live in the worklist's user settings; without them (admin mode, where
			// the wizard edits a settings file of its own) there is nothing to change.
			if (UserSettController.I == null || UserSettController.QuickAccess == null)
			{
				Trace.LogWarning("ChangeDictPropsVisibilityAndOrderHelper: no user settings loaded");
				e.Cancel = true;
				return;
			}

			// The property configuration can be reloaded while the program runs, so the offered
			// IDs are read again for every request.
			determineAllowedProperties();

			StringCollection collHidden = toCollection(UserSettController.QuickAccess.Dict_HiddenDictPropIDs);
			StringCollection collOrder = toCollection(UserSettController.QuickAccess.Dict_DictPropsOrder);

			// The visible properties, in the stored order first, then the rest in configuration
			// order.
			string sVisible = "";
			foreach (string sID in collOrder)
			{
				if (AllowedDictPropIDs.Contains(sID) && !collHidden.Contains(sID))
				{
					StringHelper.addPostfixIfNotEmpty(ref sVisible, ",");
					sVisible += sID;
				}
			}
			foreach (string sID in AllowedDictPropIDs)
			{
				if (!collOrder.Contains(sID) && !collHidden.Contains(sID))
				{
					StringHelper.addPostfixIfNotEmpty(ref sVisible, ",");
					sVisible += sID;
				}
			}

			RequestDictationPropertiesEventArgs req = new RequestDictationPropertiesEventArgs(sVisible);
			this.showSelectDictationProperties(FORM_TITLE, req);
			e.Cancel = req.Cancel;
			if (req.Cancel)
			{
				return;
			}

			// New order: the checked ones as the user ordered them, then the hidden ones.
			StringCollection collNewVisible = toCollection(req.DictPropIDs);
			StringCollection collNewOrder = new StringCollection();
			StringCollection collNewHidden = new StringCollection();
			foreach (string sID in collNewVisible)
			{
				collNewOrder.Add(sID);
			}
			foreach (string sID in AllowedDictPropIDs)
			{
				if (!collNewVisible.Contains(sID))
				{
					collNewHidden.Add(sID);
					collNewOrder.Add(sID);
				}
			}
			UserSettController.QuickAccess.Dict_HiddenDictPropIDs = new HiddenDictPropertiesInfo(collNewHidden).HiddenPropertyIDsAsCommaSeparatedString;
			UserSettController.QuickAccess.Dict_DictPropsOrder = new HiddenDictPropertiesInfo(collNewOrder).HiddenPropertyIDsAsCommaSeparatedString;
			// The property dialog's callers store its HiddenPropertyIDs and PropertiesOrder into these
			// settings when it closes, so the dialog gets the new choice too.
			DictContWrapper.DictPropUI.HiddenPropertyIDs = collNewHidden;
			DictContWrapper.DictPropUI.PropertiesOrder = collNewOrder;
		}

		private static StringCollection toCollection(string sCommaSeparatedIDs)
		{
			HiddenDictPropertiesInfo info = new HiddenDictPropertiesInfo(sCommaSeparatedIDs);
			return info.HiddenPropertyIDs == null ? new StringCollection() : info.HiddenPropertyIDs;
		}

		private void determineAllowedProperties()
		{
			AllowedDictPropIDs.Clear();
			IDictationPropertyInformation[] arrInfos = DictContWrapper.AllDictPropInfos;
			if (arrInfos == null)
			{
				return;
			}
			foreach (IDictationPropertyInformation info in arrInfos)
			{
				AllowedDictPropIDs.Add(info.PropertyIdentifier);
			}
		}
	}
}
