// Stand-in for the Dragon recognition engine plug-in, written from this program's calls (see
// RecognizerEngineBase: installed per setting "SR.Dragon.Installed", files recorded in its log).
namespace Zentevik.GALNENIA.SpeechExec.SR.DragonPlugIn
{
	/// <summary>
	/// Dragon engine.
	/// </summary>
	public class DragonRecognizer : RecognizerEngineBase
	{
		private const string	ENGINE_NAME	=	"Dragon";

		/// <summary>Creates the engine for the program's main window.</summary>
		public DragonRecognizer(int iWindowHandle) : base(ENGINE_NAME, iWindowHandle)
		{
		}

		/// <summary>Is the engine installed?</summary>
		public static bool IsAvailable()
		{
			return isInstalled(ENGINE_NAME);
		}
	}
}
