// Part of the stand-in for the SpeechExec DictController library, written from this program's
// calls: file operations on whole dictations. A dictation is its audio file (.dss .ds2 .wav .mp3
// .wma), its property file "<audio>.xml" and an optional special instruction "<name>i<ext>" (or
// "<name>_i<ext>"). The Windows recycle bin is replaced by a recycle folder under the local
// application data; conversion is done for PCM WAVE to PCM WAVE only (no other codecs here).
using System;
using System.Collections.Generic;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.Audio;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
	#region DictationFiles

	/// <summary>
	/// Names and parts of dictations on disk.
	/// </summary>
	internal static class DictationFiles
	{
		/// <summary>Extensions of dictation audio files (lower case, with the dot).</summary>
		internal static readonly string[] AUDIO_EXTENSIONS = new string[] { ".dss", ".ds2", ".wav", ".mp3", ".wma" };

		internal static bool isAudioFile(string sFile)
		{
			string sExt = Path.GetExtension(sFile ?? "").ToLowerInvariant();
			return Array.IndexOf(AUDIO_EXTENSIONS, sExt) >= 0;
		}

		/// <summary>The property file of an audio file.</summary>
		internal static string getXMLFile(string sAudioFile)
		{
			return sAudioFile + ".xml";
		}

		/// <summary>
		/// The existing special instruction of an audio file ("&lt;name&gt;i&lt;ext&gt;" first,
		/// then "&lt;name&gt;_i&lt;ext&gt;"); "" when there is none.
		/// </summary>
		internal static string getSpecialInstructionFile(string sAudioFile)
		{
			string sBase = Path.Combine(Path.GetDirectoryName(sAudioFile), Path.GetFileNameWithoutExtension(sAudioFile));
			string sExt = Path.GetExtension(sAudioFile);
			foreach (string sPostfix in new string[] { "i", "_i" })
			{
				string sFile = sBase + sPostfix + sExt;
				if (File.Exists(sFile))
				{
					return sFile;
				}
			}
			return "";
		}

		/// <summary>
		/// True for the special instruction of another dictation: the name ends with "i" or "_i" and
		/// the audio file without that ending exists.
		/// </summary>
		internal static bool isSpecialInstructionFile(string sFile)
		{
			string sName = Path.GetFileNameWithoutExtension(sFile);
			string sExt = Path.GetExtension(sFile);
			string sDir = Path.GetDirectoryName(sFile);
			foreach (string sPostfix in new string[] { "_i", "i" })
			{
				if (sName.Length > sPostfix.Length && sName.EndsWith(sPostfix, StringComparison.OrdinalIgnoreCase)
					&& File.Exists(Path.Combine(sDir, sName.Substring(0, sName.Length - sPostfix.Length) + sExt)))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The existing files of a dictation: audio file, property file, special instruction.
		/// </summary>
		internal static List<string> getParts(string sAudioFile)
		{
			List<string> lst = new List<string>();
			if (File.Exists(sAudioFile))
			{
				lst.Add(sAudioFile);
			}
			string sXML = getXMLFile(sAudioFile);
			if (File.Exists(sXML))
			{
				lst.Add(sXML);
			}
			string sSI = getSpecialInstructionFile(sAudioFile);
			if (sSI != "")
			{
				lst.Add(sSI);
			}
			return lst;
		}

		/// <summary>
		/// Name of a part for a dictation whose audio file is sTargetAudio (same postfix kind).
		/// </summary>
		internal static string getTargetPartName(string sSourceAudio, string sSourcePart, string sTargetAudio)
		{
			if (string.Equals(sSourcePart, sSourceAudio, StringComparison.OrdinalIgnoreCase))
			{
				return sTargetAudio;
			}
			if (string.Equals(sSourcePart, getXMLFile(sSourceAudio), StringComparison.OrdinalIgnoreCase))
			{
				return getXMLFile(sTargetAudio);
			}
			// The special instruction: its postfix follows the source's form.
			string sSourceName = Path.GetFileNameWithoutExtension(sSourceAudio);
			string sPartName = Path.GetFileNameWithoutExtension(sSourcePart);
			string sPostfix = sPartName.Substring(sSourceName.Length);
			return Path.Combine(Path.GetDirectoryName(sTargetAudio),
				Path.GetFileNameWithoutExtension(sTargetAudio) + sPostfix + Path.GetExtension(sSourcePart));
		}

		/// <summary>
		/// True when another program holds the file open so that it cannot be read.
		/// </summary>
		internal static bool isHeldByOther(string sFile)
		{
			try
			{
				using (new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
				{
				}
				return false;
			}
			catch (FileNotFoundException)
			{
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
			catch (IOException)
			{
				return true;
			}
		}
	}

	#endregion

	/// <summary>
	/// File operations on whole dictations.
	/// </summary>
	internal sealed class DictationFileManager : IDictationFileManager
	{
		#region Member variables

		private readonly DictationPropertyControl m_control;
		private bool m_bCanDeleteReadOnlyFiles = false;
		private string m_sDPM2Path = "";
		private WAVEFORMATEX m_customAudioFormat = WAVEFORMATEX.Empty;

		#endregion

		internal DictationFileManager(DictationPropertyControl control)
		{
			m_control = control;
		}

		public event ConversionProgressDelegate ConversionProgressEvent;

		/// <summary>The folder that stands in for the Windows recycle bin.</summary>
		internal static string RecycleFolder
		{
			get
			{
				return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
					"speechexec"), "recyclebin");
			}
		}

		#region Access checks

		/// <summary>The file exists and can be read.</summary>
		public bool CanAccess(string sFile)
		{
			if (string.IsNullOrEmpty(sFile) || !File.Exists(sFile))
			{
				return false;
			}
			try
			{
				using (new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
				{
				}
				return true;
			}
			catch (IOException)
			{
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
		}

		/// <summary>True when no one else has the audio file open.</summary>
		public void CanAccessExclusively(ref bool bResult, string sFile)
		{
			bResult = false;
			if (!File.Exists(sFile))
			{
				throw new FileNotFoundException("Dictation not found.", sFile);
			}
			FileAccess access = ((File.GetAttributes(sFile) & FileAttributes.ReadOnly) != 0) ? FileAccess.Read : FileAccess.ReadWrite;
			try
			{
				using (new FileStream(sFile, FileMode.Open, access, FileShare.None))
				{
				}
				bResult = true;
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		public bool CanDeleteReadOnlyFiles
		{
			get { return m_bCanDeleteReadOnlyFiles; }
			set { m_bCanDeleteReadOnlyFiles = value; }
		}

		/// <summary>True when the audio file or its property file is read-only.</summary>
		public bool IsDictationReadOnly(string sFile)
		{
			foreach (string sPart in DictationFiles.getParts(sFile))
			{
				if (sPart != DictationFiles.getSpecialInstructionFile(sFile)
					&& (File.GetAttributes(sPart) & FileAttributes.ReadOnly) != 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Sets or clears the read-only flag of every part of the dictation.</summary>
		public void HandleReadOnlyFlag(string sFile, bool bSetReadOnly)
		{
			if (!File.Exists(sFile))
			{
				throw new FileNotFoundException("Dictation not found.", sFile);
			}
			foreach (string sPart in DictationFiles.getParts(sFile))
			{
				FileAttributes attr = File.GetAttributes(sPart);
				File.SetAttributes(sPart, bSetReadOnly ? (attr | FileAttributes.ReadOnly) : (attr & ~FileAttributes.ReadOnly));
			}
		}

		/// <summary>As the property file says (this stand-in encrypts nothing itself).</summary>
		public bool IsFileEncrypted(string sFile)
		{
			DictationProperty prop = m_control.loadProperty(sFile);
			return prop != null && prop.Encrypted;
		}

		#endregion

		#region Parts of a dictation

		/// <summary>Names (relative to the dictation's folder) of all files of the dictation.</summary>
		public void GetDictationFiles(ref string[] arrFileNames, string sDictFile)
		{
			List<string> lst = DictationFiles.getParts(sDictFile);
			arrFileNames = new string[lst.Count];
			for (int i = 0; i < lst.Count; i++)
			{
				arrFileNames[i] = Path.GetFileName(lst[i]);
			}
		}

		/// <summary>Full path of the special instruction; "" when there is none.</summary>
		public void GetSpecialInstructionFileName(ref string sResult, string sDictFile)
		{
			sResult = DictationFiles.getSpecialInstructionFile(sDictFile);
		}

		/// <summary>Writes an empty property file.</summary>
		public void CreateXMLFile(string sXMLFile)
		{
			DictationProperty.writeEmptyFile(sXMLFile);
		}

		/// <summary>
		/// Stores the lengths the audio files tell (WAVE) in the property file.
		/// </summary>
		public void UpdateDictationPropertiesWithSoundfileInformation(string sXMLFile, string sAudioFile)
		{
			if (!File.Exists(sAudioFile))
			{
				throw new FileNotFoundException("Dictation not found.", sAudioFile);
			}
			// Loading an audio file takes over its lengths; saving writes them to its property file.
			DictationProperty prop = DictationProperty.loadForAudio(m_control.Configuration, sAudioFile);
			if (!string.Equals(prop.XMLFileName, sXMLFile, StringComparison.OrdinalIgnoreCase) && File.Exists(sXMLFile))
			{
				prop = DictationProperty.loadForXML(m_control.Configuration, sXMLFile);
			}
			if (prop != null)
			{
				prop.SaveDictationProperties();
			}
		}

		#endregion

		#region Copy, move, delete

		/// <summary>Copies every part of the dictation into the folder, keeping the names.</summary>
		public void Copy(string sSourceFile, string sTargetFolder)
		{
			CopyAndRename(sSourceFile, Path.Combine(sTargetFolder, Path.GetFileName(sSourceFile)));
		}

		/// <summary>Copies every part of the dictation under the new audio file name.</summary>
		public void CopyAndRename(string sSourceFile, string sTargetFile)
		{
			if (!File.Exists(sSourceFile))
			{
				throw new FileNotFoundException("Dictation not found.", sSourceFile);
			}
			string sDir = Path.GetDirectoryName(sTargetFile);
			if (sDir != "" && !Directory.Exists(sDir))
			{
				Directory.CreateDirectory(sDir);
			}
			foreach (string sPart in DictationFiles.getParts(sSourceFile))
			{
				string sTarget = DictationFiles.getTargetPartName(sSourceFile, sPart, sTargetFile);
				if (string.Equals(Path.GetFullPath(sPart), Path.GetFullPath(sTarget), StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				clearReadOnly(sTarget);
				File.Copy(sPart, sTarget, true);
			}
		}

		/// <summary>Moves (renames) every part of the dictation; the target must not exist.</summary>
		public void Move(string sSourceFile, string sTargetFile)
		{
			if (!File.Exists(sSourceFile))
			{
				throw new FileNotFoundException("Dictation not found.", sSourceFile);
			}
			if (File.Exists(sTargetFile) && !string.Equals(Path.GetFullPath(sSourceFile), Path.GetFullPath(sTargetFile), StringComparison.OrdinalIgnoreCase))
			{
				throw new ExFileExists("The target dictation exists already.", sTargetFile);
			}
			foreach (string sPart in DictationFiles.getParts(sSourceFile))
			{
				string sTarget = DictationFiles.getTargetPartName(sSourceFile, sPart, sTargetFile);
				if (sPart == sTarget)
				{
					continue;
				}
				if (File.Exists(sTarget))
				{
					clearReadOnly(sTarget);
					File.Delete(sTarget);
				}
				File.Move(sPart, sTarget);
			}
			m_control.DeleteFileFromCache(sSourceFile);
		}

		/// <summary>
		/// Deletes every part of the dictation. Read-only parts are deleted only while
		/// CanDeleteReadOnlyFiles is set.
		/// </summary>
		public void Delete(string sFile)
		{
			if (!File.Exists(sFile))
			{
				throw new FileNotFoundException("Dictation not found.", sFile);
			}
			List<string> lstParts = DictationFiles.getParts(sFile);
			checkDeletable(lstParts);
			foreach (string sPart in lstParts)
			{
				clearReadOnly(sPart);
				File.Delete(sPart);
			}
			m_control.DeleteFileFromCache(sFile);
		}

		/// <summary>Moves every part of the dictation to the recycle folder.</summary>
		public void MoveToRecycleBin(string sFile)
		{
			if (!File.Exists(sFile))
			{
				throw new FileNotFoundException("Dictation not found.", sFile);
			}
			List<string> lstParts = DictationFiles.getParts(sFile);
			checkDeletable(lstParts);
			string sBin = newRecycleSubfolder();
			foreach (string sPart in lstParts)
			{
				clearReadOnly(sPart);
				File.Move(sPart, Path.Combine(sBin, Path.GetFileName(sPart)));
			}
			m_control.DeleteFileFromCache(sFile);
		}

		/// <summary>Moves the whole content of the folder (files and subfolders) to the recycle folder.</summary>
		public void MoveFolderContentToRecycleBin(string sFolder)
		{
			if (!Directory.Exists(sFolder))
			{
				throw new DirectoryNotFoundException("Folder not found: " + sFolder);
			}
			string sBin = newRecycleSubfolder();
			foreach (string sFile in Directory.GetFiles(sFolder))
			{
				clearReadOnly(sFile);
				File.Move(sFile, Path.Combine(sBin, Path.GetFileName(sFile)));
				m_control.DeleteFileFromCache(sFile);
			}
			foreach (string sDir in Directory.GetDirectories(sFolder))
			{
				moveDirectory(sDir, Path.Combine(sBin, Path.GetFileName(sDir)));
			}
		}

		private void checkDeletable(List<string> lstParts)
		{
			if (m_bCanDeleteReadOnlyFiles)
			{
				return;
			}
			foreach (string sPart in lstParts)
			{
				if ((File.GetAttributes(sPart) & FileAttributes.ReadOnly) != 0)
				{
					throw new UnauthorizedAccessException("The dictation file is read-only: " + sPart);
				}
			}
		}

		private static void clearReadOnly(string sFile)
		{
			if (File.Exists(sFile))
			{
				FileAttributes attr = File.GetAttributes(sFile);
				if ((attr & FileAttributes.ReadOnly) != 0)
				{
					File.SetAttributes(sFile, attr & ~FileAttributes.ReadOnly);
				}
			}
		}

		/// <summary>A new folder in the recycle folder, named after the time.</summary>
		private static string newRecycleSubfolder()
		{
			string sBase = Path.Combine(RecycleFolder, DateTime.Now.ToString("yyyyMMdd_HHmmss_fff"));
			string sDir = sBase;
			for (int i = 2; Directory.Exists(sDir); i++)
			{
				sDir = sBase + "_" + i;
			}
			Directory.CreateDirectory(sDir);
			return sDir;
		}

		/// <summary>Moves a folder, also to another volume (copy, then delete).</summary>
		private static void moveDirectory(string sSource, string sTarget)
		{
			try
			{
				Directory.Move(sSource, sTarget);
				return;
			}
			catch (IOException)
			{
				// Different volumes: copied below.
			}
			Directory.CreateDirectory(sTarget);
			foreach (string sFile in Directory.GetFiles(sSource))
			{
				clearReadOnly(sFile);
				File.Move(sFile, Path.Combine(sTarget, Path.GetFileName(sFile)));
			}
			foreach (string sDir in Directory.GetDirectories(sSource))
			{
				moveDirectory(sDir, Path.Combine(sTarget, Path.GetFileName(sDir)));
			}
			Directory.Delete(sSource, true);
		}

		#endregion

		#region Recorder (DPM) folders

		public string DPM2Path
		{
			set { m_sDPM2Path = value ?? ""; }
		}

		/// <summary>
		/// Drops the recorder's own system folders (voice prompts, system files) from a folder list
		/// of the recorder drive.
		/// </summary>
		public string[] ExcludeDpmVoicePromptDirectories(string[] arrDirectories)
		{
			if (arrDirectories == null || m_sDPM2Path.Trim() == "")
			{
				return arrDirectories;
			}
			string sRoot = m_sDPM2Path.Trim().TrimEnd('\\', '/').ToLowerInvariant();
			List<string> lst = new List<string>();
			foreach (string sDir in arrDirectories)
			{
				string sName = Path.GetFileName(sDir.TrimEnd('\\', '/')).ToUpperInvariant();
				bool bOnDevice = sDir.ToLowerInvariant().StartsWith(sRoot);
				if (bOnDevice && (sName == "SYSTEM" || sName == "VOICEPROMPT" || sName == "VOICEPROMPTS" || sName == "PROMPT"))
				{
					continue;
				}
				lst.Add(sDir);
			}
			return lst.ToArray();
		}

		#endregion

		#region Conversion

		public WAVEFORMATEX CustomAudioFormat
		{
			set { m_customAudioFormat = value; }
		}

		/// <summary>
		/// Converts a dictation into CustomAudioFormat, writing "&lt;name&gt;.wav" in sSourceFolder.
		/// Only PCM WAVE sources and PCM targets can be converted here: the same format throws
		/// ExAudioFormatIdentical, anything else ExSPCAPIError(12).
		/// </summary>
		public void Convert(string sSourceFile, string sSourceFolder, AudioFormatHelper.enAudioFormat targetFormat, ref string sTargetFile)
		{
			sTargetFile = "";
			if (!Path.IsPathRooted(sSourceFile))
			{
				sSourceFile = Path.Combine(sSourceFolder, sSourceFile);
			}
			if (!File.Exists(sSourceFile))
			{
				throw new FileNotFoundException("Dictation not found.", sSourceFile);
			}
			WAVEFORMATEX wfx = m_customAudioFormat;
			WaveFormatInfo src;
			long lOffset, lLength;
			bool bWave = WaveFile.tryReadHeader(sSourceFile, out src, out lOffset, out lLength);
			if (wfx.wFormatTag != WaveFile.WAVE_FORMAT_PCM || !bWave || src.FormatTag != WaveFile.WAVE_FORMAT_PCM)
			{
				throw new ExSPCAPIError(12, "This conversion is not supported: only PCM WAVE files can be converted to PCM WAVE.");
			}
			WaveFormatInfo target = WaveFile.pcmFormat(wfx.nChannels, (int)wfx.nSamplesPerSec, wfx.wBitsPerSample);
			if (target.Channels == src.Channels && target.SamplesPerSec == src.SamplesPerSec && target.BitsPerSample == src.BitsPerSample)
			{
				throw new ExAudioFormatIdentical();
			}

			string sTarget = Path.Combine(sSourceFolder, Path.GetFileNameWithoutExtension(sSourceFile) + ".wav");
			bool bSameFile = string.Equals(Path.GetFullPath(sTarget), Path.GetFullPath(sSourceFile), StringComparison.OrdinalIgnoreCase);
			if (!bSameFile && File.Exists(sTarget))
			{
				throw new ExFileExists("The target file exists already.", sTarget);
			}
			string sTmp = sTarget + ".converting";
			bool bDone = WaveFile.convertPcm(sSourceFile, sTmp, target, onProgress);
			if (!bDone)
			{
				return;
			}
			if (bSameFile)
			{
				clearReadOnly(sTarget);
				File.Copy(sTmp, sTarget, true);
				File.Delete(sTmp);
			}
			else
			{
				File.Move(sTmp, sTarget);
				// The properties and the special instruction go along with the new audio file.
				foreach (string sPart in DictationFiles.getParts(sSourceFile))
				{
					if (sPart != sSourceFile)
					{
						string sPartTarget = DictationFiles.getTargetPartName(sSourceFile, sPart, sTarget);
						if (!File.Exists(sPartTarget))
						{
							File.Copy(sPart, sPartTarget);
						}
					}
				}
			}
			if (File.Exists(DictationFiles.getXMLFile(sTarget)))
			{
				UpdateDictationPropertiesWithSoundfileInformation(DictationFiles.getXMLFile(sTarget), sTarget);
			}
			m_control.DeleteFileFromCache(sTarget);
			sTargetFile = sTarget;
		}

		/// <summary>Raises the progress event; true when a handler asked to cancel.</summary>
		private bool onProgress(int iPercent)
		{
			ConversionProgressDelegate handler = ConversionProgressEvent;
			if (handler == null)
			{
				return false;
			}
			ConversionProgressEventArgs e = new ConversionProgressEventArgs(iPercent);
			handler(e);
			return e.Cancel;
		}

		#endregion
	}
}
