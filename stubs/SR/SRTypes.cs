// Stand-in for the speech recognition (SR) library's interface types, written from this program's calls.
using System;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.SR
{
	/// <summary>
	/// Source file and the (converted) file handed to the engine.
	/// </summary>
	public struct SConversionStruct
	{
		/// <summary>Dictation file.</summary>
		public string	m_sSourceFileName;
		/// <summary>File the engine gets: the source or a converted copy; empty to skip the file.</summary>
		public string	m_sConvertedFileName;
	}

	/// <summary>
	/// Raised before recognition so that the program converts the files to an accepted format.
	/// </summary>
	public class ConversionEventArg
	{
		/// <summary>Creates the arguments.</summary>
		public ConversionEventArg(IRecognizerEngine recognizerEngine, SConversionStruct[] conversionDataList)
		{
			m_recognizerEngine		=	recognizerEngine;
			m_oConversionDataList	=	conversionDataList;
		}

		/// <summary>The files; the program fills in m_sConvertedFileName.</summary>
		public SConversionStruct[]	m_oConversionDataList;

		/// <summary>The engine asking.</summary>
		public IRecognizerEngine RecognizerEngine { get { return m_recognizerEngine; } }

		/// <summary>The program cancels the recognition.</summary>
		public bool Cancel { get; set; }

		private IRecognizerEngine	m_recognizerEngine;
	}

	/// <summary>
	/// Raised when the engine has taken the files.
	/// </summary>
	public class RecognitionDoneEventArg : EventArgs
	{
		/// <summary>Creates the arguments.</summary>
		public RecognitionDoneEventArg(string[] arrRecognizedFiles, bool bCanceled)
		{
			RecognizedFiles	=	arrRecognizedFiles;
			Canceled		=	bCanceled;
		}

		/// <summary>Files handed to the engine.</summary>
		public string[] RecognizedFiles { get; private set; }

		/// <summary>The program cancelled during conversion.</summary>
		public bool Canceled { get; private set; }
	}

	/// <summary>Conversion request.</summary>
	public delegate void Conversion_EventHandler(ref ConversionEventArg a_oEventArg);

	/// <summary>Recognition finished.</summary>
	public delegate void RecognitionDone_EventHandler(RecognitionDoneEventArg a_oEventArg);

	/// <summary>
	/// A speech recognition engine.
	/// </summary>
	public interface IRecognizerEngine
	{
		/// <summary>Conversion request before recognition.</summary>
		event Conversion_EventHandler		Conversion;
		/// <summary>Recognition finished.</summary>
		event RecognitionDone_EventHandler	RecognitionDone;

		/// <summary>Recognizes the files for an author profile.</summary>
		void Recognize(string sAuthorProfileName, string[] arrFiles);

		/// <summary>The audio format the engine accepts for a requested one.</summary>
		void GetAcceptedFormat(WAVEFORMATEX requested, out WAVEFORMATEX accepted, ref SConversionStruct conversionData);
	}
}
