/*
 * Delegate whose handler may fill or replace a menu item array passed by reference.
 */
#region System

using System.Windows.Forms;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    internal delegate void TrayIconRequestMenuItems(ref MenuItem[] items);
}
