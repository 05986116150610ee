using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources
{
	/// <summary>
	/// This class is used to save the resource id(s).
	/// </summary>
	internal class WLResId : ResId
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WLResId"/> class.
		/// </summary>
		/// <param name="sID">The s ID.</param>
		internal WLResId( string sID ) : base(sID) {}
	}
}
