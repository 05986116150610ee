// Stand-in for the enums and delegates of the SpeechExec dictation player/recorder library
// (Dictation assembly), written from this program's calls. They sit in the root namespace because
// Controllers/CommonDeviceButtonEventHandler.cs and the player's callers find them there.
using System;

namespace Zentevik.GALNENIA.SpeechExec
{
	#region Player enums

	/// <summary>
	/// Working mode of the player: plain playback or recording.
	/// </summary>
	public enum enAppMode
	{
		AM_PLAYER = 0,
		AM_RECORDER = 1
	}

	/// <summary>
	/// State of the player. The program names the same states in several families
	/// (AS_*, STATE_*, DICT_*); members with equal values are the same state. Members that one
	/// switch of the program tests together have different values.
	/// </summary>
	public enum enAudioState
	{
		/// <summary>No file is open.</summary>
		AS_NOFILE = 0,
		/// <summary>A file is open and the player stands still.</summary>
		AS_STOP = 1,
		STATE_STOP = AS_STOP,
		READY = AS_STOP,
		/// <summary>Playing.</summary>
		AS_PLAY = 2,
		STATE_PLAY = AS_PLAY,
		DICT_PLAYING = AS_PLAY,
		AS_RECORD = 3,
		AS_RECORDPAUSE = 4,
		AS_RECORDSTDBY = 5,
		AS_SPOKENINSTR = 6,
		AS_FASTFORWARD = 7,
		AS_FASTREWIND = 8,
		/// <summary>Raised when playback ran to the end of the file; the player then stands still.</summary>
		AS_FINISHED = 9,
		STATE_FINISHED = AS_FINISHED,
		DONE = AS_FINISHED,
		/// <summary>Playing a special instruction.</summary>
		LISTEN = 10
	}

	/// <summary>
	/// Layout of the player window.
	/// </summary>
	public enum enUIMode
	{
		UM_STANDARD = 0,
		UM_COMPACT = 1,
		StandAlone = 2
	}

	/// <summary>
	/// Recording format of new files.
	/// </summary>
	public enum enAudioFormat
	{
		A_PCM = 0,
		A_DSS = 1,
		A_DS2 = 2
	}

	/// <summary>
	/// Insert or overwrite while recording.
	/// </summary>
	public enum enRecordMode
	{
		INSERT = 0,
		OVERWRITE = 1
	}

	/// <summary>
	/// Device that raised a control event.
	/// </summary>
	public enum enAudioControlDevice
	{
		AC_DEVICE_NONE = 0,
		AC_DEVICE_COMMANDER_SPEECHMIKE = 1,
		AC_DEVICE_FOOTCONTROL = 2,
		AC_DEVICE_KEYBOARD = 3
	}

	/// <summary>
	/// Button events of the control devices (SpeechMike, foot control, recorder).
	/// </summary>
	public enum enAudioControlDeviceEvent
	{
		AC_DEVICE_NONE = 0,
		AC_DEVICE_PRIORITY,
		AC_DEVICE_EOLONLY,
		AC_DEVICE_EOLTOGGLE,
		AC_DEVICE_EOL,
		AC_DEVICE_DL,
		AC_DEVICE_DPM,
		AC_DEVICE_DPM_RELEASED,
		AC_DEVICE_COMMANDER_REWINDSHORT_RELEASED,
		AC_DEVICE_COMMANDER_REWINDLONG_RELEASED,
		AC_DEVICE_COMMANDER_FASTFORWARDSHORT_RELEASED,
		AC_DEVICE_COMMANDER_FASTFORWARDLONG_RELEASED,
		AC_DEVICE_COMMANDER_LED_KEEPPRESSED,
		AC_DEVICE_COMMANDER_REWINDSHORT_KEEPPRESSED_PERIOD,
		AC_DEVICE_COMMANDER_FASTFORWARDSHORT_KEEPPRESSED_PERIOD,
		AC_DEVICE_COMMANDER_LED_KEEPPRESSED_PERIOD
	}

