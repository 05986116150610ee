// Stand-in for the UICommon forms library (UICommon.Forms), written from this program's calls: the
// start-up splash screen, the folder chooser and the audio format chooser, built in code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	#region FrmSplashScreenBase

	/// <summary>
	/// Start-up splash screen: image, product text, progress bar with a status line and the site
	/// licensing line. It runs on its own thread; setProgressInfo and SiteLicensingInfo may be
	/// called from any thread.
	/// </summary>
	public class FrmSplashScreenBase : FrmBase
	{
		/// <summary>Colours of the progress bar.</summary>
		public class ProgressBarColors
		{
			private Color m_foreground;
			private Color m_background;

			public ProgressBarColors(Color foreground, Color background)
			{
				m_foreground = foreground;
				m_background = background;
			}

			public Color Foreground { get { return m_foreground; } }
			public Color Background { get { return m_background; } }
		}

		private PictureBox m_picture;
		private Label m_lblProgress;
		private Label m_lblSiteLicensing;
		private Panel m_panBar;
		private int m_iPercent;
		private ProgressBarColors m_colors = new ProgressBarColors(SystemColors.Highlight, SystemColors.Control);

		public FrmSplashScreenBase()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			RestoreSizeInFirstPaint = false;
			ClientSize = new Size(480, 300);
			BackColor = Color.White;

			m_picture = new PictureBox();
			m_picture.Dock = DockStyle.Fill;
			m_picture.SizeMode = PictureBoxSizeMode.Zoom;

			m_lblSiteLicensing = new Label();
			m_lblSiteLicensing.Dock = DockStyle.Bottom;
			m_lblSiteLicensing.Height = 18;

			m_lblProgress = new Label();
			m_lblProgress.Dock = DockStyle.Bottom;
			m_lblProgress.Height = 20;

			m_panBar = new Panel();
			m_panBar.Dock = DockStyle.Bottom;
			m_panBar.Height = 10;
			m_panBar.Paint += new PaintEventHandler(onBarPaint);

			Controls.Add(m_picture);
			Controls.Add(m_panBar);
			Controls.Add(m_lblProgress);
			Controls.Add(m_lblSiteLicensing);
		}

		public Image SplashScreenImage
		{
			get { return m_picture.Image; }
			set
			{
				m_picture.Image = value;
				if (value != null)
					ClientSize = new Size(Math.Max(300, value.Width), value.Height + 48);
			}
		}

		public ProgressBarColors ProgressBarColor
		{
			get { return m_colors; }
			set { m_colors = value == null ? m_colors : value; m_panBar.Invalidate(); }
		}

		/// <summary>Shows a status text and the progress in percent (any thread).</summary>
		public void setProgressInfo(string sText, int iPercent)
		{
			if (IsDisposed)
				return;
			if (InvokeRequired)
			{
				try { BeginInvoke(new Action<string, int>(setProgressInfo), sText, iPercent); }
				catch (InvalidOperationException) { }
				return;
			}
			m_lblProgress.Text = sText;
			m_iPercent = Math.Max(0, Math.Min(100, iPercent));
			m_panBar.Invalidate();
		}

		/// <summary>Line with the site licence information (any thread).</summary>
		public string SiteLicensingInfo
		{
			set
			{
				if (IsDisposed)
					return;
				if (InvokeRequired)
				{
					try { BeginInvoke(new Action<string>(delegate(string s) { m_lblSiteLicensing.Text = s; }), value); }
					catch (InvalidOperationException) { }
					return;
				}
				m_lblSiteLicensing.Text = value;
			}
		}

		/// <summary>Repaints now.</summary>
		public void refresh()
		{
			Refresh();
		}

		private void onBarPaint(object sender, PaintEventArgs e)
		{
			using (Brush bg = new SolidBrush(m_colors.Background))
				e.Graphics.FillRectangle(bg, m_panBar.ClientRectangle);
			int w = m_panBar.ClientSize.Width * m_iPercent / 100;
			using (Brush fg = new SolidBrush(m_colors.Foreground))
				e.Graphics.FillRectangle(fg, 0, 0, w, m_panBar.ClientSize.Height);
		}
	}

	#endregion

	#region FrmFolderInputTree

	/// <summary>
	/// Choose a folder from a copy of the folder tree. Only nodes that name a physical folder
	/// (a FolderPath) can be chosen.
	/// </summary>
	public class FrmFolderInputTree : FrmDialogBase
	{
		private TreeView m_tree;
		private string m_sChosenFolder = "";

		public FrmFolderInputTree()
		{
			ClientSize = new Size(380, 420);
			FormBorderStyle = FormBorderStyle.Sizable;
			m_tree = new TreeView();
			m_tree.Dock = DockStyle.Fill;
			m_tree.HideSelection = false;
			m_tree.DoubleClick += delegate { if (SelectedPhysFolder != "") performOK(); };
			ContentPanel.Controls.Add(m_tree);
		}

		/// <summary>Copies the visible nodes of the folder tree.</summary>
		public void setFolders(TreeNodesCollection nodes)
		{
			m_tree.Nodes.Clear();
			copyNodes(nodes, m_tree.Nodes);
			m_tree.ExpandAll();
		}

		private static void copyNodes(TreeNodesCollection src, TreeNodeCollection dest)
		{
			if (src == null)
				return;
			foreach (UltraTreeNode n in src)
			{
				if (!n.Visible)
					continue;
				TreeNode tn = new TreeNode(n.Text);
				tn.Tag = folderPathOf(n);
				if ((string)tn.Tag == "")
					tn.ForeColor = SystemColors.GrayText;
				dest.Add(tn);
				copyNodes(n.Nodes, tn.Nodes);
			}
		}

		/// <summary>The folder path of a node (its FolderPath property), or "".</summary>
		private static string folderPathOf(UltraTreeNode n)
		{
			PropertyInfo pi = n.GetType().GetProperty("FolderPath", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (pi == null || pi.PropertyType != typeof(string))
				return "";
			try
			{
				string s = pi.GetValue(n, null) as string;
				return s == null ? "" : s;
			}
			catch
			{
				return "";
			}
		}

		/// <summary>Path of the chosen folder; "" when none. Kept from OK on, as the tree loses
		/// its selection when the dialog closes (Mono).</summary>
		public string SelectedPhysFolder
		{
			get
			{
				if (m_sChosenFolder != "")
					return m_sChosenFolder;
				return m_tree.SelectedNode == null ? "" : (string)m_tree.SelectedNode.Tag;
			}
		}

		protected override bool onOKClicking()
		{
			m_sChosenFolder = SelectedPhysFolder;
			return m_sChosenFolder != "";
		}
	}

	#endregion

	#region FrmChooseAudFormatBase

	/// <summary>Choose an audio format (e.g. the target of a conversion).</summary>
	public class FrmChooseAudFormatBase : FrmDialogBase
	{
		private ListBox m_list;
		private bool m_bConversionMode;
		private bool m_bDSSEnabled = true;
		private WAVEFORMATEX m_selected = WAVEFORMATEX.Empty;

		public FrmChooseAudFormatBase()
		{
			ClientSize = new Size(420, 320);
			Label lbl = addLabel("Audio format:", 10, 10, 400, 20);
			m_list = new ListBox();
			m_list.Location = new Point(10, 35);
			m_list.Size = new Size(400, 220);
			m_list.IntegralHeight = false;
			m_list.DoubleClick += delegate { if (m_list.SelectedItem != null) performOK(); };
			ContentPanel.Controls.Add(m_list);
			fillList();
		}

		public bool ConversionMode { get { return m_bConversionMode; } set { m_bConversionMode = value; } }

		/// <summary>Whether DSS formats are offered.</summary>
		public bool DSSEnabled { get { return m_bDSSEnabled; } set { m_bDSSEnabled = value; fillList(); } }

		/// <summary>Preselects a format.</summary>
		public void setSelectedAudioFormat(WAVEFORMATEX wfx)
		{
			m_selected = wfx;
			selectCurrent();
		}

		/// <summary>The chosen format.</summary>
		public WAVEFORMATEX SelectedWaveFormat { get { return m_selected; } }

		private void fillList()
		{
			m_list.Items.Clear();
			SupportedAudioFormat[] formats = null;
			try { formats = SupportedAudioFormats.Formats; }
			catch { }
			if (formats != null)
			{
				foreach (SupportedAudioFormat f in formats)
				{
					bool bDss = f.Extension != null && (f.Extension.ToLowerInvariant().EndsWith("dss") || f.Extension.ToLowerInvariant().EndsWith("ds2"));
					if (bDss && !m_bDSSEnabled)
						continue;
					m_list.Items.Add(f);
				}
			}
			selectCurrent();
		}

		private void selectCurrent()
		{
			for (int i = 0; i < m_list.Items.Count; i++)
			{
				SupportedAudioFormat f = (SupportedAudioFormat)m_list.Items[i];
				if (f.WaveFormatEx == m_selected)
				{
					m_list.SelectedIndex = i;
					return;
				}
			}
			if (m_list.Items.Count > 0 && m_list.SelectedIndex < 0)
				m_list.SelectedIndex = 0;
		}

		protected override bool onOKClicking()
		{
			SupportedAudioFormat f = m_list.SelectedItem as SupportedAudioFormat;
			if (f == null)
				return false;
			m_selected = f.WaveFormatEx;
			return true;
		}
	}

	#endregion
}
