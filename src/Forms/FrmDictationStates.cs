/*
 * Shows a modal dialog where the user picks a new dictation state from four radio buttons,
 * confirms it in a message box, and then hands the choice and a reset-position flag to the caller.
 * The constructor applies the dictator role, which decides whether the suspend option is visible.
 * Callers may then change UserRole, preselect a state through SelectedDictationState, show the
 * dialog, and read SelectedDictationState and ResetDictationPosition after it returns OK. Each
 * radio button's CheckedChanged event sets whether OK is enabled, and OK asks for confirmation
 * before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Help;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// Class for the behaviour of the User Control dictation properties dialog box.
    /// </summary>
    public class FrmDictationStates : FrmBase
    {
        #region Constructors / Destructors

        /// <summary>
        /// Constructor for the class.
        /// </summary>
        public FrmDictationStates()
        {
            Trace.LogEnter(GetType().Name, "FrmDictationStates");

            //
            // Required for the Windows Form Designer
            //
            InitializeComponent();

            // Goes through the UserRole setter, so radDictSusp starts visible; a caller can set
            // another role after construction to hide it.
            UserRole = enWorklistUserRoleEnum.Dictator;

            HelpID = WLHelpIDs.IDH_SPEECHEXEC_USECASE_DICTATION_PROPERTIES;

            // Attention: The Checkbox is deactivated. Reason: Currently the decision is that the dictation posistion
            //            should not be reset automaticly (so the players of the active dictation are not affected). 
            //            This decision may be revised later.
            chkSetDictPos.Checked = false;

            // When the user setting forces automatic resets, the box is checked and locked so it
            // can't be turned off. Otherwise it stays unchecked, and its Enabled state is whatever
            // the resources set.
            if (UserSettController.QuickAccess.WL_AutomaticallyResetDictationPositionsWhenChangingDictationState)
            {
                chkSetDictPos.Checked = true;
                chkSetDictPos.Enabled = false;
            }

        }
        #endregion 

        #region Private Data

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.GroupBox grpNewDictState;
        private System.Windows.Forms.Panel panRadioButtons;
        private System.Windows.Forms.RadioButton radDictSusp;
        private System.Windows.Forms.RadioButton radTranPen;
        private System.Windows.Forms.RadioButton radTranSusp;
        private System.Windows.Forms.RadioButton radTranFin;
        private System.Windows.Forms.CheckBox chkSetDictPos;
        /// <summary>
        /// Cached by the UserRole setter. The SelectedDictationState setter reads it so it won't
        /// check the suspend button while that button is hidden.
        /// </summary>
        private bool isDictator;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer container only when disposing is true, and calls the base class in
        /// both cases.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            Trace.LogEnter(GetType().Name, "Dispose", "{0}", disposing);

            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region " Windows Form Designer generated code "
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmDictationStates));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblText = new System.Windows.Forms.Label();
            this.grpNewDictState = new System.Windows.Forms.GroupBox();
            this.panRadioButtons = new System.Windows.Forms.Panel();
            this.radTranFin = new System.Windows.Forms.RadioButton();
            this.radTranSusp = new System.Windows.Forms.RadioButton();
            this.radTranPen = new System.Windows.Forms.RadioButton();
            this.radDictSusp = new System.Windows.Forms.RadioButton();
            this.chkSetDictPos = new System.Windows.Forms.CheckBox();
            this.grpNewDictState.SuspendLayout();
            this.panRadioButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = resources.GetString("btnOK.AccessibleDescription");
            this.btnOK.AccessibleName = resources.GetString("btnOK.AccessibleName");
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOK.Anchor")));
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOK.Dock")));
            this.btnOK.Enabled = ((bool)(resources.GetObject("btnOK.Enabled")));
            this.btnOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOK.FlatStyle")));
            this.btnOK.Font = ((System.Drawing.Font)(resources.GetObject("btnOK.Font")));
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.ImageAlign")));
            this.btnOK.ImageIndex = ((int)(resources.GetObject("btnOK.ImageIndex")));
            this.btnOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOK.ImeMode")));
            this.btnOK.Location = ((System.Drawing.Point)(resources.GetObject("btnOK.Location")));
            this.btnOK.Name = "btnOK";
            this.btnOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOK.RightToLeft")));
            this.btnOK.Size = ((System.Drawing.Size)(resources.GetObject("btnOK.Size")));
            this.btnOK.TabIndex = ((int)(resources.GetObject("btnOK.TabIndex")));
            this.btnOK.Text = resources.GetString("btnOK.Text");
            this.btnOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.TextAlign")));
            this.btnOK.Visible = ((bool)(resources.GetObject("btnOK.Visible")));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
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
            this.btnHelp.Visible = ((bool)(resources.GetObject("btnHelp.Visible")));
            // 
            // lblText
            // 
            this.lblText.AccessibleDescription = resources.GetString("lblText.AccessibleDescription");
            this.lblText.AccessibleName = resources.GetString("lblText.AccessibleName");
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblText.Anchor")));
            this.lblText.AutoSize = ((bool)(resources.GetObject("lblText.AutoSize")));
            this.lblText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblText.Dock")));
            this.lblText.Enabled = ((bool)(resources.GetObject("lblText.Enabled")));
            this.lblText.Font = ((System.Drawing.Font)(resources.GetObject("lblText.Font")));
            this.lblText.Image = ((System.Drawing.Image)(resources.GetObject("lblText.Image")));
            this.lblText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblText.ImageAlign")));
            this.lblText.ImageIndex = ((int)(resources.GetObject("lblText.ImageIndex")));
            this.lblText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblText.ImeMode")));
            this.lblText.Location = ((System.Drawing.Point)(resources.GetObject("lblText.Location")));
            this.lblText.Name = "lblText";
            this.lblText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblText.RightToLeft")));
            this.lblText.Size = ((System.Drawing.Size)(resources.GetObject("lblText.Size")));
            this.lblText.TabIndex = ((int)(resources.GetObject("lblText.TabIndex")));
            this.lblText.Text = resources.GetString("lblText.Text");
            this.lblText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblText.TextAlign")));
            this.lblText.Visible = ((bool)(resources.GetObject("lblText.Visible")));
            // 
            // grpNewDictState
            // 
            this.grpNewDictState.AccessibleDescription = resources.GetString("grpNewDictState.AccessibleDescription");
            this.grpNewDictState.AccessibleName = resources.GetString("grpNewDictState.AccessibleName");
            this.grpNewDictState.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpNewDictState.Anchor")));
            this.grpNewDictState.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpNewDictState.BackgroundImage")));
            this.grpNewDictState.Controls.Add(this.panRadioButtons);
            this.grpNewDictState.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpNewDictState.Dock")));
            this.grpNewDictState.Enabled = ((bool)(resources.GetObject("grpNewDictState.Enabled")));
            this.grpNewDictState.Font = ((System.Drawing.Font)(resources.GetObject("grpNewDictState.Font")));
            this.grpNewDictState.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpNewDictState.ImeMode")));
            this.grpNewDictState.Location = ((System.Drawing.Point)(resources.GetObject("grpNewDictState.Location")));
            this.grpNewDictState.Name = "grpNewDictState";
            this.grpNewDictState.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpNewDictState.RightToLeft")));
            this.grpNewDictState.Size = ((System.Drawing.Size)(resources.GetObject("grpNewDictState.Size")));
            this.grpNewDictState.TabIndex = ((int)(resources.GetObject("grpNewDictState.TabIndex")));
            this.grpNewDictState.TabStop = false;
            this.grpNewDictState.Text = resources.GetString("grpNewDictState.Text");
            this.grpNewDictState.Visible = ((bool)(resources.GetObject("grpNewDictState.Visible")));
            // 
            // panRadioButtons
            // 
            this.panRadioButtons.AccessibleDescription = resources.GetString("panRadioButtons.AccessibleDescription");
            this.panRadioButtons.AccessibleName = resources.GetString("panRadioButtons.AccessibleName");
            this.panRadioButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panRadioButtons.Anchor")));
            this.panRadioButtons.AutoScroll = ((bool)(resources.GetObject("panRadioButtons.AutoScroll")));
            this.panRadioButtons.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panRadioButtons.AutoScrollMargin")));
            this.panRadioButtons.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panRadioButtons.AutoScrollMinSize")));
            this.panRadioButtons.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panRadioButtons.BackgroundImage")));
            this.panRadioButtons.Controls.Add(this.radTranFin);
            this.panRadioButtons.Controls.Add(this.radTranSusp);
            this.panRadioButtons.Controls.Add(this.radTranPen);
            this.panRadioButtons.Controls.Add(this.radDictSusp);
            this.panRadioButtons.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panRadioButtons.Dock")));
            this.panRadioButtons.DockPadding.Left = 5;
            this.panRadioButtons.DockPadding.Right = 5;
            this.panRadioButtons.DockPadding.Top = 5;
            this.panRadioButtons.Enabled = ((bool)(resources.GetObject("panRadioButtons.Enabled")));
            this.panRadioButtons.Font = ((System.Drawing.Font)(resources.GetObject("panRadioButtons.Font")));
            this.panRadioButtons.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panRadioButtons.ImeMode")));
            this.panRadioButtons.Location = ((System.Drawing.Point)(resources.GetObject("panRadioButtons.Location")));
            this.panRadioButtons.Name = "panRadioButtons";
            this.panRadioButtons.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panRadioButtons.RightToLeft")));
            this.panRadioButtons.Size = ((System.Drawing.Size)(resources.GetObject("panRadioButtons.Size")));
            this.panRadioButtons.TabIndex = ((int)(resources.GetObject("panRadioButtons.TabIndex")));
            this.panRadioButtons.Text = resources.GetString("panRadioButtons.Text");
            this.panRadioButtons.Visible = ((bool)(resources.GetObject("panRadioButtons.Visible")));
            // 
            // radTranFin
            // 
            this.radTranFin.AccessibleDescription = resources.GetString("radTranFin.AccessibleDescription");
            this.radTranFin.AccessibleName = resources.GetString("radTranFin.AccessibleName");
            this.radTranFin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radTranFin.Anchor")));
            this.radTranFin.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radTranFin.Appearance")));
            this.radTranFin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radTranFin.BackgroundImage")));
            this.radTranFin.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radTranFin.CheckAlign")));
            this.radTranFin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radTranFin.Dock")));
            this.radTranFin.Enabled = ((bool)(resources.GetObject("radTranFin.Enabled")));
            this.radTranFin.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radTranFin.FlatStyle")));
            this.radTranFin.Font = ((System.Drawing.Font)(resources.GetObject("radTranFin.Font")));
            this.radTranFin.Image = ((System.Drawing.Image)(resources.GetObject("radTranFin.Image")));
            this.radTranFin.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radTranFin.ImageAlign")));
            this.radTranFin.ImageIndex = ((int)(resources.GetObject("radTranFin.ImageIndex")));
            this.radTranFin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radTranFin.ImeMode")));
            this.radTranFin.Location = ((System.Drawing.Point)(resources.GetObject("radTranFin.Location")));
            this.radTranFin.Name = "radTranFin";
            this.radTranFin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radTranFin.RightToLeft")));
            this.radTranFin.Size = ((System.Drawing.Size)(resources.GetObject("radTranFin.Size")));
            this.radTranFin.TabIndex = ((int)(resources.GetObject("radTranFin.TabIndex")));
            this.radTranFin.Text = resources.GetString("radTranFin.Text");
            this.radTranFin.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radTranFin.TextAlign")));
            this.radTranFin.Visible = ((bool)(resources.GetObject("radTranFin.Visible")));
            this.radTranFin.CheckedChanged += new System.EventHandler(this.genericOnRadioButtonCheckedChanged);
            // 
            // radTranSusp
            // 
            this.radTranSusp.AccessibleDescription = resources.GetString("radTranSusp.AccessibleDescription");
            this.radTranSusp.AccessibleName = resources.GetString("radTranSusp.AccessibleName");
            this.radTranSusp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radTranSusp.Anchor")));
            this.radTranSusp.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radTranSusp.Appearance")));
            this.radTranSusp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radTranSusp.BackgroundImage")));
            this.radTranSusp.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radTranSusp.CheckAlign")));
            this.radTranSusp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radTranSusp.Dock")));
            this.radTranSusp.Enabled = ((bool)(resources.GetObject("radTranSusp.Enabled")));
            this.radTranSusp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radTranSusp.FlatStyle")));
            this.radTranSusp.Font = ((System.Drawing.Font)(resources.GetObject("radTranSusp.Font")));
            this.radTranSusp.Image = ((System.Drawing.Image)(resources.GetObject("radTranSusp.Image")));
            this.radTranSusp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radTranSusp.ImageAlign")));
            this.radTranSusp.ImageIndex = ((int)(resources.GetObject("radTranSusp.ImageIndex")));
            this.radTranSusp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radTranSusp.ImeMode")));
            this.radTranSusp.Location = ((System.Drawing.Point)(resources.GetObject("radTranSusp.Location")));
            this.radTranSusp.Name = "radTranSusp";
            this.radTranSusp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radTranSusp.RightToLeft")));
            this.radTranSusp.Size = ((System.Drawing.Size)(resources.GetObject("radTranSusp.Size")));
            this.radTranSusp.TabIndex = ((int)(resources.GetObject("radTranSusp.TabIndex")));
            this.radTranSusp.Text = resources.GetString("radTranSusp.Text");
            this.radTranSusp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radTranSusp.TextAlign")));
            this.radTranSusp.Visible = ((bool)(resources.GetObject("radTranSusp.Visible")));
            this.radTranSusp.CheckedChanged += new System.EventHandler(this.genericOnRadioButtonCheckedChanged);
            // 
            // radTranPen
            // 
            this.radTranPen.AccessibleDescription = resources.GetString("radTranPen.AccessibleDescription");
            this.radTranPen.AccessibleName = resources.GetString("radTranPen.AccessibleName");
            this.radTranPen.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radTranPen.Anchor")));
            this.radTranPen.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radTranPen.Appearance")));
            this.radTranPen.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radTranPen.BackgroundImage")));
            this.radTranPen.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radTranPen.CheckAlign")));
            this.radTranPen.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radTranPen.Dock")));
            this.radTranPen.Enabled = ((bool)(resources.GetObject("radTranPen.Enabled")));
            this.radTranPen.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radTranPen.FlatStyle")));
            this.radTranPen.Font = ((System.Drawing.Font)(resources.GetObject("radTranPen.Font")));
            this.radTranPen.Image = ((System.Drawing.Image)(resources.GetObject("radTranPen.Image")));
            this.radTranPen.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radTranPen.ImageAlign")));
            this.radTranPen.ImageIndex = ((int)(resources.GetObject("radTranPen.ImageIndex")));
            this.radTranPen.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radTranPen.ImeMode")));
            this.radTranPen.Location = ((System.Drawing.Point)(resources.GetObject("radTranPen.Location")));
            this.radTranPen.Name = "radTranPen";
            this.radTranPen.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radTranPen.RightToLeft")));
            this.radTranPen.Size = ((System.Drawing.Size)(resources.GetObject("radTranPen.Size")));
            this.radTranPen.TabIndex = ((int)(resources.GetObject("radTranPen.TabIndex")));
            this.radTranPen.Text = resources.GetString("radTranPen.Text");
            this.radTranPen.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radTranPen.TextAlign")));
            this.radTranPen.Visible = ((bool)(resources.GetObject("radTranPen.Visible")));
            this.radTranPen.CheckedChanged += new System.EventHandler(this.genericOnRadioButtonCheckedChanged);
            // 
            // radDictSusp
            // 
            this.radDictSusp.AccessibleDescription = resources.GetString("radDictSusp.AccessibleDescription");
            this.radDictSusp.AccessibleName = resources.GetString("radDictSusp.AccessibleName");
            this.radDictSusp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radDictSusp.Anchor")));
            this.radDictSusp.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radDictSusp.Appearance")));
            this.radDictSusp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radDictSusp.BackgroundImage")));
            this.radDictSusp.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radDictSusp.CheckAlign")));
            this.radDictSusp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radDictSusp.Dock")));
            this.radDictSusp.Enabled = ((bool)(resources.GetObject("radDictSusp.Enabled")));
            this.radDictSusp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radDictSusp.FlatStyle")));
            this.radDictSusp.Font = ((System.Drawing.Font)(resources.GetObject("radDictSusp.Font")));
            this.radDictSusp.Image = ((System.Drawing.Image)(resources.GetObject("radDictSusp.Image")));
            this.radDictSusp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radDictSusp.ImageAlign")));
            this.radDictSusp.ImageIndex = ((int)(resources.GetObject("radDictSusp.ImageIndex")));
            this.radDictSusp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radDictSusp.ImeMode")));
            this.radDictSusp.Location = ((System.Drawing.Point)(resources.GetObject("radDictSusp.Location")));
            this.radDictSusp.Name = "radDictSusp";
            this.radDictSusp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radDictSusp.RightToLeft")));
            this.radDictSusp.Size = ((System.Drawing.Size)(resources.GetObject("radDictSusp.Size")));
            this.radDictSusp.TabIndex = ((int)(resources.GetObject("radDictSusp.TabIndex")));
            this.radDictSusp.Text = resources.GetString("radDictSusp.Text");
            this.radDictSusp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radDictSusp.TextAlign")));
            this.radDictSusp.Visible = ((bool)(resources.GetObject("radDictSusp.Visible")));
            this.radDictSusp.CheckedChanged += new System.EventHandler(this.genericOnRadioButtonCheckedChanged);
            // 
            // chkSetDictPos
            // 
            this.chkSetDictPos.AccessibleDescription = resources.GetString("chkSetDictPos.AccessibleDescription");
            this.chkSetDictPos.AccessibleName = resources.GetString("chkSetDictPos.AccessibleName");
            this.chkSetDictPos.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkSetDictPos.Anchor")));
            this.chkSetDictPos.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkSetDictPos.Appearance")));
            this.chkSetDictPos.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkSetDictPos.BackgroundImage")));
            this.chkSetDictPos.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkSetDictPos.CheckAlign")));
            this.chkSetDictPos.Checked = true;
            this.chkSetDictPos.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSetDictPos.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkSetDictPos.Dock")));
            this.chkSetDictPos.Enabled = ((bool)(resources.GetObject("chkSetDictPos.Enabled")));
            this.chkSetDictPos.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkSetDictPos.FlatStyle")));
            this.chkSetDictPos.Font = ((System.Drawing.Font)(resources.GetObject("chkSetDictPos.Font")));
            this.chkSetDictPos.Image = ((System.Drawing.Image)(resources.GetObject("chkSetDictPos.Image")));
            this.chkSetDictPos.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkSetDictPos.ImageAlign")));
            this.chkSetDictPos.ImageIndex = ((int)(resources.GetObject("chkSetDictPos.ImageIndex")));
            this.chkSetDictPos.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkSetDictPos.ImeMode")));
            this.chkSetDictPos.Location = ((System.Drawing.Point)(resources.GetObject("chkSetDictPos.Location")));
            this.chkSetDictPos.Name = "chkSetDictPos";
            this.chkSetDictPos.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkSetDictPos.RightToLeft")));
            this.chkSetDictPos.Size = ((System.Drawing.Size)(resources.GetObject("chkSetDictPos.Size")));
            this.chkSetDictPos.TabIndex = ((int)(resources.GetObject("chkSetDictPos.TabIndex")));
            this.chkSetDictPos.Text = resources.GetString("chkSetDictPos.Text");
            this.chkSetDictPos.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkSetDictPos.TextAlign")));
            this.chkSetDictPos.Visible = ((bool)(resources.GetObject("chkSetDictPos.Visible")));
            // 
            // FrmDictationStates
            // 
            this.AcceptButton = this.btnOK;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btnCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.chkSetDictPos);
            this.Controls.Add(this.grpNewDictState);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FrmDictationStates";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.grpNewDictState.ResumeLayout(false);
            this.panRadioButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Utilities

        /// <summary>
        /// Set the role of the current user. The dictation can only be suspended by the dictator.
        /// </summary>
        internal enWorklistUserRoleEnum UserRole
        {
            set
            {
                // Only the Dictator role counts; every other role hides the suspend option.
                isDictator = value == enWorklistUserRoleEnum.Dictator;
                radDictSusp.Visible = isDictator;
            }
        }

        /// <summary>
        /// Get or set the selected new dictation state.
        /// </summary>
        internal enDictationState SelectedDictationState
        {
            get
            {
                // The buttons are tested in a fixed order. They share panRadioButtons, so normally
                // at most one is checked. Undefined is returned when none is checked, for example
                // before anything is selected.
                if (radDictSusp.Checked)
                {
                    return enDictationState.DS_Suspend;
                }
                else if (radTranPen.Checked)
                {
                    return enDictationState.DS_PendingSign;
                }
                else if (radTranSusp.Checked)
                {
                    return enDictationState.DS_PendingSignSusp;
                }
                else if (radTranFin.Checked)
                {
                    return enDictationState.DS_TransFinished;
                }
                else
                {
                    return enDictationState.Undefined;
                }
            }
            set
            {
                RadioButton rad;
                // Maps each of the four supported states to its button; any other value maps to
                // null.
                switch (value)
                {
                    case enDictationState.DS_Suspend:
                        rad = radDictSusp;
                        break;
                    case enDictationState.DS_PendingSign:
                        rad = radTranPen;
                        break;
                    case enDictationState.DS_PendingSignSusp:
                        rad = radTranSusp;
                        break;
                    case enDictationState.DS_TransFinished:
                        rad = radTranFin;
                        break;
                    default:
                        rad = null;
                        break;
                }
                // A null or disallowed target leaves the current selection as it is, and no button
                // is cleared. For example, setting DS_Suspend while UserRole is not Dictator
                // changes nothing, and so does setting Undefined.
                if (rad != null && (rad != radDictSusp || isDictator))
                {
                    // Checking the button raises CheckedChanged, which enables OK through
                    // genericOnRadioButtonCheckedChanged.
                    rad.Checked = true;
                }
            }
        }

        /// <summary>
        /// Gets a flag that is used to automaticly reset the dictation position during transition.
        /// </summary>
        internal bool ResetDictationPosition
        {
            get
            {
                // Reads the checkbox directly, so the value reflects the user's last edit or the
                // constructor's forced setting.
                return chkSetDictPos.Checked;
            }
        }

        #endregion

        #region Event Handler

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DialogResult msgboxDialogResult;

            Trace.LogEnter(GetType().Name, "btnOK_Click");

            // if OK was pressed, ask the user if this is also what he wants.
            msgboxDialogResult = MessageBox.Show(this, ResManWLStrings.GetString(WLResIDs.MESSAGE_CONFIRM_CHANGE_DICT_STATE), Text,
                                                       MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            // Only an OK in the confirmation box turns into an OK result. Any other answer becomes
            // Cancel. Either assignment closes the form when it is shown modally, so the user
            // can't revise the choice after declining.
            DialogResult = (msgboxDialogResult == DialogResult.OK) ? DialogResult.OK : DialogResult.Cancel;
        }

        private void genericOnRadioButtonCheckedChanged(object sender, System.EventArgs e)
        {
            Trace.LogEnter(GetType().Name, "genericOnRadioButtonCheckedChanged");

            // Senders that are not radio buttons are ignored, and OK keeps its current state.
            RadioButton selectedRadioButton = sender as RadioButton;

            if (selectedRadioButton != null)
            {
                // Both the unchecked and the newly checked button raise this event. OK follows the
                // sender's Checked value, so whichever event arrives last decides whether OK ends
                // up enabled.
                btnOK.Enabled = selectedRadioButton.Checked;
            }

        }
        #endregion

    }
}
