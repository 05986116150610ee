/*
 * Renames a dictation file using values of the dictation properties chosen in the user settings.
 * createNameByDictProps builds the target path, checking only which files already exist, and
 * renameByDictProps hands that path to DictContWrapper.moveDictation. Newly recorded files and
 * files downloaded from a DPM have separate settings for the enable flag, the property ID list and
 * the separator, and bAtDPMDownload picks the set to use. A single shared instance is managed by
 * initialize and deinitialize. Its allowed list holds seventeen fixed IDs plus every custom
 * property identifier, with no type filter.
 */
using System;
using System.Collections.Specialized;
using System.IO;

using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
     /// <summary>
    /// Helps file renaming feature
    /// </summary>
    internal sealed class RenameByDictPropsHelper : DictPropSelectorHelperBase
    {
        private static RenameByDictPropsHelper m_I = null;

        /// <summary>
        /// Singleton class
        /// </summary>
        private RenameByDictPropsHelper()
        {
            AllowedDictPropIDs.Add("CreationDateTime");
            AllowedDictPropIDs.Add("Priority");
            AllowedDictPropIDs.Add("Author");
            AllowedDictPropIDs.Add("RevisionAuthor");
            AllowedDictPropIDs.Add("Title");
            AllowedDictPropIDs.Add("Keyword");
            AllowedDictPropIDs.Add("Comments");
            AllowedDictPropIDs.Add("DPMDownloadDate");
            AllowedDictPropIDs.Add("Worktype");
            AllowedDictPropIDs.Add("Transcriptionist");
            AllowedDictPropIDs.Add("Department");
            AllowedDictPropIDs.Add("Workstation");
            AllowedDictPropIDs.Add("Custom1");
            AllowedDictPropIDs.Add("Custom2");
            AllowedDictPropIDs.Add("Custom3");
            AllowedDictPropIDs.Add("Custom4");
            AllowedDictPropIDs.Add("Custom5");
            // Custom identifiers are appended whatever their type, unlike the helpers that filter
            // by type.
            AllowedDictPropIDs.AddRange(DictContWrapper.CustomPropertyIdentifiers);
        }
        /// <summary>
        /// Instance
        /// </summary>
        internal static RenameByDictPropsHelper I
        {
            get { return m_I; }
        }

        /// <summary>
        /// Initializes 
        /// </summary>
        internal static void initialize()
        {
            deinitialize();
            m_I = new RenameByDictPropsHelper();
        }
        /// <summary>
        /// Clears
        /// </summary>
        internal static void deinitialize()
        {
            m_I = null;
        }

        /// <summary>
        /// Rename file 
        /// </summary>
        /// <param name="sDictFileName"></param>
        /// <param name="bCheckIfEnabledInSettings"></param>
        /// <param name="bAtDPMDownload"></param>
        /// <returns></returns>
        internal FileOperationResult renameByDictProps(string sDictFileName, bool bCheckIfEnabledInSettings, bool bAtDPMDownload)
        {
            // cleanup the file name
            FileOperationResult fileOpResult = createNameByDictProps(sDictFileName, bCheckIfEnabledInSettings, bAtDPMDownload);

            // When no property produced text, the destination is the source path itself and the
            // move is still attempted.
            if( fileOpResult.OperationHappened == true )
            {
                try
                {
                    DictContWrapper.moveDictation(sDictFileName, fileOpResult.DestinationFileInfo.FullName);
                }
                catch (System.Exception)
                {
                    // A failed move is swallowed, and the caller sees only OperationHappened set
                    // back to false.
                    fileOpResult.OperationHappened = false;
                }
            }
            return fileOpResult;
        } // renameByDictProps(...)




        /// <summary>
        /// Returns OperationHappened false only when renaming is required to be enabled but is not,
        /// or when the file is missing. Otherwise it returns true with DestinationFileInfo set,
        /// even if the name is unchanged.
        /// </summary>
        internal FileOperationResult createNameByDictProps(string sDictFileName, bool bCheckIfEnabledInSettings, bool bAtDPMDownload)
        {
            FileOperationResult fileOpResult = new FileOperationResult(false);

            FileInfo entryFileInfo = new FileInfo(sDictFileName);


            // Only the setting that matches the caller applies: Dict_ for new files, DPM_ for
            // downloads.
            bool bShallRename =    (UserSettController.QuickAccess.Dict_RenameNewDictFilenameUsingDictProps && !bAtDPMDownload)
                                || (UserSettController.QuickAccess.DPM_RenameDownloadedDictFilenameUsingDictProps && bAtDPMDownload);

            // With bCheckIfEnabledInSettings false, the settings flag is ignored and a name is
            // built anyway.
            if(     (bCheckIfEnabledInSettings == true && bShallRename == false)
                || (entryFileInfo.Exists == false) )
            {
                return fileOpResult;
            }

            string[] arrDictProps;
            // A comma-separated list whose order sets the order of the parts in the new name.
            if( bAtDPMDownload == false )
                arrDictProps = UserSettController.QuickAccess.Dict_RenameNewDictFilenameDictPropIDs.Split(',');
            else
                arrDictProps = UserSettController.QuickAccess.DPM_RenameDownloadedDictFilenameDictPropIDs.Split(',');

            StringCollection arrDictPropsCollection = new StringCollection();
            arrDictPropsCollection.AddRange(arrDictProps);
    
            string sFileName = "";
            string sFileNameSeparator = bAtDPMDownload == false ? UserSettController.QuickAccess.Dict_RenameNewDictFilenameSeparator :
                UserSettController.QuickAccess.DPM_RenameDownloadedDictFilenameSeparator;

            IDictationProperty dictPropObj = null;
            // If no property object is returned, the loop is skipped and the original name is kept
            // below.
            DictContWrapper.DictPropController.GetDictationProperty(sDictFileName, ref dictPropObj);
            string sDictPropValue = "";
            if( dictPropObj != null )
            {
                foreach(string sDictPropID in arrDictPropsCollection)
                {
                    object objDictPropValue = null;
                    try
                    {
                        dictPropObj.GetCustomProperty(sDictPropID, ref objDictPropValue);
                    }
                    catch
                    {
                        // At DPM download only, a failed lookup of WL_FILENAME falls back to the
                        // current name without extension. Any other failed lookup leaves the value
                        // null and the property is skipped.
                        if( bAtDPMDownload == true && sDictPropID == "WL_FILENAME" )
                        {
                            objDictPropValue = System.IO.Path.GetFileNameWithoutExtension(sDictFileName);
                        }
                    }
                    
                    // dictionary file doesn't contain such property or value empty
                    if( objDictPropValue != null ) 
                    {
                        if( objDictPropValue.GetType() == typeof(System.DateTime) )
                        {
                            // The separator is put between the date parts: with "-" the pattern is
                            // yyyy-MM-dd-HH-mm.
                            string sDateFormat = String.Format("yyyy{0}MM{0}dd{0}HH{0}mm", sFileNameSeparator);
                            sDictPropValue = ((DateTime)objDictPropValue).ToString(sDateFormat);
                        }
                        else
                        {
                            sDictPropValue = objDictPropValue.ToString().Trim();
                        }

                        // Values that are empty after trimming add nothing. The separator goes in
                        // only when the name already has text, so values A and B with "_" give
                        // "A_B", with no leading or doubled separator.
                        if( sDictPropValue != "" )
                        {
                            StringHelper.addPostfixIfNotEmpty(ref sFileName, sFileNameSeparator);
                            sFileName += sDictPropValue;
                        }
                        // Reset so that the next property starts with an empty value.
                        sDictPropValue = "";
                    }
                }
            }

            // replaces strings in the name which are not allowed / might not be allowed in filenames
            sFileName = StringHelper.cleanFileNameString(sFileName, sFileNameSeparator);


            // If cleaning leaves only whitespace, the full original path is used unchanged,
            // extension included.
            if(sFileName.Trim() == "")
            {
                // we don't have any "keywords" - we simply keep the old name
                sFileName = sDictFileName;
            }
            else
            {
                // construct file name        
                string sDicFilenameToCreateOutMyProps = DirectoryHelper.addMissingBackslash(entryFileInfo.DirectoryName) + sFileName;

                // check if file with chosen filename already exists
                if ( DirectoryHelper.CommonFastFileExists(sDicFilenameToCreateOutMyProps + entryFileInfo.Extension))
                {
                    // This check also matches the source file itself, so a name equal to the
                    // current one gets a counter.
                    string sTestFileName = "";

                    // Tries "_" plus the padded counter for 1 through 9999 and takes the first
                    // free name. If none is free, the loop ends and the base name is kept.
                    for(int i = 1; i < 10000; i++)
                    {
                        sTestFileName = sDicFilenameToCreateOutMyProps + "_" + WorkflowManager.generatePaddedCounterString(i);
                        if( DirectoryHelper.CommonFastFileExists(sTestFileName + entryFileInfo.Extension) == false)
                        {
                            sDicFilenameToCreateOutMyProps = sTestFileName;
                            break;
                        }
                    }
                }

                // The original extension is always put back on.
                sFileName = sDicFilenameToCreateOutMyProps + entryFileInfo.Extension;
            }

            // move to new name            
            fileOpResult.DestinationFileInfo = new FileInfo(sFileName);
            fileOpResult.OperationHappened = true;


            return fileOpResult;
        } // createNameByDictProps(...)


        internal void OnEditRenameByDictationProperties(EditRenameByDictationPropertiesEventArgs e)
        {
            // The event args are passed straight through, so the dialog works on the caller's
            // selection.
            this.showSelectDictationProperties(ResManWLStrings.GetString(WLResIDs.FORM_TITLE_CONFIG_RENAME_BY_PROPS), e, true);
        } // OnEditRenameByDictationProperties(...)

    } // RenameByDictPropsHelper
}
