/*
 * Holds a typed DataSet with one table of dictation rows, each with a selected flag, a file spec
 * and a reject text. The table and row classes keep their DataColumn objects in fields, so the
 * typed row properties read and write cells without looking columns up by name. Rows are built
 * through NewRowFromBuilder, so every row of the table is an SRDICTSRow and the casts in the
 * indexer and NewSRDICTSRow hold. Cloning re-binds the column fields to the copy's columns through
 * InitVars.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.SR
{
	/// <summary>
	/// Typed DataSet with one table, SRDICTS: dictations offered to speech recognition
	/// (SRD_SELECTED true) or excluded from it, with the reason in SRD_REJECTINFO. Used twice by
	/// FrmSRAvailExcludedDictList, once for each list.
	/// </summary>
	[DesignerCategory("code")]
	[ToolboxItem(true)]
	[Serializable]
	public class DSSRAVAILLIST : DataSet
	{
		private SRDICTSDataTable tableSRDICTS;

		public DSSRAVAILLIST()
		{
			base.DataSetName	= "DSSRAVAILLIST";
			// The fixed en-US locale and CaseSensitive false decide how the DataSet compares
			// strings in sorts, filters and lookups, whatever the user's culture.
			base.Locale			= new global::System.Globalization.CultureInfo("en-US");
			base.CaseSensitive	= false;
			this.tableSRDICTS	= new SRDICTSDataTable();
			base.Tables.Add(this.tableSRDICTS);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SRDICTSDataTable SRDICTS
		{
			get { return this.tableSRDICTS; }
		}

		public override DataSet Clone()
		{
			DSSRAVAILLIST ds = (DSSRAVAILLIST)base.Clone();
			// The clone's field is pointed at the clone's own SRDICTS table; the null check covers
			// a clone that has no table of that name.
			ds.tableSRDICTS = (SRDICTSDataTable)ds.Tables["SRDICTS"];
			if (ds.tableSRDICTS != null) ds.tableSRDICTS.InitVars();
			return ds;
		}

		public class SRDICTSDataTable : DataTable
		{
			internal DataColumn columnSRD_SELECTED;
			internal DataColumn columnSRD_FILESPEC;
			internal DataColumn columnSRD_REJECTINFO;

			internal SRDICTSDataTable() : base("SRDICTS")
			{
				this.columnSRD_SELECTED		= base.Columns.Add("SRD_SELECTED", typeof(bool));
				this.columnSRD_FILESPEC		= base.Columns.Add("SRD_FILESPEC", typeof(string));
				this.columnSRD_REJECTINFO	= base.Columns.Add("SRD_REJECTINFO", typeof(string));
				// A row added without values is unselected and has an empty reject text;
				// SRD_FILESPEC has no default and stays DBNull, which its getter reads as "".
				this.columnSRD_SELECTED.DefaultValue	= false;
				this.columnSRD_REJECTINFO.DefaultValue	= "";
			}

			public int Count
			{
				get { return base.Rows.Count; }
			}

			public SRDICTSRow this[int index]
			{
				get { return (SRDICTSRow)base.Rows[index]; }
			}

			public SRDICTSRow NewSRDICTSRow()
			{
				return (SRDICTSRow)base.NewRow();
			}

			public void AddSRDICTSRow(SRDICTSRow row)
			{
				base.Rows.Add(row);
			}

			/// <summary>
			/// Values go in column order SRD_SELECTED, SRD_FILESPEC, SRD_REJECTINFO.
			/// </summary>
			public SRDICTSRow AddSRDICTSRow(bool SRD_SELECTED, string SRD_FILESPEC, string SRD_REJECTINFO)
			{
				SRDICTSRow row = NewSRDICTSRow();
				// ItemArray assigns by position, so the argument order must match the order in
				// which the constructor adds the columns.
				row.ItemArray = new object[] { SRD_SELECTED, SRD_FILESPEC, SRD_REJECTINFO };
				base.Rows.Add(row);
				return row;
			}

			/// <summary>
			/// DataTable.Clone resets the columns of the new instance and copies them from the
			/// source, so the column fields are looked up again by name.
			/// </summary>
			internal void InitVars()
			{
				this.columnSRD_SELECTED		= base.Columns["SRD_SELECTED"];
				this.columnSRD_FILESPEC		= base.Columns["SRD_FILESPEC"];
				this.columnSRD_REJECTINFO	= base.Columns["SRD_REJECTINFO"];
			}

			public override DataTable Clone()
			{
				SRDICTSDataTable table = (SRDICTSDataTable)base.Clone();
				table.InitVars();
				return table;
			}

			protected override DataTable CreateInstance()
			{
				// DataTable.Clone creates its copy through this method, which is why the cast in
				// Clone succeeds.
				return new SRDICTSDataTable();
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new SRDICTSRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(SRDICTSRow);
			}
		}

		public class SRDICTSRow : DataRow
		{
			private SRDICTSDataTable tableSRDICTS;

			internal SRDICTSRow(DataRowBuilder rb) : base(rb)
			{
				// The owning table is kept so each property reaches its column field directly.
				this.tableSRDICTS = (SRDICTSDataTable)base.Table;
			}

			public bool SRD_SELECTED
			{
				// A DBNull cell reads as false instead of failing the cast.
				get { return IsNull(tableSRDICTS.columnSRD_SELECTED) ? false : (bool)this[tableSRDICTS.columnSRD_SELECTED]; }
				set { this[tableSRDICTS.columnSRD_SELECTED] = value; }
			}

			public string SRD_FILESPEC
			{
				get { return IsNull(tableSRDICTS.columnSRD_FILESPEC) ? "" : (string)this[tableSRDICTS.columnSRD_FILESPEC]; }
				set { this[tableSRDICTS.columnSRD_FILESPEC] = value; }
			}

			public string SRD_REJECTINFO
			{
				get { return IsNull(tableSRDICTS.columnSRD_REJECTINFO) ? "" : (string)this[tableSRDICTS.columnSRD_REJECTINFO]; }
				set { this[tableSRDICTS.columnSRD_REJECTINFO] = value; }
			}
		}
	}
}
