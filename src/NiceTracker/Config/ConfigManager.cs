/*
 * Keeps program settings as strings in a static table keyed by the constants below, loaded lazily
 * from ConfigDB on first access by any accessor. Get and Set touch only the in-memory table, and
 * Save pushes the whole table back by clearing ConfigDB, adding every entry and saving it. Typed
 * properties wrap the string store, turning numbers and flags to and from text and supplying a
 * default when a key is absent.
 */
using System;
using System.Reflection;
using System.Collections;
using System.IO;

namespace NiceTracker.Config
{
	/// <summary>
	/// Summary description for Config.
	/// </summary>
	public class ConfigManager
	{
		/// <summary>
		/// Directory holding the first module of the running assembly; DBLocation returns it when
		/// no dbLocation entry exists.
		/// </summary>
		public static string dbLocDefault = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
		public const string NOT_SET = "";
		public const string DB_LOCATION = "dbLocation";
		public const string UPDATE_FREQUENCY = "updateFreq";
		public const string COLLECT_CELLS = "collectCells";
		public const string PROCESS_EVENTS = "processEvents";
		public const string WRAP_LIMIT = "wrapLimit";
		public const string COM_PORT = "comPort";
		public const string EXPAND_SIP = "expandSip";
		public const string SHOW_DBM_CHART = "showDBMChart";
		public const string SHOW_DBM_VALUE = "showDBMValue";
		public const string SHOW_LAC_CI_HEX = "showLacCiHex";
		public const string USE_CLF_FORMAT = "useCLFFormat";

		/// <summary>
		/// Both are created on first use by any accessor; ht holds the settings that Set changes
		/// and Save writes out.
		/// </summary>
		private static ConfigDB configDB = null;
		static private Hashtable ht = null;

		public static string[] CellDBs = null;

		private class CellDBC
		{
			private const string CellDBN = "CellDB{0}";

			public static string Get() 
			{
				return "";
			}

			public static void Add(string CellDB)
			{
			}

		}



		/// <summary>
		/// Returns NOT_SET, an empty string, for an absent key, so callers cannot tell a missing
		/// entry from one stored as empty.
		/// </summary>
		public static string Get(string key)
		{
			if (configDB == null) setupConfigDB();
			if (ht == null) ht = configDB.GetConfig();

			if (ht.ContainsKey(key))
				return ht[key].ToString();

				return NOT_SET;
		}

		/// <summary>
		/// The default is returned but not stored, so it reaches ConfigDB only if a setter later
		/// writes the key.
		/// </summary>
		private static string Get(string key, string dflt)
		{
			if (configDB == null) setupConfigDB();
			if (ht == null) ht = configDB.GetConfig();

			if (ht.ContainsKey(key))
				return ht[key].ToString();

			return dflt;
		}

		/// <summary>
		/// Changes only the cached table; nothing is persisted until Save runs.
		/// </summary>
		public static void Set(string key, string val)
		{
			if (configDB == null) setupConfigDB();
			if (ht == null) ht = configDB.GetConfig();
			if (!ht.ContainsKey(key))
				ht.Add(key, val);
			else
				ht[key] = val;
		}

		/// <summary>
		/// Reassigns ht from configDB.GetConfig(); Load runs only if the ConfigDB was not yet
		/// created.
		/// </summary>
		public static void Refresh()
		{
			if (configDB == null) setupConfigDB();
			ht = configDB.GetConfig();
		}

		private static void setupConfigDB()
		{
			configDB = new ConfigDB();
			configDB.Load();
		}

		/// <summary>
		/// The table is written in full each time, not only the keys that changed.
		/// </summary>
		public static void Save()
		{
			if (configDB == null) setupConfigDB();
			if (ht == null) ht = configDB.GetConfig();
			configDB.Clear();
			configDB.Add(ht);
			configDB.Save();			
		}
		
