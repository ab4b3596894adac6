/*
 * Keeps a flat list of name/value string pairs in the "events" table of a DataSet and persists it
 * as config.xml next to the running assembly. Load must run before Clear, Add or GetConfig,
 * because dtConfig stays null until Load creates or reads the table. Save writes the whole set
 * back.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using System.Reflection;
using NiceTrack.Libraries;

namespace NiceTrack.Config
{
	public class ConfigDB
	{
		private const string filename = "config.xml";
		private DataSet dsData= new DataSet("config");
		private DataTable dtConfig = null;

		public ConfigDB()
		{
		}

		/// <summary>
		/// Without a file, an empty table is created and written at once, so the file exists
		/// afterwards. Otherwise the file is read first, so setupConfigDB reuses its "events" table
		/// and only adds any missing columns.
		/// </summary>
		public void Load()
		{
			string fn = MiscLib.ToFilename(DBPath, filename);
			if (!File.Exists(fn))
			{
				dtConfig = setupConfigDB(dsData);
				dsData.WriteXml(fn);
			}
			else
			{
				dsData.ReadXml(fn);
				dtConfig = setupConfigDB(dsData);
			}
		}

		public void Save()
		{
			string fn = MiscLib.ToFilename(DBPath, filename);
			dsData.WriteXml(fn);
		}

		private DataTable setupConfigDB(DataSet ds)
		{
			DataTable result = null;
			if (ds.Tables.Contains("events"))
				result = ds.Tables["events"];
			else
			{
				result = new DataTable("events");
				ds.Tables.Add(result);
			}
			if (!result.Columns.Contains("name"))
				result.Columns.Add("name", typeof(System.String));
			if (!result.Columns.Contains("value"))
				result.Columns.Add("value", typeof(System.String));
			return result;
		}

		public void Clear()
		{
			dtConfig.BeginLoadData();
			dtConfig.Clear();
			dtConfig.EndLoadData();
		}

		public void Add(string name, string val)
		{
			DataRow newRow = dtConfig.NewRow();
			newRow["name"] = name;
			newRow["value"] = val;
			dtConfig.Rows.Add(newRow);
		}

		public void Add(Hashtable ht)
		{
			foreach (string name in ht.Keys)
				Add(name, ht[name].ToString());
		}

		/// <summary>
		/// Hashtable.Add throws on a repeated key, so two rows with the same name make this call
		/// fail.
		/// </summary>
		public Hashtable GetConfig()
		{
			Hashtable result = new Hashtable();
			foreach (DataRow dr in dtConfig.Rows)
				result.Add(dr["name"].ToString(), dr["value"].ToString());
			return result;
		}

		public static string DBPath
		{
			get
			{
				return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
			}
		}
	}
}
