/*
 * Builds the list of dictation property IDs that may be offered for automatic subfolder creation,
 * and opens the property selection dialog with that list. The list is filled once in the
 * constructor: twelve fixed IDs come first, then each custom property identifier whose type is
 * string, boolean, date or long. A single shared instance lives in m_I, and the static initialize
 * and deinitialize methods manage it. The list is computed per instance, so custom properties
 * defined later only appear after initialize runs again.
 */
using System;
using System.Collections;

using Zentevik.GALNENIA.SpeechExec.Shared;

using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    internal sealed class CreateFinishedSubfoldersByDictPropsConfigHelper : DictPropSelectorHelperBase
    {
        private static CreateFinishedSubfoldersByDictPropsConfigHelper m_I = null;
        public CreateFinishedSubfoldersByDictPropsConfigHelper()
        {
            determineAllowedProperties();
        }

        internal static CreateFinishedSubfoldersByDictPropsConfigHelper I
        {
            get { return m_I; }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        internal static void initialize()
        {
            // Drops any earlier instance, so the new one rebuilds the allowed list from the custom
            // properties that exist now.
            deinitialize();
            m_I = new CreateFinishedSubfoldersByDictPropsConfigHelper();
        }

        /// <summary>
        /// Deinitialize
        /// </summary>
        internal static void deinitialize()
        {
            m_I = null;
        }

        internal void OnSelectDictationProperties(RequestDictationPropertiesEventArgs e)
        {
            // Preselects Worktype only when the event args carry no selection yet.
            if (string.IsNullOrEmpty(e.DictPropIDs))
                e.DictPropIDs = "Worktype";
            // The same args object goes to the dialog, so the Worktype preselection made above is
            // what the dialog starts with.
            this.showSelectDictationProperties(ResManWLStrings.GetString(WLResIDs.FORM_TITLE_CONFIG_AUTO_SUBFOLDER_CREATION_PROPERTIES), e , -1 /* unlimited */, true, /* sortable= */ false, /* enable Misc_Label creation with regexp */false);
        } // OnSelectDictationProperties(...)

        private void determineAllowedProperties()
        {
            AllowedDictPropIDs.Add("Priority");
            AllowedDictPropIDs.Add("Author");
            AllowedDictPropIDs.Add("Keyword");
            AllowedDictPropIDs.Add("RevisionAuthor");
            AllowedDictPropIDs.Add("Title");
            AllowedDictPropIDs.Add("DPMKeywordContent1");
            AllowedDictPropIDs.Add("DPMKeywordContent2");
            AllowedDictPropIDs.Add("DPMKeywordContent3");
            AllowedDictPropIDs.Add("DPMKeywordContent4");
            AllowedDictPropIDs.Add("DPMKeywordContent5");
            AllowedDictPropIDs.Add("Worktype");
            AllowedDictPropIDs.Add("Transcriptionist");

            // Used only as a set of types: the values are null and only ContainsKey is queried
            // below.
            Hashtable shVsAllowedVarTypesForCustomProperties = new Hashtable(4);
            shVsAllowedVarTypesForCustomProperties.Add(enBasicTypes.STRING, null);
            shVsAllowedVarTypesForCustomProperties.Add(enBasicTypes.BOOLEAN, null);
            shVsAllowedVarTypesForCustomProperties.Add(enBasicTypes.DATE, null);
            shVsAllowedVarTypesForCustomProperties.Add(enBasicTypes.LONG, null);

            string[] saCustomProps = DictContWrapper.CustomPropertyIdentifiers;
            // With no custom properties, the list holds just the twelve fixed IDs.
            if( null == saCustomProps || saCustomProps.Length == 0)
                return;

            IDictationPropertyInformation oPropInfo = null;
            foreach(string sPropName in saCustomProps)
            {
                oPropInfo = null;
                // A property with no info object is skipped, and so is one of any other type, such
                // as a property whose type is not one of the four keys.
                oPropInfo = DictContWrapper.getDictationPropertyInfoObject(sPropName); 
                if(null != oPropInfo && shVsAllowedVarTypesForCustomProperties.ContainsKey(oPropInfo.Type) == true)
                {
                    AllowedDictPropIDs.Add(sPropName);
                }
            }
        } // determineAllowedProperties()
    }
}
