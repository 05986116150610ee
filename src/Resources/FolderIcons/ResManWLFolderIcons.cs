/*
 * Returns folder images from the embedded foldericons resources through one shared
 * ResourceManagerBase created in the static constructor.
 */
using System.Drawing;

using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources.FolderIcons
{
  internal sealed class ResManWLFolderIcons  // uses: foldericons.resx
  {
    static private readonly ResourceManagerBase m_resman;

    static ResManWLFolderIcons()
    {
      m_resman = new ResourceManagerBase();
      m_resman.initializeResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.Resources.FolderIcons.foldericons", typeof(ResManWLFolderIcons));
    }

    /// <summary>
    /// The enum member's name is the resource key, so renaming a FolderIconsEnum member changes
    /// which image is looked up.
    /// </summary>
    internal static System.Drawing.Image GetImage(FolderIconsEnum folderIconID)
    {
      Trace.LogEnter("ResManWLFolderIcons", "GetImage");
      return m_resman.GetImage(folderIconID.ToString());
    }
  }
}
