using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// One row of the folder property dialog (FrmPropertyList). Its key is the resource ID of its
	/// caption (ResIdsUICommon.DBCOL_NAME_FLDR_*), which is how the folder code finds the row
	/// again; caption and description are the localized texts of the given IDs.
	/// </summary>
	internal class FolderNodeProperty : Property
	{
		internal FolderNodeProperty(ResId nameId)
			: base(nameId.ResourceID, ResManUICommon.GetString(nameId), "")
		{
		}

		internal FolderNodeProperty(ResId nameId, ResId descriptionId)
			: base(nameId.ResourceID, ResManUICommon.GetString(nameId), ResManUICommon.GetString(descriptionId))
		{
		}
	}
}
