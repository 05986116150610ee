/*
 * Wraps a dictation property controller behind static members, so all of its state is shared
 * across the whole process. initialize must run first. It copies the property configuration file
 * into a config cache folder and chooses which file to load. It then initializes the controller,
 * backing up, converting or replacing the file if loading fails, and gets the file manager and
 * configuration from it. Finally it builds lookup tables of property information keyed by
 * identifier. Later calls read these tables to get enum texts, display names and property info, or
 * pass file operations to the file manager and then update the folder data set and the
 * controller's cache. deinitialize nulls the tables and shuts down the controller, so the lookups
 * fail until initialize runs again.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// Content wrapper for DictController.dll's functions and objects
	/// </summary>
	internal sealed class DictContWrapper
	{
		#region Constructor

		/// <summary>
		/// Private, so the class is used only through its static members and shared state.
		/// </summary>
		private DictContWrapper()
		{
			Trace.LogEnter("DictContWrapper", "DictContWrapper");
		}

		#endregion

		#region Constants

		internal const int HIGH_PRIORITY_VALUE = 8;
		internal const int MAX_INTRUCTION_MARK_NUMBER_IN_DSS = 16;

		#endregion

		#region Public properties

		/// <summary>
		/// Identifiers of the properties flagged as custom, in configuration order; null until
		/// initialize runs.
		/// </summary>
		internal static string[] CustomPropertyIdentifiers { get { return m_arCustomPropertyIds; } }

		internal static DictationPropertyControl DictPropController { get { return m_dictPropController; } }

		internal static IDictationFileManager DictFileMan { get { return m_dictFileMan; } }

		internal static IDictationPropertyInformation[] AllDictPropInfos { get { return m_arrPropInfos; } }

		internal static string[] AllDictPropIDs { get { return m_arrPropIDs; } }

		internal static DictationPropertyUI DictPropUI { get { return m_dictpropui; } }

		#endregion

		/// <summary>
		/// Matches without regard to case by lowercasing both sides and skips null entries, so
		/// "author" matches "Author". Needs initialize to have filled m_arrPropIDs.
		/// </summary>
		internal static bool isExistingDictPropertyID(string sID)
		{
			string sPropID;
			string sSearchedID = sID.ToLower();

			for (int i = 0; i < m_arrPropIDs.Length; i++)
			{
				sPropID = m_arrPropIDs[i];
				if ((sPropID != null) && (sPropID.ToLower() == sSearchedID))
				{
					return true;
				}
			}
			return false;
		}

		#region dictation priority related

		/// <summary>
		/// Checks if dictation has urgent priority
		/// Called on the View Thread
		/// </summary>
		/// <param name="iPriorityValue"></param>
		/// <returns></returns>
		internal static bool isUrgent(int iPriorityValue)
		{
			// Both the urgency decision and the color come from user settings, not from the
			// dictation file.
			Trace.LogEnter("DictContWrapper", "isUrgent", "{0}", iPriorityValue);
			return UserSettController.I.IsPriorityUrgent(iPriorityValue);
		}

		/// <summary>
		/// Called on the View Thread
		/// </summary>
		/// <param name="iPriorityValue"></param>
		/// <returns></returns>
		internal static Color getPriorityColor(int iPriorityValue)
		{
			Trace.LogEnter("DictContWrapper", "getPriorityColor", "{0}", iPriorityValue);
			return UserSettController.I.GetPriorityColor(iPriorityValue);
		}

		#endregion

		#region special instructions

		//checks if file is a special instruction file of another dictation file
		internal static bool isSpecInstrFile(string sFileSpec)
		{
			Trace.LogEnter("DictContWrapper", "isSpecInstrFile", "{0}", sFileSpec);
			string sFullFileNameExtToBeCheckedLower, sFileNameExtLower;
			// The name without extension keeps its directory, so the stripped name points to a
			// sibling file in the same folder.
			sFullFileNameExtToBeCheckedLower = DirectoryHelper.getFullFileNameWithoutExtension(sFileSpec).ToLower();
			sFileNameExtLower = DirectoryHelper.getFileExtension(sFileSpec, true).ToLower();
			int iSpecialPostfixLen = -1;
			// An "_i" postfix takes precedence over a bare "i", and the length checks keep the
			// stripped name from being empty. For example, c:\d\rep_i.dss strips two characters
			// and c:\d\repi.dss strips one; both then check for c:\d\rep plus the lowercased
			// extension.
			if ((sFullFileNameExtToBeCheckedLower.Length != 2) && (sFullFileNameExtToBeCheckedLower.EndsWith("_i")))
			{
				iSpecialPostfixLen = 2;
			}
			else if ((sFullFileNameExtToBeCheckedLower.Length != 1) && (sFullFileNameExtToBeCheckedLower.EndsWith("i")))
			{
				iSpecialPostfixLen = 1;
			}
			if (iSpecialPostfixLen == -1)
			{
				return false;
			}
			sFullFileNameExtToBeCheckedLower = sFullFileNameExtToBeCheckedLower.Substring(0, sFullFileNameExtToBeCheckedLower.Length - iSpecialPostfixLen);
			// The file counts as a special instruction file only if the base dictation file
			// exists; a name ending in i with no such file returns false.
			return DirectoryHelper.CommonFastFileExists(sFullFileNameExtToBeCheckedLower + sFileNameExtLower);
		}

		#endregion

		#region check locking state

		/// <summary>
		/// checks if dictation is locked for the current user
		/// if it is unlocked and it is in suspended state and the last user is not empty and 
		/// doesn't equal to the current user then dictation is still locked maybe taken by a transcriptionist
		/// </summary>
		/// <param name="bLockedByState"></param>
		/// <param name="dictState"></param>
		/// <param name="sLastUser"></param>
		/// <returns></returns>
		internal static bool isLockedForCurrentUser(bool bLockedByState, enDictationState dictState, string sLastUser)
		{
			Trace.LogEnter("DictContWrapper", "isLockedForCurrentUser", "{0}, {1}", bLockedByState, sLastUser);
			// A lock set by state is never cleared here; only an unlocked dictation can become
			// locked.
			if (!bLockedByState)
			{
				sLastUser = (sLastUser != null) ? sLastUser.Trim() : "";

				// For example, an unlocked suspended dictation whose last user is userA, while the
				// active author profile is userB, counts as locked. If the last user is empty or
				// whitespace, or equals the active profile, it stays unlocked.
				if ((WorkflowManager.isStateInSuspended(dictState))
					&& (sLastUser != "")
					&& (!StringHelper.compare(sLastUser, UserSettController.QuickAccess.Rules_ActiveAuthorProfileName, true)))
				{
					bLockedByState = true;
				}
			}

			return bLockedByState;
		}
		#endregion

		#region Properties used by outer modules

		//don't assume to be localized since not standard property

		internal static string AuthorDisplayText
		{
			get
			{
				// Needs initialize and a property with the identifier Author. Otherwise the lookup
				// gives null and reading DisplayName throws; the Status and LastModified texts
				// below depend on their identifiers in the same way.
				return (m_hshPropInfos["Author"] as IDictationPropertyInformation).DisplayName;
			}
		}

		internal static string StateDisplayText
		{
			get { return (m_hshPropInfos["Status"] as IDictationPropertyInformation).DisplayName; }
		}

		internal static string LastModifiedTimeDisplayText
		{
			get { return (m_hshPropInfos["LastModified"] as IDictationPropertyInformation).DisplayName; }
		}
		#endregion

		#region System Settings - synchronizeDictPropConfFile, determineDictPropConfFile used by Initialize()

		/// <summary>
		/// Called on controller startup:
		/// - Synchronizes file in LOCAL_SETTING dir to CONFIG_CACHE dir
		/// 
		/// Called on ASR Controller start
		/// </summary>
		private static void synchronizeDictPropConfFile()
		{
			// Runs at most once per process. The flag is set before any work, so a failed copy is
			// not retried, and deinitialize does not reset it.
			if (m_bSynchronizationStarted)
			{
				return;
			}
			m_bSynchronizationStarted = true;

			string sDestPath = DirectoryHelper.CONFIG_CACHE_FOLDER;
			try
			{
				DirectoryHelper.createDirectory(sDestPath);
			}
			catch (Exception ex)
			{
				Trace.LogError("Couldn't create user's config cache folder: " + sDestPath + "\n" + ex.Message);
			}

			if (DirectoryHelper.directoryExists(sDestPath))	//required also in case of creation errors
			{
				//always use and copy file specified in registry to config cache folder
				string sSysPath = CommonRegistrySettings.CommonInstance.PropertyConfigurationFileFromRegistry;

				// The copy keeps the source file name. determineDictPropConfFile uses the registry
				// file itself while it exists, and finds a cached copy only under its fixed file
				// name.
				if ((sSysPath != "") && (DirectoryHelper.CommonFastFileExists(sSysPath)))
				{
					//directly copy file if available
					try
					{
						DirectoryHelper.copyFileWithReadOnlyClear(sSysPath, DirectoryHelper.addMissingBackslash(sDestPath) + DirectoryHelper.getFileName(sSysPath));
					}
					catch (Exception ex)
					{
						Trace.LogError("An error occurred while copying system sett. file to config cache: " + sDestPath + "\n" + ex.Message);
					}
				}
			}
		}

		private static DetermineSettFileRetVal determineDictPropConfFile()
		{
			// Tries in this order: the file named in the registry, then the fixed-name file in the
			// config cache folder, then the fixed-name file in the installation path. Only the
			// last choice is marked Saveable, and its existence is checked by initialize, not
			// here.
			DetermineSettFileRetVal rv = new DetermineSettFileRetVal();	//default: .Saveable = false

			//determine sys sett file
			string sSysPath = CommonRegistrySettings.CommonInstance.PropertyConfigurationFileFromRegistry;

			if ((sSysPath == "") || (!DirectoryHelper.CommonFastFileExists(sSysPath)))
			{
				//try config cache folder next
				sSysPath = DirectoryHelper.CONFIG_CACHE_FOLDER + "GALNENIA.SpeechExec.DictationPropConfiguration.xml";

				if (!DirectoryHelper.CommonFastFileExists(sSysPath))
				{
					//fall back to install folder and make it saveable because it's not installed in program files folder
					sSysPath = CommonRegistrySettings.CommonInstance.InstallationPath + "GALNENIA.SpeechExec.DictationPropConfiguration.xml";
					rv.Saveable = true;
				}
			}

			rv.SysSettFile = sSysPath;
			return rv;
		}

		#endregion

		internal static string DPM2Path
		{
			set
			{
				// Needs initialize first, because both the file manager and the controller must
				// exist.
				DictFileMan.DPM2Path = value;
				m_dictPropController.DPM2Path = value;
			}
		}

		internal static string[] ExcludeDpmVoicePromptDirectories(string[] directories)
		{
			return m_dictFileMan.ExcludeDpmVoicePromptDirectories(directories);
		}

		internal static void initialize()
		{
			Trace.LogEnter("DictContWrapper", "initialize");
			//check for system sett file
			synchronizeDictPropConfFile();

			//determine values to load file		
			string sPropCfgFile = m_sLoadedPropCfgFile = determineDictPropConfFile().SysSettFile;

			//throw exception if not found to notify sency
			if (!DirectoryHelper.CommonFastFileExists(sPropCfgFile))
			{
				throw new ExFileNotFound("File not found!", sPropCfgFile);
			}

			Trace.Log("DictContWrapper.initialize: " + sPropCfgFile);
			m_dictPropController = new DictationPropertyControl();

			// If loading fails: back the file up to .bkp, convert it with the updater and retry.
			// If that also fails, write a default configuration over the file, retry and warn the
			// user; if no default can be written, throw the localized error wrapping the last
			// exception. Backup and conversion errors are swallowed so the retry still happens,
			// and a failure of the last retry propagates.
			try
			{
				//initialize with good file
				m_dictPropController.Initialize(sPropCfgFile);
			}
			catch
			{
				//backup and update (convert) existing file
				try
				{
					DirectoryHelper.copyFileWithReadOnlyClear(sPropCfgFile, sPropCfgFile + ".bkp");
				}
				catch
				{
					//continue checking if file is old or new
				}

				DictationPropertyConfigUpdater updater = new DictationPropertyConfigUpdater();

				//check if file is old => replace it with new one
				try
				{
					StringCollection addedPropertyStringCollection;
					StringCollection removedPropertyStringCollection;
					// The lists of added and removed properties are not used here.
					updater.Update(sPropCfgFile, CommonRegistrySettings.CommonInstance.UILanguage, out addedPropertyStringCollection, out removedPropertyStringCollection);
				}
				catch
				{ }

				//try again initialization with updated version
				try
				{
					m_dictPropController.Initialize(sPropCfgFile);
				}
				catch (Exception ex)
				{
					if (updater.CreateDefaultPropConfigFile(CommonRegistrySettings.CommonInstance.UILanguage, sPropCfgFile))
					{
						//try again initialization with new default one
						m_dictPropController.Initialize(sPropCfgFile);
						FormManager.MsgBox(WLResIDs.MESSAGE_WARNING_DICT_PROP_CONFIG_REPLACED, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC);
					}
					else
					{
						//notify caller
						throw new Exception(ResManWLStrings.GetString(WLResIDs.MESSAGE_ERROR_DICT_PROP_CONFIG_XML_COULD_NOT_BEEN_UPDATED), ex);
					}
				}
			}

			//enable support for multiple types of formatted files
			m_dictPropController.SupportMixedEnvironment = true;

			//managers
			m_dictPropController.GetDictationFileManager(ref m_dictFileMan);
			m_dictPropController.GetDictationPropertyConfiguration(ref m_dictPropConfig);

			m_dictPropConfig.GetDictationPropertyInformationForAll(ref m_arrPropInfos);
			//create hash tables with property IDs as keys
			m_hshPropInfos = new System.Collections.Hashtable(m_arrPropInfos.Length);
			m_hshMultiEnumPropInfos = new System.Collections.Hashtable(3);	//for Final and Certified-By
			StringCollection arrPropIDs = new StringCollection();
			System.Collections.ArrayList arrCustomPropertyIds = new System.Collections.ArrayList();
			// Builds all lookups from one property list: every property by identifier,
			// multiple-enumeration properties by identifier, and arrays of all IDs and custom IDs
			// in configuration order. Hashtable.Add throws on a duplicate identifier, which aborts
			// initialize after the controller is already set up.
			for (int i = 0; i < m_arrPropInfos.Length; i++)
			{
				arrPropIDs.Add(m_arrPropInfos[i].PropertyIdentifier);
				m_hshPropInfos.Add(m_arrPropInfos[i].PropertyIdentifier, m_arrPropInfos[i]);
				if (m_arrPropInfos[i].Type == enBasicTypes.type_multiple_enumeration)
				{
					m_hshMultiEnumPropInfos.Add(m_arrPropInfos[i].PropertyIdentifier, m_arrPropInfos[i]);
				}

				if (m_arrPropInfos[i].CustomProperty)
				{
					arrCustomPropertyIds.Add(m_arrPropInfos[i].PropertyIdentifier);
				}
			}

			m_arCustomPropertyIds = (string[])arrCustomPropertyIds.ToArray(typeof(string));

			//create separate string array for faster performance
			m_arrPropIDs = new string[arrPropIDs.Count];
			arrPropIDs.CopyTo(m_arrPropIDs, 0);

			// Done last because it reads the configuration path recorded above.
			m_dictpropui = createDictPropUI();
		}

		internal static void initDictationCaching()
		{
			// The cache configuration lives in a DictCache folder under the user root. The
			// controller must already exist, so initialize has to run first.
			string sPath = System.IO.Path.Combine(DirectoryHelper.USER_ROOT_FOLDER, "DictCache");
			string sConfigPath = System.IO.Path.Combine(sPath, "CacheConfig.xml");
			m_dictPropController.InitalizeCache(sConfigPath);
		}

		internal static void saveDictationCache()
		{
			// Does nothing before initialize or after deinitialize; save errors are logged and not
			// passed on.
			if (m_dictPropController != null)
			{
				try
				{
					m_dictPropController.SaveCache();
				}
				catch (Exception ex)
				{
					Trace.LogError(ex);
				}
			}
		}

		internal static void deinitialize()
		{
			Trace.LogEnter("DictContWrapper", "deinitialize");
			// Only tables and managers are cleared. m_sLoadedPropCfgFile and the synchronization
			// flag keep their values, so a later initialize skips synchronizeDictPropConfFile.
			m_arrPropInfos = null;
			m_hshPropInfos = null;
			m_hshMultiEnumPropInfos = null;
			m_arrPropIDs = null;
			m_dictpropui = null;
			m_dictPropConfig = null;
			m_dictFileMan = null;

			//allow deinitialize to be callable multiple times!
			if (m_dictPropController != null)
			{
				// Nulling the controller makes a repeated call skip DeInitialize.
				m_dictPropController.DeInitialize();
				m_dictPropController = null;
			}
		}
		#region create the DictPropUI instance

		internal static DictationPropertyUI createDictPropUI()
		{
			Trace.LogEnter("DictContWrapper", "createDictPropUI");
			//loadedPropCfgFile is saved during initialize

			DictationPropertyUI dictPropUI = new DictationPropertyUI();

			// Uses the configuration path recorded by initialize; before that, the path is an
			// empty string.
			dictPropUI.Initialize(m_sLoadedPropCfgFile, WorklistMainClass.AppType);

			// The titles come from one comma-separated localized string, so no title can contain a
			// comma.
			dictPropUI.TabTitles = ResManWLStrings.GetString(WLResIDs.DICT_PROP_DLG_TAB_TITLES).Split(',');

			//make sure the alway-read-only-properties are read-only now!
			StringCollection arroReadOnlyPropIDs = new StringCollection();
			arroReadOnlyPropIDs.Add("Status"); //timestamps are initialized on creation and thus not read-only
			dictPropUI.AlwaysReadOnlyPropIDs = arroReadOnlyPropIDs;

			return dictPropUI;
		}
		#endregion create the DictPropUI member
		#region dictation file operations

		internal static void clearReadOnlyDictationFlagSafe(string sDictFileSpec)
		{
			Trace.LogEnter("DictContWrapper", "clearReadOnlyDictationFlagSafe", "{0}", sDictFileSpec);
			// Any failure is ignored, and the caller continues even if the flag stays set.
			try
			{
				//set file to not read-only now using standard method because fast method may look into the cache only
				DictFileMan.HandleReadOnlyFlag(sDictFileSpec, false);

			}
			catch
			{ }
		}

		#region Delete, Copy, CopyWithNewName, Move

		internal static void deleteDictation(string sDictFileSpec)
		{
			Trace.LogEnter("DictContWrapper", "deleteDictation", "{0}", sDictFileSpec);
			// FileInfo caches Exists, so Refresh is needed after deleting and before the second
			// check.
			FileInfo dictFileinfo = new FileInfo(sDictFileSpec);
			//If file does not exist there is nothing to do
			if (dictFileinfo.Exists)
			{
				isDPMFile(sDictFileSpec);

				try
				{
					clearReadOnlyDictationFlagSafe(sDictFileSpec);

					DictFileMan.Delete(sDictFileSpec);
				}
				catch
				{
					throw;
				}

				// The controller's cache entry is dropped only after a successful delete, because
				// a failed delete throws before this line.
				DictPropController.DeleteFileFromCache(sDictFileSpec);

				dictFileinfo.Refresh();
			}

			//Refresh/Delete entry from DataSet
			if (!dictFileinfo.Exists)
			{
				// The data set entry is removed whenever no file remains, including when the file
				// never existed.
				FolderDSManager.I.deleteDictationEntry(sDictFileSpec);
			}
		}

		internal static void copyDictation(string sSourceDictFileSpec, string sTargetPath)
		{
			Trace.LogEnter("DictContWrapper", "copyDictation", "{0}, {1}", sSourceDictFileSpec, sTargetPath);

			if (!isDPMFile(sSourceDictFileSpec))
			{
				isDPMFile(sTargetPath);
			}


			try
			{
				// An inaccessible source is skipped without an exception: nothing is copied and
				// the data set is not touched.
				if (DictFileMan.CanAccess(sSourceDictFileSpec))
				{
					DictFileMan.Copy(sSourceDictFileSpec, sTargetPath);

					WorkflowManager.DictFiles Files = new WorkflowManager.DictFiles(sSourceDictFileSpec, sTargetPath);

					// Refreshes the entry for the path that WorkflowManager.DictFiles derives from
					// the source and target.
					FolderDSManager.I.refreshDictationEntry(Files.TmpDictFileSpec);
				}
			}
			catch
			{
				throw;
			}
		}

		internal static void copyDictationWithNewName(string sSourceDictFileSpec, string sTargetDictFileSpec)
		{
			Trace.LogEnter("DictContWrapper", "copyDictationWithNewName", "{0}, {1}", sSourceDictFileSpec, sTargetDictFileSpec);


			// Also skips an inaccessible source without an exception; the target entry is
			// refreshed under the given file name.
			if (DictFileMan.CanAccess(sSourceDictFileSpec))
			{
				isDPMFile(sTargetDictFileSpec);
				try
				{
					DictFileMan.CopyAndRename(sSourceDictFileSpec, sTargetDictFileSpec);

					FolderDSManager.I.refreshDictationEntry(sTargetDictFileSpec);
				}
				catch
				{
					throw;
				}
			}

		}

		internal static void moveDictation(string sSourceDictFileSpec, string sTargetDictFileSpec)
		{
			Trace.LogEnter("DictContWrapper", "moveDictation", "{0}, {1}", sSourceDictFileSpec, sTargetDictFileSpec);

			if (DictFileMan.CanAccess(sSourceDictFileSpec))
			{
				if (!isDPMFile(sSourceDictFileSpec))
				{
					isDPMFile(sTargetDictFileSpec);
				}


				try
				{
					DictFileMan.Move(sSourceDictFileSpec, sTargetDictFileSpec);

					// Removes the source entry and refreshes the target so the data set follows
					// the moved file.
					FolderDSManager.I.deleteDictationEntry(sSourceDictFileSpec);
					FolderDSManager.I.refreshDictationEntry(sTargetDictFileSpec);
				}
				catch
				{
					throw;
				}
			}

		}
		#endregion Delete, Copy, CopyWithNewName, Move

		#endregion dictation file operations
		#region information retrieval

		internal static IDictationProperty getDictationPropertyObject(string sFile)
		{
			Trace.LogEnter("DictContWrapper", "getDictationPropertyObject", "{0}", sFile);
			IDictationProperty dictProp = null;
			try
			{
				// Files on the DPM drive are read but not written to the controller's cache. Any
				// failure is logged and returns null, so callers must check for null.
				DictPropController.GetDictationProperty(sFile, ref dictProp);
				if (!IsDPMPath(sFile))
				{
					m_dictPropController.SaveFileToCache(dictProp);
				}
			}
			catch (Exception e)
			{
				Trace.LogError("DictContWrapper.getDictationPropertyObject: couldn't get dict. prop. object for: " + sFile);
				Trace.LogError(e);
				dictProp = null;
			}
			return dictProp;
		}

		internal static IDictationFileAudioInformation getDictationAudioInfoObject(string sFile)
		{
			Trace.LogEnter("DictContWrapper", "getDictationAudioInfoObject", "{0}", sFile);
			IDictationFileAudioInformation dictAudioInfo = null;
			try
			{
				DictPropController.GetDictationFileAudioInformation(sFile, ref dictAudioInfo);
			}
			catch (Exception e)
			{
				Trace.LogError("DictContWrapper.getDictationAudioInfoObject: couldn't get dict. audio info object for: " + sFile);
				Trace.LogError(e);
				dictAudioInfo = null;
			}
			return dictAudioInfo;
		}

		/// <summary>
		/// Return dictation property info structure for given ID
		/// </summary>
		/// <param name="sID"></param>
		/// <returns></returns>
		internal static IDictationPropertyInformation getDictationPropertyInfoObject(string sID)
		{
			IDictationPropertyInformation propInfo = null;
			try
			{
				// A missing ID gives null from the Hashtable. A null ID, or a call before
				// initialize, throws; that is caught and also returns null.
				propInfo = m_hshPropInfos[sID] as IDictationPropertyInformation;
			}
			catch
			{
				propInfo = null;
			}
			return propInfo;
		}

		internal static DictationInformation getDictationInfo(string sFile)
		{
			Trace.LogEnter("DictContWrapper", "getDictationInfo", "{0}", sFile);
			DictationInformation dictInfo = null;
			try
			{
				dictInfo = DictPropController.GetDictationInformation(sFile);
			}
			catch (Exception e)
			{
				Trace.LogError("DictContWrapper.getDictationInfo: couldn't get composite dict. info for: " + sFile);
				Trace.LogError(e);
				dictInfo = null;
			}
			return dictInfo;
		}

		internal static string getEnumText(string sPropertyID, int iEnumValue)
		{
			Trace.LogEnter("DictContWrapper", "getEnumText", "{0}, {1}", sPropertyID, iEnumValue);
			// Returns the identifier of the first enum entry with the given value, or "" when the
			// property or value is unknown. Unlike getDictationPropertyInfoObject, an exception
			// during the lookup is not caught.
			IDictationPropertyInformation propInfo = m_hshPropInfos[sPropertyID] as IDictationPropertyInformation;

			//all some kind of "unknown"
			string sEnumText = "";
			if (propInfo != null)
			{
				foreach (IEnumDescription enumerator in propInfo.EnumValues)
				{
					if (enumerator.Value == iEnumValue)
					{
						sEnumText = enumerator.Identifier;
						break;
					}
				}
			}
			return sEnumText;
		}

		internal static bool isMultiEnum(string sPropertyID)
		{
			Trace.LogEnter("DictContWrapper", "isMultiEnum", "{0}", sPropertyID);
			// Only properties of type multiple enumeration were put into this table by initialize.
			return m_hshMultiEnumPropInfos.ContainsKey(sPropertyID);
		}

		internal static string[] getMultiEnumTextArray(string sPropertyID, string sMultiEnumValueList)
		{
			// An empty result still splits into one empty string, so the array always has at least
			// one element.
			return getMultiEnumText(sPropertyID, sMultiEnumValueList).Split(';');
		}

		internal static string getMultiEnumText(string sPropertyID, string sMultiEnumValueList)
		{
			Trace.LogEnter("DictContWrapper", "getMultiEnumText", "{0}, {1}", sPropertyID, sMultiEnumValueList);

			string text = "";
			//check for empty values
			if ((sMultiEnumValueList != null) && (sMultiEnumValueList != ""))
			{

				IDictationPropertyInformation propInfo = m_hshMultiEnumPropInfos[sPropertyID] as IDictationPropertyInformation;

				if (propInfo != null)
				{
					// The value list holds comma-separated numbers. Each number is mapped to its
					// enum identifier, and the identifiers are joined with semicolons. With values
					// 1 = A and 3 = C, "1,3" gives "A;C". Numbers without an enum entry are left
					// out, and a property that is not a multiple enumeration gives "".
					string[] arIndexList = sMultiEnumValueList.Split(',');
					for (int i = 0; i < arIndexList.Length; i++)
					{
						foreach (IEnumDescription enumerator in propInfo.EnumValues)
						{
							if (enumerator.Value == NumberHelper.innerStringToInt(arIndexList[i]))
							{
								StringHelper.addPostfixIfNotEmpty(ref text, ";");

								text += enumerator.Identifier;
								break;
							}
						}
					}
				}
			}
			return text;
		}

		internal static bool isSpecialInstructionExistsForDictation(IDictationProperty dictInfo)
		{
			// True only for a non-null property object whose special instruction file name is
			// non-empty.
			return (dictInfo != null) && (dictInfo.SpecialInstructionFileName != null) && (dictInfo.SpecialInstructionFileName != "");
		}
		#endregion information retrieval
		#region helper methods

		internal static bool isDPMFile(string sFileSpec)
		{
			return IsDPMPath(sFileSpec);
		}

		internal static bool IsDPMPath(string path)
		{
			Trace.LogEnter("DictContWrapper", "IsDPMPath", "{0}", path);
			// With no DPM controller, or an empty drive letter, no path counts as a DPM path.
			if (DPMController.I == null)
			{
				return false;
			}

			string sDPMDriveLetter = DPMController.I.DriveLetter.ToLower();

			if (sDPMDriveLetter == "")
			{
				return false;
			}
			// Compares the lowercased path root with the drive letter, both ending in a backslash.
			// For E:\Dict\a.dss the root is e:\, and the drive letter E: becomes e:\, so they
			// match.
			if (DirectoryHelper.addMissingBackslash(Path.GetPathRoot(path).ToLower()) == DirectoryHelper.addMissingBackslash(sDPMDriveLetter.ToLower()))
			{
				return true;
			}
			return false;
		}

		#endregion helper methods
		#region Member variables

		/// <summary>
		/// Shared state for the whole process, set by initialize and nulled by deinitialize; most
		/// lookups and file operations here depend on it.
		/// </summary>
		private static DictationPropertyControl m_dictPropController;
		private static IDictationFileManager m_dictFileMan;
		private static IDictationPropertyConfiguration m_dictPropConfig;

		private static IDictationPropertyInformation[] m_arrPropInfos;
		private static System.Collections.Hashtable m_hshPropInfos;
		private static System.Collections.Hashtable m_hshMultiEnumPropInfos;

		private static string[] m_arrPropIDs;
		private static string[] m_arCustomPropertyIds;

		/// <summary>
		/// Path of the configuration file chosen by initialize, read by createDictPropUI.
		/// </summary>
		private static string m_sLoadedPropCfgFile = "";

		private static DictationPropertyUI m_dictpropui;
		private static bool m_bSynchronizationStarted = false;
		#endregion Member variables
	}
}
