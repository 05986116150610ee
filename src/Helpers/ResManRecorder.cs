/*
 * Static access to the recorder error strings. The static constructor loads a single
 * ResourceManagerBase once, using the ErrorStrings resource base name and the SpeechExecDictation
 * type. Both GetString overloads, one taking a string key and one taking a ResId, forward to that
 * shared manager.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	using System.Resources;

	using Zentevik.GALNENIA.SpeechExec.Common;
	using Zentevik.GALNENIA.SpeechExec.Common.Constants;
	using Zentevik.GALNENIA.SpeechExec.Common.IDs;
	using Zentevik.GALNENIA.SpeechExec.Common.Resources;
	using Zentevik.GALNENIA.SpeechExec.Common.Settings;
	using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
	using Zentevik.GALNENIA.SpeechExec.Dictation;

	/// <summary>
	/// resource manager of the recorder error strings
	/// </summary>
	internal sealed class ResManRecorder
	{
		private static readonly ResourceManagerBase m_resman;

		static ResManRecorder()
		{
            m_resman = new ResourceManagerBase();
            m_resman.initializeResourceManager("Zentevik.GALNENIA.SpeechExec.Dictation.Resources.Strings.ErrorStrings", typeof(SpeechExecDictation));
		}

		internal static string GetString(string resID)
		{
			return m_resman.GetString(resID);
		}

		internal static string GetString(ResId resID)
		{
			return m_resman.GetString(resID);
		}
	}
}
