namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// The base class for ids belonging hotkeyable audio features
    /// </summary>
    internal class AudioFeatureHotkeyableFunctionalityID : FunctionalityID
    {
        /// <summary>
        /// The constructor for the base class combined with its arguments
        /// </summary>
        /// <param name="idBase">the base of the string to be constructed</param>
        /// <param name="type">the type of this audio functionality</param>
        /// <param name="iChangeBy">the number of seconds or percent to change the functionality if changed by the
        /// hotkey's sign</param>
        internal AudioFeatureHotkeyableFunctionalityID(string idBase, enFunctionalityType type, int iChangeBy)
            : base(idBase)
        {
            // The type is set before ChangeBy because ChangeBy is virtual. An override in a
            // subclass runs here, before that subclass's own constructor body.
            setType(type);
            // The constructor argument always overwrites the field initializer of 5, so 5 applies
            // only if a subclass bypasses this constructor.
            ChangeBy = iChangeBy;
        }

        /// <summary>
        /// This property is for access to the change by property. It is seen as virtual by Others.
        /// </summary>
        internal virtual int ChangeBy
        {
            get
            {
                return m_iChangeBy;
            }
            set
            {
                m_iChangeBy = value;
            }
        }

        /// <summary>the changeby property member for the hotkey. e.g. 5.</summary>
        protected int m_iChangeBy = 5;
    }
}
