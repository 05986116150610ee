// Stand-in for the SpeechExec DictController library's property engine (DictationPropertyControl),
// written from this program's calls: it loads the property configuration, reads dictations and
// folders of dictations, keeps a cache of read properties (in memory, keyed by path and file
// times) and raises the changes found by its directory controller.
using System;
using System.Collections.Generic;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
	/// <summary>
	/// The ref forms of the property engine's getters. C# cannot overload on ref/out and the
	/// program calls both, so the ref forms live in this base class and the out forms in
	/// DictationPropertyControl.
	/// </summary>
	public abstract class DictationPropertyControlBase
	{
		/// <summary>
		/// Properties of a dictation (audio file or property file); null for files that are no
		/// dictation. A missing file throws.
		/// </summary>
		public void GetDictationProperty(string sFile, ref IDictationProperty prop)
		{
			prop = getDictationProperty(sFile);
		}

		/// <summary>
		/// Properties of every dictation in the folder (and its subfolders when bRecursive); an
		/// empty array when there is none.
		/// </summary>
		public void GetDictationPropertiesOfAllFiles(string sFolder, bool bUseCache, ref IDictationProperty[] arrResult, bool bRecursive)
		{
			arrResult = getDictationPropertiesOfAllFiles(sFolder, bUseCache, bRecursive);
		}

		protected abstract IDictationProperty getDictationProperty(string sFile);

		protected abstract IDictationProperty[] getDictationPropertiesOfAllFiles(string sFolder, bool bUseCache, bool bRecursive);
	}

	/// <summary>
	/// The dictation property engine.
	/// </summary>
	public class DictationPropertyControl : DictationPropertyControlBase, IDictationPropertyControl
	{
		#region Nested types

		/// <summary>A cached property object with the file times it was read at.</summary>
		private sealed class CacheEntry
		{
			internal DateTime AudioWrite;
			internal DateTime XMLWrite;
			internal DateTime SpecInstrWrite;
			internal DictationProperty Property;
		}

		#endregion

		#region Member variables

		private DictationPropertyConfiguration m_config;
		private DictationFileManager m_fileManager;
		private DirectoryController m_dirController;
		private bool m_bSupportMixedEnvironment = true;
		private string m_sDPM2Path = "";
		private string m_sCacheConfigFile = "";
		private readonly Dictionary<string, CacheEntry> m_dicCache = new Dictionary<string, CacheEntry>(StringComparer.OrdinalIgnoreCase);

		#endregion

		#region Events

		public event NewDictationDelegate NewDictationEvent;
		public event EditedDictationDelegate EditedDictationEvent;
		public event LockedDictationDelegate LockedDictationEvent;
		public event UnlockedDictationDelegate UnlockedDictationEvent;
		public event DeletedDictationDelegate DeletedDictationEvent;
		public event DeletedDirectoryDelegate DeletedDirectoryEvent;
		public event ChangedStateDirectoryDelegate ChangedStateDirectoryEvent;

		internal void raiseNewDictation(int iHandle, IDictationProperty prop)
		{
			NewDictationDelegate handler = NewDictationEvent;
			if (handler != null)
			{
				handler(iHandle, prop);
			}
		}

		internal void raiseEditedDictation(int iHandle, IDictationProperty prop)
		{
			EditedDictationDelegate handler = EditedDictationEvent;
			if (handler != null)
			{
				handler(iHandle, prop);
			}
		}

		internal void raiseDeletedDictation(int iHandle, string sFile)
		{
			DeletedDictationDelegate handler = DeletedDictationEvent;
			if (handler != null)
			{
				handler(iHandle, sFile);
			}
		}

		internal void raiseDeletedDirectory(int iHandle, string sDirectory)
		{
			DeletedDirectoryDelegate handler = DeletedDirectoryEvent;
			if (handler != null)
			{
				handler(iHandle, sDirectory);
			}
		}

		internal void raiseChangedStateDirectory(int iHandle, string sDirectory, bool bConnected)
		{
			ChangedStateDirectoryDelegate handler = ChangedStateDirectoryEvent;
			if (handler != null)
			{
				handler(iHandle, sDirectory, bConnected);
			}
		}

		#endregion

		#region Initialization

		public DictationPropertyControl()
		{
		}

		/// <summary>
		/// Loads the property configuration; throws ExInvalidPropertyConfig when the file is
		/// damaged, outdated or lacks required properties.
		/// </summary>
		public void Initialize(string sPropConfigFile)
		{
			if (!File.Exists(sPropConfigFile))
			{
				throw new FileNotFoundException("Dictation property configuration not found.", sPropConfigFile);
			}
			m_config = new DictationPropertyConfiguration(sPropConfigFile);
			lock (m_dicCache)
			{
				m_dicCache.Clear();
			}
		}

		public void DeInitialize()
		{
			if (m_dirController != null)
			{
				m_dirController.DeInitialize();
				m_dirController = null;
			}
			lock (m_dicCache)
			{
				m_dicCache.Clear();
			}
		}

		/// <summary>Accept dictations of the different recorder generations side by side.</summary>
		public bool SupportMixedEnvironment
		{
			get { return m_bSupportMixedEnvironment; }
			set { m_bSupportMixedEnvironment = value; }
		}

		/// <summary>Drive of the connected recorder ("" when none); its files are not cached.</summary>
		public string DPM2Path
		{
			set { m_sDPM2Path = value ?? ""; }
		}

		internal DictationPropertyConfiguration Configuration
		{
			get
			{
				if (m_config == null)
				{
					throw new InvalidOperationException("DictationPropertyControl is not initialized.");
				}
				return m_config;
			}
		}

		public void GetDictationFileManager(ref IDictationFileManager fileManager)
		{
			if (m_fileManager == null)
			{
				m_fileManager = new DictationFileManager(this);
			}
			fileManager = m_fileManager;
		}

		public void GetDictationPropertyConfiguration(ref IDictationPropertyConfiguration config)
		{
			config = Configuration;
		}

		public void GetDirectoryController(ref IDirectoryController dirController)
		{
			if (m_dirController == null)
			{
				m_dirController = new DirectoryController(this);
			}
			dirController = m_dirController;
		}

		#endregion

		#region Reading dictations

		/// <summary>The out form of DictationPropertyControlBase.GetDictationProperty.</summary>
		public void GetDictationProperty(string sFile, out IDictationProperty prop)
		{
			prop = getDictationProperty(sFile);
		}

		/// <summary>The out form of DictationPropertyControlBase.GetDictationPropertiesOfAllFiles.</summary>
		public void GetDictationPropertiesOfAllFiles(string sFolder, bool bUseCache, out IDictationProperty[] arrResult, bool bRecursive)
		{
			arrResult = getDictationPropertiesOfAllFiles(sFolder, bUseCache, bRecursive);
		}

		protected override IDictationProperty getDictationProperty(string sFile)
		{
			return loadProperty(sFile);
		}

		/// <summary>
		/// Reads a dictation: audio files (not special instructions) and property files; null for
		/// anything else. A missing file throws.
		/// </summary>
		internal DictationProperty loadProperty(string sFile)
		{
			if (string.IsNullOrEmpty(sFile))
			{
				return null;
			}
			bool bXML = sFile.EndsWith(".xml", StringComparison.OrdinalIgnoreCase);
			if (!bXML && !DictationFiles.isAudioFile(sFile))
			{
				return null;
			}
			if (!File.Exists(sFile))
			{
				throw new FileNotFoundException("Dictation not found.", sFile);
			}
			if (bXML)
			{
				return DictationProperty.loadForXML(Configuration, sFile);
			}
			if (DictationFiles.isSpecialInstructionFile(sFile))
			{
				return null;
			}
			return DictationProperty.loadForAudio(Configuration, sFile);
		}

		protected override IDictationProperty[] getDictationPropertiesOfAllFiles(string sFolder, bool bUseCache, bool bRecursive)
		{
			List<IDictationProperty> lst = new List<IDictationProperty>();
			if (string.IsNullOrEmpty(sFolder) || !Directory.Exists(sFolder))
			{
				return lst.ToArray();
			}
			bool bCacheable = !isDPMPath(sFolder);
			foreach (string sFile in listDictationFiles(sFolder, bRecursive, null))
			{
				try
				{
					DictationProperty prop = null;
					if (bUseCache && bCacheable)
					{
						prop = getFromCache(sFile);
					}
					if (prop == null)
					{
						prop = loadProperty(sFile);
						if (prop != null && bCacheable)
						{
							SaveFileToCache(prop);
						}
					}
					if (prop != null)
					{
						lst.Add(prop);
					}
				}
				catch (IOException)
				{
					// Vanished or unreadable meanwhile: not listed.
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
			return lst.ToArray();
		}

		/// <summary>
		/// The dictations of a folder: audio files that are no special instruction, and property
		/// files that have no audio file (stand-alone property files, e.g. notifications).
		/// Subfolders are added to lstDirectories when it is given.
		/// </summary>
		internal static List<string> listDictationFiles(string sFolder, bool bRecursive, List<string> lstDirectories)
		{
			List<string> lst = new List<string>();
			string[] arrFiles;
			try
			{
				arrFiles = Directory.GetFiles(sFolder);
			}
			catch (IOException)
			{
				return lst;
			}
			catch (UnauthorizedAccessException)
			{
				return lst;
			}
			Array.Sort(arrFiles, StringComparer.OrdinalIgnoreCase);
			foreach (string sFile in arrFiles)
			{
				if (DictationFiles.isAudioFile(sFile))
				{
					if (!DictationFiles.isSpecialInstructionFile(sFile))
					{
						lst.Add(sFile);
					}
				}
				else if (sFile.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
				{
					string sAudio = sFile.Substring(0, sFile.Length - 4);
					if (!(DictationFiles.isAudioFile(sAudio) && File.Exists(sAudio)) && isPropertyFile(sFile))
					{
						lst.Add(sFile);
					}
				}
			}
			if (bRecursive)
			{
				string[] arrDirs;
				try
				{
					arrDirs = Directory.GetDirectories(sFolder);
				}
				catch (IOException)
				{
					return lst;
				}
				catch (UnauthorizedAccessException)
				{
					return lst;
				}
				foreach (string sDir in arrDirs)
				{
					if (lstDirectories != null)
					{
						lstDirectories.Add(sDir);
					}
					lst.AddRange(listDictationFiles(sDir, true, lstDirectories));
				}
			}
			return lst;
		}

		/// <summary>True for an .xml file whose root element is that of a property file.</summary>
		private static bool isPropertyFile(string sXMLFile)
		{
			try
			{
				using (System.Xml.XmlReader r = System.Xml.XmlReader.Create(sXMLFile))
				{
					return r.MoveToContent() == System.Xml.XmlNodeType.Element && r.Name == DictationProperty.ROOT_ELEMENT;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>Audio format of a dictation (known for WAVE files only).</summary>
		public void GetDictationFileAudioInformation(string sFile, ref IDictationFileAudioInformation info)
		{
			if (!File.Exists(sFile))
			{
				throw new FileNotFoundException("Dictation not found.", sFile);
			}
			WaveFormatInfo fmt;
			long lOffset, lLength;
			if (!WaveFile.tryReadHeader(sFile, out fmt, out lOffset, out lLength))
			{
				fmt = new WaveFormatInfo();
			}
			info = new DictationFileAudioInformation(fmt.FormatTag, fmt.SamplesPerSec);
		}

		public DictationInformation GetDictationInformation(string sFile)
		{
			IDictationFileAudioInformation audio = null;
			GetDictationFileAudioInformation(sFile, ref audio);
			return new DictationInformation(loadProperty(sFile), audio);
		}

		private bool isDPMPath(string sPath)
		{
			string sDPM = m_sDPM2Path.Trim().TrimEnd('\\', '/');
			return sDPM != "" && sPath.StartsWith(sDPM, StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		#region Cache

		/// <summary>
		/// Sets up the cache. The cache is kept in memory for the session; the configuration
		/// file's folder is created for it.
		/// </summary>
		public void InitalizeCache(string sCacheConfigFile)
		{
			m_sCacheConfigFile = sCacheConfigFile ?? "";
			string sDir = Path.GetDirectoryName(m_sCacheConfigFile);
			if (!string.IsNullOrEmpty(sDir) && !Directory.Exists(sDir))
			{
				Directory.CreateDirectory(sDir);
			}
			lock (m_dicCache)
			{
				m_dicCache.Clear();
			}
		}

		/// <summary>Nothing to write: the in-memory cache ends with the session.</summary>
		public void SaveCache()
		{
		}

		/// <summary>Stores a property object read by the program (not for the recorder drive).</summary>
		public void SaveFileToCache(IDictationProperty prop)
		{
			DictationProperty dp = prop as DictationProperty;
			if (dp == null)
			{
				return;
			}
			string sKey = (dp.DictationFileName != "") ? dp.DictationFileName : dp.XMLFileName;
			if (sKey == "" || isDPMPath(sKey))
			{
				return;
			}
			CacheEntry entry = new CacheEntry();
			stamp(sKey, out entry.AudioWrite, out entry.XMLWrite, out entry.SpecInstrWrite);
			entry.Property = dp.clone();
			lock (m_dicCache)
			{
				m_dicCache[sKey] = entry;
			}
		}

		public void DeleteFileFromCache(string sFile)
		{
			if (sFile == null)
			{
				return;
			}
			lock (m_dicCache)
			{
				m_dicCache.Remove(sFile);
			}
		}

		/// <summary>A copy of the cached object when the files did not change since; else null.</summary>
		private DictationProperty getFromCache(string sFile)
		{
			CacheEntry entry;
			lock (m_dicCache)
			{
				if (!m_dicCache.TryGetValue(sFile, out entry))
				{
					return null;
				}
			}
			DateTime dtAudio, dtXML, dtSI;
			stamp(sFile, out dtAudio, out dtXML, out dtSI);
			if (dtAudio != entry.AudioWrite || dtXML != entry.XMLWrite || dtSI != entry.SpecInstrWrite)
			{
				DeleteFileFromCache(sFile);
				return null;
			}
			return entry.Property.clone();
		}

		private static void stamp(string sFile, out DateTime dtAudio, out DateTime dtXML, out DateTime dtSI)
		{
			dtAudio = File.Exists(sFile) ? File.GetLastWriteTimeUtc(sFile) : DateTime.MinValue;
			dtXML = DateTime.MinValue;
			dtSI = DateTime.MinValue;
			if (DictationFiles.isAudioFile(sFile))
			{
				string sXML = DictationFiles.getXMLFile(sFile);
				if (File.Exists(sXML))
				{
					dtXML = File.GetLastWriteTimeUtc(sXML);
				}
				string sSI = DictationFiles.getSpecialInstructionFile(sFile);
				if (sSI != "")
				{
					dtSI = File.GetLastWriteTimeUtc(sSI);
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// Audio format of a dictation file.
	/// </summary>
	internal sealed class DictationFileAudioInformation : IDictationFileAudioInformation
	{
		private readonly ushort m_wFormatTag;
		private readonly uint m_nSamplesPerSec;

		internal DictationFileAudioInformation(ushort wFormatTag, uint nSamplesPerSec)
		{
			m_wFormatTag = wFormatTag;
			m_nSamplesPerSec = nSamplesPerSec;
		}

		public ushort FormatTag { get { return m_wFormatTag; } }

		public uint SamplesPerSec { get { return m_nSamplesPerSec; } }
	}
}
