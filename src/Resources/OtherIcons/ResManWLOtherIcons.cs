/*
 * Returns miscellaneous images from the embedded othericons resources through one shared
 * ResourceManagerBase created in the static constructor.
 */
using System.Drawing;

using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources.OtherIcons
{
  internal sealed class ResManWLOtherIcons  // uses: othericons.resx
  {
    static private readonly ResourceManagerBase m_resman;

    static ResManWLOtherIcons()
    {
      m_resman = new ResourceManagerBase();
      m_resman.initializeResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.Resources.OtherIcons.othericons", typeof(ResManWLOtherIcons));
    }

    /// <summary>
    /// The enum member's name is the resource key, so renaming an OtherIconsEnum member changes
    /// which image is looked up.
    /// </summary>
    internal static System.Drawing.Image GetImage(OtherIconsEnum otherIconID)
    {
      Trace.LogEnter("ResManWLOtherIcons", "GetImage");
      return m_resman.GetImage(otherIconID.ToString());
    }
  }
}
