/*
 * Holds a worklist of dictation files as a DataSet with one DICTATION table, keyed
 * case-insensitively by lowercased folder path and file name. The table's fixed worklist columns
 * are created first, and the public constructor then appends one column per supplied property
 * description. Rows are DICTATIONRow objects whose setters normalise path and name, so lookups
 * built the same way find them. Each row's lock flag is derived from a stored state flag plus the
 * current dictation status. MergeNewData folds a freshly read list into this one, updating
 * matching rows in place and raising DictationDataRowUpdated for each changed row;
 * reapplyLockedByStateValues recomputes lock flags and raises the same event when a lock flips.
 */
using System;
using System.Data;
using System.IO;

using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Debug;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// Strongly-typed dataset for a file list.
	/// </summary>
    public class DSFILELIST : DataSet
    {
        #region public sub-classes

        /// <summary>
		/// Represents strongly named DataRow class
		/// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public class DICTATIONRow : DataRow
        {
            #region constructor(s)

            /// <summary>
            /// Built only through DICTATIONDataTable.NewRowFromBuilder. It caches the owning table,
            /// cast to its typed class, so the accessors below can index by DataColumn instead of
            /// by name.
            /// </summary>
            internal DICTATIONRow(DataRowBuilder rb)
                : base(rb)
            {
                Trace.LogEnter("DICTATIONRow", "DICTATIONRow");
                tableDICTATION = ((DSFILELIST.DICTATIONDataTable)(this.Table));
            }

            #endregion constructor(s)

            #region public properties

            /// <summary>
            /// Gets priority column
            /// </summary>
            public int INNER_PRIORITY
            {
                // Reads the "Priority" column by name; it is not one of the fixed WL_ columns. The
                // cast throws if the column is absent or DBNull, which is why the two properties
                // below wrap their calls in try/catch.
                get { return (int)this["Priority"]; }
            }

            /// <summary>
            /// Gets color by priority value
            /// </summary>
            public System.Drawing.Color INNER_COLOR
            {
                get
                {
                    // This is the fallback colour when the priority cannot be read or mapped. Any
                    // exception is logged and swallowed, so reading the colour never throws.
                    System.Drawing.Color clrResult = System.Drawing.SystemColors.WindowText;
                    try
                    {
                        clrResult = DictContWrapper.getPriorityColor(this.INNER_PRIORITY);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex);
                    }
                    return clrResult;
                }
            }

            /// <summary>
            /// Get is the dictation urgent value 
            /// </summary>
            public bool INNER_ISURGENT
            {
                get
                {
                    // Falls back to not urgent if reading the priority or the DictContWrapper
                    // lookup throws.
                    bool bResult = false;
                    try
                    {
                        bResult = DictContWrapper.isUrgent(this.INNER_PRIORITY);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex);
                    }
                    return bResult;
                }
            }

            /// <summary>
            /// Returns connection of FilePath and FileName
            /// </summary>
            public string FILESPEC
            {
                get
                {
                    // Joins the stored path and name with no separator of its own. It relies on
                    // the FILEPATH setter having passed the path through addMissingBackslash; both
                    // parts are lowercase.
                    return FILEPATH + FILENAME;
                }
            }

            /// <summary>
            /// Gets and sets FileName column
            /// </summary>
            public string FILENAME
            {
                get
                {
                    return ((string)(this[tableDICTATION.FILENAMEColumn]));
                }
                // Lowercasing stores the name in the same form that FindByFilePathFileName builds
                // for its lookup key. A null value throws on ToLower.
                set
                {
                    // to handle left file name case cases properly
                    this[tableDICTATION.FILENAMEColumn] = value.ToLower();
                }
            }

            /// <summary>
            /// Gets and sets FilePath column
            /// </summary>
            public string FILEPATH
            {
                get
                {
                    return ((string)(this[tableDICTATION.FILEPATHColumn]));
                }
                set
                {
                    // The path is lowercased and passed through addMissingBackslash, the same two
                    // steps FindByFilePathFileName applies. This way a row and a lookup for the
                    // same folder produce the same key.
                    this[tableDICTATION.FILEPATHColumn] = Zentevik.GALNENIA.SpeechExec.Common.Utility.DirectoryHelper.addMissingBackslash(value.ToLower());
                }
            }

            /// <summary>
            /// Gets and sets Extension column
            /// </summary>
            public int EXTENSION
            {
                get
                {
                    return ((int)(this[tableDICTATION.EXTENSIONColumn]));
                }
                set
                {
                    this[tableDICTATION.EXTENSIONColumn] = value;
                }
            }

            /// <summary>
            /// Gets Encrypted column
            /// </summary>
            public bool ENCRYPTED
            {
                // Reads the column by name, so a missing "Encrypted" column or a DBNull value
                // throws on the cast.
                get { return ((bool)(this["Encrypted"])); }
            }

            /// <summary>
            /// Gets dictation sent to deliery
            /// </summary>
            public bool INNER_ISDELIVERY
            {
                get
                {
                    // is it null
                    if (this.IsNull("Delivery"))
                    {
                        return false;
                    }
                    // Try string type
                    string strDelivery = this["Delivery"] as string;
                    // Only a non-empty string counts as sent to delivery. DBNull gives false
                    // above, and a value of any other type gives false below.
                    if (strDelivery != null)
                    {
                        return (strDelivery != string.Empty);
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            /// <summary>
            /// Gets the file locked / unlocked state  (also based on current dictationState)
            /// </summary>
            public bool LOCKED
            {
                get
                {
                    // Holds the value computed by setLockedColValue. In this code it is written
                    // only from the LOCKED_BY_STATE setter, so it is current only after that
                    // setter has run for this row.
                    return (bool)this[tableDICTATION.LOCKEDColumn];
                }
            }

            /// <summary>
            /// determines the value of LOCKED based on current dictation state and the lockedbystate value
            /// </summary>
            /// <param name="bLockedByState"></param>
            private void setLockedColValue(bool bLockedByState)
            {
                // decide LOCKED here
                if (!bLockedByState)
                {
                    // When the stored flag does not lock the row, the lock is decided by
                    // DictContWrapper.isLockedForCurrentUser. That call gets the status parsed
                    // from the string "Status" column and the "LastUserName" value. A row already
                    // locked by state stays locked without this check.
                    enDictationState enState = (enDictationState)Zentevik.GALNENIA.SpeechExec.Common.Utility.NumberHelper.innerStringToInt(this["Status"] as string);
                    string sLastUserName = this["LastUserName"] as string;
                    bLockedByState = DictContWrapper.isLockedForCurrentUser(bLockedByState, enState, sLastUserName);
                }
                // LOCKED does not allow DBNull, and this write always stores a bool, so the row
                // can then pass Rows.Add.
                this[tableDICTATION.LOCKEDColumn] = bLockedByState;
            }

            /// <summary>
            /// Gets and sets the file locked / unlocked state (without current dictationState)
            /// </summary>
            public bool LOCKED_BY_STATE
            {
                get
                {
                    return (bool)this[tableDICTATION.LOCKED_BY_STATEColumn];
                }
                set
                {
                    // Every write to LOCKED_BY_STATE also recomputes LOCKED through
                    // setLockedColValue. reapplyLockedByStateValues relies on this by assigning
                    // the property to itself.
                    this[tableDICTATION.LOCKED_BY_STATEColumn] = value;
                    if (this[tableDICTATION.LOCKED_BY_STATEColumn] == null)
                    {
                        this[tableDICTATION.LOCKED_BY_STATEColumn] = false;
                    }
                    setLockedColValue(this.LOCKED_BY_STATE);
                }
            }

            /// <summary>
            /// Gets and sets the HasSpecInstr status
            /// </summary>
            public bool HASSPECINSTR
            {
                get { return (bool)this[tableDICTATION.HASSPECINSTRColumn]; }
                set { this[tableDICTATION.HASSPECINSTRColumn] = value; }
            }

            /// <summary>
            /// Gets and sets the audio length in seconds
            /// </summary>
            public int DICTLENGTHSECONDS
            {
                // Unlike most fixed columns, this one allows DBNull and has no default, so the
                // getter's cast throws on a row where the value was never set.
                get { return (int)this[tableDICTATION.DICTLENGTHSECONDSColumn]; }
                set { this[tableDICTATION.DICTLENGTHSECONDSColumn] = value; }
            }

            #endregion public properties

            #region private fields

            // DSFile.DICTATIONDataTable, strongly typed
            private DICTATIONDataTable tableDICTATION;

            #endregion private fields
        }

        #endregion public sub-classes

        #region internal types
        /// <summary>
        /// Signature for DictationDataRowUpdated. The handler receives the row in this table whose
        /// values or LOCKED flag changed.
        /// </summary>
        internal delegate void DictationDataRowUpdatedEventHandler(DICTATIONRow row);
        #endregion internal types

        #region DICTATION sub-class

        /// <summary>
		/// Represents the strongly named DataTable class.
		/// </summary>
        public class DICTATIONDataTable : DataTable
        {
            #region public constructor(s)

            /// <summary>
            /// Fixes the table name as "DICTATION". InitClass then creates the fixed columns and
            /// the primary key before any caller-supplied property columns are appended.
            /// </summary>
            internal DICTATIONDataTable()
                : base("DICTATION")
            {
                Trace.LogEnter("DICTATIONDataTable", "DICTATIONDataTable");
                this.InitClass();
            }
            #endregion public constructor(s)

            #region public constants

            // for ext assistant implementation
            internal const string EXTENSION_COLUMN = "WL_EXTENSION";
            /// <summary>
            /// All fixed column names share the "WL_" prefix. Property columns added by the
            /// DSFILELIST constructor are named by PropertyIdentifier instead.
            /// </summary>
            internal const string FILENAME_COLUMN = "WL_FILENAME";
            internal const string FILEPATH_COLUMN = "WL_FILEPATH";
            internal const string LOCKED_BY_STATE_COLUMN = "WL_LOCKED_BY_STATE";

            /// <summary>
			/// added for lock row support
			/// </summary>
			internal const string LOCKED_COLUMN = "WL_LOCKED";
            internal const string HASSPECINSTR_COLUMN = "WL_HASSPECINSTR";
            internal const string DICTLENGTHSECONDS_COLUMN = "WL_DICTLENGTHSECONDS";

            #endregion public constants

            #region public properites

            internal DataColumn LOCKEDColumn
            {
                get { return m_colLOCKED; }
            }
            internal DataColumn LOCKED_BY_STATEColumn
            {
                get { return m_colLOCKED_BY_STATE; }
            }

            internal DataColumn HASSPECINSTRColumn
            {
                get { return m_colHASSPECINSTR; }
            }
            internal DataColumn FILENAMEColumn
            {
                get { return m_colFILENAME; }
            }
            internal DataColumn FILEPATHColumn
            {
                get { return m_colFILEPATH; }                
            }
            internal DataColumn EXTENSIONColumn
            {
                get { return m_colEXTENSION; }
            }
            internal DataColumn DICTLENGTHSECONDSColumn
            {
                get { return m_colDICTLENGTHSECONDS; }
            }

            #endregion properites

            #region public methods

            /// <summary>
            /// Finds worklist row by file path and name
            /// </summary>
            /// <param name="sFullFileSpec">file path and file name</param>
            /// <returns>worklist row with particular file path and name</returns>
            internal DICTATIONRow FindByFileSpec(string sFullFileSpec)
            {
                Trace.LogEnter("DICTATIONDataTable", "FindByFileSpec", "{0}", sFullFileSpec);
                // FileInfo only splits the text here, and an empty or malformed spec throws from
                // its constructor. DirectoryName carries no trailing separator;
                // FindByFilePathFileName passes it through addMissingBackslash like the FILEPATH
                // setter does.
                FileInfo fiTmp = new FileInfo(sFullFileSpec);
                return this.FindByFilePathFileName(fiTmp.DirectoryName, fiTmp.Name);
            }

            /// <summary>
            /// Finds worklist row by file path and name
            /// </summary>
            /// <param name="sFilePath">file path</param>
            /// <param name="sFileName">file name</param>
            /// <returns>worklist row with particular file path and name</returns>
            internal DICTATIONRow FindByFilePathFileName(string sFilePath, string sFileName)
            {
                Trace.LogEnter("DICTATIONDataTable", "FindByFilePathFileName", "{0}, {1}", sFilePath, sFileName);
                // Rows.Find searches the primary key (FILEPATH, FILENAME) set by the unique
                // constraint in InitClass, in that order. Both parts are normalised exactly as the
                // row setters store them, and null is returned when no row matches.
                return ((DICTATIONRow)base.Rows.Find(new string[2] { Zentevik.GALNENIA.SpeechExec.Common.Utility.DirectoryHelper.addMissingBackslash(sFilePath).ToLower(), sFileName.ToLower() }));
            }

            internal void AddDICTATIONRow(DICTATIONRow newRow)
            {
                Trace.LogEnter("DICTATIONDataTable", "AddDICTATIONRow");
                // Rows.Add enforces the column rules. A row whose LOCKED_BY_STATE was never set,
                // or whose path and name are already present, throws here.
                this.Rows.Add(newRow);
            }

            internal DICTATIONRow NewDICTATIONRow(string sFilePath, string sFileName)
            {
                Trace.LogEnter("DICTATIONDataTable", "NewDICTATIONRow", "{0}", sFileName);
                // NewRow goes through NewRowFromBuilder, so this cast succeeds. The row stays
                // detached until AddDICTATIONRow adds it, and its lock flags are still unset.
                DICTATIONRow rowDICTATION = ((DICTATIONRow)(this.NewRow()));

                rowDICTATION.FILEPATH = sFilePath;
                rowDICTATION.FILENAME = sFileName;
                // Path.GetExtension keeps the dot, so "a.dss" passes ".dss" to the media extension
                // lookup, which returns a numeric ID.
                rowDICTATION.EXTENSION = Zentevik.GALNENIA.SpeechExec.Common.Constants.ExtensionConstants.getMediaExtensionID(System.IO.Path.GetExtension(sFileName));
                return rowDICTATION;
            }
            #endregion public methods
            #region DataTable overrides
            /// <summary>
            /// Makes NewRow return DICTATIONRow instances; the DICTATIONRow casts in this file
            /// depend on this override.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                Trace.LogEnter("DICTATIONDataTable", "NewRowFromBuilder");
                // create new DSFILELIST.DICTATIONRow
                return new DICTATIONRow(builder);
            }
            #endregion DataTable overrides
            /// <summary>
            /// Recomputes LOCKED for every row from its stored LOCKED_BY_STATE and current status.
            /// It raises DictationDataRowUpdated only for rows whose LOCKED value actually changed.
            /// </summary>
            internal void reapplyLockedByStateValues()
            {
                // handle new init
                // this is done to make the "LOCKED" column the right stuff in relation to 
                DataRow[] rows = this.Select();    // any surely contains all....
                // Select() with no filter returns an array of the table's current rows; an empty
                // table ends the method at once.
                if (rows == null || rows.Length == 0)
                {
                    return;
                }
                DICTATIONRow row = null;
                DSFILELIST ds = this.DataSet as DSFILELIST;
                for (int i = 0; i < rows.Length; i++)
                {
                    row = null;
                    // this is not all beaty, but IndexOutOfRangeException seemed to happen in load test
                    try
                    {
                        row = rows[i] as DICTATIONRow;
                    }
                    catch (System.IndexOutOfRangeException)
                    {
                        // An IndexOutOfRangeException ends the loop and leaves later rows
                        // unrecomputed; any other exception only skips the current row.
                        break;
                    }
                    catch
                    {
                        //NOP
                    }
                    if (row != null)
                    {
                        // Exceptions for one row are swallowed so the remaining rows are still
                        // processed.
                        try
                        {
                            bool locked = row.LOCKED;
                            // The self-assignment runs the setter, which calls setLockedColValue.
                            // For example, a row with LOCKED_BY_STATE false whose status now locks
                            // it for the current user goes from LOCKED false to true, and the
                            // event below fires.
                            row.LOCKED_BY_STATE = row.LOCKED_BY_STATE;
                            if (locked != row.LOCKED)
                            {
                                ds.OnDictationDataRowUpdated(row);
                            }
                        }
                        catch
                        {
                            //NOP
                        }
                    }
                }
            }

            #region private variables
            /// <summary>
            /// These are typed handles to the fixed columns, set once by InitClass and exposed
            /// through the Column properties that DICTATIONRow uses.
            /// </summary>
            private DataColumn m_colEXTENSION;
            private DataColumn m_colFILENAME;
            private DataColumn m_colFILEPATH;
            private DataColumn m_colLOCKED;
            private DataColumn m_colLOCKED_BY_STATE;
            private DataColumn m_colHASSPECINSTR;
            private DataColumn m_colDICTLENGTHSECONDS;
            #endregion private variables

            #region private methods

            private void InitClass()
            {
                Trace.LogEnter("DICTATIONDataTable", "InitClass");
                // The order of the Columns.Add calls fixes the ItemArray positions of the fixed
                // columns. updateRow compares rows index by index in that order.
                this.m_colFILENAME = new DataColumn(DICTATIONDataTable.FILENAME_COLUMN, typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.m_colFILENAME);
                this.m_colFILENAME.Caption = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString((Zentevik.GALNENIA.SpeechExec.Common.IDs.ResId)WLResIDs.DBCOL_NAME_WL_FILENAME);
                this.m_colFILENAME.AllowDBNull = false;
                this.m_colFILEPATH = new DataColumn(DICTATIONDataTable.FILEPATH_COLUMN, typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.m_colFILEPATH);
                this.m_colFILEPATH.Caption = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString((Zentevik.GALNENIA.SpeechExec.Common.IDs.ResId)WLResIDs.DBCOL_NAME_WL_FILEPATH);
                this.m_colFILEPATH.AllowDBNull = false;
                this.m_colEXTENSION = new DataColumn(DICTATIONDataTable.EXTENSION_COLUMN, typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.m_colEXTENSION);
                this.m_colEXTENSION.Caption = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString((Zentevik.GALNENIA.SpeechExec.Common.IDs.ResId)WLResIDs.DBCOL_NAME_WL_EXTENSION);

                // LOCKED_BY_STATE and LOCKED take their caption from the same resource ID. Neither
                // allows DBNull or has a default, so both must be written before a row is added;
                // the LOCKED_BY_STATE setter does both in one step.
                this.m_colLOCKED_BY_STATE = new DataColumn(DICTATIONDataTable.LOCKED_BY_STATE_COLUMN, typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.m_colLOCKED_BY_STATE);
                this.m_colLOCKED_BY_STATE.Caption = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString((Zentevik.GALNENIA.SpeechExec.Common.IDs.ResId)WLResIDs.DBCOL_NAME_WL_LOCKED);
                this.m_colLOCKED_BY_STATE.AllowDBNull = false;

                this.m_colLOCKED = new DataColumn(DICTATIONDataTable.LOCKED_COLUMN, typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.m_colLOCKED);
                this.m_colLOCKED.Caption = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString((Zentevik.GALNENIA.SpeechExec.Common.IDs.ResId)WLResIDs.DBCOL_NAME_WL_LOCKED);
                this.m_colLOCKED.AllowDBNull = false;

                this.m_colHASSPECINSTR = new DataColumn(DICTATIONDataTable.HASSPECINSTR_COLUMN, typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.m_colHASSPECINSTR);
                this.m_colHASSPECINSTR.Caption = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString((Zentevik.GALNENIA.SpeechExec.Common.IDs.ResId)WLResIDs.DBCOL_NAME_WL_HASSPECINSTR);
                this.m_colHASSPECINSTR.AllowDBNull = false;
                // HASSPECINSTR is the only fixed column with a default, so a new row reads false
                // until it is set.
                this.m_colHASSPECINSTR.DefaultValue = false;

                this.m_colDICTLENGTHSECONDS = new DataColumn(DICTATIONDataTable.DICTLENGTHSECONDS_COLUMN, typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.m_colDICTLENGTHSECONDS);
                this.m_colDICTLENGTHSECONDS.Caption = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ResManWLStrings.GetString((Zentevik.GALNENIA.SpeechExec.Common.IDs.ResId)WLResIDs.DBCOL_NAME_WL_DICTLENGTHSECONDS);

                // The final true makes (FILEPATH, FILENAME) the primary key, which Rows.Find and
                // LoadDataRow use. With CaseSensitive false on the DataSet, keys that differ only
                // in case also collide.
                this.Constraints.Add(new UniqueConstraint("UK_FILEPATH_AND_NAME",
                                                          new DataColumn[2] {
                                                                            this.m_colFILEPATH,
                                                                            this.m_colFILENAME
                                                                            },
                                                          true));
            }

            #endregion private methods
        }

        #endregion DICTATION sub-class
        #region member vars
        /// <summary>
		/// handler type defined
		/// </summary>
		internal event DictationDataRowUpdatedEventHandler DictationDataRowUpdated;

        /// <summary>
        /// the DICTATION object representing the dataset
        /// </summary>
        private DICTATIONDataTable m_D;
        #endregion member vars
        /// <summary>
        /// initDS must run first so the DICTATION table exists. Setting CaseSensitive afterwards
        /// still reaches that table, because it inherits the DataSet's setting.
        /// </summary>
        protected DSFILELIST()
        {
            Trace.LogEnter("DSFILELIST", "DSFILELIST");
            this.initDS();
            this.CaseSensitive = false;
        }
        public DSFILELIST(IDictationPropertyInformation[] arrPropertyInfos)
            : this()
        {
            Trace.LogEnter("DSFILELIST", "DSFILELIST");
            // Property columns are appended after the fixed WL_ columns in array order. A null
            // array throws, and a PropertyIdentifier equal to an existing column name makes
            // Columns.Add throw.
            foreach (IDictationPropertyInformation propInfo in arrPropertyInfos)
            {
                DataColumn c = this.createColumnByPropInfo(propInfo);

                // The type override is applied to the column before the column is added to the
                // table.
                this.applySpecialColumnSettings(propInfo, ref c);

                this.DICTATION.Columns.Add(c);
            }
        }
        #region public properties
        /// <summary>
		/// Returns strongly typed data table object
		/// </summary>
		public DICTATIONDataTable DICTATION
		{
			get
			{
				return this.m_D;
			}
		}		
		#endregion public
        #region member functions
		/// <summary>
		/// Compares the two rows value by value in column order, so both rows need the same column
		/// layout. At the first difference, LoadDataRow writes all of newRow's values into this
		/// table. It finds the existing row by primary key and overwrites it with changes accepted,
		/// so oldRow itself now holds the new values. The return value tells whether anything
		/// differed.
		/// </summary>
		private bool updateRow(DICTATIONRow oldRow, DICTATIONRow newRow) 
		{
			bool modified = false;

			for(int i = 0; i < oldRow.ItemArray.Length; i++) 
			{
				// Equals is called on the old value. DBNull.Value equals DBNull.Value, so two
				// empty cells count as unchanged.
				if (!oldRow.ItemArray[i].Equals(newRow.ItemArray[i])) 
				{
					modified = true;
					break;
				}
			}

			if (modified) 
			{
				newRow = this.DICTATION.LoadDataRow(newRow.ItemArray, true) as DSFILELIST.DICTATIONRow;
            }

			return modified;
		}
		
		/// <summary>
		/// Existing rows are updated in place with an event per changed row; a row not found
		/// is imported on its own.
		/// </summary>
		internal void MergeNewData(DSFILELIST newDS)
		{
			Trace.LogEnter("DSFILELIST", "MergeNewData");

			// A null or empty source list leaves this list unchanged. Rows missing from newDS are
			// never removed here.
			if (newDS == null || newDS.DICTATION == null || newDS.DICTATION.Rows.Count == 0)
			{
                return;
            }
			
			DICTATIONRow oldRow;
			DICTATIONRow newRow;
			bool bMerge = false;

			for (int index = 0; index < newDS.DICTATION.Rows.Count; index++)
			{
				newRow = newDS.DICTATION.Rows[index] as DICTATIONRow;
				// The lookup uses the new row's stored path and name, which its setters have
				// already normalised.
				oldRow = this.DICTATION.FindByFilePathFileName(newRow.FILEPATH, newRow.FILENAME);
				try
				{
					if (oldRow != null)
					{
						// if changed
						bMerge = updateRow(oldRow, newRow);
					}
					else
					{
						bMerge = false;
						// Imports only this row and raises no event for new rows.
						this.DICTATION.ImportRow(newRow);
					}
				}
				finally
				{
					// Accepting after each row leaves every row in the Unchanged state, whether it
					// was updated, imported or left alone. It runs even if the update or import
					// throws.
					this.DICTATION.AcceptChanges();
				}
				if(bMerge)
				{
					// oldRow is the row object in this table, already holding the new values
					// written by LoadDataRow.
					this.OnDictationDataRowUpdated(oldRow);
				}
			}
		}
		#endregion member functions

		#region private methods
		/// <summary>
		/// All this type conversion for timestamps is being done here, because it would be pretty hard to fix the DPMS (for old dictations without timestamp column)
		/// </summary>
		/// <param name="propInfo"></param>
		/// <param name="col"></param>
		private void applySpecialColumnSettings(IDictationPropertyInformation propInfo, ref DataColumn col)
		{
			// The identifiers listed here get TimeSpan as their column type, replacing the mapping
			// from getColumnTypeByPropType. Any other identifier keeps that mapped type.
			switch(propInfo.PropertyIdentifier)
			{
                // added audio length
                case "SpecialInstructionsLength":
                case "DictationLength":
                    col.DataType = typeof(System.TimeSpan);
                    break;
			}
		}

		/// <summary>
		/// create a column for the dataset for a specific IDictationPropertyInformation
		/// </summary>
		/// <param name="propInfo"></param>
		/// <returns></returns>
		private DataColumn createColumnByPropInfo(IDictationPropertyInformation propInfo)
		{
			// The column is named by PropertyIdentifier, so values for this property are read from
			// the row by that identifier.
			DataColumn c = new DataColumn(propInfo.PropertyIdentifier);
			c.Caption = propInfo.DisplayName;
			c.DataType = this.getColumnTypeByPropType(propInfo.Type);
			return c;
		}

		/// <summary>
		/// convers from DictCont PropertyType Types to .NET Types
		/// </summary>
		/// <param name="propType"></param>
		/// <returns></returns>
		private Type getColumnTypeByPropType(Zentevik.GALNENIA.SpeechExec.Shared.enBasicTypes propType)
		{
			// For example, enTimeType maps to DateTime, not TimeSpan. Any enumeration value not
			// listed falls through to string.
			switch(propType)
			{
                case enBasicTypes.enBoolType:
                    return typeof(bool);
                case enBasicTypes.enDateTimeType:
                case enBasicTypes.enTimeType:
                    return typeof(DateTime);
                case enBasicTypes.enFloatType:
                    return typeof(float);
                case enBasicTypes.enIntType:
                    return typeof(int);    
				default:
					return typeof(string);
			}
		}
		/// <summary>
		/// Initialize data set
		/// </summary>
		private void initDS()
		{
			Trace.LogEnter("DSFILELIST", "initDS");
			// The DataSet's name is the full type name of DSFILELIST.
			base.DataSetName = typeof(DSFILELIST).ToString();
			this.initTables();
			// initTables must run before this line, or m_D would still be null when it is added.
			base.Tables.Add(this.m_D);
		}
		/// <summary>
		/// Initialize data tables
		/// </summary>
		private void initTables()
		{
			Trace.LogEnter("DSFILELIST", "initTables");
			this.m_D = new DICTATIONDataTable();
		}
		#endregion private
		#region public virtual methods
		/// <summary>
		/// method to call to fire the event
		/// </summary>
		/// <param name="row"></param>
		protected virtual void OnDictationDataRowUpdated(DICTATIONRow row)
		{
			// Handlers run synchronously on the calling thread. With no subscribers, nothing
			// happens.
			if(this.DictationDataRowUpdated != null)
			{
				this.DictationDataRowUpdated(row);
			}
		}
        #endregion public virtual methods
    }
}
