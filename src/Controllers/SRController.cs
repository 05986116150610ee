using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.SR;
using Zentevik.GALNENIA.SpeechExec.SR.DragonPlugIn;
using Zentevik.GALNENIA.SpeechExec.SR.SMPlugIn;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.SR;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers {
    /// <summary>
    /// Sends chosen dictations to one of two recognizers, converting audio to the engine's accepted
    /// format into temp files and deleting those temp files once recognition is done.
    /// </summary>
    internal sealed class SRController {
        private SMRecognizer m_smRec = null;
        private DragonRecognizer m_dragonRec = null;

        ///<summary>
        /// This class encapsulates the one and only instance
        ///(see: http://www.microsoft.com/mspress/books/sampchap/1849.asp).
        /// Singleton class.
        /// </summary>
        SRController() {
            Trace.LogEnter("SRController", "SRController");
        }

        private static SRController m_I = null;

        /// <summary>
        /// Creates the instance lazily on first access; after deinitialize the next access builds a
        /// fresh instance with an empty temp-file list.
        /// </summary>
        internal static SRController I {
            get {
                if (m_I == null) {
                    initialize();
                }
                return (SRController)m_I;
            }
        }

        private static void initialize() {
            m_I = new SRController();
        }

        /// <summary>
        /// Deletes the leftover converted temp files before dropping the instance.
        /// </summary>
        internal static void deinitialize() {
            Trace.LogEnter("SRController", "deinitialize");
            if (m_I != null) {
                m_I.deinitializeInstance();
                m_I = null;
            }
        }

        private void deinitializeInstance() {
            deleteUnusedTmpFiles();
        }

        internal bool IsAnySREnabled {
            get {
                return SMRecognizer.IsAvailable() || DragonRecognizer.IsAvailable();
            }
        }

        /// <summary>
        /// Order matters: engine availability is checked first because cleanFileList touches every
        /// file and can be slow. Both checks must pass and every dialog must be confirmed before
        /// any engine object is created.
        /// </summary>
        internal void doSR(string[] arrDictationFiles) {
            Trace.LogEnter("SRController", "doSR");

            bool bDragonEnabled = false; //6618
            bool bSpeechMikeEnabled = false; //6618

            // do a check if anything is available & enabled beforehand since "cleanFileList" can be slow
            bDragonEnabled = DragonRecognizer.IsAvailable();
            bSpeechMikeEnabled = SMRecognizer.IsAvailable();

            if (!bDragonEnabled && !bSpeechMikeEnabled) {
                // we don't need a livepoll here
                return;
            }

            // ask the user what SR-Engine to use if both engines are available
            if (bDragonEnabled && bSpeechMikeEnabled) {
                using (FrmChooseSREngine frmChooseSREngineToUse = new FrmChooseSREngine()) {
                    frmChooseSREngineToUse.SMEnabled = bSpeechMikeEnabled;
                    frmChooseSREngineToUse.DragonEnabled = bDragonEnabled;
                    if (DialogResult.Cancel == frmChooseSREngineToUse.ShowDialog(FormManager.I.TopMostForm)) {
                        // we don't need a livepoll here
                        return;
                    }
                    bDragonEnabled = frmChooseSREngineToUse.DragonSelected;
                    bSpeechMikeEnabled = frmChooseSREngineToUse.SMSelected;
                }
            }

            // create file collections
            SRFileLists fileLists = cleanFileList(arrDictationFiles);
            SRFileLists audioFormatFileLists = checkAudioFormats(fileLists.AvailableFiles);

            // customer VALIDATION is needed if the list of excluded files is not empty
            if (fileLists.ExcludedFiles.Count > 0 || audioFormatFileLists.ExcludedFiles.Count > 0) {
                using (FrmSRAvailExcludedDictList frmSRAvailExclDictList = new FrmSRAvailExcludedDictList()) {
                    frmSRAvailExclDictList.addExcludedFiles(fileLists.ExcludedFiles, ResManWLStrings.GetString(WLResIDs.SR_EXCL_REASON_UNAVAILABLE_FILE));
                    frmSRAvailExclDictList.addExcludedFiles(audioFormatFileLists.ExcludedFiles, ResManWLStrings.GetString(WLResIDs.SR_EXCL_REASON_UNSUPPORTED_AUDIO_FORMAT));
                    frmSRAvailExclDictList.addAvailableFiles(audioFormatFileLists.AvailableFiles);
                    if (DialogResult.Cancel == frmSRAvailExclDictList.ShowDialog(FormManager.I.TopMostForm)) {
                        // we don't need a livepoll here
                        return;
                    }
                }
            } //if

            // we don't need a livepoll here
            if (audioFormatFileLists.AvailableFiles.Count == 0) {
                return;
            }  //if

            try {
                createRecognizerEngines(bDragonEnabled, bSpeechMikeEnabled); // 6618
            } catch (Exception ex) {
                Trace.Log("createRecognizerEngines: unable to create recognizer\n" + ex.ToString());
                FormManager.MsgBox(WLResIDs.MESSAGE_SR_ERROR_CANT_CREATE_RECOGNIZER_ENGINES, WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // we don't need a livepoll here
                return;
            } //try

            // Dragon wins whenever it is selected; the SpeechMike-style recognizer is used only
            // when Dragon is not.
            IRecognizerEngine rec;
            if (!bDragonEnabled && bSpeechMikeEnabled) {
                rec = m_smRec;
            } else if (bDragonEnabled) {
                rec = m_dragonRec;
            } else {
                rec = null;
            }

            if (rec == null) {
                Trace.LogError("Invalid recognizer!");
                // we don't need a livepoll here
                return;
            }

            // Recognize takes an array, so the StringCollection is copied out.
            string[] tmpArr = new string[audioFormatFileLists.AvailableFiles.Count];
            audioFormatFileLists.AvailableFiles.CopyTo(tmpArr, 0);
            rec.Recognize(UserSettController.QuickAccess.Rules_ActiveAuthorProfileName, tmpArr);
        } //doSR

        /// <summary>
        /// Each engine is created at most once and reused on later calls; an engine not requested
        /// now can still be created on a later call.
        /// </summary>
        private void createRecognizerEngines(bool bCreateDragon, bool bCreateSM) {
            Trace.LogEnter("SRController", "createRecognizerEngines", "{0}, {1}", bCreateDragon, bCreateSM);
            if (m_dragonRec != null && m_smRec != null) {
                // engine objects already created
                return;
            }

            int iHandle = FormManager.I.WLMain.Handle.ToInt32();
            //create recognizer engines
            if (bCreateDragon && m_dragonRec == null) {
                m_dragonRec = new DragonRecognizer(iHandle); // 6618
                attachRecognizerEventHandlers(m_dragonRec);
            } //if

            if (bCreateSM && m_smRec == null) {
                m_smRec = new SMRecognizer(iHandle);
                attachRecognizerEventHandlers(m_smRec);
            } //if
        } //createRecognizerEngines

        private void attachRecognizerEventHandlers(IRecognizerEngine rec) {
            Trace.LogEnter("SRController", "attachRecognizerEventHandlers");
            rec.Conversion += new Conversion_EventHandler(onRecognizerConversion);
            rec.RecognitionDone += new RecognitionDone_EventHandler(onRecognizerRecognitionDone);
        } //attachRecognizerEventHandlers

        /// <summary>
        /// For each file, asks the engine which format it accepts. If that differs from the file's
        /// format, the file is converted to a temp copy. An empty m_sConvertedFileName means the
        /// file is skipped, and a user cancel stops the whole recognition.
        /// </summary>
        private void onRecognizerConversion(ref ConversionEventArg a_oEventArg) {
            Trace.LogEnter("SRController", "onRecognizerConversion");

            SConversionStruct oConversionData;
            IRecognizerEngine rec = a_oEventArg.RecognizerEngine;
            IDictationFileAudioInformation oDictationFileAudioInfo;

            for (int iConvIdx = 0; iConvIdx < a_oEventArg.m_oConversionDataList.Length; iConvIdx++) {
                oConversionData = a_oEventArg.m_oConversionDataList[iConvIdx];

                oDictationFileAudioInfo = null;
                oDictationFileAudioInfo = DictContWrapper.getDictationAudioInfoObject(oConversionData.m_sSourceFileName);

                if (oDictationFileAudioInfo == null) {
                    Trace.LogError("onRecognizerConversion: couldn't get audio info object for " + oConversionData.m_sSourceFileName);
                    continue;
                }

                // create WFX structures for requested audio format and dictation file audio format
                WAVEFORMATEX wfxRequestedAudioFormat  = WAVEFORMATEX.Empty;
                WAVEFORMATEX wfxAcceptedAudioFormat;

                // Only the format tag and sample rate are filled in, so only those describe the
                // file's own format in the comparison below.
                wfxRequestedAudioFormat.wFormatTag    = oDictationFileAudioInfo.FormatTag;
                wfxRequestedAudioFormat.nSamplesPerSec= oDictationFileAudioInfo.SamplesPerSec;
                rec.GetAcceptedFormat(wfxRequestedAudioFormat, out wfxAcceptedAudioFormat, ref oConversionData);
                
                // compare dictation file audio format with recognizer's accepted audio format
                if (wfxRequestedAudioFormat != wfxAcceptedAudioFormat) {
                    ConvertToTempResult convertResult = ConvertHelper.convertToTemp(oConversionData.m_sSourceFileName, wfxAcceptedAudioFormat);

                    if (convertResult.UserCancelled) {
                        // cancel recognition
                        a_oEventArg.Cancel = true;
                        return;
                    }

                    if (convertResult.FileSpec == "") {
                        // this dictation is skipped, leave ConversionDataList[iConvIdx].m_sConvertedFileName empty!
                        continue;
                    }

                    // Converted files are recorded under the lock because deleteUnusedTmpFiles may
                    // run from the recognition-done event.
                    lock (m_collTmpFiles.SyncRoot) {
                        m_collTmpFiles.Add(convertResult.FileSpec);
                    }

                    // use converted file instead
                    a_oEventArg.m_oConversionDataList[iConvIdx].m_sConvertedFileName = convertResult.FileSpec;
                } else {
                    // no conversion needed, use the original file
                    a_oEventArg.m_oConversionDataList[iConvIdx].m_sConvertedFileName = oConversionData.m_sSourceFileName;
                } //if
            } //for
        } //onRecognizerConversion

        private void onRecognizerRecognitionDone(RecognitionDoneEventArg a_oEventArg) {
            Trace.LogEnter("SRController", "onRecognizerRecognitionDone");
            deleteUnusedTmpFiles();
        } //onRecognizerRecognitionDone

        /// <summary>
        /// Tries to delete every recorded temp file. A file is removed from the list only when
        /// deletion succeeds, so files that fail, for example because they are still in use, are
        /// retried on the next call.
        /// </summary>
        private void deleteUnusedTmpFiles() {
            Trace.LogEnter("SRController", "deleteUnusedTmpFiles");
            try {
                lock (m_collTmpFiles.SyncRoot) {
                    if (m_collTmpFiles == null || m_collTmpFiles.Count == 0) {
                        // this is the most frequent case
                        return;
                    }

                    // delete converted dictations which are unlocked
                    StringCollection collFinishedTmpFiles = new StringCollection();
                    // The loop works on a copy because entries are removed from m_collTmpFiles
                    // while iterating.
                    string[] tmpArr = new string[m_collTmpFiles.Count];
                    m_collTmpFiles.CopyTo(tmpArr, 0);
                    collFinishedTmpFiles.AddRange(tmpArr);

                    foreach (string sTmpDict in collFinishedTmpFiles) {
                        try {
                            DictContWrapper.deleteDictation(sTmpDict);
                            m_collTmpFiles.Remove(sTmpDict);
                            // deletion failed is ok here
                        } catch {}
                    } //foreach
                } //lock
            } catch {}
        } //deleteUnusedTmpFiles

        /// <summary>
        /// Stores dictations file names copied to temporary directory
        /// that should be deleted before closing the Speech Exec. The converted dictations
        /// are also store here in case of using of audio conversion.
        /// see: onRecognizerRecognitionDone
        /// </summary>
        private StringCollection m_collTmpFiles = new StringCollection();

        /// <summary>
        /// Contains info about file lists that were validated according to various rules
        /// </summary>
        internal class SRFileLists {
            internal StringCollection AvailableFiles = new StringCollection();
            internal StringCollection ExcludedFiles  = new StringCollection();
            /// <summary>
            /// Filled by cleanFileList but not read by doSR.
            /// </summary>
            internal StringCollection TempFiles      = new StringCollection();
        }

        /// <summary>
        /// Verifies the audio format of each dict. and divides the given original file list
        /// into two resulting lists :
        /// 1. list of excluded files (because of format incompabilities)
        /// 2. list of available files
        /// </summary>
        private SRFileLists checkAudioFormats(StringCollection collFiles) {
            Trace.LogEnter("SRController", "checkAudioFormats");

            SRFileLists srFileLists = new SRFileLists();

            foreach (string sDictSpec in collFiles) {
                if (isAudioFormatValidForSR(sDictSpec)) {
                    srFileLists.AvailableFiles.Add(sDictSpec);
                } else {
                    srFileLists.ExcludedFiles.Add(sDictSpec);
                }
            } //foreach

            return srFileLists;
        } //checkAudioFormats

        /// <summary>
        /// Calls dictation controller lib to check if audio format is currently valid
        /// </summary>
        private bool isAudioFormatValidForSR(string sFileName) {
            Trace.LogEnter("SRController", "isAudioFormatValidForSR", "{0}", sFileName);

            IDictationFileAudioInformation oDFAudioInfo = DictContWrapper.getDictationAudioInfoObject(sFileName);

            if (oDFAudioInfo == null) {
                return false;
            }

            // check the sample rate of the audio stream
            if (oDFAudioInfo.SamplesPerSec < 11000) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the given original file list against two criteria :
        /// 1. existence of physical counterpart
        /// 2. it is not encrypted.
        /// The result are two file name collections :
        /// 1. list of excluded files
        /// 2. list of available files
        /// </summary>
        private SRFileLists cleanFileList(string[] arrDictationFiles) {
            Trace.LogEnter("SRController", "cleanFileList");

            Trace.Log("start cleanFileList for SR.");

            SRFileLists srFileLists = new SRFileLists();

            foreach (string sDictSpec in arrDictationFiles) {
                // check if file physically available
                if (!DirectoryHelper.CommonFastFileExists(sDictSpec)) {
                    Trace.Log(sDictSpec + "is unavailable for SR");
                    srFileLists.ExcludedFiles.Add(sDictSpec);
                    continue;
                } //if

                IDictationProperty dictInfo = DictContWrapper.getDictationPropertyObject(sDictSpec);
                if (dictInfo == null) {
                    Trace.Log("Can't get dict. info for " + sDictSpec);
                    srFileLists.ExcludedFiles.Add(sDictSpec);
                    continue;
                }
                
                // check if encrypted
                if (dictInfo.Encrypted) {
                    srFileLists.ExcludedFiles.Add(sDictSpec);
                    continue;
                }

                // This check comes after the existence check, so it only takes effect if
                // CommonFastFileExists accepts an empty path.
                if (sDictSpec == "") {
                    // we can't handle this
                    srFileLists.AvailableFiles.Clear();
                    break;
                }

                srFileLists.AvailableFiles.Add(sDictSpec);
                srFileLists.TempFiles.Add(sDictSpec);
            } //foreach

            Trace.Log("end cleanFileList for SR.");

            return srFileLists;
        } //cleanFileList
    }
}
