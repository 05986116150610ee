// Stand-in for the UICommon UI helper library (UICommon.UIHelper), written from this program's
// calls: grid, toolbar, tree, file-dialog and property-list helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper
{
	/// <summary>Grid helpers.</summary>
	public static class GridHelper
	{
		/// <summary>Deselects all rows.</summary>
		public static void clearSelectionRowsFast(UltraGrid grid)
		{
			if (grid != null)
				grid.ClearSelection();
		}

		/// <summary>
		/// Sets the column captions from the resources: key "DBCOL_NAME_&lt;column key&gt;"; columns
		/// without an entry keep their caption.
		/// </summary>
		public static void setGridDBColumnCaptions(UltraGrid grid, ResourceManagerBase resMan)
		{
			if (grid == null || resMan == null)
				return;
			foreach (UltraGridBand band in grid.DisplayLayout.Bands)
			{
				foreach (UltraGridColumn col in band.Columns)
				{
					string sKey = "DBCOL_NAME_" + col.Key;
					string s = resMan.GetString(sKey, false);
					if (s != null && s != "" && s != sKey)
						col.Header.Caption = s;
				}
			}
		}

		/// <summary>Selects (only) the first row whose column has the value.</summary>
		public static void selectRowByColumnValue(ExecUltraGrid grid, string sColumn, string sValue)
		{
			if (grid == null)
				return;
			foreach (UltraGridRow row in grid.Rows)
			{
				object o = row.Cells[sColumn].Value;
				if (o != null && string.Compare(o.ToString(), sValue, StringComparison.OrdinalIgnoreCase) == 0)
				{
					grid.ClearSelection();
					row.Selected = true;
					row.Activate();
					return;
				}
			}
		}

		/// <summary>Scrolls the first selected row into view.</summary>
		public static void scrollSelectedGridRowIntoView(ExecUltraGrid grid)
		{
			if (grid == null)
				return;
			UltraGridRow row = grid.SelectedRow;
			if (row != null)
				grid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(row);
		}

		/// <summary>Selects the row of the index, or the last row when the index is past the end.</summary>
		public static void setRowSelectedByIndexOrLastRow(ExecUltraGrid grid, int iIndex)
		{
			if (grid == null || grid.Rows.Count == 0)
				return;
			int i = Math.Max(0, Math.Min(iIndex, grid.Rows.Count - 1));
			grid.ClearSelection();
			UltraGridRow row = grid.Rows[i];
			row.Selected = true;
			row.Activate();
		}
	}

	/// <summary>Preset file dialogs.</summary>
	public static class OpenFileHelper
	{
		public static OpenFileDialog getOpenFileDialog(string sFilter)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = sFilter;
			dlg.CheckFileExists = true;
			dlg.RestoreDirectory = true;
			return dlg;
		}

		public static OpenFileDialog getOpenFileDialogMultiSelect()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Multiselect = true;
			dlg.CheckFileExists = true;
			dlg.RestoreDirectory = true;
			return dlg;
		}

		public static SaveFileDialog getSaveFileDialog(string sInitialPath, string sFilter)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = sFilter;
			// the initial path is a folder, or a file (its folder, the file name proposed)
			if (sInitialPath != null && System.IO.File.Exists(sInitialPath))
			{
				dlg.InitialDirectory = System.IO.Path.GetDirectoryName(sInitialPath);
				dlg.FileName = System.IO.Path.GetFileName(sInitialPath);
			}
			else if (sInitialPath != null && sInitialPath != "")
				dlg.InitialDirectory = sInitialPath;
			dlg.OverwritePrompt = true;
			dlg.RestoreDirectory = true;
			return dlg;
		}
	}

	/// <summary>Property list helpers.</summary>
	public static class PropertyHelper
	{
		public const string CLIPBOARD_FIELD_DELIMITER = "\t";
		public const string CLIPBOARD_ROW_DELIMITER = "\r\n";

		/// <summary>"Name\tValue" lines of the visible properties.</summary>
		public static string createClipboardStringFromPropertyCollection(PropertyColl props)
		{
			StringBuilder sb = new StringBuilder();
			if (props == null)
				return "";
			foreach (Property p in props)
			{
				if (!p.Visible)
					continue;
				if (sb.Length > 0)
					sb.Append(CLIPBOARD_ROW_DELIMITER);
				sb.Append(p.Name).Append(CLIPBOARD_FIELD_DELIMITER).Append((p.Value == null ? "" : p.Value).Replace(CLIPBOARD_ROW_DELIMITER, " "));
			}
			return sb.ToString();
		}

		public static void showMissingRequiredPropertiesDialog(Form owner)
		{
			MessageBox.Show(owner, ResManUICommon.GetString(ResIdsUICommon.ERROR_REQUIRED_PROPERTIES_MISSING),
				ResManUICommon.GetString(ResIdsUICommon.ERROR_GENERIC_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void showProblematicDirectoryAndFilePropertiesDialog(Form owner)
		{
			MessageBox.Show(owner, ResManUICommon.GetString(ResIdsUICommon.ERROR_DIR_OR_FILE_PROPERTY_IS_INVALID),
				ResManUICommon.GetString(ResIdsUICommon.ERROR_GENERIC_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}

	/// <summary>Toolbar helpers.</summary>
	public static class ToolbarHelper
	{
		/// <summary>The manager's tool of a tool instance.</summary>
		public static ToolBase getRootTool(ToolBase tool)
		{
			if (tool == null || tool.IsRootTool || tool.ToolbarsManager == null)
				return tool;
			ToolsCollection tools = tool.ToolbarsManager.Tools;
			return tools.Exists(tool.Key) ? tools[tool.Key] : tool;
		}

		/// <summary>Keys of the tools.</summary>
		public static string[] getToolKeysArray(IEnumerable tools)
		{
			List<string> keys = new List<string>();
			if (tools != null)
				foreach (ToolBase t in tools)
					keys.Add(t.Key);
			return keys.ToArray();
		}

		/// <summary>Removes the manager's tools of the keys (and so all their instances).</summary>
		public static void removeTools(UltraToolbarsManager tm, string[] keys)
		{
			if (tm == null || keys == null)
				return;
			foreach (string k in keys)
				if (tm.Tools.Exists(k))
					tm.Tools.Remove(tm.Tools[k]);
		}
	}

	/// <summary>Tree helpers.</summary>
	public static class TreeHelper
	{
		/// <summary>The visible root nodes.</summary>
		public static UltraTreeNode[] getVisibleTopNodes(UltraTree tree)
		{
			List<UltraTreeNode> list = new List<UltraTreeNode>();
			if (tree != null)
				foreach (UltraTreeNode n in tree.Nodes)
					if (n.Visible)
						list.Add(n);
			return list.ToArray();
		}
	}

	/// <summary>Enables controls while a radio button is checked.</summary>
	public class ControlAccessHelper
	{
		private static readonly ControlAccessHelper m_I = new ControlAccessHelper();

		public static ControlAccessHelper I { get { return m_I; } }

		/// <summary>The control is enabled exactly while the radio button is checked.</summary>
		public void AddWatchedControl(RadioButton rb, Control watched)
		{
			if (rb == null || watched == null)
				return;
			watched.Enabled = rb.Checked;
			rb.CheckedChanged += delegate { watched.Enabled = rb.Checked; };
		}
	}
}
