// Part of the stand-in for the SpeechExec DictController library, written from this program's
// calls: reading and writing the RIFF/WAVE files the dictation libraries handle themselves
// (length, format, empty files, PCM to PCM conversion). Other audio formats have no codec here.
using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
	/// <summary>
	/// Format block of a WAVE file.
	/// </summary>
	internal struct WaveFormatInfo
	{
		internal ushort FormatTag;
		internal ushort Channels;
		internal uint SamplesPerSec;
		internal uint AvgBytesPerSec;
		internal ushort BlockAlign;
		internal ushort BitsPerSample;
	}

	/// <summary>
	/// Plain RIFF/WAVE helpers.
	/// </summary>
	internal static class WaveFile
	{
		internal const ushort WAVE_FORMAT_PCM = 1;

		/// <summary>
		/// Reads the format and the position and size of the data chunk; false when the file is
		/// not a readable WAVE file.
		/// </summary>
		internal static bool tryReadHeader(string sFile, out WaveFormatInfo fmt, out long lDataOffset, out long lDataLength)
		{
			fmt = new WaveFormatInfo();
			lDataOffset = 0;
			lDataLength = 0;
			try
			{
				using (FileStream fs = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
				using (BinaryReader br = new BinaryReader(fs))
				{
					if (fs.Length < 12 || new string(br.ReadChars(4)) != "RIFF")
					{
						return false;
					}
					br.ReadUInt32();
					if (new string(br.ReadChars(4)) != "WAVE")
					{
						return false;
					}
					bool bFmt = false;
					while (fs.Position + 8 <= fs.Length)
					{
						string sChunk = new string(br.ReadChars(4));
						long lSize = br.ReadUInt32();
						long lStart = fs.Position;
						if (sChunk == "fmt ")
						{
							fmt.FormatTag = br.ReadUInt16();
							fmt.Channels = br.ReadUInt16();
							fmt.SamplesPerSec = br.ReadUInt32();
							fmt.AvgBytesPerSec = br.ReadUInt32();
							fmt.BlockAlign = br.ReadUInt16();
							fmt.BitsPerSample = (lSize >= 16) ? br.ReadUInt16() : (ushort)0;
							bFmt = true;
						}
						else if (sChunk == "data")
						{
							lDataOffset = lStart;
							// A header written before recording ended may claim more than the file holds.
							lDataLength = Math.Min(lSize, fs.Length - lStart);
							return bFmt;
						}
						fs.Position = lStart + lSize + (lSize & 1);
					}
				}
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			return false;
		}

		/// <summary>
		/// Length of a WAVE file in milliseconds; -1 when it is not one.
		/// </summary>
		internal static int getLengthMs(string sFile)
		{
			WaveFormatInfo fmt;
			long lOffset, lLength;
			if (!tryReadHeader(sFile, out fmt, out lOffset, out lLength) || fmt.AvgBytesPerSec == 0)
			{
				return -1;
			}
			return (int)(lLength * 1000L / fmt.AvgBytesPerSec);
		}

		/// <summary>
		/// PCM format with the block values filled in.
		/// </summary>
		internal static WaveFormatInfo pcmFormat(int iChannels, int iSamplesPerSec, int iBitsPerSample)
		{
			WaveFormatInfo fmt = new WaveFormatInfo();
			fmt.FormatTag = WAVE_FORMAT_PCM;
			fmt.Channels = (ushort)Math.Max(1, iChannels);
			fmt.SamplesPerSec = (uint)Math.Max(1000, iSamplesPerSec);
			fmt.BitsPerSample = (ushort)((iBitsPerSample == 8) ? 8 : 16);
			fmt.BlockAlign = (ushort)(fmt.Channels * fmt.BitsPerSample / 8);
			fmt.AvgBytesPerSec = fmt.SamplesPerSec * fmt.BlockAlign;
			return fmt;
		}

		/// <summary>
		/// Writes the 44-byte header of a PCM file with the given data size.
		/// </summary>
		internal static void writeHeader(BinaryWriter bw, WaveFormatInfo fmt, long lDataLength)
		{
			bw.Write("RIFF".ToCharArray());
			bw.Write((uint)(36 + lDataLength));
			bw.Write("WAVE".ToCharArray());
			bw.Write("fmt ".ToCharArray());
			bw.Write((uint)16);
			bw.Write(fmt.FormatTag);
			bw.Write(fmt.Channels);
			bw.Write(fmt.SamplesPerSec);
			bw.Write(fmt.AvgBytesPerSec);
			bw.Write(fmt.BlockAlign);
			bw.Write(fmt.BitsPerSample);
			bw.Write("data".ToCharArray());
			bw.Write((uint)lDataLength);
		}

		/// <summary>
		/// Creates a WAVE file holding the given milliseconds of silence (0 gives an empty file).
		/// </summary>
		internal static void writeSilence(string sFile, WaveFormatInfo fmt, int iLengthMs)
		{
			long lBytes = bytesForMs(fmt, iLengthMs);
			using (FileStream fs = new FileStream(sFile, FileMode.Create, FileAccess.Write))
			using (BinaryWriter bw = new BinaryWriter(fs))
			{
				writeHeader(bw, fmt, lBytes);
				writeSilenceBytes(fs, fmt, lBytes);
			}
		}

		/// <summary>
		/// Sets a WAVE file to the given length: the existing samples are kept, the rest is
		/// silence. Used when the recorder stand-in saves a "recording".
		/// </summary>
		internal static void resize(string sFile, int iLengthMs)
		{
			WaveFormatInfo fmt;
			long lOffset, lLength;
			if (!tryReadHeader(sFile, out fmt, out lOffset, out lLength))
			{
				throw new InvalidDataException("Not a WAVE file: " + sFile);
			}
			long lNew = bytesForMs(fmt, iLengthMs);
			byte[] arrKeep = new byte[Math.Min(lLength, lNew)];
			using (FileStream fs = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				fs.Position = lOffset;
				readFully(fs, arrKeep);
			}
			string sTmp = sFile + ".tmp";
			using (FileStream fs = new FileStream(sTmp, FileMode.Create, FileAccess.Write))
			using (BinaryWriter bw = new BinaryWriter(fs))
			{
				writeHeader(bw, fmt, lNew);
				bw.Write(arrKeep);
				writeSilenceBytes(fs, fmt, lNew - arrKeep.Length);
			}
			File.Copy(sTmp, sFile, true);
			File.Delete(sTmp);
		}

		/// <summary>
		/// Converts a PCM WAVE file to another PCM format (channels, rate, 8/16 bit) with linear
		/// interpolation. The progress callback gets percentages and returns true to cancel.
		/// </summary>
		/// <returns>false when cancelled (the target is then removed)</returns>
		internal static bool convertPcm(string sSource, string sTarget, WaveFormatInfo target, Func<int, bool> progress)
		{
			WaveFormatInfo src;
			long lOffset, lLength;
			if (!tryReadHeader(sSource, out src, out lOffset, out lLength) || src.FormatTag != WAVE_FORMAT_PCM
				|| (src.BitsPerSample != 8 && src.BitsPerSample != 16))
			{
				throw new InvalidDataException("Not a PCM WAVE file: " + sSource);
			}
			byte[] arrSrc = new byte[lLength];
			using (FileStream fs = new FileStream(sSource, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				fs.Position = lOffset;
				readFully(fs, arrSrc);
			}
			int iSrcFrames = (int)(lLength / src.BlockAlign);
			long lDstFrames = (long)iSrcFrames * target.SamplesPerSec / src.SamplesPerSec;
			double dStep = (double)src.SamplesPerSec / target.SamplesPerSec;
			int iLastPercent = -1;

			using (FileStream fs = new FileStream(sTarget, FileMode.Create, FileAccess.Write))
			using (BinaryWriter bw = new BinaryWriter(fs))
			{
				writeHeader(bw, target, lDstFrames * target.BlockAlign);
				for (long f = 0; f < lDstFrames; f++)
				{
					double dPos = f * dStep;
					int i0 = (int)dPos;
					int i1 = Math.Min(i0 + 1, iSrcFrames - 1);
					double dFrac = dPos - i0;
					for (int c = 0; c < target.Channels; c++)
					{
						int iSrcChannel = Math.Min(c, src.Channels - 1);
						double dValue;
						if (target.Channels == 1 && src.Channels > 1)
						{
							// Down-mix: the mean of all source channels.
							double d0 = 0, d1 = 0;
							for (int k = 0; k < src.Channels; k++)
							{
								d0 += sample(arrSrc, src, i0, k);
								d1 += sample(arrSrc, src, i1, k);
							}
							dValue = (d0 + (d1 - d0) * dFrac) / src.Channels;
						}
						else
						{
							double d0 = sample(arrSrc, src, i0, iSrcChannel);
							double d1 = sample(arrSrc, src, i1, iSrcChannel);
							dValue = d0 + (d1 - d0) * dFrac;
						}
						if (target.BitsPerSample == 8)
						{
							bw.Write((byte)Math.Max(0, Math.Min(255, (int)Math.Round(dValue / 256.0) + 128)));
						}
						else
						{
							bw.Write((short)Math.Max(short.MinValue, Math.Min(short.MaxValue, (int)Math.Round(dValue))));
						}
					}
					int iPercent = (int)(f * 100 / Math.Max(1, lDstFrames));
					if (iPercent != iLastPercent && progress != null)
					{
						iLastPercent = iPercent;
						if (progress(iPercent))
						{
							bw.Close();
							File.Delete(sTarget);
							return false;
						}
					}
				}
			}
			if (progress != null)
			{
				progress(100);
			}
			return true;
		}

		#region helpers

		/// <summary>One sample as a 16-bit range value.</summary>
		private static double sample(byte[] arrData, WaveFormatInfo fmt, int iFrame, int iChannel)
		{
			if (iFrame < 0)
			{
				return 0;
			}
			int iPos = iFrame * fmt.BlockAlign + iChannel * fmt.BitsPerSample / 8;
			if (fmt.BitsPerSample == 8)
			{
				return (arrData[iPos] - 128) * 256.0;
			}
			return BitConverter.ToInt16(arrData, iPos);
		}

		private static long bytesForMs(WaveFormatInfo fmt, int iLengthMs)
		{
			long lFrames = (long)Math.Max(0, iLengthMs) * fmt.SamplesPerSec / 1000;
			return lFrames * fmt.BlockAlign;
		}

		private static void writeSilenceBytes(Stream s, WaveFormatInfo fmt, long lBytes)
		{
			// Silence of unsigned 8-bit samples is 128, of signed 16-bit samples 0.
			byte[] arrBuf = new byte[8192];
			if (fmt.BitsPerSample == 8)
			{
				for (int i = 0; i < arrBuf.Length; i++)
				{
					arrBuf[i] = 128;
				}
			}
			while (lBytes > 0)
			{
				int n = (int)Math.Min(arrBuf.Length, lBytes);
				s.Write(arrBuf, 0, n);
				lBytes -= n;
			}
		}

		private static void readFully(Stream s, byte[] arrBuf)
		{
			int iRead = 0;
			while (iRead < arrBuf.Length)
			{
				int n = s.Read(arrBuf, iRead, arrBuf.Length - iRead);
				if (n <= 0)
				{
					break;
				}
				iRead += n;
			}
		}

		#endregion
	}
}
