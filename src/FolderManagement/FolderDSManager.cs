using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.Common.DictationLifeCycle;
using Zentevik.GALNENIA.SpeechExec.Common.EnumTypes;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SpeechMike;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingLists;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.CustomControls.Grid;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Formatting;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement
{
	/// <summary>
	/// Singleton whose private constructor is reached only through initialize. initialize tears
	/// down any earlier instance first, so only one instance at a time holds the
	/// directory-controller and user-settings subscriptions.
	/// </summary>
	internal sealed class FolderDSManager
	{
		#region definition of internal events

		/// <summary>
		/// When set, the new, edited, locked, unlocked and deleted dictation handlers return at
		/// once. The directory-deleted and directory-state handlers do not check it and keep
		/// running.
		/// </summary>
		private bool m_dictationEventsDisabled = false;

		#region event accessing procedures
		/// <summary>
		/// Inverted view of m_dictationEventsDisabled. Setting it to false suppresses the dictation
		/// handlers until it is set to true again.
		/// </summary>
		internal bool DictationEventsEnabled
		{
			get { return !m_dictationEventsDisabled; }
			set { m_dictationEventsDisabled = !value; }
		}
		#endregion

		/// <summary>
		/// NewTranPendingFolderDictation, DeletedTranPendingFolderDictation, DeletingGridDSRow and
		/// TranPendingFolderContentsChanged are raised through BeginInvoke, so their handlers run
		/// on a pool thread. FolderPropertiesChanged, DeletedDirectory and FolderContentsChanged
		/// are raised synchronously on the thread that handles the controller event.
		/// </summary>
		internal event DeletedTranPendingFolderDictationEventHandler DeletedTranPendingFolderDictation;
		internal event NewTranPendingFolderDictationEventHandler NewTranPendingFolderDictation;
		internal event FolderPropertiesChangedEventHandler FolderPropertiesChanged;
		internal event DeletedDirectoryDelegate DeletedDirectory;
		internal event DeletingGridDSRowEventHandler DeletingGridDSRow;
		internal event FolderContentsChangedEventHandler FolderContentsChanged;
		internal event EventHandler TranPendingFolderContentsChanged;
		#endregion

		#region definition of private member fields

		/// <summary>
		/// The instance is also the lock object for the new-dictation and deleted-dictation
		/// handlers, so those two never update DataSets at the same time.
		/// </summary>
		private static FolderDSManager m_Inst;
		/// <summary>
		/// Fetched in the constructor and set to null by deinitInstance; the null check there makes
		/// a second teardown do nothing.
		/// </summary>
		private DictController.IDirectoryController m_dirController;

		/// <summary>
		/// Passed to every wrapper together with the filter and sort strings whenever
		/// setFileListFilter reapplies them.
		/// </summary>
		private bool m_bUseFilters			= false;
		/// <summary>
		/// The last polling settings pushed to the controller. setPollingConfiguration compares
		/// against them and touches the controller only on a change. The interval is in
		/// milliseconds and held at 0 while polling is off.
		/// </summary>
		private bool m_bPollingEnabled		= false;
		private int  m_iPollingInterval		= 0;

		/// <summary>
		/// m_hshDSByID can map several IDs to one wrapper, while the handle and path tables hold
		/// one entry per watched directory. The enumerations in this class read the path or handle
		/// table, so a shared directory is counted once.
		/// </summary>
		private Hashtable m_hshDSByID;
		private Hashtable m_hshDSByHandle;
		private Hashtable m_hshDSByPath;

		/// <summary>
		/// Kept between calls so that changing only the sort order or only UseFilters can reapply
		/// the other settings unchanged.
		/// </summary>
		private GridFilter m_fileListFilter;
		private string m_sFileListFilterString;
		private string m_sFileListSortString;



		#endregion

        #region constructor

        /// <summary>
        /// Order matters here. The directory controller must be fetched before the event hooks are
        /// registered and before setPollingConfiguration writes PollingEnabled and PollingIntervall
        /// on it.
        /// </summary>
        private FolderDSManager() 
		{
            Trace.LogEnter("FolderDSManager", "FolderDSManager");

			DictContWrapper.DictPropController.GetDirectoryController(ref m_dirController);

			m_hshDSByID				= new Hashtable( 5 );
			m_hshDSByHandle			= new Hashtable( 5 );
			m_hshDSByPath			= new Hashtable( 5 );

			registerDirControllerEvents();
			
			// Get individual directory polling configuration flags
			setPollingConfiguration();

			// Re-reads the polling settings on every user-settings change. deinitInstance removes
			// this subscription again.
			UserSettController.UserSettingsChanged += new DelUserSettingsChanged( onUserSettingsChanged );
		}
		#endregion

		#region initialize/deinitialize

		/// <summary>
		/// Tears down any existing instance first. Calling it again therefore re-creates the
		/// manager with no watched folders and a fresh set of subscriptions.
		/// </summary>
		internal static void initialize()
		{
            Trace.LogEnter("FolderDSManager", "initialize");
			deinitialize();
			m_Inst = new FolderDSManager();
		}

		internal static void deinitialize()
		{
            Trace.LogEnter("FolderDSManager", "deinitialize");
			if (m_Inst != null)
			{
				m_Inst.deinitInstance();
				m_Inst = null;
			}
		}
		#endregion

		/// <summary>
		/// Gets The one and only Instance of the FolderDSManager class.
		/// </summary>
		internal static FolderDSManager I
		{
			get
			{ 
				// Null before initialize and after deinitialize.
				return m_Inst; 
			}
		}

		//DC_Filtering
		internal bool UseFilters
		{
			get
			{
				return m_bUseFilters;
			}
			// Reapplies the stored filter and sort to every wrapper, so toggling the flag takes
			// effect at once.
			set
			{
				m_bUseFilters = value;
				setFileListFilter(m_fileListFilter, m_sFileListFilterString);
				
			}
		}

		internal GridFilter FileListFilter
		{
			get
			{
				return m_fileListFilter;
			}
		}

		internal string FileListFilterString
		{
			get
			{
				return m_sFileListFilterString;
			}
		}

		internal string FileListSortString
		{
			get
			{
				return m_sFileListSortString;
			}
		}
		#region addWatchedFolder

		/// <summary>
		/// Always raises FolderPropertiesChanged for a non-null item with a non-empty path, even
		/// when the directory does not exist and nothing gets registered.
		/// </summary>
		internal void addWatchedFolder( FolderItem folderItem )
		{
            Trace.LogEnter("FolderDSManager", "addWatchedFolder");
			addWatchedFolder(folderItem, true);
		}

		private void addWatchedFolder( FolderItem folderItem, bool bFireEvent )
		{
            Trace.LogEnter("FolderDSManager", "addWatchedFolder", "{0}", bFireEvent );
			if (folderItem != null)
			{
				int iHandle				= -1;			
				// The path is trimmed and lower-cased so that lookups ignore case. A path that is
				// empty after trimming adds nothing and raises no event.
				string sFolderPath		= folderItem.Path.Trim().ToLower();

				if ( sFolderPath == "" ) return;

				// A wrapper for this path may already exist under another folder ID. In that case
				// only the new ID is mapped to it, so the two folder items share one watch and one
				// DataSet.
				WatchedFolderWrapper wrapper = getWrapperByPath( sFolderPath );
				
				if ( wrapper == null )
				{
					// A directory that does not exist is not registered at all. Its ID then has no
					// entry, and getWatchedFolderDS returns null for it.
					if (DirectoryHelper.directoryExists( sFolderPath ) )
					{
						// AddDirectory fills iHandle with the watcher handle that later routes the
						// controller's new and edited events back to this wrapper.
						// ShowSubfolderContents sets recursion.
						m_dirController.AddDirectory( ref iHandle, sFolderPath, folderItem.ShowSubfolderContents);
						wrapper = new WatchedFolderWrapper( folderItem, iHandle );

						// The same wrapper is stored under three keys: the watcher handle for
						// controller events, the folder ID for callers, and the lower-cased path
						// for lookups from file specs (wrapper.Path, with the trailing backslash
						// getWrapperByPath adds). Removal must drop all three together.
						Hashtable.Synchronized( m_hshDSByHandle )[ wrapper.DirWatchHandle ] = wrapper;
						Hashtable.Synchronized( m_hshDSByID )[ wrapper.ID ]					= wrapper;
						Hashtable.Synchronized( m_hshDSByPath )[ wrapper.Path ]				= wrapper;

						// Loads the folder's DataSet right away and lets FileListController serve
						// cached data.
						checkFolderDS( wrapper );
					}
					else
					{
						wrapper = null;
					}
				}
				else
				{
					// Hashtable.Add throws on a duplicate key, so this guard turns re-adding an ID
					// that is already mapped into a no-op.
					if ( !isFolderWatched(folderItem.ID) )
					{
						Hashtable.Synchronized( m_hshDSByID ).Add( folderItem.ID, wrapper ); 
					}
				}

				if ( bFireEvent ) 
				{
					fireFolderPropertiesChanged(folderItem.ID, folderItem.Type);
				}

			}
		}
		#endregion

		/// <summary>
		/// Only a change of path or of recursion needs a new watch; other property changes leave
		/// the wrapper alone and raise no event. On re-registration the removal is silent, and the
		/// add raises a single FolderPropertiesChanged. An ID that is not watched is ignored.
		/// </summary>
		internal void changeWatchedFolder( FolderItem newItem )
		{
            Trace.LogEnter("FolderDSManager", "changeWatchedFolder");

			WatchedFolderWrapper wrapper = getWrapperByID( newItem.ID );
			if ( wrapper == null ) return;

			if (    ( wrapper.Path.ToLower() != newItem.Path.ToLower() )
				 || ( wrapper.Recursive != newItem.ShowSubfolderContents  )
				)
			{
				removeWatchedFolder( newItem.ID, false );
				addWatchedFolder( newItem, true );
			}
		}

		#region removeWatchedFolder

		internal void removeWatchedFolder( string sFolderID )
		{
            Trace.LogEnter("FolderDSManager", "removeWatchedFolder", "{0}", sFolderID);
			removeWatchedFolder( sFolderID, true );
		}

		/// <summary>
		/// Drops the ID mapping, then checks whether any remaining ID still points at a wrapper
		/// with the same path. Only when none does are the watch, the handle and path entries and
		/// the DataSet released.
		/// </summary>
		internal void removeWatchedFolder( string sFolderID, bool bFireEvent )
		{
            Trace.LogEnter("FolderDSManager", "removeWatchedFolder", "{0}, {1}", sFolderID, bFireEvent);
			WatchedFolderWrapper wrapper = getWrapperByID( sFolderID );
			if( wrapper != null )
			{
				// This removal must come before the search below; otherwise the search would find
				// this ID's own wrapper and never release the directory.
				Hashtable.Synchronized( m_hshDSByID ).Remove( sFolderID );

				WatchedFolderWrapper matchingRemainingWrapper = getWrapperByPathFromIDHashtable( wrapper.Path );

				// If there is no more matching wrapper in the 'ID'-Hashtable we need to clear all the wrapper's data objects
				// and also all registrations for that directory
				if ( matchingRemainingWrapper == null )
				{
					m_dirController.RemoveDirectory( wrapper.DirWatchHandle );
					Hashtable.Synchronized( m_hshDSByHandle ).Remove( wrapper.DirWatchHandle );
					Hashtable.Synchronized( m_hshDSByPath ).Remove( wrapper.Path.ToLower() );

					wrapper.clearDataObjects();
				}

				// The event is raised for the removed ID even when the directory stays watched for
				// other IDs.
				if ( bFireEvent )
				{
					fireFolderPropertiesChanged( sFolderID, wrapper.Type );
				}
			}
		}
		#endregion

		#region get / retrieve DataView and DataSet

		internal DataView getWatchedFolderDV( string sFolderID )
		{
            Trace.LogEnter("FolderDSManager", "getWatchedFolderDV", "{0}", sFolderID);

			// Returns null for an ID that is not watched.
			WatchedFolderWrapper wrapper = getWrapperByID( sFolderID );
			if ( wrapper == null ) 
            {
                return null;
            }
			return wrapper.FolderDataView;
		}

		/// <summary>
		/// Walks the path table under its SyncRoot, so each directory contributes once even when
		/// several IDs share it. A matching wrapper whose DataSet has not been loaded contributes a
		/// null element.
		/// </summary>
		internal DataSet[] getTypistTrayInputDSs()
		{
            Trace.LogEnter("FolderDSManager", "getTypistTrayInputDSs");

			ArrayList dss = new ArrayList();

			lock(m_hshDSByPath.SyncRoot)
			{
				foreach( WatchedFolderWrapper wrapper in m_hshDSByPath.Values )
				{
					if( wrapper.IsTypistTrayInputFolder )
					{
						dss.Add( wrapper.FolderDataSet );
					}
				}
			}

			// Returns an empty array rather than null when no folder matches.
			return dss.ToArray( typeof(DataSet) ) as DataSet[];
		}

		internal DataSet getWatchedFolderDS( string sFolderID )
		{
            Trace.LogEnter("FolderDSManager", "getWatchedFolderDS", "{0}", sFolderID);

			WatchedFolderWrapper wrapper = getWrapperByID( sFolderID );
			if ( wrapper == null) 
            {
                return null;
            }
            return wrapper.FolderDataSet;
		}

		/// <summary>
		/// Uses the handle table, which holds one entry per watched directory, as the path table
		/// does.
		/// </summary>
		internal DataSet[] getWatchedFolderDS( FolderType folderType )
		{
            Trace.LogEnter("FolderDSManager", "getWatchedFolderDS");

			ArrayList dss = new ArrayList( 5 );

			lock(m_hshDSByHandle.SyncRoot)
			{
				foreach( WatchedFolderWrapper wrapper in m_hshDSByHandle.Values )
				{
					if( wrapper.Type == folderType )
					{
						dss.Add( wrapper.FolderDataSet );
					}
				}
			}

            return dss.ToArray( typeof(DataSet) ) as DataSet[];
		}
		#endregion

		//DC_Filtering
		internal void setFileListFilter( GridFilter filterObject, string sFilterString )
		{
            Trace.LogEnter("FolderDSManager", "setFileListFilter", "{0}", sFilterString);
			m_fileListFilter		= filterObject;
			m_sFileListFilterString = sFilterString;

			// apply current filter and sorting on all the wrappers
			WatchedFolderWrapper[] wrappers = getFileListWrappers();

			foreach ( WatchedFolderWrapper wrapper in wrappers )
			{
				wrapper.setFilterAndSorting( m_bUseFilters, m_sFileListFilterString, m_sFileListSortString );
			}
		}

		internal void setFileListSort( string sSortString )
		{
            Trace.LogEnter("FolderDSManager", "setFileListSort", "{0}", sSortString);
			m_sFileListSortString = sSortString;
			setFileListFilter( m_fileListFilter, m_sFileListFilterString );
		}

		/// <summary>
		/// Restores the filter saved for the current user role. It rebuilds the filter string
		/// against the filterable grid columns, applies it, and sets the dictation list's filtering
		/// on or off as saved. Nothing happens when no filter is saved. Any exception is logged and
		/// not rethrown.
		/// </summary>
		internal void loadSavedFilter()
		{
            Trace.LogEnter("FolderDSManager", "loadSavedFilter");
			try
			{
                FilteringInfo filteringInfo = LocalPreferencesManager.I.loadFilteringInfo(RoleInfo.UserRoleAsInt);
				
				if ( filteringInfo == null || filteringInfo.Filter == null ) return;

				StringCollection filteredColumns = new StringCollection();
				string filterString = GridFilterStringFactory.createGridFilterString(
					filteringInfo.Filter, FileListController.Instance.FilterableGridColumns, ref filteredColumns );

				I.setFileListFilter( filteringInfo.Filter, filterString );
				FunctionalityHandlers.changeFilteringOfDictationList( filteringInfo.FilterActive );
			}
            catch(Exception ex)
			{
				Trace.LogError("loading saved filter failed: " + ex.ToString());
			}
		}

		// Note: this is only used / has a defined sense within the DictationList. 
		//       It tells whether a folder has been previously added as 'watched folder' to the system.
		//       It 'forgets' being watched, however, as soon as no user has it in his dict. folder list.
		internal bool isFolderWatched( string sFolderID )
		{
            Trace.LogEnter("FolderDSManager", "isFolderWatched", "{0}", sFolderID);
			return m_hshDSByID.ContainsKey( sFolderID );
		}

		internal void reapplyLockedByStateValues()
		{
			// Runs reapplyLockedByStateValues on the DICTATION table of each loaded folder. It
			// holds the wrapper's DataSetResettingLockObject, the lock checkFolderDS takes when it
			// assigns a DataSet. Exceptions are swallowed per folder, so one folder failing does
			// not stop the rest.
			WatchedFolderWrapper[] wrappers = getFileListWrappers();
			WatchedFolderWrapper fldrWrapper = null;
			for (int i = 0; i < wrappers.Length; i++)
			{
				fldrWrapper = wrappers[i];
				if(fldrWrapper != null)
				{
					try
					{
						lock(fldrWrapper.DataSetResettingLockObject)
						{
							if (fldrWrapper.FolderDataSet != null && fldrWrapper.FolderDataSet.DICTATION != null)
								fldrWrapper.FolderDataSet.DICTATION.reapplyLockedByStateValues();
						}
					}
					catch 
					{
					}
				}
			}
		}
		#region get WrapperArrayList ByPath / Level / Polling

		/// <summary>
		/// Returns a snapshot of the path table's values, taken under its SyncRoot, so that callers
		/// can iterate while other threads add or remove folders.
		/// </summary>
		private WatchedFolderWrapper[] getFileListWrappers()
		{
            Trace.LogEnter("FolderDSManager", "getFileListWrappers");
            ArrayList wrappers = new ArrayList(5);

			lock(m_hshDSByPath.SyncRoot)
			{
				foreach( WatchedFolderWrapper wrapper in m_hshDSByPath.Values )
				{
					wrappers.Add( wrapper );
				}
			}

			//DC_Filtering
			return (wrappers.ToArray(typeof(WatchedFolderWrapper)) as WatchedFolderWrapper[]);
		}

        #endregion

        #region removeAllWatchedFolders

        /// <summary>
        /// Steps run in order: unsubscribe from settings and controller events, remove every
        /// watched folder, then DeInitialize the controller. Each step sits in its own try, so one
        /// failure does not skip the later steps.
        /// </summary>
        private void deinitInstance() 
		{
			if (m_dirController != null)
			{
				try
				{
					UserSettController.UserSettingsChanged -= new Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DelUserSettingsChanged( onUserSettingsChanged );
				}
				catch{}
				try
				{
					unregisterDirControllerEvents();
				}
				catch{}
				try
				{
					removeAllWatchedFolders();
				}
				catch{}
				try{
					m_dirController.DeInitialize();
				}
				catch{}
				m_dirController = null;
			}
		}

		//this function iterates through all Registered Hashtable items to get the IDs
		private void removeAllWatchedFolders()
		{
            Trace.LogEnter("FolderDSManager", "removeAllWatchedFolders");
			if (m_hshDSByID == null)
				return;

			ICollection iEnumerator = m_hshDSByID.Keys;
			StringCollection sColl = new StringCollection();
			
			foreach(string folderID in iEnumerator)
			{
				sColl.Add(folderID);
			}
			for (int i=0; i<sColl.Count; i++)
				removeWatchedFolder(sColl[i]);
		}
		#endregion
		#region registration / unregistration

		/// <summary>
		/// Locked and unlocked events are routed to the edited handler, which re-reads the
		/// dictation like a new one. Every handler attached here is detached again in
		/// unregisterDirControllerEvents.
		/// </summary>
		private void registerDirControllerEvents()
		{
            Trace.LogEnter("FolderDSManager", "registerDirControllerEvents");

			DictContWrapper.DictPropController.DeletedDictationEvent
				+= new DeletedDictationDelegate(DictPropController_DeletedDictationEvent);

			DictContWrapper.DictPropController.EditedDictationEvent
				+= new EditedDictationDelegate(DictPropController_EditedDictationEvent);

			DictContWrapper.DictPropController.LockedDictationEvent
				+= new LockedDictationDelegate(DictPropController_EditedDictationEvent);

			DictContWrapper.DictPropController.UnlockedDictationEvent
				+= new UnlockedDictationDelegate(DictPropController_EditedDictationEvent);

			DictContWrapper.DictPropController.NewDictationEvent
				+= new NewDictationDelegate(DictPropController_NewDictationEvent);

			DictContWrapper.DictPropController.DeletedDirectoryEvent
				+= new DeletedDirectoryDelegate(DictPropController_DeletedDirectoryEvent);

			DictContWrapper.DictPropController.ChangedStateDirectoryEvent
				+= new ChangedStateDirectoryDelegate(DictPropController_ChangedStateDirectoryEvent);
		}

		/// <summary>
		/// Each detach has its own try, so one failure does not leave the rest attached. Using -=
		/// with a new delegate instance works because delegate equality compares target and method.
		/// </summary>
		private void unregisterDirControllerEvents()
		{
            Trace.LogEnter("FolderDSManager", "unregisterDirControllerEvents");
			try
			{
				DictContWrapper.DictPropController.DeletedDictationEvent
					-= new DeletedDictationDelegate(DictPropController_DeletedDictationEvent);
			}
			catch{}
			try
			{
				DictContWrapper.DictPropController.EditedDictationEvent
					-= new EditedDictationDelegate(DictPropController_EditedDictationEvent);
			}
			catch{}
			try
			{
				DictContWrapper.DictPropController.LockedDictationEvent
					-= new LockedDictationDelegate(DictPropController_EditedDictationEvent);
			}
			catch{}
			try
			{
				DictContWrapper.DictPropController.UnlockedDictationEvent
					-= new UnlockedDictationDelegate(DictPropController_EditedDictationEvent);
			}
			catch{}
			try
			{

				DictContWrapper.DictPropController.NewDictationEvent
					-= new NewDictationDelegate(DictPropController_NewDictationEvent);
			}
			catch{}
			try
			{
				DictContWrapper.DictPropController.DeletedDirectoryEvent
					-= new DeletedDirectoryDelegate(DictPropController_DeletedDirectoryEvent);
			}
			catch{}
			try
			{
				DictContWrapper.DictPropController.ChangedStateDirectoryEvent
					-= new ChangedStateDirectoryDelegate(DictPropController_ChangedStateDirectoryEvent);
			}
			catch{}
		}
		#endregion

		#region DictPropController Events

		#region DictPropController_DeletedDictationEvent

		internal void deleteDictationEntries(StringCollection filesCollection)
		{
			// the files collection needs to hold the full path of every file

			if (filesCollection == null || filesCollection.Count == 0)
			{
				return;
			}

			// Null and empty entries are skipped. The rest are grouped per folder by
			// FilesByFolderCollection and handed to the overload below.
			FilesByFolderCollection filesByFolders = new FilesByFolderCollection();
			foreach(string file in filesCollection)
			{
				if (file != null && file != "")
				{
					filesByFolders.Add(file);
				}
			}
			deleteDictationEntries(filesByFolders);
		}

		/// <summary>
		/// Deletes rows folder by folder without raising per-folder events, and collects every
		/// affected wrapper. FolderContentsChanged then fires once per wrapper after the lock on
		/// filesCollection.SyncObject has been released.
		/// </summary>
		internal void deleteDictationEntries(FilesByFolderCollection filesCollection)
		{
            Trace.LogEnter("FolderDSManager", "deleteDictationEntries");

			if(filesCollection == null || filesCollection.Values == null)
			{
				return;
			}

			if(filesCollection.Count == 0 || filesCollection.Values.Count == 0)
			{
				return;
			}

			// Keyed by the wrapper itself, so a watched parent hit through several subfolders is
			// reported only once.
			Hashtable affectedFolders = new Hashtable(2);
			WatchedFolderWrapper[] affectedWrappers = null;

			lock(filesCollection.SyncObject)
			{
				foreach(FilesByFolder filesByFolder in filesCollection.Values)
				{
					affectedWrappers = innerDeletedDictationEvent(filesByFolder.FolderSpec, filesByFolder.FilesAsArray, false);
                    addNewWrappersToHashtable(ref affectedFolders, ref affectedWrappers ); 
				}
			}

			fireFolderContentsChanged(affectedFolders);
		}

        internal void deleteDictationEntry(string sSoundFileSpec)
        {
            Trace.LogEnter("FolderDSManager", "deleteDictationEntry", "{0}", sSoundFileSpec);
            // Removes one file's row and raises the folder events immediately.
            innerDeleteDictationEntry( sSoundFileSpec, true );
        }

        /// <summary>
        /// Splits a full spec into its directory and its file name; for example, c:\dict\a.dss
        /// gives the name a.dss. It returns the affected wrappers and does not raise contents
        /// events.
        /// </summary>
        private WatchedFolderWrapper[] innerDeleteDictationEntry(string sSoundFileSpec, bool bRequestFireFolderContentsChangedEvent)
        {
            Trace.LogEnter("FolderDSManager", "deleteDictationEntry", "{0}", sSoundFileSpec);

			string sDir   = DirectoryHelper.getDirectory(sSoundFileSpec);
			string[] arrSoundFileNames = new string[] { System.IO.Path.GetFileName( sSoundFileSpec ) };
			return innerDeletedDictationEvent(sDir, arrSoundFileNames, bRequestFireFolderContentsChangedEvent);
		}

		/// <summary>
		/// Removes the named files' rows from every watched folder whose path is a prefix of
		/// sDirectory, the folder itself included, and returns those wrappers. It returns null when
		/// nothing is watched there or when the single file is the one currently being processed.
		/// </summary>
		private WatchedFolderWrapper[] innerDeletedDictationEvent(string sDirectory, string[] arrSoundFileNames, bool bRequestFireFolderContentsChangedEvent)
		{
            Trace.LogEnter("FolderDSManager", "innerDeletedDictationEvent", "{0}", sDirectory);
            Trace.Log( string.Format( "innerDeletedDictationEvent: Dir:<{0}> File:<{1}>", sDirectory, (arrSoundFileNames.Length > 0 ? arrSoundFileNames[0] : "") ) );

			// FILTER opening dictations
			sDirectory	= DirectoryHelper.addMissingBackslash( sDirectory );
			// Only a single-file call is filtered; a batch never is. Example: while c:\dict\a.dss
			// is being processed, a call with c:\dict\ and [a.dss] returns null and leaves the row
			// in place.
			if( arrSoundFileNames.Length == 1 && FileListController.Instance.CurrentProcessingFileName.ToLower() == sDirectory.ToLower() + arrSoundFileNames[0].ToLower() ) 
			{
                return null;
            }
			// END opening dict. filter

			ArrayList affectedWrappers = getParentWrappersByPath( sDirectory );

			// Get direct descendant, and if it doesn't already exist in the result set, then add it.
			WatchedFolderWrapper matchingWrapper = getWrapperByPath( sDirectory );
			if( (matchingWrapper != null) && (!affectedWrappers.Contains(matchingWrapper)) ) affectedWrappers.Add( matchingWrapper );

            Trace.Log("AffectedWrappers:" + affectedWrappers.Count);
			if ( (affectedWrappers.Count == 0) )
			{
                return null;
            }

			WatchedFolderWrapper wrapper = null;
			for ( int i=0; i<affectedWrappers.Count; i++ )
			{
				wrapper = affectedWrappers[i] as WatchedFolderWrapper;

				if ( wrapper != null )
				{
					// Sampled before checkFolderDS, so a DataSet loaded just now counts as a view
					// change even if no row is removed.
					bool isDataSetNull = true;
					try
					{
						isDataSetNull = (wrapper.FolderDataSet == null);
					}
					catch{}

					checkFolderDS( wrapper );
	
					bool refreshView = false;

					if ( wrapper.FolderDataSet != null )
					{
						if (isDataSetNull) refreshView = true;
	
						Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST ds = wrapper.FolderDataSet;

						foreach(string soundFileName in arrSoundFileNames)
						{
							// The lookup uses sDirectory, not the wrapper's own path, so a
							// recursive parent folder finds the rows of files in its subfolders.
							DataRow rowToRemove = ds.DICTATION.FindByFilePathFileName(sDirectory, soundFileName);
				
							if (rowToRemove != null && rowToRemove.RowState != DataRowState.Deleted)
							{
								refreshView = true;
								// DeletingGridDSRow is queued through BeginInvoke before the row
								// is removed from the table.
								OnDeletingGridDSRow(rowToRemove);
								try
								{
									ds.DICTATION.Rows.Remove(rowToRemove);	
								}
								catch
								{
									Trace.Log("error");
								}
								if ( wrapper.IsTypistTrayInputFolder )
								{
									fireDeletedTranPendingFolderDictation( sDirectory + soundFileName );
								}
							}
						}
						ds.AcceptChanges();
					}

					// Batch callers pass false and raise events themselves from the returned
					// wrappers.
					if (bRequestFireFolderContentsChangedEvent)
					{
						if ( refreshView )
						{
							try
							{
								fireFolderContentsChangedSingle( wrapper.ID, wrapper.Type ); 
								if ( wrapper.IsTypistTrayInputFolder )
								{
									fireTranPendingFolderContentsChanged();
								}
							}
							catch(Exception e)
							{
								Trace.LogError("innerDeletedDictationEvent: Error when firing FolderContentsChanged" + e.ToString());
							}
						}
					}
				}
			}

			return (affectedWrappers.ToArray(typeof(WatchedFolderWrapper)) as WatchedFolderWrapper[]);
		}

		/// <summary>
		/// The directory handle is not used for routing. The file spec's directory decides which
		/// wrappers are touched, so watched parents are updated as well.
		/// </summary>
		private void DictPropController_DeletedDictationEvent( int iDirectoryHandle, string sSoundFileSpec )
		{
            Trace.LogEnter("FolderDSManager", "DictPropController_DeletedDictationEvent", "{0}, {1}", iDirectoryHandle, sSoundFileSpec);
			if ( m_dictationEventsDisabled ) return;

            Trace.Log("FolderDSManager.DictPropController_DeletedDictationEvent. Filename:< " +sSoundFileSpec + ">" );

			if( sSoundFileSpec == null || sSoundFileSpec == "")
			{
            Trace.Log("FolderDSManager.DictPropController_DeletedDictationEvent: EMPTY Filename!" );
				return;
			}

			// Shares this lock with the new-dictation handler.
			lock( m_Inst )
			{
                Trace.Log("lock start");
				string sDirectory	= DirectoryHelper.getDirectory( sSoundFileSpec );
				string[] arrSoundFileNames = new string[] { System.IO.Path.GetFileName( sSoundFileSpec ) };
				innerDeletedDictationEvent( sDirectory, arrSoundFileNames, true );
                Trace.Log("lock end");
			}
		}

		private void fireDeletedTranPendingFolderDictation(string sSoundFile)
		{
            Trace.LogEnter("FolderDSManager", "fireDeletedTranPendingFolderDictation", "{0}", sSoundFile);
			if(DeletedTranPendingFolderDictation != null)
			{
				DeletedTranPendingFolderDictation.BeginInvoke(sSoundFile, null, null);
			}
		}
		#endregion

		#region DictPropController_EditedDictationEvent

		/// <summary>
		/// Both overloads funnel into the IEnumerable version. That version re-reads each file and
		/// raises FolderContentsChanged once per affected folder.
		/// </summary>
		internal void refreshDictationEntries( StringCollection collSoundFileSpecs )
		{
            Trace.LogEnter("FolderDSManager", "refreshDictationEntries");
			refreshDictationEntries( (IEnumerable)collSoundFileSpecs );
		}

		internal void refreshDictationEntries( string[] arrSoundFileSpecs )
		{
            Trace.LogEnter("FolderDSManager", "refreshDictationEntries");
			refreshDictationEntries( (IEnumerable) arrSoundFileSpecs );
		}

		/// <summary>
		/// Adds wrappers to a set keyed by reference. It skips null entries, which
		/// innerRefreshDictationEntry can return when the new-dictation path bails out.
		/// </summary>
		private void addNewWrappersToHashtable( ref Hashtable hsh, ref WatchedFolderWrapper[] arrWrappers )
		{
			if ( arrWrappers == null || arrWrappers.Length == 0 ) return;

			foreach( WatchedFolderWrapper wrapper in arrWrappers ) 
			{
				if( wrapper != null && !hsh.Contains( wrapper ) )
				{
					hsh[ wrapper ] = wrapper;
				}
			}
		}

		/// <summary>
		/// Each spec is either re-read into its folder's DataSet or, when its properties can no
		/// longer be read, removed from it. Events are suppressed per file and raised once per
		/// distinct folder at the end.
		/// </summary>
		private void refreshDictationEntries( IEnumerable objSoundFileSpecs )
		{
			WatchedFolderWrapper[] arrWrappers = null;
			Hashtable hshAffectedFolders = new Hashtable(2);
			foreach ( string soundFileSpec in objSoundFileSpecs )
			{
				arrWrappers = null;
				arrWrappers = innerRefreshDictationEntry( soundFileSpec );

				if ( arrWrappers != null )
				{
					addNewWrappersToHashtable( ref hshAffectedFolders, ref arrWrappers );
				}
			}
			fireFolderContentsChanged( hshAffectedFolders );
		}

		internal void refreshDictationEntry( string sSoundFileSpec )
		{
			string[] arrSoundFileSpecs = new string[] { sSoundFileSpec };
			refreshDictationEntries( arrSoundFileSpecs );
		}

		/// <summary>
		/// Returns null unless the file's own directory is watched. The re-read then targets that
		/// folder's wrapper through its watcher handle.
		/// </summary>
		private WatchedFolderWrapper[] innerRefreshDictationEntry( string sSoundFileSpec )
		{
            Trace.LogEnter("FolderDSManager", "refreshDictationEntry", "{0}", sSoundFileSpec);

			WatchedFolderWrapper wrapper = getWrapperByPath( DirectoryHelper.getDirectory( sSoundFileSpec ) );
			if ( wrapper == null ) 
            {
                return null;
            }
			
			IDictationProperty dictProperties = DictContWrapper.getDictationPropertyObject( sSoundFileSpec );
			
			if ( dictProperties != null )
			{
				return new WatchedFolderWrapper[] { innerNewDictationEvent( wrapper.DirWatchHandle, dictProperties, false ) };				
			}
			//need to Delete this entry from DataSet (physically file moved)
			return innerDeleteDictationEntry( sSoundFileSpec, false );
		}

		/// <summary>
		/// Drops the folder's data and reloads it, bypassing the cache. It raises no event and does
		/// nothing for a path that is not watched.
		/// </summary>
		internal void reloadWatchedFolder( string sFolderPath )
		{
            Trace.LogEnter("FolderDSManager", "reloadWatchedFolder", "{0}", sFolderPath);
			WatchedFolderWrapper wrapper = getWrapperByPath( sFolderPath );

			if ( wrapper != null )
			{
				wrapper.clearDataObjects();
				checkFolderDS( wrapper, false );
			}
		}

		/// <summary>
		/// Edits go through the new-dictation path, which re-reads the dictation's current
		/// properties and merges them into the folder's DataSet.
		/// </summary>
		private void DictPropController_EditedDictationEvent( int iDirectoryHandle, IDictationProperty oProperties )
		{
            Trace.LogEnter("FolderDSManager", "DictPropController_EditedDictationEvent", "{0}", iDirectoryHandle);
			if ( m_dictationEventsDisabled ) return;

			// note: sometimes this function is called twice around the same time: 
			//       first by the editingfinished-event, and then by the 
			//       SoundFileManager which reacts on file-edit-operations.
			//       see also SoundFileManager.onDictationPropertyChanged

            try
			{
				Trace.Log("FolderDSManager.DictPropController_EditedDictationEvent: " + oProperties.DictationFileName);
			}
			catch{}

			System.IO.FileInfo info = new System.IO.FileInfo( oProperties.DictationFileName );
			
			// All editing things need to be handled (e.g. dict. + ins; annot. through swmike)
			DictPropController_NewDictationEvent( iDirectoryHandle, oProperties );
		}
		#endregion

		#region DictPropController_DeletedDirectoryEvent
		/// <summary>
		/// Matches every wrapper whose path contains the deleted path or is contained in it, and
		/// drops the rows whose FILESPEC starts with the deleted path. Example: deleting
		/// c:\dict\sub\ drops the rows under c:\dict\sub\ from a watched c:\dict\ but keeps
		/// c:\dict\y.dss.
		/// </summary>
		private void DictPropController_DeletedDirectoryEvent(int iDirectoryHandle, string sDirectoryName)
		{
            Trace.LogEnter("FolderDSManager", "DictPropController_DeletedDirectoryEvent", "{0}, {1}", iDirectoryHandle, sDirectoryName);

			sDirectoryName = DirectoryHelper.addMissingBackslash( sDirectoryName.ToLower() );

			lock( m_hshDSByPath.SyncRoot )
			{
				Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST.DICTATIONRow rowToRemove = null;
			
				foreach( WatchedFolderWrapper wrapper in m_hshDSByPath.Values )
				{
					if ( wrapper.Path.ToLower().IndexOf(sDirectoryName) > -1 
					     || sDirectoryName.IndexOf(wrapper.Path.ToLower()) > -1
						)
					{
						Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST ds = wrapper.FolderDataSet;
						
						if ( ds != null )
						{
							bool isTypistTrayInputFolder = wrapper.IsTypistTrayInputFolder;

							// Select() returns a separate array, so deleting rows inside the loop
							// does not disturb the enumeration.
							foreach (DataRow rawRow in ds.DICTATION.Select())
							{
								rowToRemove = rawRow as Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST.DICTATIONRow ;
				
								if( rowToRemove.FILESPEC.StartsWith( sDirectoryName ) )
								{
									if( isTypistTrayInputFolder )
									{
										fireDeletedTranPendingFolderDictation(rowToRemove.FILESPEC);
									}
									OnDeletingGridDSRow(rowToRemove);
									// Delete marks the row, and AcceptChanges after the loop takes
									// it out of the table.
									rowToRemove.Delete();
								}
							}
							ds.AcceptChanges();
						}
					}
				}
			}
			// The exact watched folder is re-checked. If its directory is really gone its data is
			// cleared; otherwise its DataSet is reloaded when missing.
			WatchedFolderWrapper matchingWrapper = getWrapperByPath(sDirectoryName);
			if (matchingWrapper != null)
			{
				checkFolderDS(matchingWrapper);
			}
			// Raised synchronously, and also when the path is not watched.
			OnDeletedDirectory(iDirectoryHandle,sDirectoryName);
		}

		private void OnDeletedDirectory(int iDirHandle,string sDirName)
		{
            Trace.LogEnter("FolderDSManager", "OnDeletedDirectory", "{0}, {1}", iDirHandle, sDirName);
			if(DeletedDirectory != null)
			{
				DeletedDirectory(iDirHandle,sDirName);
			}
		}

		private void OnDeletingGridDSRow(DataRow row)
		{
            Trace.LogEnter("FolderDSManager", "OnDeletingGridDSRow");
           
            if(DeletingGridDSRow != null)
			{
				try
				{
					DeletingGridDSRow.BeginInvoke(row, null, null);
				}
                catch { }
			}
		}
		#endregion

		#region  DictPropController_ChangedStateDirectoryEvent

		/// <summary>
		/// A disconnect is handled exactly like deleting the directory. A reconnect only reloads
		/// the exact folder's DataSet if it had been cleared, and raises no contents event.
		/// </summary>
		private void DictPropController_ChangedStateDirectoryEvent( 
			int iDirectoryHandle, string sDirectoryName, bool bConnected
		)
		{
            Trace.LogEnter("FolderDSManager", "DictPropController_ChangedStateDirectoryEvent", "{0}, {1}, {2}", iDirectoryHandle, sDirectoryName, bConnected);
			Trace.Log("DictPropController_ChangedStateDirectoryEvent:" + sDirectoryName 
				    + " Connected:" + bConnected
				   );

			if ( !bConnected )
			{
				DictPropController_DeletedDirectoryEvent( iDirectoryHandle, sDirectoryName );
				return;
			}
			
			WatchedFolderWrapper matchingWrapper = getWrapperByPath( sDirectoryName );
			if ( matchingWrapper != null )
			{
				checkFolderDS( matchingWrapper );
			}
		}
		#endregion
		#region  DictPropController_NewDictationEvent

		/// <summary>
		/// Ignores null properties, then runs the merge under the instance lock it shares with the
		/// deleted-dictation handler.
		/// </summary>
		private void DictPropController_NewDictationEvent( 
			int iDirectoryHandle, IDictationProperty oProperties 
		)
		{
			if ( m_dictationEventsDisabled ) return;

			if( oProperties == null ) 
			{
				return;
			}

			lock( m_Inst )
			{
				innerNewDictationEvent( iDirectoryHandle, oProperties, true );
			}
		}

		/// <summary>
		/// Builds the dictation's row in an empty scratch DataSet, merges that into the folder's
		/// DataSet and returns the wrapper. It returns null when the file is being processed, the
		/// handle is unknown, the folder has no DataSet, or no row could be built.
		/// </summary>
		private WatchedFolderWrapper innerNewDictationEvent(			
			int iDirectoryHandle, IDictationProperty oProperties, 
			bool bRequestFireFolderContentsChangedEvent
		)
		{
            Trace.LogEnter("FolderDSManager", "DictPropController_NewDictationEvent", "{0}", iDirectoryHandle);

			if( oProperties == null ) 
			{
				return null;
			}

			// FILTER opening dictations
			if( FileListController.Instance.CurrentProcessingFileName.ToLower() == oProperties.DictationFileName.ToLower() ) 
			{
                return null;
            }
			// END opening dict. filter

			WatchedFolderWrapper wrapper = getWrapperByHandle( iDirectoryHandle );
			if ( wrapper == null ) 
			{
                return null;
            }
			
			bool isDataSetNull = true;
			try
			{
				isDataSetNull = (wrapper.FolderDataSet == null);
			}
			catch{}

			checkFolderDS(wrapper);
	
			bool refreshView = false;

			if ( wrapper.FolderDataSet == null ) 
			{
                return null;
            }
			
			if (isDataSetNull) refreshView = true;

			Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST tmpDict 
				 = FileListController.Instance.getEmptyDS();

            // The scratch DataSet is disposed when this block ends, including on the early return
            // when no row is built.
            using ( tmpDict )
			{
		        Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST.DICTATIONRow newRow = FileListController.Instance.createDictationRow( oProperties, ref tmpDict );

				if( newRow == null )
				{
					return null;
				}

				tmpDict.DICTATION.AddDICTATIONRow( newRow );
				tmpDict.AcceptChanges( );

				if( wrapper == null || wrapper.FolderDataSet == null ) 
				{
                    return null;
                }
			    
				try
				{
					// A merge exception is logged and swallowed. The contents event below is still
					// raised when the DataSet had only just been loaded.
					wrapper.FolderDataSet.MergeNewData( tmpDict );						
					refreshView = true;
				    
					if( wrapper.IsTypistTrayInputFolder )
					{
						// For typist tray input folders, the new dictation is also announced with
						// the scratch DataSet and its properties.
						fireNewTranPendingFolderDictation(tmpDict, oProperties);
						if ( refreshView && bRequestFireFolderContentsChangedEvent )
						{
							fireTranPendingFolderContentsChanged();
						}
					}
				}
				catch ( Exception e )
				{
					Trace.LogError( e );
				}    
			}

			if ( wrapper.FolderDataSet != null )
			   wrapper.FolderDataSet.AcceptChanges();
  

			if ( refreshView )
			{
				if ( bRequestFireFolderContentsChangedEvent ) 
				{
					fireFolderContentsChangedSingle( wrapper.ID, wrapper.Type );
				}
			}
			return wrapper;
		}
		#endregion

		/// <summary>
		/// Queues NewTranPendingFolderDictation through BeginInvoke with the scratch DataSet and
		/// the properties; nothing happens when there is no subscriber.
		/// </summary>
		private void fireNewTranPendingFolderDictation(Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DSFILELIST newDictTempDS, IDictationProperty dictProperties)
		{
            Trace.LogEnter("FolderDSManager", "fireNewTranPendingFolderDictation");

            if(NewTranPendingFolderDictation != null)
			{
              NewTranPendingFolderDictation.BeginInvoke(newDictTempDS, dictProperties, null, null);
			}
		}

		private void fireTranPendingFolderContentsChanged()
		{
			if(TranPendingFolderContentsChanged != null)
			{
				TranPendingFolderContentsChanged.BeginInvoke(this, EventArgs.Empty, null, null);
			}
		}

		//this function iterates through all Registered Hashtable items to get the IDs
		private void fireFolderContentsChanged( Hashtable hshWatchedFolderWrappers )
		{
			bool fireTranPendingContentsChanged = false;

			if ( FolderContentsChanged != null )
			{
				if ( hshWatchedFolderWrappers.Count == 0 ) return;

				foreach ( WatchedFolderWrapper wrapper in hshWatchedFolderWrappers.Values )
				{
					if ( wrapper != null ) 
					{
						// Once set to true it stays true; wrappers checked after that cannot turn
						// it off.
						if( !fireTranPendingContentsChanged )
						{
							fireTranPendingContentsChanged = wrapper.IsTypistTrayInputFolder;
						}

						try
						{
							FolderContentsChanged( wrapper.ID, wrapper.Type );
						}
						catch{}
					}
				}
			}

			if( fireTranPendingContentsChanged )
			{
				fireTranPendingFolderContentsChanged();
			}
		}

		/// <summary>
		/// Unlike the batch version, this lets a listener's exception propagate to the caller.
		/// </summary>
		private void fireFolderContentsChangedSingle( string sFolderID, FolderType folderType )
		{
			if ( FolderContentsChanged != null )
			{
				FolderContentsChanged( sFolderID, folderType );
			}
		}

		/// <summary>
		/// We use this to let the folder list recalculate its 
		/// number displayment. Despite its name, we use it also
		/// when a something about a watched folder changes (like adding/removing them and so on)
		/// </summary>
		private void fireFolderPropertiesChanged( string sFolderID, FolderType folderType )
		{
            Trace.LogEnter("FolderDSManager", "fireFolderPropertiesChanged", "{0}", sFolderID);
			if ( FolderPropertiesChanged != null )
			{
				FolderPropertiesChanged( sFolderID, folderType );
			}
		}

        /// <summary>
        /// The default path lets FileListController serve cached folder data.
        /// </summary>
        private void checkFolderDS(WatchedFolderWrapper wrapper)
        {
            checkFolderDS(wrapper, true);
        }
        #endregion

		#region dsFolder
		/// <summary>
		/// Clears the wrapper's data when its directory no longer exists; otherwise it loads the
		/// DataSet only if none is loaded. The second null test inside the lock keeps a thread that
		/// waited from loading the DataSet a second time.
		/// </summary>
		private void checkFolderDS(WatchedFolderWrapper wrapper, bool bUseCache)
		{
            Trace.LogEnter("FolderDSManager", "checkFolderDS");

			if( !System.IO.Directory.Exists( wrapper.Path ) )
			{
				wrapper.clearDataObjects();
				return;
			}
			else
			{
				if ( wrapper.FolderDataSet == null)
				{
					lock(wrapper.DataSetResettingLockObject)
					{
						if ( wrapper.FolderDataSet == null)
						{
							wrapper.FolderDataSet = FileListController.Instance.getFolderDS(
								wrapper.Path, wrapper.Recursive, bUseCache
							);
						}
					}
				}
			}
		}
		#endregion

		#region onUserSettingsChanged

		/// <summary>
		/// Forwards every user-settings change to setPollingConfiguration.
		/// </summary>
		private void onUserSettingsChanged( Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.UserSettingsChangedEventArgs e )
		{
            Trace.LogEnter("FolderDSManager", "onUserSettingsChanged");
			setPollingConfiguration();
		}

		/// <summary>
		/// The interval setting is multiplied by 1000, so 5 becomes 5000. The controller is touched
		/// only when the enabled flag or the interval differs from the stored values. Because the
		/// stored interval is held at 0 while polling is off, switching polling on with an
		/// unchanged setting still counts as a change. The controller's interval is written only
		/// when polling is on and the value differs.
		/// </summary>
		internal void setPollingConfiguration()
		{
            Trace.LogEnter("FolderDSManager", "setPollingConfiguration");
			bool pollingEnabled	= UserSettController.QuickAccess.List_PollingEnabled;
			int pollIntervalMS	= UserSettController.QuickAccess.List_PollingInterval * 1000;

			if ( pollingEnabled != m_bPollingEnabled 
				|| pollIntervalMS != m_iPollingInterval )
			{
				m_bPollingEnabled = pollingEnabled;
				m_dirController.PollingEnabled = m_bPollingEnabled;

				if ( !m_bPollingEnabled ) pollIntervalMS = 0;

				if( m_bPollingEnabled && pollIntervalMS != m_dirController.PollingIntervall )
				{
					m_dirController.PollingIntervall = pollIntervalMS;
				}
				m_iPollingInterval = pollIntervalMS;
			}
		}
		#endregion

        #region getWrapperByID / Handle / Path
        //DC_Filtering


        private WatchedFolderWrapper getWrapperByID(string sID)
        {
            Trace.LogEnter("FolderDSManager", "getWrapperByID", "{0}", sID);
            // Goes through isFolderWatched, so a missing ID returns null.
            if (!isFolderWatched(sID))
            {
                return null; 
            }

            return m_hshDSByID[sID] as WatchedFolderWrapper;
        }

		private WatchedFolderWrapper getWrapperByHandle( int iHandle )
		{
            Trace.LogEnter("FolderDSManager", "getWrapperByHandle", "{0}", iHandle);
            // Returns null for a handle this manager did not register.
            if (!m_hshDSByHandle.ContainsKey(iHandle))
            {
                return null;
            }
            return m_hshDSByHandle[iHandle] as WatchedFolderWrapper;
		}

		/// <summary>
		/// Normalizes to lower case with a trailing backslash, the form under which paths are
		/// stored, so that c:\Dict and C:\dict\ find the same entry.
		/// </summary>
		private WatchedFolderWrapper getWrapperByPath(string sPath)
		{
            Trace.LogEnter("FolderDSManager", "getWrapperByPath", "{0}", sPath);

			sPath = DirectoryHelper.addMissingBackslash( sPath.ToLower() );

			lock( m_hshDSByPath.SyncRoot )
			{
				if ( !m_hshDSByPath.ContainsKey( sPath ) ) 
                {
                    return null;
                }
				return m_hshDSByPath[sPath] as WatchedFolderWrapper;
			}
		}

		/// <summary>
		/// Returns all watched folders that are a direct or indirect parent
		/// </summary>
		private ArrayList getParentWrappersByPath(string sPath)
		{
            Trace.LogEnter("FolderDSManager", "getParentWrappersByPath", "{0}", sPath);

			sPath = DirectoryHelper.addMissingBackslash( sPath.ToLower() );

			ArrayList result = new ArrayList( 5 );

			lock( m_hshDSByPath.SyncRoot )
			{
				foreach( WatchedFolderWrapper folderWrapper in m_hshDSByPath.Values )
				{
					if (sPath.StartsWith(folderWrapper.Path))
					{
						result.Add( folderWrapper );
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Scans the ID table rather than the path table, because the path entry stays in place
		/// until the last ID is gone. removeWatchedFolder uses it to learn whether any other ID
		/// still uses the directory.
		/// </summary>
		private WatchedFolderWrapper getWrapperByPathFromIDHashtable(string sPath)
		{
            Trace.LogEnter("FolderDSManager", "getWrapperByPathFromIDHashtable", "{0}", sPath);

            lock (m_hshDSByID.SyncRoot)
            {
                sPath = DirectoryHelper.addMissingBackslash(sPath.ToLower());

                foreach (WatchedFolderWrapper watchWrapper in m_hshDSByID.Values)
                {
                    if (watchWrapper != null && watchWrapper.Path.ToLower() == sPath)
                    {
                        return watchWrapper;
                    }
                }
            }

			return null;
		}
		#endregion
	}
}
