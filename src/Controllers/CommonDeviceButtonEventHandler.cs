#region System


#endregion
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    ///   used by audio device test forms
    /// </summary>
    internal delegate void CommonDeviceButtonEventHandler(enAudioControlDeviceEvent deviceEvent);
}
