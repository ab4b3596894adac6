using System;
using NiceTrack.Config;

namespace NiceTrack
{
	public class CellTrack
	{
		private static string Operator = "";
		private bool m_comPortWarningShown = false;

		public GSMCell CurrentCell = new GSMCell();
		public GSMCell LastCell = new GSMCell();
		public int Signal = 0;

		public string CellIDResponse = "";
		public string SignalResponse = "";


		public event System.EventHandler AreaChanged;
		public event System.EventHandler CellChanged;
		public event System.EventHandler SignalChanged;

		public CellTrack()
		{

		}

		public static string OperatorCode
		{
			get
			{
				// Empty means not read yet. If a read yields fewer than three fields it stays
				// empty and is retried on every get.
				if (Operator == "")
					updateOperatorName();

				return Operator;
			}
		}

		public void Update()
		{
			if (ConfigManager.ComPortString == "") 
			{
				// Only devices without the native RIL need a COM Port
				if (!m_comPortWarningShown && Environment.OSVersion.Version.Major < 5)
				{
					string msg = "You have not selected a COM Port for your GSM Modem.\n\n";
					msg += "Please go to 'Menu -> Settings' and choose a COM Port.";
					System.Windows.Forms.MessageBox.Show(msg);
					m_comPortWarningShown = true;
				}
			}
			else
			{
				updateCellID();
				updateSignal();

				// Cleared so the warning appears again if the port is later removed.
				m_comPortWarningShown = false;
			}
		}

		private static void updateOperatorName()
		{
			string[] parts = null;
			string rawResult = null;

			// Running on PocketPC native RIL or Windows Desktop?
			if (Environment.OSVersion.Version.Major >= 5)
			{
				// Uses Microsoft RIL - radio interface layer
				rawResult = NiceTrack.Libraries.RIL.GetCellTowerInfo();

				char divider = '-';
				parts = rawResult.Split(divider);

				// Moves field 5 into slot 2 so the shared parse below reads the operator from
				// parts[2] on both paths.
				if (parts.Length >= 6)
					parts[2] = parts[5]; // take operator name from RIL result 
			}
			else // Is otherwise Windows Mobile v2.x or .NET CF version v1 - which has no P/Invoke support
			{
				// Uses comport to read from device and hence is portable.
				char divider = ',';
				rawResult = stripCommand(Libraries.GSMLib.PerformCOPS(ConfigManager.ComPortString));
				parts = rawResult.Split(divider);
			}

			if (parts.Length >= 3)
				Operator = parts[2].Replace("\"", "");
		}

		private void updateSignal()
		{
			string rawResult = null;
			bool changed = false;
			int lastSignal = Signal;

			string[] parts = null;

			// Running on PocketPC native RIL or Windows Desktop?
			if (Environment.OSVersion.Version.Major >= 5)
			{
				rawResult = NiceTrack.Libraries.RIL.GetCellTowerInfo();

				char divider = '-';
				parts = rawResult.Split(divider);

				// Moves field 4 into slot 0 for the shared parse below.
				if (parts.Length >= 5)
					parts[0] = parts[4]; // take signal level from RIL result 
			}
			else // Is otherwise Windows Mobile v2.x or .NET CF version v1 - which has no P/Invoke support
			{
				rawResult = stripCommand(Libraries.GSMLib.PerformCSQ(ConfigManager.ComPortString));
				char divider = ',';
				parts = rawResult.Split(divider);
			}

			if (parts.Length >= 1)
			{
				string signalStr = stripNoise(parts[0]);


				int sig = 0;

				try
				{
					sig = Convert.ToInt32(signalStr);

					// Negative values and values of 99 or more are stored as 0.
					if (sig < 0 || sig >= 99)
						Signal = 0;
					else
						Signal = sig;
				}
				catch (FormatException)
				{
					// something went wrong with the format? probably means
					// we couldn't read the modem properly for that instance
					Signal = 0;
				}
			}
			else
			{
				Signal = 0;
			}

			// Compared after clamping, so an unchanged reading of " 15" or "99" raises nothing.
			if (Signal != lastSignal)
			{
				changed = true;
			}

			if (changed)
			{
				if (SignalChanged != null)
					SignalChanged(this, null);
			}

			SignalResponse = rawResult;
		}

		private static string stripCommand(string inStr)
		{
			// Returns the text between the first ':' and the next '\r', or up to the end. Input
			// without ':' is returned as is. For example "+CSQ: 15,0\r\nOK" gives " 15,0".
			int index = inStr.IndexOf(":");
			if (index != -1)
			{
				int nextIndex = inStr.IndexOf("\r", index);
				if (nextIndex != -1)
					return inStr.Substring(index+1, (nextIndex - (index+1)));
				else
					return inStr.Substring(index+1, (inStr.Length - (index+1)) );
			}
			else				
				return inStr;
		}

		private static void Log(string amsg)
		{
			new LogowaniePt().ToLog(amsg);
		}


		private void updateCellID()
		{
			string[] parts;
			bool changed = false;
			bool cellAreaChanged = false;
			string rawResult = null;

			// Running on PocketPC native RIL or Windows Desktop?
			if (Environment.OSVersion.Version.Major >= 5)
			{
				rawResult = NiceTrack.Libraries.RIL.GetCellTowerInfo();

				char divider = '-';
				parts = rawResult.Split(divider);
			}
			else // Is otherwise Windows Mobile v2.x or .NET CF version v1 - which has no P/Invoke support
			{
				rawResult = stripCommand(Libraries.GSMLib.PerformCREG(ConfigManager.ComPortString)).Replace(" ", "");
                            
                            Log(rawResult);
                            
				// Exported GSM requires 'space' as delimiter
				char divider = ' ';

				// ISendSMS requires 'comma' as delimiter
				if (rawResult.IndexOf(',') != -1)
					divider = ',';

				parts = rawResult.Split(divider);
			}

			if (parts.Length >= 4)
			{
				// The cached Operator is used as it stands and may still be empty, since
				// OperatorCode is not read here.
				GSMCell cell = new GSMCell(stripNoise(parts[0]), stripNoise(parts[1]), stripNoise(parts[2]), stripNoise(parts[3]), Operator);

				// CellChanged fires on a CI or LAC change. AreaChanged fires only on a LAC change,
				// and after CellChanged.
				if (cell.CI != CurrentCell.CI)
				{
					changed = true;
				}
				if (cell.LAC != CurrentCell.LAC)
				{
					cellAreaChanged = true;
					changed = true;
				}

				// Replaced on every parsed read, so LastCell is the previous reading, not the
				// previous distinct cell.
				LastCell = CurrentCell;
				CurrentCell = cell;
			}

			if (changed)
			{
				if (CellChanged != null)
					CellChanged(this, null);
			}

			if (cellAreaChanged)
			{
				if (AreaChanged != null)
					AreaChanged(this, null);
			}

			CellIDResponse = rawResult;
		}


		private string stripNoise(string inStr)
		{
			// For example "\"1A2B\"\r" gives "1A2B".
			string retVal = inStr.Replace(",", "");
			retVal = retVal.Replace("\n", "");
			retVal = retVal.Replace("\r", "");
			retVal = retVal.Replace("\"", "");

			return retVal;
		}



	}
}
