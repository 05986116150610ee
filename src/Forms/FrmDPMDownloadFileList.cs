/*
 * Shows a list of dictation files as a grid with a checkbox column and lets the user tick which
 * ones to download, then exposes the ticked full paths in row-sort order through
 * DPMSelectedFileNames. The constructor taking dictation properties fills the DSDPMDL table
 * through refreshList and addDictInfoToDS. Checkbox edits, from cell clicks or the right-click
 * menu, are committed to the dataset, and the Download button is enabled only while at least one
 * row is ticked. When exactly one row is highlighted, its dictation or special-instruction audio
 * can be played through the shared PlayRecController. Two state-event handlers are swapped in turn
 * to track start and stop of playback.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Help;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ToolbarIcons;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	/// <summary>
	/// Summary description for FrmDPMDownloadFileList.
	/// </summary>
	public class FrmDPMDownloadFileList : Zentevik.GALNENIA.SpeechExec.UICommon.Forms.FrmBase
	{
		#region Members

		/// <summary>
		/// Column keys shared by the grid layout and the DPMFILES table; renaming one here without
		/// the dataset breaks the column lookups below.
		/// </summary>
		private const string DPMDL_TODOWNLOAD		= "DPMDL_TODOWNLOAD";
		private const string DPMDL_FILESPEC			= "DPMDL_FILESPEC";
		private const string DPMDL_SPECINSTR_FILENAME	= "DPMDL_SPECINSTR_FILENAME";
		private const string DPMDL_AUTOINCREMENT	= "DPMDL_AUTOINCREMENT";

		#endregion


		#region Ctor and Dispose
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Parameterless ctor used by the designer and chained from the public ctor; it sets up
		/// layout and the player but loads no rows.
		/// </summary>
		protected FrmDPMDownloadFileList () 
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter ("FrmDPMDownloadFileList", "FrmDPMDownloadFileList");

			//
			// Required designer support
			//
			InitializeComponent ();

			// In the designer, none of the runtime resources, helpers or the player singleton are
			// touched.
			if ( DesignMode )
			{
				return;
			}
			
			// Initialize images
			this.btnDictPlay.Appearance.Image		= ResManWLToolbarIcons.GetSmallImage ( FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.LocalizationID );
			this.btnInstrPlay.Appearance.Image		= ResManWLToolbarIcons.GetSmallImage ( FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR.LocalizationID );

			HelpID	= WLHelpIDs.IDH_SPEECHEXEC_USECASE_DOWNLOAD_DPM;

			// Translate grid
			GridHelper.setGridDBColumnCaptions ( gri, ResManWLStrings.ResMan );
			
			// General style options
			UltraGridLayout		layout	= gri.DisplayLayout;
			// Override settings apply to every band and column of the grid unless a column
			// overrides them.
			UltraGridOverride	over	= layout.Override;
			
			// Initialize the layout
			over.AllowColSizing			= AllowColSizing.Synchronized;
			over.AllowColMoving			= AllowColMoving.NotAllowed;
			over.AllowColSwapping		= AllowColSwapping.NotAllowed;

			// Disable delete
			over.AllowDelete			= Infragistics.Win.DefaultableBoolean.False;

			// Setup the click events
			over.CellClickAction		= CellClickAction.RowSelect;

			// Row select
			over.SelectTypeRow			= SelectType.Extended;

			// Auto-Size
			layout.Bands[0].Columns[DPMDL_TODOWNLOAD].PerformAutoResize ( PerformAutoSizeType.AllRowsInBand );

            // hide internal columns
            layout.Bands[0].Columns[DPMDL_FILESPEC].Hidden          = true;
			// These columns carry the full dictation path, the instruction path and the sort key;
			// they stay in the data but are not shown.
			layout.Bands[0].Columns[DPMDL_SPECINSTR_FILENAME].Hidden= true;
			layout.Bands[0].Columns[DPMDL_AUTOINCREMENT].Hidden     = true;

			// set button tooltips
			tt.SetToolTip ( btnDictPlay,		lblDictPlayBtnToolTip.Text );
			tt.SetToolTip ( btnInstrPlay,		lblInstrPlayBtnToolTip.Text );

			// Must run before any selection change, because gri_AfterSelectChange enables the
			// audio group only when m_dict is set.
			initPlayer ();

			// Audio buttons stay unusable until gri_AfterSelectChange sees exactly one highlighted
			// row.
			grpAudio.Enabled	= false;
		}

		/// <summary>
		/// Normal ctor descendants have to call explicitly
		/// </summary>
		/// <param name="arrDictationInfos"></param>
		public FrmDPMDownloadFileList ( Zentevik.GALNENIA.SpeechExec.DictController.IDictationProperty[] arrDictationInfos ) : this ()
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter ("FrmDPMDownloadFileList", "FrmDPMDownloadFileList");

			if ( DesignMode )
			{
				return;
			}
			
			// Called only after this() has built the grid and the dataset it fills.
			refreshList ( arrDictationInfos );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter ( "FrmDPMDownloadFileList", "Dispose", "{0}", disposing );
			if( disposing )
			{
				clearChildBindings ( this );
			}
			base.Dispose( disposing );
		}
		

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmDPMDownloadFileList));
			Infragistics.Win.UltraWinGrid.UltraGridBand		ultraGridBand1		= new Infragistics.Win.UltraWinGrid.UltraGridBand("DPMFILES", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn	ultraGridColumn1	= new Infragistics.Win.UltraWinGrid.UltraGridColumn(DPMDL_TODOWNLOAD);
			Infragistics.Win.UltraWinGrid.UltraGridColumn	ultraGridColumn2	= new Infragistics.Win.UltraWinGrid.UltraGridColumn("DPMDL_FILESPEC");
			Infragistics.Win.UltraWinGrid.UltraGridColumn	ultraGridColumn3	= new Infragistics.Win.UltraWinGrid.UltraGridColumn("DPMDL_FILENAME");
			Infragistics.Win.UltraWinGrid.UltraGridColumn	ultraGridColumn4	= new Infragistics.Win.UltraWinGrid.UltraGridColumn("DPMDL_DICTLENGTH");
			Infragistics.Win.UltraWinGrid.UltraGridColumn	ultraGridColumn5	= new Infragistics.Win.UltraWinGrid.UltraGridColumn("DPMDL_SPECINSTR_FILENAME");
			Infragistics.Win.UltraWinGrid.UltraGridColumn	ultraGridColumn6	= new Infragistics.Win.UltraWinGrid.UltraGridColumn("DPMDL_AUTOINCREMENT");
			Infragistics.Win.Appearance						appearance1			= new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance						appearance2			= new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance						appearance3			= new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance						appearance4			= new Infragistics.Win.Appearance();
			this.btnDownload = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.gri = new Zentevik.GALNENIA.SpeechExec.Worklist.Controls.DPMDLGrid();
			this.m_ds = new Zentevik.GALNENIA.SpeechExec.Worklist.Forms.DSDPMDL();
			this.grpFiles = new System.Windows.Forms.GroupBox();
			this.panFiles = new System.Windows.Forms.Panel();
			this.chkDeleteDownloadedFiles = new System.Windows.Forms.CheckBox();
			this.panAudio = new System.Windows.Forms.Panel();
			this.grpAudio = new System.Windows.Forms.GroupBox();
			this.btnInstrPlay = new Infragistics.Win.Misc.UltraButton();
			this.btnDictPlay = new Infragistics.Win.Misc.UltraButton();
			this.tt = new System.Windows.Forms.ToolTip(this.components);
			this.lblDictPlayBtnToolTip = new System.Windows.Forms.Label();
			this.lblInstrPlayBtnToolTip = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gri)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_ds)).BeginInit();
			this.grpFiles.SuspendLayout();
			this.panFiles.SuspendLayout();
			this.panAudio.SuspendLayout();
			this.grpAudio.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnDownload
			// 
			this.btnDownload.AccessibleDescription = resources.GetString("btnDownload.AccessibleDescription");
			this.btnDownload.AccessibleName = resources.GetString("btnDownload.AccessibleName");
			this.btnDownload.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnDownload.Anchor")));
			this.btnDownload.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDownload.BackgroundImage")));
			this.btnDownload.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnDownload.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnDownload.Dock")));
			this.btnDownload.Enabled = ((bool)(resources.GetObject("btnDownload.Enabled")));
			this.btnDownload.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnDownload.FlatStyle")));
			this.btnDownload.Font = ((System.Drawing.Font)(resources.GetObject("btnDownload.Font")));
			this.btnDownload.Image = ((System.Drawing.Image)(resources.GetObject("btnDownload.Image")));
			this.btnDownload.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDownload.ImageAlign")));
			this.btnDownload.ImageIndex = ((int)(resources.GetObject("btnDownload.ImageIndex")));
			this.btnDownload.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnDownload.ImeMode")));
			this.btnDownload.Location = ((System.Drawing.Point)(resources.GetObject("btnDownload.Location")));
			this.btnDownload.Name = "btnDownload";
			this.btnDownload.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnDownload.RightToLeft")));
			this.btnDownload.Size = ((System.Drawing.Size)(resources.GetObject("btnDownload.Size")));
			this.btnDownload.TabIndex = ((int)(resources.GetObject("btnDownload.TabIndex")));
			this.btnDownload.Text = resources.GetString("btnDownload.Text");
			this.btnDownload.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDownload.TextAlign")));
			this.tt.SetToolTip(this.btnDownload, resources.GetString("btnDownload.ToolTip"));
			this.btnDownload.Visible = ((bool)(resources.GetObject("btnDownload.Visible")));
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
			this.tt.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
			this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
			// 
			// btnHelp
			// 
			this.btnHelp.AccessibleDescription = resources.GetString("btnHelp.AccessibleDescription");
			this.btnHelp.AccessibleName = resources.GetString("btnHelp.AccessibleName");
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnHelp.Anchor")));
			this.btnHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnHelp.BackgroundImage")));
			this.btnHelp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnHelp.Dock")));
			this.btnHelp.Enabled = ((bool)(resources.GetObject("btnHelp.Enabled")));
			this.btnHelp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnHelp.FlatStyle")));
			this.btnHelp.Font = ((System.Drawing.Font)(resources.GetObject("btnHelp.Font")));
			this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
			this.btnHelp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnHelp.ImageAlign")));
			this.btnHelp.ImageIndex = ((int)(resources.GetObject("btnHelp.ImageIndex")));
			this.btnHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnHelp.ImeMode")));
			this.btnHelp.Location = ((System.Drawing.Point)(resources.GetObject("btnHelp.Location")));
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnHelp.RightToLeft")));
			this.btnHelp.Size = ((System.Drawing.Size)(resources.GetObject("btnHelp.Size")));
			this.btnHelp.TabIndex = ((int)(resources.GetObject("btnHelp.TabIndex")));
			this.btnHelp.Text = resources.GetString("btnHelp.Text");
			this.btnHelp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnHelp.TextAlign")));
			this.tt.SetToolTip(this.btnHelp, resources.GetString("btnHelp.ToolTip"));
			this.btnHelp.Visible = ((bool)(resources.GetObject("btnHelp.Visible")));
			// 
			// gri
			// 
			this.gri.AccessibleDescription = resources.GetString("gri.AccessibleDescription");
			this.gri.AccessibleName = resources.GetString("gri.AccessibleName");
			this.gri.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gri.Anchor")));
			this.gri.AutoApplySorting = true;
			this.gri.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gri.BackgroundImage")));
			this.gri.Cursor = System.Windows.Forms.Cursors.Hand;
			this.gri.DataSource = this.m_ds.DPMFILES;
			this.gri.DisplayLayout.AutoFitColumns = true;
			ultraGridBand1.AddButtonCaption = resources.GetString("ultraGridBand1.AddButtonCaption");
			ultraGridBand1.AddButtonToolTipText = resources.GetString("ultraGridBand1.AddButtonToolTipText");
			ultraGridColumn1.Format = resources.GetString("ultraGridColumn1.Format");
			ultraGridColumn1.Header.Caption = resources.GetString("resource.Caption");
			ultraGridColumn1.Header.Fixed = true;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.LockedWidth = true;
			ultraGridColumn1.MaskInput = resources.GetString("ultraGridColumn1.MaskInput");
			ultraGridColumn1.NullText = resources.GetString("ultraGridColumn1.NullText");
			ultraGridColumn1.Width = 17;
			ultraGridColumn2.Format = resources.GetString("ultraGridColumn2.Format");
			ultraGridColumn2.Header.Caption = resources.GetString("resource.Caption1");
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.MaskInput = resources.GetString("ultraGridColumn2.MaskInput");
			ultraGridColumn2.NullText = resources.GetString("ultraGridColumn2.NullText");
			ultraGridColumn2.Width = 34;
			ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn3.Format = resources.GetString("ultraGridColumn3.Format");
			ultraGridColumn3.Header.Caption = resources.GetString("resource.Caption2");
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn3.MaskInput = resources.GetString("ultraGridColumn3.MaskInput");
			ultraGridColumn3.NullText = resources.GetString("ultraGridColumn3.NullText");
			ultraGridColumn3.Width = 119;
			ultraGridColumn4.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn4.Format = resources.GetString("ultraGridColumn4.Format");
			ultraGridColumn4.Header.Caption = resources.GetString("resource.Caption3");
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn4.MaskInput = resources.GetString("ultraGridColumn4.MaskInput");
			ultraGridColumn4.NullText = resources.GetString("ultraGridColumn4.NullText");
			ultraGridColumn4.Width = 90;
			ultraGridColumn5.Format = resources.GetString("ultraGridColumn5.Format");
			ultraGridColumn5.Header.Caption = resources.GetString("resource.Caption4");
			ultraGridColumn5.Header.VisiblePosition = 4;
			ultraGridColumn5.MaskInput = resources.GetString("ultraGridColumn5.MaskInput");
			ultraGridColumn5.NullText = resources.GetString("ultraGridColumn5.NullText");
			ultraGridColumn5.Width = 107;
			ultraGridColumn6.Format = resources.GetString("ultraGridColumn6.Format");
			ultraGridColumn6.Header.Caption = resources.GetString("resource.Caption5");
			ultraGridColumn6.Header.VisiblePosition = 5;
			ultraGridColumn6.MaskInput = resources.GetString("ultraGridColumn6.MaskInput");
			ultraGridColumn6.NullText = resources.GetString("ultraGridColumn6.NullText");
			ultraGridColumn6.Width = 122;
			ultraGridBand1.Columns.AddRange(new object[] {
															 ultraGridColumn1,
															 ultraGridColumn2,
															 ultraGridColumn3,
															 ultraGridColumn4,
															 ultraGridColumn5,
															 ultraGridColumn6});
			ultraGridBand1.SummaryFooterCaption = resources.GetString("ultraGridBand1.SummaryFooterCaption");
			this.gri.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			appearance1.BorderAlpha = Infragistics.Win.Alpha.Transparent;
			this.gri.DisplayLayout.Override.CellAppearance = appearance1;
			this.gri.DisplayLayout.Override.GroupByRowDescriptionMask = resources.GetString("resource.GroupByRowDescriptionMask");
			this.gri.DisplayLayout.Override.NullText = resources.GetString("resource.NullText");
			appearance2.BorderColor = System.Drawing.SystemColors.Window;
			this.gri.DisplayLayout.Override.RowAppearance = appearance2;
			this.gri.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.gri.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gri.Dock")));
			this.gri.Enabled = ((bool)(resources.GetObject("gri.Enabled")));
			this.gri.Font = ((System.Drawing.Font)(resources.GetObject("gri.Font")));
			this.gri.GridLinesVisible = false;
			this.gri.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gri.ImeMode")));
			this.gri.Location = ((System.Drawing.Point)(resources.GetObject("gri.Location")));
			this.gri.Name = "gri";
			this.gri.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gri.RightToLeft")));
			this.gri.Size = ((System.Drawing.Size)(resources.GetObject("gri.Size")));
			this.gri.TabIndex = ((int)(resources.GetObject("gri.TabIndex")));
			this.gri.Text = resources.GetString("gri.Text");
			this.tt.SetToolTip(this.gri, resources.GetString("gri.ToolTip"));
			this.gri.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;
			this.gri.Visible = ((bool)(resources.GetObject("gri.Visible")));
			this.gri.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gri_AfterCellUpdate);
			this.gri.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gri_AfterSelectChange);
			this.gri.RightMouseDown += new System.Windows.Forms.MouseEventHandler(this.gri_RightMouseDown);
			// 
			// m_ds
			// 
			this.m_ds.CaseSensitive = true;
			this.m_ds.DataSetName = "DSDPMDL";
			this.m_ds.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// grpFiles
			// 
			this.grpFiles.AccessibleDescription = resources.GetString("grpFiles.AccessibleDescription");
			this.grpFiles.AccessibleName = resources.GetString("grpFiles.AccessibleName");
			this.grpFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpFiles.Anchor")));
			this.grpFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpFiles.BackgroundImage")));
			this.grpFiles.Controls.Add(this.panFiles);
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
			this.tt.SetToolTip(this.grpFiles, resources.GetString("grpFiles.ToolTip"));
			this.grpFiles.Visible = ((bool)(resources.GetObject("grpFiles.Visible")));
			// 
			// panFiles
			// 
			this.panFiles.AccessibleDescription = resources.GetString("panFiles.AccessibleDescription");
			this.panFiles.AccessibleName = resources.GetString("panFiles.AccessibleName");
			this.panFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panFiles.Anchor")));
			this.panFiles.AutoScroll = ((bool)(resources.GetObject("panFiles.AutoScroll")));
			this.panFiles.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panFiles.AutoScrollMargin")));
			this.panFiles.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panFiles.AutoScrollMinSize")));
			this.panFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panFiles.BackgroundImage")));
			this.panFiles.Controls.Add(this.chkDeleteDownloadedFiles);
			this.panFiles.Controls.Add(this.gri);
			this.panFiles.Controls.Add(this.panAudio);
			this.panFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panFiles.Dock")));
			this.panFiles.DockPadding.All = 5;
			this.panFiles.Enabled = ((bool)(resources.GetObject("panFiles.Enabled")));
			this.panFiles.Font = ((System.Drawing.Font)(resources.GetObject("panFiles.Font")));
			this.panFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panFiles.ImeMode")));
			this.panFiles.Location = ((System.Drawing.Point)(resources.GetObject("panFiles.Location")));
			this.panFiles.Name = "panFiles";
			this.panFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panFiles.RightToLeft")));
			this.panFiles.Size = ((System.Drawing.Size)(resources.GetObject("panFiles.Size")));
			this.panFiles.TabIndex = ((int)(resources.GetObject("panFiles.TabIndex")));
			this.panFiles.Text = resources.GetString("panFiles.Text");
			this.tt.SetToolTip(this.panFiles, resources.GetString("panFiles.ToolTip"));
			this.panFiles.Visible = ((bool)(resources.GetObject("panFiles.Visible")));
			// 
			// chkDeleteDownloadedFiles
			// 
			this.chkDeleteDownloadedFiles.AccessibleDescription = resources.GetString("chkDeleteDownloadedFiles.AccessibleDescription");
			this.chkDeleteDownloadedFiles.AccessibleName = resources.GetString("chkDeleteDownloadedFiles.AccessibleName");
			this.chkDeleteDownloadedFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkDeleteDownloadedFiles.Anchor")));
			this.chkDeleteDownloadedFiles.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkDeleteDownloadedFiles.Appearance")));
			this.chkDeleteDownloadedFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkDeleteDownloadedFiles.BackgroundImage")));
			this.chkDeleteDownloadedFiles.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkDeleteDownloadedFiles.CheckAlign")));
			this.chkDeleteDownloadedFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkDeleteDownloadedFiles.Dock")));
			this.chkDeleteDownloadedFiles.Enabled = ((bool)(resources.GetObject("chkDeleteDownloadedFiles.Enabled")));
			this.chkDeleteDownloadedFiles.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkDeleteDownloadedFiles.FlatStyle")));
			this.chkDeleteDownloadedFiles.Font = ((System.Drawing.Font)(resources.GetObject("chkDeleteDownloadedFiles.Font")));
			this.chkDeleteDownloadedFiles.Image = ((System.Drawing.Image)(resources.GetObject("chkDeleteDownloadedFiles.Image")));
			this.chkDeleteDownloadedFiles.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkDeleteDownloadedFiles.ImageAlign")));
			this.chkDeleteDownloadedFiles.ImageIndex = ((int)(resources.GetObject("chkDeleteDownloadedFiles.ImageIndex")));
			this.chkDeleteDownloadedFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkDeleteDownloadedFiles.ImeMode")));
			this.chkDeleteDownloadedFiles.Location = ((System.Drawing.Point)(resources.GetObject("chkDeleteDownloadedFiles.Location")));
			this.chkDeleteDownloadedFiles.Name = "chkDeleteDownloadedFiles";
			this.chkDeleteDownloadedFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkDeleteDownloadedFiles.RightToLeft")));
			this.chkDeleteDownloadedFiles.Size = ((System.Drawing.Size)(resources.GetObject("chkDeleteDownloadedFiles.Size")));
			this.chkDeleteDownloadedFiles.TabIndex = ((int)(resources.GetObject("chkDeleteDownloadedFiles.TabIndex")));
			this.chkDeleteDownloadedFiles.Text = resources.GetString("chkDeleteDownloadedFiles.Text");
			this.chkDeleteDownloadedFiles.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkDeleteDownloadedFiles.TextAlign")));
			this.tt.SetToolTip(this.chkDeleteDownloadedFiles, resources.GetString("chkDeleteDownloadedFiles.ToolTip"));
			this.chkDeleteDownloadedFiles.Visible = ((bool)(resources.GetObject("chkDeleteDownloadedFiles.Visible")));
			// 
			// panAudio
			// 
			this.panAudio.AccessibleDescription = resources.GetString("panAudio.AccessibleDescription");
			this.panAudio.AccessibleName = resources.GetString("panAudio.AccessibleName");
			this.panAudio.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panAudio.Anchor")));
			this.panAudio.AutoScroll = ((bool)(resources.GetObject("panAudio.AutoScroll")));
			this.panAudio.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panAudio.AutoScrollMargin")));
			this.panAudio.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panAudio.AutoScrollMinSize")));
			this.panAudio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panAudio.BackgroundImage")));
			this.panAudio.Controls.Add(this.grpAudio);
			this.panAudio.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panAudio.Dock")));
			this.panAudio.DockPadding.Top = 5;
			this.panAudio.Enabled = ((bool)(resources.GetObject("panAudio.Enabled")));
			this.panAudio.Font = ((System.Drawing.Font)(resources.GetObject("panAudio.Font")));
			this.panAudio.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panAudio.ImeMode")));
			this.panAudio.Location = ((System.Drawing.Point)(resources.GetObject("panAudio.Location")));
			this.panAudio.Name = "panAudio";
			this.panAudio.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panAudio.RightToLeft")));
			this.panAudio.Size = ((System.Drawing.Size)(resources.GetObject("panAudio.Size")));
			this.panAudio.TabIndex = ((int)(resources.GetObject("panAudio.TabIndex")));
			this.panAudio.Text = resources.GetString("panAudio.Text");
			this.tt.SetToolTip(this.panAudio, resources.GetString("panAudio.ToolTip"));
			this.panAudio.Visible = ((bool)(resources.GetObject("panAudio.Visible")));
			// 
			// grpAudio
			// 
			this.grpAudio.AccessibleDescription = resources.GetString("grpAudio.AccessibleDescription");
			this.grpAudio.AccessibleName = resources.GetString("grpAudio.AccessibleName");
			this.grpAudio.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpAudio.Anchor")));
			this.grpAudio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpAudio.BackgroundImage")));
			this.grpAudio.Controls.Add(this.btnInstrPlay);
			this.grpAudio.Controls.Add(this.btnDictPlay);
			this.grpAudio.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpAudio.Dock")));
			this.grpAudio.Enabled = ((bool)(resources.GetObject("grpAudio.Enabled")));
			this.grpAudio.Font = ((System.Drawing.Font)(resources.GetObject("grpAudio.Font")));
			this.grpAudio.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpAudio.ImeMode")));
			this.grpAudio.Location = ((System.Drawing.Point)(resources.GetObject("grpAudio.Location")));
			this.grpAudio.Name = "grpAudio";
			this.grpAudio.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpAudio.RightToLeft")));
			this.grpAudio.Size = ((System.Drawing.Size)(resources.GetObject("grpAudio.Size")));
			this.grpAudio.TabIndex = ((int)(resources.GetObject("grpAudio.TabIndex")));
			this.grpAudio.TabStop = false;
			this.grpAudio.Text = resources.GetString("grpAudio.Text");
			this.tt.SetToolTip(this.grpAudio, resources.GetString("grpAudio.ToolTip"));
			this.grpAudio.Visible = ((bool)(resources.GetObject("grpAudio.Visible")));
			// 
			// btnInstrPlay
			// 
			this.btnInstrPlay.AccessibleDescription = resources.GetString("btnInstrPlay.AccessibleDescription");
			this.btnInstrPlay.AccessibleName = resources.GetString("btnInstrPlay.AccessibleName");
			this.btnInstrPlay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnInstrPlay.Anchor")));
			appearance3.BackColor = System.Drawing.SystemColors.Window;
			appearance3.BackColor2 = System.Drawing.SystemColors.Control;
			appearance3.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance3.Image = resources.GetObject("appearance3.Image");
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
			this.btnInstrPlay.Appearance = appearance3;
			this.btnInstrPlay.AutoSize = ((bool)(resources.GetObject("btnInstrPlay.AutoSize")));
			this.btnInstrPlay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnInstrPlay.BackgroundImage")));
			this.btnInstrPlay.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
			this.btnInstrPlay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnInstrPlay.Dock")));
			this.btnInstrPlay.Enabled = ((bool)(resources.GetObject("btnInstrPlay.Enabled")));
			this.btnInstrPlay.Font = ((System.Drawing.Font)(resources.GetObject("btnInstrPlay.Font")));
			this.btnInstrPlay.HotTracking = true;
			this.btnInstrPlay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnInstrPlay.ImeMode")));
			this.btnInstrPlay.Location = ((System.Drawing.Point)(resources.GetObject("btnInstrPlay.Location")));
			this.btnInstrPlay.Name = "btnInstrPlay";
			this.btnInstrPlay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnInstrPlay.RightToLeft")));
			this.btnInstrPlay.ShowFocusRect = false;
			this.btnInstrPlay.ShowOutline = false;
			this.btnInstrPlay.Size = ((System.Drawing.Size)(resources.GetObject("btnInstrPlay.Size")));
			this.btnInstrPlay.TabIndex = ((int)(resources.GetObject("btnInstrPlay.TabIndex")));
			this.btnInstrPlay.Text = resources.GetString("btnInstrPlay.Text");
			this.tt.SetToolTip(this.btnInstrPlay, resources.GetString("btnInstrPlay.ToolTip"));
			this.btnInstrPlay.Visible = ((bool)(resources.GetObject("btnInstrPlay.Visible")));
			this.btnInstrPlay.Click += new System.EventHandler(this.onCommonPlayBtnClick);
			// 
			// btnDictPlay
			// 
			this.btnDictPlay.AccessibleDescription = resources.GetString("btnDictPlay.AccessibleDescription");
			this.btnDictPlay.AccessibleName = resources.GetString("btnDictPlay.AccessibleName");
			this.btnDictPlay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnDictPlay.Anchor")));
			appearance4.BackColor = System.Drawing.SystemColors.Window;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance4.Image = resources.GetObject("appearance4.Image");
			appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
			this.btnDictPlay.Appearance = appearance4;
			this.btnDictPlay.AutoSize = ((bool)(resources.GetObject("btnDictPlay.AutoSize")));
			this.btnDictPlay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDictPlay.BackgroundImage")));
			this.btnDictPlay.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
			this.btnDictPlay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnDictPlay.Dock")));
			this.btnDictPlay.Enabled = ((bool)(resources.GetObject("btnDictPlay.Enabled")));
			this.btnDictPlay.Font = ((System.Drawing.Font)(resources.GetObject("btnDictPlay.Font")));
			this.btnDictPlay.HotTracking = true;
			this.btnDictPlay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnDictPlay.ImeMode")));
			this.btnDictPlay.Location = ((System.Drawing.Point)(resources.GetObject("btnDictPlay.Location")));
			this.btnDictPlay.Name = "btnDictPlay";
			this.btnDictPlay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnDictPlay.RightToLeft")));
			this.btnDictPlay.ShowFocusRect = false;
			this.btnDictPlay.ShowOutline = false;
			this.btnDictPlay.Size = ((System.Drawing.Size)(resources.GetObject("btnDictPlay.Size")));
			this.btnDictPlay.TabIndex = ((int)(resources.GetObject("btnDictPlay.TabIndex")));
			this.btnDictPlay.Text = resources.GetString("btnDictPlay.Text");
			this.tt.SetToolTip(this.btnDictPlay, resources.GetString("btnDictPlay.ToolTip"));
			this.btnDictPlay.Visible = ((bool)(resources.GetObject("btnDictPlay.Visible")));
			this.btnDictPlay.Click += new System.EventHandler(this.onCommonPlayBtnClick);
			// 
			// lblDictPlayBtnToolTip
			// 
			this.lblDictPlayBtnToolTip.AccessibleDescription = resources.GetString("lblDictPlayBtnToolTip.AccessibleDescription");
			this.lblDictPlayBtnToolTip.AccessibleName = resources.GetString("lblDictPlayBtnToolTip.AccessibleName");
			this.lblDictPlayBtnToolTip.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDictPlayBtnToolTip.Anchor")));
			this.lblDictPlayBtnToolTip.AutoSize = ((bool)(resources.GetObject("lblDictPlayBtnToolTip.AutoSize")));
			this.lblDictPlayBtnToolTip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDictPlayBtnToolTip.Dock")));
			this.lblDictPlayBtnToolTip.Enabled = ((bool)(resources.GetObject("lblDictPlayBtnToolTip.Enabled")));
			this.lblDictPlayBtnToolTip.Font = ((System.Drawing.Font)(resources.GetObject("lblDictPlayBtnToolTip.Font")));
			this.lblDictPlayBtnToolTip.Image = ((System.Drawing.Image)(resources.GetObject("lblDictPlayBtnToolTip.Image")));
			this.lblDictPlayBtnToolTip.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDictPlayBtnToolTip.ImageAlign")));
			this.lblDictPlayBtnToolTip.ImageIndex = ((int)(resources.GetObject("lblDictPlayBtnToolTip.ImageIndex")));
			this.lblDictPlayBtnToolTip.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDictPlayBtnToolTip.ImeMode")));
			this.lblDictPlayBtnToolTip.Location = ((System.Drawing.Point)(resources.GetObject("lblDictPlayBtnToolTip.Location")));
			this.lblDictPlayBtnToolTip.Name = "lblDictPlayBtnToolTip";
			this.lblDictPlayBtnToolTip.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDictPlayBtnToolTip.RightToLeft")));
			this.lblDictPlayBtnToolTip.Size = ((System.Drawing.Size)(resources.GetObject("lblDictPlayBtnToolTip.Size")));
			this.lblDictPlayBtnToolTip.TabIndex = ((int)(resources.GetObject("lblDictPlayBtnToolTip.TabIndex")));
			this.lblDictPlayBtnToolTip.Text = resources.GetString("lblDictPlayBtnToolTip.Text");
			this.lblDictPlayBtnToolTip.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDictPlayBtnToolTip.TextAlign")));
			this.tt.SetToolTip(this.lblDictPlayBtnToolTip, resources.GetString("lblDictPlayBtnToolTip.ToolTip"));
			this.lblDictPlayBtnToolTip.Visible = ((bool)(resources.GetObject("lblDictPlayBtnToolTip.Visible")));
			// 
			// lblInstrPlayBtnToolTip
			// 
			this.lblInstrPlayBtnToolTip.AccessibleDescription = resources.GetString("lblInstrPlayBtnToolTip.AccessibleDescription");
			this.lblInstrPlayBtnToolTip.AccessibleName = resources.GetString("lblInstrPlayBtnToolTip.AccessibleName");
			this.lblInstrPlayBtnToolTip.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblInstrPlayBtnToolTip.Anchor")));
			this.lblInstrPlayBtnToolTip.AutoSize = ((bool)(resources.GetObject("lblInstrPlayBtnToolTip.AutoSize")));
			this.lblInstrPlayBtnToolTip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblInstrPlayBtnToolTip.Dock")));
			this.lblInstrPlayBtnToolTip.Enabled = ((bool)(resources.GetObject("lblInstrPlayBtnToolTip.Enabled")));
			this.lblInstrPlayBtnToolTip.Font = ((System.Drawing.Font)(resources.GetObject("lblInstrPlayBtnToolTip.Font")));
			this.lblInstrPlayBtnToolTip.Image = ((System.Drawing.Image)(resources.GetObject("lblInstrPlayBtnToolTip.Image")));
			this.lblInstrPlayBtnToolTip.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInstrPlayBtnToolTip.ImageAlign")));
			this.lblInstrPlayBtnToolTip.ImageIndex = ((int)(resources.GetObject("lblInstrPlayBtnToolTip.ImageIndex")));
			this.lblInstrPlayBtnToolTip.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblInstrPlayBtnToolTip.ImeMode")));
			this.lblInstrPlayBtnToolTip.Location = ((System.Drawing.Point)(resources.GetObject("lblInstrPlayBtnToolTip.Location")));
			this.lblInstrPlayBtnToolTip.Name = "lblInstrPlayBtnToolTip";
			this.lblInstrPlayBtnToolTip.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblInstrPlayBtnToolTip.RightToLeft")));
			this.lblInstrPlayBtnToolTip.Size = ((System.Drawing.Size)(resources.GetObject("lblInstrPlayBtnToolTip.Size")));
			this.lblInstrPlayBtnToolTip.TabIndex = ((int)(resources.GetObject("lblInstrPlayBtnToolTip.TabIndex")));
			this.lblInstrPlayBtnToolTip.Text = resources.GetString("lblInstrPlayBtnToolTip.Text");
			this.lblInstrPlayBtnToolTip.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInstrPlayBtnToolTip.TextAlign")));
			this.tt.SetToolTip(this.lblInstrPlayBtnToolTip, resources.GetString("lblInstrPlayBtnToolTip.ToolTip"));
			this.lblInstrPlayBtnToolTip.Visible = ((bool)(resources.GetObject("lblInstrPlayBtnToolTip.Visible")));
			// 
			// FrmDPMDownloadFileList
			// 
			this.AcceptButton = this.btnDownload;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.lblInstrPlayBtnToolTip);
			this.Controls.Add(this.lblDictPlayBtnToolTip);
			this.Controls.Add(this.grpFiles);
			this.Controls.Add(this.btnDownload);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnHelp);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FrmDPMDownloadFileList";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.tt.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmDPMDownloadFileList_Closing);
			((System.ComponentModel.ISupportInitialize)(this.gri)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_ds)).EndInit();
			this.grpFiles.ResumeLayout(false);
			this.panFiles.ResumeLayout(false);
			this.panAudio.ResumeLayout(false);
			this.grpAudio.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Data
		
		/// <summary>
		/// Shared player taken in initPlayer; stays null if the player window was already visible,
		/// which keeps audio playback off for this form.
		/// </summary>
		private PlayRecController		m_dict		= null;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;

		private System.Windows.Forms.Button btnDownload;

		private System.Windows.Forms.GroupBox grpFiles;
		private DPMDLGrid gri;
		private System.Windows.Forms.Panel panFiles;
		private System.Windows.Forms.Panel panAudio;
		private DSDPMDL m_ds;
		private System.Windows.Forms.GroupBox grpAudio;
		private Infragistics.Win.Misc.UltraButton btnDictPlay;
		private Infragistics.Win.Misc.UltraButton btnInstrPlay;
		private System.Windows.Forms.ToolTip tt;
		private System.Windows.Forms.Label lblDictPlayBtnToolTip;
		private System.Windows.Forms.Label lblInstrPlayBtnToolTip;
		private System.Windows.Forms.CheckBox chkDeleteDownloadedFiles;
		#endregion

		#region Properties

		/// <summary>
		/// Lets the caller preset and read back the delete-after-download checkbox.
		/// </summary>
		internal bool DeleteDownloadedFilesChecked
		{
			get
			{
				return chkDeleteDownloadedFiles.Checked;
			}
			
			set
			{
				chkDeleteDownloadedFiles.Checked = value;
			}
		}
		
		/// <summary>
		/// Full paths of the ticked rows, ordered by the hidden DPMDL_AUTOINCREMENT column; never
		/// null, an empty array when nothing is ticked.
		/// </summary>
		internal string[] DPMSelectedFileNames
		{
			get
			{
				// CurrentRows excludes deleted rows, so only live, ticked rows are returned.
				DataRow[]	rows	= m_ds.DPMFILES.Select ( "DPMDL_TODOWNLOAD = true", DPMDL_AUTOINCREMENT, DataViewRowState.CurrentRows);
				if ( rows == null || rows.Length == 0 )
				{
					return new string[]{};
				}

				string[]			list	= new string[rows.Length];
				DSDPMDL.DPMFILESRow	row		= null;

				for ( int i = 0; i < rows.Length; i++ )
				{
					row		= rows[i] as DSDPMDL.DPMFILESRow;
					// Uses the full path column, not the displayed DPMDL_FILENAME, so callers get
					// paths they can open.
					list[i]	= row.DPMDL_FILESPEC;
				} // for i

				return list;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// mark all lines for download
		/// </summary>
		internal void markAllForDownload ()
		{
			// Works on the data rows directly rather than the grid rows, so it also covers rows
			// filtered out of view.
			DataRow[]	rows	= m_ds.DPMFILES.Select ();
			if ( rows != null && rows.Length > 0 )
			{
				DSDPMDL.DPMFILESRow	row		= null;
				for ( int i = 0; i < rows.Length; i++ )
				{
					row = rows[i] as DSDPMDL.DPMFILESRow;
					if ( row != null )
					{
						row.DPMDL_TODOWNLOAD	= true;
					}
				} // for i
				// Needed because writing data rows directly does not go through
				// gri_AfterCellUpdate.
				updateDLButtonEnabledState ();
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Reloads nothing; it only recomputes the Download button from the current rows.
		/// </summary>
		private void refreshList ()
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "refreshList" );
			updateDLButtonEnabledState ();
		}

		private void refreshList ( IDictationProperty[] arr )
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "refreshList" );

			// Selection is cleared before the table so the grid holds no selected rows that point
			// to removed data rows.
			GridHelper.clearSelectionRowsFast ( gri );
			m_ds.DPMFILES.Clear();

			try
			{
				gri.BeginUpdate ();

				if ( arr == null || arr.Length == 0 )
				{
					// Returning here still runs the finally block, so an empty or null input
					// leaves an empty, accepted table and a disabled Download button.
					return;
				}

				foreach ( IDictationProperty dict in arr )
				{
					addDictInfoToDS ( dict );
				}

			}
			catch ( Exception e )
			{
				Trace.LogError ( e );
			}
			finally
			{
				// Accepting after the load marks every new row Unchanged; this runs even if one
				// add threw, keeping the rows added up to that point.
				m_ds.DPMFILES.AcceptChanges ();
				gri.EndUpdate ();
				updateDLButtonEnabledState ();
			}
		}

		private void addDictInfoToDS ( IDictationProperty dict )
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "addDictInfoToDS" );
			DSDPMDL.DPMFILESRow	row	= m_ds.DPMFILES.NewDPMFILESRow ();

			row.DPMDL_FILESPEC				= dict.DictationFileName;

			string	instr	= dict.SpecialInstructionFileName;
			// A missing instruction file is stored as an empty string, which onCommonPlayBtnClick
			// treats as nothing to play.
			row.DPMDL_SPECINSTR_FILENAME	= instr == null ? "" : instr;

			row.DPMDL_FILENAME				= DirectoryHelper.getFileName ( dict.DictationFileName );

			try
			{
				// If the length conversion throws, the row is still added with its length column
				// left unset.
				row.DPMDL_DICTLENGTH		= DateHelper.intMillisecToTimeSpanSecondRounded ( dict.DictationLength );
			}
			catch 
			{}

			m_ds.DPMFILES.AddDPMFILESRow ( row );
		}

		private void updateDLButtonEnabledState ()
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "updateDLButtonEnabledState" );
			string[]	sel		= DPMSelectedFileNames;
			// The Download button is the form's AcceptButton, so disabling it also stops Enter
			// from confirming with nothing ticked.
			btnDownload.Enabled	= sel != null && sel.Length > 0;
		}

		private void onCtxInList ( object sender, EventArgs e )
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "onCtxInList" );

			DPMDLListSelCtxMenuItem	item	= sender as DPMDLListSelCtxMenuItem;
			if ( item != null )
			{
				IEnumerable	rows;
				// Highlighted-only items act on gri.SelectedRows; the others act on every
				// top-level grid row.
				if ( item.SelectedOnly )
				{
					rows = gri.SelectedRows;
				}
				else
				{
					rows = gri.Rows;
				}
				foreach ( UltraGridRow row in rows )
				{
					// false defers the commit so UpdateData and AcceptChanges run once after the
					// loop instead of once per row.
					setDictationCheckedState ( row, item.StateOp, false );
				}
				updateDS ();
			}
		}

		private enum enSetDictCheckedState { SELECT, DESELECT, TOGGLE }

		private void setDictationCheckedState ( UltraGridRow row, enSetDictCheckedState stateOp, bool bUpdateDS )
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "setDictationCheckedState", "{0}", bUpdateDS );

			UltraGridCell	cell	= row.Cells[DPMDL_TODOWNLOAD];
			// DESELECT gives false, SELECT gives true, TOGGLE inverts the cell; for example a
			// ticked cell with TOGGLE becomes false. The cast assumes the cell holds a bool.
			cell.Value				= ( enSetDictCheckedState.DESELECT != stateOp ) && ( ( enSetDictCheckedState.SELECT == stateOp ) || ! (bool) cell.Value );

			if ( bUpdateDS )
			{
				updateDS ();
			}
		}

		private void updateDS ()
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "updateDS" );
			// UpdateMode is OnUpdate, so cell values written by code reach the DataTable only once
			// UpdateData is called.
			gri.UpdateData ();
			m_ds.AcceptChanges ();
		}

		private void FrmDPMDownloadFileList_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "FrmDPMDownloadFileList_Closing" );
			// Stops audio so playback does not continue after the dialog closes.
			stopPlayback ();
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "btnRefresh_Click" );
			refreshList ();
		}

		private void gri_RightMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "gri_RightMouseDown" );

			// Prepare context menu
			ContextMenu		ctx		= new ContextMenu ();
			// Counts are read once so every enabled flag below is judged against the same
			// snapshot.
			int				nNumRows= gri.Rows.Count;
			int				nNumSels= gri.SelectedRows.Count;
			
			if ( nNumRows > 0 )
			{
				string[]				files	= DPMSelectedFileNames;
				DPMDLListSelCtxMenuItem	item	= new DPMDLListSelCtxMenuItem ( WLResIDs.DPMDLLIST_CTXITEM_SEL_ALL, new EventHandler ( onCtxInList ), enSetDictCheckedState.SELECT );
				ctx.MenuItems.Add ( item );
				// Select all is offered only while some row is unticked; with 5 rows and 5 ticked
				// it is disabled.
				item.Enabled		= files.Length < nNumRows;

				item				= new DPMDLListSelCtxMenuItem ( WLResIDs.DPMDLLIST_CTXITEM_DESEL_ALL, new EventHandler ( onCtxInList ), enSetDictCheckedState.DESELECT );
				ctx.MenuItems.Add ( item );
				// Deselect all needs at least one ticked row.
				item.Enabled		= files.Length > 0;

				ctx.MenuItems.Add ( new DPMDLListSelCtxMenuItem ( WLResIDs.DPMDLLIST_CTXITEM_TOGGLE_ALL, new EventHandler ( onCtxInList ), enSetDictCheckedState.TOGGLE ) );

				ctx.MenuItems.Add ( "-" );

				item				= new DPMDLListSelCtxMenuItem ( WLResIDs.DPMDLLIST_CTXITEM_SEL_HIGHLIGHTED, new EventHandler ( onCtxInList ), enSetDictCheckedState.SELECT, true );
				ctx.MenuItems.Add ( item );
				// The three highlighted-row items need at least one highlighted row.
				item.Enabled		= nNumSels > 0;

				item				= new DPMDLListSelCtxMenuItem ( WLResIDs.DPMDLLIST_CTXITEM_DESEL_HIGHLIGHTED, new EventHandler ( onCtxInList ), enSetDictCheckedState.DESELECT, true );
				ctx.MenuItems.Add ( item );
				item.Enabled		= nNumSels > 0;

				item				= new DPMDLListSelCtxMenuItem ( WLResIDs.DPMDLLIST_CTXITEM_TOGGLE_HIGHLIGHTED, new EventHandler ( onCtxInList ), enSetDictCheckedState.TOGGLE, true );
				ctx.MenuItems.Add ( item );
				item.Enabled		= nNumSels > 0;
			}

			// Shown even for an empty grid, in which case the menu has no items.
			ctx.Show ( gri, new Point ( e.X, e.Y ) );
		}

		/// <summary>
		/// Context menu item class for download file list
		/// Depending on the ctor parameter the item will handle all grid rows
		/// or only the selected ones.
		/// The StateOp parameter states whether the Todownload state
		/// of the handled rows is set, cleared or toggled.
		/// </summary>
		private class DPMDLListSelCtxMenuItem : MenuItem
		{
			/// <summary>
			/// Which change onCtxInList applies to each handled row.
			/// </summary>
			internal enSetDictCheckedState		StateOp;
			/// <summary>
			/// True limits the item to highlighted rows instead of all rows.
			/// </summary>
			internal bool						SelectedOnly;

			internal DPMDLListSelCtxMenuItem ( ResId resID, EventHandler clickHandler, enSetDictCheckedState stateOp ) 
				: this ( resID, clickHandler, stateOp, false )
				
			{}
			/// <summary>
			/// The caption is looked up from the resource id at construction time.
			/// </summary>
			internal DPMDLListSelCtxMenuItem ( ResId resID, EventHandler clickHandler, enSetDictCheckedState stateOp, bool bSelectedOnly )
				 : base ( ResManWLStrings.GetString ( resID ), clickHandler )
			{ 
				StateOp			= stateOp;
				SelectedOnly	= bSelectedOnly;
			}
		}

		private void gri_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "gri_AfterCellUpdate" );
			// Only boolean cells affect the download set; edits to other columns do not change the
			// button state.
			if ( e.Cell.Column.DataType == typeof ( bool ) )
			{
				m_ds.AcceptChanges ();
				updateDLButtonEnabledState ();
			}
		}

		private void gri_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "gri_AfterSelectChange" );
			// Only row selections can enable the audio group; cell or column selections leave it
			// disabled.
			bool	bEnableGroupbox	= ( e.Type == typeof ( UltraGridRow ) );

			if ( bEnableGroupbox )
			{
				// Playback targets one file, so two or more highlighted rows disable the group.
				bEnableGroupbox			= gri.SelectedRows.Count == 1;

				DSDPMDL.DPMFILESRow	row	= gri.SelectedDataRow as DSDPMDL.DPMFILESRow;
				if ( row != null )
				{
					// Each button depends on its own file existing; a row whose instruction path
					// is empty gets a disabled instruction button.
					btnDictPlay.Enabled		= DirectoryHelper.CommonFastFileExists ( row.DPMDL_FILESPEC );
					btnInstrPlay.Enabled	= DirectoryHelper.CommonFastFileExists ( row.DPMDL_SPECINSTR_FILENAME );
				}
				else
				{
					btnDictPlay.Enabled		= btnInstrPlay.Enabled = false;
				}
			}

			// Without a player, the group stays disabled whatever the selection.
			grpAudio.Enabled	= m_dict == null ? false : bEnableGroupbox;
		}

		private void initPlayer ()
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "initPlayer" );

			// Takes the shared controller only when its player is not visible.
			if ( m_dict == null && ! PlayRecController.I.IsPlayerVisible )
			{
				m_dict = PlayRecController.I;
			}
		}

		private const string	STOP_CTRL_NAME	= "S";
		private void onCommonPlayBtnClick(object sender, System.EventArgs e)
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "onCommonPlayBtnClick" );

			Infragistics.Win.Misc.UltraButton	btn			= sender as Infragistics.Win.Misc.UltraButton;
			// setButtonPlayState stores "S" while a button is playing, so a click on a playing
			// button only stops; this literal must match STOP_CTRL_NAME.
			bool								bIsStop		= btn.Tag as string == STOP_CTRL_NAME;

			// Any running playback is stopped first, so a play click on the other button switches
			// files instead of overlapping.
			stopPlayback ();

			if ( bIsStop )
			{
				return;
			}

			// The same handler serves both buttons; the sender picks the dictation or the
			// instruction path.
			bool						bIsDict			= sender == btnDictPlay;
			DSDPMDL.DPMFILESRow			row				= gri.SelectedDataRow as DSDPMDL.DPMFILESRow;
			if ( row != null )
			{
				string	sFile	= bIsDict ? row.DPMDL_FILESPEC : row.DPMDL_SPECINSTR_FILENAME;
				if ( sFile != "" )
				{
					startPlayback ( sender as Infragistics.Win.Misc.UltraButton, sFile );
				}
			}
		}

		private void startPlayback ( Infragistics.Win.Misc.UltraButton btn, string sFile )
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "startPlayback" , "{0}", sFile );

			stopPlayback ();

			if ( m_dict != null )
			{
				try
				{
					Cursor			=	Cursors.WaitCursor;

					
					try
					{
						// Both handlers are detached first so repeated plays never leave duplicate
						// subscriptions on the shared controller.
						m_dict.StateEvent -= new StateDelegate ( onPlayStartDictStateEvent );
					}
					catch {}
					try
					{
						m_dict.StateEvent -= new StateDelegate ( onStopDictStateEvent );
					}
					catch {}

					// Attached before playFileHidden so the first state change from the player is
					// not missed.
					m_dict.StateEvent	+= new StateDelegate ( onPlayStartDictStateEvent );
					m_dict.playFileHidden ( sFile );
					// The clicked button's tag becomes "S", so its next click stops playback
					// instead of restarting it.
					setButtonPlayState ( btn, true );	// now stop is active
					
				}
				catch ( Exception e )
				{
					// On failure the buttons are reset to play, and the error is logged and shown
					// to the user.
					stopPlayback ();
					Trace.LogError ( "FrmDPMDownloadFileList.startPlayback: "  + sFile + " " + e.Message );
					ErrorHelper.ShowErrorMessage ( e );
				}
				finally
				{
					Cursor	=	Cursors.Default;
				}			
			}
		}

		private void stopPlayback ()
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "stopPlayback" );

			if ( m_dict != null )
			{
				m_dict.stop ();
			}
			// Buttons are reset even when there is no player, so tags always return to "P".
			setButtonsToPlayEnabled ();
		}

		private void setButtonsToPlayEnabled ()
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "setButtonsToPlayEnabled" );
			setButtonPlayState ( btnDictPlay,	false );
			setButtonPlayState ( btnInstrPlay,	false );
		}

		private void setButtonPlayState ( Infragistics.Win.Misc.UltraButton btn, bool bRequestPlayState )
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "setButtonPlayState", "{0}", bRequestPlayState );
			// "S" means the next click stops, "P" means it plays; the flat style marks the active
			// button.
			btn.Tag							= bRequestPlayState ? "S" : "P";
			btn.ButtonStyle					= bRequestPlayState ? Infragistics.Win.UIElementButtonStyle.Flat : Infragistics.Win.UIElementButtonStyle.Button3D;
		}

		private void onPlayStartDictStateEvent ( enAudioState enState )
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "onPlayStartDictStateEvent" );
			// Once playback or listening has started, the start handler swaps itself for the stop
			// handler so only the later end is tracked.
			switch ( enState )
			{
			case enAudioState.DICT_PLAYING	:
			case enAudioState.LISTEN		:
				try
				{
					m_dict.StateEvent -= new StateDelegate ( onPlayStartDictStateEvent );
				}
				catch {}
				try
				{
					m_dict.StateEvent -= new StateDelegate ( onStopDictStateEvent );
				}
				catch {}
			
				try
				{
					m_dict.StateEvent += new StateDelegate ( onStopDictStateEvent );
				}
				catch {}
			
				break;
			}
		}

		private void onStopDictStateEvent ( enAudioState enState )
		{
			Trace.LogEnter ( "FrmDPMDownloadFileList", "onStopDictStateEvent" );
			switch ( enState )
			{
			// On READY or DONE the handler detaches itself and resets both buttons to play, ending
			// the subscription cycle started in startPlayback.
			case enAudioState.READY		:
			case enAudioState.DONE		:
				try
				{
					m_dict.StateEvent -= new StateDelegate ( onStopDictStateEvent );
				}
				catch {}

				setButtonsToPlayEnabled ();
			
				break;
			}
		}
		#endregion    
	}
}
