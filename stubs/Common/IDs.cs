// Stand-in for the maker's Common.IDs library, written from this program's calls: resource keys,
// setting keys and the worklist folder kinds.
using System;
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.IDs
{
    /// <summary>
    /// Key of a string resource. It converts to its key text, so it compares with strings.
    /// </summary>
    public class ResId
    {
        private readonly string m_sID;

        public ResId(string sID)
        {
            m_sID = sID ?? "";
        }

        /// <summary>The key text.</summary>
        public string ResourceID
        {
            get { return m_sID; }
        }

        /// <summary>The key text, so a ResId can stand where a key string is expected.</summary>
        public static implicit operator string(ResId id)
        {
            return id == null ? null : id.m_sID;
        }

        public override bool Equals(object obj)
        {
            if (obj is ResId)
            {
                return ((ResId)obj).m_sID == m_sID;
            }
            if (obj is string)
            {
                return (string)obj == m_sID;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return m_sID.GetHashCode();
        }

        public override string ToString()
        {
            return m_sID;
        }
    }

    /// <summary>Value type of a setting.</summary>
    public enum SettingValueType
    {
        Bool,
        Int,
        String,
        Audio,
    }

    /// <summary>
    /// Key of a user/system setting: its name, value type and system default (as text).
    /// </summary>
    public sealed class SettingID
    {
        private readonly string m_sName;
        private readonly SettingValueType m_type;
        private readonly string m_sDefault;

        public SettingID(string sName, SettingValueType type, string sDefaultValue)
        {
            m_sName = sName;
            m_type = type;
            m_sDefault = sDefaultValue ?? "";
        }

        /// <summary>The key name (also the XML attribute value in settings files).</summary>
        public string Name
        {
            get { return m_sName; }
        }

        /// <summary>The value type.</summary>
        public SettingValueType ValueType
        {
            get { return m_type; }
        }

        /// <summary>The system default as text.</summary>
        public string DefaultValue
        {
            get { return m_sDefault; }
        }

        public override bool Equals(object obj)
        {
            SettingID other = obj as SettingID;
            return other != null && other.m_sName == m_sName;
        }

        public override int GetHashCode()
        {
            return m_sName.GetHashCode();
        }

        public override string ToString()
        {
            return m_sName;
        }
    }

    /// <summary>
    /// Key of a function that can get a hot key.
    /// </summary>
    public sealed class HotkeyableFunctionID
    {
        private readonly string m_sName;

        public HotkeyableFunctionID(string sName)
        {
            m_sName = sName ?? "";
        }

        /// <summary>The key name.</summary>
        public string Name
        {
            get { return m_sName; }
        }

        public override bool Equals(object obj)
        {
            HotkeyableFunctionID other = obj as HotkeyableFunctionID;
            return other != null && other.m_sName == m_sName;
        }

        public override int GetHashCode()
        {
            return m_sName.GetHashCode();
        }

        public override string ToString()
        {
            return m_sName;
        }
    }

    /// <summary>
    /// Kind of a worklist folder. One instance per kind; instances compare by their text.
    /// </summary>
    public sealed class FolderType
    {
        private static readonly List<FolderType> m_all = new List<FolderType>();

        public static readonly FolderType AUTH_FINISH_FOLDER = new FolderType("AUTH_FINISH_FOLDER");
        public static readonly FolderType AUTH_SUSPENDED_FOLDER = new FolderType("AUTH_SUSPENDED_FOLDER");
        public static readonly FolderType AUTH_ARCHIVE_FOLDER = new FolderType("AUTH_ARCHIVE_FOLDER");
        public static readonly FolderType TRAN_PENDING_FOLDER = new FolderType("TRAN_PENDING_FOLDER");
        public static readonly FolderType TRAN_SUSPENDED_FOLDER = new FolderType("TRAN_SUSPENDED_FOLDER");
        public static readonly FolderType TRAN_ARCHIVE_FOLDER = new FolderType("TRAN_ARCHIVE_FOLDER");
        public static readonly FolderType TRANSCRIBE_FINISHED_FOLDER = new FolderType("TRANSCRIBE_FINISHED_FOLDER");
        public static readonly FolderType GENERIC_FOLDER = new FolderType("GENERIC_FOLDER");
        public static readonly FolderType LOCAL_WORK_FOLDER = new FolderType("LOCAL_WORK_FOLDER");
        public static readonly FolderType BACKUP_FOLDER = new FolderType("BACKUP_FOLDER");
        public static readonly FolderType TEMP_FOLDER = new FolderType("TEMP_FOLDER");
        public static readonly FolderType INBOX_FOLDER = new FolderType("INBOX_FOLDER");
        public static readonly FolderType OUTBOX_FOLDER = new FolderType("OUTBOX_FOLDER");
        public static readonly FolderType SENT_FOLDER = new FolderType("SENT_FOLDER");
        public static readonly FolderType VIRTUAL_FOLDER = new FolderType("VIRTUAL_FOLDER");
        public static readonly FolderType DPM_FOLDER = new FolderType("DPM_FOLDER");
        public static readonly FolderType PUREPHYS_FOLDER = new FolderType("PUREPHYS_FOLDER");

        private readonly string m_sText;

        private FolderType(string sText)
        {
            m_sText = sText;
            m_all.Add(this);
        }

        /// <summary>The kind's name (stored in settings files).</summary>
        public string Text
        {
            get { return m_sText; }
        }

        /// <summary>The kind of the given name, or null.</summary>
        public static FolderType fromText(string sText)
        {
            foreach (FolderType ft in m_all)
            {
                if (ft.m_sText == sText)
                {
                    return ft;
                }
            }
            return null;
        }

        /// <summary>The kind's name in the user's language (string "FOLDER_TYPE_&lt;name&gt;" of the common table).</summary>
        public static string getLocalizedText(FolderType type)
        {
            if (type == null)
            {
                return "";
            }
            return Resources.ResManCommon.GetString(new ResId("FOLDER_TYPE_" + type.m_sText));
        }

        /// <summary>
        /// The kinds of folder a user of the given role may create himself.
        /// </summary>
        public static FolderType[] getRoleAndWorkingStyleDependentCreatableFolderTypes(WorklistAppType appType, enWorklistUserRoleEnum role, bool bAdminMode)
        {
            List<FolderType> list = new List<FolderType>();
            if (role == enWorklistUserRoleEnum.Author)
            {
                list.Add(AUTH_FINISH_FOLDER);
                list.Add(AUTH_SUSPENDED_FOLDER);
                list.Add(AUTH_ARCHIVE_FOLDER);
            }
            else
            {
                list.Add(TRAN_PENDING_FOLDER);
                list.Add(TRAN_SUSPENDED_FOLDER);
                list.Add(TRAN_ARCHIVE_FOLDER);
            }
            list.Add(GENERIC_FOLDER);
            list.Add(VIRTUAL_FOLDER);
            return list.ToArray();
        }

        public static bool operator ==(FolderType a, FolderType b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.m_sText == b.m_sText;
        }

        public static bool operator !=(FolderType a, FolderType b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as FolderType);
        }

        public override int GetHashCode()
        {
            return m_sText.GetHashCode();
        }

        public override string ToString()
        {
            return m_sText;
        }
    }
}

