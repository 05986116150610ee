using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.SR;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Settings;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.Classes;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// This is singleton class tho handle all related communication to Speech Exec Player.
    /// 
	/// </summary>
    internal sealed class PlayRecController
    {

		#region Fields
        static PlayRecController m_Inst = null;
        /// <summary>
        /// The player/recorder object that nearly every member drives. Many members dereference it
        /// without a null check, so they need initializeLicensing or initialize to have run first.
        /// </summary>
        SpeechExecDictation m_dict = null;
        #region private variables
        /// <summary>
        /// Becomes true only at the end of initInstance, after Initialize succeeded and the
        /// handlers were registered. deinitInstance returns at once while it is false, so an
        /// instance whose initialization threw is not torn down.
        /// </summary>
        bool m_bRecorderInitialized = false;
        /// <summary>
        /// Result of the last session. close() replaces it with a new PlayRecResult each time it
        /// closes an open file, and showModal returns it. If no file was open at close time, the
        /// previous value (or null) stays.
        /// </summary>
        PlayRecResult m_recResult = null;
        /// <summary>
        /// Stored for callers through NewDictRecordingState and reset to STOP by
        /// resetNewDictRecordingState. Nothing else in this class reads it.
        /// </summary>
        enNewDictRecordingState m_NewDictRecordingState = enNewDictRecordingState.STOP;
        /// <summary>
        /// UI control event that OnEOLClicked raises on the player when the player is the top form.
        /// Nothing in this class reassigns it, so it stays FINISH.
        /// </summary>
        enUIControlEvent m_EventRaisedOnEOLPressed = enUIControlEvent.UI_CONTROL_EVENT_FINISH;
        /// <summary>
        /// Only stored and exposed through its property. Nothing in this class reads it.
        /// </summary>
        bool m_bNextSpeechMikeRecordClickAcceptsDictPropDlg = false;
        #endregion

        #region Events
        #region BarcodeScanned

        /// <summary>
        /// Raised from onNewBarcodeScannedEvent on whatever thread the player uses to report the
        /// scan. It is not marshalled.
        /// </summary>
        internal event BarcodeScanEventHandler BarcodeScanned;
        #endregion
        #region CloseClicked

        /// <summary>
        /// Subscribers get PlayRecCancelEventArgs and may set Cancel to keep the player open.
        /// Otherwise OnCloseClicked calls closeWindow without saving.
        /// </summary>
        internal event PlayRecCancelEventHandler CloseClicked;
        #endregion
        #region FinishClicked

        /// <summary>
        /// If no subscriber cancels, OnFinishClicked saves through saveInner and then closes the
        /// window.
        /// </summary>
        internal event PlayRecCancelEventHandler FinishClicked;
        #endregion
        #region SuspendClicked

        /// <summary>
        /// Like FinishClicked: if not canceled, OnSuspendClicked saves and closes.
        /// </summary>
        internal event PlayRecCancelEventHandler SuspendClicked;
        #endregion

        #region StateEvent

        /// <summary>
        /// Raised on the main form's thread. onStateEvent queues the call only when a subscriber
        /// exists at the moment the player reports the state.
        /// </summary>
        internal event StateDelegate StateEvent;
        #endregion
        #region DictPropertyClicked

        /// <summary>
        /// Raised for the player's INFO button and by ShowDictationPropertyDialog.
        /// </summary>
        internal event EventHandler DictPropertyClicked;
        #endregion
        #region PriorityClicked

        /// <summary>
        /// Raised only while the player's EOLDoubleClick audio setting is on.
        /// </summary>
        internal event EventHandler PriorityClicked;
        #endregion
        #region DPMDLClicked
        /// <summary>
        /// Raised only while the player is stopped or has no file.
        /// </summary>
        internal event EventHandler DPMDLClicked;
        #endregion
        #region CommonSpMikeFunctionButtonReleased
        /// <summary>
        /// Carries the rewind and fast-forward short/long release events, raised directly on the
        /// device event thread.
        /// </summary>
        internal event CommonDeviceButtonEventHandler CommonSpMikeFunctionButtonReleased;
        #endregion
        #endregion
		#region states
        #region private variables
        /// <summary>
        /// The state reported before the latest one, shifted in by storePrevStateEvent. Example:
        /// STOP, RECORD, SPOKENINSTR arrive in that order. After the third, m_TmpPrevAudioState is
        /// SPOKENINSTR and this is RECORD, so prRecStopSpokenInstrToggle resumes recording.
        /// </summary>
        enAudioState m_PrevAudioState = enAudioState.AS_STOP;
		/// <summary>
		/// The most recently reported audio state. It becomes m_PrevAudioState when the next state
		/// arrives.
		/// </summary>
		enAudioState m_TmpPrevAudioState = enAudioState.AS_STOP;
        #endregion
		#endregion

        #region events
        #region DPMButtonDeviceEvent
        /// <summary>
        /// Raised for DPM press and release events and for SpeechMike keep-pressed events, directly
        /// on the device event thread.
        /// </summary>
        internal event CommonDeviceButtonEventHandler DPMButtonDeviceEvent;
        #endregion
        #endregion

		#endregion

		#region Constructor, Initialize/De-Initialize Methods

        /// <summary>
        /// Private, so createInstance is the only place that builds a controller.
        /// </summary>
        private PlayRecController()
        {
            Trace.LogEnter("PlayRecController", "PlayRecController");
        }
        /// <summary>
        /// Discards any existing instance through deinitialize, then builds a new controller and
        /// its dictation object. It does not call initInstance, so the player is neither
        /// initialized nor wired to event handlers until initialize runs.
        /// </summary>
        internal static void initializeLicensing()	
		{
			if (m_Inst != null)	
			{
				deinitialize();
			}
			m_Inst = createInstance();
            m_Inst.createDictationInstance();
		}
		/// <summary>
		/// Creates the instance if none exists, then runs initInstance on it. Player mode, language
		/// initialization and handler registration happen here.
		/// </summary>
		internal static void initialize()
		{

            Trace.LogEnter("PlayRecController", "initialize");
            if (m_Inst == null)
            {
                initializeLicensing();
            }
			m_Inst.initInstance();
		}
		internal static void deinitialize()
		{
            Trace.LogEnter("PlayRecController", "deinitialize");
			if (m_Inst != null)	
			{
				m_Inst.deinitInstance();
				m_Inst = null;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// The shared instance. Callers get null while it is uninitialized.
		/// </summary>
		internal static PlayRecController I
		{
			get
			{
				return m_Inst;
			}
		}

		#region PInternal Properties

        /// <summary>
        /// Direct access to the underlying player object. Changes made through it bypass this
        /// controller's mode and settings handling.
        /// </summary>
        internal SpeechExecDictation Dictation
        {
            get
            {
                return this.m_dict;
            }
        }
        /// <summary>
        /// Only stored here. Other code sets and reads it.
        /// </summary>
        internal bool NextSpeechMikeRecordClickAcceptsDictPropDlg
        {
            get
            {
                return m_bNextSpeechMikeRecordClickAcceptsDictPropDlg;
            }
            set
            {
                m_bNextSpeechMikeRecordClickAcceptsDictPropDlg = value;
            }
        }
        /// <summary>
        /// Reads the player's Visible flag. m_dict must exist.
        /// </summary>
        internal bool IsPlayerVisible
        {
            get
            {
                return m_dict.Visible;
            }
        }
        /// <summary>
        /// The gate most pr* commands check, so keyboard and device commands do nothing while the
        /// player is hidden or has no file.
        /// </summary>
        internal bool IsFileOpenAndVisible
        {
            get
            {
                return IsPlayerVisible && IsFileOpen;
            }
        }
        /// <summary>
        /// Adds the recorder-mode condition. The selection-editing and volume-step commands use it.
        /// </summary>
        internal bool IsFileOpenAndVisibleInRecorder
        {
            get
            {
                return IsPlayerVisible && IsFileOpen && m_dict.AppMode == enAppMode.AM_RECORDER;
            }
        }
        /// <summary>
        /// True only when the player is visible and the topmost form's type name contains
        /// "DictationForm". Any form type whose name contains that text also matches. Returns false
        /// when no top form exists.
        /// </summary>
        internal bool IsPlayerTopForm
        {
            get
            {
                if (IsPlayerVisible)
                {
                    Form frm = FormManager.I.TopMostForm;
                    if (frm != null)
                    {
                        return frm.GetType().ToString().IndexOf("DictationForm") != -1;
                    }
                }
                return false;
            }

        }
        /// <summary>
        /// Any player state other than AS_NOFILE counts as an open file, including stopped, playing
        /// and recording.
        /// </summary>
        internal bool IsFileOpen
        {
            get
            {
                return m_dict.State != enAudioState.AS_NOFILE;
            }
        }
        internal string OpenedFileName
        {
            get
            {
                return m_dict.FileName;
            }
        }
        /// <summary>
        /// Passes straight through to the player. transferAudioSettingsFromPlayer stores the value
        /// in PR_PlayerUIMode.
        /// </summary>
        internal enUIMode UIMode
        {
            get
            {
                return m_dict.UIMode;
            }
            set
            {
                m_dict.UIMode = value;
            }
        }
        /// <summary>
        /// Read and written by callers around a new dictation. resetNewDictRecordingState sets it
        /// back to STOP.
        /// </summary>
        internal enNewDictRecordingState NewDictRecordingState
        {
            get
            {
                return m_NewDictRecordingState;
            }
            set
            {
                m_NewDictRecordingState = value;
            }
        }
        #endregion
        #endregion

		#region Methods

        /// <summary>
        /// Guards against re-entry. While DictPropertyClicked handlers run, the flag is set, so a
        /// nested call returns at once. The finally block clears the flag even if a handler throws.
        /// The INFO button path in onUIControlEvent calls OnDictPropertyClicked directly and does
        /// not pass through this guard.
        /// </summary>
        internal void ShowDictationPropertyDialog()
        {
            if (bIgnoreCallToShowDictationPropertyDialog)
            {
                return;
            }
            try
            {
                this.bIgnoreCallToShowDictationPropertyDialog = true;
                this.OnDictPropertyClicked();
            }
            finally
            {
                bIgnoreCallToShowDictationPropertyDialog = false;
            }
        }

        /// <summary>
        /// Compares names case-insensitively by lowering both. "C:\A.DSS" matches "c:\a.dss".
        /// Returns false when no dictation object exists.
        /// </summary>
        internal bool isFileCurrentlyOpened(string sDictFileName)
        {
            Trace.LogEnter("PlayRecController", "isFileCurrentlyOpened", "{0}", sDictFileName);
            return (m_dict != null && m_dict.FileName.ToLower() == sDictFileName.ToLower());
        }
        /// <summary>
        /// Closes only when the named file is the current one. It does not stop or hide the player.
        /// </summary>
        internal void closeFileIfOpened(string sDictFileName)
        {
            Trace.LogEnter("PlayRecController", "closeFileIfOpened", "{0}", sDictFileName);
            if (isFileCurrentlyOpened(sDictFileName))
            {
                close();
            }
        }

        /// <summary>
        /// Sets the recording state back to STOP.
        /// </summary>
        internal void resetNewDictRecordingState()
        {
            Trace.LogEnter("PlayRecController", "resetNewDictRecordingState");
            NewDictRecordingState = enNewDictRecordingState.STOP;
        }

        /// <summary>
        /// Does nothing when the dictation object has not been created.
        /// </summary>
        internal void activateDeviceControl()
        {
            if (m_dict != null)
            {
                m_dict.ActivateDeviceControl();
            }
        }
        /// <summary>
        /// Only switches the player's UI mode. It does not show the window.
        /// </summary>
        internal void showAsCompactWindow()
        {
            Trace.LogEnter("PlayRecController", "showAsCompactWindow");
            m_dict.UIMode = enUIMode.UM_COMPACT;
        }
        internal void showAsStandardWindow()
        {
            Trace.LogEnter("PlayRecController", "showAsStandardWindow");
            m_dict.UIMode = enUIMode.UM_STANDARD;
        }
        /// <summary>
        /// Creates a dictation file on disk in recorder mode without showing the player. Any
        /// current file is stopped and closed first. The recording format is forced to DSS, the
        /// custom format is set to wfx before New so the new file uses it, and then the file is
        /// closed. Both backups taken below are left unused, as NOTE3 explains.
        /// </summary>
        internal void createNewDictationFile(string sDictFileName, WAVEFORMATEX wfx, string sPassword)
		{
			Trace.LogEnter("PlayRecController", "createNewDictationFile", "{0}", sDictFileName);

            // We must guarantee that recorded files will have audio format
            // that was selected in user settings; but at the same time we
            // need the ability to be backwards compatible; eg. without
            // harming default dictation.
            // There is a problem that the dictation window keeps its settings
            // between individual dictations; when it sees that the file
            // has changed (from a recorded one to a dictation one or the
            // other way) it restores its audio format settings; only dictation
            // files are compatible with .NET dictate controller
            WAVEFORMATEX recordingFormatBackup = m_dict.AudioSettings.CustomRecordingFormat;

            enAudioFormat recordingFormatBackup2 = m_dict.AudioSettings.RecordingFormat;

            // close() also refreshes m_recResult if a file was open.
            stop();
            close();

            // changeAppMode re-initializes the player even if it is already in recorder mode.
            this.changeAppMode(enAppMode.AM_RECORDER);

            // restore custom format for recorded file
            this.m_dict.AudioSettings.RecordingFormat = enAudioFormat.A_DSS;
            this.m_dict.AudioSettings.CustomRecordingFormat = wfx;

            this.m_dict.New(sDictFileName, false, sPassword);

            // NOTE: without calling Close (i.e. stop?) after Save
            // the dictation recorder would not terminate propertly
            // upon window close
            // NOTE2: WAS: Must recover original audio format for dictation; but
            // it is not neccessary to do this after 'New' operation;
            // so let's do it after this error prone operation that takes most of the times,
            // and may be even cancelled by user leaving garbage file on disk;
            // the NEW operation may take 15 - 20 seconds (loading Zentevik DVO).
            // NOTE3: Do not recover original audio format; because we need
            // it to guarantee that default audio (DSS Pro QP) will be used for
            // special instructions :)
            close();
		}

        /// <summary>
        /// Plays a window starting at the current position. FilePosition is treated as
        /// milliseconds, since seconds are multiplied by 1000. Example: at position 12000 with 3
        /// seconds, it plays 12000 to 15000. The end is not clamped to FileLength here.
        /// </summary>
        internal void doAdaptivePB(int iAdaPBSeconds)
        {
            Trace.LogEnter("PlayRecController", "doAdaptivePB", "{0}", iAdaPBSeconds);
            int iPos = m_dict.FilePosition;
            m_dict.PlayFromTo(iPos, iPos + iAdaPBSeconds * 1000);
        }

        /// <summary>
        /// Relative change. Speed 50 with iChangeBy -10 becomes 40. Any range limit is left to the
        /// player's AudioSettings.
        /// </summary>
        internal void adjustSpeed(int iChangeBy)
        {
            Trace.LogEnter("PlayRecController", "adjustSpeed", "{0}", iChangeBy);
            m_dict.AudioSettings.Speed = m_dict.AudioSettings.Speed + iChangeBy;
        }
        /// <summary>
        /// Same relative scheme as adjustSpeed, applied to tone.
        /// </summary>
        internal void adjustTone(int iChangeBy)
        {
            Trace.LogEnter("PlayRecController", "adjustTone", "{0}", iChangeBy);
            m_dict.AudioSettings.Tone = m_dict.AudioSettings.Tone + iChangeBy;
        }
        /// <summary>
        /// Same relative scheme, applied to volume. prVolumeUp and prVolumeDown use fixed steps of
        /// 5 instead.
        /// </summary>
        internal void adjustVolume(int iChangeBy)
        {
            Trace.LogEnter("PlayRecController", "adjustVolume", "{0}", iChangeBy);
            m_dict.AudioSettings.Volume = m_dict.AudioSettings.Volume + iChangeBy;
        }

        #region functional methods

		/// <summary>
		/// Works only in recorder mode with a visible open file. If the player is recording, it
		/// stops; in any other state (playing, stopped, standby), it starts recording.
		/// </summary>
		internal void prRecStopDictToggle()
		{
            Trace.LogEnter("PlayRecController", "prRecStopDictToggle");
            if (m_dict.AppMode != enAppMode.AM_RECORDER) { return; }

            if (IsFileOpenAndVisible)
            {
                if (m_dict.State != enAudioState.AS_RECORD)
                {
                    m_dict.Record();
                }
                else
                {
                    m_dict.Stop();
                }
            }
        }

        /// <summary>
        /// Starts special instruction recording only when neither the special instruction nor the
        /// main dictation is recording, stopping the main dictation first. If either one is
        /// recording, only the special instruction's Stop is called, so a recording main dictation
        /// keeps running.
        /// </summary>
        internal void prRecStopSpecInstrToggle()
		{
            Trace.LogEnter("PlayRecController", "prRecStopSpecInstrToggle");
            if (m_dict.AppMode != enAppMode.AM_RECORDER) { return; }

            if (IsFileOpenAndVisible && m_dict.SpecialInstruction != null)
            {
                if ((m_dict.SpecialInstruction.State != enAudioState.AS_RECORD) && (m_dict.State != enAudioState.AS_RECORD))
                {
                    m_dict.Stop();
                    m_dict.SpecialInstruction.Record();
                }
                else
                {
                    m_dict.SpecialInstruction.Stop();
                }
            }
		}

        /// <summary>
        /// If the player is not in a spoken instruction, one is started. If it is, the player goes
        /// back to what it was doing before: recording again when the state before the spoken
        /// instruction was RECORD, stopped otherwise. This depends on onStateEvent having recorded
        /// the state history.
        /// </summary>
        internal void prRecStopSpokenInstrToggle()
        {
            Trace.LogEnter("PlayRecController", "prRecStopSpokenInstrToggle");
            if (m_dict.AppMode != enAppMode.AM_RECORDER) { return; }

            if (IsFileOpenAndVisible)
            {
                if (m_dict.State != enAudioState.AS_SPOKENINSTR)
                {
                    m_dict.RecordSpokenInstruction();
                }
                else
                {
                    if (m_PrevAudioState == enAudioState.AS_RECORD)
                    {
                        m_dict.Record();
                    }
                    else
                    {
                        m_dict.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Moves to the previous spoken instruction only when a visible file is open.
        /// prGoToNextSpokenInstr mirrors it.
        /// </summary>
        internal void prGoToPrevSpokenInstr()
        {
            Trace.LogEnter("PlayRecController", "prGoToPrevSpokenInstr");
            if (IsFileOpenAndVisible)
            {
                m_dict.PreviousInstruction();
            }
        }
        internal void prGoToNextSpokenInstr()
        {
            Trace.LogEnter("PlayRecController", "prGoToNextSpokenInstr");
            if (IsFileOpenAndVisible)
            {
                m_dict.NextInstruction();
            }
        }

        /// <summary>
        /// Stops playback or recording only when a visible file is open. The transport commands
        /// below use the same gate.
        /// </summary>
        internal void prStop()
        {
            Trace.LogEnter("PlayRecController", "prStop");
            if (IsFileOpenAndVisible)
            {
                m_dict.Stop();
            }
        }

        internal void prPlay()
        {
            Trace.LogEnter("PlayRecController", "prStop");
            if (IsFileOpenAndVisible)
            {
                m_dict.Play();
            }
        }

        internal void prFFWD()
        {
            Trace.LogEnter("PlayRecController", "prFFWD");
            if (IsFileOpenAndVisible)
            {
                m_dict.FastForward();
            }
        }

        internal void prRew()
        {
            Trace.LogEnter("PlayRecController", "prRew");
            if (IsFileOpenAndVisible)
            {
                m_dict.FastRewind();
            }
        }

        /// <summary>
        /// No-argument form: toggles in any state.
        /// </summary>
        internal void prInsOverwriteToggle()
        {
            Trace.LogEnter("PlayRecController", "prInsOverwriteToggle");
            prInsOverwriteToggle(false);
        }
        
        internal void prInsOverwriteToggle(bool bOnlyInRecStdbyAndStop)
        {
            // dont switch mode if we were called in specified state
            // and we are not currently in one of specified states
            bool bDontCheckState = !bOnlyInRecStdbyAndStop;
            // Worked cases: with bOnlyInRecStdbyAndStop false, bDontCheckState is true and the
            // mode always switches (given a visible file). With true and state AS_STOP,
            // bInAllowedState is true and it switches. With true and state playing, both are false
            // and the method returns.
            bool bInAllowedState = bOnlyInRecStdbyAndStop && 
                ((m_dict.State == enAudioState.AS_RECORDSTDBY) || 
                (m_dict.State == enAudioState.AS_STOP));

            bool bDoSwitchMode = bDontCheckState || bInAllowedState;
            if (!bDoSwitchMode) return;

            if (IsFileOpenAndVisible)
            {
                // Flips between OVERWRITE and INSERT. Any mode other than OVERWRITE becomes
                // OVERWRITE.
                m_dict.RecordMode =
                    (m_dict.RecordMode == enRecordMode.OVERWRITE) ? enRecordMode.INSERT : enRecordMode.OVERWRITE;
            }
        }
        /// <summary>
        /// Adds an index marker only when a visible file is open.
        /// </summary>
        internal void prCreateNewIndexMarker()
        {
            Trace.LogEnter("PlayRecController", "prCreateNewIndexMarker");
            if (IsFileOpenAndVisible)
            {
                m_dict.RecordIndexMarker();
            }
        }
        /// <summary>
        /// Asks the player to raise FINISH. initInstance turned off the player's default FINISH
        /// handling, and this class acts on FINISH in onUIControlEvent, which saves and closes.
        /// </summary>
        internal void prFinish()
        {
            Trace.LogEnter("PlayRecController", "prFinish");
            if (IsFileOpenAndVisible)
            {
                m_dict.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_FINISH);
            }
        }
        /// <summary>
        /// Same path for SUSPEND, which also saves and closes.
        /// </summary>
        internal void prSuspend()
        {
            Trace.LogEnter("PlayRecController", "prSuspend");
            if (IsFileOpenAndVisible)
            {
                m_dict.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_SUSPEND);
            }
        }
        /// <summary>
        /// CANCEL is routed to OnCloseClicked in onUIControlEvent, which closes without saving.
        /// </summary>
        internal void prCancel()
        {
            Trace.LogEnter("PlayRecController", "prCancel");
            if (IsFileOpenAndVisible)
            {
                m_dict.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_CANCEL);
            }
        }
        /// <summary>
        /// setFilePosition clamps the target, so 0 and FileLength are always in range.
        /// </summary>
        internal void prGoToBeginningOfDict()
        {
            if (IsFileOpenAndVisible)
            {
                setFilePosition(0);
            }
        }
        internal void prGoToEndOfDict()
        {
            if (IsFileOpenAndVisible)
            {
                setFilePosition(m_dict.FileLength);
            }
        }
        /// <summary>
        /// Selection marking, deletion and undo need recorder mode as well as a visible open file.
        /// </summary>
        internal void prMarkBeginningOfSelection()
        {
            if (IsFileOpenAndVisibleInRecorder)
            {
                m_dict.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_MARK_BEGIN_SELECTION);
            }
        }
        internal void prMarkEndOfSelection()
        {
            if (IsFileOpenAndVisibleInRecorder)
            {
                m_dict.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_MARK_END_SELECTION);
            }
        }
        internal void prDeleteMarkedSelection()
        {
            if (IsFileOpenAndVisibleInRecorder)
            {
                m_dict.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_DELETE_SELECTION);
            }
        }
        internal void prUndoDeleteSelection()
        {
            if (IsFileOpenAndVisibleInRecorder)
            {
                m_dict.RaiseUIControlEvent(enUIControlEvent.UI_CONTROL_EVENT_UNDOLAST);
            }
        }
        /// <summary>
        /// Fixed step of 5. Recorder mode and a visible open file are required.
        /// </summary>
        internal void prVolumeUp()
        {
            if (IsFileOpenAndVisibleInRecorder)
            {
                m_dict.AudioSettings.Volume = m_dict.AudioSettings.Volume + 5;
            }
        }
        internal void prVolumeDown()
        {
            if (IsFileOpenAndVisibleInRecorder)
            {
                m_dict.AudioSettings.Volume = m_dict.AudioSettings.Volume - 5;
            }
        }
        #endregion

        /// <summary>
        /// Starts recording file
        /// </summary>
        /// <param name="sDictFileName"></param>
        /// <param name="sSpecInstrFileName"></param>
        /// <returns></returns>
        internal PlayRecResult recordFile(string sDictFileName, string sSpecInstrFileName)
		{
            // WLWindowVisibleBeforeRecStart records whether the worklist was not minimized, so
            // showModal can decide whether to bring it back when the session ends.
            Trace.LogEnter("PlayRecController", "recordFile", "{0}, {1}", sDictFileName, sSpecInstrFileName);
            PlayRecStartingInfo recStartingInfo = new PlayRecStartingInfo();
            recStartingInfo.DictationFileSpec = sDictFileName;
            recStartingInfo.SpecialInstructionFileSpec = sSpecInstrFileName;
            recStartingInfo.WLWindowVisibleBeforeRecStart = !WorklistMainClass.I.NormalMainForm.Minimized;
            return recordFile(recStartingInfo);
		}

        /// <summary>
        /// Full recording session: stop and close the current file, switch to recorder mode, attach
        /// the special instruction if its type is recordable, set user labels, open the file, apply
        /// any starting position, push settings, start or pause recording as requested, then block
        /// in showModal until the player is closed.
        /// </summary>
        internal PlayRecResult recordFile(PlayRecStartingInfo playRecStartInfo)
        {
            Trace.LogEnter("PlayRecController", "recordFile");
            stop();
            close();

            changeAppMode(enAppMode.AM_RECORDER);

            //open dictation file
            if (isRecordableSpecialInstruction(playRecStartInfo.SpecialInstructionFileSpec))
            {
                m_dict.SpecialInstruction.FileName = playRecStartInfo.SpecialInstructionFileSpec;
            }
            setUserLabels(playRecStartInfo.DictationFileSpec);
            Trace.Log("m_dict.Open START");
            m_dict.Open(playRecStartInfo.DictationFileSpec);
            Trace.Log("m_dict.Open END");
            // Applied after Open so the clamp in setFilePosition uses the opened file's length.
            if (playRecStartInfo.UseStartingFilePosition)
            {
                setFilePosition(playRecStartInfo.StartingFilePosition);
            }

            // Pushed before Record because the closing COMMAND_AUDIO_SETTINGS call is what makes
            // the player take the new output format for a new recording.
            transferAudioSettingsToPlayer();
            // RECORD starts recording and RECORD_PAUSE enters record pause. Any other value, such
            // as STOP, leaves the file open and stopped.
            switch (playRecStartInfo.NewDictationRecordingState)
            {
                case enNewDictRecordingState.RECORD:
                    Trace.Log("m_dict.Record START");
                    m_dict.Record();
                    Trace.Log("m_dict.Record END");
                    break;
                case enNewDictRecordingState.RECORD_PAUSE:
                    m_dict.RecordPause();
                    break;
            }
            // Passes false because settings were already transferred above, before recording
            // started.
            PlayRecResult recResult = this.showModal(playRecStartInfo.DictationFileSpec,
                playRecStartInfo.WLWindowVisibleBeforeRecStart, false);
            // Marks the result as coming from a recording session. The result is null if close()
            // never produced one.
            if (recResult != null)
                recResult.Recording = true;
            return recResult;
        }

        /// <summary>
        /// Case-insensitive extension test. "Note.WAV" gives true, "note.mp3" and "" give false.
        /// </summary>
        private bool isRecordableSpecialInstruction(string sSpecInstrFileSpec)
        {
            Trace.LogEnter("PlayRecController", "isRecordableSpecialInstruction", "{0}", sSpecInstrFileSpec);
            sSpecInstrFileSpec = sSpecInstrFileSpec.ToLower();
            return (sSpecInstrFileSpec.EndsWith(".dss") || sSpecInstrFileSpec.EndsWith(".ds2") || sSpecInstrFileSpec.EndsWith(".wav"));
        }

        /// <summary>
        /// Clamps into the range 0 to FileLength. With length 60000, -500 becomes 0 and 90000
        /// becomes 60000. An exception from the setter is swallowed and the position stays as it
        /// was.
        /// </summary>
        private void setFilePosition(int iFilePos)
        {
            Trace.LogEnter("PlayRecController", "setFilePosition", "{0}", iFilePos);
                try
                {
                    m_dict.FilePosition = Math.Min(Math.Max(0, iFilePos), m_dict.FileLength);
                }
                catch
                {
                }
        }
        
        /// <summary>
        /// Passes an empty special instruction name, which isRecordableSpecialInstruction rejects,
        /// so no special instruction file is attached.
        /// </summary>
        internal PlayRecResult recordFile(string sDictFileName)
		{
			Trace.LogEnter("PlayRecController", "recordFile", "{0}", sDictFileName);
			return recordFile(sDictFileName, "");
		}
        /// <summary>
        /// Visible playback: open hidden in player mode, attach the special instruction name
        /// without any extension check, apply the starting position and labels, then show modally
        /// with settings transferred.
        /// </summary>
        internal PlayRecResult playFileVisible(PlayRecStartingInfo playRecStartInfo)
        {
            Trace.LogEnter("PlayRecController", "playFileVisible");
            if (!openFileHidden(playRecStartInfo.DictationFileSpec, true))
            {
                close();
                m_recResult.PasswordCanceled = true;
                return m_recResult;
            }
            m_dict.SpecialInstruction.FileName = playRecStartInfo.SpecialInstructionFileSpec;
            if (playRecStartInfo.UseStartingFilePosition)
            {
                setFilePosition(playRecStartInfo.StartingFilePosition);
            }

            setUserLabels(playRecStartInfo.DictationFileSpec);

            return showModal(playRecStartInfo.DictationFileSpec,
                playRecStartInfo.WLWindowVisibleBeforeRecStart, true);
        }

        /// <summary>
        /// Playback with a reduced UI. Tone and speed are fixed at 50, and the additional-info,
        /// index mark, mark indicator and index-mark copy commands are hidden while the dialog is
        /// shown.
        /// </summary>
        internal PlayRecResult openSimplePlayer(PlayRecStartingInfo playRecStartInfo)
        {
            Trace.LogEnter("PlayRecController", "openFileVisible");

            if (!openFileHidden(playRecStartInfo.DictationFileSpec, true))
            {
                close();
                m_recResult.PasswordCanceled = true;
                return m_recResult;
            }

            if (playRecStartInfo.UseStartingFilePosition)
            {
                setFilePosition(playRecStartInfo.StartingFilePosition);
            }

            setUserLabels(playRecStartInfo.DictationFileSpec);

            // The settings transfer in showModal copies neither tone nor speed in either
            // direction, so these values hold for the session and are not saved.
            m_dict.AudioSettings.Tone = 50;
            m_dict.AudioSettings.Speed = 50;

            m_dict.SetUIElement(enUIElement.UI_ELEMENT_ADDITIONAL_INFO_BUTTON, false);
            m_dict.SetUIElement(enUIElement.UI_ELEMENT_INDEXMARK_BUTTON, false);
            m_dict.SetToolbarButton(enToolbarButton.TOOLBAR_BUTTON_MARK_INDICATORS, false);
            m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_CTRLINDEXMARK, false);
            m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_COPYDATEINDEXMARKSLIST, false);
            m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_COPYINDEXMARKSLIST, false);
            try
            {
                return showModal(playRecStartInfo.DictationFileSpec,
                    playRecStartInfo.WLWindowVisibleBeforeRecStart, true);
            }
            finally
            {
                m_dict.SetUIElement(enUIElement.UI_ELEMENT_ADDITIONAL_INFO_BUTTON, true);
                m_dict.SetUIElement(enUIElement.UI_ELEMENT_INDEXMARK_BUTTON, true);
                m_dict.SetToolbarButton(enToolbarButton.TOOLBAR_BUTTON_MARK_INDICATORS, true);
                m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_CTRLINDEXMARK, true);
                m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_COPYDATEINDEXMARKSLIST, true);
                m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_COPYINDEXMARKSLIST, true);
            }
        }

        /// <summary>
        /// Public form: always switches to player mode.
        /// </summary>
        internal void playFileHidden(string sDictFileName)
        {
            Trace.LogEnter("PlayRecController", "playFileHidden", "{0}", sDictFileName);
            playFileHidden(sDictFileName, true);
        }


        /// <summary>
        /// Plays without showing the player. The file is opened hidden, tone and speed are set to
        /// 50, and playback starts.
        /// </summary>
        private void playFileHidden(string sDictFileName, bool bChangeToPlayerAppMode)
        {
            Trace.LogEnter("PlayRecController", "playFileHidden", "{0}, {1}", sDictFileName, bChangeToPlayerAppMode);
            if (!openFileHidden(sDictFileName, bChangeToPlayerAppMode))
            {
                close();
                return;
            }
            m_dict.AudioSettings.Tone = 50;
            m_dict.AudioSettings.Speed = 50;
            m_dict.Play();
        }

        /// <summary>
        /// Stops, closes and hides before opening, so the previous file's result is captured in
        /// m_recResult and no window is left showing. Returns true once Open returns; an exception
        /// from Open propagates to the caller.
        /// </summary>
        private bool openFileHidden(string sDictFileName, bool bChangeToPlayerAppMode)
        {
            Trace.LogEnter("PlayRecController", "openFileHidden", "{0}, {1}", sDictFileName, bChangeToPlayerAppMode);
            stop();
            close();
            hide();

            if (bChangeToPlayerAppMode)
            {
                changeAppMode(enAppMode.AM_PLAYER);
            }

            m_dict.Open(sDictFileName);
            return true;
        }
		
		/// <summary>
		/// Null-safe. Stop is issued only while a file is open.
		/// </summary>
		internal void stop()
		{
            Trace.LogEnter("PlayRecController", "stop");
			if (m_dict == null) return;
            if (IsFileOpen)
            {
                m_dict.Stop();
            }
		}
        /// <summary>
        /// Stops, closes and hides the player through closeInner. It does not save.
        /// </summary>
        internal void closeWindow()
        {
            Trace.LogEnter("PlayRecController", "closeWindow");
            closeInner();
        }
        /// <summary>
        /// Value of GetOnlineTimeMiliSeconds captured by close() just before the last open file was
        /// closed. It stays 0 until then.
        /// </summary>
        long m_lastOnlineTime = 0;
        internal long LastOnlineTime
        {
            get
            {
                return m_lastOnlineTime;
            }
        }
        /// <summary>
        /// Captures position, length and online time before Close, while the file is still open,
        /// into a fresh PlayRecResult. With no open file, nothing changes and m_recResult keeps its
        /// previous value.
        /// </summary>
        internal void close()
        {
            Trace.LogEnter("PlayRecController", "close");
            if (m_dict == null) return;
            if (IsFileOpen)
            {
                this.m_recResult = new PlayRecResult();
                this.m_recResult.FilePositionWhenStopped = this.m_dict.FilePosition;
                this.m_recResult.FileLength = this.m_dict.FileLength;
                this.m_lastOnlineTime = m_dict.GetOnlineTimeMiliSeconds();
                m_dict.Close();
            }            
        }
        /// <summary>
        /// Loads given recovery dictation and saves it under own filename.
        /// </summary>
        /// <param name="sFile">File to be recovered, Non Null</param>
        internal void recoverFile(string sFile)
        {
            // Closes any open file directly with m_dict.Close, so m_recResult is not refreshed,
            // then switches to recorder mode, opens, saves and closes the given file. Errors are
            // only logged and not rethrown.
            Trace.LogEnter("PlayRecController", "recoverFile", "{0}", sFile);
            if (m_dict == null) return;
            if (IsFileOpen)
            {
                m_dict.Close();
            }        

            changeAppMode(enAppMode.AM_RECORDER);

            try
            {
                m_dict.Open(sFile);
                m_dict.Save();
                m_dict.Close();
            }
            catch (Exception x)
            {
                Trace.LogError("recoverFile: "+x.Message);
            }
        }
        /// <summary>
        /// Null-safe. The label text is shown in the player's status bar; togglePriority uses "!"
        /// in it to mark priority.
        /// </summary>
        internal void setStatusLabel(string label)
        {
            if (m_dict != null)
            {
                m_dict.StatusbarLabel = label;
            }
        }
        internal void clearStatusLabel()
        {
            if (m_dict != null)
            {
                m_dict.StatusbarLabel = ""; // for new dict the statusbar label of the dictation recorder must be cleared; 
                // otherwise the default dictation recorder would give priority
            }
        }

        private static PlayRecController createInstance()
        {
            PlayRecController inst = new PlayRecController();
            return inst;
        }
        /// <summary>
        /// Retries construction with no delay between attempts. The 11th failure makes iRetryCount
        /// 11, which exceeds 10, so the exception is rethrown; there are at most 11 attempts.
        /// </summary>
        private void createDictationInstance()
        {
            int iRetryCount = 0;
            while (true)
            {
                try
                {
                    this.m_dict = null;
                    this.m_dict = new SpeechExecDictation();
                }
                catch
                {
                    iRetryCount++;
                    if(iRetryCount > 10)
                    {
                        throw;
                    }
                    Trace.Log("PlayRecController.initInstance: "+iRetryCount+". retry to create SpeechExecDictation");
                    continue;
                }
                break;
            }
        }
		/// <summary>
		/// Runs initialization in order: make sure the object exists, switch to player mode,
		/// initialize with the UI language (at most 6 attempts, since the 6th failure makes the
		/// count exceed 5), register handlers, disable default UI handling, turn off AutoOpenSave
		/// and SpeechMike commander device buttons, and only then set the initialized flag.
		/// </summary>
		private void initInstance()
		{
            if (m_dict == null)
            {
                createDictationInstance();
            }
			m_dict.AppMode = enAppMode.AM_PLAYER;
            int iRetryCount = 0;
            while (true)
            {
                try
                {
                    m_dict.Initialize(CommonRegistrySettings.CommonInstance.UILanguage);
                }
                catch
                {
                    iRetryCount++;
                    if (iRetryCount > 5)
                    {
                        throw;
                    }
                    Trace.Log("PlayRecController.initInstance: " + iRetryCount + ". retry to do SpeechExecDictation.Initialize");
                    continue;
                }
                break;
            }
			// Registered only after Initialize succeeded, so a failed initialization leaves no
			// handlers attached.
			registerEventHandlers();

			#region disable default UI stuff handling
			// With default handling off, OnCloseClicked, OnFinishClicked and OnSuspendClicked
			// decide about saving and closing. onUIControlEvent has no case for QUIT, so a QUIT
			// event gets no handling in this class.
			m_dict.SetDefaultUIControlHandling(enUIControlEvent.UI_CONTROL_EVENT_CANCEL, false);				
			m_dict.SetDefaultUIControlHandling(enUIControlEvent.UI_CONTROL_EVENT_CLOSE, false);				
			m_dict.SetDefaultUIControlHandling(enUIControlEvent.UI_CONTROL_EVENT_FINISH, false);				
			m_dict.SetDefaultUIControlHandling(enUIControlEvent.UI_CONTROL_EVENT_SUSPEND, false);				
			m_dict.SetDefaultUIControlHandling(enUIControlEvent.UI_CONTROL_EVENT_QUIT, false);				
			#endregion

			m_dict.AudioSettings.AutoOpenSave = false;

			// Hands free mode of device control does not work correctly after first initialization
			// and starting of first recording. To avoid problems with reinitialization of device control 
			// after powering it off and on, don't
			// use device control for SP Mike functions except REC/STOP function.
			m_dict.SetControlDeviceButtons(enAudioControlDevice.AC_DEVICE_COMMANDER_SPEECHMIKE, false);

            m_bRecorderInitialized = true;
		}

        /// <summary>
        /// Six handlers are attached here, and unregisterEventHandlers removes the same six.
        /// </summary>
        private void registerEventHandlers()
		{
			Trace.LogEnter("PlayRecController", "registerEventHandlers");

            m_dict.DeviceControlEvent += new DeviceControlDelegate(onDeviceControlEvent);
            m_dict.UIControlEvent += new UIControlDelegate(onUIControlEvent);
            m_dict.StateEvent += new StateDelegate(onStateEvent);
            m_dict.ErrorEvent += new ErrorDelegate(onErrorEvent);
            m_dict.SystemShutdownInitiated += new CancelEventHandler(onSystemShutdownInitiated);
            m_dict.BarcodeScannedEvent += new BarcodeScanEventHandler(onNewBarcodeScannedEvent);
        }


        /// <summary>
        /// Each removal has its own try, so one failing removal does not stop the rest. Removing a
        /// new delegate instance works because C# delegate equality compares target and method.
        /// </summary>
        private void unregisterEventHandlers()
		{
			Trace.LogEnter("PlayRecController", "unregisterEventHandlers");

            if (m_dict == null) return;
            try { m_dict.DeviceControlEvent -= new DeviceControlDelegate(onDeviceControlEvent); }
            catch { }

            try { m_dict.UIControlEvent -= new UIControlDelegate(onUIControlEvent); }
            catch { }
            try { m_dict.StateEvent -= new StateDelegate(onStateEvent); }
            catch { }
            try { m_dict.ErrorEvent -= new ErrorDelegate(onErrorEvent); }
            catch { }
            try { m_dict.SystemShutdownInitiated -= new CancelEventHandler(onSystemShutdownInitiated); }
            catch { }
            try { m_dict.BarcodeScannedEvent -= new BarcodeScanEventHandler(onNewBarcodeScannedEvent); }
            catch { }
        }


        /// <summary>
        /// Each step swallows its own exception so the later steps still run, and the flag is
        /// cleared at the end. m_dict itself is kept; deinitialize drops the whole controller.
        /// </summary>
        private void deinitInstance()
        {
            if (!m_bRecorderInitialized) { return; }
            try { stop(); }
            catch { }
            try { unregisterEventHandlers(); }
            catch { }
            try { m_dict.Deinitialize(); }
            catch { }
            m_bRecorderInitialized = false;
        }


		/// <summary>
		/// Hides the player window without touching the file.
		/// </summary>
		private void hide()
		{
			Trace.LogEnter("PlayRecController", "hide");
			m_dict.Hide();
		}

        /// <summary>
        /// The COM port is always attempted. Hands-free mode is copied only for authors in
        /// ClassicDictate. A failing read or write is swallowed and the player keeps its previous
        /// value.
        /// </summary>
        internal void transferFootControlSettingsToPlayer()
        {
            Trace.LogEnter("PlayRecController", "transferFootControlSettingsToPlayer");

            try { m_dict.AudioSettings.COMPort = UserSettController.I.getIntItem(SettingIDs.FootC_COMPort).IntValue; }
            catch { }
            if (RoleInfo.IsAuthor && (WorklistMainClass.AppType == WorklistAppType.ClassicDictate))
            {
                try
                {
                    m_dict.AudioSettings.HandsFreeMode = UserSettController.I.getBoolItem(SettingIDs.FootC_HandsFreeMode).BoolValue;
                }
                catch { }
            }
            
        }

        #region Player methods
        /// <summary>
        /// Copies user settings onto the player. COMMAND_AUDIO_SETTINGS is sent last, after every
        /// value has been set, so the player applies a complete set.
        /// </summary>
        internal void transferAudioSettingsToPlayer()
        {
            Trace.LogEnter("PlayRecController", "transferSettingsToPlayer");

            m_dict.AudioSettings.EnableCMDForSpokenInstruction = UserSettController.I.getBoolItem(SettingIDs.SpeechM_EnableCMDForSpokenInstruction).BoolValue;
            m_dict.AudioSettings.EOLDoubleClick =
                UserSettController.QuickAccess.SpeechM_EOLDoubleClickForPriority;

            // The EOL command is switched off in the player whatever the user settings say. Spoken
            // instructions follow PR_SpokenInstructionsEnabled.
            m_dict.SetCommand(enCommand.COMMAND_EOL, false);
            m_dict.SetCommand(enCommand.COMMAND_SPOKENINSTR, UserSettController.I.getBoolItem(SettingIDs.PR_SpokenInstructionsEnabled).BoolValue);

            this.TransferUISettingsToPlayer();

            m_dict.AudioSettings.AudioFeedback = UserSettController.I.getBoolItem(SettingIDs.Audio_AcousticFeedbackEnabled).BoolValue;
            m_dict.AudioSettings.WindingSpeed = UserSettController.I.getIntItem(SettingIDs.Audio_WindingSpeed).IntValue;
            m_dict.AudioSettings.AutoBackspaceInterval = UserSettController.I.getIntItem(SettingIDs.Audio_AutoBackspaceSeconds).IntValue;
            m_dict.AudioSettings.AutoBackspace = UserSettController.I.getBoolItem(SettingIDs.Audio_AutoBackspaceEnabled).BoolValue;
            m_dict.AudioSettings.VALevel = UserSettController.I.getIntItem(SettingIDs.Audio_VoiceActivationLevel).IntValue;
            m_dict.AudioSettings.EnableRecordStandby = UserSettController.I.getBoolItem(SettingIDs.Audio_EnableRecordStandby).BoolValue;
            m_dict.AudioSettings.AcousticRecordStandbyIndication = UserSettController.I.getBoolItem(SettingIDs.Audio_AcousticRecordStandbyIndication).BoolValue;
            m_dict.AudioSettings.AcousticSpokenInstructionIndication = UserSettController.I.getBoolItem(SettingIDs.Audio_AcousticSpokenInstructionIndication).BoolValue;
            m_dict.AudioSettings.AcousticRecordingStartedIndication = UserSettController.I.getBoolItem(SettingIDs.Audio_AcousticRecordingStartedIndication).BoolValue;
            m_dict.AlwaysOnTop = UserSettController.QuickAccess.PR_PlayerAlwaysOnTop;

            transferFootControlSettingsToPlayer();

            // this command tells player that settings are done
            // It is required, e.g. when recording new dictation to set new Output Format
            m_dict.SetCommand(enCommand.COMMAND_AUDIO_SETTINGS, true);
        }

        /// <summary>
        /// Clears the labels first, so when the feature is off or the next file has none, no labels
        /// from a previous file remain. When the feature is off, the method returns before the list
        /// element's visibility is changed. An empty file name or a null or empty array hides the
        /// list.
        /// </summary>
        private void setUserLabels(string sDictFileName)
        {
            Trace.LogEnter("PlayRecController", "setUserLabels", "{0}", sDictFileName);
            string[] sUserLabelsTableColDescriptionList = new string[0];
            m_dict.SetUserLabels(ref sUserLabelsTableColDescriptionList); // empty list, reset
            if (!UserSettController.QuickAccess.PR_UserLabelsEnabled) { return; }
            if (sDictFileName != "")
            {
                sUserLabelsTableColDescriptionList =
                        PlayRecUserLabelsHelper.I.createUserLabelsStringArray(sDictFileName);
            }
            bool bShowUserLabels = (sUserLabelsTableColDescriptionList != null) &&
                (sUserLabelsTableColDescriptionList.Length > 0);
            if (bShowUserLabels)
            {
                m_dict.SetUserLabels(ref sUserLabelsTableColDescriptionList);
            }
            m_dict.SetUIElement(enUIElement.UI_ELEMENT_USER_LABELS_LIST, bShowUserLabels);
        }

        /// <summary>
        /// Only authors in ClassicDictate are affected. A single setting, PR_EditToolsDisplayed,
        /// turns all edit, transcribe, rating, user label and add-in commands on or off together.
        /// </summary>
        internal void TransferUISettingsToPlayer()
        {
            Trace.LogEnter("PlayRecController", "TransferUISettingsToPlayer");
            if (WorklistMainClass.AppType == WorklistAppType.ClassicDictate)
            {
                if (RoleInfo.IsAuthor) // Add-ins only for author role
                {
                    // copy UI settings to the player
                    bool bUIFlag = (bool)UserSettController.I.getBoolItem(SettingIDs.PR_EditToolsDisplayed).BoolValue;
                    m_dict.SetCommand(enCommand.COMMAND_TRANSCRIBINGMODE, bUIFlag);
                    m_dict.SetCommand(enCommand.COMMAND_EDITINGMODE, bUIFlag);
                    m_dict.SetCommand(enCommand.COMMAND_RATEDLG, bUIFlag);
                    m_dict.SetCommand(enCommand.COMMAND_USER_LABELS_DIALOG, bUIFlag);
                    m_dict.SetCommand(enCommand.COMMAND_ADDINCONFIGURE, bUIFlag);
                    m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_EDITMODE, bUIFlag);
                    m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_INOUTSERT, bUIFlag);
                    m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_TRANSCRIBEMODE, bUIFlag);
                    m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_QUALITYRATING, bUIFlag);
                    m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_SHOWUSERLABELS, bUIFlag);
                    m_dict.SetMenuCommand(enMenuCommand.MENU_COMMAND_ADDINCONFIGURE, bUIFlag);
                    m_dict.SetUIElement(enUIElement.UI_ELEMENT_USER_LABELS_BUTTON, bUIFlag);
                }
            }
        }

        /// <summary>
        /// Reads back only the EDITMODE menu state as PR_EditToolsDisplayed and saves at once. For
        /// other roles or app types nothing is written or saved.
        /// </summary>
        internal void TransferUISettingsFromPlayer()
        {
            Trace.LogEnter("PlayRecController", "TransferUISettingsFromPlayer");
            bool bDoSave = false;
            if (WorklistMainClass.AppType == WorklistAppType.ClassicDictate)
            {
                if (RoleInfo.IsAuthor) // Add-ins only for author role
                {
                    // copy UI settings from the player
                    bDoSave = true;
                    bool bUIFlag = (bool)m_dict.GetMenuCommand(enMenuCommand.MENU_COMMAND_EDITMODE);
                    UserSettController.I.setBoolItemValue(SettingIDs.PR_EditToolsDisplayed, bUIFlag);
                }
            }
            if (bDoSave)
            {
                UserSettController.I.save();
            }
        }

        /// <summary>
        /// Mirrors transferAudioSettingsToPlayer in the other direction, plus UI mode and custom
        /// recording format. Any error is logged and shown. The finally block saves whatever was
        /// written and turns change notification back on.
        /// </summary>
        internal void transferAudioSettingsFromPlayer()
        {
            Trace.LogEnter("PlayRecController", "transferSettingsFromPlayer");

            try
            {
                // Change notification is off while many items are written, and it is turned back
                // on in the finally block even after an error.
                UserSettController.FireUserSettingsChangedEventEnabled = false;
                UserSettController.I.setIntItemValue(SettingIDs.PR_PlayerUIMode, (int)m_dict.UIMode);

                try
                {
                    UserSettController.I.setIntItemValue(SettingIDs.FootC_COMPort, m_dict.AudioSettings.COMPort);
                }
                catch { }
                try
                {
                    UserSettController.I.setBoolItemValue(SettingIDs.FootC_HandsFreeMode, m_dict.AudioSettings.HandsFreeMode);
                }
                catch { }

                UserSettController.I.setBoolItemValue(SettingIDs.SpeechM_EnableCMDForSpokenInstruction, m_dict.AudioSettings.EnableCMDForSpokenInstruction);

                UserSettController.I.setBoolItemValue(SettingIDs.SpeechM_EOLDoubleClickForPriority, m_dict.AudioSettings.EOLDoubleClick);
                
                UserSettController.I.setBoolItemValue(SettingIDs.PR_SpokenInstructionsEnabled, m_dict.GetCommand(enCommand.COMMAND_SPOKENINSTR));

                this.TransferUISettingsFromPlayer();

                UserSettController.I.setBoolItemValue(SettingIDs.Audio_AcousticFeedbackEnabled, m_dict.AudioSettings.AudioFeedback);
                UserSettController.I.setIntItemValue(SettingIDs.Audio_WindingSpeed, m_dict.AudioSettings.WindingSpeed);
                UserSettController.I.setIntItemValue(SettingIDs.Audio_AutoBackspaceSeconds, m_dict.AudioSettings.AutoBackspaceInterval);
                UserSettController.I.setBoolItemValue(SettingIDs.Audio_AutoBackspaceEnabled, m_dict.AudioSettings.AutoBackspace);
                UserSettController.I.setIntItemValue(SettingIDs.Audio_VoiceActivationLevel, m_dict.AudioSettings.VALevel);
                UserSettController.I.setBoolItemValue(SettingIDs.Audio_EnableRecordStandby, m_dict.AudioSettings.EnableRecordStandby);
                UserSettController.I.setBoolItemValue(SettingIDs.Audio_AcousticRecordStandbyIndication, m_dict.AudioSettings.AcousticRecordStandbyIndication);
                UserSettController.I.setBoolItemValue(SettingIDs.Audio_AcousticSpokenInstructionIndication, m_dict.AudioSettings.AcousticSpokenInstructionIndication);
                UserSettController.I.setBoolItemValue(SettingIDs.Audio_AcousticRecordingStartedIndication, m_dict.AudioSettings.AcousticRecordingStartedIndication);
                UserSettController.I.setBoolItemValue(SettingIDs.PR_PlayerAlwaysOnTop, m_dict.AlwaysOnTop);

                // The player's current custom recording format becomes the stored format for new
                // dictations.
                UserSettController.QuickAccess.NewDict_WAVAudioFormatBinaryWAVEFORMATEX
                    = m_dict.AudioSettings.CustomRecordingFormat;
            }
            catch (Exception ex)
            {
                Trace.PublishException(ex);
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                UserSettController.I.save();
                UserSettController.FireUserSettingsChangedEventEnabled = true;
            }
        }

        /// <summary>
        /// show modal dialog
        /// </summary>
        /// <param name="sDictFileName"></param>
        /// <param name="bWLVisiblePreviously"></param>
        /// <param name="bTransferAudioSettingsToPlayer"></param>
        /// <returns>result of the closed player session</returns>
        private PlayRecResult showModal(string sDictFileName, bool bWLVisiblePreviously,
            bool bTransferAudioSettingsToPlayer)
        {
            Trace.LogEnter("PlayRecController", "showModal", "{0}, {1}", sDictFileName, bWLVisiblePreviously);

            // When the worklist should stay visible while the player is active, the player is
            // shown as a separate window. Otherwise, the "same window" case, the worklist is
            // hidden and the player takes its place in the taskbar.
            bool bShowInSameWindowForeground = (bool)UserSettController.I.getBoolItem(SettingIDs.WL_WorklistVisibleWhenDictateTranscribeAppActive).BoolValue;
            bool bShowInSameWindow = !bShowInSameWindowForeground;
            if (bTransferAudioSettingsToPlayer)
            {
                transferAudioSettingsToPlayer();
            }
            try
            {
                if (bShowInSameWindow)
                {   // relevant to switch off or hide worklist window
                    //store the size of the WL Window if needed to prefs
                    WorklistMainClass.I.NormalMainForm.storeSizeToUserLocalPreferences();
                    WorklistMainClass.I.NormalMainForm.Visible = false;
                    m_dict.ShowInTaskbar = true;
                }
                // Blocks until the player closes. The finish, suspend or close handlers run during
                // this call and invoke close(), which fills m_recResult, so the value returned
                // afterwards is that session's result.
                m_dict.ShowDialog();
                return this.m_recResult;
            }
            finally
            {
                // Runs even if ShowDialog throws: settings are read back and saved, and user
                // labels are cleared so they do not show with the next file.
                m_dict.ShowInTaskbar = false;
                transferAudioSettingsFromPlayer();
                //clear the user labels in the player (explicit)
                string[] sClearStr = new string[0];
                m_dict.SetUserLabels(ref sClearStr);
                if (bShowInSameWindow)
                {
                    //restore the size of the WL window if needed from user prefs
                    if (bWLVisiblePreviously
                        && !WorklistMainClass.I.NormalMainForm.Visible
                        && UserSettController.QuickAccess.WL_ShowAppWhenFinishingOrSuspendingTranscription)
                    {
                        WorklistMainClass.I.NormalMainForm.Visible = true;
                        WorklistMainClass.I.NormalMainForm.restoreSizeFromUserLocalPreferences();
                        WorklistMainClass.I.NormalMainForm.BringToFront();
                        WorklistMainClass.I.NormalMainForm.Activate();
                    }
                }
            }
        }

        /// <summary>
        /// Initialize runs every time, even when the mode is unchanged, so each mode switch
        /// re-initializes the player with the UI language.
        /// </summary>
        private void changeAppMode(enAppMode newMode)
        {
            Trace.LogEnter("PlayRecController", "changeAppMode");
            if (m_dict.AppMode != newMode)
            {
                m_dict.AppMode = newMode;
            }
            m_dict.Initialize(CommonRegistrySettings.CommonInstance.UILanguage);
        }

        /// <summary>
        /// Order matters: stopping first means close() snapshots a stopped file, and hiding last
        /// removes the empty window.
        /// </summary>
        private void closeInner()
        {
            Trace.LogEnter("PlayRecController", "closeInner");
            stop();
            close();
            hide();
        }

        /// <summary>
        /// The main file is saved only when editable and modified. The special instruction is saved
        /// whenever it has content (length greater than 0). Errors are shown but not rethrown, so
        /// callers go on to close the window anyway.
        /// </summary>
        private void saveInner()
        {
            Trace.LogEnter("PlayRecController", "saveInner");
            try
            {
                if (m_dict.CanEdit && m_dict.FileModified)
                {
                    m_dict.Save();
                }
                if (m_dict.SpecialInstruction.FileLength > 0)
                {
                    m_dict.SpecialInstruction.Save();
                }
            }
            catch(Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        private void togglePriority()
        {
            // Toggles the status label between "" and "!". Any non-empty label other than ""
            // becomes "".
            Trace.LogEnter("PlayRecController", "togglePriority");
            m_dict.StatusbarLabel = (m_dict.StatusbarLabel == "") ? "!" : "";
        }
        #endregion

        #region delegate methods
        #region DPMButtonDeviceEvent
        private void onDPMButtonDeviceEvent(enAudioControlDeviceEvent deviceEvent)
        {
            // Raised only when someone subscribes, on the caller's thread.
            if (this.DPMButtonDeviceEvent != null)
            {
                this.DPMButtonDeviceEvent(deviceEvent);
            }
        }
        #endregion
        #region CommonSpMikeFunctionButtonReleased
        private void onCommonSpMikeFunctionButtonReleased(enAudioControlDeviceEvent deviceEvent)
        {
            if (this.CommonSpMikeFunctionButtonReleased != null)
            {
                this.CommonSpMikeFunctionButtonReleased(deviceEvent);
            }
        }
        #endregion

        #region private delegate
        /// <summary>
        /// Signatures for the BeginInvoke calls that move device and state events to the main form.
        /// </summary>
        delegate void DelDeviceControlEvent(enAudioControlDeviceEvent ControlDeviceEvent, enAudioControlDevice ControlSource);
        #endregion
        #region private delegate
        delegate void DelAudioStateEvent(enAudioState enState);
        #endregion
        #region Handle Player Events

        // called in main thread context
        private void OnCloseClicked()
        {
            // Closes without saving unless a CloseClicked subscriber sets Cancel. CANCEL also
            // arrives here.
            Trace.LogEnter("PlayRecController", "OnCloseClicked");
            PlayRecCancelEventArgs e = new PlayRecCancelEventArgs(m_dict, false);
            if (this.CloseClicked != null)
            {
                this.CloseClicked(e);
            }
            if (!e.Cancel)
            {
                closeWindow();
            }
        }
        // called in main thread context
        private void OnDictPropertyClicked()
        {
            // Raises DictPropertyClicked for any subscriber. The re-entry guard lives only in
            // ShowDictationPropertyDialog.
            Trace.LogEnter("PlayRecController", "OnDictPropertyClicked");
            if (this.DictPropertyClicked != null)
            {
                this.DictPropertyClicked(this, new EventArgs());
            }
        }

        // called in main thread context
        private void OnPriorityClicked()
        {
            Trace.LogEnter("PlayRecController", "OnPriorityClicked");
            // The priority event depends on the player's EOLDoubleClick setting, which
            // transferAudioSettingsToPlayer copies from SpeechM_EOLDoubleClickForPriority.
            if (this.PriorityClicked != null && m_dict != null && m_dict.AudioSettings.EOLDoubleClick)
            {
                this.PriorityClicked(this, new EventArgs());
            }
        }
        // called in main thread context
        private void OnDPMDLClicked()
        {
            Trace.LogEnter("PlayRecController", "OnDPMDLClicked");
            if (this.DPMDLClicked != null)
            {
                // Ignored while playing or recording.
                if ((m_dict.State == enAudioState.AS_STOP) || (m_dict.State == enAudioState.AS_NOFILE))
                {
                    this.DPMDLClicked(this, new EventArgs());
                }
            }
        }
        // called in main thread context
        private void OnFinishClicked()
        {
            Trace.LogEnter("PlayRecController", "OnFinishClicked");
            // Finish saves before closing. A subscriber that sets Cancel prevents both the save
            // and the close.
            PlayRecCancelEventArgs e = new PlayRecCancelEventArgs(m_dict, false);
            if (this.FinishClicked != null)
            {
                this.FinishClicked(e);
            }
            if (!e.Cancel)
            {
                saveInner();
                closeWindow();
            }
        }

        // called in main thread context
        private void OnEOLClicked()
        {
            Trace.LogEnter("PlayRecController", "OnEOLClicked");
            // If the player is on top, EOL raises m_EventRaisedOnEOLPressed (FINISH) on it.
            // Otherwise, if the top form is a property list dialog, EOL confirms it with OK. Any
            // other top form ignores EOL.
            lock (this)
            {
                if (IsPlayerTopForm)
                {
                    this.m_dict.RaiseUIControlEvent(m_EventRaisedOnEOLPressed);
                    return;
                }

                Form frm = FormManager.I.TopMostForm;
                FrmPropertyList propertyListForm = frm as FrmPropertyList;
                if (propertyListForm != null)
                {
                    propertyListForm.CloseWithOK();
                }
            }
        }
        // called in main thread context
        private void OnSuspendClicked()
        {
            Trace.LogEnter("PlayRecController", "OnSuspendClicked");
            // Same flow as finish: save then close unless canceled.
            PlayRecCancelEventArgs e = new PlayRecCancelEventArgs(m_dict, false);
            if (this.SuspendClicked != null)
            {
                this.SuspendClicked(e);
            }
            if (!e.Cancel)
            {
                saveInner();
                closeWindow();
            }
        }

        // called in a different thread context
        private void onDeviceControlEvent(enAudioControlDeviceEvent ControlDeviceEvent, enAudioControlDevice ControlSource)
        {
            // Routes device events by kind. Priority, EOL variants and DL go to the main form
            // thread. DPM and keep-pressed events, as well as function button releases, are raised
            // directly on this thread. Any other event is ignored.
            Trace.LogEnter("PlayRecController", "onDeviceControlEvent");

            switch (ControlDeviceEvent)
            {
                #region Events with Priority and DL
                case enAudioControlDeviceEvent.AC_DEVICE_PRIORITY:
                case enAudioControlDeviceEvent.AC_DEVICE_EOLONLY:
                case enAudioControlDeviceEvent.AC_DEVICE_EOLTOGGLE:
                case enAudioControlDeviceEvent.AC_DEVICE_EOL:
                case enAudioControlDeviceEvent.AC_DEVICE_DL:
                    // BeginInvoke queues the call on the main form's thread and returns at once.
                    // handleDeviceControlEvent has cases only for EOL, PRIORITY and DL, so EOLONLY
                    // and EOLTOGGLE are queued but not acted on there.
                    WorklistMainClass.I.MainForm.BeginInvoke(
                        new DelDeviceControlEvent(handleDeviceControlEvent),
                        new object[] { ControlDeviceEvent, ControlSource });
                    break;
                #endregion
                #region DPM events
                case enAudioControlDeviceEvent.AC_DEVICE_DPM:
                case enAudioControlDeviceEvent.AC_DEVICE_DPM_RELEASED:
                    onDPMButtonDeviceEvent(ControlDeviceEvent);
                    break;
                #endregion

                #region Common Speech Mike function buttons
                case enAudioControlDeviceEvent.AC_DEVICE_COMMANDER_REWINDSHORT_RELEASED:
                case enAudioControlDeviceEvent.AC_DEVICE_COMMANDER_REWINDLONG_RELEASED:
                case enAudioControlDeviceEvent.AC_DEVICE_COMMANDER_FASTFORWARDSHORT_RELEASED:
                case enAudioControlDeviceEvent.AC_DEVICE_COMMANDER_FASTFORWARDLONG_RELEASED:
                    onCommonSpMikeFunctionButtonReleased(ControlDeviceEvent);
                    break;
                #endregion

                #region SP Mike keep pressed events
                case enAudioControlDeviceEvent.AC_DEVICE_COMMANDER_LED_KEEPPRESSED:
                case enAudioControlDeviceEvent.AC_DEVICE_COMMANDER_REWINDSHORT_KEEPPRESSED_PERIOD:
                case enAudioControlDeviceEvent.AC_DEVICE_COMMANDER_FASTFORWARDSHORT_KEEPPRESSED_PERIOD:
                case enAudioControlDeviceEvent.AC_DEVICE_COMMANDER_LED_KEEPPRESSED_PERIOD:
                    onDPMButtonDeviceEvent(ControlDeviceEvent);
                    break;
                #endregion
            }
        }

        // called in main thread context
        private void handleDeviceControlEvent(enAudioControlDeviceEvent ControlDeviceEvent, enAudioControlDevice ControlSource)
        {
            Trace.LogEnter("PlayRecController", "handleDeviceControlEvent");

            // Each handled case runs on the main form's thread through the BeginInvoke above.
            switch (ControlDeviceEvent)
            {
                case enAudioControlDeviceEvent.AC_DEVICE_EOL:
                    OnEOLClicked();
                    break;
                case enAudioControlDeviceEvent.AC_DEVICE_PRIORITY:
                    OnPriorityClicked();
                    break;
                case enAudioControlDeviceEvent.AC_DEVICE_DL:
                    OnDPMDLClicked();
                    break;
            }
        }

        // called in a different thread context
        private void onUIControlEvent(enUIControlEvent eventType)
        {
            Trace.LogEnter("PlayRecController", "onUIControlEvent");
            // INFO opens properties. CANCEL jumps through goto to the CLOSE case, so cancel and
            // close both go through OnCloseClicked without saving. Finish and suspend save first.
            // Other events are ignored.
            switch (eventType)
            {
                #region INFO button
                case enUIControlEvent.UI_CONTROL_EVENT_INFO:
                    OnDictPropertyClicked();
                    break;
                #endregion
                #region cancel
                case enUIControlEvent.UI_CONTROL_EVENT_CANCEL:
                    goto case enUIControlEvent.UI_CONTROL_EVENT_CLOSE; 
                #endregion
                #region finish
                case enUIControlEvent.UI_CONTROL_EVENT_FINISH:
                    OnFinishClicked();
                    break;
                #endregion
                #region suspend
                case enUIControlEvent.UI_CONTROL_EVENT_SUSPEND:
                    OnSuspendClicked();
                    break;
                #endregion
                #region control events that issue an OnCloseClicked
                case enUIControlEvent.UI_CONTROL_EVENT_CLOSE:
                    OnCloseClicked();
                    break;
                #endregion
            }
        }

        private void storePrevStateEvent(enAudioState newState)
        {
            // Shifts the history by one: the previous latest state becomes the previous state, and
            // the new state becomes the latest.
            m_PrevAudioState = m_TmpPrevAudioState;
            m_TmpPrevAudioState = newState;
        }

        // called in a different thread context
        private void onStateEvent(enAudioState enState)
        {
            Trace.LogEnter("PlayRecController", "onStateEvent");

			// Tracked before the subscriber check, so the history used by
			// prRecStopSpokenInstrToggle stays current even when nobody listens to StateEvent.
			storePrevStateEvent(enState);

            // The subscriber is checked again in handleStateEvent, because it may unsubscribe
            // before the queued call runs.
            if (StateEvent != null)
            {
                WorklistMainClass.I.MainForm.BeginInvoke(
                    new DelAudioStateEvent(handleStateEvent),
                    new object[] { enState });
            }
		}

        // called in main thread context
        private void handleStateEvent(enAudioState enState)
        {
            Trace.LogEnter("PlayRecController", "handleStateEvent");
            if (this.StateEvent != null)
            {
                this.StateEvent(enState);
            }
        }
        private void onErrorEvent(enError Error)
        {
            Trace.LogEnter("PlayRecController", "onErrorEvent");
            // Every player error is turned into a message to the user. Nothing is rethrown.
            ErrorHelper.ShowAudioErrorMessage(Error);
        }

        private void onSystemShutdownInitiated(object sender, CancelEventArgs e)
        {
            // Cancels the system shutdown whenever the worklist main form reports that it cannot
            // proceed.
            e.Cancel = !FormManager.I.WLMain.canProceedShutdown(true);
        }
        private void onNewBarcodeScannedEvent(BarcodeScanArgs arg)
        {
            Trace.LogEnter("PlayRecController", "onNewBarcodeScannedEvent", "{0}", arg.ScannedBarcode);
            if (BarcodeScanned != null)
            {
                this.BarcodeScanned(arg);
            }
        }
        /// <summary>
        /// Set only while ShowDictationPropertyDialog raises DictPropertyClicked, and cleared in
        /// its finally block.
        /// </summary>
        private bool bIgnoreCallToShowDictationPropertyDialog = false;

        #endregion
        #endregion
        #endregion

	}
}
