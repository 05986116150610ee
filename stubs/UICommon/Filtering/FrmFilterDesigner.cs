// Stand-in for the UICommon filtering library (UICommon.Filtering.FrmFilterDesigner), written from
// this program's calls: the dialog that edits the file-list filter.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Filtering
{
	/// <summary>
	/// Edits a GridFilter: one row per condition (column, comparison, value), combined with
	/// "all" (AND) or "any" (OR).
	/// </summary>
	public class FrmFilterDesigner : FrmBase
	{
		#region members

		private GridColumnCollection m_columns = new GridColumnCollection();
		private GridFilter m_filter = new GridFilter();
		private Panel m_panRows;
		private RadioButton m_rbAll;
		private RadioButton m_rbAny;
		private Button m_btnAdd;
		private Button m_btnClear;
		private Button m_btnOK;
		private Button m_btnCancel;
		private List<ConditionRow> m_rows = new List<ConditionRow>();

		#endregion

		public FrmFilterDesigner()
		{
			Text = "Filter";
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(640, 360);
			RestoreSizeInFirstPaint = false;

			m_rbAll = new RadioButton();
			m_rbAll.Text = "Match all conditions";
			m_rbAll.Location = new Point(10, 10);
			m_rbAll.Size = new Size(200, 22);
			m_rbAll.Checked = true;
			m_rbAny = new RadioButton();
			m_rbAny.Text = "Match any condition";
			m_rbAny.Location = new Point(220, 10);
			m_rbAny.Size = new Size(200, 22);

			m_panRows = new Panel();
			m_panRows.Location = new Point(10, 40);
			m_panRows.Size = new Size(620, 270);
			m_panRows.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_panRows.AutoScroll = true;
			m_panRows.BorderStyle = BorderStyle.FixedSingle;

			m_btnAdd = makeButton("Add condition", new Point(10, 322), AnchorStyles.Bottom | AnchorStyles.Left);
			m_btnAdd.Click += delegate { addRow(null); };
			m_btnClear = makeButton("Clear", new Point(120, 322), AnchorStyles.Bottom | AnchorStyles.Left);
			m_btnClear.Click += delegate { clearRows(); };
			m_btnOK = makeButton("OK", new Point(450, 322), AnchorStyles.Bottom | AnchorStyles.Right);
			m_btnOK.Click += new EventHandler(onOK);
			m_btnCancel = makeButton("Cancel", new Point(540, 322), AnchorStyles.Bottom | AnchorStyles.Right);
			m_btnCancel.DialogResult = DialogResult.Cancel;

			Controls.AddRange(new Control[] { m_rbAll, m_rbAny, m_panRows, m_btnAdd, m_btnClear, m_btnOK, m_btnCancel });
			AcceptButton = m_btnOK;
			CancelButton = m_btnCancel;
		}

		private Button makeButton(string sText, Point pt, AnchorStyles anchor)
		{
			Button b = new Button();
			b.Text = sText;
			b.Location = pt;
			b.Size = new Size(100, 26);
			b.Anchor = anchor;
			return b;
		}

		#region properties

		/// <summary>The columns the user can filter on.</summary>
		public GridColumnCollection SelectableColumns
		{
			get { return m_columns; }
			set { m_columns = value == null ? new GridColumnCollection() : value; rebuildRows(); }
		}

		/// <summary>The filter; set before showing, read after OK.</summary>
		public GridFilter Filter
		{
			get { return m_filter; }
			set { m_filter = value == null ? new GridFilter() : value.Clone(); rebuildRows(); }
		}

		#endregion

		#region rows

		private void rebuildRows()
		{
			clearRows();
			m_rbAll.Checked = m_filter.MatchAll;
			m_rbAny.Checked = !m_filter.MatchAll;
			foreach (GridFilterCondition c in m_filter.Conditions)
				if (m_columns[c.ColumnID] != null)
					addRow(c);
		}

		private void clearRows()
		{
			foreach (ConditionRow r in m_rows)
				r.dispose();
			m_rows.Clear();
			m_panRows.Controls.Clear();
		}

		private void addRow(GridFilterCondition cond)
		{
			if (m_columns.Count == 0)
				return;
			ConditionRow row = new ConditionRow(this, m_columns, cond);
			m_rows.Add(row);
			layoutRows();
		}

		internal void removeRow(ConditionRow row)
		{
			row.dispose();
			m_rows.Remove(row);
			layoutRows();
		}

		private void layoutRows()
		{
			m_panRows.SuspendLayout();
			m_panRows.Controls.Clear();
			int y = 4 + m_panRows.AutoScrollPosition.Y;
			foreach (ConditionRow r in m_rows)
			{
				r.place(m_panRows, y);
				y += 30;
			}
			m_panRows.ResumeLayout();
		}

		private void onOK(object sender, EventArgs e)
		{
			GridFilter f = new GridFilter();
			f.MatchAll = m_rbAll.Checked;
			foreach (ConditionRow r in m_rows)
			{
				GridFilterCondition c = r.getCondition();
				if (c == null)
				{
					MessageBox.Show(this, "Please enter a valid value for each condition.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				f.Conditions.Add(c);
			}
			m_filter = f;
			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion

		#region ConditionRow

		/// <summary>The controls of one condition.</summary>
		internal class ConditionRow
		{
			private FrmFilterDesigner m_owner;
			private ComboBox m_cboColumn = new ComboBox();
			private ComboBox m_cboOperator = new ComboBox();
			private Control m_valueControl;
			private Button m_btnRemove = new Button();
			private Panel m_host;
			private int m_iY;

			internal ConditionRow(FrmFilterDesigner owner, GridColumnCollection columns, GridFilterCondition cond)
			{
				m_owner = owner;
				m_cboColumn.DropDownStyle = ComboBoxStyle.DropDownList;
				m_cboColumn.Size = new Size(190, 24);
				foreach (GridColumn c in columns)
					m_cboColumn.Items.Add(c);
				m_cboOperator.DropDownStyle = ComboBoxStyle.DropDownList;
				m_cboOperator.Size = new Size(130, 24);
				m_btnRemove.Text = "Remove";
				m_btnRemove.Size = new Size(70, 24);
				m_btnRemove.Click += delegate { m_owner.removeRow(this); };

				GridColumn selCol = cond == null ? null : columns[cond.ColumnID];
				m_cboColumn.SelectedItem = selCol != null ? selCol : columns[0];
				fillForColumn(cond);
				m_cboColumn.SelectedIndexChanged += delegate { fillForColumn(null); place(m_host, m_iY); };
			}

			private GridColumn Column { get { return m_cboColumn.SelectedItem as GridColumn; } }

			private bool hasValueList(GridColumn col)
			{
				return col.Datatype == enGridColumnDataTypes.Bool || (col.EnumValues != null && col.EnumValues.Count > 0);
			}

			private void fillForColumn(GridFilterCondition cond)
			{
				GridColumn col = Column;
				m_cboOperator.Items.Clear();
				List<enGridFilterOperator> ops = new List<enGridFilterOperator>();
				ops.Add(enGridFilterOperator.Equals);
				ops.Add(enGridFilterOperator.NotEquals);
				if (!hasValueList(col))
				{
					if (col.Datatype == enGridColumnDataTypes.None || col.Datatype == enGridColumnDataTypes.String)
					{
						ops.Add(enGridFilterOperator.Contains);
						ops.Add(enGridFilterOperator.StartsWith);
					}
					else
					{
						ops.Add(enGridFilterOperator.Less);
						ops.Add(enGridFilterOperator.LessOrEqual);
						ops.Add(enGridFilterOperator.Greater);
						ops.Add(enGridFilterOperator.GreaterOrEqual);
					}
				}
				foreach (enGridFilterOperator op in ops)
					m_cboOperator.Items.Add(new OperatorItem(op));
				m_cboOperator.SelectedIndex = 0;
				if (cond != null)
					for (int i = 0; i < m_cboOperator.Items.Count; i++)
						if (((OperatorItem)m_cboOperator.Items[i]).Operator == cond.Operator)
							m_cboOperator.SelectedIndex = i;

				if (m_valueControl != null)
					m_valueControl.Dispose();
				string sValue = cond == null ? "" : cond.Value;
				if (col.Datatype == enGridColumnDataTypes.Bool)
				{
					ComboBox cbo = new ComboBox();
					cbo.DropDownStyle = ComboBoxStyle.DropDownList;
					cbo.Items.Add(new ValueItem("1", "Yes"));
					cbo.Items.Add(new ValueItem("0", "No"));
					cbo.SelectedIndex = sValue == "0" ? 1 : 0;
					m_valueControl = cbo;
				}
				else if (col.EnumValues != null && col.EnumValues.Count > 0)
				{
					ComboBox cbo = new ComboBox();
					cbo.DropDownStyle = ComboBoxStyle.DropDownList;
					foreach (EnumValue ev in col.EnumValues)
					{
						// typed columns with a value list hold the IDs (a text one as digits), others the texts
						string sKey = col.Datatype != enGridColumnDataTypes.None
							? CommonAdapter.enumValueId(ev).ToString(CultureInfo.InvariantCulture)
							: CommonAdapter.enumValueText(ev);
						cbo.Items.Add(new ValueItem(sKey, CommonAdapter.enumValueText(ev)));
						if (sKey == sValue)
							cbo.SelectedIndex = cbo.Items.Count - 1;
					}
					if (cbo.SelectedIndex < 0 && cbo.Items.Count > 0)
						cbo.SelectedIndex = 0;
					m_valueControl = cbo;
				}
				else if (col.Datatype == enGridColumnDataTypes.DateTime)
				{
					DateTimePicker dtp = new DateTimePicker();
					dtp.Format = DateTimePickerFormat.Short;
					DateTime dt;
					if (DateTime.TryParse(sValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
						dtp.Value = dt;
					m_valueControl = dtp;
				}
				else
				{
					TextBox tb = new TextBox();
					tb.Text = sValue;
					m_valueControl = tb;
				}
				m_valueControl.Size = new Size(180, 24);
			}

			internal void place(Panel host, int y)
			{
				if (host == null)
					return;
				m_host = host;
				m_iY = y;
				m_cboColumn.Location = new Point(4, y);
				m_cboOperator.Location = new Point(200, y);
				m_valueControl.Location = new Point(336, y);
				m_btnRemove.Location = new Point(522, y);
				if (!host.Controls.Contains(m_cboColumn))
					host.Controls.AddRange(new Control[] { m_cboColumn, m_cboOperator, m_btnRemove });
				if (!host.Controls.Contains(m_valueControl))
					host.Controls.Add(m_valueControl);
			}

			/// <summary>The condition entered; null when the value is not valid.</summary>
			internal GridFilterCondition getCondition()
			{
				GridColumn col = Column;
				enGridFilterOperator op = ((OperatorItem)m_cboOperator.SelectedItem).Operator;
				string sValue;
				if (m_valueControl is ComboBox)
				{
					ValueItem vi = ((ComboBox)m_valueControl).SelectedItem as ValueItem;
					if (vi == null)
						return null;
					sValue = vi.Key;
				}
				else if (m_valueControl is DateTimePicker)
					sValue = ((DateTimePicker)m_valueControl).Value.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				else
				{
					sValue = m_valueControl.Text;
					if (col.Datatype == enGridColumnDataTypes.Int || col.Datatype == enGridColumnDataTypes.Float)
					{
						double d;
						if (!double.TryParse(sValue, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
							return null;
						sValue = d.ToString("R", CultureInfo.InvariantCulture);
					}
				}
				return new GridFilterCondition(col.UniqueID, op, sValue);
			}

			internal void dispose()
			{
				m_cboColumn.Dispose();
				m_cboOperator.Dispose();
				if (m_valueControl != null)
					m_valueControl.Dispose();
				m_btnRemove.Dispose();
			}
		}

		private class OperatorItem
		{
			internal enGridFilterOperator Operator;
			internal OperatorItem(enGridFilterOperator op) { Operator = op; }
			public override string ToString()
			{
				switch (Operator)
				{
					case enGridFilterOperator.Equals: return "is";
					case enGridFilterOperator.NotEquals: return "is not";
					case enGridFilterOperator.Less: return "less than";
					case enGridFilterOperator.LessOrEqual: return "at most";
					case enGridFilterOperator.Greater: return "greater than";
					case enGridFilterOperator.GreaterOrEqual: return "at least";
					case enGridFilterOperator.Contains: return "contains";
					default: return "starts with";
				}
			}
		}

		private class ValueItem
		{
			internal string Key;
			private string m_sText;
			internal ValueItem(string sKey, string sText) { Key = sKey; m_sText = sText; }
			public override string ToString() { return m_sText; }
		}

		#endregion
	}
}
