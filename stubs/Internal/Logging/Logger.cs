// Stand-in for the maker's Internal.Logging library, written from this program's calls:
// a module logger per name that appends real log lines to a file in the user's
// application-data folder (<AppData>/SpeechExec/Logs/<name>.log).
using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Internal.Logging
{
    /// <summary>
    /// A module logger: level checks and one method per level.
    /// </summary>
    public interface ILog
    {
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsWarnEnabled { get; }
        bool IsErrorEnabled { get; }
        void Debug(string message);
        void Info(string message);
        void Warn(string message);
        void Error(string message);
    }

    /// <summary>
    /// Hands out the module loggers and takes the global error entries.
    /// </summary>
    public static class Logger
    {
        private static readonly object m_lock = new object();
        private static readonly System.Collections.Generic.Dictionary<string, ILog> m_loggers =
            new System.Collections.Generic.Dictionary<string, ILog>();

        /// <summary>Folder the log files are written to.</summary>
        public static string LogFolder
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SpeechExec"), "Logs");
            }
        }

        /// <summary>Returns the logger of the named module.</summary>
        public static ILog GetLogger(string name)
        {
            lock (m_lock)
            {
                ILog log;
                if (!m_loggers.TryGetValue(name, out log))
                {
                    log = new FileLog(name);
                    m_loggers[name] = log;
                }
                return log;
            }
        }

        /// <summary>Global error entry, used when a module logger is missing.</summary>
        public static void LogError(string message)
        {
            GetLogger("Global").Error(message);
        }

        /// <summary>Global error entry for an exception.</summary>
        public static void LogError(Exception ex)
        {
            GetLogger("Global").Error(ex == null ? "(null)" : ex.ToString());
        }

        internal static void write(string name, string level, string message)
        {
            lock (m_lock)
            {
                try
                {
                    Directory.CreateDirectory(LogFolder);
                    File.AppendAllText(Path.Combine(LogFolder, name + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + System.Threading.Thread.CurrentThread.ManagedThreadId + "] " + level + " " + message + Environment.NewLine);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        /// <summary>
        /// Logger writing to one file. Debug lines (every method entry) are written only when
        /// the environment variable SPEECHEXEC_LOG_DEBUG is set.
        /// </summary>
        private class FileLog : ILog
        {
            private readonly string m_name;
            private readonly bool m_debug;

            internal FileLog(string name)
            {
                m_name = name;
                m_debug = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SPEECHEXEC_LOG_DEBUG"));
            }

            public bool IsDebugEnabled { get { return m_debug; } }
            public bool IsInfoEnabled { get { return true; } }
            public bool IsWarnEnabled { get { return true; } }
            public bool IsErrorEnabled { get { return true; } }
            public void Debug(string message) { write(m_name, "DEBUG", message); }
            public void Info(string message) { write(m_name, "INFO", message); }
            public void Warn(string message) { write(m_name, "WARN", message); }
            public void Error(string message) { write(m_name, "ERROR", message); }
        }
    }
}
