/*
 * Keeps one grid controller per DataSet type and tracks the active one, all in static state.
 * changeView picks the controller for a DataView's DataSet type, deactivates the previous one,
 * then binds and activates the new one. It forwards the new controller's SelectionChanged as
 * ActiveGridSelectionChanged, and raises ActiveGridChanged after every view change. Column
 * settings of all controllers are stored before each switch and in deactivateAll. The first
 * changeView also hooks FolderDSManager's row-deletion event, so rows about to be removed are
 * unselected in the active grid.
 */
using System;
using System.Collections;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{	
	/// <summary>
	/// Keeps the grid controllers by dataset type and tracks the active one.
	/// </summary>
	internal sealed class MainGridController
	{		
		private MainGridController()
		{
			
		}

		#region events
		/// <summary>
		/// Both events are raised with a null sender and EventArgs.Empty, so handlers must read
		/// ActiveController or ActiveGrid for details.
		/// </summary>
		internal static event EventHandler ActiveGridChanged;
		internal static event EventHandler ActiveGridSelectionChanged;
		#endregion

		#region members
		/// <summary>
		/// Keyed by the exact runtime DataSet type, so each derived DataSet type needs its own
		/// entry.
		/// </summary>
		private static Hashtable m_hshCtrlsByDSType = new System.Collections.Hashtable(3);

		/// <summary>
		/// Only the controller stored here is subscribed to SelectionChanged at any time.
		/// </summary>
		private static GridControllerBase m_activeController = null;

		/// <summary>
		/// Makes the DeletingGridDSRow subscription in changeView happen only once, however often
		/// views change.
		/// </summary>
		private static bool m_bDeletingGridDSRowEventRegistered = false;
        #endregion

		#region properties

        /// <summary>
        /// Returns the active controller or null if no active controller exists
        /// </summary>
        internal static GridControllerBase ActiveController
        {
            get { return m_activeController; }
        }
		/// <summary>
		/// Returns the active grid or null if no active controller exists
		/// </summary>
		internal static UltraGrid ActiveGrid
		{
			get
			{
				if(m_activeController!=null)
					return m_activeController.Grid;
				else
					return null;				
			}
		}
        #endregion

		#region interface
		internal static void addGridController(GridControllerBase gridController)
		{
			Trace.LogEnter("MainGridController","addGridController");
            // Hashtable.Add throws ArgumentException for a DataSet type that is already
            // registered, so each type can be added once.
            m_hshCtrlsByDSType.Add(gridController.ControlledDatasetType, gridController);
		}

        /// <summary>
        /// Deactivates all controllers
        /// </summary>
		internal static void deactivateAll()
		{
			Trace.LogEnter("MainGridController","deactivateAll");
            storeGridSettings();           
            foreach (GridControllerBase ctrl in m_hshCtrlsByDSType.Values)
            {
                ctrl.deactivate();
            }
            // Unhooks and drops the active reference but raises no ActiveGridChanged; callers must
            // notify listeners themselves if needed.
            clearActiveController();
		}

		private static void clearActiveController()
		{
			Trace.LogEnter("MainGridController","clearActiveController");
			if(m_activeController!=null)
			{
                try
                {
                    // Unhooking before deactivate means no later selection event from the outgoing
                    // controller is forwarded. Any exception here is swallowed so deactivation
                    // still runs.
                    m_activeController.SelectionChanged -= onActiveController_SelectionChanged; 
                }
                catch{}

                m_activeController.deactivate();
				m_activeController=null;
			}
		}

        /// <summary>
        /// Activates the controller matching the DataSet of the given DataView
        /// every other controller is deactivated
        /// </summary>
        internal static void changeView(System.Data.DataView dv)
        {
            Trace.LogEnter("MainGridController", "changeView");
            
			// Subscribe to FolderDSManager's DeletingGridDSRow event
			if(!m_bDeletingGridDSRowEventRegistered)
			{
				m_bDeletingGridDSRowEventRegistered = true;
				FolderManagement.FolderDSManager.I.DeletingGridDSRow += new Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement.DeletingGridDSRowEventHandler(OnDeletingGridDSRow); 			
			}

			// Settings of every controller are stored before the switch, so the outgoing grid's
			// columns are saved.
			storeGridSettings();
			if (dv == null)
			{
				clearActiveController();
				OnActiveGridChanged();
				return;
			}

			// The lookup uses the exact runtime type of the view's DataSet; an unregistered type
			// yields null.
			GridControllerBase ctrl = m_hshCtrlsByDSType[dv.Table.DataSet.GetType()] as GridControllerBase;

			// The previous controller is unhooked and deactivated even when no match exists, so
			// after an unsupported view no grid is active.
			clearActiveController();
			if (ctrl == null)
			{
				// intentionally not routed through messageboxmgr
				System.Windows.Forms.MessageBox.Show("MainGridController.changeView: dataview type not supported:"+dv.Table.DataSet.GetType());
			}

			// May be null after the message box. In that case nothing is bound, but
			// ActiveGridChanged still fires.
			m_activeController = ctrl;

			if(m_activeController!=null)
			{
			    // The view is handed over before activate, and the selection handler is attached
			    // last.
			    m_activeController.setDS(dv);
			    m_activeController.activate();
                m_activeController.SelectionChanged += onActiveController_SelectionChanged;
            }
			
			OnActiveGridChanged();

        }

        
        internal static ActiveGridDictationsInfo getActiveGridDictationsInfo()
        {
            // Starts with IsInfoValid false and is replaced only when a FileListController is
            // active, so callers must check IsInfoValid before using the counts.
            ActiveGridDictationsInfo info = new ActiveGridDictationsInfo(false);
            GridControllerBase baseGrid = ActiveController;

            FileListController ctrl = baseGrid as FileListController;
            if (ctrl != null)
            {
                info = ctrl.getGridDictationsInfo();
            }
            return info;
        }
		#endregion

		#region private methods
		internal static void storeGridSettings()
		{
			Trace.LogEnter("MainGridController","storeGridSettings");

            foreach (GridControllerBase gridCtrl in m_hshCtrlsByDSType.Values)
                gridCtrl.storeGridColumnSettings();

		}

		private static void OnActiveGridChanged()
		{
			Trace.LogEnter("MainGridController","OnActiveGridChanged");
			if(ActiveGridChanged!=null)
				ActiveGridChanged(null,EventArgs.Empty);
		}

		private static void OnActiveGridSelectionChanged()
		{
			Trace.LogEnter("MainGridController","OnActiveGridChanged");
			if(ActiveGridSelectionChanged!=null)
				ActiveGridSelectionChanged(null,EventArgs.Empty);
		}
		#endregion

		#region event handlers
		private static void onActiveController_SelectionChanged(object sender, EventArgs e)
		{
			Trace.LogEnter("MainGridController","onActiveController_SelectionChanged");
			OnActiveGridSelectionChanged();
		}

		internal static GridControllerBase[] getAllGridControllers()
		{
			Trace.LogEnter("MainGridController","getAllGridControllers");

			ArrayList l_List  = new ArrayList(1);

            // Both the table and its value collection are locked while copying. The returned array
            // is a snapshot that later addGridController calls do not change.
            lock (m_hshCtrlsByDSType.SyncRoot)
			{
				lock (m_hshCtrlsByDSType.Values.SyncRoot)
				{
					l_List.AddRange(m_hshCtrlsByDSType.Values);
				}
			}

			return (l_List.ToArray(typeof(GridControllerBase)) as GridControllerBase[]);
		}
		#endregion

        #region OnDeletingGridDSRow
        #region private static void OnDeletingGridDSRow(System.Data.DataRow rowToDelete)

        /// <summary>
        /// Handles the event arising right before a datarow is deleted from the GridDS
        /// </summary>
		private static void OnDeletingGridDSRow(System.Data.DataRow rowToDelete)
		{
			Trace.LogEnter("MainGridController","OnDeletingGridDSRow");

			// Each selected grid row whose bound DataRow is the same object as rowToDelete is
			// unselected through the main form. Rows bound to other DataRows keep their selection.
			UltraGrid activeGrid = MainGridController.ActiveGrid;

			// If no selection in active grid, egress
			if (activeGrid == null || activeGrid.Selected.Rows.Count == 0)
				return;

			UltraGridRow row;
			for (int i=0; i<activeGrid.Selected.Rows.Count; i++)
			{
				row = activeGrid.Selected.Rows[i];
				// if the row is selected and the row is going to be deleted then unselect the row
                if (row != null && row.Selected == true && (row.ListObject as System.Data.DataRowView).Row == rowToDelete)
					// Unselect deleted row;
					Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager.I.WLMain.unselectRow(row);	
			}
		}
        #endregion
        #endregion
	}

    /// <summary>
    /// structure containing statistics about the dictations in a grid
    /// (not all members are always available)
    /// </summary>
    internal struct ActiveGridDictationsInfo
    {

        #region Constructor
        /// <summary>
        /// Sets every count and both lengths to zero; pass false when the statistics could not be
        /// gathered.
        /// </summary>
        internal ActiveGridDictationsInfo(bool bValid)
        {
            m_bValid = bValid;
            RowCount = 0;
            SelectedRowCount = 0;
            PriorityDictationCount = 0;
            LengthOfAllDictations = new TimeSpan(0);
            LengthOfSelectedDictations = new TimeSpan(0);
        }
        #endregion

        #region Infoproperty
        internal bool IsInfoValid
        {
            get { return m_bValid; }
        }
        #endregion

        #region Data Declaration
        /// <summary>
        /// Set only by the constructor, so filling the public fields does not make the info valid.
        /// A default struct value also reads false here.
        /// </summary>
        private bool m_bValid;
        internal int RowCount;
        internal int SelectedRowCount;
        internal int PriorityDictationCount;
        internal TimeSpan LengthOfAllDictations;
        internal TimeSpan LengthOfSelectedDictations;
        #endregion
    }

}
