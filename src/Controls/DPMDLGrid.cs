/*
 * A grid that flips boolean cells on a single left click and removes data bindings from itself and
 * every child control when it is disposed. A click on a cell of a bool column toggles the cell
 * value and commits it with UpdateData, and the base grid never sees that click; any other click
 * goes to the base handling.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    using Infragistics.Win.UltraWinGrid;
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
    using System.Windows.Forms;

    public class DPMDLGrid : ExecUltraGrid
    {
        public DPMDLGrid()
        {
            Trace.LogEnter("DPMDLGrid", "DPMDLGrid");
        }

        /// <summary>
        /// Walks c and all its descendants depth-first, clearing each one's DataBindings; a
        /// disposed control is skipped together with its whole subtree.
        /// </summary>
        private void clearChildBindings(Control c)
        {
            if (!c.IsDisposed)
            {
                c.DataBindings.Clear();
                foreach (Control control in c.Controls)
                {
                    clearChildBindings(control);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            Trace.LogEnter("DPMDLGrid", "Dispose", "{0}", new object[] { disposing });
            if (disposing)
            {
                // Bindings are cleared only on explicit disposal, and before the base grid
                // disposes itself.
                clearChildBindings(this);
            }
            base.Dispose(disposing);
        }

        protected override void OnLeftMouseDown(MouseEventArgs e)
        {
            Trace.LogEnter("DPMDLGrid", "OnLeftMouseDown");
            CellUIElement elementFromPoint = getCellUIElementFromPoint(e);
            bool flag = true;
            if ((elementFromPoint != null) && (elementFromPoint.Column.DataType == typeof(bool)))
            {
                flag = false;
                // For example, a cell holding false becomes true and is committed at once, and
                // base.OnLeftMouseDown is skipped for this click.
                elementFromPoint.Cell.Value = !((bool) elementFromPoint.Cell.Value);
                UpdateData();
            }
            if (flag)
            {
                base.OnLeftMouseDown(e);
            }
        }
    }
}
