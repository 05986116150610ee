// Stand-in for the SpeechMagic recognition engine plug-in, written from this program's calls (see
// RecognizerEngineBase: installed per setting "SR.SpeechMagic.Installed", files recorded in its log).
namespace Zentevik.GALNENIA.SpeechExec.SR.SMPlugIn
{
	/// <summary>
	/// SpeechMagic engine.
	/// </summary>
	public class SMRecognizer : RecognizerEngineBase
	{
		private const string	ENGINE_NAME	=	"SpeechMagic";

		/// <summary>Creates the engine for the program's main window.</summary>
		public SMRecognizer(int iWindowHandle) : base(ENGINE_NAME, iWindowHandle)
		{
		}

		/// <summary>Is the engine installed?</summary>
		public static bool IsAvailable()
		{
			return isInstalled(ENGINE_NAME);
		}
	}
}
