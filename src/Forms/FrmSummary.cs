/*
 * Keeps log items in a hashtable keyed by a per-item GUID string and mirrors each one as a row of
 * a typed table bound to the grid. AddLogItem stores the item and appends its row, and
 * UpdatelogItem finds that row again by the same key to rewrite the name and description. The copy
 * button and the double-click handler go the other way: they read the LOG_ID cell of a grid row
 * and look the item up in the hashtable.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Collections;
	using System.Text;
	using System.Windows.Forms;
	using System.Resources;
	using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
	using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
	using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
	using Zentevik.GALNENIA.SpeechExec.UICommon.Help;

	/// <summary>
	/// Form showing a summary list of log items.
	/// </summary>
	public class FrmSummary : FrmBase
	{
		private ExecUltraGrid gri;

		// dictionary with all the added log items, by their keys
		private System.Collections.Hashtable m_hshLogItems;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnCopyToClipboard;
		private DSLOG m_ds;
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Constructor to start an intance of this logger form.
		/// </summary>
		public FrmSummary()
			:base()
		{
			Trace.LogEnter("FrmSummary", "FrmSummary");
			InitializeComponent();
			this.HelpWrapperObject = Worklist.Help.I;
			m_ds = new DSLOG();
			// The table is bound before InitGrid runs, because InitGrid indexes the band's
			// columns, which come from the bound table.
			this.gri.DataSource = m_ds.LOGENTRY;
			InitGrid();
			// The capacity of 6 is only a starting size; the table grows as items are added.
			m_hshLogItems = new System.Collections.Hashtable(6);

		}


		protected override void Dispose( bool disposing )
		{
			Trace.LogEnter("FrmSummary", "Dispose", "{0}", disposing);
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmSummary));this.btnClose = new System.Windows.Forms.Button();this.btnCopyToClipboard = new System.Windows.Forms.Button();this.gri = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGrid();((System.ComponentModel.ISupportInitialize)(this.gri)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.AccessibleDescription = ((string)(resources.GetObject("btnClose.AccessibleDescription")));
			this.btnClose.AccessibleName = ((string)(resources.GetObject("btnClose.AccessibleName")));
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnClose.Anchor")));
			this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnClose.Dock")));
			this.btnClose.Enabled = ((bool)(resources.GetObject("btnClose.Enabled")));
			this.btnClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnClose.FlatStyle")));
			this.btnClose.Font = ((System.Drawing.Font)(resources.GetObject("btnClose.Font")));
			this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
			this.btnClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClose.ImageAlign")));
			this.btnClose.ImageIndex = ((int)(resources.GetObject("btnClose.ImageIndex")));
			this.btnClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnClose.ImeMode")));
			this.btnClose.Location = ((System.Drawing.Point)(resources.GetObject("btnClose.Location")));
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnClose.RightToLeft")));
			this.btnClose.Size = ((System.Drawing.Size)(resources.GetObject("btnClose.Size")));
			this.btnClose.TabIndex = ((int)(resources.GetObject("btnClose.TabIndex")));
			this.btnClose.Text = resources.GetString("btnClose.Text");
			this.btnClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClose.TextAlign")));
			this.btnClose.Visible = ((bool)(resources.GetObject("btnClose.Visible")));
			// 
			// btnCopyToClipboard
			// 
			this.btnCopyToClipboard.AccessibleDescription = ((string)(resources.GetObject("btnCopyToClipboard.AccessibleDescription")));
			this.btnCopyToClipboard.AccessibleName = ((string)(resources.GetObject("btnCopyToClipboard.AccessibleName")));
			this.btnCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCopyToClipboard.Anchor")));
			this.btnCopyToClipboard.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCopyToClipboard.BackgroundImage")));
			this.btnCopyToClipboard.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCopyToClipboard.Dock")));
			this.btnCopyToClipboard.Enabled = ((bool)(resources.GetObject("btnCopyToClipboard.Enabled")));
			this.btnCopyToClipboard.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCopyToClipboard.FlatStyle")));
			this.btnCopyToClipboard.Font = ((System.Drawing.Font)(resources.GetObject("btnCopyToClipboard.Font")));
			this.btnCopyToClipboard.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyToClipboard.Image")));
			this.btnCopyToClipboard.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCopyToClipboard.ImageAlign")));
			this.btnCopyToClipboard.ImageIndex = ((int)(resources.GetObject("btnCopyToClipboard.ImageIndex")));
			this.btnCopyToClipboard.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCopyToClipboard.ImeMode")));
			this.btnCopyToClipboard.Location = ((System.Drawing.Point)(resources.GetObject("btnCopyToClipboard.Location")));
			this.btnCopyToClipboard.Name = "btnCopyToClipboard";
			this.btnCopyToClipboard.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCopyToClipboard.RightToLeft")));
			this.btnCopyToClipboard.Size = ((System.Drawing.Size)(resources.GetObject("btnCopyToClipboard.Size")));
			this.btnCopyToClipboard.TabIndex = ((int)(resources.GetObject("btnCopyToClipboard.TabIndex")));
			this.btnCopyToClipboard.Text = resources.GetString("btnCopyToClipboard.Text");
			this.btnCopyToClipboard.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCopyToClipboard.TextAlign")));
			this.btnCopyToClipboard.Visible = ((bool)(resources.GetObject("btnCopyToClipboard.Visible")));
			this.btnCopyToClipboard.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
			// 
			// gri
			// 
			this.gri.AccessibleDescription = ((string)(resources.GetObject("gri.AccessibleDescription")));
			this.gri.AccessibleName = ((string)(resources.GetObject("gri.AccessibleName")));
			this.gri.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gri.Anchor")));
			this.gri.AutoApplySorting = true;
			this.gri.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gri.BackgroundImage")));
			this.gri.Cursor = System.Windows.Forms.Cursors.Hand;
			this.gri.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.gri.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.gri.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.gri.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.gri.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.gri.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.gri.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			this.gri.DisplayLayout.Override.GroupByRowDescriptionMask = resources.GetString("resource.GroupByRowDescriptionMask");
			this.gri.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.gri.DisplayLayout.Override.NullText = resources.GetString("resource.NullText");
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
			this.gri.DisplayLayout.Override.RowAlternateAppearance = appearance;
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			this.gri.DisplayLayout.Override.RowAppearance = appearance1;
			this.gri.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.gri.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.gri.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.gri.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.gri.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.gri.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.gri.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.gri.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.gri.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.gri.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gri.Dock")));
			this.gri.Enabled = ((bool)(resources.GetObject("gri.Enabled")));
			this.gri.Font = ((System.Drawing.Font)(resources.GetObject("gri.Font")));
			this.gri.GridLinesVisible = true;
			this.gri.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gri.ImeMode")));
			this.gri.Location = ((System.Drawing.Point)(resources.GetObject("gri.Location")));
			this.gri.Name = "gri";
			this.gri.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gri.RightToLeft")));
			this.gri.Size = ((System.Drawing.Size)(resources.GetObject("gri.Size")));
			this.gri.TabIndex = ((int)(resources.GetObject("gri.TabIndex")));
			this.gri.TabStop = false;
			this.gri.Text = resources.GetString("gri.Text");
			this.gri.Visible = ((bool)(resources.GetObject("gri.Visible")));
			this.gri.DoubleClick += new System.EventHandler(this.gri_DoubleClick);
			// 
			// FrmSummary
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnClose;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.gri);
			this.Controls.Add(this.btnCopyToClipboard);
			this.Controls.Add(this.btnClose);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FrmSummary";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			((System.ComponentModel.ISupportInitialize)(this.gri)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		internal void AddLogItem(LogItem logItem)
		{
			Trace.LogEnter("FrmSummary", "addLogItem");

			// Hashtable.Add throws on a duplicate key, so adding the same LogItem twice fails
			// before a second grid row is created.
			m_hshLogItems.Add(logItem.ItemKey, logItem);
			AddlogItemToGrid(logItem);
		}

		internal void UpdatelogItem(LogItem logItem)
		{
			Trace.LogEnter("FrmSummary", "updatelogItem");
			// Items that were never added have no row and are silently ignored.
			DSLOG.LOGENTRYRow logEntryRow = m_ds.LOGENTRY.FindByLOG_ID(logItem.ItemKey);
			if (logEntryRow != null)
			{
				this.UpdateRowFromLogItem(logEntryRow, logItem);
				// Accepting changes leaves the edited row in the unchanged state, so the dataset
				// holds no pending edits.
				logEntryRow.AcceptChanges();
			}
		}
		private void InitGrid()
		{
			Trace.LogEnter("FrmSummary", "initGrid");
			Infragistics.Win.UltraWinGrid.UltraGridLayout layout = gri.DisplayLayout;
			layout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
			layout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
			Infragistics.Win.UltraWinGrid.UltraGridBand band = layout.Bands[0];
			// The first column is hidden, but the clipboard and double-click code still read the
			// LOG_ID cell by name.
			band.Columns[0].Hidden = true;
			band.Columns[1].MinWidth = band.Columns[2].MinWidth = 100;
			band.Override.RowAppearance.BackColor = Color.FromKnownColor(KnownColor.Window);
			band.Override.RowAlternateAppearance.BackColor = Color.AliceBlue;
			band.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Default;
			band.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			gri.GridLinesVisible = false;

			// Column captions are taken from the worklist string resources rather than the table's
			// column names.
			Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper.GridHelper
				.setGridDBColumnCaptions(gri, Resources.ResManWLStrings.ResMan);

		}

		private void AddlogItemToGrid(LogItem logItem)
		{
			Trace.LogEnter("FrmSummary", "addlogItemToGrid");
			DSLOG.LOGENTRYRow newLogEntryRow = m_ds.LOGENTRY.NewLOGENTRYRow();
			// The key must be set before the row is added, because later lookups by LOG_ID depend
			// on it.
			newLogEntryRow.LOG_ID = logItem.ItemKey;
			this.UpdateRowFromLogItem(newLogEntryRow, logItem);
			m_ds.LOGENTRY.AddLOGENTRYRow(newLogEntryRow);
		}
		private void UpdateRowFromLogItem(DSLOG.LOGENTRYRow row, LogItem logItem)
		{
			Trace.LogEnter("FrmSummary", "updateRowFromLogItem");
			row.LOG_NAME = logItem.ItemName;
			row.LOG_DESC = logItem.Description;
		}


		private void btnCopyToClipboard_Click(object sender, System.EventArgs e)
		{
			Trace.LogEnter("FrmSummary", "btnCopyToClipboard_Click");
			StringBuilder sbClip = new StringBuilder(); // csv buffer
			string itemKey;
			for (int i=0;i<this.gri.Rows.Count;i++)
			{
				// Rows are walked in the grid's current order, so the clipboard text follows any
				// sort the user applied.
				itemKey = this.gri.Rows[i].Cells["LOG_ID"].Text;
				LogItem item = m_hshLogItems[itemKey] as LogItem;

				if (item != null)
				{
					// add a row delimiter if we had some output already
					if (sbClip.ToString() != string.Empty)
					{
						sbClip.Append(PropertyHelper.CLIPBOARD_ROW_DELIMITER);
					}
					// Only the description has row delimiters stripped, so a multi-line
					// description stays on one clipboard row; the item name is written unchanged.
					sbClip.Append(item.ItemName + PropertyHelper.CLIPBOARD_FIELD_DELIMITER + item.Description.Replace(PropertyHelper.CLIPBOARD_ROW_DELIMITER, ""));
				}
			}
			IDataObject clipboardData = new DataObject(DataFormats.UnicodeText, sbClip.ToString());
			// Passing true keeps the data on the clipboard after the application exits.
			Clipboard.SetDataObject(clipboardData, true);

		}

		private delegate void DelLogItemVoid(LogItem prgItem);

		private void gri_DoubleClick(object sender, System.EventArgs e)
		{
			if (gri.IsValidDoubleClick)
			{
				Infragistics.Win.UltraWinGrid.UltraGridRow row = this.gri.ActiveRow;
				if (row == null)
				{
					// With no active row, the row of the active cell is used instead.
					if (gri.ActiveCell != null)
					{
						row = gri.ActiveCell.Row;
					}
					else
					{
						return; // nothing selected
					}
				}

				string guid = row.Cells["LOG_ID"].Text;

				LogItem item = m_hshLogItems[guid] as LogItem;
				// Items without a full description do not open the detail dialog.
				if ((item == null) ||
					(item.FullDescription == ""))
				{
					return;
				}

				// The using block disposes the dialog once the modal ShowDialog call returns.
				using (FrmWarningList warningForm = new FrmWarningList(item.Description))
				{
					warningForm.textWarnings.Clear();
					warningForm.textWarnings.AppendText(item.FullDescription);
					warningForm.textWarnings.ReadOnly = true;
					warningForm.Text = item.ItemName;
					warningForm.ShowDialog(this);
				}

			}
		}
	}
	internal class LogItem
	{	
		/// <summary>
		/// Each instance gets a new GUID at construction, and this becomes its row key.
		/// </summary>
		private string m_sItemKey = Guid.NewGuid().ToString();
		private Zentevik.GALNENIA.SpeechExec.Common.IDs.ResId m_ItemNameResID;

		internal string ItemKey
		{
			get {
				return this.m_sItemKey;
			}
		}
		internal string ItemName = "";
		internal Zentevik.GALNENIA.SpeechExec.Common.IDs.ResId ItemNameResID
		{
			// This property has no getter; setting it also overwrites ItemName with the resolved
			// resource string.
			set
			{
				this.m_ItemNameResID = value;
				this.ItemName = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString(this.m_ItemNameResID);
			}
		}
		internal string Description = "";
		internal string FullDescription = "";
	}


}
