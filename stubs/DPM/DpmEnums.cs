// Stand-in for the DPM (digital pocket memo) library's enums, written from this program's calls.
namespace Zentevik.GALNENIA.SpeechExec.DPM.Enums
{
	/// <summary>
	/// Recorder device types. The member names are part of the settings file names
	/// (dpm_default_&lt;text after the first '_'&gt;.ini), so they must keep this spelling.
	/// </summary>
	public enum enDpmDeviceType
	{
		enDpmDeviceType_D2NuanceSlide,
		enDpmDeviceType_D2NuanceClick,
		enDpmDeviceType_D2AfricaSlide,
		DigitalRecorder_ERU,
		DigitalRecorder_ERU_PRO,
		PocketMemo,
		SmartPocketMemo200,
		ePCDTS,
		ePCDTS3,
		ePCDTS4,
		eZentevikPCDTSLFH0388,
		eZentevikPCDTSLFH2308
	}

	/// <summary>
	/// State of the recorder's drive when it is reported ready.
	/// </summary>
	public enum enDiskInfo
	{
		enDiskInfo_Writable,
		enDiskInfo_ReadOnly
	}

	/// <summary>
	/// When dictations are downloaded from the recorder.
	/// </summary>
	public enum enDownloadMode
	{
		enDownloadMode_Automatic,
		enDownloadMode_Manual
	}

	/// <summary>
	/// Which key the recorder encrypts new dictations with.
	/// </summary>
	public enum enEncryptionType
	{
		enEncryptionNone,
		enEncryptionMasterPass,
		enEncryptionAuthor
	}

	/// <summary>
	/// Symbols the recorder's LED/display can show.
	/// </summary>
	public enum enSymbol
	{
		enSymbol_Success,
		enSymbol_Connected,
		enSymbol_Busy,
		enSymbol_Failure
	}
}
