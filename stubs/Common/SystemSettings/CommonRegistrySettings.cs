// Stand-in for the maker's Common.SystemSettings library (machine/user registry settings),
// written from this program's calls. The values are kept in the registry through
// Microsoft.Win32.Registry (HKCU\Software\Zentevik\SpeechExec; Mono keeps the registry in files
// under ~/.mono/registry). A missing value falls back to a default under the user's home
// (<home>/SpeechExec/...).
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
    /// <summary>
    /// Installation path, UI language, settings paths and the auto-start command line.
    /// </summary>
    public class CommonRegistrySettings
    {
        /// <summary>Registry key (under HKEY_CURRENT_USER) of the program's values.</summary>
        public const string REGISTRY_KEY = @"Software\Zentevik\SpeechExec";
        /// <summary>Registry key of the programs started at log-on.</summary>
        public const string RUN_KEY = @"Software\Microsoft\Windows\CurrentVersion\Run";
        /// <summary>Name of the program's entry under the Run key.</summary>
        public const string RUN_VALUE_NAME = "SpeechExec";

        private static CommonRegistrySettings m_instance;

        private CommonRegistrySettings(WorklistAppType appType, enWorklistUserRoleEnum role)
        {
        }

        /// <summary>Reads the settings for the given program flavour and role.</summary>
        public static void initialize(bool bOnlyReadAppTypeAndRole, WorklistAppType appType, enWorklistUserRoleEnum role, bool bFireSettingsChangedEventOnLoad, bool bReserved)
        {
            m_instance = new CommonRegistrySettings(appType, role);
        }

        /// <summary>The settings (created with defaults for Dictate/Author if initialize was not called).</summary>
        public static CommonRegistrySettings CommonInstance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new CommonRegistrySettings(WorklistAppType.Dictate, enWorklistUserRoleEnum.Author);
                }
                return m_instance;
            }
        }

        /// <summary>Root of all the program's data folders (registry "DataRoot", default &lt;home&gt;/speechexec: the program lower-cases the paths it compares, so the folders it creates are named in lower case).</summary>
        public static string DataRootPath
        {
            get
            {
                string s = readValue("DataRoot", "");
                if (s == "")
                {
                    s = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "speechexec");
                }
                return s;
            }
        }

        /// <summary>Installation folder with trailing separator (registry "InstallationPath", default the folder of the program's files).</summary>
        public string InstallationPath
        {
            get { return Utility.DirectoryHelper.addMissingBackslash(readValue("InstallationPath", AppDomain.CurrentDomain.BaseDirectory)); }
        }

        /// <summary>UI language, e.g. "en" (registry "UILanguage", default "en").</summary>
        public string UILanguage
        {
            get { return readValue("UILanguage", "en"); }
        }

        /// <summary>Folder the user settings are kept in besides the local copy (registry "UserSettingsPath", default &lt;data root&gt;/RoamingSettings).</summary>
        public string UserSettingsPath
        {
            get { return readValue("UserSettingsPath", Path.Combine(DataRootPath, "roamingsettings")); }
        }

        /// <summary>The system default settings file (registry "SystemDefaultSettingsFile", default &lt;data root&gt;/System/SystemDefaultSettings.xml).</summary>
        public string SystemDefaultSettingsFile
        {
            get { return readValue("SystemDefaultSettingsFile", Path.Combine(Path.Combine(DataRootPath, "system"), "SystemDefaultSettings.xml")); }
            set { writeValue("SystemDefaultSettingsFile", value ?? ""); }
        }

        /// <summary>The dictation property configuration file set by the administrator (registry "PropertyConfigurationFile"; "" when none).</summary>
        public string PropertyConfigurationFileFromRegistry
        {
            get { return readValue("PropertyConfigurationFile", ""); }
        }

        /// <summary>The supported audio formats table (registry "SupportedAudioFormatsFile", default &lt;data root&gt;/System/SupportedAudioFormats.txt).</summary>
        public string SupportedAudioFormatsFile
        {
            get { return readValue("SupportedAudioFormatsFile", Path.Combine(Path.Combine(DataRootPath, "system"), "SupportedAudioFormats.txt")); }
        }

        /// <summary>Folder or URL the software updater looks for updates in (registry "UpdateServer", default &lt;data root&gt;/Updates).</summary>
        public string UpdateServer
        {
            get { return readValue("UpdateServer", Path.Combine(DataRootPath, "updates")); }
        }

        /// <summary>Full path of the running program.</summary>
        public string AppExeFullPath
        {
            get
            {
                Assembly asm = Assembly.GetEntryAssembly();
                return asm != null ? asm.Location : System.Windows.Forms.Application.ExecutablePath;
            }
        }

        /// <summary>File name of the running program.</summary>
        public string AppExeName
        {
            get { return Path.GetFileName(AppExeFullPath); }
        }

        /// <summary>The program's command line under the Run key ("" when none).</summary>
        public string AutoRunCommandLine
        {
            get
            {
                try
                {
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RUN_KEY))
                    {
                        object o = key == null ? null : key.GetValue(RUN_VALUE_NAME);
                        return o == null ? "" : o.ToString();
                    }
                }
                catch (Exception ex)
                {
                    log("Reading the auto-start entry failed: " + ex.Message);
                    return "";
                }
            }
        }

        /// <summary>Writes the program's command line under the Run key.</summary>
        public void installAutoRunCommandLine(string sCommandLine)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RUN_KEY))
                {
                    key.SetValue(RUN_VALUE_NAME, sCommandLine ?? "");
                }
            }
            catch (Exception ex)
            {
                log("Writing the auto-start entry failed: " + ex.Message);
            }
        }

        /// <summary>Removes the program's entry under the Run key.</summary>
        public void deleteAutoRunCommandLine()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RUN_KEY, true))
                {
                    if (key != null && key.GetValue(RUN_VALUE_NAME) != null)
                    {
                        key.DeleteValue(RUN_VALUE_NAME, false);
                    }
                }
            }
            catch (Exception ex)
            {
                log("Removing the auto-start entry failed: " + ex.Message);
            }
        }

        private static string readValue(string sName, string sDefault)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY))
                {
                    object o = key == null ? null : key.GetValue(sName);
                    string s = o == null ? "" : o.ToString();
                    return s == "" ? sDefault : Environment.ExpandEnvironmentVariables(s);
                }
            }
            catch (Exception ex)
            {
                log("Reading registry value " + sName + " failed: " + ex.Message);
                return sDefault;
            }
        }

        private static void writeValue(string sName, string sValue)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REGISTRY_KEY))
                {
                    key.SetValue(sName, sValue);
                }
            }
            catch (Exception ex)
            {
                log("Writing registry value " + sName + " failed: " + ex.Message);
            }
        }

        private static void log(string sMessage)
        {
            Internal.Logging.Logger.GetLogger("CommonRegistrySettings").Warn(sMessage);
        }
    }

    /// <summary>The program flavour and role the common libraries work for.</summary>
    public sealed class AppType
    {
        private static readonly AppType m_instance = new AppType();

        private AppType()
        {
            WorklistAppType = WorklistAppType.Dictate;
            IsAuthor = true;
        }

        /// <summary>The single instance.</summary>
        public static AppType I
        {
            get { return m_instance; }
        }

        /// <summary>The program flavour.</summary>
        public WorklistAppType WorklistAppType { get; private set; }

        /// <summary>Whether the user is an author.</summary>
        public bool IsAuthor { get; private set; }

        /// <summary>Whether a transcriptionist works with the Dictate flavour.</summary>
        public bool TranscribeWithDictate { get; private set; }

        /// <summary>Whether the program runs in administration mode.</summary>
        public bool IsAdmin { get; private set; }

        /// <summary>Sets flavour and role.</summary>
        public void SetAppTypeAndRoleForCommon(WorklistAppType appType, bool bIsAuthor, bool bTranscribeWithDictate, bool bIsAdmin)
        {
            WorklistAppType = appType;
            IsAuthor = bIsAuthor;
            TranscribeWithDictate = bTranscribeWithDictate;
            IsAdmin = bIsAdmin;
        }
    }
}
