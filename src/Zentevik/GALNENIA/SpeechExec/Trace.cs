/*
 * Routes this assembly's diagnostic messages to a logger named after the assembly, checking that
 * the logger exists and its level is enabled before each write. Info, warning and debug messages
 * are dropped when their level is off, whereas errors fall back to the global Logger so they are
 * still recorded. LogEnter and LogReturn build "Class.Method(args)" strings at debug level, and
 * PublishException hands exceptions to the shared exception manager.
 */
using System;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using System.Diagnostics;

namespace Zentevik.GALNENIA.SpeechExec
{
    /// <summary>
    /// The part is used to log enter,info,error
    /// </summary>
    internal class Trace
    {
        /// <summary>
        /// Resolved once from the assembly name; the methods that write through it test it for null
        /// first.
        /// </summary>
        private static Zentevik.GALNENIA.SpeechExec.Internal.Logging.ILog ModuleLogger = Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.GetLogger(typeof(Trace).Assembly.GetName().Name);

        [System.Diagnostics.DebuggerStepThrough]
        internal static void Log(string message)
        {
            if ((ModuleLogger != null) && (ModuleLogger.IsInfoEnabled))
            {
                ModuleLogger.Info(message);
            }
        }

        /// <summary>
        /// Lets callers skip building costly info messages; true only when the logger exists and
        /// info level is on.
        /// </summary>
        internal static bool IsLogEnabled()
        {
            if ((ModuleLogger == null || !ModuleLogger.IsInfoEnabled))
            {
                return false;
            }
            return true;
        }

        [System.Diagnostics.DebuggerStepThrough]
        internal static void LogWarning(string message)
        {
            if ((ModuleLogger != null) && (ModuleLogger.IsWarnEnabled))
            {
                ModuleLogger.Warn(message);
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        internal static void LogError(string message)
        {
            if ((ModuleLogger != null) && (ModuleLogger.IsErrorEnabled))
            {
                ModuleLogger.Error(message);
            }
            else
            {
                // Keeps errors recorded when the module logger is missing or has error level
                // turned off.
                Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(message);
            }
        }

        internal static bool IsLogErrorEnabled()
        {
            if ((ModuleLogger == null || !ModuleLogger.IsErrorEnabled ))
            {
                return false;
            }
            return true;
        }

        internal static void LogError(Exception ex)
        {
            if ((ModuleLogger != null) && (ModuleLogger.IsErrorEnabled))
            {
                ModuleLogger.Error(GALNENIA.SpeechExec.Shared.ExceptionManagement.ExceptionManager.ExceptionString(ex));
            }
            else
            {
                // The fallback receives the exception object itself rather than the formatted
                // string.
                Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(ex);
            }
        }

        internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params object[] args)
        {
            // Formatting happens only inside this check, so disabled debug logging costs no string
            // work; a format that references more arguments than given, such as "{0}, {1}" with
            // one argument, throws FormatException.
            if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
            {
                ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        internal static void LogEnter(string ClassName, string functionName)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
            {
                ModuleLogger.Debug(ClassName + "." + functionName + "()");
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        internal static void LogReturn(string ClassName, string functionName, string argumentFormat, params object[] args)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
            {
                // Output has the same shape as LogEnter, so the message alone does not show
                // whether it marks entry or return.
                ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
            }
        }

        /// <summary>
        /// Call ExceptionHandlingManager to handle the exception
        /// </summary>
        /// <param name="exception"></param>
        internal static void PublishException(Exception exception)
        {
            Zentevik.GALNENIA.SpeechExec.Shared.ExceptionManagement.ExceptionManager.Publish(exception);
        }
    }
}
