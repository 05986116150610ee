#region System


#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    ///   This delegate can be used by any form in the class library. 
    ///   The method that this delegate refers to shoul only be run for forms that inherit from FrmBase.
    /// </summary>
    internal delegate void DelEmpty();
}
