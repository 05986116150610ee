/*
 * Typed DataSet holding the one DPMFILES table, whose rows are DPMFILESRow objects with typed
 * accessors. The table creates and configures its columns in its constructor: defaults, an
 * auto-increment counter and a key on the file spec. CreateInstance, NewRowFromBuilder and
 * GetRowType let the DataTable base build the typed table and rows when it clones or creates rows,
 * and InitVars re-reads the column fields by name after a clone so that the accessors keep
 * working. The form adds and removes rows through AddDPMFILESRow and RemoveDPMFILESRow.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	/// <summary>
	/// Typed DataSet with one table, DPMFILES: the dictations found on the connected recorder,
	/// listed by FrmDPMDownloadFileList. DPMDL_TODOWNLOAD marks the rows to download and
	/// DPMDL_AUTOINCREMENT keeps the order in which the rows were added.
	/// </summary>
	[DesignerCategory("code")]
	[ToolboxItem(true)]
	[Serializable]
	public class DSDPMDL : DataSet
	{
		private DPMFILESDataTable tableDPMFILES;

		public DSDPMDL()
		{
			base.DataSetName		= "DSDPMDL";
			base.Locale				= new global::System.Globalization.CultureInfo("en-US");
			base.CaseSensitive		= false;
			this.tableDPMFILES		= new DPMFILESDataTable();
			base.Tables.Add(this.tableDPMFILES);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DPMFILESDataTable DPMFILES
		{
			get { return this.tableDPMFILES; }
		}

		public override DataSet Clone()
		{
			DSDPMDL ds = (DSDPMDL)base.Clone();
			// The clone's field is re-read from its Tables by name, so DPMFILES returns the table
			// the clone actually holds; InitVars then refreshes its column fields.
			ds.tableDPMFILES = (DPMFILESDataTable)ds.Tables["DPMFILES"];
			if (ds.tableDPMFILES != null) ds.tableDPMFILES.InitVars();
			return ds;
		}

		public class DPMFILESDataTable : DataTable
		{
			internal DataColumn columnDPMDL_TODOWNLOAD;
			internal DataColumn columnDPMDL_FILESPEC;
			internal DataColumn columnDPMDL_FILENAME;
			internal DataColumn columnDPMDL_DICTLENGTH;
			internal DataColumn columnDPMDL_SPECINSTR_FILENAME;
			internal DataColumn columnDPMDL_AUTOINCREMENT;

			internal DPMFILESDataTable() : base("DPMFILES")
			{
				this.columnDPMDL_TODOWNLOAD			= base.Columns.Add("DPMDL_TODOWNLOAD", typeof(bool));
				this.columnDPMDL_FILESPEC			= base.Columns.Add("DPMDL_FILESPEC", typeof(string));
				this.columnDPMDL_FILENAME			= base.Columns.Add("DPMDL_FILENAME", typeof(string));
				this.columnDPMDL_DICTLENGTH			= base.Columns.Add("DPMDL_DICTLENGTH", typeof(TimeSpan));
				this.columnDPMDL_SPECINSTR_FILENAME	= base.Columns.Add("DPMDL_SPECINSTR_FILENAME", typeof(string));
				this.columnDPMDL_AUTOINCREMENT		= base.Columns.Add("DPMDL_AUTOINCREMENT", typeof(int));
				// A new row starts unmarked for download and with an empty special instruction
				// file name, unless the caller sets these.
				this.columnDPMDL_TODOWNLOAD.DefaultValue		= false;
				this.columnDPMDL_SPECINSTR_FILENAME.DefaultValue	= "";
				// With seed 1 and the default step of 1, the first row gets 1, the next 2 and so
				// on, so sorting on this column restores the order of addition.
				this.columnDPMDL_AUTOINCREMENT.AutoIncrement	= true;
				this.columnDPMDL_AUTOINCREMENT.AutoIncrementSeed	= 1;
				// The file spec identifies a recorder file, so it is the primary key.
				this.columnDPMDL_FILESPEC.AllowDBNull	= false;
				// A second row with a file spec already listed, compared without case, throws a
				// ConstraintException and is not added.
				base.PrimaryKey = new DataColumn[] { this.columnDPMDL_FILESPEC };
			}

			public int Count
			{
				get { return base.Rows.Count; }
			}

			public DPMFILESRow this[int index]
			{
				get { return (DPMFILESRow)base.Rows[index]; }
			}

			public DPMFILESRow NewDPMFILESRow()
			{
				return (DPMFILESRow)base.NewRow();
			}

			public void AddDPMFILESRow(DPMFILESRow row)
			{
				base.Rows.Add(row);
			}

			public void RemoveDPMFILESRow(DPMFILESRow row)
			{
				// Rows.Remove takes the row out of the table at once instead of leaving it marked
				// as deleted.
				base.Rows.Remove(row);
			}

			/// <summary>
			/// DataTable.Clone resets the columns of the new instance and copies them from the
			/// source, so the column fields are looked up again by name.
			/// </summary>
			internal void InitVars()
			{
				this.columnDPMDL_TODOWNLOAD			= base.Columns["DPMDL_TODOWNLOAD"];
				this.columnDPMDL_FILESPEC			= base.Columns["DPMDL_FILESPEC"];
				this.columnDPMDL_FILENAME			= base.Columns["DPMDL_FILENAME"];
				this.columnDPMDL_DICTLENGTH			= base.Columns["DPMDL_DICTLENGTH"];
				this.columnDPMDL_SPECINSTR_FILENAME	= base.Columns["DPMDL_SPECINSTR_FILENAME"];
				this.columnDPMDL_AUTOINCREMENT		= base.Columns["DPMDL_AUTOINCREMENT"];
			}

			public override DataTable Clone()
			{
				DPMFILESDataTable table = (DPMFILESDataTable)base.Clone();
				table.InitVars();
				return table;
			}

			protected override DataTable CreateInstance()
			{
				return new DPMFILESDataTable();
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new DPMFILESRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(DPMFILESRow);
			}
		}

		public class DPMFILESRow : DataRow
		{
			private DPMFILESDataTable tableDPMFILES;

			internal DPMFILESRow(DataRowBuilder rb) : base(rb)
			{
				// The typed table is kept so that each accessor can use its column fields, which
				// InitVars keeps current after a clone.
				this.tableDPMFILES = (DPMFILESDataTable)base.Table;
			}

			public bool DPMDL_TODOWNLOAD
			{
				// An unset flag reads as false, the same as the column default.
				get { return IsNull(tableDPMFILES.columnDPMDL_TODOWNLOAD) ? false : (bool)this[tableDPMFILES.columnDPMDL_TODOWNLOAD]; }
				set { this[tableDPMFILES.columnDPMDL_TODOWNLOAD] = value; }
			}

			public string DPMDL_FILESPEC
			{
				get { return IsNull(tableDPMFILES.columnDPMDL_FILESPEC) ? "" : (string)this[tableDPMFILES.columnDPMDL_FILESPEC]; }
				set { this[tableDPMFILES.columnDPMDL_FILESPEC] = value; }
			}

			public string DPMDL_FILENAME
			{
				get { return IsNull(tableDPMFILES.columnDPMDL_FILENAME) ? "" : (string)this[tableDPMFILES.columnDPMDL_FILENAME]; }
				set { this[tableDPMFILES.columnDPMDL_FILENAME] = value; }
			}

			/// <summary>
			/// The length as a TimeSpan; it takes the value DateHelper gives for the recorder's
			/// millisecond length, and DBNull when it is unknown.
			/// </summary>
			public object DPMDL_DICTLENGTH
			{
				// The raw value is returned, DBNull.Value included, so a caller must check it
				// before casting to TimeSpan.
				get { return this[tableDPMFILES.columnDPMDL_DICTLENGTH]; }
				set { this[tableDPMFILES.columnDPMDL_DICTLENGTH] = value == null ? DBNull.Value : value; }
			}

			public string DPMDL_SPECINSTR_FILENAME
			{
				get { return IsNull(tableDPMFILES.columnDPMDL_SPECINSTR_FILENAME) ? "" : (string)this[tableDPMFILES.columnDPMDL_SPECINSTR_FILENAME]; }
				set { this[tableDPMFILES.columnDPMDL_SPECINSTR_FILENAME] = value; }
			}

			public int DPMDL_AUTOINCREMENT
			{
				// Read-only, because the table assigns the value itself through the auto-increment
				// set in the constructor.
				get { return (int)this[tableDPMFILES.columnDPMDL_AUTOINCREMENT]; }
			}
		}
	}
}
