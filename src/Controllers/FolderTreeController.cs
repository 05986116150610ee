/*
 * Keeps the worklist's folder trees in step with the user's folder settings and the folder data
 * source. attach wires two trees to selection, focus, settings-changed and folder-manager events:
 * a general tree, and a device tree that takes the DPM root. detach saves the selected folder and
 * expansion state, then unwires those events and clears both trees. Root nodes are built from
 * settings items by createFolderNode and placed by addRootNode, and onUserSettingsChanged later
 * adds, updates or deletes roots to match the settings. Property dialogs edit a node through
 * getFolderNodePropColl and changeFolderProperties, which write back to the settings with the
 * settings handler detached. All state lives in three static tree fields, so attach must run
 * before most other members.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;


using Zentevik.GALNENIA.SpeechExec.PropertyControls;
using Zentevik.GALNENIA.SpeechExec.PropertyControls.Classes;


using Zentevik.GALNENIA.SpeechExec.Shared;

using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.Classes;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.FolderList;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.Help;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
// CLASS DEFINITION FolderTreeController
	internal sealed class FolderTreeController
	{
		#region Construction

		/// <summary>
		/// Private, so the class is used only through its static members and is never instantiated
		/// from outside.
		/// </summary>
		private FolderTreeController()
		{
			Trace.LogEnter( "FolderTreeController", "FolderTreeController" );
		}

		#endregion

		#region Properties

// BEGIN PROPERTY FolderTreeController::IsToDoFolderVisible
		internal static bool IsToDoFolderVisible
		{
			get 
			{
				// Only the first VIRTUAL_FOLDER root is checked; a null or empty result counts as
				// not visible.
				FolderNodeBase[] nodes = TREE.GetRootNodesByFolderType( FolderType.VIRTUAL_FOLDER );
				return ( nodes != null && nodes.Length > 0 && nodes[0].Visible );
			}
		}
// END PROPERTY FolderTreeController::IsToDoFolderVisible


// BEGIN PROPERTY FolderTreeController::IsMailFolderSelected
		internal static bool IsMailFolderSelected
		{
			get 
			{
				// Reads the last tree that raised BeforeSelect, so a node selected in the device
				// tree counts as well.
				return ( m_lastSelectedTree.SelectedFolderNode as MailFolderNode ) != null;
			}
		}
// END PROPERTY FolderTreeController::IsMailFolderSelected


// BEGIN PROPERTY FolderTreeController::IsSelectedNodeOnDPM
		internal static bool IsSelectedNodeOnDPM
		{
			get
			{
				if ( ! ( m_lastSelectedTree.SelectedFolderNode is PhysFolderNode ) ) return false;
				// An empty drive letter means no device drive is known, so no selected folder can
				// be on it.
				if ( DPMController.I.DriveLetter == "" ) return false;

				// Both sides are lowercased, so the prefix match ignores case; it is a plain
				// string prefix test, not a path comparison.
				return ( ( PhysFolderNode )m_lastSelectedTree.SelectedFolderNode ).FolderPath.ToLower().StartsWith( DPMController.I.DriveLetter.ToLower() );
			}
		}
// END PROPERTY FolderTreeController::IsSelectedNodeOnDPM

		
// BEGIN PROPERTY FolderTreeController::IsFolderTreeVisible
		internal static bool IsFolderTreeVisible
		{
			get 
			{
				// Reports only the general tree's visibility; the device tree is not considered.
				return TREE.Visible;
			}
		}
// END PROPERTY FolderTreeController::IsFolderTreeVisible

		#endregion

		#region Methods

		#region Init/Deinit

// BEGIN METHOD FolderTreeController::attach
		internal static void attach( WorklistTree generalTree, WorklistTree deviceTree )
		{
			Trace.LogEnter( "FolderTreeController", "attach" );

			// Unwires any previous pair of trees first, so calling attach twice does not double
			// the event handlers or leave handlers on old trees.
			detach();

			// Both fields must be set before the handlers and resetTreeAppearances below, which
			// use them.
			TREE = generalTree;
			m_deviceTree = deviceTree;

			// The comparer drives the ascending sort that resetTreeAppearance switches on and that
			// RefreshSort reapplies after loading.
			TREE.Override.SortComparer = new TreeNodeComparer();
			
			// Both trees share one handler; the sender tells SetLastSelectedTree which tree is
			// selecting.
			TREE.BeforeSelect += new BeforeNodeSelectEventHandler(TREE_BeforeSelect);
			m_deviceTree.BeforeSelect += new BeforeNodeSelectEventHandler(TREE_BeforeSelect);
			
			// The focus handler clears the active node of the other tree; see TREE_GotFocus.
			TREE.GotFocus  += new EventHandler(TREE_GotFocus);
			m_deviceTree.GotFocus += new EventHandler(TREE_GotFocus);
			
			// Clears any existing nodes in both trees; folders are added later by loadUserFolders.
			resetTreeAppearances();

			enableSettChangedHandler();

			WorklistMainClass.I.NormalMainForm.enableFolderTreeEvents();

			// Only the tree's visibility is restored here; the width is restored separately by
			// loadStoredTreeWidthSettings, which needs the tree already visible.
			loadStoredTreeUISettings();

			FolderDSManager.I.DeletedDirectory += new DeletedDirectoryDelegate(onDeletedDirectory);
			FolderDSManager.I.FolderContentsChanged += new FolderContentsChangedEventHandler(onFolderContentsChanged);
		}
// END METHOD FolderTreeController::attach



// BEGIN METHOD FolderTreeController::loadStoredTreeUISettings
		private static void loadStoredTreeUISettings()
		{
			// Stored items are keyed by the numeric user role and the item name "FT", so each role
			// keeps its own tree state.
			UIItemInfo folderTreeInfo = LocalPreferencesManager.I.loadUIItemInfo( RoleInfo.UserRoleAsInt, "FT" );
			// With nothing stored, the tree keeps its current visibility.
			if ( folderTreeInfo != null )
			{
				WorklistMainClass.I.NormalMainForm.setShowFolderTree( folderTreeInfo.Visible );
			}
		}
// END METHOD FolderTreeController::loadStoredTreeUISettings



// BEGIN METHOD FolderTreeController::loadStoredTreeWidthSettings
		internal static void loadStoredTreeWidthSettings()
		{
			UIItemInfoWithWidth folderTreeInfoWithWidth = LocalPreferencesManager.I.loadUIItemInfoWithWidth( RoleInfo.UserRoleAsInt, "FT" );
			// The width is applied only while the tree is shown; a hidden tree keeps its width
			// until this is called again.
			if ( folderTreeInfoWithWidth != null && TREE.Visible )
			{
				WorklistMainClass.I.NormalMainForm.setFolderTreeWidth( folderTreeInfoWithWidth.Width );
			}
		}
// END METHOD FolderTreeController::loadStoredTreeWidthSettings



// BEGIN METHOD FolderTreeController::storeTreeWidthSettings
		internal static void storeTreeWidthSettings()
		{
			// Stores under the same role and "FT" key that loadStoredTreeWidthSettings reads.
			LocalPreferencesManager.I.storeUIItemInfoWithWidth( RoleInfo.UserRoleAsInt, "FT", WorklistMainClass.I.NormalMainForm.getFolderTreeWidth() );
		}
// END METHOD FolderTreeController::storeTreeWidthSettings


// BEGIN METHOD FolderTreeController::onDeletedDirectory
		private static void onDeletedDirectory( int iDirectoryHandle, string sDirectoryName )
		{
			Trace.LogEnter( "FolderTreeController", "onDeletedDirectory", "{0}, {1}", iDirectoryHandle, sDirectoryName );

			// Any selection that is not a PhysFolderNode is ignored.
			PhysFolderNode selectedNode = SelectedFolderNode as PhysFolderNode;

			if ( selectedNode != null )
			{
				string selectedFolderPath = selectedNode.FolderPath.ToLower(); 

				// Matches in both directions, so the deleted directory may be the selected folder,
				// one of its parents or one of its subfolders; only the selected path is
				// lowercased before the substring search.
				if ( selectedFolderPath.IndexOf( sDirectoryName ) > -1 || sDirectoryName.IndexOf( selectedFolderPath ) > -1 )
				{
					selectedNode.refreshInfo();
				}
			}
		}
// END METHOD FolderTreeController::onDeletedDirectory


// BEGIN METHOD FolderTreeController::onFolderContentsChanged
		private static void onFolderContentsChanged( string sFolderID, FolderType folderType )
		{
			// Pure physical folders are skipped; for the others the folder ID is looked up as a
			// node key in either tree, and the node's item-count text is refreshed.
			if ( folderType != FolderType.PUREPHYS_FOLDER )
			{
				FolderNodeBase node = getNode( sFolderID );
				if ( node != null ) node.refreshText();
			}
		}
// END METHOD FolderTreeController::onFolderContentsChanged



// BEGIN METHOD FolderTreeController::onTranPendingFolderContentsChanged
		private static void onTranPendingFolderContentsChanged( object sender, System.EventArgs e )
		{
			// Delegates to the typist tray text refresh.
			refreshTypistTrayNodeText();
		}
// END METHOD FolderTreeController::onTranPendingFolderContentsChanged



// BEGIN METHOD FolderTreeController::refreshTypistTrayNodeText
		private static void refreshTypistTrayNodeText()
		{
			// this function expects that there is one node for Typist Tray
			FolderNodeBase[] nodes = TREE.GetRootNodesByFolderType( FolderType.VIRTUAL_FOLDER, true );

			// The first matching root is taken as the typist tray node; an empty result leaves
			// everything unchanged.
			if ( nodes.Length > 0 ) nodes[0].refreshText();
		}
// END METHOD FolderTreeController::refreshTypistTrayNodeText



// BEGIN METHOD FolderTreeController::detach
		internal static void detach() 
		{
			Trace.LogEnter( "FolderTreeController", "detach" );

			// The form may be gone during shutdown, so its folder tree events are unwired only
			// when it exists.
			if ( WorklistMainClass.I.NormalMainForm != null ) WorklistMainClass.I.NormalMainForm.disableFolderTreeEvents();

			// Unwired early so that no settings change can rebuild nodes while the trees are being
			// cleared.
			disableSettChangedHandler();

			if ( FolderDSManager.I != null )
			{
				// Removing a new delegate instance works because delegates compare equal by target
				// and method; removing a handler that is not attached does nothing.
				FolderDSManager.I.DeletedDirectory -= new DeletedDirectoryDelegate(onDeletedDirectory);
				FolderDSManager.I.FolderContentsChanged -= new FolderContentsChangedEventHandler(onFolderContentsChanged);
			}

			if ( TREE != null ) 
			{
				// Selection and expansion are saved before the nodes are cleared, because both
				// read the current nodes.
				saveSelectedFolder();
				saveFoldersExpandedState();
				// Exceptions while unwiring are swallowed so that detach always reaches the node
				// clearing.
				try { TREE.BeforeSelect -= new BeforeNodeSelectEventHandler(TREE_BeforeSelect); }		catch(Exception) {}
				try { TREE.GotFocus -= new EventHandler(TREE_GotFocus); }								catch(Exception) {}
				// The clear runs under the collection's SyncRoot lock, the same lock
				// resetTreeAppearance takes.
				lock( TREE.Nodes.SyncRoot ) TREE.Nodes.Clear();
			}
			// Only the general tree field is reset here; the device tree field keeps its reference
			// after its nodes are cleared, and attach assigns it again.
			TREE = null;

			if ( m_deviceTree != null )
			{
				try { m_deviceTree.BeforeSelect -= new BeforeNodeSelectEventHandler(TREE_BeforeSelect); }	catch(Exception) {}
				try { m_deviceTree.GotFocus -= new EventHandler(TREE_GotFocus); }							catch(Exception) {}
				lock( m_deviceTree.Nodes.SyncRoot ) m_deviceTree.Nodes.Clear();
			}
		}
// END METHOD FolderTreeController::detach



// BEGIN METHOD FolderTreeController::saveFoldersExpandedState
		internal static void saveFoldersExpandedState()
		{
			WorklistAppType workListAppType = WorklistMainClass.AppType;
			int userRole = RoleInfo.UserRoleAsInt;

			// Old entries for this role and application type are cleared first, so nodes that are
			// no longer visible leave no stale state behind.
			LocalPreferencesManager.I.clearFolderExpandedStateInfo( userRole, workListAppType );

			// Only visible top-level nodes of the general tree are stored, keyed by node key;
			// subfolders and the device tree are not stored.
			Infragistics.Win.UltraWinTree.UltraTreeNode[] visTopNodes = TreeHelper.getVisibleTopNodes( TREE );
			foreach ( Infragistics.Win.UltraWinTree.UltraTreeNode curNode in visTopNodes )
			{
				LocalPreferencesManager.I.storeFolderExpandedStateInfo( userRole, workListAppType, curNode.Key, curNode.Expanded );
			}
		}
// END METHOD FolderTreeController::saveFoldersExpandedState



// BEGIN METHOD FolderTreeController::loadFoldersExpandedState
		internal static void loadFoldersExpandedState()
		{
			// Set to true as soon as any stored state has been applied; while it stays false, the
			// defaults below are used.
			bool bNoInfoFound = false;

			Infragistics.Win.UltraWinTree.UltraTreeNode[] visTopNodes = TreeHelper.getVisibleTopNodes( TREE );
			WorklistAppType workListAppType = WorklistMainClass.AppType;
			int userRole = RoleInfo.UserRoleAsInt;
			foreach ( Infragistics.Win.UltraWinTree.UltraTreeNode curNode in visTopNodes )
			{
				// A node without a stored entry keeps its current expansion.
				FolderExpandedStateInfo fesi = LocalPreferencesManager.I.loadFolderExpandedStateInfo( userRole, workListAppType, curNode.Key );
				if ( fesi != null )
				{
					curNode.Expanded = fesi.IsExpanded;
					bNoInfoFound = true;
				}
			}

			if ( ! bNoInfoFound )
			{
				// This is the default when nothing is stored: authors get their AUTH_FINISH_FOLDER
				// roots expanded, other roles their TRAN_PENDING_FOLDER roots, and hidden roots
				// are left alone.
				FolderNodeBase[] autFinishRootNodes = TREE.GetRootNodesByFolderType( RoleInfo.IsAuthor ? FolderType.AUTH_FINISH_FOLDER : FolderType.TRAN_PENDING_FOLDER );
										
				if ( autFinishRootNodes != null && autFinishRootNodes.Length > 0 )
				{
					foreach ( Infragistics.Win.UltraWinTree.UltraTreeNode curNode in autFinishRootNodes )
					{
						if ( curNode.Visible )
						{
							curNode.Expanded = true;
						}
					}
				}
			}
		}
// END METHOD FolderTreeController::loadFoldersExpandedState



// BEGIN METHOD FolderTreeController::saveSelectedFolder
		internal static void saveSelectedFolder()
		{
			Trace.LogEnter( "FolderTreeController", "saveSelectedFolder" );

			// Uses the last tree that raised BeforeSelect, so a selection in the device tree is
			// saved as well.
			FolderNodeBase selectedFolderNode = m_lastSelectedTree.SelectedFolderNode;
			// Only root-level selections are stored; a selected subfolder leaves the previously
			// stored choice in place.
			if ( selectedFolderNode != null && selectedFolderNode.IsRootLevelNode )
			{
				string path = "";
				// Only physical folders store a path; for other types the path stays empty and the
				// folder type alone identifies the choice.
				if ( selectedFolderNode as PhysFolderNode  != null ) path = ( ( PhysFolderNode )selectedFolderNode ).FolderPath;
				LocalPreferencesManager.I.storeSelectedFolderInfo( RoleInfo.UserRoleAsInt, selectedFolderNode.FolderType, path );
			}
		}
// END METHOD FolderTreeController::saveSelectedFolder



// BEGIN METHOD FolderTreeController::loadPreSelectedFolder
		internal static void loadPreSelectedFolder()
		{
			Trace.LogEnter( "FolderTreeController", "loadPreSelectedFolder" );

			// sfi keeps the raw stored value so that later steps can tell a stored choice from a
			// default.
			SelectedFolderInfo sfi = LocalPreferencesManager.I.loadSelectedFolderInfo( RoleInfo.UserRoleAsInt );
			SelectedFolderInfo preSelFolderInfo = sfi;
			if ( sfi == null )
			{
				// With no stored choice, authors default to AUTH_FINISH_FOLDER and other roles to
				// TRAN_PENDING_FOLDER, and the device tree is not tried.
				preSelFolderInfo = new SelectedFolderInfo( RoleInfo.IsAuthor ? FolderType.AUTH_FINISH_FOLDER : FolderType.TRAN_PENDING_FOLDER, "" );
			}
			else
			{
				// A stored choice is first looked for in the device tree; if a root of that type
				// exists and selecting it does not throw, the method ends there.
				FolderNodeBase[] selectedNodes = m_deviceTree.GetRootNodesByFolderType( preSelFolderInfo.StoredFolderType, true );
				if ( selectedNodes.Length > 0 )
				{
					bool bSelected = false;
					try { selectedNodes[0].Selected = true; bSelected = true; } catch ( Exception ) {}
					if ( bSelected ) return;
				}
			}

			FolderNodeBase[] rootNodes = TREE.GetRootNodesByFolderType( preSelFolderInfo.StoredFolderType, true );

			// If the general tree has no root of the wanted type, the choice falls back to
			// AUTH_FINISH_FOLDER for authors or VIRTUAL_FOLDER for other roles.
			if ( ( sfi != null && rootNodes == null ) || rootNodes.Length == 0 )
			{
				preSelFolderInfo = new SelectedFolderInfo( RoleInfo.IsAuthor ? FolderType.AUTH_FINISH_FOLDER : FolderType.VIRTUAL_FOLDER, "" );
				rootNodes = TREE.GetRootNodesByFolderType( preSelFolderInfo.StoredFolderType, true );
			}

			FolderNodeBase nodeToBeSelected = null;

			// Several roots of one type are possible. Take three roots with paths A, B and C,
			// where A is hidden: a stored path B selects B, and a stored path D also selects B, as
			// the first visible physical root.
			if ( rootNodes.Length == 1 )
			{
				nodeToBeSelected = rootNodes[0];
			}
			else
			{
				for ( int i = 0; i < rootNodes.Length; i++ )
				{
					PhysFolderNode pfn = rootNodes[i] as PhysFolderNode;

					if ( pfn != null && pfn.Visible )
					{
						if ( pfn.FolderPath == preSelFolderInfo.StoredFolderPath )
						{
							nodeToBeSelected = pfn;
							break;
						}
						
						if ( nodeToBeSelected == null )
						{
							nodeToBeSelected = pfn;
						}
					}
				}
			}

			// Still nothing when no root is a visible physical folder: take the first root of the
			// type, or else the first visible top node of the general tree.
			if ( nodeToBeSelected == null )
			{
				if ( rootNodes != null && rootNodes.Length > 0 )
				{
					nodeToBeSelected = rootNodes[0];
				}
				else // the specified folder type is not available
				{
					Infragistics.Win.UltraWinTree.UltraTreeNode[] vtn = TreeHelper.getVisibleTopNodes( TREE );
					if ( vtn != null && vtn.Length > 0 )
					{
						nodeToBeSelected = vtn[0] as FolderNodeBase;
					}
				}
			}

			if ( nodeToBeSelected != null )
			{
				// Selecting and activating are tried separately, so a failure in one does not stop
				// the other.
				try { nodeToBeSelected.Selected = true; } catch {}
				try { nodeToBeSelected.activate(); } catch {}
			}
		}
// END METHOD FolderTreeController::loadPreSelectedFolder



// BEGIN METHOD FolderTreeController::loadUserFolders
		internal static void loadUserFolders()
		{
			Trace.LogEnter( "FolderTreeController", "loadUserFolders" );

			FolderItem[] items = UserSettController.I.SettingsObject.getFolderItems();

			// An empty list only shows a message; loading continues and simply adds no nodes.
			if ( items.Length == 0 )
			{
				MessageBox.Show( "No folder information has been found in the settings file!" );
			}

			FolderNodeBase newNode = null;
			FolderItem curSettItem = null;

			for ( int i = 0; i < items.Length; i++ )
			{
				curSettItem = items[i];

				// Null entries in the settings array are skipped.
				if ( curSettItem == null ) continue;

				//has a path and not exist then create it
				if ( DirectoryHelper.isPathWellFormed( curSettItem.Path ) && curSettItem.Path != "" && ! DirectoryHelper.directoryExists( curSettItem.Path ) )
				{
					// A missing directory with a well-formed, non-empty path is created before the
					// node is built; a failed creation is ignored and the node is still added.
					try { DirectoryHelper.createDirectory( curSettItem.Path ); }
					catch ( Exception ) { }
				}

				// createFolderNode returns null for types hidden from the current role or not
				// handled, so those items get no node.
				newNode = createFolderNode( curSettItem );

				if ( newNode != null )
				{
					// The display name from the settings replaces the node's default text.
					newNode.rename( curSettItem.DisplayName );

					bool bWatched = true;

					// Backup folders are added to the tree but are not registered as watched
					// folders with the folder data source.
					bWatched = curSettItem.Type != FolderType.BACKUP_FOLDER;

					addRootNode( newNode, curSettItem, bWatched );
				}
			}

			// Item counts are filled in once all roots exist, then both trees re-sort with the new
			// nodes.
			refreshAllNodeTexts();

			TREE.RefreshSort();
			m_deviceTree.RefreshSort();
		}
// END METHOD FolderTreeController::loadUserFolders


// BEGIN METHOD FolderTreeController::deleteNode
		internal static void deleteNode( UltraTreeNode node )
		{
			Trace.LogEnter( "FolderTreeController", "deleteNode" );

			// The node leaves the tree first; its key also serves as the watched-folder ID passed
			// to the data source.
			node.Remove();
			FolderDSManager.I.removeWatchedFolder( node.Key, false );
		}
// END METHOD FolderTreeController::deleteNode



// BEGIN METHOD FolderTreeController::getNode
		internal static FolderNodeBase getNode( string sNodeKey )
		{
			// The general tree is searched first and the device tree only on a miss, so a key
			// present in both resolves to the general tree node; null if neither has it.
			FolderNodeBase ret = TREE.GetNodeByKey( sNodeKey );

			if ( ret == null )
			{
				ret = m_deviceTree.GetNodeByKey( sNodeKey );
			}

			return ret;
		}
// END METHOD FolderTreeController::getNode



// BEGIN METHOD FolderTreeController::refreshAllNodeTexts
		internal static void refreshAllNodeTexts()
		{
			FolderNodeBase node = null;
			// Walks only the root nodes of each tree; subfolder texts are not refreshed here.
			foreach( WorklistTree tree in new WorklistTree[] { TREE, m_deviceTree } )
			{
				foreach ( UltraTreeNode curNode in tree.Nodes )
				{
					node = curNode as FolderNodeBase;

					// Hidden roots and roots that do not show an item count are skipped.
					if ( node != null && curNode.Visible && node.ShowItemsCountInText )
					{
						node.refreshText();
					}
				}
			}
		}
// END METHOD FolderTreeController::refreshAllNodeTexts



// BEGIN METHOD FolderTreeController::updateFolderRelatedFunctionality
		internal static void updateFolderRelatedFunctionality() { updateFolderRelatedFunctionality( m_lastSelectedTree ); }
		/// <summary>
		/// The parameterless overload above uses the last selected tree.
		/// </summary>
		internal static void updateFolderRelatedFunctionality( WorklistTree tree )
		{
			Trace.LogEnter( "FolderTreeController", "updateFolderRelatedFunctionality" );

			// Every folder command is first reset to off, so the checks below only need to turn
			// commands on for the active node.
			FunctionalityController.removeContextDependentFunctionality( FunctionalityID.MNU_FOLDER_CREATE_SUB_FOLDER );
			FunctionalityController.disableFunctionality		( FunctionalityID.MNU_FOLDER_PROPERTIES );
			FunctionalityController.disableFunctionality		( FunctionalityID.MNU_FOLDER_REMOVE_FROM_TREE );
			FunctionalityController.disableFunctionality		( FunctionalityID.MNU_FOLDER_DELETE );
			FunctionalityController.disableFunctionality		( FunctionalityID.MNU_FOLDER_RENAME );

			// With no active node, all commands stay off.
			FolderNodeBase node = tree.ActiveFolderNode;
			if ( node != null )
			{
				PhysFolderNode physFolderNode = node as PhysFolderNode;

				// Properties stay available even when settings are locked, so the user can still
				// open them, with fields read-only as set in getFolderNodePropColl.
				FunctionalityController.enableFunctionality( FunctionalityID.MNU_FOLDER_PROPERTIES );

				// if user settings-protected return here
				if ( UserSettController.I.getBoolItem( SettingIDs.Folder_OverrideSettingsItem ).Locked ) return;

				// Creating a subfolder needs a physical node that allows it, shows subfolders in
				// the tree and has its contents available, in a session that is not
				// view-protected.
				if ( physFolderNode != null && physFolderNode.CanCreateSubfolders && physFolderNode.ShowSubfoldersInTree && physFolderNode.FolderContentsAvailable && ! WorklistMainClass.CommandLineInfo.ViewProtected )
				{
					FunctionalityController.addContextDependentFunctionality( FunctionalityID.MNU_FOLDER_CREATE_SUB_FOLDER );
				}

				if ( node.Deletable )
				{
					// Typists may delete only when the quick-access setting allows it; every other
					// role may delete any deletable node.
					if ( ( RoleInfo.UserRole != enWorklistUserRoleEnum.worklistUserRoleTypist ) || UserSettController.QuickAccess.WL_AllowTypistToDeleteDictManually )
					{
						FunctionalityController.enableFunctionality( FunctionalityID.MNU_FOLDER_DELETE );
					}
				}

				if ( node.Removable )
				{
					FunctionalityController.enableFunctionality( FunctionalityID.MNU_FOLDER_REMOVE_FROM_TREE );
				}

				if ( node.Renamable )
				{
					FunctionalityController.enableFunctionality( FunctionalityID.MNU_FOLDER_RENAME );
				}
			}
		}
// END METHOD FolderTreeController::updateFolderRelatedFunctionality

		#endregion

		#region Helpers

// BEGIN METHOD FolderTreeController::toggleTreeRepaint
		internal static void toggleTreeRepaint( bool bEnableRepaint )
		{
			// False calls BeginUpdate to suspend painting and true calls EndUpdate to resume it,
			// so callers must pair the calls; errors are ignored, and nothing happens before
			// attach.
			if ( TREE != null )
			{
				try { if ( bEnableRepaint ) TREE.EndUpdate(); else TREE.BeginUpdate(); }
				catch {}
			}
		}
// END METHOD FolderTreeController::toggleTreeRepaint



// BEGIN METHOD FolderTreeController::showNewFolderContextMenu
		internal static void showNewFolderContextMenu()
		{
			Trace.LogEnter( "FolderTreeController", "showNewFolderContextMenu" );

			// The dialog offers only folder types creatable for this application type and role,
			// alongside the existing settings folders; the chosen menu item calls back into
			// onNewFolderCtxMenuItem.
			FolderListPanel.showSelectedNewFolderDialog( TREE, new EventHandler( onNewFolderCtxMenuItem ),
									FolderType.getRoleAndWorkingStyleDependentCreatableFolderTypes( WorklistMainClass.AppType, RoleInfo.UserRole, false ),
									UserSettController.I.getFolderItems() );
		}
// END METHOD FolderTreeController::showNewFolderContextMenu



// BEGIN METHOD FolderTreeController::onNewFolderCtxMenuItem
		internal static void onNewFolderCtxMenuItem( object sender, EventArgs e )
		{
			Trace.LogEnter( "FolderTreeController", "onNewFolderCtxMenuItem" );

			FolderListPanel.NewFolderMenuItem mi = sender as FolderListPanel.NewFolderMenuItem;
			// Only a NewFolderMenuItem carries a folder type, so other senders are ignored.
			if ( mi == null ) return;

			// A new folder starts visible, showing subfolders and carrying the localized default
			// name; the user edits it in the properties dialog next.
			FolderItem folderInfo = new FolderItem( mi.FolderType, ResManUICommon.GetString( ResIdsUICommon.NEW_FOLDER_DISPLAY_NAME ) );
			folderInfo.Visible = true;
			folderInfo.ShowSubfoldersInTree = true;

			createNewFolderNodeWithUI( folderInfo );
		}
// END METHOD FolderTreeController::onNewFolderCtxMenuItem



// BEGIN METHOD FolderTreeController::createNewFolderNodeWithUI
		internal static void createNewFolderNodeWithUI( FolderItem fi )
		{
			Trace.LogEnter( "FolderTreeController", "createNewFolderNodeWithUI" );

			// The node exists only in memory until the dialog is confirmed; on cancel it is
			// dropped and nothing is stored.
			FolderNodeBase node = createFolderNode( fi );

			// Folder Props..
			ShowFolderPropertiesResult resFolderProps = showFolderNodeProperties( node, "", WLResIDs.FORM_TITLE_CREATE_NEW_FOLDER );
			if ( ! resFolderProps.Cancel )
			{
				// The handler is detached during the write so that onUserSettingsChanged, which
				// adds nodes for settings items it cannot find in either tree, does not react to
				// this item; finally reattaches it even if the write throws.
				disableSettChangedHandler();
				try	{ UserSettController.I.setFolderItem( fi ); }
				finally { enableSettChangedHandler(); }

				// changeFolderProperties applies the dialog values and returns the updated
				// settings item, which is then used to place the node and watch its folder; a null
				// return leaves the node out of the tree.
				FolderItem si = changeFolderProperties( node, resFolderProps.ChangedPropertyIDs, resFolderProps.Properties );
				if ( si != null ) addRootNode( node, si );
			}
		}
// END METHOD FolderTreeController::createNewFolderNodeWithUI



// BEGIN METHOD FolderTreeController::getFolderNodePropColl
		internal static PropertyColl getFolderNodePropColl( FolderNodeBase folderNode )
		{
			Trace.LogEnter( "FolderTreeController", "getFolderNodePropColl" );

			// Fields are editable only when the folder settings are not locked and the node is not
			// locked for the current user.
			bool bEditable = ( ! UserSettController.I.getBoolItem( SettingIDs.Folder_OverrideSettingsItem ).Locked );
			if ( bEditable ) bEditable = ! folderNode.LockedForCurrentUser;

			PropertyColl propColl = new PropertyColl();
			Property prop = new FolderNodeProperty( ResIdsUICommon.DBCOL_NAME_FLDR_TYPE );
			// The folder type is always shown and never editable.
			prop.Value = FolderType.getLocalizedText( folderNode.FolderType );
			prop.Editable = false;
			propColl.Add( prop );

			prop = new FolderNodeProperty( ResIdsUICommon.DBCOL_NAME_FLDR_DISPLAY_NAME );
			prop.Value = folderNode.BaseText;
			// The name is editable and required only for renamable nodes; otherwise it is shown
			// read-only.
			if ( folderNode.Renamable )
			{
				prop.Editable = bEditable;
				prop.Required = true;
			}
			propColl.Add( prop );

			// Visibility is offered only for removable nodes, as a Yes/No value.
			if ( folderNode.Removable )
			{
				prop = new FolderNodeProperty( ResIdsUICommon.DBCOL_NAME_FLDR_VISIBLE );
				prop.Required = true;
				prop.Type = enBasicTypes.bstBool;

				prop.Editable = bEditable;
				prop.EnumValues = EnumHelper.YesNoEnumValues;
				prop.Value = EnumHelper.getDbStringFromBool( folderNode.Visible  );
				
				propColl.Add( prop );
			}
			if ( ! ( folderNode is PseudoFolderNode ) )
			{
				PhysFolderNode physFolderNode = folderNode as PhysFolderNode;
				// The path is listed for physical nodes other than the DPM node; pure physical
				// folders show it read-only.
				if ( physFolderNode != null && ! ( folderNode is DPMNode ) )
				{
					prop = new FolderNodeProperty( ResIdsUICommon.DBCOL_NAME_FLDR_PATH );
					prop.Type = enBasicTypes.bstText;
					prop.Required = true;

					prop.Editable = bEditable && physFolderNode.FolderPathModifiableByUser && ! ( physFolderNode is PurePhysFolderNode );
					prop.Value = physFolderNode.FolderPath;
					propColl.Add( prop );
				}

				if ( ! ( folderNode is PurePhysFolderNode ) )
				{
					prop = new FolderNodeProperty( ResIdsUICommon.DBCOL_NAME_FLDR_ALLOW_SUBDIRS_IN_TREE, ResIdsUICommon.DBCOL_DESC_FLDR_ALLOW_SUBDIRS_IN_TREE );
					prop.Required = true;
					prop.Type = enBasicTypes.bstBool;

					// Mail folder nodes always show this setting read-only.
					prop.Editable = bEditable && ! ( folderNode is MailFolderNode );
					prop.EnumValues = EnumHelper.YesNoEnumValues;
					prop.Value = EnumHelper.getDbStringFromBool( folderNode.ShowSubfoldersInTree );
					propColl.Add( prop );
				}
			}

			// The subfolder-contents option appears only for nodes that can show subfolder
			// contents in the file list.
			if ( folderNode.CanShowSubfolderContentsInFileList )
			{
				prop = new FolderNodeProperty( ResIdsUICommon.DBCOL_NAME_FLDR_ALLOW_SUBFILES_IN_LIST, ResIdsUICommon.DBCOL_DESC_FLDR_ALLOW_SUBFILES_IN_LIST );
				prop.Required = true;
				prop.Type = enBasicTypes.bstBool;

				prop.Editable = bEditable;
				prop.EnumValues = EnumHelper.YesNoEnumValues;
				prop.Value = EnumHelper.getDbStringFromBool( folderNode.ShowSubfolderContentsInFileList );
				propColl.Add( prop );
			}

			return propColl;
		}
// END METHOD FolderTreeController::getFolderNodePropColl



// BEGIN METHOD FolderTreeController::changeFolderPropertiesBySettingsInfo
		private static void changeFolderPropertiesBySettingsInfo( FolderNodeBase targetNode, FolderItem sourceFolderItem )
		{
			Trace.LogEnter( "FolderTreeController", "changeFolderPropertiesBySettingsInfo" );

			// If either argument is null, the node is left untouched.
			if ( targetNode == null || sourceFolderItem == null ) return;

			bool bPathIsValid = false;
			bool bFolderCreated = false;

			targetNode.rename( sourceFolderItem.DisplayName );

			PhysFolderNode physFolderNode = targetNode as PhysFolderNode;
			if ( physFolderNode != null )
			{
				// True when the old path does not exist but the new one does; this decides below
				// whether the data source must reload.
				bFolderCreated = ( ! System.IO.Directory.Exists( physFolderNode.FolderPath ) && System.IO.Directory.Exists( sourceFolderItem.Path ) );

				// try to move dictations only if old.folderpath != new.folderpath
				if ( physFolderNode.FolderPath.ToLower() != sourceFolderItem.Path.ToLower() &&
					 ! ( physFolderNode is DPMNode ) )
				{
					// The DPM node never moves dictations. The comparison above ignores case, so
					// "C:\X" and "c:\x" count as the same path and trigger no move.
					MoveDictationController.I.MoveDictationsToNewFolderIfNeeded( physFolderNode.FolderPath, sourceFolderItem.Path );
				}

				// The path and lock flags are copied only after the move, which still needs the
				// old path.
				physFolderNode.FolderPath = sourceFolderItem.Path;
				physFolderNode.ShowSubfolderContentsInFileList = sourceFolderItem.ShowSubfolderContents;
				physFolderNode.ShowSubfoldersInTree = sourceFolderItem.ShowSubfoldersInTree;
				physFolderNode.LockedByAdminForNewUser		= sourceFolderItem.LockedByAdminForNewUser;
				physFolderNode.LockedByAdminForExistingUser	= sourceFolderItem.LockedByAdminForExistingUser;
				physFolderNode.LockedForCurrentUser			= sourceFolderItem.LockedForCurrentUser;

				bPathIsValid = true;
			}

			// Visibility and the watched-folder entry are updated for every node type, physical or
			// not.
			targetNode.Visible = sourceFolderItem.Visible;
			FolderDSManager.I.changeWatchedFolder( sourceFolderItem );


			// Only a selected physical node refreshes the main view; any other node just refreshes
			// its own info.
			if ( bPathIsValid && targetNode.Selected )
			{
				if ( bFolderCreated )		FunctionalityHandlers.refreshWithDSReload();
				else						FunctionalityHandlers.refreshWithoutDSReload();
			}
			else
			{
				targetNode.refreshInfo();
			}
		}
// END METHOD FolderTreeController::changeFolderPropertiesBySettingsInfo



// BEGIN METHOD FolderTreeController::changeFolderProperties
		private static FolderItem changeFolderProperties( 
												FolderNodeBase			changedNode,
												System.Collections.Specialized.StringCollection	collChangedPropertyIDs,
												PropertyColl			collNewProps
													)
		{
			Trace.LogEnter( "FolderTreeController", "changeFolderProperties" );

			bool	bPathChanged	= false;
			bool	bPathIsValid	= false;
			string	sTemp			= null;
			bool	bShowTemp		= false;

			FolderItem fi = null;

			// No changed IDs means nothing to apply, and the caller receives null.
			if ( collChangedPropertyIDs == null ) return null;

			// physFolderNode is set only for a PurePhysFolderNode, which gets no settings item;
			// every other node type fetches its settings item by key, which may still be null.
			PhysFolderNode physFolderNode = changedNode as PurePhysFolderNode;
			if ( physFolderNode == null )
			{
				fi = UserSettController.I.getFolderItem( changedNode.Key );
			}

			if ( changedNode.Renamable )
			{
				if( collChangedPropertyIDs.Contains( ResIdsUICommon.DBCOL_NAME_FLDR_DISPLAY_NAME.ResourceID ) )
				{
					// Values are read from the dialog's property collection by the same resource
					// IDs used in getFolderNodePropColl.
					sTemp = collNewProps[ ResIdsUICommon.DBCOL_NAME_FLDR_DISPLAY_NAME.ResourceID ].Value;
					changedNode.rename( sTemp );
					// a pure physical folder is renamed on disk: its list is reloaded from the new path
					if ( physFolderNode != null ) bPathChanged = bPathIsValid = true;

					if ( fi != null ) fi.DisplayName = sTemp;
				}
			}

			PhysFolderNode physicalFolder = changedNode as PhysFolderNode;
			if ( physicalFolder != null )
			{
				if( collChangedPropertyIDs.Contains( ResIdsUICommon.DBCOL_NAME_FLDR_PATH.ResourceID ) )
				{
					sTemp = collNewProps[ ResIdsUICommon.DBCOL_NAME_FLDR_PATH.ResourceID ].Value;
					// As in changeFolderPropertiesBySettingsInfo, an old path that is missing and
					// a new one that exists mean a full data source reload.
					bPathIsValid = ( ! System.IO.Directory.Exists( physicalFolder.FolderPath ) && System.IO.Directory.Exists( sTemp ) );

					// A change in case only does not count as a change and moves no dictations.
					if ( physicalFolder.FolderPath.ToLower() != sTemp.ToLower() )
					{
						if ( ! ( physicalFolder is DPMNode ) )
							MoveDictationController.I.MoveDictationsToNewFolderIfNeeded( physicalFolder.FolderPath, sTemp );
						bPathChanged = true;
					}

					if ( fi != null ) fi.Path = sTemp;

					// The path is assigned after the move, which reads the old path.
					physicalFolder.FolderPath = sTemp;
				}
			}

			if ( changedNode.CanShowSubfolderContentsInFileList )
			{
				if( collChangedPropertyIDs.Contains( ResIdsUICommon.DBCOL_NAME_FLDR_ALLOW_SUBFILES_IN_LIST.ResourceID ) )
				{
					// For the DPM node, touching the subfolder option always forces a reload.
					if ( physicalFolder is DPMNode )
						bPathIsValid = true;
					bShowTemp = EnumHelper.getBoolFromDbString( collNewProps[ ResIdsUICommon.DBCOL_NAME_FLDR_ALLOW_SUBFILES_IN_LIST.ResourceID ].Value );
					// Only a real change marks the view for refresh; confirming the same value
					// again does not.
					if ( changedNode.ShowSubfolderContentsInFileList != bShowTemp )
						bPathChanged = true;
					changedNode.ShowSubfolderContentsInFileList = bShowTemp;

					if ( fi != null ) fi.ShowSubfolderContents = bShowTemp;
				}
			}

			if ( collChangedPropertyIDs.Contains( ResIdsUICommon.DBCOL_NAME_FLDR_ALLOW_SUBDIRS_IN_TREE.ResourceID ) )
			{
				bShowTemp = EnumHelper.getBoolFromDbString( collNewProps[ ResIdsUICommon.DBCOL_NAME_FLDR_ALLOW_SUBDIRS_IN_TREE.ResourceID ].Value );

				if ( fi != null ) fi.ShowSubfoldersInTree = bShowTemp;
				changedNode.ShowSubfoldersInTree = bShowTemp;
			}

			if ( collChangedPropertyIDs.Contains( ResIdsUICommon.DBCOL_NAME_FLDR_VISIBLE.ResourceID ) )
			{
				bShowTemp = EnumHelper.getBoolFromDbString( collNewProps[ ResIdsUICommon.DBCOL_NAME_FLDR_VISIBLE.ResourceID ].Value );
				if ( fi != null ) fi.Visible = bShowTemp;
				changedNode.Visible = bShowTemp; 

				// Hiding or showing the DPM node also hides or shows the whole device tree.
				if ( physicalFolder is DPMNode )
				{
					FormManager.I.WLMain.showHideDpmTree( bShowTemp );
				}
			}

			if ( physFolderNode != null )
			{
				// A pure physical folder is rewatched with a fresh item built from the node's
				// current key, type, path and text, and only while it is selected.
				FolderDSManager.I.removeWatchedFolder( physFolderNode.Key ); // without checking result
				FolderItem fidpm = new FolderItem( physFolderNode.Key, physFolderNode.FolderType, physFolderNode.FolderPath, physFolderNode.Text, true, false, true );
				if ( physFolderNode.Selected ) FolderDSManager.I.addWatchedFolder( fidpm );

			}
			else if ( fi != null )
			{
				// Same detach-write-reattach pattern as in createNewFolderNodeWithUI, so this
				// write does not feed back into onUserSettingsChanged.
				disableSettChangedHandler();
				try	{ UserSettController.I.setFolderItem( fi ); }
				finally { enableSettChangedHandler(); }

				FolderDSManager.I.changeWatchedFolder( fi );
			}


			// A selected node whose path moved from a missing folder to an existing one reloads
			// the data source. A changed subfolder option on a selected non-DPM node whose old
			// path exists refreshes without a reload. An unselected node only refreshes its own
			// info.
			if ( bPathChanged && changedNode.Selected )
			{
				if ( bPathIsValid ) FunctionalityHandlers.refreshWithDSReload();
				else				FunctionalityHandlers.refreshWithoutDSReload();
			}
			else
			{
				changedNode.refreshInfo();
			} 

			// Null for pure physical folders and for nodes without a settings item;
			// createNewFolderNodeWithUI uses this to decide whether to add the node.
			return fi;
		}
// END METHOD FolderTreeController::changeFolderProperties



// BEGIN METHOD FolderTreeController::renameActiveFolderNode
		internal static void renameActiveFolderNode()
		{
			Trace.LogEnter( "FolderTreeController", "renameActiveFolderNode" );

			// Renaming is the properties dialog opened on the display-name field.
			showActiveFolderNodeProperties( ResIdsUICommon.DBCOL_NAME_FLDR_DISPLAY_NAME.ResourceID );
		}
// END METHOD FolderTreeController::renameActiveFolderNode



// BEGIN METHOD FolderTreeController::deleteActiveFolderNodeFromDisk
		internal static void deleteActiveFolderNodeFromDisk()
		{
			Trace.LogEnter( "FolderTreeController", "deleteActiveFolderNodeFromDisk" );

			// Only the general tree's active node is considered.
			PhysFolderNode physFolderNode = TREE.ActiveFolderNode as PhysFolderNode;
			if ( physFolderNode != null )
			{
				// Typists are stopped without a message unless the setting allows manual deletion,
				// matching the rule in updateFolderRelatedFunctionality.
				if ( ( RoleInfo.UserRole == enWorklistUserRoleEnum.worklistUserRoleTypist ) && ! UserSettController.QuickAccess.WL_AllowTypistToDeleteDictManually ) return;

				DialogResult drSubmit =
					MessageBox.Show( WorklistMainClass.I.MainForm, 
						ResManWLStrings.GetString( WLResIDs.MESSAGE_CONFIRM_DELETE_FOLDER ),
						ResManWLStrings.GetString( WLResIDs.MESSAGE_TITLE_DELETE_FOLDER_GENERIC ),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if ( drSubmit == DialogResult.Yes )
				{
					// After the deletion from disk, the node refreshes its info to reflect the
					// missing folder.
					physFolderNode.deleteFolder();
					physFolderNode.refreshInfo();
				}
			}
			else
			{
				// Non-physical nodes cannot be deleted from disk, so the user gets a warning
				// instead.
				MessageBox.Show( WorklistMainClass.I.MainForm, 
								ResManWLStrings.GetString( WLResIDs.MESSAGE_CANNOT_DELETE_FOLDER ), 
								ResManWLStrings.GetString( WLResIDs.MESSAGE_TITLE_DELETE_FOLDER_GENERIC ), 
								MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}
// END METHOD FolderTreeController::deleteActiveFolderNodeFromDisk



// BEGIN METHOD FolderTreeController::createSubFolderUnderActiveFolderNode
		internal static void createSubFolderUnderActiveFolderNode()
		{
			Trace.LogEnter( "FolderTreeController", "createSubFolderUnderActiveFolderNode" );

			PhysFolderNode physFolderNode = TREE.ActiveFolderNode as PhysFolderNode;
			// Nodes that hide subfolders in the tree are skipped without a message.
			if ( physFolderNode != null && physFolderNode.ShowSubfoldersInTree )
			{
				string sNewSubfolderPath = physFolderNode.createSubFolder();
				// createSubFolder returns the new path, or null when it fails.
				if ( sNewSubfolderPath != null )
				{
					physFolderNode.refreshInfo();
					physFolderNode.Expanded = true;
				}
				else
				{
					MessageBox.Show( WorklistMainClass.I.MainForm, ResManWLStrings.GetString( WLResIDs.MESSAGE_ERROR_CANT_CREATE_SUBFOLDER ), WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
			}
		}
// END METHOD FolderTreeController::createSubFolderUnderActiveFolderNode


// BEGIN METHOD FolderTreeController::removeNodeFromTree
		internal static void removeNodeFromTree( FolderNodeBase node, bool bUpdateUserSettings )
		{
			Trace.LogEnter( "FolderTreeController", "removeNodeFromTree", "{0}", bUpdateUserSettings );

			if (node == null ) return;

			// Removing only hides the node; it stays in the tree and becomes visible again if the
			// settings or its properties say so.
			node.Visible = false;

			// Without bUpdateUserSettings, the hidden state is not stored, and the next settings
			// sync can make the node visible again.
			if ( ! bUpdateUserSettings ) return;

			FolderItem item = UserSettController.I.getFolderItem( node.Key );
			if ( item != null )
			{
				item.Visible = false;
				UserSettController.I.setFolderItem( item );
			}
		}
// END METHOD FolderTreeController::removeNodeFromTree

		// BEGIN METHOD FolderTreeController::ShowFistVisibleNode
		
		internal static void ShowFirstVisibleNode( WorklistTree tree )
		{
			foreach( UltraTreeNode nd  in tree.Nodes )
			{
				if (nd.Visible )
				{
					// The first visible root that accepts selection wins; a root that throws is
					// skipped and the next visible one is tried.
					try { nd.Selected = true; break; }
					catch ( Exception ) { }
				}
			}
		}
		
// END METHOD FolderTreeController::ShowFistVisibleNode


// BEGIN METHOD FolderTreeController::getActiveOrSelectedNode		
		internal static FolderNodeBase getActiveOrSelectedNode( WorklistTree tree )
		{
			FolderNodeBase node = tree.ActiveFolderNode;
			// A hidden active node is not used; the selected node is returned instead, which can
			// also be null.
			if ( node == null || ! node.Visible )
			{
				node = tree.SelectedFolderNode;
			}
			return node;
		}
// END METHOD FolderTreeController::getActiveOrSelectedNode	


		// BEGIN METHOD FolderTreeController::getActiveNode	
		internal static FolderNodeBase getActiveNode()
		{
			// The focused tree, if any, is asked first.
			WorklistTree focusedTree = TREE.Focused ? TREE : ( m_deviceTree.Focused ? m_deviceTree : null );

			FolderNodeBase node = null;
			
			if ( focusedTree != null ) node = getActiveOrSelectedNode( focusedTree );

			// Fallback order is the general tree, then the device tree, then the last selected
			// tree; the first non-null node wins.
			if ( node == null ) 
			{
				node = getActiveOrSelectedNode( TREE );
				if ( node == null ) 
				{
					node = getActiveOrSelectedNode( m_deviceTree );
					if ( node == null && m_lastSelectedTree != null  ) 
					{
						node = getActiveOrSelectedNode( m_lastSelectedTree );
					}
				}
			}
			return node;
		}
// END METHOD FolderTreeController::getActiveNode	



// BEGIN METHOD FolderTreeController::removeActiveFolderNodeFromTree
		internal static void removeActiveFolderNodeFromTree()
		{
			Trace.LogEnter( "FolderTreeController", "removeActiveFolderNodeFromTree" );

			FolderNodeBase node = getActiveNode();
			
			if ( node == null ) return;

			if ( node is DPMNode ) 
			{
				// Removing a DPM node also hides the whole device tree before the node itself is
				// hidden.
				FormManager.I.WLMain.showHideDpmTree( false );

				//Workaround for displaying folder names again in folder tree
				// - if the DPM folder is removed, the dictation folder node will not be displayed
				// - calling refresh node works for the first folderlis item, 
				// - regards to others , no item will be display till the very 1st one is reselected.
				
				try
				{
					ShowFirstVisibleNode( TREE );
				}
				catch ( Exception )	{ }
				// END OF WORKAROUND
			}

			// The hidden state is also stored in the settings.
			removeNodeFromTree( node, true );
		}
// END METHOD FolderTreeController::removeActiveFolderNodeFromTree



// BEGIN METHOD FolderTreeController::showActiveFolderNodeProperties
		internal static void showActiveFolderNodeProperties( string preSelectedPropertyID )
		{
			Trace.LogEnter( "FolderTreeController", "showActiveFolderNodeProperties", "{0}", preSelectedPropertyID );

			FolderNodeBase node = getActiveNode();
			if ( node == null ) return;
			// If the node cannot refresh its info, no dialog is shown.
			if ( ! node.refreshInfo() ) return;

			ShowFolderPropertiesResult resFolderProps = showFolderNodeProperties( node, preSelectedPropertyID, WLResIDs.FORM_TITLE_EDIT_FOLDER_PROPERTIES );

			if ( ! resFolderProps.Cancel )
			{
				changeFolderProperties( node, resFolderProps.ChangedPropertyIDs, resFolderProps.Properties );

				if ( node.Selected )
				{
					// The grid label shows the selected folder's name, so it is refreshed only
					// when the edited node is the selected one.
					FormManager.I.WLMain.refreshFolderNameGridLabel( node );
				}
			}
		}
// END METHOD FolderTreeController::showActiveFolderNodeProperties



// BEGIN METHOD FolderTreeController::showFolderNodeProperties
		internal static ShowFolderPropertiesResult showFolderNodeProperties( FolderNodeBase node, string preSelectedPropertyID, ResId captionResId )
		{
			Trace.LogEnter( "FolderTreeController", "showFolderNodeProperties", "{0}", preSelectedPropertyID );

			// The collection is built before the dialog, so its editable flags reflect the current
			// locks.
			PropertyColl propColl = getFolderNodePropColl( node );

			ShowFolderPropertiesResult result = null;
			
			using ( FrmPropertyList frmFolderProps = new FrmPropertyList() )
			{
				frmFolderProps.Text = ResManWLStrings.GetString( captionResId );
				frmFolderProps.HelpID = WLHelpIDs.IDH_SPEECHEXEC_USECASE_FOLDER_OPERATIONS;
				frmFolderProps.ViewStyle = AdvPropCtlViewStyleEnum.advpropctlvsCategorizedAlphabetical;
				// OK is checked by onShowFolderPropertiesOKButtonClick, which can refuse it.
				frmFolderProps.OKButtonClick += new PropertyListCancelEventHandler( onShowFolderPropertiesOKButtonClick );
			
				frmFolderProps.Properties = propColl;
			
				// A null or empty ID opens the dialog without focusing a field.
				if ( preSelectedPropertyID != null && preSelectedPropertyID != "" ) frmFolderProps.editProperty( preSelectedPropertyID );

				result	= new ShowFolderPropertiesResult();
				// Any result but Cancel counts as confirmed; changed IDs and properties are copied
				// only then, so they stay unset on cancel.
				result.Cancel = ( DialogResult.Cancel == frmFolderProps.ShowDialog( WorklistMainClass.I.MainForm ) );
				if ( ! result.Cancel )
				{
					result.ChangedPropertyIDs = frmFolderProps.ChangedPropertyIDs;
					result.Properties = frmFolderProps.Properties;
				}
			}

			return result;
		}
// END METHOD FolderTreeController::showFolderNodeProperties



// BEGIN METHOD FolderTreeController::addRootNode
		private static void addRootNode( FolderNodeBase newRootNode, FolderItem folderItem )
		{
			// Registers the folder as watched by default.
			addRootNode( newRootNode, folderItem, true );
		}


		private static void addRootNode( FolderNodeBase newRootNode, FolderItem folderItem, bool bAddAsWatchedFolder )
		{
			Trace.LogEnter( "FolderTreeController", "addRootNode" );

			// DPM roots go into the device tree, whose visibility follows the node's; every other
			// root goes into the general tree.
			if ( newRootNode.FolderType == FolderType.DPM_FOLDER )
			{
				m_deviceTree.addRootNode( newRootNode ); 
				FormManager.I.WLMain.showHideDpmTree( newRootNode.Visible );
			}
			else
			{
				TREE.addRootNode( newRootNode );
			}

			// Virtual folders are never registered with the data source, and a null settings item
			// registers nothing.
			if ( bAddAsWatchedFolder && folderItem != null && folderItem.Type != FolderType.VIRTUAL_FOLDER ) FolderDSManager.I.addWatchedFolder( folderItem );

			newRootNode.refreshText();
		}
// END METHOD FolderTreeController::addRootNode



// BEGIN METHOD FolderTreeController::createFolderNode
		private static FolderNodeBase createFolderNode( FolderItem folderItem )
		{
			Trace.LogEnter( "FolderTreeController", "createFolderNode" );

			// Role filtering: worklistUserRoleDictationEntering gets no TRAN_ or VIRTUAL_FOLDER
			// nodes, and typists get no AUTH_ nodes; both cases return null before any node is
			// built.
			if ( RoleInfo.UserRole == enWorklistUserRoleEnum.worklistUserRoleDictationEntering )
			{
				if ( folderItem.Type == FolderType.TRAN_PENDING_FOLDER	|| 
					 folderItem.Type == FolderType.TRAN_SUSPENDED_FOLDER || 
					 folderItem.Type == FolderType.TRAN_ARCHIVE_FOLDER || 
					 folderItem.Type == FolderType.VIRTUAL_FOLDER ) return null;
			}

			if ( RoleInfo.UserRole == enWorklistUserRoleEnum.worklistUserRoleTypist )
			{
				if ( folderItem.Type == FolderType.AUTH_SUSPENDED_FOLDER	|| 
					 folderItem.Type == FolderType.AUTH_FINISH_FOLDER		||
					 folderItem.Type == FolderType.AUTH_ARCHIVE_FOLDER ) return null;
			}


			FolderNodeBase retVal = null;

			if ( 	folderItem.Type == FolderType.AUTH_FINISH_FOLDER || 
					folderItem.Type == FolderType.AUTH_SUSPENDED_FOLDER || 
					folderItem.Type == FolderType.AUTH_ARCHIVE_FOLDER || 
					folderItem.Type == FolderType.TRAN_PENDING_FOLDER || 
					folderItem.Type == FolderType.TRAN_ARCHIVE_FOLDER || 
					folderItem.Type == FolderType.TRAN_SUSPENDED_FOLDER || 
					folderItem.Type == FolderType.GENERIC_FOLDER || 
					folderItem.Type == FolderType.LOCAL_WORK_FOLDER || 
					folderItem.Type == FolderType.BACKUP_FOLDER || 
					folderItem.Type == FolderType.INBOX_FOLDER
				)
			{
				// All of these types share one node class that stores its type; the settings
				// display name is kept as its customizable name.
				SpecialPhysFolderNode physFolderNode = new SpecialPhysFolderNode( folderItem.ID, folderItem.Path, folderItem.Type );
				physFolderNode.CustomizableName = folderItem.DisplayName;
				retVal = physFolderNode;
			}
			else if ( folderItem.Type == FolderType.SENT_FOLDER		)
			{
				retVal = new SentItemsFolderNode( folderItem.ID );
			}
			else if ( folderItem.Type == FolderType.OUTBOX_FOLDER	)
			{
				retVal = new OutboxFolderNode( folderItem.ID );
			}
			else if ( folderItem.Type == FolderType.VIRTUAL_FOLDER	)
			{
				VirtualFolderNode vln = new VirtualFolderNode( folderItem.ID );
				vln.Text = folderItem.DisplayName;
				retVal = vln;
			}
			else if ( folderItem.Type == FolderType.TEMP_FOLDER		)
			{
				retVal = new TempFolderNode( folderItem.ID, folderItem.Path );
			}
			else if ( folderItem.Type == FolderType.DPM_FOLDER		)
			{
				// The DPM node is a single shared instance; each settings item of this type
				// re-keys that instance instead of building a new node.
				DPMNode.I.Key = folderItem.ID;
				retVal = DPMNode.I;
			}

			// Every physical node gets the settings path, including types whose constructor
			// already took it.
			PhysFolderNode pfn = retVal as PhysFolderNode;
			if ( pfn != null ) pfn.FolderPath = folderItem.Path;

			// Types not listed above yield null, and the caller adds no node.
			if ( retVal != null )
			{
				retVal.Visible = folderItem.Visible;
				retVal.ShowSubfolderContentsInFileList = folderItem.ShowSubfolderContents;
				retVal.ShowSubfoldersInTree = folderItem.ShowSubfoldersInTree;
				retVal.LockedByAdminForNewUser		= folderItem.LockedByAdminForNewUser;
				retVal.LockedByAdminForExistingUser	= folderItem.LockedByAdminForExistingUser;
				retVal.LockedForCurrentUser			= folderItem.LockedForCurrentUser;
			}

			return retVal;
		}
// END METHOD FolderTreeController::createFolderNode			

		#endregion
		#region UI Controls

// BEGIN METHOD FolderTreeController::resetTreeAppearance
		private static void resetTreeAppearances()
		{
			Trace.LogEnter( "FolderTreeController", "resetTreeAppearance" );

			resetTreeAppearance( TREE );
			resetTreeAppearance( m_deviceTree );
		}
// END METHOD FolderTreeController::resetTreeAppearance


// BEGIN METHOD FolderTreeController::resetTreeAppearance
		private static void resetTreeAppearance( WorklistTree tree )
		{
			// Clears under the SyncRoot lock like detach, then shows root lines, turns off
			// full-row selection and sorts nodes ascending.
			lock( tree.Nodes.SyncRoot ) tree.Nodes.Clear();
			tree.ShowRootLines = true;
			tree.FullRowSelect = false;

			tree.Override.Sort = SortType.Ascending;
		}
// END METHOD FolderTreeController::resetTreeAppearance

		#endregion
		#region Helpers

// BEGIN METHOD FolderTreeController::disableSettChangedHandler
		private static void disableSettChangedHandler()
		{
			Trace.LogEnter( "FolderTreeController", "disableSettChangedHandler" );

			// Removing a handler that was never attached does nothing, so this can be called
			// repeatedly.
			try { UserSettController.UserSettingsChanged -= new DelUserSettingsChanged( onUserSettingsChanged ); }
			catch {}
		}
// END METHOD FolderTreeController::disableSettChangedHandler



// BEGIN METHOD FolderTreeController::enableSettChangedHandler
		private static void enableSettChangedHandler()
		{
			Trace.LogEnter( "FolderTreeController", "enableSettChangedHandler" );

			// Each call adds one more subscription, so it must be balanced by
			// disableSettChangedHandler; attach relies on detach having removed the earlier one.
			UserSettController.UserSettingsChanged += new DelUserSettingsChanged( onUserSettingsChanged );
		}
// END METHOD FolderTreeController::enableSettChangedHandler

		#endregion
		#region Events

// BEGIN METHOD FolderTreeController::onUserSettingsChanged
		private static void onUserSettingsChanged( UserSettingsChangedEventArgs e )
		{
			Trace.LogEnter( "FolderTreeController", "onUserSettingsChanged" );
			
			FolderItem[] folderItems = UserSettController.I.getFolderItems();

			FolderItem fi = null;
			FolderNodeBase curNode = null;

			// Collects every key still present in the settings for the removal passes below.
			System.Collections.Specialized.StringCollection keysInSettings = new System.Collections.Specialized.StringCollection();

			if ( folderItems != null ) for ( int i = 0; i < folderItems.Length; i++ )
			{
				fi = folderItems[i];
				if ( fi == null ) continue;

				keysInSettings.Add( fi.ID );

				// Existing nodes are looked up in the general tree first, then in the device tree,
				// as getNode does.
				curNode = TREE.GetNodeByKey( fi.ID );
				if ( curNode == null )
				{
					curNode = m_deviceTree.GetNodeByKey( fi.ID );
				}

				if ( curNode == null ) // Add node
				{
					FolderNodeBase newNode = createFolderNode( fi );
					if ( newNode != null ) addRootNode( newNode, fi );
				}
				else // Change Properties of existing node
				{
					// An existing node takes its name, path, flags and visibility from the
					// settings item.
					changeFolderPropertiesBySettingsInfo( curNode, fi );

					if ( curNode is DPMNode )
					{
						FormManager.I.WLMain.showHideDpmTree( curNode.Visible );
					}
				}
			}

			UltraTreeNode curUltraNode = null;
			// Second pass: roots whose keys are no longer in the settings are deleted, except
			// outbox, sent items and DPM nodes, which stay.
			StringCollection curKeys = TREE.RootNodeKeys;
			for ( int i = 0; i < curKeys.Count; i++ )
			{
				if ( ! keysInSettings.Contains( curKeys[i] ) ) // remove node
				{
					// The node is fetched by key from the general tree's root collection.
					curUltraNode = TREE.Nodes[ curKeys[i] ];
					if ( ! ( curUltraNode is OutboxFolderNode ) &&
						   ! ( curUltraNode is SentItemsFolderNode ) &&
						   ! ( curUltraNode is DPMNode )
						)
					{
						deleteNode( curUltraNode );
					}
				}
			}

			curKeys = m_deviceTree.RootNodeKeys;
			for ( int i = 0; i < curKeys.Count; i++ )
			{
				if ( ! keysInSettings.Contains( curKeys[i] ) ) // remove node
				{
					curUltraNode = m_deviceTree.Nodes[ curKeys[i] ];
					if ( ! ( curUltraNode is OutboxFolderNode ) &&
						! ( curUltraNode is SentItemsFolderNode ) &&
						! ( curUltraNode is DPMNode )
						)
					{
						deleteNode( curUltraNode );
					}
					// Runs for every device-tree root missing from the settings, whether or not it
					// was deleted, so any such root hides the device tree.
					FormManager.I.WLMain.showHideDpmTree( false );
				}
			}

			// Called last, once both trees match the settings.
			DPMController.I.updateDPMNodeFolder( ); 

		}
// END METHOD FolderTreeController::onUserSettingsChanged



// BEGIN METHOD FolderTreeController::onShowFolderPropertiesOKButtonClick
		private static void onShowFolderPropertiesOKButtonClick( PropertyListCancelEventArgs e )
		{
			Trace.LogEnter( "FolderTreeController", "onShowFolderPropertiesOKButtonClick" );

			// Required fields are checked first; on failure Cancel is set and only this message is
			// shown.
			if ( ! PropertyControlHelperFunctions.validateAllRequiredAttributes( e.Properties ) )
			{
				e.Cancel = true;
				PropertyHelper.showMissingRequiredPropertiesDialog( FormManager.I.TopMostForm );
				return;
			}

			// Directory and file values are checked only when all required fields are present.
			if ( ! PropertyControlHelperFunctions.validateDirectoryAndFileAttributes( e.Properties, false ) )
			{
				e.Cancel = true;
				PropertyHelper.showProblematicDirectoryAndFilePropertiesDialog( FormManager.I.TopMostForm );
			}
		}
// END METHOD FolderTreeController::onShowFolderPropertiesOKButtonClick
	

		private static void SetLastSelectedTree( WorklistTree tree )
		{
			// The old selection is cleared only when switching to a different tree that still
			// holds a selected node, so at most one tree shows a selection.
			if ( tree != m_lastSelectedTree && m_lastSelectedTree != null && m_lastSelectedTree.SelectedNode != null )
			{
				try
				{
					// BeforeSelect handlers are detached so the deselection below cannot re-enter
					// this method; the finally block reattaches them even if an exception occurs.
					TREE.BeforeSelect -= new BeforeNodeSelectEventHandler( TREE_BeforeSelect );
					m_deviceTree.BeforeSelect -= new BeforeNodeSelectEventHandler( TREE_BeforeSelect );

					// Up to five attempts; the loop stops at the first deselection that does not
					// throw.
					for ( int i = 0; i < 5; i ++ ) // 5 tries to set it
					{
						try 
						{
							m_lastSelectedTree.SelectedNode.Selected = false; 
							break; 
						}
						catch ( Exception ) {}
					}
				}
				catch ( Exception ) {}
				finally
				{
					TREE.BeforeSelect += new BeforeNodeSelectEventHandler( TREE_BeforeSelect );
					m_deviceTree.BeforeSelect += new BeforeNodeSelectEventHandler( TREE_BeforeSelect );
				}
			}

			// Set even when nothing was cleared, so the field always names the tree that raised
			// the latest BeforeSelect.
			m_lastSelectedTree = tree;
		}

		private static void TREE_BeforeSelect( object sender, BeforeSelectEventArgs e )
		{
			// A sender that is not a WorklistTree sets the field to null.
			SetLastSelectedTree( sender as WorklistTree );
		}

		private static void TREE_GotFocus( object sender, EventArgs e )
		{
			// Any sender other than the general tree is treated as the device tree.
			WorklistTree oppTree = ( TREE == sender ) ? m_deviceTree : TREE;

			// Clearing the other tree's active node leaves only the focused tree with an active
			// node for getActiveNode to find.
			oppTree.ActiveNode = null;
		}

		private static void onTypistTrayManagerInitialised(object sender, EventArgs e)
		{
			
		}
		#endregion

		#region Properties 

		internal static TreeNodesCollection RootTreeNodes
		{
			get { return TREE.Nodes; }
		}

		internal static FolderNodeBase SelectedFolderNode
		{
			get 
			{
				// Null until a tree has raised BeforeSelect.
				if ( m_lastSelectedTree == null ) return null;
				return m_lastSelectedTree.SelectedFolderNode;
			}
		}

		internal static WorklistTree SelectedTree
		{
			get { return m_lastSelectedTree; }
		}
		#endregion


		#endregion

		#region Attributes
		
		/// <summary>
		/// The general folder tree; null before attach and after detach.
		/// </summary>
		private static WorklistTree			TREE = null;
		/// <summary>
		/// The device tree that holds the DPM root.
		/// </summary>
		private static WorklistTree			m_deviceTree = null;
		/// <summary>
		/// The tree that raised the latest BeforeSelect; read by the selection properties and by
		/// saveSelectedFolder.
		/// </summary>
		private static WorklistTree			m_lastSelectedTree = null;
		#endregion
// END CLASS DEFINITION FolderTreeController
	}
}
