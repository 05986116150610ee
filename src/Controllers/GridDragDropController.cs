/*
 * Sets up drag and drop in both directions for a FileListGrid. Incoming drops of valid files are
 * copied into the physical folder selected in the folder tree, skipping files that already sit in
 * that folder. Outgoing drags start when the left button moves far enough from a press on a
 * selected row; the selected dictations and their companion files are then offered as a file drop.
 * MouseDown records the press point in m_lastClickPoint and MouseMove consumes it, so
 * attachControl must run first to wire the handlers. DeniedFolderTypes can block drops for chosen
 * folder node types.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Infragistics.Win.UltraWinGrid;
using System.Collections;
using System.Drawing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.SR;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.Delivery.Helpers;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.Common;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	internal class GridDragDropController : DragDropController
	{
        /// <summary>
        /// Single shared instance, created once by the static constructor and exposed through I.
        /// </summary>
        private static GridDragDropController m_instance;

        private FileListGrid m_grid;
        /// <summary>
        /// Press point of a pending drag; null means no drag may start on the next move.
        /// </summary>
        private GridHitInfo m_lastClickPoint;
        private System.Type[] m_deniedFolderTypes;

        static GridDragDropController()
        {
            Trace.LogEnter("GridDragDropController", "GridDragDropController");
            m_instance = new GridDragDropController();
        }

        internal GridDragDropController()
        {
            Trace.LogEnter("GridDragDropController", "GridDragDropController");

            // No folder types denied
            this.m_deniedFolderTypes = new Type[0];
        }
        
        /// <summary>
        /// Must be called before any drag handling, since every handler below uses m_grid.
        /// </summary>
        internal void attachControl(FileListGrid grid)
        {
            Trace.LogEnter("GridDragDropController", "attachControl");

            m_grid = grid;
            m_grid.AllowedDraggableExtensions = new string[] {".mp3", ".wav", ".dss", ".ds2", ".wma"};

            // The drop handler is raised by the grid once the dropped file set has passed its
            // validity checks.
            m_grid.ValidFilesDragDropped += new ValidFileSetDragDroppedHandler(m_grid_ValidFilesDragDropped);
            m_grid.DragOver += new DragEventHandler(m_grid_DragOver);

            grid.MouseDown += new System.Windows.Forms.MouseEventHandler(grid_MouseDown);
            grid.MouseMove += new System.Windows.Forms.MouseEventHandler(grid_MouseMove);
        } 

        // Drop files copied from explorer
        private void m_grid_ValidFilesDragDropped(string[] fileNames, bool deleteSourceFiles)
        {
            Trace.LogEnter("GridDragDropController", "m_grid_ValidFilesDragDropped");

            // Event thoes this method may not run on the main thread:
            if (WorklistMainClass.I.MainForm.InvokeRequired)
            {
                // Re-runs this method on the grid's UI thread with the same arguments, then
                // returns so the body runs only once.
                m_grid.Invoke(new ValidFileSetDragDroppedHandler(m_grid_ValidFilesDragDropped), new object[] {fileNames, deleteSourceFiles});
                return;
            }

            // Drops are ignored silently unless the selected node is a PhysFolderNode whose
            // directory exists.
            PhysFolderNode folderNode = (FolderTreeController.SelectedFolderNode as PhysFolderNode);
            if (folderNode != null && Directory.Exists(folderNode.FolderPath))
            {
                ArrayList arListValidFileNames  = new ArrayList();
                // Check is't a drop from the same grid:
                foreach (string FileName in fileNames)
                {
                    DirectoryInfo fileInDir = new DirectoryInfo(DirectoryHelper.getDirectory(FileName));
                    DirectoryInfo selDir = new DirectoryInfo(folderNode.FolderPath);
                    // Both paths are lower-cased and given a trailing backslash, so
                    // "C:\Dict\a.dss" dropped on folder "c:\dict" compares "c:\dict\" with
                    // "c:\dict\" and is skipped as a drop onto its own folder.
                    if (DirectoryHelper.addMissingBackslash(fileInDir.FullName).ToLower() != DirectoryHelper.addMissingBackslash(selDir.FullName).ToLower())
                        arListValidFileNames.Add(FileName);
                }

                // The remaining names are passed through excludeSpecialInstructionFiles before
                // copying.
                string[] arrValidFileNames = excludeSpecialInstructionFiles((string[])arListValidFileNames.ToArray(typeof(string)));
                // No copy call is made when the filters leave no files.
                if(arrValidFileNames.Length > 0)
                {
                    DictCopyHelper.copyDictations(folderNode.FolderPath, arrValidFileNames, deleteSourceFiles, true);
                }
            }
        }

        private void m_grid_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Trace.LogEnter("GridDragDropController", "grid_DragOver");
            // The default empty array makes this loop a no-op. The match is on the exact type
            // name, ignoring case, so subclasses of a denied type are not blocked.
            foreach(Type type in m_deniedFolderTypes)
            {
                if (FolderTreeController.SelectedFolderNode.GetType().ToString().ToLower() == type.ToString().ToLower())
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }
        }

        private void grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && m_lastClickPoint != null)
            {
                Size dragSize = SystemInformation.DragSize;
                // Builds a rectangle of the system drag size centred on the press point. With a
                // 4x4 drag size and a press at (100,50), it covers x 98..101 and y 48..51, and a
                // move inside it does not start a drag.
                Rectangle boundary = new Rectangle(
                    new Point(
                        m_lastClickPoint.HitPoint.X - dragSize.Width / 2, 
                        m_lastClickPoint.HitPoint.Y - dragSize.Height / 2), 
                    dragSize);
                if (boundary.Contains(e.X, e.Y))
                    return;

                Trace.LogEnter("GridDragDropController", "grid_MouseMove (start drag)");
                // Cleared before dragging, so one press starts at most one drag; another drag
                // needs a new MouseDown.
                m_lastClickPoint = null;

                FileListController fileListController = MainGridController.ActiveController as FileListController;
                if(fileListController == null)
                {
                    MessageBox.Show("GridDragDropController - grid_MouseMove problem");
                    return;
                }
                string[] selectedFileSpecs = fileListController.SelectedDictationFileSpecs;
                ArrayList filesToCopy = new ArrayList();
                foreach(string spec in selectedFileSpecs)
                {
                    IDictationProperty dictProp = DictContWrapper.getDictationPropertyObject(spec);
                    if (dictProp != null)
                    {
                        // A spec is offered only when a dictation property object exists for it.
                        // Its special instruction file is added as well, and its XML file is added
                        // only when the user setting allows metadata.
                        filesToCopy.Add(spec);

                        string sipFile = dictProp.SpecialInstructionFileName;
                        if (sipFile != null && sipFile != "")
                            filesToCopy.Add(sipFile);

                        if (UserSettController.QuickAccess.WL_DragDropDictOutsideWithMetadata)
                        {
                            string xmlFile = dictProp.XMLFileName;
                            if (xmlFile != null && xmlFile != "")
                                filesToCopy.Add(xmlFile);
                        }
                    }
                }

                // If no selected spec produced a property object, no drag operation is started.
                if (filesToCopy.Count > 0)
                {
                    string[] sourceFileNames = (string[])filesToCopy.ToArray(typeof(string));

                    DataObject dragObject = new DataObject();
                    dragObject.SetData(DataFormats.FileDrop, sourceFileNames);
				
                    // DoDragDrop blocks until the user drops or cancels; the target chooses copy
                    // or move.
                    m_grid.DoDragDrop(dragObject, DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
        }

        private void grid_MouseDown(object sender, MouseEventArgs e)
        {
            Trace.LogEnter("GridDragDropController", "grid_MouseDown");
            FileListController fileListController = MainGridController.ActiveController as FileListController;
            // Reset on every press, so right clicks or presses outside selected rows cancel any
            // pending drag.
            m_lastClickPoint = null;

            if (e.Button == MouseButtons.Left && fileListController != null)
            {
                UltraGridRow row = fileListController.Grid.GetRowFromPoint(e);
                // Only a press on a row that is already selected arms a drag, so clicking to
                // select a row does not start one.
                if (row != null && row.Selected)
                    m_lastClickPoint = new GridHitInfo(new Point(e.X, e.Y));		
            }
        }

        public static GridDragDropController I
        {
            get 
            { 
                return m_instance; 
            }
        }

        public System.Type[] DeniedFolderTypes
        {
            set 
            { 
                // A null value is stored as an empty array, so m_grid_DragOver never loops over
                // null.
                if(value == null)
                    this.m_deniedFolderTypes = new Type[0];
                else
                    this.m_deniedFolderTypes = value; 
            }
            get 
            { 
                return m_deniedFolderTypes; 
            }
        }
		

    }

    /// <summary>
    /// Immutable holder for the point where the mouse was pressed.
    /// </summary>
    internal class GridHitInfo
    {
        private Point m_hitPoint;
        internal GridHitInfo(Point point)
        {
            this.m_hitPoint = point;
        }
        internal Point HitPoint
        {
            get {return this.m_hitPoint;}
        }
    }

}
