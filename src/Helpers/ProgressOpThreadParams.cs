namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	using System.Collections.Specialized;
	using System.Threading;
	using System.Windows.Forms;

	using Zentevik.GALNENIA.SpeechExec.Common;
	using Zentevik.GALNENIA.SpeechExec.Common.IDs;
	using Zentevik.GALNENIA.SpeechExec.Common.Property;
	using Zentevik.GALNENIA.SpeechExec.Common.Resources;
	using Zentevik.GALNENIA.SpeechExec.Common.Utility;
	using Zentevik.GALNENIA.SpeechExec.Delivery;
	using Zentevik.GALNENIA.SpeechExec.Delivery.Recipient;
	using Zentevik.GALNENIA.SpeechExec.Dictation;
	using Zentevik.GALNENIA.SpeechExec.Dictation.DeliveryPluginManager;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing;
	using Zentevik.GALNENIA.SpeechExec.DictController;
	using Zentevik.GALNENIA.SpeechExec.DPM;
	using Zentevik.GALNENIA.SpeechExec.Internal;
	using Zentevik.GALNENIA.SpeechExec.Internal.Licensing.IDs;
	using Zentevik.GALNENIA.SpeechExec.Plugin.Delivery;
	using Zentevik.GALNENIA.SpeechExec.Plugin.Delivery.EmailPreConfigurations;
	using Zentevik.GALNENIA.SpeechExec.Shared;
	using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
	using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
	using Zentevik.GALNENIA.SpeechExec.UpdaterSupport.Base;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
	using static Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DictContWrapper;
	using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
	using Zentevik.GALNENIA.UI.Resources;

	using Resources = Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

	#region class ProgressOpThreadParamWithResultFiles
	/// <summary>
	/// ProgressOpThreadParam extension which stores info about files resulted from the operation
	/// </summary>
	internal class ProgressOpThreadParamWithResultFiles : ProgressOpThreadParamBase
	{
		/// <summary>
		/// Maps each file taken into the operation to its resulting file. It stays null until the
		/// operation fills it, so readers must check for null.
		/// </summary>
		internal NameValueCollection FilesInOperation = null;
	}
	#endregion


	#region class FileOpThreadParam
	/// <summary>
	/// Thread parameter as used by FileOpBase's thread methods
	/// </summary>
	internal class FileOpThreadParam : ProgressOpThreadParamWithResultFiles
	{
		/// <summary>
		/// true means fileSpecificDestFolders property will be used as source of the target folders (i.e. the variable after will be used internally)
		/// </summary>
		internal bool UseFileSpecificDestFolders = false;

		/// <summary>
		/// the destination folders array in copy/move to file specific folder mode
		/// </summary>
		internal string[] FileSpecificDestFolders = null;

		/// <summary>
		/// true if the operation was aborted by the user via the dialog box
		/// </summary>
		internal bool UserAborted = false;

		/// <summary>
		/// denotes move operation if true
		/// </summary>
		internal bool DeleteSourceFiles = false;

		/// <summary>
		/// denotes if the user choice dialogs were not displayed because the source dictation was optionally the only one and didn't exist the destination
		/// </summary>
		internal bool AutoDismiss = false;

		/// <summary>
		/// denotes if converting from DS2 to DSS is needed (usually yes). For example DPM downloads DS2s...
		/// </summary>
		internal bool ConvertDS2ToDSS = true;

		/// <summary>
		/// Set only for downloads from the DPM. A DPM download usually also clears ConvertDS2ToDSS,
		/// because those files arrive as DS2.
		/// </summary>
		internal bool isDPMDownload = false;

		/// <summary>
		/// Reports per-file progress to the dialog, for example "a.dss 40%", and moves the bar to
		/// the same percentage. It does nothing when no progress callback is attached.
		/// </summary>
		internal void OnProgress(string fileName, int progressPercentage)
		{
			if (ProgressCallback != null)
			{
					ProgressCallback.SetProgressLabel(fileName +
						string.Format(" {0}%", progressPercentage));

					// StepTo takes the raw 0 to 100 value, so callers must pass a percentage and
					// not a byte count.
					ProgressCallback.StepTo(progressPercentage);
			}
		}
	}
	#endregion


	#region class SuccessfullyQueuedThreadParamBase
	/// <summary>
	/// base class of the file operation thread parameters with/without the distribution settings
	/// </summary>
	internal class SuccessfullyQueuedThreadParamBase : FileOpThreadParam
	{
		/// <summary>
		/// this collection will contain the successfully queued files
		/// </summary>
		internal StringCollection SuccessfullyQueuedFiles = new StringCollection();
	}
	#endregion


	#region class ChangeDictationStateThreadParam
	/// <summary>
	/// thread parameter of the dictation state change operation
	/// </summary>
	internal class ChangeDictationStateThreadParam : ProgressOpThreadParamBase
	{
		/// <summary>
		/// the state the dictations are set to
		/// </summary>
		internal enDictationState NewState = (enDictationState)(-1);

		/// <summary>
		/// true if the dictation position is reset as well
		/// </summary>
		internal bool ResetDictationPosition = true;
	}
	#endregion


	#region class ConvertFileOpThreadParam
	/// <summary>
	/// thread parameter of the file conversion operation
	/// </summary>
	internal class ConvertFileOpThreadParam : FileOpThreadParam
	{
	}
	#endregion


	#region class DeleteFilesThreadParam
	/// <summary>
	/// thread parameter of the file deletion operation
	/// </summary>
	internal class DeleteFilesThreadParam : ProgressOpThreadParamBase
	{
		/// <summary>
		/// the deleted files grouped by folder
		/// </summary>
		internal FilesByFolderCollection DeletedFiles = null;

		/// <summary>
		/// true if the files are moved to the recycle bin
		/// </summary>
		internal bool DeleteToRecycleBin = false;
	}
	#endregion


	#region class DeliveryThreadParam
	/// <summary>
	/// thread parameter of the delivery operation
	/// </summary>
	internal class DeliveryThreadParam : SuccessfullyQueuedThreadParamBase
	{
		/// <summary>
		/// The delivery channels are independent flags, so e-mail and FTP may both be requested for
		/// the same files.
		/// </summary>
		internal bool DoEMail = false;
		internal bool DoFTP = false;
		/// <summary>
		/// An empty ID means no e-mail plugin has been chosen yet.
		/// </summary>
		internal string EmailPluginID = "";
		internal string PreConfEmailContents = "";
		internal bool AlwaysDispEmailDialog = false;
	}
	#endregion


	#region class PurgeThreadParam
	/// <summary>
	/// thread parameter of the purge operation
	/// </summary>
	internal class PurgeThreadParam : ProgressOpThreadParamBase
	{
		/// <summary>
		/// Age threshold in days for the purge. Zero is the default until the caller sets a value.
		/// </summary>
		internal int PurgeDays = 0;
		/// <summary>
		/// Started and Finished are tracked separately, so a caller can tell whether the purge
		/// never began or began but did not complete.
		/// </summary>
		internal bool PurgeStarted = false;
		internal bool PurgeFinished = false;
	}
	#endregion
}
