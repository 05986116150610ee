using System;
using System.Data;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement
{
	/// <summary>
	/// One folder watched by FolderDSManager: the handle the directory controller returned for
	/// it, the folder's dictation list (DSFILELIST) and the DataView the grid shows, with the
	/// current filter and sort applied. Several folder IDs with the same path share one wrapper.
	/// </summary>
	internal class WatchedFolderWrapper
	{
		#region Private members
		private int			m_iDirWatchHandle	= -1;
		private string		m_sID				= "";
		private string		m_sPath				= "";
		private bool		m_bRecursive		= false;
		private FolderType	m_type				= null;
		private DSFILELIST	m_dsFolder			= null;
		private DataView	m_dvFolder			= null;

		private bool		m_bUseFilters		= false;
		private string		m_sFilterString		= "";
		private string		m_sSortString		= "";

		/// <summary>
		/// Taken by FolderDSManager while it creates or resets the data set and while it rewrites
		/// rows, so that concurrent directory events load or change the folder only once.
		/// </summary>
		private readonly object m_oDataSetResettingLock = new object();
		#endregion

		#region Constructor
		/// <summary>
		/// Wraps the folder of the given item, watched under the given directory controller handle.
		/// The path is kept lower case with a trailing backslash, the form FolderDSManager uses for
		/// its path lookups.
		/// </summary>
		internal WatchedFolderWrapper(FolderItem folderItem, int iDirWatchHandle)
		{
			Trace.LogEnter("WatchedFolderWrapper", "WatchedFolderWrapper", "{0}", iDirWatchHandle);
			m_iDirWatchHandle	= iDirWatchHandle;
			m_sID				= folderItem.ID;
			m_sPath				= DirectoryHelper.addMissingBackslash(folderItem.Path.Trim().ToLower());
			m_bRecursive		= folderItem.ShowSubfolderContents;
			m_type				= folderItem.Type;

			// A folder watched while a filter or sort is active gets it at once; later changes
			// come through setFilterAndSorting.
			FolderDSManager manager = FolderDSManager.I;
			if (manager != null)
			{
				m_bUseFilters	= manager.UseFilters;
				m_sFilterString	= manager.FileListFilterString;
				m_sSortString	= manager.FileListSortString;
			}
		}
		#endregion

		#region Properties
		internal int DirWatchHandle
		{
			get { return m_iDirWatchHandle; }
		}

		/// <summary>
		/// ID of the folder item the wrapper was created for.
		/// </summary>
		internal string ID
		{
			get { return m_sID; }
		}

		/// <summary>
		/// Lower-case folder path with a trailing backslash.
		/// </summary>
		internal string Path
		{
			get { return m_sPath; }
		}

		/// <summary>
		/// Whether the files of subfolders are listed too.
		/// </summary>
		internal bool Recursive
		{
			get { return m_bRecursive; }
		}

		internal FolderType Type
		{
			get { return m_type; }
		}

		/// <summary>
		/// The transcription pending folder feeds the typist tray.
		/// </summary>
		internal bool IsTypistTrayInputFolder
		{
			get { return m_type == FolderType.TRAN_PENDING_FOLDER; }
		}

		internal object DataSetResettingLockObject
		{
			get { return m_oDataSetResettingLock; }
		}

		/// <summary>
		/// The folder's dictation list; null until it is loaded and after clearDataObjects.
		/// Setting it builds a new DataView over its DICTATION table.
		/// </summary>
		internal DSFILELIST FolderDataSet
		{
			get { return m_dsFolder; }
			set
			{
				lock (m_oDataSetResettingLock)
				{
					m_dsFolder = value;
					m_dvFolder = value == null ? null : new DataView(value.DICTATION);
					applyFilterAndSorting();
				}
			}
		}

		/// <summary>
		/// The filtered and sorted view of FolderDataSet; null while no data set is loaded.
		/// </summary>
		internal DataView FolderDataView
		{
			get { return m_dvFolder; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Drops the data set and view. The next check of the folder loads it again.
		/// </summary>
		internal void clearDataObjects()
		{
			Trace.LogEnter("WatchedFolderWrapper", "clearDataObjects");
			lock (m_oDataSetResettingLock)
			{
				if (m_dvFolder != null)
				{
					m_dvFolder.Dispose();
				}
				m_dvFolder = null;
				if (m_dsFolder != null)
				{
					m_dsFolder.Dispose();
				}
				m_dsFolder = null;
			}
		}

		/// <summary>
		/// Sets the row filter (used only when bUseFilters is true) and the sort of the view.
		/// </summary>
		internal void setFilterAndSorting(bool bUseFilters, string sFilterString, string sSortString)
		{
			Trace.LogEnter("WatchedFolderWrapper", "setFilterAndSorting", "{0}, {1}, {2}", bUseFilters, sFilterString, sSortString);
			lock (m_oDataSetResettingLock)
			{
				m_bUseFilters	= bUseFilters;
				m_sFilterString	= sFilterString;
				m_sSortString	= sSortString;
				applyFilterAndSorting();
			}
		}

		private void applyFilterAndSorting()
		{
			if (m_dvFolder == null)
			{
				return;
			}
			try
			{
				m_dvFolder.RowFilter	= (m_bUseFilters && m_sFilterString != null) ? m_sFilterString : "";
			}
			catch (Exception ex)
			{
				// A filter naming a column the list does not have leaves the view unfiltered.
				Trace.LogError("Invalid file list filter '" + m_sFilterString + "': " + ex.Message);
				m_dvFolder.RowFilter	= "";
			}
			try
			{
				m_dvFolder.Sort			= m_sSortString == null ? "" : m_sSortString;
			}
			catch (Exception ex)
			{
				Trace.LogError("Invalid file list sort '" + m_sSortString + "': " + ex.Message);
				m_dvFolder.Sort			= "";
			}
		}
		#endregion
	}
}
