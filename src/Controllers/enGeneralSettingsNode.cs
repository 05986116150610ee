/*
 * Names three general settings nodes, valued 0, 1 and 2 in declaration order.
 */
#region System


#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal enum enGeneralSettingsNode
    {
        Default, 
        Folders, 
        DPM, 
    }
}
