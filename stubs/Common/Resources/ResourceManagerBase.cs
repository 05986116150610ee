// Stand-in for the maker's Common.Resources library, written from this program's calls: string,
// image and icon lookup in the embedded .resx resources of the calling assembly, the UI culture,
// and the common string tables (CommonStrings.resx beside this file).
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Common.Resources
{
    /// <summary>
    /// Looks strings and images up in one embedded resource set. A missing entry is logged and
    /// comes back as its key (strings) or as a blank placeholder (images, icons).
    /// </summary>
    public class ResourceManagerBase
    {
        private ResourceManager m_resMan;
        private string m_sBaseName = "";

        /// <summary>Opens the resource set of the given base name in the assembly of the given type.</summary>
        public void initializeResourceManager(string sBaseName, Type typeOfAssembly)
        {
            m_sBaseName = sBaseName ?? "";
            Assembly asm = typeOfAssembly != null ? typeOfAssembly.Assembly : Assembly.GetCallingAssembly();
            m_resMan = new ResourceManager(m_sBaseName, asm);
        }

        public string GetString(ResId resId)
        {
            return GetString(resId == null ? "" : resId.ResourceID, true);
        }

        public string GetString(string sKey)
        {
            return GetString(sKey, true);
        }

        /// <summary>The string of the key in the current UI culture; the key itself when missing.</summary>
        public string GetString(string sKey, bool bLogMissingEntry)
        {
            if (string.IsNullOrEmpty(sKey))
            {
                return "";
            }
            string s = null;
            try
            {
                if (m_resMan != null)
                {
                    s = m_resMan.GetString(sKey, CultureInfoManager.CurrentSpeechExecCultureInfo);
                }
            }
            catch (MissingManifestResourceException)
            {
            }
            catch (InvalidOperationException)
            {
            }
            if (s == null)
            {
                if (bLogMissingEntry)
                {
                    logMissing(sKey);
                }
                return sKey;
            }
            return s;
        }

        /// <summary>The image of the key; a blank 16x16 placeholder when missing.</summary>
        public Image GetImage(string sKey)
        {
            object o = getObject(sKey);
            if (o is Image)
            {
                return (Image)o;
            }
            if (o is Icon)
            {
                return ((Icon)o).ToBitmap();
            }
            if (o is byte[])
            {
                try
                {
                    return Image.FromStream(new MemoryStream((byte[])o));
                }
                catch (ArgumentException)
                {
                }
            }
            logMissing(sKey);
            return new Bitmap(16, 16);
        }

        /// <summary>The icon of the key; a blank 16x16 placeholder when missing.</summary>
        public Icon GetIcon(string sKey)
        {
            object o = getObject(sKey);
            if (o is Icon)
            {
                return (Icon)o;
            }
            if (o is byte[])
            {
                try
                {
                    return new Icon(new MemoryStream((byte[])o));
                }
                catch (ArgumentException)
                {
                }
            }
            logMissing(sKey);
            return BlankIcon();
        }

        /// <summary>A fully transparent 16x16 icon, built as an .ico image in memory.</summary>
        public static Icon BlankIcon()
        {
            const int iSize = 16;
            int iPixelBytes = iSize * iSize * 4;
            int iMaskBytes = iSize * 4;
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryWriter bw = new BinaryWriter(ms);
                // ICONDIR
                bw.Write((short)0);
                bw.Write((short)1);
                bw.Write((short)1);
                // ICONDIRENTRY
                bw.Write((byte)iSize);
                bw.Write((byte)iSize);
                bw.Write((byte)0);
                bw.Write((byte)0);
                bw.Write((short)1);
                bw.Write((short)32);
                bw.Write(40 + iPixelBytes + iMaskBytes);
                bw.Write(6 + 16);
                // BITMAPINFOHEADER (height counts colour and mask rows)
                bw.Write(40);
                bw.Write(iSize);
                bw.Write(iSize * 2);
                bw.Write((short)1);
                bw.Write((short)32);
                bw.Write(0);
                bw.Write(iPixelBytes + iMaskBytes);
                bw.Write(0);
                bw.Write(0);
                bw.Write(0);
                bw.Write(0);
                bw.Write(new byte[iPixelBytes]);
                byte[] mask = new byte[iMaskBytes];
                for (int i = 0; i < mask.Length; i++)
                {
                    mask[i] = 0xFF;
                }
                bw.Write(mask);
                bw.Flush();
                ms.Position = 0;
                return new Icon(ms);
            }
        }

        private object getObject(string sKey)
        {
            if (m_resMan == null || string.IsNullOrEmpty(sKey))
            {
                return null;
            }
            try
            {
                return m_resMan.GetObject(sKey, CultureInfoManager.CurrentSpeechExecCultureInfo);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        private void logMissing(string sKey)
        {
            Internal.Logging.Logger.GetLogger("Resources").Warn("Missing resource entry '" + sKey + "' in '" + m_sBaseName + "'.");
        }
    }

    /// <summary>
    /// The UI culture of the program, set from the language stored in the registry settings.
    /// </summary>
    public static class CultureInfoManager
    {
        private static CultureInfo m_culture;

        /// <summary>The culture the program shows its texts in.</summary>
        public static CultureInfo CurrentSpeechExecCultureInfo
        {
            get { return m_culture ?? Thread.CurrentThread.CurrentUICulture; }
        }

        /// <summary>
        /// Switches to the given language ("en", "de", "en-US" ...). An unknown or empty name keeps
        /// the current UI culture.
        /// </summary>
        public static void changeCulture(string sLanguage)
        {
            CultureInfo ci = null;
            if (!string.IsNullOrEmpty(sLanguage))
            {
                try
                {
                    ci = CultureInfo.GetCultureInfo(sLanguage.Trim());
                }
                catch (ArgumentException)
                {
                    ci = null;
                }
            }
            if (ci == null)
            {
                Internal.Logging.Logger.GetLogger("Resources").Warn("Unknown UI language '" + sLanguage + "', the current UI culture is kept.");
                ci = Thread.CurrentThread.CurrentUICulture;
            }
            m_culture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
    }

    /// <summary>Keys of the common strings.</summary>
    public static class ResIdsCommon
    {
        public static readonly ResId FILE_FILTER_XML_FILES = new ResId("FILE_FILTER_XML_FILES");
        public static readonly ResId WARNING = new ResId("WARNING");
    }

    /// <summary>Keys of the common error strings.</summary>
    public static class ResIdsCommonErrors
    {
        public static readonly ResId INTERNAL = new ResId("INTERNAL");
    }

    /// <summary>The common string table (CommonStrings.resx of this library).</summary>
    public static class ResManCommon
    {
        private static readonly ResourceManagerBase m_resman = create();

        private static ResourceManagerBase create()
        {
            ResourceManagerBase rm = new ResourceManagerBase();
            rm.initializeResourceManager("Zentevik.GALNENIA.SpeechExec.Common.Resources.CommonStrings", typeof(ResManCommon));
            return rm;
        }

        public static string GetString(ResId resId)
        {
            return m_resman.GetString(resId);
        }

        public static string GetString(string sKey)
        {
            return m_resman.GetString(sKey);
        }
    }

    /// <summary>The common error string table (also CommonStrings.resx of this library).</summary>
    public static class ResManCommonErrors
    {
        public static string GetString(ResId resId)
        {
            return ResManCommon.GetString(resId);
        }
    }
}