namespace Zentevik.GALNENIA.SpeechExec.Common.Enums
{
    /// <summary>Product flavour of the worklist.</summary>
    public enum WorklistAppType
    {
        Dictate = 0,
        Transcribe = 1,
        DictateTranscribe = 2,
        Pro = 3,
        DSS = 4,
        ClassicDictate = 5,
        DictContr = 6,
        SRWorklist = 7,
        SpeechExec = 8,
        Wizard = 9,
    }

    /// <summary>Media file extensions; the name is the extension.</summary>
    public enum MediaExtension
    {
        dss = 0,
        ds2 = 1,
        wav = 2,
        mp3 = 3,
        wma = 4,
    }

    /// <summary>Yes/No texts and their conversion to and from bool.</summary>
    public static class EnumHelper
    {
        /// <summary>"Yes" in the user's language.</summary>
        public static string getYesLocalized()
        {
            return Resources.ResManCommon.GetString(new IDs.ResId("YES"));
        }

        /// <summary>"No" in the user's language.</summary>
        public static string getNoLocalized()
        {
            return Resources.ResManCommon.GetString(new IDs.ResId("NO"));
        }

        /// <summary>The stored text of a bool (the localized Yes/No, as the property lists show it).</summary>
        public static string getDbStringFromBool(bool bValue)
        {
            return bValue ? getYesLocalized() : getNoLocalized();
        }

        /// <summary>True for the localized Yes, "Yes", "True" and "1".</summary>
        public static bool getBoolFromDbString(string sValue)
        {
            string s = (sValue ?? "").Trim();
            return string.Equals(s, getYesLocalized(), StringComparison.CurrentCultureIgnoreCase)
                || string.Equals(s, "Yes", StringComparison.OrdinalIgnoreCase)
                || string.Equals(s, "True", StringComparison.OrdinalIgnoreCase)
                || s == "1";
        }

        /// <summary>The Yes (1) / No (0) values for a property or column list.</summary>
        public static Property.EnumValueCollection YesNoEnumValues
        {
            get
            {
                Property.EnumValueCollection coll = new Property.EnumValueCollection();
                coll.Add(new Property.EnumValue(1, getYesLocalized()));
                coll.Add(new Property.EnumValue(0, getNoLocalized()));
                return coll;
            }
        }
    }
}
