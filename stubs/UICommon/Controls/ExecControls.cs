// Stand-in for the UICommon controls library (UICommon.Controls, .Treenodes), written from this
// program's calls: the grid, tree and tree-node classes the program's own controls derive from,
// built on the Infragistics stand-in, plus a few small controls.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	#region ExecUltraGrid

	/// <summary>
	/// The program's grid: an UltraGrid with band-0 shortcuts, the mapping between grid rows and
	/// DataRows, column visibility/sorting helpers, right-button and valid double-click events.
	/// </summary>
	public class ExecUltraGrid : UltraGrid
	{
		/// <summary>Double click on a data row.</summary>
		public event EventHandler ValidDoubleClick;
		/// <summary>Right mouse button pressed over the grid.</summary>
		public event MouseEventHandler RightMouseDown;
		/// <summary>Right mouse button released over the grid.</summary>
		public event MouseEventHandler RightMouseUp;

		private bool m_bAutoApplySorting = true;
		private bool m_bGridLinesVisible = true;
		private bool m_bIsValidDoubleClick;
		private Point m_ptLastMouseDown;

		public ExecUltraGrid()
		{
		}

		#region properties

		/// <summary>Whether a sort change is applied at once.</summary>
		[DefaultValue(true)]
		public bool AutoApplySorting { get { return m_bAutoApplySorting; } set { m_bAutoApplySorting = value; } }

		/// <summary>Whether the cell borders are drawn.</summary>
		[DefaultValue(true)]
		public bool GridLinesVisible
		{
			get { return m_bGridLinesVisible; }
			set
			{
				m_bGridLinesVisible = value;
				CellBorderStyle = value ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;
			}
		}

		/// <summary>The DataTable the grid shows, or null.</summary>
		[Browsable(false)]
		public DataTable BoundDataTable
		{
			get
			{
				if (BoundView != null)
					return BoundView.Table;
				object ds = DataSource;
				if (ds is DataTable) return (DataTable)ds;
				if (ds is DataView) return ((DataView)ds).Table;
				if (ds is DataSet && ((DataSet)ds).Tables.Count > 0) return ((DataSet)ds).Tables[0];
				return null;
			}
		}

		private UltraGridBand Band0
		{
			get { return DisplayLayout.Bands.Count > 0 ? DisplayLayout.Bands[0] : null; }
		}

		/// <summary>The columns of band 0.</summary>
		[Browsable(false)]
		public new ColumnsCollection Columns
		{
			get
			{
				UltraGridBand band = Band0;
				if (band == null)
					band = new UltraGridBand("", -1);
				return band.Columns;
			}
		}

		/// <summary>The value lists of the layout.</summary>
		[Browsable(false)]
		public ValueListsCollection ValueLists { get { return DisplayLayout.ValueLists; } }

		/// <summary>The selected rows in display order.</summary>
		[Browsable(false)]
		public new SelectedRowsCollection SelectedRows { get { return Selected.Rows; } }

		/// <summary>The first selected row, else the active row.</summary>
		[Browsable(false)]
		public UltraGridRow SelectedRow
		{
			get
			{
				SelectedRowsCollection sel = Selected.Rows;
				if (sel.Count > 0)
					return sel[0];
				return ActiveRow;
			}
		}

		/// <summary>The active cell.</summary>
		[Browsable(false)]
		public UltraGridCell SelectedCell { get { return ActiveCell; } }

		/// <summary>DataRow of SelectedRow.</summary>
		[Browsable(false)]
		public DataRow SelectedDataRow { get { return getDataRowOfGridRow(SelectedRow); } }

		/// <summary>DataRow of the active cell's row.</summary>
		[Browsable(false)]
		public DataRow SelectedCellsDataRow
		{
			get
			{
				UltraGridCell c = ActiveCell;
				return c == null ? SelectedDataRow : getDataRowOfGridRow(c.Row);
			}
		}

		/// <summary>Index of the first selected row; -1 when none.</summary>
		[Browsable(false)]
		public int FirstSelectedRowIndex
		{
			get
			{
				SelectedRowsCollection sel = Selected.Rows;
				int iMin = -1;
				foreach (UltraGridRow r in sel)
					if (iMin < 0 || r.Index < iMin)
						iMin = r.Index;
				return iMin;
			}
		}

		/// <summary>True when the last double click hit a data row.</summary>
		[Browsable(false)]
		public bool IsValidDoubleClick { get { return m_bIsValidDoubleClick; } }

		#endregion

		#region rows

		public DataRow getDataRowOfGridRow(UltraGridRow row)
		{
			if (row == null || row.Disposed)
				return null;
			DataRowView drv = row.ListObject as DataRowView;
			return drv == null ? null : drv.Row;
		}

		public UltraGridRow getGridRowOfDataRow(DataRow dr)
		{
			return dr == null ? null : rowOfDataRow(dr);
		}

		public UltraGridRow GetRowFromPoint(MouseEventArgs e)
		{
			HitTestInfo hti = HitTest(e.X, e.Y);
			DataGridViewRowCollection dgvRows = ((DataGridView)this).Rows;
			if (hti.RowIndex < 0 || hti.RowIndex >= dgvRows.Count)
				return null;
			return dgvRows[hti.RowIndex].Tag as UltraGridRow;
		}

		public CellUIElement getCellUIElementFromPoint(MouseEventArgs e)
		{
			UIElement el = DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));
			return el as CellUIElement;
		}

		#endregion

		#region sorting

		public void reapplySorting()
		{
			UltraGridBand band = Band0;
			if (band != null)
				reapplySorting(band);
		}

		/// <summary>Sorts the rows by the sort indicators of the band's columns.</summary>
		public virtual void reapplySorting(UltraGridBand band)
		{
			applyViewSort(band);
		}

		public void clearColumnSorting(string sColKey)
		{
			UltraGridColumn col = findColumn(sColKey);
			if (col == null)
				return;
			col.SortIndicator = SortIndicator.None;
			sortChanged();
		}

		/// <summary>Sorts by the column ascending, or flips its direction.</summary>
		public void toggleColumnSorting(string sColKey)
		{
			UltraGridColumn col = findColumn(sColKey);
			if (col == null)
				return;
			col.SortIndicator = col.SortIndicator == SortIndicator.Ascending ? SortIndicator.Descending : SortIndicator.Ascending;
			sortChanged();
		}

		private void sortChanged()
		{
			UltraGridBand band = Band0;
			if (band == null)
				return;
			if (m_bAutoApplySorting)
				reapplySorting(band);
			OnAfterSortChange(new BandEventArgs(band));
		}

		#endregion

		#region columns

		private UltraGridColumn findColumn(string sKey)
		{
			ColumnsCollection cols = Columns;
			return cols.Exists(sKey) ? cols[sKey] : null;
		}

		public void setColumnVisibleState(string sColKey, bool bVisible)
		{
			UltraGridColumn col = findColumn(sColKey);
			if (col != null)
				col.Hidden = !bVisible;
		}

		public void toggleColumnVisibleState(string sColKey)
		{
			UltraGridColumn col = findColumn(sColKey);
			if (col != null)
				col.Hidden = !col.Hidden;
		}

		public void setColumnVisiblePosition(string sColKey, int iPosition)
		{
			UltraGridColumn col = findColumn(sColKey);
			if (col != null)
				col.Header.VisiblePosition = iPosition;
		}

		#endregion

		#region mouse

		/// <summary>Left button pressed.</summary>
		protected virtual void OnLeftMouseDown(MouseEventArgs e)
		{
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_ptLastMouseDown = e.Location;
			if (e.Button == MouseButtons.Right)
			{
				// the row under the mouse becomes selected unless it already is
				UltraGridRow row = GetRowFromPoint(e);
				if (row != null && !row.Selected)
				{
					ClearSelection();
					row.Selected = true;
					row.Activate();
				}
				base.OnMouseDown(e);
				if (RightMouseDown != null)
					RightMouseDown(this, e);
				return;
			}
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
				OnLeftMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && RightMouseUp != null)
				RightMouseUp(this, e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			HitTestInfo hti = HitTest(m_ptLastMouseDown.X, m_ptLastMouseDown.Y);
			m_bIsValidDoubleClick = hti.Type == DataGridViewHitTestType.Cell && hti.RowIndex >= 0;
			base.OnDoubleClick(e);
			if (m_bIsValidDoubleClick && ValidDoubleClick != null)
				ValidDoubleClick(this, EventArgs.Empty);
		}

		#endregion
	}

	#endregion

	#region ExecUltraTree

	/// <summary>
	/// The program's folder tree: an UltraTree with right-button events and the selected node as
	/// TreeNodeBase.
	/// </summary>
	public class ExecUltraTree : UltraTree
	{
		/// <summary>Right button released over a node.</summary>
		public delegate void MouseOnNodeEventHandler(object sender, MouseEventArgs me, TreeNodeBase node);

		public event MouseOnNodeEventHandler RightMouseUpOnNode;
		public event MouseEventHandler RightMouseUpOnNonNode;

		public ExecUltraTree()
		{
		}

		/// <summary>The selected node.</summary>
		[Browsable(false)]
		public new TreeNodeBase SelectedNode
		{
			get
			{
				SelectedNodesCollection sel = SelectedNodes;
				if (sel != null && sel.Count > 0)
					return sel[0] as TreeNodeBase;
				return ActiveNode as TreeNodeBase;
			}
		}

		/// <summary>Keys of the root nodes.</summary>
		[Browsable(false)]
		public StringCollection RootNodeKeys
		{
			get
			{
				StringCollection coll = new StringCollection();
				foreach (UltraTreeNode n in Nodes)
					coll.Add(n.Key);
				return coll;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button != MouseButtons.Right)
				return;
			UltraTreeNode node = GetNodeFromPoint(e.Location);
			TreeNodeBase tnb = node as TreeNodeBase;
			if (tnb != null)
			{
				if (RightMouseUpOnNode != null)
					RightMouseUpOnNode(this, e, tnb);
			}
			else if (RightMouseUpOnNonNode != null)
				RightMouseUpOnNonNode(this, e);
		}
	}

	#endregion

	#region small controls

	/// <summary>A link label.</summary>
	public class ExecLinkLabel : LinkLabel
	{
		public ExecLinkLabel()
		{
		}
	}

	/// <summary>A numeric editor.</summary>
	public class ExecUltraNumEditor : UltraNumericEditor
	{
		public ExecUltraNumEditor()
		{
		}
	}

	/// <summary>A horizontal line with a caption at its left, used to separate groups.</summary>
	public class LabeledLine : Control
	{
		public LabeledLine()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			TabStop = false;
			Size = new Size(200, 16);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int iTextWidth = 0;
			if (Text != "")
			{
				TextRenderer.DrawText(e.Graphics, Text, Font, new Point(0, 0), ForeColor);
				iTextWidth = TextRenderer.MeasureText(e.Graphics, Text, Font).Width + 4;
			}
			int y = Math.Max(Font.Height / 2, 1);
			e.Graphics.DrawLine(SystemPens.ControlDark, iTextWidth, y, Width, y);
			e.Graphics.DrawLine(SystemPens.ControlLightLight, iTextWidth, y + 1, Width, y + 1);
		}
	}

	#endregion

	#region delivery profile editing

	/// <summary>Asks the program to edit a delivery profile.</summary>
	public class EditProfileEventArgs : EventArgs
	{
		private object m_profile;
		private bool m_bCancel;

		public EditProfileEventArgs(object profile)
		{
			m_profile = profile;
		}

		public object Profile { get { return m_profile; } }
		public bool Cancel { get { return m_bCancel; } set { m_bCancel = value; } }
	}

	public delegate void EditProfileEventHandler(EditProfileEventArgs e);

	#endregion
}

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes
{
	/// <summary>
	/// Base of the program's folder tree nodes: keeps the base text (the folder name without
	/// decorations such as counts) and copies itself.
	/// </summary>
	public class TreeNodeBase : UltraTreeNode
	{
		/// <summary>Text of the node without decorations.</summary>
		protected string m_sBaseText = "";

		protected TreeNodeBase(string sKey)
			: base(sKey, "")
		{
		}

		/// <summary>Text of the node without decorations.</summary>
		public string BaseText { get { return m_sBaseText; } }

		/// <summary>Selects the node in its tree.</summary>
		public void activate()
		{
			Selected = true;
			if (Control != null)
				Control.ActiveNode = this;
		}

		/// <summary>Copies the members of this node into a clone (derived nodes add theirs).</summary>
		protected virtual void copyOwnMembers(ref object clone)
		{
			TreeNodeBase other = clone as TreeNodeBase;
			if (other == null)
				return;
			other.m_sBaseText = m_sBaseText;
			other.Text = Text;
			other.Image = Image;
			other.Tag = Tag;
		}
	}
}
