/*
 * Keeps events as rows of two string columns, type and config, in an in-memory DataSet saved as
 * events.xml in the folder of the executing assembly. Load must be called first, because it is the
 * only place the table is set up. On a first run it creates the table and writes an empty file;
 * otherwise it reads the file and then adds any missing table or column. Edits stay in memory
 * until Save rewrites the whole file.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using NiceTrack.Libraries;
using System.Windows.Forms;

namespace NiceTrack.Events
{
    public class EventDB
    {
        private const string filename = "events.xml";
        DataSet dsData = new DataSet("data");
        DataTable dtEvents = null;

        public EventDB()
        {
        }

        public void Load()
        {
            string filepath = MiscLib.ToFilename(DBPath, filename);

            if (!File.Exists(filepath))
            {
                dtEvents = setupEventDB(dsData);
                dsData.WriteXml(filepath);
            }
            else
            {
                dsData.ReadXml(filepath);
                dtEvents = setupEventDB(dsData);
            }
        }

        public void Save()
        {
            string filepath = MiscLib.ToFilename(DBPath, filename);

            dsData.WriteXml(filepath);
        }

        /// <summary>
        /// Adds only what is missing, so a file that lacks the events table or one of its columns
        /// still loads with the full schema.
        /// </summary>
        private DataTable setupEventDB(DataSet ds)
        {
            DataTable dt = null;

            if (ds.Tables.Contains("events"))
                dt = ds.Tables["events"];
            else
            {
                dt = new DataTable("events");
                ds.Tables.Add(dt);
            }

            if (!dt.Columns.Contains("type"))
                dt.Columns.Add("type", typeof(string));

            if (!dt.Columns.Contains("config"))
                dt.Columns.Add("config", typeof(string));

            return dt;
        }

        public void Clear()
        {
            dtEvents.BeginLoadData();
            dtEvents.Clear();
            dtEvents.EndLoadData();
        }

        public void AddNewEvent(string type, string config)
        {
            DataRow newRow = dtEvents.NewRow();

            newRow["type"] = type;
            newRow["config"] = config;

            dtEvents.Rows.Add(newRow);
        }

        public DataTable DTEvents
        {
            get
            {
                return dtEvents;
            }
        }

        /// <summary>
        /// This is static, so the path is available before any instance exists; it is the directory
        /// of the assembly's first module.
        /// </summary>
        public static string DBPath
        {
            get
            {
                return Path.GetDirectoryName(
                Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            }
        }
    }
}
