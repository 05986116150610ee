/*
 * Lets the user pick dictation files for import and keeps them as rows of the IMPORTFILE table,
 * which the grid shows and SelectedFiles turns back into full paths. browseForFiles opens a
 * multi-select dialog, then addBrowsedFilesToDS queues addBrowsedFilesToDSinThread on the thread
 * pool while a modal progress window blocks the caller. The worker checks each file, builds
 * detached rows and passes them to addNewRowsToDS, which switches to the UI thread before it
 * touches the table. Row changes and deletions in the table raise FileListCountChanged, so the
 * hosting code can react to the list contents.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Import
{
	/// <summary>
	///  This user control holds a single tab for importing of files
	/// </summary>
	public class ImportPanel : UserControl
	{
        /// <summary>
        /// Grid data source; the rows of its IMPORTFILE table are the file list of this panel.
        /// </summary>
        private DSIMPORT m_dsFiles;
        private Button btnBrowse;
        private Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGrid griFiles;
        private System.Windows.Forms.GroupBox grpFiles;
        
        /// <summary>
        /// Raised through OnFileListCountChanged whenever a row of IMPORTFILE changes or is
        /// deleted.
        /// </summary>
        internal event System.EventHandler FileListCountChanged;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ImportPanel()        
		{
            Trace.LogEnter("ImportPanel", "ImportPanel");
            InitializeComponent();
            // At design time the dataset event wiring and the resource-based captions are skipped.
            if (this.DesignMode) return;

            UICommon.UIHelper.GridHelper.setGridDBColumnCaptions(griFiles, Resources.ResManWLStrings.ResMan);
            m_dsFiles.IMPORTFILE.RowDeleted += new DataRowChangeEventHandler(IMPORTFILE_RowDeleted);
            // RowChanged is routed to the same handler as RowDeleted, so additions also raise
            // FileListCountChanged, not just removals.
            m_dsFiles.IMPORTFILE.RowChanged += new DataRowChangeEventHandler(IMPORTFILE_RowDeleted);
		}
		protected override void Dispose(bool disposing)
		{
            Trace.LogEnter("ImportPanel", "Dispose", "{0}", disposing);
            if (disposing)
			{
                if (components != null) components.Dispose();
			}
          
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout: most values come from the resource file, the grid is bound to
		/// IMPORTFILE, is read-only (AllowUpdate False), allows extended row selection and starts
		/// sorted by Path ascending.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImportPanel));
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("IMPORTFILE", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Filename");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Path", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            this.griFiles = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGrid();
            this.m_dsFiles = new Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Import.DSIMPORT();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.grpFiles = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.griFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dsFiles)).BeginInit();
            this.grpFiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // griFiles
            // 
            this.griFiles.AccessibleDescription = resources.GetString("griFiles.AccessibleDescription");
            this.griFiles.AccessibleName = resources.GetString("griFiles.AccessibleName");
            this.griFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("griFiles.Anchor")));
            this.griFiles.AutoApplySorting = true;
            this.griFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("griFiles.BackgroundImage")));
            this.griFiles.DataSource = this.m_dsFiles.IMPORTFILE;
            ultraGridBand1.AddButtonCaption = resources.GetString("ultraGridBand1.AddButtonCaption");
            ultraGridBand1.AddButtonToolTipText = resources.GetString("ultraGridBand1.AddButtonToolTipText");
            ultraGridColumn1.Format = resources.GetString("ultraGridColumn1.Format");
            ultraGridColumn1.MaskInput = resources.GetString("ultraGridColumn1.MaskInput");
            ultraGridColumn1.NullText = resources.GetString("ultraGridColumn1.NullText");
            ultraGridColumn1.Width = 115;
            ultraGridColumn2.Format = resources.GetString("ultraGridColumn2.Format");
            ultraGridColumn2.MaskInput = resources.GetString("ultraGridColumn2.MaskInput");
            ultraGridColumn2.NullText = resources.GetString("ultraGridColumn2.NullText");
            ultraGridColumn2.Width = 113;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            ultraGridBand1.SummaryFooterCaption = resources.GetString("ultraGridBand1.SummaryFooterCaption");
            this.griFiles.DisplayLayout.BandsSerializer.AddRange(new Infragistics.Win.UltraWinGrid.UltraGridBand[] {
            ultraGridBand1});
            this.griFiles.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.griFiles.DisplayLayout.Override.GroupByRowDescriptionMask = resources.GetString("resource.GroupByRowDescriptionMask");
            this.griFiles.DisplayLayout.Override.NullText = resources.GetString("resource.NullText");
            this.griFiles.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.griFiles.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.griFiles.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.griFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("griFiles.Dock")));
            this.griFiles.Enabled = ((bool)(resources.GetObject("griFiles.Enabled")));
            this.griFiles.Font = ((System.Drawing.Font)(resources.GetObject("griFiles.Font")));
            this.griFiles.GridLinesVisible = true;
            this.griFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("griFiles.ImeMode")));
            this.griFiles.Location = ((System.Drawing.Point)(resources.GetObject("griFiles.Location")));
            this.griFiles.Name = "griFiles";
            this.griFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("griFiles.RightToLeft")));
            this.griFiles.Size = ((System.Drawing.Size)(resources.GetObject("griFiles.Size")));
            this.griFiles.TabIndex = ((int)(resources.GetObject("griFiles.TabIndex")));
            this.griFiles.Text = resources.GetString("griFiles.Text");
            this.griFiles.Visible = ((bool)(resources.GetObject("griFiles.Visible")));
            this.griFiles.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.griFiles_BeforeRowsDeleted);
            // 
            // m_dsFiles
            // 
            this.m_dsFiles.DataSetName = "DSIMPORT";
            this.m_dsFiles.Locale = new System.Globalization.CultureInfo("en-US");
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleDescription = resources.GetString("btnBrowse.AccessibleDescription");
            this.btnBrowse.AccessibleName = resources.GetString("btnBrowse.AccessibleName");
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnBrowse.Anchor")));
            this.btnBrowse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBrowse.BackgroundImage")));
            this.btnBrowse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnBrowse.Dock")));
            this.btnBrowse.Enabled = ((bool)(resources.GetObject("btnBrowse.Enabled")));
            this.btnBrowse.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnBrowse.FlatStyle")));
            this.btnBrowse.Font = ((System.Drawing.Font)(resources.GetObject("btnBrowse.Font")));
            this.btnBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowse.Image")));
            this.btnBrowse.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnBrowse.ImageAlign")));
            this.btnBrowse.ImageIndex = ((int)(resources.GetObject("btnBrowse.ImageIndex")));
            this.btnBrowse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnBrowse.ImeMode")));
            this.btnBrowse.Location = ((System.Drawing.Point)(resources.GetObject("btnBrowse.Location")));
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnBrowse.RightToLeft")));
            this.btnBrowse.Size = ((System.Drawing.Size)(resources.GetObject("btnBrowse.Size")));
            this.btnBrowse.TabIndex = ((int)(resources.GetObject("btnBrowse.TabIndex")));
            this.btnBrowse.Text = resources.GetString("btnBrowse.Text");
            this.btnBrowse.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnBrowse.TextAlign")));
            this.btnBrowse.Visible = ((bool)(resources.GetObject("btnBrowse.Visible")));
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // grpFiles
            // 
            this.grpFiles.AccessibleDescription = resources.GetString("grpFiles.AccessibleDescription");
            this.grpFiles.AccessibleName = resources.GetString("grpFiles.AccessibleName");
            this.grpFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpFiles.Anchor")));
            this.grpFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpFiles.BackgroundImage")));
            this.grpFiles.Controls.Add(this.griFiles);
            this.grpFiles.Controls.Add(this.btnBrowse);
            this.grpFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpFiles.Dock")));
            this.grpFiles.Enabled = ((bool)(resources.GetObject("grpFiles.Enabled")));
            this.grpFiles.Font = ((System.Drawing.Font)(resources.GetObject("grpFiles.Font")));
            this.grpFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpFiles.ImeMode")));
            this.grpFiles.Location = ((System.Drawing.Point)(resources.GetObject("grpFiles.Location")));
            this.grpFiles.Name = "grpFiles";
            this.grpFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpFiles.RightToLeft")));
            this.grpFiles.Size = ((System.Drawing.Size)(resources.GetObject("grpFiles.Size")));
            this.grpFiles.TabIndex = ((int)(resources.GetObject("grpFiles.TabIndex")));
            this.grpFiles.TabStop = false;
            this.grpFiles.Text = resources.GetString("grpFiles.Text");
            this.grpFiles.Visible = ((bool)(resources.GetObject("grpFiles.Visible")));
            // 
            // ImportPanel
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.grpFiles);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ImportPanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            ((System.ComponentModel.ISupportInitialize)(this.griFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dsFiles)).EndInit();
            this.grpFiles.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        /// <summary>
        /// Full paths of all listed files, in table order; an empty table gives an empty array.
        /// </summary>
        internal string[] SelectedFiles
        {
            get
            {
                // Select() without arguments returns the current rows only, so rows already
                // deleted are not included.
                DataRow[] arrRows = m_dsFiles.IMPORTFILE.Select();
                string[] arrSources = new string[arrRows.Length];
                DSIMPORT.IMPORTFILERow row = null;
                for (int i = 0; i < arrRows.Length; i++)
                {
                    row = arrRows[i] as DSIMPORT.IMPORTFILERow;
                    // The directory goes through addMissingBackslash before the file name is
                    // appended, so the two parts are joined with a separator.
                    arrSources[i] = Common.Utility.DirectoryHelper.addMissingBackslash(row.IMP_PATH) + row.IMP_FILENAME;
                }
                return arrSources;
            }
        }
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("ImportPanel", "btnBrowse_Click");
            browseForFiles();
        }
        private void griFiles_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
        {
            Trace.LogEnter("ImportPanel", "griFiles_BeforeRowsDeleted");
            // Suppresses the grid's own confirmation prompt, so selected rows are removed without
            // asking.
            e.DisplayPromptMsg = false;
        }
        private void addBrowsedFilesToDS(string[] arrFiles)
        {
            Trace.LogEnter("ImportPanel", "addBrowsedFilesToDS");            
            ImportBrowsedFilesThreadParam oThreadParam = new ImportBrowsedFilesThreadParam();
            oThreadParam.FileSpecs = arrFiles;
            using (Worklist.Forms.FrmProgressWindow progress = new Forms.FrmProgressWindow())
            {
                // The callback is set before the work item is queued, so the worker always finds
                // it.
                oThreadParam.ProgressCallback = progress;
                progress.Text = Resources.ResManWLStrings.GetString(Resources.WLResIDs.PROGRESS_TITLE_PROCESSING_FOR_IMPORT);
                // The work is queued before ShowDialog because ShowDialog blocks this method until
                // the progress window closes; the worker calls End in its finally block.
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(addBrowsedFilesToDSinThread), oThreadParam);
                progress.ShowDialog(this.FindForm());
            }
        }
        /// <summary> 
        /// Adds a row for each importable file to imported file dataset (GUI) 
        /// </summary>
        /// <param name="oThreadParam">thread parameter holding the file names</param>
        private void addBrowsedFilesToDSinThread(object oThreadParam)
        {
            Trace.LogEnter("ImportPanel", "addBrowsedFilesToDSinThread");
            ImportBrowsedFilesThreadParam oParam = oThreadParam as ImportBrowsedFilesThreadParam;
            // The range is the full count of chosen files, but Increment runs only for accepted
            // files, so with 3 files of which 1 is rejected the bar stops at 2 of 3.
            oParam.ProgressCallback.Begin(0, oParam.FileSpecs.Length);
            DictController.IDictationProperty oDictProp = null;
            DSIMPORT.IMPORTFILERow newRow = null;
            System.IO.FileInfo fiCurrent = null;
            ArrayList al = new ArrayList(oParam.FileSpecs.Length);
            try
            {
                foreach (string sCurrentFilename in oParam.FileSpecs)
                {
                    if (Controllers.DictContWrapper.isSpecInstrFile(sCurrentFilename))
                    {
                        // Files for which isSpecInstrFile is true are skipped without a label or
                        // increment.
                        continue;
                    }
                    oParam.ProgressCallback.SetProgressLabel(sCurrentFilename);
                    oDictProp = Controllers.DictContWrapper.getDictationPropertyObject(sCurrentFilename);
                    // A file for which no dictation property object can be read is left out
                    // silently.
                    if (oDictProp != null)
                    {
                        // NewIMPORTFILERow creates a detached row; it is not added to the table on
                        // this worker thread.
                        newRow = m_dsFiles.IMPORTFILE.NewIMPORTFILERow();
                        fiCurrent = new System.IO.FileInfo(sCurrentFilename);
                        newRow.IMP_FILENAME = fiCurrent.Name;
                        newRow.IMP_PATH = fiCurrent.DirectoryName;
                        al.Add(newRow);
                        oParam.ProgressCallback.Increment(1);
                    }
                }
                DSIMPORT.IMPORTFILERow[] arrRows = new DSIMPORT.IMPORTFILERow[al.Count]; 
                al.CopyTo(arrRows);
                // All accepted rows are added in one batch on the UI thread.
                addNewRowsToDS(arrRows);
            }
            catch (System.Exception ex)
            {
                // Errors are only logged; rows collected before the failure are not added, and End
                // still runs.
                Trace.LogError(ex.Message);
            }
            finally
            {
                oParam.ProgressCallback.End();
            }
        }
        private delegate void DelAddNewRowsToDS(DSIMPORT.IMPORTFILERow[] arrNewRows);
        /// <summary>
        /// Adds all new rows to dataset not locking the whole dataset with Begin-Update
        /// </summary>
        /// <param name="arrNewRows"></param>
        private void addNewRowsToDS(DSIMPORT.IMPORTFILERow[] arrNewRows)
        {
            // The table is bound to the grid, so rows may only be added on the control's thread;
            // Invoke waits for that call to finish.
            if (this.InvokeRequired)
            {
                DelAddNewRowsToDS del = new DelAddNewRowsToDS(addNewRowsToDS);
                this.Invoke(del, new object[] { arrNewRows });
                return;
            }
            foreach (DSIMPORT.IMPORTFILERow row in arrNewRows)
            {
                try
                {
                    m_dsFiles.IMPORTFILE.AddIMPORTFILERow(row);
                }
                catch (System.Data.ConstraintException)
                {
                }
            }
        }
        internal void browseForFiles()
        {
            Trace.LogEnter("ImportPanel", "browseForFiles");
            using (OpenFileDialog openFileDlgMS = UICommon.UIHelper.OpenFileHelper.getOpenFileDialogMultiSelect())
            {
                openFileDlgMS.Filter = Resources.ResManWLStrings.GetString(Resources.WLResIDs.IMPORT_FILE_FILTERS);
                DialogResult dlgResult = openFileDlgMS.ShowDialog(this);
                if (dlgResult == DialogResult.OK)
                {
                    try
                    {
                        // Returns only after the progress window has closed, so the new rows are
                        // already in the table when the first row is selected.
                        addBrowsedFilesToDS(openFileDlgMS.FileNames);
                        if (griFiles.Rows.Count > 0)
                        {
                            griFiles.Rows[0].Selected = true;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Trace.LogError(ex.Message);
                    }
                    finally
                    {
                        // Runs even after an error and commits all pending rows, so they end up in
                        // the Unchanged state.
                        m_dsFiles.AcceptChanges();
                        griFiles.Focus();
                    }
                }
            }
        }        
        protected virtual void OnFileListCountChanged()
        {
            Trace.LogEnter("ImportPanel", "OnFileListCountChanged");
            if (FileListCountChanged != null)
            {
                FileListCountChanged(this, EventArgs.Empty);
            }
        }
        private void IMPORTFILE_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            Trace.LogEnter("ImportPanel", "IMPORTFILE_RowDeleted");
            OnFileListCountChanged();
        }
        /// <summary>
        /// Adds nothing to the base class; FileSpecs and ProgressCallback carry all the data the
        /// worker needs.
        /// </summary>
        private class ImportBrowsedFilesThreadParam : Worklist.Helpers.ProgressOpThreadParamBase
        {
            public ImportBrowsedFilesThreadParam()
            {
            }
        }
    }
}
