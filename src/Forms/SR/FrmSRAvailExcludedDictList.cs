/*
 * A dialog that lists dictation file paths in two read-only grids: files that can be queued and
 * files that were left out, each with a reason. Callers fill the lists through addAvailableFiles
 * and addExcludedFiles before showing the form. Each grid is bound to its own DSSRAVAILLIST
 * dataset. When the form loads, the queue button is enabled only if the available list has rows.
 * The queue button closes the dialog with DialogResult.OK and the cancel button with
 * DialogResult.Cancel.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.SR
{
    using Zentevik.GALNENIA.SpeechExec.Shared.Diagnostics;
    using Zentevik.GALNENIA.SpeechExec.UICommon;
    using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
    using Zentevik.GALNENIA.SpeechExec.UICommon.Help;
    using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using System.Collections.Specialized;
    /// <summary>
    /// Dialog that shows the dictations available for speech recognition and the excluded ones.
    /// </summary>
    public class FrmSRAvailExcludedDictList : FrmBase
    {
        #region Constructor
        /// <summary>
        /// The constructor.
        /// </summary>
        public FrmSRAvailExcludedDictList()
        {
            Trace.LogEnter("FrmSRAvailExcludedDictList", "FrmSRAvailExcludedDictList");
            InitializeComponent();

            this.HelpID = WLHelpIDs.IDH_SPEECHEXEC_SPEECH_RECOGNITION_OVERVIEW;

            // Set the column captions from the resource file
            GridHelper.setGridDBColumnCaptions(griAvail, ResManWLStrings.ResMan);
            // The captions are set after InitializeComponent, because the grids and their columns
            // exist only once it has run.
            GridHelper.setGridDBColumnCaptions(griExcl, ResManWLStrings.ResMan);
        }
        #endregion
        #region Public methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings of child controls are cleared only on explicit disposal and before
                // base.Dispose tears the controls down.
                clearChildBindings(this);
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
 
 
        private System.Windows.Forms.Button btnQueueAvailable;
        private System.Windows.Forms.Button btnCancel;

        private System.Windows.Forms.GroupBox grpAvail;
        private System.Windows.Forms.GroupBox grpExcluded;

        private Infragistics.Win.UltraWinGrid.UltraGrid griAvail;
        private DSSRAVAILLIST m_dsAvail;
        private DSSRAVAILLIST m_dsExcl;
        private Infragistics.Win.UltraWinGrid.UltraGrid griExcl;
        private System.ComponentModel.IContainer components = null;

 
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmSRAvailExcludedDictList));
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SRDICTS", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SRD_SELECTED");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SRD_FILESPEC");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SRD_REJECTINFO");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SRDICTS", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SRD_SELECTED");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SRD_FILESPEC");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SRD_REJECTINFO");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.grpAvail = new System.Windows.Forms.GroupBox();
            this.griAvail = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.m_dsAvail = new DSSRAVAILLIST();
            this.grpExcluded = new System.Windows.Forms.GroupBox();
            this.griExcl = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.m_dsExcl = new DSSRAVAILLIST();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnQueueAvailable = new System.Windows.Forms.Button();
            this.grpAvail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.griAvail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dsAvail)).BeginInit();
            this.grpExcluded.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.griExcl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dsExcl)).BeginInit();
            this.SuspendLayout();
            // 
            // grpAvail
            // 
            this.grpAvail.AccessibleDescription = resources.GetString("grpAvail.AccessibleDescription");
            this.grpAvail.AccessibleName = resources.GetString("grpAvail.AccessibleName");
            this.grpAvail.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpAvail.Anchor")));
            this.grpAvail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpAvail.BackgroundImage")));
            this.grpAvail.Controls.Add(this.griAvail);
            this.grpAvail.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpAvail.Dock")));
            this.grpAvail.Enabled = ((bool)(resources.GetObject("grpAvail.Enabled")));
            this.grpAvail.Font = ((System.Drawing.Font)(resources.GetObject("grpAvail.Font")));
            this.grpAvail.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpAvail.ImeMode")));
            this.grpAvail.Location = ((System.Drawing.Point)(resources.GetObject("grpAvail.Location")));
            this.grpAvail.Name = "grpAvail";
            this.grpAvail.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpAvail.RightToLeft")));
            this.grpAvail.Size = ((System.Drawing.Size)(resources.GetObject("grpAvail.Size")));
            this.grpAvail.TabIndex = ((int)(resources.GetObject("grpAvail.TabIndex")));
            this.grpAvail.TabStop = false;
            this.grpAvail.Text = resources.GetString("grpAvail.Text");
            this.grpAvail.Visible = ((bool)(resources.GetObject("grpAvail.Visible")));
            // 
            // griAvail
            // 
            this.griAvail.AccessibleDescription = resources.GetString("griAvail.AccessibleDescription");
            this.griAvail.AccessibleName = resources.GetString("griAvail.AccessibleName");
            this.griAvail.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("griAvail.Anchor")));
            this.griAvail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("griAvail.BackgroundImage")));
            this.griAvail.Cursor = System.Windows.Forms.Cursors.Default;
            this.griAvail.DataSource = this.m_dsAvail.SRDICTS;
            this.griAvail.DisplayLayout.AutoFitColumns = true;
            ultraGridBand1.AddButtonCaption = resources.GetString("ultraGridBand1.AddButtonCaption");
            ultraGridBand1.AddButtonToolTipText = resources.GetString("ultraGridBand1.AddButtonToolTipText");
            ultraGridColumn1.Format = resources.GetString("ultraGridColumn1.Format");
            ultraGridColumn1.Hidden = true;
            ultraGridColumn1.MaskInput = resources.GetString("ultraGridColumn1.MaskInput");
            ultraGridColumn1.NullText = resources.GetString("ultraGridColumn1.NullText");
            ultraGridColumn2.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            ultraGridColumn2.CellAppearance = appearance1;
            ultraGridColumn2.Format = resources.GetString("ultraGridColumn2.Format");
            ultraGridColumn2.MaskInput = resources.GetString("ultraGridColumn2.MaskInput");
            ultraGridColumn2.NullText = resources.GetString("ultraGridColumn2.NullText");
            ultraGridColumn2.Width = 520;
            ultraGridColumn3.Format = resources.GetString("ultraGridColumn3.Format");
            ultraGridColumn3.Hidden = true;
            ultraGridColumn3.MaskInput = resources.GetString("ultraGridColumn3.MaskInput");
            ultraGridColumn3.NullText = resources.GetString("ultraGridColumn3.NullText");
            ultraGridBand1.Columns.AddRange(new object[] {
                                                                     ultraGridColumn1,
                                                                     ultraGridColumn2,
                                                                     ultraGridColumn3});
            ultraGridBand1.Override.GroupByRowDescriptionMask = resources.GetString("resource.GroupByRowDescriptionMask");
            ultraGridBand1.Override.NullText = resources.GetString("resource.NullText");
            ultraGridBand1.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand1.SummaryFooterCaption = resources.GetString("ultraGridBand1.SummaryFooterCaption");
            this.griAvail.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.griAvail.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.griAvail.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.griAvail.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.griAvail.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.griAvail.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            this.griAvail.DisplayLayout.Override.GroupByRowDescriptionMask = resources.GetString("resource.GroupByRowDescriptionMask1");
            this.griAvail.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.griAvail.DisplayLayout.Override.NullText = resources.GetString("resource.NullText1");
            this.griAvail.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.griAvail.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.griAvail.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.griAvail.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.griAvail.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.griAvail.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.griAvail.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.griAvail.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("griAvail.Dock")));
            this.griAvail.Enabled = ((bool)(resources.GetObject("griAvail.Enabled")));
            this.griAvail.Font = ((System.Drawing.Font)(resources.GetObject("griAvail.Font")));
            this.griAvail.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("griAvail.ImeMode")));
            this.griAvail.Location = ((System.Drawing.Point)(resources.GetObject("griAvail.Location")));
            this.griAvail.Name = "griAvail";
            this.griAvail.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("griAvail.RightToLeft")));
            this.griAvail.Size = ((System.Drawing.Size)(resources.GetObject("griAvail.Size")));
            this.griAvail.TabIndex = ((int)(resources.GetObject("griAvail.TabIndex")));
            this.griAvail.Text = resources.GetString("griAvail.Text");
            this.griAvail.Visible = ((bool)(resources.GetObject("griAvail.Visible")));
            // 
            // m_dsAvail
            // 
            this.m_dsAvail.DataSetName = "DSSRAVAILLIST";
            this.m_dsAvail.Locale = new System.Globalization.CultureInfo("en-US");
            // 
            // grpExcluded
            // 
            this.grpExcluded.AccessibleDescription = resources.GetString("grpExcluded.AccessibleDescription");
            this.grpExcluded.AccessibleName = resources.GetString("grpExcluded.AccessibleName");
            this.grpExcluded.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpExcluded.Anchor")));
            this.grpExcluded.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpExcluded.BackgroundImage")));
            this.grpExcluded.Controls.Add(this.griExcl);
            this.grpExcluded.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpExcluded.Dock")));
            this.grpExcluded.Enabled = ((bool)(resources.GetObject("grpExcluded.Enabled")));
            this.grpExcluded.Font = ((System.Drawing.Font)(resources.GetObject("grpExcluded.Font")));
            this.grpExcluded.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpExcluded.ImeMode")));
            this.grpExcluded.Location = ((System.Drawing.Point)(resources.GetObject("grpExcluded.Location")));
            this.grpExcluded.Name = "grpExcluded";
            this.grpExcluded.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpExcluded.RightToLeft")));
            this.grpExcluded.Size = ((System.Drawing.Size)(resources.GetObject("grpExcluded.Size")));
            this.grpExcluded.TabIndex = ((int)(resources.GetObject("grpExcluded.TabIndex")));
            this.grpExcluded.TabStop = false;
            this.grpExcluded.Text = resources.GetString("grpExcluded.Text");
            this.grpExcluded.Visible = ((bool)(resources.GetObject("grpExcluded.Visible")));
            // 
            // griExcl
            // 
            this.griExcl.AccessibleDescription = resources.GetString("griExcl.AccessibleDescription");
            this.griExcl.AccessibleName = resources.GetString("griExcl.AccessibleName");
            this.griExcl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("griExcl.Anchor")));
            this.griExcl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("griExcl.BackgroundImage")));
            this.griExcl.Cursor = System.Windows.Forms.Cursors.Default;
            this.griExcl.DataSource = this.m_dsExcl;
            this.griExcl.DisplayLayout.AutoFitColumns = true;
            ultraGridBand2.AddButtonCaption = resources.GetString("ultraGridBand2.AddButtonCaption");
            ultraGridBand2.AddButtonToolTipText = resources.GetString("ultraGridBand2.AddButtonToolTipText");
            ultraGridColumn4.Format = resources.GetString("ultraGridColumn4.Format");
            ultraGridColumn4.Hidden = true;
            ultraGridColumn4.MaskInput = resources.GetString("ultraGridColumn4.MaskInput");
            ultraGridColumn4.NullText = resources.GetString("ultraGridColumn4.NullText");
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            ultraGridColumn5.CellAppearance = appearance2;
            ultraGridColumn5.Format = resources.GetString("ultraGridColumn5.Format");
            ultraGridColumn5.MaskInput = resources.GetString("ultraGridColumn5.MaskInput");
            ultraGridColumn5.NullText = resources.GetString("ultraGridColumn5.NullText");
            ultraGridColumn5.Width = 241;
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            ultraGridColumn6.CellAppearance = appearance3;
            ultraGridColumn6.Format = resources.GetString("ultraGridColumn6.Format");
            ultraGridColumn6.MaskInput = resources.GetString("ultraGridColumn6.MaskInput");
            ultraGridColumn6.NullText = resources.GetString("ultraGridColumn6.NullText");
            ultraGridColumn6.Width = 279;
            ultraGridBand2.Columns.AddRange(new object[] {
                                                                     ultraGridColumn4,
                                                                     ultraGridColumn5,
                                                                     ultraGridColumn6});
            ultraGridBand2.Override.GroupByRowDescriptionMask = resources.GetString("resource.GroupByRowDescriptionMask2");
            ultraGridBand2.Override.NullText = resources.GetString("resource.NullText2");
            ultraGridBand2.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand2.SummaryFooterCaption = resources.GetString("ultraGridBand2.SummaryFooterCaption");
            this.griExcl.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.griExcl.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.griExcl.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.griExcl.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.griExcl.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.griExcl.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            this.griExcl.DisplayLayout.Override.GroupByRowDescriptionMask = resources.GetString("resource.GroupByRowDescriptionMask3");
            this.griExcl.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.griExcl.DisplayLayout.Override.NullText = resources.GetString("resource.NullText3");
            this.griExcl.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.griExcl.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.griExcl.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.griExcl.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.griExcl.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.griExcl.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.griExcl.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.griExcl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("griExcl.Dock")));
            this.griExcl.Enabled = ((bool)(resources.GetObject("griExcl.Enabled")));
            this.griExcl.Font = ((System.Drawing.Font)(resources.GetObject("griExcl.Font")));
            this.griExcl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("griExcl.ImeMode")));
            this.griExcl.Location = ((System.Drawing.Point)(resources.GetObject("griExcl.Location")));
            this.griExcl.Name = "griExcl";
            this.griExcl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("griExcl.RightToLeft")));
            this.griExcl.Size = ((System.Drawing.Size)(resources.GetObject("griExcl.Size")));
            this.griExcl.TabIndex = ((int)(resources.GetObject("griExcl.TabIndex")));
            this.griExcl.Text = resources.GetString("griExcl.Text");
            this.griExcl.Visible = ((bool)(resources.GetObject("griExcl.Visible")));
            // 
            // m_dsExcl
            // 
            this.m_dsExcl.DataSetName = "DSSRAVAILLIST";
            this.m_dsExcl.Locale = new System.Globalization.CultureInfo("en-US");
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
            this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCancel.Dock")));
            this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
            this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCancel.FlatStyle")));
            this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.ImageAlign")));
            this.btnCancel.ImageIndex = ((int)(resources.GetObject("btnCancel.ImageIndex")));
            this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCancel.ImeMode")));
            this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
            this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
            this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
            this.btnCancel.Text = resources.GetString("btnCancel.Text");
            this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.TextAlign")));
            this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
            // 
            // btnQueueAvailable
            // 
            this.btnQueueAvailable.AccessibleDescription = resources.GetString("btnQueueAvailable.AccessibleDescription");
            this.btnQueueAvailable.AccessibleName = resources.GetString("btnQueueAvailable.AccessibleName");
            this.btnQueueAvailable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnQueueAvailable.Anchor")));
            this.btnQueueAvailable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnQueueAvailable.BackgroundImage")));
            this.btnQueueAvailable.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnQueueAvailable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnQueueAvailable.Dock")));
            this.btnQueueAvailable.Enabled = ((bool)(resources.GetObject("btnQueueAvailable.Enabled")));
            this.btnQueueAvailable.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnQueueAvailable.FlatStyle")));
            this.btnQueueAvailable.Font = ((System.Drawing.Font)(resources.GetObject("btnQueueAvailable.Font")));
            this.btnQueueAvailable.Image = ((System.Drawing.Image)(resources.GetObject("btnQueueAvailable.Image")));
            this.btnQueueAvailable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnQueueAvailable.ImageAlign")));
            this.btnQueueAvailable.ImageIndex = ((int)(resources.GetObject("btnQueueAvailable.ImageIndex")));
            this.btnQueueAvailable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnQueueAvailable.ImeMode")));
            this.btnQueueAvailable.Location = ((System.Drawing.Point)(resources.GetObject("btnQueueAvailable.Location")));
            this.btnQueueAvailable.Name = "btnQueueAvailable";
            this.btnQueueAvailable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnQueueAvailable.RightToLeft")));
            this.btnQueueAvailable.Size = ((System.Drawing.Size)(resources.GetObject("btnQueueAvailable.Size")));
            this.btnQueueAvailable.TabIndex = ((int)(resources.GetObject("btnQueueAvailable.TabIndex")));
            this.btnQueueAvailable.Text = resources.GetString("btnQueueAvailable.Text");
            this.btnQueueAvailable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnQueueAvailable.TextAlign")));
            this.btnQueueAvailable.Visible = ((bool)(resources.GetObject("btnQueueAvailable.Visible")));
            // 
            // FrmSRAvailExcludedDictList
            // 
            this.AcceptButton = this.btnQueueAvailable;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btnCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.btnQueueAvailable);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpExcluded);
            this.Controls.Add(this.grpAvail);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FrmSRAvailExcludedDictList";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.FrmSRAvailExcludedDictList_Load);
            this.grpAvail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.griAvail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dsAvail)).EndInit();
            this.grpExcluded.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.griExcl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dsExcl)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        internal void addExcludedFiles(StringCollection coll, string sExcludingReason)
        {
            Trace.LogEnter("FrmSRAvailExcludedDictList", "addExcludedFiles", "{0}", sExcludingReason);
            // Every path in the collection gets the same reason, and an empty collection adds no
            // rows.
            foreach (string item in coll)
            {
                // The call goes through the virtual addExcludedFile, so a subclass override is
                // applied to each item.
                addExcludedFile(item, sExcludingReason);
            }
        }
        protected virtual void addExcludedFile(string sFileSpec, string sExcludingReason)
        {
            Trace.LogEnter("FrmSRAvailExcludedDictList", "addExcludedFile", "{0}, {1}", sFileSpec, sExcludingReason);
            // add to our excluded list
            m_dsExcl.SRDICTS.AddSRDICTSRow(false, sFileSpec, sExcludingReason);

        }

        /// <summary>
        /// Method that adds available files to the grid.
        /// </summary>
        internal void addAvailableFiles(StringCollection coll)
        {
            Trace.LogEnter("FrmSRAvailExcludedDictList", "addAvailableFiles");
            foreach (string item in coll)
            {
                // SRD_SELECTED is true and SRD_REJECTINFO is empty; both columns are hidden in
                // griAvail, so only the path shows.
                m_dsAvail.SRDICTS.AddSRDICTSRow(true, item, "");
            }
        }
        #endregion

        /// <summary>
        /// Event handler of load event of form. 
        /// </summary>
        private void FrmSRAvailExcludedDictList_Load(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmSRAvailExcludedDictList", "FrmSRAvailExcludedDictList_Load");
            // This is checked only once, on Load, so rows added later do not enable the button.
            // With 0 rows, the user can only cancel.
            this.btnQueueAvailable.Enabled = (m_dsAvail.SRDICTS.Rows.Count > 0);
        }
    }
}
