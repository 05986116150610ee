// Part of the stand-in for the SpeechExec DictController library, written from this program's
// calls: watching of dictation folders. Each watched folder gets a FileSystemWatcher (and the
// optional polling timer); a change leads, after a short quiet time, to a rescan of the folder
// whose differences are raised as new / edited / deleted dictation and deleted / disconnected
// directory events through DictationPropertyControl.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
	/// <summary>
	/// Watches folders by handle.
	/// </summary>
	internal sealed class DirectoryController : IDirectoryController
	{
		#region Constants

		/// <summary>Quiet time after the last file system notification before the folder is rescanned (ms).</summary>
		private const int RESCAN_DELAY_MS = 400;

		#endregion

		#region Nested types

		/// <summary>What the rescan compares for one dictation.</summary>
		private struct FileStamp
		{
			internal DateTime AudioWrite;
			internal long AudioLength;
			internal DateTime XMLWrite;
			internal DateTime SpecInstrWrite;

			internal bool sameAs(FileStamp other)
			{
				return AudioWrite == other.AudioWrite && AudioLength == other.AudioLength
					&& XMLWrite == other.XMLWrite && SpecInstrWrite == other.SpecInstrWrite;
			}
		}

		/// <summary>The state of one watched folder.</summary>
		private sealed class WatchedDirectory
		{
			internal int Handle;
			internal string Path;
			internal bool Recursive;
			internal bool Connected = true;
			internal FileSystemWatcher Watcher;
			internal Timer RescanTimer;
			internal Dictionary<string, FileStamp> Files = new Dictionary<string, FileStamp>(StringComparer.OrdinalIgnoreCase);
			internal List<string> Directories = new List<string>();
			internal readonly object Lock = new object();
		}

		/// <summary>One change found by a rescan.</summary>
		private struct Change
		{
			internal int Kind;   // 0 new, 1 edited, 2 deleted dictation, 3 deleted directory, 4 connection state
			internal string Path;
			internal bool Connected;
		}

		#endregion

		#region Member variables

		private readonly DictationPropertyControl m_control;
		private readonly Dictionary<int, WatchedDirectory> m_dicWatched = new Dictionary<int, WatchedDirectory>();
		private int m_iLastHandle = 0;
		private bool m_bPollingEnabled = false;
		private int m_iPollingInterval = 10000;
		private Timer m_pollTimer;
		private readonly System.Windows.Forms.Control m_uiThreadControl;

		#endregion

		/// <summary>
		/// The events are raised on the thread that created the controller (the program's UI
		/// thread), in the order the changes were found.
		/// </summary>
		internal DirectoryController(DictationPropertyControl control)
		{
			m_control = control;
			m_uiThreadControl = new System.Windows.Forms.Control();
			IntPtr hCreated = m_uiThreadControl.Handle;
		}

		#region IDirectoryController

		/// <summary>
		/// Starts watching a folder; the handle identifies it in the property controller's events.
		/// </summary>
		public void AddDirectory(ref int iHandle, string sPath, bool bRecursive)
		{
			if (!Directory.Exists(sPath))
			{
				throw new DirectoryNotFoundException("Folder not found: " + sPath);
			}
			WatchedDirectory wd = new WatchedDirectory();
			wd.Path = sPath;
			wd.Recursive = bRecursive;
			lock (m_dicWatched)
			{
				wd.Handle = ++m_iLastHandle;
				m_dicWatched[wd.Handle] = wd;
			}
			scan(wd, wd.Files, wd.Directories);
			wd.RescanTimer = new Timer(onRescanTimer, wd, Timeout.Infinite, Timeout.Infinite);
			try
			{
				FileSystemWatcher fsw = new FileSystemWatcher(sPath);
				fsw.IncludeSubdirectories = bRecursive;
				fsw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.Size;
				FileSystemEventHandler onChange = delegate(object sender, FileSystemEventArgs e) { scheduleRescan(wd); };
				fsw.Created += onChange;
				fsw.Changed += onChange;
				fsw.Deleted += onChange;
				fsw.Renamed += delegate(object sender, RenamedEventArgs e) { scheduleRescan(wd); };
				fsw.Error += delegate(object sender, ErrorEventArgs e) { scheduleRescan(wd); };
				fsw.EnableRaisingEvents = true;
				wd.Watcher = fsw;
			}
			catch (Exception ex)
			{
				// Without a watcher (e.g. some network shares) the folder is only polled.
				System.Diagnostics.Trace.WriteLine("DirectoryController: no watcher for " + sPath + ": " + ex.Message);
			}
			iHandle = wd.Handle;
		}

		public void RemoveDirectory(int iHandle)
		{
			WatchedDirectory wd;
			lock (m_dicWatched)
			{
				if (!m_dicWatched.TryGetValue(iHandle, out wd))
				{
					return;
				}
				m_dicWatched.Remove(iHandle);
			}
			stopWatching(wd);
		}

		/// <summary>Polling rescans every watched folder at the polling interval.</summary>
		public bool PollingEnabled
		{
			set
			{
				m_bPollingEnabled = value;
				updatePollTimer();
			}
		}

		public int PollingIntervall
		{
			get { return m_iPollingInterval; }
			set
			{
				m_iPollingInterval = Math.Max(500, value);
				updatePollTimer();
			}
		}

		public void DeInitialize()
		{
			List<WatchedDirectory> lst;
			lock (m_dicWatched)
			{
				lst = new List<WatchedDirectory>(m_dicWatched.Values);
				m_dicWatched.Clear();
			}
			foreach (WatchedDirectory wd in lst)
			{
				stopWatching(wd);
			}
			m_bPollingEnabled = false;
			updatePollTimer();
		}

		#endregion

		#region Watching

		private static void stopWatching(WatchedDirectory wd)
		{
			if (wd.Watcher != null)
			{
				wd.Watcher.EnableRaisingEvents = false;
				wd.Watcher.Dispose();
				wd.Watcher = null;
			}
			if (wd.RescanTimer != null)
			{
				wd.RescanTimer.Dispose();
				wd.RescanTimer = null;
			}
		}

		private void scheduleRescan(WatchedDirectory wd)
		{
			Timer t = wd.RescanTimer;
			if (t != null)
			{
				try
				{
					t.Change(RESCAN_DELAY_MS, Timeout.Infinite);
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		private void updatePollTimer()
		{
			lock (m_dicWatched)
			{
				if (m_bPollingEnabled)
				{
					if (m_pollTimer == null)
					{
						m_pollTimer = new Timer(onPollTimer, null, m_iPollingInterval, m_iPollingInterval);
					}
					else
					{
						m_pollTimer.Change(m_iPollingInterval, m_iPollingInterval);
					}
				}
				else if (m_pollTimer != null)
				{
					m_pollTimer.Dispose();
					m_pollTimer = null;
				}
			}
		}

		private void onPollTimer(object state)
		{
			List<WatchedDirectory> lst;
			lock (m_dicWatched)
			{
				lst = new List<WatchedDirectory>(m_dicWatched.Values);
			}
			foreach (WatchedDirectory wd in lst)
			{
				rescan(wd);
			}
		}

		private void onRescanTimer(object state)
		{
			rescan((WatchedDirectory)state);
		}

		/// <summary>
		/// Compares the folder with its last picture and raises the differences. The events are
		/// raised outside the folder's lock.
		/// </summary>
		private void rescan(WatchedDirectory wd)
		{
			List<Change> lstChanges = new List<Change>();
			lock (wd.Lock)
			{
				lock (m_dicWatched)
				{
					if (!m_dicWatched.ContainsKey(wd.Handle))
					{
						return;
					}
				}
				bool bExists = Directory.Exists(wd.Path);
				if (bExists != wd.Connected)
				{
					wd.Connected = bExists;
					Change c = new Change();
					c.Kind = 4;
					c.Path = wd.Path;
					c.Connected = bExists;
					lstChanges.Add(c);
					wd.Files.Clear();
					wd.Directories.Clear();
					if (bExists)
					{
						scan(wd, wd.Files, wd.Directories);
					}
				}
				else if (bExists)
				{
					Dictionary<string, FileStamp> dicNew = new Dictionary<string, FileStamp>(StringComparer.OrdinalIgnoreCase);
					List<string> lstDirs = new List<string>();
					scan(wd, dicNew, lstDirs);

					// The dictations of a folder that went (e.g. moved away as a whole) are reported
					// one by one, before the folder itself, as they are for a folder emptied file by file.
					foreach (string sFile in wd.Files.Keys)
					{
						if (!dicNew.ContainsKey(sFile))
						{
							lstChanges.Add(newChange(2, sFile));
						}
					}
					List<string> lstGoneDirs = new List<string>();
					foreach (string sDir in wd.Directories)
					{
						if (!lstDirs.Contains(sDir) && !isBelowAny(sDir, lstGoneDirs))
						{
							lstGoneDirs.Add(sDir);
							Change c = new Change();
							c.Kind = 3;
							c.Path = sDir;
							lstChanges.Add(c);
						}
					}
					foreach (KeyValuePair<string, FileStamp> kv in dicNew)
					{
						FileStamp old;
						if (!wd.Files.TryGetValue(kv.Key, out old))
						{
							lstChanges.Add(newChange(0, kv.Key));
						}
						else if (!old.sameAs(kv.Value))
						{
							lstChanges.Add(newChange(1, kv.Key));
						}
					}
					wd.Files = dicNew;
					wd.Directories = lstDirs;
				}
			}
			foreach (Change c in lstChanges)
			{
				if (m_uiThreadControl.InvokeRequired)
				{
					m_uiThreadControl.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate { raise(wd.Handle, c); });
				}
				else
				{
					raise(wd.Handle, c);
				}
			}
		}

		private static Change newChange(int iKind, string sPath)
		{
			Change c = new Change();
			c.Kind = iKind;
			c.Path = sPath;
			return c;
		}

		private void raise(int iHandle, Change c)
		{
			try
			{
				switch (c.Kind)
				{
					case 0:
					case 1:
						{
							IDictationProperty prop = m_control.loadProperty(c.Path);
							if (prop != null)
							{
								m_control.DeleteFileFromCache(c.Path);
								if (c.Kind == 0)
								{
									m_control.raiseNewDictation(iHandle, prop);
								}
								else
								{
									m_control.raiseEditedDictation(iHandle, prop);
								}
							}
							break;
						}
					case 2:
						m_control.DeleteFileFromCache(c.Path);
						m_control.raiseDeletedDictation(iHandle, c.Path);
						break;
					case 3:
						m_control.raiseDeletedDirectory(iHandle, c.Path);
						break;
					default:
						m_control.raiseChangedStateDirectory(iHandle, c.Path, c.Connected);
						break;
				}
			}
			catch (Exception ex)
			{
				// A file that vanished again, or a failing handler, must not stop the other events.
				System.Diagnostics.Trace.WriteLine("DirectoryController: " + c.Path + ": " + ex.Message);
			}
		}

		private static bool isBelowAny(string sPath, List<string> lstDirs)
		{
			foreach (string sDir in lstDirs)
			{
				if (sPath.StartsWith(sDir + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)
					|| sPath.StartsWith(sDir + "\\", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Takes the picture of a folder: its dictations (audio files and stand-alone property
		/// files) with their time stamps, and its subfolders when watched recursively.
		/// </summary>
		private static void scan(WatchedDirectory wd, Dictionary<string, FileStamp> dicFiles, List<string> lstDirs)
		{
			foreach (string sFile in DictationPropertyControl.listDictationFiles(wd.Path, wd.Recursive, lstDirs))
			{
				FileStamp stamp = new FileStamp();
				try
				{
					FileInfo fi = new FileInfo(sFile);
					stamp.AudioWrite = fi.LastWriteTimeUtc;
					stamp.AudioLength = fi.Exists ? fi.Length : -1;
					if (DictationFiles.isAudioFile(sFile))
					{
						string sXML = DictationFiles.getXMLFile(sFile);
						stamp.XMLWrite = File.Exists(sXML) ? File.GetLastWriteTimeUtc(sXML) : DateTime.MinValue;
						string sSI = DictationFiles.getSpecialInstructionFile(sFile);
						stamp.SpecInstrWrite = (sSI != "") ? File.GetLastWriteTimeUtc(sSI) : DateTime.MinValue;
					}
				}
				catch (IOException)
				{
				}
				dicFiles[sFile] = stamp;
			}
		}

		#endregion
	}
}
