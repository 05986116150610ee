/*
 * Declares the worklist's named resource keys as shared, read-only WLResId objects, grouped by
 * where the text appears: form and progress titles, menus, column captions, message boxes, context
 * menus, delivery steps and statuses, and startup texts. Each key object is built from a string
 * literal identical to its field name, and callers hand these objects to the resource layer
 * instead of raw strings. The two string fields at the end work differently: during type
 * initialization they already call ResManWLStrings.GetString, choosing a title by application
 * type, user role or admin mode. Static field initializers run in textual order, so those two
 * fields must stay below the key fields they read.
 */
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using ResIDs = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResIDs;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources
{
	/// <summary>
	/// Resource IDs of the Dictate module
	/// </summary>
	internal sealed class WLResIDs
	{
		#region Resource IDs of forms

		#region Titles

		/// <summary>
		/// Each key is created from a literal that matches the field name. Only the literal travels
		/// with the object, so renaming the field alone leaves the key unchanged. Editing the
		/// literal makes the field point at a different resource entry.
		/// </summary>
		internal static readonly WLResId FORM_TITLE_ENTERPRISE_DICTATE = new WLResId("FORM_TITLE_ENTERPRISE_DICTATE");
		internal static readonly WLResId FORM_TITLE_ENTERPRISE_TRANSCRIBE = new WLResId("FORM_TITLE_ENTERPRISE_TRANSCRIBE");
		/// <summary>
		/// This pair is the fallback branch of FORM_TITLE_APP_ROLE_SPECIFIC. When the application
		/// type is neither Dictate nor Transcribe, RoleInfo.IsAuthor true picks
		/// FORM_TITLE_PRO_DICTATE and false picks FORM_TITLE_PRO_TRANSCRIBE.
		/// </summary>
		internal static readonly WLResId FORM_TITLE_PRO_DICTATE = new WLResId("FORM_TITLE_PRO_DICTATE");
		internal static readonly WLResId FORM_TITLE_PRO_TRANSCRIBE = new WLResId("FORM_TITLE_PRO_TRANSCRIBE");
		/// <summary>
		/// These two are the first two branches of FORM_TITLE_APP_ROLE_SPECIFIC, taken when
		/// WorklistMainClass.AppType equals Dictate or Transcribe. In those cases the conditional
		/// operator never evaluates RoleInfo.IsAuthor.
		/// </summary>
		internal static readonly WLResId FORM_TITLE_DICTATE = new WLResId("FORM_TITLE_DICTATE");
		internal static readonly WLResId FORM_TITLE_TRANSCRIBE = new WLResId("FORM_TITLE_TRANSCRIBE");
		/// <summary>
		/// FORM_TITLE_ADMIN_TYPE_SPECIFIC chooses between these two: CommandLineInfo.UserAdmin true
		/// selects FORM_TITLE_USER_ADMIN, and false selects FORM_TITLE_SYSTEM_ADMIN. Both must be
		/// assigned before that field is initialized, which their position far above it guarantees.
		/// </summary>
		internal static readonly WLResId FORM_TITLE_SYSTEM_ADMIN = new WLResId("FORM_TITLE_SYSTEM_ADMIN");
		internal static readonly WLResId FORM_TITLE_USER_ADMIN = new WLResId("FORM_TITLE_USER_ADMIN");

		/// <summary>
		/// Because the field is static readonly, only this initializer can set the reference. Code
		/// elsewhere cannot swap in another WLResId, and every caller gets the same instance for
		/// the life of the application domain.
		/// </summary>
		internal static readonly WLResId FORM_TITLE_EVAL_VERSION_POSTFIX = new WLResId("FORM_TITLE_EVAL_VERSION_POSTFIX");

		/// <summary>
		/// Regions are an editor feature with no runtime effect, so moving a key between regions
		/// changes nothing. Position matters only for keys that the two composed strings at the
		/// bottom read.
		/// </summary>
		internal static readonly WLResId FORM_TITLE_DEFAULT_DICT_PROPERTIES = new WLResId("FORM_TITLE_DEFAULT_DICT_PROPERTIES");

		/// <summary>
		/// Because keys are fields rather than strings at the call site, a misspelled key name in
		/// calling code fails to compile instead of causing a lookup miss at run time.
		/// </summary>
		internal static readonly WLResId FORM_TITLE_COPY_TO_FOLDER = new WLResId("FORM_TITLE_COPY_TO_FOLDER");
		internal static readonly WLResId FORM_TITLE_IMPORT_TO_FOLDER = new WLResId("FORM_TITLE_IMPORT_TO_FOLDER");
		internal static readonly WLResId FORM_TITLE_MOVE_TO_FOLDER = new WLResId("FORM_TITLE_MOVE_TO_FOLDER");
		internal static readonly WLResId FORM_TITLE_RENAME_FOLDER = new WLResId("FORM_TITLE_RENAME_FOLDER");
		internal static readonly WLResId FORM_TITLE_RENAME_DICTATION = new WLResId("FORM_TITLE_RENAME_DICTATION");
		internal static readonly WLResId FORM_TITLE_EDIT_FOLDER_PROPERTIES = new WLResId("FORM_TITLE_EDIT_FOLDER_PROPERTIES");
		internal static readonly WLResId FORM_TITLE_CREATE_NEW_FOLDER = new WLResId("FORM_TITLE_CREATE_NEW_FOLDER");

		/// <summary>
		/// These fields hold references to objects, not compile-time constants. So they cannot
		/// appear in switch case labels or attribute arguments, and any comparison of keys relies
		/// on equality of the objects themselves.
		/// </summary>
		internal static readonly WLResId FORM_TITLE_FOLDER_SETTINGS_LIST = new WLResId("FORM_TITLE_FOLDER_SETTINGS_LIST");

		/// <summary>
		/// A new key takes one line: a static readonly field with its own literal. A duplicate
		/// literal would still compile, but it would produce a second, separate object naming the
		/// same entry.
		/// </summary>
		internal static readonly WLResId FORM_TITLE_WAITING_DICTATIONS_REMINDER = new WLResId("FORM_TITLE_WAITING_DICTATIONS_REMINDER");
		internal static readonly WLResId FORM_TITLE_NEW_DICTATION_ARRIVED_NOTIFICATION = new WLResId("FORM_TITLE_NEW_DICTATION_ARRIVED_NOTIFICATION");

		/// <summary>
		/// All keys are internal, so code outside this assembly cannot reach them. Renaming or
		/// removing a key therefore only needs the callers inside this assembly checked.
		/// </summary>
		internal static readonly WLResId FORM_TITLE_CHOOSE_CONVERT_TARGET_FORMAT = new WLResId("FORM_TITLE_CHOOSE_CONVERT_TARGET_FORMAT");

		#endregion

		#region Progress form titles

		/// <summary>
		/// The progress-title keys are created in the same type initializer as every other field.
		/// C# runs all static initializers of a class together, so touching any one key also builds
		/// all other keys and evaluates both composed strings.
		/// </summary>
		internal static readonly WLResId PROGRESS_TITLE_COPYING = new WLResId("PROGRESS_TITLE_COPYING");
		internal static readonly WLResId PROGRESS_TITLE_DELETING = new WLResId("PROGRESS_TITLE_DELETING");
		internal static readonly WLResId PROGRESS_TITLE_MOVING = new WLResId("PROGRESS_TITLE_MOVING");
		internal static readonly WLResId PROGRESS_TITLE_DECRYPTING = new WLResId("PROGRESS_TITLE_DECRYPTING");
		internal static readonly WLResId PROGRESS_TITLE_ENCRYPTING = new WLResId("PROGRESS_TITLE_ENCRYPTING");
		internal static readonly WLResId PROGRESS_TITLE_CONVERTING = new WLResId("PROGRESS_TITLE_CONVERTING");
		internal static readonly WLResId PROGRESS_TITLE_DOWNLOADING_DPM = new WLResId("PROGRESS_TITLE_DOWNLOADING_DPM");
		internal static readonly WLResId PROGRESS_TITLE_ARCHIVING = new WLResId("PROGRESS_TITLE_ARCHIVING");
		internal static readonly WLResId PROGRESS_TITLE_PURGING = new WLResId("PROGRESS_TITLE_PURGING");
		internal static readonly WLResId PROGRESS_TITLE_PROCESSING_FOR_IMPORT = new WLResId("PROGRESS_TITLE_PROCESSING_FOR_IMPORT");

		#endregion

		#endregion

		#region Resource IDs of menus and toolbars
		/// <summary>
		/// Code called from the bottom initializers, such as the resource lookup, may read a key of
		/// this class while the type initializer is still running. If so, it sees every key
		/// declared above the field being built, but null for anything declared after it.
		/// </summary>
		internal static readonly WLResId MENUBAR_FLOATING_TEXT = new WLResId("MENUBAR_FLOATING_TEXT");
		internal static readonly WLResId TOOLBAR_FLOATING_TEXT = new WLResId("TOOLBAR_FLOATING_TEXT");
		#endregion

		#region Resource IDs of column captions
		/// <summary>
		/// Column caption keys share the DBCOL_NAME_ prefix, followed by WL_ or USR_. That prefix
		/// exists only in the literal; nothing in this class ties a key to an actual column.
		/// </summary>
		internal static readonly WLResId DBCOL_NAME_WL_EXTENSION = new WLResId("DBCOL_NAME_WL_EXTENSION");
		internal static readonly WLResId DBCOL_NAME_WL_FILENAME = new WLResId("DBCOL_NAME_WL_FILENAME");
		internal static readonly WLResId DBCOL_NAME_WL_FILEPATH = new WLResId("DBCOL_NAME_WL_FILEPATH");
		internal static readonly WLResId DBCOL_NAME_WL_LOCKED = new WLResId("DBCOL_NAME_WL_LOCKED");
		internal static readonly WLResId DBCOL_NAME_WL_HASSPECINSTR = new WLResId("DBCOL_NAME_WL_HASSPECINSTR");
		internal static readonly WLResId DBCOL_NAME_WL_DICTLENGTHSECONDS = new WLResId("DBCOL_NAME_WL_DICTLENGTHSECONDS");

		internal static readonly WLResId DBCOL_NAME_USR_NAME = new WLResId("DBCOL_NAME_USR_NAME");
		internal static readonly WLResId DBCOL_NAME_USR_FILENAME = new WLResId("DBCOL_NAME_USR_FILENAME");
		#endregion

		#region Resource IDs of message boxes

		/// <summary>
		/// A message box title key such as MESSAGE_TITLE_DELETE_FOLDER_GENERIC and the text keys
		/// listed with it are independent objects. Each text is looked up through its own key, so
		/// changing one entry never alters another.
		/// </summary>
		internal static readonly WLResId MESSAGE_TITLE_DELETE_FOLDER_GENERIC = new WLResId("MESSAGE_TITLE_DELETE_FOLDER_GENERIC");
		internal static readonly WLResId MESSAGE_CONFIRM_DELETE_FOLDER = new WLResId("MESSAGE_CONFIRM_DELETE_FOLDER");
		internal static readonly WLResId MESSAGE_CANNOT_DELETE_FOLDER = new WLResId("MESSAGE_CANNOT_DELETE_FOLDER");

		internal static readonly WLResId MESSAGE_TITLE_DELETE_DICT_GENERIC = new WLResId("MESSAGE_TITLE_DELETE_DICT_GENERIC");
		internal static readonly WLResId MESSAGE_CONFIRM_DELETE_DICT = new WLResId("MESSAGE_CONFIRM_DELETE_DICT");

		internal static readonly WLResId MESSAGE_TITLE_CHANGING_DICT_STATES = new WLResId("MESSAGE_TITLE_CHANGING_DICT_STATES");

		internal static readonly WLResId MESSAGE_TEXT_REFRESHING_DICTATION_ENTRIES = new WLResId("MESSAGE_TEXT_REFRESHING_DICTATION_ENTRIES");
		internal static readonly WLResId MESSAGE_DICT_IN_USE_BY_OTHER_USER = new WLResId("MESSAGE_DICT_IN_USE_BY_OTHER_USER");
		internal static readonly WLResId MESSAGE_DICT_SUSP_BY_OTHER_USER = new WLResId("MESSAGE_DICT_SUSP_BY_OTHER_USER");
		internal static readonly WLResId MESSAGE_TITLE_LOCKED_DICT = new WLResId("MESSAGE_TITLE_LOCKED_DICT");

		internal static readonly WLResId X_DICTATIONS_TOTAL_Y_SELECTED = new WLResId("X_DICTATIONS_TOTAL_Y_SELECTED");
		internal static readonly WLResId X_PRIORITY_DICTATIONS_TOTAL = new WLResId("X_PRIORITY_DICTATIONS_TOTAL");
		internal static readonly WLResId IMPORT_FILE_FILTERS = new WLResId("IMPORT_FILE_FILTERS");

		internal static readonly WLResId TYPIST_TRAY_DEFAULT_TEXT = new WLResId("TYPIST_TRAY_DEFAULT_TEXT");

		/// <summary>
		/// Several FORM_TITLE_ keys sit inside this message-box region. The name prefix describes
		/// their use, not the region, and the runtime ignores both.
		/// </summary>
		internal static readonly WLResId FORM_TITLE_LOCATE_USER_SETT_FILE = new WLResId("FORM_TITLE_LOCATE_USER_SETT_FILE");
		internal static readonly WLResId FORM_TITLE_LOCATE_SYS_SETT_FILE = new WLResId("FORM_TITLE_LOCATE_SYS_SETT_FILE");
		internal static readonly WLResId MESSAGE_ADMINWIZ_SELECT_USER_SETT_FILE = new WLResId("MESSAGE_ADMINWIZ_SELECT_USER_SETT_FILE");
		internal static readonly WLResId MESSAGE_ADMINWIZ_INVALID_USER_SETT_FILE = new WLResId("MESSAGE_ADMINWIZ_INVALID_USER_SETT_FILE");
		internal static readonly WLResId MESSAGE_ADMINWIZ_INVALID_SETT_FILE = new WLResId("MESSAGE_ADMINWIZ_INVALID_SETT_FILE");
		internal static readonly WLResId MESSAGE_ADMINWIZ_INFO_FOR_SW_UPDATE_BUTTONS = new WLResId("MESSAGE_ADMINWIZ_INFO_FOR_SW_UPDATE_BUTTONS");
		internal static readonly WLResId MESSAGE_ADMINWIZ_CONFIRM_NAVIGATE_BACK_FROM_SETTINGS = new WLResId("MESSAGE_ADMINWIZ_CONFIRM_NAVIGATE_BACK_FROM_SETTINGS");

		internal static readonly WLResId MESSAGE_CONFIRM_CHANGE_DICT_STATE = new WLResId("MESSAGE_CONFIRM_CHANGE_DICT_STATE");
		internal static readonly WLResId MESSAGE_ERROR_CHANGING_DICT_STATE = new WLResId("MESSAGE_ERROR_CHANGING_DICT_STATE");

		internal static readonly WLResId MESSAGE_ERROR_WHILE_COPYING_FILE_X = new WLResId("MESSAGE_ERROR_WHILE_COPYING_FILE_X");

		/// <summary>
		/// The download keys all carry the DPM_DL infix in both field name and literal. New related
		/// keys should keep the literal identical to the field name, the convention this class
		/// follows throughout.
		/// </summary>
		internal static readonly WLResId MESSAGE_TITLE_DPM_DL_GENERIC = new WLResId("MESSAGE_TITLE_DPM_DL_GENERIC");
		internal static readonly WLResId MESSAGE_TITLE_DPM_DL_BACKUP = new WLResId("MESSAGE_TITLE_DPM_DL_BACKUP");
		internal static readonly WLResId MESSAGE_ERROR_DPM_DL_DIR_CANNOT_CREATE = new WLResId("MESSAGE_ERROR_DPM_DL_DIR_CANNOT_CREATE");
		internal static readonly WLResId MESSAGE_DPM_DL_PART_FINISHED = new WLResId("MESSAGE_DPM_DL_PART_FINISHED");
		internal static readonly WLResId MESSAGE_DPM_DL_NO_FILES_TO_DOWNLOAD = new WLResId("MESSAGE_DPM_DL_NO_FILES_TO_DOWNLOAD");

		internal static readonly WLResId MESSAGE_CONFIRM_OVERWRITE_DICT_X_WITH_DICT_Y = new WLResId("MESSAGE_CONFIRM_OVERWRITE_DICT_X_WITH_DICT_Y");
		internal static readonly WLResId MESSAGE_CONFIRM_OVERWRITE_DICT_X = new WLResId("MESSAGE_CONFIRM_OVERWRITE_DICT_X");
		internal static readonly WLResId MESSAGE_TITLE_OVERWRITE_DICT_GENERIC = new WLResId("MESSAGE_TITLE_OVERWRITE_DICT_GENERIC");

		internal static readonly WLResId MESSAGE_ERROR_WHEN_CREATING_DICT_AUDIO_FILE = new WLResId("MESSAGE_ERROR_WHEN_CREATING_DICT_AUDIO_FILE");
		internal static readonly WLResId MESSAGE_ERROR_WHEN_CONVERTING_DICT = new WLResId("MESSAGE_ERROR_WHEN_CONVERTING_DICT");
		internal static readonly WLResId MESSAGE_ERROR_UNSUPPORTED_CONVERSION_TARGET_FORMAT = new WLResId("MESSAGE_ERROR_UNSUPPORTED_CONVERSION_TARGET_FORMAT");

		internal static readonly WLResId DICT_PROP_DLG_TAB_TITLES = new WLResId("DICT_PROP_DLG_TAB_TITLES");

		internal static readonly WLResId MESSAGE_SELECTED_DICTATION_HAS_BECOME_UNACCESSIBLE = new WLResId("MESSAGE_SELECTED_DICTATION_HAS_BECOME_UNACCESSIBLE");

		internal static readonly WLResId MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_PROP_EDIT = new WLResId("MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_PROP_EDIT");
		internal static readonly WLResId MESSAGE_TITLE_READONLY_DICT = new WLResId("MESSAGE_TITLE_READONLY_DICT");

		internal static readonly WLResId MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_PROCESSING = new WLResId("MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_PROCESSING");

		internal static readonly WLResId MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_CHANGE_STATE = new WLResId("MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_CHANGE_STATE");

		internal static readonly WLResId MESSAGE_UPDATING_DPM_DL_DICTATIONS = new WLResId("MESSAGE_UPDATING_DPM_DL_DICTATIONS");

		internal static readonly WLResId MESSAGE_CONFIRM_UPLOAD_SETT_TO_DPM = new WLResId("MESSAGE_CONFIRM_UPLOAD_SETT_TO_DPM");
		internal static readonly WLResId MESSAGE_TITLE_UPLOAD_SETT_TO_DPM = new WLResId("MESSAGE_TITLE_UPLOAD_SETT_TO_DPM");
		internal static readonly WLResId MESSAGE_ERROR_WHEN_UPLOADING_SETT_TO_DPM = new WLResId("MESSAGE_ERROR_WHEN_UPLOADING_SETT_TO_DPM");
		internal static readonly WLResId MESSAGE_ERROR_NO_DPM_CONNECTED_WHEN_UPLOADING_SETT_TO_DPM = new WLResId("MESSAGE_ERROR_NO_DPM_CONNECTED_WHEN_UPLOADING_SETT_TO_DPM");

		internal static readonly WLResId MESSAGE_CONFIRM_DOWNLOAD_SETT_FROM_DPM = new WLResId("MESSAGE_CONFIRM_DOWNLOAD_SETT_FROM_DPM");
		internal static readonly WLResId MESSAGE_TITLE_DOWNLOAD_SETT_FROM_DPM = new WLResId("MESSAGE_TITLE_DOWNLOAD_SETT_FROM_DPM");
		internal static readonly WLResId MESSAGE_UPLOAD_SETT_TO_DPM_IS_DONE = new WLResId("MESSAGE_UPLOAD_SETT_TO_DPM_IS_DONE");
		internal static readonly WLResId MESSAGE_ERROR_WHEN_DOWNLOADING_SETT_FROM_DPM = new WLResId("MESSAGE_ERROR_WHEN_DOWNLOADING_SETT_FROM_DPM");
		internal static readonly WLResId MESSAGE_TITLE_DICT_FINISH_BACKUP = new WLResId("MESSAGE_TITLE_DICT_FINISH_BACKUP");

		#endregion

		#region Resource IDs of tray context menu

		/// <summary>
		/// The show and hide tray items are separate keys. Switching the menu label between them
		/// means passing the other object, not changing one key's text.
		/// </summary>
		internal static readonly WLResId WL_TRAY_CTXITEM_SHOW_WORKLIST = new WLResId("WL_TRAY_CTXITEM_SHOW_WORKLIST");
		internal static readonly WLResId WL_TRAY_CTXITEM_HIDE_WORKLIST = new WLResId("WL_TRAY_CTXITEM_HIDE_WORKLIST");
		internal static readonly WLResId WL_TRAY_CTXITEM_RECORDER_STANDARD_MODE = new WLResId("WL_TRAY_CTXITEM_RECORDER_STANDARD_MODE");
		internal static readonly WLResId WL_TRAY_CTXITEM_RECORDER_COMPACT_MODE = new WLResId("WL_TRAY_CTXITEM_RECORDER_COMPACT_MODE");
		internal static readonly WLResId WL_TRAY_CTXITEM_EXIT_APP = new WLResId("WL_TRAY_CTXITEM_EXIT_APP");

		#endregion

		#region Resource IDs of DPM download list context menu

		/// <summary>
		/// Three actions (select, deselect, toggle) times two scopes (all, highlighted) give these
		/// six keys. A fourth action would need two more keys, one per scope.
		/// </summary>
		internal static readonly WLResId DPMDLLIST_CTXITEM_SEL_ALL = new WLResId("DPMDLLIST_CTXITEM_SEL_ALL");
		internal static readonly WLResId DPMDLLIST_CTXITEM_DESEL_ALL = new WLResId("DPMDLLIST_CTXITEM_DESEL_ALL");
		internal static readonly WLResId DPMDLLIST_CTXITEM_TOGGLE_ALL = new WLResId("DPMDLLIST_CTXITEM_TOGGLE_ALL");
		internal static readonly WLResId DPMDLLIST_CTXITEM_SEL_HIGHLIGHTED = new WLResId("DPMDLLIST_CTXITEM_SEL_HIGHLIGHTED");
		internal static readonly WLResId DPMDLLIST_CTXITEM_DESEL_HIGHLIGHTED = new WLResId("DPMDLLIST_CTXITEM_DESEL_HIGHLIGHTED");
		internal static readonly WLResId DPMDLLIST_CTXITEM_TOGGLE_HIGHLIGHTED = new WLResId("DPMDLLIST_CTXITEM_TOGGLE_HIGHLIGHTED");

		#endregion

		#region Resource IDs of message boxes

		/// <summary>
		/// This region has the same name as the earlier message-box region. Equal region names
		/// neither merge nor conflict, and the fields in both belong to the same class and the same
		/// type initializer.
		/// </summary>
		internal static readonly WLResId MESSAGE_TITLE_DELIVERY_GENERIC = new WLResId("MESSAGE_TITLE_DELIVERY_GENERIC");
		internal static readonly WLResId MESSAGE_ERROR_WRONG_PASSWORD_FOR_DECRYPTION = new WLResId("MESSAGE_ERROR_WRONG_PASSWORD_FOR_DECRYPTION");

		internal static readonly WLResId MESSAGE_ERROR_TEMP_FOLDER_X_UNAVAILABLE_FOR_DECRYPTION = new WLResId("MESSAGE_ERROR_TEMP_FOLDER_X_UNAVAILABLE_FOR_DECRYPTION");
		internal static readonly WLResId MESSAGE_ERROR_TEMP_FOLDER_X_UNAVAILABLE_FOR_NEW_DICTATION = new WLResId("MESSAGE_ERROR_TEMP_FOLDER_X_UNAVAILABLE_FOR_NEW_DICTATION");
		internal static readonly WLResId MESSAGE_ERROR_CANT_COPY_TO_TEMP_FOR_DECRYPTION = new WLResId("MESSAGE_ERROR_CANT_COPY_TO_TEMP_FOR_DECRYPTION");

		internal static readonly WLResId FORM_TITLE_ENTER_ENCR_PASSWORD = new WLResId("FORM_TITLE_ENTER_ENCR_PASSWORD");
		internal static readonly WLResId FORM_TITLE_ENTER_DECR_PASSWORD = new WLResId("FORM_TITLE_ENTER_DECR_PASSWORD");

		internal static readonly WLResId MESSAGE_CONFIRM_LOCALWORKFOLDER_SYNCHRONIZE = new WLResId("MESSAGE_CONFIRM_LOCALWORKFOLDER_SYNCHRONIZE");
		internal static readonly WLResId MESSAGE_WARNING_NOT_ALL_LOCALWORK_DICTATION_COULD_BE_SYNCHRONIZED = new WLResId("MESSAGE_WARNING_NOT_ALL_LOCALWORK_DICTATION_COULD_BE_SYNCHRONIZED");

		internal static readonly WLResId MESSAGE_CANT_TRANSCRIBE_NEXT_WHILE_RECORDER_OPEN = new WLResId("MESSAGE_CANT_TRANSCRIBE_NEXT_WHILE_RECORDER_OPEN");
		internal static readonly WLResId MESSAGE_NOTHING_TO_TRANSCRIBE_NEXT = new WLResId("MESSAGE_NOTHING_TO_TRANSCRIBE_NEXT");

		internal static readonly WLResId MESSAGE_CONFIRM_EDITING_ANOTHER_USERS_SETTINGS_FROM_ADMIN = new WLResId("MESSAGE_CONFIRM_EDITING_ANOTHER_USERS_SETTINGS_FROM_ADMIN");

		internal static readonly WLResId MESSAGE_CONFIRM_DISCARD_AUTHOR_NOTIF_WITHOUT_SAVING_ATTACHMENTS = new WLResId("MESSAGE_CONFIRM_DISCARD_AUTHOR_NOTIF_WITHOUT_SAVING_ATTACHMENTS");
		internal static readonly WLResId FORM_TEXT_SAVE_ATTACHMENTS_FOR_FILE_X = new WLResId("FORM_TEXT_SAVE_ATTACHMENTS_FOR_FILE_X");

		internal static readonly WLResId MESSAGE_CONFIRM_AUTOSTART_NEXT_TRANSCRIPTION = new WLResId("MESSAGE_CONFIRM_AUTOSTART_NEXT_TRANSCRIPTION");
		internal static readonly WLResId MESSAGE_CONFIRM_AUTOSTART_NEXT_DICTATION = new WLResId("MESSAGE_CONFIRM_AUTOSTART_NEXT_DICTATION");

		internal static readonly WLResId MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_IN_WORKFLOW = new WLResId("MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_IN_WORKFLOW");
		internal static readonly WLResId MESSAGE_TITLE_CANCEL_PLAYER_RECORDER_IN_WORKFLOW = new WLResId("MESSAGE_TITLE_CANCEL_PLAYER_RECORDER_IN_WORKFLOW");

		internal static readonly WLResId MESSAGE_LOST_DICT_FILE_X_NOT_AVAILABLE_FOR_RECOVERY = new WLResId("MESSAGE_LOST_DICT_FILE_X_NOT_AVAILABLE_FOR_RECOVERY");
		internal static readonly WLResId MESSAGE_TITLE_DICT_FILE_RECOVERY = new WLResId("MESSAGE_TITLE_DICT_FILE_RECOVERY");
		internal static readonly WLResId MESSAGE_CONFIRM_CONTINUE_RECOVERED_FILE_X = new WLResId("MESSAGE_CONFIRM_CONTINUE_RECOVERED_FILE_X");
		internal static readonly WLResId MESSAGE_CONFIRM_RECOVERY_OF_FILE_X = new WLResId("MESSAGE_CONFIRM_RECOVERY_OF_FILE_X");

		/// <summary>
		/// There are fourteen delivery step keys, from DELIVERY_STEP_CONFIGURING to
		/// DELIVERY_STEP_FINISHED. Their order here is declaration order only and says nothing
		/// about the order in which steps run.
		/// </summary>
		internal static readonly WLResId DELIVERY_STEP_CONFIGURING = new WLResId("DELIVERY_STEP_CONFIGURING");
		internal static readonly WLResId DELIVERY_STEP_EMAIL_RECEIVING = new WLResId("DELIVERY_STEP_EMAIL_RECEIVING");
		internal static readonly WLResId DELIVERY_STEP_DIALUP_CONNECT = new WLResId("DELIVERY_STEP_DIALUP_CONNECT");
		internal static readonly WLResId DELIVERY_STEP_DIALUP_DISCONNECT = new WLResId("DELIVERY_STEP_DIALUP_DISCONNECT");
		internal static readonly WLResId DELIVERY_STEP_FTP_RECEIVING = new WLResId("DELIVERY_STEP_FTP_RECEIVING");
		internal static readonly WLResId DELIVERY_STEP_SENDING = new WLResId("DELIVERY_STEP_SENDING");
		internal static readonly WLResId DELIVERY_STEP_FTP_SENDING = new WLResId("DELIVERY_STEP_FTP_SENDING");
		internal static readonly WLResId DELIVERY_STEP_OUTBOX_PROCESSING_ERRORS = new WLResId("DELIVERY_STEP_OUTBOX_PROCESSING_ERRORS");
		internal static readonly WLResId DELIVERY_STEP_EMAIL_SENDING = new WLResId("DELIVERY_STEP_EMAIL_SENDING");
		internal static readonly WLResId DELIVERY_STEP_FETCH_AUTHOR_NOTIF = new WLResId("DELIVERY_STEP_FETCH_AUTHOR_NOTIF");
		internal static readonly WLResId DELIVERY_STEP_FETCH_TRAN_DICT = new WLResId("DELIVERY_STEP_FETCH_TRAN_DICT");
		internal static readonly WLResId DELIVERY_STEP_ROUTING_AUTHOR_NOTIF = new WLResId("DELIVERY_STEP_ROUTING_AUTHOR_NOTIF");
		internal static readonly WLResId DELIVERY_STEP_ROUTING_TRAN_DICT = new WLResId("DELIVERY_STEP_ROUTING_TRAN_DICT");
		internal static readonly WLResId DELIVERY_STEP_FINISHED = new WLResId("DELIVERY_STEP_FINISHED");

		/// <summary>
		/// The six status keys are plain objects with no numeric value attached. Nothing in this
		/// class ranks, orders or compares one status with another.
		/// </summary>
		internal static readonly WLResId DELIVERY_STATUS_INPROGRESS = new WLResId("DELIVERY_STATUS_INPROGRESS");
		internal static readonly WLResId DELIVERY_STATUS_NOT_USED = new WLResId("DELIVERY_STATUS_NOT_USED");
		internal static readonly WLResId DELIVERY_STATUS_FAILED = new WLResId("DELIVERY_STATUS_FAILED");
		internal static readonly WLResId DELIVERY_STATUS_ERRORS_OCCURRED = new WLResId("DELIVERY_STATUS_ERRORS_OCCURRED");
		internal static readonly WLResId DELIVERY_STATUS_DONE = new WLResId("DELIVERY_STATUS_DONE");
		internal static readonly WLResId DELIVERY_STATUS_CANCELED = new WLResId("DELIVERY_STATUS_CANCELED");

		internal static readonly WLResId MESSAGE_ERROR_CANT_CREATE_SUBFOLDER = new WLResId("MESSAGE_ERROR_CANT_CREATE_SUBFOLDER");
		internal static readonly WLResId MESSAGE_ERROR_CANT_DELETE_MAIL_ITEM_WHILE_DELIVERY_RUNNING = new WLResId("MESSAGE_ERROR_CANT_DELETE_MAIL_ITEM_WHILE_DELIVERY_RUNNING");

		internal static readonly WLResId MANDEL_ASK_DELETE_ORIGINAL_DICTATIONS = new WLResId("MANDEL_ASK_DELETE_ORIGINAL_DICTATIONS");

		internal static readonly WLResId WL_ERRORS_FOUND = new WLResId("WL_ERRORS_FOUND");

		internal static readonly WLResId DPM_NODE_TEXT = new WLResId("DPM_NODE_TEXT");
		internal static readonly WLResId DPM_DISCONNECTED_NODE_TEXT = new WLResId("DPM_DISCONNECTED_NODE_TEXT");
		internal static readonly WLResId DPM_DEFAULT_AUTHOR_USAGE_TEXT = new WLResId("DPM_DEFAULT_AUTHOR_USAGE_TEXT");
		internal static readonly WLResId DPM_ABOUT_BOX_INFO = new WLResId("DPM_ABOUT_BOX_INFO");

		internal static readonly WLResId MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_CHECK_FIRMWARE_UPDATE = new WLResId("MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_CHECK_FIRMWARE_UPDATE");
		internal static readonly WLResId MESSAGE_ERROR_DPM_NOT_SUPPORT_FIRMWARE_UPDATE = new WLResId("MESSAGE_ERROR_DPM_NOT_SUPPORT_FIRMWARE_UPDATE");

		internal static readonly WLResId FORM_TITLE_CONFIG_RENAME_BY_PROPS = new WLResId("FORM_TITLE_CONFIG_RENAME_BY_PROPS");
		internal static readonly WLResId FORM_TITLE_CONFIG_USER_LABELS_FOR_RECORDER = new WLResId("FORM_TITLE_CONFIG_USER_LABELS_FOR_RECORDER");
		internal static readonly WLResId FORM_TITLE_COLUMN_SETTINGS = new WLResId("FORM_TITLE_COLUMN_SETTINGS");

		internal static readonly WLResId SR_EXCL_REASON_UNAVAILABLE_FILE = new WLResId("SR_EXCL_REASON_UNAVAILABLE_FILE");
		internal static readonly WLResId SR_EXCL_REASON_UNSUPPORTED_AUDIO_FORMAT = new WLResId("SR_EXCL_REASON_UNSUPPORTED_AUDIO_FORMAT");

		internal static readonly WLResId MESSAGE_ERROR_CANT_SET_DICT_STATE_ACCESS_DENIED = new WLResId("MESSAGE_ERROR_CANT_SET_DICT_STATE_ACCESS_DENIED");

		internal static readonly WLResId MESSAGE_ERROR_CANT_REMOVE_READ_ONLY_FLAG = new WLResId("MESSAGE_ERROR_CANT_REMOVE_READ_ONLY_FLAG");

		internal static readonly WLResId MESSAGE_ERROR_CANT_CREATE_ARCHIVE_FOLDER_X = new WLResId("MESSAGE_ERROR_CANT_CREATE_ARCHIVE_FOLDER_X");

		internal static readonly WLResId MESSAGE_MANUAL_EMAIL_DELIVERY_DONE = new WLResId("MESSAGE_MANUAL_EMAIL_DELIVERY_DONE");
		internal static readonly WLResId MESSAGE_MANUAL_FTP_DELIVERY_DONE = new WLResId("MESSAGE_MANUAL_FTP_DELIVERY_DONE");
		internal static readonly WLResId MESSAGE_ERROR_NO_DEFAULT_MAIL_PROFILE_SET = new WLResId("MESSAGE_ERROR_NO_DEFAULT_MAIL_PROFILE_SET");

		/// <summary>
		/// These role-name keys are separate from RoleInfo.IsAuthor. FORM_TITLE_APP_ROLE_SPECIFIC
		/// reads that property directly and does not use these keys.
		/// </summary>
		internal static readonly WLResId ROLE_NAME_AUTHOR = new WLResId("ROLE_NAME_AUTHOR");
		internal static readonly WLResId ROLE_NAME_TRANSCRIPTIONIST = new WLResId("ROLE_NAME_TRANSCRIPTIONIST");

		internal static readonly WLResId FORM_TITLE_CHECKING_FOR_UPDATES = new WLResId("FORM_TITLE_CHECKING_FOR_UPDATES");
		internal static readonly WLResId FORM_TITLE_UPDATE_HAS_BEEN_DOWNLOADED = new WLResId("FORM_TITLE_UPDATE_HAS_BEEN_DOWNLOADED");

		internal static readonly WLResId MESSAGE_APPLICATION_UPDATE_STEPS_EXPLANATION = new WLResId("MESSAGE_APPLICATION_UPDATE_STEPS_EXPLANATION");
		internal static readonly WLResId MESSAGE_DPM_UPDATE_STEPS_EXPLANATION = new WLResId("MESSAGE_DPM_UPDATE_STEPS_EXPLANATION");

		internal static readonly WLResId MESSAGE_DPM_UPDATE_CANT_START_REASONS = new WLResId("MESSAGE_DPM_UPDATE_CANT_START_REASONS");

		internal static readonly WLResId MESSAGE_DPM_FIRMWARE_FILE_COPIED_DISCONNECT_NOW = new WLResId("MESSAGE_DPM_FIRMWARE_FILE_COPIED_DISCONNECT_NOW");

		internal static readonly WLResId FILE_FILTER_DPM_INI_FILES = new WLResId("FILE_FILTER_DPM_INI_FILES");

		internal static readonly WLResId MESSAGE_NO_DPM_SW_UPDATE_IS_AVAILABLE = new WLResId("MESSAGE_NO_DPM_SW_UPDATE_IS_AVAILABLE");
		internal static readonly WLResId MESSAGE_NO_EXEC_SW_UPDATE_IS_AVAILABLE = new WLResId("MESSAGE_NO_EXEC_SW_UPDATE_IS_AVAILABLE");

		internal static readonly WLResId FORM_TITLE_CHECKING_FOR_DPM_UPDATES = new WLResId("FORM_TITLE_CHECKING_FOR_DPM_UPDATES");
		internal static readonly WLResId FORM_TITLE_CHECKING_FOR_SW_UPDATES = new WLResId("FORM_TITLE_CHECKING_FOR_SW_UPDATES");

		internal static readonly WLResId MESSAGE_CONFIRM_USING_ORIG_ENCR_PWD_WHEN_CLOSING_DICT = new WLResId("MESSAGE_CONFIRM_USING_ORIG_ENCR_PWD_WHEN_CLOSING_DICT");

		internal static readonly WLResId DOWNLOADING_FILE_X_ELLIPSIS = new WLResId("DOWNLOADING_FILE_X_ELLIPSIS");

		internal static readonly WLResId MESSAGE_CONFIRM_SYSTEM_SHUTDOWN = new WLResId("MESSAGE_CONFIRM_SYSTEM_SHUTDOWN");
		internal static readonly WLResId MESSAGE_TITLE_CONFIRM_SYSTEM_SHUTDOWN = new WLResId("MESSAGE_TITLE_CONFIRM_SYSTEM_SHUTDOWN");

		internal static readonly WLResId MESSAGE_SITE_LICENSE_X_REMAINING_DAYS = new WLResId("MESSAGE_SITE_LICENSE_X_REMAINING_DAYS");

		internal static readonly WLResId MESSAGE_CONFIRM_APP_CLOSE_WHILE_DELIVERY_RUNNING = new WLResId("MESSAGE_CONFIRM_APP_CLOSE_WHILE_DELIVERY_RUNNING");

		/// <summary>
		/// The splash keys live in the same type initializer as everything else. Whenever this
		/// class is first initialized, both composed strings are evaluated too. The values they
		/// read must therefore already be usable by then, even if the first access is only to a
		/// splash key.
		/// </summary>
		internal static readonly WLResId SPLASH_LOAD_AUDIO_FORMATS = new WLResId("SPLASH_LOAD_AUDIO_FORMATS");
		internal static readonly WLResId SPLASH_CONNECTING_LICENSE_SERVER = new WLResId("SPLASH_CONNECTING_LICENSE_SERVER");
		internal static readonly WLResId SPLASH_REQUESTING_LICENSE = new WLResId("SPLASH_REQUESTING_LICENSE");
		internal static readonly WLResId SPLASH_LOAD_USER_SETTINGS = new WLResId("SPLASH_LOAD_USER_SETTINGS");
		internal static readonly WLResId SPLASH_INIT_AUDIO_COMPONENTS = new WLResId("SPLASH_INIT_AUDIO_COMPONENTS");
		internal static readonly WLResId SPLASH_INIT_APP_WINDOW = new WLResId("SPLASH_INIT_APP_WINDOW");
		internal static readonly WLResId SPLASH_LOAD_FOLDER_INFO = new WLResId("SPLASH_LOAD_FOLDER_INFO");

		internal static readonly WLResId SPLASH_LABEL_SITELIC_INFO = new WLResId("SPLASH_LABEL_SITELIC_INFO");
		internal static readonly WLResId SPLASH_DELAYING_STARTUP = new WLResId("SPLASH_DELAYING_STARTUP");

		internal static readonly WLResId MESSAGE_ERROR_NO_DPM_FOR_NEW_DICT_WITH_UPGRADE_DONGLE = new WLResId("MESSAGE_ERROR_NO_DPM_FOR_NEW_DICT_WITH_UPGRADE_DONGLE");
		internal static readonly WLResId MESSAGE_ERROR_NO_DPM_FOR_PROCESSING_DICT_WITH_UPGRADE_DONGLE = new WLResId("MESSAGE_ERROR_NO_DPM_FOR_PROCESSING_DICT_WITH_UPGRADE_DONGLE");

		internal static readonly WLResId MESSAGE_CONFIRM_EMPTY_REQ_DICT_PROP_REALLY_CANCEL = new WLResId("MESSAGE_CONFIRM_EMPTY_REQ_DICT_PROP_REALLY_CANCEL");

		internal static readonly WLResId MESSAGE_CONFIRM_SENDING_DICTATIONS_MANUALLY_UNENCRYPTED = new WLResId("MESSAGE_CONFIRM_SENDING_DICTATIONS_MANUALLY_UNENCRYPTED");

		internal static readonly WLResId MESSAGE_ERROR_FOLDER_ALREADY_EXISTS = new WLResId("MESSAGE_ERROR_FOLDER_ALREADY_EXISTS");

		internal static readonly WLResId MESSAGE_ERROR_CORRUPT_DICT_PROP_CONFIG_FILE = new WLResId("MESSAGE_ERROR_CORRUPT_DICT_PROP_CONFIG_FILE");

		internal static readonly WLResId MESSAGE_ERROR_CANNOT_COPY_FILE_TO_ITSELF = new WLResId("MESSAGE_ERROR_CANNOT_COPY_FILE_TO_ITSELF");

		internal static readonly WLResId MESSAGE_SR_ERROR_CANT_CREATE_RECOGNIZER_ENGINES = new WLResId("MESSAGE_SR_ERROR_CANT_CREATE_RECOGNIZER_ENGINES");

		internal static readonly WLResId FORM_TITLE_CONFIG_BARCODE_TARGET_PROPERTIES = new WLResId("FORM_TITLE_CONFIG_BARCODE_TARGET_PROPERTIES");
		internal static readonly WLResId FORM_TITLE_CONFIG_AUTO_SUBFOLDER_CREATION_PROPERTIES = new WLResId("FORM_TITLE_CONFIG_AUTO_SUBFOLDER_CREATION_PROPERTIES");
		internal static readonly WLResId MESSAGE_CONFIRM_MOVE_DICTATIONS_TO_NEW_FOLDER = new WLResId("MESSAGE_CONFIRM_MOVE_DICTATIONS_TO_NEW_FOLDER");
		internal static readonly WLResId MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_TRANSFER_SETTINGS = new WLResId("MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_TRANSFER_SETTINGS");
		internal static readonly WLResId DPM_ORIGINAL_FILE_NAME = new WLResId("DPM_ORIGINAL_FILE_NAME");

		/// <summary>
		/// These six delivery method names are keys like the others and carry only their literal.
		/// No mapping from a method to its key exists in this class.
		/// </summary>
		internal static readonly WLResId DELIVERY_SIMPLE_MAPI = new WLResId("DELIVERY_SIMPLE_MAPI");
		internal static readonly WLResId DELIVERY_EXTENDED_MAPI = new WLResId("DELIVERY_EXTENDED_MAPI");
		internal static readonly WLResId DELIVERY_SMTP_POP = new WLResId("DELIVERY_SMTP_POP");
		internal static readonly WLResId DELIVERY_FTP = new WLResId("DELIVERY_FTP");
		internal static readonly WLResId DELIVERY_LOTUS_NOTES = new WLResId("DELIVERY_LOTUS_NOTES");
		internal static readonly WLResId DELIVERY_NOVELL_GROUPWISE = new WLResId("DELIVERY_NOVELL_GROUPWISE");

		internal static readonly WLResId FORM_TITLE_SYSTEM_INFO = new WLResId("FORM_TITLE_SYSTEM_INFO");

		internal static readonly WLResId SPEECHMIKE_ABOUT_BOX_INFO = new WLResId("SPEECHMIKE_ABOUT_BOX_INFO");
		
		internal static readonly WLResId MESSAGE_ERROR_SPEECHMIKE_FUNCTIONALITY_NOT_SUPPORTED_UNDER_CITRIX_TS = new WLResId("MESSAGE_ERROR_SPEECHMIKE_FUNCTIONALITY_NOT_SUPPORTED_UNDER_CITRIX_TS");
		internal static readonly WLResId MESSAGE_ERROR_SPEECHMIKE_WIZARD_NOT_SUPPORTED_UNDER_CITRIX_TS = new WLResId("MESSAGE_ERROR_SPEECHMIKE_WIZARD_NOT_SUPPORTED_UNDER_CITRIX_TS");
		internal static readonly WLResId MESSAGE_ERROR_SPEECHMIKE_RESET_NOT_SUPPORTED_UNDER_CITRIX_TS = new WLResId("MESSAGE_ERROR_SPEECHMIKE_RESET_NOT_SUPPORTED_UNDER_CITRIX_TS");

		internal static readonly WLResId MESSAGE_ERROR_NOT_SUPPORTED_UNDER_CITRIX_TS = new WLResId("MESSAGE_ERROR_NOT_SUPPORTED_UNDER_CITRIX_TS");

		internal static readonly WLResId LABEL_NEW_DICT_NOTIF_DLG_DICTATIONS = new WLResId("LABEL_NEW_DICT_NOTIF_DLG_DICTATIONS");

		internal static readonly WLResId FORM_TITLE_CHOOSE_DEVICE_TYPE = new WLResId("FORM_TITLE_CHOOSE_DEVICE_TYPE");
		internal static readonly WLResId MESSAGE_CHOOSE_DEVICE_TYPE = new WLResId("MESSAGE_CHOOSE_DEVICE_TYPE");

		internal static readonly WLResId FORM_TITLE_NO_APPROPRIATE_DICTATE_FOUND = new WLResId("FORM_TITLE_NO_APPROPRIATE_DICTATE_FOUND");
		internal static readonly WLResId MESSAGE_NO_APPROPRIATE_DICTATE_FOUND = new WLResId("MESSAGE_NO_APPROPRIATE_DICTATE_FOUND");

		internal static readonly WLResId FORM_TITLE_CONFIRM_OPEN_DICTATION = new WLResId("FORM_TITLE_CONFIRM_OPEN_DICTATION");
		internal static readonly WLResId MESSAGE_CONFIRM_OPEN_DICTATION_WITH_SCANNED_BARCODE = new WLResId("MESSAGE_CONFIRM_OPEN_DICTATION_WITH_SCANNED_BARCODE");
		internal static readonly WLResId FORM_TITLE_CONFIRM_CREATE_DICTATION = new WLResId("FORM_TITLE_CONFIRM_CREATE_DICTATION");
		internal static readonly WLResId MESSAGE_CONFIRM_CREATE_DICTATION_WITH_SCANNED_BARCODE = new WLResId("MESSAGE_CONFIRM_CREATE_DICTATION_WITH_SCANNED_BARCODE");

		internal static readonly WLResId FORM_TITLE_ERROR_TOO_MUCH_DEVICES = new WLResId("FORM_TITLE_ERROR_TOO_MUCH_DEVICES");
		internal static readonly WLResId MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE = new WLResId("MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE");
		internal static readonly WLResId MESSAGE_ERROR_TOO_MUCH_DEVICES = new WLResId("MESSAGE_ERROR_TOO_MUCH_DEVICES");

		internal static readonly WLResId MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_CONFIGURE_PIN_PUK = new WLResId("MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_CONFIGURE_PIN_PUK");
		internal static readonly WLResId MESSAGE_ERROR_DPM_PUK_CANNOT_BE_CHANGED = new WLResId("MESSAGE_ERROR_DPM_PUK_CANNOT_BE_CHANGED");
		internal static readonly WLResId MESSAGE_ERROR_DPM_PIN_PUK_NOT_SUPPORTED = new WLResId("MESSAGE_ERROR_DPM_PIN_PUK_NOT_SUPPORTED");
		internal static readonly WLResId FORM_TITLE_CHANGE_PIN_CODE = new WLResId("FORM_TITLE_CHANGE_PIN_CODE");
		internal static readonly WLResId FORM_TITLE_CHANGE_PUK_CODE = new WLResId("FORM_TITLE_CHANGE_PUK_CODE");

		internal static readonly WLResId MESSAGE_ERROR_DPM_MANUAL_DOWNLOAD_NOT_POSSIBLE = new WLResId("MESSAGE_ERROR_DPM_MANUAL_DOWNLOAD_NOT_POSSIBLE");

		/// <summary>
		/// The encryption-key group has five keys: a connection error, a form title, a label, and
		/// two errors. Each is its own object, so adding a related text means adding a field rather
		/// than changing an existing literal.
		/// </summary>
		internal static readonly WLResId MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_SET_ENCRYPTION_KEY = new WLResId("MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_SET_ENCRYPTION_KEY");
		internal static readonly WLResId FORM_TITLE_CHANGE_ENCRYPTION_KEY = new WLResId("FORM_TITLE_CHANGE_ENCRYPTION_KEY");
		internal static readonly WLResId LABEL_ENTER_OLD_ENCRYPTION_KEY = new WLResId("LABEL_ENTER_OLD_ENCRYPTION_KEY");
		internal static readonly WLResId MESSAGE_ERROR_ENCRYPTION_KEYS_ARE_DIFFERENT = new WLResId("MESSAGE_ERROR_ENCRYPTION_KEYS_ARE_DIFFERENT");
		internal static readonly WLResId MESSAGE_ERROR_ENCRYPTION_KEY_CANNOT_BE_SET_EMPTY_MASTER_PASSWORD = new WLResId("MESSAGE_ERROR_ENCRYPTION_KEY_CANNOT_BE_SET_EMPTY_MASTER_PASSWORD");

		internal static readonly WLResId MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_CHANGE_DOWNLOAD_SETTINGS = new WLResId("MESSAGE_ERROR_DPM_MUST_BE_CONNECTED_TO_CHANGE_DOWNLOAD_SETTINGS");

		internal static readonly WLResId MESSAGE_ERROR_ENCRYPTED_DICTATION_CANNOT_BE_CONVERTED = new WLResId("MESSAGE_ERROR_ENCRYPTED_DICTATION_CANNOT_BE_CONVERTED");
		internal static readonly WLResId MESSAGE_ERROR_ENCRYPTED_DICTATION_WILL_BE_SKIPPED_AT_CONVERSION = new WLResId("MESSAGE_ERROR_ENCRYPTED_DICTATION_WILL_BE_SKIPPED_AT_CONVERSION");
		internal static readonly WLResId MESSAGE_ERROR_ENCRYPTED_DICTATION_CANNOT_BE_OPENED = new WLResId("MESSAGE_ERROR_ENCRYPTED_DICTATION_CANNOT_BE_OPENED");

		internal static readonly WLResId MESSAGE_MASTER_PWD_CHANGED_SYNC_WITH_AUTHOR_PROFILE = new WLResId("MESSAGE_MASTER_PWD_CHANGED_SYNC_WITH_AUTHOR_PROFILE");
		internal static readonly WLResId MESSAGE_MASTER_PWD_DELETED_SYNC_WITH_AUTHOR_PROFILE = new WLResId("MESSAGE_MASTER_PWD_DELETED_SYNC_WITH_AUTHOR_PROFILE");

		internal static readonly WLResId MESSAGE_CONFIRM_COPY_ENCRYPTED_FILES_TP_DPM = new WLResId("MESSAGE_CONFIRM_COPY_ENCRYPTED_FILES_TP_DPM");
		internal static readonly WLResId MESSAGE_ERROR_DPM_IS_NOT_CONNECTED_TO_DOWNLOAD_FILES = new WLResId("MESSAGE_ERROR_DPM_IS_NOT_CONNECTED_TO_DOWNLOAD_FILES");

		internal static readonly WLResId FORM_TITLE_CONFIRM_USER_NAME_SETTINGS = new WLResId("FORM_TITLE_CONFIRM_USER_NAME_SETTINGS");

		internal static readonly WLResId MESSAGE_DS2_TO_DSS_CONVERSION_WARNING = new WLResId("MESSAGE_DS2_TO_DSS_CONVERSION_WARNING");
		internal static readonly WLResId MESSAGE_DECRYPT_DS2_IN_DSS_MODE = new WLResId("MESSAGE_DECRYPT_DS2_IN_DSS_MODE");
		internal static readonly WLResId MESSAGE_DPM_DOWNLOAD_DS2_FILES_IN_DSS_MODE_WARNING = new WLResId("MESSAGE_DPM_DOWNLOAD_DS2_FILES_IN_DSS_MODE_WARNING");
		internal static readonly WLResId MESSAGE_DPM_UPLOAD_DS2_FILES_TO_NOT_SUPPORTED_DEVICE = new WLResId("MESSAGE_DPM_UPLOAD_DS2_FILES_TO_NOT_SUPPORTED_DEVICE");

		internal static readonly WLResId BUTTON_CAPTION_CONTINUE_ON_DICTPROP = new WLResId("BUTTON_CAPTION_CONTINUE_ON_DICTPROP");
		internal static readonly WLResId MESSAGE_TRANSFER_USER_NAME_TO_DPM = new WLResId("MESSAGE_TRANSFER_USER_NAME_TO_DPM");

		internal static readonly WLResId LABEL_NEW_USER_WIZARD_USER_NAME_DESCRIPTION_TRANSCRIBE = new WLResId("LABEL_NEW_USER_WIZARD_USER_NAME_DESCRIPTION_TRANSCRIBE");
		internal static readonly WLResId LABEL_NEW_USER_WIZARD_FOLDER_SETTINGS = new WLResId("LABEL_NEW_USER_WIZARD_FOLDER_SETTINGS");
		internal static readonly WLResId LABEL_NEW_USER_WIZARD_PENDING_FOLDERS = new WLResId("LABEL_NEW_USER_WIZARD_PENDING_FOLDERS");

		internal static readonly WLResId BUTTON_CAPTION_NEW_USER_WIZARD_NEXT = new WLResId("BUTTON_CAPTION_NEW_USER_WIZARD_NEXT");
		internal static readonly WLResId BUTTON_CAPTION_NEW_USER_WIZARD_FINISH = new WLResId("BUTTON_CAPTION_NEW_USER_WIZARD_FINISH");

		internal static readonly WLResId MESSAGE_ERROR_MAIL_SENDING_CANCELED_BECAUSE_QUICKSEND_ACTIVE = new WLResId("MESSAGE_ERROR_MAIL_SENDING_CANCELED_BECAUSE_QUICKSEND_ACTIVE");

		internal static readonly WLResId LABEL_WARNING_EMPTY_OLD_ENCRYPTION_KEY = new WLResId("LABEL_WARNING_EMPTY_OLD_ENCRYPTION_KEY");

		internal static readonly WLResId MESSAGE_ERROR_DICT_PROP_CONFIG_XML_COULD_NOT_BEEN_UPDATED = new WLResId("MESSAGE_ERROR_DICT_PROP_CONFIG_XML_COULD_NOT_BEEN_UPDATED");
		internal static readonly WLResId MESSAGE_WARNING_DICT_PROP_CONFIG_REPLACED = new WLResId("MESSAGE_WARNING_DICT_PROP_CONFIG_REPLACED");

		internal static readonly WLResId MESSAGE_WARNING_DIFFERENT_DEVICE_TYPES_WHEN_TRANSFERRING = new WLResId("MESSAGE_WARNING_DIFFERENT_DEVICE_TYPES_WHEN_TRANSFERRING");		

		internal static readonly WLResId MESSAGE_DOWNLOAD_SETT_FROM_DPM_IS_DONE = new WLResId("MESSAGE_DOWNLOAD_SETT_FROM_DPM_IS_DONE");

		internal static readonly WLResId MESSAGE_WARNING_OFFLINE_MODE = new WLResId("MESSAGE_WARNING_OFFLINE_MODE");

		/// <summary>
		/// This is the last WLResId field. A new key read by the two composed strings below must be
		/// declared above them. Initializers run top to bottom, so a key declared afterwards would
		/// still be null when those strings are built.
		/// </summary>
		internal static readonly WLResId MESSAGE_ERROR_ENTERPRISE_LICENSE_TIMED_OUT = new WLResId("MESSAGE_ERROR_ENTERPRISE_LICENSE_TIMED_OUT");
		
		#endregion

		#region New style string constants

		/// <summary>
		/// The title is resolved once during type initialization, not on each access. The
		/// conditional first tests WorklistMainClass.AppType for Dictate, then for Transcribe, and
		/// only otherwise reads RoleInfo.IsAuthor. For example, a Transcribe app stores the
		/// FORM_TITLE_TRANSCRIBE text, while a third app type with IsAuthor false stores the
		/// FORM_TITLE_PRO_TRANSCRIBE text. The chosen WLResId is cast to ResId for GetString. Later
		/// changes to app type, role or resource language never update the stored string. Any
		/// exception thrown here surfaces as TypeInitializationException and makes every field of
		/// this class unusable.
		/// </summary>
		internal static readonly string FORM_TITLE_APP_ROLE_SPECIFIC =
			ResManWLStrings.GetString((ResId)(WorklistMainClass.AppType == Zentevik.GALNENIA.SpeechExec.Common.Enums.WorklistAppType.Dictate ?
											  ResIDs.FORM_TITLE_DICTATE :
											  WorklistMainClass.AppType == Zentevik.GALNENIA.SpeechExec.Common.Enums.WorklistAppType.Transcribe ?
											  ResIDs.FORM_TITLE_TRANSCRIBE :
											  RoleInfo.IsAuthor ? ResIDs.FORM_TITLE_PRO_DICTATE : ResIDs.FORM_TITLE_PRO_TRANSCRIBE));

		/// <summary>
		/// The admin title follows the same one-time pattern: CommandLineInfo.UserAdmin true stores
		/// the FORM_TITLE_USER_ADMIN text, false the FORM_TITLE_SYSTEM_ADMIN text. It names the
		/// keys without the ResIDs qualifier, which is equivalent because that alias refers to this
		/// same class. CommandLineInfo must already be set whenever this class is first
		/// initialized, which can be as early as the first access to any key.
		/// </summary>
		internal static readonly string FORM_TITLE_ADMIN_TYPE_SPECIFIC =
			ResManWLStrings.GetString((ResId)(WorklistMainClass.CommandLineInfo.UserAdmin ? FORM_TITLE_USER_ADMIN : FORM_TITLE_SYSTEM_ADMIN));

		#endregion
	}
}
