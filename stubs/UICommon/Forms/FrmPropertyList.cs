// Stand-in for the UICommon forms library (UICommon.Forms.FrmPropertyList), written from this
// program's calls: the dialog that edits a list of properties (e.g. a folder's properties).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.PropertyControls;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// Edits a PropertyColl: one row per visible property (caption, editor; '*' marks a required
	/// one). On OK the changed values are written into the properties, their IDs are listed in
	/// ChangedPropertyIDs and OKButtonClick may keep the dialog open.
	/// </summary>
	public class FrmPropertyList : FrmDialogBase
	{
		/// <summary>Raised on OK with the edited properties; set Cancel to keep the dialog open.</summary>
		public event PropertyListCancelEventHandler OKButtonClick;

		private PropertyColl m_props = new PropertyColl();
		private StringCollection m_collChangedIDs = new StringCollection();
		private Dictionary<string, Control> m_editors = new Dictionary<string, Control>();
		private Label m_lblDescription;
		private Panel m_panRows;
		private AdvPropCtlViewStyleEnum m_viewStyle = AdvPropCtlViewStyleEnum.PropertyGrid;
		private string m_sEditPropertyID;

		public FrmPropertyList()
		{
			ClientSize = new Size(520, 340);
			FormBorderStyle = FormBorderStyle.Sizable;
			m_panRows = new Panel();
			m_panRows.Dock = DockStyle.Fill;
			m_panRows.AutoScroll = true;
			m_lblDescription = new Label();
			m_lblDescription.Dock = DockStyle.Bottom;
			m_lblDescription.Height = 40;
			ContentPanel.Controls.Add(m_panRows);
			ContentPanel.Controls.Add(m_lblDescription);
		}

		#region properties

		/// <summary>The properties shown; after OK they hold the edited values.</summary>
		public PropertyColl Properties
		{
			get { return m_props; }
			set { m_props = value == null ? new PropertyColl() : value; buildRows(); }
		}

		/// <summary>IDs of the properties whose value was changed (after OK).</summary>
		public StringCollection ChangedPropertyIDs { get { return m_collChangedIDs; } }

		/// <summary>Layout of the list (both styles show one row per property).</summary>
		public AdvPropCtlViewStyleEnum ViewStyle { get { return m_viewStyle; } set { m_viewStyle = value; } }

		#endregion

		#region methods

		/// <summary>Puts the focus on the editor of the given property when the dialog shows.</summary>
		public void editProperty(string sPropertyID)
		{
			m_sEditPropertyID = sPropertyID;
		}

		/// <summary>Closes the dialog as with the OK button.</summary>
		public void CloseWithOK()
		{
			if (InvokeRequired)
				BeginInvoke(new MethodInvoker(performOK));
			else
				performOK();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Control c;
			if (m_sEditPropertyID != null && m_editors.TryGetValue(m_sEditPropertyID, out c))
				c.Focus();
		}

		#endregion

		#region rows

		private static bool isBool(Property p)
		{
			enBasicTypes t = p.Type;
			return t == enBasicTypes.bstBool || t == enBasicTypes.Bool || t == enBasicTypes.BOOLEAN || t == enBasicTypes.enBoolType;
		}

		private static bool isDirectory(Property p)
		{
			return p.Type == enBasicTypes.STRINGDIR || p.UniqueID.IndexOf("PATH", StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private void buildRows()
		{
			m_panRows.Controls.Clear();
			m_editors.Clear();
			int y = 4;
			foreach (Property p in m_props)
			{
				if (!p.Visible)
					continue;
				Label lbl = new Label();
				lbl.Text = (p.Name == null || p.Name == "" ? p.UniqueID : p.Name) + (p.Required ? " *" : "");
				lbl.Location = new Point(4, y + 3);
				lbl.Size = new Size(190, 20);
				m_panRows.Controls.Add(lbl);

				Control editor;
				int iEditorWidth = 290;
				if (p.Editable && (isBool(p) || (p.EnumValues != null && p.EnumValues.Count > 0)))
				{
					ComboBox cbo = new ComboBox();
					cbo.DropDownStyle = ComboBoxStyle.DropDownList;
					EnumValueCollection values = p.EnumValues;
					if (values == null || values.Count == 0)
						values = Common.Enums.EnumHelper.YesNoEnumValues;
					foreach (EnumValue ev in values)
						cbo.Items.Add(ev.Value.Text);
					int i = cbo.Items.IndexOf(p.Value);
					if (i < 0 && isBool(p))
						i = Common.Enums.EnumHelper.getBoolFromDbString(p.Value) ? 0 : 1;
					if (i < 0)
					{
						cbo.Items.Add(p.Value);
						i = cbo.Items.Count - 1;
					}
					cbo.SelectedIndex = Math.Min(i, cbo.Items.Count - 1);
					editor = cbo;
				}
				else
				{
					TextBox tb = new TextBox();
					tb.Text = p.Value;
					tb.ReadOnly = !p.Editable;
					editor = tb;
					if (p.Editable && isDirectory(p))
					{
						iEditorWidth = 250;
						Button btn = new Button();
						btn.Text = "...";
						btn.Location = new Point(454, y);
						btn.Size = new Size(36, 23);
						btn.Click += delegate
						{
							using (FolderBrowserDialog fbd = new FolderBrowserDialog())
							{
								fbd.SelectedPath = tb.Text;
								if (fbd.ShowDialog(this) == DialogResult.OK)
									tb.Text = fbd.SelectedPath;
							}
						};
						m_panRows.Controls.Add(btn);
					}
				}
				editor.Name = p.UniqueID;
				editor.Location = new Point(200, y);
				editor.Width = iEditorWidth;
				string sDescription = p.Description;
				editor.Enter += delegate { m_lblDescription.Text = sDescription; };
				m_panRows.Controls.Add(editor);
				m_editors[p.UniqueID] = editor;
				y += 30;
			}
		}

		private static string editorValue(Control c)
		{
			ComboBox cbo = c as ComboBox;
			if (cbo != null)
				return cbo.SelectedItem == null ? "" : cbo.SelectedItem.ToString();
			return c.Text;
		}

		protected override bool onOKClicking()
		{
			// the edited values go into a copy first, so a refused OK leaves the caller's objects
			Dictionary<string, string> oldValues = new Dictionary<string, string>();
			StringCollection changed = new StringCollection();
			foreach (Property p in m_props)
			{
				Control c;
				if (!p.Editable || !m_editors.TryGetValue(p.UniqueID, out c))
					continue;
				string sNew = editorValue(c);
				if (sNew != (p.Value == null ? "" : p.Value))
				{
					oldValues[p.UniqueID] = p.Value;
					p.Value = sNew;
					changed.Add(p.UniqueID);
				}
			}
			PropertyListCancelEventArgs e = new PropertyListCancelEventArgs(m_props);
			if (OKButtonClick != null)
				OKButtonClick(e);
			if (e.Cancel)
			{
				foreach (Property p in m_props)
					if (oldValues.ContainsKey(p.UniqueID))
						p.Value = oldValues[p.UniqueID];
				return false;
			}
			m_collChangedIDs = changed;
			return true;
		}

		#endregion
	}
}
