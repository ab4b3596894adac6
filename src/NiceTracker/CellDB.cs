using System;
using System.IO;
using System.Data;
using System.Drawing.Imaging;

using NiceTracker.Config;
using NiceTracker.Core;
using NiceTracker.Libraries;

namespace NiceTracker
{	
	/// <summary>
	/// Cell Database
	/// </summary>
	public class CellDB
	{
		/// <summary>
		/// All members are static and share one DataSet. Load must run before any lookup or add,
		/// because dtCells and dtAreas stay null until then.
		/// </summary>
		public CellDB() {}

		public const String Filename = "cells.xml";
		public const String CELL_UNKNOWN = "Unknown";
		public const String AREA_UNKNOWN = "Unknown";
		public const String CELL_EXTID_UNKNOWN = "Unknown";
		public const String CELL_NO_NAME = "<No name>";
		public const String AREA_NO_NAME = "<No name>";
		public const String CELL_EXTID_NO_NAME = "";

		private static System.Data.DataSet dsData = new System.Data.DataSet("data");
		private static System.Data.DataTable dtCells = null;
		private static System.Data.DataTable dtAreas = null;

		public static System.Data.DataTable DTCells{ get {return dtCells;} }
		public static System.Data.DataTable DTAreas{ get {return dtAreas;} }

		public static String DBPath{get{return(ConfigManager.DBLocation);}}

		/// <summary>
		/// Load Cell Database from xml file
		/// </summary>
		public static void Load()
		{
			String fname = MiscLib.ToFilename(DBPath, Filename);
		
			// On first run both tables are created empty and written out, so later runs always
			// take the ReadXml branch.
			if (!File.Exists(fname))
			{
				// file not found in db folder. initialize tables and save
				dtCells = setupCellDB(dsData);
				dtAreas = setupAreaDB(dsData);
				dsData.WriteXml(fname);
			}
			else
			{
				// Read DataSet in from XML file. Set up tables afterwards
				dsData.ReadXml(fname);
				// Only the areas table is set up here. The cells table is set up once below, after
				// the CLF choice, so that call covers both the XML and the CLF source.
				dtAreas = setupAreaDB(dsData);
			}

			// Import cells from CLF file, replacing the cells table
			if (ConfigManager.UseCLFFormat)
			{
				CLF clf = new CLF();
				dtCells = clf.readCLF(DBPath+"\\cells.clf");
				// Any "cells" table read from XML is dropped first, so the imported table replaces
				// it rather than sitting beside it.
				if (dsData.Tables.Contains("cells"))
				{
					dsData.Tables.Remove("cells");
				}
				dsData.Tables.Add(dtCells);
			}
            
            // This adds any columns missing from older or imported files without touching existing
            // rows. On the first-run path it finds the table and columns already present and
            // changes nothing.
            dtCells = setupCellDB(dsData);

			// Before we leave, add areas of known cells that are missing in the area table

			mergeDataTables();
			setDefaultsInDataTables();
		}

		public static void Save()
		{
			String fname = MiscLib.ToFilename(DBPath, Filename);

			// In CLF mode cells go to the CLF file and are removed from the DataSet, so the XML
			// file then holds only areas. dtCells still holds the rows.
			if (ConfigManager.UseCLFFormat)
			{
                CLF clf = new CLF();
			    clf.writeCLF(DBPath, dtCells);
        
				if (dsData.Tables.Contains("cells"))
				{
					dsData.Tables.Remove("cells");
				}

				dsData.WriteXml(fname);
                return;
	 		}

			// This re-attaches the cells table if an earlier CLF-mode save detached it.
			if (dsData.Tables.Contains("cells")==false)
			{
				dsData.Tables.Add(dtCells);
			}
			dsData.WriteXml(fname);
		}

		#region Database Setup
		/// <summary>
		/// Cell database setup
		/// </summary>
		/// <param name="ds">DataSet</param>
		/// <returns>New DataTable</returns>
		private static DataTable setupCellDB(DataSet ds)
		{
			DataTable dt = null;

			if (ds.Tables.Contains("cells"))
			{
				dt = ds.Tables["cells"];
			}
			else
			{
				// create new table
				dt = new DataTable("cells");
				ds.Tables.Add(dt);
			}

			// Every column is a string, so LAC and CI match as text: "01" and "1" are different
			// codes.
			if (dt.Columns.Contains("description")==false) 
			{
				dt.Columns.Add("description", typeof(String));
			}			

			if (dt.Columns.Contains("lac")==false)
			{
				dt.Columns.Add("lac", typeof(String));
			}

			if (dt.Columns.Contains("ci")==false)
			{
				dt.Columns.Add("ci", typeof(String));
			}

			if (dt.Columns.Contains("operator")==false)
			{
				dt.Columns.Add("operator", typeof(String));
			}

			if (dt.Columns.Contains("extId")==false)
			{
				dt.Columns.Add("extId", typeof(String));
			}

			return(dt);
		}

