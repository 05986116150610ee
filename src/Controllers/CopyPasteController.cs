/*
 * Puts file lists on the Windows clipboard with a cut or copy marker, and later pastes them into
 * the folder selected in the folder tree. One shared instance, reached through I, holds the
 * disabled folder types and allowed extensions that Initialize sets. On paste, the file list is
 * read from the clipboard and filtered by extension, by source folder and by dictation lookup. It
 * is then handed to DictCopyHelper with a move or copy flag read back from the marker.
 * UpdateTreeRelatedOperations uses the same clipboard and folder checks to enable or disable the
 * Edit Paste function.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// CopyPasteController
    /// </summary>
    internal class CopyPasteController
    {
        #region Members

        static private CopyPasteController m_instance;
        /// <summary>
        /// Starts null, and IsCurrentFolderValidForPaste loops over it, so Initialize or the
        /// DisabledFolderTypes setter must run before any paste check.
        /// </summary>
        private System.Type[] m_disabledFolderTypes;
        /// <summary>
        /// Matched against lowercased results of Path.GetExtension, which include the leading dot.
        /// Entries therefore match only when stored lowercase with the dot: ".abc" matches "X.ABC",
        /// but ".ABC" or "abc" never match.
        /// </summary>
        private ArrayList m_allowedExtensions = new ArrayList();
        #endregion

        #region Constructors

        static CopyPasteController()
        {
            if (m_instance == null) m_instance = new CopyPasteController();
        }

        protected CopyPasteController()
        {

        }
        #endregion

        #region Initialize
        /// <summary>
        /// Sets both filters used by paste. Passing null for the folder types disables no folder.
        /// Passing null for the extensions leaves the list empty, so every file fails IsFileValid
        /// and nothing can be pasted.
        /// </summary>
        internal void Initialize(System.Type[] disabledFolderTypes, string[] allowedFileExtensions)
        {
            Trace.LogEnter("GridDragDropController", "Initialize");
            this.DisabledFolderTypes = disabledFolderTypes;
            this.AllowedFileExtensions = allowedFileExtensions;
        }
        #endregion

        #region CutFilesToClipboard

        /// <summary>
        /// Sets the clipboard. The information has to be able to inform other controls
        /// such as the grid to delete the information once its pasted.
        /// </summary>
        /// <param name="fileNames"></param>
        internal void CutFilesToClipboard(string[] fileNames)
        {
            Trace.LogEnter("GridDragDropController", "CutFilesToClipboard");

            // The DataObject carries the FileDrop list, which other programs read as files, and
            // the drop-effect marker, which GetClipboardOperation later reads to choose between
            // moving and copying.
            DataObject obj2Clip = new DataObject();

            obj2Clip.SetData(DataFormats.FileDrop, fileNames);
            ///The "Preferred DropEffect" is exactly what is sent out when 
            ///Explorer does a cut.  It tells the app how it is capable of
            ///dropping in the paste dude.
            byte[] bytes = new Byte[4];
            // It says this is what Explorer writes to indicate MOVE.
            bytes[0] = 0x02;

            // The marker is stored as a four-byte stream, and GetClipboardOperation reads it back
            // the same way but inspects only the first byte.
            MemoryStream memDropEffect = new MemoryStream(bytes);

            obj2Clip.SetData("Preferred DropEffect", memDropEffect);

            // Passing true keeps the data on the clipboard after this application exits.
            Clipboard.SetDataObject(obj2Clip, true);
        }

        /// <summary>
        /// Sets the clipboard to copy.
        /// </summary>
        /// <param name="fileNames"></param>
        internal void CopyFilesToClipboard(string[] fileNames)
        {
            Trace.LogEnter("GridDragDropController", "CopyFilesToClipboard");

            // Same layout as CutFilesToClipboard. Only the marker byte differs, so a later paste
            // copies instead of moving.
            DataObject obj2Clip = new DataObject();

            obj2Clip.SetData(DataFormats.FileDrop, fileNames);
            ///The "Preferred DropEffect" is exactly what is sent out when 
            ///Explorer does a copy.  It tells the app how it is capable of
            ///dropping in the paste dude.
            byte[] bytes = new Byte[4];
            // It says this is what Explorer writes to indicate COPY.
            bytes[0] = 0x05;

            MemoryStream memDropEffect = new MemoryStream(bytes);

            obj2Clip.SetData("Preferred DropEffect", memDropEffect);

            Clipboard.SetDataObject(obj2Clip, true);
        }
        #endregion

        #region PasteFilesFromClipboard

        /// <summary>
        /// Does nothing unless the selected node is an existing, non-disabled physical folder and
        /// the clipboard holds a file list. The list is then filtered and passed to DictCopyHelper
        /// with the move flag taken from the marker; a missing or unknown marker pastes nothing.
        /// </summary>
        internal void PasteFilesFromClipboard()
        {
            Trace.LogEnter("GridDragDropController", "PasteFilesFromClipboard");
            //If info on clipboard Then Check if there is info (outspoken) on the clipboard
            if (this.IsCurrentFolderValidForPaste())
            {
                if (this.HasValidClipboardData())
                {
                    //get the names of the pasteable files, this filters out the files that exist in the current folder.
                    string[] fileNames = this.GetPasteableFileNames();
                    // Keeps only files that resolve to a dictation, and drops any file named as
                    // the instruction file of a dictation earlier in sorted order.
                    fileNames = GetOutSpokenInstructionFiles(fileNames);

                    // The filters can leave nothing, for example when every file already sits in
                    // the target folder. In that case neither a copy nor a clipboard change
                    // happens.
                    if (fileNames.Length > 0)
                    {
                        switch (this.GetClipboardOperation())
                        {
                            case ClipboardOperation.Cut:
                                // paste with moving/delete the source material
                                 DictCopyHelper.copyDictations(this.GetCurrentFolderPath(), fileNames, true, true);
                                 // Replacing the clipboard with an empty string removes the
                                 // FileDrop data, so a moved set cannot be pasted twice. The next
                                 // call, UpdateTreeRelatedOperations, then sees no file list and
                                 // disables Paste.
                                 Clipboard.SetDataObject(String.Empty, false);
                                 this.UpdateTreeRelatedOperations();
                                break;
                            // The clipboard is left as it is, so the same files can be pasted
                            // again into another folder.
                            case ClipboardOperation.Copy:
                                //paste without moving the source material
                                
                                    DictCopyHelper.copyDictations(this.GetCurrentFolderPath(), fileNames, false, true);
                                
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        #endregion

        #region GetClipboardOperation
        /// <summary>
        /// Reads the PREF DROP EFFECT BYTE information about the data on the clipboard.
        /// returns the enum value. If it doesnt contain anything of interest then its ok.
        /// </summary>
        /// <returns></returns>
        private ClipboardOperation GetClipboardOperation()
        {
            Trace.LogEnter("GridDragDropController", "GetClipboardOperation");

            // The "as DataObject" cast yields null for clipboard objects of another class, which
            // ends in Other just like an empty clipboard.
            IDataObject ClipboardData = Clipboard.GetDataObject() as DataObject;

            if ((ClipboardData != null) && ClipboardData.GetDataPresent("Preferred DropEffect"))
            {
                // Relies on the stored value being a MemoryStream, as written by the two clipboard
                // methods above.
                MemoryStream stream = (MemoryStream)ClipboardData.GetData("Preferred DropEffect");

                byte[] ReadPreferredEffect = new Byte[4];
                stream.Read(ReadPreferredEffect, 0, 4);

                // Any first byte other than the two handled values falls through to Other.
                switch (ReadPreferredEffect[0])
                {
                    case 0x02: // cut only
                        return ClipboardOperation.Cut;
                    case 0x05: // copy only
                        return ClipboardOperation.Copy;
                    default:
                        break;
                }
            }
            // Other makes PasteFilesFromClipboard skip the paste entirely.
            return ClipboardOperation.Other;
        }
        #endregion

        #region GetPasteableFileNames

        /// <summary>
        /// Returns an array of filenames that dont exist in the current directory
        /// </summary>
        private string[] GetPasteableFileNames()
        {
            Trace.LogEnter("GridDragDropController", "GetPasteableFileNames");
            IDataObject ClipboardData = Clipboard.GetDataObject() as DataObject;

            if ((ClipboardData != null) && ClipboardData.GetDataPresent(DataFormats.FileDrop))
            {	// decode the clipboard data
                ArrayList fileNames = new ArrayList();
                // If the FileDrop data is not a string array, this is null and an empty array is
                // returned.
                string[] sourceFileNames = ClipboardData.GetData(DataFormats.FileDrop) as string[];
                // Null when the selected node is not a PhysFolderNode, which also leads to an
                // empty result.
                string destinationPath = GetCurrentFolderPath();
                if (destinationPath != null && sourceFileNames != null)
                {
                    foreach (string fName in sourceFileNames)
                    {
                        if (IsFileValid(fName))
                        {
                            // Both sides are lowercased and given a trailing backslash before
                            // comparing, so "C:\Work" and "c:\work\" count as the same folder.
                            // Files directly in the target folder are dropped, while files in its
                            // subfolders are kept.
                            if (DirectoryHelper.addMissingBackslash(destinationPath.ToLower()) != DirectoryHelper.addMissingBackslash(DirectoryHelper.getDirectoryName(fName).ToLower()))
                            {
                                fileNames.Add(fName);
                            }
                        }
                    }
                    // Files keep their clipboard order; only wrong-extension and same-folder
                    // entries are omitted.
                    return (string[])fileNames.ToArray(typeof(string));
                }
            }
            return new string[0]; ;
        }
        #endregion

        #region GetOutSpokenInstructionFiles
        /// <summary>
        /// Returns, in sorted order, only the paths for which DictContWrapper gives a dictation
        /// property object. Paths it returns null for are dropped.
        /// </summary>
        private string[] GetOutSpokenInstructionFiles(string[] filePaths)
        {
            ArrayList fileNames = new ArrayList();
            fileNames.AddRange(filePaths);

            // Sorting fixes the order in which instruction files are collected, because a path is
            // skipped only if a path sorted before it named it. Example: if "a" names "b" as its
            // instruction file, {"b","a"} sorts to {"a","b"}. "a" is kept and records "b", then
            // "b" is skipped.
            fileNames.Sort();
            ArrayList filePathList = new ArrayList();
            ArrayList instructionFileNamesOfDictations = new ArrayList();
            foreach (string fileName in fileNames)
            {
                // The match is an exact, case-sensitive string comparison, so an instruction file
                // name excludes a path only when written exactly like the clipboard path.
                if (!instructionFileNamesOfDictations.Contains(fileName))
                {
                    IDictationProperty pDictation = DictContWrapper.getDictationPropertyObject(fileName);

                    if (pDictation != null)
                    {
                        // Null and empty instruction names are ignored, so dictations without one
                        // add nothing to the skip list.
                        if(pDictation.SpecialInstructionFileName != null && pDictation.SpecialInstructionFileName != "")
                            instructionFileNamesOfDictations.Add(pDictation.SpecialInstructionFileName);

                        filePathList.Add(fileName);
                    }
                }
            }

            return (string[])filePathList.ToArray(typeof(string));
        }
        #endregion

        #region HasValidClipboardData
        /// <summary>
        /// checks if the file has one of the allowed extensions
        /// </summary>
        /// <returns></returns>
        private bool IsFileValid(string fileName)
        {
            if (m_allowedExtensions.Contains(System.IO.Path.GetExtension(fileName).ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only checks that a FileDrop entry is present. Extension and folder filtering happen
        /// later in GetPasteableFileNames, so this can be true for a list that yields nothing to
        /// paste.
        /// </summary>
        internal bool HasValidClipboardData()
        {
            Trace.LogEnter("CopyPasteController", "HasValidClipboardData");
            IDataObject ClipboardData = Clipboard.GetDataObject();
            
            if ((ClipboardData != null) && ClipboardData.GetDataPresent(DataFormats.FileDrop))
            {
                ClipboardData.GetData(DataFormats.FileDrop);
                return true;
            }
            return false;
        }
        #endregion

        #region GetCurrentFolderPath
        /// <summary>
        /// Gets the current folder at focus
        /// </summary>
        /// <returns></returns>
        private string GetCurrentFolderPath()
        {
            Trace.LogEnter("CopyPasteController", "GetCurrentFolderPath");
            // Only a PhysFolderNode selection has a path; any other node type, or no selection,
            // gives null.
            PhysFolderNode physFolder = FolderTreeController.SelectedFolderNode as PhysFolderNode;
            if (physFolder != null)
            {
                return physFolder.FolderPath;
            }
            return null;
        }
        #endregion

        #region IsCurrentFolderValidForPaste

        /// <summary>
        /// True only when a node is selected, its type is not disabled, it is a PhysFolderNode, and
        /// its FolderPath exists on disk.
        /// </summary>
        private bool IsCurrentFolderValidForPaste()
        {
            Trace.LogEnter("CopyPasteController", "IsCurrentFolderValidForPaste");
            FolderNodeBase src = FolderTreeController.SelectedFolderNode as FolderNodeBase;

            if (src != null)
            {
                // Checks
                foreach (Type t in m_disabledFolderTypes)
                {
                    // Compares full type names case-insensitively, so only the exact listed type
                    // is rejected; a subclass of a disabled type passes this check.
                    if (src.GetType().ToString().ToLower() == t.ToString().ToLower())
                    {
                        return false;
                    }
                }

                PhysFolderNode physFolder = src as PhysFolderNode;

                // A node whose folder does not exist on disk at the moment of the check is
                // rejected.
                if ((physFolder != null) && Directory.Exists(physFolder.FolderPath))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region UpdateTreeRelatedOperations
        /// <summary>
        /// Call after the clipboard content or the tree selection changes. Paste is enabled only
        /// when both the clipboard check and the folder check pass.
        /// </summary>
        internal void UpdateTreeRelatedOperations()
        {
            Trace.LogEnter("GridDragDropController", "UpdateTreeRelatedOperations");
            if (this.HasValidClipboardData() && this.IsCurrentFolderValidForPaste())
            {
                FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_PASTE);
            }
            else
            {
                FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_PASTE);
            }
        }
        #endregion

        #region Properties
        #region I
        internal static CopyPasteController I
        {
            get
            {
                return m_instance;
            }
        }
        #endregion

        #region DisabledFolderTypes
        internal System.Type[] DisabledFolderTypes
        {
            get
            {
                return m_disabledFolderTypes;
            }
            set
            {
                // Null becomes an empty array so the loop in IsCurrentFolderValidForPaste never
                // meets null.
                if (value == null)
                {
                    m_disabledFolderTypes = new Type[0];
                }
                else
                {
                    m_disabledFolderTypes = value;
                }
            }
        }
        #endregion

        #region AllowedFileExtensions
        internal string[] AllowedFileExtensions
        {
            get
            {
                // Returns a new array on every read, so changing it does not alter the stored
                // list.
                return (string[])m_allowedExtensions.ToArray(typeof(string));
            }
            set
            {
                // Replaces the whole list rather than adding to it; null leaves it empty. Values
                // are stored unchanged, so their case and leading dot decide whether they ever
                // match.
                m_allowedExtensions.Clear();

                if (value != null)
                {
                    m_allowedExtensions.AddRange(value);
                }
            }
        }
        #endregion
        #endregion
    }
}
