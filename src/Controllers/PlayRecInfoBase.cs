using System;
using Zentevik.GALNENIA.SpeechExec.Dictation;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers {
    /// <summary>
    /// Shared base for the playback/recording start and result records; m_iFilePosition holds the
    /// starting position on one side and the stopped position on the other.
    /// </summary>
    internal class PlayRecInfoBase {
        internal bool Recording = false;
        protected int m_iFilePosition = 0;

        /// <summary>
        ///  Remembers worklist window's visibility BEFORE recording started.
        /// </summary>
        internal bool WLWindowVisibleBeforeRecStart = true;
    }

    internal class PlayRecResult : PlayRecInfoBase {
        internal bool m_bPasswordCanceled = false;
        protected int m_iFileLength = 0;

        /// <summary>
        /// Indicates whether password dialog was canceled when user pressed PLAY or REC button.
        /// </summary>
        internal bool PasswordCanceled {
            get {return m_bPasswordCanceled;}
            set {m_bPasswordCanceled  = value;}
        }

        /// <summary>
        /// Negative lengths are stored as 0, so callers can rely on FileLength never being below
        /// zero.
        /// </summary>
        internal int FileLength {
            get { return m_iFileLength; }
            set {m_iFileLength = Math.Max(0, value);}
        }

        /// <summary>
        /// Position where player/recorder was stopped.
        /// </summary>
        internal int FilePositionWhenStopped {
            // Reads and writes the same field that StartingFilePosition uses in
            // PlayRecStartingInfo, clamped to 0 or more on write.
            get { return m_iFilePosition; }
            set { m_iFilePosition = Math.Max(0, value);}
        }
    }

    internal class PlayRecStartingInfo : PlayRecInfoBase {
        internal enNewDictRecordingState NewDictationRecordingState = enNewDictRecordingState.STOP;
        internal string DictationFileSpec = "";
        private string m_sSpecialInstructionFileSpec = "";
        internal bool UseStartingFilePosition = false;
        internal string DSSPassword = "";

        /// <summary>
        /// Unlike FilePositionWhenStopped, this setter does not clamp, so a negative value is
        /// stored as given.
        /// </summary>
        internal int StartingFilePosition {
            get { return m_iFilePosition; }
            set {m_iFilePosition = value;}
        }

        internal string SpecialInstructionFileSpec {
            get {return m_sSpecialInstructionFileSpec;}
            set {m_sSpecialInstructionFileSpec = value;}
        }
    }

    /// <summary>
    /// Describes the data delivered by the player/recorder events
    /// StartingDictation, Dictating, StoppingDictation.
    /// </summary>
    internal class PlayRecCancelEventArgs : System.ComponentModel.CancelEventArgs {
        private SpeechExecDictation m_dict = null;

        /// <summary>
        /// C'tor.
        /// </summary>
        internal PlayRecCancelEventArgs(SpeechExecDictation playerRecorder, bool bCancel) : base(bCancel) {
            Trace.LogEnter("PlayRecCancelEventArgs", "PlayRecCancelEventArgs", "{0}", bCancel);
            m_dict = playerRecorder;
        }

        /// <summary>
        /// References the control that fired the event.
        /// </summary>
        internal SpeechExecDictation PlayerRecorder {
            get {return m_dict;}
        }
    }
}
