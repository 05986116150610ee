// Stand-in for the SpeechExec dictation player/recorder component (SpeechExecDictation of the
// Dictation assembly), written from this program's calls. It is a plain stand-in for the audio
// device: there is no sound and no device control. It opens, creates, saves and closes files,
// reports state, length (WAVE header; the property file for other formats) and position, moves
// the position on a timer while "playing", "recording" or winding, raises its state and UI
// events, and shows a small window when the program asks for a visible player. "Recording" a
// WAVE file adds silence; for other formats only the length in the property file changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Dictation
{
	#region AudioSettings

	/// <summary>
	/// Audio settings of the player (50 is the neutral value of speed, tone and volume).
	/// </summary>
	public sealed class DictationAudioSettings
	{
		private int m_iSpeed = 50;
		private int m_iTone = 50;
		private int m_iVolume = 50;
		private int m_iWindingSpeed = 2;

		public int Speed { get { return m_iSpeed; } set { m_iSpeed = Math.Max(0, Math.Min(100, value)); } }
		public int Tone { get { return m_iTone; } set { m_iTone = Math.Max(0, Math.Min(100, value)); } }
		public int Volume { get { return m_iVolume; } set { m_iVolume = Math.Max(0, Math.Min(100, value)); } }
		public int COMPort { get; set; }
		/// <summary>Factor of fast forward / rewind against playback.</summary>
		public int WindingSpeed { get { return m_iWindingSpeed; } set { m_iWindingSpeed = Math.Max(1, value); } }
		public int AutoBackspaceInterval { get; set; }
		public int VALevel { get; set; }
		public bool HandsFreeMode { get; set; }
		public bool EnableCMDForSpokenInstruction { get; set; }
		public bool EOLDoubleClick { get; set; }
		public bool AudioFeedback { get; set; }
		public bool AutoBackspace { get; set; }
		public bool EnableRecordStandby { get; set; }
		public bool AcousticRecordStandbyIndication { get; set; }
		public bool AcousticSpokenInstructionIndication { get; set; }
		public bool AcousticRecordingStartedIndication { get; set; }
		/// <summary>When set, the player opens and saves files on its own (not used by this stand-in).</summary>
		public bool AutoOpenSave { get; set; }
		public enAudioFormat RecordingFormat { get; set; }
		public WAVEFORMATEX CustomRecordingFormat { get; set; }
	}

	#endregion

	#region SpecialInstruction

	/// <summary>
	/// The special instruction of the open dictation: a second audio file recorded beside it.
	/// Like the player it only counts time.
	/// </summary>
	public sealed class DictationSpecialInstruction
	{
		private readonly SpeechExecDictation m_owner;
		private string m_sFileName = "";
		private enAudioState m_state = enAudioState.AS_NOFILE;
		private int m_iStoredLength = 0;
		private int m_iRecordedMs = 0;
		private DateTime m_dtRecordStart;

		internal DictationSpecialInstruction(SpeechExecDictation owner)
		{
			m_owner = owner;
		}

		/// <summary>File of the special instruction; its length is read when it exists.</summary>
		public string FileName
		{
			get { return m_sFileName; }
			set
			{
				m_sFileName = value ?? "";
				m_iRecordedMs = 0;
				m_iStoredLength = (m_sFileName != "" && File.Exists(m_sFileName)) ? SpeechExecDictation.readLengthMs(m_sFileName) : 0;
				m_state = (m_sFileName == "") ? enAudioState.AS_NOFILE : enAudioState.AS_STOP;
			}
		}

		public enAudioState State
		{
			get { return m_state; }
		}

		/// <summary>Length in milliseconds, the time recorded so far included.</summary>
		public int FileLength
		{
			get
			{
				int iRunning = (m_state == enAudioState.AS_RECORD) ? (int)(DateTime.Now - m_dtRecordStart).TotalMilliseconds : 0;
				return m_iStoredLength + m_iRecordedMs + iRunning;
			}
		}

		public void Record()
		{
			if (m_sFileName == "" || m_state == enAudioState.AS_RECORD)
			{
				return;
			}
			m_dtRecordStart = DateTime.Now;
			m_state = enAudioState.AS_RECORD;
			m_owner.raiseState(enAudioState.AS_SPOKENINSTR);
		}

		public void Stop()
		{
			if (m_state == enAudioState.AS_RECORD)
			{
				m_iRecordedMs += (int)(DateTime.Now - m_dtRecordStart).TotalMilliseconds;
				m_state = enAudioState.AS_STOP;
				m_owner.raiseState(m_owner.State);
			}
		}

		/// <summary>Writes the special instruction (silence of the recorded length for WAVE files).</summary>
		public void Save()
		{
			Stop();
			if (m_sFileName == "")
			{
				return;
			}
			SpeechExecDictation.writeLength(m_sFileName, FileLength, m_owner.AudioSettings);
			m_iStoredLength = FileLength;
			m_iRecordedMs = 0;
		}
	}

	#endregion

	/// <summary>
	/// The player/recorder component.
	/// </summary>
	public sealed class SpeechExecDictation
	{
		#region Constants

		private const int TICK_MS = 100;

		#endregion

		#region Member variables

		private readonly object m_lock = new object();
		private readonly DictationAudioSettings m_audioSettings = new DictationAudioSettings();
		private readonly DictationSpecialInstruction m_specialInstruction;
		private readonly Dictionary<enUIControlEvent, bool> m_dicDefaultUIHandling = new Dictionary<enUIControlEvent, bool>();
		private readonly Dictionary<enCommand, bool> m_dicCommands = new Dictionary<enCommand, bool>();
		private readonly Dictionary<enMenuCommand, bool> m_dicMenuCommands = new Dictionary<enMenuCommand, bool>();
		private readonly Dictionary<enToolbarButton, bool> m_dicToolbarButtons = new Dictionary<enToolbarButton, bool>();
		private readonly Dictionary<enUIElement, bool> m_dicUIElements = new Dictionary<enUIElement, bool>();
		private readonly Dictionary<enAudioControlDevice, bool> m_dicDeviceButtons = new Dictionary<enAudioControlDevice, bool>();
		private global::Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.License m_license;

		private enAppMode m_appMode = enAppMode.AM_PLAYER;
		private enUIMode m_uiMode = enUIMode.UM_STANDARD;
		private enRecordMode m_recordMode = enRecordMode.OVERWRITE;
		private enAudioState m_state = enAudioState.AS_NOFILE;
		private string m_sFileName = "";
		private int m_iFileLength = 0;
		private double m_dPosition = 0;
		private int m_iStopAt = -1;
		private bool m_bModified = false;
		private bool m_bReadOnly = false;
		private string m_sLanguage = "";
		private string m_sStatusbarLabel = "";
		private string[] m_arrUserLabels = new string[0];
		private bool m_bAlwaysOnTop = false;
		private bool m_bShowInTaskbar = false;
		private long m_lOnlineMs = 0;
		private DateTime m_dtLastTick;
		private System.Threading.Timer m_timer;
		private FrmPlayer m_window;

		#endregion

		#region Events

		public event StateDelegate StateEvent;
		public event UIControlDelegate UIControlEvent;
		public event DeviceControlDelegate DeviceControlEvent;
		public event ErrorDelegate ErrorEvent;
		public event CancelEventHandler SystemShutdownInitiated;
		public event BarcodeScanEventHandler BarcodeScannedEvent;

		#endregion

		public SpeechExecDictation()
		{
			m_specialInstruction = new DictationSpecialInstruction(this);
			foreach (enUIControlEvent ev in Enum.GetValues(typeof(enUIControlEvent)))
			{
				m_dicDefaultUIHandling[ev] = true;
			}
		}

		#region Lifecycle

		/// <summary>
		/// Prepares the player for the UI language; a file still open is closed.
		/// </summary>
		public void Initialize(string sLanguage)
		{
			m_sLanguage = sLanguage ?? "";
			if (m_state != enAudioState.AS_NOFILE)
			{
				Close();
			}
		}

		public void Deinitialize()
		{
			Close();
			stopTimer();
			if (m_window != null)
			{
				m_window.Dispose();
				m_window = null;
			}
		}

		/// <summary>The licensing object of the player.</summary>
		public global::Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.License Licensing
		{
			get
			{
				if (m_license == null)
				{
					m_license = new global::Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.License();
				}
				return m_license;
			}
		}

		#endregion

		#region Properties

		public enAppMode AppMode
		{
			get { return m_appMode; }
			set { m_appMode = value; }
		}

		public enUIMode UIMode
		{
			get { return m_uiMode; }
			set { m_uiMode = value; }
		}

		public enRecordMode RecordMode
		{
			get { return m_recordMode; }
			set { m_recordMode = value; }
		}

		public DictationAudioSettings AudioSettings
		{
			get { return m_audioSettings; }
		}

		/// <summary>The special instruction of the open dictation (never null).</summary>
		public DictationSpecialInstruction SpecialInstruction
		{
			get { return m_specialInstruction; }
		}

		public enAudioState State
		{
			get { return m_state; }
		}

		/// <summary>The open file; "" when none is open.</summary>
		public string FileName
		{
			get { return m_sFileName; }
		}

		/// <summary>Length of the open file in milliseconds.</summary>
		public int FileLength
		{
			get { lock (m_lock) { return m_iFileLength; } }
		}

		/// <summary>Position in milliseconds.</summary>
		public int FilePosition
		{
			get { lock (m_lock) { return (int)m_dPosition; } }
			set { lock (m_lock) { m_dPosition = Math.Max(0, Math.Min(m_iFileLength, value)); } }
		}

		public bool FileModified
		{
			get { return m_bModified; }
		}

		/// <summary>True when the open file may be changed (recorder mode, not read-only).</summary>
		public bool CanEdit
		{
			get { return m_state != enAudioState.AS_NOFILE && m_appMode == enAppMode.AM_RECORDER && !m_bReadOnly; }
		}

		/// <summary>True while the player window is shown.</summary>
		public bool Visible
		{
			get { return m_window != null && !m_window.IsDisposed && m_window.Visible; }
		}

		public bool AlwaysOnTop
		{
			get { return m_bAlwaysOnTop; }
			set
			{
				m_bAlwaysOnTop = value;
				if (m_window != null && !m_window.IsDisposed)
				{
					m_window.TopMost = value;
				}
			}
		}

		public bool ShowInTaskbar
		{
			set
			{
				m_bShowInTaskbar = value;
				if (m_window != null && !m_window.IsDisposed)
				{
					m_window.ShowInTaskbar = value;
				}
			}
		}

		/// <summary>Text of the player's status bar ("!" marks a priority dictation).</summary>
		public string StatusbarLabel
		{
			get { return m_sStatusbarLabel; }
			set { m_sStatusbarLabel = value ?? ""; }
		}

		#endregion

		#region Files

		/// <summary>Opens a file; a file still open is closed first.</summary>
		public void Open(string sFile)
		{
			if (!File.Exists(sFile))
			{
				throw new FileNotFoundException("Audio file not found.", sFile);
			}
			if (m_state != enAudioState.AS_NOFILE)
			{
				// The special instruction set for this file stays.
				closeFile();
			}
			lock (m_lock)
			{
				m_sFileName = sFile;
				m_iFileLength = readLengthMs(sFile);
				m_dPosition = 0;
				m_iStopAt = -1;
				m_bModified = false;
				m_bReadOnly = (File.GetAttributes(sFile) & FileAttributes.ReadOnly) != 0;
			}
			setState(enAudioState.AS_STOP);
		}

		/// <summary>
		/// Creates a new empty audio file and opens it. WAVE files get a header of the custom
		/// recording format (PCM); files of other formats are created empty.
		/// </summary>
		public void New(string sFile, bool bOverwrite, string sPassword)
		{
			if (File.Exists(sFile) && !bOverwrite)
			{
				throw new IOException("The file exists already: " + sFile);
			}
			string sDir = Path.GetDirectoryName(sFile);
			if (!string.IsNullOrEmpty(sDir) && !Directory.Exists(sDir))
			{
				Directory.CreateDirectory(sDir);
			}
			writeEmpty(sFile, m_audioSettings);
			Open(sFile);
		}

		/// <summary>Writes the open file (the recorded length); the player stops first.</summary>
		public void Save()
		{
			if (m_state == enAudioState.AS_NOFILE)
			{
				return;
			}
			Stop();
			if (m_bReadOnly)
			{
				throw new UnauthorizedAccessException("The file is read-only: " + m_sFileName);
			}
			writeLength(m_sFileName, FileLength, m_audioSettings);
			m_bModified = false;
		}

		/// <summary>Closes the file and its special instruction; unsaved changes are dropped.</summary>
		public void Close()
		{
			closeFile();
			m_specialInstruction.FileName = "";
		}

		private void closeFile()
		{
			stopTimer();
			lock (m_lock)
			{
				m_sFileName = "";
				m_iFileLength = 0;
				m_dPosition = 0;
				m_bModified = false;
			}
			setState(enAudioState.AS_NOFILE);
		}

		#endregion

		#region Transport

		public void Play()
		{
			PlayFromTo(FilePosition, -1);
		}

		/// <summary>Plays from one position to another (-1: to the end).</summary>
		public void PlayFromTo(int iFromMs, int iToMs)
		{
			if (m_state == enAudioState.AS_NOFILE)
			{
				return;
			}
			lock (m_lock)
			{
				m_dPosition = Math.Max(0, Math.Min(m_iFileLength, iFromMs));
				m_iStopAt = iToMs;
			}
			startMoving(enAudioState.AS_PLAY);
		}

		public void Stop()
		{
			if (m_state == enAudioState.AS_NOFILE)
			{
				return;
			}
			m_specialInstruction.Stop();
			stopTimer();
			if (m_state != enAudioState.AS_STOP)
			{
				setState(enAudioState.AS_STOP);
			}
		}

		public void Record()
		{
			if (!CanEdit)
			{
				return;
			}
			startMoving(enAudioState.AS_RECORD);
		}

		public void RecordPause()
		{
			if (!CanEdit)
			{
				return;
			}
			stopTimer();
			setState(enAudioState.AS_RECORDPAUSE);
		}

		/// <summary>Records a spoken instruction (toggles back to recording when called again).</summary>
		public void RecordSpokenInstruction()
		{
			if (!CanEdit)
			{
				return;
			}
			startMoving(m_state == enAudioState.AS_SPOKENINSTR ? enAudioState.AS_RECORD : enAudioState.AS_SPOKENINSTR);
		}

		/// <summary>Index marks are not kept by this stand-in.</summary>
		public void RecordIndexMarker()
		{
		}

		public void FastForward()
		{
			if (m_state != enAudioState.AS_NOFILE)
			{
				startMoving(enAudioState.AS_FASTFORWARD);
			}
		}

		public void FastRewind()
		{
			if (m_state != enAudioState.AS_NOFILE)
			{
				startMoving(enAudioState.AS_FASTREWIND);
			}
		}

		/// <summary>Without instruction marks the next instruction is the end of the file.</summary>
		public void NextInstruction()
		{
			FilePosition = FileLength;
		}

		/// <summary>Without instruction marks the previous instruction is the start of the file.</summary>
		public void PreviousInstruction()
		{
			FilePosition = 0;
		}

		/// <summary>Milliseconds the player has been playing, recording or winding.</summary>
		public long GetOnlineTimeMiliSeconds()
		{
			lock (m_lock)
			{
				return m_lOnlineMs;
			}
		}

		/// <summary>There is no control device to activate.</summary>
		public void ActivateDeviceControl()
		{
		}

		private void startMoving(enAudioState newState)
		{
			lock (m_lock)
			{
				m_dtLastTick = DateTime.Now;
				if (m_timer == null)
				{
					m_timer = new System.Threading.Timer(onTick, null, TICK_MS, TICK_MS);
				}
			}
			setState(newState);
		}

		private void stopTimer()
		{
			lock (m_lock)
			{
				if (m_timer != null)
				{
					m_timer.Dispose();
					m_timer = null;
				}
			}
		}

		/// <summary>
		/// Moves the position: playback at the speed setting, winding at WindingSpeed, recording
		/// extends the file. Playback that reaches its end stops and reports STATE_FINISHED.
		/// </summary>
		private void onTick(object state)
		{
			bool bFinished = false;
			lock (m_lock)
			{
				if (m_timer == null)
				{
					return;
				}
				DateTime dtNow = DateTime.Now;
				double dElapsed = (dtNow - m_dtLastTick).TotalMilliseconds;
				m_dtLastTick = dtNow;
				m_lOnlineMs += (long)dElapsed;
				switch (m_state)
				{
					case enAudioState.AS_PLAY:
						m_dPosition += dElapsed * (0.5 + m_audioSettings.Speed / 100.0);
						int iEnd = (m_iStopAt >= 0) ? Math.Min(m_iStopAt, m_iFileLength) : m_iFileLength;
						if (m_dPosition >= iEnd)
						{
							m_dPosition = iEnd;
							bFinished = true;
						}
						break;
					case enAudioState.AS_FASTFORWARD:
						m_dPosition = Math.Min(m_iFileLength, m_dPosition + dElapsed * m_audioSettings.WindingSpeed * 2);
						bFinished = m_dPosition >= m_iFileLength;
						break;
					case enAudioState.AS_FASTREWIND:
						m_dPosition = Math.Max(0, m_dPosition - dElapsed * m_audioSettings.WindingSpeed * 2);
						bFinished = m_dPosition <= 0;
						break;
					case enAudioState.AS_RECORD:
					case enAudioState.AS_SPOKENINSTR:
						m_dPosition += dElapsed;
						if (m_recordMode == enRecordMode.INSERT || m_dPosition > m_iFileLength)
						{
							m_iFileLength += (m_recordMode == enRecordMode.INSERT) ? (int)dElapsed : (int)(m_dPosition - m_iFileLength);
						}
						m_bModified = true;
						break;
				}
				if (bFinished && m_timer != null)
				{
					m_timer.Dispose();
					m_timer = null;
				}
			}
			if (bFinished)
			{
				post(delegate
				{
					bool bPlaying = m_state == enAudioState.AS_PLAY;
					m_state = enAudioState.AS_STOP;
					raiseState(bPlaying ? enAudioState.STATE_FINISHED : enAudioState.AS_STOP);
				});
			}
		}

		/// <summary>
		/// Runs an action on the player's timer thread: like the device component, the player raises
		/// its end-of-playback events on its own thread and the program marshals them (Mono's
		/// WindowsFormsSynchronizationContext posts to the thread that made the first control, here
		/// the ended splash-screen thread, so posting through it is never delivered).
		/// </summary>
		private void post(SendOrPostCallback action)
		{
			action(null);
		}

		private void setState(enAudioState newState)
		{
			m_state = newState;
			raiseState(newState);
		}

		internal void raiseState(enAudioState reported)
		{
			StateDelegate handler = StateEvent;
			if (handler != null)
			{
				handler(reported);
			}
			if (m_window != null && !m_window.IsDisposed)
			{
				m_window.refresh();
			}
		}

		#endregion

		#region UI control

		/// <summary>
		/// Raises a UI event to the program; where the default handling is on, the player also
		/// handles it itself (finish, suspend, cancel, close and quit stop and hide the player).
		/// </summary>
		public void RaiseUIControlEvent(enUIControlEvent ev)
		{
			UIControlDelegate handler = UIControlEvent;
			if (handler != null)
			{
				handler(ev);
			}
			bool bDefault;
			if (m_dicDefaultUIHandling.TryGetValue(ev, out bDefault) && bDefault)
			{
				switch (ev)
				{
					case enUIControlEvent.UI_CONTROL_EVENT_FINISH:
					case enUIControlEvent.UI_CONTROL_EVENT_SUSPEND:
					case enUIControlEvent.UI_CONTROL_EVENT_CANCEL:
					case enUIControlEvent.UI_CONTROL_EVENT_CLOSE:
					case enUIControlEvent.UI_CONTROL_EVENT_QUIT:
						Stop();
						Hide();
						break;
				}
			}
		}

		public void SetDefaultUIControlHandling(enUIControlEvent ev, bool bEnabled)
		{
			m_dicDefaultUIHandling[ev] = bEnabled;
		}

		public void SetControlDeviceButtons(enAudioControlDevice device, bool bEnabled)
		{
			m_dicDeviceButtons[device] = bEnabled;
		}

		public void SetCommand(enCommand command, bool bEnabled)
		{
			m_dicCommands[command] = bEnabled;
		}

		public bool GetCommand(enCommand command)
		{
			bool b;
			return !m_dicCommands.TryGetValue(command, out b) || b;
		}

		public void SetMenuCommand(enMenuCommand command, bool bEnabled)
		{
			m_dicMenuCommands[command] = bEnabled;
		}

		public bool GetMenuCommand(enMenuCommand command)
		{
			bool b;
			return !m_dicMenuCommands.TryGetValue(command, out b) || b;
		}

		public void SetToolbarButton(enToolbarButton button, bool bVisible)
		{
			m_dicToolbarButtons[button] = bVisible;
		}

		public void SetUIElement(enUIElement element, bool bVisible)
		{
			m_dicUIElements[element] = bVisible;
		}

		public void SetUserLabels(ref string[] arrLabels)
		{
			m_arrUserLabels = (arrLabels != null) ? (string[])arrLabels.Clone() : new string[0];
		}

		#endregion

		#region Window

		/// <summary>Shows the player window modally until Hide is called or the window is closed.</summary>
		public void ShowDialog()
		{
			if (m_window == null || m_window.IsDisposed)
			{
				m_window = new FrmPlayer(this);
			}
			m_window.TopMost = m_bAlwaysOnTop;
			m_window.ShowInTaskbar = m_bShowInTaskbar;
			m_window.refresh();
			m_window.ShowDialog();
		}

		public void Hide()
		{
			if (m_window != null && !m_window.IsDisposed && m_window.Visible)
			{
				m_window.closeByPlayer();
			}
		}

		#endregion

		#region Audio file helpers

		/// <summary>
		/// Length of an audio file in ms: from the WAVE header, else from its property file.
		/// </summary>
		internal static int readLengthMs(string sFile)
		{
			int iLength = WaveFile.getLengthMs(sFile);
			if (iLength >= 0)
			{
				return iLength;
			}
			string sXML = sFile + ".xml";
			if (File.Exists(sXML))
			{
				try
				{
					System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
					doc.Load(sXML);
					System.Xml.XmlNode node = doc.SelectSingleNode("/DictationProperties/Property[@Id='DictationLength']");
					int i;
					if (node != null && int.TryParse(node.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
					{
						return i;
					}
				}
				catch (System.Xml.XmlException)
				{
				}
			}
			return 0;
		}

		/// <summary>
		/// Gives an audio file the recorded length: WAVE files hold that much (silence added),
		/// other formats note it in their property file.
		/// </summary>
		internal static void writeLength(string sFile, int iLengthMs, DictationAudioSettings settings)
		{
			if (!File.Exists(sFile) || new FileInfo(sFile).Length == 0)
			{
				writeEmpty(sFile, settings);
			}
			if (WaveFile.getLengthMs(sFile) >= 0)
			{
				WaveFile.resize(sFile, iLengthMs);
				return;
			}
			string sXML = sFile + ".xml";
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			if (File.Exists(sXML))
			{
				doc.Load(sXML);
			}
			else
			{
				doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
				System.Xml.XmlElement newRoot = doc.CreateElement("DictationProperties");
				newRoot.SetAttribute("Version", "1");
				doc.AppendChild(newRoot);
			}
			System.Xml.XmlElement root = doc.DocumentElement;
			System.Xml.XmlElement prop = root.SelectSingleNode("Property[@Id='DictationLength']") as System.Xml.XmlElement;
			if (prop == null)
			{
				prop = doc.CreateElement("Property");
				prop.SetAttribute("Id", "DictationLength");
				root.AppendChild(prop);
			}
			prop.InnerText = iLengthMs.ToString(CultureInfo.InvariantCulture);
			doc.Save(sXML);
		}

		/// <summary>Creates an empty audio file (WAVE: header only, in the custom PCM format).</summary>
		internal static void writeEmpty(string sFile, DictationAudioSettings settings)
		{
			if (Path.GetExtension(sFile).ToLowerInvariant() == ".wav")
			{
				WAVEFORMATEX wfx = settings.CustomRecordingFormat;
				WaveFormatInfo fmt = (wfx.wFormatTag == WaveFile.WAVE_FORMAT_PCM && wfx.nSamplesPerSec > 0)
					? WaveFile.pcmFormat(wfx.nChannels, (int)wfx.nSamplesPerSec, wfx.wBitsPerSample)
					: WaveFile.pcmFormat(1, 22050, 16);
				WaveFile.writeSilence(sFile, fmt, 0);
			}
			else
			{
				// No codec for DSS/DS2/MP3/WMA here: the file is created empty.
				using (File.Create(sFile))
				{
				}
			}
		}

		#endregion

		#region Player window

		/// <summary>
		/// The small player window: file, position, transport buttons and the finish / suspend /
		/// close buttons, which are raised to the program as UI events.
		/// </summary>
		private sealed class FrmPlayer : Form
		{
			private readonly SpeechExecDictation m_player;
			private readonly Label m_lblFile = new Label();
			private readonly Label m_lblPosition = new Label();
			private readonly Label m_lblState = new Label();
			private readonly System.Windows.Forms.Timer m_refreshTimer = new System.Windows.Forms.Timer();
			private bool m_bClosingByPlayer = false;

			internal FrmPlayer(SpeechExecDictation player)
			{
				m_player = player;
				Text = "SpeechExec Player";
				FormBorderStyle = FormBorderStyle.FixedDialog;
				MaximizeBox = false;
				MinimizeBox = true;
				StartPosition = FormStartPosition.CenterScreen;
				ClientSize = new Size(420, 150);

				m_lblFile.SetBounds(10, 10, 400, 20);
				m_lblPosition.SetBounds(10, 35, 250, 20);
				m_lblState.SetBounds(270, 35, 140, 20);
				Controls.Add(m_lblFile);
				Controls.Add(m_lblPosition);
				Controls.Add(m_lblState);

				addButton("<<", 10, 65, delegate { m_player.FastRewind(); });
				addButton("Play", 90, 65, delegate { m_player.Play(); });
				addButton("Stop", 170, 65, delegate { m_player.Stop(); });
				addButton(">>", 250, 65, delegate { m_player.FastForward(); });
				addButton("Rec", 330, 65, delegate { m_player.Record(); });
				addButton("Finish", 10, 110, delegate { m_player.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_FINISH); });
				addButton("Suspend", 90, 110, delegate { m_player.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_SUSPEND); });
				addButton("Info", 170, 110, delegate { m_player.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_INFO); });
				addButton("Close", 330, 110, delegate { m_player.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_CLOSE); });

				m_refreshTimer.Interval = 200;
				m_refreshTimer.Tick += delegate { refresh(); };
			}

			private void addButton(string sText, int x, int y, EventHandler onClick)
			{
				Button btn = new Button();
				btn.Text = sText;
				btn.SetBounds(x, y, 75, 28);
				btn.Click += onClick;
				Controls.Add(btn);
			}

			/// <summary>Shows file, position and state.</summary>
			internal void refresh()
			{
				if (InvokeRequired)
				{
					if (IsHandleCreated)
					{
						BeginInvoke(new MethodInvoker(refresh));
					}
					return;
				}
				m_lblFile.Text = (m_player.FileName == "") ? "(no file)" : Path.GetFileName(m_player.FileName);
				m_lblPosition.Text = formatMs(m_player.FilePosition) + " / " + formatMs(m_player.FileLength)
					+ (m_player.StatusbarLabel != "" ? "   " + m_player.StatusbarLabel : "");
				m_lblState.Text = m_player.State.ToString();
			}

			private static string formatMs(int iMs)
			{
				TimeSpan ts = TimeSpan.FromMilliseconds(iMs);
				return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
			}

			/// <summary>Ends the modal display (called by SpeechExecDictation.Hide).</summary>
			internal void closeByPlayer()
			{
				if (InvokeRequired)
				{
					BeginInvoke(new MethodInvoker(closeByPlayer));
					return;
				}
				m_bClosingByPlayer = true;
				try
				{
					Close();
				}
				finally
				{
					m_bClosingByPlayer = false;
				}
			}

			protected override void OnShown(EventArgs e)
			{
				base.OnShown(e);
				m_refreshTimer.Start();
			}

			/// <summary>
			/// Closing the window by its close box is the UI event CLOSE; the program decides
			/// (with default handling on, the player hides itself).
			/// </summary>
			protected override void OnFormClosing(FormClosingEventArgs e)
			{
				if (!m_bClosingByPlayer && e.CloseReason == CloseReason.UserClosing)
				{
					e.Cancel = true;
					// Raised after the closing has been refused, so the program may hide the player.
					BeginInvoke(new MethodInvoker(delegate { m_player.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_CLOSE); }));
					return;
				}
				m_refreshTimer.Stop();
				base.OnFormClosing(e);
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					m_refreshTimer.Dispose();
				}
				base.Dispose(disposing);
			}
		}

		#endregion
	}
}
