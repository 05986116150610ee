/*
 * Holds short string IDs for the folder tree, grid lines, toolbar and status bar UI items. The
 * class is hidden from COM and has a private constructor, so it is never instantiated.
 */
#region using

using System.Runtime.InteropServices;

#endregion using
				
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Constants
{
	/// <summary>
	/// Constants for IDs of UI Items
	/// </summary>
	[ComVisible(false)]
	internal sealed class UIItemIDConsts
	{
		#region constructor(s)
		private UIItemIDConsts()
		{
			// hide default constructor
		}
		#endregion constructor(s)

		#region internal constants
		internal const string FolderTreeID = "FT";
		internal const string GridLinesID = "GLS";
		internal const string ToolbarID = "TB";
		internal const string StatusBarID = "SB";
		#endregion internal constants

	}
}
