// Stand-in for the SpeechMike device configuration wizard library (DeviceConfigurationWizard),
// written from this program's calls. There is no SpeechMike driver on this machine: the stand-in
// reports no device connected, its wizard says so, and it never raises BarcodeScanned.
using System;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
	/// <summary>Name and firmware of a connected device.</summary>
	public class DeviceInfo
	{
		private string m_sDeviceName;
		private string m_sFirmwareVersion;

		public DeviceInfo(string sDeviceName, string sFirmwareVersion)
		{
			m_sDeviceName = sDeviceName;
			m_sFirmwareVersion = sFirmwareVersion;
		}

		public string DeviceName { get { return m_sDeviceName; } }
		public string FirmwareVersion { get { return m_sFirmwareVersion; } }
	}

	/// <summary>A barcode read by a SpeechMike's scanner.</summary>
	public class BarcodeScannedEventArgs : EventArgs
	{
		private string m_sScannedBarcode;

		public BarcodeScannedEventArgs(string sScannedBarcode)
		{
			m_sScannedBarcode = sScannedBarcode;
		}

		public string ScannedBarcode { get { return m_sScannedBarcode; } }
	}

	/// <summary>
	/// The SpeechMike configuration wizard and device access. Plain stand-in: no device is ever
	/// connected.
	/// </summary>
	public class DCWizard
	{
		/// <summary>Delegate of the BarcodeScanned event.</summary>
		public delegate void BarcodeScannedEventHandler(BarcodeScannedEventArgs e);

		/// <summary>Raised when a device scans a barcode (never, here).</summary>
		public event BarcodeScannedEventHandler BarcodeScanned;

		public DCWizard()
		{
		}

		/// <summary>Starts listening to the devices: there are none to listen to.</summary>
		public void Activate()
		{
		}

		/// <summary>Stops listening to the devices: there are none.</summary>
		public void Deactivate()
		{
		}

		/// <summary>Resets the connected device to factory settings: there is none, it says so.</summary>
		public void ResetDevice()
		{
			MessageBox.Show(Form.ActiveForm, "No SpeechMike is connected to this computer.", "SpeechMike reset",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>Shows the configuration wizard; with no device it says so.</summary>
		public void ShowWizard(Form owner)
		{
			MessageBox.Show(owner, "No SpeechMike is connected to this computer.", "SpeechMike configuration",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>Number of connected devices with a recorder (DPM) part.</summary>
		public int GetNumberOfDPMs()
		{
			return 0;
		}

		/// <summary>The connected devices: none.</summary>
		public void GetDeviceInfo(out DeviceInfo[] arrDeviceInfo)
		{
			arrDeviceInfo = new DeviceInfo[0];
		}

	}
}

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Exceptions
{
	/// <summary>The device wizard cannot run in a Terminal Services session.</summary>
	public class ExNotSupportedOnTerminalServices : Exception
	{
		public ExNotSupportedOnTerminalServices() : base("Not supported on Terminal Services.") { }
		public ExNotSupportedOnTerminalServices(string sMessage) : base(sMessage) { }
	}
}
