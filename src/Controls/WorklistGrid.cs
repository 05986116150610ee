/*
 * A worklist grid with hidden grid lines that silently refuses row deletion and keeps the last
 * selected cell active. It swaps to a new DataView with painting suspended. When focus enters, it
 * activates the first visible selected row, or else the first row of the top scroll region.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
    using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
    using System;
    using System.Data;
    using System.Windows.Forms;

    public class WorklistGrid : ExecUltraGrid
    {
        public WorklistGrid()
        {
            Trace.LogEnter("WorklistGrid", "WorklistGrid");
            base.GridLinesVisible = false;
        }

        protected override void OnAfterSelectChange(AfterSelectChangeEventArgs e)
        {
            Trace.LogEnter("WorklistGrid", "OnAfterSelectChange");
            base.OnAfterSelectChange(e);
            if (base.Selected.Cells.Count > 0)
            {
                // Example: after three cells are selected, the third in collection order becomes
                // the active cell.
                base.Selected.Cells[base.Selected.Cells.Count - 1].Activate();
            }
        }

        protected override void OnBeforeRowsDeleted(BeforeRowsDeletedEventArgs e)
        {
            Trace.LogEnter("WorklistGrid", "OnBeforeRowsDeleted");
            // Every delete request is cancelled without a prompt before the base handling runs, so
            // base handlers receive the event already cancelled.
            e.DisplayPromptMsg = false;
            e.Cancel = true;
            base.OnBeforeRowsDeleted(e);
        }

        internal virtual void setDS(DataView dv)
        {
            Trace.LogEnter("WorklistGrid", "setDS");
            try
            {
                GridHelper.clearSelectionRowsFast(this);
                BeginUpdate();
                base.DataBindings.Clear();
                // Selection is cleared and the old binding is dropped before dv is assigned.
                // Errors are logged and swallowed, and EndUpdate in finally resumes painting even
                // when binding fails.
                base.DataSource = null;
                base.DataSource = dv;
            }
            catch (Exception exception)
            {
                Trace.LogError(exception);
            }
            finally
            {
                EndUpdate();
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (base.Rows.Count > 0)
            {
                SelectedRowsCollection selectedRows = base.SelectedRows;
                if (selectedRows.Count > 0)
                {
                    // Only rows visible in the first scroll region are checked. A row that fails
                    // to activate is passed over for the next one, and the first success ends the
                    // method.
                    foreach (VisibleRow row in base.DisplayLayout.RowScrollRegions[0].VisibleRows)
                    {
                        if (selectedRows.Contains(row.Row))
                        {
                            try
                            {
                                row.Row.Activate();
                                return;
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }
                }
                // Reached when nothing is selected or no visible selected row could be activated.
                UltraGridRow firstRow = base.DisplayLayout.RowScrollRegions[0].FirstRow;
                if (firstRow != null)
                {
                    firstRow.Activate();
                }
            }
        }

        protected delegate void DelInitializeLayout(InitializeLayoutEventArgs e);
    }
}
