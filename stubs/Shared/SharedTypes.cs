// Stand-in for the maker's Shared library (enums and the audio format record), written from this
// program's calls.
using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Shared
{
    /// <summary>
    /// Data types of dictation properties, folder properties and grid columns. The callers use
    /// several naming families for the same kinds; names of one kind share one value.
    /// </summary>
    public enum enBasicTypes
    {
        /// <summary>Text.</summary>
        STRING = 0,
        bstText = 0,
        biString = 0,
        /// <summary>Folder path (text shown with a browse button).</summary>
        STRINGDIR = 1,
        /// <summary>Yes/No.</summary>
        BOOLEAN = 2,
        Bool = 2,
        bstBool = 2,
        enBoolType = 2,
        /// <summary>Whole number.</summary>
        LONG = 3,
        Int = 3,
        biInteger = 3,
        enIntType = 3,
        /// <summary>Date and time.</summary>
        DATE = 4,
        DateTime = 4,
        biDate = 4,
        enDateTimeType = 4,
        /// <summary>Time span.</summary>
        enTimeType = 5,
        /// <summary>Floating point number.</summary>
        enFloatType = 6,
        /// <summary>One value of a list of texts.</summary>
        Enum = 7,
        /// <summary>One value of a list of numbered texts.</summary>
        IntEnum = 8,
        /// <summary>Several values of a list (flags).</summary>
        MultiEnumFlags = 9,
        type_multiple_enumeration = 9,
    }

    /// <summary>
    /// Role of the worklist user. The callers use several names per role; names of one role share
    /// one value, so every test of a role sees the same answer.
    /// </summary>
    public enum enWorklistUserRoleEnum
    {
        /// <summary>Author (dictates).</summary>
        Author = 0,
        Dictator = 0,
        enAuthorRole = 0,
        ADMWIZ_AUTHOR = 0,
        worklistUserRoleDictationEntering = 0,
        /// <summary>Transcriptionist (types).</summary>
        Transcriptionist = 1,
        Typist = 1,
        enTypist = 1,
        worklistUserRoleTypist = 1,
        ADMWIZ_TRANS = 1,
    }

    /// <summary>
    /// Audio format record with the layout of the Win32 WAVEFORMATEX structure.
    /// </summary>
    [Serializable]
    public struct WAVEFORMATEX
    {
        /// <summary>Format tag (1 = PCM).</summary>
        public ushort wFormatTag;
        /// <summary>Number of channels.</summary>
        public ushort nChannels;
        /// <summary>Samples per second.</summary>
        public uint nSamplesPerSec;
        /// <summary>Average bytes per second.</summary>
        public uint nAvgBytesPerSec;
        /// <summary>Block alignment in bytes.</summary>
        public ushort nBlockAlign;
        /// <summary>Bits per sample.</summary>
        public ushort wBitsPerSample;
        /// <summary>Size of extra format data.</summary>
        public ushort cbSize;

        /// <summary>The empty format (all fields zero), used as "not set".</summary>
        public static WAVEFORMATEX Empty
        {
            get { return new WAVEFORMATEX(); }
        }

        /// <summary>Builds a format from its fields.</summary>
        public WAVEFORMATEX(ushort formatTag, ushort channels, uint samplesPerSec, uint avgBytesPerSec, ushort blockAlign, ushort bitsPerSample, ushort extraSize)
        {
            wFormatTag = formatTag;
            nChannels = channels;
            nSamplesPerSec = samplesPerSec;
            nAvgBytesPerSec = avgBytesPerSec;
            nBlockAlign = blockAlign;
            wBitsPerSample = bitsPerSample;
            cbSize = extraSize;
        }

        /// <summary>The 18 bytes of the structure in file order (little endian).</summary>
        public byte[] ToBytes()
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write(wFormatTag);
                bw.Write(nChannels);
                bw.Write(nSamplesPerSec);
                bw.Write(nAvgBytesPerSec);
                bw.Write(nBlockAlign);
                bw.Write(wBitsPerSample);
                bw.Write(cbSize);
                return ms.ToArray();
            }
        }

        /// <summary>Reads the structure from its bytes; too few bytes give Empty.</summary>
        public static WAVEFORMATEX FromBytes(byte[] data)
        {
            if (data == null || data.Length < 16)
            {
                return Empty;
            }
            WAVEFORMATEX wfx = new WAVEFORMATEX();
            wfx.wFormatTag = BitConverter.ToUInt16(data, 0);
            wfx.nChannels = BitConverter.ToUInt16(data, 2);
            wfx.nSamplesPerSec = BitConverter.ToUInt32(data, 4);
            wfx.nAvgBytesPerSec = BitConverter.ToUInt32(data, 8);
            wfx.nBlockAlign = BitConverter.ToUInt16(data, 12);
            wfx.wBitsPerSample = BitConverter.ToUInt16(data, 14);
            wfx.cbSize = data.Length >= 18 ? BitConverter.ToUInt16(data, 16) : (ushort)0;
            return wfx;
        }

        public static bool operator ==(WAVEFORMATEX a, WAVEFORMATEX b)
        {
            return a.wFormatTag == b.wFormatTag && a.nChannels == b.nChannels && a.nSamplesPerSec == b.nSamplesPerSec
                && a.nAvgBytesPerSec == b.nAvgBytesPerSec && a.nBlockAlign == b.nBlockAlign
                && a.wBitsPerSample == b.wBitsPerSample && a.cbSize == b.cbSize;
        }

        public static bool operator !=(WAVEFORMATEX a, WAVEFORMATEX b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return (obj is WAVEFORMATEX) && this == (WAVEFORMATEX)obj;
        }

        public override int GetHashCode()
        {
            return (wFormatTag << 16) ^ (int)nSamplesPerSec ^ (nChannels << 8) ^ wBitsPerSample;
        }

        public override string ToString()
        {
            return string.Format("tag {0}, {1} Hz, {2} ch, {3} bit", wFormatTag, nSamplesPerSec, nChannels, wBitsPerSample);
        }
    }
}
