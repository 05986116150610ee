/*
 * Supplies the application icon from the embedded appicons resources through one
 * ResourceManagerBase created in the static constructor.
 */
using System.Drawing;

using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources.AppIcons
{
  internal sealed class ResManWLAppIcons  // uses: appicons.resx
  {
    static private readonly ResourceManagerBase m_resman;

    static ResManWLAppIcons()
    {
      m_resman = new ResourceManagerBase();
      m_resman.initializeResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.Resources.AppIcons.appicons", typeof(ResManWLAppIcons));
    }
    
    internal static Icon AppIcon
    {
      // Fetched by key on every get.
      get { return m_resman.GetIcon("APP_ICON"); }
    }
  }
}