		/// <summary>
		/// Area database setup
		/// </summary>
		/// <param name="ds">DataSet</param>
		/// <returns>New DataTable</returns>
		private static DataTable setupAreaDB(DataSet ds)
		{
			DataTable dt = null;
			
			if (ds.Tables.Contains("areas"))
			{
				dt = ds.Tables["areas"];
			}
			else
			{
				// create new table
				dt = new DataTable("areas");
				ds.Tables.Add(dt);
			}

		    if (dt.Columns.Contains("description")==false)
			{
				dt.Columns.Add("description", typeof(String));
			}			

		    if (dt.Columns.Contains("lac")==false)
			{
				dt.Columns.Add("lac", typeof(String));
			}

			if (dt.Columns.Contains("operator")==false)
			{
				dt.Columns.Add("operator", typeof(String));
			}

			return (dt);
		}
		#endregion

		#region Lookup helpers
		/// <summary>
		/// Escapes a value for use in a quoted filter expression
		/// </summary>
		private static string escapeFilter(string value)
		{
			// Doubles single quotes so a value cannot end the quoted literal early, e.g. a'b
			// becomes a''b. A null result concatenates as empty text and so matches rows whose
			// field is empty.
			return (value == null) ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Utility to check whether cell already exists in database
		/// </summary>
		/// <param name="LAC">Location Area Code</param>
		/// <param name="CI">Cell ID</param>
		/// <returns>is new cell</returns>
		public static bool IsNewCell(string LAC, string CI)
		{
			DataRow[] rows = dtCells.Select("lac='"+escapeFilter(LAC)+"' and ci='"+escapeFilter(CI)+"'");

			return (rows.Length == 0);
		}

		/// <summary>
		/// Utility to check whether area already exists in database
		/// </summary>
		/// <param name="LAC">Location Area Code</param>
		/// <returns>is new area</returns>
		public static bool IsNewArea(string LAC)
		{
			DataRow[] rows = dtAreas.Select("lac='"+escapeFilter(LAC)+"'");

			return (rows.Length == 0);
		}

		/// <summary>
        /// Returns description of cell in database from GSMCell
        /// </summary>
		public static string GetCellDescription(GSMCell cell)
		{
			return(GetCellDescription(cell.LAC, cell.CI));
		}

        /// <summary>
        /// Returns description of cell in database from LAC and CI
        /// </summary>
        public static string GetCellDescription(string LAC, string CI)
		{
			// If duplicate rows exist, the first one found wins.
			DataRow[] rows = dtCells.Select("lac='"+escapeFilter(LAC)+"' and ci='"+escapeFilter(CI)+"'");

			if (rows.Length >= 1)
			{
				return(rows[0]["description"].ToString());
			}
			return CELL_UNKNOWN;
		}

		/// <summary>
        /// Returns external id of cell in database from GSMCell
        /// </summary>
		public static string GetCellExtId(GSMCell cell)
		{
			return(GetCellExtId(cell.LAC, cell.CI));
		}

        /// <summary>
        /// Returns external id of cell in database from LAC and CI
        /// </summary>
        public static string GetCellExtId(string LAC, string CI)
		{
			DataRow[] rows = dtCells.Select("lac='"+escapeFilter(LAC)+"' and ci='"+escapeFilter(CI)+"'");

			if (rows.Length >= 1)
			{
				return(rows[0]["extId"].ToString());
			}
			return CELL_UNKNOWN;
		}


		/// <summary>
		/// Returns description of area in database from GSMCell object
		/// </summary>
		/// <param name="cell">Cell</param>
		/// <returns>Area description</returns>
		public static string GetAreaDescription(GSMCell cell)
		{
			return GetAreaDescription(cell.LAC, cell.CI);
		}

		/// <summary>
		/// Returns description of area in database
		/// </summary>
		/// <param name="LAC">Location Area Code</param>
		/// <param name="CI">Cell ID</param>
		/// <returns>Area Description</returns>
		public static string GetAreaDescription(string LAC, string CI)
		{
			// CI is not used; an area is identified by LAC alone.
			DataRow[] rows = dtAreas.Select("lac='"+escapeFilter(LAC)+"'");

			if (rows.Length >= 1)
			{
				return(rows[0]["description"].ToString());
			}
			return AREA_UNKNOWN;
		}
		#endregion

		#region Table update
		/// <summary>
		/// Add new Cell to database
		/// </summary>
		/// <param name="LAC">Location Area Code</param>
		/// <param name="CI">Cell ID</param>
		public static void AddNewCell(string LAC, string CI)
		{
			AddNewCell(LAC, CI, CELL_NO_NAME, CELL_EXTID_NO_NAME);
		}

		/// <summary>
		/// Add new Cell to database
		/// </summary>
		/// <param name="LAC">Location Area Code</param>
		/// <param name="CI">Cell ID</param>
		/// <param name="description">Text description</param>
		/// <param name="extId">External id</param>
		public static void AddNewCell(string LAC, string CI, string description, string extId)
		{
			DataRow dr = dtCells.NewRow();

			dr["lac"] = LAC;
			dr["ci"] = CI;
			dr["description"] = description;
			// OperatorCode may query the modem if no operator is cached yet. No duplicate check is
			// made here, so callers test IsNewCell first.
			dr["operator"] = CellTrack.OperatorCode;
			dr["extId"] = extId;

			dtCells.Rows.Add(dr);
		}

		/// <summary>
		/// Add new area to database
		/// </summary>
		public static void AddNewArea(string LAC, string description)
		{
			DataRow dr = dtAreas.NewRow();

			dr["lac"] = LAC;
			dr["description"] = description;
			dr["operator"] = CellTrack.OperatorCode;

			dtAreas.Rows.Add(dr);
		}

		/// <summary>
		/// Add New Area by LAC code only
		/// </summary>
		/// <param name="LAC">Location Area Code</param>
		public static void AddNewArea(string LAC)
		{
			AddNewArea(LAC, AREA_NO_NAME);
		}
		#endregion

		#region Cells XML Import
		/// <summary>
		/// Imports cell and area data from external xml file
		/// </summary>
		/// <param name="xmlDoc">XML Document</param>
		public static void ImportCells(System.Xml.XmlDocument xmlDoc)
		{
			System.Xml.XmlNode root = xmlDoc.DocumentElement;

			// ugly lookup table, but xml attributes didnt seem to work.
			foreach(System.Xml.XmlNode child in root.ChildNodes)
			{
				
				// Only direct children of the root named "cells" are read. Each one is a single
				// record with its fields as child elements; an absent field stays "" and a
				// repeated field keeps the last value.
				if (child.Name == "cells")
				{
					string op = "";
					string lac = "";
					string ci = "";
					string desc = "";
					string extId = "";
					
					foreach(System.Xml.XmlNode gc in child.ChildNodes)
					{
						if (gc.Name == "operator")
						{
							op = gc.InnerText;
						}
						if (gc.Name == "lac")
						{
							lac = gc.InnerText;
						}
						if (gc.Name == "ci")
						{
							ci = gc.InnerText;
						}
						if (gc.Name == "description")
						{
							desc = gc.InnerText;
						}
						if (gc.Name == "extId")
						{
							extId = gc.InnerText;
						}
					}
					

					// note, only add if operator name is not blank and if the combination LAC + CellID is not in use already
					if (op != "" && lac != "" && ci != "" && desc != "" && IsNewCell(lac, ci))
					{
						AddNewCell(lac, ci, desc, extId);
					}

				}

			}
		}

		/// <summary>
		/// Imports cell and area data from external xml file
		/// </summary>
		/// <param name="xmlDoc">XML Document</param>
		public static void ImportAreas(System.Xml.XmlDocument xmlDoc)
		{
			System.Xml.XmlNode root = xmlDoc.DocumentElement;

			// ugly lookup table, but xml attributes didnt seem to work.
			foreach(System.Xml.XmlNode child in root.ChildNodes)
			{
				
				if (child.Name == "areas")
				{
					string op = "";
					string lac = "";
					string desc = "";
					
					foreach(System.Xml.XmlNode gc in child.ChildNodes)
					{
						if (gc.Name == "operator")
						{
							op = gc.InnerText;
						}
						if (gc.Name == "lac")
						{
							lac = gc.InnerText;
						}
						if (gc.Name == "description")
						{
							desc = gc.InnerText;
						}
					}
					

					// note, only add if operator name is not blank and if the LAC is not in use already
					if (op != "" && lac != "" && desc != "" && IsNewArea(lac))
					{
						AddNewArea(lac, desc);
					}

				}
			}
		}
		#endregion

		#region Table setup and save
		private static void mergeDataTables()
		{
			// first merge all areas that are not in area table
			foreach(DataRow dr in dtCells.Rows)
			{
				string description = dr["description"].ToString();
				string lac = dr["lac"].ToString();

				if (IsNewArea(lac))
				{
					AddNewArea(lac, description);
				}

			}
		}

		private static void setDefaultsInDataTables()
		{
			// replace any blank spaces and insert defaults for operators
			foreach(DataRow dr in dtAreas.Rows)
			{
				// Spaces are removed so stored codes match the modem values, which have spaces
				// stripped from the CREG reply. DBNull becomes "" through ToString.
				dr["lac"] = dr["lac"].ToString().Replace(" ","");
				if ((dr["operator"] == System.DBNull.Value))
				{
					dr["operator"] = CellTrack.OperatorCode;
				}
			}

			foreach(DataRow dr in dtCells.Rows)
			{
				dr["lac"] = dr["lac"].ToString().Replace(" ","");
				dr["ci"] = dr["ci"].ToString().Replace(" ","");
				if ((dr["operator"] == System.DBNull.Value))
				{
					dr["operator"] = CellTrack.OperatorCode;
				}
			}
		}
		#endregion
	}
}
