using System;
using System.Windows.Forms;
using System.ComponentModel;

using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
	public class TrayIconWrapper
	{
		// Tray icon and context menu.
		protected NotifyIcon m_trayIconControl;
		protected ContextMenu m_Ctx = new ContextMenu();

		// These are internals because the protected delegate type is known internally:
		MouseEventHandler m_iconMouseDoubleClick;
		TrayIconRequestMenuItems m_requestMenuItems;

		internal event MouseEventHandler IconMouseDoubleClick
		{
			add { m_iconMouseDoubleClick += value; }
			remove { m_iconMouseDoubleClick -= value;}
		}
		internal event TrayIconRequestMenuItems RequestMenuItems
		{
			add { m_requestMenuItems += value; }
			remove { m_requestMenuItems -= value;}
		}
        

        /// <summary>
        /// Can be called again for a late attach. The old handlers are removed first so the shared
        /// menu does not raise Popup twice. The old NotifyIcon stays in the container passed in.
        /// </summary>
        internal void attachTrayIcon(IContainer components, System.Drawing.Icon icon)
        {
            Trace.LogEnter("TrayIconWrapper", "attachTrayIcon");
			// Remove it in case we are doing a late attach.
			if (m_trayIconControl != null)
			{
				m_trayIconControl.DoubleClick -= new EventHandler(this.onTrayIconControl_DoubleClick);
				m_Ctx.Popup -= new EventHandler(this.onCtx_Popup);
			}

			m_trayIconControl = new NotifyIcon(components);
			// Mono's NotifyIcon(IContainer) leaves the container empty: added here, the icon is
			// disposed with the form instead of finalized after the display has closed.
			components.Add(m_trayIconControl);
			m_trayIconControl.DoubleClick += new EventHandler(this.onTrayIconControl_DoubleClick);
			m_trayIconControl.ContextMenu = this.m_Ctx;
			m_Ctx.Popup += new EventHandler(this.onCtx_Popup);

			m_trayIconControl.Icon = icon;
			m_trayIconControl.Text = WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC;
            
		}

        internal bool TrayIconVisible
        {
            set
            {
                if (m_trayIconControl != null)
                {
                    // Visible is assigned only when it changes.
                    if (value && !m_trayIconControl.Visible ||
                        !value && m_trayIconControl.Visible)
                    {
                        m_trayIconControl.Visible = value;
                    }
                }
            }
            get
            {
                if (m_trayIconControl != null) return m_trayIconControl.Visible;
                return false;
            }
        }
		protected virtual void OnIconMouseDoubleClick(object sender, MouseEventArgs e) 
		{
			Trace.LogEnter("TrayIconWrapper", "OnIconMouseDoubleClick");
			if (this.m_iconMouseDoubleClick != null)
				this.m_iconMouseDoubleClick(this, e);
		}




		/// <summary>
		/// The context menu only has one handler, and the data shown in the menus is local to the popup event.
		/// </summary>
		private void onCtx_Popup(object sender, EventArgs e)
		{
			Trace.LogEnter("TrayIconWrapper", "onCtx_Popup");
			this.m_Ctx.MenuItems.Clear();

			MenuItem[] mia = null;
			if (this.m_requestMenuItems != null)
				this.m_requestMenuItems(ref mia);

			if (mia != null)
				this.m_Ctx.MenuItems.AddRange(mia);
		}


		private void onTrayIconControl_DoubleClick(object sender, System.EventArgs e)
		{
			Trace.LogEnter("TrayIconWrapper", "onTrayIconControl_DoubleClick");
			
			// Need to simulate a real Mouse event.
			MouseEventArgs mea = new MouseEventArgs(Control.MouseButtons, 1, Control.MousePosition.X, Control.MousePosition.Y, 0);
			this.OnIconMouseDoubleClick(this, mea);
		}
	}
}
