// Stand-in for the maker's Common.SystemSettings library (settings objects and files), written
// from this program's calls. A settings file is plain XML:
//   <SpeechExecSettings SettingsType="UserSettings|SystemSettings" Version="1">
//     <Setting ID="WL_PurgingDays" Locked="False">30</Setting> ...
//     <Folder ID="..." Type="AUTH_FINISH_FOLDER" Path="..." DisplayName="..." Visible="True" ... Role="0"/> ...
//     <Hotkey Function="..." Keys="..."/> ...
//   </SpeechExecSettings>
// Folder paths may hold "%SPEECHEXEC_DATA%" (the data root, <home>/SpeechExec by default) and
// environment variables. The system default settings file is written by SysSettings from the
// defaults declared in SettingIDs when it does not exist yet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
    /// <summary>Kind of settings object/file.</summary>
    public enum SettingsType
    {
        /// <summary>Settings of one user.</summary>
        UserSettings,
        /// <summary>System defaults set by the administrator.</summary>
        SystemSettings,
    }

    /// <summary>
    /// A set of settings: values by SettingID, folders and hot keys, loaded from and saved to an
    /// XML file. Every getter hands out a copy.
    /// </summary>
    public abstract class SettingsBase
    {
        /// <summary>Name of the root element of settings files.</summary>
        public const string ROOT_ELEMENT = "SpeechExecSettings";
        /// <summary>Placeholder for the data root in folder paths.</summary>
        public const string DATA_ROOT_TOKEN = "%SPEECHEXEC_DATA%";

        private static SettingsBase m_currentUserSettings;

        private readonly Dictionary<string, SettingItemBase> m_items = new Dictionary<string, SettingItemBase>();
        private readonly List<FolderItem> m_folders = new List<FolderItem>();
        /// <summary>Folders of the other role, left out when one role was read; saved with the others.</summary>
        protected readonly List<FolderItem> m_otherRoleFolders = new List<FolderItem>();
        private readonly List<HotkeyItem> m_hotkeys = new List<HotkeyItem>();
        private SettingsType m_settingsType;
        private string m_sFileName = "";

        protected SettingsBase(SettingsType type)
        {
            m_settingsType = type;
        }

        /// <summary>The user settings loaded last (used by helpers that need the user's folders).</summary>
        public static SettingsBase CurrentUserSettings
        {
            get { return m_currentUserSettings; }
        }

        /// <summary>Kind of the settings (as read from the file).</summary>
        public SettingsType SettingsType
        {
            get { return m_settingsType; }
        }

        /// <summary>The file the settings were loaded from or saved to last.</summary>
        public string FileName
        {
            get { return m_sFileName; }
            set { m_sFileName = value ?? ""; }
        }

        #region values

        /// <summary>A copy of the entry of the key; the system default when the file had none.</summary>
        public SettingItemBase getItem(SettingID id)
        {
            if (id == null)
            {
                return null;
            }
            SettingItemBase item;
            if (!m_items.TryGetValue(id.Name, out item))
            {
                item = SettingItemBase.create(id, id.DefaultValue, false);
            }
            return (SettingItemBase)item.Clone();
        }

        /// <summary>Stores a copy of the entry.</summary>
        public void setItem(SettingItemBase item)
        {
            if (item == null || item.ID == null)
            {
                return;
            }
            m_items[item.ID.Name] = (SettingItemBase)item.Clone();
        }

        /// <summary>Stores a value as text (the role argument is kept for the callers; values are per file).</summary>
        public void setItem(SettingID id, string sValue, int iRole)
        {
            SettingItemBase item = getItem(id);
            item.Value = sValue;
            setItem(item);
        }

        #endregion

        #region folders

        /// <summary>A copy of the folder with the key, or null.</summary>
        public FolderItem getFolderItem(string sID)
        {
            FolderItem fi = m_folders.Find(delegate(FolderItem f) { return f.ID == sID; });
            return fi == null ? null : (FolderItem)fi.Clone();
        }

        /// <summary>A copy of the first folder of the kind, or null.</summary>
        public FolderItem getFolderItem(FolderType type)
        {
            FolderItem fi = m_folders.Find(delegate(FolderItem f) { return f.Type == type; });
            return fi == null ? null : (FolderItem)fi.Clone();
        }

        /// <summary>Copies of all folders.</summary>
        public FolderItem[] getFolderItems()
        {
            return m_folders.ConvertAll(delegate(FolderItem f) { return (FolderItem)f.Clone(); }).ToArray();
        }

        /// <summary>Copies of the folders of the kind.</summary>
        public FolderItem[] getFolderItems(FolderType type)
        {
            return m_folders.FindAll(delegate(FolderItem f) { return f.Type == type; })
                .ConvertAll(delegate(FolderItem f) { return (FolderItem)f.Clone(); }).ToArray();
        }

        /// <summary>Copies of the folders of the role (and of the folders for every role).</summary>
        public FolderItem[] getFolderItems(int iRole)
        {
            return m_folders.FindAll(delegate(FolderItem f) { return f.Role == -1 || f.Role == iRole; })
                .ConvertAll(delegate(FolderItem f) { return (FolderItem)f.Clone(); }).ToArray();
        }

        /// <summary>Adds the folder or replaces the one with the same key.</summary>
        public void setFolderItem(FolderItem item)
        {
            if (item == null)
            {
                return;
            }
            int i = m_folders.FindIndex(delegate(FolderItem f) { return f.ID == item.ID; });
            if (i >= 0)
            {
                m_folders[i] = (FolderItem)item.Clone();
            }
            else
            {
                m_folders.Add((FolderItem)item.Clone());
            }
        }

        /// <summary>Sets the folders; with bDeleteExisting the folders not given are removed.</summary>
        public void setAllFolderItems(FolderItem[] items, bool bDeleteExisting)
        {
            if (bDeleteExisting)
            {
                m_folders.Clear();
            }
            foreach (FolderItem fi in items ?? new FolderItem[0])
            {
                setFolderItem(fi);
            }
        }

        /// <summary>Sets the folders of a role; with bDeleteExisting that role's other folders are removed.</summary>
        public void setAllFolderItems(FolderItem[] items, bool bDeleteExisting, int iRole)
        {
            if (bDeleteExisting)
            {
                m_folders.RemoveAll(delegate(FolderItem f) { return f.Role == iRole || f.Role == -1; });
            }
            foreach (FolderItem fi in items ?? new FolderItem[0])
            {
                setFolderItem(fi);
            }
        }

        /// <summary>Removes the folder with the key.</summary>
        public void removeFolderItem(string sID)
        {
            m_folders.RemoveAll(delegate(FolderItem f) { return f.ID == sID; });
        }

        #endregion

        #region hot keys

        /// <summary>Copies of all hot keys.</summary>
        public HotkeyItem[] getAllHotkeyItems()
        {
            return m_hotkeys.ConvertAll(delegate(HotkeyItem h) { return (HotkeyItem)h.Clone(); }).ToArray();
        }

        /// <summary>A copy of the hot key of the function, or null.</summary>
        public HotkeyItem getHotkeyItem(HotkeyableFunctionID id)
        {
            HotkeyItem hi = m_hotkeys.Find(delegate(HotkeyItem h) { return h.FunctionID.Equals(id); });
            return hi == null ? null : (HotkeyItem)hi.Clone();
        }

        #endregion

        #region defaults, copy

        /// <summary>
        /// Sets every value to its default from SettingIDs and the folders to the default layout
        /// of the role, under the data root in the user's home.
        /// </summary>
        public void initWithBuiltInDefaults(enWorklistUserRoleEnum role)
        {
            fillBuiltInDefaults(role, true);
        }

        /// <summary>Built-in defaults; folder paths keep the data root placeholder unless bExpandPaths.</summary>
        protected void fillBuiltInDefaults(enWorklistUserRoleEnum role, bool bExpandPaths)
        {
            m_items.Clear();
            m_folders.Clear();
            m_otherRoleFolders.Clear();
            m_hotkeys.Clear();
            foreach (SettingID id in SettingIDs.All)
            {
                m_items[id.Name] = SettingItemBase.create(id, id.DefaultValue, false);
            }
            foreach (FolderItem fi in createDefaultFolders(role))
            {
                if (bExpandPaths)
                {
                    fi.Path = expandPath(fi.Path);
                }
                m_folders.Add(fi);
            }
        }

        /// <summary>
        /// Takes values, folders and hot keys of the role from the system default settings file
        /// (SysSettings.loadSystemDefaults, which creates the file when it is missing).
        /// </summary>
        public void initWithSystemDefaults(enWorklistUserRoleEnum role)
        {
            copyFrom(SysSettings.loadSystemDefaults(role));
        }

        /// <summary>Replaces the contents with copies of another settings object's contents.</summary>
        public void copyFrom(SettingsBase other)
        {
            m_items.Clear();
            m_folders.Clear();
            m_hotkeys.Clear();
            foreach (KeyValuePair<string, SettingItemBase> kv in other.m_items)
            {
                m_items[kv.Key] = (SettingItemBase)kv.Value.Clone();
            }
            foreach (FolderItem fi in other.m_folders)
            {
                m_folders.Add((FolderItem)fi.Clone());
            }
            foreach (HotkeyItem hi in other.m_hotkeys)
            {
                m_hotkeys.Add((HotkeyItem)hi.Clone());
            }
        }

        /// <summary>The default folder layout of a role (paths below the data root).</summary>
        public static FolderItem[] createDefaultFolders(enWorklistUserRoleEnum role)
        {
            List<FolderItem> list = new List<FolderItem>();
            string sBase = Path.Combine(DATA_ROOT_TOKEN, "dictations");
            bool bAuthor = role == enWorklistUserRoleEnum.Author;
            if (bAuthor)
            {
                list.Add(defaultFolder(FolderType.AUTH_SUSPENDED_FOLDER, Path.Combine(sBase, "suspended"), true));
                list.Add(defaultFolder(FolderType.AUTH_FINISH_FOLDER, Path.Combine(sBase, "finished"), true));
                list.Add(defaultFolder(FolderType.AUTH_ARCHIVE_FOLDER, Path.Combine(sBase, "archive"), true));
            }
            else
            {
                list.Add(defaultFolder(FolderType.TRAN_PENDING_FOLDER, Path.Combine(sBase, "pending"), true));
                list.Add(defaultFolder(FolderType.TRAN_SUSPENDED_FOLDER, Path.Combine(sBase, "transcriptionsuspended"), true));
                list.Add(defaultFolder(FolderType.TRAN_ARCHIVE_FOLDER, Path.Combine(sBase, "transcriptionarchive"), true));
            }
            list.Add(defaultFolder(FolderType.INBOX_FOLDER, Path.Combine(sBase, "inbox"), true));
            // The mail folders list the dictations of their per-item folders; the tree shows none of these.
            list.Add(new FolderItem(FolderType.OUTBOX_FOLDER.Text, FolderType.OUTBOX_FOLDER, Path.Combine(sBase, "outbox"), FolderType.getLocalizedText(FolderType.OUTBOX_FOLDER), true, true, false));
            list.Add(new FolderItem(FolderType.SENT_FOLDER.Text, FolderType.SENT_FOLDER, Path.Combine(sBase, "sent"), FolderType.getLocalizedText(FolderType.SENT_FOLDER), true, true, false));
            list.Add(defaultFolder(FolderType.DPM_FOLDER, "", true));
            list.Add(defaultFolder(FolderType.TEMP_FOLDER, Path.Combine(sBase, "temp"), false));
            list.Add(defaultFolder(FolderType.BACKUP_FOLDER, Path.Combine(sBase, "backup"), false));
            list.Add(defaultFolder(FolderType.LOCAL_WORK_FOLDER, Path.Combine(sBase, "localwork"), false));
            foreach (FolderItem fi in list)
            {
                fi.Role = (int)role;
            }
            return list.ToArray();
        }

        private static FolderItem defaultFolder(FolderType type, string sPath, bool bVisible)
        {
            return new FolderItem(type.Text, type, sPath, FolderType.getLocalizedText(type), bVisible, false, true);
        }

        #endregion

        #region file

        /// <summary>Loads the settings file (values missing in it keep their defaults).</summary>
        public virtual void initFromFile(string sFile)
        {
            initFromFile(sFile, -1);
        }

        /// <summary>Loads the settings file; with iRole >= 0 only folders of that role (or of every role) are taken.</summary>
        protected void initFromFile(string sFile, int iRole)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(DirectoryHelper.normalize(sFile));
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != ROOT_ELEMENT)
            {
                throw new InvalidDataException("'" + sFile + "' is no settings file.");
            }
            m_settingsType = parseType(root.GetAttribute("SettingsType"));
            m_items.Clear();
            m_folders.Clear();
            m_otherRoleFolders.Clear();
            m_hotkeys.Clear();
            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement el = node as XmlElement;
                if (el == null)
                {
                    continue;
                }
                switch (el.Name)
                {
                    case "Setting":
                        SettingID id = SettingIDs.getByName(el.GetAttribute("ID"));
                        if (id != null)
                        {
                            m_items[id.Name] = SettingItemBase.create(id, el.InnerText, parseBool(el.GetAttribute("Locked")));
                        }
                        break;
                    case "Folder":
                        FolderItem fi = readFolder(el, m_settingsType == SettingsType.UserSettings);
                        if (fi != null && (iRole < 0 || fi.Role < 0 || fi.Role == iRole))
                        {
                            m_folders.Add(fi);
                        }
                        else if (fi != null)
                        {
                            m_otherRoleFolders.Add(fi);
                        }
                        break;
                    case "Hotkey":
                        HotkeyItem hi = new HotkeyItem(new HotkeyableFunctionID(el.GetAttribute("Function")), System.Windows.Forms.Keys.None);
                        hi.Value = el.GetAttribute("Keys");
                        m_hotkeys.Add(hi);
                        break;
                }
            }
            m_sFileName = sFile;
            if (m_settingsType == SettingsType.UserSettings)
            {
                m_currentUserSettings = this;
            }
        }

        /// <summary>Saves to the file loaded from / saved to last.</summary>
        public virtual void saveToFile()
        {
            saveToFile(m_sFileName);
        }

        /// <summary>Saves to the file (folders are created; a read-only file is overwritten).</summary>
        public virtual void saveToFile(string sFile)
        {
            string sPath = DirectoryHelper.normalize(sFile);
            string sDir = Path.GetDirectoryName(Path.GetFullPath(sPath));
            if (!string.IsNullOrEmpty(sDir))
            {
                Directory.CreateDirectory(sDir);
            }
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement(ROOT_ELEMENT);
            root.SetAttribute("SettingsType", m_settingsType.ToString());
            root.SetAttribute("Version", "1");
            doc.AppendChild(root);
            List<string> names = new List<string>(m_items.Keys);
            names.Sort(StringComparer.Ordinal);
            foreach (string sName in names)
            {
                SettingItemBase item = m_items[sName];
                XmlElement el = doc.CreateElement("Setting");
                el.SetAttribute("ID", sName);
                el.SetAttribute("Locked", item.Locked ? "True" : "False");
                el.InnerText = item.Value;
                root.AppendChild(el);
            }
            List<FolderItem> folders = new List<FolderItem>(m_folders);
            folders.AddRange(m_otherRoleFolders.FindAll(fi => getFolderItem(fi.ID) == null));
            foreach (FolderItem fi in folders)
            {
                XmlElement el = doc.CreateElement("Folder");
                el.SetAttribute("ID", fi.ID);
                el.SetAttribute("Type", fi.Type == null ? "" : fi.Type.Text);
                el.SetAttribute("Path", fi.Path);
                el.SetAttribute("DisplayName", fi.DisplayName);
                el.SetAttribute("Visible", fi.Visible.ToString());
                el.SetAttribute("ShowSubfolderContents", fi.ShowSubfolderContents.ToString());
                el.SetAttribute("ShowSubfoldersInTree", fi.ShowSubfoldersInTree.ToString());
                el.SetAttribute("LockedByAdminForNewUser", fi.LockedByAdminForNewUser.ToString());
                el.SetAttribute("LockedByAdminForExistingUser", fi.LockedByAdminForExistingUser.ToString());
                el.SetAttribute("Locked", fi.Locked.ToString());
                el.SetAttribute("Role", fi.Role.ToString(CultureInfo.InvariantCulture));
                root.AppendChild(el);
            }
            foreach (HotkeyItem hi in m_hotkeys)
            {
                XmlElement el = doc.CreateElement("Hotkey");
                el.SetAttribute("Function", hi.FunctionID.Name);
                el.SetAttribute("Keys", hi.Value);
                root.AppendChild(el);
            }
            if (File.Exists(sPath))
            {
                DirectoryHelper.clearReadOnlyFileAttribute(sPath);
            }
            doc.Save(sPath);
            m_sFileName = sFile;
        }

        /// <summary>A folder entry; with bExpand (user files) its path is filled in, else it keeps its placeholders.</summary>
        private static FolderItem readFolder(XmlElement el, bool bExpand)
        {
            FolderType type = FolderType.fromText(el.GetAttribute("Type"));
            if (type == null)
            {
                return null;
            }
            string sPath = bExpand ? expandPath(el.GetAttribute("Path")) : el.GetAttribute("Path");
            string sName = el.HasAttribute("DisplayName") ? el.GetAttribute("DisplayName") : FolderType.getLocalizedText(type);
            FolderItem fi = new FolderItem(el.GetAttribute("ID"), type, sPath, sName,
                parseBool(el.GetAttribute("Visible")), parseBool(el.GetAttribute("ShowSubfolderContents")), parseBool(el.GetAttribute("ShowSubfoldersInTree")));
            fi.LockedByAdminForNewUser = parseBool(el.GetAttribute("LockedByAdminForNewUser"));
            fi.LockedByAdminForExistingUser = parseBool(el.GetAttribute("LockedByAdminForExistingUser"));
            fi.Locked = parseBool(el.GetAttribute("Locked"));
            int iRole;
            fi.Role = int.TryParse(el.GetAttribute("Role"), NumberStyles.Integer, CultureInfo.InvariantCulture, out iRole) ? iRole : -1;
            return fi;
        }

        /// <summary>The path with the data root placeholder and environment variables filled in.</summary>
        public static string expandPath(string sPath)
        {
            string s = (sPath ?? "").Replace(DATA_ROOT_TOKEN, CommonRegistrySettings.DataRootPath);
            return DirectoryHelper.normalize(Environment.ExpandEnvironmentVariables(s));
        }

        internal static SettingsType parseType(string s)
        {
            return (SettingsType)Enum.Parse(typeof(SettingsType), s, false);
        }

        private static bool parseBool(string s)
        {
            return string.Equals(s, "True", StringComparison.OrdinalIgnoreCase) || s == "1";
        }

        #endregion
    }

    /// <summary>
    /// The system default settings the administrator maintains; new users start from them.
    /// </summary>
    public class SysSettings : SettingsBase
    {
        public SysSettings() : base(SettingsType.SystemSettings)
        {
        }

        /// <summary>
        /// Loads a system settings file for one role (folders of other roles are left out, and kept
        /// for saving). A file that does not exist yet (the administrator names a new one) gives the
        /// built-in defaults of both roles, to be saved under that name.
        /// </summary>
        public void initFromFile(string sFile, enWorklistUserRoleEnum role)
        {
            if (!DirectoryHelper.CommonFastFileExists(sFile))
            {
                fillBuiltInDefaults(role, false);
                m_otherRoleFolders.AddRange(createDefaultFolders(role == enWorklistUserRoleEnum.Author ? enWorklistUserRoleEnum.Transcriptionist : enWorklistUserRoleEnum.Author));
                FileName = sFile;
                return;
            }
            initFromFile(sFile, (int)role);
        }

        /// <summary>
        /// The system defaults of a role from CommonRegistrySettings.SystemDefaultSettingsFile, their
        /// folder paths filled in for the user. When the file does not exist it is written first
        /// from the built-in defaults (values from SettingIDs, folder layouts of both roles); when
        /// it cannot be read the built-in defaults are used.
        /// </summary>
        public static SysSettings loadSystemDefaults(enWorklistUserRoleEnum role)
        {
            string sFile = CommonRegistrySettings.CommonInstance.SystemDefaultSettingsFile;
            SysSettings sys = new SysSettings();
            try
            {
                if (!DirectoryHelper.CommonFastFileExists(sFile))
                {
                    writeBuiltInDefaults(sFile);
                }
                sys.initFromFile(sFile, role);
                foreach (FolderItem fi in sys.getFolderItems())
                {
                    fi.Path = expandPath(fi.Path);
                    sys.setFolderItem(fi);
                }
            }
            catch (Exception ex)
            {
                Internal.Logging.Logger.GetLogger("Settings").Error("System default settings '" + sFile + "' not usable, built-in defaults are used: " + ex.Message);
                sys = new SysSettings();
                sys.initWithBuiltInDefaults(role);
            }
            return sys;
        }

        /// <summary>Writes a system default settings file with the built-in defaults of both roles.</summary>
        public static void writeBuiltInDefaults(string sFile)
        {
            SysSettings sys = new SysSettings();
            sys.fillBuiltInDefaults(enWorklistUserRoleEnum.Author, false);
            foreach (FolderItem fi in createDefaultFolders(enWorklistUserRoleEnum.Transcriptionist))
            {
                if (sys.getFolderItem(fi.ID) == null)
                {
                    sys.setFolderItem(fi);
                }
                else
                {
                    FolderItem fiAuthor = sys.getFolderItem(fi.ID);
                    fiAuthor.Role = -1;
                    sys.setFolderItem(fiAuthor);
                }
            }
            sys.saveToFile(sFile);
        }
    }

    /// <summary>Checks settings files before they are copied or loaded.</summary>
    public static class SettingsValidator
    {
        /// <summary>
        /// Whether the file is a readable settings file: XML with the settings root element, a
        /// known settings type and a key on every value entry.
        /// </summary>
        public static bool validateFile(string sFile)
        {
            try
            {
                if (!DirectoryHelper.CommonFastFileExists(sFile))
                {
                    return false;
                }
                XmlDocument doc = new XmlDocument();
                doc.Load(DirectoryHelper.normalize(sFile));
                XmlElement root = doc.DocumentElement;
                if (root == null || root.Name != SettingsBase.ROOT_ELEMENT)
                {
                    return false;
                }
                SettingsBase.parseType(root.GetAttribute("SettingsType"));
                foreach (XmlNode node in root.SelectNodes("Setting"))
                {
                    if (((XmlElement)node).GetAttribute("ID") == "")
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Internal.Logging.Logger.GetLogger("Settings").Warn("Settings file '" + sFile + "' is not valid: " + ex.Message);
                return false;
            }
        }
    }
}
