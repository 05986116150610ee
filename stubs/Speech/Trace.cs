// Stand-in for the maker's Zentevik.Speech logging facade, written from this program's calls:
// error lines go to the global log of Internal.Logging.
namespace Zentevik.Speech
{
    /// <summary>Error logging of the speech libraries.</summary>
    public static class Trace
    {
        /// <summary>Writes an error line.</summary>
        public static void LogError(string sMessage)
        {
            Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(sMessage);
        }
    }
}
