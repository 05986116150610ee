/*
 * Defines a typed DataSet that holds one table, LOGENTRY, with three string columns keyed by
 * LOG_ID. The default constructor builds that schema in code. The serialization constructor and
 * ReadXmlSerializable rebuild it from an incoming schema or XML instead. LOGENTRYRow exposes each
 * column as a property, and the table re-raises the base DataTable row events as typed
 * LOGENTRYRowChangeEvent arguments. Both the DataSet and the table cache references to their table
 * and columns in fields. InitVars must refresh those fields after any clone, merge or table
 * removal, or the typed accessors would point at stale objects.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	[DesignerCategory("code")]
	[ToolboxItem(true)]
	[Serializable]
	[DebuggerStepThrough]
	public class DSLOG : DataSet
	{
		public delegate void LOGENTRYRowChangeEventHandler(object sender, DSLOG.LOGENTRYRowChangeEvent e);

		/// <summary>
		/// Cached typed reference to the table named LOGENTRY; InitVars resets it, and it becomes
		/// null when no such table is present.
		/// </summary>
		private DSLOG.LOGENTRYDataTable tableLOGENTRY;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DSLOG.LOGENTRYDataTable LOGENTRY
		{
			get
			{
				return this.tableLOGENTRY;
			}
		}

		public DSLOG()
		{
			this.InitClass();
			// One handler serves both collections; SchemaChanged reacts only to removals,
			// re-running InitVars so the cached table field is refreshed.
			CollectionChangeEventHandler value = new CollectionChangeEventHandler(this.SchemaChanged);
			base.Tables.CollectionChanged += value;
			base.Relations.CollectionChanged += value;
		}

		protected DSLOG(SerializationInfo info, StreamingContext context)
		{
			// A non-null XmlSchema entry means the schema travels with the serialized data;
			// without it the built-in schema from InitClass is used.
			string xmlSchema = (string)info.GetValue("XmlSchema", typeof(string));
			if (xmlSchema != null)
			{
				DataSet dataSet = new DataSet();
				dataSet.ReadXmlSchema(new XmlTextReader(new global::System.IO.StringReader(xmlSchema)));
				if (dataSet.Tables["LOGENTRY"] != null)
				{
					// Only table-level properties are copied here; the columns, constraints and
					// rows arrive through the Merge below.
					base.Tables.Add(new DSLOG.LOGENTRYDataTable(dataSet.Tables["LOGENTRY"]));
				}
				base.DataSetName = dataSet.DataSetName;
				base.Prefix = dataSet.Prefix;
				base.Namespace = dataSet.Namespace;
				base.Locale = dataSet.Locale;
				base.CaseSensitive = dataSet.CaseSensitive;
				base.EnforceConstraints = dataSet.EnforceConstraints;
				// Merge with MissingSchemaAction.Add brings in every column from the schema, so
				// InitVars must run after it to bind the column fields.
				base.Merge(dataSet, false, MissingSchemaAction.Add);
				this.InitVars();
			}
			else
			{
				this.InitClass();
			}
			// Reads the remaining serialized data only after the schema is in place.
			base.GetSerializationData(info, context);
			CollectionChangeEventHandler value = new CollectionChangeEventHandler(this.SchemaChanged);
			base.Tables.CollectionChanged += value;
			base.Relations.CollectionChanged += value;
		}

		public override DataSet Clone()
		{
			// The clone's typed fields must be bound to its own table, which InitVars does.
			DSLOG dSLOG = (DSLOG)base.Clone();
			dSLOG.InitVars();
			return dSLOG;
		}

		/// <summary>
		/// Returning false here and for Relations stops the base class from serializing these
		/// collections on its own.
		/// </summary>
		protected override bool ShouldSerializeTables()
		{
			return false;
		}

		protected override bool ShouldSerializeRelations()
		{
			return false;
		}

		protected override void ReadXmlSerializable(XmlReader reader)
		{
			// Reset drops the current tables first, so the incoming LOGENTRY table is not added
			// beside an existing one.
			this.Reset();
			DataSet dataSet = new DataSet();
			dataSet.ReadXml(reader);
			if (dataSet.Tables["LOGENTRY"] != null)
			{
				base.Tables.Add(new DSLOG.LOGENTRYDataTable(dataSet.Tables["LOGENTRY"]));
			}
			base.DataSetName = dataSet.DataSetName;
			base.Prefix = dataSet.Prefix;
			base.Namespace = dataSet.Namespace;
			base.Locale = dataSet.Locale;
			base.CaseSensitive = dataSet.CaseSensitive;
			base.EnforceConstraints = dataSet.EnforceConstraints;
			base.Merge(dataSet, false, MissingSchemaAction.Add);
			this.InitVars();
		}

		protected override XmlSchema GetSchemaSerializable()
		{
			global::System.IO.Stream stream = new global::System.IO.MemoryStream();
			// The schema is written to memory and the stream is rewound to position 0 before
			// XmlSchema.Read parses it back.
			base.WriteXmlSchema(new XmlTextWriter(stream, null));
			stream.Position = 0L;
			return XmlSchema.Read(new XmlTextReader(stream), null);
		}

		internal void InitVars()
		{
			// The cast yields null when no LOGENTRY table exists, and column binding is then
			// skipped.
			this.tableLOGENTRY = (DSLOG.LOGENTRYDataTable)base.Tables["LOGENTRY"];
			if (this.tableLOGENTRY != null)
			{
				this.tableLOGENTRY.InitVars();
			}
		}

		private void InitClass()
		{
			base.DataSetName = "DSLOG";
			base.Prefix = "";
			base.Namespace = "http://tempuri.org/DSLOG.xsd";
			base.Locale = new global::System.Globalization.CultureInfo("en-US");
			base.CaseSensitive = false;
			base.EnforceConstraints = true;
			this.tableLOGENTRY = new DSLOG.LOGENTRYDataTable();
			base.Tables.Add(this.tableLOGENTRY);
		}

		private bool ShouldSerializeLOGENTRY()
		{
			return false;
		}

		private void SchemaChanged(object sender, CollectionChangeEventArgs e)
		{
			if (e.Action == CollectionChangeAction.Remove)
			{
				this.InitVars();
			}
		}

		[DebuggerStepThrough]
		public class LOGENTRYDataTable : DataTable, global::System.Collections.IEnumerable
		{
			private DataColumn columnLOG_ID;

			private DataColumn columnLOG_NAME;

			private DataColumn columnLOG_DESC;

			[Browsable(false)]
			public int Count
			{
				get
				{
					return base.Rows.Count;
				}
			}

			internal DataColumn LOG_IDColumn
			{
				get
				{
					return this.columnLOG_ID;
				}
			}

			internal DataColumn LOG_NAMEColumn
			{
				get
				{
					return this.columnLOG_NAME;
				}
			}

			internal DataColumn LOG_DESCColumn
			{
				get
				{
					return this.columnLOG_DESC;
				}
			}

			public DSLOG.LOGENTRYRow this[int index]
			{
				get
				{
					return (DSLOG.LOGENTRYRow)base.Rows[index];
				}
			}

			public event DSLOG.LOGENTRYRowChangeEventHandler LOGENTRYRowChanged;

			public event DSLOG.LOGENTRYRowChangeEventHandler LOGENTRYRowChanging;

			public event DSLOG.LOGENTRYRowChangeEventHandler LOGENTRYRowDeleted;

			public event DSLOG.LOGENTRYRowChangeEventHandler LOGENTRYRowDeleting;

			internal LOGENTRYDataTable() : base("LOGENTRY")
			{
				this.InitClass();
			}

			/// <summary>
			/// Case sensitivity, locale and namespace are copied only where the source table
			/// differs from its DataSet; otherwise the table keeps inheriting them.
			/// </summary>
			internal LOGENTRYDataTable(DataTable table) : base(table.TableName)
			{
				if (table.CaseSensitive != table.DataSet.CaseSensitive)
				{
					base.CaseSensitive = table.CaseSensitive;
				}
				if (table.Locale.ToString() != table.DataSet.Locale.ToString())
				{
					base.Locale = table.Locale;
				}
				if (table.Namespace != table.DataSet.Namespace)
				{
					base.Namespace = table.Namespace;
				}
				base.Prefix = table.Prefix;
				base.MinimumCapacity = table.MinimumCapacity;
				base.DisplayExpression = table.DisplayExpression;
			}

			public void AddLOGENTRYRow(DSLOG.LOGENTRYRow row)
			{
				base.Rows.Add(row);
			}

			/// <summary>
			/// ItemArray order must match the column order of InitClass: LOG_ID, LOG_NAME,
			/// LOG_DESC. Rows.Add rejects a duplicate LOG_ID, and it also rejects a null LOG_ID or
			/// LOG_NAME.
			/// </summary>
			public DSLOG.LOGENTRYRow AddLOGENTRYRow(string LOG_ID, string LOG_NAME, string LOG_DESC)
			{
				DSLOG.LOGENTRYRow lOGENTRYRow = (DSLOG.LOGENTRYRow)base.NewRow();
				lOGENTRYRow.ItemArray = new object[]
				{
					LOG_ID,
					LOG_NAME,
					LOG_DESC
				};
				base.Rows.Add(lOGENTRYRow);
				return lOGENTRYRow;
			}

			/// <summary>
			/// Find works because the constraint added in InitClass makes LOG_ID the primary key;
			/// it returns null when no row matches.
			/// </summary>
			public DSLOG.LOGENTRYRow FindByLOG_ID(string LOG_ID)
			{
				return (DSLOG.LOGENTRYRow)base.Rows.Find(new object[]
				{
					LOG_ID
				});
			}

			public global::System.Collections.IEnumerator GetEnumerator()
			{
				return base.Rows.GetEnumerator();
			}

			public override DataTable Clone()
			{
				DSLOG.LOGENTRYDataTable lOGENTRYDataTable = (DSLOG.LOGENTRYDataTable)base.Clone();
				lOGENTRYDataTable.InitVars();
				return lOGENTRYDataTable;
			}

			/// <summary>
			/// Lets the base Clone and copy operations create a typed table rather than a plain
			/// DataTable.
			/// </summary>
			protected override DataTable CreateInstance()
			{
				return new DSLOG.LOGENTRYDataTable();
			}

			/// <summary>
			/// Rebinds the column fields by name after a clone or merge; a field is null if its
			/// column is missing.
			/// </summary>
			internal void InitVars()
			{
				this.columnLOG_ID = base.Columns["LOG_ID"];
				this.columnLOG_NAME = base.Columns["LOG_NAME"];
				this.columnLOG_DESC = base.Columns["LOG_DESC"];
			}

			private void InitClass()
			{
				this.columnLOG_ID = new DataColumn("LOG_ID", typeof(string), null, MappingType.Element);
				base.Columns.Add(this.columnLOG_ID);
				this.columnLOG_NAME = new DataColumn("LOG_NAME", typeof(string), null, MappingType.Element);
				base.Columns.Add(this.columnLOG_NAME);
				this.columnLOG_DESC = new DataColumn("LOG_DESC", typeof(string), null, MappingType.Element);
				base.Columns.Add(this.columnLOG_DESC);
				// The final true argument marks this constraint as the table's primary key.
				this.Constraints.Add(new UniqueConstraint("LOG_UK", new DataColumn[]
				{
					this.columnLOG_ID
				}, true));
				this.columnLOG_ID.AllowDBNull = false;
				this.columnLOG_ID.Unique = true;
				this.columnLOG_ID.DefaultValue = "false";
				this.columnLOG_NAME.AllowDBNull = false;
			}

			public DSLOG.LOGENTRYRow NewLOGENTRYRow()
			{
				return (DSLOG.LOGENTRYRow)base.NewRow();
			}

			/// <summary>
			/// Makes NewRow build LOGENTRYRow instances, which the casts in AddLOGENTRYRow and
			/// NewLOGENTRYRow depend on.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new DSLOG.LOGENTRYRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(DSLOG.LOGENTRYRow);
			}

			/// <summary>
			/// The base handlers run first, then the typed event, which receives the same row and
			/// action.
			/// </summary>
			protected override void OnRowChanged(DataRowChangeEventArgs e)
			{
				base.OnRowChanged(e);
				if (this.LOGENTRYRowChanged != null)
				{
					this.LOGENTRYRowChanged(this, new DSLOG.LOGENTRYRowChangeEvent((DSLOG.LOGENTRYRow)e.Row, e.Action));
				}
			}

			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (this.LOGENTRYRowChanging != null)
				{
					this.LOGENTRYRowChanging(this, new DSLOG.LOGENTRYRowChangeEvent((DSLOG.LOGENTRYRow)e.Row, e.Action));
				}
			}

			protected override void OnRowDeleted(DataRowChangeEventArgs e)
			{
				base.OnRowDeleted(e);
				if (this.LOGENTRYRowDeleted != null)
				{
					this.LOGENTRYRowDeleted(this, new DSLOG.LOGENTRYRowChangeEvent((DSLOG.LOGENTRYRow)e.Row, e.Action));
				}
			}

			protected override void OnRowDeleting(DataRowChangeEventArgs e)
			{
				base.OnRowDeleting(e);
				if (this.LOGENTRYRowDeleting != null)
				{
					this.LOGENTRYRowDeleting(this, new DSLOG.LOGENTRYRowChangeEvent((DSLOG.LOGENTRYRow)e.Row, e.Action));
				}
			}

			public void RemoveLOGENTRYRow(DSLOG.LOGENTRYRow row)
			{
				base.Rows.Remove(row);
			}
		}

		[DebuggerStepThrough]
		public class LOGENTRYRow : DataRow
		{
			/// <summary>
			/// Set once from the row's owning table, so each accessor reaches its column without a
			/// lookup by name.
			/// </summary>
			private DSLOG.LOGENTRYDataTable tableLOGENTRY;

			public string LOG_ID
			{
				get
				{
					return (string)base[this.tableLOGENTRY.LOG_IDColumn];
				}
				set
				{
					base[this.tableLOGENTRY.LOG_IDColumn] = value;
				}
			}

			public string LOG_NAME
			{
				get
				{
					return (string)base[this.tableLOGENTRY.LOG_NAMEColumn];
				}
				set
				{
					base[this.tableLOGENTRY.LOG_NAMEColumn] = value;
				}
			}

			/// <summary>
			/// LOG_DESC is the only column that allows nulls; reading DBNull fails the string cast,
			/// and the getter rethrows that as StrongTypingException. Call IsLOG_DESCNull first to
			/// avoid it.
			/// </summary>
			public string LOG_DESC
			{
				get
				{
					string result;
					try
					{
						result = (string)base[this.tableLOGENTRY.LOG_DESCColumn];
					}
					catch (InvalidCastException innerException)
					{
						throw new StrongTypingException("Cannot get value because it is DBNull.", innerException);
					}
					return result;
				}
				set
				{
					base[this.tableLOGENTRY.LOG_DESCColumn] = value;
				}
			}

			internal LOGENTRYRow(DataRowBuilder rb) : base(rb)
			{
				this.tableLOGENTRY = (DSLOG.LOGENTRYDataTable)base.Table;
			}

			public bool IsLOG_DESCNull()
			{
				return base.IsNull(this.tableLOGENTRY.LOG_DESCColumn);
			}

			public void SetLOG_DESCNull()
			{
				// Stores DBNull, after which IsLOG_DESCNull returns true.
				this[this.tableLOGENTRY.LOG_DESCColumn] = global::System.Convert.DBNull;
			}
		}

		[DebuggerStepThrough]
		public class LOGENTRYRowChangeEvent : EventArgs
		{
			private DSLOG.LOGENTRYRow eventRow;

			private DataRowAction eventAction;

			public DSLOG.LOGENTRYRow Row
			{
				get
				{
					return this.eventRow;
				}
			}

			public DataRowAction Action
			{
				get
				{
					return this.eventAction;
				}
			}

			/// <summary>
			/// Holds the typed row together with the DataRowAction that the base event reported.
			/// </summary>
			public LOGENTRYRowChangeEvent(DSLOG.LOGENTRYRow row, DataRowAction action)
			{
				this.eventRow = row;
				this.eventAction = action;
			}
		}
	}
}
