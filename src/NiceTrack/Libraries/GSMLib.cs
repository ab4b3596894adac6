/*
 * Finds a GSM modem by probing serial ports, then queries it with AT commands through SerialLib.
 * DetectModem starts one DetectPort thread for each of COM0 to COM9. Each thread sends AT+CSQ and
 * raises ModemFound if the reply contains "CSQ:", and the static handler stores that port in
 * m_foundModem, which DetectModem polls. The info methods send one command each, and some trim the
 * reply to its first line.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace NiceTrack.Libraries
{
	public class GSMLib
	{
		/// <summary>
		/// Shared by DetectModem and the detector threads; -1 means no port has answered yet.
		/// </summary>
		private static int m_foundModem = -1;

		public GSMLib()
		{}

		public static int DetectModem()
		{
			int MAX_SEC = 10;
			ArrayList m_detectorList;

			m_foundModem = -1;
			m_detectorList = new ArrayList();
			for (int comPort=0; comPort<=9; comPort++)
			{
				DetectPort detector = new DetectPort(comPort);
				detector.ModemFound += new DetectPort.ModemDetectEventHandler(detector_ModemFound);
				detector.Start();
				m_detectorList.Add(detector);
			}
			// Polls once a second for at most ten seconds, so a hit is noticed up to a second late
			// and a silent run returns -1 after about ten seconds. If several ports answer, the
			// one recorded last wins.
			while ((m_foundModem == -1) && (MAX_SEC > 0))
			{
				System.Threading.Thread.Sleep(1000);
				MAX_SEC--;
			}
			return m_foundModem;
		}


		private static void detector_ModemFound(object sender, ModemFoundEventArgs eventArgs)
		{
			m_foundModem = eventArgs.ComPort;
		}

		#region ---------- Modem-Information ----------
		public static string PerformManufacturerInfo(string port)
		{
			return toFirstLF(SerialLib.SendModemCommand(port, "AT+CGMI\r"));
		}

		public static string PerformModelInfo(string port)
		{
			return toFirstLF(SerialLib.SendModemCommand(port, "AT+CGMM\r"));
		}

		public static string PerformFirmwareInfo(string port)
		{
			return toFirstLF(SerialLib.SendModemCommand(port, "AT+CGMR\r"));
		}

		public static string PerformIMEI(string port)
		{
			return toFirstLF(SerialLib.SendModemCommand(port, "AT+CGSN\r"));
		}
		public static string PerformIMSI(string port)
		{
			return SerialLib.SendModemCommand(port, "AT+CIMI\r");
		}
		public static string PerformCCID(string port)
		{
			return SerialLib.SendModemCommand(port, "AT+CCID\r");
		}
		public static string PerformCREG(string port)
		{
			// Both commands go to SendModemCommand in order: AT+CREG=2 makes registration reports
			// include location area and cell id, then AT+CREG? queries the status.
			return SerialLib.SendModemCommand(port, "AT+CREG=2\r",
				"AT+CREG?\r");
		}
		public static string PerformCCED(string port)
		{
			return SerialLib.SendModemCommand(port, "AT+CCED\r");
		}
		public static string PerformCOPS(string port)
		{
			return SerialLib.SendModemCommand(port, "AT+COPS?\r");
		}

		public static string PerformCOPN(string port)
		{
			return SerialLib.SendModemCommand(port, "AT+COPN\r");
		}

		public static string PerformCSQ(string port)
		{
			return SerialLib.SendModemCommand(port, "AT+CSQ\r");
		}
		#endregion

		/// <summary>
		/// Cuts at the first carriage return, e.g. "ABC\r\nOK" gives "ABC"; without one, the reply
		/// is returned whole.
		/// </summary>
		private static string toFirstLF(string inStr)
		{
			int pos = inStr.IndexOf("\r");
			if (pos != -1)
				return inStr.Substring(0, pos);
			else
				return inStr;
		}

		private static string IntPtrToString(IntPtr ptr)
		{
			int MAX_LENGTH = 32;
			string retString = "";
			char tempchar;

			if(ptr != IntPtr.Zero)
			{
				tempchar = (char)Marshal.ReadByte(ptr);
				// Copies at most 32 bytes, each widened directly to a char, and stops at CR, LF or
				// NUL. A zero pointer gives an empty string.
				while ((tempchar != '\r') && (tempchar != '\n') && (tempchar != '\0') && (MAX_LENGTH > 0))
				{
					retString += tempchar;
					ptr = (IntPtr)((int)ptr+1);
					tempchar = (char)Marshal.ReadByte(ptr);
					MAX_LENGTH--;
				}
			}
			return retString;
		}
	}

	#region "Detecting modems"
	public class DetectPort
	{
		private int m_comPort = -1;
		private System.Threading.Thread m_detectThread = null;
		public DetectPort(int comPort)
		{
			m_comPort = comPort;
		}

		public delegate void ModemDetectEventHandler(object sender, ModemFoundEventArgs eventArgs);

		public event ModemDetectEventHandler ModemFound;

		public void Start()
		{
			m_detectThread = new System.Threading.Thread(new System.Threading.ThreadStart(Run));
			m_detectThread.Start();
		}

		/// <summary>
		/// Runs on the detector's own thread, so ModemFound handlers are called there with a null
		/// sender.
		/// </summary>
		protected void Run()
		{
			string result = GSMLib.PerformCSQ("COM" + m_comPort.ToString() + ":");
			if (result.IndexOf("CSQ:") != -1)
				if (ModemFound != null) ModemFound(null, new ModemFoundEventArgs(m_comPort));
		}
	}

	public class ModemFoundEventArgs : EventArgs
	{
		public int ComPort = -1;

		public ModemFoundEventArgs()
			: base()
		{
		}

		public ModemFoundEventArgs(int comPort)
			: this()
		{
			ComPort = comPort;
		}
	}
	#endregion
}
