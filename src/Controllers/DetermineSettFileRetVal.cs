namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// Result of DictContWrapper.determineDictPropConfFile(): the dictation property
	/// configuration file to load, and whether the worklist may write to it.
	/// </summary>
	internal class DetermineSettFileRetVal
	{
		/// <summary>
		/// True only for the install-folder fallback; false by default.
		/// </summary>
		internal bool Saveable = false;

		/// <summary>
		/// Full path of the configuration file.
		/// </summary>
		internal string SysSettFile = "";
	}
}
