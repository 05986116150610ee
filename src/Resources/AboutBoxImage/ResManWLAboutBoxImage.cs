/*
 * Loads the About box image from the embedded aboutboximage resources through one
 * ResourceManagerBase created in the static constructor.
 */
using System.Drawing;

using Zentevik.GALNENIA.SpeechExec.Common.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources.AboutBoxImage
{
  internal sealed class ResManWLAboutBoxImage  // uses: aboutboximage.resx
  {
    static private readonly ResourceManagerBase m_resman;

    static ResManWLAboutBoxImage()
    {
      m_resman = new ResourceManagerBase();
      m_resman.initializeResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.Resources.AboutBoxImage.aboutboximage", typeof(ResManWLAboutBoxImage));
    }

    internal static System.Drawing.Image AboutBoxImage
    {
      // Looked up by key on every get.
      get { return m_resman.GetImage("ABOUT_BOX_IMAGE"); }
    }
  }
}
