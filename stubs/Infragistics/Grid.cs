// Stand-in for the UltraGrid control of the Infragistics WinForms control library
// (Infragistics.Win.UltraWinGrid), written from this program's calls. It is a DataGridView that
// fills its rows itself from the bound DataView (DataSet / DataTable / DataView), keeps one
// UltraGridRow per data row, and raises the grid's selection, activation, row, layout and sort
// events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Data grid bound to a DataView. Rows, selection, active row, sort indicators, column
    /// presets and value lists behave as the program expects of the grid it was written for.
    /// </summary>
    public class UltraGrid : DataGridView, ISupportInitialize
    {
        #region Fields

        private readonly UltraGridLayout m_layout;
        private readonly RowsCollection m_rows;
        private readonly Selected m_selected;
        private GridLayoutUIElement m_layoutElement;
        private object m_oDataSource;
        private DataView m_view;
        private UltraGridBand m_band;
        private Dictionary<DataRow, UltraGridRow> m_mapRows = new Dictionary<DataRow, UltraGridRow>();
        private int m_iUpdateLevel;
        private int m_iSuppressEvents;
        private bool m_bInitializing;
        private bool m_bBindPending;
        private bool m_bRebuildPending;
        private bool m_bAsyncRebuildQueued;
        private bool m_bSelectionDirty;
        private UltraGridRow m_lastActiveRow;
        private bool m_bSelectionTaken;
        private UltraGridRow[] m_lastSelection = new UltraGridRow[0];

        #endregion

        #region Events

        public event AfterSelectChangeEventHandler AfterSelectChange;
        public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
        public event CellEventHandler AfterCellUpdate;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        #endregion

        public UltraGrid()
        {
            m_layout = new UltraGridLayout(this);
            m_rows = new RowsCollection(this);
            m_selected = new Selected(this);
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AllowUserToOrderColumns = true;
            // The grid starts read-only here, unlike UltraGrid, whose cells can be edited by
            // default.
            ReadOnly = true;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = true;
            RowHeadersVisible = false;
            RowHeadersWidth = 22;
            BackgroundColor = SystemColors.Window;
            BorderStyle = System.Windows.Forms.BorderStyle.None;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            StandardTab = true;
        }

        #region ISupportInitialize

        void ISupportInitialize.BeginInit()
        {
            m_bInitializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            m_bInitializing = false;
            if (m_bBindPending)
            {
                m_bBindPending = false;
                bind();
            }
        }

        #endregion

        #region Properties

        /// <summary>DataSet (first band's table or first table), DataTable or DataView.</summary>
        [DefaultValue(null)]
        public new object DataSource
        {
            get { return m_oDataSource; }
            // A DataSet shows only one of its tables here, as a single band. Related tables never
            // appear as child bands, unlike UltraGrid, which shows a DataSet's relations as a
            // hierarchy of bands.
            set
            {
                m_oDataSource = value;
                if (m_bInitializing) m_bBindPending = true;
                else bind();
            }
        }

        public UltraGridLayout DisplayLayout { get { return m_layout; } }

        /// <summary>Rows in display order.</summary>
        public new RowsCollection Rows { get { return m_rows; } }

        /// <summary>Selected rows and cells.</summary>
        public Selected Selected { get { return m_selected; } }

        /// <summary>The row with the focus, or null.</summary>
        public UltraGridRow ActiveRow
        {
            get { return CurrentRow == null ? null : CurrentRow.Tag as UltraGridRow; }
            set { if (value != null) value.Activate(); else CurrentCell = null; }
        }

        /// <summary>The cell with the focus, or null.</summary>
        public UltraGridCell ActiveCell
        {
            get
            {
                DataGridViewCell c = CurrentCell;
                if (c == null || c.RowIndex < 0) return null;
                UltraGridRow row = base.Rows[c.RowIndex].Tag as UltraGridRow;
                UltraGridColumn col = columnOfIndex(c.ColumnIndex);
                return (row == null || col == null) ? null : row.Cells[col];
            }
        }

        /// <summary>
        /// UpdateMode is only stored and changes nothing in this stub. In UltraGrid it decides when
        /// edited values are committed to the data source.
        /// </summary>
        public UpdateMode UpdateMode { get; set; }

        /// <summary>Bound view, or null.</summary>
        internal DataView BoundView { get { return m_view; } }

        internal GridLayoutUIElement LayoutElement
        {
            get
            {
                if (m_layoutElement == null) m_layoutElement = new GridLayoutUIElement(this);
                return m_layoutElement;
            }
        }

        #endregion

        #region Public methods

        /// <summary>Stops row rebuilding, repainting and selection events until EndUpdate.</summary>
        public void BeginUpdate()
        {
            // Callers on worker threads (e.g. after a conversion) are handed to the grid's thread.
            if (IsHandleCreated && InvokeRequired) { Invoke(new MethodInvoker(BeginUpdate)); return; }
            m_iUpdateLevel++;
            if (m_iUpdateLevel == 1) SuspendLayout();
        }

        public void EndUpdate()
        {
            if (IsHandleCreated && InvokeRequired) { Invoke(new MethodInvoker(EndUpdate)); return; }
            if (m_iUpdateLevel == 0) return;
            m_iUpdateLevel--;
            if (m_iUpdateLevel > 0) return;
            ResumeLayout();
            if (m_bRebuildPending) rebuildRows();
            if (m_bSelectionDirty) checkSelectionChanged();
            checkActiveRowChanged();
            Invalidate();
        }

        /// <summary>Commits a pending edit to the data.</summary>
        public void UpdateData()
        {
            if (IsCurrentCellInEditMode) EndEdit();
        }

        #endregion

        #region Protected virtuals (raise the events)

        protected virtual void OnAfterSelectChange(AfterSelectChangeEventArgs e)
        {
            if (AfterSelectChange != null) AfterSelectChange(this, e);
        }

        protected virtual void OnBeforeSelectChange(BeforeSelectChangeEventArgs e) { }

        protected virtual void OnBeforeRowsDeleted(BeforeRowsDeletedEventArgs e)
        {
            if (BeforeRowsDeleted != null) BeforeRowsDeleted(this, e);
        }

        protected virtual void OnAfterCellUpdate(CellEventArgs e)
        {
            if (AfterCellUpdate != null) AfterCellUpdate(this, e);
        }

        /// <summary>
        /// This hook and the other On... hooks below with empty bodies have no public event here,
        /// so only a subclass that overrides them hears of these moments. UltraGrid instead raises
        /// public events such as InitializeLayout, InitializeRow, BeforeRowActivate,
        /// AfterRowActivate, AfterSortChange and AfterRowRegionSize.
        /// </summary>
        protected virtual void OnInitializeLayout(InitializeLayoutEventArgs e) { }

        protected virtual void OnInitializeRow(InitializeRowEventArgs e) { }

        protected virtual void OnBeforeRowActivate(RowEventArgs e) { }

        protected virtual void OnAfterRowActivate() { }

        protected virtual void OnAfterSortChange(BandEventArgs e) { }

        protected virtual void OnAfterRowRegionSize(RowScrollRegionEventArgs e) { }

        protected virtual void OnAfterColRegionSize(ColScrollRegionEventArgs e) { }

        protected virtual void OnMouseEnterElement(UIElementEventArgs e)
        {
            if (MouseEnterElement != null) MouseEnterElement(this, e);
        }

        protected virtual void OnMouseLeaveElement(UIElementEventArgs e)
        {
            if (MouseLeaveElement != null) MouseLeaveElement(this, e);
        }

        #endregion

        #region Binding

        /// <summary>The view to show for a data source.</summary>
        private DataView resolveView(object ds)
        {
            if (ds is DataView) return (DataView)ds;
            if (ds is DataTable) return ((DataTable)ds).DefaultView;
            DataSet set = ds as DataSet;
            if (set != null && set.Tables.Count > 0)
            {
                foreach (UltraGridBand b in m_layout.BandsSerializer.List)
                {
                    if (set.Tables.Contains(b.Key)) return set.Tables[b.Key].DefaultView;
                }
                if (m_band != null && set.Tables.Contains(m_band.Key)) return set.Tables[m_band.Key].DefaultView;
                return set.Tables[0].DefaultView;
            }
            return null;
        }

        private void bind()
        {
            if (m_view != null) m_view.ListChanged -= onViewListChanged;
            m_view = null;
            m_bSelectionTaken = false;
            DataView view = resolveView(m_oDataSource);
            m_iSuppressEvents++;
            try
            {
                base.Rows.Clear();
                foreach (UltraGridRow r in m_mapRows.Values) r.markDisposed();
                m_mapRows = new Dictionary<DataRow, UltraGridRow>();
            }
            finally
            {
                m_iSuppressEvents--;
            }
            if (view == null)
            {
                checkSelectionChanged();
                checkActiveRowChanged();
                return;
            }
            if (m_band == null || !sameStructure(m_band, view.Table))
            {
                buildBand(view.Table);
            }
            m_view = view;
            m_view.ListChanged += onViewListChanged;
            OnInitializeLayout(new InitializeLayoutEventArgs(m_layout));
            rebuildRows();
        }

        private static bool sameStructure(UltraGridBand band, DataTable t)
        {
            if (band.Key != t.TableName || band.Columns.Count != t.Columns.Count) return false;
            foreach (DataColumn dc in t.Columns)
            {
                UltraGridColumn c = band.Columns.find(dc.ColumnName);
                if (c == null || c.DataType != dc.DataType) return false;
            }
            return true;
        }

        /// <summary>New band and DataGridView columns for a table, taking designer presets.</summary>
        private void buildBand(DataTable t)
        {
            UltraGridBand preset = m_layout.BandsSerializer.find(t.TableName);
            if (preset == null && m_layout.BandsSerializer.List.Count > 0) preset = m_layout.BandsSerializer.List[0];

            UltraGridBand band = new UltraGridBand(t.TableName, -1);
            band.Grid = this;
            m_iSuppressEvents++;
            try
            {
                base.Columns.Clear();
                foreach (DataColumn dc in t.Columns)
                {
                    UltraGridColumn col = new UltraGridColumn(dc.ColumnName);
                    col.DataType = dc.DataType;
                    if (dc.Caption != dc.ColumnName) col.Header.Caption = dc.Caption;
                    band.Columns.add(col);
                    if (preset != null)
                    {
                        UltraGridColumn pc = preset.Columns.find(dc.ColumnName);
                        if (pc != null) col.copyPresets(pc);
                    }
                    DataGridViewColumn dgc = dc.DataType == typeof(bool)
                        ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                        : new DataGridViewTextBoxColumn();
                    dgc.Name = dc.ColumnName;
                    dgc.ValueType = dc.DataType;
                    dgc.SortMode = DataGridViewColumnSortMode.Programmatic;
                    col.DgvColumn = dgc;
                    base.Columns.Add(dgc);
                }
                if (preset != null) band.Override.HeaderClickAction = preset.Override.HeaderClickAction;
                m_band = band;
                m_layout.Bands.List.Clear();
                m_layout.Bands.List.Add(band);
                foreach (UltraGridColumn c in band.Columns)
                {
                    if (c.SortIndicator == SortIndicator.Ascending || c.SortIndicator == SortIndicator.Descending) band.onSortIndicatorChanged(c);
                }
                orderColumns(band);
                foreach (UltraGridColumn c in band.Columns) c.apply();
                applyOverride();
            }
            finally
            {
                m_iSuppressEvents--;
            }
        }

        /// <summary>Display order: preset positions first, then the table order.</summary>
        private static void orderColumns(UltraGridBand band)
        {
            List<UltraGridColumn> cols = new List<UltraGridColumn>(band.Columns.List);
            List<UltraGridColumn> order = new List<UltraGridColumn>(cols);
            order.Sort(delegate (UltraGridColumn a, UltraGridColumn b)
            {
                int pa = a.Header.PresetPosition < 0 ? 100000 + cols.IndexOf(a) : a.Header.PresetPosition;
                int pb = b.Header.PresetPosition < 0 ? 100000 + cols.IndexOf(b) : b.Header.PresetPosition;
                return pa.CompareTo(pb);
            });
            // Mono numbers the columns anew after each change: each goes to the end in turn
            foreach (UltraGridColumn c in order) c.DgvColumn.DisplayIndex = order.Count;
        }

        /// <summary>A designer band added after binding presets the bound columns.</summary>
        internal void onPresetAdded(UltraGridBand preset)
        {
            if (m_band == null || (preset.Key != m_band.Key && m_layout.BandsSerializer.List.Count > 1)) return;
            foreach (UltraGridColumn pc in preset.Columns)
            {
                UltraGridColumn col = m_band.Columns.find(pc.Key);
                if (col != null) { col.copyPresets(pc); m_band.onSortIndicatorChanged(col); }
            }
            orderColumns(m_band);
            foreach (UltraGridColumn c in m_band.Columns) c.apply();
        }

        private void onViewListChanged(object sender, ListChangedEventArgs e)
        {
            if (sender != m_view) return;
            if (IsHandleCreated && InvokeRequired)
            {
                if (!m_bAsyncRebuildQueued)
                {
                    m_bAsyncRebuildQueued = true;
                    BeginInvoke(new MethodInvoker(delegate { m_bAsyncRebuildQueued = false; rebuildRows(); }));
                }
                return;
            }
            if (m_iUpdateLevel > 0 || m_bRebuildPending)
            {
                m_bRebuildPending = true;
                return;
            }
            if (!applyListChange(e)) rebuildRows();
        }

        /// <summary>Applies a single-row change in place; false if a full rebuild is needed.</summary>
        private bool applyListChange(ListChangedEventArgs e)
        {
            int i = e.NewIndex;
            DataGridViewRowCollection dgvRows = base.Rows;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemChanged:
                    {
                        if (i < 0 || i >= dgvRows.Count || i >= m_view.Count || dgvRows.Count != m_view.Count) return false;
                        UltraGridRow r = dgvRows[i].Tag as UltraGridRow;
                        if (r == null || r.DataRow != m_view[i].Row) return false;
                        r.ListObject = m_view[i];
                        fillValues(dgvRows[i], r.DataRow);
                        OnInitializeRow(new InitializeRowEventArgs(r, true));
                        r.applyAppearance();
                        return true;
                    }
                case ListChangedType.ItemAdded:
                    {
                        if (i < 0 || i >= m_view.Count || dgvRows.Count + 1 != m_view.Count) return false;
                        DataRowView drv = m_view[i];
                        if (m_mapRows.ContainsKey(drv.Row)) return false;
                        UltraGridRow r = new UltraGridRow(this, drv.Row);
                        r.ListObject = drv;
                        m_mapRows[drv.Row] = r;
                        DataGridViewRow g = createDgvRow(r);
                        UltraGridRow[] sel = m_lastSelection;
                        UltraGridRow active = m_lastActiveRow;
                        m_iSuppressEvents++;
                        try { dgvRows.Insert(i, g); restoreState(sel, active); }
                        finally { m_iSuppressEvents--; }
                        OnInitializeRow(new InitializeRowEventArgs(r, false));
                        r.applyAppearance();
                        checkSelectionChanged();
                        return true;
                    }
                case ListChangedType.ItemDeleted:
                    {
                        if (i < 0 || i >= dgvRows.Count || dgvRows.Count != m_view.Count + 1) return false;
                        UltraGridRow r = dgvRows[i].Tag as UltraGridRow;
                        if (r == null) return false;
                        UltraGridRow[] sel = m_lastSelection;
                        UltraGridRow active = m_lastActiveRow == r ? null : m_lastActiveRow;
                        m_mapRows.Remove(r.DataRow);
                        m_iSuppressEvents++;
                        try { dgvRows.RemoveAt(i); r.markDisposed(); restoreState(sel, active); }
                        finally { m_iSuppressEvents--; }
                        checkSelectionChanged();
                        checkActiveRowChanged();
                        return true;
                    }
            }
            return false;
        }

        /// <summary>Puts back the selection and active row after the DataGridView moved them.</summary>
        private void restoreState(UltraGridRow[] sel, UltraGridRow active)
        {
            ClearSelection();
            try
            {
                if (active != null && !active.Disposed && active.DgvRow != null) setCurrentRow(active.DgvRow.Index, false);
                else if (!m_bSelectionTaken || active == null) CurrentCell = null;
            }
            catch (InvalidOperationException)
            {
            }
            ClearSelection();
            foreach (UltraGridRow r in sel)
            {
                if (!r.Disposed && r.DgvRow != null && r.DgvRow.Index >= 0) r.DgvRow.Selected = true;
            }
        }

        private DataGridViewRow createDgvRow(UltraGridRow r)
        {
            DataGridViewRow g = new DataGridViewRow();
            g.CreateCells(this);
            g.Tag = r;
            r.DgvRow = g;
            fillValues(g, r.DataRow);
            return g;
        }

        private void fillValues(DataGridViewRow g, DataRow dr)
        {
            if (dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Detached) return;
            foreach (DataGridViewColumn dc in base.Columns)
            {
                int iCol = dr.Table.Columns.IndexOf(dc.Name);
                if (iCol >= 0) g.Cells[dc.Index].Value = dr[iCol];
            }
        }

        /// <summary>
        /// The view's rows. The program changes its data sets from worker threads too; a view whose
        /// index was left inconsistent by that is indexed anew (once) and read again.
        /// </summary>
        private DataRowView[] snapshotView()
        {
            for (int iTry = 0; ; iTry++)
            {
                try
                {
                    DataRowView[] views = new DataRowView[m_view.Count];
                    for (int i = 0; i < views.Length; i++) views[i] = m_view[i];
                    return views;
                }
                catch (Exception) when (iTry == 0)
                {
                    DataViewRowState state = m_view.RowStateFilter;
                    m_view.ListChanged -= onViewListChanged;
                    try
                    {
                        m_view.RowStateFilter = DataViewRowState.None;
                        m_view.RowStateFilter = state;
                    }
                    finally
                    {
                        m_view.ListChanged += onViewListChanged;
                    }
                }
            }
        }

        /// <summary>Refills all rows from the view, keeping row objects, selection and active row.</summary>
        internal void rebuildRows()
        {
            if (m_iUpdateLevel > 0)
            {
                m_bRebuildPending = true;
                return;
            }
            m_bRebuildPending = false;
            if (m_view == null) return;

            List<DataRow> selected = new List<DataRow>();
            foreach (UltraGridRow r in m_lastSelection) if (!r.Disposed) selected.Add(r.DataRow);
            UltraGridRow active = ActiveRow;
            int iFirstDisplayed = FirstDisplayedScrollingRowIndex;
            List<UltraGridRow> created = new List<UltraGridRow>();

            m_iSuppressEvents++;
            try
            {
                Dictionary<DataRow, UltraGridRow> newMap = new Dictionary<DataRow, UltraGridRow>();
                DataRowView[] views = snapshotView();
                DataGridViewRow[] rows = new DataGridViewRow[views.Length];
                for (int i = 0; i < rows.Length; i++)
                {
                    DataRowView drv = views[i];
                    UltraGridRow r;
                    if (!m_mapRows.TryGetValue(drv.Row, out r))
                    {
                        r = new UltraGridRow(this, drv.Row);
                        created.Add(r);
                    }
                    r.ListObject = drv;
                    newMap[drv.Row] = r;
                    rows[i] = createDgvRow(r);
                }
                foreach (KeyValuePair<DataRow, UltraGridRow> kv in m_mapRows)
                {
                    if (!newMap.ContainsKey(kv.Key)) kv.Value.markDisposed();
                }
                m_mapRows = newMap;
                base.Rows.Clear();
                base.Rows.AddRange(rows);
                ClearSelection();
                foreach (DataRow dr in selected)
                {
                    UltraGridRow r;
                    if (m_mapRows.TryGetValue(dr, out r)) r.DgvRow.Selected = true;
                }
                if (active != null && !active.Disposed) setCurrentRow(active.DgvRow.Index, false);
                if (iFirstDisplayed >= 0 && base.Rows.Count > 0)
                {
                    try { FirstDisplayedScrollingRowIndex = Math.Min(iFirstDisplayed, base.Rows.Count - 1); }
                    catch { }
                }
            }
            finally
            {
                m_iSuppressEvents--;
            }
            foreach (UltraGridRow r in created) OnInitializeRow(new InitializeRowEventArgs(r, false));
            foreach (UltraGridRow r in m_mapRows.Values) r.applyAppearance();
            checkSelectionChanged();
            checkActiveRowChanged();
        }

        /// <summary>Grid row showing a data row, or null.</summary>
        internal UltraGridRow rowOfDataRow(DataRow dr)
        {
            UltraGridRow r;
            return (dr != null && m_mapRows.TryGetValue(dr, out r)) ? r : null;
        }

        internal UltraGridColumn columnOfIndex(int index)
        {
            if (m_band == null || index < 0) return null;
            foreach (UltraGridColumn c in m_band.Columns)
            {
                if (c.DgvColumn != null && c.DgvColumn.Index == index) return c;
            }
            return null;
        }

        /// <summary>Makes a row current without selecting it when select is false.</summary>
        internal void setCurrentRow(int iRow, bool select)
        {
            m_bSelectionTaken = true;
            if (iRow < 0 || iRow >= base.Rows.Count) return;
            DataGridViewColumn col = base.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            if (col == null) return;
            List<DataGridViewRow> keep = null;
            if (!select)
            {
                keep = new List<DataGridViewRow>();
                foreach (DataGridViewRow r in base.SelectedRows) keep.Add(r);
            }
            m_iSuppressEvents++;
            try
            {
                CurrentCell = base.Rows[iRow].Cells[col.Index];
                if (keep != null)
                {
                    ClearSelection();
                    foreach (DataGridViewRow r in keep) r.Selected = true;
                }
            }
            finally
            {
                m_iSuppressEvents--;
            }
        }

        #endregion

        #region Selection, activation, sorting

        /// <summary>Selected rows in display order.</summary>
        internal UltraGridRow[] selectedRowsInOrder()
        {
            List<UltraGridRow> list = new List<UltraGridRow>();
            foreach (DataGridViewRow r in base.SelectedRows)
            {
                UltraGridRow ur = r.Tag as UltraGridRow;
                if (ur != null) list.Add(ur);
            }
            list.Sort(delegate (UltraGridRow a, UltraGridRow b) { return a.Index.CompareTo(b.Index); });
            return list.ToArray();
        }

        /// <summary>Raises Before/AfterSelectChange when the set of selected rows changed.</summary>
        internal void checkSelectionChanged()
        {
            if (m_iUpdateLevel > 0 || m_iSuppressEvents > 0)
            {
                m_bSelectionDirty = true;
                return;
            }
            m_bSelectionDirty = false;
            UltraGridRow[] now = selectedRowsInOrder();
            bool bSame = now.Length == m_lastSelection.Length;
            for (int i = 0; bSame && i < now.Length; i++) bSame = now[i] == m_lastSelection[i];
            if (bSame) return;
            m_lastSelection = now;
            // Both events are raised only after the DataGridView has already changed the
            // selection. Nothing can be cancelled through the Before call here, unlike UltraGrid,
            // where BeforeSelectChange comes first and can stop the change.
            OnBeforeSelectChange(new BeforeSelectChangeEventArgs(typeof(UltraGridRow), m_selected));
            OnAfterSelectChange(new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
        }

        private void checkActiveRowChanged()
        {
            if (m_iUpdateLevel > 0 || m_iSuppressEvents > 0) return;
            UltraGridRow now = ActiveRow;
            if (now == m_lastActiveRow) return;
            m_lastActiveRow = now;
            if (now != null)
            {
                // The row is already current when this runs, so BeforeRowActivate cannot prevent
                // the activation here. UltraGrid raises BeforeRowActivate before the row becomes
                // active.
                OnBeforeRowActivate(new RowEventArgs(now));
                OnAfterRowActivate();
            }
        }

        /// <summary>No row is selected or active until the user or the program picks one.</summary>
        private void dropAutomaticSelection(bool bAlsoCurrent)
        {
            if (m_bSelectionTaken) return;
            m_iSuppressEvents++;
            try
            {
                ClearSelection();
                if (bAlsoCurrent) CurrentCell = null;
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                m_iSuppressEvents--;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            dropAutomaticSelection(true);
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            dropAutomaticSelection(true);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            dropAutomaticSelection(true);
        }

        /// <summary>Entering the grid makes a row current but selects nothing new.</summary>
        protected override void OnEnter(EventArgs e)
        {
            bool bNoSelection = m_lastSelection.Length == 0;
            m_iSuppressEvents++;
            try
            {
                base.OnEnter(e);
                if (bNoSelection) ClearSelection();
            }
            finally
            {
                m_iSuppressEvents--;
            }
            checkSelectionChanged();
            checkActiveRowChanged();
        }

        /// <summary>Marks that the user or the program chose a row (not the DataGridView itself).</summary>
        internal void takeSelection() { m_bSelectionTaken = true; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_bSelectionTaken = true;
            base.OnMouseDown(e);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!m_bSelectionTaken && m_iSuppressEvents == 0) dropAutomaticSelection(false);
            checkSelectionChanged();
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            checkActiveRowChanged();
        }

        /// <summary>Header click: sort by the column (Ctrl adds it to the sort for SortMulti).</summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            if (e.Button != MouseButtons.Left || m_band == null) return;
            UltraGridColumn col = columnOfIndex(e.ColumnIndex);
            if (col == null || col.SortIndicator == SortIndicator.Disabled) return;
            HeaderClickAction action = m_band.HeaderClickActionResolved;
            if (action == HeaderClickAction.Select) return;
            bool bAdd = (action == HeaderClickAction.SortMulti || action == HeaderClickAction.ExternalSortMulti)
                && (ModifierKeys & Keys.Control) == Keys.Control;
            SortIndicator next = col.SortIndicator == SortIndicator.Ascending ? SortIndicator.Descending : SortIndicator.Ascending;
            if (!bAdd)
            {
                foreach (UltraGridColumn c in m_band.m_sortedColumns.ToArray())
                {
                    if (c != col) c.SortIndicator = SortIndicator.None;
                }
            }
            col.SortIndicator = next;
            if (action != HeaderClickAction.ExternalSortSingle && action != HeaderClickAction.ExternalSortMulti)
            {
                applyViewSort(m_band);
            }
            OnAfterSortChange(new BandEventArgs(m_band));
        }

        /// <summary>Sorts the rows by the band's sort indicators (through the bound view).</summary>
        internal void applyViewSort(UltraGridBand band)
        {
            if (m_view == null || band != m_band) return;
            List<string> parts = new List<string>();
            foreach (UltraGridColumn c in band.m_sortedColumns)
            {
                if (!m_view.Table.Columns.Contains(c.Key)) continue;
                parts.Add("[" + c.Key + "] " + (c.SortIndicator == SortIndicator.Descending ? "DESC" : "ASC"));
            }
            string sSort = string.Join(", ", parts.ToArray());
            // Sorting is done by writing the bound DataView's Sort, so any other user of the same
            // view sees the new order too. UltraGrid sorts its own rows and leaves the data
            // source's sort untouched.
            if (m_view.Sort != sSort) m_view.Sort = sSort;
        }

        #endregion

        #region Keyboard, mouse, painting

        /// <summary>Delete key: BeforeRowsDeleted, optional prompt, then deletes the data rows.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            m_bSelectionTaken = true;
            if (e.KeyCode == Keys.Delete && e.Modifiers == Keys.None && !e.Handled)
            {
                e.Handled = true;
                deleteSelectedRows();
                return;
            }
            base.OnKeyDown(e);
        }

        private void deleteSelectedRows()
        {
            if (m_layout.Override.AllowDelete == DefaultableBoolean.False) return;
            UltraGridRow[] rows = selectedRowsInOrder();
            if (rows.Length == 0) return;
            BeforeRowsDeletedEventArgs args = new BeforeRowsDeletedEventArgs(rows, true);
            OnBeforeRowsDeleted(args);
            if (args.Cancel) return;
            if (args.DisplayPromptMsg &&
                MessageBox.Show(this, "Delete " + rows.Length + " row(s)?", "Delete Rows",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            BeginUpdate();
            try
            {
                foreach (UltraGridRow r in rows) r.DataRow.Delete();
            }
            finally
            {
                EndUpdate();
            }
        }

        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseEnter(e);
            UIElement el = LayoutElement.elementOf(e.RowIndex, e.ColumnIndex);
            if (el != null) OnMouseEnterElement(new UIElementEventArgs(el));
        }

        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseLeave(e);
            UIElement el = LayoutElement.elementOf(e.RowIndex, e.ColumnIndex);
            if (el != null) OnMouseLeaveElement(new UIElementEventArgs(el));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            OnAfterRowRegionSize(new RowScrollRegionEventArgs(m_layout.RowScrollRegions[0]));
            OnAfterColRegionSize(new ColScrollRegionEventArgs());
        }

        /// <summary>Value-list text and null text for displayed values.</summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            UltraGridColumn col = columnOfIndex(e.ColumnIndex);
            if (col == null || e.RowIndex < 0) return;
            if (col.ValueList != null)
            {
                string s = col.ValueList.GetText(e.Value);
                if (s != null)
                {
                    e.Value = s;
                    e.FormattingApplied = true;
                }
            }
            else if (!string.IsNullOrEmpty(col.Format) && e.Value != null && !(e.Value is DBNull))
            {
                e.Value = col.formatValue(e.Value) ?? e.Value.ToString();
                e.FormattingApplied = true;
            }
            if ((e.Value == null || e.Value is DBNull) && !string.IsNullOrEmpty(col.NullText))
            {
                e.Value = col.NullText;
                e.FormattingApplied = true;
            }
        }

        /// <summary>Draws the images of cell and header appearances.</summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.Handled) return;
            UltraGridColumn col = columnOfIndex(e.ColumnIndex);
            if (col == null) return;
            if (e.RowIndex < 0)
            {
                AppearanceBase ha = col.Header.AppearanceIfSet;
                Image himg = ha == null ? null : ha.Image as Image;
                if (himg == null) return;
                e.PaintBackground(e.ClipBounds, false);
                drawImage(e.Graphics, himg, e.CellBounds, HAlign.Center);
                e.Handled = true;
                return;
            }
            UltraGridRow row = base.Rows[e.RowIndex].Tag as UltraGridRow;
            UltraGridCell cell = row == null ? null : row.cellIfCreated(col);
            Image img = (cell == null || cell.AppearanceIfSet == null) ? null : cell.AppearanceIfSet.Image as Image;
            if (img == null) return;
            e.PaintBackground(e.ClipBounds, (e.State & DataGridViewElementStates.Selected) != 0);
            drawImage(e.Graphics, img, e.CellBounds, HAlign.Left);
            e.Handled = true;
        }

        private static void drawImage(Graphics g, Image img, Rectangle bounds, HAlign align)
        {
            int w = Math.Min(img.Width, bounds.Width - 2);
            int h = Math.Min(img.Height, bounds.Height - 2);
            if (w <= 0 || h <= 0) return;
            int x = align == HAlign.Center ? bounds.X + (bounds.Width - w) / 2 : bounds.X + 2;
            int y = bounds.Y + (bounds.Height - h) / 2;
            g.DrawImage(img, new Rectangle(x, y, w, h));
        }

        #endregion

        #region Look

        /// <summary>Copies the layout's override settings onto the DataGridView.</summary>
        internal void applyOverride()
        {
            UltraGridOverride o = m_layout.Override;
            RowHeadersVisible = o.RowSelectors == DefaultableBoolean.True;
            MultiSelect = o.SelectTypeRow != SelectType.Single && o.SelectTypeRow != SelectType.SingleAutoDrag;
            AutoSizeColumnsMode = m_layout.AutoFitColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            if (o.CellMultiLine == DefaultableBoolean.True)
            {
                DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            }
            DefaultCellStyle.NullValue = o.NullText;
            if (o.HasRowAppearance && !o.RowAppearance.BackColor.IsEmpty) RowsDefaultCellStyle.BackColor = o.RowAppearance.BackColor;
            if (o.HasRowAlternateAppearance && !o.RowAlternateAppearance.BackColor.IsEmpty) AlternatingRowsDefaultCellStyle.BackColor = o.RowAlternateAppearance.BackColor;
            if (o.HasSelectedRowAppearance)
            {
                if (!o.SelectedRowAppearance.BackColor.IsEmpty) DefaultCellStyle.SelectionBackColor = o.SelectedRowAppearance.BackColor;
                if (!o.SelectedRowAppearance.ForeColor.IsEmpty) DefaultCellStyle.SelectionForeColor = o.SelectedRowAppearance.ForeColor;
            }
            if (m_band != null)
            {
                foreach (UltraGridColumn c in m_band.Columns)
                {
                    if (c.DgvColumn != null && m_layout.AutoFitColumns && !c.LockedWidth) c.DgvColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    else if (c.DgvColumn != null) c.DgvColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    c.apply();
                }
            }
        }

        /// <summary>Raised by a cell after a value was written.</summary>
        internal void raiseAfterCellUpdate(UltraGridCell cell)
        {
            OnAfterCellUpdate(new CellEventArgs(cell));
        }

        #endregion
    }
}
