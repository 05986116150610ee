/*
 * Abstract controller that drives one WorklistGrid at a time through a fixed lifecycle. attachGrid
 * first detaches any previous grid, saving its column layout, then hides and undocks the new grid
 * without saving. activate docks the grid, restores saved column settings or falls back to
 * defaults, shows it and subscribes to grid and toolbar events; deactivate reverses this, clearing
 * the selection, disabling row menu items, saving the layout and hiding the grid. Requests to
 * change column visibility or position go to the grid unless the column key is in the
 * always-hidden list, which also filters the column menu, the sort menu and the filterable
 * columns. Grid selection changes are re-raised as SelectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;


using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.PersistenceManager.Secure;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.ToolbarTools;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.PropertyControls;
using Zentevik.GALNENIA.SpeechExec.PropertyControls.Dictations;
using Zentevik.GALNENIA.SpeechExec.ErrorProvider;
using Zentevik.GALNENIA.SpeechExec.Common.ExceptionHandling.Exceptions;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.DpMgr;
using Zentevik.GALNENIA.SpeechExec.DpMgr.Secure;
using Zentevik.Shared.SpeechMike4Win;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// Summary description for GridControllerBase.
	/// </summary>
	internal abstract class GridControllerBase
	{
		/// <summary>
		/// Raised with EventArgs.Empty from onGrid_AfterSelectChange, so it only fires while the
		/// grid handlers are subscribed, between activate and deactivate.
		/// </summary>
		internal event EventHandler SelectionChanged;

		/// <summary>
		/// Set by attachGrid and cleared by detachGrid. storeGridColumnSettings,
		/// FilterableGridColumns, showDefaultColumns and hideAlwaysHiddenColumns check it for null;
		/// activate, setDS and the menu builders use it directly.
		/// </summary>
		protected WorklistGrid m_gri = null;
		/// <summary>
		/// Column keys the user never sees. Visibility and position requests ignore them, the
		/// column menu, sort menu and filter list leave them out, and hideAlwaysHiddenColumns
		/// re-hides them after every settings load.
		/// </summary>
		private StringCollection m_collAlwaysHiddenColumnIDs		= new StringCollection();
		private StringCollection m_collHiddenTooltipColumnIDs		= new StringCollection();
		/// <summary>
		/// Maps a visible position (key) to a column key (value) for showDefaultColumns. The keys
		/// are enumerated as int, so a key of any other type makes that foreach cast throw.
		/// </summary>
		private SortedList m_collDefaultVisibleColumnIDs			= new SortedList(10);
		private Hashtable m_GridColumnKeyIconEnumAssignments		= new Hashtable(4);
		
		// This field together with wrapper properties is used for filtering!
		// When filtering, various filters typically link to settings in the DataTable (represented as DataColumns).
		// In some cases, only filters linked to DataColumns can be configured.
		// Hence, there must be a complete and non-filtered DataTable available, which exactly
		// resembles the grid's DataTable. This field holds the complete and non-filtered
		// DataTable.
		protected DataSet m_FilteringBaseDS = null;
		/// <summary>
		/// Returned by SelectedDictationFileSpecsAsColl. Nothing in this class adds to it.
		/// </summary>
		protected StringCollection m_collSelectedDictationNames = new StringCollection();
		
		protected GridControllerBase()
		{
			Trace.LogEnter("GridControllerBase", "GridControllerBase");
		}

		#region Virtual Properties #############################################

		internal virtual WorklistGrid Grid
		{
			get { return m_gri; }
		}

		internal virtual Type ControlledDatasetType
		{
			// The base version returns null and discards any assigned value.
			get { return null; }
			set {}
		}

		internal virtual StringCollection HiddenTooltipColumnIDs
		{
			get { return m_collHiddenTooltipColumnIDs; }
		}

		internal virtual StringCollection AlwaysHiddenColumnIDs
		{
			get	{ return m_collAlwaysHiddenColumnIDs; }
		}

		internal virtual SortedList DefaultVisibleColumnIDs
		{
			get { return m_collDefaultVisibleColumnIDs; }
		}

		protected virtual Hashtable GridColumnKeyIconEnumAssignments
		{
			get { return m_GridColumnKeyIconEnumAssignments; }
		}

		internal virtual StringCollection SelectedDictationFileSpecsAsColl
		{
			get { return m_collSelectedDictationNames; }
		}

		/// <summary>
		/// Builds a new collection on every read, taking columns from the first table of
		/// m_FilteringBaseDS rather than from the grid. This keeps the filter choices tied to the
		/// unfiltered data. The result is empty when no grid is attached. If a grid is attached but
		/// the DataSet is null, a message box is shown and the result is also empty.
		/// </summary>
		internal GridColumnCollection FilterableGridColumns
		{
			get 
			{
				GridColumnCollection retVal = new GridColumnCollection();

				if(m_gri != null)
				{
					if (m_FilteringBaseDS != null)
					{
						DataTable dataTable = m_FilteringBaseDS.Tables[0];
						for (int i = 0; i < dataTable.Columns.Count; i++) 
						{
							DataColumn dataColumn = dataTable.Columns[i];
							// filter out columns that shouldn't be available in filters!
							if(!m_collAlwaysHiddenColumnIDs.Contains(dataColumn.ColumnName) &&
								( dataColumn.DataType != typeof (TimeSpan)   ) )
							{
								GridColumn gridColumn = new GridColumn(dataColumn.ColumnName, dataColumn.Caption);
								gridColumn.Datatype = FilteringHelper.getFilterDataTypeByColumnType(dataColumn);
								// SetGridColumnEnumInformation has a separate branch for a null
								// property-info result, so columns without property info still get
								// handled.
								SetGridColumnEnumInformation(gridColumn, DictContWrapper.getDictationPropertyInfoObject(dataColumn.ColumnName));
								retVal.Add(gridColumn);

							}
						}
					}
					else
					{
						MessageBox.Show("m_FilteringBaseDS is not set to an object!");
					}
				}

				return retVal;
			}
		}

		/// <summary>
		/// Returns "F" for FileListController instances and "M" for any other controller.
		/// storeGridColumnSettings and loadGridColumnSettings pass it to LocalPreferencesManager to
		/// tell the two kinds apart.
		/// </summary>
		protected string GridType
		{
			get { return this is FileListController ? "F" : "M"; }
		}

		#endregion #############################################################


		#region Public Methods and Interface ###################################

		/// <summary>
		/// Needs a grid from attachGrid, because m_gri is used without a check. The grid is docked
		/// and its layout restored before it is shown, and event handlers are subscribed last,
		/// after the layout work.
		/// </summary>
		internal virtual void activate()
		{
			Trace.LogEnter("GridControllerBase", "activate");
			resizeGridBeforeActivate();
			loadGridColumnSettings();
			m_gri.Show();
			m_gri.BringToFront();
			enableGridEventHandlers();
		}

		/// <summary>
		/// The public path always saves the column layout. attachGrid uses the private overload
		/// with false.
		/// </summary>
		internal virtual void deactivate()
		{
			Trace.LogEnter("GridControllerBase", "deactivate");
			deactivate(true);
		}

		/// <summary>
		/// detachGrid runs first, so the previous grid's layout is stored and its handlers removed.
		/// The new grid is then hidden and undocked without overwriting stored settings, because
		/// its layout has not been loaded yet.
		/// </summary>
		internal virtual void attachGrid(WorklistGrid grid)
		{
			Trace.LogEnter("GridControllerBase","attachGrid");
			detachGrid();
			m_gri = grid;
			deactivate(false);
		}

		/// <summary>
		/// The layout is stored while m_gri is still set. With no grid attached, the store is
		/// skipped and each unsubscribe's try/catch absorbs the failure, so a second call does not
		/// throw.
		/// </summary>
		internal virtual void detachGrid()
		{
			Trace.LogEnter("GridControllerBase","detachGrid");
			storeGridColumnSettings();
			disableGridEventHandlers();
			m_gri = null;
		}

		internal virtual void setDS(DataView dv)
		{
			Trace.LogEnter("GridControllerBase", "setDS");
			Grid.setDS(dv);
		}
		
		// override in derived classes 
		internal virtual void toggleColumnVisibility(string sColKey)
		{
			Trace.LogEnter("GridControllerBase","toggleColumnVisibility", "{0}", sColKey);
			// Always-hidden keys are ignored, so the user cannot reveal them through the column
			// menu.
			if (!AlwaysHiddenColumnIDs.Contains(sColKey))
			{
				Grid.toggleColumnVisibleState(sColKey);
			}
		}
		
		internal virtual void setColumnVisibility(string sColKey, bool bVisible)
		{
			Trace.LogEnter("GridControllerBase","setColumnVisibility", "{0}, {1}", sColKey, bVisible);
			if (!AlwaysHiddenColumnIDs.Contains(sColKey))
			{
				Grid.setColumnVisibleState(sColKey, bVisible);
			}
		}

		internal virtual void setColumnVisiblePosition(string sColKey,  int iVisiblePosition)
		{
			Trace.LogEnter("GridControllerBase","setColumnVisiblePosition", "{0}, {1}", sColKey, iVisiblePosition);
			// The same always-hidden rule applies to repositioning, so those columns keep their
			// place.
			if (!AlwaysHiddenColumnIDs.Contains(sColKey))
			{
				Grid.setColumnVisiblePosition(sColKey, iVisiblePosition);
			}
		}

		internal virtual void toggleColumnSorting(string sColKey)
		{
			Trace.LogEnter("GridControllerBase","toggleColumnSorting", "{0}", sColKey);
			// Sorting requests are not checked against the always-hidden list.
			Grid.toggleColumnSorting(sColKey);
		}

		internal virtual void clearColumnSorting(string sColKey)
		{
			Trace.LogEnter("GridControllerBase","clearColumnSorting", "{0}", sColKey);
			Grid.clearColumnSorting(sColKey);
		}

		internal virtual void redrawSelectedRows()
		{
			// The base version only writes a trace entry.
			Trace.LogEnter("GridControllerBase","redrawSelectedRows");			
		}

		#endregion Public ########################################################

		#region Protected Methods  #############################################


		protected virtual void resizeGridBeforeActivate()
		{
			Trace.LogEnter("GridControllerBase", "resizeGridBeforeActivate");
			// deactivate sets Dock back to DockStyle.None when the grid is hidden.
			m_gri.Dock = DockStyle.Fill;

		}
		
		internal virtual void storeGridColumnSettings()
		{
			Trace.LogEnter("GridControllerBase", "storeGridColumnSettings");
			// Does nothing when there is no preferences manager or no grid. Otherwise it writes
			// the layout under GridType, then calls safeUpdatePreferences.
			if(LocalPreferencesManager.I != null && m_gri != null)
			{
				LocalPreferencesManager.I.storeGridColumnSettings(m_gri, GridType);
				LocalPreferencesManager.safeUpdatePreferences();
			}
		}

		/// <summary>
		/// Returns true only when LocalPreferencesManager restored a saved layout; otherwise the
		/// default columns are applied. AutoApplySorting is off during the load and restored in
		/// finally, even on an exception. If it was on, reapplySorting then runs once explicitly.
		/// </summary>
		internal virtual bool loadGridColumnSettings()
		{
			Trace.LogEnter("GridControllerBase", "loadGridColumnSettings");
			bool retVal = false;

			bool oldSettingForAutoApplySorting = true;
			try
			{
				oldSettingForAutoApplySorting		= m_gri.AutoApplySorting;
				m_gri.AutoApplySorting				= false;

			
				if ( LocalPreferencesManager.I != null )
				{
					retVal = LocalPreferencesManager.I.loadGridColumnSettings(m_gri, GridType);
				}

				if ( !retVal )
				{
					showDefaultColumns();
				}

				// Runs after either path, so neither a saved layout nor the defaults can make an
				// always-hidden column visible.
				hideAlwaysHiddenColumns();
			}
			finally
			{         
				// reapply sorting:
				m_gri.AutoApplySorting = oldSettingForAutoApplySorting;
			}

			if(oldSettingForAutoApplySorting)
			{
				// do it explicitly to make sure it is applied!
				m_gri.reapplySorting();
			}
			return retVal;
		}

		/// <summary>
		/// Does nothing when there is no grid, no defaults or no columns yet. Otherwise every
		/// column is hidden and each default is shown at its key's position. For example, entries
		/// {0:"A", 2:"B"} show A at position 0 and B at position 2, and all other columns stay
		/// hidden.
		/// </summary>
		protected virtual void showDefaultColumns()
		{
			Trace.LogEnter("GridControllerBase", "showDefaultColumns");
			if(m_gri == null || 
				DefaultVisibleColumnIDs == null ||
				DefaultVisibleColumnIDs.Count == 0)
			{
				// nothing to do 
				return;
			}

			ColumnsCollection columns = m_gri.Columns;

			if(columns == null || columns.Count == 0)
			{
				// this means we might be still loading the derived grid controller
				// or something. Just return, we can't do anything with uninitialized data anyway
				return;
			}
			
			// hide them first:
			foreach(UltraGridColumn column in columns)
			{
				column.Hidden = true;
			}

			UltraGridColumn col = null;
			foreach (int i in DefaultVisibleColumnIDs.Keys)
			{
				col = columns[DefaultVisibleColumnIDs[i] as string];
				col.Hidden = false;
				col.Header.VisiblePosition = i;
			}
		}

		protected virtual void hideAlwaysHiddenColumns()
		{
			Trace.LogEnter("GridControllerBase", "hideAlwaysHiddenColumns");
			// With an empty list there is nothing to enforce.
			if(m_collAlwaysHiddenColumnIDs == null || m_collAlwaysHiddenColumnIDs.Count == 0)
			{
				// nothing to do
				return;
			}

			if(m_gri == null)
			{
				// nothing to do
				return;
			}

			ColumnsCollection columns = m_gri.Columns;

			if(m_gri.Columns == null)
			{
				// this means we might be still loading the derived grid controller
				// or something. Just return, we can't do anything with uninitialized data anyway
				return;
			}
			
			string colKey;
			for(int i=0; i < m_collAlwaysHiddenColumnIDs.Count; i++)
			{
				colKey = m_collAlwaysHiddenColumnIDs[i];
				// Keys that the current grid does not have are skipped without error.
				if(columns.Exists(colKey))
				{
					columns[colKey].Hidden = true;
					columns[colKey].SortIndicator = SortIndicator.Disabled;  // See Infragistics: Row position / speed issue!

				}
			}
		}

		/// <summary>
		/// Each call adds new delegates to the static RequestSortMenuItems and to three grid
		/// events. Calling it twice without disableGridEventHandlers in between subscribes every
		/// handler twice, so each event fires twice.
		/// </summary>
		protected virtual void enableGridEventHandlers()
		{
			Trace.LogEnter("GridControllerBase", "enableGridEventHandlers");
			
			// the rest is done by the tool controller, we just need to provide items (and we can handle everything
			// else on our own!)
			MainToolbarController.RequestSortMenuItems += new DelRequestSortMenuItems(onRequestSortMenuItems);
			
			m_gri.RightMouseUp += new MouseEventHandler(onGrid_RightMouseUp);

            this.m_gri.KeyDown += new KeyEventHandler(onGrid_KeyDown);
			m_gri.AfterSelectChange += new AfterSelectChangeEventHandler(onGrid_AfterSelectChange);
		}

		protected virtual void disableGridEventHandlers()
		{
			Trace.LogEnter("GridControllerBase", "disableGridEventHandlers");
			// Each removal has its own try, so one failure, such as a null m_gri, does not stop
			// the rest. Removing a freshly created delegate works because delegates compare equal
			// when target and method match.
			try { MainToolbarController.RequestSortMenuItems -= new DelRequestSortMenuItems(onRequestSortMenuItems);			} catch(Exception){}
			try { m_gri.RightMouseUp -= new MouseEventHandler(onGrid_RightMouseUp);										} catch(Exception){}
			try { m_gri.KeyDown -= new KeyEventHandler(onGrid_KeyDown);													} catch(Exception){}
			try { m_gri.AfterSelectChange -= new AfterSelectChangeEventHandler(onGrid_AfterSelectChange);				} catch(Exception){}
		}

		/// <summary>
		/// Disables a fixed set of 17 functionality IDs covering edit and file actions on
		/// dictations.
		/// </summary>
		protected virtual void disableAllRowRelatedFunctionality()
		{
			Trace.LogEnter("GridControllerBase", "disableAllRowRelatedFunctionality");
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_COPY_TO_FOLDER);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_DELETE_DICT);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_CUT);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_COPY);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_PASTE);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_DICT_PROPERTIES);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_MOVE_TO_FOLDER);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_RENAME_DICT);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_CHANGE_STATE);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_CONVERT);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_OPEN_DICTATION);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_SEND_EMAIL);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_UPLOAD_FTP);
			FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_SPEECH_RECOGNITION);
		}

		internal virtual void updateRowRelatedFunctionality()
		{
			Trace.LogEnter("GridControllerBase", "updateRowRelatedFunctionality");
			// The base version leaves every row-related item disabled whatever the selection is.
			disableAllRowRelatedFunctionality();
		}

		/// <summary>
		/// Called by deactivate after the grid selection is cleared. The base version does nothing.
		/// </summary>
		protected virtual void clearSelectedDictationsInfo()
		{
			// no operation here!
		}

		internal virtual void reselectSelectedDictations(StringCollection collPreviouslySelectedFileSpecs)
		{
			// no operation here!
		}

		#endregion Protected #####################################################

		#region Properties ######################################################
		// this can be delegated to a Derived controller if controller hierarchies are extended!
		internal VisibleColumnStateButtonTool[] ColumnMenuItems 
		{
			// Builds one tool per column that is not always-hidden, including columns the user has
			// hidden, ordered by header VisiblePosition through the SortedList. Two columns with
			// the same VisiblePosition make SortedList.Add throw ArgumentException.
			get 
			{
				int iArrSize = m_gri.Columns.Count - AlwaysHiddenColumnIDs.Count;  // don't show always hidden columns!

				SortedList visibleColumns = new SortedList(iArrSize);
				foreach(UltraGridColumn col in m_gri.Columns)
				{
					if(!AlwaysHiddenColumnIDs.Contains(col.Key))
					{
						visibleColumns.Add(col.Header.VisiblePosition, new VisibleColumnStateButtonTool(col));
					}
				}

				ArrayList itemArr = new ArrayList(iArrSize);
				itemArr.AddRange(visibleColumns.Values);
				return itemArr.ToArray(typeof(VisibleColumnStateButtonTool)) as VisibleColumnStateButtonTool[];
			
			}

		}
		#endregion
			
		/// <summary>
		/// Returns no items and -1 when the grid has no more columns than the always-hidden list.
		/// Otherwise sorted columns come first, in column order, and unsorted columns follow.
		/// LastSortedToolPos is the index of the last sorted item, or -1 when no column is sorted.
		/// </summary>
		protected virtual void onRequestSortMenuItems(RequestSortMenuItemsEventArgs e)
		{
			Trace.LogEnter("GridControllerBase", "onRequestSortMenuItems");
			// we need to exclude and hidden columns here!
			if((m_gri.Columns.Count) <= AlwaysHiddenColumnIDs.Count)
			{
				e.LastSortedToolPos = -1;
				e.Items = null;
				return;
			}			
			SortedColumnStateButtonTool itm = null;

			ArrayList arrItems = new ArrayList((m_gri.Columns.Count)-AlwaysHiddenColumnIDs.Count);
			int iLastSortedToolPos = -1;
			foreach(UltraGridColumn col in m_gri.Columns)
			{

				if(!AlwaysHiddenColumnIDs.Contains(col.Key))
				{
					itm = new SortedColumnStateButtonTool(col);
					// Example with columns A unsorted, B sorted, C sorted and D unsorted: A goes
					// to index 0, B is inserted at 0 giving [B,A], C is inserted at 1 giving
					// [B,C,A], and D is appended, giving [B,C,A,D] with LastSortedToolPos 1.
					arrItems.Insert(itm.Sorted ? ++iLastSortedToolPos : arrItems.Count, itm);
				}
			}

			e.LastSortedToolPos = iLastSortedToolPos;
			e.Items = arrItems.ToArray(typeof(SortedColumnStateButtonTool)) as SortedColumnStateButtonTool[];
		}

		protected virtual void showGridContextMenu(string sPopupToolKey, Point menuLocationClientCoordinates)
		{// pop up context menu!
			Trace.LogEnter("GridControllerBase","showGridContextMenu", "{0}", sPopupToolKey);
			// Both grid handlers pass an empty key and a point in the grid's client coordinates.
			MainToolbarController.showPopupMenu(m_gri, menuLocationClientCoordinates, sPopupToolKey);
		}

		/// <summary>
		/// Bool values become localized Yes or No, and WL_EXTENSION cells show the MediaExtension
		/// name. If the value is not a boxed int, the cast throws and the cell text is kept. An
		/// undefined int prints as its number. Null, DBNull and every other case return the cell
		/// text.
		/// </summary>
		protected virtual string getToolTipValue(UltraGridCell griCell)
		{
			if(griCell.Value != null && griCell.Value != DBNull.Value)
			{
				if(griCell.Value is bool)
				{
					bool bValue = (bool) griCell.Value;
					if(bValue == false)
					{
						return EnumHelper.getNoLocalized();
					}
					return EnumHelper.getYesLocalized();
				}
				else if(griCell.Column.Key == "WL_EXTENSION")
				{
					string retVal = griCell.Text;
					try
					{
						retVal = ((MediaExtension) (int) griCell.Value).ToString();
					}
					catch{}

					return retVal;
				}
			}
			
			return griCell.Text;

		}

		#region Private Methods #################################################

		/// <summary>
		/// Without property info, a column typed None gets Yes/No values and WL_EXTENSION becomes
		/// an Enum column listing every MediaExtension. With property info, Enum, DateTime and Int
		/// set the datatype and fall through to default, which copies the property's enum values
		/// when there are any. Bool only gets Yes/No.
		/// </summary>
		private void SetGridColumnEnumInformation(GridColumn gridColumn, IDictationPropertyInformation dictPropInfo)
		{
			if(dictPropInfo == null)
			{
				if(( gridColumn.Datatype == enGridColumnDataTypes.None ) )
				{
					gridColumn.EnumValues = EnumHelper.YesNoEnumValues;
				}
				else if(gridColumn.UniqueID == "WL_EXTENSION")
				{
					gridColumn.Datatype = enGridColumnDataTypes.Enum;
					EnumValueCollection enumCol = new EnumValueCollection();
					foreach(MediaExtension me in Enum.GetValues(typeof(MediaExtension)))
					{
						enumCol.Add(new EnumValue((int) me, me.ToString()));
					}

					gridColumn.EnumValues = enumCol;
				}

				return;
			}

			switch( dictPropInfo.Type )
			{
				case enBasicTypes.Enum:
					gridColumn.Datatype = enGridColumnDataTypes.Enum;
					goto default;
				case enBasicTypes.DateTime:
					gridColumn.Datatype = enGridColumnDataTypes.DateTime;
					goto default;
				case enBasicTypes.Int:
					gridColumn.Datatype = enGridColumnDataTypes.Int;
					goto default;
				case enBasicTypes.Bool:
					gridColumn.EnumValues = EnumHelper.YesNoEnumValues;
					return;
				default:
					if( dictPropInfo.EnumValues != null )
					{
						EnumValueCollection enumValues = new EnumValueCollection();
						foreach( IEnumDescription enumDescr in dictPropInfo.EnumValues )
						{
							enumValues.Add(new EnumValue((int) enumDescr.Value, enumDescr.Identifier));
						}
						gridColumn.EnumValues = enumValues;
					}
					return;
			}
		}
		
		// If bStoreGridSettings==true, ColumnCustomizer settings will be written to persistent(!)
		// storage. Therefore, set this flag to true when user actions have determined ColumnCustomizer's
		// display state. If flag==false, ColumnCustomizer settings in memory are only cleared and reset to
		// hard-coded default values, the persistent(!) storage is not affected.
		private void deactivate(bool bStoreGridSettings)
		{
			// Handlers are removed first, so clearing the selection below is not re-raised as
			// SelectionChanged. When no grid is attached, removing the handlers is all that
			// happens.
			Trace.LogEnter("GridControllerBase", "deactivate","{0}", bStoreGridSettings);
			disableGridEventHandlers();
			if(m_gri == null)
			{
				return;
			}
			disableAllRowRelatedFunctionality();
			GridHelper.clearSelectionRowsFast(m_gri);
			clearSelectedDictationsInfo();
			
			if(bStoreGridSettings)
			{
				storeGridColumnSettings();
			}

			m_gri.Hide();
			m_gri.Dock = DockStyle.None;
		}



		private void onGrid_RightMouseUp(object sender, MouseEventArgs e)
		{
			Trace.LogEnter("GridControllerBase", "onGrid_RightMouseUp");

			// A right click on a cell of an unselected row selects that cell first, so the menu
			// acts on the clicked row. A click inside the existing selection keeps that selection.
			// The menu opens at the mouse point even when no cell is hit.
			CellUIElement cell = m_gri.getCellUIElementFromPoint(e);

			if(cell != null && !cell.Row.Selected)
			{
				cell.Cell.Selected = true;
			}
			
			showGridContextMenu("", new Point(e.X, e.Y));
		}

        /// <summary>
        /// The Apps key opens the menu beside the selected cell, or beside the selected row when no
        /// cell is selected. The anchor is the element's top-left corner offset by 10 and clamped
        /// to at least 10, so a rectangle at (0,-20) gives (10,-10) and then (10,10). With no
        /// selection, no menu is shown.
        /// </summary>
        private void onGrid_KeyDown(object sender, KeyEventArgs e)
        {
            Trace.LogEnter ("GridControllerBase", "onGrid_KeyDown");
            // simulate context menu click
            if( e.KeyCode == Keys.Apps )
            {
                Point p = Point.Empty ;
                Rectangle r = Rectangle.Empty ;

                UIElement element = null;

                // if there is a selected cell show the context menu next to it ...
                if (m_gri.SelectedCell != null)
                    element = m_gri.SelectedCell.GetUIElement();
                else if (m_gri.SelectedRow != null)
                    element = m_gri.SelectedRow.GetUIElement();

                if ( element != null )
                {
                    r = element.Rect ;
                    p = r.Location;
                    
                    p.Offset(10,10);
                    p.X = Math.Max(10,p.X);
                    p.Y = Math.Max(10,p.Y);

                    showGridContextMenu("", p);
                }
            }
        }
		/// <summary>
		/// Forwards the grid's selection change to SelectionChanged subscribers, with this
		/// controller as the sender.
		/// </summary>
		private void onGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			Trace.LogEnter("GridControllerBase", "onGrid_AfterSelectChange");
			// raise SelectionChanged event (if anyone's listening ...)
			if (SelectionChanged != null)
				SelectionChanged(this, System.EventArgs.Empty);
		}

		#endregion Private #######################################################

	}
}
