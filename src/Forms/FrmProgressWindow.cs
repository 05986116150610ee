using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	/// <summary>
	/// Modal progress dialog for long file operations. The caller queues a worker thread and then
	/// shows this dialog with ShowDialog; the worker drives it through IProgressCallback and closes
	/// it with End(). Cancel only sets IsAborting: the worker is expected to poll it, stop and call
	/// End() itself.
	/// </summary>
	internal class FrmProgressWindow : FrmBase, IProgressCallback
	{
		#region Private members
		private ProgressBar		m_prgBar;
		private Label			m_lblProgress;
		private Button			m_btnCancel;

		/// <summary>
		/// Guards the values the worker writes and the UI thread reads.
		/// </summary>
		private readonly object	m_oLock			= new object();
		private int				m_iMinimum		= 0;
		private int				m_iMaximum		= 100;
		private int				m_iValue		= 0;
		private string			m_sLabel		= "";
		private volatile bool	m_bAborting		= false;
		/// <summary>
		/// Set by End(). An End() that comes before the dialog is shown closes it as soon as it
		/// appears (OnShown).
		/// </summary>
		private volatile bool	m_bEnded		= false;
		/// <summary>
		/// True while a refresh is already queued on the UI thread, so a fast worker does not
		/// flood the message queue.
		/// </summary>
		private bool			m_bRefreshQueued	= false;
		/// <summary>
		/// The thread that made the dialog (the UI thread). The worker compares against it instead
		/// of InvokeRequired: Mono answers InvokeRequired false while the handle is still being
		/// created, and the worker would then touch the controls itself.
		/// </summary>
		private readonly System.Threading.Thread m_uiThread = System.Threading.Thread.CurrentThread;
		#endregion

		#region Constructor
		internal FrmProgressWindow()
		{
			Trace.LogEnter("FrmProgressWindow", "FrmProgressWindow");
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_lblProgress	= new Label();
			this.m_prgBar		= new ProgressBar();
			this.m_btnCancel	= new Button();
			this.SuspendLayout();

			this.m_lblProgress.AutoEllipsis	= true;
			this.m_lblProgress.Location		= new Point(12, 12);
			this.m_lblProgress.Size			= new Size(376, 20);

			this.m_prgBar.Location			= new Point(12, 36);
			this.m_prgBar.Size				= new Size(376, 20);

			DialogLayoutHelper.setButton(this.m_btnCancel, "Cancel", DialogResult.None, 313, 66);
			this.m_btnCancel.Enabled		= false;
			this.m_btnCancel.Click			+= new EventHandler(this.m_btnCancel_Click);

			DialogLayoutHelper.setFixedDialogFrame(this, 400, 100);
			this.Controls.Add(this.m_lblProgress);
			this.Controls.Add(this.m_prgBar);
			this.Controls.Add(this.m_btnCancel);
			this.ResumeLayout(false);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Whether the user may request an abort. Off by default; callers whose worker polls
		/// IsAborting switch it on.
		/// </summary>
		internal bool CancelButtonEnabled
		{
			get { return m_btnCancel.Enabled; }
			set { m_btnCancel.Enabled = value; }
		}
		#endregion

		#region IProgressCallback
		public void Begin(int minimum, int maximum)
		{
			lock (m_oLock)
			{
				m_iMinimum	= minimum;
				m_iMaximum	= Math.Max(minimum, maximum);
				m_iValue	= minimum;
			}
			queueRefresh();
		}

		public void Begin()
		{
			lock (m_oLock)
			{
				m_iValue = m_iMinimum;
			}
			queueRefresh();
		}

		public void SetRange(int minimum, int maximum)
		{
			lock (m_oLock)
			{
				m_iMinimum	= minimum;
				m_iMaximum	= Math.Max(minimum, maximum);
				m_iValue	= Math.Min(Math.Max(m_iValue, m_iMinimum), m_iMaximum);
			}
			queueRefresh();
		}

		public void SetProgressLabel(string progressLabel)
		{
			lock (m_oLock)
			{
				m_sLabel = progressLabel == null ? "" : progressLabel;
			}
			queueRefresh();
		}

		public void StepTo(int val)
		{
			lock (m_oLock)
			{
				m_iValue = Math.Min(Math.Max(val, m_iMinimum), m_iMaximum);
			}
			queueRefresh();
		}

		public void StepToMax()
		{
			lock (m_oLock)
			{
				m_iValue = m_iMaximum;
			}
			queueRefresh();
		}

		public void Increment(int val)
		{
			lock (m_oLock)
			{
				m_iValue = Math.Min(Math.Max(m_iValue + val, m_iMinimum), m_iMaximum);
			}
			queueRefresh();
		}

		public int ProgressValue
		{
			get { lock (m_oLock) { return m_iValue; } }
		}

		public bool IsAborting
		{
			get { return m_bAborting; }
		}

		/// <summary>
		/// Closes the dialog. Called from the worker thread, it waits (Invoke) until the UI thread
		/// has closed the dialog; before the dialog is shown it only marks it, and OnShown closes
		/// it.
		/// </summary>
		public void End()
		{
			Trace.LogEnter("FrmProgressWindow", "End");
			// The flag is set before the handle test, so a dialog whose handle appears right after
			// the test still sees it in OnShown.
			m_bEnded = true;
			try
			{
				if (this.IsDisposed || !this.IsHandleCreated)
				{
					return;
				}
				if (System.Threading.Thread.CurrentThread != m_uiThread)
				{
					this.Invoke(new MethodInvoker(this.closeIfEnded));
				}
				else
				{
					closeIfEnded();
				}
			}
			catch (ObjectDisposedException)
			{
			}
			catch (InvalidOperationException)
			{
				// The handle went away between the test and the Invoke: the dialog is closed.
			}
		}
		#endregion

		#region UI thread side
		private void queueRefresh()
		{
			try
			{
				if (this.IsDisposed || !this.IsHandleCreated)
				{
					return;
				}
				if (System.Threading.Thread.CurrentThread == m_uiThread)
				{
					refreshControls();
					return;
				}
				lock (m_oLock)
				{
					if (m_bRefreshQueued) return;
					m_bRefreshQueued = true;
				}
				this.BeginInvoke(new MethodInvoker(this.refreshControls));
			}
			catch (ObjectDisposedException)
			{
			}
			catch (InvalidOperationException)
			{
			}
		}

		private void refreshControls()
		{
			int iMin, iMax, iVal;
			string sLabel;
			lock (m_oLock)
			{
				m_bRefreshQueued = false;
				iMin	= m_iMinimum;
				iMax	= m_iMaximum;
				iVal	= m_iValue;
				sLabel	= m_sLabel;
			}
			if (this.IsDisposed) return;
			// Minimum and Maximum are set wide first so that the new pair never crosses the old
			// value.
			m_prgBar.Minimum	= Math.Min(iMin, m_prgBar.Minimum);
			m_prgBar.Maximum	= Math.Max(iMax, m_prgBar.Maximum);
			m_prgBar.Value		= iVal;
			m_prgBar.Minimum	= iMin;
			m_prgBar.Maximum	= iMax;
			m_lblProgress.Text	= sLabel;
		}

		private void closeIfEnded()
		{
			// Before the dialog is visible, OnShown does the closing.
			if (m_bEnded && this.Visible)
			{
				this.DialogResult = m_bAborting ? DialogResult.Cancel : DialogResult.OK;
				this.Close();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			refreshControls();
			if (m_bEnded)
			{
				closeIfEnded();
			}
		}

		/// <summary>
		/// The window can only close through End(); closing it otherwise (Alt+F4, the title bar)
		/// counts as Cancel when cancelling is allowed.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (!m_bEnded)
			{
				e.Cancel = true;
				if (m_btnCancel.Enabled)
				{
					requestAbort();
				}
			}
			base.OnClosing(e);
		}

		private void m_btnCancel_Click(object sender, EventArgs e)
		{
			Trace.LogEnter("FrmProgressWindow", "m_btnCancel_Click");
			requestAbort();
		}

		private void requestAbort()
		{
			m_bAborting			= true;
			m_btnCancel.Enabled	= false;
		}
		#endregion
	}
}
