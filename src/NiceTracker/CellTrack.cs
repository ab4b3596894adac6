/*
 * Polls a GSM modem over the configured COM port and keeps the current and previous cell and the
 * signal level in memory. Update runs the cell query (+CREG) before the signal query (+CSQ); each
 * response is cut down by stripCommand, split on commas and compared with the stored state, and
 * the matching events are raised only when a value differs. The operator code is shared statically
 * and fetched lazily from +COPS. GSMCell holds one cell's fields and can be filled from a data row
 * or a dash-separated string, and GSMCellComparer orders cells by description.
 */
using System;
using System.Data;

using NiceTracker.Config;
using NiceTracker.Core;
using NiceTracker.Libraries;

namespace NiceTracker
{
	/// <summary>
	/// Tracks the current GSM cell and signal strength through the modem.
	/// </summary>
	public class CellTrack 
	{
		public CellTrack()	{}

		public event EventHandler AreaChanged;
		public event EventHandler CellChanged;
		public event EventHandler SignalChanged;

		public GSMCell CurrentCell = new GSMCell();
		public GSMCell LastCell = new GSMCell();
		public int Signal = 0;

		// The values of the received response of the signal strength
		public string CellIDResponse = "";
		public string SignalResponse = "";

		#region Mobile Operator Lookup
		private static string Operator = "";
		/// <summary>
		/// Stays empty, and so queries the modem again on each read, as long as the +COPS reply has
		/// fewer than three comma-separated fields.
		/// </summary>
		public static string OperatorCode
		{
			get
			{
				if (Operator == "")
				{
					updateOperatorName();
				}
				return Operator;
			}
		}

		#endregion

		/// <summary>
		/// Makes the missing-port message appear once; a later connected Update resets it so the
		/// message can show again if the port is cleared.
		/// </summary>
		private bool m_comPortWarningShown = false;
		/// <summary>
		/// Update Cell ID
		/// </summary>
		public void Update()
		{
			bool is_connected = (ConfigManager.ComPortString!="");

            if (is_connected)
            {
                this.updateCellID();
                this.updateSignal();
                m_comPortWarningShown = false;
            }
			else if(m_comPortWarningShown == false)
			{
				string msg = "You have not selected a COM Port for your GSM Modem.\n\n";
				msg += "Please go to 'Menu -> Settings' and choose a COM Port.";

				System.Windows.Forms.MessageBox.Show(msg); 
				m_comPortWarningShown = true;
			}

		}

		private static void updateOperatorName()
		{
			char delimiter = ',';
			string res = stripCommand(GSMLib.PerformCOPS(ConfigManager.ComPortString));

			// bad technique
			string[] t = res.Split(delimiter);

			if (t.Length >= 3)
			{
				// The third field with its quotes removed, e.g. a reply of 0,0,"NAME" gives NAME.
				Operator = t[2].Replace("\"", "");
			}
		}

		private void updateSignal()
		{
			string res = stripCommand(GSMLib.PerformCSQ(ConfigManager.ComPortString));
			bool hasChanged = false;
			int lastSignal = Signal;


			char delimiter = ',';
			string[] t = res.Split(delimiter);

			// Only the first field, the signal level, is used. Values 0 to 98 are kept and
			// anything else becomes 0, e.g. "17,99" gives 17.
			if (t.Length >= 1)
			{
				string sig = stripNoise(t[0]);

				int n = 0;
				try
				{
					n = Convert.ToInt32(sig);
					
					// 99 = (U)MTS etc.
					if (n >= 0 && n < 99)
					{
						Signal = n;
					}
					else
					{
						Signal = 0;
					}
				}
				catch (FormatException)
				{
					Signal = 0;
				}

			}
			else
			{
				Signal = 0;
			}

			// Compared after clamping, so an unchanged reading of " 17" or "99" raises nothing.
			if (Signal != lastSignal)
			{
				hasChanged = true;
			}
			
			if (hasChanged && SignalChanged!=null)
			{
				SignalChanged(this, null);
			}

			// Stored after the events fire, so handlers still see the previous response here.
			this.SignalResponse = res;
		}

		/// <summary>
		/// Strips the command prefix and trailing line from a modem response
		/// </summary>
		/// <param name="inStr">Modem response</param>
		/// <returns>Response value</returns>
		private static string stripCommand(string inStr)
		{
			// Keeps the text between the first colon and the next carriage return, e.g. "+CSQ:
			// 17,99\r\nOK" gives " 17,99"; input without a colon is returned whole.
			int start = inStr.IndexOf(":");

			if (start != -1)
			{
				int end = inStr.IndexOf("\r", start);
				if (end != -1)
				{
					return inStr.Substring(start + 1, end - (start + 1));
				}
				return inStr.Substring(start + 1);
			}
			return inStr;
		}

		private static void Log(string amsg)
		{
		}

