namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ToolbarIcons
{
    /// <summary>
    /// Do not modify, any changes MUST be reflected in WORKLIST.IMG !
    /// </summary>
    internal enum ToolbarIconsEnum
    {
        /// <summary>
        /// NOTHING at zero means no icon; the sort icons follow as indexes 1 and 2.
        /// </summary>
        NOTHING = 0,

        toolbar_column_sort_ascending,
        toolbar_column_sort_descending
    }
}
