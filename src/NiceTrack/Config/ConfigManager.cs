/*
 * Keeps the program's settings as string key/value pairs in a static Hashtable that is filled from
 * a ConfigDB store on first use and written back only when Save is called. Each public entry point
 * creates and loads the store if needed, then loads the table if needed, so callers may start with
 * any of them. Typed properties wrap Get and Set, storing integers as decimal text and booleans as
 * "1" or "0", and supply a default when a key is absent. Set changes only memory until Save runs.
 */
using System;
using System.Collections;
using System.Reflection;
using System.IO;

namespace NiceTrack.Config
{
	/// <summary>
	/// Summary description for ConfigManager.
	/// </summary>
	public class ConfigManager
	{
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
        /// Defaults the database location to the folder holding the executing assembly's first
        /// module file, worked out once when the class is first used.
        /// </summary>
        public static string dbLocDefault = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

		/// <summary>
		/// The store is created and loaded on first use. ht holds every setting in memory.
		/// </summary>
		private static ConfigDB configDB = null;
		private static Hashtable ht = null;

        public static string[] CellDBs;

        private class CellDBC{
            private const string CellDBN = "CellDB{0}";

            public static string Get() { return ""; }
            public static void Add(string CellDB) { }
        }

		public ConfigManager()
		{
		}

		/// <summary>
		/// A missing key reads as NOT_SET (""), so callers cannot tell it apart from a stored empty
		/// value.
		/// </summary>
		public static string Get(string key)
		{
			// The store must exist before the table can be loaded from it, so these two checks
			// stay in this order.
			if(configDB==null)
				setupConfigDB();

			if(ht==null)
				ht = configDB.GetConfig();

			if(ht.ContainsKey(key))
				return ht[key].ToString();
			else
				return NOT_SET;
		}

        /// <summary>
        /// The fallback is used only when the key is absent; a key stored as an empty string
        /// returns "", and the typed getters then throw a FormatException converting it.
        /// </summary>
        private static string Get(string key, string dflt)
        {
            if (configDB == null)
                setupConfigDB();

            if (ht == null)
                ht = configDB.GetConfig();

            if (ht.ContainsKey(key))
                return ht[key].ToString();
            else
                return dflt;
        }

		public static void Set(string key , string val)
		{
			if(configDB==null)
				setupConfigDB();

			if(ht==null)
				ht = configDB.GetConfig();

			if(ht.ContainsKey(key))
				ht[key] = val;
			else
				ht.Add(key,val);
		}

		public static void Refresh()
		{
			if(configDB==null)
				setupConfigDB();

			// Reloads even when the table is already loaded, unlike the other entry points, so ht
			// is replaced by whatever the store returns.
			ht = configDB.GetConfig();
		}

		private static void setupConfigDB()
		{
			configDB = new ConfigDB();
			configDB.Load();
		}
		
		public static void Save()
		{
			if(configDB==null)
				setupConfigDB();

			if(ht==null)
				ht = configDB.GetConfig();

			// The store is emptied, refilled from the whole in-memory table and then written, so
			// every key in ht is stored, not only the changed ones.
			configDB.Clear();
			configDB.Add(ht);
			configDB.Save();
		}

		#region Configs
		public static int UpdateFrequency
		{	
			get
			{
				// Stored text that is not an integer, such as "abc", makes Convert.ToInt32 throw
				// FormatException instead of falling back to 20.
				return Convert.ToInt32(Get(UPDATE_FREQUENCY,"20"));
			}
			set
			{
				ConfigManager.Set(UPDATE_FREQUENCY, value.ToString());
			}
			
		}

		public static int ChartWrapLimit
		{
			get
			{
				return Convert.ToInt32(Get(WRAP_LIMIT, "40"));
			}
			set
			{
				ConfigManager.Set(WRAP_LIMIT, value.ToString());
			}
		}


		public static bool CollectCells
		{
			get
			{
				int collectCells = Convert.ToInt32(Get(COLLECT_CELLS, "1"));
				// Only a stored 1 reads as true; any other integer, such as 0 or 2, reads as
				// false.
				return (collectCells == 1);
			}
			set
			{
				if(value) ConfigManager.Set(COLLECT_CELLS, "1");
				else ConfigManager.Set(COLLECT_CELLS, "0");
			}
		}

		public static bool ProcessEvents
		{
			get
			{
				int processEvents = Convert.ToInt32(Get(PROCESS_EVENTS, "1"));
				return (processEvents == 1);
			}
			set
			{
				if(value) ConfigManager.Set(PROCESS_EVENTS, "1");
				else ConfigManager.Set(PROCESS_EVENTS, "0");
			}
		}


		public static bool ExpandSip
		{
			get
			{
				int expandSip = Convert.ToInt32(Get(EXPAND_SIP, "1"));
				return (expandSip == 1);
			}
			set
			{
				if(value) ConfigManager.Set(EXPAND_SIP, "1");
				else ConfigManager.Set(EXPAND_SIP, "0");
			}
		}

		public static bool ShowDBMChart
		{
			get
			{
				int showDBMChart = Convert.ToInt32(Get(SHOW_DBM_CHART, "1"));
				return (showDBMChart == 1);
			}
			set
			{
				if(value) ConfigManager.Set(SHOW_DBM_CHART, "1");
				else ConfigManager.Set(SHOW_DBM_CHART, "0");
			}
		}

		public static bool ShowDBMValue
		{
			get
			{
				int showDBMValue = Convert.ToInt32(Get(SHOW_DBM_VALUE, "1"));
				return (showDBMValue == 1);
			}
			set
			{
				if(value) ConfigManager.Set(SHOW_DBM_VALUE, "1");
				else ConfigManager.Set(SHOW_DBM_VALUE, "0");
			}
		}

        public static bool UseCLFFormat
        {
            get
            {
                // Unlike the other flags, this one defaults to off when the key is absent.
                int setting = Convert.ToInt32(Get(USE_CLF_FORMAT, "0"));
                return (setting == 1);
            }
            set
            {
                if (value) ConfigManager.Set(USE_CLF_FORMAT, "1");
                else ConfigManager.Set(USE_CLF_FORMAT, "0");
            }
        }


        public static bool ShowLacCiInHex
        {
            get
            {
                int showLacCiHex = Convert.ToInt32(Get(SHOW_LAC_CI_HEX, "1"));
                return (showLacCiHex == 1);
            }
            set
            {
                if (value) ConfigManager.Set(SHOW_LAC_CI_HEX, "1");
                else ConfigManager.Set(SHOW_LAC_CI_HEX, "0");
            }
        }


		public static string DBLocation
		{
			get
			{
				return Get(DB_LOCATION, dbLocDefault);
			}
			set
			{
				ConfigManager.Set(DB_LOCATION, value);
			}
		}

        public static int ComPort
        {
            get
            {
                // The default -1 is below 1, so ComPortString returns "" until a port number is
                // set.
                return Int32.Parse(Get(COM_PORT, "-1"));
            }
            set
            {
                ConfigManager.Set(COM_PORT, value.ToString());
            }
        }

        public static string ComPortString
        {
            get
            {
                // For example, ComPort 3 gives "COM3:", while 0 or -1 gives an empty string.
                if (ComPort >= 1)
                    return "COM" + ComPort.ToString() + ":";
                return "";
            }
        }

		#endregion
	}
}