		/// <summary>
		/// Geton the current network data
		/// </summary>
		private void updateCellID()
		{
			string res = stripCommand(GSMLib.PerformCREG(ConfigManager.ComPortString)).Replace(" ", "");

            Log(res);

			bool hasChanged = false;
			bool hasLacChanged = false;
			
			// Determine delimiter
			char delimiter = ' ';

			// Comma-separated fields are expected: n, stat, lac, ci. "+CREG: 2,1,\"100\",\"200\""
			// yields 2, 1, 100 and 200 once stripNoise removes the quotes.
			if (res.IndexOf(',') != -1)
			{
				delimiter = ',';
			}

			// bad technique
			string[] t = res.Split(delimiter);

			// n, stat, lac, ci
			if (t.Length >= 4)
			{
				// Uses the Operator field directly, not OperatorCode, so it is empty if the
				// operator has not been fetched yet.
				GSMCell tmp = new GSMCell(stripNoise(t[0]), 
					stripNoise(t[1]), 
					stripNoise(t[2]), 
					stripNoise(t[3]),
					Operator);

				if (tmp.CI != this.CurrentCell.CI)
				{
					hasChanged = true;
				}
				if (tmp.LAC != this.CurrentCell.LAC)
				{
					hasLacChanged = true;
					hasChanged = true;
				}

				// LastCell moves on every reply with four fields, even when nothing changed. With
				// fewer fields, both cells stay as they were and no event fires.
				this.LastCell = this.CurrentCell;
				this.CurrentCell = tmp;
			}

		    if (hasChanged && this.CellChanged != null)
			{
				this.CellChanged(this, null);
			}

			// An area change also counts as a cell change, so CellChanged is always raised before
			// AreaChanged.
			if (hasLacChanged && this.AreaChanged != null)
			{
				this.AreaChanged(this, null);
			}
			
			this.CellIDResponse = res;
		}

		/// <summary>
		/// Cleans up a string from nonsense data when getting CREG response
		/// </summary>
		/// <param name="inStr">Raw value</param>
		/// <returns>Cleaned value</returns>
		private string stripNoise(string inStr)
		{
			string tmp = inStr.Replace(",","");
			tmp = tmp.Replace("\n", "");
			tmp = tmp.Replace("\r", "");
			tmp = tmp.Replace("\"", "");
			return tmp;
		}
	}

	public class GSMCell
	{
		private string description = "";
		private string extId = "";

		public string N = "";
		public string Stat = "";
		public string LAC = "";
		public string CI = "";
		public string Operator = "";

		/* Network Stat Codes
		non-registered & not searching (0) 
		registered (1) 
		not-registered & searching new cell (2)]) 	
		registration denied (3) 
		unknown (4) 
		registered, roaming (5) 
		*/

		public GSMCell() { }

		
		public GSMCell(string inN, string inStat, string inLAC, string inCI, string op)
		{
			this.N = inN;
			this.Stat = inStat;
			this.LAC = inLAC;
			this.CI = inCI;
			this.Operator = op;
		}

		/// <summary>
		/// Copies only the columns the row's table has. A missing operator column falls back to
		/// OperatorCode, which may query the modem.
		/// </summary>
		public GSMCell(System.Data.DataRow dr)
		{
			if (dr.Table.Columns.Contains("description"))
			{
				this.description = dr["description"].ToString();
			}
			if (dr.Table.Columns.Contains("extId"))
			{
				this.extId = dr["extId"].ToString();
			}
			if (dr.Table.Columns.Contains("n"))
			{
				this.N = dr["n"].ToString();
			}
			if (dr.Table.Columns.Contains("stat"))
			{
				this.Stat = dr["stat"].ToString();
			}
			if (dr.Table.Columns.Contains("lac"))
			{
				this.LAC = dr["lac"].ToString();
			}
			if (dr.Table.Columns.Contains("ci"))
			{
				this.CI = dr["ci"].ToString();
			}
			if (dr.Table.Columns.Contains("operator"))
			{
				this.Operator = dr["operator"].ToString();
			}
			else
			{
				this.Operator = CellTrack.OperatorCode;
			}
		}

		/// <summary>
		/// Cell description
		/// </summary>
		public string Description
		{
			get{return this.description;}
			set{this.description=value;}
		}
		

		/// <summary>
		/// Sample: Mobile3-2-LAC-CID-OpId
		/// </summary>
		/// <param name="configString">Configuration String</param>
		public void ConfigureByString(String configString)
		{
			// Spaces are dropped before splitting, e.g. "2-1-100-200" sets N=2, Stat=1, LAC=100,
			// CI=200 and Operator from OperatorCode. With fewer than four parts, nothing changes.
			String s = configString.Replace(" ","");

			String[] ARRAY_CONFIG = s.Split('-');

			if (ARRAY_CONFIG.Length >= 4)
			{
				this.N = ARRAY_CONFIG[0];
				this.Stat = ARRAY_CONFIG[1];
				this.LAC = ARRAY_CONFIG[2];
				this.CI = ARRAY_CONFIG[3];

				if (ARRAY_CONFIG.Length>=5)
				{
					this.Operator = ARRAY_CONFIG[4];
				}
				else
				{
					this.Operator = CellTrack.OperatorCode;
				}
			}


		}

		public override string ToString()
		{
			// Writes the same dash order that ConfigureByString reads, wrapped in braces.
			return "{"+N+"-"+Stat+"-"+LAC+"-"+CI+"-"+Operator+"}";
		}
	}

	public class GSMCellComparer : System.Collections.IComparer
	{
		public GSMCellComparer()
		{
		
		}

		int System.Collections.IComparer.Compare(object x, object y)
		{
			GSMCell cell1 = x as GSMCell;
			GSMCell cell2 = y as GSMCell;

			// Description is empty unless it was set or read from a data row, so such cells sort
			// first.
			return cell1.Description.CompareTo(cell2.Description);
		}
	}
}
