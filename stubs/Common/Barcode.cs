// Stand-in for the maker's Common library (barcode scan event types), written from this
// program's calls.
using System;

namespace Zentevik.GALNENIA.SpeechExec.Common
{
    /// <summary>Data of one scanned barcode.</summary>
    public class BarcodeScanArgs : EventArgs
    {
        public BarcodeScanArgs(string sScannedBarcode)
        {
            ScannedBarcode = sScannedBarcode ?? "";
            ScanToPropertyIDs = new string[0];
        }

        /// <summary>The barcode text.</summary>
        public string ScannedBarcode { get; private set; }

        /// <summary>Whether the user confirms the scan before it is used.</summary>
        public bool ConfirmScan { get; set; }

        /// <summary>Whether the scan was triggered by an event (not by the user).</summary>
        public bool EventTriggeredScan { get; set; }

        /// <summary>The dictation properties the barcode goes into.</summary>
        public string[] ScanToPropertyIDs { get; set; }
    }

    /// <summary>Handler of a scanned barcode.</summary>
    public delegate void BarcodeScanEventHandler(BarcodeScanArgs arg);

    /// <summary>A window that takes scanned barcodes while it is active.</summary>
    public interface IBarcodeScan
    {
        /// <summary>Whether the window is the active one.</summary>
        bool IsActive { get; }

        /// <summary>Takes a scanned barcode.</summary>
        void NewBarcodeScanned(BarcodeScanArgs arg);
    }
}

namespace Zentevik.GALNENIA.SpeechExec.Common.DirNameCaching
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Sub-folder lists of folders, cached while the folder is unchanged (same last-write time) so
    /// that expanding a tree does not read the same folder over and over.
    /// </summary>
    public sealed class DirNameCacheManager
    {
        private static readonly DirNameCacheManager m_instance = new DirNameCacheManager();
        private readonly Dictionary<string, KeyValuePair<DateTime, string[]>> m_cache = new Dictionary<string, KeyValuePair<DateTime, string[]>>();

        private DirNameCacheManager()
        {
        }

        /// <summary>The single instance.</summary>
        public static DirNameCacheManager I
        {
            get { return m_instance; }
        }

        /// <summary>Full paths of the sub-folders of a folder (empty when it cannot be read).</summary>
        public string[] getDirectories(string sPath)
        {
            string sKey = Utility.DirectoryHelper.normalize(sPath ?? "");
            lock (m_cache)
            {
                KeyValuePair<DateTime, string[]> entry;
                DateTime dtChanged = DateTime.MinValue;
                try { dtChanged = Directory.GetLastWriteTimeUtc(sKey); }
                catch (ArgumentException) { }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
                if (m_cache.TryGetValue(sKey, out entry) && entry.Key == dtChanged)
                {
                    return (string[])entry.Value.Clone();
                }
                string[] arr;
                try
                {
                    arr = Directory.GetDirectories(sKey);
                    Array.Sort(arr, StringComparer.CurrentCultureIgnoreCase);
                }
                catch (IOException)
                {
                    arr = new string[0];
                }
                catch (UnauthorizedAccessException)
                {
                    arr = new string[0];
                }
                catch (ArgumentException)
                {
                    arr = new string[0];
                }
                m_cache[sKey] = new KeyValuePair<DateTime, string[]>(dtChanged, arr);
                return (string[])arr.Clone();
            }
        }
    }
}
