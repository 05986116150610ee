#region System


#endregion
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    ///   Category will attempt to build an array of menu items for its sort by menu items, once initialized, by invoking this event.
    /// </summary>
    /// <param name = "e">event argument</param>
    internal delegate void DelRequestSortMenuItems(RequestSortMenuItemsEventArgs e);
}
