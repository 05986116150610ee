// Stand-in for the Infragistics.Win.UltraWinGrid part of the Infragistics WinForms control
// library, written from this program's calls: rows, cells, selection, scroll regions and the
// grid's UI elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    #region Rows and cells

    /// <summary>Rows of the grid in display order.</summary>
    public class RowsCollection : IEnumerable
    {
        private readonly UltraGrid m_grid;
        internal RowsCollection(UltraGrid grid) { m_grid = grid; }
        private DataGridViewRowCollection DgvRows { get { return ((DataGridView)m_grid).Rows; } }

        public int Count { get { return DgvRows.Count; } }
        public UltraGridRow this[int index] { get { return (UltraGridRow)DgvRows[index].Tag; } }

        /// <summary>All rows as an array.</summary>
        public object[] All
        {
            get
            {
                object[] a = new object[Count];
                for (int i = 0; i < a.Length; i++) a[i] = this[i];
                return a;
            }
        }

        public IEnumerator GetEnumerator() { return All.GetEnumerator(); }
    }

    /// <summary>Selected rows, cells and columns of a grid.</summary>
    public class Selected
    {
        private readonly UltraGrid m_grid;
        internal Selected(UltraGrid grid) { m_grid = grid; }
        public SelectedRowsCollection Rows { get { return new SelectedRowsCollection(m_grid); } }
        /// <summary>Selected single cells; the grid selects whole rows, so this stays empty.</summary>
        public SelectedCellsCollection Cells { get { return new SelectedCellsCollection(); } }
        /// <summary>Selected columns; columns are never selected.</summary>
        public SelectedColsCollection Columns { get { return new SelectedColsCollection(); } }
    }

    /// <summary>Selected rows in display order (a snapshot taken when read).</summary>
    public class SelectedRowsCollection : IEnumerable
    {
        private readonly UltraGrid m_grid;
        private readonly UltraGridRow[] m_rows;

        internal SelectedRowsCollection(UltraGrid grid)
        {
            m_grid = grid;
            m_rows = grid.selectedRowsInOrder();
        }

        public int Count { get { return m_rows.Length; } }
        public UltraGridRow this[int index] { get { return m_rows[index]; } }
        public bool Contains(UltraGridRow row) { return Array.IndexOf(m_rows, row) >= 0; }

        /// <summary>Unselects all rows.</summary>
        public void Clear() { m_grid.ClearSelection(); }

        /// <summary>The selected rows; setting selects exactly the given rows.</summary>
        public object[] All
        {
            get { return (object[])m_rows.Clone(); }
            set
            {
                m_grid.BeginUpdate();
                try
                {
                    m_grid.ClearSelection();
                    if (value != null)
                    {
                        foreach (object o in value)
                        {
                            UltraGridRow r = o as UltraGridRow;
                            if (r != null && !r.Disposed) r.Selected = true;
                        }
                    }
                }
                finally
                {
                    m_grid.EndUpdate();
                }
            }
        }

        public IEnumerator GetEnumerator() { return m_rows.GetEnumerator(); }
    }

    /// <summary>Selected cells (always empty: the grid selects rows).</summary>
    public class SelectedCellsCollection : IEnumerable
    {
        /// <summary>
        /// The selected-cells list is always empty in this stub, unlike UltraGrid, where single
        /// cells can be selected when the grid's cell selection type allows it.
        /// SelectedColsCollection likewise stays empty, though UltraGrid can select columns.
        /// </summary>
        private readonly UltraGridCell[] m_cells = new UltraGridCell[0];
        public int Count { get { return m_cells.Length; } }
        public UltraGridCell this[int index] { get { return m_cells[index]; } }
        public IEnumerator GetEnumerator() { return m_cells.GetEnumerator(); }
    }

    /// <summary>Selected columns (always empty).</summary>
    public class SelectedColsCollection : IEnumerable
    {
        public int Count { get { return 0; } }
        public IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
    }

    /// <summary>
    /// A grid row showing one data row. The same object stays with the data row across re-sorts;
    /// it is Disposed once its data row leaves the grid.
    /// </summary>
    public class UltraGridRow
    {
        private readonly UltraGrid m_grid;
        private readonly DataRow m_dataRow;
        private readonly CellsCollection m_cells;
        private AppearanceBase m_appearance;
        private bool m_bDisposed;
        private RowUIElement m_element;

        internal UltraGridRow(UltraGrid grid, DataRow dataRow)
        {
            m_grid = grid;
            m_dataRow = dataRow;
            m_cells = new CellsCollection(this);
        }

        internal UltraGrid Grid { get { return m_grid; } }
        internal DataRow DataRow { get { return m_dataRow; } }
        internal DataGridViewRow DgvRow { get; set; }

        /// <summary>The bound DataRowView.</summary>
        public object ListObject { get; internal set; }

        public bool Disposed { get { return m_bDisposed; } }

        /// <summary>Position in the grid (display order), -1 once removed.</summary>
        public int Index { get { return (m_bDisposed || DgvRow == null) ? -1 : DgvRow.Index; } }

        /// <summary>
        /// Every row reports the first band in this stub, and null when there are no bands, unlike
        /// UltraGrid, where a row in a child band of a hierarchy reports that child band.
        /// </summary>
        public UltraGridBand Band { get { return m_grid.DisplayLayout.Bands.Count > 0 ? m_grid.DisplayLayout.Bands[0] : null; } }

        public CellsCollection Cells { get { return m_cells; } }

        public Activation Activation { get; set; }

        public bool Selected
        {
            get { return !m_bDisposed && DgvRow != null && DgvRow.Index >= 0 && DgvRow.Selected; }
            set
            {
                if (m_bDisposed || DgvRow == null || DgvRow.Index < 0) return;
                m_grid.takeSelection();
                if (value && !m_grid.MultiSelect) m_grid.ClearSelection();
                DgvRow.Selected = value;
            }
        }

        /// <summary>Makes this the active row (keeps the selection).</summary>
        public void Activate()
        {
            if (m_bDisposed || DgvRow == null) throw new InvalidOperationException("Row is not in the grid.");
            m_grid.setCurrentRow(DgvRow.Index, false);
            m_grid.Focus();
        }

        /// <summary>Look of the row; ForeColor colours its text, a transparent foreground greys it.</summary>
        public AppearanceBase Appearance
        {
            get
            {
                if (m_appearance == null)
                {
                    m_appearance = new Infragistics.Win.Appearance();
                    m_appearance.Changed += delegate { applyAppearance(); };
                }
                return m_appearance;
            }
        }

        /// <summary>
        /// Only the foreground colour, a transparent foreground and the back colour reach the row
        /// in this stub; UltraGrid also applies the appearance's other settings, such as font and
        /// image.
        /// </summary>
        internal void applyAppearance()
        {
            if (m_appearance == null || DgvRow == null || DgvRow.Index < 0) return;
            Color fore = m_appearance.ForegroundAlpha == Alpha.Transparent ? SystemColors.GrayText : m_appearance.ForeColor;
            DgvRow.DefaultCellStyle.ForeColor = fore;
            if (!m_appearance.BackColor.IsEmpty) DgvRow.DefaultCellStyle.BackColor = m_appearance.BackColor;
        }

        public UIElement GetUIElement()
        {
            if (m_bDisposed) return null;
            if (m_element == null) m_element = new RowUIElement(m_grid.LayoutElement, this);
            return m_element;
        }

        internal UltraGridCell cellIfCreated(UltraGridColumn col) { return m_cells.ifCreated(col); }

        internal void markDisposed()
        {
            m_bDisposed = true;
            DgvRow = null;
        }
    }

    /// <summary>Cells of a row, by column, key or index.</summary>
    public class CellsCollection : IEnumerable
    {
        private readonly UltraGridRow m_row;
        private readonly Dictionary<UltraGridColumn, UltraGridCell> m_cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal CellsCollection(UltraGridRow row) { m_row = row; }

        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                if (column == null) throw new ArgumentNullException("column");
                UltraGridCell c;
                if (!m_cells.TryGetValue(column, out c))
                {
                    c = new UltraGridCell(m_row, column);
                    m_cells[column] = c;
                }
                return c;
            }
        }

        public UltraGridCell this[string key] { get { return this[m_row.Band.Columns[key]]; } }
        public UltraGridCell this[int index] { get { return this[m_row.Band.Columns[index]]; } }

        internal UltraGridCell ifCreated(UltraGridColumn col)
        {
            UltraGridCell c;
            return m_cells.TryGetValue(col, out c) ? c : null;
        }

        public IEnumerator GetEnumerator()
        {
            List<UltraGridCell> list = new List<UltraGridCell>();
            if (m_row.Band != null) foreach (UltraGridColumn c in m_row.Band.Columns) list.Add(this[c]);
            return list.GetEnumerator();
        }
    }

    /// <summary>One cell: reads and writes the bound data row's field.</summary>
    public class UltraGridCell
    {
        private readonly UltraGridRow m_row;
        private readonly UltraGridColumn m_col;
        private AppearanceBase m_appearance;
        private CellUIElement m_element;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn col)
        {
            m_row = row;
            m_col = col;
        }

        public UltraGridRow Row { get { return m_row; } }
        public UltraGridColumn Column { get { return m_col; } }

        /// <summary>The field value; setting writes it to the data row and raises AfterCellUpdate.</summary>
        public object Value
        {
            get
            {
                DataRow dr = m_row.DataRow;
                if (dr != null && dr.RowState != DataRowState.Deleted && dr.RowState != DataRowState.Detached && dr.Table.Columns.Contains(m_col.Key))
                {
                    return dr[m_col.Key];
                }
                return null;
            }
            set
            {
                DataRow dr = m_row.DataRow;
                if (dr == null || !dr.Table.Columns.Contains(m_col.Key)) throw new InvalidOperationException("Cell is not bound.");
                dr[m_col.Key] = value ?? DBNull.Value;
                m_row.Grid.raiseAfterCellUpdate(this);
            }
        }

        /// <summary>Shown text: value-list text, formatted value or null text.</summary>
        public string Text
        {
            get
            {
                object v = Value;
                if (v == null || v is DBNull) return m_col.NullText ?? m_row.Grid.DisplayLayout.Override.NullText ?? "";
                if (m_col.ValueList != null)
                {
                    string s = m_col.ValueList.GetText(v);
                    if (s != null) return s;
                }
                return m_col.formatValue(v) ?? v.ToString();
            }
        }

        public bool Selected
        {
            get { return m_row.Selected; }
            // Setting a cell's Selected selects or unselects its whole row in this stub, unlike
            // UltraGrid, where it selects the single cell.
            set { m_row.Selected = value; }
        }

        public void Activate()
        {
            // A cell's Activate only activates its row in this stub, while UltraGrid also makes
            // this cell the grid's ActiveCell.
            m_row.Activate();
        }

        /// <summary>Look of the cell; its Image is drawn in the cell.</summary>
        public AppearanceBase Appearance
        {
            get
            {
                if (m_appearance == null)
                {
                    m_appearance = new Infragistics.Win.Appearance();
                    m_appearance.Changed += delegate
                    {
                        DataGridViewRow g = m_row.DgvRow;
                        if (g != null && g.Index >= 0 && m_col.DgvColumn != null)
                        {
                            m_row.Grid.InvalidateCell(m_col.DgvColumn.Index, g.Index);
                        }
                    };
                }
                return m_appearance;
            }
        }
        internal AppearanceBase AppearanceIfSet { get { return m_appearance; } }

        public UIElement GetUIElement()
        {
            if (m_row.Disposed) return null;
            if (m_element == null) m_element = new CellUIElement((RowUIElement)m_row.GetUIElement(), this);
            return m_element;
        }
    }

    #endregion

    #region Scroll regions

    /// <summary>Row scroll regions (one: the whole grid).</summary>
    public class RowScrollRegionsCollection : IEnumerable
    {
        private readonly RowScrollRegion m_region;
        internal RowScrollRegionsCollection(UltraGrid grid) { m_region = new RowScrollRegion(grid); }
        public RowScrollRegion this[int index]
        {
            get
            {
                // Only index 0 exists in this stub, because it keeps a single region covering the
                // whole grid, unlike UltraGrid, where the rows area can be split into several row
                // scroll regions.
                if (index != 0) throw new ArgumentOutOfRangeException("index");
                return m_region;
            }
        }
        public IEnumerator GetEnumerator() { return new RowScrollRegion[] { m_region }.GetEnumerator(); }
    }

    /// <summary>The vertically scrolled area of rows.</summary>
    public class RowScrollRegion
    {
        private readonly UltraGrid m_grid;
        internal RowScrollRegion(UltraGrid grid) { m_grid = grid; }

        /// <summary>Top row in view, or null.</summary>
        public UltraGridRow FirstRow
        {
            get
            {
                int i = m_grid.FirstDisplayedScrollingRowIndex;
                if (i < 0 && m_grid.Rows.Count > 0) i = 0;
                return i < 0 || i >= m_grid.Rows.Count ? null : m_grid.Rows[i];
            }
        }

        /// <summary>Rows currently in view.</summary>
        public VisibleRowsCollection VisibleRows
        {
            get
            {
                List<VisibleRow> list = new List<VisibleRow>();
                int iFirst = m_grid.FirstDisplayedScrollingRowIndex;
                if (iFirst < 0 && m_grid.Rows.Count > 0) iFirst = 0;
                if (iFirst >= 0)
                {
                    int n = Math.Max(1, m_grid.DisplayedRowCount(true));
                    for (int i = iFirst; i < m_grid.Rows.Count && i < iFirst + n; i++) list.Add(new VisibleRow(m_grid.Rows[i]));
                }
                return new VisibleRowsCollection(list);
            }
        }

        /// <summary>Scrolls so that the row is visible.</summary>
        public void ScrollRowIntoView(UltraGridRow row)
        {
            if (row == null || row.Disposed || row.Index < 0) return;
            int iFirst = m_grid.FirstDisplayedScrollingRowIndex;
            int n = m_grid.DisplayedRowCount(false);
            if (iFirst >= 0 && row.Index >= iFirst && row.Index < iFirst + n) return;
            try { m_grid.FirstDisplayedScrollingRowIndex = row.Index; }
            catch (InvalidOperationException) { }
        }
    }

    /// <summary>Rows in view.</summary>
    public class VisibleRowsCollection : IEnumerable
    {
        private readonly List<VisibleRow> m_list;
        internal VisibleRowsCollection(List<VisibleRow> list) { m_list = list; }
        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    /// <summary>A row in view.</summary>
    public class VisibleRow
    {
        internal VisibleRow(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; private set; }
    }

    #endregion

    #region UI elements

    /// <summary>Top element of a grid: hit-tests to row and cell elements.</summary>
    public class GridLayoutUIElement : UIElement
    {
        private readonly UltraGrid m_grid;
        internal GridLayoutUIElement(UltraGrid grid) : base(null, grid) { m_grid = grid; }

        public override UIElement ElementFromPoint(Point point)
        {
            DataGridView.HitTestInfo hit = m_grid.HitTest(point.X, point.Y);
            UIElement el = elementOf(hit.RowIndex, hit.ColumnIndex);
            if (el != null) return el;
            return m_grid.ClientRectangle.Contains(point) ? this : null;
        }

        /// <summary>Cell element (or row element for the row header); null outside data rows.</summary>
        internal UIElement elementOf(int iRow, int iCol)
        {
            if (iRow < 0 || iRow >= m_grid.Rows.Count) return null;
            UltraGridRow row = m_grid.Rows[iRow];
            UltraGridColumn col = m_grid.columnOfIndex(iCol);
            if (col == null) return row.GetUIElement();
            return row.Cells[col].GetUIElement();
        }
    }

    /// <summary>Area of one row.</summary>
    public class RowUIElement : UIElement
    {
        private readonly UltraGridRow m_row;
        internal RowUIElement(UIElement parent, UltraGridRow row) : base(parent, row.Grid) { m_row = row; }
        public UltraGridRow Row { get { return m_row; } }
        public override Rectangle Rect
        {
            get { return m_row.Index < 0 ? Rectangle.Empty : m_row.Grid.GetRowDisplayRectangle(m_row.Index, false); }
        }
        public override void Invalidate(bool recursive)
        {
            if (m_row.Index >= 0) m_row.Grid.InvalidateRow(m_row.Index);
        }
    }

    /// <summary>Area of one cell.</summary>
    public class CellUIElement : UIElement
    {
        private readonly UltraGridCell m_cell;
        internal CellUIElement(RowUIElement parent, UltraGridCell cell) : base(parent, cell.Row.Grid) { m_cell = cell; }
        public UltraGridCell Cell { get { return m_cell; } }
        public UltraGridRow Row { get { return m_cell.Row; } }
        public UltraGridColumn Column { get { return m_cell.Column; } }
        public override Rectangle Rect
        {
            get
            {
                if (Row.Index < 0 || Column.DgvColumn == null) return Rectangle.Empty;
                return Row.Grid.GetCellDisplayRectangle(Column.DgvColumn.Index, Row.Index, false);
            }
        }
        public override void Invalidate(bool recursive)
        {
            if (Row.Index >= 0 && Column.DgvColumn != null) Row.Grid.InvalidateCell(Column.DgvColumn.Index, Row.Index);
        }
    }

    #endregion
}
