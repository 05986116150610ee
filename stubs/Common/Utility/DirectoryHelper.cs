// Stand-in for the maker's Common.Utility library (file system helpers), written from this
// program's calls. Paths written with '\' are accepted on every platform: the helpers treat '\'
// and '/' alike and hand the platform's form to System.IO.
using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// Path building, existence and write checks, copy/delete with read-only handling, and the
    /// well-known folders of the user (all under CommonRegistrySettings.DataRootPath, which
    /// defaults to "speechexec" in the user's home).
    /// </summary>
    public static class DirectoryHelper
    {
        private static readonly char[] SEPARATORS = new char[] { '\\', '/' };

        #region well-known folders

        /// <summary>Root of the user's local files (settings, caches), with a trailing separator.</summary>
        public static string USER_ROOT_FOLDER
        {
            get { return ensureFolder(Path.Combine(CommonRegistrySettings.DataRootPath, "user")); }
        }

        /// <summary>Folder of cached configuration files, with a trailing separator.</summary>
        public static string CONFIG_CACHE_FOLDER
        {
            get { return ensureFolder(Path.Combine(USER_ROOT_FOLDER, "configcache")); }
        }

        /// <summary>Folder of the user's local preference files, with a trailing separator.</summary>
        public static string LOCAL_USER_PREF_FOLDER
        {
            get { return ensureFolder(Path.Combine(USER_ROOT_FOLDER, "preferences")); }
        }

        /// <summary>Folder of the running program (no trailing separator).</summary>
        public static string getApplicationDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(SEPARATORS);
        }

        /// <summary>
        /// Language folder of the program for the current UI language ("&lt;app&gt;/en/"), with a
        /// trailing separator.
        /// </summary>
        public static string getSpeechExecAppDirectoryForActualLanguage()
        {
            string sLang = Resources.CultureInfoManager.CurrentSpeechExecCultureInfo.TwoLetterISOLanguageName;
            if (string.IsNullOrEmpty(sLang) || sLang == "iv")
            {
                sLang = "en";
            }
            return addMissingBackslash(Path.Combine(getApplicationDirectory(), sLang));
        }

        /// <summary>The temporary folder, with a trailing separator.</summary>
        public static string getTempDirectory()
        {
            return addMissingBackslash(Path.GetTempPath());
        }

        /// <summary>A new unique file name (without extension) in the temporary folder.</summary>
        public static string getTemporaryFileNameWithPath()
        {
            return Path.Combine(Path.GetTempPath(), "SE_" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Moves the user folder of older versions (&lt;AppData&gt;/SpeechExec/User) to the current
        /// place when the current one does not exist yet.
        /// </summary>
        public static void migrateOldUserDirectories()
        {
            string sOld = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SpeechExec"), "User");
            string sNew = Path.Combine(CommonRegistrySettings.DataRootPath, "user");
            try
            {
                if (Directory.Exists(sOld) && !Directory.Exists(sNew) && !dirCompareByPath(sOld, sNew))
                {
                    Directory.CreateDirectory(CommonRegistrySettings.DataRootPath);
                    Directory.Move(sOld, sNew);
                    Internal.Logging.Logger.GetLogger("DirectoryHelper").Info("Moved old user folder " + sOld + " to " + sNew);
                }
            }
            catch (IOException ex)
            {
                Internal.Logging.Logger.GetLogger("DirectoryHelper").Warn("Old user folder not moved: " + ex.Message);
            }
            catch (UnauthorizedAccessException ex)
            {
                Internal.Logging.Logger.GetLogger("DirectoryHelper").Warn("Old user folder not moved: " + ex.Message);
            }
        }

        #endregion

        #region path parts

        /// <summary>The path in the platform's form ('\' becomes '/' off Windows).</summary>
        internal static string normalize(string sPath)
        {
            if (sPath == null)
            {
                return null;
            }
            if (Path.DirectorySeparatorChar != '\\')
            {
                return sPath.Replace('\\', Path.DirectorySeparatorChar);
            }
            return sPath;
        }

        /// <summary>The path with a trailing separator.</summary>
        public static string addMissingBackslash(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
            {
                return sPath ?? "";
            }
            char c = sPath[sPath.Length - 1];
            if (c == '\\' || c == '/')
            {
                return sPath;
            }
            return sPath + Path.DirectorySeparatorChar;
        }

        /// <summary>The folder part of a file path, without trailing separator.</summary>
        public static string getDirectory(string sPath)
        {
            return getDirectory(sPath, false);
        }

        /// <summary>The folder part of a file path, with a trailing separator when asked.</summary>
        public static string getDirectory(string sPath, bool bWithTrailingSeparator)
        {
            checkPath(sPath);
            int i = sPath.LastIndexOfAny(SEPARATORS);
            string sDir = i < 0 ? "" : sPath.Substring(0, i);
            if (i == 0)
            {
                sDir = sPath.Substring(0, 1);
                return sDir;
            }
            return bWithTrailingSeparator && sDir != "" ? addMissingBackslash(sDir) : sDir;
        }

        /// <summary>The folder part of a file path.</summary>
        public static string getDirectoryName(string sPath)
        {
            return getDirectory(sPath, false);
        }

        /// <summary>The name of the last folder of a folder path.</summary>
        public static string getLastDirectoryName(string sPath)
        {
            string s = (sPath ?? "").TrimEnd(SEPARATORS);
            int i = s.LastIndexOfAny(SEPARATORS);
            return i < 0 ? s : s.Substring(i + 1);
        }

        /// <summary>The file name with extension.</summary>
        public static string getFileName(string sPath)
        {
            return getFileName(sPath, true);
        }

        /// <summary>The file name, with or without its extension.</summary>
        public static string getFileName(string sPath, bool bWithExtension)
        {
            checkPath(sPath);
            int i = sPath.LastIndexOfAny(SEPARATORS);
            string sName = i < 0 ? sPath : sPath.Substring(i + 1);
            if (!bWithExtension)
            {
                int iDot = sName.LastIndexOf('.');
                if (iDot > 0)
                {
                    sName = sName.Substring(0, iDot);
                }
            }
            return sName;
        }

        /// <summary>The file name without extension.</summary>
        public static string getFileNameWithoutExtension(string sPath)
        {
            return getFileName(sPath, false);
        }

        /// <summary>The whole path without the extension of the file name.</summary>
        public static string getFullFileNameWithoutExtension(string sPath)
        {
            checkPath(sPath);
            int iSep = sPath.LastIndexOfAny(SEPARATORS);
            int iDot = sPath.LastIndexOf('.');
            return (iDot > iSep + 1) ? sPath.Substring(0, iDot) : sPath;
        }

        /// <summary>The extension of the file name ("" when none), with its dot when asked.</summary>
        public static string getFileExtension(string sPath, bool bWithDot)
        {
            string sName = getFileName(sPath, true);
            int iDot = sName.LastIndexOf('.');
            if (iDot <= 0)
            {
                return "";
            }
            return bWithDot ? sName.Substring(iDot) : sName.Substring(iDot + 1);
        }

        /// <summary>Whether a path is absolute and free of characters no path may hold.</summary>
        public static bool isPathWellFormed(string sPath)
        {
            if (string.IsNullOrEmpty(sPath) || sPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }
            string s = normalize(sPath);
            return Path.IsPathRooted(s) || s.StartsWith("\\\\") || (s.Length >= 2 && s[1] == ':');
        }

        /// <summary>Whether two paths name the same folder (case is ignored, trailing separators too).</summary>
        public static bool dirCompareByPath(string sPath1, string sPath2)
        {
            return string.Equals(fullPath(sPath1), fullPath(sPath2), StringComparison.OrdinalIgnoreCase);
        }

        private static string fullPath(string sPath)
        {
            string s = normalize(sPath ?? "");
            try
            {
                s = Path.GetFullPath(s);
            }
            catch (ArgumentException)
            {
            }
            catch (NotSupportedException)
            {
            }
            return s.TrimEnd(SEPARATORS);
        }

        private static void checkPath(string sPath)
        {
            if (sPath == null)
            {
                throw new ArgumentNullException("sPath");
            }
            if (sPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                throw new ArgumentException("Illegal characters in path: " + sPath);
            }
        }

        private static string ensureFolder(string sPath)
        {
            try
            {
                Directory.CreateDirectory(sPath);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return addMissingBackslash(sPath);
        }

        #endregion

        #region checks

        /// <summary>Whether the file exists.</summary>
        public static bool CommonFastFileExists(string sFile)
        {
            return !string.IsNullOrEmpty(sFile) && File.Exists(normalize(sFile));
        }

        /// <summary>Whether the folder exists.</summary>
        public static bool directoryExists(string sPath)
        {
            return !string.IsNullOrEmpty(sPath) && Directory.Exists(normalize(sPath));
        }

        /// <summary>Whether a file can be created in the folder (tried with a probe file).</summary>
        public static bool directoryWritable(string sPath)
        {
            if (!directoryExists(sPath))
            {
                return false;
            }
            string sProbe = Path.Combine(normalize(sPath), ".se_write_probe_" + Guid.NewGuid().ToString("N"));
            try
            {
                using (FileStream fs = File.Create(sProbe))
                {
                }
                File.Delete(sProbe);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>Whether the folder (or file) exists and can be listed (read).</summary>
        public static bool isPathAccessible(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
            {
                return false;
            }
            string s = normalize(sPath);
            try
            {
                if (Directory.Exists(s))
                {
                    Directory.GetFileSystemEntries(s);
                    return true;
                }
                return File.Exists(s);
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>Whether the file has the read-only attribute.</summary>
        public static bool isFileReadOnly(string sFile)
        {
            return (File.GetAttributes(normalize(sFile)) & FileAttributes.ReadOnly) != 0;
        }

        /// <summary>
        /// Whether two files have the same content. With bCompareLengthFirst, files of different
        /// length are unequal without reading them.
        /// </summary>
        public static bool fileCompareByContent(string sFile1, string sFile2, bool bCompareLengthFirst)
        {
            FileInfo fi1 = new FileInfo(normalize(sFile1));
            FileInfo fi2 = new FileInfo(normalize(sFile2));
            if (!fi1.Exists || !fi2.Exists)
            {
                return false;
            }
            if (fi1.Length != fi2.Length)
            {
                return false;
            }
            using (FileStream fs1 = fi1.OpenRead())
            using (FileStream fs2 = fi2.OpenRead())
            {
                byte[] b1 = new byte[65536];
                byte[] b2 = new byte[65536];
                while (true)
                {
                    int n1 = fs1.Read(b1, 0, b1.Length);
                    int n2 = readFull(fs2, b2, n1);
                    if (n1 != n2)
                    {
                        return false;
                    }
                    if (n1 == 0)
                    {
                        return true;
                    }
                    for (int i = 0; i < n1; i++)
                    {
                        if (b1[i] != b2[i])
                        {
                            return false;
                        }
                    }
                }
            }
        }

        private static int readFull(Stream s, byte[] buf, int count)
        {
            int total = 0;
            while (total < count)
            {
                int n = s.Read(buf, total, count - total);
                if (n == 0)
                {
                    break;
                }
                total += n;
            }
            return total;
        }

        #endregion

        #region create, copy, delete

        /// <summary>Creates the folder and any missing parents.</summary>
        public static void createDirectory(string sPath)
        {
            Directory.CreateDirectory(normalize(sPath));
        }

        /// <summary>Creates an empty file (an existing one is emptied).</summary>
        public static void createFile(string sFile)
        {
            using (FileStream fs = File.Create(normalize(sFile)))
            {
            }
        }

        /// <summary>Copies a file, overwriting the target.</summary>
        public static void copyFile(string sSource, string sDest)
        {
            string sDst = normalize(sDest);
            if (File.Exists(sDst))
            {
                clearReadOnlyFileAttribute(sDst);
            }
            File.Copy(normalize(sSource), sDst, true);
        }

        /// <summary>Copies a file, overwriting the target, and clears the read-only flag of the copy.</summary>
        public static void copyFileWithReadOnlyClear(string sSource, string sDest)
        {
            copyFile(sSource, sDest);
            clearReadOnlyFileAttribute(sDest);
        }

        /// <summary>Clears the read-only flag of a file.</summary>
        public static void clearReadOnlyFileAttribute(string sFile)
        {
            string s = normalize(sFile);
            FileAttributes attr = File.GetAttributes(s);
            if ((attr & FileAttributes.ReadOnly) != 0)
            {
                File.SetAttributes(s, attr & ~FileAttributes.ReadOnly);
            }
        }

        /// <summary>Clears the read-only flag of a file; errors are only logged.</summary>
        public static void clearReadOnlyFileAttributeSafe(string sFile)
        {
            try
            {
                clearReadOnlyFileAttribute(sFile);
            }
            catch (Exception ex)
            {
                logWarn("clearReadOnlyFileAttributeSafe", sFile, ex);
            }
        }

        /// <summary>Deletes a file, read-only or not.</summary>
        public static void deleteFile(string sFile)
        {
            string s = normalize(sFile);
            if (!File.Exists(s))
            {
                return;
            }
            clearReadOnlyFileAttribute(s);
            File.Delete(s);
        }

        /// <summary>Deletes a file; errors are only logged.</summary>
        public static void deleteFileSafe(string sFile)
        {
            try
            {
                deleteFile(sFile);
            }
            catch (Exception ex)
            {
                logWarn("deleteFileSafe", sFile, ex);
            }
        }

        /// <summary>Deletes a folder with everything in it.</summary>
        public static void deleteDirectory(string sPath)
        {
            deleteDirectory(sPath, true);
        }

        /// <summary>Deletes a folder; with bRecursive also everything in it (read-only files too).</summary>
        public static void deleteDirectory(string sPath, bool bRecursive)
        {
            string s = normalize(sPath);
            if (!Directory.Exists(s))
            {
                return;
            }
            if (bRecursive)
            {
                deleteAllFromDirectoryRecursive(s);
            }
            Directory.Delete(s, false);
        }

        /// <summary>Deletes a folder; errors are only logged.</summary>
        public static void deleteDirectorySafe(string sPath, bool bRecursive)
        {
            try
            {
                deleteDirectory(sPath, bRecursive);
            }
            catch (Exception ex)
            {
                logWarn("deleteDirectorySafe", sPath, ex);
            }
        }

        /// <summary>Deletes everything inside a folder; the folder itself stays.</summary>
        public static void deleteAllFromDirectoryRecursive(string sPath)
        {
            string s = normalize(sPath);
            foreach (string sFile in Directory.GetFiles(s))
            {
                deleteFile(sFile);
            }
            foreach (string sDir in Directory.GetDirectories(s))
            {
                deleteAllFromDirectoryRecursive(sDir);
                Directory.Delete(sDir, false);
            }
        }

        private static void logWarn(string sMethod, string sPath, Exception ex)
        {
            Internal.Logging.Logger.GetLogger("DirectoryHelper").Warn(sMethod + "(" + sPath + "): " + ex.Message);
        }

        #endregion
    }

    /// <summary>Path helpers (imported under an alias by the program; the work is in DirectoryHelper).</summary>
    public static class PathHelper
    {
    }
}
