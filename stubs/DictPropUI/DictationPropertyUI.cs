// Stand-in for the dictation-properties dialog library (DictPropUI), written from this program's
// calls: shows the properties of a dictation (as configured in the property configuration file),
// lets the user edit them and writes them into the dictation's property file.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.DictPropUI
{
	/// <summary>Button that closes the dictation-properties dialog.</summary>
	public enum enDictPropDialogPressedButtonEnum
	{
		enOkButton,
		enCancelButton,
		enSkipAllButton
	}

	/// <summary>The dialog is about to close; Cancel keeps it open.</summary>
	public class DictPropDialogButtonPressedEventArgs : EventArgs
	{
		private enDictPropDialogPressedButtonEnum m_button;
		private PropertyColl m_props;
		private bool m_bAllRequiredFilledBeforeShow;
		private bool m_bCancel;

		public DictPropDialogButtonPressedEventArgs(enDictPropDialogPressedButtonEnum button, PropertyColl props, bool bAllRequiredFilledBeforeShow)
		{
			m_button = button;
			m_props = props;
			m_bAllRequiredFilledBeforeShow = bAllRequiredFilledBeforeShow;
		}

		public enDictPropDialogPressedButtonEnum PressedButton { get { return m_button; } }
		public PropertyColl Properties { get { return m_props; } }
		public bool AllRequiredPropertiesFilledBeforeShow { get { return m_bAllRequiredFilledBeforeShow; } }
		public bool Cancel { get { return m_bCancel; } set { m_bCancel = value; } }
	}

	public delegate void DictPropDialogButtonPressedEventHandler(DictPropDialogButtonPressedEventArgs e);

	/// <summary>
	/// The dictation-properties dialog. PrepareDialogBox reads a dictation's properties,
	/// ShowDialogBox lets the user edit them (the edits go into the dictation object), and
	/// SaveDictationProperties writes them into the dictation's property file.
	/// </summary>
	public class DictationPropertyUI
	{
		#region members

		public event DictPropDialogButtonPressedEventHandler CloseDialogBox;
		public event EditDictationPropertiesVisibilityAndOrderEventHandler EditDictationPropertiesVisibilityAndOrder;

		private DictationPropertyControl m_control;
		private IDictationPropertyInformation[] m_infos = new IDictationPropertyInformation[0];
		private IDictationProperty m_prop;
		private string m_sFile = "";
		private PropertyColl m_prepared = new PropertyColl();

		private enWorklistUserRoleEnum m_role = enWorklistUserRoleEnum.Author;
		private StringCollection m_allowedIDs;
		private StringCollection m_alwaysReadOnlyIDs = new StringCollection();
		private StringCollection m_hiddenIDs;
		private StringCollection m_order;
		private string[] m_tabTitles = new string[0];
		private bool m_bShowAsLocked;
		private bool m_bDisplayDictPropsOnly;
		private bool m_bDisplayFileNameInTitle = true;
		private bool m_bEnableCopyToClipboard = true;
		private bool m_bEnableEditVisibility = true;
		private bool m_bShowWelcomeHelp;
		private bool m_bSkipAllVisible;
		private string m_sOKButtonCaption;
		private string m_sEditedPropertyID;
		private bool m_bDialogCanceled = true;
		private bool m_bSkipAllCanceled;

		#endregion

		public DictationPropertyUI()
		{
		}

		#region setup

		/// <summary>Reads the property configuration.</summary>
		public void Initialize(string sPropConfigFile, WorklistAppType appType)
		{
			m_control = new DictationPropertyControl();
			m_control.Initialize(sPropConfigFile);
			IDictationPropertyConfiguration config = null;
			m_control.GetDictationPropertyConfiguration(ref config);
			IDictationPropertyInformation[] infos = null;
			if (config != null)
				config.GetDictationPropertyInformationForAll(ref infos);
			m_infos = infos == null ? new IDictationPropertyInformation[0] : infos;
		}

		public string[] TabTitles { get { return m_tabTitles; } set { m_tabTitles = value == null ? new string[0] : value; } }
		public StringCollection AlwaysReadOnlyPropIDs { get { return m_alwaysReadOnlyIDs; } set { m_alwaysReadOnlyIDs = value == null ? new StringCollection() : value; } }

		#endregion

		#region per-show configuration

		public enWorklistUserRoleEnum Role { get { return m_role; } set { m_role = value; } }
		/// <summary>The properties offered; null for all.</summary>
		public StringCollection AllowedDictPropIDs { get { return m_allowedIDs; } set { m_allowedIDs = value; } }
		public bool ShowAsLocked { get { return m_bShowAsLocked; } set { m_bShowAsLocked = value; } }
		public bool DisplayDictPropsOnly { get { return m_bDisplayDictPropsOnly; } set { m_bDisplayDictPropsOnly = value; } }
		public bool DisplayFileNameInTitle { get { return m_bDisplayFileNameInTitle; } set { m_bDisplayFileNameInTitle = value; } }
		public bool EnableCopyToClipboard { get { return m_bEnableCopyToClipboard; } set { m_bEnableCopyToClipboard = value; } }
		public bool EnableEditVisibility { get { return m_bEnableEditVisibility; } set { m_bEnableEditVisibility = value; } }
		public bool ShowWelcomeHelp { get { return m_bShowWelcomeHelp; } set { m_bShowWelcomeHelp = value; } }
		public bool SkipAllVisible { get { return m_bSkipAllVisible; } set { m_bSkipAllVisible = value; } }
		public string OKButtonCaption { get { return m_sOKButtonCaption; } set { m_sOKButtonCaption = value; } }
		public string EditedPropertyID { get { return m_sEditedPropertyID; } set { m_sEditedPropertyID = value; } }
		/// <summary>IDs of the properties not shown; null when none.</summary>
		public StringCollection HiddenPropertyIDs { get { return m_hiddenIDs; } set { m_hiddenIDs = value; } }
		/// <summary>Order of the properties; null for the configured order.</summary>
		public StringCollection PropertiesOrder { get { return m_order; } set { m_order = value; } }

		#endregion

		#region results

		/// <summary>The properties read by PrepareDialogBox (values as text).</summary>
		public PropertyColl PreparedProperties { get { return m_prepared; } }
		/// <summary>True unless the last dialog closed with OK.</summary>
		public bool DialogCanceled { get { return m_bDialogCanceled; } }
		/// <summary>True when the last dialog closed with "Skip all".</summary>
		public bool SkipAllCanceled { get { return m_bSkipAllCanceled; } }

		#endregion

		#region prepare

		public void PrepareDialogBox(string sDictFile)
		{
			PrepareDialogBox(sDictFile, false);
		}

		/// <summary>Reads the properties of the dictation (or stand-alone property file).</summary>
		public void PrepareDialogBox(string sDictFile, bool bReload)
		{
			if (m_control == null)
				throw new InvalidOperationException("DictationPropertyUI is not initialized.");
			m_sFile = sDictFile == null ? "" : sDictFile;
			IDictationProperty prop = null;
			m_control.GetDictationProperty(m_sFile, ref prop);
			if (prop == null)
				throw new InvalidOperationException("'" + m_sFile + "' is no dictation.");
			m_prop = prop;
			m_prepared = new PropertyColl();
			foreach (IDictationPropertyInformation info in orderedInfos())
			{
				if (m_allowedIDs != null && !m_allowedIDs.Contains(info.PropertyIdentifier))
					continue;
				m_prepared.Add(createProperty(info));
			}
		}

		private List<IDictationPropertyInformation> orderedInfos()
		{
			List<IDictationPropertyInformation> list = new List<IDictationPropertyInformation>(m_infos);
			if (m_order == null || m_order.Count == 0)
				return list;
			List<IDictationPropertyInformation> ordered = new List<IDictationPropertyInformation>();
			foreach (string sID in m_order)
			{
				IDictationPropertyInformation info = list.Find(delegate(IDictationPropertyInformation i) { return i.PropertyIdentifier == sID; });
				if (info != null)
				{
					ordered.Add(info);
					list.Remove(info);
				}
			}
			ordered.AddRange(list);
			return ordered;
		}

		private bool IsAuthor { get { return m_role == enWorklistUserRoleEnum.Author; } }

		private Property createProperty(IDictationPropertyInformation info)
		{
			Property p = new Property(info.PropertyIdentifier, info.DisplayName, "");
			p.Type = info.Type;
			p.Required = IsAuthor ? info.RequiredByAuthor : info.RequiredByTranscriptionist;
			p.Editable = !m_bShowAsLocked && !m_alwaysReadOnlyIDs.Contains(info.PropertyIdentifier)
				&& (IsAuthor ? info.EditableByAuthor : info.EditableByTranscriptionist);
			p.Visible = m_hiddenIDs == null || !m_hiddenIDs.Contains(info.PropertyIdentifier);
			if (info.EnumValues != null && info.EnumValues.Length > 0 && !isMultiEnum(info.Type))
			{
				EnumValueCollection evc = new EnumValueCollection();
				foreach (IEnumDescription ed in info.EnumValues)
					evc.Add(new EnumValue(ed.Value, ed.Identifier));
				p.EnumValues = evc;
			}
			else if (isBool(info.Type))
				p.EnumValues = EnumHelper.YesNoEnumValues;
			object value = null;
			try
			{
				m_prop.GetCustomProperty(info.PropertyIdentifier, ref value);
			}
			catch
			{
				value = null;
			}
			p.Value = valueToText(info, value);
			return p;
		}

		#endregion

		#region value conversion

		private static bool isBool(enBasicTypes t)
		{
			return t == enBasicTypes.enBoolType || t == enBasicTypes.Bool || t == enBasicTypes.bstBool || t == enBasicTypes.BOOLEAN;
		}

		private static bool isMultiEnum(enBasicTypes t)
		{
			return t == enBasicTypes.type_multiple_enumeration || t == enBasicTypes.MultiEnumFlags;
		}

		private static bool isDate(enBasicTypes t)
		{
			return t == enBasicTypes.enDateTimeType || t == enBasicTypes.enTimeType || t == enBasicTypes.DateTime || t == enBasicTypes.DATE || t == enBasicTypes.biDate;
		}

		private static bool isInt(enBasicTypes t)
		{
			return t == enBasicTypes.enIntType || t == enBasicTypes.Int || t == enBasicTypes.LONG || t == enBasicTypes.biInteger;
		}

		private static string enumText(IDictationPropertyInformation info, int iValue)
		{
			if (info.EnumValues != null)
				foreach (IEnumDescription ed in info.EnumValues)
					if (ed.Value == iValue)
						return ed.Identifier;
			return iValue.ToString(CultureInfo.InvariantCulture);
		}

		private static string valueToText(IDictationPropertyInformation info, object value)
		{
			if (value == null || value is DBNull)
				return "";
			if (isBool(info.Type))
				return EnumHelper.getDbStringFromBool(value is bool ? (bool)value : EnumHelper.getBoolFromDbString(value.ToString()));
			if (value is DateTime)
			{
				DateTime dt = (DateTime)value;
				return dt == DateTime.MinValue ? "" : dt.ToString("G", CultureInfo.CurrentCulture);
			}
			if (isMultiEnum(info.Type))
			{
				List<string> texts = new List<string>();
				foreach (string s in value.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					int i;
					texts.Add(int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? enumText(info, i) : s.Trim());
				}
				return string.Join(";", texts.ToArray());
			}
			if (info.EnumValues != null && info.EnumValues.Length > 0 && (value is int || value is long || value is short))
				return enumText(info, Convert.ToInt32(value, CultureInfo.InvariantCulture));
			if (value is IFormattable)
				return ((IFormattable)value).ToString(null, CultureInfo.CurrentCulture);
			return value.ToString();
		}

		private static object textToValue(IDictationPropertyInformation info, string sText)
		{
			if (isBool(info.Type))
				return EnumHelper.getBoolFromDbString(sText);
			if (isDate(info.Type))
			{
				DateTime dt;
				if (sText.Trim() == "")
					return DateTime.MinValue;
				if (DateTime.TryParse(sText, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
					return dt;
				return sText;
			}
			if (isMultiEnum(info.Type))
			{
				List<string> ids = new List<string>();
				foreach (string s in sText.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string sID = s.Trim();
					if (info.EnumValues != null)
						foreach (IEnumDescription ed in info.EnumValues)
							if (ed.Identifier == sID)
								sID = ed.Value.ToString(CultureInfo.InvariantCulture);
					ids.Add(sID);
				}
				return string.Join(",", ids.ToArray());
			}
			if (info.EnumValues != null && info.EnumValues.Length > 0)
			{
				foreach (IEnumDescription ed in info.EnumValues)
					if (ed.Identifier == sText)
						return ed.Value;
				int iv;
				if (int.TryParse(sText, NumberStyles.Integer, CultureInfo.InvariantCulture, out iv))
					return iv;
				return sText;
			}
			if (isInt(info.Type))
			{
				int i;
				if (int.TryParse(sText, NumberStyles.Integer, CultureInfo.CurrentCulture, out i))
					return i;
				return sText.Trim() == "" ? (object)0 : sText;
			}
			if (info.Type == enBasicTypes.enFloatType)
			{
				double d;
				if (double.TryParse(sText, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
					return d;
				return sText;
			}
			return sText;
		}

		private IDictationPropertyInformation infoOf(string sID)
		{
			foreach (IDictationPropertyInformation info in m_infos)
				if (info.PropertyIdentifier == sID)
					return info;
			return null;
		}

		#endregion

		#region show

		public void ShowDialogBox(Form owner)
		{
			ShowDialogBox(owner, false);
		}

		/// <summary>Shows the prepared properties for editing; the edits go into the dictation object on OK.</summary>
		public void ShowDialogBox(Form owner, bool bAlwaysOnTop)
		{
			if (m_prop == null)
				throw new InvalidOperationException("PrepareDialogBox must be called first.");
			m_bDialogCanceled = true;
			m_bSkipAllCanceled = false;
			bool bAllRequiredBefore = PropertyControls.Classes.PropertyControlHelperFunctions.validateAllRequiredAttributes(m_prepared);
			Dictionary<string, string> before = new Dictionary<string, string>();
			foreach (Property p in m_prepared)
				before[p.UniqueID] = p.Value;

			using (FrmPropertyList frm = new FrmPropertyList())
			{
				string sTitle = "Dictation properties";
				if (m_bDisplayFileNameInTitle && m_prop.DictationFileName != null && m_prop.DictationFileName != "")
					sTitle += " - " + System.IO.Path.GetFileName(m_prop.DictationFileName);
				frm.Text = sTitle;
				frm.TopMost = bAlwaysOnTop;
				if (m_sOKButtonCaption != null && m_sOKButtonCaption != "")
					frm.OKButtonText = m_sOKButtonCaption;
				bool bClosingBySkip = false;
				if (m_bSkipAllVisible)
					frm.addButtonLeftOfOK("Skip all", delegate
					{
						bClosingBySkip = true;
						m_bSkipAllCanceled = true;
						frm.DialogResult = DialogResult.Cancel;
						frm.Close();
					});
				if (m_bEnableEditVisibility && EditDictationPropertiesVisibilityAndOrder != null)
					frm.addButtonLeftOfOK("Fields...", delegate
					{
						EditDictationPropertiesVisibilityAndOrder(new EditDictationPropertiesVisibilityAndOrderEventArgs());
					});
				frm.Properties = m_prepared;
				if (m_sEditedPropertyID != null && m_sEditedPropertyID != "")
					frm.editProperty(m_sEditedPropertyID);
				frm.OKButtonClick += delegate(PropertyControls.PropertyListCancelEventArgs e)
				{
					DictPropDialogButtonPressedEventArgs args = new DictPropDialogButtonPressedEventArgs(enDictPropDialogPressedButtonEnum.enOkButton, e.Properties, bAllRequiredBefore);
					if (CloseDialogBox != null)
						CloseDialogBox(args);
					e.Cancel = args.Cancel;
				};
				frm.FormClosing += delegate(object sender, FormClosingEventArgs e)
				{
					if (frm.DialogResult == DialogResult.OK)
						return;
					DictPropDialogButtonPressedEventArgs args = new DictPropDialogButtonPressedEventArgs(
						bClosingBySkip ? enDictPropDialogPressedButtonEnum.enSkipAllButton : enDictPropDialogPressedButtonEnum.enCancelButton,
						m_prepared, bAllRequiredBefore);
					if (CloseDialogBox != null)
						CloseDialogBox(args);
					if (args.Cancel)
					{
						e.Cancel = true;
						bClosingBySkip = false;
						m_bSkipAllCanceled = false;
					}
				};
				DialogResult res = frm.ShowDialog(owner);
				m_bDialogCanceled = res != DialogResult.OK;
			}

			if (m_bDialogCanceled)
			{
				foreach (Property p in m_prepared)
					if (before.ContainsKey(p.UniqueID))
						p.Value = before[p.UniqueID];
				return;
			}
			// the changed values go into the dictation object
			foreach (Property p in m_prepared)
			{
				string sOld;
				if (!p.Editable || (before.TryGetValue(p.UniqueID, out sOld) && sOld == p.Value))
					continue;
				IDictationPropertyInformation info = infoOf(p.UniqueID);
				if (info == null)
					continue;
				m_prop.SetCustomProperty(p.UniqueID, textToValue(info, p.Value));
			}
		}

		#endregion

		#region save

		/// <summary>Writes the properties into the dictation's property file.</summary>
		public void SaveDictationProperties()
		{
			if (m_prop != null)
				m_prop.SaveDictationProperties();
		}

		public void SaveDictationProperties(enPropertySaveMode mode)
		{
			if (m_prop != null)
				m_prop.SaveDictationProperties(mode);
		}

		#endregion
	}
}
