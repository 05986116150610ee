namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
    using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;


	/// <summary>
	/// Form containing functionality to show/hide the Tray Icon and the taskbar entry
	/// </summary>
	public class SpecialMinimizableForm : FrmBase
	{
		#region Variables
		private System.ComponentModel.IContainer components = null;
		#endregion
		#region Constructors etc
		/// <summary>
		/// Constructor
		/// </summary>
		public SpecialMinimizableForm()
		{
			Trace.LogEnter("SpecialMinimizableForm", "SpecialMinimizableForm");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion Constructors etc

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Trace.LogEnter("SpecialMinimizableForm", "Dispose", "{0}", disposing);
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SpecialMinimizableForm));
			// 
			// $this
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "SpecialMinimizableForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
		}
		#endregion Windows Form Designer generated code
		#region Show/Hide Icon etc
		/// <summary>
		/// Whether the form is minimized or not visible
		/// </summary>
		public virtual bool MinimizedOrInvisible
		{
			get
			{
				return this.Minimized || (!this.Visible);
			}
		}

		/// <summary>
		/// Sets the visibility of the task in the system tray (the status bar at the right bottom),
		/// depending on the current window state.
		/// </summary>
		public void updateTrayIconVisibility()
		{
			Trace.LogEnter("SpecialMinimizableForm", "updateTrayIconVisibility");
			// Only the call matching the current WindowState takes effect. Together the three
			// calls cover every state.
			setTrayIconVisible(m_bShowInSystrayWhenMinimized, FormWindowState.Minimized);
			setTrayIconVisible(m_bShowInSystrayWhenNotMinimized, FormWindowState.Maximized);
			setTrayIconVisible(m_bShowInSystrayWhenNotMinimized, FormWindowState.Normal);
		}

		/// <summary>
		/// Changes the visibility of the task in the system tray (the status bar at the right bottom),
		/// if the windows currently has that particular window state.
		/// This method is used by updateTrayIconVisibility.
		/// </summary>
		/// <param name="bVisible">is the task visible in the system tray (the status bar at the right bottom) ?</param>
		/// <param name="targetWindowState">the window state for which bVisible is used</param>
		protected void setTrayIconVisible(bool bVisible, FormWindowState targetWindowState)
		{
			Trace.LogEnter("SpecialMinimizableForm", "setTrayIconVisible", "{0}", bVisible);
			if (this.WindowState == targetWindowState)
			{
				m_trayIconWrapper.TrayIconVisible = bVisible;
			}
		}

		/// <summary>
		/// taskbar icon handling
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			Trace.LogEnter("SpecialMinimizableForm", "OnLoad");
			base.OnLoad(e);

			// Check if excecuting within VS designer 
			// So VS designer doesn't instantiate window with notification icon
			if (!this.DesignMode)
			{
				// dummy component for containment in attached notifyIcon
				if (this.components == null)
				{
					this.components = new System.ComponentModel.Container();
				}

				m_trayIconWrapper.attachTrayIcon(this.components, this.Icon);

				// add an event handler for mouse activated on the icon that is placed in the windows systray
				m_trayIconWrapper.IconMouseDoubleClick += new MouseEventHandler(this.onTrayIconWrapper_IconMouseDoubleClick);

				// give the tray icon its visibility based on the current window state
				updateTrayIconVisibility();
			}
		}
		#endregion // Show/Hide Icon etc

		#region onSizeChanged
		/// <summary>
		/// Override to perform special actions needed when size is changed
		/// </summary>
		protected override void OnSizeChanged(System.EventArgs e)
		{
			Trace.LogEnter("SpecialMinimizableForm", "OnSizeChanged");
			// Adjust the visibility of the indicator icon in the system tray (the status bar in the right bottom corner)
			if (WindowState != FormWindowState.Minimized)
			{
				m_trayIconWrapper.TrayIconVisible = m_bShowInSystrayWhenNotMinimized;
				// This remembers the last non-minimized state, so activateWindow can return to
				// Maximized or Normal.
				m_prevWindowState = WindowState;
				// restore the taskbar entry if it was hidden while minimized,
				// and then Activate() the form
				if (!this.ShowInTaskbar)
				{
					// In Windows Forms, changing ShowInTaskbar recreates the window handle.
					// Activate afterwards brings the form back to the front.
					this.ShowInTaskbar = true;
					Activate();
				}
			}
			else // minimized status
			{
				// show the icon in the system tray depending on setting
				m_trayIconWrapper.TrayIconVisible = m_bShowInSystrayWhenMinimized;
				// show task bar depending on setting, but only if it needs to be changed (avoids focus loss)
				if (ShowInTaskbar != m_bShowInTaskbarWhenMinimized)
				{
					ShowInTaskbar = m_bShowInTaskbarWhenMinimized;
				}
			}
			// The base is called last so SizeChanged subscribers see the updated tray and taskbar
			// state.
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// We want to catch errors in the Windows ShowInTaskbar property
		/// </summary>
		internal new bool ShowInTaskbar
		{
			get
			{
				return base.ShowInTaskbar;
			}
			set
			{
				try
				{
					base.ShowInTaskbar = value;
				}
				catch(Exception exc)
				{
					Trace.Log("ShowInTaskbar failed: " + exc.Message);
				}
			}
		}

		#endregion onSizeChanged

		#region activate Form
		/// <summary>
		/// activateWinow
		/// </summary>
		internal virtual void activateWindow()
		{
			Trace.LogEnter("SpecialMinimizableForm", "activateWindow");
			if (this.WindowState == FormWindowState.Minimized)
			{
				// Setting WindowState raises OnSizeChanged, which restores the taskbar entry and
				// activates the form. That is why no explicit Activate is made here.
				this.WindowState = m_prevWindowState;
			}
			else
			{
				this.Activate();
			}
		}

		/// <summary>
		/// onTrayIconWrapper_IconMouseDoubleClick
		/// </summary>
		private void onTrayIconWrapper_IconMouseDoubleClick(object sender, MouseEventArgs e)
		{
			Trace.LogEnter("SpecialMinimizableForm", "onTrayIconWrapper_IconMouseDoubleClick");
			this.activateWindow();
		}
		#endregion // activate Form

		#region declarations
		///<summary>
		/// Wrapper around the tray notify icon
		///</summary>
		///<remarks>
		/// We want to be able to add an event handler for mouse activated on the icon that is placed in the windows systray.
		/// Adding it using the visual Designer causes the whole screen layout to be messed up.
		/// This is why it is added here programmatically.
		///</remarks>
		protected Controls.TrayIconWrapper m_trayIconWrapper = new Controls.TrayIconWrapper();

		/// <summary>
		/// Retains the previous selected windows state
		/// </summary>
		protected FormWindowState m_prevWindowState = FormWindowState.Normal;

		/// <summary>
		/// Determines whether the form's Windows Taskbar entry (ShowInTaskBar) should be visible even when minimized
		/// </summary>
		protected bool m_bShowInTaskbarWhenMinimized = true;

		/// <summary>
		/// Determines whether the form's system tray entry (the status bar at the right bottom of the screen, with the small clock) should be visible when minimized
		/// </summary>
		protected bool m_bShowInSystrayWhenMinimized = true;

		/// <summary>
		/// Determines whether the form's system tray entry (the status bar at the right bottom of the screen, with the small clock) should be visible when not minimized
		/// </summary>
		protected bool m_bShowInSystrayWhenNotMinimized = true;

		#endregion // declarations
	}
}
