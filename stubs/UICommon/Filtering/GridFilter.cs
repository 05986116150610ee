// Stand-in for the UICommon filtering library (UICommon.Filtering), written from this program's
// calls: the file-list filter (a list of conditions on grid columns), the DataView RowFilter
// expression built from it, and the columns it can be built on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Text;
using Zentevik.GALNENIA.SpeechExec.Common.Property;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Filtering
{
	/// <summary>Kind of values of a filterable column.</summary>
	public enum enGridColumnDataTypes
	{
		/// <summary>No known kind; compared as text (the program gives such columns yes/no values).</summary>
		None,
		/// <summary>Text (with EnumValues, a fixed list of texts).</summary>
		String,
		Int,
		Float,
		DateTime,
		/// <summary>Integer IDs with display texts (EnumValues).</summary>
		Enum,
		Bool
	}

	/// <summary>Comparison of a filter condition.</summary>
	public enum enGridFilterOperator
	{
		Equals,
		NotEquals,
		Less,
		LessOrEqual,
		Greater,
		GreaterOrEqual,
		Contains,
		StartsWith
	}

	/// <summary>A column the filter can test.</summary>
	public class GridColumn
	{
		private string m_sUniqueID;
		private string m_sCaption;
		private enGridColumnDataTypes m_dataType = enGridColumnDataTypes.None;
		private EnumValueCollection m_enumValues;

		public GridColumn(string sUniqueID, string sCaption)
		{
			m_sUniqueID = sUniqueID;
			m_sCaption = (sCaption == null || sCaption == "") ? sUniqueID : sCaption;
		}

		/// <summary>Column name of the DataTable.</summary>
		public string UniqueID { get { return m_sUniqueID; } }
		public string Caption { get { return m_sCaption; } }
		public enGridColumnDataTypes Datatype { get { return m_dataType; } set { m_dataType = value; } }
		/// <summary>The values the column can take, with their texts; null for free values.</summary>
		public EnumValueCollection EnumValues { get { return m_enumValues; } set { m_enumValues = value; } }

		public override string ToString()
		{
			return m_sCaption;
		}
	}

	/// <summary>The filterable columns.</summary>
	public class GridColumnCollection : CollectionBase
	{
		public void Add(GridColumn column)
		{
			List.Add(column);
		}

		public GridColumn this[int i] { get { return (GridColumn)List[i]; } }

		/// <summary>Column by its unique ID; null if missing.</summary>
		public GridColumn this[string sUniqueID]
		{
			get
			{
				foreach (GridColumn c in List)
					if (c.UniqueID == sUniqueID)
						return c;
				return null;
			}
		}
	}

	/// <summary>One condition of a filter: column, comparison, value (as text, invariant culture).</summary>
	public class GridFilterCondition
	{
		private string m_sColumnID;
		private enGridFilterOperator m_operator;
		private string m_sValue;

		public GridFilterCondition(string sColumnID, enGridFilterOperator op, string sValue)
		{
			m_sColumnID = sColumnID;
			m_operator = op;
			m_sValue = sValue == null ? "" : sValue;
		}

		public string ColumnID { get { return m_sColumnID; } }
		public enGridFilterOperator Operator { get { return m_operator; } }
		/// <summary>Value: text; an integer ID for enum columns; "1"/"0" for yes/no; yyyy-MM-dd for dates.</summary>
		public string Value { get { return m_sValue; } }
	}

	/// <summary>
	/// Definition of a file-list filter: conditions combined with AND (MatchAll) or OR.
	/// </summary>
	public class GridFilter
	{
		private List<GridFilterCondition> m_conditions = new List<GridFilterCondition>();
		private bool m_bMatchAll = true;

		public List<GridFilterCondition> Conditions { get { return m_conditions; } }
		public bool MatchAll { get { return m_bMatchAll; } set { m_bMatchAll = value; } }

		public GridFilter Clone()
		{
			GridFilter f = new GridFilter();
			f.m_bMatchAll = m_bMatchAll;
			f.m_conditions.AddRange(m_conditions);
			return f;
		}

		#region persistence

		/// <summary>The filter as one line of text: "AND|col~op~value|..." with %-escaping.</summary>
		public string toPersistString()
		{
			StringBuilder sb = new StringBuilder(m_bMatchAll ? "AND" : "OR");
			foreach (GridFilterCondition c in m_conditions)
			{
				sb.Append('|').Append(esc(c.ColumnID)).Append('~').Append(((int)c.Operator).ToString(CultureInfo.InvariantCulture))
					.Append('~').Append(esc(c.Value));
			}
			return sb.ToString();
		}

		/// <summary>Reads a filter written by toPersistString; null for an unreadable text.</summary>
		public static GridFilter fromPersistString(string s)
		{
			if (s == null || s == "")
				return null;
			string[] parts = s.Split('|');
			GridFilter f = new GridFilter();
			f.m_bMatchAll = parts[0] != "OR";
			for (int i = 1; i < parts.Length; i++)
			{
				string[] c = parts[i].Split('~');
				int iOp;
				if (c.Length != 3 || !int.TryParse(c[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out iOp))
					return null;
				f.m_conditions.Add(new GridFilterCondition(unesc(c[0]), (enGridFilterOperator)iOp, unesc(c[2])));
			}
			return f;
		}

		private static string esc(string s)
		{
			return (s == null ? "" : s).Replace("%", "%25").Replace("|", "%7C").Replace("~", "%7E").Replace("\r", "%0D").Replace("\n", "%0A");
		}

		private static string unesc(string s)
		{
			return s.Replace("%0A", "\n").Replace("%0D", "\r").Replace("%7E", "~").Replace("%7C", "|").Replace("%25", "%");
		}

		#endregion
	}

	/// <summary>Builds the DataView RowFilter expression of a GridFilter.</summary>
	public static class GridFilterStringFactory
	{
		/// <summary>
		/// The RowFilter expression of the filter, only over the given selectable columns;
		/// "" when the filter tests nothing. The IDs of the tested columns are added to
		/// collFilteredColumnIDs.
		/// </summary>
		public static string createGridFilterString(GridFilter filter, GridColumnCollection selectableColumns, ref StringCollection collFilteredColumnIDs)
		{
			if (collFilteredColumnIDs == null)
				collFilteredColumnIDs = new StringCollection();
			if (filter == null || selectableColumns == null)
				return "";
			List<string> parts = new List<string>();
			foreach (GridFilterCondition cond in filter.Conditions)
			{
				GridColumn col = selectableColumns[cond.ColumnID];
				if (col == null)
					continue;
				string sExpr = createConditionString(col, cond);
				if (sExpr == "")
					continue;
				parts.Add("(" + sExpr + ")");
				if (!collFilteredColumnIDs.Contains(col.UniqueID))
					collFilteredColumnIDs.Add(col.UniqueID);
			}
			return string.Join(filter.MatchAll ? " AND " : " OR ", parts.ToArray());
		}

		private static string createConditionString(GridColumn col, GridFilterCondition cond)
		{
			string sCol = "[" + col.UniqueID.Replace("]", "\\]") + "]";
			string sVal = cond.Value;
			switch (col.Datatype)
			{
				case enGridColumnDataTypes.Int:
				case enGridColumnDataTypes.Float:
				{
					double d;
					if (!double.TryParse(sVal, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
						&& !double.TryParse(sVal, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
						return "";
					return sCol + " " + compareOperator(cond.Operator) + " " + d.ToString("R", CultureInfo.InvariantCulture);
				}
				case enGridColumnDataTypes.DateTime:
				{
					DateTime dt;
					if (!DateTime.TryParse(sVal, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)
						&& !DateTime.TryParse(sVal, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
						return "";
					string sDay = dateLiteral(dt.Date);
					string sNextDay = dateLiteral(dt.Date.AddDays(1));
					switch (cond.Operator)
					{
						case enGridFilterOperator.Equals: return sCol + " >= " + sDay + " AND " + sCol + " < " + sNextDay;
						case enGridFilterOperator.NotEquals: return sCol + " < " + sDay + " OR " + sCol + " >= " + sNextDay;
						case enGridFilterOperator.Less: return sCol + " < " + sDay;
						case enGridFilterOperator.LessOrEqual: return sCol + " < " + sNextDay;
						case enGridFilterOperator.Greater: return sCol + " >= " + sNextDay;
						case enGridFilterOperator.GreaterOrEqual: return sCol + " >= " + sDay;
						default: return "";
					}
				}
				case enGridColumnDataTypes.Bool:
				{
					bool b = sVal == "1" || string.Compare(sVal, "true", StringComparison.OrdinalIgnoreCase) == 0;
					string sOp = cond.Operator == enGridFilterOperator.NotEquals ? "<>" : "=";
					return sCol + " " + sOp + " " + (b ? "true" : "false");
				}
				case enGridColumnDataTypes.Enum:
				{
					// the column holds the IDs of the values
					string sOp = cond.Operator == enGridFilterOperator.NotEquals ? "<>" : "=";
					if (cond.Operator == enGridFilterOperator.NotEquals)
						return "ISNULL(Convert(" + sCol + ", 'System.String'), '') <> " + quote(sVal);
					return "Convert(" + sCol + ", 'System.String') " + sOp + " " + quote(sVal);
				}
				default:
				{
					string sText = "ISNULL(Convert(" + sCol + ", 'System.String'), '')";
					switch (cond.Operator)
					{
						case enGridFilterOperator.Contains: return sText + " LIKE " + quote("*" + likeEscape(sVal) + "*");
						case enGridFilterOperator.StartsWith: return sText + " LIKE " + quote(likeEscape(sVal) + "*");
						case enGridFilterOperator.NotEquals: return sText + " <> " + quote(sVal);
						case enGridFilterOperator.Equals: return sText + " = " + quote(sVal);
						default: return sText + " " + compareOperator(cond.Operator) + " " + quote(sVal);
					}
				}
			}
		}

		private static string compareOperator(enGridFilterOperator op)
		{
			switch (op)
			{
				case enGridFilterOperator.NotEquals: return "<>";
				case enGridFilterOperator.Less: return "<";
				case enGridFilterOperator.LessOrEqual: return "<=";
				case enGridFilterOperator.Greater: return ">";
				case enGridFilterOperator.GreaterOrEqual: return ">=";
				default: return "=";
			}
		}

		private static string dateLiteral(DateTime dt)
		{
			return "#" + dt.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
		}

		private static string quote(string s)
		{
			return "'" + (s == null ? "" : s).Replace("'", "''") + "'";
		}

		private static string likeEscape(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in s)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
					sb.Append('[').Append(c).Append(']');
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}

	/// <summary>Filter helpers.</summary>
	public static class FilteringHelper
	{
		/// <summary>Kind of filter values of a DataTable column.</summary>
		public static enGridColumnDataTypes getFilterDataTypeByColumnType(DataColumn column)
		{
			if (column == null)
				return enGridColumnDataTypes.None;
			Type t = column.DataType;
			if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)
				|| t == typeof(uint) || t == typeof(ulong) || t == typeof(ushort) || t == typeof(sbyte))
				return enGridColumnDataTypes.Int;
			if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
				return enGridColumnDataTypes.Float;
			if (t == typeof(DateTime))
				return enGridColumnDataTypes.DateTime;
			if (t == typeof(bool))
				return enGridColumnDataTypes.Bool;
			if (t == typeof(string) || t == typeof(char))
				return enGridColumnDataTypes.String;
			return enGridColumnDataTypes.None;
		}
	}
}
