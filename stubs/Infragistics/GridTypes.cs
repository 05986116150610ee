// Stand-in for the Infragistics.Win.UltraWinGrid part of the Infragistics WinForms control
// library, written from this program's calls: enums, event arguments, layout, override, bands,
// columns and their collections. The control itself is in Grid.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    #region Enums

    /// <summary>
    /// Mirrors the Infragistics UltraWinGrid types on top of a WinForms DataGridView. The layout,
    /// overrides, bands and columns hold settings, and for most column settings a change calls
    /// UltraGridColumn.apply, which copies them onto the bound DataGridView column. Bands added to
    /// BandsSerializer are passed to the grid as they are added, and copyPresets moves a preset
    /// column's settings onto the bound column that has the same key. Changes to the layout's
    /// Override reach the grid through the Changed event, which the layout subscribes to.
    /// </summary>
    public enum SortIndicator { Default = 0, None = 1, Ascending = 2, Descending = 3, Disabled = 4 }
    public enum Activation { AllowEdit = 0, NoEdit = 1, ActivateOnly = 2, Disabled = 3 }
    public enum AllowAddNew { Default = 0, No = 1, Yes = 2, TemplateOnBottom = 3, TemplateOnTop = 4 }
    public enum AllowColMoving { Default = 0, NotAllowed = 1, WithinBand = 2, WithinGroup = 3 }
    public enum AllowColSizing { Default = 0, None = 1, Free = 2, Synchronized = 3 }
    public enum AllowColSwapping { Default = 0, NotAllowed = 1, WithinBand = 2, WithinGroup = 3 }
    public enum CellClickAction { Default = 0, Edit = 1, EditAndSelectText = 2, RowSelect = 3, CellSelect = 4 }
    public enum ColumnAutoSizeMode { Default = 0, None = 1, VisibleRows = 2, SiblingRowsOnly = 3, AllRowsInBand = 4 }
    public enum HeaderClickAction { Default = 0, Select = 1, SortSingle = 2, SortMulti = 3, ExternalSortSingle = 4, ExternalSortMulti = 5 }
    public enum PerformAutoSizeType { None = 0, VisibleRows = 1, AllRowsInBand = 2 }
    public enum RowSizing { Default = 0, Fixed = 1, Free = 2, Sychronized = 3, AutoFixed = 4, AutoFree = 5 }
    public enum ScrollBounds { ScrollToLastItem = 0, ScrollToFill = 1 }
    public enum ScrollStyle { Default = 0, Immediate = 1, Deferred = 2 }
    public enum SelectType { Default = 0, None = 1, Single = 2, Extended = 3, SingleAutoDrag = 4, ExtendedAutoDrag = 5 }
    public enum TabNavigation { NextCell = 0, NextControl = 1, NextControlOnLastCell = 2 }
    public enum TipStyle { Default = 0, Show = 1, Hide = 2 }
    public enum UpdateMode { OnRowChangeOrLostFocus = 0, OnCellChangeOrLostFocus = 1, OnRowChange = 2, OnCellChange = 3, OnUpdate = 4 }
    public enum ViewStyle { SingleBand = 0, MultiBand = 1 }

    #endregion

    #region Event arguments and delegates

    /// <summary>After the selection changed; Type is the kind of object (rows here).</summary>
    public class AfterSelectChangeEventArgs : EventArgs
    {
        public AfterSelectChangeEventArgs(Type type) { Type = type; }
        public Type Type { get; private set; }
    }

    /// <summary>Selection about to change.</summary>
    public class BeforeSelectChangeEventArgs : System.ComponentModel.CancelEventArgs
    {
        public BeforeSelectChangeEventArgs(Type type, Selected newSelections)
        {
            Type = type;
            NewSelections = newSelections;
        }
        public Type Type { get; private set; }
        public Selected NewSelections { get; private set; }
    }

    /// <summary>Rows about to be deleted by the user.</summary>
    public class BeforeRowsDeletedEventArgs : System.ComponentModel.CancelEventArgs
    {
        public BeforeRowsDeletedEventArgs(UltraGridRow[] rows, bool displayPromptMsg)
        {
            Rows = rows;
            DisplayPromptMsg = displayPromptMsg;
        }
        public UltraGridRow[] Rows { get; private set; }
        public bool DisplayPromptMsg { get; set; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row, bool reInitialize) { Row = row; ReInitialize = reInitialize; }
        public UltraGridRow Row { get; private set; }
        public bool ReInitialize { get; private set; }
    }

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
        public UltraGridLayout Layout { get; private set; }
    }

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; private set; }
    }

    public class BandEventArgs : EventArgs
    {
        public BandEventArgs(UltraGridBand band) { Band = band; }
        public UltraGridBand Band { get; private set; }
    }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; private set; }
    }

    public class RowScrollRegionEventArgs : EventArgs
    {
        public RowScrollRegionEventArgs(RowScrollRegion region) { RowScrollRegion = region; }
        public RowScrollRegion RowScrollRegion { get; private set; }
    }

    public class ColScrollRegionEventArgs : EventArgs
    {
        /// <summary>
        /// ColScrollRegionEventArgs carries no scroll region in this stub, unlike Infragistics,
        /// whose arguments expose the ColScrollRegion involved.
        /// </summary>
        public ColScrollRegionEventArgs() { }
    }

    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
    public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);
    public delegate void CellEventHandler(object sender, CellEventArgs e);
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    #endregion

    #region Layout, override

    /// <summary>
    /// Behaviour and look settings of a grid or band. The selection, click and editing settings are
    /// applied to the grid; the others are stored.
    /// </summary>
    public class UltraGridOverride
    {
        private AppearanceBase m_selectedRowAppearance;
        private AppearanceBase m_rowAppearance;
        private AppearanceBase m_rowAlternateAppearance;
        private AppearanceBase m_cellAppearance;
        internal event EventHandler Changed;

        private DefaultableBoolean m_eAllowDelete, m_eAllowUpdate, m_eRowSelectors, m_eCellMultiLine;
        private AllowAddNew m_eAllowAddNew;
        private CellClickAction m_eCellClickAction;
        private SelectType m_eSelectTypeRow;
        private HeaderClickAction m_eHeaderClickAction;
        private RowSizing m_eRowSizing;
        private string m_sNullText = "";

        public DefaultableBoolean AllowDelete { get { return m_eAllowDelete; } set { m_eAllowDelete = value; raise(); } }
        public DefaultableBoolean AllowUpdate { get { return m_eAllowUpdate; } set { m_eAllowUpdate = value; raise(); } }
        public DefaultableBoolean RowSelectors { get { return m_eRowSelectors; } set { m_eRowSelectors = value; raise(); } }
        public DefaultableBoolean CellMultiLine { get { return m_eCellMultiLine; } set { m_eCellMultiLine = value; raise(); } }
        public AllowAddNew AllowAddNew { get { return m_eAllowAddNew; } set { m_eAllowAddNew = value; raise(); } }
        public AllowColSizing AllowColSizing { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public CellClickAction CellClickAction { get { return m_eCellClickAction; } set { m_eCellClickAction = value; raise(); } }
        public SelectType SelectTypeRow { get { return m_eSelectTypeRow; } set { m_eSelectTypeRow = value; raise(); } }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public HeaderClickAction HeaderClickAction { get { return m_eHeaderClickAction; } set { m_eHeaderClickAction = value; raise(); } }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        public RowSizing RowSizing { get { return m_eRowSizing; } set { m_eRowSizing = value; raise(); } }
        public TipStyle TipStyleScroll { get; set; }
        public string GroupByRowDescriptionMask { get; set; }
        public string NullText { get { return m_sNullText; } set { m_sNullText = value ?? ""; raise(); } }

        public AppearanceBase CellAppearance { get { return get(ref m_cellAppearance); } set { set(ref m_cellAppearance, value); } }
        public AppearanceBase RowAppearance { get { return get(ref m_rowAppearance); } set { set(ref m_rowAppearance, value); } }
        public AppearanceBase RowAlternateAppearance { get { return get(ref m_rowAlternateAppearance); } set { set(ref m_rowAlternateAppearance, value); } }
        public AppearanceBase SelectedRowAppearance { get { return get(ref m_selectedRowAppearance); } set { set(ref m_selectedRowAppearance, value); } }

        internal bool HasRowAppearance { get { return m_rowAppearance != null; } }
        internal bool HasRowAlternateAppearance { get { return m_rowAlternateAppearance != null; } }
        internal bool HasSelectedRowAppearance { get { return m_selectedRowAppearance != null; } }

        private AppearanceBase get(ref AppearanceBase field)
        {
            if (field == null) set(ref field, new Appearance());
            return field;
        }
        private void set(ref AppearanceBase field, AppearanceBase value)
        {
            AppearanceBase.swap(ref field, value, onAppearanceChanged);
            raise();
        }
        private void onAppearanceChanged(object sender, EventArgs e) { raise(); }
        private void raise() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    /// <summary>Bands of a layout (one here: the bound table).</summary>
    public class BandsCollection : IEnumerable
    {
        private readonly List<UltraGridBand> m_list = new List<UltraGridBand>();
        internal List<UltraGridBand> List { get { return m_list; } }
        public int Count { get { return m_list.Count; } }
        public UltraGridBand this[int index] { get { return m_list[index]; } }
        public UltraGridBand this[string key]
        {
            get
            {
                foreach (UltraGridBand b in m_list) if (b.Key == key) return b;
                throw new ArgumentException("No band with key '" + key + "'.");
            }
        }
        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    /// <summary>Bands defined in a designer before binding; their columns preset the bound ones.</summary>
    public class BandsSerializerCollection
    {
        private readonly List<UltraGridBand> m_list = new List<UltraGridBand>();
        internal List<UltraGridBand> List { get { return m_list; } }
        internal UltraGrid Grid { get; set; }
        public void Add(UltraGridBand band)
        {
            m_list.Add(band);
            if (Grid != null) Grid.onPresetAdded(band);
        }
        public void AddRange(UltraGridBand[] bands) { foreach (UltraGridBand b in bands) Add(b); }
        internal UltraGridBand find(string key)
        {
            foreach (UltraGridBand b in m_list) if (b.Key == key) return b;
            return null;
        }
    }

    /// <summary>
    /// Whole look and structure of a grid: bands, overrides, value lists, scroll regions.
    /// </summary>
    public class UltraGridLayout
    {
        private readonly UltraGrid m_grid;
        private readonly UltraGridOverride m_override = new UltraGridOverride();
        private readonly BandsCollection m_bands = new BandsCollection();
        private readonly BandsSerializerCollection m_serializer = new BandsSerializerCollection();
        private readonly ValueListsCollection m_valueLists = new ValueListsCollection();
        private readonly RowScrollRegionsCollection m_rowScrollRegions;
        private bool m_bAutoFitColumns;

        internal UltraGridLayout(UltraGrid grid)
        {
            m_grid = grid;
            m_rowScrollRegions = new RowScrollRegionsCollection(grid);
            m_serializer.Grid = grid;
            m_override.Changed += delegate { m_grid.applyOverride(); };
        }

        public BandsCollection Bands { get { return m_bands; } }
        public BandsSerializerCollection BandsSerializer { get { return m_serializer; } }
        public UltraGridOverride Override { get { return m_override; } }
        public ValueListsCollection ValueLists { get { return m_valueLists; } }
        public RowScrollRegionsCollection RowScrollRegions { get { return m_rowScrollRegions; } }

        /// <summary>Top element of the grid's hit-test tree.</summary>
        public UIElement UIElement { get { return m_grid.LayoutElement; } }

        /// <summary>Columns fill the grid's width.</summary>
        public bool AutoFitColumns
        {
            get { return m_bAutoFitColumns; }
            set { m_bAutoFitColumns = value; m_grid.applyOverride(); }
        }

        /// <summary>
        /// BorderStyle, ScrollBounds, ScrollStyle, TabNavigation and ViewStyle are only stored in
        /// this stub, while Infragistics applies them to the grid's look and behaviour.
        /// </summary>
        public UIElementBorderStyle BorderStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public TabNavigation TabNavigation { get; set; }
        public ViewStyle ViewStyle { get; set; }
    }

    #endregion

    #region Bands and columns

    /// <summary>One level of the grid's rows: the bound table.</summary>
    public class UltraGridBand
    {
        private readonly string m_sKey;
        private readonly ColumnsCollection m_columns;
        private readonly UltraGridOverride m_override = new UltraGridOverride();
        internal readonly List<UltraGridColumn> m_sortedColumns = new List<UltraGridColumn>();

        /// <summary>
        /// This stub ignores parentIndex, so a band never gets a parent band, whereas Infragistics
        /// uses it to place the band under the band at that index.
        /// </summary>
        public UltraGridBand(string key, int parentIndex)
        {
            m_sKey = key;
            m_columns = new ColumnsCollection(this);
        }

        public string Key { get { return m_sKey; } }
        public ColumnsCollection Columns { get { return m_columns; } }
        public UltraGridOverride Override { get { return m_override; } }

        /// <summary>Sorted columns, first sort key first.</summary>
        public SortedColumnsCollection SortedColumns { get { return new SortedColumnsCollection(m_sortedColumns); } }

        public string AddButtonCaption { get; set; }
        public string AddButtonToolTipText { get; set; }
        public string SummaryFooterCaption { get; set; }

        /// <summary>Grid showing this band; null for a designer preset.</summary>
        internal UltraGrid Grid { get; set; }

        /// <summary>Header click action of this band, falling back to the layout's.</summary>
        internal HeaderClickAction HeaderClickActionResolved
        {
            get
            {
                if (m_override.HeaderClickAction != HeaderClickAction.Default) return m_override.HeaderClickAction;
                if (Grid != null && Grid.DisplayLayout.Override.HeaderClickAction != HeaderClickAction.Default) return Grid.DisplayLayout.Override.HeaderClickAction;
                return HeaderClickAction.SortMulti;
            }
        }

        /// <summary>Keeps the sorted-columns list in step with a column's indicator.</summary>
        internal void onSortIndicatorChanged(UltraGridColumn col)
        {
            bool bSorted = col.SortIndicator == SortIndicator.Ascending || col.SortIndicator == SortIndicator.Descending;
            if (!bSorted) m_sortedColumns.Remove(col);
            else if (!m_sortedColumns.Contains(col)) m_sortedColumns.Add(col);
        }
    }

    /// <summary>Columns of a band, by index or key.</summary>
    public class ColumnsCollection : IEnumerable
    {
        private readonly UltraGridBand m_band;
        private readonly List<UltraGridColumn> m_list = new List<UltraGridColumn>();

        internal ColumnsCollection(UltraGridBand band) { m_band = band; }
        internal List<UltraGridColumn> List { get { return m_list; } }

        public int Count { get { return m_list.Count; } }
        public UltraGridColumn this[int index] { get { return m_list[index]; } }

        /// <summary>The column with the key; throws ArgumentException for an unknown key.</summary>
        public UltraGridColumn this[string key]
        {
            get
            {
                UltraGridColumn col = find(key);
                if (col == null) throw new ArgumentException("No column with key '" + key + "'.");
                return col;
            }
        }

        public bool Exists(string key) { return find(key) != null; }

        /// <summary>Designer presets (UltraGridColumn objects).</summary>
        public void AddRange(object[] columns)
        {
            foreach (object o in columns)
            {
                UltraGridColumn col = o as UltraGridColumn;
                if (col != null) add(col);
            }
        }

        internal void add(UltraGridColumn col)
        {
            col.Band = m_band;
            m_list.Add(col);
        }

        internal UltraGridColumn find(string key)
        {
            foreach (UltraGridColumn c in m_list) if (c.Key == key) return c;
            return null;
        }

        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    /// <summary>Columns in sort order.</summary>
    public class SortedColumnsCollection : IEnumerable
    {
        private readonly UltraGridColumn[] m_cols;
        /// <summary>
        /// Each call copies the list, so the collection is read-only, does not follow later sort
        /// changes, and has no Add or Clear, unlike Infragistics, whose SortedColumns collection is
        /// live and can be changed to sort from code.
        /// </summary>
        internal SortedColumnsCollection(List<UltraGridColumn> cols) { m_cols = cols.ToArray(); }
        public IEnumerator GetEnumerator() { return m_cols.GetEnumerator(); }
    }

    /// <summary>Header of a column: caption, position, look.</summary>
    public class ColumnHeader
    {
        private readonly UltraGridColumn m_col;
        private string m_sCaption;
        private int m_iVisiblePosition = -1;
        private AppearanceBase m_appearance;

        internal ColumnHeader(UltraGridColumn col) { m_col = col; }

        /// <summary>Shown text; defaults to the data column's caption.</summary>
        public string Caption
        {
            get { return m_sCaption ?? m_col.Key; }
            set { m_sCaption = value; m_col.apply(); }
        }
        internal bool HasCaption { get { return m_sCaption != null; } }

        /// <summary>Display position among the band's columns.</summary>
        public int VisiblePosition
        {
            get
            {
                if (m_col.DgvColumn != null && m_col.DgvColumn.DataGridView != null) return m_col.DgvColumn.DisplayIndex;
                return m_iVisiblePosition;
            }
            set
            {
                m_iVisiblePosition = value;
                DataGridViewColumn dc = m_col.DgvColumn;
                if (dc != null && dc.DataGridView != null && value >= 0)
                {
                    // The column moves to the position, the others keep their order. Mono numbers
                    // the columns anew after each DisplayIndex change, so the order is made by
                    // moving each column to the end in turn.
                    List<DataGridViewColumn> order = new List<DataGridViewColumn>();
                    foreach (DataGridViewColumn c in dc.DataGridView.Columns) if (c != dc) order.Add(c);
                    order.Sort(delegate (DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });
                    order.Insert(Math.Min(value, order.Count), dc);
                    foreach (DataGridViewColumn c in order) c.DisplayIndex = order.Count;
                }
            }
        }
        internal int PresetPosition { get { return m_iVisiblePosition; } }

        /// <summary>Look of the header; an image replaces the caption.</summary>
        public AppearanceBase Appearance
        {
            get
            {
                if (m_appearance == null)
                {
                    m_appearance = new Infragistics.Win.Appearance();
                    m_appearance.Changed += delegate { if (m_col.DgvColumn != null && m_col.DgvColumn.DataGridView != null) m_col.DgvColumn.DataGridView.InvalidateCell(m_col.DgvColumn.HeaderCell); };
                }
                return m_appearance;
            }
        }
        internal AppearanceBase AppearanceIfSet { get { return m_appearance; } }

        /// <summary>Column stays in view when scrolling horizontally.</summary>
        public bool Fixed { get; set; }
    }

    /// <summary>
    /// A column of a band. Before binding it holds designer presets; once bound it drives a
    /// DataGridView column.
    /// </summary>
    public class UltraGridColumn
    {
        private string m_sKey;
        private readonly ColumnHeader m_header;
        private bool m_bHidden;
        private bool m_bHiddenSet;
        private SortIndicator m_eSortIndicator = SortIndicator.None;
        private int m_iWidth = -1;
        private int m_iMinWidth = -1;
        private bool m_bLockedWidth;
        private string m_sFormat;
        private Activation m_eCellActivation = Activation.AllowEdit;
        private bool m_bCellActivationSet;
        private ValueList m_valueList;
        private AppearanceBase m_cellAppearance;

        public UltraGridColumn(string key)
        {
            m_sKey = key;
            m_header = new ColumnHeader(this);
        }

        /// <summary>
        /// This stub ignores sortIndex and stores the indicator without going through a band, so
        /// the column joins no sorted-columns list here, whereas in Infragistics sortIndex gives
        /// the column's place among the band's sorted columns.
        /// </summary>
        public UltraGridColumn(string key, int visiblePosition, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden)
            : this(key)
        {
            m_header.VisiblePosition = visiblePosition;
            m_valueList = valueList as ValueList;
            m_eSortIndicator = sortIndicator;
            if (hidden) { m_bHidden = true; m_bHiddenSet = true; }
        }

        public string Key { get { return m_sKey; } }
        public ColumnHeader Header { get { return m_header; } }
        public UltraGridBand Band { get; internal set; }

        /// <summary>Type of the bound data column (typeof(object) before binding).</summary>
        public Type DataType { get; internal set; }

        /// <summary>The shown DataGridView column, null while not bound.</summary>
        internal DataGridViewColumn DgvColumn { get; set; }

        public bool Hidden
        {
            get { return m_bHidden; }
            set { m_bHidden = value; m_bHiddenSet = true; apply(); }
        }

        public SortIndicator SortIndicator
        {
            get { return m_eSortIndicator; }
            set
            {
                m_eSortIndicator = value;
                if (Band != null) Band.onSortIndicatorChanged(this);
                apply();
            }
        }

        public int Width
        {
            get { return DgvColumn != null ? DgvColumn.Width : (m_iWidth < 0 ? 100 : m_iWidth); }
            set { m_iWidth = value; apply(); }
        }
        public int MinWidth { get { return m_iMinWidth; } set { m_iMinWidth = value; apply(); } }
        public bool LockedWidth { get { return m_bLockedWidth; } set { m_bLockedWidth = value; apply(); } }
        /// <summary>
        /// AutoSizeMode, MaskInput and NullText are only stored in this stub, while Infragistics
        /// uses them when sizing, editing and showing cells.
        /// </summary>
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        public string Format { get { return m_sFormat; } set { m_sFormat = value; apply(); } }
        public string MaskInput { get; set; }
        public string NullText { get; set; }

        public Activation CellActivation
        {
            get { return m_eCellActivation; }
            set { m_eCellActivation = value; m_bCellActivationSet = true; apply(); }
        }

        /// <summary>Cells show the list's text for their value.</summary>
        public ValueList ValueList
        {
            get { return m_valueList; }
            set { m_valueList = value; if (DgvColumn != null && DgvColumn.DataGridView != null) DgvColumn.DataGridView.InvalidateColumn(DgvColumn.Index); }
        }

        public AppearanceBase CellAppearance
        {
            get
            {
                if (m_cellAppearance == null) CellAppearance = new Infragistics.Win.Appearance();
                return m_cellAppearance;
            }
            set
            {
                m_cellAppearance = value;
                if (value != null) value.Changed += delegate { apply(); };
                apply();
            }
        }

        /// <summary>Fits the width to the header and cell texts.</summary>
        public void PerformAutoResize(PerformAutoSizeType type)
        {
            // The type argument is ignored here: the width always comes from the preferred width
            // of the header and all cells, whereas Infragistics measures only the visible rows for
            // PerformAutoSizeType.VisibleRows.
            if (DgvColumn != null && DgvColumn.DataGridView != null)
            {
                m_iWidth = DgvColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
                apply();
            }
        }

        /// <summary>Takes the preset values of a designer column with the same key.</summary>
        internal void copyPresets(UltraGridColumn preset)
        {
            if (preset.Header.HasCaption) m_header.Caption = preset.Header.Caption;
            if (preset.Header.PresetPosition >= 0) m_header.VisiblePosition = preset.Header.PresetPosition;
            if (preset.m_bHiddenSet) m_bHidden = preset.m_bHidden;
            if (preset.m_iWidth >= 0) m_iWidth = preset.m_iWidth;
            if (preset.m_iMinWidth >= 0) m_iMinWidth = preset.m_iMinWidth;
            m_bLockedWidth |= preset.m_bLockedWidth;
            if (preset.m_sFormat != null) m_sFormat = preset.m_sFormat;
            if (preset.m_bCellActivationSet) { m_eCellActivation = preset.m_eCellActivation; m_bCellActivationSet = true; }
            if (preset.m_valueList != null) m_valueList = preset.m_valueList;
            if (preset.m_cellAppearance != null) CellAppearance = preset.m_cellAppearance;
            if (preset.m_eSortIndicator != SortIndicator.None && preset.m_eSortIndicator != SortIndicator.Default) m_eSortIndicator = preset.m_eSortIndicator;
            m_header.Fixed = preset.Header.Fixed;
            NullText = preset.NullText;
            MaskInput = preset.MaskInput;
        }

        /// <summary>Copies the settings onto the DataGridView column.</summary>
        internal void apply()
        {
            DataGridViewColumn dc = DgvColumn;
            if (dc == null) return;
            dc.HeaderText = m_header.Caption;
            dc.Visible = !m_bHidden;
            if (m_iMinWidth > 0) dc.MinimumWidth = Math.Max(2, m_iMinWidth);
            if (m_iWidth > 0 && dc.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill) dc.Width = Math.Max(dc.MinimumWidth, m_iWidth);
            else if (m_iWidth > 0) dc.FillWeight = Math.Max(1, m_iWidth);
            dc.Resizable = m_bLockedWidth ? DataGridViewTriState.False : DataGridViewTriState.NotSet;
            if (m_bLockedWidth) dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dc.DefaultCellStyle.Format = m_sFormat ?? "";
            dc.ReadOnly = m_eCellActivation != Activation.AllowEdit;
            // Frozen is always cleared, so Header.Fixed has no effect in this stub, whereas
            // Infragistics keeps a fixed column in view when fixed headers are in use.
            dc.Frozen = false;
            if (m_cellAppearance != null)
            {
                if (!m_cellAppearance.BackColor.IsEmpty) dc.DefaultCellStyle.BackColor = m_cellAppearance.BackColor;
                if (!m_cellAppearance.ForeColor.IsEmpty) dc.DefaultCellStyle.ForeColor = m_cellAppearance.ForeColor;
            }
            bool bSorted = m_eSortIndicator == SortIndicator.Ascending || m_eSortIndicator == SortIndicator.Descending;
            if (dc.DataGridView != null && dc.SortMode == DataGridViewColumnSortMode.Programmatic)
            {
                dc.HeaderCell.SortGlyphDirection = !bSorted ? SortOrder.None :
                    (m_eSortIndicator == SortIndicator.Ascending ? SortOrder.Ascending : SortOrder.Descending);
            }
        }

        public override string ToString() { return m_sKey; }

        /// <summary>
        /// A value in the column's format, or null when it has none. A time span takes the
        /// date/time pattern (e.g. "HH:mm:ss") as a time of day, as the grid shows durations.
        /// </summary>
        internal string formatValue(object v)
        {
            if (string.IsNullOrEmpty(m_sFormat) || !(v is IFormattable)) return null;
            if (v is TimeSpan && ((TimeSpan)v).Ticks >= 0) v = new DateTime(((TimeSpan)v).Ticks);
            try { return ((IFormattable)v).ToString(m_sFormat, null); }
            catch (FormatException) { return null; }
        }
    }

    #endregion
}
