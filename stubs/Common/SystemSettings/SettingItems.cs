// Stand-in for the maker's Common.SystemSettings.SettingItems library, written from this
// program's calls: the entries of a settings file (values, folders, hot keys).
using System;
using System.Globalization;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems
{
    /// <summary>
    /// One settings entry: key, value as text and the administrator's lock. Settings objects hand
    /// out copies, so changing an item changes nothing until it is set back.
    /// </summary>
    public class SettingItemBase : ICloneable
    {
        private string m_sValue = "";

        public SettingItemBase(SettingID id, string sValue, bool bLocked)
        {
            ID = id;
            m_sValue = sValue ?? "";
            Locked = bLocked;
        }

        /// <summary>The key.</summary>
        public SettingID ID { get; private set; }

        /// <summary>The value as stored text.</summary>
        public virtual string Value
        {
            get { return m_sValue; }
            set { m_sValue = value ?? ""; }
        }

        /// <summary>Whether the administrator locked the entry (the user may not change it).</summary>
        public bool Locked { get; set; }

        /// <summary>A copy of the entry.</summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>The entry of the right class for the key's value type.</summary>
        public static SettingItemBase create(SettingID id, string sValue, bool bLocked)
        {
            switch (id.ValueType)
            {
                case SettingValueType.Bool:
                    return new BoolSettingItem(id, sValue, bLocked);
                case SettingValueType.Int:
                    return new IntSettingItem(id, sValue, bLocked);
                case SettingValueType.Audio:
                    return new AudioSettingItem(id, sValue, bLocked);
                default:
                    return new StringSettingItem(id, sValue, bLocked);
            }
        }
    }

    /// <summary>A yes/no setting.</summary>
    public class BoolSettingItem : SettingItemBase
    {
        public BoolSettingItem(SettingID id, string sValue, bool bLocked) : base(id, sValue, bLocked) { }

        public BoolSettingItem(SettingID id, bool bValue) : base(id, "", false)
        {
            BoolValue = bValue;
        }

        /// <summary>The value ("True"/"False" or "1"/"0" in the file).</summary>
        public bool BoolValue
        {
            get
            {
                string s = Value.Trim();
                return string.Equals(s, "True", StringComparison.OrdinalIgnoreCase) || s == "1";
            }
            set { Value = value ? "True" : "False"; }
        }
    }

    /// <summary>A whole-number setting.</summary>
    public class IntSettingItem : SettingItemBase
    {
        public IntSettingItem(SettingID id, string sValue, bool bLocked) : base(id, sValue, bLocked) { }

        public IntSettingItem(SettingID id, int iValue) : base(id, "", false)
        {
            IntValue = iValue;
        }

        /// <summary>The value (0 when the text is no number).</summary>
        public int IntValue
        {
            get
            {
                int i;
                return int.TryParse(Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }
    }

    /// <summary>A text setting.</summary>
    public class StringSettingItem : SettingItemBase
    {
        public StringSettingItem(SettingID id, string sValue, bool bLocked) : base(id, sValue, bLocked) { }

        public StringSettingItem(SettingID id, string sValue) : base(id, sValue, false) { }
    }

    /// <summary>An audio format setting (the WAVEFORMATEX bytes as hex text).</summary>
    public class AudioSettingItem : SettingItemBase
    {
        public AudioSettingItem(SettingID id, string sValue, bool bLocked) : base(id, sValue, bLocked) { }

        public AudioSettingItem(SettingID id, WAVEFORMATEX wfx) : base(id, "", false)
        {
            WaveFormatEX = wfx;
        }

        /// <summary>The audio format (Empty when the text holds none).</summary>
        public WAVEFORMATEX WaveFormatEX
        {
            get
            {
                string s = Value.Trim();
                if (s.Length < 32 || s.Length % 2 != 0)
                {
                    return WAVEFORMATEX.Empty;
                }
                try
                {
                    byte[] data = new byte[s.Length / 2];
                    for (int i = 0; i < data.Length; i++)
                    {
                        data[i] = byte.Parse(s.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    }
                    return WAVEFORMATEX.FromBytes(data);
                }
                catch (FormatException)
                {
                    return WAVEFORMATEX.Empty;
                }
            }
            set { Value = BitConverter.ToString(value.ToBytes()).Replace("-", ""); }
        }
    }

    /// <summary>
    /// A configured worklist folder: key, kind, path, display name, visibility and the
    /// administrator's locks.
    /// </summary>
    public class FolderItem : SettingItemBase
    {
        /// <summary>Key of the settings entry all folder items share.</summary>
        public static readonly SettingID FOLDER_SETTING_ID = new SettingID("Folder", SettingValueType.String, "");

        private string m_sID;

        public FolderItem(string sID, FolderType type, string sPath, string sDisplayName, bool bVisible, bool bShowSubfolderContents, bool bShowSubfoldersInTree)
            : base(FOLDER_SETTING_ID, sPath, false)
        {
            m_sID = string.IsNullOrEmpty(sID) ? createFolderKey() : sID;
            Type = type;
            DisplayName = sDisplayName ?? "";
            Visible = bVisible;
            ShowSubfolderContents = bShowSubfolderContents;
            ShowSubfoldersInTree = bShowSubfoldersInTree;
            Role = -1;
        }

        /// <summary>A new folder of the kind with a new key, visible, without path.</summary>
        public FolderItem(FolderType type, string sDisplayName)
            : this(createFolderKey(), type, "", sDisplayName, true, false, false)
        {
        }

        /// <summary>A new unique folder key.</summary>
        public static string createFolderKey()
        {
            return "F_" + Guid.NewGuid().ToString("N");
        }

        /// <summary>The folder's key (also the tree node key).</summary>
        public new string ID
        {
            get { return m_sID; }
        }

        /// <summary>The kind of folder.</summary>
        public FolderType Type { get; set; }

        /// <summary>The folder path (the value of the entry), with a trailing separator as the tree nodes keep it.</summary>
        public string Path
        {
            get { return Utility.DirectoryHelper.addMissingBackslash(Value); }
            set { Value = value; }
        }

        /// <summary>The name shown in the tree.</summary>
        public string DisplayName { get; set; }

        /// <summary>Whether the folder is shown in the tree.</summary>
        public bool Visible { get; set; }

        /// <summary>Whether the file list shows the files of sub-folders too.</summary>
        public bool ShowSubfolderContents { get; set; }

        /// <summary>Whether the tree shows the sub-folders.</summary>
        public bool ShowSubfoldersInTree { get; set; }

        /// <summary>Locked by the administrator for users created from the defaults.</summary>
        public bool LockedByAdminForNewUser { get; set; }

        /// <summary>Locked by the administrator for existing users.</summary>
        public bool LockedByAdminForExistingUser { get; set; }

        /// <summary>Whether the current user may not change the folder.</summary>
        public bool LockedForCurrentUser
        {
            get { return Locked || LockedByAdminForExistingUser; }
            set { Locked = value; }
        }

        /// <summary>The role (as int) the folder belongs to; -1 for every role.</summary>
        public int Role { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary>A hot key assigned to a function.</summary>
    public class HotkeyItem : SettingItemBase
    {
        /// <summary>Key of the settings entry all hot key items share.</summary>
        public static readonly SettingID HOTKEY_SETTING_ID = new SettingID("Hotkey", SettingValueType.String, "");

        public HotkeyItem(HotkeyableFunctionID functionID, System.Windows.Forms.Keys keys) : base(HOTKEY_SETTING_ID, "", false)
        {
            FunctionID = functionID;
            HotKey = keys;
        }

        /// <summary>The function.</summary>
        public HotkeyableFunctionID FunctionID { get; private set; }

        /// <summary>The key combination.</summary>
        public System.Windows.Forms.Keys HotKey
        {
            get
            {
                try
                {
                    return Value == "" ? System.Windows.Forms.Keys.None : (System.Windows.Forms.Keys)Enum.Parse(typeof(System.Windows.Forms.Keys), Value);
                }
                catch (ArgumentException)
                {
                    return System.Windows.Forms.Keys.None;
                }
            }
            set { Value = value.ToString(); }
        }
    }
}
