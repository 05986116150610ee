// Stand-in for the Delivery library's small types, written from this program's calls:
// enums, failure info, progress and window-handle event arguments, the delivery exception.
using System;
using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Delivery
{
	/// <summary>
	/// Kind of a queued message.
	/// </summary>
	public enum enMsgTypes
	{
		DICTATION,
		NOTIFICATION
	}

	/// <summary>
	/// Which part of the delivery failed.
	/// </summary>
	public enum DeliveryFailInfoType
	{
		UNKNOWN,
		SIMPLE_MESSAGING,
		FTP
	}

	/// <summary>
	/// One failed outbox item.
	/// </summary>
	public class DeliveryFailInfo
	{
		/// <summary>Creates the failure info.</summary>
		public DeliveryFailInfo(DeliveryFailInfoType failInfoType, string sDictationName, string sFailMessage)
		{
			m_failInfoType		=	failInfoType;
			m_sDictationName	=	sDictationName ?? "";
			m_sFailMessage		=	sFailMessage ?? "";
		}

		/// <summary>Part of the delivery that failed.</summary>
		public DeliveryFailInfoType FailInfoType { get { return m_failInfoType; } }

		/// <summary>Dictation (or item) name.</summary>
		public string DictationName { get { return m_sDictationName; } }

		/// <summary>Reason.</summary>
		public string FailMessage { get { return m_sFailMessage; } }

		private DeliveryFailInfoType	m_failInfoType;
		private string					m_sDictationName;
		private string					m_sFailMessage;
	}

	/// <summary>
	/// Progress of a send pass; setting Cancel stops the pass at the next item.
	/// </summary>
	public class DeliveryProgressEventArgs : CancelEventArgs
	{
		/// <summary>Creates the arguments.</summary>
		public DeliveryProgressEventArgs()
		{
		}

		/// <summary>Percentage of the pass completed (0..100).</summary>
		public int iPercentageCompleted { get; set; }
	}

	/// <summary>Progress of a send pass.</summary>
	public delegate void DeliveryProgressDelegate(DeliveryProgressEventArgs e);

	/// <summary>
	/// Asks the program for the window a dialog should belong to.
	/// </summary>
	public class RequestWindowHandleEventArgs : EventArgs
	{
		/// <summary>Handle of the owner window (0: none).</summary>
		public int Handle { get; set; }
	}

	/// <summary>Asks the program for an owner window.</summary>
	public delegate void RequestWindowHandleEventHandler(RequestWindowHandleEventArgs e);

	/// <summary>
	/// Error of the delivery (configuration, plug-in not available, server error).
	/// </summary>
	[Serializable]
	public class ExBaseDeliveryException : ExecBaseException
	{
		/// <summary>Creates the exception.</summary>
		public ExBaseDeliveryException(string sMessage)
			: base(sMessage)
		{
		}

		/// <summary>Creates the exception with its cause.</summary>
		public ExBaseDeliveryException(string sMessage, Exception inner)
			: base(sMessage, inner)
		{
		}
	}
}
