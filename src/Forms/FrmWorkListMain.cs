/*
 * Runs the main worklist window, which shows a dictation folder tree and an optional device folder
 * tree beside a file grid, with toolbars and a status bar. Choosing a tree node drives the rest:
 * BeforeSelect saves the outgoing grid's column settings and stops watching the outgoing folder.
 * AfterSelect then watches the new folder, refreshes node info and menu state, switches the grid
 * view and updates the caption and status bar. Most state lives in singleton controllers, and the
 * form forwards events to them. Tree events flow only after enableFolderTreeEvents is called.
 * Methods that other threads call re-enter on the UI thread through Invoke or BeginInvoke, and
 * WndProc turns the close box into a hide and can veto session end.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.Classes;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Toolbars;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.API;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.Help;

using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NewUserWizard;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Updater;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// Main worklist form
    /// </summary>
    public class FrmWorkListMain : SpecialMinimizableForm, IBarcodeScan
    {
        #region Delegates

        /// <summary>
        /// Each delegate matches the signature of one method below that re-posts itself onto the
        /// form's thread with Invoke or BeginInvoke when InvokeRequired is true.
        /// </summary>
        private delegate void DelGridRow(Infragistics.Win.UltraWinGrid.UltraGridRow row);
        private delegate void DelIntPtr(IntPtr intPtr);
        private delegate void DelBool(bool value);
        private delegate DialogResult DelModalForm(FrmBase frm);
        private delegate Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs.FrmFileOpDlgBase DelCreateFileOpDlgForm();
        private delegate DialogResult DelMsgBoxNoOwner(string sMessage, string sTitle, MessageBoxButtons buttons, MessageBoxIcon icon);
        private delegate void DelSWUpdatersQueryDownloadUpdate(QueryDownloadUpdateEventArgs e);

        #endregion

        #region Properties

        /// <summary>
        /// Updated from WM_NCACTIVATE in WndProc and read through IsActive. It starts as true, so
        /// the form counts as active before the first activation message arrives.
        /// </summary>
        protected bool m_bActivated = true;

        #endregion

        #region Controls

        /// <summary>
        /// The four status bar panels are not created by the designer. initStatusBar adds them to
        /// SB, and resetStatusBarPanels fills in their text.
        /// </summary>
        protected Infragistics.Win.UltraWinStatusBar.UltraStatusPanel m_sbpDictNumber;
        protected Infragistics.Win.UltraWinStatusBar.UltraStatusPanel m_sbpPriorityDictNumber;
        protected Infragistics.Win.UltraWinStatusBar.UltraStatusPanel m_sbpWindowsUserName;
        protected Infragistics.Win.UltraWinStatusBar.UltraStatusPanel m_sbpRole;
        /// <summary>
        /// Shows the selected physical folder's path over the grid caption label. It is created in
        /// the constructor and rewritten on every refreshFolderNameGridLabel call.
        /// </summary>
        private ToolTip m_ttGridLabelTip = null;

        /// <summary>
        /// Toolbar and menu manager. Controllers outside the form reach it through ToolbarMan.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager TM;
        private System.Windows.Forms.Panel FrmBase_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel panTree;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar SB;
        /// <summary>
        /// Dictation folder tree. It shares its selection, expand and right-click handlers with
        /// treeDeviceFolders.
        /// </summary>
        private Zentevik.GALNENIA.SpeechExec.Worklist.Controls.WorklistTree treeFolders;
        private System.Windows.Forms.Splitter splitTreeGrid;
        private System.Windows.Forms.Panel panGrid;
        private System.Windows.Forms.Label lblFolderNotAvailable;
        private Zentevik.GALNENIA.SpeechExec.Worklist.Controls.FileListGrid griFileList;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel lblDeviceTree;
        /// <summary>
        /// Device folder tree inside pnlDpmDevice. showHideDpmTree shows or hides it together with
        /// splitFolderTrees.
        /// </summary>
        private Zentevik.GALNENIA.SpeechExec.Worklist.Controls.WorklistTree treeDeviceFolders;
        private Infragistics.Win.Misc.UltraLabel lblTreeCaption;
        private Infragistics.Win.Misc.UltraLabel lblDictationFolders;
        private Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecLinkLabel linkDictFolderOptions;
        private Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecLinkLabel linkDpmOptions;
        private System.Windows.Forms.Panel pnlDpmDevice;
        private System.Windows.Forms.Panel pnlDictationFolders;
        private Infragistics.Win.Misc.UltraLabel lblDictationFolderTreeSeparator;
        private Infragistics.Win.Misc.UltraLabel lblDpmDevicesTreeSeparator;
        private System.Windows.Forms.Splitter splitFolderTrees;
        private Infragistics.Win.Misc.UltraLabel lblTreeSplitterBorder;
        private Infragistics.Win.Misc.UltraLabel lblGridCaption;

        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here: InitializeComponent must run first because every later step uses
        /// designer-created controls. initStatusBar must also run before anything that calls
        /// resetStatusBarPanels writes to the panels.
        /// </summary>
        public FrmWorkListMain() {
            Trace.LogEnter("FrmWorkListMain", "FrmWorkListMain");
            //Required for Windows Form Designer support
            InitializeComponent();

            // Setting MinimumSize after InitializeComponent overrides the value loaded from the
            // resources there.
            MinimumSize = new Size(320, 200);
            Icon = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.AppIcons.ResManWLAppIcons.AppIcon;

            initStatusBar();
            initGridLabelToolTip();

            RestoreSizeInFirstPaint = true;

            setAppTitle();

            initFileList();
            // The tray menu is not built once. The wrapper asks for items each time through
            // onTrayIconWrapper_RequestMenuItems, so the items reflect the current window and
            // player state.
            m_trayIconWrapper.RequestMenuItems += new TrayIconRequestMenuItems(onTrayIconWrapper_RequestMenuItems);
            initToolbar();

            // Both trees and the grid are registered with the drag-and-drop controllers, so drops
            // between them are handled outside this form.
            TreeDragDropController.I.attachControl( treeFolders );
            TreeDragDropController.I.attachControl( treeDeviceFolders );
            GridDragDropController.I.attachControl(griFileList);

            // The outbox, virtual and sent-items folder node types are given to the grid drag-drop
            // controller as denied folder types.
            GridDragDropController.I.DeniedFolderTypes = new Type[] { typeof(OutboxFolderNode), typeof(VirtualFolderNode), typeof(SentItemsFolderNode) };
            // The copy-paste controller receives the same three node types, plus five audio file
            // extensions.
            CopyPasteController.I.Initialize(new Type[] { typeof(OutboxFolderNode), typeof(VirtualFolderNode), typeof(SentItemsFolderNode) }, 
                new string[] { ".mp3", ".wav", ".dss", 
                                       ".ds2", ".wma" });

            this.HelpWrapperObject = (HelpWrapper)Help.I;
            HelpID = WLHelpIDs.IDH_SPEECHEXEC_MAIN_WINDOW;
            // This overrides the MinSize loaded from resources. setFolderTreeWidth also clamps
            // requested widths to this value.
            splitTreeGrid.MinSize = 150;            //alway at least 150 pixel

            // The splitter between the two trees takes the device panel's designer visibility, so
            // a hidden device panel leaves no splitter behind. showHideDpmTree keeps the two in
            // step afterwards.
            splitFolderTrees.Visible = pnlDpmDevice.Visible;
        }

        /// <summary>
        /// Child bindings are cleared only on an explicit dispose, not on a finalizer pass.
        /// base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing) {
            Trace.LogEnter("FrmWorkListMain", "Dispose", "{0}", disposing);
            if (disposing) {
                clearChildBindings(this);
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the control hierarchy. The fill panel holds the grid panel, the tree-grid
        /// splitter and the tree panel. The tree panel holds the dictation folder panel, the
        /// splitter between the trees and the device panel. Most layout values are read from the
        /// form's resources rather than written as literals. Docking follows the order in which
        /// controls are added, so changing an Add order moves panels. The two link labels get their
        /// click handlers wired here.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("OPTS_COLUMN_SORT");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("TB_MNU");
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmWorkListMain));
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("TB_BASE");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override _override2 = new Infragistics.Win.UltraWinTree.Override();
            this.TM = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.FrmBase_Fill_Panel = new System.Windows.Forms.Panel();
            this.panGrid = new System.Windows.Forms.Panel();
            this.lblGridCaption = new Infragistics.Win.Misc.UltraLabel();
            this.griFileList = new Zentevik.GALNENIA.SpeechExec.Worklist.Controls.FileListGrid();
            this.lblFolderNotAvailable = new System.Windows.Forms.Label();
            this.splitTreeGrid = new System.Windows.Forms.Splitter();
            this.panTree = new System.Windows.Forms.Panel();
            this.pnlDictationFolders = new System.Windows.Forms.Panel();
            this.lblTreeSplitterBorder = new Infragistics.Win.Misc.UltraLabel();
            this.lblDictationFolderTreeSeparator = new Infragistics.Win.Misc.UltraLabel();
            this.lblTreeCaption = new Infragistics.Win.Misc.UltraLabel();
            this.lblDictationFolders = new Infragistics.Win.Misc.UltraLabel();
            this.linkDictFolderOptions = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecLinkLabel();
            this.treeFolders = new Zentevik.GALNENIA.SpeechExec.Worklist.Controls.WorklistTree();
            this.splitFolderTrees = new System.Windows.Forms.Splitter();
            this.pnlDpmDevice = new System.Windows.Forms.Panel();
            this.lblDpmDevicesTreeSeparator = new Infragistics.Win.Misc.UltraLabel();
            this.lblDeviceTree = new Infragistics.Win.Misc.UltraLabel();
            this.treeDeviceFolders = new Zentevik.GALNENIA.SpeechExec.Worklist.Controls.WorklistTree();
            this.linkDpmOptions = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecLinkLabel();
            this._FrmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FrmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FrmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FrmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.SB = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            ((System.ComponentModel.ISupportInitialize)(this.TM)).BeginInit();
            this.FrmBase_Fill_Panel.SuspendLayout();
            this.panGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.griFileList)).BeginInit();
            this.panTree.SuspendLayout();
            this.pnlDictationFolders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeFolders)).BeginInit();
            this.pnlDpmDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeDeviceFolders)).BeginInit();
            this.SuspendLayout();
            // 
            // TM
            // 
            this.TM.AlwaysShowFullMenus = true;
            this.TM.DockWithinContainer = this;
            optionSet1.AllowAllUp = false;
            this.TM.OptionSets.Add(optionSet1);
            this.TM.ShowFullMenusDelay = 500;
            this.TM.ShowQuickCustomizeButton = false;
            this.TM.Style = (Infragistics.Win.UltraWinToolbars.ToolbarStyle)2;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.GrabHandleStyle = (Infragistics.Win.UltraWinToolbars.GrabHandleStyle)4;
            ultraToolbar1.Settings.ToolDisplayStyle = (Infragistics.Win.UltraWinToolbars.ToolDisplayStyle)1;
            ultraToolbar1.ShowInToolbarList = false;
            ultraToolbar1.Text = resources.GetString("ultraToolbar1.Text");
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 1;
            ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar2.Settings.GrabHandleStyle = (Infragistics.Win.UltraWinToolbars.GrabHandleStyle)4;
            ultraToolbar2.Settings.ToolDisplayStyle = (Infragistics.Win.UltraWinToolbars.ToolDisplayStyle)5;
            ultraToolbar2.ShowInToolbarList = false;
            ultraToolbar2.Text = resources.GetString("ultraToolbar2.Text");
            this.TM.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
                ultraToolbar1,
                ultraToolbar2});
            this.TM.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.TM.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.True;
            this.TM.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.True;
            this.TM.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.True;
            this.TM.ToolbarSettings.CaptionPlacement = (Infragistics.Win.TextPlacement)2;
            this.TM.ToolbarSettings.ToolDisplayStyle = (Infragistics.Win.UltraWinToolbars.ToolDisplayStyle)4;
            this.TM.UseLargeImagesOnToolbar = true;
            // 
            // FrmBase_Fill_Panel
            // 
            this.FrmBase_Fill_Panel.AccessibleDescription = resources.GetString("FrmBase_Fill_Panel.AccessibleDescription");
            this.FrmBase_Fill_Panel.AccessibleName = resources.GetString("FrmBase_Fill_Panel.AccessibleName");
            this.FrmBase_Fill_Panel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("FrmBase_Fill_Panel.Anchor")));
            this.FrmBase_Fill_Panel.AutoScroll = ((bool)(resources.GetObject("FrmBase_Fill_Panel.AutoScroll")));
            this.FrmBase_Fill_Panel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("FrmBase_Fill_Panel.AutoScrollMargin")));
            this.FrmBase_Fill_Panel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("FrmBase_Fill_Panel.AutoScrollMinSize")));
            this.FrmBase_Fill_Panel.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.FrmBase_Fill_Panel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("FrmBase_Fill_Panel.BackgroundImage")));
            this.FrmBase_Fill_Panel.Controls.Add(this.panGrid);
            this.FrmBase_Fill_Panel.Controls.Add(this.splitTreeGrid);
            this.FrmBase_Fill_Panel.Controls.Add(this.panTree);
            this.FrmBase_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.FrmBase_Fill_Panel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("FrmBase_Fill_Panel.Dock")));
            this.FrmBase_Fill_Panel.DockPadding.Bottom = 3;
            this.FrmBase_Fill_Panel.DockPadding.Left = 3;
            this.FrmBase_Fill_Panel.DockPadding.Right = 3;
            this.FrmBase_Fill_Panel.DockPadding.Top = 1;
            this.FrmBase_Fill_Panel.Enabled = ((bool)(resources.GetObject("FrmBase_Fill_Panel.Enabled")));
            this.FrmBase_Fill_Panel.Font = ((System.Drawing.Font)(resources.GetObject("FrmBase_Fill_Panel.Font")));
            this.FrmBase_Fill_Panel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("FrmBase_Fill_Panel.ImeMode")));
            this.FrmBase_Fill_Panel.Location = ((System.Drawing.Point)(resources.GetObject("FrmBase_Fill_Panel.Location")));
            this.FrmBase_Fill_Panel.Name = "FrmBase_Fill_Panel";
            this.FrmBase_Fill_Panel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("FrmBase_Fill_Panel.RightToLeft")));
            this.FrmBase_Fill_Panel.Size = ((System.Drawing.Size)(resources.GetObject("FrmBase_Fill_Panel.Size")));
            this.FrmBase_Fill_Panel.TabIndex = ((int)(resources.GetObject("FrmBase_Fill_Panel.TabIndex")));
            this.FrmBase_Fill_Panel.Text = resources.GetString("FrmBase_Fill_Panel.Text");
            this.FrmBase_Fill_Panel.Visible = ((bool)(resources.GetObject("FrmBase_Fill_Panel.Visible")));
            // 
            // panGrid
            // 
            this.panGrid.AccessibleDescription = resources.GetString("panGrid.AccessibleDescription");
            this.panGrid.AccessibleName = resources.GetString("panGrid.AccessibleName");
            this.panGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panGrid.Anchor")));
            this.panGrid.AutoScroll = ((bool)(resources.GetObject("panGrid.AutoScroll")));
            this.panGrid.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panGrid.AutoScrollMargin")));
            this.panGrid.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panGrid.AutoScrollMinSize")));
            this.panGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panGrid.BackgroundImage")));
            this.panGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panGrid.Controls.Add(this.lblGridCaption);
            this.panGrid.Controls.Add(this.griFileList);
            this.panGrid.Controls.Add(this.lblFolderNotAvailable);
            this.panGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panGrid.Dock")));
            this.panGrid.Enabled = ((bool)(resources.GetObject("panGrid.Enabled")));
            this.panGrid.Font = ((System.Drawing.Font)(resources.GetObject("panGrid.Font")));
            this.panGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panGrid.ImeMode")));
            this.panGrid.Location = ((System.Drawing.Point)(resources.GetObject("panGrid.Location")));
            this.panGrid.Name = "panGrid";
            this.panGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panGrid.RightToLeft")));
            this.panGrid.Size = ((System.Drawing.Size)(resources.GetObject("panGrid.Size")));
            this.panGrid.TabIndex = ((int)(resources.GetObject("panGrid.TabIndex")));
            this.panGrid.Text = resources.GetString("panGrid.Text");
            this.panGrid.Visible = ((bool)(resources.GetObject("panGrid.Visible")));
            // 
            // lblGridCaption
            // 
            this.lblGridCaption.AccessibleDescription = resources.GetString("lblGridCaption.AccessibleDescription");
            this.lblGridCaption.AccessibleName = resources.GetString("lblGridCaption.AccessibleName");
            this.lblGridCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblGridCaption.Anchor")));
            appearance1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            appearance1.BackColor2 = System.Drawing.SystemColors.ActiveCaption;
            appearance1.BackGradientStyle = (Infragistics.Win.GradientStyle)2;
            appearance1.ForeColor = System.Drawing.Color.WhiteSmoke;
            appearance1.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblGridCaption.Appearance = appearance1;
            this.lblGridCaption.AutoSize = ((bool)(resources.GetObject("lblGridCaption.AutoSize")));
            this.lblGridCaption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lblGridCaption.BackgroundImage")));
            this.lblGridCaption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblGridCaption.Dock")));
            this.lblGridCaption.Enabled = ((bool)(resources.GetObject("lblGridCaption.Enabled")));
            this.lblGridCaption.Font = ((System.Drawing.Font)(resources.GetObject("lblGridCaption.Font")));
            this.lblGridCaption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblGridCaption.ImeMode")));
            this.lblGridCaption.Location = ((System.Drawing.Point)(resources.GetObject("lblGridCaption.Location")));
            this.lblGridCaption.Name = "lblGridCaption";
            this.lblGridCaption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblGridCaption.RightToLeft")));
            this.lblGridCaption.Size = ((System.Drawing.Size)(resources.GetObject("lblGridCaption.Size")));
            this.lblGridCaption.TabIndex = ((int)(resources.GetObject("lblGridCaption.TabIndex")));
            this.lblGridCaption.Text = resources.GetString("lblGridCaption.Text");
            this.lblGridCaption.Visible = ((bool)(resources.GetObject("lblGridCaption.Visible")));
            // 
            // griFileList
            // 
            this.griFileList.AccessibleDescription = resources.GetString("griFileList.AccessibleDescription");
            this.griFileList.AccessibleName = resources.GetString("griFileList.AccessibleName");
            this.griFileList.AllowDrop = true;
            this.griFileList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("griFileList.Anchor")));
            this.griFileList.AutoApplySorting = true;
            this.griFileList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("griFileList.BackgroundImage")));
            this.griFileList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.BorderAlpha = (Infragistics.Win.Alpha)3;
            this.griFileList.DisplayLayout.Override.CellAppearance = appearance2;
            this.griFileList.DisplayLayout.Override.GroupByRowDescriptionMask = resources.GetString("resource.GroupByRowDescriptionMask");
            this.griFileList.DisplayLayout.Override.NullText = resources.GetString("resource.NullText");
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.griFileList.DisplayLayout.Override.RowAppearance = appearance3;
            this.griFileList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.griFileList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("griFileList.Dock")));
            this.griFileList.Enabled = ((bool)(resources.GetObject("griFileList.Enabled")));
            this.griFileList.Font = ((System.Drawing.Font)(resources.GetObject("griFileList.Font")));
            this.griFileList.GridLinesVisible = false;
            this.griFileList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("griFileList.ImeMode")));
            this.griFileList.Location = ((System.Drawing.Point)(resources.GetObject("griFileList.Location")));
            this.griFileList.Name = "griFileList";
            this.griFileList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("griFileList.RightToLeft")));
            this.griFileList.Size = ((System.Drawing.Size)(resources.GetObject("griFileList.Size")));
            this.griFileList.TabIndex = ((int)(resources.GetObject("griFileList.TabIndex")));
            this.griFileList.Text = resources.GetString("griFileList.Text");
            this.griFileList.Visible = ((bool)(resources.GetObject("griFileList.Visible")));
            // 
            // lblFolderNotAvailable
            // 
            this.lblFolderNotAvailable.AccessibleDescription = resources.GetString("lblFolderNotAvailable.AccessibleDescription");
            this.lblFolderNotAvailable.AccessibleName = resources.GetString("lblFolderNotAvailable.AccessibleName");
            this.lblFolderNotAvailable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFolderNotAvailable.Anchor")));
            this.lblFolderNotAvailable.AutoSize = ((bool)(resources.GetObject("lblFolderNotAvailable.AutoSize")));
            this.lblFolderNotAvailable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFolderNotAvailable.Dock")));
            this.lblFolderNotAvailable.Enabled = ((bool)(resources.GetObject("lblFolderNotAvailable.Enabled")));
            this.lblFolderNotAvailable.Font = ((System.Drawing.Font)(resources.GetObject("lblFolderNotAvailable.Font")));
            this.lblFolderNotAvailable.Image = ((System.Drawing.Image)(resources.GetObject("lblFolderNotAvailable.Image")));
            this.lblFolderNotAvailable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFolderNotAvailable.ImageAlign")));
            this.lblFolderNotAvailable.ImageIndex = ((int)(resources.GetObject("lblFolderNotAvailable.ImageIndex")));
            this.lblFolderNotAvailable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFolderNotAvailable.ImeMode")));
            this.lblFolderNotAvailable.Location = ((System.Drawing.Point)(resources.GetObject("lblFolderNotAvailable.Location")));
            this.lblFolderNotAvailable.Name = "lblFolderNotAvailable";
            this.lblFolderNotAvailable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFolderNotAvailable.RightToLeft")));
            this.lblFolderNotAvailable.Size = ((System.Drawing.Size)(resources.GetObject("lblFolderNotAvailable.Size")));
            this.lblFolderNotAvailable.TabIndex = ((int)(resources.GetObject("lblFolderNotAvailable.TabIndex")));
            this.lblFolderNotAvailable.Text = resources.GetString("lblFolderNotAvailable.Text");
            this.lblFolderNotAvailable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFolderNotAvailable.TextAlign")));
            this.lblFolderNotAvailable.Visible = ((bool)(resources.GetObject("lblFolderNotAvailable.Visible")));
            // 
            // splitTreeGrid
            // 
            this.splitTreeGrid.AccessibleDescription = resources.GetString("splitTreeGrid.AccessibleDescription");
            this.splitTreeGrid.AccessibleName = resources.GetString("splitTreeGrid.AccessibleName");
            this.splitTreeGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitTreeGrid.Anchor")));
            this.splitTreeGrid.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.splitTreeGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitTreeGrid.BackgroundImage")));
            this.splitTreeGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitTreeGrid.Dock")));
            this.splitTreeGrid.Enabled = ((bool)(resources.GetObject("splitTreeGrid.Enabled")));
            this.splitTreeGrid.Font = ((System.Drawing.Font)(resources.GetObject("splitTreeGrid.Font")));
            this.splitTreeGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitTreeGrid.ImeMode")));
            this.splitTreeGrid.Location = ((System.Drawing.Point)(resources.GetObject("splitTreeGrid.Location")));
            this.splitTreeGrid.MinExtra = ((int)(resources.GetObject("splitTreeGrid.MinExtra")));
            this.splitTreeGrid.MinSize = ((int)(resources.GetObject("splitTreeGrid.MinSize")));
            this.splitTreeGrid.Name = "splitTreeGrid";
            this.splitTreeGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitTreeGrid.RightToLeft")));
            this.splitTreeGrid.Size = ((System.Drawing.Size)(resources.GetObject("splitTreeGrid.Size")));
            this.splitTreeGrid.TabIndex = ((int)(resources.GetObject("splitTreeGrid.TabIndex")));
            this.splitTreeGrid.TabStop = false;
            this.splitTreeGrid.Visible = ((bool)(resources.GetObject("splitTreeGrid.Visible")));
            // 
            // panTree
            // 
            this.panTree.AccessibleDescription = resources.GetString("panTree.AccessibleDescription");
            this.panTree.AccessibleName = resources.GetString("panTree.AccessibleName");
            this.panTree.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panTree.Anchor")));
            this.panTree.AutoScroll = ((bool)(resources.GetObject("panTree.AutoScroll")));
            this.panTree.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panTree.AutoScrollMargin")));
            this.panTree.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panTree.AutoScrollMinSize")));
            this.panTree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panTree.BackgroundImage")));
            this.panTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panTree.Controls.Add(this.pnlDictationFolders);
            this.panTree.Controls.Add(this.splitFolderTrees);
            this.panTree.Controls.Add(this.pnlDpmDevice);
            this.panTree.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panTree.Dock")));
            this.panTree.Enabled = ((bool)(resources.GetObject("panTree.Enabled")));
            this.panTree.Font = ((System.Drawing.Font)(resources.GetObject("panTree.Font")));
            this.panTree.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panTree.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panTree.ImeMode")));
            this.panTree.Location = ((System.Drawing.Point)(resources.GetObject("panTree.Location")));
            this.panTree.Name = "panTree";
            this.panTree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panTree.RightToLeft")));
            this.panTree.Size = ((System.Drawing.Size)(resources.GetObject("panTree.Size")));
            this.panTree.TabIndex = ((int)(resources.GetObject("panTree.TabIndex")));
            this.panTree.Text = resources.GetString("panTree.Text");
            this.panTree.Visible = ((bool)(resources.GetObject("panTree.Visible")));
            // 
            // pnlDictationFolders
            // 
            this.pnlDictationFolders.AccessibleDescription = resources.GetString("pnlDictationFolders.AccessibleDescription");
            this.pnlDictationFolders.AccessibleName = resources.GetString("pnlDictationFolders.AccessibleName");
            this.pnlDictationFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlDictationFolders.Anchor")));
            this.pnlDictationFolders.AutoScroll = ((bool)(resources.GetObject("pnlDictationFolders.AutoScroll")));
            this.pnlDictationFolders.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlDictationFolders.AutoScrollMargin")));
            this.pnlDictationFolders.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlDictationFolders.AutoScrollMinSize")));
            this.pnlDictationFolders.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDictationFolders.BackgroundImage")));
            this.pnlDictationFolders.Controls.Add(this.lblTreeSplitterBorder);
            this.pnlDictationFolders.Controls.Add(this.lblDictationFolderTreeSeparator);
            this.pnlDictationFolders.Controls.Add(this.lblTreeCaption);
            this.pnlDictationFolders.Controls.Add(this.lblDictationFolders);
            this.pnlDictationFolders.Controls.Add(this.linkDictFolderOptions);
            this.pnlDictationFolders.Controls.Add(this.treeFolders);
            this.pnlDictationFolders.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlDictationFolders.Dock")));
            this.pnlDictationFolders.Enabled = ((bool)(resources.GetObject("pnlDictationFolders.Enabled")));
            this.pnlDictationFolders.Font = ((System.Drawing.Font)(resources.GetObject("pnlDictationFolders.Font")));
            this.pnlDictationFolders.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlDictationFolders.ImeMode")));
            this.pnlDictationFolders.Location = ((System.Drawing.Point)(resources.GetObject("pnlDictationFolders.Location")));
            this.pnlDictationFolders.Name = "pnlDictationFolders";
            this.pnlDictationFolders.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlDictationFolders.RightToLeft")));
            this.pnlDictationFolders.Size = ((System.Drawing.Size)(resources.GetObject("pnlDictationFolders.Size")));
            this.pnlDictationFolders.TabIndex = ((int)(resources.GetObject("pnlDictationFolders.TabIndex")));
            this.pnlDictationFolders.Text = resources.GetString("pnlDictationFolders.Text");
            this.pnlDictationFolders.Visible = ((bool)(resources.GetObject("pnlDictationFolders.Visible")));
            // 
            // lblTreeSplitterBorder
            // 
            this.lblTreeSplitterBorder.AccessibleDescription = resources.GetString("lblTreeSplitterBorder.AccessibleDescription");
            this.lblTreeSplitterBorder.AccessibleName = resources.GetString("lblTreeSplitterBorder.AccessibleName");
            this.lblTreeSplitterBorder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTreeSplitterBorder.Anchor")));
            appearance4.BorderColor = System.Drawing.SystemColors.Highlight;
            this.lblTreeSplitterBorder.Appearance = appearance4;
            this.lblTreeSplitterBorder.AutoSize = ((bool)(resources.GetObject("lblTreeSplitterBorder.AutoSize")));
            this.lblTreeSplitterBorder.BackColor = System.Drawing.SystemColors.Window;
            this.lblTreeSplitterBorder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lblTreeSplitterBorder.BackgroundImage")));
            this.lblTreeSplitterBorder.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.lblTreeSplitterBorder.BorderStyleOuter = (Infragistics.Win.UIElementBorderStyle)4;
            this.lblTreeSplitterBorder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTreeSplitterBorder.Dock")));
            this.lblTreeSplitterBorder.Enabled = ((bool)(resources.GetObject("lblTreeSplitterBorder.Enabled")));
            this.lblTreeSplitterBorder.Font = ((System.Drawing.Font)(resources.GetObject("lblTreeSplitterBorder.Font")));
            this.lblTreeSplitterBorder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTreeSplitterBorder.ImeMode")));
            this.lblTreeSplitterBorder.Location = ((System.Drawing.Point)(resources.GetObject("lblTreeSplitterBorder.Location")));
            this.lblTreeSplitterBorder.Name = "lblTreeSplitterBorder";
            this.lblTreeSplitterBorder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTreeSplitterBorder.RightToLeft")));
            this.lblTreeSplitterBorder.Size = ((System.Drawing.Size)(resources.GetObject("lblTreeSplitterBorder.Size")));
            this.lblTreeSplitterBorder.TabIndex = ((int)(resources.GetObject("lblTreeSplitterBorder.TabIndex")));
            this.lblTreeSplitterBorder.Text = resources.GetString("lblTreeSplitterBorder.Text");
            this.lblTreeSplitterBorder.Visible = ((bool)(resources.GetObject("lblTreeSplitterBorder.Visible")));
            // 
            // lblDictationFolderTreeSeparator
            // 
            this.lblDictationFolderTreeSeparator.AccessibleDescription = resources.GetString("lblDictationFolderTreeSeparator.AccessibleDescription");
            this.lblDictationFolderTreeSeparator.AccessibleName = resources.GetString("lblDictationFolderTreeSeparator.AccessibleName");
            this.lblDictationFolderTreeSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDictationFolderTreeSeparator.Anchor")));
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this.lblDictationFolderTreeSeparator.Appearance = appearance5;
            this.lblDictationFolderTreeSeparator.AutoSize = ((bool)(resources.GetObject("lblDictationFolderTreeSeparator.AutoSize")));
            this.lblDictationFolderTreeSeparator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lblDictationFolderTreeSeparator.BackgroundImage")));
            this.lblDictationFolderTreeSeparator.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDictationFolderTreeSeparator.Dock")));
            this.lblDictationFolderTreeSeparator.Enabled = ((bool)(resources.GetObject("lblDictationFolderTreeSeparator.Enabled")));
            this.lblDictationFolderTreeSeparator.Font = ((System.Drawing.Font)(resources.GetObject("lblDictationFolderTreeSeparator.Font")));
            this.lblDictationFolderTreeSeparator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDictationFolderTreeSeparator.ImeMode")));
            this.lblDictationFolderTreeSeparator.Location = ((System.Drawing.Point)(resources.GetObject("lblDictationFolderTreeSeparator.Location")));
            this.lblDictationFolderTreeSeparator.Name = "lblDictationFolderTreeSeparator";
            this.lblDictationFolderTreeSeparator.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDictationFolderTreeSeparator.RightToLeft")));
            this.lblDictationFolderTreeSeparator.Size = ((System.Drawing.Size)(resources.GetObject("lblDictationFolderTreeSeparator.Size")));
            this.lblDictationFolderTreeSeparator.TabIndex = ((int)(resources.GetObject("lblDictationFolderTreeSeparator.TabIndex")));
            this.lblDictationFolderTreeSeparator.Text = resources.GetString("lblDictationFolderTreeSeparator.Text");
            this.lblDictationFolderTreeSeparator.Visible = ((bool)(resources.GetObject("lblDictationFolderTreeSeparator.Visible")));
            // 
            // lblTreeCaption
            // 
            this.lblTreeCaption.AccessibleDescription = resources.GetString("lblTreeCaption.AccessibleDescription");
            this.lblTreeCaption.AccessibleName = resources.GetString("lblTreeCaption.AccessibleName");
            this.lblTreeCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTreeCaption.Anchor")));
            appearance6.BackColor = System.Drawing.SystemColors.InactiveCaption;
            appearance6.BackColor2 = System.Drawing.SystemColors.ActiveCaption;
            appearance6.BackGradientStyle = (Infragistics.Win.GradientStyle)2;
            appearance6.ForeColor = System.Drawing.Color.WhiteSmoke;
            appearance6.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance6.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblTreeCaption.Appearance = appearance6;
            this.lblTreeCaption.AutoSize = ((bool)(resources.GetObject("lblTreeCaption.AutoSize")));
            this.lblTreeCaption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lblTreeCaption.BackgroundImage")));
            this.lblTreeCaption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTreeCaption.Dock")));
            this.lblTreeCaption.Enabled = ((bool)(resources.GetObject("lblTreeCaption.Enabled")));
            this.lblTreeCaption.Font = ((System.Drawing.Font)(resources.GetObject("lblTreeCaption.Font")));
            this.lblTreeCaption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTreeCaption.ImeMode")));
            this.lblTreeCaption.Location = ((System.Drawing.Point)(resources.GetObject("lblTreeCaption.Location")));
            this.lblTreeCaption.Name = "lblTreeCaption";
            this.lblTreeCaption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTreeCaption.RightToLeft")));
            this.lblTreeCaption.Size = ((System.Drawing.Size)(resources.GetObject("lblTreeCaption.Size")));
            this.lblTreeCaption.TabIndex = ((int)(resources.GetObject("lblTreeCaption.TabIndex")));
            this.lblTreeCaption.Text = resources.GetString("lblTreeCaption.Text");
            this.lblTreeCaption.Visible = ((bool)(resources.GetObject("lblTreeCaption.Visible")));
            // 
            // lblDictationFolders
            // 
            this.lblDictationFolders.AccessibleDescription = resources.GetString("lblDictationFolders.AccessibleDescription");
            this.lblDictationFolders.AccessibleName = resources.GetString("lblDictationFolders.AccessibleName");
            this.lblDictationFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDictationFolders.Anchor")));
            appearance7.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            appearance7.BackColor2 = System.Drawing.SystemColors.InactiveCaption;
            appearance7.BackGradientStyle = (Infragistics.Win.GradientStyle)2;
            appearance7.BorderColor = System.Drawing.SystemColors.Highlight;
            appearance7.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblDictationFolders.Appearance = appearance7;
            this.lblDictationFolders.AutoSize = ((bool)(resources.GetObject("lblDictationFolders.AutoSize")));
            this.lblDictationFolders.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lblDictationFolders.BackgroundImage")));
            this.lblDictationFolders.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.lblDictationFolders.BorderStyleOuter = (Infragistics.Win.UIElementBorderStyle)4;
            this.lblDictationFolders.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDictationFolders.Dock")));
            this.lblDictationFolders.Enabled = ((bool)(resources.GetObject("lblDictationFolders.Enabled")));
            this.lblDictationFolders.Font = ((System.Drawing.Font)(resources.GetObject("lblDictationFolders.Font")));
            this.lblDictationFolders.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDictationFolders.ImeMode")));
            this.lblDictationFolders.Location = ((System.Drawing.Point)(resources.GetObject("lblDictationFolders.Location")));
            this.lblDictationFolders.Name = "lblDictationFolders";
            this.lblDictationFolders.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDictationFolders.RightToLeft")));
            this.lblDictationFolders.Size = ((System.Drawing.Size)(resources.GetObject("lblDictationFolders.Size")));
            this.lblDictationFolders.TabIndex = ((int)(resources.GetObject("lblDictationFolders.TabIndex")));
            this.lblDictationFolders.Text = resources.GetString("lblDictationFolders.Text");
            this.lblDictationFolders.Visible = ((bool)(resources.GetObject("lblDictationFolders.Visible")));
            // 
            // linkDictFolderOptions
            // 
            this.linkDictFolderOptions.AccessibleDescription = resources.GetString("linkDictFolderOptions.AccessibleDescription");
            this.linkDictFolderOptions.AccessibleName = resources.GetString("linkDictFolderOptions.AccessibleName");
            this.linkDictFolderOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkDictFolderOptions.Anchor")));
            this.linkDictFolderOptions.AutoSize = ((bool)(resources.GetObject("linkDictFolderOptions.AutoSize")));
            this.linkDictFolderOptions.BackColor = System.Drawing.SystemColors.Window;
            this.linkDictFolderOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkDictFolderOptions.Dock")));
            this.linkDictFolderOptions.Enabled = ((bool)(resources.GetObject("linkDictFolderOptions.Enabled")));
            this.linkDictFolderOptions.Font = ((System.Drawing.Font)(resources.GetObject("linkDictFolderOptions.Font")));
            this.linkDictFolderOptions.Image = ((System.Drawing.Image)(resources.GetObject("linkDictFolderOptions.Image")));
            this.linkDictFolderOptions.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkDictFolderOptions.ImageAlign")));
            this.linkDictFolderOptions.ImageIndex = ((int)(resources.GetObject("linkDictFolderOptions.ImageIndex")));
            this.linkDictFolderOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkDictFolderOptions.ImeMode")));
            this.linkDictFolderOptions.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkDictFolderOptions.LinkArea")));
            this.linkDictFolderOptions.LinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.linkDictFolderOptions.Location = ((System.Drawing.Point)(resources.GetObject("linkDictFolderOptions.Location")));
            this.linkDictFolderOptions.Name = "linkDictFolderOptions";
            this.linkDictFolderOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkDictFolderOptions.RightToLeft")));
            this.linkDictFolderOptions.Size = ((System.Drawing.Size)(resources.GetObject("linkDictFolderOptions.Size")));
            this.linkDictFolderOptions.TabIndex = ((int)(resources.GetObject("linkDictFolderOptions.TabIndex")));
            this.linkDictFolderOptions.TabStop = true;
            this.linkDictFolderOptions.Text = resources.GetString("linkDictFolderOptions.Text");
            this.linkDictFolderOptions.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkDictFolderOptions.TextAlign")));
            this.linkDictFolderOptions.Visible = ((bool)(resources.GetObject("linkDictFolderOptions.Visible")));
            this.linkDictFolderOptions.VisitedLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.linkDictFolderOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDictFolderOptions_LinkClicked);
            // 
            // treeFolders
            // 
            this.treeFolders.AccessibleDescription = resources.GetString("treeFolders.AccessibleDescription");
            this.treeFolders.AccessibleName = resources.GetString("treeFolders.AccessibleName");
            this.treeFolders.ActivateNodeOnRightClick = true;
            this.treeFolders.AllowDrop = true;
            this.treeFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("treeFolders.Anchor")));
            this.treeFolders.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.treeFolders.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("treeFolders.Dock")));
            this.treeFolders.Enabled = ((bool)(resources.GetObject("treeFolders.Enabled")));
            this.treeFolders.Font = ((System.Drawing.Font)(resources.GetObject("treeFolders.Font")));
            this.treeFolders.HideSelection = false;
            this.treeFolders.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("treeFolders.ImeMode")));
            this.treeFolders.Location = ((System.Drawing.Point)(resources.GetObject("treeFolders.Location")));
            this.treeFolders.Name = "treeFolders";
            _override1.SelectionType = (Infragistics.Win.UltraWinTree.SelectType)1;
            this.treeFolders.Override = _override1;
            this.treeFolders.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeFolders.RightToLeft")));
            this.treeFolders.Size = ((System.Drawing.Size)(resources.GetObject("treeFolders.Size")));
            this.treeFolders.TabIndex = ((int)(resources.GetObject("treeFolders.TabIndex")));
            this.treeFolders.Visible = ((bool)(resources.GetObject("treeFolders.Visible")));
            // 
            // splitFolderTrees
            // 
            this.splitFolderTrees.AccessibleDescription = resources.GetString("splitFolderTrees.AccessibleDescription");
            this.splitFolderTrees.AccessibleName = resources.GetString("splitFolderTrees.AccessibleName");
            this.splitFolderTrees.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitFolderTrees.Anchor")));
            this.splitFolderTrees.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitFolderTrees.BackgroundImage")));
            this.splitFolderTrees.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitFolderTrees.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitFolderTrees.Dock")));
            this.splitFolderTrees.Enabled = ((bool)(resources.GetObject("splitFolderTrees.Enabled")));
            this.splitFolderTrees.Font = ((System.Drawing.Font)(resources.GetObject("splitFolderTrees.Font")));
            this.splitFolderTrees.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitFolderTrees.ImeMode")));
            this.splitFolderTrees.Location = ((System.Drawing.Point)(resources.GetObject("splitFolderTrees.Location")));
            this.splitFolderTrees.MinExtra = ((int)(resources.GetObject("splitFolderTrees.MinExtra")));
            this.splitFolderTrees.MinSize = ((int)(resources.GetObject("splitFolderTrees.MinSize")));
            this.splitFolderTrees.Name = "splitFolderTrees";
            this.splitFolderTrees.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitFolderTrees.RightToLeft")));
            this.splitFolderTrees.Size = ((System.Drawing.Size)(resources.GetObject("splitFolderTrees.Size")));
            this.splitFolderTrees.TabIndex = ((int)(resources.GetObject("splitFolderTrees.TabIndex")));
            this.splitFolderTrees.TabStop = false;
            this.splitFolderTrees.Visible = ((bool)(resources.GetObject("splitFolderTrees.Visible")));
            // 
            // pnlDpmDevice
            // 
            this.pnlDpmDevice.AccessibleDescription = resources.GetString("pnlDpmDevice.AccessibleDescription");
            this.pnlDpmDevice.AccessibleName = resources.GetString("pnlDpmDevice.AccessibleName");
            this.pnlDpmDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlDpmDevice.Anchor")));
            this.pnlDpmDevice.AutoScroll = ((bool)(resources.GetObject("pnlDpmDevice.AutoScroll")));
            this.pnlDpmDevice.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlDpmDevice.AutoScrollMargin")));
            this.pnlDpmDevice.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlDpmDevice.AutoScrollMinSize")));
            this.pnlDpmDevice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDpmDevice.BackgroundImage")));
            this.pnlDpmDevice.Controls.Add(this.lblDpmDevicesTreeSeparator);
            this.pnlDpmDevice.Controls.Add(this.lblDeviceTree);
            this.pnlDpmDevice.Controls.Add(this.treeDeviceFolders);
            this.pnlDpmDevice.Controls.Add(this.linkDpmOptions);
            this.pnlDpmDevice.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlDpmDevice.Dock")));
            this.pnlDpmDevice.Enabled = ((bool)(resources.GetObject("pnlDpmDevice.Enabled")));
            this.pnlDpmDevice.Font = ((System.Drawing.Font)(resources.GetObject("pnlDpmDevice.Font")));
            this.pnlDpmDevice.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlDpmDevice.ImeMode")));
            this.pnlDpmDevice.Location = ((System.Drawing.Point)(resources.GetObject("pnlDpmDevice.Location")));
            this.pnlDpmDevice.Name = "pnlDpmDevice";
            this.pnlDpmDevice.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlDpmDevice.RightToLeft")));
            this.pnlDpmDevice.Size = ((System.Drawing.Size)(resources.GetObject("pnlDpmDevice.Size")));
            this.pnlDpmDevice.TabIndex = ((int)(resources.GetObject("pnlDpmDevice.TabIndex")));
            this.pnlDpmDevice.Text = resources.GetString("pnlDpmDevice.Text");
            this.pnlDpmDevice.Visible = ((bool)(resources.GetObject("pnlDpmDevice.Visible")));
            // 
            // lblDpmDevicesTreeSeparator
            // 
            this.lblDpmDevicesTreeSeparator.AccessibleDescription = resources.GetString("lblDpmDevicesTreeSeparator.AccessibleDescription");
            this.lblDpmDevicesTreeSeparator.AccessibleName = resources.GetString("lblDpmDevicesTreeSeparator.AccessibleName");
            this.lblDpmDevicesTreeSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDpmDevicesTreeSeparator.Anchor")));
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.lblDpmDevicesTreeSeparator.Appearance = appearance8;
            this.lblDpmDevicesTreeSeparator.AutoSize = ((bool)(resources.GetObject("lblDpmDevicesTreeSeparator.AutoSize")));
            this.lblDpmDevicesTreeSeparator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lblDpmDevicesTreeSeparator.BackgroundImage")));
            this.lblDpmDevicesTreeSeparator.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDpmDevicesTreeSeparator.Dock")));
            this.lblDpmDevicesTreeSeparator.Enabled = ((bool)(resources.GetObject("lblDpmDevicesTreeSeparator.Enabled")));
            this.lblDpmDevicesTreeSeparator.Font = ((System.Drawing.Font)(resources.GetObject("lblDpmDevicesTreeSeparator.Font")));
            this.lblDpmDevicesTreeSeparator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDpmDevicesTreeSeparator.ImeMode")));
            this.lblDpmDevicesTreeSeparator.Location = ((System.Drawing.Point)(resources.GetObject("lblDpmDevicesTreeSeparator.Location")));
            this.lblDpmDevicesTreeSeparator.Name = "lblDpmDevicesTreeSeparator";
            this.lblDpmDevicesTreeSeparator.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDpmDevicesTreeSeparator.RightToLeft")));
            this.lblDpmDevicesTreeSeparator.Size = ((System.Drawing.Size)(resources.GetObject("lblDpmDevicesTreeSeparator.Size")));
            this.lblDpmDevicesTreeSeparator.TabIndex = ((int)(resources.GetObject("lblDpmDevicesTreeSeparator.TabIndex")));
            this.lblDpmDevicesTreeSeparator.Text = resources.GetString("lblDpmDevicesTreeSeparator.Text");
            this.lblDpmDevicesTreeSeparator.Visible = ((bool)(resources.GetObject("lblDpmDevicesTreeSeparator.Visible")));
            // 
            // lblDeviceTree
            // 
            this.lblDeviceTree.AccessibleDescription = resources.GetString("lblDeviceTree.AccessibleDescription");
            this.lblDeviceTree.AccessibleName = resources.GetString("lblDeviceTree.AccessibleName");
            this.lblDeviceTree.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDeviceTree.Anchor")));
            appearance9.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            appearance9.BackColor2 = System.Drawing.SystemColors.InactiveCaption;
            appearance9.BackGradientStyle = (Infragistics.Win.GradientStyle)2;
            appearance9.BorderColor = System.Drawing.SystemColors.Highlight;
            appearance9.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblDeviceTree.Appearance = appearance9;
            this.lblDeviceTree.AutoSize = ((bool)(resources.GetObject("lblDeviceTree.AutoSize")));
            this.lblDeviceTree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lblDeviceTree.BackgroundImage")));
            this.lblDeviceTree.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.lblDeviceTree.BorderStyleOuter = (Infragistics.Win.UIElementBorderStyle)4;
            this.lblDeviceTree.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDeviceTree.Dock")));
            this.lblDeviceTree.Enabled = ((bool)(resources.GetObject("lblDeviceTree.Enabled")));
            this.lblDeviceTree.Font = ((System.Drawing.Font)(resources.GetObject("lblDeviceTree.Font")));
            this.lblDeviceTree.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDeviceTree.ImeMode")));
            this.lblDeviceTree.Location = ((System.Drawing.Point)(resources.GetObject("lblDeviceTree.Location")));
            this.lblDeviceTree.Name = "lblDeviceTree";
            this.lblDeviceTree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDeviceTree.RightToLeft")));
            this.lblDeviceTree.Size = ((System.Drawing.Size)(resources.GetObject("lblDeviceTree.Size")));
            this.lblDeviceTree.TabIndex = ((int)(resources.GetObject("lblDeviceTree.TabIndex")));
            this.lblDeviceTree.Text = resources.GetString("lblDeviceTree.Text");
            this.lblDeviceTree.Visible = ((bool)(resources.GetObject("lblDeviceTree.Visible")));
            // 
            // treeDeviceFolders
            // 
            this.treeDeviceFolders.AccessibleDescription = resources.GetString("treeDeviceFolders.AccessibleDescription");
            this.treeDeviceFolders.AccessibleName = resources.GetString("treeDeviceFolders.AccessibleName");
            this.treeDeviceFolders.ActivateNodeOnRightClick = true;
            this.treeDeviceFolders.AllowDrop = true;
            this.treeDeviceFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("treeDeviceFolders.Anchor")));
            this.treeDeviceFolders.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.treeDeviceFolders.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("treeDeviceFolders.Dock")));
            this.treeDeviceFolders.Enabled = ((bool)(resources.GetObject("treeDeviceFolders.Enabled")));
            this.treeDeviceFolders.Font = ((System.Drawing.Font)(resources.GetObject("treeDeviceFolders.Font")));
            this.treeDeviceFolders.HideSelection = false;
            this.treeDeviceFolders.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("treeDeviceFolders.ImeMode")));
            this.treeDeviceFolders.Location = ((System.Drawing.Point)(resources.GetObject("treeDeviceFolders.Location")));
            this.treeDeviceFolders.Name = "treeDeviceFolders";
            _override2.SelectionType = (Infragistics.Win.UltraWinTree.SelectType)1;
            this.treeDeviceFolders.Override = _override2;
            this.treeDeviceFolders.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeDeviceFolders.RightToLeft")));
            this.treeDeviceFolders.Size = ((System.Drawing.Size)(resources.GetObject("treeDeviceFolders.Size")));
            this.treeDeviceFolders.TabIndex = ((int)(resources.GetObject("treeDeviceFolders.TabIndex")));
            this.treeDeviceFolders.Visible = ((bool)(resources.GetObject("treeDeviceFolders.Visible")));
            // 
            // linkDpmOptions
            // 
            this.linkDpmOptions.AccessibleDescription = resources.GetString("linkDpmOptions.AccessibleDescription");
            this.linkDpmOptions.AccessibleName = resources.GetString("linkDpmOptions.AccessibleName");
            this.linkDpmOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkDpmOptions.Anchor")));
            this.linkDpmOptions.AutoSize = ((bool)(resources.GetObject("linkDpmOptions.AutoSize")));
            this.linkDpmOptions.BackColor = System.Drawing.SystemColors.Window;
            this.linkDpmOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkDpmOptions.Dock")));
            this.linkDpmOptions.Enabled = ((bool)(resources.GetObject("linkDpmOptions.Enabled")));
            this.linkDpmOptions.Font = ((System.Drawing.Font)(resources.GetObject("linkDpmOptions.Font")));
            this.linkDpmOptions.Image = ((System.Drawing.Image)(resources.GetObject("linkDpmOptions.Image")));
            this.linkDpmOptions.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkDpmOptions.ImageAlign")));
            this.linkDpmOptions.ImageIndex = ((int)(resources.GetObject("linkDpmOptions.ImageIndex")));
            this.linkDpmOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkDpmOptions.ImeMode")));
            this.linkDpmOptions.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkDpmOptions.LinkArea")));
            this.linkDpmOptions.LinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.linkDpmOptions.Location = ((System.Drawing.Point)(resources.GetObject("linkDpmOptions.Location")));
            this.linkDpmOptions.Name = "linkDpmOptions";
            this.linkDpmOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkDpmOptions.RightToLeft")));
            this.linkDpmOptions.Size = ((System.Drawing.Size)(resources.GetObject("linkDpmOptions.Size")));
            this.linkDpmOptions.TabIndex = ((int)(resources.GetObject("linkDpmOptions.TabIndex")));
            this.linkDpmOptions.TabStop = true;
            this.linkDpmOptions.Text = resources.GetString("linkDpmOptions.Text");
            this.linkDpmOptions.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkDpmOptions.TextAlign")));
            this.linkDpmOptions.Visible = ((bool)(resources.GetObject("linkDpmOptions.Visible")));
            this.linkDpmOptions.VisitedLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.linkDpmOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDpmOptions_LinkClicked);
            // 
            // _FrmBase_Toolbars_Dock_Area_Left
            // 
            this._FrmBase_Toolbars_Dock_Area_Left.AccessibleDescription = resources.GetString("_FrmBase_Toolbars_Dock_Area_Left.AccessibleDescription");
            this._FrmBase_Toolbars_Dock_Area_Left.AccessibleName = resources.GetString("_FrmBase_Toolbars_Dock_Area_Left.AccessibleName");
            this._FrmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmBase_Toolbars_Dock_Area_Left.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Left.Anchor")));
            this._FrmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
            this._FrmBase_Toolbars_Dock_Area_Left.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Left.BackgroundImage")));
            this._FrmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._FrmBase_Toolbars_Dock_Area_Left.Enabled = ((bool)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Left.Enabled")));
            this._FrmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmBase_Toolbars_Dock_Area_Left.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Left.ImeMode")));
            this._FrmBase_Toolbars_Dock_Area_Left.Location = ((System.Drawing.Point)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Left.Location")));
            this._FrmBase_Toolbars_Dock_Area_Left.Name = "_FrmBase_Toolbars_Dock_Area_Left";
            this._FrmBase_Toolbars_Dock_Area_Left.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Left.RightToLeft")));
            this._FrmBase_Toolbars_Dock_Area_Left.Size = ((System.Drawing.Size)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Left.Size")));
            this._FrmBase_Toolbars_Dock_Area_Left.Text = resources.GetString("_FrmBase_Toolbars_Dock_Area_Left.Text");
            this._FrmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.TM;
            this._FrmBase_Toolbars_Dock_Area_Left.Visible = ((bool)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Left.Visible")));
            // 
            // _FrmBase_Toolbars_Dock_Area_Right
            // 
            this._FrmBase_Toolbars_Dock_Area_Right.AccessibleDescription = resources.GetString("_FrmBase_Toolbars_Dock_Area_Right.AccessibleDescription");
            this._FrmBase_Toolbars_Dock_Area_Right.AccessibleName = resources.GetString("_FrmBase_Toolbars_Dock_Area_Right.AccessibleName");
            this._FrmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmBase_Toolbars_Dock_Area_Right.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Right.Anchor")));
            this._FrmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
            this._FrmBase_Toolbars_Dock_Area_Right.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Right.BackgroundImage")));
            this._FrmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._FrmBase_Toolbars_Dock_Area_Right.Enabled = ((bool)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Right.Enabled")));
            this._FrmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmBase_Toolbars_Dock_Area_Right.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Right.ImeMode")));
            this._FrmBase_Toolbars_Dock_Area_Right.Location = ((System.Drawing.Point)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Right.Location")));
            this._FrmBase_Toolbars_Dock_Area_Right.Name = "_FrmBase_Toolbars_Dock_Area_Right";
            this._FrmBase_Toolbars_Dock_Area_Right.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Right.RightToLeft")));
            this._FrmBase_Toolbars_Dock_Area_Right.Size = ((System.Drawing.Size)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Right.Size")));
            this._FrmBase_Toolbars_Dock_Area_Right.Text = resources.GetString("_FrmBase_Toolbars_Dock_Area_Right.Text");
            this._FrmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.TM;
            this._FrmBase_Toolbars_Dock_Area_Right.Visible = ((bool)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Right.Visible")));
            // 
            // _FrmBase_Toolbars_Dock_Area_Top
            // 
            this._FrmBase_Toolbars_Dock_Area_Top.AccessibleDescription = resources.GetString("_FrmBase_Toolbars_Dock_Area_Top.AccessibleDescription");
            this._FrmBase_Toolbars_Dock_Area_Top.AccessibleName = resources.GetString("_FrmBase_Toolbars_Dock_Area_Top.AccessibleName");
            this._FrmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmBase_Toolbars_Dock_Area_Top.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Top.Anchor")));
            this._FrmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
            this._FrmBase_Toolbars_Dock_Area_Top.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Top.BackgroundImage")));
            this._FrmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._FrmBase_Toolbars_Dock_Area_Top.Enabled = ((bool)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Top.Enabled")));
            this._FrmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmBase_Toolbars_Dock_Area_Top.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Top.ImeMode")));
            this._FrmBase_Toolbars_Dock_Area_Top.Location = ((System.Drawing.Point)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Top.Location")));
            this._FrmBase_Toolbars_Dock_Area_Top.Name = "_FrmBase_Toolbars_Dock_Area_Top";
            this._FrmBase_Toolbars_Dock_Area_Top.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Top.RightToLeft")));
            this._FrmBase_Toolbars_Dock_Area_Top.Size = ((System.Drawing.Size)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Top.Size")));
            this._FrmBase_Toolbars_Dock_Area_Top.Text = resources.GetString("_FrmBase_Toolbars_Dock_Area_Top.Text");
            this._FrmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.TM;
            this._FrmBase_Toolbars_Dock_Area_Top.Visible = ((bool)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Top.Visible")));
            // 
            // _FrmBase_Toolbars_Dock_Area_Bottom
            // 
            this._FrmBase_Toolbars_Dock_Area_Bottom.AccessibleDescription = resources.GetString("_FrmBase_Toolbars_Dock_Area_Bottom.AccessibleDescription");
            this._FrmBase_Toolbars_Dock_Area_Bottom.AccessibleName = resources.GetString("_FrmBase_Toolbars_Dock_Area_Bottom.AccessibleName");
            this._FrmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmBase_Toolbars_Dock_Area_Bottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Bottom.Anchor")));
            this._FrmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
            this._FrmBase_Toolbars_Dock_Area_Bottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Bottom.BackgroundImage")));
            this._FrmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._FrmBase_Toolbars_Dock_Area_Bottom.Enabled = ((bool)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Bottom.Enabled")));
            this._FrmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmBase_Toolbars_Dock_Area_Bottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Bottom.ImeMode")));
            this._FrmBase_Toolbars_Dock_Area_Bottom.Location = ((System.Drawing.Point)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Bottom.Location")));
            this._FrmBase_Toolbars_Dock_Area_Bottom.Name = "_FrmBase_Toolbars_Dock_Area_Bottom";
            this._FrmBase_Toolbars_Dock_Area_Bottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Bottom.RightToLeft")));
            this._FrmBase_Toolbars_Dock_Area_Bottom.Size = ((System.Drawing.Size)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Bottom.Size")));
            this._FrmBase_Toolbars_Dock_Area_Bottom.Text = resources.GetString("_FrmBase_Toolbars_Dock_Area_Bottom.Text");
            this._FrmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.TM;
            this._FrmBase_Toolbars_Dock_Area_Bottom.Visible = ((bool)(resources.GetObject("_FrmBase_Toolbars_Dock_Area_Bottom.Visible")));
            // 
            // SB
            // 
            this.SB.AccessibleDescription = resources.GetString("SB.AccessibleDescription");
            this.SB.AccessibleName = resources.GetString("SB.AccessibleName");
            this.SB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SB.Anchor")));
            this.SB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SB.BackgroundImage")));
            this.SB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SB.Dock")));
            this.SB.Enabled = ((bool)(resources.GetObject("SB.Enabled")));
            this.SB.Font = ((System.Drawing.Font)(resources.GetObject("SB.Font")));
            this.SB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SB.ImeMode")));
            this.SB.Location = ((System.Drawing.Point)(resources.GetObject("SB.Location")));
            this.SB.Name = "SB";
            this.SB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SB.RightToLeft")));
            this.SB.Size = ((System.Drawing.Size)(resources.GetObject("SB.Size")));
            this.SB.TabIndex = ((int)(resources.GetObject("SB.TabIndex")));
            this.SB.Text = resources.GetString("SB.Text");
            this.SB.Visible = ((bool)(resources.GetObject("SB.Visible")));
            // 
            // FrmWorkListMain
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.FrmBase_Fill_Panel);
            this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.SB);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = true;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = true;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FrmWorkListMain";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = true;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.TM)).EndInit();
            this.FrmBase_Fill_Panel.ResumeLayout(false);
            this.panGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.griFileList)).EndInit();
            this.panTree.ResumeLayout(false);
            this.pnlDictationFolders.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeFolders)).EndInit();
            this.pnlDpmDevice.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeDeviceFolders)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Application Title

        private void setAppTitle() {
            Trace.LogEnter("FrmWorkListMain", "setAppTitle");
            //Role specific title
            Text = WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Internal accessors that let controllers outside the form work with its toolbar manager,
        /// trees and status bar directly.
        /// </summary>
        internal UltraToolbarsManager ToolbarMan { get { return TM; } }
        internal WorklistTree FolderTree { get { return treeFolders; } }
        internal WorklistTree DeviceFolderTree { get { return treeDeviceFolders; } }
        internal Infragistics.Win.UltraWinStatusBar.UltraStatusBar StatusBar { get { return SB; } }
        /// <summary>
        /// Reflects the last WM_NCACTIVATE seen by WndProc, not the Form's own activation state.
        /// </summary>
        public bool IsActive { get { return m_bActivated; } }

        #endregion

        #region DPM Tree

        /// <summary>
        /// Can be called from any thread. When the panel and splitter already both match the
        /// requested visibility, nothing happens. Otherwise a caller off the UI thread posts the
        /// call with BeginInvoke and returns without waiting.
        /// </summary>
        internal void showHideDpmTree(bool visible) {
            Trace.LogEnter("FrmWorkListMain", "showHideDpmTree");

            // The test covers the panel and the splitter separately, so a mismatch in either one
            // triggers an update of both.
            if (pnlDpmDevice.Visible != visible || splitFolderTrees.Visible != visible) {
                if (this.InvokeRequired)
                    this.BeginInvoke(new DelBool(showHideDpmTree), new object[] { visible });
                else {
                    try {
                        // Exceptions from changing visibility are swallowed, so a failure leaves
                        // the trees as they were without reaching the caller.
                        splitFolderTrees.Visible = visible;
                        pnlDpmDevice.Visible = visible;
                    }
                    catch (System.Exception) {
                    }
                }
            }
        }
        #endregion

        #region Status Bar

        /// <summary>
        /// Shorthand that also recomputes the priority dictation count.
        /// </summary>
        internal void resetStatusBarPanels() {
            resetStatusBarPanels(true);
        }

        /// <summary>
        /// Posts itself with BeginInvoke when called off the UI thread, so worker threads do not
        /// block on the status bar.
        /// </summary>
        internal void resetStatusBarPanels(bool bUpdatePriorityInfo) {
            Trace.LogEnter("FrmWorkListMain", "resetStatusBarPanels");
            if (InvokeRequired) {
                BeginInvoke(new DelBool(resetStatusBarPanels), new object[] { bUpdatePriorityInfo });
                return;
            }

            // All counts and lengths come from the grid that is currently active in
            // MainGridController.
            ActiveGridDictationsInfo gridInfo = MainGridController.getActiveGridDictationsInfo();

            // Example: 12 rows and 3 selected give "12 (length)" and "3 (length)", which are put
            // into the localized format string. A zero count shows just "0", without a length in
            // parentheses.
            string sDictInfo = gridInfo.RowCount.ToString();
            if (gridInfo.RowCount > 0) {
                sDictInfo += " (" + gridInfo.LengthOfAllDictations.ToString() + ")";
            }
            string sSelectedDictInfo = gridInfo.SelectedRowCount.ToString();
            if (gridInfo.SelectedRowCount > 0) {
                sSelectedDictInfo += " (" + gridInfo.LengthOfSelectedDictations.ToString() + ")";
            }

            // When the grid info is not valid, for example with no active grid, the count panels
            // are blanked rather than showing zeros.
            m_sbpDictNumber.Text = gridInfo.IsInfoValid ? string.Format(ResManWLStrings.GetString(WLResIDs.X_DICTATIONS_TOTAL_Y_SELECTED), sDictInfo, sSelectedDictInfo) : "";
            // The priority total is only recomputed on request. Selection changes pass false,
            // since selecting rows does not change the priority count.
            if (bUpdatePriorityInfo) {
                m_sbpPriorityDictNumber.Text = gridInfo.IsInfoValid ? string.Format(ResManWLStrings.GetString(WLResIDs.X_PRIORITY_DICTATIONS_TOTAL), gridInfo.PriorityDictationCount) : "";
            }
            // The user panel shows the active author profile name. The role panel shows author or
            // transcriptionist, depending on RoleInfo.
            m_sbpWindowsUserName.Text = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;
            m_sbpRole.Text = ResManWLStrings.GetString(RoleInfo.IsAuthor ? WLResIDs.ROLE_NAME_AUTHOR : WLResIDs.ROLE_NAME_TRANSCRIPTIONIST);
        }

        /// <summary>
        /// Switching grids changes every count, so all panels are refreshed, including the priority
        /// panel.
        /// </summary>
        private void onActiveGridChanged(object sender, EventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "onActiveGridChanged");
            resetStatusBarPanels();
        }
        /// <summary>
        /// A selection change passes false, which leaves the priority panel untouched.
        /// </summary>
        private void onActiveGridSelectionChanged(object sender, EventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "onActiveGridSelectionChanged");
            resetStatusBarPanels(false);
        }

        #endregion

        #region Init GUI Elements

        /// <summary>
        /// From here on, the toolbar asks the form for checked states through
        /// onRequestStateButtonCheckedState.
        /// </summary>
        private void initToolbar() {
            Trace.LogEnter("FrmWorkListMain", "initToolbar");
            MainToolbarController.RequestStateButtonCheckedState += new DelRequestStateButtonCheckedState(onRequestStateButtonCheckedState);
        }

        /// <summary>
        /// Attaches the designer grid to the file list controller singleton and registers that
        /// controller with MainGridController. It then subscribes to active-grid and selection
        /// changes, which both feed the status bar.
        /// </summary>
        private void initFileList() {
            Trace.LogEnter("FrmWorkListMain", "initFileList");
            FileListController.Instance.attachGrid(griFileList);
            MainGridController.addGridController(FileListController.Instance);

            MainGridController.ActiveGridChanged += new EventHandler(onActiveGridChanged);
            MainGridController.ActiveGridSelectionChanged += new EventHandler(onActiveGridSelectionChanged);

            //show gridlines from user preferences
            UIItemInfo gridInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, "GLS");
            // Grid line visibility is loaded per user role under the "GLS" key. With no stored
            // entry, the designer default stays, which has grid lines off.
            if (gridInfo != null)
                setShowGridLines(gridInfo.Visible);
        }

        private void initGridLabelToolTip() {
            m_ttGridLabelTip = new ToolTip();
        }

        #region StatusBar

        /// <summary>
        /// Adds four panels in a fixed order. The two count panels size themselves to their text,
        /// and the user and role panels spring to share the remaining width.
        /// </summary>
        private void initStatusBar() {
            Trace.LogEnter("FrmWorkListMain", "initStatusBar");

            m_sbpDictNumber = SB.Panels.Add((Infragistics.Win.UltraWinStatusBar.PanelStyle)11);
            m_sbpDictNumber.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            m_sbpPriorityDictNumber = SB.Panels.Add((Infragistics.Win.UltraWinStatusBar.PanelStyle)11);
            m_sbpPriorityDictNumber.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            m_sbpWindowsUserName = SB.Panels.Add((Infragistics.Win.UltraWinStatusBar.PanelStyle)11);
            m_sbpWindowsUserName.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            m_sbpRole = SB.Panels.Add((Infragistics.Win.UltraWinStatusBar.PanelStyle)11);
            m_sbpRole.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;

            //show statusbar from user preferences
            UIItemInfo statusbarInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, "SB");
            // Status bar visibility is loaded per role under the "SB" key. With no stored entry,
            // the designer visibility stays.
            if (statusbarInfo != null)
                setShowStatusbar(statusbarInfo.Visible);
        }

        #endregion

        #region Popup Menu Handling

        /// <summary>
        /// Opens the folder node menu at the mouse position, relative to whichever tree was
        /// clicked.
        /// </summary>
        private void showTreeNodePopupMenu(WorklistTree tree, MouseEventArgs me) {
            Trace.LogEnter("FrmWorkListMain", "showTreeNodePopupMenu");

            MainToolbarController.showPopupMenu(tree, new Point(me.X, me.Y), "MNU_FOLDER_TOP");
        }

        /// <summary>
        /// Always uses treeFolders, matching that only treeFolders subscribes its empty-area
        /// right-click to this menu.
        /// </summary>
        private void showTreePopupMenu(MouseEventArgs me) {
            Trace.LogEnter("FrmWorkListMain", "showTreePopupMenu");
            
            MainToolbarController.showPopupMenu(treeFolders, new Point(me.X, me.Y), "MNU_TREE_TOP");
        }

        /// <summary>
        /// delegate method for selecting the currently selected folder node, after the popup menu has been closed
        /// </summary>
        private void onShowPopupMenuAfterToolCloseup(object sender, ToolDropdownEventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "onShowPopupMenuAfterToolCloseup");
            // The handler detaches itself first, so each subscription runs it once. It then
            // re-activates the dictation tree's selected node, if there is one.
            PopupMenuTool menu = e.Tool as PopupMenuTool;
            if (menu != null) {
                menu.AfterToolCloseup -= new ToolDropdownEventHandler(onShowPopupMenuAfterToolCloseup);
            }

            TreeNodeBase node = treeFolders.SelectedNode;
            if (node != null) {
                node.activate();
            }
        }


        #endregion

        #endregion Init GUI Elements

        #region Event Handlers

        /// <summary>
        /// Hides the application instead of closing it. The taskbar flag is cleared only for the
        /// duration of the hide call, and the finally block restores it to true even if hiding
        /// throws.
        /// </summary>
        private void HandleClosing() {
            Trace.LogEnter("FrmWorkListMain", "HandleClosing");
            try {
                m_bShowInTaskbarWhenMinimized = false;
                FunctionalityHandlers.hideApplication();
            }
            finally {
                m_bShowInTaskbarWhenMinimized = true;
            }
        }

        /// <summary>
        /// Places the sample dictation into the user's working folder after the new-user wizard. If
        /// any chosen target already holds the file, the method returns without copying or changing
        /// its state.
        /// </summary>
        private void copySampleSoundFileAfterStartup() {
            string fileName = "WelcomeToSpeechExec.dss";
            // The language-specific application directory is tried first. The "en" subfolder of
            // the application directory is the fallback, and if neither file exists the method
            // silently does nothing.
            string input = DirectoryHelper.getSpeechExecAppDirectoryForActualLanguage() + fileName;

            if (!DirectoryHelper.CommonFastFileExists(input)) {
                input = DirectoryHelper.addMissingBackslash(DirectoryHelper.getApplicationDirectory()) + "en\\" + fileName;
            }

            if (!DirectoryHelper.CommonFastFileExists(input)) {
                return;
            }

            try {
                string output = input;
                // Authors receive the file in their finished folder. Transcriptionists receive it
                // in their first visible pending folder, or in the inbox when no pending folder is
                // visible.
                if (RoleInfo.IsAuthor) {
                    FolderItem folder = UserSettController.I.getFolderItem(FolderType.AUTH_FINISH_FOLDER);
                    if (DirectoryHelper.CommonFastFileExists(DirectoryHelper.addMissingBackslash(folder.Path) + fileName)) {
                        return;
                    }

                    DictContWrapper.copyDictation(input, folder.Path);
                    output = DirectoryHelper.addMissingBackslash(folder.Path) + fileName;
                }
                else {
                    bool copied = false;
                    FolderItem[] folders = UserSettController.I.getFolderItems(FolderType.TRAN_PENDING_FOLDER);
                    // Only the first visible pending folder is considered. If the file already
                    // exists there, the whole method returns instead of trying the next folder or
                    // the inbox.
                    foreach (FolderItem workfolder in folders) {
                        if (workfolder.Visible) {
                            if (DirectoryHelper.CommonFastFileExists(DirectoryHelper.addMissingBackslash(workfolder.Path) + fileName)) {
                                return;
                            }

                            DictContWrapper.copyDictation(input, workfolder.Path);
                            output = DirectoryHelper.addMissingBackslash(workfolder.Path) + fileName;
                            copied = true;
                            break;
                        }
                    }

                    // copied stays false only when no pending folder is visible, which sends the
                    // file to the inbox.
                    if (!copied) {
                        FolderItem folder = UserSettController.I.getFolderItem(FolderType.INBOX_FOLDER);
                        if (DirectoryHelper.CommonFastFileExists(DirectoryHelper.addMissingBackslash(folder.Path) + fileName)) {
                            return;
                        }
                    
                        DictContWrapper.copyDictation(input, folder.Path);
                        output = DirectoryHelper.addMissingBackslash(folder.Path) + fileName;
                    }
                }

                // output starts as the source path, but every branch that reaches here reassigns
                // it to the copied file. So the state change applies to the copy, never to the
                // source sample.
                Zentevik.GALNENIA.SpeechExec.DictController.IDictationProperty prop = DictContWrapper.getDictationPropertyObject(output);
                prop.State = Zentevik.GALNENIA.SpeechExec.DictController.enDictationState.SENT;
                prop.SaveDictationProperties();

            }
            catch (Exception ex) {
                // Any failure during copying or property saving is only logged, and startup
                // continues.
                Trace.LogError(ex);
            }
        }

        #region FolderTree

        /// <summary>
        /// Wires the same handler methods to both trees. The device tree has no empty-area
        /// right-click menu. Calling this twice without disableFolderTreeEvents in between
        /// subscribes each handler twice.
        /// </summary>
        internal void enableFolderTreeEvents() {
            Trace.LogEnter("FrmWorkListMain", "enableFolderTreeEvents");
            treeFolders.AfterSelect += new AfterNodeSelectEventHandler(treeFolders_AfterSelect);
            treeFolders.BeforeExpand += new BeforeNodeChangedEventHandler(treeFolders_BeforeExpand);
            treeFolders.BeforeSelect += new BeforeNodeSelectEventHandler(treeFolders_BeforeSelect);
            treeFolders.RightMouseUpOnNonNode += new MouseEventHandler(treeFolders_RightMouseUpOnNonNode);
            treeFolders.RightMouseUpOnNode += new ExecUltraTree.MouseOnNodeEventHandler(treeFolders_RightMouseUpOnNode);
            treeFolders.AfterCollapse += new AfterNodeChangedEventHandler(treeFolders_AfterCollapse);

            treeDeviceFolders.AfterSelect += new AfterNodeSelectEventHandler(treeFolders_AfterSelect);
            treeDeviceFolders.BeforeExpand += new BeforeNodeChangedEventHandler(treeFolders_BeforeExpand);
            treeDeviceFolders.BeforeSelect += new BeforeNodeSelectEventHandler(treeFolders_BeforeSelect);
            treeDeviceFolders.RightMouseUpOnNode += new ExecUltraTree.MouseOnNodeEventHandler(treeFolders_RightMouseUpOnNode);
            treeDeviceFolders.AfterCollapse += new AfterNodeChangedEventHandler(treeFolders_AfterCollapse);
        }

        /// <summary>
        /// Mirrors enableFolderTreeEvents. Each removal sits in its own try block, so one failing
        /// unsubscription does not leave the others attached.
        /// </summary>
        internal void disableFolderTreeEvents() {
            Trace.LogEnter("FrmWorkListMain", "disableFolderTreeEvents");
            try {
                treeFolders.AfterSelect -= new AfterNodeSelectEventHandler(treeFolders_AfterSelect);
            }
            catch { }
            try {
                treeFolders.BeforeExpand -= new BeforeNodeChangedEventHandler(treeFolders_BeforeExpand);
            }
            catch { }
            try {
                treeFolders.BeforeSelect -= new BeforeNodeSelectEventHandler(treeFolders_BeforeSelect);
            }
            catch { }
            try {
                treeFolders.RightMouseUpOnNonNode -= new MouseEventHandler(treeFolders_RightMouseUpOnNonNode);
            }
            catch { }
            try {
                treeFolders.RightMouseUpOnNode -= new ExecUltraTree.MouseOnNodeEventHandler(treeFolders_RightMouseUpOnNode);
            }
            catch { }
            try {
                treeFolders.AfterCollapse -= new AfterNodeChangedEventHandler(treeFolders_AfterCollapse);
            }
            catch { }


            try {
                treeDeviceFolders.AfterSelect -= new AfterNodeSelectEventHandler(treeFolders_AfterSelect);
            }
            catch { }
            try {
                treeDeviceFolders.BeforeExpand -= new BeforeNodeChangedEventHandler(treeFolders_BeforeExpand);
            }
            catch { }
            try {
                treeDeviceFolders.BeforeSelect -= new BeforeNodeSelectEventHandler(treeFolders_BeforeSelect);
            }
            catch { }
            try {
                treeDeviceFolders.RightMouseUpOnNode -= new ExecUltraTree.MouseOnNodeEventHandler(treeFolders_RightMouseUpOnNode);
            }
            catch { }
            try {
                treeDeviceFolders.AfterCollapse -= new AfterNodeChangedEventHandler(treeFolders_AfterCollapse);
            }
            catch { }
        }

        /// <summary>
        /// Selecting the collapsed node keeps the selection on a visible node after its children
        /// are hidden.
        /// </summary>
        private void treeFolders_AfterCollapse(object sender, NodeEventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_AfterCollapse");
            e.TreeNode.Selected = true;
        }

        private void treeFolders_BeforeExpand(object sender, CancelableNodeEventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_BeforeExpand");
            // Skips the refresh for the node whose key equals the selected tree's last selected
            // key. Nodes that are not folder nodes are left alone.
            if (e.TreeNode.Key != FolderTreeController.SelectedTree.LastSelectedNodeKey) {
                FolderNodeBase folderNode = e.TreeNode as FolderNodeBase;
                if (folderNode != null)
                    folderNode.refreshInfo();
            }
        }

        private void treeFolders_RightMouseUpOnNonNode(object sender, MouseEventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_RightMouseUpOnNonNode");
            showTreePopupMenu(e);
        }

        private void treeFolders_RightMouseUpOnNode(object sender, MouseEventArgs me, TreeNodeBase node) {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_RightMouseUpOnNode");
            // With ActivateNodeOnRightClick set in the designer, the clicked node is active. So
            // refreshing the sender tree first brings menu items in line with that node before the
            // menu opens.
            if (node != null) {
                refreshTreeNodeRelatedElements(sender as WorklistTree);
                showTreeNodePopupMenu(sender as WorklistTree, me);
            }
        }

        /// <summary>
        /// Runs for the node being left, not the one being chosen. Errors while storing the grid
        /// column settings are ignored, so they never block the selection change.
        /// </summary>
        private void treeFolders_BeforeSelect(object sender, BeforeSelectEventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_BeforeSelect");
            FolderNodeBase activeNode = (sender as WorklistTree).SelectedFolderNode;
            if (activeNode != null) {
                if (MainGridController.ActiveController != null) {
                    try {
                        MainGridController.ActiveController.storeGridColumnSettings();
                    }
                    catch { }
                }

                if (FolderDSManager.I != null) {
                    // Stops watching the outgoing folder when it is a plain physical folder that
                    // is not a special one, a device node, or a physical folder on the device
                    // drive letter. Example: drive "E:" and path "e:\dict" match after
                    // lower-casing. The non-empty drive letter test matters, because
                    // StartsWith("") would match every path.
                    if ((activeNode is PurePhysFolderNode && !(activeNode is SpecialPhysFolderNode))
                        || (activeNode is DPMNode
                            || (activeNode is PhysFolderNode && (activeNode as PhysFolderNode).FolderPath.ToLower().StartsWith(DPMController.I.DriveLetter.ToLower())
                                    && DPMController.I.DriveLetter != ""))) {
                        FolderDSManager.I.removeWatchedFolder(activeNode.Key);
                    }
                }
            }
        }

        private void treeFolders_AfterSelect(object sender, SelectEventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_AfterSelect");

            // The sender tree is repainted at once, so the new selection shows before the slower
            // refresh work starts.
            Control ctrl = (Control)sender;
            ctrl.Refresh();

            try {
                ctrl.Cursor = Cursors.WaitCursor;
            }
            catch {
            }

            try {
                // The watcher for the new folder is registered before the node info and grid
                // refresh, so changes made during the refresh are already watched.
                activateFolderWatcherForSelectedNode();
                refreshTreeNodeRelatedElements();
                refreshTreeNodeRelatedDictationElements();
                TreeNodeBase node = FolderTreeController.SelectedFolderNode;
                CopyPasteController.I.UpdateTreeRelatedOperations();
            }
            finally {
                // The selected folder is saved and the cursor restored in finally, so both happen
                // even when a refresh step throws.
                FolderTreeController.saveSelectedFolder();
                try {
                    ctrl.Cursor = Cursors.Default;
                }
                catch {
                }
            }
        }

        private void activateFolderWatcherForSelectedNode() {
            Trace.LogEnter("FrmWorkListMain", "activateFolderWatcherForSelectedNode");
            
            PhysFolderNode pfn = FolderTreeController.SelectedTree.SelectedNode as PhysFolderNode;
            // A PurePhysFolderNode match implies pfn is not null, so only the drive-letter branch
            // needs its own null check. Registration errors are logged together with the folder
            // path and not rethrown.
            if (pfn is PurePhysFolderNode ||
                    (pfn != null && pfn.FolderPath.ToLower().StartsWith(DPMController.I.DriveLetter.ToLower()))) {
                try {
                    FolderDSManager.I.addWatchedFolder(
                        new FolderItem(pfn.Key, pfn.FolderType, pfn.FolderPath, pfn.Text, true, pfn.ShowSubfolderContentsInFileList, true));
                }
                catch (System.Exception ex) {
                    Trace.LogError("activateFolderWatcherForSelectedNode:" + ex.Message + " " + pfn.FolderPath);
                }
            }
        }
        #endregion FolderTree

        #region Tray Icon Handling

        private void m_trayIconWrapper_IconRightMouseUp(object sender, MouseEventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "m_trayIconWrapper_IconRightMouseUp");
        }

        /// <summary>
        /// Rebuilds the menu on every request. "Show" is always present. "Hide" appears only when
        /// the window is not minimized and no modal dialog is open. A separator comes next, and
        /// "Exit" stays disabled while the player is visible. The list capacity of six exceeds the
        /// four items at most.
        /// </summary>
        private void onTrayIconWrapper_RequestMenuItems(ref MenuItem[] items) {
            Trace.LogEnter("FrmWorkListMain", "onTrayIconWrapper_RequestMenuItems");
            ArrayList al = new ArrayList(6);

            string sMenuItemText = ResManWLStrings.GetString(WLResIDs.WL_TRAY_CTXITEM_SHOW_WORKLIST);
            al.Add(new MenuItem(sMenuItemText, new EventHandler(onNotCtx_ShowWorklist)));

            if (WindowState != FormWindowState.Minimized && !FormManager.I.IsAModalDialogOpen) {
                sMenuItemText = ResManWLStrings.GetString(WLResIDs.WL_TRAY_CTXITEM_HIDE_WORKLIST);
                al.Add(new MenuItem(sMenuItemText, new EventHandler(onNotCtx_HideWorklist)));
            }

            al.Add(new MenuItem("-"));

            bool playerVisible = PlayRecController.I.IsPlayerVisible;
            sMenuItemText = ResManWLStrings.GetString(WLResIDs.WL_TRAY_CTXITEM_EXIT_APP);
            MenuItem item = new MenuItem(sMenuItemText, new EventHandler(onNotCtx_ExitWorklist));
            item.Enabled = !playerVisible;
            al.Add(item);

            items = al.ToArray(typeof(MenuItem)) as MenuItem[];
        }

        private void onNotCtx_ShowWorklist(object sender, EventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "onNotCtx_ShowWorklist");
            activateWindow();
        }

        private void onNotCtx_ShowPlayerStandardMode(object sender, EventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "onNotCtx_ShowPlayerStandardMode");
            PlayRecController.I.showAsStandardWindow();
        }

        private void onNotCtx_ShowPlayerCompactMode(object sender, EventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "onNotCtx_ShowPlayerCompactMode");
            PlayRecController.I.showAsCompactWindow();
        }

        private void onNotCtx_HideWorklist(object sender, EventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "onNotCtx_HideWorklist");
            FunctionalityHandlers.hideApplication();
        }

        /// <summary>
        /// Exit goes through the functionality controller with the same ID as the File menu exit,
        /// so both follow one shutdown path.
        /// </summary>
        private void onNotCtx_ExitWorklist(object sender, EventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "onNotCtx_ExitWorklist");
            FunctionalityController.executeFunctionality(FunctionalityID.MNU_FILE_EXIT_APP);
        }

        #endregion Tray Icon Handling

        #region label link click

        /// <summary>
        /// Each link opens the general settings dialog at its matching node: folders here, and the
        /// device settings for the device link.
        /// </summary>
        private void linkDictFolderOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.Folders);
        }

        private void linkDpmOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.DPM);
        }
        #endregion

        #endregion

        #region Overloaded Event Methods

        /// <summary>
        /// OnLoad()
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            // Runs once, before the first paint, when the form is loaded.
            Trace.LogEnter("FrmWorkListMain", "OnLoad");
            base.OnLoad(e);

            // Clears TabStop on every control reached by the enumeration. setTabIndexes restores
            // it on the first paint for the two trees and the grid only.
            enumerateControls(Controls, new DelControlEnumerate[] { new DelControlEnumerate(onTabStopDisablingEnumeration) });

            WorklistMainClass.I.hideSplashScreen();

            // A hidden start comes from the command line or the user setting. It is skipped when
            // the new-user wizard or automatic dictation creation is due at startup, so the window
            // stays shown in those cases.
            if (WorklistMainClass.CommandLineInfo.Hidden || UserSettController.QuickAccess.WL_StartupHiddenMode) {
                if (!UserSettController.QuickAccess.WL_StartupNewUserWizard && !UserSettController.QuickAccess.WL_StartupAutomaticallyCreateNewDictation) {
                    // Mono/X11 drops a minimized state and a taskbar change made before the
                    // window is shown: posted, they run once it is shown.
                    BeginInvoke(new MethodInvoker(delegate {
                    minimizeApplicationToTray();
                    m_bShowInTaskbarWhenMinimized = false;
                    ShowInTaskbar = false;
                    m_bShowInTaskbarWhenMinimized = true;
                    }));
                }
            }

            // Fills the status bar once the controllers attached in the constructor exist.
            resetStatusBarPanels();
        }


        /// <summary>
        /// The three main controls sit in different parent panels, and tab order is per container,
        /// so giving each TabIndex 0 puts each first in its own panel.
        /// </summary>
        private void setTabIndexes() {
            treeFolders.TabStop = treeDeviceFolders.TabStop = griFileList.TabStop = true;
            griFileList.TabIndex = 0;
            treeDeviceFolders.TabIndex = 0;
            treeFolders.TabIndex = 0;
        }

        private void onTabStopDisablingEnumeration(Control c) { c.TabStop = false; }
        /// <summary>
        /// OnFirstPaint()
        /// </summary>
        protected override void OnFirstPaint(PaintEventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "OnFirstPaint");

            // Runs before any activation, so keyboard focus can only reach the trees and the grid.
            setTabIndexes();

            //Restore visibility if requested

            if (!WorklistMainClass.CommandLineInfo.Hidden && !UserSettController.QuickAccess.WL_StartupHiddenMode) {
                // Mirrors the hidden-start test in OnLoad: the window is activated only when
                // neither hidden-start source is set.
                activateWindow();
            }

            DPMController.I.updateDPMNodeFolder();

            base.OnFirstPaint(e);

            FolderTreeController.loadStoredTreeWidthSettings();

            // The wizard flag is cleared before the dialog opens, and settings are saved only when
            // the wizard is not cancelled.
            if (UserSettController.QuickAccess.WL_StartupNewUserWizard) {
                UserSettController.QuickAccess.WL_StartupNewUserWizard = false;

                FrmNewUserWizard form = new FrmNewUserWizard();
                DialogResult dlgResult = form.ShowDialog(this);
                if (dlgResult != DialogResult.Cancel) {
                    UserSettController.I.save();
                }

                // The sample file is copied whatever the wizard returned.
                copySampleSoundFileAfterStartup();
            }

            // A failing update check is shown to the user and does not stop the first paint from
            // finishing.
            try {
                SWUpdateHelper.I.checkForUpdatesAtStartup();
            }
            catch (Exception ex) {
                ErrorHelper.ShowErrorMessage(ex);
            }

            // The dictation tree gets the initial focus, after any wizard dialog has closed.
            treeFolders.Focus();
        }

        protected override void OnClosing(CancelEventArgs e) {
            // Tree width, grid settings and preferences are stored before the delivery prompt. So
            // they are saved even when the user then cancels the close.
            Trace.LogEnter("FrmWorkListMain", "OnClosing");
            FolderTreeController.storeTreeWidthSettings();
            MainGridController.storeGridSettings();
            LocalPreferencesManager.safeUpdatePreferences();
            // While a delivery runs, the user must confirm the close, and Cancel is the default
            // button. Cancel keeps the window open, and OK asks the delivery to stop before the
            // base handler closes the form.
            if (DeliveryController.I != null && DeliveryController.I.IsDeliveryRunning) {
                DialogResult msgResult = MessageBox.Show(this, ResManWLStrings.GetString(WLResIDs.MESSAGE_CONFIRM_APP_CLOSE_WHILE_DELIVERY_RUNNING),
                    WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                if (msgResult == DialogResult.Cancel) {
                    e.Cancel = true;
                }
                else {
                    DeliveryController.I.requestStop();
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Grid settings and preferences are written on every size change, minimizing included.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "OnSizeChanged");
            MainGridController.storeGridSettings();
            LocalPreferencesManager.safeUpdatePreferences();

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Shutdown is blocked by a visible player or a running delivery. Example: player hidden,
        /// delivery running and bShowMsgBox true; the user presses OK and the method returns true.
        /// With bShowMsgBox false the same case returns false without asking.
        /// </summary>
        internal bool canProceedShutdown(bool bShowMsgBox) {
            bool bProceedShutdown = true;
            if (PlayRecController.I != null) {
                bProceedShutdown = !PlayRecController.I.IsPlayerVisible;
            }
            if (bProceedShutdown) {
                bProceedShutdown = !DeliveryController.I.IsDeliveryRunning;
            }
            if (!bProceedShutdown) {
                if (bShowMsgBox) {
                    bProceedShutdown = DialogResult.OK ==
                                       FormManager.MsgBox(
                                       WLResIDs.MESSAGE_CONFIRM_SYSTEM_SHUTDOWN,
                                       WLResIDs.MESSAGE_TITLE_CONFIRM_SYSTEM_SHUTDOWN, MessageBoxButtons.OKCancel,
                                       MessageBoxIcon.Warning);
                }
            }
            return bProceedShutdown;
        }

        /// <summary>
        /// The standard Win32 system command value for the window menu's Close command.
        /// </summary>
        private const int SC_CLOSE = 0xF060;
        // Mono's X11 driver answers the close button with SC_CLOSE and then a WM_CLOSE of its
        // own; that WM_CLOSE is dropped when SC_CLOSE was turned into a hide.
        private bool m_bDropNextClose;

        /// <summary>
        /// Filters four messages before the base handler sees them. A vetoed session end, a close
        /// turned into a hide and a close dropped by the flag return early.
        /// </summary>
        protected override void WndProc(ref Message m) {
            switch (m.Msg) {
                // A vetoed session end returns zero without calling base. An allowed one sets the
                // result to 1 and rewrites the message to WM_CLOSE, so the base handler closes the
                // form through OnClosing.
                case (int)ActiveWindowMessages.WM_QUERYENDSESSION:
                    if (!canProceedShutdown(true)) {
                        m.Result = IntPtr.Zero;
                        return;
                    }
                    else {
                        m.Result = new IntPtr(1);
                        m.Msg = (int)(ActiveWindowMessages.WM_CLOSE);
                    }
                    break;
                case (int)ActiveWindowMessages.WM_SYSCOMMAND:
                    // bRunningOnTerminalServer becomes a "really close" flag. It is true on
                    // terminal services, or when the close-on-X setting is on, or when a
                    // "forcequit" file sits in the startup directory. Any exception in that check
                    // keeps the hide behaviour.
                    if (m.WParam.ToInt32() == SC_CLOSE) {
                        bool bRunningOnTerminalServer = APIHelper.IsRunningInTerminalServices;
                        if (!bRunningOnTerminalServer) {
                            try {
                                string sForceQuitFileName = DirectoryHelper.addMissingBackslash(System.Windows.Forms.Application.StartupPath) + "forcequit";
                                bRunningOnTerminalServer = bRunningOnTerminalServer ||
                                                           UserSettController.QuickAccess.WL_CloseAppWhenClickingX ||
                                                           DirectoryHelper.CommonFastFileExists(sForceQuitFileName);
                            }
                            catch {
                            }
                        }

                        if (!bRunningOnTerminalServer) {
                            // The flag is cleared by a posted call, so only a WM_CLOSE handled
                            // before that call runs is swallowed. Later genuine close requests
                            // pass.
                            m_bDropNextClose = true;
                            BeginInvoke(new MethodInvoker(delegate { m_bDropNextClose = false; }));
                            HandleClosing();
                            return;
                        }
                        else {
                            // A real close falls through to the base handler, which performs the
                            // normal close.
                            Trace.Log("Main window close requested.");
                        }
                    }
                    break;
                case (int)ActiveWindowMessages.WM_CLOSE:
                    if (m_bDropNextClose) {
                        m_bDropNextClose = false;
                        return;
                    }
                    break;
                case (int)ActiveWindowMessages.WM_NCACTIVATE:
                    // In WM_NCACTIVATE, a non-zero low word of wParam means the window is becoming
                    // active. Activation also re-activates the device control.
                    uint loWord = APIHelper.getWM_NCACTIVATEWParamLoWord(m);
                    if (loWord != 0) {
                        m_bActivated = true;
                        PlayRecController.I.activateDeviceControl();
                    }
                    else {
                        m_bActivated = false;
                    }
                    break;
            }

            // Every message reaches the base except the early returns above: a vetoed session
            // end and a close turned into a hide (with Mono's WM_CLOSE after it).
            base.WndProc(ref m);
        }


        #endregion

        #region MainForm Window management

        /// <summary>
        /// The saved size is not applied while minimized, so a window started in the tray keeps its
        /// minimized state.
        /// </summary>
        public override void restoreSizeFromUserLocalPreferences() {
            Trace.LogEnter("FrmWorkListMain", "restoreSizeFromUserLocalPreferences");
            if (WindowState != FormWindowState.Minimized) {
                base.restoreSizeFromUserLocalPreferences();
            }
        }

        #endregion

        #region Show/Hide Toolbars/Statusbar/Gridlines

        /// <summary>
        /// delegate method for deciding if toolbar items are checked
        /// </summary>
        private void onRequestStateButtonCheckedState(RequestStateButtonCheckedStateEventArgs e) {
            // Answers the toolbar's check-state queries. Keys not listed leave NewChecked
            // unchanged.
            Trace.LogEnter("FrmWorkListMain", "onRequestStateButtonCheckedState");
            if (e.ToolKey == FunctionalityID.MNU_VIEW_TREE.ID) {
                // The tree item follows splitTreeGrid, which setShowFolderTree always sets
                // together with panTree.
                e.NewChecked = splitTreeGrid.Visible;
            }
            else if (e.ToolKey == FunctionalityID.MNU_VIEW_STATUSBAR.ID) {
                e.NewChecked = SB.Visible;
            }
            else if (e.ToolKey == FunctionalityID.MNU_VIEW_GRIDLINES.ID) {
                // Grid lines show as unchecked when no grid controller is active.
                e.NewChecked = MainGridController.ActiveController != null && MainGridController.ActiveController.Grid.GridLinesVisible;
            }
            else if (e.ToolKey == FunctionalityID.MNU_VIEW_TOOLBAR.ID) {
                e.NewChecked = MainToolbarController.MainToolbar.Visible;
            }
        }

        /// <summary>
        /// toggle the visibility of the folder tree
        /// </summary>
        internal bool toggleShowFolderTree() {
            // Reads panTree to decide the new state, then delegates to setShowFolderTree.
            Trace.LogEnter("FrmWorkListMain", "toggleShowFolderTree");
            return setShowFolderTree(!panTree.Visible);
        }

        /// <summary>
        /// set the visibility of the folder tree
        /// </summary>
        internal bool setShowFolderTree(bool bVisible) {
            // The splitter and the tree panel are hidden or shown together, so no splitter stays
            // beside a missing tree.
            Trace.LogEnter("FrmWorkListMain", "setShowFolderTree", "{0}", bVisible);
            splitTreeGrid.Visible = panTree.Visible = bVisible;
            return treeFolders.Visible;
        }

        /// <summary>
        /// Clamps the width to the splitter minimum, which the constructor sets to 150. Example:
        /// 100 becomes 150, and 220 stays 220.
        /// </summary>
        internal void setFolderTreeWidth(int iNewWidth) {
            splitTreeGrid.SplitPosition = Math.Max(iNewWidth, splitTreeGrid.MinSize); //now at least 150 pixel wide
        }

        internal int getFolderTreeWidth() {
            return splitTreeGrid.SplitPosition;
        }

        /// <summary>
        /// toggle the visibility of the statusbar
        /// </summary>
        internal bool toggleShowStatusbar() {
            // Returns the state after the toggle, which the caller can use as the new check state.
            Trace.LogEnter("FrmWorkListMain", "toggleShowStatusbar");
            setShowStatusbar(!SB.Visible);
            return SB.Visible;
        }

        /// <summary>
        /// set the visibility of the statusbar
        /// </summary>
        internal void setShowStatusbar(bool bVisible) {
            Trace.LogEnter("FrmWorkListMain", "setShowStatusbar", "{0}", bVisible);
            SB.Visible = bVisible;
        }

        /// <summary>
        /// toggle the visibility of the grid lines
        /// </summary>
        internal bool toggleShowGridLines() {
            // Returns false when no controller is active or the active grid is not a WorklistGrid.
            // Otherwise it flips the active grid's state and applies the result to all grids.
            Trace.LogEnter("FrmWorkListMain", "toggleShowGridLines");
            if (MainGridController.ActiveController == null) {
                return false;
            }
            WorklistGrid grid = MainGridController.ActiveGrid as WorklistGrid;
            if (grid == null) {
                return false;
            }
            return setShowGridLines(!grid.GridLinesVisible);
        }

        /// <summary>
        /// set the visibility of the grid lines
        /// </summary>
        internal bool setShowGridLines(bool bVisible) {
            // Every registered grid controller gets the same setting, so all grids stay in step.
            // The returned value is simply the requested one.
            Trace.LogEnter("FrmWorkListMain", "setShowGridLines", "{0}", bVisible);
            GridControllerBase[] controllers = MainGridController.getAllGridControllers();
            foreach (GridControllerBase ctrl in controllers) {
                ctrl.Grid.GridLinesVisible = bVisible;
            }
            return bVisible;
        }

        #endregion

        #region TreeNode related refresh

        /// <summary>
        /// Works on the tree that FolderTreeController marks as selected. The overload below works
        /// on a tree the caller passes in.
        /// </summary>
        internal void refreshTreeNodeRelatedElements() {
            Trace.LogEnter("FrmWorkListMain", "refreshTreeNodeRelatedElements");
            FolderNodeBase node = FolderTreeController.SelectedTree.ActiveFolderNode;
            if (node != null) {
                node.refreshInfo();
            }
            FolderTreeController.updateFolderRelatedFunctionality();
        }

        internal void refreshTreeNodeRelatedElements(WorklistTree tree) {
            Trace.LogEnter("FrmWorkListMain", "refreshTreeNodeRelatedElements");
            FolderNodeBase node = tree.ActiveFolderNode;
            if (node != null) {
                node.refreshInfo();
            }
            FolderTreeController.updateFolderRelatedFunctionality(tree);
        }

        /// <summary>
        /// Clears the caption and tooltip first, so a null node leaves both blank.
        /// </summary>
        internal void refreshFolderNameGridLabel(FolderNodeBase selectedNode) {
            lblGridCaption.Text = "";
            m_ttGridLabelTip.SetToolTip(lblGridCaption, "");

            if (selectedNode != null) {
                // The leading space pads the caption text inside the label. Update repaints the
                // label immediately instead of waiting for the next paint cycle.
                lblGridCaption.Text = " " + selectedNode.BaseText;
                lblGridCaption.Update();
                // Only physical folders get a path tooltip. Example: caption " Inbox" and path
                // "C:\D" give " Inbox (C:\D)", and an empty path gives " Inbox " with a trailing
                // space.
                PhysFolderNode physFolder = selectedNode as PhysFolderNode;
                if (physFolder != null) {
                    string pathinfo = physFolder == null ? "" : physFolder.FolderPath;
                    if (pathinfo != "")
                        pathinfo = "(" + pathinfo + ")";
                    m_ttGridLabelTip.SetToolTip(lblGridCaption, string.Format("{0} {1}", lblGridCaption.Text, pathinfo));
                }
            }
        }

        internal void refreshTreeNodeRelatedDictationElements() {
            Trace.LogEnter("FrmWorkListMain", "refreshTreeNodeRelatedDictationElements");
            // Uses the node the selected tree reports as selected. A null node counts as having no
            // available contents.
            FolderNodeBase selectedNode = FolderTreeController.SelectedTree.SelectedFolderNode;

            refreshFolderNameGridLabel(selectedNode);
            bool bFolderContentsAvailable = false;
            if (selectedNode != null)
                bFolderContentsAvailable = selectedNode.FolderContentsAvailable;

            if (bFolderContentsAvailable) {
                //get the currently active control, activate the correct view (that activates a new control) and set the active control right away.
                //this is necessary because the active control is deregistered when the file list is refreshed and there is NO control ACTIVE between
                //the refresh and the first paint after the refresh.
                Control currentlyActiveCtrl = null;
                try {
                    currentlyActiveCtrl = this.ActiveControl;
                }
                catch {
                }
                try {
                    // Layout is suspended while the grid view changes, and ResumeLayout sits in
                    // finally so a failing view change never leaves layout suspended.
                    SuspendLayout();
                    MainGridController.changeView(selectedNode.DictationList);
                }
                finally {
                    ResumeLayout();
                    if (currentlyActiveCtrl != null) {
                        try {
                            this.ActiveControl = currentlyActiveCtrl;
                        }
                        catch {
                        }
                    }
                }
            }
            else {
                // Without available contents, every grid is deactivated and the status bar is
                // refreshed, which blanks the counts because no grid info is valid.
                MainGridController.deactivateAll();
                resetStatusBarPanels();
            }
        }

        internal void refreshTreeNodeRelatedDictationElements(bool keepSelectionIndex) {
            refreshTreeNodeRelatedDictationElements(keepSelectionIndex, -1);
        }

        /// <summary>
        /// Refreshes the grid while keeping the row position. Selection is restored by row index,
        /// not by item. Example: index 4 was selected and only 3 rows remain, so no row gets
        /// selected. A scroll index of -1 skips the scrolling step.
        /// </summary>
        internal void refreshTreeNodeRelatedDictationElements(bool keepSelectionIndex, int scrollBarRowIndex) {
            int iSelectedIndex = -1;
            FileListController fileListController = null;
            // When keepSelectionIndex is true and the active controller is not the file list, the
            // method returns without refreshing anything.
            if (keepSelectionIndex) {
                try {
                    fileListController = MainGridController.ActiveController as FileListController;
                    if (fileListController == null) {
                        return;
                    }
                    iSelectedIndex = fileListController.Grid.FirstSelectedRowIndex;
                }
                catch (Exception) {
                }
            }

            // The controller is looked up again after the refresh, because the view change may
            // activate a different grid.
            refreshTreeNodeRelatedDictationElements();

            try {
                //set vertical Scrollbar
                fileListController = MainGridController.ActiveController as FileListController;
                if (fileListController == null) {
                    return;
                }
                // Only the first row scroll region is moved, and only for an index inside the
                // current row count.
                if (scrollBarRowIndex >= 0 && scrollBarRowIndex < fileListController.Grid.Rows.Count) {
                    fileListController.Grid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(fileListController.Grid.Rows[scrollBarRowIndex]);
                }
            }
            catch (Exception) {
            }

            if (keepSelectionIndex) {
                try {
                    if (iSelectedIndex >= 0 && iSelectedIndex < fileListController.Grid.Rows.Count)
                        fileListController.Grid.Rows[iSelectedIndex].Selected = true;
                }
                catch (Exception) {
                }
            }
        }
        #endregion

        #region Form activation

        /// <summary>
        /// Shorthand for minimizing to the tray rather than to the taskbar.
        /// </summary>
        internal void minimizeApplicationToTray() {
            Trace.LogEnter("FrmWorkListMain", "minimizeApplicationToTray");
            minimizeApplication(true);
        }

        internal void minimizeApplication(bool bToSysTray) {
            Trace.LogEnter("FrmWorkListMain", "minimizeApplication", "{0}", bToSysTray);
            // The taskbar flag carries the caller's choice only for the WindowState change, and is
            // reset to true right after.
            m_bShowInTaskbarWhenMinimized = !bToSysTray;
            WindowState = FormWindowState.Minimized;
            m_bShowInTaskbarWhenMinimized = true;
        }

        #endregion

        #region InterThread operations

        /// <summary>
        /// Thread safe form creation
        /// </summary>
        internal FrmFileOpDlgBase createFileOpDlgFormInWLThread() {
            // Builds the dialog on the form's thread. A caller on another thread blocks in Invoke
            // until the dialog object is returned.
            Trace.LogEnter("FrmWorkListMain", "createFileOpDlgFormInWLThread");
            if (InvokeRequired) {
                return Invoke(new DelCreateFileOpDlgForm(createFileOpDlgFormInWLThread)) as FrmFileOpDlgBase;
            }
            FrmFileOpDlgBase frm = new FrmFileOpDlgBase();
            return frm;
        }

        /// <summary>
        /// Blocks the calling thread until the user answers.
        /// </summary>
        internal DialogResult showMsgBoxInWLThread(string sMessage, string sTitle, MessageBoxButtons buttons, MessageBoxIcon icon) {
            Trace.LogEnter("FrmWorkListMain", "showMsgBoxInWLThread", "{0}, {1}", sMessage, sTitle);
            if (InvokeRequired) {
                return (DialogResult)Invoke(new DelMsgBoxNoOwner(showMsgBoxInWLThread), new object[] { sMessage, sTitle, buttons, icon });
            }
            // The message box is owned by the last opened modal dialog, so it appears above that
            // dialog.
            return MessageBox.Show(FormManager.I.LastOpenedModalDialog, sMessage, sTitle, buttons, icon);
        }

        /// <summary>
        /// Thread-safe call for show function
        /// </summary>
        internal void showFormInWLThread(FrmBase frm) {
            // Invoke is synchronous, so a caller on another thread waits until Show has returned
            // on the UI thread.
            Trace.LogEnter("FrmWorkListMain", "showFormInWLThread");
            if (InvokeRequired) {
                Invoke(new DelForm(showFormInWLThread), new object[] { frm });
                return;
            }

            frm.Show();
        }

        /// <summary>
        /// Thread-safe call for dialog function
        /// </summary>
        internal DialogResult showModalFormInWLThread(FrmBase frm) {
            // The dialog is owned by the current top-most form. The result travels back to the
            // caller through Invoke.
            Trace.LogEnter("FrmWorkListMain", "showModalFormInWLThread");
            if (InvokeRequired) {
                return (DialogResult)Invoke(new DelModalForm(showModalFormInWLThread), new object[] { frm });
            }
            return frm.ShowDialog(FormManager.I.TopMostForm);
        }
        #endregion

        #region Set Form Active

        internal override void activateWindow() {
            Trace.LogEnter("FrmWorkListMain", "activateWindow");
            activateWindow(false);
        }

        /// <summary>
        /// Passes false for forcing, so only the operating system check in the full overload can
        /// apply the minimize step.
        /// </summary>
        internal void activateWindow(bool bMinimizeHack) {
            activateWindow(bMinimizeHack, false);
        }
        /// <summary>
        /// Brings the window forward with several calls in a row: unhide, ShowWindow, BringToFront,
        /// SetForegroundWindow, Activate and Focus. An open top-most form is re-activated last, so
        /// it stays above the main window.
        /// </summary>
        internal void activateWindow(bool bMinimizeHack, bool forceMinimizeHack) {
            Trace.LogEnter("FrmWorkListMain", "activateWindow", "{0}", bMinimizeHack);
            if (InvokeRequired) {
                Invoke(new DelEmpty(activateWindow), new object[] { });
                return;
            }

            // Minimizing first happens when forced, or when requested on Windows 2000.
            if (forceMinimizeHack || (bMinimizeHack && WorklistMainClass.IsOSWin2000)) {
                //set to minimized to force correct activation
                //it seems to not work properly if the window has never been minimized
                //this may be necessary if the window is started hidden, which is necessary because
                //the signal handler is running but we never get slot 2
                WindowState = FormWindowState.Minimized;
            }

            unhideWindow();

            // SW_SHOW makes the window visible in its current state, without restoring or
            // maximizing it.
            APIHelper.ShowWindow(this.Handle, (int)ShowWindowCodes.SW_SHOW);

            BringToFront();
            APIHelper.SetForegroundWindow(this.Handle);
            Activate();
            Focus();
            if (FormManager.I.TopMostForm != null) {
                FormManager.I.TopMostForm.Activate();
            }
        }

        /// <summary>
        /// Restores the state the window had before it was minimized. A previous state of Minimized
        /// is skipped, so the window is not left minimized again.
        /// </summary>
        internal void unhideWindow() {
            Trace.LogEnter("FrmWorkListMain", "unhideWindow");
            if (InvokeRequired) {
                Invoke(new DelEmpty(unhideWindow), new object[] { });
                return;
            }

            if (m_prevWindowState != FormWindowState.Minimized) {
                WindowState = m_prevWindowState;
            }
        }

        /// <summary>
        /// Flashes the given window only when this form is minimized or hidden. A visible window
        /// does not need the user's attention drawn to it.
        /// </summary>
        internal void flashWindow(IntPtr hWndHandle) {
            Trace.LogEnter("FrmWorkListMain", "flashWindow");

            if (InvokeRequired) {
                Invoke(new DelIntPtr(flashWindow), new object[] { hWndHandle });
                return;
            }

            if (WindowState == FormWindowState.Minimized || !Visible) {
                APIHelper.FlashWindow(hWndHandle);
            }
        }
        /// <summary>
        /// Shorthand that flashes this form's own window handle.
        /// </summary>
        internal void flashWindow() {
            Trace.LogEnter("FrmWorkListMain", "flashWindow");
            flashWindow(Handle);
        }
        #endregion Set Form Active

        #region DownloadUpdate query

        /// <summary>
        /// The update query dialog is shown on the UI thread. Its result is written back into the
        /// event args, which the caller reads after the synchronous Invoke returns.
        /// </summary>
        internal void swUpdatersQueryDownloadUpdateInWLThread(QueryDownloadUpdateEventArgs e) {
            Trace.LogEnter("FrmWorkListMain", "swUpdatersQueryDownloadUpdateInWLThread");
            if (InvokeRequired) {
                Invoke(new DelSWUpdatersQueryDownloadUpdate(swUpdatersQueryDownloadUpdateInWLThread), new object[] { e });
                return;
            }
            e.QueryFormResult = e.QueryForm.ShowDialog(FormManager.I.TopMostForm);
        }
        #endregion

        #region unselectRow

        internal void unselectRow(Infragistics.Win.UltraWinGrid.UltraGridRow row) {
            Trace.LogEnter("FrmWorkListMain", "unselectRow");
            // The null check runs before any thread marshalling, so a null row never costs a
            // cross-thread call.
            if (row == null)
                return;
            if (InvokeRequired) {
                Invoke(new DelGridRow(unselectRow), new object[] { row });
                return;
            }

            // Errors while deselecting, for example on a row that is no longer valid, are ignored.
            try {
                row.Selected = false;
            }
            catch {
            }
        }

        #endregion unselectRow
        #region IBarcodeScan Members

        public void NewBarcodeScanned(BarcodeScanArgs args) {

            Trace.LogEnter("FrmWorkListMain", "NewBarcodeScanned", "{0}", args.ScannedBarcode);
            if (!(MainGridController.ActiveController == null)) {
                if (UserSettController.QuickAccess.BarCode_DoNothingWithScannedBarcode) {
                    //do nothing
                }
            }
        }

        #endregion
    } //end class
} //end namespace
