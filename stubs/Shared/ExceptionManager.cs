// Stand-in for the maker's Shared.ExceptionManagement library, written from this program's calls:
// exceptions are formatted to text and published to the "Exceptions" log.
using System;
using System.Text;

namespace Zentevik.GALNENIA.SpeechExec.Shared.ExceptionManagement
{
    /// <summary>
    /// Central exception publishing.
    /// </summary>
    public static class ExceptionManager
    {
        /// <summary>The exception with its inner exceptions and stack traces as text.</summary>
        public static string ExceptionString(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine("--- inner exception ---");
                }
                sb.AppendLine(e.GetType().FullName + ": " + e.Message);
                if (e.StackTrace != null)
                {
                    sb.AppendLine(e.StackTrace);
                }
            }
            return sb.ToString();
        }

        /// <summary>Writes the exception to the exception log.</summary>
        public static void Publish(Exception ex)
        {
            Internal.Logging.Logger.GetLogger("Exceptions").Error(ExceptionString(ex));
        }
    }
}
