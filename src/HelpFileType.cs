/*
 * Four help file kinds, valued 0 to 3 in declaration order.
 */
#region System


#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    internal enum HelpFileType
    {
        WorklistDictate, 
        WorklistTranscribe, 
        UserConfiguration, 
        SystemConfiguration
    }
}
