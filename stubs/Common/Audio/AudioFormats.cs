// Stand-in for the maker's Common.Audio library (the table of supported audio formats), written
// from this program's calls. The table is the plain text file SupportedAudioFormats.txt (one
// format per line, fields separated by ';'). It is read from
// CommonRegistrySettings.SupportedAudioFormatsFile; when that file does not exist it is first
// written there from the copy embedded in this library (manifest resource
// "Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedAudioFormats.txt").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats
{
    /// <summary>One format of the table.</summary>
    public class SupportedAudioFormat
    {
        internal SupportedAudioFormat(string sName, WAVEFORMATEX wfx, string sExtension, string sQuality)
        {
            Name = sName;
            WaveFormatEx = wfx;
            Extension = sExtension;
            Quality = sQuality;
        }

        /// <summary>Name of the format.</summary>
        public string Name { get; private set; }

        /// <summary>The format record.</summary>
        public WAVEFORMATEX WaveFormatEx { get; private set; }

        /// <summary>File extension (without dot) files of this format get.</summary>
        public string Extension { get; private set; }

        /// <summary>"SP", "QP" or "" (dictation formats only).</summary>
        public string Quality { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>The table of audio formats the program supports.</summary>
    public static class SupportedAudioFormats
    {
        /// <summary>Name of the embedded copy of the table.</summary>
        public const string EMBEDDED_TABLE = "Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedAudioFormats.txt";

        private static List<SupportedAudioFormat> m_formats;

        /// <summary>
        /// Reads the table file (writing it from the embedded copy first when it is missing).
        /// Throws FileNotFoundException when there is neither.
        /// </summary>
        public static void initialize(string sFile)
        {
            string sPath = DirectoryHelper.normalize(sFile);
            if (!File.Exists(sPath))
            {
                writeEmbeddedTable(sPath);
            }
            List<SupportedAudioFormat> list = new List<SupportedAudioFormat>();
            int iLine = 0;
            foreach (string sRawLine in File.ReadAllLines(sPath))
            {
                iLine++;
                string sLine = sRawLine.Trim();
                if (sLine == "" || sLine.StartsWith("#"))
                {
                    continue;
                }
                string[] f = sLine.Split(';');
                if (f.Length < 8)
                {
                    throw new InvalidDataException(sFile + "(" + iLine + "): too few fields.");
                }
                WAVEFORMATEX wfx = new WAVEFORMATEX(
                    (ushort)parse(f[1]), (ushort)parse(f[2]), (uint)parse(f[3]), (uint)parse(f[4]),
                    (ushort)parse(f[5]), (ushort)parse(f[6]), 0);
                list.Add(new SupportedAudioFormat(f[0].Trim(), wfx, f[7].Trim().TrimStart('.'), f.Length > 8 ? f[8].Trim().ToUpperInvariant() : ""));
            }
            m_formats = list;
        }

        /// <summary>All formats of the table (read from the default file on first use).</summary>
        public static SupportedAudioFormat[] Formats
        {
            get
            {
                ensureLoaded();
                return m_formats.ToArray();
            }
        }

        /// <summary>The CELP 8 kHz mono format (default conversion target).</summary>
        public static SupportedAudioFormat CELP8kHzMono
        {
            get { return byName("CELP8kHzMono"); }
        }

        /// <summary>The DSS standard play format.</summary>
        public static SupportedAudioFormat STANDARDPLAY
        {
            get { return byName("STANDARDPLAY"); }
        }

        /// <summary>Whether the format is a quality-play dictation format of the table.</summary>
        public static bool isQualityPlay(WAVEFORMATEX wfx)
        {
            SupportedAudioFormat f = find(wfx);
            return f != null && f.Quality == "QP";
        }

        /// <summary>The table entry with the same tag, channels and sample rate, or null.</summary>
        public static SupportedAudioFormat find(WAVEFORMATEX wfx)
        {
            ensureLoaded();
            foreach (SupportedAudioFormat f in m_formats)
            {
                WAVEFORMATEX w = f.WaveFormatEx;
                if (w.wFormatTag == wfx.wFormatTag && w.nChannels == wfx.nChannels && w.nSamplesPerSec == wfx.nSamplesPerSec)
                {
                    return f;
                }
            }
            return null;
        }

        private static SupportedAudioFormat byName(string sName)
        {
            ensureLoaded();
            SupportedAudioFormat f = m_formats.Find(delegate(SupportedAudioFormat x) { return x.Name == sName; });
            if (f == null)
            {
                Internal.Logging.Logger.GetLogger("AudioFormats").Warn("Audio format " + sName + " is not in the format table.");
                f = new SupportedAudioFormat(sName, WAVEFORMATEX.Empty, "wav", "");
            }
            return f;
        }

        private static void ensureLoaded()
        {
            if (m_formats != null)
            {
                return;
            }
            try
            {
                initialize(CommonRegistrySettings.CommonInstance.SupportedAudioFormatsFile);
            }
            catch (Exception ex)
            {
                Internal.Logging.Logger.GetLogger("AudioFormats").Error("Audio format table not readable: " + ex.Message);
                m_formats = new List<SupportedAudioFormat>();
            }
        }

        private static void writeEmbeddedTable(string sPath)
        {
            using (Stream s = typeof(SupportedAudioFormats).Assembly.GetManifestResourceStream(EMBEDDED_TABLE))
            {
                if (s == null)
                {
                    throw new FileNotFoundException("The audio format table is missing.", sPath);
                }
                string sDir = Path.GetDirectoryName(Path.GetFullPath(sPath));
                Directory.CreateDirectory(sDir);
                using (FileStream fs = File.Create(sPath))
                {
                    s.CopyTo(fs);
                }
            }
        }

        private static int parse(string s)
        {
            s = s.Trim();
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return int.Parse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }
}

namespace Zentevik.GALNENIA.SpeechExec.Common.Audio
{
    using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;

    /// <summary>Audio format questions answered from the format table.</summary>
    public static class AudioFormatHelper
    {
        /// <summary>Target file kinds of a conversion; the value is the format tag.</summary>
        public enum enAudioFormat
        {
            /// <summary>WAV file (PCM tag).</summary>
            ecfWAV = 0x0001,
            /// <summary>DSS dictation file (the DSS format tag of the table).</summary>
            ecfDSS = 0x1500,
        }

        private static SupportedAudioFormat[] m_subformats = new SupportedAudioFormat[0];

        /// <summary>PCM, 16 kHz, 16 bit, mono.</summary>
        public static WAVEFORMATEX Pcm16kHzMonoFormat
        {
            get { return new WAVEFORMATEX((ushort)enAudioFormat.ecfWAV, 1, 16000, 32000, 2, 16, 0); }
        }

        /// <summary>DSS standard play (12 kHz mono).</summary>
        public static WAVEFORMATEX DssStandardPlayFormat
        {
            get { return new WAVEFORMATEX((ushort)enAudioFormat.ecfDSS, 1, 12000, 1750, 42, 0, 0); }
        }

        /// <summary>Reads the available formats again from the format table.</summary>
        public static void refreshAudioFormats()
        {
            m_subformats = SupportedAudioFormats.Formats;
        }

        /// <summary>Number of available formats (0 means no audio format can be used).</summary>
        public static int NumOfAllSubformats
        {
            get { return m_subformats.Length; }
        }

        /// <summary>File extension (without dot) for files of the format: from the table, else by tag.</summary>
        public static string getFileExtensionByAudioFormat(WAVEFORMATEX wfx)
        {
            SupportedAudioFormat f = SupportedAudioFormats.find(wfx);
            if (f != null && f.Extension != "")
            {
                return f.Extension;
            }
            return wfx.wFormatTag == (ushort)enAudioFormat.ecfDSS ? "dss" : "wav";
        }
    }
}
