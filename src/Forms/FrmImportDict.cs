using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Import;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	/// <summary>
	/// Import dialog: the ImportPanel lists the chosen files, below it the destination worklist
	/// folder (asked from the caller through RequestDestinationFolder) and whether the source
	/// files are deleted after the copy. OK is possible once files and a destination are chosen.
	/// </summary>
	internal class FrmImportDict : FrmBase
	{
		private ImportPanel	m_panImport;
		private Label		m_lblDestination;
		private TextBox		m_txtDestination;
		private Button		m_btnBrowseDestination;
		private CheckBox	m_chkDeleteSourceFiles;
		private Button		m_btnOK;
		private Button		m_btnCancel;
		private string		m_sDestinationPhysPath = "";

		/// <summary>
		/// Raised by the destination browse button; the handler fills NewFolderPath (and the
		/// text to show) or leaves it empty when the user cancelled.
		/// </summary>
		internal event BrowseForFolderEventHandler RequestDestinationFolder;

		internal FrmImportDict()
		{
			Trace.LogEnter("FrmImportDict", "FrmImportDict");
			InitializeComponent();
			this.Text = ResManWLStrings.GetString(WLResIDs.FORM_TITLE_IMPORT_TO_FOLDER);
			m_panImport.FileListCountChanged += new EventHandler(this.onFileListCountChanged);
			updateOKButtonState();
		}

		private void InitializeComponent()
		{
			this.m_panImport			= new ImportPanel();
			this.m_lblDestination		= new Label();
			this.m_txtDestination		= new TextBox();
			this.m_btnBrowseDestination	= new Button();
			this.m_chkDeleteSourceFiles	= new CheckBox();
			this.m_btnOK				= new Button();
			this.m_btnCancel			= new Button();
			this.SuspendLayout();

			this.m_panImport.Anchor		= AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_panImport.Location	= new Point(8, 8);
			this.m_panImport.Size		= new Size(464, 260);

			this.m_lblDestination.Anchor	= AnchorStyles.Bottom | AnchorStyles.Left;
			this.m_lblDestination.Location	= new Point(8, 282);
			this.m_lblDestination.Size		= new Size(100, 20);
			this.m_lblDestination.Text		= "Destination folder:";

			this.m_txtDestination.Anchor	= AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_txtDestination.Location	= new Point(110, 279);
			this.m_txtDestination.ReadOnly	= true;
			this.m_txtDestination.Size		= new Size(276, 20);

			this.m_btnBrowseDestination.Anchor		= AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_btnBrowseDestination.Location	= new Point(392, 277);
			this.m_btnBrowseDestination.Size		= new Size(80, 23);
			this.m_btnBrowseDestination.Text		= "Browse...";
			this.m_btnBrowseDestination.Click		+= new EventHandler(this.m_btnBrowseDestination_Click);

			this.m_chkDeleteSourceFiles.Anchor		= AnchorStyles.Bottom | AnchorStyles.Left;
			this.m_chkDeleteSourceFiles.Location	= new Point(8, 308);
			this.m_chkDeleteSourceFiles.Size		= new Size(300, 20);
			this.m_chkDeleteSourceFiles.Text		= "Delete the source files after the import";

			this.m_btnOK.Anchor				= AnchorStyles.Bottom | AnchorStyles.Right;
			DialogLayoutHelper.setButton(this.m_btnOK, "OK", DialogResult.OK, 316, 338);

			this.m_btnCancel.Anchor			= AnchorStyles.Bottom | AnchorStyles.Right;
			DialogLayoutHelper.setButton(this.m_btnCancel, "Cancel", DialogResult.Cancel, 397, 338);

			this.AcceptButton				= this.m_btnOK;
			this.CancelButton				= this.m_btnCancel;
			this.ClientSize					= new Size(480, 370);
			this.Controls.Add(this.m_panImport);
			this.Controls.Add(this.m_lblDestination);
			this.Controls.Add(this.m_txtDestination);
			this.Controls.Add(this.m_btnBrowseDestination);
			this.Controls.Add(this.m_chkDeleteSourceFiles);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.MinimizeBox				= false;
			this.ShowInTaskbar				= false;
			this.StartPosition				= FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Physical path of the chosen destination folder; "" when none is chosen.
		/// </summary>
		internal string DestinationPhysPath
		{
			get { return m_sDestinationPhysPath; }
		}

		/// <summary>
		/// Full paths of all files listed for import.
		/// </summary>
		internal string[] SelectedFiles
		{
			get { return m_panImport.SelectedFiles; }
		}

		/// <summary>
		/// Whether the files are moved instead of copied.
		/// </summary>
		internal bool DeleteSourceFiles
		{
			get { return m_chkDeleteSourceFiles.Checked; }
		}

		private void m_btnBrowseDestination_Click(object sender, EventArgs e)
		{
			Trace.LogEnter("FrmImportDict", "m_btnBrowseDestination_Click");
			if (RequestDestinationFolder == null)
			{
				return;
			}
			BrowseForFolderEventArgs args = new BrowseForFolderEventArgs();
			RequestDestinationFolder(args);
			// The handler fills the path only when the user chose a folder.
			if (args.NewFolderPath != null && args.NewFolderPath != "")
			{
				m_sDestinationPhysPath	= args.NewFolderPath;
				m_txtDestination.Text	= (args.NewFolderDisplayedText != null && args.NewFolderDisplayedText != "") ? args.NewFolderDisplayedText : args.NewFolderPath;
			}
			updateOKButtonState();
		}

		private void onFileListCountChanged(object sender, EventArgs e)
		{
			updateOKButtonState();
		}

		private void updateOKButtonState()
		{
			m_btnOK.Enabled = m_sDestinationPhysPath != "" && m_panImport.SelectedFiles.Length > 0;
		}
	}
}
