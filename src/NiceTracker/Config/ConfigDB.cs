using System;
using System.Data;
using System.Collections;
using System.IO;
using System.Reflection;

using NiceTracker.Config;
using NiceTracker.Core;
using NiceTracker.Libraries;


namespace NiceTracker.Config
{
	/// <summary>
	/// ConfigDB stores/retrieves runtime configuration to/from an XML file.
	/// </summary>
	public class ConfigDB
	{
		public ConfigDB() {}

		private const string filename = "config.xml";
		private DataSet dsData = new System.Data.DataSet("config");
		private DataTable dtConfig = null;

		/// <summary>
		/// The config file always sits beside the executable, independent of
		/// ConfigManager.DBLocation, which is where the cell file lives.
		/// </summary>
		public static String DBPath {get{return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);}}

		/// <summary>
		/// Load configuration manager state from XML file
		/// </summary>
		public void Load()
		{
			string fname = MiscLib.ToFilename(DBPath, ConfigDB.filename);
		
			if (!File.Exists(fname))
			{
				// file not found in working folder. initialize tables and save
				this.dtConfig = this.setupConfigDB(dsData);
				dsData.WriteXml(fname);
			}
			else
			{
				// read DataSet in from XML file. Set up tables afterwards.
				dsData.ReadXml(fname);
				this.dtConfig = this.setupConfigDB(dsData);
			}
		}

		/// <summary>
		/// Save configuration manager state to XML file
		/// </summary>
		public void Save()
		{
			string fname = MiscLib.ToFilename(DBPath, ConfigDB.filename);
			dsData.WriteXml(fname);
		}

		/// <summary>
		/// Database setup
		/// </summary>
		/// <param name="ds">DataSet</param>
		/// <returns>DataTable</returns>
		private DataTable setupConfigDB(DataSet ds)
		{
			DataTable dt = null;

			// The table name "events" is part of the stored file format; renaming it would leave
			// settings in existing files unread.
			if (ds.Tables.Contains("events"))
			{
				dt = ds.Tables["events"];
			}
			else
			{
				// create new table
				dt = new DataTable("events");
				ds.Tables.Add(dt);
			}

			// Config Key
			if (dt.Columns.Contains("name")==false) 
			{
				dt.Columns.Add(new DataColumn("name", typeof(String)));
			}

			// Config Value
			if (dt.Columns.Contains("value")==false)
			{
				dt.Columns.Add(new DataColumn("value", typeof(String)));
			}

			return (dt);
		}

		#region Read settings function
		/// <summary>
		/// Clears config DataTable
		/// </summary>
		public void Clear()
		{
			// Load must have run first, since dtConfig is null until then.
			this.dtConfig.BeginLoadData();
			this.dtConfig.Clear();
			this.dtConfig.EndLoadData();
		}

		/// <summary>
		/// Adds key/value pair to config DataTable
		/// </summary>
		/// <param name="name">Key</param>
		/// <param name="val">Value</param>
		public void Add(string name, string val)
		{
			DataRow dr = this.dtConfig.NewRow();

			dr["name"] = name;
			dr["value"] = val;

			// No duplicate check is made. A repeated name later makes GetConfig throw, so clear
			// the table before re-adding a full set.
			this.dtConfig.Rows.Add(dr);
		}

		/// <summary>
		/// Adds entire hashtable to the config DataTable
		/// </summary>
		/// <param name="ht">HashTable object with config values</param>
		public void Add(Hashtable ht)
		{
			foreach(string key in ht.Keys)
			{
				// Keys must be strings and values non-null, otherwise the cast or ToString throws.
				Add(key.ToString(), ht[key].ToString());
			}
		}

		/// <summary>
		/// Retreives all config values 
		/// and stores them in a hashtable
		/// </summary>
		/// <returns>HashTable</returns>
		public Hashtable GetConfig()
		{
			Hashtable tmp = new Hashtable();

			foreach(DataRow dr in this.dtConfig.Rows)
			{
				// Hashtable.Add throws on a repeated name. DBNull values come back as "".
				tmp.Add(dr["name"].ToString(), dr["value"].ToString());
			}

			return tmp;
		}
		#endregion
	}
}
