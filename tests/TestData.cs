using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>Files the tests put where the program looks.</summary>
    internal static class TestData
    {
        /// <summary>Writes a silent 8 kHz 16-bit mono PCM WAV file of the given length.</summary>
        internal static string writeWav(string path, int milliseconds)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            int dataBytes = 8000 * 2 * milliseconds / 1000;
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
                w.Write(36 + dataBytes);
                w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(8000);
                w.Write(16000);
                w.Write((short)2);
                w.Write((short)16);
                w.Write(System.Text.Encoding.ASCII.GetBytes("data"));
                w.Write(dataBytes);
                w.Write(new byte[dataBytes]);
            }
            return path;
        }
    }
}
