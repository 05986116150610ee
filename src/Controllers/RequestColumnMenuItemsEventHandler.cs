#region System


#endregion
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    ///   Category will attempt to retrieve an array of menu items for its column header, once initialized and after assigning to the appropiate column(s) for the details view.
    /// </summary>
    /// <param name = "e">event argument</param>
    internal delegate void DelRequestColumnMenuItems(RequestColumnMenuItemsEventArgs e);
}
