/*
 * Shows the rows of a DSFILELIST dictation table in a WorklistGrid, keeps each row's icons, colour
 * and lock state in step with the data, and takes files dropped in from the Windows shell. setDS
 * moves the DictationDataRowUpdated subscription from the old dataset to the new one. Each row
 * update from the data is mapped back to its grid row, redrawn by UpdateRowAppearance, then
 * announced through DictationGridRowUpdated. A drop keeps only files that exist and have an
 * allowed extension, then raises ValidFilesDragDropped through BeginInvoke. A sort change in the
 * grid is turned into a bracketed sort string and handed to FolderDSManager.I, and several grid
 * overrides call the base class inside try/catch and log failures instead of letting them escape.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources.OtherIcons;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    public class FileListGrid : WorklistGrid
    {
        /// <summary>
        /// Set by setDS from whether the bound DICTATION table has a "Priority" column; getPriority
        /// reads it so it returns 0 instead of indexing a column that is not there.
        /// </summary>
        protected bool m_bPriorityColumnExists = false;

        // dragging & dropping of files from windows explorer into the worklist grid:
        ValidFileSetDragDroppedHandler m_validFilesDragDropped;
        /// <summary>
        /// Compared with the lower-cased result of Path.GetExtension, which includes the leading
        /// dot, so entries only match when written as lower case with a dot, e.g. ".wav"; ".WAV" or
        /// "wav" never match. Initialize and the setter keep it non-null.
        /// </summary>
        string[] m_allowedDraggableExtensions;


        // this event is internal because the type is known internally:
        internal event ValidFileSetDragDroppedHandler ValidFilesDragDropped
        {
            add { m_validFilesDragDropped += value; }
            remove { m_validFilesDragDropped -= value;}
        }

        /// <summary>
        /// Backing delegate for DictationGridRowUpdated, raised by fireDictationGridRowUpdated
        /// after a dataset row change has been redrawn in the grid.
        /// </summary>
        DictationGridRowUpdatedEventHandler m_dictationGridRowUpdated;

        // this event is internal because the type is known internally:
        internal event DictationGridRowUpdatedEventHandler DictationGridRowUpdated
        {
            add { m_dictationGridRowUpdated += value; }
            remove { m_dictationGridRowUpdated -= value; }
        }

        /// <summary>
        /// Backing delegate for AfterInitializeLayout; OnInitializeLayout raises it only after the
        /// base layout setup has run.
        /// </summary>
        Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler m_afterInitializeLayout;

        internal event Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler AfterInitializeLayout
        {
            add { m_afterInitializeLayout += value; }
            remove { m_afterInitializeLayout -= value; }
        }
        
        
		/// <summary>
		/// Initialize only wires drag and drop; data binding comes later through setDS.
		/// </summary>
		public FileListGrid()
		{
			Trace.LogEnter("FileListGrid", "FileListGrid");

            Initialize();

		}

        /// <summary>
        /// Order matters: the handler is removed from the old dataset before base.setDS, because
        /// BoundFileListDS is derived from the bound table and returns the new dataset once the
        /// binding changes; without the removal the old dataset would keep redrawing rows of this
        /// grid.
        /// </summary>
        internal override void setDS(DataView dv)
        {
            Trace.LogEnter("FileListGrid", "setDS");

            DSFILELIST ds = this.BoundFileListDS;
            if (ds != null)
            {
                try
                {
                    // A failure while detaching is ignored so rebinding still goes ahead.
                    ds.DictationDataRowUpdated -= 
                        new DSFILELIST.DictationDataRowUpdatedEventHandler(this.onFileListDS_DictationDataRowUpdated);
                }
                catch
                {
                }
            } 

            DSFILELIST.DICTATIONDataTable ditbl = dv.Table as DSFILELIST.DICTATIONDataTable;
            // Reset first, so a view over any table that is not a DICTATION table leaves the flag
            // false.
            this.m_bPriorityColumnExists = false;
            if (ditbl != null)
            {
                this.m_bPriorityColumnExists = ditbl.Columns.Contains("Priority");
            }
            
            base.setDS(dv);

            // Read again after base.setDS, which has changed the bound table, so the subscription
            // goes to the new dataset.
            ds = this.BoundFileListDS;
            if (ds != null)
            {
                ds.DictationDataRowUpdated +=
                    new DSFILELIST.DictationDataRowUpdatedEventHandler(this.onFileListDS_DictationDataRowUpdated);
            }
        }


        /// <summary>
        /// AllowDrop plus the DragOver handler are both needed for the grid to accept a drop at
        /// all.
        /// </summary>
        private void Initialize()
        {
            // for dragging of files:
            this.AllowDrop = true;
            m_allowedDraggableExtensions = new string[] { }; // empty is no problem

            this.DragDrop += new DragEventHandler(this.WorklistGrid_DragDrop);
            this.DragOver += new DragEventHandler(this.WorklistGrid_DragOver);
        }

       #region TimerHandling
        /// <summary>
        /// Each override in this region calls the base grid inside try/catch, so an exception from
        /// the grid is logged instead of leaving the event handler.
        /// </summary>
        protected override void OnAfterRowActivate()
        {
            Trace.LogEnter("FileListGrid", "OnAfterRowActivate");
            try
            {
                base.OnAfterRowActivate();
            }
            catch (System.Exception exc)
            {
                Trace.LogError("FileListGrid.OnAfterRowActivate: " + exc.ToString());
            }
        }

        protected override void OnAfterRowRegionSize(RowScrollRegionEventArgs e)
        {
            Trace.LogEnter("FileListGrid", "OnAfterRowRegionSize");
            try
            {
                base.OnAfterRowRegionSize(e);
            }
            catch (System.Exception exc)
            {
                Trace.LogError("FileListGrid.OnAfterRowRegionSize: " + exc.ToString());
            }
        }

        protected override void OnAfterColRegionSize(ColScrollRegionEventArgs e)
        {
            Trace.LogEnter("FileListGrid", "OnAfterColRegionSize");
            try
            {
                base.OnAfterColRegionSize(e);
            }
            catch (System.Exception exc)
            {
                Trace.LogError("FileListGrid.OnAfterColRegionSize: " + exc.ToString());
            }
        }
        #endregion


        /// <summary>
        /// In design mode only the base runs; at run time a base failure is logged and the row
        /// still gets its icons and colour. Passing null makes UpdateRowAppearance look the data
        /// row up itself.
        /// </summary>
        protected override void OnInitializeRow(InitializeRowEventArgs e)
        {
            Trace.LogEnter("FileListGrid", "OnInitializeRow");

            if (DesignMode)
            {
                base.OnInitializeRow(e);
                return;
            }

            try
            {
                base.OnInitializeRow(e);
            }
            catch (System.Exception exc)
            {
                Trace.LogError("FileListGrid.OnInitializeRow: " + exc.ToString());
            }

            UpdateRowAppearance(e.Row, null, false);
        }

        protected override void OnBeforeRowActivate(RowEventArgs e)
        {
            Trace.LogEnter("FileListGrid", "OnBeforeRowActivate");
            try
            {
                base.OnBeforeRowActivate(e);
            }
            catch (System.Exception exc)
            {
                Trace.LogError("FileListGrid.OnBeforeRowActivate: " + exc.ToString());
            }
        }


        /// <summary>
        /// Cancels any selection change that would select a column; rows and cells stay selectable,
        /// and the base still runs with Cancel set.
        /// </summary>
        protected override void OnBeforeSelectChange(BeforeSelectChangeEventArgs e)
        {
            Trace.LogEnter("FileListGrid", "OnBeforeSelectChange");
            // Selecting columns is not allowed:
            if (e.NewSelections.Columns.Count > 0) e.Cancel = true;
            
            base.OnBeforeSelectChange(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Trace.LogEnter("FileListGrid", "OnPaint");
            try
            {
                base.OnPaint(e);
            }
            catch (System.Exception exc)
            {
                Trace.LogError("FileListGrid.OnPaint: " + exc.ToString());
            }
        }

        /// <summary>
        /// With AutoApplySorting on, the new sort order of the band is passed to the data layer
        /// through reapplySorting.
        /// </summary>
        protected override void OnAfterSortChange(Infragistics.Win.UltraWinGrid.BandEventArgs e)
        {
            Trace.LogEnter("FileListGrid", "OnAfterSortChange");
            base.OnAfterSortChange(e);
            if (this.AutoApplySorting)
            {
                Trace.Log("OnAfterSortChange");
                reapplySorting(e.Band);
            }

        }
        
        
        /// <summary>
        /// OnLeave and OnEnter change the one shared SelectedRowAppearance, so every selected row
        /// shows light grey when the grid loses focus and the system highlight colours when it gets
        /// focus back.
        /// </summary>
        protected override void OnLeave(System.EventArgs e)
        {
            base.OnLeave (e);
            AppearanceBase a = this.DisplayLayout.Override.SelectedRowAppearance;
            a.BackColor = SystemColors.ControlLight;
            a.ForeColor = SystemColors.ControlText;
        }

        protected override void OnEnter(System.EventArgs e)
        {
            base.OnEnter (e);
            AppearanceBase a = this.DisplayLayout.Override.SelectedRowAppearance;
            a.BackColor = SystemColors.Highlight;
            a.ForeColor = SystemColors.HighlightText;
        }

      
        /// <summary>
        /// A null value becomes an empty array, so IsDraggedFileValid then rejects every file
        /// rather than failing.
        /// </summary>
        internal string[] AllowedDraggableExtensions
        {
            set
            {
                if (value != null) m_allowedDraggableExtensions = value;
                else m_allowedDraggableExtensions = new string[] {};
            }
            get
            {
                return m_allowedDraggableExtensions;
            }
        }



        /// <summary>
        /// A drop with no FileDrop data raises nothing. A file drop always raises
        /// ValidFilesDragDropped, with an empty array if no file passed IsDraggedFileValid. Move,
        /// the effect DragOver sets when Ctrl is not held, is passed on as deleteSourceFiles =
        /// true.
        /// </summary>
        private void WorklistGrid_DragDrop(object sender, DragEventArgs e)
        {
            string[] draggedFileNames = this.getDroppedFileNames(e.Data as DataObject);

            if (draggedFileNames != null)
            {
                ArrayList validFileNames = new ArrayList();
                foreach (string f in draggedFileNames)
                {
                    if (this.IsDraggedFileValid(f))
                        validFileNames.Add(f);
                }

                bool bMove = false;
                if (e.Effect == DragDropEffects.Move)
                    bMove = true;

                OnValidFilesDragDropped((string [])validFileNames.ToArray(typeof(string)), bMove);
            }
        }

        
        
        /// <summary>
        /// Only Ctrl on its own gives Copy; no modifier, or Ctrl with Shift or Alt, gives Move,
        /// because ModifierKeys is compared for equality.
        /// </summary>
        private void WorklistGrid_DragOver(object sender, DragEventArgs e)
        {
            //
            // required! Otherwise dragging doesn't work:
            //
            e.Effect = Control.ModifierKeys == Keys.Control ? DragDropEffects.Copy : DragDropEffects.Move;

        
        }

        /// <summary>
        /// Returns null when the data has no FileDrop format, otherwise the dropped paths as a
        /// string array.
        /// </summary>
        private string[] getDroppedFileNames(DataObject dataObj)
        {
            if (!dataObj.GetDataPresent(DataFormats.FileDrop))
                return null;

            return dataObj.GetData(System.Windows.Forms.DataFormats.FileDrop) as string[];
        }




        /// <summary>
        /// Builds a sort string from the band's sorted columns in their sort order, e.g. Author
        /// ascending then Priority descending gives "[Author] ASC, [Priority] DESC", and hands it
        /// to FolderDSManager.I. Does nothing when there is no manager. With no sorted column it
        /// falls back to "[CreationDateTime] ASC" and marks that column ascending so the header
        /// matches.
        /// </summary>
        public override void reapplySorting(UltraGridBand band)
        {
            Trace.LogEnter("FileListGrid", "reapplySorting");
            if (FolderDSManager.I == null) return;

            bool bNeedComma = false;
            string strSort = "";
            // Columns whose indicator is neither Ascending nor Descending are skipped; bNeedComma
            // puts ", " before every entry but the first.
            foreach (UltraGridColumn c in band.SortedColumns)
            {
                if (c.SortIndicator == SortIndicator.Ascending || c.SortIndicator == SortIndicator.Descending)
                {
                    if (bNeedComma)
                    {
                        strSort += ", ";
                    }
                    else
                        bNeedComma = true;

                    // Column name stored in key, not in "Name" for some reason.
                    strSort += "[" + c.Key + "] " +
                        ((c.SortIndicator == SortIndicator.Ascending) ? "ASC" : "DESC");
                }
            }
            if (strSort == "")
            {
                // if nothing else, use date/time created.
                strSort = "[CreationDateTime] ASC";

                // A missing CreationDateTime column only leaves the indicator unset; the fallback
                // sort string is still passed on.
                UltraGridColumn gcol = null;
                try
                {
                    gcol = band.Columns["CreationDateTime"];
                    if (gcol != null) gcol.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Ascending;  
                }
                catch { }
            }
            FolderDSManager.I.setFileListSort(strSort);
        }

        /// <summary>
        /// Returns 0 when the bound table has no Priority column, otherwise the cell value cast to
        /// int.
        /// </summary>
        protected int getPriority(DSFILELIST.DICTATIONRow dr)
        {
            Trace.LogEnter("FileListGrid", "getPriority");
            int i = 0;
            if (this.m_bPriorityColumnExists)
            {
                i = (int)dr["Priority"];
            }
            return i;
        }

        /// <summary>
        /// Base first, so AfterInitializeLayout subscribers see the layout the base grid has
        /// already set up.
        /// </summary>
        protected override void OnInitializeLayout(InitializeLayoutEventArgs e)
        {
            base.OnInitializeLayout(e);
            OnAfterInitializeLayout(e);
        }

        protected virtual void OnAfterInitializeLayout(InitializeLayoutEventArgs e)
        {
            Trace.LogEnter("FileListGrid", "OnAfterInitializeLayout");
            if (m_afterInitializeLayout != null)
            {
                m_afterInitializeLayout(this, e);
            }
        }

 
        /// <summary>
        /// Called by the bound dataset for a changed DICTATION row. It passes the row on so
        /// UpdateRowAppearance skips its own lookup, and fires DictationGridRowUpdated only when
        /// getGridRowOfDataRow finds a grid row.
        /// </summary>
        protected void onFileListDS_DictationDataRowUpdated(DSFILELIST.DICTATIONRow row)
        {
            UltraGridRow gr = this.getGridRowOfDataRow(row);
            if (gr != null)
            {
                this.UpdateRowAppearance(gr, row, false);
                this.fireDictationGridRowUpdated(gr);
            }
        }

		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		protected virtual void fireDictationGridRowUpdated(UltraGridRow gridRow)
		{
			if (m_dictationGridRowUpdated != null)
			{
				m_dictationGridRowUpdated(gridRow);
			}
		}

        #region Properties
        /// <summary>
        /// Null when no table is bound, the table has no DataSet, or the DataSet is not a
        /// DSFILELIST.
        /// </summary>
        internal Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST BoundFileListDS
        {
            get
            {
                if (this.BoundDataTable != null && this.BoundDataTable.DataSet != null)
                    return this.BoundDataTable.DataSet as Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST;
                return null;
            }
        }

        internal Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST.DICTATIONRow SelectedDictationRow
        {
            get
            {
                return this.SelectedDataRow as Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST.DICTATIONRow;
            }
        }
        /// <summary>
        /// Null, not an empty collection, when nothing is selected. Otherwise it holds the FILESPEC
        /// of each selected row whose data row is a DICTATIONRow, so it can be empty if none of
        /// them map.
        /// </summary>
        internal StringCollection SelectedDictationKeys
        {
            get
            {
                StringCollection sc = null;
                if (this.SelectedRows.Count > 0)
                {
                    sc = new StringCollection();
                    Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST.DICTATIONRow r;
                    foreach (UltraGridRow gr in this.SelectedRows)
                    {
                        r = this.getDataRowOfGridRow(gr) as Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST.DICTATIONRow;
                        if (r != null)
                        {
                            sc.Add(r.FILESPEC);
                        }
                    }
                }
                return sc;
            }
        }

        /// <summary>
        /// Column lookups by key, used by UpdateRowAppearance, where each use is wrapped in
        /// try/catch.
        /// </summary>
        private UltraGridColumn GridColExtension
        {
            get
            {
                return this.Columns["WL_EXTENSION"];
            }
        }
        private UltraGridColumn GridColLocked
        {
            get
            {
                return this.Columns["WL_LOCKED"];
            }
        }
        private UltraGridColumn GridColEncrypted
        {
            get
            {
                return this.Columns["Encrypted"];
            }
        }
        private UltraGridColumn GridColDelivery
        {
            get
            {
                return this.Columns["Delivery"];
            }
        }
        #endregion // Properties

        #region Image and Color Management.
        // Using grids seems to waste a lot of time here. Only do for mandatory ones - e.g. see "CommitLineToGridRow".
        // But need to ask to update, otherwise what you see is what you get.
        private delegate void DelUpdateRowAppearance(
            UltraGridRow gridRow, DSFILELIST.DICTATIONRow gridRowsDataRow, bool bForceRedraw);
        /// <summary>
        /// Calls from another thread are re-run on the UI thread through a synchronous Invoke.
        /// Activation is reset to NoEdit on every call, so a row that was Disabled while locked
        /// becomes usable once unlocked. Each appearance step has its own try/catch, so one failing
        /// column does not stop the rest.
        /// </summary>
        internal virtual void UpdateRowAppearance(UltraGridRow gridRow, DSFILELIST.DICTATIONRow dataRowOfGridRow, bool bForceRedraw)
        {
            Trace.LogEnter("FileListGrid", "UpdateRowAppearance");
            // Get fresh... or use old.

            
            if (gridRow == null || gridRow.Disposed) return;

            if (InvokeRequired)
            {
                DelUpdateRowAppearance d = new DelUpdateRowAppearance(this.UpdateRowAppearance);
                this.Invoke(d, new Object[] { gridRow, dataRowOfGridRow, bForceRedraw });
                return;
            }


            

            // The given data row is used when present; if none is given and the lookup gives no
            // DICTATIONRow, only activation and the optional redraw apply.
            DSFILELIST.DICTATIONRow dr = dataRowOfGridRow != null ? dataRowOfGridRow :
                this.getDataRowOfGridRow(gridRow) as DSFILELIST.DICTATIONRow;

            // Set activation to standard one.
            gridRow.Activation = Activation.NoEdit;


            if (dr != null)
            {
                // A locked row is drawn fully translucent with a lock icon and Disabled so it
                // cannot be activated.
                if (dr.LOCKED) // Locked
                {
                    // Must set this to get visible effect
                    try { gridRow.Appearance.ForegroundAlpha = Alpha.Transparent; }
                    catch { }
                    try { gridRow.Appearance.AlphaLevel = (short)100; } // 100% translucency
                    catch { }
                    try
                    {
                        gridRow.Cells[this.GridColLocked].Appearance.Image =
                            ResManWLOtherIcons.GetImage(OtherIconsEnum.Dictation_locked);
                    }
                    catch { }
                    // Try to keep from activating locked rows.
                    try { gridRow.Activation = Activation.Disabled; }
                    catch { }
                }
                else
                {
                    try
                    {
                        // Only the exact values the locked branch sets are reset, so other alpha
                        // settings on the row are left as they are.
                        if (gridRow.Appearance.AlphaLevel == 100)
                            gridRow.Appearance.ResetAlphaLevel();
                    }
                    catch { }
                    try
                    {
                        if (gridRow.Appearance.ForegroundAlpha == Alpha.Transparent)
                            gridRow.Appearance.ResetForegroundAlpha();
                    }
                    catch { }                    
                    try
                    {
                        gridRow.Cells[this.GridColLocked].Appearance.Image = null;
                    }
                    catch { }
                }

                // Set image for type of file.
                switch (dr.EXTENSION)
                {
                    // EXTENSION codes map to icons: 1 DSS, 2 DS2, 3 WAV, 4 MP3, 5 WMA.
                    case 3: // .WAV
                        {
                            try
                            {
                                gridRow.Cells[this.GridColExtension].Appearance.Image =
                                    ResManWLOtherIcons.GetImage(OtherIconsEnum.Dictation_wav);
                            }
                            catch { }
                        }
                        break;

                    case 2: // .DS2:
                        {
                            try
                            {
                                gridRow.Cells[this.GridColExtension].Appearance.Image =
                                    ResManWLOtherIcons.GetImage(OtherIconsEnum.Dictation_ds2);
                            }
                            catch { }
                        }
                        break;

                    case 1: // .DSS:
                        {
                            try
                            {
                                gridRow.Cells[this.GridColExtension].Appearance.Image =
                                    ResManWLOtherIcons.GetImage(OtherIconsEnum.Dictation_dss);
                            }
                            catch { }
                        }
                        break;

                    case 4:
                        {
                            try
                            {
                                gridRow.Cells[this.GridColExtension].Appearance.Image =
                                    ResManWLOtherIcons.GetImage(OtherIconsEnum.Dictation_mp3);
                            }
                            catch { }
                        }
                        break;
                    case 5: // .WMA
                        {
                            try
                            {
                                gridRow.Cells[this.GridColExtension].Appearance.Image =
                                    ResManWLOtherIcons.GetImage(OtherIconsEnum.Dictation_wma);
                            }
                            catch { }
                        }
                        break;
                    // Any other code clears the image, so an icon from an earlier update does not
                    // stay on the row.
                    default: // Nothing - not valid.
                        {
                            try
                            {
                                gridRow.Cells[this.GridColExtension].Appearance.Image = null;
                            }
                            catch { }
                        }
                        break;
                }

                // Set image for encryption state.
                if (dr.ENCRYPTED)
                {
                    try
                    {
                        gridRow.Cells[this.GridColEncrypted].Appearance.Image =
                            ResManWLOtherIcons.GetImage(OtherIconsEnum.Dictation_encrypted);
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        gridRow.Cells[this.GridColEncrypted].Appearance.Image = null;
                    }
                    catch { }
                }

                // Set the text color.
                try
                {
                    // The row's text colour comes straight from the data row's INNER_COLOR.
                    gridRow.Appearance.ForeColor = dr.INNER_COLOR;
                }
                catch { }
                if (dr.INNER_ISDELIVERY)
                {
                    try
                    {
                        gridRow.Cells[this.GridColDelivery].Appearance.Image =
                            ResManWLOtherIcons.GetImage(OtherIconsEnum.Delivery);
                    }
                    catch { }
                }
                else
                {
                    // Make sure it's blank if not a delivery
                    try
                    {
                        gridRow.Cells[this.GridColDelivery].Appearance.Image = null;
                    }
                    catch { }
                }
            }


            // Invalidates the row's UI element and its children; when GetUIElement gives no
            // element nothing is invalidated.
            if (bForceRedraw)
            {
                // Having problems with some cells not redrawing all the time. Do it ourselves...
                UIElement element = gridRow.GetUIElement();
                if (element != null)
                {
                    try
                    {
                        element.Invalidate(true);
                    }
                    catch { }
                }
            }

        }
        #endregion

        #region File Extension Management
        /// <summary>
        /// The extension is lower-cased before comparing, e.g. "Memo.WAV" gives ".wav" and matches
        /// an entry ".wav". The file must also exist according to CommonFastFileExists; with an
        /// empty allowed list every file is rejected.
        /// </summary>
        internal bool IsDraggedFileValid(string draggedFileName)
        {
            string ext = System.IO.Path.GetExtension(draggedFileName).ToLower();

            if (DirectoryHelper.CommonFastFileExists(draggedFileName))
            {
                foreach (string e in m_allowedDraggableExtensions)
                {
                    if (ext == e) return true;
                }
            }

            return false;
        }



        /// <summary>
        /// Raised through BeginInvoke, so handlers run on a thread-pool thread after the drop
        /// handler has returned; grid updates from there go through UpdateRowAppearance's Invoke
        /// path.
        /// </summary>
        internal void OnValidFilesDragDropped(string[] draggedFileNames, bool deleteSourceFiles)
        {
            if (m_validFilesDragDropped != null)
            {
                m_validFilesDragDropped.BeginInvoke(draggedFileNames, deleteSourceFiles, null, null);
            }
        }
        #endregion
    }
}
