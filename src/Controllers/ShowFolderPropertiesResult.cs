/*
 * Carries the outcome of showing folder properties: a Cancel flag that defaults to false, the IDs
 * of the changed properties, and the property collection.
 */
using System.Collections.Specialized;
using Zentevik.GALNENIA.SpeechExec.Common;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// Summary description for ShowFolderPropertiesResult.
	/// </summary>
	internal class ShowFolderPropertiesResult
	{
        internal bool Cancel = false;
        internal StringCollection ChangedPropertyIDs;
        internal Zentevik.GALNENIA.SpeechExec.Common.Property.PropertyColl Properties;

        internal ShowFolderPropertiesResult()
        {
            Trace.LogEnter("ShowFolderPropertiesResult", "ShowFolderPropertiesResult");
        }
	}
}
