/*
 * Delegate type for callbacks that take one FrmBase form and return nothing.
 */
#region System

using System.Windows.Forms;

#endregion

#region GALNENIA.SpeechExec

using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    internal delegate void DelForm(FrmBase frm);
}