	/// <summary>
	/// Commands of the player that can be switched on and off.
	/// </summary>
	public enum enCommand
	{
		COMMAND_EOL,
		COMMAND_SPOKENINSTR,
		COMMAND_AUDIO_SETTINGS,
		COMMAND_TRANSCRIBINGMODE,
		COMMAND_EDITINGMODE,
		COMMAND_RATEDLG,
		COMMAND_USER_LABELS_DIALOG,
		COMMAND_ADDINCONFIGURE
	}

	/// <summary>
	/// Menu items of the player window.
	/// </summary>
	public enum enMenuCommand
	{
		MENU_COMMAND_CTRLINDEXMARK,
		MENU_COMMAND_COPYDATEINDEXMARKSLIST,
		MENU_COMMAND_COPYINDEXMARKSLIST,
		MENU_COMMAND_EDITMODE,
		MENU_COMMAND_INOUTSERT,
		MENU_COMMAND_TRANSCRIBEMODE,
		MENU_COMMAND_QUALITYRATING,
		MENU_COMMAND_SHOWUSERLABELS,
		MENU_COMMAND_ADDINCONFIGURE
	}

	/// <summary>
	/// Toolbar buttons of the player window.
	/// </summary>
	public enum enToolbarButton
	{
		TOOLBAR_BUTTON_MARK_INDICATORS
	}

	/// <summary>
	/// Events of the player window's own controls; raised to the program through UIControlEvent.
	/// </summary>
	public enum enUIControlEvent
	{
		UI_CONTROL_EVENT_FINISH,
		UI_CONTROL_EVENT_SUSPEND,
		UI_CONTROL_EVENT_CANCEL,
		UI_CONTROL_EVENT_CLOSE,
		UI_CONTROL_EVENT_QUIT,
		UI_CONTROL_EVENT_INFO,
		UI_CONTROL_EVENT_MARK_BEGIN_SELECTION,
		UI_CONTROL_EVENT_MARK_END_SELECTION,
		UI_CONTROL_EVENT_DELETE_SELECTION,
		UI_CONTROL_EVENT_UNDOLAST
	}

	/// <summary>
	/// Optional elements of the player window.
	/// </summary>
	public enum enUIElement
	{
		UI_ELEMENT_ADDITIONAL_INFO_BUTTON,
		UI_ELEMENT_INDEXMARK_BUTTON,
		UI_ELEMENT_USER_LABELS_BUTTON,
		UI_ELEMENT_USER_LABELS_LIST
	}

	/// <summary>
	/// Error codes of the audio engine (HRESULT values). The member names are the keys of the
	/// recorder's error string table.
	/// </summary>
	public enum enError
	{
		ERR_NONE = 0,
		ERR_UNKNOWN = unchecked((int)0x80040200),
		ERR_FILE_NOT_FOUND = unchecked((int)0x80040201),
		ERR_FILE_OPEN = unchecked((int)0x80040202),
		ERR_FILE_WRITE = unchecked((int)0x80040203),
		ERR_FORMAT_NOT_SUPPORTED = unchecked((int)0x80040204),
		ERR_NO_AUDIO_DEVICE = unchecked((int)0x80040205),
		ERR_FILE_READONLY = unchecked((int)0x80040206)
	}

	#endregion

	#region Player delegates

	/// <summary>Handler of SpeechExecDictation.StateEvent.</summary>
	public delegate void StateDelegate(enAudioState enState);

	/// <summary>Handler of SpeechExecDictation.UIControlEvent.</summary>
	public delegate void UIControlDelegate(enUIControlEvent eventType);

	/// <summary>Handler of SpeechExecDictation.DeviceControlEvent.</summary>
	public delegate void DeviceControlDelegate(enAudioControlDeviceEvent ControlDeviceEvent, enAudioControlDevice ControlSource);

	/// <summary>Handler of SpeechExecDictation.ErrorEvent.</summary>
	public delegate void ErrorDelegate(enError Error);

	#endregion
}
