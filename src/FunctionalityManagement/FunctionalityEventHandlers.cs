#region


#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    ///   This event gets fired when a functionality is added from the FunctionalityManager
    /// </summary>
    internal delegate void DelFunctionalityAdded(FunctionalityID funcID);

    /// <summary>
    ///   This event gets fired when a Functionalitie's enabled flag was changed in the FunctionalityManager
    /// </summary>
    internal delegate void DelFunctionalityEnabledChanged(FunctionalityID funcID, bool bNewEnabledState);

    /// <summary>
    ///   This event gets fired when a Functionalitie's was finished executing in the QueueExecutingHandler.m_runningThread_runIt()
    /// </summary>
    internal delegate void DelFunctionalityExecutingFinished(FunctionalityID funcID);

    /// <summary>
    ///   This event gets fired when a Functionality is removed from the FunctionalityManager
    /// </summary>
    internal delegate void DelFunctionalityRemoved(FunctionalityID funcID);
}
