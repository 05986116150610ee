using System;
using System.ComponentModel;
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Import
{
	/// <summary>
	/// Typed DataSet with one table, IMPORTFILE: the files chosen for import in the ImportPanel.
	/// The columns are Filename and Path (row properties IMP_FILENAME and IMP_PATH); together
	/// they are the primary key, so a file chosen twice is listed once.
	/// </summary>
	[DesignerCategory("code")]
	[ToolboxItem(true)]
	[Serializable]
	public class DSIMPORT : DataSet
	{
		private IMPORTFILEDataTable tableIMPORTFILE;

		public DSIMPORT()
		{
			base.DataSetName		= "DSIMPORT";
			base.Locale				= new global::System.Globalization.CultureInfo("en-US");
			base.CaseSensitive		= false;
			this.tableIMPORTFILE	= new IMPORTFILEDataTable();
			base.Tables.Add(this.tableIMPORTFILE);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public IMPORTFILEDataTable IMPORTFILE
		{
			get { return this.tableIMPORTFILE; }
		}

		public override DataSet Clone()
		{
			DSIMPORT ds = (DSIMPORT)base.Clone();
			ds.tableIMPORTFILE = (IMPORTFILEDataTable)ds.Tables["IMPORTFILE"];
			if (ds.tableIMPORTFILE != null) ds.tableIMPORTFILE.InitVars();
			return ds;
		}

		public class IMPORTFILEDataTable : DataTable
		{
			internal DataColumn columnIMP_FILENAME;
			internal DataColumn columnIMP_PATH;

			internal IMPORTFILEDataTable() : base("IMPORTFILE")
			{
				this.columnIMP_FILENAME	= base.Columns.Add("Filename", typeof(string));
				this.columnIMP_PATH		= base.Columns.Add("Path", typeof(string));
				this.columnIMP_FILENAME.AllowDBNull	= false;
				this.columnIMP_PATH.AllowDBNull		= false;
				// A second row for the same file breaks this key; ImportPanel skips such rows.
				base.PrimaryKey = new DataColumn[] { this.columnIMP_FILENAME, this.columnIMP_PATH };
			}

			public int Count
			{
				get { return base.Rows.Count; }
			}

			public IMPORTFILERow this[int index]
			{
				get { return (IMPORTFILERow)base.Rows[index]; }
			}

			public IMPORTFILERow NewIMPORTFILERow()
			{
				return (IMPORTFILERow)base.NewRow();
			}

			public void AddIMPORTFILERow(IMPORTFILERow row)
			{
				base.Rows.Add(row);
			}

			public void RemoveIMPORTFILERow(IMPORTFILERow row)
			{
				base.Rows.Remove(row);
			}

			/// <summary>
			/// DataTable.Clone resets the columns of the new instance and copies them from the
			/// source, so the column fields are looked up again by name.
			/// </summary>
			internal void InitVars()
			{
				this.columnIMP_FILENAME	= base.Columns["Filename"];
				this.columnIMP_PATH		= base.Columns["Path"];
			}

			public override DataTable Clone()
			{
				IMPORTFILEDataTable table = (IMPORTFILEDataTable)base.Clone();
				table.InitVars();
				return table;
			}

			protected override DataTable CreateInstance()
			{
				return new IMPORTFILEDataTable();
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new IMPORTFILERow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(IMPORTFILERow);
			}
		}

		public class IMPORTFILERow : DataRow
		{
			private IMPORTFILEDataTable tableIMPORTFILE;

			internal IMPORTFILERow(DataRowBuilder rb) : base(rb)
			{
				this.tableIMPORTFILE = (IMPORTFILEDataTable)base.Table;
			}

			public string IMP_FILENAME
			{
				get { return IsNull(tableIMPORTFILE.columnIMP_FILENAME) ? "" : (string)this[tableIMPORTFILE.columnIMP_FILENAME]; }
				set { this[tableIMPORTFILE.columnIMP_FILENAME] = value; }
			}

			public string IMP_PATH
			{
				get { return IsNull(tableIMPORTFILE.columnIMP_PATH) ? "" : (string)this[tableIMPORTFILE.columnIMP_PATH]; }
				set { this[tableIMPORTFILE.columnIMP_PATH] = value; }
			}
		}
	}
}
