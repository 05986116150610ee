/*
 * Groups file paths by directory so that callers can act on an explicit list of files per folder.
 * FilesByFolderCollection.Add trims each path and ignores empty ones. Under the hashtable's
 * SyncRoot lock it files the name under a key made from the lowercased directory passed through
 * DirectoryHelper.addMissingBackslash, creating the FilesByFolder entry on first use. Each
 * FilesByFolder holds that key and the file names in their original case.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement
{
    #region Using directives

    using System.Collections;
    using System.Collections.Specialized;
    using System.IO;

    using Zentevik.GALNENIA.SpeechExec.Common.SharedLib;
    using Zentevik.GALNENIA.SpeechExec.Common.Utility;

    #endregion Using directives

    /// <summary>
    /// The files of one physical folder. Used by FilesByFolderCollection.
    /// </summary>
    internal class FilesByFolder
    {
        internal FilesByFolder(string sFolderSpec)
        {
            Trace.LogEnter("FilesByFolder", "FilesByFolder", "{0}", sFolderSpec);
            m_sFolderSpec = sFolderSpec;
        }

        /// <summary>
        /// Duplicates are kept, because StringCollection does not check for them.
        /// </summary>
        internal void Add(string sFileName)
        {
            Trace.LogEnter("FilesByFolder", "Add", "{0}", sFileName);
            m_Coll.Add(sFileName);
        }

        internal string FolderSpec
        {
            get { return m_sFolderSpec; }
        }
        /// <summary>
        /// The live collection; changes made through it appear in FilesAsArray.
        /// </summary>
        internal StringCollection Files
        {
            get { return m_Coll; }
        }

        internal string[] FilesAsArray
        {
            get
            {
                // A copy, so callers can change the array without changing the collection.
                string[] arr = new string[m_Coll.Count];
                m_Coll.CopyTo(arr, 0);
                return arr;
            }
        }

        private string m_sFolderSpec = "";
        private StringCollection m_Coll = new StringCollection();
    }

    /// <summary>
    /// Collection of FilesByFolder, one per physical folder. This class is used to remove only the
    /// files the list explicitly indicates, not all files (which can otherwise be accomplished using "*.*".
    /// </summary>
    internal class FilesByFolderCollection: DictionaryBase
    {
        internal FilesByFolderCollection()
        {
            Trace.LogEnter("FilesByFolderCollection", "FilesByFolderCollection");
        }

        internal virtual void Add(string sFileSpec)
        {
            Trace.LogEnter("FilesByFolderCollection", "Add", "{0}", sFileSpec);

            lock (SyncObject)
            {
                // Specs that are empty or only whitespace are ignored after trimming.
                sFileSpec = sFileSpec.Trim();
                if (sFileSpec != "")
                    addToHsh(sFileSpec);
            }
        }

        /// <summary>
        /// Live views of the hashtable, not snapshots, and read without taking SyncObject.
        /// </summary>
        internal ICollection Values
        {
            get { return InnerHashtable.Values; }
        }

        internal ICollection Keys
        {
            get { return InnerHashtable.Keys; }
        }

        private void addToHsh(string sFileSpec)
        {
            Trace.LogEnter("FilesByFolderCollection", "addToHsh", "{0}", sFileSpec);

            FileInfo fi = new FileInfo(sFileSpec);
            // The directory is lowercased but the file name keeps its case, so "C:\Data\A.wav" and
            // "c:\data\b.wav" share one entry that holds "A.wav" and "b.wav".
            string sFolderSpec = DirectoryHelper.addMissingBackslash(fi.DirectoryName.ToLower());
            FilesByFolder fbf = getValueFromHsh(sFolderSpec);

            // The lookup and the insert both run under the lock taken in Add, so two adds for the
            // same folder cannot create two entries.
            if (fbf == null)
            {
                fbf = new FilesByFolder(sFolderSpec);
                InnerHashtable.Add(sFolderSpec, fbf);
            }

            fbf.Add(fi.Name);
        }

        private FilesByFolder getValueFromHsh(string sFolderSpec)
        {
            Trace.LogEnter("FilesByFolderCollection", "getValueFromHsh", "{0}", sFolderSpec);

            FilesByFolder fbf = null;

            if (InnerHashtable.ContainsKey(sFolderSpec))
                fbf = InnerHashtable[sFolderSpec] as FilesByFolder;

            return fbf;
        }

        /// <summary>
        /// The lock that Add takes; callers that enumerate Keys or Values can lock on it too.
        /// </summary>
        internal virtual object SyncObject
        {
            get { return InnerHashtable.SyncRoot; }
        }
    }
}
