using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	/// <summary>
	/// Non-modal list of the steps of a delivery pass (one row per DeliveryProgressItem: name,
	/// status, description). The delivery thread adds and updates rows; calls from other threads
	/// are passed to the UI thread. Stop asks the DeliveryController to stop the pass; closing
	/// the window only hides it, because the controller keeps one instance.
	/// </summary>
	internal class FrmDeliveryProgress : FrmBase
	{
		private delegate void DelProgItem(DeliveryProgressItem item);
		private delegate void DelBool(bool bValue);

		private ListView		m_lvItems;
		private ColumnHeader	m_colName;
		private ColumnHeader	m_colStatus;
		private ColumnHeader	m_colDescription;
		private Button			m_btnStop;
		private Button			m_btnClose;

		internal FrmDeliveryProgress()
		{
			Trace.LogEnter("FrmDeliveryProgress", "FrmDeliveryProgress");
			InitializeComponent();
			this.Text = ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_DELIVERY_GENERIC);
		}

		private void InitializeComponent()
		{
			this.m_lvItems			= new ListView();
			this.m_colName			= new ColumnHeader();
			this.m_colStatus		= new ColumnHeader();
			this.m_colDescription	= new ColumnHeader();
			this.m_btnStop			= new Button();
			this.m_btnClose			= new Button();
			this.SuspendLayout();

			this.m_colName.Text				= "Step";
			this.m_colName.Width			= 200;
			this.m_colStatus.Text			= "Status";
			this.m_colStatus.Width			= 120;
			this.m_colDescription.Text		= "Description";
			this.m_colDescription.Width		= 200;

			this.m_lvItems.Anchor			= AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_lvItems.Columns.AddRange(new ColumnHeader[] { this.m_colName, this.m_colStatus, this.m_colDescription });
			this.m_lvItems.FullRowSelect	= true;
			this.m_lvItems.HeaderStyle		= ColumnHeaderStyle.Nonclickable;
			this.m_lvItems.Location			= new Point(8, 8);
			this.m_lvItems.Size				= new Size(544, 220);
			this.m_lvItems.View				= View.Details;

			this.m_btnStop.Anchor			= AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_btnStop.Enabled			= false;
			this.m_btnStop.Location			= new Point(396, 236);
			this.m_btnStop.Size				= new Size(75, 23);
			this.m_btnStop.Text				= "Stop";
			this.m_btnStop.Click			+= new EventHandler(this.m_btnStop_Click);

			this.m_btnClose.Anchor			= AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_btnClose.Location		= new Point(477, 236);
			this.m_btnClose.Size			= new Size(75, 23);
			this.m_btnClose.Text			= "Close";
			this.m_btnClose.Click			+= new EventHandler(this.m_btnClose_Click);

			this.CancelButton				= this.m_btnClose;
			this.ClientSize					= new Size(560, 268);
			this.Controls.Add(this.m_lvItems);
			this.Controls.Add(this.m_btnStop);
			this.Controls.Add(this.m_btnClose);
			this.MinimizeBox				= false;
			this.ShowInTaskbar				= false;
			this.StartPosition				= FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Whether the running pass may be stopped.
		/// </summary>
		internal bool StopButtonEnabled
		{
			get { return m_btnStop.Enabled; }
			set
			{
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new DelBool(this.setStopButtonEnabled), new object[] { value });
					return;
				}
				setStopButtonEnabled(value);
			}
		}

		private void setStopButtonEnabled(bool bEnabled)
		{
			m_btnStop.Enabled = bEnabled;
		}

		/// <summary>
		/// Empties the list before a new pass.
		/// </summary>
		internal void reinit()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(this.reinit));
				return;
			}
			m_lvItems.Items.Clear();
		}

		internal void addProgressItem(DeliveryProgressItem item)
		{
			if (item == null) return;
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new DelProgItem(this.addProgressItem), new object[] { item });
				return;
			}
			ListViewItem lvi = new ListViewItem(new string[] { item.ItemName, item.StatusText, item.Description });
			lvi.Name = item.ItemKey;
			m_lvItems.Items.Add(lvi);
			lvi.EnsureVisible();
		}

		/// <summary>
		/// Shows the item's current status and description; an item not listed yet is added.
		/// </summary>
		internal void updateProgItem(DeliveryProgressItem item)
		{
			if (item == null) return;
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new DelProgItem(this.updateProgItem), new object[] { item });
				return;
			}
			ListViewItem[] found = m_lvItems.Items.Find(item.ItemKey, false);
			if (found.Length == 0)
			{
				addProgressItem(item);
				return;
			}
			found[0].SubItems[0].Text = item.ItemName;
			found[0].SubItems[1].Text = item.StatusText;
			found[0].SubItems[2].Text = item.Description;
		}

		private void m_btnStop_Click(object sender, EventArgs e)
		{
			Trace.LogEnter("FrmDeliveryProgress", "m_btnStop_Click");
			m_btnStop.Enabled = false;
			DeliveryController.I.requestStop();
		}

		private void m_btnClose_Click(object sender, EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// The user closing the window hides it; the instance is kept for the next pass. Other
		/// reasons (application exit, Windows shutdown) close it.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
				return;
			}
			base.OnFormClosing(e);
		}
	}
}
