/*
 * Holds the file list and progress callback passed to a background operation.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    abstract class ProgressOpThreadParamBase
    {
        internal bool RunInNewThread = true;
        internal string[] FileSpecs = null;
        internal IProgressCallback ProgressCallback = null;
    }
}
