/*
 * Shows a modal question dialog for file operations with Yes, Yes to All, No, No to All and Cancel
 * buttons, and records which one was chosen in FileOpDialogResult. Every button click and the
 * Escape key go through onCommonButtonClick, which maps the sender to a result and closes the
 * dialog. If AutoDismissTime is above zero, ShowDialog starts a one-shot timer first. When that
 * timer fires, the dialog closes with AutoDismissDialogResult as if the user had answered. Callers
 * should read FileOpDialogResult after ShowDialog returns, because the WinForms DialogResult is
 * Cancel for every path.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs
{
	public class FrmFileOpDlgBase : Zentevik.GALNENIA.SpeechExec.UICommon.Forms.FrmBase
	{
		/// <summary>
		/// Result copied into FileOpDialogResult when the auto-close timer fires on a modal dialog.
		/// </summary>
		internal enFileOpDialogResult AutoDismissDialogResult = enFileOpDialogResult.NO;

		/// <summary>
		/// Stays NO unless a button, the Escape key or the timer sets it, so closing the window any
		/// other way reads as NO.
		/// </summary>
		internal enFileOpDialogResult FileOpDialogResult = enFileOpDialogResult.NO;

		private System.Windows.Forms.Button btnYes;

		private System.Windows.Forms.Button btnYesAll;

		private System.Windows.Forms.Button btnNoAll;

		private System.Windows.Forms.Button btnNo;

		private System.Windows.Forms.Button btnCancel;

		private System.Windows.Forms.MessageBoxIcon m_icon = System.Windows.Forms.MessageBoxIcon.None;

		private System.Windows.Forms.Label lblMessage;

		private System.Windows.Forms.PictureBox pic;

		private System.Windows.Forms.Panel panButtons;

		private System.Windows.Forms.Panel panCancel;

		private System.Windows.Forms.Panel panNoAll;

		private System.Windows.Forms.Panel panYes;

		private System.Windows.Forms.Panel panYesAll;

		private System.Windows.Forms.Panel panNo;

		private System.Timers.Timer timerAutoClose;

		/// <summary>
		/// Whole seconds; zero or less turns auto-dismiss off, as AutoDismiss shows.
		/// </summary>
		private int autoDismissTime;

		private System.ComponentModel.IContainer components = null;

		public FrmFileOpDlgBase()
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmFileOpDlgBase", "FrmFileOpDlgBase");
			InitializeComponent();
			RestoreSizeInFirstPaint = false;
			DialogIcon = System.Windows.Forms.MessageBoxIcon.Question;
		}
		
		protected override void Dispose(bool disposing)
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmFileOpDlgBase", "Dispose", "{0}", disposing);
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmFileOpDlgBase));
			this.btnYes = new System.Windows.Forms.Button();
			this.btnYesAll = new System.Windows.Forms.Button();
			this.btnNoAll = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pic = new System.Windows.Forms.PictureBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.panButtons = new System.Windows.Forms.Panel();
			this.panYes = new System.Windows.Forms.Panel();
			this.panYesAll = new System.Windows.Forms.Panel();
			this.panNo = new System.Windows.Forms.Panel();
			this.panNoAll = new System.Windows.Forms.Panel();
			this.panCancel = new System.Windows.Forms.Panel();
			this.timerAutoClose = new System.Timers.Timer();
			this.panButtons.SuspendLayout();
			this.panYes.SuspendLayout();
			this.panYesAll.SuspendLayout();
			this.panNo.SuspendLayout();
			this.panNoAll.SuspendLayout();
			this.panCancel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.timerAutoClose)).BeginInit();
			this.SuspendLayout();
			// 
			// btnYes
			// 
			this.btnYes.AccessibleDescription = resources.GetString("btnYes.AccessibleDescription");
			this.btnYes.AccessibleName = resources.GetString("btnYes.AccessibleName");
			this.btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnYes.Anchor")));
			this.btnYes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnYes.BackgroundImage")));
			this.btnYes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnYes.Dock")));
			this.btnYes.Enabled = ((bool)(resources.GetObject("btnYes.Enabled")));
			this.btnYes.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnYes.FlatStyle")));
			this.btnYes.Font = ((System.Drawing.Font)(resources.GetObject("btnYes.Font")));
			this.btnYes.Image = ((System.Drawing.Image)(resources.GetObject("btnYes.Image")));
			this.btnYes.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnYes.ImageAlign")));
			this.btnYes.ImageIndex = ((int)(resources.GetObject("btnYes.ImageIndex")));
			this.btnYes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnYes.ImeMode")));
			this.btnYes.Location = ((System.Drawing.Point)(resources.GetObject("btnYes.Location")));
			this.btnYes.Name = "btnYes";
			this.btnYes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnYes.RightToLeft")));
			this.btnYes.Size = ((System.Drawing.Size)(resources.GetObject("btnYes.Size")));
			this.btnYes.TabIndex = ((int)(resources.GetObject("btnYes.TabIndex")));
			this.btnYes.Text = resources.GetString("btnYes.Text");
			this.btnYes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnYes.TextAlign")));
			this.btnYes.Visible = ((bool)(resources.GetObject("btnYes.Visible")));
			this.btnYes.Click += new System.EventHandler(onCommonButtonClick);
			// 
			// btnYesAll
			// 
			this.btnYesAll.AccessibleDescription = resources.GetString("btnYesAll.AccessibleDescription");
			this.btnYesAll.AccessibleName = resources.GetString("btnYesAll.AccessibleName");
			this.btnYesAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnYesAll.Anchor")));
			this.btnYesAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnYesAll.BackgroundImage")));
			this.btnYesAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnYesAll.Dock")));
			this.btnYesAll.Enabled = ((bool)(resources.GetObject("btnYesAll.Enabled")));
			this.btnYesAll.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnYesAll.FlatStyle")));
			this.btnYesAll.Font = ((System.Drawing.Font)(resources.GetObject("btnYesAll.Font")));
			this.btnYesAll.Image = ((System.Drawing.Image)(resources.GetObject("btnYesAll.Image")));
			this.btnYesAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnYesAll.ImageAlign")));
			this.btnYesAll.ImageIndex = ((int)(resources.GetObject("btnYesAll.ImageIndex")));
			this.btnYesAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnYesAll.ImeMode")));
			this.btnYesAll.Location = ((System.Drawing.Point)(resources.GetObject("btnYesAll.Location")));
			this.btnYesAll.Name = "btnYesAll";
			this.btnYesAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnYesAll.RightToLeft")));
			this.btnYesAll.Size = ((System.Drawing.Size)(resources.GetObject("btnYesAll.Size")));
			this.btnYesAll.TabIndex = ((int)(resources.GetObject("btnYesAll.TabIndex")));
			this.btnYesAll.Text = resources.GetString("btnYesAll.Text");
			this.btnYesAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnYesAll.TextAlign")));
			this.btnYesAll.Visible = ((bool)(resources.GetObject("btnYesAll.Visible")));
			this.btnYesAll.Click += new System.EventHandler(onCommonButtonClick);
			// 
			// btnNoAll
			// 
			this.btnNoAll.AccessibleDescription = resources.GetString("btnNoAll.AccessibleDescription");
			this.btnNoAll.AccessibleName = resources.GetString("btnNoAll.AccessibleName");
			this.btnNoAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnNoAll.Anchor")));
			this.btnNoAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNoAll.BackgroundImage")));
			this.btnNoAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnNoAll.Dock")));
			this.btnNoAll.Enabled = ((bool)(resources.GetObject("btnNoAll.Enabled")));
			this.btnNoAll.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnNoAll.FlatStyle")));
			this.btnNoAll.Font = ((System.Drawing.Font)(resources.GetObject("btnNoAll.Font")));
			this.btnNoAll.Image = ((System.Drawing.Image)(resources.GetObject("btnNoAll.Image")));
			this.btnNoAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnNoAll.ImageAlign")));
			this.btnNoAll.ImageIndex = ((int)(resources.GetObject("btnNoAll.ImageIndex")));
			this.btnNoAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnNoAll.ImeMode")));
			this.btnNoAll.Location = ((System.Drawing.Point)(resources.GetObject("btnNoAll.Location")));
			this.btnNoAll.Name = "btnNoAll";
			this.btnNoAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnNoAll.RightToLeft")));
			this.btnNoAll.Size = ((System.Drawing.Size)(resources.GetObject("btnNoAll.Size")));
			this.btnNoAll.TabIndex = ((int)(resources.GetObject("btnNoAll.TabIndex")));
			this.btnNoAll.Text = resources.GetString("btnNoAll.Text");
			this.btnNoAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnNoAll.TextAlign")));
			this.btnNoAll.Visible = ((bool)(resources.GetObject("btnNoAll.Visible")));
			this.btnNoAll.Click += new System.EventHandler(onCommonButtonClick);
			// 
			// btnNo
			// 
			this.btnNo.AccessibleDescription = resources.GetString("btnNo.AccessibleDescription");
			this.btnNo.AccessibleName = resources.GetString("btnNo.AccessibleName");
			this.btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnNo.Anchor")));
			this.btnNo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNo.BackgroundImage")));
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnNo.Dock")));
			this.btnNo.Enabled = ((bool)(resources.GetObject("btnNo.Enabled")));
			this.btnNo.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnNo.FlatStyle")));
			this.btnNo.Font = ((System.Drawing.Font)(resources.GetObject("btnNo.Font")));
			this.btnNo.Image = ((System.Drawing.Image)(resources.GetObject("btnNo.Image")));
			this.btnNo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnNo.ImageAlign")));
			this.btnNo.ImageIndex = ((int)(resources.GetObject("btnNo.ImageIndex")));
			this.btnNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnNo.ImeMode")));
			this.btnNo.Location = ((System.Drawing.Point)(resources.GetObject("btnNo.Location")));
			this.btnNo.Name = "btnNo";
			this.btnNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnNo.RightToLeft")));
			this.btnNo.Size = ((System.Drawing.Size)(resources.GetObject("btnNo.Size")));
			this.btnNo.TabIndex = ((int)(resources.GetObject("btnNo.TabIndex")));
			this.btnNo.Text = resources.GetString("btnNo.Text");
			this.btnNo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnNo.TextAlign")));
			this.btnNo.Visible = ((bool)(resources.GetObject("btnNo.Visible")));
			this.btnNo.Click += new System.EventHandler(onCommonButtonClick);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
			this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
			this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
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
			this.btnCancel.Click += new System.EventHandler(onCommonButtonClick);
			// 
			// pic
			// 
			this.pic.AccessibleDescription = resources.GetString("pic.AccessibleDescription");
			this.pic.AccessibleName = resources.GetString("pic.AccessibleName");
			this.pic.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pic.Anchor")));
			this.pic.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pic.BackgroundImage")));
			this.pic.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pic.Dock")));
			this.pic.Enabled = ((bool)(resources.GetObject("pic.Enabled")));
			this.pic.Font = ((System.Drawing.Font)(resources.GetObject("pic.Font")));
			this.pic.Image = ((System.Drawing.Image)(resources.GetObject("pic.Image")));
			this.pic.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pic.ImeMode")));
			this.pic.Location = ((System.Drawing.Point)(resources.GetObject("pic.Location")));
			this.pic.Name = "pic";
			this.pic.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pic.RightToLeft")));
			this.pic.Size = ((System.Drawing.Size)(resources.GetObject("pic.Size")));
			this.pic.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pic.SizeMode")));
			this.pic.TabIndex = ((int)(resources.GetObject("pic.TabIndex")));
			this.pic.TabStop = false;
			this.pic.Text = resources.GetString("pic.Text");
			this.pic.Visible = ((bool)(resources.GetObject("pic.Visible")));
			// 
			// lblMessage
			// 
			this.lblMessage.AccessibleDescription = resources.GetString("lblMessage.AccessibleDescription");
			this.lblMessage.AccessibleName = resources.GetString("lblMessage.AccessibleName");
			this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblMessage.Anchor")));
			this.lblMessage.AutoSize = ((bool)(resources.GetObject("lblMessage.AutoSize")));
			this.lblMessage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblMessage.Dock")));
			this.lblMessage.Enabled = ((bool)(resources.GetObject("lblMessage.Enabled")));
			this.lblMessage.Font = ((System.Drawing.Font)(resources.GetObject("lblMessage.Font")));
			this.lblMessage.Image = ((System.Drawing.Image)(resources.GetObject("lblMessage.Image")));
			this.lblMessage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMessage.ImageAlign")));
			this.lblMessage.ImageIndex = ((int)(resources.GetObject("lblMessage.ImageIndex")));
			this.lblMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblMessage.ImeMode")));
			this.lblMessage.Location = ((System.Drawing.Point)(resources.GetObject("lblMessage.Location")));
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblMessage.RightToLeft")));
			this.lblMessage.Size = ((System.Drawing.Size)(resources.GetObject("lblMessage.Size")));
			this.lblMessage.TabIndex = ((int)(resources.GetObject("lblMessage.TabIndex")));
			this.lblMessage.Text = resources.GetString("lblMessage.Text");
			this.lblMessage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMessage.TextAlign")));
			this.lblMessage.Visible = ((bool)(resources.GetObject("lblMessage.Visible")));
			// 
			// panButtons
			// 
			this.panButtons.AccessibleDescription = resources.GetString("panButtons.AccessibleDescription");
			this.panButtons.AccessibleName = resources.GetString("panButtons.AccessibleName");
			this.panButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panButtons.Anchor")));
			this.panButtons.AutoScroll = ((bool)(resources.GetObject("panButtons.AutoScroll")));
			this.panButtons.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panButtons.AutoScrollMargin")));
			this.panButtons.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panButtons.AutoScrollMinSize")));
			this.panButtons.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panButtons.BackgroundImage")));
			this.panButtons.Controls.Add(this.panYes);
			this.panButtons.Controls.Add(this.panYesAll);
			this.panButtons.Controls.Add(this.panNo);
			this.panButtons.Controls.Add(this.panNoAll);
			this.panButtons.Controls.Add(this.panCancel);
			this.panButtons.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panButtons.Dock")));
			this.panButtons.Enabled = ((bool)(resources.GetObject("panButtons.Enabled")));
			this.panButtons.Font = ((System.Drawing.Font)(resources.GetObject("panButtons.Font")));
			this.panButtons.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panButtons.ImeMode")));
			this.panButtons.Location = ((System.Drawing.Point)(resources.GetObject("panButtons.Location")));
			this.panButtons.Name = "panButtons";
			this.panButtons.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panButtons.RightToLeft")));
			this.panButtons.Size = ((System.Drawing.Size)(resources.GetObject("panButtons.Size")));
			this.panButtons.TabIndex = ((int)(resources.GetObject("panButtons.TabIndex")));
			this.panButtons.Text = resources.GetString("panButtons.Text");
			this.panButtons.Visible = ((bool)(resources.GetObject("panButtons.Visible")));
			// 
			// panYes
			// 
			this.panYes.AccessibleDescription = resources.GetString("panYes.AccessibleDescription");
			this.panYes.AccessibleName = resources.GetString("panYes.AccessibleName");
			this.panYes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panYes.Anchor")));
			this.panYes.AutoScroll = ((bool)(resources.GetObject("panYes.AutoScroll")));
			this.panYes.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panYes.AutoScrollMargin")));
			this.panYes.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panYes.AutoScrollMinSize")));
			this.panYes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panYes.BackgroundImage")));
			this.panYes.Controls.Add(this.btnYes);
			this.panYes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panYes.Dock")));
			this.panYes.Enabled = ((bool)(resources.GetObject("panYes.Enabled")));
			this.panYes.Font = ((System.Drawing.Font)(resources.GetObject("panYes.Font")));
			this.panYes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panYes.ImeMode")));
			this.panYes.Location = ((System.Drawing.Point)(resources.GetObject("panYes.Location")));
			this.panYes.Name = "panYes";
			this.panYes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panYes.RightToLeft")));
			this.panYes.Size = ((System.Drawing.Size)(resources.GetObject("panYes.Size")));
			this.panYes.TabIndex = ((int)(resources.GetObject("panYes.TabIndex")));
			this.panYes.Text = resources.GetString("panYes.Text");
			this.panYes.Visible = ((bool)(resources.GetObject("panYes.Visible")));
			// 
			// panYesAll
			// 
			this.panYesAll.AccessibleDescription = resources.GetString("panYesAll.AccessibleDescription");
			this.panYesAll.AccessibleName = resources.GetString("panYesAll.AccessibleName");
			this.panYesAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panYesAll.Anchor")));
			this.panYesAll.AutoScroll = ((bool)(resources.GetObject("panYesAll.AutoScroll")));
			this.panYesAll.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panYesAll.AutoScrollMargin")));
			this.panYesAll.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panYesAll.AutoScrollMinSize")));
			this.panYesAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panYesAll.BackgroundImage")));
			this.panYesAll.Controls.Add(this.btnYesAll);
			this.panYesAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panYesAll.Dock")));
			this.panYesAll.Enabled = ((bool)(resources.GetObject("panYesAll.Enabled")));
			this.panYesAll.Font = ((System.Drawing.Font)(resources.GetObject("panYesAll.Font")));
			this.panYesAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panYesAll.ImeMode")));
			this.panYesAll.Location = ((System.Drawing.Point)(resources.GetObject("panYesAll.Location")));
			this.panYesAll.Name = "panYesAll";
			this.panYesAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panYesAll.RightToLeft")));
			this.panYesAll.Size = ((System.Drawing.Size)(resources.GetObject("panYesAll.Size")));
			this.panYesAll.TabIndex = ((int)(resources.GetObject("panYesAll.TabIndex")));
			this.panYesAll.Text = resources.GetString("panYesAll.Text");
			this.panYesAll.Visible = ((bool)(resources.GetObject("panYesAll.Visible")));
			// 
			// panNo
			// 
			this.panNo.AccessibleDescription = resources.GetString("panNo.AccessibleDescription");
			this.panNo.AccessibleName = resources.GetString("panNo.AccessibleName");
			this.panNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panNo.Anchor")));
			this.panNo.AutoScroll = ((bool)(resources.GetObject("panNo.AutoScroll")));
			this.panNo.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panNo.AutoScrollMargin")));
			this.panNo.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panNo.AutoScrollMinSize")));
			this.panNo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panNo.BackgroundImage")));
			this.panNo.Controls.Add(this.btnNo);
			this.panNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panNo.Dock")));
			this.panNo.Enabled = ((bool)(resources.GetObject("panNo.Enabled")));
			this.panNo.Font = ((System.Drawing.Font)(resources.GetObject("panNo.Font")));
			this.panNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panNo.ImeMode")));
			this.panNo.Location = ((System.Drawing.Point)(resources.GetObject("panNo.Location")));
			this.panNo.Name = "panNo";
			this.panNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panNo.RightToLeft")));
			this.panNo.Size = ((System.Drawing.Size)(resources.GetObject("panNo.Size")));
			this.panNo.TabIndex = ((int)(resources.GetObject("panNo.TabIndex")));
			this.panNo.Text = resources.GetString("panNo.Text");
			this.panNo.Visible = ((bool)(resources.GetObject("panNo.Visible")));
			// 
			// panNoAll
			// 
			this.panNoAll.AccessibleDescription = resources.GetString("panNoAll.AccessibleDescription");
			this.panNoAll.AccessibleName = resources.GetString("panNoAll.AccessibleName");
			this.panNoAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panNoAll.Anchor")));
			this.panNoAll.AutoScroll = ((bool)(resources.GetObject("panNoAll.AutoScroll")));
			this.panNoAll.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panNoAll.AutoScrollMargin")));
			this.panNoAll.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panNoAll.AutoScrollMinSize")));
			this.panNoAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panNoAll.BackgroundImage")));
			this.panNoAll.Controls.Add(this.btnNoAll);
			this.panNoAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panNoAll.Dock")));
			this.panNoAll.Enabled = ((bool)(resources.GetObject("panNoAll.Enabled")));
			this.panNoAll.Font = ((System.Drawing.Font)(resources.GetObject("panNoAll.Font")));
			this.panNoAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panNoAll.ImeMode")));
			this.panNoAll.Location = ((System.Drawing.Point)(resources.GetObject("panNoAll.Location")));
			this.panNoAll.Name = "panNoAll";
			this.panNoAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panNoAll.RightToLeft")));
			this.panNoAll.Size = ((System.Drawing.Size)(resources.GetObject("panNoAll.Size")));
			this.panNoAll.TabIndex = ((int)(resources.GetObject("panNoAll.TabIndex")));
			this.panNoAll.Text = resources.GetString("panNoAll.Text");
			this.panNoAll.Visible = ((bool)(resources.GetObject("panNoAll.Visible")));
			// 
			// panCancel
			// 
			this.panCancel.AccessibleDescription = resources.GetString("panCancel.AccessibleDescription");
			this.panCancel.AccessibleName = resources.GetString("panCancel.AccessibleName");
			this.panCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panCancel.Anchor")));
			this.panCancel.AutoScroll = ((bool)(resources.GetObject("panCancel.AutoScroll")));
			this.panCancel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panCancel.AutoScrollMargin")));
			this.panCancel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panCancel.AutoScrollMinSize")));
			this.panCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panCancel.BackgroundImage")));
			this.panCancel.Controls.Add(this.btnCancel);
			this.panCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panCancel.Dock")));
			this.panCancel.Enabled = ((bool)(resources.GetObject("panCancel.Enabled")));
			this.panCancel.Font = ((System.Drawing.Font)(resources.GetObject("panCancel.Font")));
			this.panCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panCancel.ImeMode")));
			this.panCancel.Location = ((System.Drawing.Point)(resources.GetObject("panCancel.Location")));
			this.panCancel.Name = "panCancel";
			this.panCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panCancel.RightToLeft")));
			this.panCancel.Size = ((System.Drawing.Size)(resources.GetObject("panCancel.Size")));
			this.panCancel.TabIndex = ((int)(resources.GetObject("panCancel.TabIndex")));
			this.panCancel.Text = resources.GetString("panCancel.Text");
			this.panCancel.Visible = ((bool)(resources.GetObject("panCancel.Visible")));
			// 
			// timerAutoClose
			// 
			this.timerAutoClose.AutoReset = false;
			this.timerAutoClose.SynchronizingObject = this;
			this.timerAutoClose.Elapsed += new System.Timers.ElapsedEventHandler(timerAutoClose_Elapsed);
			// 
			// FrmFileOpDlgBase
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.panButtons);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.pic);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FrmFileOpDlgBase";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(FrmFileOpDlgBase_KeyDown);
			this.panButtons.ResumeLayout(false);
			this.panYes.ResumeLayout(false);
			this.panYesAll.ResumeLayout(false);
			this.panNo.ResumeLayout(false);
			this.panNoAll.ResumeLayout(false);
			this.panCancel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.timerAutoClose)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// The else branch catches btnCancel and any other sender, which includes the Escape key
		/// path that passes btnCancel.
		/// </summary>
		private void onCommonButtonClick(object sender, System.EventArgs e)
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmFileOpDlgBase", "onCommonButtonClick");

			FileOpDialogResult = (sender == btnYes ? enFileOpDialogResult.YES :
				(sender == btnYesAll ? enFileOpDialogResult.YES_ALL :
				(sender == btnNo ? enFileOpDialogResult.NO :
				(sender == btnNoAll ? enFileOpDialogResult.NO_ALL :
				(enFileOpDialogResult.CANCEL)))));

			// Setting DialogResult on a modal form ends ShowDialog; the real answer is carried in
			// FileOpDialogResult.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// Takes seconds and converts them to milliseconds; enabling it with zero or less fails,
		/// because System.Timers.Timer rejects an Interval that is not positive.
		/// </summary>
		protected void SetAutoCloseTimer(bool bAutoCloseEnabled, int iAutoCloseIntervalSeconds)
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmFileOpDlgBase", "SetAutoCloseTimer",
				"{0}, {1}",
				bAutoCloseEnabled, iAutoCloseIntervalSeconds);

			if (!bAutoCloseEnabled)
			{
				timerAutoClose.Stop();
				return;
			}

			// Convert iAutoCloseIntervalSeconds to milliseconds for our call to the timer.
			// How this is handled depends on whether or not the timer is enabled.
			// If it is running then we'll stop it, change the timer setting and
			// then reenable it.  If it's currently disabled we'll change
			// the interval (time) but not enable the timer until later.
			iAutoCloseIntervalSeconds = iAutoCloseIntervalSeconds * 1000;
			// For example, 30 seconds becomes 30000 ms. A running timer is always stopped, so
			// the countdown starts again from the full interval.
			if (timerAutoClose.Enabled)
			{
				timerAutoClose.Stop();
				timerAutoClose.Interval = (double) iAutoCloseIntervalSeconds;
			}
			else if (!timerAutoClose.Enabled)
			{
				timerAutoClose.Interval = (double) iAutoCloseIntervalSeconds;
			}

			// Only reached when enabling, so this always starts the timer.
			timerAutoClose.Enabled = bAutoCloseEnabled;
		}

		/// <summary>
		/// SynchronizingObject is set to the form, so this handler runs on the UI thread and may
		/// touch the form directly. AutoReset is false, so it fires only once per start.
		/// </summary>
		private void timerAutoClose_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmFileOpDlgBase", "timerAutoClose_Elapsed");
			// A form shown without ShowDialog has no dialog loop to end, so it is closed outright
			// instead.
			if (!Modal)
			{
				Close();
			}
			else
			{
				FileOpDialogResult = AutoDismissDialogResult;

				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Cover for Form.ShowDialog that will allow us to set automatic responses.
		/// </summary>
		public override System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmFileOpDlgBase", "ShowDialog");

			// If we have an automatic time then we want to start the timer
			// before showing the dialog.
			if (this.AutoDismiss)
			{
				SetAutoCloseTimer(true, autoDismissTime);
			}

			// show the dialog.
			System.Windows.Forms.DialogResult result = base.ShowDialog(owner);
			// Stops a countdown that is still pending when the user answers first, so it cannot
			// fire against a later showing of this form.
			timerAutoClose.Stop();
			return result;
		}

		private void FrmFileOpDlgBase_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Handled as a Cancel click, so Escape yields CANCEL rather than the NO that btnNo's
			// DialogResult would suggest.
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				onCommonButtonClick(btnCancel, null);
			}
		}

		[System.ComponentModel.Browsable(true)]
		internal bool AutoDismiss
		{
			get
			{
				// For example, AutoDismissTime = 15 makes this true and ShowDialog arms a 15000 ms
				// timer.
				return autoDismissTime > 0;
			}
		}

		[System.ComponentModel.Browsable(true)]
		internal int AutoDismissTime
		{
			set
			{
				autoDismissTime = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		internal virtual System.Windows.Forms.MessageBoxIcon DialogIcon
		{
			get
			{
				return m_icon;
			}
			set
			{
				m_icon = value;
				
				// Convert the MessageBoxIcon into a regular icon.  We'll be
				// using it when setting the picture in the dialog.
				System.Drawing.Icon icon =
					(m_icon == System.Windows.Forms.MessageBoxIcon.Stop	? System.Drawing.SystemIcons.Error :
					(m_icon == System.Windows.Forms.MessageBoxIcon.Error	? System.Drawing.SystemIcons.Error :
					(m_icon == System.Windows.Forms.MessageBoxIcon.Hand		? System.Drawing.SystemIcons.Error :
					(m_icon == System.Windows.Forms.MessageBoxIcon.Question	? System.Drawing.SystemIcons.Question :
					(m_icon == System.Windows.Forms.MessageBoxIcon.Asterisk	? System.Drawing.SystemIcons.Information :
					(m_icon == System.Windows.Forms.MessageBoxIcon.Information	? System.Drawing.SystemIcons.Information :
					null))))));

				// Now convert to a bitmap since that's the format required by the
				// visual environment.
				System.Drawing.Bitmap tmpBitmap = null;
				// MessageBoxIcon values not mapped above, such as None, leave icon null, so the
				// picture is cleared.
				if (icon != null)
				{
					tmpBitmap = System.Drawing.Bitmap.FromHicon(icon.Handle);
				}

				// Now assign that bitmap to the picture that's shown during
				// the dialog.
				pic.Image = tmpBitmap;
			}
		}

		[System.ComponentModel.Browsable(true)]
		internal virtual System.String DialogMessageText
		{
			get
			{
				return lblMessage.Text;
			}
			set
			{
				lblMessage.Text = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		internal virtual bool YesNoAllButtonsVisible
		{
			set
			{
				// Both "all" buttons are shown or hidden together by toggling their host panels,
				// not the buttons themselves.
				panNoAll.Visible = panYesAll.Visible = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		internal virtual bool CancelButtonVisible
		{
			set
			{
				panCancel.Visible = value;
			}
		}
	}
}
