/*
 * Typed DataSet holding the one USR table, whose rows are USRRow objects with string accessors for
 * the three columns. The table creates its columns in its constructor. CreateInstance,
 * NewRowFromBuilder and GetRowType let the DataTable base build the typed table and rows itself
 * when it clones or creates rows. After a clone, InitVars re-reads the column fields by name so
 * the row accessors address the new table's columns. Rows come in through AddUSRRow, either
 * prepared or from three values, and FindByUSR_FILENAME looks them up by full path.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Admin
{
	/// <summary>
	/// Typed DataSet with one table, USR: the user settings files the admin wizard lists in its
	/// user grid, with the displayed user name of the author and the transcriptionist role.
	/// USR_FILENAME (full path) is the primary key.
	/// </summary>
	[DesignerCategory("code")]
	[ToolboxItem(true)]
	[Serializable]
	public class DSUSERSFORADMIN : DataSet
	{
		private USRDataTable tableUSR;

		public DSUSERSFORADMIN()
		{
			base.DataSetName	= "DSUSERSFORADMIN";
			base.Locale			= new global::System.Globalization.CultureInfo("en-US");
			base.CaseSensitive	= false;
			this.tableUSR		= new USRDataTable();
			base.Tables.Add(this.tableUSR);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public USRDataTable USR
		{
			get { return this.tableUSR; }
		}

		public override DataSet Clone()
		{
			DSUSERSFORADMIN ds = (DSUSERSFORADMIN)base.Clone();
			// The clone's field is re-read from its Tables by name, so USR returns the table the
			// clone actually holds; InitVars then refreshes that table's column fields.
			ds.tableUSR = (USRDataTable)ds.Tables["USR"];
			if (ds.tableUSR != null) ds.tableUSR.InitVars();
			return ds;
		}

		public class USRDataTable : DataTable
		{
			internal DataColumn columnUSR_NAME_AUTHOR;
			internal DataColumn columnUSR_NAME_TRANSCRIPTIONIST;
			internal DataColumn columnUSR_FILENAME;

			internal USRDataTable() : base("USR")
			{
				this.columnUSR_NAME_AUTHOR				= base.Columns.Add("USR_NAME_AUTHOR", typeof(string));
				this.columnUSR_NAME_TRANSCRIPTIONIST	= base.Columns.Add("USR_NAME_TRANSCRIPTIONIST", typeof(string));
				this.columnUSR_FILENAME					= base.Columns.Add("USR_FILENAME", typeof(string));
				// Only the file name must be set; the two name columns may stay DBNull, and their
				// row properties then read "".
				this.columnUSR_FILENAME.AllowDBNull		= false;
				// Adding a second row with a file name already listed throws a
				// ConstraintException, and that row is not added.
				base.PrimaryKey = new DataColumn[] { this.columnUSR_FILENAME };
			}

			public int Count
			{
				get { return base.Rows.Count; }
			}

			public USRRow this[int index]
			{
				get { return (USRRow)base.Rows[index]; }
			}

			public USRRow NewUSRRow()
			{
				return (USRRow)base.NewRow();
			}

			public void AddUSRRow(USRRow row)
			{
				base.Rows.Add(row);
			}

			public USRRow AddUSRRow(string USR_NAME_AUTHOR, string USR_NAME_TRANSCRIPTIONIST, string USR_FILENAME)
			{
				USRRow row = NewUSRRow();
				// The values must follow the order in which the constructor added the columns:
				// author name, transcriptionist name, file name.
				row.ItemArray = new object[] { USR_NAME_AUTHOR, USR_NAME_TRANSCRIPTIONIST, USR_FILENAME };
				base.Rows.Add(row);
				return row;
			}

			public USRRow FindByUSR_FILENAME(string USR_FILENAME)
			{
				// Returns null when no row has this file name; the match ignores case like the
				// key.
				return (USRRow)base.Rows.Find(USR_FILENAME);
			}

			/// <summary>
			/// DataTable.Clone resets the columns of the new instance and copies them from the
			/// source, so the column fields are looked up again by name.
			/// </summary>
			internal void InitVars()
			{
				this.columnUSR_NAME_AUTHOR				= base.Columns["USR_NAME_AUTHOR"];
				this.columnUSR_NAME_TRANSCRIPTIONIST	= base.Columns["USR_NAME_TRANSCRIPTIONIST"];
				this.columnUSR_FILENAME					= base.Columns["USR_FILENAME"];
			}

			public override DataTable Clone()
			{
				USRDataTable table = (USRDataTable)base.Clone();
				table.InitVars();
				return table;
			}

			protected override DataTable CreateInstance()
			{
				return new USRDataTable();
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new USRRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(USRRow);
			}
		}

		public class USRRow : DataRow
		{
			private USRDataTable tableUSR;

			internal USRRow(DataRowBuilder rb) : base(rb)
			{
				this.tableUSR = (USRDataTable)base.Table;
			}

			public string USR_NAME_AUTHOR
			{
				// DBNull reads as "", so a caller cannot tell an unset name from an empty one.
				get { return IsNull(tableUSR.columnUSR_NAME_AUTHOR) ? "" : (string)this[tableUSR.columnUSR_NAME_AUTHOR]; }
				set { this[tableUSR.columnUSR_NAME_AUTHOR] = value; }
			}

			public string USR_NAME_TRANSCRIPTIONIST
			{
				get { return IsNull(tableUSR.columnUSR_NAME_TRANSCRIPTIONIST) ? "" : (string)this[tableUSR.columnUSR_NAME_TRANSCRIPTIONIST]; }
				set { this[tableUSR.columnUSR_NAME_TRANSCRIPTIONIST] = value; }
			}

			public string USR_FILENAME
			{
				get { return IsNull(tableUSR.columnUSR_FILENAME) ? "" : (string)this[tableUSR.columnUSR_FILENAME]; }
				set { this[tableUSR.columnUSR_FILENAME] = value; }
			}
		}
	}
}
