#region System


#endregion
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    ///   Group submits a state button checked state change event when an inner category is checked. This event allows subscribing controls to query Group for the checked state of state buttons, such as List or Detail View.
    /// </summary>
    /// <param name = "e">event argument</param>
    internal delegate void DelRequestStateButtonCheckedState(RequestStateButtonCheckedStateEventArgs e);
}
