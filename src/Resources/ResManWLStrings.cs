/*
 * Gives access to the Worklist strings in the WLStrings resources through one ResourceManagerBase
 * created in the static constructor. The manager is exposed directly, and each GetString overload
 * forwards to it.
 */
using System.Resources;

using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources
{
  internal sealed class ResManWLStrings  // uses: WLStrings.resx
  {
    static private readonly ResourceManagerBase m_resman;

    static ResManWLStrings()
    {
      m_resman = new ResourceManagerBase();
      m_resman.initializeResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.Resources.Strings.WLStrings", typeof(ResManWLStrings));
    }
    
    internal static ResourceManagerBase ResMan
    {
      get { return m_resman; }
    }

    internal static string GetString(string resID)
    {
      return m_resman.GetString(resID);
    }

    /// <summary>
    /// The flag is passed unchanged to ResourceManagerBase.GetString.
    /// </summary>
    internal static string GetString(string resID, bool bLogMissingEntry)
    {
      return m_resman.GetString(resID, bLogMissingEntry);
    }
    
    internal static string GetString(ResId resID)
    {
      return m_resman.GetString(resID);
    }
  }
}
