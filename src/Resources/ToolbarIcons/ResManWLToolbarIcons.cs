/*
 * Returns toolbar images from the embedded toolbaricons resources through one ResourceManagerBase
 * created in the static constructor. Images are looked up either by enum member name or by a
 * string ID with a size suffix.
 */
using System;
using System.Drawing;

using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ToolbarIcons
{
  internal sealed class ResManWLToolbarIcons  // uses: toolbaricons.resx
  {
    static private readonly ResourceManagerBase m_resman;

    static ResManWLToolbarIcons()
    {
      m_resman = new ResourceManagerBase();
      m_resman.initializeResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.Resources.ToolbarIcons.toolbaricons", typeof(ResManWLToolbarIcons));
    }
    
    /// <summary>
    /// The enum member name is used as the key as it is, with no lowercasing or size suffix, unlike
    /// the string overloads.
    /// </summary>
    internal static System.Drawing.Image GetSmallImage(ToolbarIconsEnum toolbarIconID)
    {
      Trace.LogEnter("ResManWLToolbarIcons", "GetImage");

      return GetImage(toolbarIconID.ToString());
    }

    private static Image GetImage(string resID)
    {
      return m_resman.GetImage(resID);
    }

    /// <summary>
    /// The key is the ID lowercased with the invariant culture plus "_s", e.g. "Play" becomes
    /// "play_s".
    /// </summary>
    internal static System.Drawing.Image GetSmallImage(string resID)
    {
      return m_resman.GetImage(resID.ToLower(System.Globalization.CultureInfo.InvariantCulture) + "_s");
    }

    /// <summary>
    /// The same lowercasing with "_l" appended, e.g. "Play" becomes "play_l".
    /// </summary>
    internal static System.Drawing.Image GetLargeImage(string resID)
    {
      return m_resman.GetImage(resID.ToLower(System.Globalization.CultureInfo.InvariantCulture) + "_l");
    }
  }
}
