using System.Collections;
using System.Collections.Specialized;

using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers {
    /// <summary>
    /// Manages property value storing and initializing for SpeechExecDictation.
    /// The property storing and initializing can be enabled/disabled with "IsPropertyStoringEnabled" property (at SpeechExecDictation).
    /// Singleton design pattern is used.
    /// </summary>
    internal sealed class StorePropertyController {
        private static StorePropertyController m_instance;
        private Hashtable m_hshSavedProperties;
        private StringCollection m_colAllowedToSavePropIDs;
        /// <summary>
        /// Nothing shown sets this field, so it stays false unless set elsewhere, and
        /// SaveEditablePropertiesIfEnabled returns without saving.
        /// </summary>
        private bool m_bIsPropertyStoringEnabled = false;
        private string m_Barcode;
        static StorePropertyController() {
            if (m_instance == null) {
                m_instance = new StorePropertyController();
            }
        }

        private StorePropertyController() {
            m_hshSavedProperties = new Hashtable();
            m_colAllowedToSavePropIDs = new StringCollection();

            // filter properties "Author", "Worktype", and "Transcriptionist" for storage
            m_colAllowedToSavePropIDs.Add("Author");
            m_colAllowedToSavePropIDs.Add("Worktype");
            m_colAllowedToSavePropIDs.Add("Transcriptionist");
        }

        /// <summary>
        /// StorePropertyController instance
        /// </summary>
        internal static StorePropertyController I {
            get {
                return m_instance;
            }
        }

        /// <summary>
        /// Gets collection of stored/saved property ids.
        /// </summary>
        public StringCollection SavedPropertyIDs {
            // Returns a copy, so callers cannot change the stored set through it.
            get {
                StringCollection colRetVal = new StringCollection();
                foreach (string sPropId in m_hshSavedProperties.Keys) {
                    colRetVal.Add(sPropId);
                }

                return colRetVal;
            }
        }

        /// <summary>
        /// Indicated whether the saving/storing and initializing of stored property values is enabled.
        /// </summary>
        public bool IsPropertyStoringEnabled {
            get {
                return m_bIsPropertyStoringEnabled;
            }
        }

        /// <summary>
        /// Save the scanned barcode number (for barcode button).  During the creation of a dictation, this barcode will be put to the Barcode property of the dict.
        /// </summary>
        /// <param name="barcode">The barcode number received from barcode scanner.</param>
        public void SaveScannedBarcode(string barcode) {
            m_Barcode = barcode;
        }

        /// <summary>
        /// Clears the saved barcode number (for barcode button).
        /// </summary>
        public void ClearSavedScannedBarcode() {
            m_Barcode = "";
        }

        /// <summary>
        /// Initializes the properties of <paramref name="dictInfo"/> with previously stored values.
        /// Clears the stored barcode after initializing.
        /// </summary>
        public void InitializePropertiesFromSavedData(IDictationProperty dictInfo) {
            Trace.LogEnter("StorePropertyController", "InitializePropertiesFromSavedData");
            foreach (string sPropId in m_hshSavedProperties.Keys) {
                dictInfo.SetCustomProperty(sPropId, m_hshSavedProperties[sPropId]);
            }
            if (m_Barcode != null && m_Barcode != "") {
                try {
                    dictInfo.SetCustomProperty(UserSettController.QuickAccess.BarCode_CreateOrOpenDictationWithPropertyID, m_Barcode);
                } catch (System.Exception ex) {
                    Trace.LogError("Error when putting scanned barcode to dict. property");
                    Trace.LogError(ex);
                }
                ClearSavedScannedBarcode();
            }
        }

        /// <summary>
        /// After checking the property storing is enabled, Copies the values of the editable properties from <paramref name="dictInfo"/> to internal storage.
        /// </summary>
        public void SaveEditablePropertiesIfEnabled(IDictationProperty dictInfo) {
            Trace.LogEnter("StorePropertyController", "SaveEditableProperties");

            if (!IsPropertyStoringEnabled) {
                return;
            }

            string[] arrPropIDs = null;
            string sCurPropId;
            object objCurPropVal = null;

            IDictationPropertyInformation dictInfoPropInfoObj = null;

            dictInfo.GetDictationPropertyIdentifiers(out arrPropIDs);
            // The store is cleared before reading, so any property that is skipped here is
            // forgotten.
            m_hshSavedProperties.Clear();
            for (int i = 0; i < arrPropIDs.Length; i++) {
                sCurPropId = arrPropIDs[i];
                if (m_colAllowedToSavePropIDs.Contains(sCurPropId)) {
                    dictInfo.GetCustomProperty(sCurPropId, out objCurPropVal);

                    if (objCurPropVal == null) {
                        continue;
                    }

                    dictInfoPropInfoObj = DictContWrapper.getDictationPropertyInfoObject(sCurPropId);
                    if (dictInfoPropInfoObj == null) {
                        continue;
                    }

                    if (dictInfoPropInfoObj.EditableByAuthor && RoleInfo.IsAuthor || dictInfoPropInfoObj.EditableByTranscriptionist && RoleInfo.IsTranscriptionist) {
                        m_hshSavedProperties.Add(sCurPropId, objCurPropVal);
                    }
                }
            } //for
        }
    }
}
