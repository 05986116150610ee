/*
 * Menu state buttons that each stand for one grid column, in two variants: one marks the column's
 * sort direction with an image, the other checks the button while the column is visible. The base
 * constructor builds the tool key from the subclass prefix and the column key, copies the header
 * caption and then calls the subclass's determineChecked to set the initial state. createTempKey
 * builds the same key from a column key, so tools can be found by key later.
 */
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.ToolbarTools
{
    /// <summary>
    /// Base for column state button tools (SortedColumnStateButtonTool, VisibleColumnStateButtonTool)
    /// </summary>
    public abstract class ColumnStateButtonToolBase : StateButtonTool
    {
        protected UltraGridColumn m_gridCol = null;
        /// <summary>
        /// Passes a single space as a temporary key; the public constructor replaces it with the
        /// real one.
        /// </summary>
        protected ColumnStateButtonToolBase() : base(" ")
        {
            Trace.LogEnter("ColumnStateButtonToolBase", "ColumnStateButtonToolBase");
        }
        public ColumnStateButtonToolBase(UltraGridColumn gridColumn)
            : this()
        {
            Trace.LogEnter("ColumnStateButtonToolBase", "ColumnStateButtonToolBase");
            // KeyPrefix and determineChecked are virtual calls made before any subclass
            // constructor body runs, so overrides may only rely on static members and on
            // m_gridCol.
            this.Key = KeyPrefix + gridColumn.Key;
            // m_gridCol must be assigned before determineChecked runs, because every override
            // reads it.
            m_gridCol = gridColumn;
            SharedProps.Caption = gridColumn.Header.Caption;
            // This is only the default; SortedColumnStateButtonTool replaces it after this
            // constructor returns.
            this.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
            determineChecked();
        }
        protected abstract void determineChecked();
        protected abstract string KeyPrefix
        { get; }
        public string ColumnKey
        {
            get { return this.m_gridCol.Key; }
        }
    }
    internal class SortedColumnStateButtonTool : ColumnStateButtonToolBase
    {
        /// <summary>
        /// Loaded once per type and shared by every sort tool instance.
        /// </summary>
        internal static System.Drawing.Image ASCENDING_IMAGE = Worklist.Resources.ToolbarIcons.ResManWLToolbarIcons.GetSmallImage(Resources.ToolbarIcons.ToolbarIconsEnum.toolbar_column_sort_ascending);
        internal static System.Drawing.Image DESCENDING_IMAGE = Worklist.Resources.ToolbarIcons.ResManWLToolbarIcons.GetSmallImage(Resources.ToolbarIcons.ToolbarIconsEnum.toolbar_column_sort_descending);

        /// <summary>
        /// Example: a column with key "Author" gets the tool key "MNU_VIEW_SORT_TEMP_Author".
        /// </summary>
        internal static string KeyPrefixString = "MNU_VIEW_SORT_TEMP_";

        internal SortedColumnStateButtonTool(UltraGridColumn gridColumn)
            : base(gridColumn)
        {
            Trace.LogEnter("SortedColumnStateButtonTool", "SortedColumnStateButtonTool");
            // A hidden column's sort entry is shown but disabled.
            this.SharedProps.Enabled = !m_gridCol.Hidden;
            this.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
        }
        /// <summary>
        /// Returns the same key the constructor builds, so a caller can find the tool for a given
        /// column key.
        /// </summary>
        internal static string createTempKey(string sOrigKey)
        {
            Trace.LogEnter("SortedColumnStateButtonTool", "createTempKey", "{0}", sOrigKey);
            return KeyPrefixString + sOrigKey;
        }
        internal SortIndicator SortIndicator
        {
            get
            {
                return m_gridCol.SortIndicator;
            }
        }
        internal bool Sorted
        {
            get
            {
                SortIndicator si = this.SortIndicator;
                // Any indicator other than Ascending or Descending counts as unsorted.
                return (si == SortIndicator.Ascending || si == SortIndicator.Descending);
            }
        }
        protected override void determineChecked()
        {
            Trace.LogEnter("SortedColumnStateButtonTool", "determineChecked");
            // Shows the state with an image instead of Checked: ascending or descending image, or
            // no image when the column is unsorted.
            this.SharedProps.AppearancesSmall.AppearanceOnMenu.Image = (m_gridCol.SortIndicator == SortIndicator.Ascending) ? ASCENDING_IMAGE :
                ((m_gridCol.SortIndicator == SortIndicator.Descending) ? DESCENDING_IMAGE : null);
        }
        protected override string KeyPrefix
        {
            get { return SortedColumnStateButtonTool.KeyPrefixString; }
        }
    }
    internal class VisibleColumnStateButtonTool : ColumnStateButtonToolBase
    {
        internal static string KeyPrefixString = "MNU_VIEW_COLUMNS_TEMP_";
        internal VisibleColumnStateButtonTool(UltraGridColumn gridColumn)
            : base(gridColumn)
        {
            Trace.LogEnter("VisibleColumnStateButtonTool", "VisibleColumnStateButtonTool");
        }

        protected override void  determineChecked()
        {
            Trace.LogEnter("VisibleColumnStateButtonTool", "determineChecked");
            // Checked is true exactly when the column is not hidden.
            this.Checked = !m_gridCol.Hidden;
        }
        protected override string KeyPrefix
        {
            get { return VisibleColumnStateButtonTool.KeyPrefixString; }
        }
        /// <summary>
        /// Returns the column caption instead of the type name wherever the tool is turned into
        /// text.
        /// </summary>
        public override string ToString()
        {
            Trace.LogEnter("VisibleColumnStateButtonTool", "ToString");
            return this.SharedProps.Caption;
        }
    }
}
