// Stand-in for the UICommon forms library (UICommon.Forms.FrmBase), written from this program's
// calls: the base form of the program's windows.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Help;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>Raised by every FrmBase when it loads.</summary>
	public delegate void FormInstanceLoadedEventHandler(FrmBase newForm);

	/// <summary>Called for each control by FrmBase.enumerateControls.</summary>
	public delegate void DelControlEnumerate(Control c);

	/// <summary>
	/// Base form of the program's windows: reports every load through the static
	/// FormInstanceLoaded event, shows help on F1 and keeps the window size in the local
	/// preferences.
	/// </summary>
	public class FrmBase : Form
	{
		#region members

		/// <summary>Raised whenever any FrmBase loads; the form manager tracks the open forms by it.</summary>
		public static event FormInstanceLoadedEventHandler FormInstanceLoaded;

		/// <summary>Raised after ShowDialog returned (a form that was shown modally has closed).</summary>
		public event EventHandler AfterShowDialogAsync;

		private HelpWrapper m_helpWrapper;
		private int m_iHelpID;
		private bool m_bFirstPaintDone;
		private bool m_bRestoreSizeInFirstPaint = true;

		#endregion

		public FrmBase()
		{
			KeyPreview = true;
		}

		#region properties

		private bool m_bShowInTaskbar = true;

		/// <summary>
		/// Whether the window has a taskbar entry. Mono re-creates the window for a change once its
		/// handle exists, which loses a loaded main window (it is disposed, or the re-created window
		/// never maps); so after that the wish is only kept and the entry stays as it was.
		/// </summary>
		public new bool ShowInTaskbar
		{
			get { return IsHandleCreated ? m_bShowInTaskbar : base.ShowInTaskbar; }
			set
			{
				m_bShowInTaskbar = value;
				if (!IsHandleCreated)
				{
					base.ShowInTaskbar = value;
				}
			}
		}

		/// <summary>Help file launcher of this form.</summary>
		[Browsable(false)]
		public HelpWrapper HelpWrapperObject
		{
			get { return m_helpWrapper; }
			set { m_helpWrapper = value; }
		}

		/// <summary>Help topic of this form.</summary>
		public virtual int HelpID
		{
			get { return m_iHelpID; }
			set { m_iHelpID = value; }
		}

		/// <summary>True when F1 shows this form's help.</summary>
		public bool UseF1Help
		{
			get { return m_helpWrapper != null; }
		}

		/// <summary>Whether the size stored in the local preferences is restored at the first paint.</summary>
		public bool RestoreSizeInFirstPaint
		{
			get { return m_bRestoreSizeInFirstPaint; }
			set { m_bRestoreSizeInFirstPaint = value; }
		}

		/// <summary>True while the window is minimized (or hidden to the tray).</summary>
		public bool Minimized
		{
			get { return WindowState == FormWindowState.Minimized || !Visible; }
		}

		/// <summary>Key of this form in the local preferences.</summary>
		protected virtual string PreferencesKey
		{
			get { return GetType().FullName; }
		}

		#endregion

		#region help

		/// <summary>Shows this form's help topic.</summary>
		public virtual void ShowHelp()
		{
			if (m_helpWrapper != null)
				m_helpWrapper.Help(HelpID);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1 && e.Modifiers == Keys.None && UseF1Help)
			{
				e.Handled = true;
				ShowHelp();
				return;
			}
			base.OnKeyDown(e);
		}

		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			if (UseF1Help)
			{
				hevent.Handled = true;
				return; // F1 is handled in OnKeyDown
			}
			base.OnHelpRequested(hevent);
		}

		#endregion

		#region show / load / paint

		/// <summary>Shows the form modally; derived forms may wrap it.</summary>
		public new virtual DialogResult ShowDialog(IWin32Window owner)
		{
			DialogResult res;
			try
			{
				if (owner != null && (!(owner is Control) || (((Control)owner).IsHandleCreated && ((Control)owner).Visible)))
					res = base.ShowDialog(owner);
				else
					res = base.ShowDialog();
			}
			finally
			{
				if (AfterShowDialogAsync != null)
					AfterShowDialogAsync(this, EventArgs.Empty);
			}
			return res;
		}

		/// <summary>Shows the form modally without owner.</summary>
		public new DialogResult ShowDialog()
		{
			return ShowDialog(null);
		}

		protected override void OnLoad(EventArgs e)
		{
			// Mono maximizes a window that the designer made maximized after its first paint, too
			// late for the restore there; so the stored place and state are set before it is shown.
			if (m_bRestoreSizeInFirstPaint)
				restoreSizeFromUserLocalPreferences();
			base.OnLoad(e);
			if (FormInstanceLoaded != null)
				FormInstanceLoaded(this);
		}

		/// <summary>
		/// Mono hints a resizable window's least height as MinimumSize (at least the least window size)
		/// less the frame, -5 without a MinimumSize; window managers that obey the hint (fluxbox) open
		/// the window 65531 px high. A least height that clears the frame keeps the hint positive.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			int iLeastHeight = SystemInformation.MinimumWindowSize.Height + SystemInformation.CaptionHeight + 2 * SystemInformation.FrameBorderSize.Height;
			if (MinimumSize.Height < iLeastHeight && (FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow))
				MinimumSize = new Size(MinimumSize.Width, iLeastHeight);
			base.OnHandleCreated(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!m_bFirstPaintDone)
			{
				m_bFirstPaintDone = true;
				OnFirstPaint(e);
			}
		}

		/// <summary>
		/// Mono paints a form that its controls cover only where it is exposed, so a window shown
		/// from the tray had no first paint; once it is active, it is painted.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (!m_bFirstPaintDone && WindowState != FormWindowState.Minimized)
				Invalidate();
		}

		/// <summary>Called once, at the first paint of the form.</summary>
		protected virtual void OnFirstPaint(PaintEventArgs e)
		{
			if (m_bRestoreSizeInFirstPaint)
				restoreSizeFromUserLocalPreferences();
		}

		#endregion

		#region size persistence

		/// <summary>Restores the window position, size and state from the local preferences.</summary>
		public virtual void restoreSizeFromUserLocalPreferences()
		{
			LocalPreferencesManager prefs = LocalPreferencesManager.I;
			if (prefs == null)
				return;
			Rectangle bounds;
			FormWindowState state;
			if (!prefs.loadWindowPlacement(PreferencesKey, out bounds, out state))
				return;
			// only a place that is still on a screen is taken over
			bool bOnScreen = false;
			foreach (Screen s in Screen.AllScreens)
				if (s.WorkingArea.IntersectsWith(bounds))
					bOnScreen = true;
			if (!bOnScreen || bounds.Width < 50 || bounds.Height < 50)
				return;
			if (state != FormWindowState.Maximized)
				WindowState = FormWindowState.Normal;
			if (FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow)
				Bounds = bounds;
			else
				Location = bounds.Location;
			if (state == FormWindowState.Maximized)
				WindowState = FormWindowState.Maximized;
		}

		/// <summary>Stores the window position, size and state in the local preferences.</summary>
		public void storeSizeToUserLocalPreferences()
		{
			LocalPreferencesManager prefs = LocalPreferencesManager.I;
			if (prefs == null)
				return;
			FormWindowState state = WindowState;
			Rectangle bounds = state == FormWindowState.Normal ? Bounds : RestoreBounds;
			// Mono reports a window that the window manager maximized as normal, covering the screen
			// but for a panel (Mono's working area is the whole screen)
			if (state == FormWindowState.Normal && Rectangle.Inflate(Bounds, 0, 48).Contains(Screen.FromControl(this).WorkingArea))
				state = FormWindowState.Maximized;
			if (state == FormWindowState.Minimized)
				state = FormWindowState.Normal;
			prefs.storeWindowPlacement(PreferencesKey, bounds, state);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (!e.Cancel && m_bFirstPaintDone && m_bRestoreSizeInFirstPaint)
			{
				try { storeSizeToUserLocalPreferences(); }
				catch { }
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			m_bClosedRaised = true;
			base.OnClosed(e);
		}

		/// <summary>
		/// Under Mono, Close() on a form of a second UI thread (the splash screen) is at times lost,
		/// and the form is disposed without Closed; Closed is raised then, so the form manager lets
		/// go of the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && IsHandleCreated && !m_bClosedRaised)
				OnClosed(EventArgs.Empty);
			base.Dispose(disposing);
		}

		private bool m_bClosedRaised;

		#endregion

		#region control helpers

		/// <summary>Removes the data bindings of a control and of all its children.</summary>
		protected void clearChildBindings(Control parent)
		{
			if (parent == null)
				return;
			parent.DataBindings.Clear();
			foreach (Control c in parent.Controls)
				clearChildBindings(c);
		}

		/// <summary>Calls every delegate for every control of the collection and their children.</summary>
		protected void enumerateControls(Control.ControlCollection controls, DelControlEnumerate[] arrDelegates)
		{
			if (controls == null || arrDelegates == null)
				return;
			foreach (Control c in controls)
			{
				foreach (DelControlEnumerate del in arrDelegates)
					if (del != null)
						del(c);
				enumerateControls(c.Controls, arrDelegates);
			}
		}

		#endregion
	}
}
