using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// This class represents the ID of a functionality. Usually there is only one instance of an ID
    /// per functionality. It contains useful static functions to work with ID objects.
    /// </summary>
    internal class FunctionalityID
    {
        /// <summary>
        /// This constructor creates a new instance of this object using an ID as base
        /// </summary>
        /// <param name="idBase">the base for the ID to be created. also the localization resource id</param>
        /// <param name="bAddGuid">true was make the id unique by adding a guid to the ID string</param>
        internal FunctionalityID(string idBase, bool bAddGuid)
        {
            // LocalizationID keeps the bare base so that IDs sharing a base, or carrying a GUID
            // suffix, still map to one resource entry.
            m_LocalizationID = idBase;
            // With bAddGuid the ID gets "_" plus 32 hex digits from the "N" format, e.g.
            // "MNU_EDIT_CUT_" followed by those digits. A fresh GUID is made on every run, so ID
            // must not be stored or compared across sessions; persist LocalizationID instead. Two
            // instances built from the same base are therefore never Equal:
            // ICON_FILE_SEND_RECEIVE_NOW and MNU_FILE_SEND_NOW both use "MNU_FILE_SEND_NOW" but
            // stay distinct keys while sharing one localization entry.
            m_ID = idBase + (bAddGuid ? "_" + System.Guid.NewGuid().ToString("N") : "");
        }

        /// <summary>
        /// This constructor creates a new instance of this object using an ID as base
        /// </summary>
        /// <param name="idBase">the base for the ID to be created</param>
        internal FunctionalityID(string idBase)
            : this(idBase, true)
        {
        }

        /// <summary>
        /// This constructor creates a default instance without a valid ID. Needed for
        /// localization purposes and others
        /// </summary>
        internal FunctionalityID() : this("")
        {
        }

        #region menu ids
        /// <summary>
        /// The icon id for main icon send or receive now
        /// </summary>
        internal static readonly FunctionalityID ICON_FILE_SEND_RECEIVE_NOW = new FunctionalityID("MNU_FILE_SEND_NOW");

        /// <summary>
        /// The mail to id for file menu
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_SEND_EMAIL = new FunctionalityID("MNU_FILE_SEND_EMAIL");

        /// <summary>
        /// The upload id for file menu
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_UPLOAD_FTP = new FunctionalityID("MNU_FILE_UPLOAD_FTP");

        /// <summary>
        /// The id for speech recognition under file menu
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_SPEECH_RECOGNITION = new FunctionalityID("MNU_FILE_SPEECH_RECOGNITION");

        /// <summary>
        /// The menu id to toggle between start and stop playback
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_PLAY_STOP_DICT_TOGGLE = new FunctionalityID("MNU_FILE_PLAY_STOP_DICT_TOGGLE");

        /// <summary>
        /// The special instructions playback
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_PLAY_SPEC_INSTR = new FunctionalityID("MNU_FILE_PLAY_SPEC_INSTR");

        /// <summary>
        /// The menu id to import/convert an audio file
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_CONVERT = new FunctionalityID("MNU_FILE_CONVERT");

        /// <summary>
        /// The import a dictation id for the file menu
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_IMPORT_DICT = new FunctionalityID("MNU_FILE_IMPORT_DICT");

        /// <summary>
        /// The id to move a dictation from technical-localwork folder to local folder
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_MOVE_FROM_LOCALWORK = new FunctionalityID("MNU_FILE_MOVE_FROM_LOCALWORK");

        /// <summary>
        /// The menu id to download from a dpm
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_START_DPM_DOWNLOAD = new FunctionalityID("MNU_FILE_START_DPM_DOWNLOAD");

        /// <summary>
        /// The id for the minimize app button
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_MINIMIZE_APP = new FunctionalityID("MNU_FILE_MINIMIZE_APP");

        /// <summary>
        /// The exit application id
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_EXIT_APP = new FunctionalityID("MNU_FILE_EXIT_APP");

        /// <summary>
        /// The menu id for opening a dictation
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_OPEN_DICTATION = new FunctionalityID("MNU_FILE_OPEN_DICTATION");

        /// <summary>
        /// The menu id for sending a dictation now (outside worklist)
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_SEND_NOW = new FunctionalityID("MNU_FILE_SEND_NOW");

        /// <summary>
        /// The id used for editing the delete dictation entry
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_DELETE_DICT = new FunctionalityID("MNU_EDIT_DELETE_DICT");

        /// <summary>
        /// The menu id to rename a dictation
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_RENAME_DICT = new FunctionalityID("MNU_EDIT_RENAME_DICT");

        /// <summary>
        /// The menu id to perform a cut operation on dictations
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_CUT = new FunctionalityID("MNU_EDIT_CUT");

        /// <summary>
        /// The menu id to copy a dictation to clipboard
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_COPY = new FunctionalityID("MNU_EDIT_COPY");

        /// <summary>
        /// The menu id to paste a dictation to a folder
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_PASTE = new FunctionalityID("MNU_EDIT_PASTE");

        /// <summary>
        /// The menu id to select all dictations in list
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_SELECT_ALL = new FunctionalityID("MNU_EDIT_SELECT_ALL");

        /// <summary>
        /// The id to copy a dictation to a folder
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_COPY_TO_FOLDER = new FunctionalityID("MNU_EDIT_COPY_TO_FOLDER");

        /// <summary>
        /// The id to move a dictation to a folder
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_MOVE_TO_FOLDER = new FunctionalityID("MNU_EDIT_MOVE_TO_FOLDER");

        /// <summary>
        /// The menu id to change the state of a dictation
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_CHANGE_STATE = new FunctionalityID("MNU_EDIT_CHANGE_STATE");

        /// <summary>
        /// The id used for the dictation properties menu entry
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_DICT_PROPERTIES = new FunctionalityID("MNU_EDIT_DICT_PROPERTIES");

        /// <summary>
        /// The id used to show the delivery info window
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_SHOW_DELIVERY_INFO = new FunctionalityID("MNU_EDIT_SHOW_DELIVERY_INFO");

        /// <summary>
        /// The menu id to create a new sub folder for the selected folder
        /// </summary>
        internal static readonly FunctionalityID MNU_FOLDER_CREATE_SUB_FOLDER = new FunctionalityID("MNU_FOLDER_CREATE_SUB_FOLDER");

        /// <summary>
        /// The menu id to remove folder from folder structure to re-add it without
        /// doing anything to the folder on the file system
        /// </summary>
        internal static readonly FunctionalityID MNU_FOLDER_REMOVE_FROM_TREE = new FunctionalityID("MNU_FOLDER_REMOVE_FROM_TREE");

        /// <summary>
        /// The menu id to remove a folder completely from the system
        /// </summary>
        internal static readonly FunctionalityID MNU_FOLDER_DELETE = new FunctionalityID("MNU_FOLDER_DELETE");

        /// <summary>
        /// The menu id to rename the selected folder
        /// </summary>
        internal static readonly FunctionalityID MNU_FOLDER_RENAME = new FunctionalityID("MNU_FOLDER_RENAME");

        /// <summary>
        /// The menu id to invoke folder properties dialog
        /// </summary>
        internal static readonly FunctionalityID MNU_FOLDER_PROPERTIES = new FunctionalityID("MNU_FOLDER_PROPERTIES");

        /// <summary>
        /// The id of the menu to show dpm configuration
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_CONFIG = new FunctionalityID("MNU_DPM_CONFIG");

        /// <summary>
        /// The menu id to invoke the dpm config wizard
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_WIZARD = new FunctionalityID("MNU_DPM_WIZARD");

        /// <summary>
        /// The menu entry id to upload sett to dpm
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_UPLOAD_SETT_TO_DEVICE = new FunctionalityID("MNU_DPM_UPLOAD_SETT_TO_DEVICE");

        /// <summary>
        /// The menu entry id to import the sett from dpm
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_DOWNLOAD_SETT_FROM_DEVICE = new FunctionalityID("MNU_DPM_DOWNLOAD_SETT_FROM_DEVICE");

        /// <summary>
        /// The menu id for exporting the settings of the dpm
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_EXPORT_DPM_SETTINGS = new FunctionalityID("MNU_DPM_EXPORT_DPM_SETTINGS");

        /// <summary>
        /// The menu id for importing the settings of the dpm
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_IMPORT_DPM_SETTINGS = new FunctionalityID("MNU_DPM_IMPORT_DPM_SETTINGS");

        /// <summary>
        /// The id for calling the general settings dialog
        /// </summary>
        internal static readonly FunctionalityID MNU_SETT_GENERAL = new FunctionalityID("MNU_SETT_GENERAL");

        /// <summary>
        /// The id for calling the audio settings dialog
        /// </summary>
        internal static readonly FunctionalityID MNU_SETT_OS_AUDIO_PROPERTIES = new FunctionalityID("MNU_SETT_OS_AUDIO_PROPERTIES");

        /// <summary>
        /// The id for the toolbar visibility in the view menu
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_TOOLBAR = new FunctionalityID("MNU_VIEW_TOOLBAR");

        /// <summary>
        /// The id for the status bar visibility in the view menu
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_STATUSBAR = new FunctionalityID("MNU_VIEW_STATUSBAR");

        /// <summary>
        /// The id for the folder tree visibility in the view menu
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_TREE = new FunctionalityID("MNU_VIEW_TREE");

        /// <summary>
        /// The id for the gridline visibility in the view menu
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_GRIDLINES = new FunctionalityID("MNU_VIEW_GRIDLINES");

        /// <summary>
        /// The id to invoke a refresh of folder content
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_REFRESH_ACTUAL_FOLDER = new FunctionalityID("MNU_VIEW_REFRESH_ACTUAL_FOLDER");

        /// <summary>
        /// The id to invoke a filtered view activation and deactivation.
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_FILTERED_VIEW = new FunctionalityID("MNU_VIEW_FILTERED_VIEW");

        /// <summary>
        /// The menu id to invoke filter dialog
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_EDIT_FILTER = new FunctionalityID("MNU_VIEW_EDIT_FILTER");

        /// <summary>
        /// The menu id to toggle display of the priority dictations on top
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_SORT_TOP = new FunctionalityID("MNU_VIEW_SORT_TOP");

        /// <summary>
        /// The menu id to invoke a columns selection
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_COLUMNS_DIALOG = new FunctionalityID("MNU_VIEW_COLUMNS_DIALOG");

        /// <summary>
        /// The hotkey used for showing the dictation properties
        /// </summary>
        internal static readonly FunctionalityID HOTKEY_SHOW_DICT_PROPERTIES = new FunctionalityID("HOTKEY_SHOW_DICT_PROPERTIES");

        /// <summary>
        /// The id to call when the help contents are to be shown
        /// </summary>
        internal static readonly FunctionalityID MNU_HELP_CONTENTS = new FunctionalityID("MNU_HELP_CONTENTS");

        /// <summary>
        /// The menu id for the about box
        /// </summary>
        internal static readonly FunctionalityID MNU_HELP_ABOUT = new FunctionalityID("MNU_HELP_ABOUT");

        /// <summary>
        /// The menu id for showing system check results
        /// </summary>
        internal static readonly FunctionalityID MNU_HELP_SYSTEM_CHECK = new FunctionalityID("MNU_HELP_SYSTEM_CHECK");

        /// <summary>
        /// The id of the menu to invoke the creation of a top level folder from a tree popup menu
        /// </summary>
        internal static readonly FunctionalityID MNU_TREE_CREATE_TOP_FOLDER = new FunctionalityID("MNU_TREE_CREATE_TOP_FOLDER");
        #endregion menu ids

        #region Non menu ids
        /// <summary>
        /// The function id for activating/deactivating the auto download
        /// </summary>
        internal static readonly FunctionalityID FUNC_DPM_AUTO_DOWNLOAD = new FunctionalityID("FUNC_DPM_AUTO_DOWNLOAD");

        /// <summary>
        /// The function id for activating/deactivating the activated download settings per folder function
        /// </summary>
        internal static readonly FunctionalityID FUNC_DPM_CONFIG_DOWNLOAD_SETTINGS = new FunctionalityID("FUNC_DPM_CONFIG_DOWNLOAD_SETTINGS");

        /// <summary>
        /// The function id for activating/deactivating the auto purge
        /// </summary>
        internal static readonly FunctionalityID FUNC_AUTO_PURGE = new FunctionalityID("FUNC_AUTO_PURGE");

        /// <summary>
        /// The function id for activating/deactivating the automatic start of a transcription
        /// </summary>
        internal static readonly FunctionalityID FUNC_START_NEXT_TRANSCRIPTION = new FunctionalityID("FUNC_START_NEXT_TRANSCRIPTION");

        /// <summary>
        /// The function id for showing the help when a control had the focus and the F1 key is pressed
        /// </summary>
        internal static readonly FunctionalityID FUNC_SHOW_F1_HELP = new FunctionalityID("FUNC_SHOW_F1_HELP");

        /// <summary>
        /// The functio id for refreshing the current folder switch when F5 is pressed
        /// </summary>
        internal static readonly FunctionalityID FUNC_REFRESH_BY_HOTKEY = new FunctionalityID("FUNC_REFRESH_BY_HOTKEY");

        /// <summary>
        /// The functio id for cutting a dictation when CTRL-X is pressed
        /// </summary>
        internal static readonly FunctionalityID FUNC_CUT_BY_HOTKEY = new FunctionalityID("FUNC_CUT_BY_HOTKEY");

        /// <summary>
        /// The functio id for copying a dictation when CTRL-C is pressed
        /// </summary>
        internal static readonly FunctionalityID FUNC_COPY_BY_HOTKEY = new FunctionalityID("FUNC_COPY_BY_HOTKEY");

        /// <summary>
        /// The functio id for pasting a dictation when CTRL-V is pressed
        /// </summary>
        internal static readonly FunctionalityID FUNC_PASTE_BY_HOTKEY = new FunctionalityID("FUNC_PASTE_BY_HOTKEY");
        #endregion Non menu ids

        #region public properties

        /// <summary>
        /// This property returns the id of this functionality
        /// </summary>
        internal string ID
        {
            // The ID is fixed at construction and has no setter, so it is a stable key for the
            // lifetime of the process.
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// This property returns the id where localization can be done
        /// </summary>
        internal string LocalizationID
        {
            // This is the undecorated base passed to the constructor, so it is the same across
            // runs and across instances created from one base.
            get
            {
                return m_LocalizationID;
            }
        }

        /// <summary>
        /// This property returns the type of the functionality
        /// </summary>
        internal virtual enFunctionalityType FunctionType
        {
            // This is virtual, so derived classes may report another type than the stored field.
            get
            {
                return m_Type;
            }
        }

        #endregion public properties

        #region protected methods
        /// <summary>
        /// This method is used to set the type of the functionality
        /// </summary>
        /// <param name="type">the type to be set</param>
        protected void setType(enFunctionalityType type)
        {
            // Derived constructors call this to replace the default Standard type; the base class
            // never changes it.
            m_Type = type;
        }
        #endregion protected methods

        #region public or internal methods

        /// <summary>
        /// This method is can be used to check weither an id is standard func id or not
        /// </summary>
        /// <param name="funcID">the id to be checked for standardness</param>
        /// <returns>true if the id is standard, false if not</returns>
        internal static bool isStandardType(FunctionalityID funcID)
        {
            // This reads the private field directly, so it sees the stored type even if a derived
            // class overrides FunctionType. Passing null throws a NullReferenceException rather
            // than returning false.
            return funcID.m_Type == enFunctionalityType.Standard;
        }

        #region object methods
        /// <summary>
        /// This method is overriden to compare the IDs
        /// </summary>
        /// <returns>true if both functionality ids are equal</returns>
        public override bool Equals(object obj)
        {
            // Equality depends only on the generated ID string. Type, ChangeBy and LocalizationID
            // are ignored, so two instances are equal only when their GUID-suffixed IDs match.
            FunctionalityID other = obj as FunctionalityID;
            // A null argument or an object of another type yields false.
            return other != null && m_ID == other.m_ID;
        }

        /// <summary>
        /// This method is overriden to return the ID hash code
        /// </summary>
        /// <returns>the functionality id hash code</returns>
        public override int GetHashCode()
        {
            // The hash matches Equals by using the same string, which keeps these objects usable
            // as dictionary keys. m_ID is never null, because concatenating the base with the
            // suffix always produces a string.
            return m_ID.GetHashCode();
        }

        /// <summary>
        /// This method is overriden to return the ID
        /// </summary>
        /// <returns>the functionality id</returns>
        public override string ToString()
        {
            // Returns the full ID including any GUID suffix, not the localization key.
            return ID;
        }
        #endregion object methods

        #endregion public or internal methods

        #region private fields
        /// <summary>the ID member</summary>
        private string m_ID;
        /// <summary>member for holding the localization resource ID</summary>
        private string m_LocalizationID;
        /// <summary>the type of the functionality</summary>
        private enFunctionalityType m_Type = enFunctionalityType.Standard;
        #endregion private fields
    }
}
