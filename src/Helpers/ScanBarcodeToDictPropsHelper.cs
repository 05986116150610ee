/*
 * Builds the list of dictation properties that a scanned barcode may be written into, and opens
 * the selection dialog, which allows at most five choices. The list is filled in the constructor
 * from all property infos. A property is kept when its type is string or long and the current
 * user's role may edit it. A single shared instance in m_I is managed by initialize and
 * deinitialize.
 */
using System;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
     /// <summary>
    /// Helps scanbarcode feature
    /// </summary>
    internal sealed class ScanBarcodeToDictPropsHelper : DictPropSelectorHelperBase
    {
        /// <summary>
        /// Selection cap passed to the dialog.
        /// </summary>
        private const int NUM_OF_MAX_SELECTABLE_ITEMS = 5;

        private static ScanBarcodeToDictPropsHelper m_I = null;
        public ScanBarcodeToDictPropsHelper()
        {
            determineAllowedProperties();
        }
        /// <summary>
        /// Instance
        /// </summary>
        internal static ScanBarcodeToDictPropsHelper I
        {
            get
            {
                return m_I;
            }
        }

        /// <summary>
        /// Initializes 
        /// </summary>
        internal static void initialize()
        {
            deinitialize();
            m_I = new ScanBarcodeToDictPropsHelper();
        }
        /// <summary>
        /// Clears
        /// </summary>
        internal static void deinitialize()
        {
            m_I = null;
        }

        internal void OnSelectDictationProperties(RequestDictationPropertiesEventArgs e)
        {
            this.showSelectDictationProperties(ResManWLStrings.GetString(WLResIDs.FORM_TITLE_CONFIG_BARCODE_TARGET_PROPERTIES), e, NUM_OF_MAX_SELECTABLE_ITEMS, true, false);
        } // OnSelectDictationProperties(...)

        private void determineAllowedProperties()
        {
            IDictationPropertyInformation[] dictPropInfoArr = DictContWrapper.AllDictPropInfos;
            // With no property infos, the allowed list stays empty.
            if (null == dictPropInfoArr || dictPropInfoArr.Length == 0)
                return;


            foreach (IDictationPropertyInformation objPropInfo in dictPropInfoArr)
            {
                // For example, a string property that only a transcriptionist may edit is offered
                // only when RoleInfo.IsTranscriptionist is true.
                if ((objPropInfo.Type == enBasicTypes.STRING || objPropInfo.Type == enBasicTypes.LONG) &&
                    ((objPropInfo.EditableByAuthor && RoleInfo.IsAuthor) || (objPropInfo.EditableByTranscriptionist && RoleInfo.IsTranscriptionist)))
                {
                    AllowedDictPropIDs.Add(objPropInfo.PropertyIdentifier);
                }
            }
        } // determineAllowedProperties()

    } // ScanBarcodeToDictPropsHelper
}
