// Stand-in for the speech recognition engines (SpeechMagic, Dragon), written from this program's calls.
// The engines are outside programs, so these are plain stand-ins: whether an engine is installed is the
// appSettings key "SR.<engine>.Installed" (true/false, default false); when asked to recognise, an engine
// asks for conversion, records the files it received in its log (appSettings "SR.LogFolder", default
// <local application data>/Zentevik/SpeechExec/SR, file <engine>.log) and raises RecognitionDone.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.SR
{
	/// <summary>
	/// Common part of the engine stand-ins.
	/// </summary>
	public abstract class RecognizerEngineBase : IRecognizerEngine
	{
		/// <summary>Creates the engine for the program's main window.</summary>
		protected RecognizerEngineBase(string sEngineName, int iWindowHandle)
		{
			m_sEngineName	=	sEngineName;
			m_iWindowHandle	=	iWindowHandle;
		}

		/// <summary>Conversion request before recognition.</summary>
		public event Conversion_EventHandler		Conversion;
		/// <summary>Recognition finished.</summary>
		public event RecognitionDone_EventHandler	RecognitionDone;

		/// <summary>
		/// Is the engine installed (setting "SR.&lt;engine&gt;.Installed")?
		/// </summary>
		protected static bool isInstalled(string sEngineName)
		{
			bool	bInstalled;
			return bool.TryParse(ConfigurationManager.AppSettings["SR." + sEngineName + ".Installed"], out bInstalled) && bInstalled;
		}

		/// <summary>
		/// Asks for conversion, records the files in the log and raises RecognitionDone.
		/// </summary>
		public void Recognize(string sAuthorProfileName, string[] arrFiles)
		{
			SConversionStruct[]	arrData	=	new SConversionStruct[arrFiles == null ? 0 : arrFiles.Length];
			for (int i = 0; i < arrData.Length; i++)
			{
				arrData[i].m_sSourceFileName		=	arrFiles[i];
				arrData[i].m_sConvertedFileName		=	"";
			}
			ConversionEventArg	args	=	new ConversionEventArg(this, arrData);
			if (Conversion != null)
			{
				Conversion(ref args);
			}
			else
			{
				for (int i = 0; i < arrData.Length; i++)
				{
					arrData[i].m_sConvertedFileName	=	arrData[i].m_sSourceFileName;
				}
			}

			List<string>	listRecognized	=	new List<string>();
			if (!args.Cancel)
			{
				foreach (SConversionStruct data in args.m_oConversionDataList)
				{
					if (!string.IsNullOrEmpty(data.m_sConvertedFileName))
					{
						listRecognized.Add(data.m_sConvertedFileName);
					}
				}
			}
			writeLog(sAuthorProfileName, listRecognized, args.Cancel);

			if (RecognitionDone != null)
			{
				RecognitionDone(new RecognitionDoneEventArg(listRecognized.ToArray(), args.Cancel));
			}
		}

		/// <summary>
		/// The stand-in accepts every format, so no conversion is asked for.
		/// </summary>
		public void GetAcceptedFormat(WAVEFORMATEX requested, out WAVEFORMATEX accepted, ref SConversionStruct conversionData)
		{
			accepted	=	requested;
		}

		/// <summary>
		/// Appends the received files to the engine's log.
		/// </summary>
		private void writeLog(string sAuthorProfileName, List<string> listFiles, bool bCanceled)
		{
			string	sFolder	=	ConfigurationManager.AppSettings["SR.LogFolder"];
			if (string.IsNullOrEmpty(sFolder))
			{
				sFolder		=	Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "zentevik"), "speechexec"), "sr");
			}
			sFolder		=	Environment.ExpandEnvironmentVariables(sFolder);
			Directory.CreateDirectory(sFolder);

			StringBuilder	sb	=	new StringBuilder();
			sb.AppendFormat(CultureInfo.InvariantCulture, "{0:s} {1} author=\"{2}\" window={3} files={4}{5}\r\n",
				DateTime.Now, m_sEngineName, sAuthorProfileName, m_iWindowHandle, listFiles.Count, bCanceled ? " canceled" : "");
			foreach (string sFile in listFiles)
			{
				sb.Append("\t").Append(sFile).Append("\r\n");
			}
			File.AppendAllText(Path.Combine(sFolder, m_sEngineName + ".log"), sb.ToString(), Encoding.UTF8);
		}

		private string	m_sEngineName;
		private int		m_iWindowHandle;
	}
}
