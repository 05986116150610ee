// Stand-in for the public interfaces, enums, delegates and event arguments of the SpeechExec
// DictController library (the dictation property engine), written from this program's calls.
using System;
using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec.Common.Audio;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
	#region Enums

	/// <summary>
	/// Workflow state of a dictation, stored as an int in the property "Status".
	/// The program uses several names for the same state; members with equal values are aliases.
	/// -1 means "no state" (Undefined/esUnknown) and can never be written.
	/// </summary>
	public enum enDictationState
	{
		Undefined = -1,
		esUnknown = Undefined,
		/// <summary>The author is recording.</summary>
		Author_InProgress = 1,
		/// <summary>The author has suspended the dictation.</summary>
		Author_Suspended = 2,
		DS_Suspend = Author_Suspended,
		/// <summary>The author has finished; the dictation waits for transcription.</summary>
		Author_Finished = 3,
		TranscriptionPending = Author_Finished,
		DS_PendingSign = Author_Finished,
		Transcriptionist_InProgress = 4,
		Transcriptionist_Suspended = 5,
		DS_PendingSignSusp = Transcriptionist_Suspended,
		Transcriptionist_Finished = 6,
		DS_TransFinished = Transcriptionist_Finished,
		/// <summary>A plain recording that only the simple player opens.</summary>
		recorded = 7,
		/// <summary>Sent to the recipient (e.g. the sample dictation).</summary>
		SENT = 8,
		/// <summary>States of dictations in the local work folder.</summary>
		Ready = 9,
		ReportOrMail = 10,
		OnGoing = 11,
		FullyProcessed = 12
	}

	/// <summary>
	/// How SaveDictationProperties writes the property file.
	/// </summary>
	public enum enPropertySaveMode
	{
		/// <summary>Writes the properties that hold a value.</summary>
		dpsmChangedProperties = 0,
		/// <summary>Writes every configured property, defaults included.</summary>
		dpsmAllPropertiesAlways = 1
	}

	/// <summary>
	/// Workflow events a notification mail can be requested for (values of "SendNotifications").
	/// </summary>
	public enum enNotificationStates
	{
		TranscriptionStarted = 1,
		TranscriptionSuspended = 2,
		TranscriptionFinished = 3
	}

	#endregion

	#region Delegates

	public delegate void NewDictationDelegate(int iDirectoryHandle, IDictationProperty oProperties);
	public delegate void EditedDictationDelegate(int iDirectoryHandle, IDictationProperty oProperties);
	public delegate void LockedDictationDelegate(int iDirectoryHandle, IDictationProperty oProperties);
	public delegate void UnlockedDictationDelegate(int iDirectoryHandle, IDictationProperty oProperties);
	public delegate void DeletedDictationDelegate(int iDirectoryHandle, string sSoundFileSpec);
	public delegate void DeletedDirectoryDelegate(int iDirectoryHandle, string sDirectoryName);
	public delegate void ChangedStateDirectoryDelegate(int iDirectoryHandle, string sDirectoryName, bool bConnected);
	public delegate void ConversionProgressDelegate(ConversionProgressEventArgs e);

	#endregion

	#region Event arguments

	/// <summary>
	/// Base of progress event arguments that carry a percentage and can cancel the operation.
	/// </summary>
	public class PercentProgressEventArgsBase : CancelEventArgs
	{
		private readonly int m_iProgressPercentage;

		public PercentProgressEventArgsBase(int iProgressPercentage)
		{
			m_iProgressPercentage = iProgressPercentage;
		}

		/// <summary>Progress in percent (0..100).</summary>
		public int ProgressPercentage
		{
			get { return m_iProgressPercentage; }
		}
	}

	/// <summary>
	/// Progress of IDictationFileManager.Convert; setting Cancel stops the conversion.
	/// </summary>
	public class ConversionProgressEventArgs : PercentProgressEventArgsBase
	{
		public ConversionProgressEventArgs(int iProgressPercentage) : base(iProgressPercentage)
		{
		}
	}

	#endregion

	#region Interfaces

	/// <summary>
	/// Marker of the property engine; handed to the delivery library.
	/// </summary>
	public interface IDictationPropertyControl
	{
	}

	/// <summary>
	/// The ref forms of the property getters. C# cannot overload on ref/out, and the program calls
	/// both, so the ref forms live in this base interface and the out forms in IDictationProperty.
	/// </summary>
	public interface IDictationPropertyRefBase
	{
		void GetCustomProperty(string sPropertyID, ref object value);
		void GetCustomProperty(string sPropertyID, bool bRawValue, ref object value);
	}

	/// <summary>
	/// The properties of one dictation (audio file plus its property file "&lt;audio&gt;.xml"),
	/// or of a stand-alone property file. Changes stay in the object until SaveDictationProperties.
	/// </summary>
	public interface IDictationProperty : IDictationPropertyRefBase
	{
		/// <summary>Full path of the audio file; "" for a stand-alone property file.</summary>
		string DictationFileName { get; }
		/// <summary>Full path of the property file; "" while it does not exist.</summary>
		string XMLFileName { get; }
		/// <summary>Full path of the special instruction; "" when there is none.</summary>
		string SpecialInstructionFileName { get; }
		enDictationState State { get; set; }
		string Author { get; set; }
		string LastUserName { get; set; }
		string DictationId { get; set; }
		DateTime CreationDateTime { get; }
		DateTime LastModificationDateTime { get; }
		DateTime DownloadDate { set; }
		/// <summary>Length in milliseconds.</summary>
		int DictationLength { get; }
		int DictationPosition { set; }
		int TranscriptionPosition { set; }
		/// <summary>True while another program holds the audio file open exclusively.</summary>
		bool Locked { get; }
		bool Encrypted { get; }
		bool EOL { get; }
		string Keyword1 { get; }
		int[] SendNotifications { get; }
		string[] NotificationReplyToAddresses { get; }
		bool AskForNotificationAttachments { get; }

		void GetCustomProperty(string sPropertyID, out object value);
		void GetCustomProperty(string sPropertyID, bool bRawValue, out object value);
		void SetCustomProperty(string sPropertyID, object value);
		void GetDictationPropertyIdentifiers(out string[] arrIDs);
		void SaveDictationProperties();
		void SaveDictationProperties(enPropertySaveMode mode);
	}

	/// <summary>
	/// One enumeration value of a property.
	/// </summary>
	public interface IEnumDescription
	{
		int Value { get; }
		string Identifier { get; }
	}

	/// <summary>
	/// Definition of one property from the property configuration.
	/// </summary>
	public interface IDictationPropertyInformation
	{
		string PropertyIdentifier { get; }
		string DisplayName { get; }
		enBasicTypes Type { get; }
		/// <summary>Enumeration values; null when the property is not an enumeration.</summary>
		IEnumDescription[] EnumValues { get; }
		bool CustomProperty { get; }
		bool EditableByAuthor { get; }
		bool EditableByTranscriptionist { get; }
		bool RequiredByAuthor { get; }
		bool RequiredByTranscriptionist { get; }
		double Min { get; }
		double Max { get; }
	}

	/// <summary>
	/// The loaded property configuration.
	/// </summary>
	public interface IDictationPropertyConfiguration
	{
		void GetDictationPropertyInformationForAll(ref IDictationPropertyInformation[] arrAll);
	}

	/// <summary>
	/// Audio format of a dictation file.
	/// </summary>
	public interface IDictationFileAudioInformation
	{
		/// <summary>Format tag of the audio (1 = PCM; 0 = unknown to this stand-in).</summary>
		ushort FormatTag { get; }
		/// <summary>Sample rate in Hz (0 when unknown).</summary>
		uint SamplesPerSec { get; }
	}

	/// <summary>
	/// Watching of folders; the changes are raised by DictationPropertyControl, keyed by the handle.
	/// </summary>
	public interface IDirectoryController
	{
		void AddDirectory(ref int iHandle, string sPath, bool bRecursive);
		void RemoveDirectory(int iHandle);
		bool PollingEnabled { set; }
		/// <summary>Polling interval in milliseconds.</summary>
		int PollingIntervall { get; set; }
		void DeInitialize();
	}

	/// <summary>
	/// File operations on whole dictations (audio file, property file and special instruction).
	/// </summary>
	public interface IDictationFileManager
	{
		bool CanAccess(string sFile);
		void CanAccessExclusively(ref bool bResult, string sFile);
		bool CanDeleteReadOnlyFiles { get; set; }
		void Copy(string sSourceFile, string sTargetFolder);
		void CopyAndRename(string sSourceFile, string sTargetFile);
		void Move(string sSourceFile, string sTargetFile);
		void Delete(string sFile);
		void MoveToRecycleBin(string sFile);
		void MoveFolderContentToRecycleBin(string sFolder);
		void HandleReadOnlyFlag(string sFile, bool bSetReadOnly);
		bool IsDictationReadOnly(string sFile);
		bool IsFileEncrypted(string sFile);
		void GetDictationFiles(ref string[] arrFileNames, string sDictFile);
		void GetSpecialInstructionFileName(ref string sResult, string sDictFile);
		void CreateXMLFile(string sXMLFile);
		void UpdateDictationPropertiesWithSoundfileInformation(string sXMLFile, string sAudioFile);
		string[] ExcludeDpmVoicePromptDirectories(string[] arrDirectories);
		string DPM2Path { set; }
		WAVEFORMATEX CustomAudioFormat { set; }
		void Convert(string sSourceFile, string sSourceFolder, AudioFormatHelper.enAudioFormat targetFormat, ref string sTargetFile);
		event ConversionProgressDelegate ConversionProgressEvent;
	}

	#endregion

	/// <summary>
	/// Composite information about a dictation file.
	/// </summary>
	public class DictationInformation
	{
		internal DictationInformation(IDictationProperty properties, IDictationFileAudioInformation audioInformation)
		{
		}

	}
}
