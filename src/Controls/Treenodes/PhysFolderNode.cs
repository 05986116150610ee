using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.DirNameCaching;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.DataCaching.WorklistDS;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using FolderIconsEnum = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.FolderIcons.FolderIconsEnum;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
	internal class PhysFolderNode : FolderNodeBase
	{
		#region MEMBER VARIABLES

		protected string m_sFolderPath;
		protected string m_sFolderName;

		// Display name of a folder if a new folder should be created
		protected readonly string NEW_SUBFOLDER_NAME_TEMPLATE = ResManUICommon.GetString(ResIdsUICommon.NEW_FOLDER_DISPLAY_NAME);

		// Set to TRUE to make the user be able to create new subfolders
		internal bool CanCreateSubfolders = true;

		// Set to FALSE to ensure folder path can't be modified by user
		internal bool FolderPathModifiableByUser = true;

		// Set while a folder refresh is running to prevent reentrant refreshes
		private bool m_bRefreshInfoRunning = false;

		#endregion

		#region CONSTRUCTORS / INITIALIZATION

		protected PhysFolderNode(string sKey) : base(sKey)
		{
			Trace.LogEnter("PhysFolderNode", "PhysFolderNode", "{0}", sKey);

		}

		public PhysFolderNode(string sKey, string sPath, FolderType folderType) : base(sKey, folderType)
		{
			Trace.LogEnter("PhysFolderNode", "PhysFolderNode", "{0}, {1}", sKey, sPath);

			m_bShowSubfolderContentsInFileList = false;
			m_bRenamable = true;

			FolderPath = sPath;
			setNodeText(FolderName);

			// Only the folders given below are to create subfolders!
			if (!(folderType == FolderType.TEMP_FOLDER
				||folderType == FolderType.AUTH_SUSPENDED_FOLDER
				||folderType == FolderType.AUTH_FINISH_FOLDER
				||folderType == FolderType.TRAN_PENDING_FOLDER
				||folderType == FolderType.TRAN_SUSPENDED_FOLDER
				||folderType == FolderType.GENERIC_FOLDER
				||folderType == FolderType.PUREPHYS_FOLDER)) 
				{CanCreateSubfolders = false;}
		}

		#endregion

		#region PROPERTIES

		/// <summary>Returns folder path</summary>
		internal virtual string FolderPath
		{
			get {return m_sFolderPath;}

			set
			{
				if (value == null)
				{
					// A null path is stored as an empty string, which leaves the name empty and
					// the path treated as inaccessible.
					value = "";
				}

				value = value.Trim();

				m_sFolderPath = value;
				m_sFolderName = "";

				if (m_sFolderPath != "")
				{
					// A trailing backslash is added so child names can be joined to it directly,
					// and so DirectoryInfo.Name gives the last folder.
					m_sFolderPath = DirectoryHelper.addMissingBackslash(m_sFolderPath.Trim());

					//Extract the name of folder from the entire path						
					m_sFolderName = new DirectoryInfo(m_sFolderPath).Name;
				}

				// Images and text depend on the path, so both are recomputed whenever it changes.
				determineImages();
				setNodeText(FolderName);
			}
		}
		
        /// <summary>Returns folder name based on the folder's path</summary>
        internal string FolderName
        {
            get
            {
                return m_sFolderName;
            }
        }

    	/// <summary>Determines if folder contents are available, i.e. whether the folder path is accessible</summary>
		internal override bool FolderContentsAvailable { get {return PathAccessible;}}

		/// <summary>Determines if the folder path can be accessed</summary>
		internal bool PathAccessible
		{
			get
			{
				// An empty path is reported inaccessible without touching the file system; errors
				// during the check also count as inaccessible.
				if (FolderPath == null || FolderPath == "")
				{
					return false;
				}

				try
				{
					return DirectoryHelper.isPathAccessible(FolderPath);
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>Returns folder content dictation data</summary>
		internal override DataView DictationList
		{
			get
			{
				DataView dv = null;

				// 1. Get null or preset dictation list
				if (FolderContentsAvailable)
				{
					dv = FolderDSManager.I.getWatchedFolderDV(Key);
				}

				// 2. Return dictation list if everything was fine or create an empty one if necessary
				if (dv == null)
				{					
					// Return empty DV!
					dv = new DataView(FileListController.Instance.getEmptyDS().DICTATION);
				}

				return dv;
			}
		}
		#endregion

		#region METHODS

		/// <summary>Refreshes related information</summary>
		internal override bool refreshInfo()
		{
			Trace.LogEnter("PhysFolderNode", "refreshInfo");

        // Tree nodes must be changed on the UI thread; calls from other threads are marshalled and
        // wait for the result.
        if ( Control != null && Control.InvokeRequired )
        {
          return (bool) Control.Invoke( new DelEmptyBool( this.refreshInfo ) );
        }
	  
			// The text is reset only when a refresh is already running; in that case the method
			// returns straight after, so the running refresh is not entered again.
			base.refreshInfo(m_bRefreshInfoRunning);

			if(m_bRefreshInfoRunning)
			{
				return true;
			}


			try
			{
				m_bRefreshInfoRunning = true;
				// Repaint stays off while child nodes are removed and rebuilt, and the finally
				// block always switches it back on, even on the early return for an inaccessible
				// path.
				FolderTreeController.toggleTreeRepaint(false);

				// 1. Image
				bool bAccessible = PathAccessible;
				determineImages();
				Image = getFolderImage(bAccessible);

				// Without subfolders shown, or with an inaccessible path, the node has no expand
				// indicator.
				Override.ShowExpansionIndicator = ShowExpansionIndicator.Never;

				// 2. Display remove
				String sSelPath = "";
				// Always removes the first child until none are left, which avoids index shifts.
				// The path of a selected pure physical child is remembered so it can be selected
				// again after rebuilding.
				while (Nodes.Count > 0)
				{
					try
					{
						if (sSelPath == "" && Nodes[0].Selected &&
							(Nodes[0] is PurePhysFolderNode))
						{
							sSelPath = ((PurePhysFolderNode)Nodes[0]).FolderPath;
						}

						Nodes[0].Remove();
					}
					catch {}
				}

				// 3. Color of hints
				if (!bAccessible)
				{
					ForeColor = SystemColors.GrayText;
					return true;
				}

				// 4. Folders
				if (ShowSubfoldersInTree)
				{
  				    Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;

					// Stays empty when the directory does not exist or cannot be listed, so no
					// children are added.
					string[] arrSubDirs = new string[0];
					if(DirectoryHelper.directoryExists(FolderPath))
					{
						//Try to get the list of subfolders from the cache
						try
						{
							arrSubDirs = DirNameCacheManager.I.getDirectories(FolderPath);
						}
						catch
						{
							//Can throw if we don't have access to directory.  In such cases just do not display any.
						}

						//Check for DPM voice prompt directories and exclude them if applicable
						if(arrSubDirs != null
							&& arrSubDirs.Length > 0
							&& DictContWrapper.IsDPMPath(FolderPath))
						{
							try
							{
								arrSubDirs = DictContWrapper.ExcludeDpmVoicePromptDirectories(arrSubDirs);
							}
							catch
							{
								//Can throw in exotic cases.  In such cases just proceed without processing the directory list.
							}
						}
    				}
					// Declared outside the loop, so a failed listing keeps the previous
					// subfolder's result and may give its expand indicator to the wrong node.
					string[] arrSubDirs2 = new string[0];

					foreach (string folder in arrSubDirs)
					{
						PurePhysFolderNode subNode = new PurePhysFolderNode();
						subNode.FolderPath = folder;

						//check for susbfolders
						try
						{
							arrSubDirs2 = DirNameCacheManager.I.getDirectories(folder);
						}
						catch
						{
							//Can throw if we don't have access to directory.  In such cases just do not display any.
						}

						// A null result is treated like having subfolders, so the indicator is
						// shown and the check is left until the node is displayed.
						if(arrSubDirs2 == null
							|| (arrSubDirs2 != null
							   &&arrSubDirs2.Length > 0)) //If there are any subfolders, show the expand icon
						{
							subNode.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnDisplay;
						}

						Nodes.Add(subNode);

						// Select subnode again if it was selected previously
						if (sSelPath != "" && DirectoryHelper.dirCompareByPath(folder, sSelPath))
						{
							subNode.Selected = true;
						}
					}
				}

				ForeColor = SystemColors.ControlText;			
			}
			finally
			{
				FolderTreeController.toggleTreeRepaint(true);
				// The text is refreshed after repaint is switched back on so the item count
				// matches the rebuilt state.
				refreshText();
				m_bRefreshInfoRunning = false;
			}

			return true;
		}

		/// <summary>Initiates a data refresh for this folder</summary>
		internal override void reload()
		{
			Trace.LogEnter("PhysFolderNode", "reload");

			base.reload();

			// Folders already watched reload their data in place. Otherwise a watch entry is added
			// and the node is rebuilt, because no data was loaded before.
			if (FolderDSManager.I.isFolderWatched(Key))
			{
				FolderDSManager.I.reloadWatchedFolder(FolderPath);
			}
			else //Folder data is not loaded yet
			{
				FolderItem folderItem = new FolderItem(Key, FolderType, FolderPath, 
					FolderName, true, ShowSubfolderContentsInFileList, true);
				
				// Add folder to watched folders list
				FolderDSManager.I.addWatchedFolder(folderItem);

				refreshInfo();
			}
		}

		/// <summary>Deletes this folder including its contents, either to the recycle bin or permanently</summary>
		internal virtual void deleteFolder()
		{
			Trace.LogEnter("PhysFolderNode", "deleteFolder");

			if (!Deletable)
			{
				return;
			}

			try
			{
				// first remove folder from watch list to free the windows handle
				FolderDSManager.I.removeWatchedFolder(Key);

				if (UserSettController.QuickAccess.WL_DeleteToRecycleBin)
				{
					// Delete folder content to recycle bin
					DictContWrapper.DictFileMan.MoveFolderContentToRecycleBin(FolderPath);
				}
				else
				{
					// Delete folder content recursivley
					DirectoryHelper.deleteAllFromDirectoryRecursive(FolderPath);
				}	
			}
			catch (Exception e)
			{
				Trace.LogError(e);
				ErrorHelper.ShowErrorMessage(e);
			}
		
			// delete folder
			DirectoryHelper.deleteDirectory(FolderPath);
		}

		/// <summary>Tries to create a subfolder</summary>
		/// <returns>The folder path if successful</returns>
		internal virtual string createSubFolder()
		{
			Trace.LogEnter("PhysFolderNode", "createSubFolder");

			if (!FolderContentsAvailable)
			{
				return null;
			}

			String sNewFolderPath;
			int iCounter = 0;

			// Create new subfolder
			do
			{
				// Candidates are tried as the template name, then the name with 1, 2 and so on,
				// until a free name is found. The folder path already ends with a backslash.
				sNewFolderPath = FolderPath + (iCounter > 0 ? NEW_SUBFOLDER_NAME_TEMPLATE + iCounter.ToString() : NEW_SUBFOLDER_NAME_TEMPLATE);
				iCounter++;
			}
			while (Directory.Exists(sNewFolderPath));
			Directory.CreateDirectory(sNewFolderPath);

			// Return created path
			return sNewFolderPath;
		}

		/// <summary>Returns the image matching the accessibility of the folder</summary>
		protected virtual Image getFolderImage(bool bAccessible)
		{
			Trace.LogEnter("PhysFolderNode", "getFolderImage", "{0}", bAccessible);

			if (!bAccessible)
			{
				return m_imgUnAvailable;
			}

			return m_imgAvailable;
		}

		/// <summary>Determines the images used within the node tree context</summary>
		protected override void determineImages()
		{
			Trace.LogEnter("PhysFolderNode", "determineImages");

			// Also entered from the base constructor before a folder type is set; nothing is
			// chosen then.
			if (FolderType == null)
				return;

			// 0. Check for accessibility and whether network presence is given
			bool bNetworkPresence = false;

			try
			{
				if (FolderContentsAvailable)
				{
					// Folder accessible
					VolumeInfo volInfo = null;
					try
					{
						volInfo = new VolumeInfo(FolderPath);
					}
					catch (Exception e)
					{
						Trace.LogError(e.Message + " " + FolderPath);
					}
					if (volInfo != null)
					{
						bNetworkPresence = (volInfo.VolumeType == VolumeTypes.Net);
					}
				}
				else
				{
					// Folder not accessible - but is it folder on network?
					try
					{
						if (FolderPath != null)
						{
							// A UNC path counts as a network folder even when it cannot be
							// reached, so the network no access icon can be shown.
							if(FolderPath.StartsWith(@"\\"))
							{
								bNetworkPresence = true;
							}
							else
							{
								VolumeInfo volInfo = null;
								if(FolderPath != "")
								{
									try
									{
										volInfo = new VolumeInfo(FolderPath);
									}
									catch (Exception e)
									{
										Trace.LogError(e.Message + " " + FolderPath);
									}
								}
								if (volInfo != null)
								{
									bNetworkPresence = (volInfo.VolumeType == VolumeTypes.Net);
								}
							}
						}
					}
					catch (Exception) {}
				}// of else
			}// of try
			catch (Exception exc)
			{
				Trace.LogError(exc);
			}

			// 1. Check for Suspended Folder
			if (FolderType == FolderType.AUTH_SUSPENDED_FOLDER)
			{
				if (bNetworkPresence)
				{
					m_imgAvailable		= getNodeIconImage(FolderIconsEnum.dictation_susp_network_access);
					m_imgUnAvailable	= getNodeIconImage(FolderIconsEnum.dictation_susp_network_noaccess);
				}
				else
				{
					m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.dictation_susp);
				}

				return;
			}

			// 2. Check for ToDo Folder
			if (FolderType == FolderType.TRAN_PENDING_FOLDER)
			{
				if (FolderTreeController.IsToDoFolderVisible)
				{
					if (bNetworkPresence)
						{
							m_imgAvailable = getNodeIconImage(FolderIconsEnum.pending_network_access_indented);
							m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.pending_network_noaccess_indented);
						}
					else
						{
							m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.pending_indented);
						}
				}
				else
				{
					if (bNetworkPresence)
					{
						m_imgAvailable = getNodeIconImage(FolderIconsEnum.pending_network_access);
						m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.pending_network_noaccess);
					}
					else
					{
						m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.pending);
					}
				}

				return;
			}

			// 4. Check for Transcribe Suspended Folder
			if (FolderType == FolderType.TRAN_SUSPENDED_FOLDER)
			{
				if (FolderTreeController.IsToDoFolderVisible)
				{
					if (bNetworkPresence)
					{
						m_imgAvailable = getNodeIconImage(FolderIconsEnum.tran_susp_network_access_indented);
						m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.tran_susp_network_noaccess_indented);
					}
					else
					{
						m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.tran_susp_indented);
					}
				}
				else
				{
					if (bNetworkPresence)
					{
						m_imgAvailable = getNodeIconImage(FolderIconsEnum.tran_susp_network_access);
						m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.tran_susp_network_noaccess);
					}
					else
					{
						m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.tran_susp);
					}
				}

				return;
			}

			// 5. Check for Finish folder
			if (FolderType == FolderType.AUTH_FINISH_FOLDER)
			{
				if (bNetworkPresence)
				{
					m_imgAvailable = getNodeIconImage(FolderIconsEnum.finish_network_access);
					m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.finish_network_noaccess);
				}
				else
				{
					m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.finish);
				}

				return;
			}
			
			// Check for local
			if (FolderType == FolderType.LOCAL_WORK_FOLDER)
			{
				m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.local);

				return;
			}

			// Check for DPM
			if (FolderType == FolderType.DPM_FOLDER)
			{
				// When no device is connected, its device type is not read, so the DPM3 icon is
				// used.
				if (!DPMController.I.IsConnected || 
					DPMController.I.DPM.DpmDeviceType == enDpmDeviceType.ePCDTS4 ||
					DPMController.I.DPM.DpmDeviceType == enDpmDeviceType.ePCDTS3)
					
				{
					m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.DPM3);
				}
				else if (DPMController.I.DPM.DpmDeviceType == enDpmDeviceType.ePCDTS||
					DPMController.I.DPM.DpmDeviceType == enDpmDeviceType.eZentevikPCDTSLFH0388||
					DPMController.I.DPM.DpmDeviceType == enDpmDeviceType.eZentevikPCDTSLFH2308)
				{
					m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.DTS);
				}
				else
				{
					m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.DPM);
				}

				return;
			}
			
			// 9. Check for Inbox folder
			if (FolderType == FolderType.INBOX_FOLDER)
			{
				if (FolderTreeController.IsToDoFolderVisible)
				{
					m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.inbox_indented);
				}
				else
				{
					m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.inbox);
				}

				return;
			}

			// 10. Check for Outbox folder
			if (FolderType == FolderType.OUTBOX_FOLDER)
			{
				m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.outbox);

				return;
			}

			// Check for TempVirtual folder
			if (FolderType == FolderType.TEMP_FOLDER)
			{
				m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.temp);

				return;
			}
			// Check for Backup Folder
			if (FolderType == FolderType.BACKUP_FOLDER)
			{
				if (bNetworkPresence)
				{
					m_imgAvailable = getNodeIconImage(FolderIconsEnum.backup_network_access);
					m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.backup_network_noaccess);
				}
				else
				{
					m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.backup);
				}

				return;
			}

			// Check for Archives
			if (FolderType == FolderType.TRAN_ARCHIVE_FOLDER ||
				FolderType == FolderType.AUTH_ARCHIVE_FOLDER || 
                FolderType == FolderType.TRANSCRIBE_FINISHED_FOLDER )
			{
				if (bNetworkPresence)
				{
					m_imgAvailable = getNodeIconImage(FolderIconsEnum.archive_network_access);
					m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.archive_network_noaccess);
				}
				else
				{
					m_imgAvailable = m_imgUnAvailable = getNodeIconImage(FolderIconsEnum.archive);
				}
			}
		}

    protected override void copyOwnMembers(ref object clone)
    {
      Trace.LogEnter("PhysFolderNode", "copyOwnMembers");

      // Call base class implementation!
      base.copyOwnMembers(ref clone);

      // Type conversion
      PhysFolderNode clonedNode = (PhysFolderNode) clone;

      // Perform node-specific copy operations here
      clonedNode.FolderPath               = FolderPath;
      clonedNode.FolderPathModifiableByUser = FolderPathModifiableByUser;
    }

		#endregion
	}
}
