// Stand-in for the UICommon resource library (UICommon.Resources), written from this program's
// calls: the resource IDs of UICommon and their (English) texts.
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Resources
{
	/// <summary>Resource IDs of the UICommon strings. The DBCOL_NAME_FLDR_* IDs double as the
	/// unique IDs of the folder properties.</summary>
	public static class ResIdsUICommon
	{
		public static readonly ResId DBCOL_NAME_FLDR_DISPLAY_NAME = new ResId("DBCOL_NAME_FLDR_DISPLAY_NAME");
		public static readonly ResId DBCOL_NAME_FLDR_PATH = new ResId("DBCOL_NAME_FLDR_PATH");
		public static readonly ResId DBCOL_NAME_FLDR_TYPE = new ResId("DBCOL_NAME_FLDR_TYPE");
		public static readonly ResId DBCOL_NAME_FLDR_VISIBLE = new ResId("DBCOL_NAME_FLDR_VISIBLE");
		public static readonly ResId DBCOL_NAME_FLDR_ALLOW_SUBDIRS_IN_TREE = new ResId("DBCOL_NAME_FLDR_ALLOW_SUBDIRS_IN_TREE");
		public static readonly ResId DBCOL_NAME_FLDR_ALLOW_SUBFILES_IN_LIST = new ResId("DBCOL_NAME_FLDR_ALLOW_SUBFILES_IN_LIST");
		public static readonly ResId DBCOL_DESC_FLDR_ALLOW_SUBDIRS_IN_TREE = new ResId("DBCOL_DESC_FLDR_ALLOW_SUBDIRS_IN_TREE");
		public static readonly ResId DBCOL_DESC_FLDR_ALLOW_SUBFILES_IN_LIST = new ResId("DBCOL_DESC_FLDR_ALLOW_SUBFILES_IN_LIST");
		public static readonly ResId NEW_FOLDER_DISPLAY_NAME = new ResId("NEW_FOLDER_DISPLAY_NAME");
		public static readonly ResId ERROR_GENERIC_TITLE = new ResId("ERROR_GENERIC_TITLE");
		public static readonly ResId ERROR_FILE_ALREADY_EXISTS = new ResId("ERROR_FILE_ALREADY_EXISTS");
		public static readonly ResId ERROR_DIR_OR_FILE_PROPERTY_IS_INVALID = new ResId("ERROR_DIR_OR_FILE_PROPERTY_IS_INVALID");
		public static readonly ResId ERROR_PIN_CODE_CANNOT_BE_CHANGED_WRONG_PUK_NO_MORE_ATTEMPT = new ResId("ERROR_PIN_CODE_CANNOT_BE_CHANGED_WRONG_PUK_NO_MORE_ATTEMPT");
		public static readonly ResId MESSAGE_ENCR_CHANGES_WILL_BE_LOST = new ResId("MESSAGE_ENCR_CHANGES_WILL_BE_LOST");
		public static readonly ResId ERROR_REQUIRED_PROPERTIES_MISSING = new ResId("ERROR_REQUIRED_PROPERTIES_MISSING");

		/// <summary>Caption used as is (not looked up).</summary>
		public const string RESSTR_ERROR_GENERIC_TITLE = "Error";
	}

	/// <summary>Looks up the UICommon strings.</summary>
	public static class ResManUICommon
	{
		private static readonly Dictionary<string, string> m_texts = new Dictionary<string, string>
		{
			{ "DBCOL_NAME_FLDR_DISPLAY_NAME", "Name" },
			{ "DBCOL_NAME_FLDR_PATH", "Path" },
			{ "DBCOL_NAME_FLDR_TYPE", "Type" },
			{ "DBCOL_NAME_FLDR_VISIBLE", "Visible" },
			{ "DBCOL_NAME_FLDR_ALLOW_SUBDIRS_IN_TREE", "Show subfolders in tree" },
			{ "DBCOL_NAME_FLDR_ALLOW_SUBFILES_IN_LIST", "Show subfolder contents in list" },
			{ "DBCOL_DESC_FLDR_ALLOW_SUBDIRS_IN_TREE", "Shows the subfolders of this folder in the folder tree." },
			{ "DBCOL_DESC_FLDR_ALLOW_SUBFILES_IN_LIST", "Lists the dictations of the subfolders together with this folder's." },
			{ "NEW_FOLDER_DISPLAY_NAME", "new folder" },   // lower case: the program compares lower-cased paths
			{ "ERROR_GENERIC_TITLE", "Error" },
			{ "ERROR_FILE_ALREADY_EXISTS", "The file already exists." },
			{ "ERROR_DIR_OR_FILE_PROPERTY_IS_INVALID", "A folder or file entered is not valid or cannot be created." },
			{ "ERROR_PIN_CODE_CANNOT_BE_CHANGED_WRONG_PUK_NO_MORE_ATTEMPT", "The PIN code cannot be changed: the PUK code was entered wrongly {0} times." },
			{ "MESSAGE_ENCR_CHANGES_WILL_BE_LOST", "The encryption changes will be lost. Continue?" },
			{ "ERROR_REQUIRED_PROPERTIES_MISSING", "Please fill in all required fields." },
		};

		/// <summary>Text of a UICommon resource ID; the ID itself when there is no text.</summary>
		public static string GetString(ResId id)
		{
			if (id == null)
				return "";
			return GetString(id.ResourceID);
		}

		/// <summary>Text of a UICommon resource key; the key itself when there is no text.</summary>
		public static string GetString(string sKey)
		{
			string sText;
			if (sKey != null && m_texts.TryGetValue(sKey, out sText))
				return sText;
			return sKey == null ? "" : sKey;
		}
	}
}

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Enums
{
	/// <summary>Mail transport of a MAPI-like mail profile.</summary>
	public enum EMailProtocolTypeEnum
	{
		MAPI,
		SMAPI
	}
}
