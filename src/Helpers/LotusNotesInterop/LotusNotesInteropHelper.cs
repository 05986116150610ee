using System;
using System.IO;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.LotusNotesInterop
{
	/// <summary>
	/// Resolves the Lotus Notes (Domino) interop assembly for the Notes mail plug-in. The assembly
	/// is not shipped in the application folder's probing path but beside the installation, so
	/// the AppDomain's AssemblyResolve handler asks this class for it.
	/// </summary>
	internal sealed class LotusNotesInteropHelper
	{
		/// <summary>
		/// File name of the interop assembly.
		/// </summary>
		private const string INTEROP_DOMINO_FILE_NAME = "Interop.Domino.dll";

		private LotusNotesInteropHelper()
		{
		}

		/// <summary>
		/// Loads Interop.Domino.dll from the installation folder, or from the application folder
		/// when it is not there. Returns null when the file is in neither place or cannot be
		/// loaded; the runtime then reports the assembly as missing.
		/// </summary>
		internal static Assembly loadLotusNotesInterop()
		{
			Trace.LogEnter("LotusNotesInteropHelper", "loadLotusNotesInterop");

			string[] arrFolders = new string[] { "", AppDomain.CurrentDomain.BaseDirectory };
			try
			{
				arrFolders[0] = CommonRegistrySettings.CommonInstance.InstallationPath;
			}
			catch (Exception ex)
			{
				Trace.LogError("Installation path not available: " + ex.Message);
			}

			foreach (string sFolder in arrFolders)
			{
				if (sFolder == null || sFolder == "")
				{
					continue;
				}
				string sFileSpec = Path.Combine(sFolder, INTEROP_DOMINO_FILE_NAME);
				if (!File.Exists(sFileSpec))
				{
					continue;
				}
				try
				{
					return Assembly.LoadFrom(sFileSpec);
				}
				catch (Exception ex)
				{
					Trace.LogError("Unable to load " + sFileSpec + ": " + ex.Message);
				}
			}
			return null;
		}
	}
}
