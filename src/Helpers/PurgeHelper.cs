using System;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Helper functionality for handling purged files
    /// </summary>
	internal sealed class PurgeHelper
	{
        /// <summary>
        /// Hidden 
        /// </summary>
        internal PurgeHelper()
        {
        }
        /// <summary>
        /// Starts purge process for dictations.
        /// </summary>
        /// <param name="iDays">Delete older files than specified days.</param>
		internal static void startPurge(int iDays)
		{
			// The archive root comes from settings; only its ARCH_* subfolders are ever considered
			// for deletion.
			string sPath = UserSettController.QuickAccess.COMMON_ARCHIVE_PATH;

			//check if directory exists
			if( false == DirectoryHelper.directoryExists( sPath ) )
			{
                Trace.LogWarning(string.Format("PurgeHelper.startPurge: directory \"{0}\" doesn't exist!", sPath));
				return;
			}
			Trace.Log( "startPurge" );

			PurgeThreadParam threadParam = new PurgeThreadParam();
			threadParam.FileSpecs = new string[] { sPath };
			threadParam.PurgeDays = iDays;
 
			//Wait until worker thread finishes
			using( FrmProgressWindow frm = new FrmProgressWindow() ) 
			{
				frm.CancelButtonEnabled = true;
                frm.Text = ResManWLStrings.GetString(WLResIDs.PROGRESS_TITLE_PURGING);
				threadParam.ProgressCallback = frm;

				// The worker runs on the thread pool while ShowDialog blocks here, so the dialog
				// stays responsive and can report progress or take a cancel; the form is disposed
				// only after the dialog closes.
				System.Threading.ThreadPool.QueueUserWorkItem(Purge, threadParam);

				frm.ShowDialog( WorklistMainClass.I.MainForm );
			}

        }

		/// <summary>
		/// Worker-thread body for startPurge; threadParam must be a PurgeThreadParam whose
		/// FileSpecs holds the archive root first.
		/// </summary>
		private static void Purge( object threadParam )
		{
			PurgeThreadParam param = threadParam as PurgeThreadParam;
			if( null == param )
				return;
			
			param.PurgeStarted = false;
			param.PurgeFinished = false;

			string sPath = param.FileSpecs[0];
			int iDays = param.PurgeDays;

			if( false == System.IO.Directory.Exists( sPath ) )
				return;

			bool bCanceled = false;

			try
			{
				DateTime dtCurTime = DateTime.Today;

				//get dirs, total progress steps is set according to that
				string[] arrDirs = System.IO.Directory.GetDirectories(sPath, "ARCH_*.");
				// With no matching folders the progress callback is never begun, yet End still
				// runs in the finally block below.
				if( arrDirs.Length > 0 )
				{
					param.ProgressCallback.Begin( 0, arrDirs.Length );
				}
				else
				{
					return;
				}

				//signal that we are starting, because no 
				//files might be deleted
				param.PurgeStarted = true;

				string sDateSubfolder;
				bool bSuccesfulParse;
				DateTime dtParsedDate;
				foreach( string sDir in arrDirs )
				{
					if( param.ProgressCallback.IsAborting ) 
						break;

					try
					{
						// it's possible that user pressed the cancel button,
						// however we have to finish first the directory deletion
						// operation that we've started
						if( false == param.ProgressCallback.IsAborting )
							param.ProgressCallback.SetProgressLabel( DirectoryHelper.getLastDirectoryName(sDir) );

						// Takes everything after the last "ARCH_", e.g. "...\ARCH_20240115" yields
						// "20240115" for Parse.
						sDateSubfolder = sDir.Substring( sDir.LastIndexOf( "ARCH_" ) + "ARCH_".Length );

						bSuccesfulParse = false;
						dtParsedDate = DateTime.MaxValue;
						try
						{
							// Folders whose suffix is not a valid yyyyMMdd date throw here and are
							// skipped rather than deleted.
							dtParsedDate = PurgeHelper.Parse(sDateSubfolder);
							bSuccesfulParse = true;
						}
						catch
						{
						}

						// A folder dated the 1st with iDays = 30 is deleted from the 31st onward,
						// since the comparison is against today's midnight.
						if( true == bSuccesfulParse && (dtParsedDate.AddDays(iDays) <= dtCurTime ) )
						{
                            DirectoryHelper.deleteDirectorySafe(sDir, true); // safe and recursive deletion of directory
						}
					}
					catch(Exception e)
					{
                        // One failing folder is logged and the loop moves on to the rest.
                        Trace.LogError(e);
					}

					if( true == bCanceled || param.ProgressCallback.IsAborting ) 
						break;

					param.ProgressCallback.Increment( 1 );
				}

				//purge finished successfully
				param.PurgeFinished = true;
			}
			finally
			{
				param.ProgressCallback.End();
			}
		}


        /// <summary>
        /// Parses a subdirname and returns its creationdate as DateTime
        /// </summary>
        /// <param name="a_sDate">Date string</param>
        /// <returns></returns>
        internal static DateTime Parse(string a_sDate)
		{
            // Expects at least eight leading digits as yyyyMMdd; shorter or non-numeric input, or
            // an invalid date, throws.
            DateTime dt = new DateTime(Convert.ToInt32(a_sDate.Substring(0, 4)),
                Convert.ToInt32(a_sDate.Substring(4, 2)),
                Convert.ToInt32(a_sDate.Substring(6, 2)));

			return dt;
		}
	}
}
