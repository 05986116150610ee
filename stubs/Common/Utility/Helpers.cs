// Stand-in for the maker's Common.Utility library (string, number, date, volume, archive and
// assembly helpers), written from this program's calls.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>String helpers.</summary>
    public static class StringHelper
    {
        /// <summary>Characters Windows does not allow in file names.</summary>
        private static readonly char[] INVALID_FILENAME_CHARS = "\\/:*?\"<>|".ToCharArray();

        /// <summary>Whether two strings are equal (null equals only null).</summary>
        public static bool compare(string s1, string s2, bool bIgnoreCase)
        {
            if (s1 == null || s2 == null)
            {
                return s1 == null && s2 == null;
            }
            return string.Compare(s1, s2, bIgnoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) == 0;
        }

        /// <summary>Appends the postfix when the string is not empty.</summary>
        public static void addPostfixIfNotEmpty(ref string s, string sPostfix)
        {
            if (!string.IsNullOrEmpty(s))
            {
                s += sPostfix;
            }
        }

        /// <summary>The text made usable as a file name: characters not allowed become "_".</summary>
        public static string cleanFileNameString(string s)
        {
            return cleanFileNameString(s, "_");
        }

        /// <summary>
        /// The text made usable as a file name: characters not allowed become the separator,
        /// repeated separators are joined, and separators, dots and blanks at the ends go.
        /// </summary>
        public static string cleanFileNameString(string s, string sSeparator)
        {
            if (string.IsNullOrEmpty(s))
            {
                return "";
            }
            string sSep = sSeparator ?? "";
            if (sSep.IndexOfAny(INVALID_FILENAME_CHARS) >= 0)
            {
                sSep = "_";
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c < 32 || Array.IndexOf(INVALID_FILENAME_CHARS, c) >= 0)
                {
                    sb.Append(sSep);
                }
                else
                {
                    sb.Append(c);
                }
            }
            string sResult = sb.ToString();
            if (sSep != "")
            {
                while (sResult.Contains(sSep + sSep))
                {
                    sResult = sResult.Replace(sSep + sSep, sSep);
                }
                while (sResult.StartsWith(sSep))
                {
                    sResult = sResult.Substring(sSep.Length);
                }
                while (sResult.EndsWith(sSep))
                {
                    sResult = sResult.Substring(0, sResult.Length - sSep.Length);
                }
            }
            return sResult.Trim().TrimEnd('.').Trim();
        }
    }

    /// <summary>Numbers as the program stores them in texts (invariant digits).</summary>
    public static class NumberHelper
    {
        /// <summary>The number as stored text.</summary>
        public static string intToInnerString(int i)
        {
            return i.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The number of a stored text; -1 for an empty text.</summary>
        public static int innerStringToInt(string s)
        {
            if (string.IsNullOrEmpty(s) || s.Trim() == "")
            {
                return -1;
            }
            return int.Parse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Date and duration conversions.</summary>
    public static class DateHelper
    {
        private static readonly DateTime EMPTY_LIMIT = new DateTime(1601, 1, 2);

        /// <summary>Compact text for file and folder names, e.g. 20240115_134501.</summary>
        public static string dateTimeToCompactString(DateTime dt)
        {
            return dt.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>Sortable text, e.g. 20240115134501123.</summary>
        public static string dateTimeToInnerString(DateTime dt)
        {
            return dt.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
        }

        /// <summary>Date and time as shown to the user (short date, short time).</summary>
        public static string dateTimeToDisplayedDateTimeString(DateTime dt)
        {
            return dt.ToString("g", CultureInfo.CurrentCulture);
        }

        /// <summary>Whether the date means "no date" (not set, or before 1601).</summary>
        public static bool isEmptyDate(DateTime dt)
        {
            return dt < EMPTY_LIMIT || dt == DateTime.MaxValue;
        }

        /// <summary>Milliseconds as whole seconds (rounded).</summary>
        public static double intMillisecToDoubleSecondRounded(int iMillisec)
        {
            return Math.Round(iMillisec / 1000.0, MidpointRounding.AwayFromZero);
        }

        /// <summary>Milliseconds as a time span of whole seconds (rounded).</summary>
        public static TimeSpan intMillisecToTimeSpanSecondRounded(int iMillisec)
        {
            return TimeSpan.FromSeconds(intMillisecToDoubleSecondRounded(iMillisec));
        }

        /// <summary>A millisecond value (int, long, text) as a time span of whole seconds; other values unchanged.</summary>
        public static object intMillisecToTimeSpanSecondRounded(object val)
        {
            if (val == null || val is DBNull)
            {
                return val;
            }
            try
            {
                return intMillisecToTimeSpanSecondRounded(Convert.ToInt32(val, CultureInfo.InvariantCulture));
            }
            catch (FormatException)
            {
                return val;
            }
            catch (InvalidCastException)
            {
                return val;
            }
            catch (OverflowException)
            {
                return val;
            }
        }
    }

    /// <summary>Kinds of volume.</summary>
    public enum VolumeTypes
    {
        Unknown,
        Removable,
        Fixed,
        Net,
        CDRom,
        Ram,
    }

    /// <summary>
    /// The volume a path lies on: its kind (from the mounted drives) and whether it can be written.
    /// </summary>
    public class VolumeInfo
    {
        private readonly string m_sPath;
        private readonly VolumeTypes m_type;

        public VolumeInfo(string sPath)
        {
            m_sPath = DirectoryHelper.normalize(sPath ?? "");
            m_type = determineType(m_sPath);
        }

        /// <summary>The kind of volume.</summary>
        public VolumeTypes VolumeType
        {
            get { return m_type; }
        }

        /// <summary>Whether the volume cannot be written (CD/DVD, or a write probe in the folder fails).</summary>
        public bool ReadOnly
        {
            get
            {
                if (m_type == VolumeTypes.CDRom)
                {
                    return true;
                }
                string sDir = m_sPath;
                if (!Directory.Exists(sDir))
                {
                    return false;
                }
                return !DirectoryHelper.directoryWritable(sDir);
            }
        }

        private static VolumeTypes determineType(string sPath)
        {
            if (sPath.StartsWith("\\\\") || sPath.StartsWith("//"))
            {
                return VolumeTypes.Net;
            }
            string sFull;
            try
            {
                sFull = Path.GetFullPath(sPath);
            }
            catch (Exception)
            {
                return VolumeTypes.Unknown;
            }
            DriveInfo best = null;
            try
            {
                foreach (DriveInfo di in DriveInfo.GetDrives())
                {
                    string sRoot = di.RootDirectory.FullName;
                    if (sFull.StartsWith(sRoot, StringComparison.OrdinalIgnoreCase)
                        && (best == null || sRoot.Length > best.RootDirectory.FullName.Length))
                    {
                        best = di;
                    }
                }
            }
            catch (Exception)
            {
                return VolumeTypes.Unknown;
            }
            if (best == null)
            {
                return VolumeTypes.Unknown;
            }
            switch (best.DriveType)
            {
                case DriveType.Network:
                    return VolumeTypes.Net;
                case DriveType.Removable:
                    return VolumeTypes.Removable;
                case DriveType.CDRom:
                    return VolumeTypes.CDRom;
                case DriveType.Ram:
                    return VolumeTypes.Ram;
                case DriveType.Fixed:
                    return VolumeTypes.Fixed;
                default:
                    return VolumeTypes.Unknown;
            }
        }
    }

    /// <summary>The dated archive folders ("ARCH_yyyyMMdd") under the user's archive folder.</summary>
    public static class ArchiveHelper
    {
        /// <summary>
        /// Creates (if needed) the archive folder of the date under the archive folder of the
        /// role in the current user settings, and returns its path with a trailing separator.
        /// </summary>
        public static string createArchiveFolder(DateTime dt, enWorklistUserRoleEnum role)
        {
            FolderType ft = role == enWorklistUserRoleEnum.Author ? FolderType.AUTH_ARCHIVE_FOLDER : FolderType.TRAN_ARCHIVE_FOLDER;
            string sRoot = null;
            SettingsBase sett = SettingsBase.CurrentUserSettings;
            if (sett != null)
            {
                FolderItem fi = sett.getFolderItem(ft);
                if (fi != null && fi.Path != "")
                {
                    sRoot = fi.Path;
                }
            }
            if (sRoot == null)
            {
                sRoot = Path.Combine(CommonRegistrySettings.DataRootPath, "Archive");
            }
            string sDir = Path.Combine(DirectoryHelper.normalize(sRoot), "ARCH_" + dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            Directory.CreateDirectory(sDir);
            return DirectoryHelper.addMissingBackslash(sDir);
        }
    }

    /// <summary>Loads assemblies the runtime does not find from the program's common folder.</summary>
    public static class AssemblyHelper
    {
        /// <summary>
        /// The assembly of the given (full or simple) name from the program folder or its
        /// "Common" sub-folder; null when it is not there.
        /// </summary>
        public static Assembly LoadResourceFromSpeechExecCommonDirectory(string sAssemblyName)
        {
            if (string.IsNullOrEmpty(sAssemblyName))
            {
                return null;
            }
            string sSimple = new AssemblyName(sAssemblyName).Name;
            string sAppDir = DirectoryHelper.getApplicationDirectory();
            foreach (string sDir in new string[] { Path.Combine(sAppDir, "Common"), sAppDir })
            {
                foreach (string sExt in new string[] { ".dll", ".exe" })
                {
                    string sFile = Path.Combine(sDir, sSimple + sExt);
                    if (File.Exists(sFile))
                    {
                        return Assembly.LoadFrom(sFile);
                    }
                }
            }
            return null;
        }
    }

    /// <summary>User messages for the product's exceptions.</summary>
    public static class CommonErrorHelper
    {
        /// <summary>The message of the exception, followed by the message of its innermost cause.</summary>
        public static string ErrorString(Exception ex)
        {
            if (ex == null)
            {
                return "";
            }
            string s = ex.Message;
            Exception inner = ex.InnerException;
            while (inner != null && inner.InnerException != null)
            {
                inner = inner.InnerException;
            }
            if (inner != null && !string.IsNullOrEmpty(inner.Message) && inner.Message != s)
            {
                s += " (" + inner.Message + ")";
            }
            return s;
        }
    }
}
