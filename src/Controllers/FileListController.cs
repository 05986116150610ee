/*
 * Loads dictation property objects from a folder into a DSFILELIST dataset, binds it to the
 * worklist file grid, and keeps grid columns, tooltips and menu commands in step with the
 * selection. getFolderDS asks the dictation controller for the folder's entries, and
 * createDictationRow with refreshRowFields turns each entry into a DICTATION row. attachGrid,
 * detachGrid and the enable/disable handler methods hook layout, selection, key, mouse and
 * double-click events of the grid. Selection changes store the selected file specs, stop playback
 * while the player is hidden, and call updateRowRelatedFunctionality, which re-reads the selected
 * row from disk and enables or disables menu commands. One instance is shared through Instance.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using ValueList = Infragistics.Win.ValueList;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources.OtherIcons;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>General controller for controlling the functionality of the file list.</summary>
	internal class FileListController : GridControllerBase
	{
		/// <summary>
		/// Lazily created shared instance returned by Instance; the constructor is protected, so
		/// other classes reach the controller through that property.
		/// </summary>
		private static	FileListController	m_Instance;

		// member of grid handling
		private FileListGrid				m_myGrid						= null;
		/// <summary>
		/// Marker that a notification property file's directory must contain for createDictationRow
		/// to keep it.
		/// </summary>
		private readonly string				NOTIFICATION_OPENING_TAG_LOWERCASE	= "__SpeechExecNotification__".ToLower();
		/// <summary>
		/// Closing marker that, together with the opening marker, createDictationRow requires in
		/// the directory of a notification property file.
		/// </summary>
		private readonly string				NOTIFICATION_CLOSING_TAG_LOWERCASE	= "__End_SpeechExecNotification__".ToLower();
		/// <summary>
		/// createDictationRow compares file names against this extension with EndsWith, which is
		/// case-sensitive by default.
		/// </summary>
		private readonly string				NOTIFICATION_EXTENSION_LOWERCASE	= ".xml".ToLower();
		/// <summary>
		/// One tooltip shared by all rows; the mouse enter and leave handlers reset it before each
		/// use, so only one row's text shows at a time.
		/// </summary>
		private ToolTip						m_ttRowToolTip					= new ToolTip();
		
		/// <summary>
		/// Set and cleared through CurrentProcessingFileName and ResetCurrentProcessingFileName;
		/// starts as an empty string rather than null.
		/// </summary>
		private string						m_currentProcessingFileName		= "";

		// constructor & instance
		protected FileListController() : base()
		{
			// The constructor fills the shared column lists that onGridAfterInitializeLayout and
			// the tooltip code read, so it must run before any grid is attached.
			Trace.LogEnter("FileListController", "FileListController");

			// init static members
			AlwaysHiddenColumnIDs.Add("DictationPosition");
			// The hidden IDs added here are checked by onGridAfterInitializeLayout, which hides
			// those columns, and by onGridMouseEnterElement, which leaves them out of the row
			// tooltip.
			AlwaysHiddenColumnIDs.Add("TranscriptionPosition");

			AlwaysHiddenColumnIDs.Add("WL_LOCKED_BY_STATE");

			AlwaysHiddenColumnIDs.Add("DPMKeywordContent1");
			AlwaysHiddenColumnIDs.Add("DPMKeywordContent2");
			AlwaysHiddenColumnIDs.Add("DPMKeywordContent3");
			AlwaysHiddenColumnIDs.Add("DPMKeywordContent4");
			AlwaysHiddenColumnIDs.Add("DPMKeywordContent5");

			AlwaysHiddenColumnIDs.Add("DictationHistory");

			// DPMKeywordContent1 to DPMKeywordContent5 appear both above and in this array, so
			// each is held in AlwaysHiddenColumnIDs twice; the Contains checks give the same
			// result either way.
			AlwaysHiddenColumnIDs.AddRange(new string[] {
															"SendNotifications", 
															"NotificationAskForAttachments", 
															"NotificationReplyToAddresses", 
															"DPMKeywordContent1", 
															"DPMKeywordContent2", 
															"DPMKeywordContent3", 
															"DPMKeywordContent4", 
															"DPMKeywordContent5", 
															"DPMLabel1", 
															"DPMLabel2", 
															"DPMBarcode", 
															"SpecialInstructionsLength"
														});

			// The three init methods are virtual, so a subclass can change the default columns,
			// header icons and tooltip exclusions that this constructor sets up.
			initDefaultVisibleColumnIDs();
			initColumnIconAssignments();
			initHiddenTooltipColumns();
			// Starts with an empty dataset whose columns come from every known dictation property,
			// so filtering has a schema before any folder is loaded.
			m_FilteringBaseDS = getEmptyDS();
		}

		internal static FileListController Instance
		{ 
			get
			{ 
				// Not guarded by a lock; the first call creates the instance and every later call
				// returns the same object.
				if (m_Instance == null)
				{
					m_Instance = new FileListController();
				}
				return m_Instance;
			}
		}

		/// <summary>
		/// Takes the row count and selected row count from the grid, then copies the priority count
		/// and both length totals from a second pass over the rows.
		/// </summary>
		internal ActiveGridDictationsInfo getGridDictationsInfo()
		{
			ActiveGridDictationsInfo retval = new ActiveGridDictationsInfo(true);
			WorklistGrid workGrid = this.Grid;

			retval.RowCount = workGrid.Rows.Count;
			retval.SelectedRowCount	= workGrid.SelectedRows.Count;

			// That pass reads m_myGrid, while the counts above read this.Grid.
			ActiveGridDictationsInfo priorityAndDictLengthInfo = getPriorityAndDictLengthInfo();
			retval.PriorityDictationCount	= priorityAndDictLengthInfo.PriorityDictationCount;
			retval.LengthOfAllDictations	= priorityAndDictLengthInfo.LengthOfAllDictations;
			retval.LengthOfSelectedDictations = priorityAndDictLengthInfo.LengthOfSelectedDictations;

			return retval;
		}

		/// <summary>
		/// Walks every grid row once. It counts urgent dictations, adds every row's
		/// DICTLENGTHSECONDS to the total length, and adds a selected row's length to the selected
		/// total as well. Example: rows of 30 s and 90 s with only the second selected give a total
		/// of 00:02:00 and a selected total of 00:01:30.
		/// </summary>
		private ActiveGridDictationsInfo getPriorityAndDictLengthInfo()
		{
			ActiveGridDictationsInfo retval = new ActiveGridDictationsInfo(true);
			RowsCollection rows = m_myGrid.Rows;
			DSFILELIST.DICTATIONRow dictationRow = null;
			for (int i=0; i<rows.Count; i++)
			{
				UltraGridRow gridRow = null;
				try
				{
					// Indexing can throw while the row collection changes; such a row is skipped
					// instead of stopping the totals.
					gridRow = rows[i]; 
				} 
				catch{}
				if (gridRow != null)
				{
					// Rows without a DICTATIONRow, such as group-by rows, contribute nothing.
					dictationRow = m_myGrid.getDataRowOfGridRow(gridRow) as DSFILELIST.DICTATIONRow;
					if (dictationRow != null)
					{
						// A field that fails to read, for example a null column, is logged and
						// only that row is skipped.
						try 
						{
							if (dictationRow.INNER_ISURGENT)
							{
								retval.PriorityDictationCount++;
							}
							TimeSpan ts = TimeSpan.FromSeconds(dictationRow.DICTLENGTHSECONDS);
							retval.LengthOfAllDictations = retval.LengthOfAllDictations.Add(ts);
							if (gridRow.Selected)
							{
								retval.LengthOfSelectedDictations = retval.LengthOfSelectedDictations.Add(ts);
							}
						} 
						catch (Exception ex)
						{
							Trace.Log(ex.ToString());
						}
					}
				}
			}
			return retval;
		}

		internal string CurrentProcessingFileName
		{
			get { return m_currentProcessingFileName; }
			set 
			{
				// Writes lock on the current string value.
				lock (m_currentProcessingFileName)
				{
					m_currentProcessingFileName = value;
				}
			}
		}

		/// <summary>
		/// The subclass reference is cleared before the base attach, so nothing uses a stale grid
		/// while the new one is wired up.
		/// </summary>
		internal override void attachGrid(WorklistGrid grid) 
		{
			Trace.LogEnter("FileListController", "attachGrid");

			m_myGrid = null;

			base.attachGrid(grid);
			// Layout and row-update handlers are added only when the grid is a FileListGrid; any
			// other WorklistGrid leaves m_myGrid null.
			m_myGrid = grid as FileListGrid;

			if (m_myGrid != null)
			{
				m_myGrid.AfterInitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(onGridAfterInitializeLayout);
				m_myGrid.DictationGridRowUpdated += new GALNENIA.SpeechExec.Worklist.Controls.DictationGridRowUpdatedEventHandler(this.onGridDictationRowUpdated);
			}
		}

		/// <summary>
		/// Removes the handlers that attachGrid added and clears m_myGrid before the base class
		/// detaches its own state.
		/// </summary>
		internal override void detachGrid()
		{
			Trace.LogEnter("FileListController", "detachGrid");

			try
			{
				// Each removal sits in its own try so that a null grid or a failed removal does
				// not stop the later steps.
				m_myGrid.AfterInitializeLayout -= new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(onGridAfterInitializeLayout);
			}
			catch{}

			try
			{
				m_myGrid.DictationGridRowUpdated -= new GALNENIA.SpeechExec.Worklist.Controls.DictationGridRowUpdatedEventHandler(this.onGridDictationRowUpdated);
			}
			catch{}
			
			m_myGrid = null;

			base.detachGrid();
		}


		protected override void enableGridEventHandlers()
		{
			Trace.LogEnter("FileListController", "enableGridEventHandlers");

			// Base handlers are hooked first, then the selection handler, then the handlers
			// specific to this controller.
			base.enableGridEventHandlers();

			// functionality disabling after select change is so
			// slow, therefore, this is not enough, I guess so
			// related method calls are regrouped in two method calls
			enableGridAfterSelectChangeEventhandler();

			m_gri.ValidDoubleClick			+= new EventHandler(this.onGridValidDoubleClick);
			m_gri.KeyUp						+= new KeyEventHandler(this.onGridKeyUp);
			m_gri.MouseEnterElement			+= new Infragistics.Win.UIElementEventHandler(this.onGridMouseEnterElement);
			m_gri.MouseLeaveElement			+= new Infragistics.Win.UIElementEventHandler(this.onGridMouseLeaveElement);
		}

		/// <summary>
		/// Must be paired with disableGridAfterSelectChangeEventhandler; calling it twice without a
		/// removal adds the handler twice, and each selection change then runs twice.
		/// </summary>
		protected void enableGridAfterSelectChangeEventhandler()
		{
			m_gri.AfterSelectChange			+= new AfterSelectChangeEventHandler(this.onGridAfterSelectChange);
		}

		protected void disableGridAfterSelectChangeEventhandler()
		{
			try
			{
				m_gri.AfterSelectChange		-= new AfterSelectChangeEventHandler(this.onGridAfterSelectChange);
			}
			catch{}
		}

		/// <summary>
		/// Reverses enableGridEventHandlers; each removal is wrapped so one failure does not leave
		/// the rest attached.
		/// </summary>
		protected override void disableGridEventHandlers()
		{
			Trace.LogEnter("FileListController", "disableGridEventHandlers");

			base.disableGridEventHandlers();

			disableGridAfterSelectChangeEventhandler();

			try
			{
				m_gri.ValidDoubleClick -= new EventHandler(this.onGridValidDoubleClick);
			}
			catch{}

			try
			{
				m_gri.KeyUp				-= new KeyEventHandler(this.onGridKeyUp);
			}
			catch{}

			try
			{
				m_gri.MouseEnterElement -= new Infragistics.Win.UIElementEventHandler(this.onGridMouseEnterElement);
			}
			catch{}

			try
			{
				m_gri.MouseLeaveElement	-= new Infragistics.Win.UIElementEventHandler(this.onGridMouseLeaveElement);
			}
			catch{}
		}

		internal override Type ControlledDatasetType
		{
			get { return typeof(DSFILELIST); }
		}

		/// <summary>
		/// After binding the view, it copies every non-empty DataColumn caption from the DICTATION
		/// table onto the matching grid column header. Columns the band lacks are skipped.
		/// </summary>
		internal override void setDS(DataView dv)
		{
			Trace.LogEnter("FileListController", "setDS");

			base.setDS(dv);

			// The cast gives null when the view's table is not a DICTATION table, and the band
			// lookup below then fails.
			DataTable dt = dv.Table as DSFILELIST.DICTATIONDataTable;

			UltraGridBand band = m_gri.DisplayLayout.Bands[dt.TableName];
			string testColCaption = "";
			foreach (DataColumn testCol in dt.Columns)
			{
				if (band.Columns.Exists(testCol.ColumnName))
				{ 
					testColCaption = testCol.Caption;

					if (testColCaption != "")
					{
						band.Columns[testCol.ColumnName].Header.Caption = testColCaption;
					}
				}
			}
		}

		/// <summary>Shows special context menu for grid.</summary>
		protected override void showGridContextMenu(string sPopupToolKey, Point menuLocationClientCoordinates)
		{
			// Tree-related copy/paste state is refreshed before the menu opens, so its items
			// reflect the current clipboard and folder.
			CopyPasteController.I.UpdateTreeRelatedOperations();
			// context menu is the edit popup menu
			Trace.LogEnter("FileListController", "showGridContextMenu", "{0}", sPopupToolKey);
			// The requested key is replaced, so right-clicking the file list always shows the edit
			// menu.
			sPopupToolKey = "MNU_EDIT_TOP";

			base.showGridContextMenu(sPopupToolKey, menuLocationClientCoordinates);
		}

		/// <summary>
		/// Sets menu command states for the current selection. There are three cases: one selected
		/// cell with no selected row, one selected row, or several selected rows. Single cases
		/// first re-read the dictation from disk. The mail folder and a locked row each narrow what
		/// is enabled.
		/// </summary>
		internal override void updateRowRelatedFunctionality()
		{
			Trace.LogEnter("FileListController", "updateRowRelatedFunctionality");
			base.updateRowRelatedFunctionality();

			if (m_myGrid == null)
			{
				return;
			}

			int selcount = m_myGrid.SelectedRows.Count;

			// get state base info of the row
			DSFILELIST.DICTATIONRow row = null;			// this row could be null when virtual row are selected
			IDictationProperty dictPropObj = null;
			bool isDelivered = false;
			// One selected cell, with no full row selected, is treated like one selected row. It
			// uses the cell's data row.
			if ((selcount == 0 && m_myGrid.Selected.Cells.Count == 1) 
				|| selcount == 1)
			{
				UltraGridRow gridRow = null;
				if (selcount == 0)
				{
					row = m_myGrid.SelectedCellsDataRow as DSFILELIST.DICTATIONRow;
					gridRow = m_myGrid.SelectedCell.Row;
				}
				else
				{
					row = m_myGrid.SelectedDictationRow;
					gridRow = m_myGrid.SelectedRow;
				}
				// A virtual row has no data row, and refreshRow may delete the row when its file
				// is gone; in both cases the method returns before any command is enabled.
				if (row != null) dictPropObj = refreshRow(ref row, gridRow);
				
				// Returns before the try block, so the toolbar's repaint state is not touched when
				// the row is missing or was removed by refreshRow.
				if (row == null)
				{
					return;
				}
				isDelivered = row.INNER_ISDELIVERY;
			}

			// Every return inside the try, including the mail folder exits, still runs the finally
			// that turns repaint back on.
			try
			{
				// should be sure to disable repaint because the returning values of the combos are significant
				MainToolbarController.enableToolbarRepaint(false);

				// Paste follows the clipboard contents in every case; the several-rows case later
				// enables it anyway once the mail folder check passes.
				if (CopyPasteController.I.HasValidClipboardData())
				{
					FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_PASTE);
				}
				else
				{
					FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_PASTE);
				}

				if (selcount == 0 && m_myGrid.Selected.Cells.Count == 1)
				{
					// In the single-cell case, delivery info follows the row's delivery flag,
					// properties are enabled, and nothing further is enabled.
					FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO, isDelivered, true);
					FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_DICT_PROPERTIES);

					if (FolderTreeController.IsMailFolderSelected)
					{
						// no further functionalities are useable when mail folder selected
						return;
					}
					// -------------------- dictation working folder ----------------------

				} 
				else if (selcount == 1)
				{

					FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO, isDelivered, true);
					FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_DICT_PROPERTIES);
					// -------------------- dictation working folder ----------------------
					if (!row.LOCKED)
					{
						// Typists may delete only when the user setting allows it; every other
						// role may always delete.
						if (RoleInfo.UserRole != enWorklistUserRoleEnum.Typist 
							|| UserSettController.QuickAccess.WL_AllowTypistToDeleteDictManually)
						{
							FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_DELETE_DICT);
						}
						FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_CUT);
						FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_COPY);
						// -------------------- mail folder -------------------
						if (FolderTreeController.IsMailFolderSelected)
						{
							// no further functionalities are useable when mail folder selected
							return;
						}

						FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_SPEECH_RECOGNITION);
						FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_COPY_TO_FOLDER);
						FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_MOVE_TO_FOLDER);
						if (RoleInfo.UserRole != enWorklistUserRoleEnum.Typist 
							|| UserSettController.QuickAccess.WL_AllowTypistToRenameDictManually)
						{
							FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_RENAME_DICT);
						}
						FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_FILE_CONVERT, true, true);

						// delivery methods
						DeliveryController.enableManualEMailIfPossible();
						DeliveryController.enableManualFTPIfPossible();

						// Open is enabled only when the workflow allows processing of the freshly
						// read property object.
						if (WorkflowManager.isDictationProcessable(dictPropObj))
						{
							FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_OPEN_DICTATION);
						}
					}
					FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_CHANGE_STATE);

					FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE);
					if (row.HASSPECINSTR)
					{
						FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR);
					}
					// Repaints the selected row with the refreshed data row, so changes read from
					// disk show at once.
					m_myGrid.UpdateRowAppearance(m_myGrid.SelectedRow, row, true);
				} 
				else if (selcount > 1)
				{
					// -------------------- dictation working folder ----------------------
					if (RoleInfo.UserRole != enWorklistUserRoleEnum.Typist 
						|| UserSettController.QuickAccess.WL_AllowTypistToDeleteDictManually)
					{
						FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_DELETE_DICT);
					}
					FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_CUT);
					FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_COPY);

					if (FolderTreeController.IsMailFolderSelected)
					{
						// no further functionalities are useable when mail folder selected
						return;
					}

					// Unlike the single-row case, paste is enabled here without the clipboard
					// check above.
					FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_PASTE);

					// delivery methods
					DeliveryController.enableManualEMailIfPossible();
					DeliveryController.enableManualFTPIfPossible();

					FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_COPY_TO_FOLDER);
					FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_MOVE_TO_FOLDER);
					FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_SPEECH_RECOGNITION);
					FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_CHANGE_STATE);
					// Open is always disabled for several rows, because only one dictation can be
					// opened at a time.
					FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_OPEN_DICTATION);

					FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_CONVERT);
				}
			} 
			finally
			{
				// should be sure to enable repaint again!
				MainToolbarController.enableToolbarRepaint(true);
			}
		}

		internal override void redrawSelectedRows()
		{
			Trace.LogEnter("FileListController", "redrawSelectedRows");
			// With rows selected, only those rows are repainted; passing null lets the grid find
			// each data row itself. With no selection, the base class handles the redraw.
			if (m_myGrid != null && m_myGrid.SelectedRows.Count > 0)
			{
				// not the all grid should be redrawn, 
				// but only the selected rows
				for (int i=0; i<m_myGrid.SelectedRows.Count; i++)
				{
					m_myGrid.UpdateRowAppearance(m_myGrid.SelectedRows[i], null, false);
				}
			} 
			else
			{
				base.redrawSelectedRows();
			}
		}

		/// <summary>
		/// Resets the processing file name to an empty string, never null, under the same lock
		/// pattern as the setter.
		/// </summary>
		internal void ResetCurrentProcessingFileName()
		{
			lock(m_currentProcessingFileName)
			{
				m_currentProcessingFileName = "";
			}
		}

		/// <summary>
		/// Gives the FILESPEC of the single selected dictation, or an empty string when no
		/// dictation row is selected.
		/// </summary>
		internal string SelectedDictationFileSpec
		{
			get
			{
				DSFILELIST.DICTATIONRow row = m_myGrid.SelectedDictationRow;
				if (row == null)
				{
					return "";
				}
				return row.FILESPEC;
			}
		}

		/// <summary>
		/// Gathers the FILESPEC of every selected grid row that is bound to a DICTATIONRow, in the
		/// order of SelectedRows. Other rows are skipped, so the count can be lower than
		/// SelectedRows.Count.
		/// </summary>
		internal override StringCollection SelectedDictationFileSpecsAsColl
		{
			get
			{
				int rowCount = m_myGrid.SelectedRows.Count;
				StringCollection coll = new StringCollection();
				DSFILELIST.DICTATIONRow row = null;
				UltraGridRow gridRow = null;
				for (int i=0; i<rowCount; i++)
				{
					gridRow = null;
					gridRow = m_myGrid.SelectedRows[i];
					// Rows are checked again for Selected, so a row in the collection that is no
					// longer selected is left out.
					if (gridRow != null && gridRow.Selected)
					{
						row = m_myGrid.getDataRowOfGridRow(gridRow) as DSFILELIST.DICTATIONRow;
						if (row != null)
						{
							coll.Add(row.FILESPEC);
						}
					}
				}
				return coll;
			}
		}

		/// <summary>
		/// Array form of SelectedDictationFileSpecsAsColl; with nothing selected it returns an
		/// empty array, not null.
		/// </summary>
		internal string[] SelectedDictationFileSpecs
		{
			get
			{
				StringCollection coll = SelectedDictationFileSpecsAsColl;
				string[] ret = new string[coll.Count];
				if (coll.Count > 0)
				{
					coll.CopyTo(ret, 0);
				}
				return ret;
			}
		}

		internal DSFILELIST getEmptyDS()
		{
			Trace.LogEnter("FileListController", "getEmptyDS");
			// The dataset's columns are built from all known dictation property descriptions, so
			// every property ID later written by refreshRowFields has a column.
			DSFILELIST ds = new DSFILELIST(DictContWrapper.AllDictPropInfos);
			return ds;
		}

		internal DSFILELIST getFolderDS(string sFolderPath)
		{
			Trace.LogEnter("FileListController", "getFolderDS", "{0}", sFolderPath);
			// Default form: not recursive, using the dictation controller's cache.
			return getFolderDS(sFolderPath, false, true);
		}
		
		/// <summary>
		/// Builds a new dataset, fills one row per usable entry, and accepts changes, so every row
		/// starts as Unchanged.
		/// </summary>
		internal DSFILELIST getFolderDS(string sFolderPath, bool bRecursive, bool bUseCache)
		{
			Trace.LogEnter("FileListController", "getFolderDS", "{0}, {1}", sFolderPath, bRecursive);
			DSFILELIST ds = getEmptyDS();
			IDictationProperty[] arrInfo = getFolderEntries(sFolderPath, bRecursive, bUseCache);

			fillFileListDS(arrInfo, ref ds);

			ds.AcceptChanges();
			return ds;
		}

		/// <summary>
		/// Returns the property objects found in the folder. On failure it logs the error, shows it
		/// to the user, and returns whatever the call left in ret, which fillFileListDS treats as
		/// empty when null.
		/// </summary>
		protected virtual IDictationProperty[] getFolderEntries(string sFolderPath, bool bRecursive, bool bUseCache)
		{
			Trace.LogEnter("FileListController", "getFolderEntries", "{0}, {1}", sFolderPath, bRecursive);
			IDictationProperty[] ret = null;
			try
			{
				DictContWrapper.DictPropController.GetDictationPropertiesOfAllFiles(sFolderPath, bUseCache, ref ret, bRecursive);
			}
			catch (Exception ex)
			{
				Trace.LogError(ex);
				ErrorHelper.ShowErrorMessage(ex);
			}
			return ret;
		}

		internal bool isDictationAvailable(DSFILELIST.DICTATIONRow row)
		{
			Trace.LogEnter("FileListController", "isDictationAvailable");
			return isDictationAvailable(row.FILESPEC);
		}

		internal bool isDictationAvailable(string sFileSpec)
		{
			Trace.LogEnter("FileListController", "isDictationAvailable", "{0}", sFileSpec);
			return DictContWrapper.DictFileMan.CanAccess(sFileSpec);
		}

		/// <summary>
		/// Re-reads one dictation from disk into its data row. If the file cannot be accessed, or
		/// no property object is returned, the data row is deleted and the caller's reference is
		/// set to null, so callers must check the row after the call. Otherwise it returns the
		/// property object.
		/// </summary>
		internal IDictationProperty refreshRow(ref DSFILELIST.DICTATIONRow origRow, UltraGridRow gridRowOfDataRow)
		{
			Trace.LogEnter("FileListController", "refreshRow");
			
			IDictationProperty ret = null;
			if (!isDictationAvailable(origRow))
			{
				origRow.Delete();
				origRow = null;
				return null;
			}
			
			ret = DictContWrapper.getDictationPropertyObject(origRow.FILESPEC);
			if (ret == null)
			{
				origRow.Delete();
				origRow = null;
				return null;
			}

			bool isChanged = refreshRowFields(ret, ref origRow);
			
			// Accepts the refreshed values at once, so updates read from disk are not left as
			// pending edits on the row.
			origRow.AcceptChanges();
			// The grid row is repainted only when a property column changed, and it is looked up
			// from the data row when the caller did not pass one.
			if (isChanged)
			{
				if (gridRowOfDataRow == null)
				{
					gridRowOfDataRow = m_myGrid.getGridRowOfDataRow(origRow);
				}
				m_myGrid.UpdateRowAppearance(gridRowOfDataRow, origRow, false);
			}
			return ret;
		}

		/// <summary>
		/// Writes each entry of the hashtable as a custom property of the dictation, then saves
		/// once at the end. Throws when the property object cannot be loaded or the dictation is
		/// locked, before anything is written.
		/// </summary>
		internal void setDictationProperties(string sDictFileName, Hashtable hshChangedProps)
		{
			Trace.LogEnter("FileListController", "setDictationProperties", "{0}", sDictFileName);
			IDictationProperty dictObj = null;
			DictContWrapper.DictPropController.GetDictationProperty(sDictFileName, ref dictObj);
			if (dictObj == null)
			{
				throw new Exception("Can't get dictation object!");
			}
			
			if (dictObj.Locked)
			{
				throw new Exception("Dictation is locked!");
			}
			foreach (DictionaryEntry de in hshChangedProps)
			{
				// Keys are cast with "as string", so a key of another type is passed as null.
				dictObj.SetCustomProperty(de.Key as string, de.Value);
			}
			dictObj.SaveDictationProperties();
		}


		/// <summary>
		/// Creates, but does not add, a DICTATION row for one property object; the caller adds it
		/// to the table. Returns null for null input or for a notification property file outside a
		/// notification directory.
		/// </summary>
		internal DSFILELIST.DICTATIONRow createDictationRow(IDictationProperty dictInfo, ref DSFILELIST dsNewFileDS)
		{
			Trace.LogEnter("FileListController", "createDictationRow");
			if (dictInfo == null)
			{
				return null;
			}
			// The flag is true when there is no audio file name, that is, when the entry has only
			// its XML property file; the XML path is then split instead.
			bool isDictation = dictInfo.DictationFileName == null || dictInfo.DictationFileName.Trim() == "";
			string sFileSpecToBeSplit	= isDictation ? dictInfo.XMLFileName : dictInfo.DictationFileName;
			string sDirectory			= DirectoryHelper.getDirectory(sFileSpecToBeSplit);
			string sFileName			= DirectoryHelper.getFileName(sFileSpecToBeSplit);

			// workaround for the following situation:
			// - the special xml-format for dictating notifications contain 'DictationFileName' as null
			// - but having no dictationfilename, it is has no audio filesize and duration, therefore should not be visible
			// following code lines checks this situation and do not create a row for this kind of xml file.
			// This workaround should not be used when in future versions there will be special dictation-notifications.
			if (isDictation && sFileName.EndsWith(NOTIFICATION_EXTENSION_LOWERCASE))
			{
				// Example: an XML-only entry "x.xml" whose directory contains both markers gets a
				// row; the same file in a directory lacking either marker returns null.
				if (sDirectory.IndexOf(NOTIFICATION_OPENING_TAG_LOWERCASE) == -1
					|| sDirectory.IndexOf(NOTIFICATION_CLOSING_TAG_LOWERCASE) == -1)
				{
					return null;
				}
			}
			DSFILELIST.DICTATIONRow row = dsNewFileDS.DICTATION.NewDICTATIONRow(sDirectory, sFileName);
			refreshRowFields(dictInfo, ref row);
			return row;
		}

		/// <summary>
		/// Re-evaluates commands only when the updated row is the one selected row, so a value
		/// change such as a new lock state updates the menus at once.
		/// </summary>
		private void onGridDictationRowUpdated(UltraGridRow gridRow)
		{
			// when the updated row is selected, it scould be considered for functioanlities, too
			if (gridRow.Selected && m_myGrid.Selected.Rows.Count == 1)
			{
				// because the in case of multiple edit use the updateRowRelatedFunctionality of the WorklistGrid class
				// which is unable to refresh functionalities based on value changes only
				updateRowRelatedFunctionality();
			}
		}

		/// <summary>
		/// Runs after the grid builds its layout. It rebuilds the value lists first, so each column
		/// can be bound to the list with its own key. It then makes every column read-only, hides
		/// the always-hidden ones, and applies header icons and date or time formats.
		/// </summary>
		protected void onGridAfterInitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			Trace.LogEnter("FileListController", "onGridAfterInitializeLayout");

			fillValueLists(DictContWrapper.AllDictPropInfos);

			UltraGridColumn gridCol;
			string sColID = "";
			for (int i=0; i<m_myGrid.Columns.Count; i++)
			{
				gridCol = m_myGrid.Columns[i];

				// Cells are disabled for editing; the file list is display-only and changes go
				// through the menu commands.
				gridCol.CellActivation = Activation.Disabled;

				sColID = gridCol.Key;
				
				if (AlwaysHiddenColumnIDs.Contains(sColID))
				{
					gridCol.Hidden = true;
				}
				if (m_myGrid.ValueLists.Exists(sColID))
				{
					gridCol.ValueList = m_myGrid.ValueLists[sColID];
				} 

				if (GridColumnKeyIconEnumAssignments.ContainsKey(sColID))
				{
					applyColumnIcons(gridCol);
				}
				applySpecialColumnSettings(gridCol);
			}
		}

		/// <summary>
		/// Shows DateTime columns as a full year-month-day time and TimeSpan columns as hours,
		/// minutes and seconds; a failure is logged and the column keeps its default format.
		/// </summary>
		protected virtual void applySpecialColumnSettings(UltraGridColumn griCol)
		{
			try
			{
				if (griCol.DataType == typeof(DateTime))
				{
					griCol.Format = "yyyy/MM/dd HH:mm:ss";
				} 
				else if (griCol.DataType == typeof(TimeSpan))
				{
					griCol.Format = "HH:mm:ss";
				}
			} 
			catch (Exception ex)
			{
				Trace.LogError("FileListController.applySpecialColumnSettings: " + ex.ToString());
			}
		}

		/// <summary>
		/// Replaces the header caption with the assigned icon. The text is made invisible by
		/// matching its colour to the background and shrinking the font to one point. The column
		/// width comes from the icon. Example: a 16-pixel-wide icon gives 16 × 2.8 = 44.8,
		/// truncated to 44 pixels.
		/// </summary>
		protected virtual void applyColumnIcons(UltraGridColumn griCol)
		{
			try
			{
				Infragistics.Win.AppearanceBase appear = griCol.Header.Appearance;
				appear.Image          = ResManWLOtherIcons.GetImage((OtherIconsEnum) GridColumnKeyIconEnumAssignments[griCol.Key]);

				appear.ImageHAlign	  = Infragistics.Win.HAlign.Center;
				appear.BackColor      = Color.FromKnownColor(KnownColor.Control);
				appear.ForeColor      = appear.BackColor;
				griCol.Width          = (int) (((Image) appear.Image).Width * 2.8f);
				appear.FontData.SizeInPoints = 1;
				appear.TextHAlign	  = Infragistics.Win.HAlign.Right;
				appear.TextVAlign	  = Infragistics.Win.VAlign.Top;
			} 
			catch (Exception ex)
			{
				Trace.LogError("FileListController.applyColumnIcons: " + ex.ToString());
			}

			// Width is locked even if setting the icon failed, so users cannot resize these
			// columns.
			griCol.LockedWidth = true;
		}

		/// <summary>
		/// Maps column keys to header icons; onGridAfterInitializeLayout calls applyColumnIcons
		/// only for keys found here.
		/// </summary>
		protected virtual void initColumnIconAssignments()
		{
			Trace.LogEnter("FileListController", "initColumnIconAssignments");

			GridColumnKeyIconEnumAssignments.Add("Priority",			OtherIconsEnum.Priority);
			GridColumnKeyIconEnumAssignments.Add("WL_HASSPECINSTR", 	OtherIconsEnum.Special_instructions);
			GridColumnKeyIconEnumAssignments.Add("Encrypted",   		OtherIconsEnum.Dictation_encrypted);
			GridColumnKeyIconEnumAssignments.Add("WL_LOCKED",   		OtherIconsEnum.Dictation_locked);
			GridColumnKeyIconEnumAssignments.Add("Delivery",			OtherIconsEnum.Delivery);
		}

		/// <summary>
		/// Columns listed here are left out of the row tooltip even when visible.
		/// </summary>
		protected virtual void initHiddenTooltipColumns()
		{
			Trace.LogEnter("FileListController", "initHiddenTooltipColumns");

			HiddenTooltipColumnIDs.Add("Delivery");
		}

		/// <summary>
		/// The pre-increment numbers the default columns 0 to 15 in the order listed, starting with
		/// Priority at 0 and ending with LastUserName at 15.
		/// </summary>
		protected virtual void initDefaultVisibleColumnIDs()
		{
			Trace.LogEnter("FileListController", "initDefaultVisibleColumnIDs");
			int i=-1;
			DefaultVisibleColumnIDs.Add(++i, "Priority");
			DefaultVisibleColumnIDs.Add(++i, "WL_LOCKED");
			DefaultVisibleColumnIDs.Add(++i, "WL_HASSPECINSTR");
			DefaultVisibleColumnIDs.Add(++i, "Encrypted");
			DefaultVisibleColumnIDs.Add(++i, "WL_EXTENSION");
			DefaultVisibleColumnIDs.Add(++i, "WL_FILENAME");
			DefaultVisibleColumnIDs.Add(++i, "DictationLength");
			DefaultVisibleColumnIDs.Add(++i, "Author");
			DefaultVisibleColumnIDs.Add(++i, "Status");
			DefaultVisibleColumnIDs.Add(++i, "Worktype");
			DefaultVisibleColumnIDs.Add(++i, "CreationDateTime");
			DefaultVisibleColumnIDs.Add(++i, "Transcriptionist");
			DefaultVisibleColumnIDs.Add(++i, "Title");
			DefaultVisibleColumnIDs.Add(++i, "Keyword");
			DefaultVisibleColumnIDs.Add(++i, "LastModified");
			DefaultVisibleColumnIDs.Add(++i, "LastUserName");
		}

		private void fillFileListDS(IDictationProperty[] arrDictInfo, ref DSFILELIST dsNewFileDS)
		{
			Trace.LogEnter("FileListController", "fillFileListDS");
			// A null array, for example after a failed folder read, leaves the dataset empty.
			if (arrDictInfo == null || arrDictInfo.Length == 0)
			{
				return;
			}

			foreach(IDictationProperty ai in arrDictInfo)
			{
				// createDictationRow returns null for skipped entries (e.g. a notification property
				// file outside a notification folder) or null input; those get no row.
				DSFILELIST.DICTATIONRow row = createDictationRow(ai, ref dsNewFileDS);
				if (row != null)
					dsNewFileDS.DICTATION.AddDICTATIONRow(row);
			}

			// Marks the new rows as Unchanged, so loading a folder does not look like user edits.
			dsNewFileDS.AcceptChanges();
		}

		/// <summary>Refreshes all row fields of given dataset from the given dictation object.
		/// </summary>
		/// <param name="dictInfo"></param>
		/// <param name="row"></param>
		private bool refreshRowFields(IDictationProperty dictInfo, ref DSFILELIST.DICTATIONRow row)
		{
			Trace.LogEnter("FileListController", "refreshRowFields");
			bool ret = false;
			try
			{
				row.BeginEdit();
				
				// The dictation length is converted by the helper and then cast to int, giving the
				// whole seconds that the length totals use.
				row.DICTLENGTHSECONDS	= (int) DateHelper.intMillisecToDoubleSecondRounded(dictInfo.DictationLength);
				bool hasSpecInstr = false;
				try
				{
					// A failure while checking for special instructions counts as having none.
					hasSpecInstr  = DictContWrapper.isSpecialInstructionExistsForDictation(dictInfo);
				}
				catch{}
				row.HASSPECINSTR		= hasSpecInstr;

				// get values
				foreach (string sID in DictContWrapper.AllDictPropIDs)
				{
					object val = null;
					try
					{
						val = getPropValue(dictInfo, sID);
					}
					catch (Exception ex)
					{
						Trace.LogError("FileListController.refreshRowFields: error getting value of:" + sID);
						Trace.LogError(ex.Message);
					}

					// Missing values are stored as DBNull, the value a DataRow holds for empty
					// cells, so the comparison below does not count an unchanged empty value as a
					// change.
					if (val == null)
					{
						val = DBNull.Value;
					}
					// Only differing values are written, which keeps the result false when nothing
					// changed and avoids needless grid repaints.
					if (!row[sID].Equals(val))
					{
						ret = true;
						row[sID] = val;
					}
				}
				
				// type independent data 
				row.LOCKED_BY_STATE		= dictInfo.Locked;
			}
			finally
			{
				// EndEdit runs even when an assignment throws, so the row does not stay in edit
				// mode.
				row.EndEdit();
			}
			return ret;
		}

		/// <summary>
		/// Reads one custom property and turns it into the form the grid column expects: text for
		/// multi-enum properties, a TimeSpan for the two length properties, -1 for a missing
		/// Status, and DBNull for a date the helper reports as empty.
		/// </summary>
		private object getPropValue(IDictationProperty dictInfo, string sPropertyID)
		{
			object val = null;
			dictInfo.GetCustomProperty(sPropertyID, ref val);
			if (DictContWrapper.isMultiEnum(sPropertyID))
			{
				val = DictContWrapper.getMultiEnumText(sPropertyID, (string) val);
			}
			else
			{
				switch (sPropertyID)
				{
					case "SpecialInstructionsLength":
					case "DictationLength":
						val = DateHelper.intMillisecToTimeSpanSecondRounded(val);
						break;
					case "Status":
						if (val == null)
						{
							val = -1;
						}
						break;
					default:
						break;
				}
				if (val is System.DateTime)
				{
					try
					{
						DateTime dateVal = (DateTime) val;
						if (DateHelper.isEmptyDate(dateVal))
						{
							val = DBNull.Value;
						}
					}
					catch{}
				}
			}
			return val;
		}

		/// <summary>
		/// Selects again every grid row whose FILESPEC was selected before, skipping rows deleted
		/// from the dataset. The selection handler is switched off during the loop and run once at
		/// the end, so command states are evaluated once rather than for every row.
		/// </summary>
		internal override void reselectSelectedDictations(StringCollection collPreviouslySelectedFileSpecs)
		{
			if (collPreviouslySelectedFileSpecs == null || collPreviouslySelectedFileSpecs.Count == 0)
			{
				return;
			}
			disableGridAfterSelectChangeEventhandler();
			try
			{

				UltraGridRow gridRow = null;
				for (int i=0; i<m_myGrid.Rows.Count; i++)
				{
					gridRow = m_myGrid.Rows[i];
					DSFILELIST.DICTATIONRow row = null;
				
					if (gridRow != null)
					{
						row = m_myGrid.getDataRowOfGridRow(gridRow) as DSFILELIST.DICTATIONRow;
						if (row != null 
							&& row.RowState != DataRowState.Deleted 
							&& collPreviouslySelectedFileSpecs.Contains(row.FILESPEC))
						{
							gridRow.Selected = true;
						}
					}
				}
			} 
			finally
			{
				enableGridAfterSelectChangeEventhandler();
				// Called directly because selection events were suppressed while rows were being
				// selected.
				onGridAfterSelectChange();
			}
		}

		/// <summary>
		/// Replaces the stored selection with the file specs currently selected.
		/// </summary>
		protected void storeSelectedDictationsInfo()
		{
			clearSelectedDictationsInfo();
			m_collSelectedDictationNames = SelectedDictationFileSpecsAsColl;
		}

		protected override void clearSelectedDictationsInfo()
		{
			m_collSelectedDictationNames = new StringCollection();
		}

		private void onGridAfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			Trace.LogEnter("FileListController", "onGridAfterSelectChange");
			onGridAfterSelectChange();
		}

		/// <summary>
		/// Stores the new selection. It stops playback unless the player window is visible, so
		/// switching rows does not keep playing a hidden dictation. It then updates the commands.
		/// </summary>
		private void onGridAfterSelectChange()
		{
			Trace.LogEnter("FileListController", "onGridAfterSelectChange");
			storeSelectedDictationsInfo();
			if (!PlayRecController.I.IsPlayerVisible)
			{
				PlayRecController.I.stop();
			}
			updateRowRelatedFunctionality();
		}

		private void onGridKeyUp(object sender, KeyEventArgs e)
		{
			Trace.LogEnter("FileListController", "onGridKeyUp");
			// Only a plain Delete key with no modifiers triggers deletion, and only when the
			// delete command is currently enabled.
			if (e.KeyCode == Keys.Delete 
				&& e.Modifiers == Keys.None
				&& FunctionalityController.isFunctionalityEnabled(FunctionalityID.MNU_EDIT_DELETE_DICT))
			{
				e.Handled = true;
				FunctionalityController.executeFunctionality(FunctionalityID.MNU_EDIT_DELETE_DICT);
			}
		}
		/// <summary>
		/// Hides the tooltip and clears its text whenever the mouse leaves a grid element.
		/// </summary>
		private void onGridMouseLeaveElement(object sender, Infragistics.Win.UIElementEventArgs e)
		{
			m_ttRowToolTip.Active = false;
			m_ttRowToolTip.RemoveAll();
			m_ttRowToolTip.SetToolTip(m_gri, "");
		}

		/// <summary>
		/// Builds a multi-line tooltip of "Caption : value" for the row under the mouse, one line
		/// per visible column that is not excluded. WL_LOCKED is shown as a localized yes or no.
		/// The tooltip is not built when the user setting is off.
		/// </summary>
		private void onGridMouseEnterElement(object sender, Infragistics.Win.UIElementEventArgs e)
		{
			if (m_ttRowToolTip.Active)
			{
				m_ttRowToolTip.Active = false;
				m_ttRowToolTip.RemoveAll();
				m_ttRowToolTip.SetToolTip(m_gri, "");
			}

			if (m_gri == null 
				|| !UserSettController.QuickAccess.List_DictationInfoTooltipEnabled)
			{
				return;
			}

			// show tooltip
			// get the RowUIElement containing the CellUIelement
			RowUIElement rowElement = e.Element.GetAncestor(typeof(RowUIElement)) as RowUIElement;
                        
			// if we couldn't find the RowUIElement, return
			if (rowElement != null) 
			{
				Point p = Cursor.Position;
				p = m_gri.PointToClient(p);

				// make sure the cursor is within the bounds of the row,
				// and not in an extended data area below it
				//
				if(e.Element == m_gri.DisplayLayout.UIElement.ElementFromPoint(p))
				{
					UltraGridRow row = rowElement.Row;
					StringBuilder sb = new StringBuilder("");
					bool bUseCaption = true;
					foreach (UltraGridColumn testCol in row.Band.Columns)
					{
						if (AlwaysHiddenColumnIDs.Contains(testCol.Key)
							|| HiddenTooltipColumnIDs.Contains(testCol.Key)
							|| testCol.Hidden)
						{
							continue;
						}
						if (sb.Length != 0)
						{
							sb.Append(Environment.NewLine);
						}
						sb.Append(testCol.Header.Caption);
						sb.Append(" : ");
						bUseCaption = true;

						if (testCol.Key == "WL_LOCKED")
						{
							DSFILELIST.DICTATIONRow row1 = null;
							// If the data row cannot be read, the lock column falls back to the
							// cell's own tooltip value below.
							try
							{
								row1 = m_gri.getDataRowOfGridRow(row) as DSFILELIST.DICTATIONRow;
								sb.Append(row1.LOCKED ? EnumHelper.getYesLocalized() : EnumHelper.getNoLocalized());
								bUseCaption = false;
							} 
							catch{}
						}
						
						if (bUseCaption)
						{
							sb.Append(getToolTipValue(row.Cells[testCol]));
						}
					}
					// The setting is in seconds, while AutoPopDelay takes milliseconds; example: 5
					// seconds becomes 5000.
					m_ttRowToolTip.AutoPopDelay = UserSettController.QuickAccess.List_DictationInfoTooltipDisplaySeconds * 1000;
					m_ttRowToolTip.SetToolTip(m_gri, sb.ToString());
					m_ttRowToolTip.Active = true;
				}
			}
		}
		
		#region double-click reaction on a valid row on the grid
		/// <summary>
		/// Opens a double-clicked dictation in the simple player. A locked dictation is refused
		/// with a message: "in use" when its state counts as in progress, "suspended" otherwise. A
		/// recorded dictation opens directly. Other states open only when the open command can run
		/// now.
		/// </summary>
		private void onFileListDoubleClick(DSFILELIST.DICTATIONRow dictRow, IDictationProperty dictPropObj)
		{
			Trace.LogEnter("FileListController", "onFileListDoubleClick");

			// check dynamically the current dictation state
			enDictationState theState = (enDictationState) (-1); // initialize the state with a non-valid state
			try
			{
				int state;
				// Without a fresh property object, the state is parsed from the Status column; any
				// failure leaves the state at -1, which matches no real state.
				if (dictPropObj == null)
				{
					// get state of the dictation from the dataset
					state = NumberHelper.innerStringToInt(dictRow["Status"] as string);
					theState = (enDictationState) state;
				}
				else
				{
					// get latest dictation state
					state = (int) dictPropObj.State;
					theState = (enDictationState) state;
				}
				theState = (enDictationState) state;
			} 
			catch 
			{
				theState = (enDictationState) (-1); // if the state cannot be read for any reason, then the state shall be non-valid
			}

			bool inUse = false;
			bool susp = false;
			if (dictRow.LOCKED)
			{
				inUse = WorkflowManager.isStateInProgress(theState);
				susp = !inUse;
			}
			ResId rid = inUse ? WLResIDs.MESSAGE_DICT_IN_USE_BY_OTHER_USER
						: (susp ? WLResIDs.MESSAGE_DICT_SUSP_BY_OTHER_USER : null);
			if (inUse || susp)
			{
				FormManager.MsgBox(ResManWLStrings.GetString(rid),
					ResManWLStrings.GetString(WLResIDs.MESSAGE_TITLE_LOCKED_DICT),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				return;
			}

			if (theState == enDictationState.recorded)
			{
				if (dictRow != null)
				{
					FunctionalityHandlers.openSimplePlayer(dictRow.FILESPEC);
				}
			}
			else
			{
				FunctionalityID funcID = FunctionalityID.MNU_FILE_OPEN_DICTATION;
				if (FunctionalityController.isFunctionalityExecutableNow(funcID))
				{
					// set as executing is needed to avoid exceptions in the Host/Worklist communication
					// in special times (e.g. when the Dictator is open and playing a dictation)
					try
					{
						// The open command is marked as running for the duration of the call and
						// cleared in finally, even if opening throws.
						FunctionalityController.setFunctionalityExecuted(funcID, true);
						FunctionalityHandlers.openSimplePlayer(dictRow.FILESPEC);
					} 
					finally
					{
						FunctionalityController.setFunctionalityExecuted(funcID, false);
					}
				}
			}
		}

		/// <summary>
		/// In the mail folder, a double-click shows delivery information instead of opening the
		/// dictation.
		/// </summary>
		private void onMailListDoubleClick(DSFILELIST.DICTATIONRow dictRow)
		{
			Trace.LogEnter("FileListController", "onMailListDoubleClick");
			FunctionalityController.executeFunctionality(FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO);
		}

		/// <summary>
		/// Re-reads the selected dictation from disk first, so a deleted file removes its row and
		/// does nothing more, and the lock and state checks use current data.
		/// </summary>
		private void onGridValidDoubleClick(object sender, EventArgs e)
		{
			Trace.LogEnter("FileListController", "onGridValidDoubleClick");

			// get the dataset dict table row
			// 
			DSFILELIST.DICTATIONRow row = m_myGrid.SelectedDictationRow;
			if (row == null)
			{
				return;
			}
			IDictationProperty dictPropObj = refreshRow(ref row, m_myGrid.SelectedRow);
			if (row == null)
			{
				return;
			}
			if (!FolderTreeController.IsMailFolderSelected)
			{
				onFileListDoubleClick(row, dictPropObj);
			} else
			{
				onMailListDoubleClick(row);
			}
		}
		#endregion

		/// <summary>
		/// Rebuilds the grid's value lists from scratch, one per integer-enum property; other
		/// property types get none. A property whose list cannot be added is logged and skipped.
		/// </summary>
		private void fillValueLists(IDictationPropertyInformation[] dictPropInfos)
		{
			Trace.LogEnter("FileListController", "fillValueLists");
			m_myGrid.ValueLists.Clear();
			foreach (IDictationPropertyInformation dictPropInfo in dictPropInfos)
			{
				if (dictPropInfo.Type == enBasicTypes.IntEnum)
				{
					try
					{
						m_myGrid.ValueLists.Add(createValueList(dictPropInfo));
					} catch (Exception ex)
					{
						Trace.Log("Error in fillValueLists.add" + (dictPropInfo == null ? "" : dictPropInfo.PropertyIdentifier));
						Trace.LogError(ex);
					}
				}
			}
		}

		/// <summary>
		/// The list key is the property identifier, the same string as the column key, so
		/// onGridAfterInitializeLayout finds it with ValueLists.Exists. Each item maps an enum
		/// value to its identifier as display text.
		/// </summary>
		private ValueList createValueList(IDictationPropertyInformation dictPropInfo)
		{
			Trace.LogEnter("FileListController", "createValueList");
			ValueList retval = new ValueList();

			retval.Key = dictPropInfo.PropertyIdentifier;

			if (dictPropInfo.EnumValues != null)
			{
				foreach (IEnumDescription enumItem in dictPropInfo.EnumValues)
				{
					// these order is used in WorkflowGridController for validation
					retval.ValueListItems.Add(enumItem.Value, enumItem.Identifier);
				}
			}
			return retval;
		}
	}
}
