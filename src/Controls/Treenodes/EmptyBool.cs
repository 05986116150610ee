#region System

using System;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    /// <summary>
    ///   Delegate that returns empty bool
    /// </summary>
    internal delegate Boolean DelEmptyBool();
}
