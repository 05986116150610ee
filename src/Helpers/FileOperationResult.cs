namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	using System;
	using System.IO;

	using Zentevik.GALNENIA.SpeechExec.Common;
	using Zentevik.GALNENIA.SpeechExec.Common.Property;
	using Zentevik.GALNENIA.SpeechExec.Common.Utility;
	using Zentevik.GALNENIA.SpeechExec.DictController;
	using Zentevik.GALNENIA.SpeechExec.Worklist;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
	using static Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DictContWrapper;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
	using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

	/// <summary>
	/// single file operation result summary (tuple)
	/// </summary>
	internal class FileOperationResult
	{
		/// <summary>
		/// initializing (no-op) constructor
		/// </summary>
		internal FileOperationResult() : this(false){}

		/// <summary>
		/// Leaves every other field at its default: no error, no abort, and NO for both "always"
		/// choices.
		/// </summary>
		internal FileOperationResult(bool operationHappened)
		{
			OperationHappened = operationHappened;
		}


		/// <summary>
		/// destination will always stored by the file info instance, the source is deleted if DELETE-option given, so info of that would be worth less
		/// this is a public reference than can be used if the additional file op info is needed, for example when backing up/checking speaker documents' result
		/// </summary>
		internal FileInfo DestinationFileInfo = null;

		/// <summary>
		/// will be true if this file op tuple corresponds to an operation that really happened, false if the user chose not to overwrite a file or otherwise
		/// </summary>
		internal bool OperationHappened = false;

		/// <summary>
		/// will be given as true if the user aborted the operation at this particular tuple, nonadjacent tuples still might be OK, which needs to be logged perhaps
		/// </summary>
		internal bool UserAborted = false;

		/// <summary>
		/// will be true if there was an error (exception) at this particular tuple, nonadjacent tuples still might be OK, which needs to be logged perhaps
		/// </summary>
		internal bool ErrorHappened = false;

		/// <summary>
		/// will be the last exception thrown when copying the file in this tuple handling
		/// </summary>
		protected Exception m_LastException = null;

		/// <summary>
		/// Property to set/get the m_LastException exception
		/// </summary>
		internal Exception LastException
		{
			get { return m_LastException; }
			set { m_LastException = value; }
		}

		/// <summary>
		/// if the destination file exists, and the file op operation is a copy or move operation ask?
		/// </summary>
		internal enFileOpDialogResult AlwaysOverwriteExistingDestination = enFileOpDialogResult.NO;

		/// <summary>
		/// bool flag to specify how the read only status of the source is to be handled: YES = deletes both read-only and not
		/// users generally wouldn't want this flag to be checked
		/// </summary>
		internal enFileOpDialogResult AlwaysDeleteReadOnlySource = enFileOpDialogResult.NO;

	}
}
