/*
 * Holds the application's functionality registry in static state and drives its enabling and
 * execution. initialize builds three chained EnabledFunctionalities levels (application, role, UI)
 * and forwards their add and remove events to the static events here. Every lookup goes through
 * the bottom UI level, which also searches the other two. The register methods fill the
 * application level with handlers and starting states, while context-dependent entries are added
 * to and removed from the UI level using handlers stored by the static constructor. Handlers run
 * only when enabled, present and not already running, and enable changes raise
 * FunctionalityEnabledChanged only when the state actually changes.
 */
#region Using directives

using System;
using System.Collections;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.API;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;

using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.DPM;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
	internal delegate void DelFunctionalityEnabledChanged(FunctionalityID funcID, Boolean bNewEnabledState);
	internal sealed class FunctionalityController
	{
        /// <summary>
        /// Raised with the new state by setFunctionalityEnabledState when a change took effect, and
        /// once per entry by fireEnabledStateChangedEvents.
        /// </summary>
        internal static event DelFunctionalityEnabledChanged FunctionalityEnabledChanged;
		/// <summary>
		/// Forwarded from additions at any of the three levels.
		/// </summary>
		internal static event DelFunctionalityAdded          FunctionalityAdded;
        /// <summary>
        /// Forwarded from the UI level only, the one level whose removal event is subscribed in
        /// initialize.
        /// </summary>
        internal static event DelFunctionalityRemoved        FunctionalityRemoved;

        /// <summary>
        /// Top of the chain; both register methods write their entries here.
        /// </summary>
        private static EnabledFunctionalities m_AppDependentFunctionalities;
		/// <summary>
		/// Middle level, child of the application level; the register methods in this class write
		/// to the application level rather than here.
		/// </summary>
		private static EnabledFunctionalities m_RoleDependentFunctionalities;
		/// <summary>
		/// Bottom level, returned by WorkListFunctionalities; context-dependent entries are added
		/// and removed here.
		/// </summary>
		private static EnabledFunctionalities m_UIDependentFunctionalities;
		
		/// <summary>
		/// Maps FunctionalityID.ID to the handler that addContextDependentFunctionality attaches;
		/// filled by the static constructor, so it is ready before initialize runs.
		/// </summary>
		private static Hashtable              m_hshUIDepFuncHandlers = new Hashtable();
		
		#region Event invocation funcions

		// Methods

        private static Boolean ViewNotProtected
        {
            // Read anew on each access; the register methods pass the value read at that moment
            // into the entries they create.
            get
            {
                return (!WorklistMainClass.CommandLineInfo.ViewProtected);
            }
        }

        private static Boolean DPMProtected
        {
            get
            {
                return (WorklistMainClass.CommandLineInfo.DPMProtected);
            }
        }

		private static void OnFunctionalityEnabledChanged(FunctionalityID funcID, Boolean bNewEnabledState)
		{
			if (FunctionalityEnabledChanged != null)
			{
				FunctionalityEnabledChanged(funcID, bNewEnabledState);
			}
		}
		
		private static void OnFunctionalityAdded(FunctionalityID funcID)
		{
			Trace.LogEnter("FunctionalityController", "OnFunctionalityAdded");
			if (FunctionalityAdded != null)
			{
				FunctionalityAdded(funcID);
			}
		}
		
		private static void OnFunctionalityRemoved(FunctionalityID funcID)
		{
			Trace.LogEnter("FunctionalityController", "OnFunctionalityRemoved");
			if (FunctionalityRemoved != null)
			{
				FunctionalityRemoved(funcID);
			}
		}

		#endregion
		
		#region Registration functions
		
		#region Initialize and deinitialize

		/// <summary>
		/// Runs before any static member is first used, so the context-dependent handlers exist
		/// even before initialize.
		/// </summary>
		static FunctionalityController()
		{
			registerContextDependentFunctionalities();
		}

		/// <summary>
		/// Must run before the register, context add and remove, execute and fire methods, which
		/// use the level fields without null checks. Calling it again replaces all three levels
		/// with new empty ones, so earlier entries no longer appear in lookups.
		/// </summary>
		internal static void initialize()
		{
			Trace.LogEnter("FunctionalityController", "initialize");
			// First call deinitialize (event removal)
			deinitialize();

			// Create object and register OnFunctionalityAdded event
			m_AppDependentFunctionalities = new EnabledFunctionalities();
			m_AppDependentFunctionalities.FunctionalityAdded += new DelFunctionalityAdded(OnFunctionalityAdded);
			
			// Each level is a child of the one above, so the UI level's lookups cover all three.
			m_RoleDependentFunctionalities = m_AppDependentFunctionalities.createNextLevelFunctionalitiesObject();
			m_RoleDependentFunctionalities.FunctionalityAdded += new DelFunctionalityAdded(OnFunctionalityAdded);

			m_UIDependentFunctionalities = m_RoleDependentFunctionalities.createNextLevelFunctionalitiesObject();
			m_UIDependentFunctionalities.FunctionalityAdded += new DelFunctionalityAdded(OnFunctionalityAdded);
            m_UIDependentFunctionalities.FunctionalityRemoved += new DelFunctionalityRemoved(OnFunctionalityRemoved);
		}
		
		/// <summary>
		/// Detaches the added-event forwarding and clears all three level fields.
		/// </summary>
		private static void deinitialize()
		{
			Trace.LogEnter("FunctionalityController", "deinitialize");
			if (m_AppDependentFunctionalities != null)
			{
				m_AppDependentFunctionalities.FunctionalityAdded -= new DelFunctionalityAdded(OnFunctionalityAdded);
				m_AppDependentFunctionalities = null;
			}

			if (m_RoleDependentFunctionalities != null)
			{
				m_RoleDependentFunctionalities.FunctionalityAdded -= new DelFunctionalityAdded(OnFunctionalityAdded);
				m_RoleDependentFunctionalities = null;
			}

			if (m_UIDependentFunctionalities != null)
			{
				m_UIDependentFunctionalities.FunctionalityAdded -= new DelFunctionalityAdded(OnFunctionalityAdded);
				m_UIDependentFunctionalities = null;
			}
		}

		#endregion
		
		/// <summary>
		/// Writes every entry into the application level and ignores appType. Three-argument calls
		/// give CanEnable true, while four-argument calls pass it explicitly; a false CanEnable
		/// keeps the entry off for good, as with Minimize under terminal services, where both flags
		/// are false. Calling this again without a new initialize adds nothing, because existing
		/// IDs are skipped. The sort entry has no handler, so it can be enabled but
		/// isFunctionalityExecutableNow always refuses it.
		/// </summary>
		internal static void registerAppDependentFunctionalities(WorklistAppType appType)
		{
			// ViewNotProtected, DPMProtected, the DPM settings flags and the speech-recognition
			// check are read once here, and the entries keep what was read.
			Trace.LogEnter("FunctionalityController", "registerAppDependentFunctionalities");

			// one application level -- all in one; appType is ignored
            EnabledFunctionalities allFunc = m_AppDependentFunctionalities;

            #region Register FILE menu functionalities
            //(3) Convert
			allFunc.addFunctionality(FunctionalityID.MNU_FILE_CONVERT, false,new DelVoidFunctionality(FunctionalityHandlers.convertSelectedDictations));
            //(6) Import
			allFunc.addFunctionality(FunctionalityID.MNU_FILE_IMPORT_DICT, true,new DelVoidFunctionality(FunctionalityHandlers.showImportDictationDialog));
            //(10) Play
            allFunc.addFunctionality(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE, false, new DelVoidFunctionality(FunctionalityHandlers.hiddenPlaySelectedDictation));
            //(11) Play Special instruction
            allFunc.addFunctionality(FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR, false, new DelVoidFunctionality(FunctionalityHandlers.hiddenPlaySelectedDictationSpecialInstruction));
            //(13) Speech Recognition
            allFunc.addFunctionality(FunctionalityID.MNU_FILE_SPEECH_RECOGNITION, false, Controllers.SRController.I.IsAnySREnabled, new DelVoidFunctionality(FunctionalityHandlers.sendSelectedDictationsToSR));
            //(14) Open Dictation
            allFunc.addFunctionality(FunctionalityID.MNU_FILE_OPEN_DICTATION, false,new DelVoidFunctionality(FunctionalityHandlers.openSimplePlayer));
            //(15) Send Now
            allFunc.addFunctionality(FunctionalityID.MNU_FILE_SEND_NOW, false, new DelVoidFunctionality(DictateFunctionalityHandlers.sendNow));
            //(17) Synchronize
            allFunc.addFunctionality(FunctionalityID.MNU_FILE_MOVE_FROM_LOCALWORK, true, new DelVoidFunctionality(FunctionalityHandlers.performLocalWorkSynchronize));
            //(20) Start DPM download
            allFunc.addFunctionality(FunctionalityID.MNU_FILE_START_DPM_DOWNLOAD, false, new DelVoidFunctionality(FunctionalityHandlers.performDPMManualDownload));
            //(21) Minimize
            allFunc.addFunctionality(FunctionalityID.MNU_FILE_MINIMIZE_APP, !APIHelper.IsRunningInTerminalServices, !APIHelper.IsRunningInTerminalServices, new DelVoidFunctionality(FunctionalityHandlers.minimizeApplication));
            //(22) Exit
            allFunc.addFunctionality(FunctionalityID.MNU_FILE_EXIT_APP, true, new DelVoidFunctionality(FunctionalityHandlers.exitApplication));
            #endregion
            
            #region Register EDIT menu functionalities
            //(30) Delete
			allFunc.addFunctionality(FunctionalityID.MNU_EDIT_DELETE_DICT, false, new DelVoidFunctionality(FunctionalityHandlers.deleteSelectedDictations));
            //(31) Rename
			allFunc.addFunctionality(FunctionalityID.MNU_EDIT_RENAME_DICT, false, new DelVoidFunctionality(FunctionalityHandlers.renameSelectedDictation));
            //(33) Cut
            allFunc.addFunctionality(FunctionalityID.MNU_EDIT_CUT, false, new DelVoidFunctionality(FunctionalityHandlers.clipboardCutSelectedDictation));
            //(34) Copy
			allFunc.addFunctionality(FunctionalityID.MNU_EDIT_COPY, false, new DelVoidFunctionality(FunctionalityHandlers.clipboardCopySelectedDictation));
            //(35) Paste
			allFunc.addFunctionality(FunctionalityID.MNU_EDIT_PASTE, false, new DelVoidFunctionality(FunctionalityHandlers.clipboardPasteSelectedDictation));
            //(36) Select All
			allFunc.addFunctionality(FunctionalityID.MNU_EDIT_SELECT_ALL, true, new DelVoidFunctionality(FunctionalityHandlers.selectAllDictation));
			//(37) Copy To Folder
			allFunc.addFunctionality(FunctionalityID.MNU_EDIT_COPY_TO_FOLDER, false, new DelVoidFunctionality(FunctionalityHandlers.copySelectedDictations));
            //(37) Move To Folder
            allFunc.addFunctionality(FunctionalityID.MNU_EDIT_MOVE_TO_FOLDER, false, new DelVoidFunctionality(FunctionalityHandlers.moveSelectedDictations));
            //(38) Change State
            allFunc.addFunctionality(FunctionalityID.MNU_EDIT_CHANGE_STATE, false, new DelVoidFunctionality(FunctionalityHandlers.changeSelectedDictationState));
            //(40) Properties
            allFunc.addFunctionality(FunctionalityID.MNU_EDIT_DICT_PROPERTIES, false, new DelVoidFunctionality(FunctionalityHandlers.showDictationPropertiesDialog));
            //(41) Delivery info
            allFunc.addFunctionality(FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO, false, new DelVoidFunctionality(FunctionalityHandlers.showDeliveryInfoDialog));
			//(42) Hotkey for opening properties dialog
            allFunc.addFunctionality(FunctionalityID.HOTKEY_SHOW_DICT_PROPERTIES, true, new DelVoidFunctionality(FunctionalityHandlers.ShowUiDependentDictationPropertiesDialog));
            #endregion

            #region Register Folder menu, UI dependent (independent part) functionalities
            //(50) Folder properties
			allFunc.addFunctionality(FunctionalityID.MNU_FOLDER_PROPERTIES, false, ViewNotProtected, new DelVoidFunctionality(FunctionalityHandlers.showActiveFolderNodeProperties));
			//(51) Remove from tree
            allFunc.addFunctionality(FunctionalityID.MNU_FOLDER_REMOVE_FROM_TREE, false, ViewNotProtected, new DelVoidFunctionality(FunctionalityHandlers.removeActiveFolderNodeFromList));
			//(52) Delete folder
            allFunc.addFunctionality(FunctionalityID.MNU_FOLDER_DELETE, false, ViewNotProtected, new DelVoidFunctionality(FunctionalityHandlers.deleteActiveFolderNodeFromDisk));
			//(60) Folder rename
            allFunc.addFunctionality(FunctionalityID.MNU_FOLDER_RENAME, false, ViewNotProtected, new DelVoidFunctionality(FunctionalityHandlers.renameActiveFolderNode));
			//(ctx) Create top folder
            allFunc.addFunctionality(FunctionalityID.MNU_TREE_CREATE_TOP_FOLDER, ViewNotProtected, ViewNotProtected, new DelVoidFunctionality(FunctionalityHandlers.createNewFolderNode));
            #endregion

            #region Register Tools menu functionalities
            //(75) DPM Config
            Boolean bEnabled = (!DPMProtected && UserSettController.QuickAccess.DPM_DPMConfigButtonEnabled);
            // bEnabled serves as both the starting state and CanEnable, so DPM config is fixed on
            // or off for the life of the entry; the same value is reused below for the
            // download-settings hotkey entry.
            allFunc.addFunctionality(FunctionalityID.MNU_DPM_CONFIG, bEnabled, bEnabled, new DelVoidFunctionality(FunctionalityHandlers.showDPMAdvSettings));
            //(76) DPM wizard
            Boolean bWizEnabled = (!DPMProtected && UserSettController.QuickAccess.DPM_DPMWizardButtonEnabled);
            // Same pattern, using the wizard's own settings flag.
            allFunc.addFunctionality(FunctionalityID.MNU_DPM_WIZARD, bWizEnabled, bWizEnabled, new DelVoidFunctionality(FunctionalityHandlers.showDPMWizard));
            //(76a) DPM Download Settings from Device
            Boolean bManualDownloadEnabled = false;
            // Starts disabled and stays off until enabled later, which can take effect only when
            // DPM is not protected.
            allFunc.addFunctionality(FunctionalityID.MNU_DPM_DOWNLOAD_SETT_FROM_DEVICE, bManualDownloadEnabled, !DPMProtected, new DelVoidFunctionality(FunctionalityHandlers.transferSettingsFromDPM));
            //(76b) DPM Upload Settings to Device
            Boolean bManualUploadEnabled = false;
            allFunc.addFunctionality(FunctionalityID.MNU_DPM_UPLOAD_SETT_TO_DEVICE, bManualUploadEnabled, !DPMProtected, new DelVoidFunctionality(FunctionalityHandlers.transferSettingsToDPM));
            //(76c) DPM Import DPM Settings
            Boolean bImportDPMSettings = (!DPMProtected);
            // Starting state and CanEnable are both !DPMProtected, so import and export start on
            // unless DPM is protected, in which case they can never be turned on.
            allFunc.addFunctionality(FunctionalityID.MNU_DPM_IMPORT_DPM_SETTINGS, bImportDPMSettings, !DPMProtected, new DelVoidFunctionality(FunctionalityHandlers.importDPMSettings));
            //(76d) DPM Export DPM Settings
            Boolean bExportDPMSettings = (!DPMProtected);
            allFunc.addFunctionality(FunctionalityID.MNU_DPM_EXPORT_DPM_SETTINGS, bExportDPMSettings, !DPMProtected, new DelVoidFunctionality(FunctionalityHandlers.exportDPMSettings));
            //(77) General settings
            allFunc.addFunctionality(FunctionalityID.MNU_SETT_GENERAL, true, new DelVoidFunctionality(FunctionalityHandlers.showGeneralSettingsDialog));
            //(78) OS Audio Properties
            allFunc.addFunctionality(FunctionalityID.MNU_SETT_OS_AUDIO_PROPERTIES, true, new DelVoidFunctionality(FunctionalityHandlers.showOSAudioPropertiesDialog));
            #endregion

            #region Register View menu functionalities
            //(95) Toobar
			allFunc.addFunctionality(FunctionalityID.MNU_VIEW_TOOLBAR, true, new DelVoidFunctionality(FunctionalityHandlers.toggleShowToolbar));
			//(96) Folder Tree
			allFunc.addFunctionality(FunctionalityID.MNU_VIEW_TREE, true, new DelVoidFunctionality(FunctionalityHandlers.toggleShowFolderTree));
			//(97) Statusbar
			allFunc.addFunctionality(FunctionalityID.MNU_VIEW_STATUSBAR, true, new DelVoidFunctionality(FunctionalityHandlers.toggleShowStatusbar));
			//(98) GridLines
			allFunc.addFunctionality(FunctionalityID.MNU_VIEW_GRIDLINES, true, new DelVoidFunctionality(FunctionalityHandlers.toggleShowGridLines));
            //(100) Refresh
            allFunc.addFunctionality(FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER, true, new DelVoidFunctionality(FunctionalityHandlers.synchronize));
			//(104) Filter view
			allFunc.addFunctionality(FunctionalityID.MNU_VIEW_FILTERED_VIEW, true, new DelVoidFunctionality(FunctionalityHandlers.toggleFilteringOfDictationList));
			//(106) Edit Filter
			allFunc.addFunctionality(FunctionalityID.MNU_VIEW_EDIT_FILTER, true, new DelVoidFunctionality(FunctionalityHandlers.showFilterDesignerDialog));
            //(105) Sort
            allFunc.addFunctionality(FunctionalityID.MNU_VIEW_SORT_TOP, false, true, null);
			//(107) Columns
			allFunc.addFunctionality(FunctionalityID.MNU_VIEW_COLUMNS_DIALOG, ViewNotProtected, ViewNotProtected, new DelVoidFunctionality(FunctionalityHandlers.showColumnSettingsDialog));
            #endregion

            #region Register Help menu functionalities
            //(130) Contents
            allFunc.addFunctionality(FunctionalityID.MNU_HELP_CONTENTS, true, new DelVoidFunctionality(FunctionalityHandlers.showHelpContents));
            //(131) About
            allFunc.addFunctionality(FunctionalityID.MNU_HELP_ABOUT, true, new DelVoidFunctionality(FunctionalityHandlers.showAboutBox));
            //(132) System Check
            allFunc.addFunctionality(FunctionalityID.MNU_HELP_SYSTEM_CHECK, true, new DelVoidFunctionality(FunctionalityHandlers.showSystemInfoDialog));
            #endregion
            
            #region Register functionalities not showing on menus or toolbars
			// F1 Help
			allFunc.addFunctionality(FunctionalityID.FUNC_SHOW_F1_HELP, true, new DelVoidFunctionality(FunctionalityHandlers.showF1HelpForActiveWindow));
			// Refresh by hotkey
			allFunc.addFunctionality(FunctionalityID.FUNC_REFRESH_BY_HOTKEY, true, new DelVoidFunctionality(FunctionalityHandlers.refreshByHotkey));
			// Hotkey for Copy (in active grid)
			allFunc.addFunctionality(FunctionalityID.FUNC_COPY_BY_HOTKEY, true, new DelVoidFunctionality(FunctionalityHandlers.clipboardCopySelectedDictationByHotkey));
			// Hotkey for Cut (in active grid)
			allFunc.addFunctionality(FunctionalityID.FUNC_CUT_BY_HOTKEY, true, new DelVoidFunctionality(FunctionalityHandlers.clipboardCutSelectedDictationByHotkey));
			// Hotkey for Paste (in active grid)
			allFunc.addFunctionality(FunctionalityID.FUNC_PASTE_BY_HOTKEY, true, new DelVoidFunctionality(FunctionalityHandlers.clipboardPasteSelectedDictationByHotkey));
			// Hotkey for performing DPM auto download
			allFunc.addFunctionality(FunctionalityID.FUNC_DPM_AUTO_DOWNLOAD, true, new DelVoidFunctionality(FunctionalityHandlers.performDPMAutoDownload));
			// Hotkey for showing DPM download settings
			allFunc.addFunctionality(FunctionalityID.FUNC_DPM_CONFIG_DOWNLOAD_SETTINGS, bEnabled, bEnabled, new DelVoidFunctionality(FunctionalityHandlers.showDPMAdvSettingsDownloadSettingsPage));
			// Hotkey for performing AutoPurge
			allFunc.addFunctionality(FunctionalityID.FUNC_AUTO_PURGE, true, new DelVoidFunctionality(FunctionalityHandlers.performAutoPurge));
            #endregion
        }
			
        /// <summary>
        /// Also writes into the application level, not m_RoleDependentFunctionalities, and ignores
        /// appType. Only the author role adds entries: two that start disabled with CanEnable true.
        /// Other roles add nothing.
        /// </summary>
        internal static void registerRoleDependentFunctionalities(WorklistAppType appType, enWorklistUserRoleEnum userRole)
		{
			Trace.LogEnter("FunctionalityController", "registerRoleDependentFunctionalities");

            // one application level -- all in one; appType is ignored
            EnabledFunctionalities funcRole = m_AppDependentFunctionalities;

            if (userRole == enWorklistUserRoleEnum.enAuthorRole)
            {
                //(45) Send by Email
                funcRole.addFunctionality(FunctionalityID.MNU_FILE_SEND_EMAIL, false, new DelVoidFunctionality(FunctionalityHandlers.manualEMailDictationIfPossible));
                //(46) Send by FTP
                funcRole.addFunctionality(FunctionalityID.MNU_FILE_UPLOAD_FTP, false, new DelVoidFunctionality(FunctionalityHandlers.manualFTPDictationIfPossible));
            }
		}
		
		#region UI dependent functionalities
		/// <summary>
		/// Only stores the handler; the entry itself appears when addContextDependentFunctionality
		/// is called.
		/// </summary>
		private static void registerContextDependentFunctionalities()
		{
			Trace.LogEnter("FunctionalityController", "registerContextDependentFunctionalities");
			//(53) Folder create subfolder
			addUIDepFuncToHsh(FunctionalityID.MNU_FOLDER_CREATE_SUB_FOLDER, new DelVoidFunctionality(FunctionalityHandlers.createSubFolderUnderActiveFolderNode));
		}
		/// <summary>
		/// The entry is added disabled and then enabled with an event, so subscribers get
		/// FunctionalityAdded followed by FunctionalityEnabledChanged(true), because the enable
		/// step sees false before and true after. If any level already holds the ID, the add is
		/// skipped but the enable still applies to the existing entry. An ID without a stored
		/// handler is added with a null handler, which can be enabled but never executes.
		/// </summary>
		internal static void addContextDependentFunctionality(FunctionalityID funcID)
		{
			Trace.LogEnter("FunctionalityController", "addContextDependentFunctionality");
			m_UIDependentFunctionalities.addFunctionality(funcID, false, getUIDepFuncHandlerFromHsh(funcID));

			// Then enable it; CanEnable may still keep it disabled
            setFunctionalityEnabledState(funcID, true, true);
		}
		/// <summary>
		/// Removes from the UI level only; an ID registered at the application level is not
		/// removed, yet FunctionalityRemoved is still raised.
		/// </summary>
		internal static void removeContextDependentFunctionality(FunctionalityID funcID)
		{
			Trace.LogEnter("FunctionalityController", "removeContextDependentFunctionality");
            m_UIDependentFunctionalities.removeFunctionality(funcID);
		}
		private static void addUIDepFuncToHsh(FunctionalityID funcID, DelVoidFunctionality funcHandler)
		{
			Trace.LogEnter("FunctionalityController", "addUIDepFuncToHsh");
			// Indexer assignment, so storing the same ID again replaces the earlier handler
			// instead of throwing.
			m_hshUIDepFuncHandlers[funcID.ID] = funcHandler;
		}
		/// <summary>
		/// Null for IDs with no stored handler.
		/// </summary>
		private static DelVoidFunctionality getUIDepFuncHandlerFromHsh(FunctionalityID funcID)
		{
			if(!m_hshUIDepFuncHandlers.Contains(funcID.ID))
			{
				return null;
			}
			return m_hshUIDepFuncHandlers[funcID.ID] as DelVoidFunctionality;
		}
		#endregion

		#endregion
		
		#region Execution functions
		/// <summary>
		/// Builds an ID from the string and runs it through the same checks as the typed overload.
		/// </summary>
		internal static void executeFunctionality(String sFunctionalityID)
		{
            Trace.LogEnter("FunctionalityController", "executeFunctionality", "{0}", sFunctionalityID);

            FunctionalityID funcToExecute = new FunctionalityID(sFunctionalityID, false);
			executeFunctionality(funcToExecute);
		}
        /// <summary>
        /// Unknown IDs are ignored. Setting the flag to true makes isFunctionalityExecutableNow
        /// refuse single-execute entries until it is cleared.
        /// </summary>
        internal static void setFunctionalityExecuted(FunctionalityID funcID, Boolean bNewExecutedState)
        {
            Trace.LogEnter("FunctionalityController", "setFunctionalityExecuted", "{0}", bNewExecutedState);

            Functionality funcNode = WorkListFunctionalities.getFunctionality(funcID);
            if (funcNode != null)
            {
                funcNode.BeingExecuted = bNewExecutedState;
            }
        }
        /// <summary>
        /// Refuses when the ID is unknown, disabled, has no handler, or is single-execute and
        /// already marked running; entries added through EnabledFunctionalities are all
        /// single-execute.
        /// </summary>
        internal static Boolean isFunctionalityExecutableNow(FunctionalityID funcID)
        {
            Trace.LogEnter("FunctionalityController", "isFunctionalityExecutableNow");

            Functionality funcNode = WorkListFunctionalities.getFunctionality(funcID);
            if (funcNode == null ||
                !funcNode.Enabled ||
                funcNode.FunctionalityExecutorHandler == null ||
                (funcNode.SingleExecute && funcNode.BeingExecuted))
            {
                return false;
            }
            return true;
        }
		/// <summary>
		/// Marks the entry running before calling the handler and clears the flag in finally, so an
		/// exception still leaves the entry runnable and then propagates; meanwhile a request for
		/// the same ID is refused. The handler is tried as DelVoidFunctionality with no arguments,
		/// then as DelAudioFunctionality and DelAdaptivePBFunctionality, both given the ID. A
		/// handler of any other type is skipped without error.
		/// </summary>
		internal static void executeFunctionality(FunctionalityID funcID)
		{
			Trace.LogEnter("FunctionalityController", "executeFunctionality");
			if (isFunctionalityExecutableNow(funcID))
			{
				Functionality funcNode = WorkListFunctionalities.getFunctionality(funcID);
				try
				{
					funcNode.BeingExecuted = true;
					DelVoidFunctionality delDel = funcNode.FunctionalityExecutorHandler as DelVoidFunctionality;
					if (delDel != null)
					{
						delDel();
					}
					else
					{
                        DelAudioFunctionality delDel2 = funcNode.FunctionalityExecutorHandler as DelAudioFunctionality;
						if(delDel2 != null)
						{
							delDel2(funcNode.FuncID);
						}
                        else
                        {
                            DelAdaptivePBFunctionality delDel3 = funcNode.FunctionalityExecutorHandler as DelAdaptivePBFunctionality;
                            if (delDel3 != null)
                            {
                                delDel3(funcNode.FuncID);
                            }

                        }
					}
				}
				finally
				{
					funcNode.BeingExecuted = false;
				}
			}
		}

		/// <summary>
		/// Returns false instead of throwing before initialize has run.
		/// </summary>
		internal static Boolean isFunctionalityEnabled(FunctionalityID funcID)
		{
			return (WorkListFunctionalities != null && 
				    WorkListFunctionalities.isFunctionalityEnabled(funcID));
		}
		/// <summary>
		/// Raises one event per entry across all three levels, application level first, whether or
		/// not its state changed; requires initialize to have run.
		/// </summary>
		internal static void fireEnabledStateChangedEvents()
		{
			Trace.LogEnter("FunctionalityController", "fireEnabledStateChangedEvents");
			foreach(Functionality funcNode in WorkListFunctionalities.AllFunctionalty)
			{
				OnFunctionalityEnabledChanged(funcNode.FuncID, funcNode.Enabled);
			}
		}
		/// <summary>
		/// Compares the state before and after rather than the request, so no event fires for
		/// unknown IDs, for a request equal to the current state, or when CanEnable blocks
		/// enabling. Example: an entry with CanEnable false asked for true stays false, before and
		/// after match, and nothing is raised. When the event does fire, bNewEnabledState equals
		/// the new state. bWithEvent false changes the state silently.
		/// </summary>
		internal static void setFunctionalityEnabledState(FunctionalityID funcID, Boolean bNewEnabledState, Boolean bWithEvent)
		{
			if (WorkListFunctionalities != null)
			{
				Boolean bOrigEnabled = isFunctionalityEnabled(funcID);
				WorkListFunctionalities.setFunctionalityEnabledState(funcID, bNewEnabledState);
				Boolean bEnabled = isFunctionalityEnabled(funcID);
				if (bWithEvent && bOrigEnabled != bEnabled)
				{
					OnFunctionalityEnabledChanged(funcID, bNewEnabledState);
				}
			}
		}
		internal static void enableFunctionality(FunctionalityID funcID)
		{
			setFunctionalityEnabledState(funcID, true, true);
		}
		internal static void disableFunctionality(FunctionalityID funcID)
		{
			setFunctionalityEnabledState(funcID, false, true);
		}
		#endregion
		#region Property
		/// <summary>
		/// The bottom level, so lookups through it search the application, role and UI levels in
		/// that order; null before initialize.
		/// </summary>
		private static EnabledFunctionalities WorkListFunctionalities
		{
			get
			{
				return m_UIDependentFunctionalities;
			}
		}
		#endregion
	}

	
}