		public static int UpdateFrequency
		{
			get { return Convert.ToInt32(Get(UPDATE_FREQUENCY, "20"));}
			set { Set(UPDATE_FREQUENCY, value.ToString()); }
		}

		public static int ChartWrapLimit
		{
			get { return Convert.ToInt32(Get(WRAP_LIMIT, "40")); }
			set { Set(WRAP_LIMIT, value.ToString()); }
		}
		
		/// <summary>
		/// Flags are stored as "1" or "0"; the getter is true only for a value that converts to 1,
		/// so "2" reads as false, and text that is not a number makes Convert.ToInt32 throw
		/// FormatException. The other flag properties follow the same pattern.
		/// </summary>
		public static bool CollectCells
		{
			get { 
				int ret = Convert.ToInt32(Get(COLLECT_CELLS, "1"));
				return ret == 1 ? true : false;
			}
			set { 
				if (value)
					Set(COLLECT_CELLS, "1");
				else
					Set(COLLECT_CELLS, "0");
			}
		}

		public static bool ProcessEvents
		{
			get { 
				int ret = Convert.ToInt32(Get(PROCESS_EVENTS, "1"));
				return ret == 1 ? true : false;
			}
			set { 
				if (value)
					Set(PROCESS_EVENTS, "1");
				else
					Set(PROCESS_EVENTS, "0");
			}
		}

		public static bool ExpandSip
		{
			get { 
				int ret = Convert.ToInt32(Get(EXPAND_SIP, "1"));
				return ret == 1 ? true : false;
			}
			set { 
				if (value)
					Set(EXPAND_SIP, "1");
				else
					Set(EXPAND_SIP, "0");
			}
		}

		public static bool ShowDBMChart
		{
			get { 
				int ret = Convert.ToInt32(Get(SHOW_DBM_CHART, "1"));
				return ret == 1 ? true : false;
			}
			set { 
				if (value)
					Set(SHOW_DBM_CHART, "1");
				else
					Set(SHOW_DBM_CHART, "0");
			}
		}

		public static bool ShowDBMValue
		{
			get { 
				int ret = Convert.ToInt32(Get(SHOW_DBM_VALUE, "1"));
				return ret == 1 ? true : false;
			}
			set { 
				if (value)
					Set(SHOW_DBM_VALUE, "1");
				else
					Set(SHOW_DBM_VALUE, "0");
			}
		}

		/// <summary>
		/// Unlike the other flags, this one reads as false when unset.
		/// </summary>
		public static bool UseCLFFormat
		{
			get { 
				int ret = Convert.ToInt32(Get(USE_CLF_FORMAT, "0"));
				return ret == 1 ? true : false;
			}
			set { 
				if (value)
					Set(USE_CLF_FORMAT, "1");
				else
					Set(USE_CLF_FORMAT, "0");
			}
		}

		public static bool ShowLacCiInHex
		{
			get { 
				int ret = Convert.ToInt32(Get(SHOW_LAC_CI_HEX, "1"));
				return ret == 1 ? true : false;
			}
			set { 
				if (value)
					Set(SHOW_LAC_CI_HEX, "1");
				else
					Set(SHOW_LAC_CI_HEX, "0");
			}
		}

		public static string DBLocation
		{
			get { return Get(DB_LOCATION, dbLocDefault); }
			set { Set(DB_LOCATION, value); }
		}
		
		/// <summary>
		/// Reads -1 when unset; int.Parse throws on stored text that is not an integer.
		/// </summary>
		public static int ComPort
		{
			get { return int.Parse(Get(COM_PORT, "-1")); }
			set { Set(COM_PORT, value.ToString()); }
		}

		public static string ComPortString
		{
			// Builds a device name only for ports 1 and up: 3 gives "COM3:", while the -1 default
			// or 0 gives an empty string.
			get { return ComPort >= 1 ? "COM" + ComPort.ToString() + ":" : ""; }
		}
	}




}
