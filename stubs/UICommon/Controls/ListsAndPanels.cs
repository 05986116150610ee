// Stand-in for the UICommon controls library (UICommon.Controls.PriorityList, .FolderList and the
// settings panel bases), written from this program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.PriorityList
{
	/// <summary>
	/// Colour and urgency of each dictation priority (0..15), stored as base64 text in the setting
	/// List_DictationPriorityList.
	/// </summary>
	public class PriorityList
	{
		/// <summary>Highest priority value.</summary>
		public const int MAX_PRIORITY = 15;
		/// <summary>Lowest priority that is urgent by default.</summary>
		public const int DEFAULT_URGENT_PRIORITY = 8;

		private Color[] m_colors = new Color[MAX_PRIORITY + 1];
		private bool[] m_urgent = new bool[MAX_PRIORITY + 1];

		public PriorityList()
		{
			InitializeDefaults();
		}

		/// <summary>Black for normal, red and urgent from priority 8 on.</summary>
		public void InitializeDefaults()
		{
			for (int i = 0; i <= MAX_PRIORITY; i++)
			{
				m_urgent[i] = i >= DEFAULT_URGENT_PRIORITY;
				m_colors[i] = m_urgent[i] ? Color.Red : Color.Black;
			}
		}

		private static int clamp(int iPriority)
		{
			return Math.Max(0, Math.Min(MAX_PRIORITY, iPriority));
		}

		public Color GetColor(int iPriority) { return m_colors[clamp(iPriority)]; }
		public bool IsUrgent(int iPriority) { return m_urgent[clamp(iPriority)]; }

		/// <summary>Reads "priority:ARGB:urgent;..." from base64; unreadable text gives the defaults.</summary>
		public void fromBase64(string sBase64)
		{
			InitializeDefaults();
			if (sBase64 == null || sBase64.Trim() == "")
				return;
			try
			{
				string s = Encoding.UTF8.GetString(Convert.FromBase64String(sBase64.Trim()));
				foreach (string sEntry in s.Split(';'))
				{
					string[] parts = sEntry.Split(':');
					int iPrio, iArgb;
					if (parts.Length != 3
						|| !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out iPrio)
						|| !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out iArgb)
						|| iPrio < 0 || iPrio > MAX_PRIORITY)
						continue;
					m_colors[iPrio] = Color.FromArgb(iArgb);
					m_urgent[iPrio] = parts[2] == "1";
				}
			}
			catch (FormatException)
			{
				InitializeDefaults();
			}
		}

	}
}

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.FolderList
{
	/// <summary>List entry of a folder; shows its display name.</summary>
	public class FolderListItem
	{
		private FolderItem m_folderItem;

		public FolderListItem(FolderItem folderItem)
		{
			m_folderItem = folderItem;
		}

		public FolderItem FolderItem { get { return m_folderItem; } }

		public override string ToString()
		{
			if (m_folderItem == null)
				return "";
			return m_folderItem.DisplayName != "" ? m_folderItem.DisplayName : FolderType.getLocalizedText(m_folderItem.Type);
		}
	}

	/// <summary>The "new folder" menu of the folder tree.</summary>
	public class FolderListPanel
	{
		/// <summary>Menu entry for one creatable kind of folder.</summary>
		public class NewFolderMenuItem : MenuItem
		{
			private FolderType m_folderType;

			public NewFolderMenuItem(FolderType folderType, EventHandler onClick)
				: base(FolderType.getLocalizedText(folderType), onClick)
			{
				m_folderType = folderType;
			}

			public FolderType FolderType { get { return m_folderType; } }
		}

		/// <summary>Kinds of which a user may have several folders.</summary>
		private static bool isMultiInstance(FolderType ft)
		{
			return ft == FolderType.GENERIC_FOLDER || ft == FolderType.VIRTUAL_FOLDER
				|| ft == FolderType.TRAN_PENDING_FOLDER || ft == FolderType.PUREPHYS_FOLDER;
		}

		/// <summary>
		/// Shows at the mouse position a menu of the creatable kinds; a kind that may exist once
		/// and exists already is disabled. The chosen entry (a NewFolderMenuItem) is the sender of onClick.
		/// </summary>
		public static void showSelectedNewFolderDialog(UltraTree tree, EventHandler onClick, FolderType[] creatableTypes, FolderItem[] existing)
		{
			ContextMenu menu = new ContextMenu();
			if (creatableTypes != null)
			{
				foreach (FolderType ft in creatableTypes)
				{
					NewFolderMenuItem mi = new NewFolderMenuItem(ft, onClick);
					if (!isMultiInstance(ft) && existing != null)
						foreach (FolderItem fi in existing)
							if (fi.Type == ft)
								mi.Enabled = false;
					menu.MenuItems.Add(mi);
				}
			}
			if (menu.MenuItems.Count == 0 || tree == null)
				return;
			Point pt = tree.PointToClient(Control.MousePosition);
			if (!tree.ClientRectangle.Contains(pt))
				pt = new Point(10, 10);
			menu.Show(tree, pt);
		}
	}
}

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>How a settings panel works: for the user, or in one of the admin wizards.</summary>
	public enum SettingsWorkingStyleEnum
	{
		WS_USER_INI = 0,
		UserSettings = 1,
		UserAdmin = 2,
		SysAdmin = 3,
		SystemAdmin = 3,
		Wizard = 4
	}

	/// <summary>Base of tabbed wizard panels.</summary>
	public class SettingsPanelBase : UserControl
	{
		/// <summary>Panel holding all controls.</summary>
		protected Panel panAll;

		public SettingsPanelBase()
		{
			panAll = new Panel();
			panAll.Dock = DockStyle.Fill;
			Controls.Add(panAll);
		}

		/// <summary>The tab control of the panel (derived panels return theirs).</summary>
		protected virtual UltraTabControl TabCtrl { get { return null; } }

		/// <summary>Help topic of the panel.</summary>
		public virtual int HelpID { get { return 0; } }

		/// <summary>The tab with the given key or page name; null if missing.</summary>
		protected UltraTab getUltraTabByName(string sName)
		{
			UltraTabControl tc = TabCtrl;
			if (tc == null)
				return null;
			foreach (UltraTab tab in tc.Tabs)
				if (tab.Key == sName || (tab.TabPage != null && tab.TabPage.Name == sName))
					return tab;
			return null;
		}
	}
}
