// Stand-in for the UICommon user-settings library (UICommon.UserSettings.LocalPreferencesManager),
// written from this program's calls: the per-machine UI preferences (window, grid and tree state,
// selected folder, filters, hidden properties, updater dates) kept in an XML file.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings
{
	#region preference value classes

	/// <summary>Stored visibility of a UI element (toolbar, status bar, folder tree, grid lines).</summary>
	public class UIItemInfo
	{
		private bool m_bVisible;
		public UIItemInfo(bool bVisible) { m_bVisible = bVisible; }
		public bool Visible { get { return m_bVisible; } }
	}

	/// <summary>Stored width of a UI element.</summary>
	public class UIItemInfoWithWidth : UIItemInfo
	{
		private int m_iWidth;
		public UIItemInfoWithWidth(int iWidth) : base(true) { m_iWidth = iWidth; }
		public int Width { get { return m_iWidth; } }
	}

	/// <summary>Stored expanded state of a folder tree node.</summary>
	public class FolderExpandedStateInfo
	{
		private bool m_bIsExpanded;
		public FolderExpandedStateInfo(bool bIsExpanded) { m_bIsExpanded = bIsExpanded; }
		public bool IsExpanded { get { return m_bIsExpanded; } }
	}

	/// <summary>Stored selected folder: its type and path.</summary>
	public class SelectedFolderInfo
	{
		private FolderType m_folderType;
		private string m_sPath;

		public SelectedFolderInfo(FolderType folderType, string sPath)
		{
			m_folderType = folderType;
			m_sPath = sPath == null ? "" : sPath;
		}

		public FolderType StoredFolderType { get { return m_folderType; } }
		public string StoredFolderPath { get { return m_sPath; } }
	}

	/// <summary>Stored file-list filter and whether it is switched on.</summary>
	public class FilteringInfo
	{
		private GridFilter m_filter;
		private bool m_bFilterActive;

		public FilteringInfo(GridFilter filter, bool bFilterActive)
		{
			m_filter = filter;
			m_bFilterActive = bFilterActive;
		}

		public GridFilter Filter { get { return m_filter; } }
		public bool FilterActive { get { return m_bFilterActive; } }
	}

	/// <summary>Stored date of the last run of an updater check.</summary>
	public class UpdaterInfo
	{
		private DateTime m_dtLastRun;
		public UpdaterInfo(DateTime dtLastRun) { m_dtLastRun = dtLastRun; }
		public DateTime LastRunDateTime { get { return m_dtLastRun; } }
	}

	/// <summary>
	/// List of dictation property IDs (hidden ones, or their order) as a comma-separated string
	/// and as a collection. An empty list has a null collection.
	/// </summary>
	public class HiddenDictPropertiesInfo
	{
		private StringCollection m_collIDs;

		public HiddenDictPropertiesInfo(string sCommaSeparated)
		{
			if (sCommaSeparated == null || sCommaSeparated.Trim() == "")
				return;
			m_collIDs = new StringCollection();
			foreach (string s in sCommaSeparated.Split(','))
				if (s.Trim() != "")
					m_collIDs.Add(s.Trim());
			if (m_collIDs.Count == 0)
				m_collIDs = null;
		}

		public HiddenDictPropertiesInfo(StringCollection collIDs)
		{
			if (collIDs == null || collIDs.Count == 0)
				return;
			m_collIDs = new StringCollection();
			foreach (string s in collIDs)
				m_collIDs.Add(s);
		}

		/// <summary>The IDs; null when there are none.</summary>
		public StringCollection HiddenPropertyIDs { get { return m_collIDs; } }

		/// <summary>The IDs as "A,B,C"; "" when there are none.</summary>
		public string HiddenPropertyIDsAsCommaSeparatedString
		{
			get
			{
				if (m_collIDs == null)
					return "";
				string[] arr = new string[m_collIDs.Count];
				m_collIDs.CopyTo(arr, 0);
				return string.Join(",", arr);
			}
		}
	}

	#endregion

	/// <summary>
	/// The per-machine UI preferences of the worklist, kept as key/value pairs in an XML file in
	/// the user's local application data folder. Every value is stored per role.
	/// </summary>
	public class LocalPreferencesManager
	{
		#region members

		private static LocalPreferencesManager m_I;
		private readonly object m_lock = new object();
		private readonly SortedDictionary<string, string> m_values = new SortedDictionary<string, string>(StringComparer.Ordinal);
		private string m_sFilePath;
		private bool m_bDirty;

		#endregion

		#region singleton

		private LocalPreferencesManager(string sFilePath)
		{
			m_sFilePath = sFilePath;
			load();
		}

		/// <summary>Creates the single instance and reads the preference file.</summary>
		public static void create()
		{
			create(Path.Combine(Common.Utility.DirectoryHelper.LOCAL_USER_PREF_FOLDER, "LocalPreferences.xml"));
		}

		/// <summary>Creates the single instance on the given file.</summary>
		public static void create(string sFilePath)
		{
			m_I = new LocalPreferencesManager(sFilePath);
		}

		/// <summary>The single instance; null before create.</summary>
		public static LocalPreferencesManager I { get { return m_I; } }

		/// <summary>Writes changed preferences to disk; errors are ignored.</summary>
		public static void safeUpdatePreferences()
		{
			try
			{
				if (m_I != null)
					m_I.save();
			}
			catch
			{
			}
		}

		/// <summary>Path of the preference file.</summary>
		public string LocalPreferencesFilePath { get { return m_sFilePath; } }

		#endregion

		#region file

		private void load()
		{
			lock (m_lock)
			{
				m_values.Clear();
				if (!File.Exists(m_sFilePath))
					return;
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(m_sFilePath);
					foreach (XmlNode node in doc.SelectNodes("/LocalPreferences/Item"))
					{
						XmlElement el = node as XmlElement;
						if (el != null && el.HasAttribute("key"))
							m_values[el.GetAttribute("key")] = el.GetAttribute("value");
					}
				}
				catch
				{
					// a damaged file is replaced at the next save
					m_values.Clear();
				}
			}
		}

		private void save()
		{
			lock (m_lock)
			{
				if (!m_bDirty)
					return;
				string sDir = Path.GetDirectoryName(m_sFilePath);
				if (sDir != "" && !Directory.Exists(sDir))
					Directory.CreateDirectory(sDir);
				XmlDocument doc = new XmlDocument();
				doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
				XmlElement root = doc.CreateElement("LocalPreferences");
				doc.AppendChild(root);
				foreach (KeyValuePair<string, string> kv in m_values)
				{
					XmlElement el = doc.CreateElement("Item");
					el.SetAttribute("key", kv.Key);
					el.SetAttribute("value", kv.Value);
					root.AppendChild(el);
				}
				string sTemp = m_sFilePath + ".tmp";
				doc.Save(sTemp);
				if (File.Exists(m_sFilePath))
					File.Delete(m_sFilePath);
				File.Move(sTemp, m_sFilePath);
				m_bDirty = false;
			}
		}

		private string getValue(string sKey)
		{
			lock (m_lock)
			{
				string s;
				return m_values.TryGetValue(sKey, out s) ? s : null;
			}
		}

		private void setValue(string sKey, string sValue)
		{
			lock (m_lock)
			{
				string sOld;
				if (m_values.TryGetValue(sKey, out sOld) && sOld == sValue)
					return;
				m_values[sKey] = sValue;
				m_bDirty = true;
			}
		}

		private void removeValuesStartingWith(string sPrefix)
		{
			lock (m_lock)
			{
				List<string> keys = new List<string>();
				foreach (string k in m_values.Keys)
					if (k.StartsWith(sPrefix, StringComparison.Ordinal))
						keys.Add(k);
				foreach (string k in keys)
					m_values.Remove(k);
				if (keys.Count > 0)
					m_bDirty = true;
			}
		}

		private static string key(int iRole, string sGroup, string sName)
		{
			return iRole.ToString(CultureInfo.InvariantCulture) + "/" + sGroup + "/" + sName;
		}

		#endregion

		#region UI items

		/// <summary>Stored visibility of a UI element ("TB", "SB", "FT", "GLS"); null if never stored.</summary>
		public UIItemInfo loadUIItemInfo(int iRole, string sKey)
		{
			string s = getValue(key(iRole, "UIItem", sKey));
			if (s == null)
				return null;
			return new UIItemInfo(s == "1");
		}

		public void storeUIItemInfo(int iRole, string sKey, bool bVisible)
		{
			setValue(key(iRole, "UIItem", sKey), bVisible ? "1" : "0");
		}

		/// <summary>Stored width of a UI element; null if never stored.</summary>
		public UIItemInfoWithWidth loadUIItemInfoWithWidth(int iRole, string sKey)
		{
			string s = getValue(key(iRole, "UIWidth", sKey));
			int iWidth;
			if (s == null || !int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out iWidth))
				return null;
			return new UIItemInfoWithWidth(iWidth);
		}

		public void storeUIItemInfoWithWidth(int iRole, string sKey, int iWidth)
		{
			setValue(key(iRole, "UIWidth", sKey), iWidth.ToString(CultureInfo.InvariantCulture));
		}

		#endregion

		#region folder tree

		public FolderExpandedStateInfo loadFolderExpandedStateInfo(int iRole, WorklistAppType appType, string sNodeKey)
		{
			string s = getValue(key(iRole, "Expanded_" + appType.ToString(), sNodeKey));
			if (s == null)
				return null;
			return new FolderExpandedStateInfo(s == "1");
		}

		public void storeFolderExpandedStateInfo(int iRole, WorklistAppType appType, string sNodeKey, bool bExpanded)
		{
			setValue(key(iRole, "Expanded_" + appType.ToString(), sNodeKey), bExpanded ? "1" : "0");
		}

		public void clearFolderExpandedStateInfo(int iRole, WorklistAppType appType)
		{
			removeValuesStartingWith(key(iRole, "Expanded_" + appType.ToString(), ""));
		}

		/// <summary>The folder selected at the last exit; null if never stored.</summary>
		public SelectedFolderInfo loadSelectedFolderInfo(int iRole)
		{
			string sType = getValue(key(iRole, "SelectedFolder", "Type"));
			string sPath = getValue(key(iRole, "SelectedFolder", "Path"));
			if (sType == null)
				return null;
			FolderType folderType = folderTypeFromName(sType);
			if (folderType == null)
				return null;
			return new SelectedFolderInfo(folderType, sPath);
		}

		public void storeSelectedFolderInfo(int iRole, FolderType folderType, string sPath)
		{
			string sType = folderTypeToName(folderType);
			if (sType == null)
				return;
			setValue(key(iRole, "SelectedFolder", "Type"), sType);
			setValue(key(iRole, "SelectedFolder", "Path"), sPath == null ? "" : sPath);
		}

		private static string folderTypeToName(FolderType folderType)
		{
			return (object)folderType == null ? null : folderType.Text;
		}

		private static FolderType folderTypeFromName(string sName)
		{
			return FolderType.fromText(sName);
		}

		#endregion

		#region filter

		/// <summary>The stored filter of the file list; null if never stored.</summary>
		public FilteringInfo loadFilteringInfo(int iRole)
		{
			string sActive = getValue(key(iRole, "Filter", "Active"));
			string sFilter = getValue(key(iRole, "Filter", "Definition"));
			if (sActive == null && sFilter == null)
				return null;
			GridFilter filter = null;
			if (sFilter != null && sFilter != "")
				filter = GridFilter.fromPersistString(sFilter);
			return new FilteringInfo(filter, sActive == "1");
		}

		public void storeFilteringInfo(int iRole, bool bFilterActive, GridFilter filter)
		{
			setValue(key(iRole, "Filter", "Active"), bFilterActive ? "1" : "0");
			setValue(key(iRole, "Filter", "Definition"), filter == null ? "" : filter.toPersistString());
		}

		public void storeFilteringInfo(int iRole, bool bFilterActive)
		{
			setValue(key(iRole, "Filter", "Active"), bFilterActive ? "1" : "0");
		}

		#endregion

		#region hidden dictation properties

		public HiddenDictPropertiesInfo loadHiddenDictationPropertiesInfo(int iRole)
		{
			string s = getValue(key(iRole, "DictProps", "Hidden"));
			if (s == null)
				return null;
			return new HiddenDictPropertiesInfo(s);
		}

		public void storeHiddenDictationPropertiesInfo(int iRole, StringCollection collHiddenIDs)
		{
			setValue(key(iRole, "DictProps", "Hidden"), new HiddenDictPropertiesInfo(collHiddenIDs).HiddenPropertyIDsAsCommaSeparatedString);
		}

		#endregion

		#region updater

		public UpdaterInfo loadUpdaterInfo(int iRole, string sID)
		{
			string s = getValue(key(iRole, "Updater", sID));
			DateTime dt;
			if (s == null || !DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dt))
				return null;
			return new UpdaterInfo(dt);
		}

		public void storeUpdaterInfo(int iRole, string sID, DateTime dtLastRun)
		{
			setValue(key(iRole, "Updater", sID), dtLastRun.ToString("o", CultureInfo.InvariantCulture));
		}

		#endregion

		#region grid columns

		/// <summary>
		/// Applies the stored column layout (visibility, order, width, sorting) to the grid.
		/// Returns false when no layout was stored for this grid type.
		/// </summary>
		public bool loadGridColumnSettings(ExecUltraGrid grid, string sGridType)
		{
			if (grid == null)
				return false;
			string s = getValue(key(0, "Grid", sGridType));
			if (s == null || s == "")
				return false;
			// entry: key|hidden|position|width|sort ; entries separated by '\n'
			Dictionary<string, string[]> entries = new Dictionary<string, string[]>();
			foreach (string sLine in s.Split('\n'))
			{
				string[] parts = sLine.Split('|');
				if (parts.Length >= 5)
					entries[unescape(parts[0])] = parts;
			}
			List<KeyValuePair<int, UltraGridColumn>> positions = new List<KeyValuePair<int, UltraGridColumn>>();
			foreach (UltraGridColumn col in grid.Columns)
			{
				string[] parts;
				if (!entries.TryGetValue(col.Key, out parts))
					continue;
				col.Hidden = parts[1] == "1";
				int iPos, iWidth, iSort;
				if (int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out iPos))
					positions.Add(new KeyValuePair<int, UltraGridColumn>(iPos, col));
				if (int.TryParse(parts[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out iWidth) && iWidth > 0)
					col.Width = iWidth;
				if (int.TryParse(parts[4], NumberStyles.Integer, CultureInfo.InvariantCulture, out iSort))
					col.SortIndicator = (SortIndicator)iSort;
			}
			positions.Sort(delegate(KeyValuePair<int, UltraGridColumn> a, KeyValuePair<int, UltraGridColumn> b) { return a.Key.CompareTo(b.Key); });
			foreach (KeyValuePair<int, UltraGridColumn> kv in positions)
				kv.Value.Header.VisiblePosition = kv.Key;
			return true;
		}

		/// <summary>Stores the column layout of the grid.</summary>
		public void storeGridColumnSettings(ExecUltraGrid grid, string sGridType)
		{
			// a grid not yet bound has no layout: the stored one stays
			if (grid == null || grid.Columns.Count == 0)
				return;
			List<string> lines = new List<string>();
			foreach (UltraGridColumn col in grid.Columns)
			{
				lines.Add(escape(col.Key) + "|" + (col.Hidden ? "1" : "0") + "|"
					+ col.Header.VisiblePosition.ToString(CultureInfo.InvariantCulture) + "|"
					+ col.Width.ToString(CultureInfo.InvariantCulture) + "|"
					+ ((int)col.SortIndicator).ToString(CultureInfo.InvariantCulture));
			}
			setValue(key(0, "Grid", sGridType), string.Join("\n", lines.ToArray()));
		}

		private static string escape(string s)
		{
			return (s == null ? "" : s).Replace("%", "%25").Replace("|", "%7C").Replace("\n", "%0A");
		}

		private static string unescape(string s)
		{
			return s.Replace("%0A", "\n").Replace("%7C", "|").Replace("%25", "%");
		}

		#endregion

		#region window placement

		/// <summary>Stored position, size and state of a window.</summary>
		public bool loadWindowPlacement(string sWindowKey, out Rectangle bounds, out FormWindowState state)
		{
			bounds = Rectangle.Empty;
			state = FormWindowState.Normal;
			string s = getValue(key(0, "Window", sWindowKey));
			if (s == null)
				return false;
			string[] parts = s.Split(',');
			int x, y, w, h, st;
			if (parts.Length < 5
				|| !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out x)
				|| !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out y)
				|| !int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out w)
				|| !int.TryParse(parts[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out h)
				|| !int.TryParse(parts[4], NumberStyles.Integer, CultureInfo.InvariantCulture, out st))
				return false;
			bounds = new Rectangle(x, y, w, h);
			state = (FormWindowState)st;
			return true;
		}

		public void storeWindowPlacement(string sWindowKey, Rectangle bounds, FormWindowState state)
		{
			setValue(key(0, "Window", sWindowKey), string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4}",
				bounds.X, bounds.Y, bounds.Width, bounds.Height, (int)state));
		}

		#endregion
	}
}
