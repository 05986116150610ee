#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;

using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ToolbarIcons;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.InitHelpers
{
	/// <summary>
	/// Initialization helper for main toolbar manager.
	/// </summary>
	sealed internal	class MainToolbarInitHelper
	{
		// static constructor to fill the hashtable with shortcut values loc string pairs
		static MainToolbarInitHelper()
		{
			// Keys are the enum names lowercased (CtrlS becomes "ctrls"), so a lookup with
			// lowercased resource text does not depend on case. The table is filled once per
			// process, before any shortcut lookup.
			ShortcutNamesAndValues = new Hashtable(150);
			foreach( Shortcut sc in System.Enum.GetValues(typeof(Shortcut)) )
			{
				ShortcutNamesAndValues.Add( System.Enum.GetName(typeof(Shortcut), sc).ToLower(), sc );
			}
		}
		#region Constants
		
		// toolbar keys, must be the same as used in the ActiveXBar toolbar resource
		internal const string MENUBAR_KEY			= "TB_MNU";
		internal const string BASE_TOOLBAR_KEY		= "TB_BASE";

		// constants for locstrings of key shortcuts
		internal const string SHORTCUT_LOCID_PREFIX	= "SHORTCUT_";

		// tags for root tool names, must be the same as in ActiveXBarResourceFile
		// used to change caption on current menubar style change
		internal const string MNU_FILE_TOP			= "MNU_FILE_TOP";
		internal const string MNU_EDIT_TOP			= "MNU_EDIT_TOP";
		internal const string MNU_FOLDER_TOP		= "MNU_FOLDER_TOP";
		internal const string MNU_SETTINGS_TOP		= "MNU_SETTINGS_TOP";
		internal const string MNU_DPM_TOP			= "MNU_DPM_TOP";
		internal const string MNU_VIEW_TOP			= "MNU_VIEW_TOP";
		internal const string MNU_HELP_TOP			= "MNU_HELP_TOP";
		internal const string MNU_TREE_TOP			= "MNU_TREE_TOP";
		internal const string NOTIFY_ICON_CTX_MENU_TOP	= "NOTIFY_ICON_CTX_MENU_TOP";

		// prefixes for dynamically created view mode entries
		internal const string MNU_VIEW_COLUMNS_TEMP_PREFIX	= "MNU_VIEW_COLUMNS_TEMP_";
		internal const string MNU_VIEW_SORT_TEMP_PREFIX		= "MNU_VIEW_SORT_TEMP_";

		#endregion // Constants

		// lowercased shortcut names mapped to their Shortcut enum values
		private static Hashtable ShortcutNamesAndValues;

		#region private /internal helpers


		internal static void initMainToolbarMan( UltraToolbarsManager tbm )
		{	
			// Clearing first lets this method rebuild the whole tool set from scratch. The root
			// tool adds below expect that none of their keys is already present.
			tbm.Tools.Clear();
			try
			{	
				// Updates stay suspended until EndUpdate in the finally block, so the manager is
				// not redrawn while the tools are half built.
				tbm.BeginUpdate();

				tbm.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
				tbm.ToolbarSettings.AllowHiding	   = DefaultableBoolean.False;

				// init menubar				
				UltraToolbar tbMenu =  tbm.Toolbars[MENUBAR_KEY];
				// The menu bar must be built before the toolbar. initMainMenuBar registers every
				// root tool, and the toolbar layout only refers to those tools by key.
				initMainMenuBar(tbMenu);

				// init toolbar
				UltraToolbar tbToolbar =  tbm.Toolbars[BASE_TOOLBAR_KEY];
				initMainToolbarLayout( tbToolbar );

				// restore toolbar visibiity from stored user settings				
				UIItemInfo uiInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, "TB");

				// A null result means no visibility was stored for this role. In that case the
				// toolbar keeps its current visibility.
				if( uiInfo != null )
					FunctionalityHandlers.setShowToolbar( uiInfo.Visible );
			}
			finally
			{
				// Runs even if building fails, so BeginUpdate and EndUpdate always stay paired.
				tbm.EndUpdate();
			}
		}
			
		/// <summary>
		/// Shows the tool registered under the functionality's ID. An ID with no registered tool is
		/// silently ignored.
		/// </summary>
		internal static void addToolForFunctionality( UltraToolbarsManager tbm, FunctionalityID funcID )
		{
			if( tbm.Tools.Exists( funcID.ID )) {
				ToolBase tool =	tbm.Tools[funcID.ID];
				tool.SharedProps.Visible =	true;
			}
		}
		/// <summary>
		/// Hides the tool rather than removing it, so it can be shown again later without being
		/// rebuilt. An ID with no registered tool is ignored.
		/// </summary>
		internal static void removeToolForFunctionality( UltraToolbarsManager tbm, FunctionalityID funcID )
		{
			if( tbm.Tools.Exists( funcID.ID )) {
				ToolBase tool =	tbm.Tools[funcID.ID];
				tool.SharedProps.Visible =	false;
			}
		}

		
		#endregion
		

		#region Private Initializer methods
		
		/// <summary>
		/// 
		/// Create the menu bar tool and all toplevel menu items.
		/// For each menu entry create its submenu and separators if any according to the layout.
		/// At this location also is tooltip, icon and hotkey info for the popup tools
		/// 
		/// </summary>
		private static void initMainMenuBar(UltraToolbar tbMenu)
		{
			// create toplevel menus first	
			tbMenu.Text = (ResManWLStrings.GetString( (ResId) WLResIDs.MENUBAR_FLOATING_TEXT ));

			// create root tools
			createFileMenuTools		( tbMenu.ToolbarsManager );
			// All root tools must be registered with the manager before any layout step. The
			// layout methods add instances by key and so depend on these tools existing.
			createEditMenuTools		( tbMenu.ToolbarsManager );
			createFolderMenuTools	( tbMenu.ToolbarsManager );
			createDPMMenuTools		( tbMenu.ToolbarsManager );
			createSettingsMenuTools	( tbMenu.ToolbarsManager );
			createViewMenuTools		( tbMenu.ToolbarsManager );
			createHelpMenuTools		( tbMenu.ToolbarsManager );
			createTreeMenuTools		( tbMenu.ToolbarsManager );
			

			//create the rest of the submenu tools and add them to the parent tool
			createFileMenuLayout		(	tbMenu );
			// Top-level menus appear on the bar in this call order. The tree menu is added last
			// and is hidden in its layout method.
			createEditMenuLayout		(	tbMenu );
			createFolderMenuLayout		(	tbMenu );
			createDPMMenuLayout			(	tbMenu );
			createSettingsMenuLayout	(	tbMenu );
			createViewMenuLayout		(	tbMenu );
			createHelpMenuLayout		(	tbMenu );
			createTreeMenuLayout		(	tbMenu );
		}
		


		private static void initMainToolbarLayout( UltraToolbar tbToolbar )
		{
			tbToolbar.Text = ResManWLStrings.GetString( (ResId)WLResIDs.TOOLBAR_FLOATING_TEXT ); 
			
			// Every key here must already be a root tool created by the create*MenuTools methods.
			// The true flag starts a new separator group.
			addTool( FunctionalityID.MNU_FILE_OPEN_DICTATION.ID			, tbToolbar );
			addTool( FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID	, tbToolbar, true );
			addTool( FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR.ID		, tbToolbar );
			addTool( FunctionalityID.MNU_EDIT_DICT_PROPERTIES.ID		, tbToolbar );
			addTool( FunctionalityID.MNU_FILE_SEND_EMAIL.ID				, tbToolbar, true );
			addTool( FunctionalityID.MNU_FILE_UPLOAD_FTP.ID				, tbToolbar );
			addTool( FunctionalityID.MNU_FILE_SEND_NOW.ID				, tbToolbar );
			addTool( FunctionalityID.MNU_FILE_START_DPM_DOWNLOAD.ID		, tbToolbar, true );
			addTool( FunctionalityID.MNU_VIEW_FILTERED_VIEW.ID			, tbToolbar, true );
			addTool( FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER.ID	, tbToolbar );
			addTool( FunctionalityID.MNU_FILE_SPEECH_RECOGNITION.ID		, tbToolbar, true );
			addTool( FunctionalityID.MNU_HELP_CONTENTS.ID				, tbToolbar, true );
		}
		#region private file menu handling

		private static void createFileMenuTools( UltraToolbarsManager tbm )
		{
			// create root file menu
			addRootTool( tbm, createPopupTool( MNU_FILE_TOP ) );
			
			// create and add tools for file menu
			addRootTool( tbm, createButtonTool		( 	FunctionalityID.MNU_FILE_OPEN_DICTATION				));
			addRootTool( tbm, createStateButtonTool	(	FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE		));
			addRootTool( tbm, createStateButtonTool	(	FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR			));
			addRootTool( tbm, createButtonTool		( 	FunctionalityID.MNU_FILE_CONVERT					));
			addRootTool( tbm, createButtonTool		( 	FunctionalityID.MNU_FILE_SEND_EMAIL					));
			addRootTool( tbm, createButtonTool		( 	FunctionalityID.MNU_FILE_UPLOAD_FTP					));
			addRootTool( tbm, createButtonTool		( 	FunctionalityID.MNU_FILE_SPEECH_RECOGNITION			));
			addRootTool( tbm, createButtonTool		( 	FunctionalityID.MNU_FILE_SEND_NOW					));
			addRootTool( tbm, createButtonTool		( 	FunctionalityID.MNU_FILE_IMPORT_DICT				));
			addRootTool( tbm, createButtonTool		( 	FunctionalityID.MNU_FILE_MOVE_FROM_LOCALWORK		));
			addRootTool( tbm, createButtonTool		( 	FunctionalityID.MNU_FILE_START_DPM_DOWNLOAD			));
			addRootTool( tbm, createButtonTool		( 	FunctionalityID.MNU_FILE_MINIMIZE_APP				));
			addRootTool( tbm, createButtonTool		( 	FunctionalityID.MNU_FILE_EXIT_APP					));
		}

		private static void createFileMenuLayout( UltraToolbar tbMenu )
		{
			// The cast yields null if the key is not a PopupMenuTool. The next addTool call would
			// then fail on the null parent.
			PopupMenuTool fileMenu = addTool( MNU_FILE_TOP, tbMenu ) as PopupMenuTool;

			addTool( FunctionalityID.MNU_FILE_OPEN_DICTATION.ID				, fileMenu		 							);
			addTool( FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID		, fileMenu		 							);
			addTool( FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR.ID			, fileMenu	 								);
			addTool( FunctionalityID.MNU_FILE_SEND_EMAIL.ID					, fileMenu						, true		);
			addTool( FunctionalityID.MNU_FILE_UPLOAD_FTP.ID					, fileMenu									);
			addTool( FunctionalityID.MNU_FILE_SEND_NOW.ID					, fileMenu									);
			addTool( FunctionalityID.MNU_FILE_CONVERT.ID					, fileMenu						, true		);
			addTool( FunctionalityID.MNU_FILE_SPEECH_RECOGNITION.ID			, fileMenu									);
			addTool( FunctionalityID.MNU_FILE_IMPORT_DICT.ID				, fileMenu						, true		);
			addTool( FunctionalityID.MNU_FILE_MOVE_FROM_LOCALWORK.ID		, fileMenu									);
			addTool( FunctionalityID.MNU_FILE_START_DPM_DOWNLOAD.ID			, fileMenu									);
			addTool( FunctionalityID.MNU_FILE_MINIMIZE_APP.ID				, fileMenu						, true		);
			addTool( FunctionalityID.MNU_FILE_EXIT_APP.ID					, fileMenu 									); 
		}
		#endregion

		#region private edit menu handling

		private static void createEditMenuLayout( UltraToolbar tbMenu )
		{
			PopupMenuTool editMenu = addTool( MNU_EDIT_TOP, tbMenu ) as PopupMenuTool;

			addTool( FunctionalityID.MNU_EDIT_DELETE_DICT.ID				, editMenu									);
			addTool( FunctionalityID.MNU_EDIT_RENAME_DICT.ID				, editMenu									);
			addTool( FunctionalityID.MNU_EDIT_CUT.ID						, editMenu							, true	);
			addTool( FunctionalityID.MNU_EDIT_COPY.ID						, editMenu									);
			addTool( FunctionalityID.MNU_EDIT_PASTE.ID						, editMenu									);
			addTool( FunctionalityID.MNU_EDIT_SELECT_ALL.ID					, editMenu							, true	);
			addTool( FunctionalityID.MNU_EDIT_COPY_TO_FOLDER.ID				, editMenu							, true	);
			addTool( FunctionalityID.MNU_EDIT_MOVE_TO_FOLDER.ID				, editMenu									);
			addTool( FunctionalityID.MNU_EDIT_CHANGE_STATE.ID				, editMenu									);
			addTool( FunctionalityID.MNU_EDIT_DICT_PROPERTIES.ID			, editMenu									);
			addTool( FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO.ID			, editMenu									);
		}

		private static void createEditMenuTools( UltraToolbarsManager tbm )
		{
			// create root menu
			addRootTool( tbm, createPopupTool( MNU_EDIT_TOP ) );

			// create and add shortcut tools for edit menu
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_EDIT_DELETE_DICT				));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_EDIT_RENAME_DICT				));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_EDIT_CUT						));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_EDIT_COPY						));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_EDIT_PASTE						));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_EDIT_SELECT_ALL					));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_EDIT_COPY_TO_FOLDER				));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_EDIT_MOVE_TO_FOLDER				));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_EDIT_CHANGE_STATE				));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_EDIT_DICT_PROPERTIES			));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO			));	
		}
		#endregion

		#region private folder menu handling
		private static void createFolderMenuLayout( UltraToolbar tbMenu )
		{
			PopupMenuTool folderMenu = addTool( MNU_FOLDER_TOP, tbMenu ) as PopupMenuTool;

			addTool( FunctionalityID.MNU_FOLDER_CREATE_SUB_FOLDER.ID		, folderMenu								);
			addTool( FunctionalityID.MNU_FOLDER_REMOVE_FROM_TREE.ID			, folderMenu								);
			addTool( FunctionalityID.MNU_FOLDER_DELETE.ID					, folderMenu	 							);
			addTool( FunctionalityID.MNU_FOLDER_RENAME.ID					, folderMenu	 							);
			addTool( FunctionalityID.MNU_FOLDER_PROPERTIES.ID				, folderMenu	 							);

		}

			

		private static void createFolderMenuTools( UltraToolbarsManager tbm )
		{
			// create root menu
			addRootTool( tbm, createPopupTool( MNU_FOLDER_TOP ) );

			// create and add tools for folder menu
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_FOLDER_CREATE_SUB_FOLDER		));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_FOLDER_REMOVE_FROM_TREE		));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_FOLDER_DELETE					));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_FOLDER_RENAME					));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_FOLDER_PROPERTIES				));
		}
		#endregion

		#region private DPM handling
		/// <summary>
		/// Nothing is placed on the menu bar here. The DPM popup and its buttons exist only as root
		/// tools from createDPMMenuTools.
		/// </summary>
		private static void createDPMMenuLayout( UltraToolbar tbMenu )
		{
		}

		private static void createDPMMenuTools( UltraToolbarsManager tbm )
		{
			// create root menu
			addRootTool( tbm, createPopupTool( MNU_DPM_TOP ) );

			// create and add tools for DPM menu
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_DPM_DOWNLOAD_SETT_FROM_DEVICE	));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_DPM_UPLOAD_SETT_TO_DEVICE		));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_DPM_IMPORT_DPM_SETTINGS		));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_DPM_EXPORT_DPM_SETTINGS		));
		}

		#endregion

		#region private Settings handling
		private static void createSettingsMenuLayout( UltraToolbar tbMenu )
		{
			PopupMenuTool settingsMenu = addTool( MNU_SETTINGS_TOP, tbMenu ) as PopupMenuTool;

			addTool( FunctionalityID.MNU_SETT_GENERAL.ID					, settingsMenu	 							);
			addTool( FunctionalityID.MNU_SETT_OS_AUDIO_PROPERTIES.ID		, settingsMenu								);

		}
			

		private static void createSettingsMenuTools( UltraToolbarsManager tbm )
		{
			// create root menu
			addRootTool( tbm, createPopupTool( MNU_SETTINGS_TOP ) );

			// create ad add tools for settings menu
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_SETT_GENERAL					));
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_SETT_OS_AUDIO_PROPERTIES		));
		}
		#endregion
	
		#region private view menu handling
		private static void createViewMenuLayout( UltraToolbar tbMenu )
		{
			PopupMenuTool viewMenu = addTool( MNU_VIEW_TOP, tbMenu ) as PopupMenuTool;
			
			addTool ( FunctionalityID.MNU_VIEW_TOOLBAR.ID					, viewMenu	);
			addTool ( FunctionalityID.MNU_VIEW_STATUSBAR.ID					, viewMenu	);
			addTool ( FunctionalityID.MNU_VIEW_TREE.ID						, viewMenu	);
			addTool ( FunctionalityID.MNU_VIEW_GRIDLINES.ID					, viewMenu	);
			addTool ( FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER.ID		, viewMenu, true	);
			addTool ( FunctionalityID.MNU_VIEW_FILTERED_VIEW.ID				, viewMenu	, true);
			addTool ( FunctionalityID.MNU_VIEW_EDIT_FILTER.ID				, viewMenu	);
			// MNU_VIEW_SORT_TOP is created as a popup with no children. Entries using
			// MNU_VIEW_SORT_TEMP_PREFIX are meant to be added to it at run time.
			addTool ( FunctionalityID.MNU_VIEW_SORT_TOP.ID					, viewMenu	);
			addTool ( FunctionalityID.MNU_VIEW_COLUMNS_DIALOG.ID			, viewMenu	);
		}


		private static void createViewMenuTools( UltraToolbarsManager tbm )
		{		
			// create root menu
			addRootTool( tbm, createPopupTool( MNU_VIEW_TOP ) );

			// create ad add tools for view menu
			addRootTool( tbm, createStateButtonTool	( FunctionalityID.MNU_VIEW_TOOLBAR				));
			addRootTool( tbm, createStateButtonTool	( FunctionalityID.MNU_VIEW_STATUSBAR			));
			addRootTool( tbm, createStateButtonTool	( FunctionalityID.MNU_VIEW_TREE					));
			addRootTool( tbm, createStateButtonTool	( FunctionalityID.MNU_VIEW_GRIDLINES			));

			addRootTool( tbm, createButtonTool		( FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER));	
			addRootTool( tbm, createStateButtonTool	( FunctionalityID.MNU_VIEW_FILTERED_VIEW		));
			addRootTool( tbm, createButtonTool		( FunctionalityID.MNU_VIEW_EDIT_FILTER			));

			addRootTool( tbm, createPopupTool		( FunctionalityID.MNU_VIEW_SORT_TOP				));
			addRootTool( tbm, createButtonTool		( FunctionalityID.MNU_VIEW_COLUMNS_DIALOG		));					
		}
		#endregion
	
		#region private help menu handling
		private static void createHelpMenuLayout( UltraToolbar tbMenu )
		{
			PopupMenuTool helpMenu = addTool( MNU_HELP_TOP, tbMenu ) as PopupMenuTool;
			
			addTool ( FunctionalityID.MNU_HELP_CONTENTS.ID					, helpMenu	);
			addTool ( FunctionalityID.MNU_HELP_SYSTEM_CHECK.ID				, helpMenu, true );
			addTool ( FunctionalityID.MNU_HELP_ABOUT.ID						, helpMenu	);
		}


		private static void createHelpMenuTools( UltraToolbarsManager tbm )
		{
			// create root menu
			addRootTool( tbm, createPopupTool( MNU_HELP_TOP ) );

			// create ad add tools for help menu
			addRootTool( tbm, createButtonTool	( FunctionalityID.MNU_HELP_CONTENTS					));
			addRootTool( tbm, createButtonTool	( FunctionalityID.MNU_HELP_SYSTEM_CHECK				));
			addRootTool( tbm, createButtonTool	( FunctionalityID.MNU_HELP_ABOUT					));
		} 		
		#endregion
		
		#region private tree menu handling
		private static void createTreeMenuLayout( UltraToolbar tbMenu )
		{
			PopupMenuTool treeMenu = addTool( MNU_TREE_TOP, tbMenu ) as PopupMenuTool;
			// The tree menu is kept on the menu bar but hidden. Its tools exist and keep their
			// keys for use outside the bar.
			treeMenu.SharedProps.Visible = false;

			addTool ( FunctionalityID.MNU_TREE_CREATE_TOP_FOLDER.ID	, treeMenu	);
		}


		private static void createTreeMenuTools( UltraToolbarsManager tbm )
		{
			// create root menu
			addRootTool( tbm, createPopupTool( MNU_TREE_TOP ) );

			// create ad add tools for tree menu
			addRootTool( tbm, createButtonTool( FunctionalityID.MNU_TREE_CREATE_TOP_FOLDER	));
		} 		
		#endregion

		#region private toolinittools

		/// <summary>
		/// Shared defaults for every tool. The FunctionalityID overloads call this first and then
		/// overwrite Enabled, Caption and Visible.
		/// </summary>
		private static void initTool( ToolBase tool )
		{
			// if button was not initialized from toolbarconfig file -> create it programmatically
			// first init all dynamically created tools
			if( tool.SharedProps.Caption == "" )
			{
				// A tool with no caption from the resource file shows its key, so it is never
				// blank.
				tool.SharedProps.Caption = tool.Key;
			}

			// set default to disabled, the application is responsible for enabling it 
			tool.SharedProps.Enabled = false;

			// only modify toolstyle, since toolbar should be selected via .atb file
			if ( 		tool is PopupMenuTool  )
				tool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
			else
				tool.SharedProps.DisplayStyle = ToolDisplayStyle.DefaultForToolType;
		}

		/// <summary>
		/// This helper will create a popuptool for the given functionality id
		/// setting its caption as well and keyboard shortcut
		/// </summary>
		private static PopupMenuTool createPopupTool( FunctionalityID funcID )
		{
			// The caption is not taken from the key here, because the localized caption comes from
			// LocalizationID, which can differ from the key ID.
			PopupMenuTool popupMenu = createPopupTool( funcID.ID, false );
			// set local props
			initLocalizedToolProperties( popupMenu, funcID.LocalizationID );
			// init to invisible - will be set to visible at language change time
			popupMenu.SharedProps.Visible = false;

			return popupMenu;
		}

		private static void initLocalizedToolProperties( ToolBase tool, string sLocalizationID )
		{
			tool.SharedProps.Caption		= ResManWLStrings.GetString( sLocalizationID );
			tool.SharedProps.Shortcut		= getLocalizedToolShortcut( sLocalizationID );
		}

		// converts shortcut string into a Shortcut enum value
		// param: string locstring id with attached prefix SHORTCUT_
		// returns: Shortcut enum value
		private static Shortcut getLocalizedToolShortcut( string sLocalizationID )
		{
			Shortcut toolShortcut = Shortcut.None;
			// prefix shortcut and build full loc id
			string shortcutText	=	ResManWLStrings.GetString(SHORTCUT_LOCID_PREFIX+sLocalizationID, false).ToLower();

			// lowercased shortcut names are stored as keys in the ShortcutNamesAndValues hashtable
			// if the text is a known name, use its Shortcut value
			// if value is not found -> return None
			if ( ShortcutNamesAndValues.Contains( shortcutText ) )
			{
				// Every value in the table is a Shortcut, so after the Contains check this cast
				// succeeds.
				try
				{
					toolShortcut = (Shortcut)ShortcutNamesAndValues[shortcutText];
				}
				catch{}
			}

			return toolShortcut;
		}

		// static init method. Used internally
		private static PopupMenuTool createPopupTool( string sKey )
		{
			// A popup created from a plain string key uses that key as its localization ID. For
			// example, MNU_FILE_TOP must also exist as a string resource.
			return createPopupTool( sKey, true );
		}

		private static PopupMenuTool createPopupTool( string sKey, bool bSetCaption )
		{
			PopupMenuTool popupMenu = new PopupMenuTool( sKey );

			// When this is false, the caller sets the caption and shortcut itself. initTool then
			// only fills the caption with the key if it is still empty.
			if ( bSetCaption )
				initLocalizedToolProperties( popupMenu, sKey );

			initTool( popupMenu);

			return popupMenu;
		}

		/// <summary>
		/// This helper will create a statebuttontool for the given functionality id
		/// setting its initial enabled state, caption, tooltip text, keyboard shortcut
		/// as well as small and large image
		/// </summary>
		private static StateButtonTool createStateButtonTool( FunctionalityID funcID )
		{
			// initTool disables the button. The line after this call replaces that with the
			// controller's current enabled state.
			StateButtonTool stateButton =  createStateButtonTool( funcID.ID );
			// set enabled property
			stateButton.SharedProps.Enabled	= FunctionalityController.isFunctionalityEnabled( funcID);
			// set loc props
			initLocalizedToolProperties( stateButton, funcID.LocalizationID );
			// init to invisible - will be set to visible at language change time
			stateButton.SharedProps.Visible	= false;
			// set images for buttens with corresponding shortcut
			if (funcID == FunctionalityID.MNU_VIEW_FILTERED_VIEW)    // special handling of FilteredView Button
			{
				// The pressed image uses the same resource ID with "_ON" appended. For example, ID
				// "X" shows "X_ON" while the filter is active. Both the large and the small
				// pressed appearance get a red background.
				applyImage( stateButton, funcID.LocalizationID, funcID.LocalizationID+"" +
                    "_ON" );
				stateButton.SharedProps.AppearancesLarge.PressedAppearance.BackColor = Color.Red;
				stateButton.SharedProps.AppearancesSmall.PressedAppearance.BackColor = 
                     stateButton.SharedProps.AppearancesLarge.PressedAppearance.BackColor;

			}
			else
			     applyImage( stateButton, funcID.LocalizationID );
			// set toolbars overflow style for buttons without icon
			stateButton.MenuDisplayStyle =
				(stateButton.SharedProps.AppearancesSmall.Appearance.Image == null ?
				 StateButtonMenuDisplayStyle.DisplayCheckmark :
				 StateButtonMenuDisplayStyle.DisplayToolImage);

			return stateButton;
		}

		// static init method. Used internally 
		private static StateButtonTool createStateButtonTool( string sKey)
		{	
			StateButtonTool stateButton = new StateButtonTool( sKey );
			// use generic init magic
			initTool( stateButton );
	
			return stateButton;
		}

		/// <summary>
		/// This helper will create a buttontool for the given functionality id
		/// setting its initial enabled state, caption, tooltip text, keyboard shortcut
		/// as well as small and large image
		/// </summary>
		private static ButtonTool createButtonTool( FunctionalityID funcID )
		{
		
			// The ID is the tool key and LocalizationID selects the caption, shortcut and images.
			// The tool starts hidden until it is made visible elsewhere.
			ButtonTool tool		=	createButtonTool( funcID.ID );
			tool.SharedProps.Enabled	= FunctionalityController.isFunctionalityEnabled( funcID);
			// set loc props
			initLocalizedToolProperties( tool, funcID.LocalizationID );
			// init to invisible - will be set to visible at language change time
			tool.SharedProps.Visible	= false;

			// set images with corresponding shortcut
			applyImage( tool, funcID.LocalizationID );
				
			return tool;
		}

		// static init method. Used internally 
		private static ButtonTool createButtonTool( string sKey)
		{	
			ButtonTool newTool = new ButtonTool( sKey );
			// use generic init magic
			initTool( newTool );

			return newTool;
		}
		/// <summary>
		/// Add the tool given in the childtool argument to the parenttool.
		/// </summary>
		/// <param name="newToolKey">Key of the tool to create and add to the parent tool</param>
		/// <param name="parentTool">parent tool which will hold the newly created tool</param>	
		private static ToolBase addTool( string newToolKey, PopupMenuTool parentTool )
		{
			// Adds an instance of an already registered tool, with no separator before it.
			return addTool(newToolKey, parentTool, false);
		}
		
		/// <summary>
		/// Add the tool given in the childtool argument to the parenttool.
		/// Seperator is an optional parameter.
		/// </summary>
		/// <param name="newToolKey">Key of the tool to create and add to the parent tool</param>
		/// <param name="parentTool">parent tool which will hold the newly created tool</param>	
		/// <param name="bWithPrecedingSeparator">if true, the added tool will have a seperator before creating it. Ie.: the first entry in a group</param>
		private static ToolBase addTool( string newToolKey, PopupMenuTool parentTool, bool bWithPrecedingSeparator)
		{
			// Adds by key, so newToolKey must already be in the manager's Tools collection.
			ToolBase childTool		= parentTool.Tools.AddTool( newToolKey );
  			// IsFirstInGroup draws the separator before this instance only. The same tool in
  			// another menu or on the toolbar keeps its own setting.
  			childTool.InstanceProps.IsFirstInGroup = bWithPrecedingSeparator;		
			return childTool;
		}
		/// <summary>
		/// Add a tool to a toolbar.
		/// </summary>
		/// <param name="newToolKey">Key of the tool to create and add to the parent toolbar</param>
		/// <param name="parentToolbar">parent tool which will hold the newly created tool</param>	
		// param bWithPrecedingSeparator: if true, the added tool will have a seperator before creating it. Ie.: the first entry in a group
		private static ToolBase addTool( string newToolKey, UltraToolbar parentToolbar, bool bWithPrecedingSeparator)
		{
			// Same as the popup overload, but on a toolbar, where popups need special handling.
			ToolBase childTool		= parentToolbar.Tools.AddTool( newToolKey );

			// On a toolbar, a disabled popup would stay disabled, because it gets no chance to
			// update itself at popup time as it would on the menu bar.
			if( childTool.OwnerIsToolbar && childTool is PopupMenuTool )
			{
				// never disable popuptools on toolbar - they don't get the chance to
				// say enabled or disabled at popup time - as it would be done when
				// they are on the menubar tool
				childTool.SharedProps.Enabled = true;
			}

  			// Marks this instance as the start of a group, which puts a separator before it.
  			childTool.InstanceProps.IsFirstInGroup = bWithPrecedingSeparator;		
			return childTool;
		}
		
		// param newToolKey: Key of the tool to create and add to the parent toolbar
		// param parentToolbar: parent tool which will hold the newly created tool
		private static ToolBase addTool( string newToolKey, UltraToolbar parentToolbar)
		{
			return addTool( newToolKey, parentToolbar, false );
		}
		/// <summary>
		/// Add tools without parents to the tool collection.
		/// </summary>
		private static void addRootTool( UltraToolbarsManager tbm, ToolBase newTool)
	    {
			// A null tool is skipped, so a failed creation adds nothing.
			if( newTool == null )
				return;

			tbm.Tools.Add(newTool);
		}
		#endregion

		#region private image helper

		
		/// <summary>
		/// This helper method will apply the correct image to the given tool.
		/// It will use both large and small (iamge) for the tool.
		/// </summary>
		/// <see cref="ResManWLToolbarIcons"/>
		private static void applyImage( ToolBase tool, string imageResIDPrefix ) 
		 {		
			// Using the same prefix twice means the pressed-image branch below is skipped, so the
			// tool keeps its normal image when pressed.
			applyImage( tool, imageResIDPrefix, imageResIDPrefix);
		}
		private static void applyImage( ToolBase tool, string imageResIDPrefix, string imageResIDPrefixPressed ) 
		{		
			// apply small (menu and toolbar image) only for images which are available
			// to be able to get the space for toolbar only tools, ie. to allow correct alignment
			// with trash bin and pane layout button

			
			tool.SharedProps.AppearancesSmall.Appearance.Image			= ResManWLToolbarIcons.GetSmallImage(imageResIDPrefix);
			// apply large (toolbar image only)
  			tool.SharedProps.AppearancesLarge.Appearance.Image			= ResManWLToolbarIcons.GetLargeImage(imageResIDPrefix);

			// Change the Image only if the Selected Image is not identical with the normal
			if (imageResIDPrefix != imageResIDPrefixPressed)
			{
				// Runs only when the pressed prefix differs. The small and large pressed images
				// come from the resources for that prefix.
				tool.SharedProps.AppearancesSmall.PressedAppearance.Image	= ResManWLToolbarIcons.GetSmallImage(imageResIDPrefixPressed);
				tool.SharedProps.AppearancesLarge.PressedAppearance.Image	= ResManWLToolbarIcons.GetLargeImage(imageResIDPrefixPressed);
			}
		}
		
		#endregion
	
		#endregion // private methods
	}
}
