/*
 * Keeps the known cells (matched by LAC and CI) and areas (matched by LAC) in one static DataSet,
 * loaded from and saved to an XML file in the configured database folder. Load must run before any
 * lookup or add, because the static table fields start out null. When the CLF option is on, the
 * cells table is read from a separate CLF file; Save writes it back there and leaves it out of the
 * XML. After loading, an area is created for each cell LAC that has none, and LAC and CI values
 * are stripped of spaces and given a default operator.
 */
using System;
using System.Data;
using System.Xml;

using NiceTrack.Config;
using NiceTrack.Libraries;


namespace NiceTrack
{
    public class CellDB
    {
        /// <summary>
        /// Shared by all callers for the life of the process; it holds the "areas" table and,
        /// except after a CLF-mode Save, the "cells" table.
        /// </summary>
        private static DataSet dsData = new DataSet("data");
        /// <summary>
        /// Both stay null until Load runs, so any lookup or add before then throws a
        /// NullReferenceException.
        /// </summary>
        private static DataTable dtCells = null, dtAreas = null;
        public const string Filename = "cells.xml";
        /// <summary>
        /// Returned by the lookup methods when no row matches.
        /// </summary>
        public const string CELL_UNKNOWN = "Unknown", AREA_UNKNOWN = "Unknown",
            CELL_EXTID_UNKNOWN = "Unknown";
        /// <summary>
        /// Default values used by the short AddNewCell and AddNewArea overloads; a cell added
        /// without an external id gets an empty string.
        /// </summary>
        public const string CELL_NO_NAME = "<No name>", AREA_NO_NAME = "<No name>",
            CELL_EXTID_NO_NAME = "";

        public CellDB()
        {
        }

        public static void Load()
        {
            string filename;

            #region "Reading the database"
            filename = MiscLib.ToFilename(DBPath, Filename);

            // With no file yet, empty tables with the required columns are created and written at
            // once, so the next Load takes the read branch.
            if (System.IO.File.Exists(filename) == false)
            {
                dtCells = setupCellDB(dsData);
                dtAreas = setupAreaDB(dsData);
                dsData.WriteXml(filename);
            }
            else
            {
                // ReadXml fills the DataSet with whatever tables the file holds; areas are set up
                // here, while cells are set up after the CLF branch so that either source gets the
                // same columns.
                dsData.ReadXml(filename);
                dtAreas = setupAreaDB(dsData);
            }

            // Read the local database file
            if (ConfigManager.UseCLFFormat == true)
            {
                CLF clf = new CLF();
                dtCells = clf.readCLF(DBPath + @"\cells.clf");
                // Drops a cells table read from the XML before the CLF table is added to the
                // DataSet.
                if (dsData.Tables.Contains("cells"))
                    dsData.Tables.Remove("cells");

                dsData.Tables.Add(dtCells);
            }
            // Runs in both modes, so that columns missing from the loaded table are added before
            // the merge and the cleanup use them.
            dtCells = setupCellDB(dsData);
            // The merge runs before the cleanup, so areas it creates are cleaned along with the
            // others.
            mergeDataTables();
            setDefaultsInDataTables();
            #endregion
        }

        public static void Save()
        {
            string filename = MiscLib.ToFilename(DBPath, Filename);

            // Save to the local database file
            if (ConfigManager.UseCLFFormat == true)
            {
                // Save a clf file aswell
                CLF clf = new CLF();
                // The CLF file receives the cells table and the database folder.
                clf.writeCLF(DBPath, dtCells);

                // Remove the cells table from the dataset
                if (dsData.Tables.Contains("cells"))
                    dsData.Tables.Remove("cells");

                // Write xml without the cells table
                dsData.WriteXml(filename);
            }
            else
            {
                // Add the cells table just in case
                if (!dsData.Tables.Contains("cells"))
                    dsData.Tables.Add(dtCells);

                // Write xml with all data included
                dsData.WriteXml(filename);
            }
        }

        // Based on a DataSet, creates database tables for local Cells and Areas databases
        private static DataTable setupCellDB(DataSet ds)
        {
            DataTable dtCellTable = null;

            // An existing table is reused so rows loaded from the file are kept; otherwise a new
            // empty table is created and registered in the DataSet.
            if (ds.Tables.Contains("cells"))
                dtCellTable = ds.Tables["cells"];
            else
            {
                dtCellTable = new DataTable("cells");
                ds.Tables.Add(dtCellTable);
            }

            // Make sure the required columns are present
            if (!dtCellTable.Columns.Contains("description"))
                dtCellTable.Columns.Add("description", typeof(System.String));
            // All columns are strings, and each is added only when absent, so columns a loaded
            // table already has keep their loaded form.
            if (!dtCellTable.Columns.Contains("lac"))
                dtCellTable.Columns.Add("lac", typeof(System.String));
            if (!dtCellTable.Columns.Contains("ci"))
                dtCellTable.Columns.Add("ci", typeof(System.String));
            if (!dtCellTable.Columns.Contains("operator"))
                dtCellTable.Columns.Add("operator", typeof(System.String));
            if (!dtCellTable.Columns.Contains("extId"))
                dtCellTable.Columns.Add("extId", typeof(System.String));

            return dtCellTable;
        }

        private static DataTable setupAreaDB(DataSet ds)
        {
            DataTable dtAreaTable = null;

            // Same pattern as setupCellDB, but areas carry no ci column because they are matched
            // by LAC alone.
            if (ds.Tables.Contains("areas"))
                dtAreaTable = ds.Tables["areas"];
            else
            {
                dtAreaTable = new DataTable("areas");
                ds.Tables.Add(dtAreaTable);
            }

            // Make sure the required columns are present
            if (!dtAreaTable.Columns.Contains("description"))
                dtAreaTable.Columns.Add("description", typeof(System.String));
            if (!dtAreaTable.Columns.Contains("lac"))
                dtAreaTable.Columns.Add("lac", typeof(System.String));
            if (!dtAreaTable.Columns.Contains("operator"))
                dtAreaTable.Columns.Add("operator", typeof(System.String));

            return dtAreaTable;
        }

        // Escapes a value for use inside a quoted filter expression
        private static string escapeFilterValue(string value)
        {
            // A null value comes back unchanged, so the caller's concatenation yields an empty
            // quoted value such as lac=''.
            if (value == null)
                return value;

            // Doubling quotes keeps the value inside its quoted literal; for example O'Hare
            // becomes O''Hare.
            return value.Replace("'", "''");
        }

        // Returns true if the cell in question is not already in the database
        public static bool IsNewCell(string LAC, string CI)
        {
            // A cell matches only when both LAC and CI are equal.
            DataRow[] cells = dtCells.Select("lac='" + escapeFilterValue(LAC) + "' and ci='" + escapeFilterValue(CI) + "'");
            return cells.Length == 0;
        }

        // Returns true if the area in question is not already in the database
        public static bool IsNewArea(string LAC)
        {
            DataRow[] areas = dtAreas.Select("lac='" + escapeFilterValue(LAC) + "'");
            return areas.Length == 0;
        }

        // Returns the cell description if it is in our database, otherwise "Unknown"
        public static string GetCellDescription(GSMCell cell)
        {
            return GetCellDescription(cell.LAC, cell.CI);
        }

        public static string GetCellDescription(string LAC, string CI)
        {
            DataRow[] cells = dtCells.Select("lac='" + escapeFilterValue(LAC) + "' and ci='" + escapeFilterValue(CI) + "'");
            // If duplicates exist, the first matching row wins; a null description comes back as
            // an empty string through ToString.
            if (cells.Length >= 1)
                return cells[0]["description"].ToString();

            return CELL_UNKNOWN;
        }

        // Returns the cell external id if it is in our database, otherwise "Unknown"
        public static string GetCellExtId(GSMCell cell)
        {
            return GetCellExtId(cell.LAC, cell.CI);
        }

        public static string GetCellExtId(string LAC, string CI)
        {
            DataRow[] cells = dtCells.Select("lac='" + escapeFilterValue(LAC) + "' and ci='" + escapeFilterValue(CI) + "'");
            if (cells.Length >= 1)
                return cells[0]["extId"].ToString();

            return CELL_EXTID_UNKNOWN;
        }

        // Returns the area description if it is in our database, otherwise "Unknown"
        public static string GetAreaDescription(GSMCell cell)
        {
            return GetAreaDescription(cell.LAC, cell.CI);
        }

        public static string GetAreaDescription(string LAC, string CI)
        {
            // The lookup matches on LAC alone, so every cell sharing a LAC gets the same area
            // description.
            DataRow[] areas = dtAreas.Select("lac='" + escapeFilterValue(LAC) + "'");
            if (areas.Length >= 1)
                return areas[0]["description"].ToString();

            return AREA_UNKNOWN;
        }

        // Adds the cell to our database
        public static void AddNewCell(string LAC, string CI)
        {
            AddNewCell(LAC, CI, CELL_NO_NAME, CELL_EXTID_NO_NAME);
        }

        public static void AddNewCell(string LAC, string CI, string description, string extId)
        {
            // Nothing here checks for duplicates; ImportCells calls IsNewCell first, while other
            // callers must check it themselves.
            DataRow newRow = dtCells.NewRow();
            newRow["lac"] = LAC;
            newRow["ci"] = CI;
            newRow["description"] = description;
            // The operator is always the current CellTrack.OperatorCode, not a value supplied by
            // the caller.
            newRow["operator"] = CellTrack.OperatorCode;
            newRow["extId"] = extId;
            dtCells.Rows.Add(newRow);
        }

        // Adds the area to our database
        public static void AddNewArea(string LAC, string description)
        {
            // Like AddNewCell, this adds a row without checking whether the LAC is already
            // present.
            DataRow newRow = dtAreas.NewRow();
            newRow["lac"] = LAC;
            newRow["description"] = description;
            newRow["operator"] = CellTrack.OperatorCode;
            dtAreas.Rows.Add(newRow);
        }

        public static void AddNewArea(string LAC)
        {
            AddNewArea(LAC, AREA_NO_NAME);
        }

        public static void ImportCells(XmlDocument xmlDoc)
        {
            foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
            {
                // Only top-level elements named "cells" are read, which matches the row layout
                // that DataSet.WriteXml produces for the cells table.
                if (node.Name == "cells")
                {
                    string cell_operator = "", cell_lac = "", cell_ci = "", cell_description = "", cell_extId = "";

                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == "operator")
                            cell_operator = child.InnerText;
                        else if (child.Name == "lac")
                            cell_lac = child.InnerText;
                        else if (child.Name == "ci")
                            cell_ci = child.InnerText;
                        else if (child.Name == "description")
                            cell_description = child.InnerText;
                        else if (child.Name == "extId")
                            cell_extId = child.InnerText;
                    }

                    // Operator, LAC, CI and description must all be present, while extId may be
                    // missing and then stays empty. The imported operator only acts as a presence
                    // check, since AddNewCell stores the current operator code.
                    if (cell_operator != "" && cell_lac != "" && cell_ci != "" && cell_description != "")
                    {
                        // Cells that already exist are left untouched, not overwritten by the
                        // imported values.
                        if (IsNewCell(cell_lac, cell_ci)) // If the cell is not already defined, do it
                            AddNewCell(cell_lac, cell_ci, cell_description, cell_extId);
                    }
                }
            }
        }

        public static void ImportAreas(XmlDocument xmlDoc)
        {
            foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
            {
                if (node.Name == "areas")
                {
                    string area_operator = "", area_lac = "", area_description = "";

                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == "operator")
                            area_operator = child.InnerText;
                        else if (child.Name == "lac")
                            area_lac = child.InnerText;
                        else if (child.Name == "description")
                            area_description = child.InnerText;
                    }

                    // All three fields are required; as with cells, the stored operator comes from
                    // AddNewArea rather than from the file.
                    if (area_operator != "" && area_lac != "" && area_description != "")
                    {
                        // Existing areas keep their description.
                        if (IsNewArea(area_lac)) // If the area is not already defined, do it
                            AddNewArea(area_lac, area_description);
                    }
                }
            }
        }

        // Checks if the area covered by the loaded cell list is already defined,
        // if it is not, a new one will be generated from the description of the first cell
        // of the area
        private static void mergeDataTables()
        {
            // New rows go to dtAreas, not dtCells, so the enumeration is not disturbed. For
            // example, two cells with LAC 100 described "A" and "B" create one area 100 named "A",
            // because the second cell finds it already present.
            foreach (DataRow row in dtCells.Rows)
            {
                string cell_description = row["description"].ToString();
                string cell_lac = row["lac"].ToString();

                if (IsNewArea(cell_lac))
                {
                    AddNewArea(cell_lac, cell_description);
                }
            }
        }

        private static void setDefaultsInDataTables()
        {
            // Clean some data
            foreach (DataRow row in dtAreas.Rows)
            {
                // Spaces are removed, so "12 34" becomes "1234"; a null LAC becomes an empty
                // string through ToString.
                row["lac"] = row["lac"].ToString().Replace(" ", "");

                // Rows loaded from files without an operator value take the current operator code.
                if (row["operator"] == System.DBNull.Value)
                    row["operator"] = CellTrack.OperatorCode;
            }

            foreach (DataRow row in dtCells.Rows)
            {
                row["lac"] = row["lac"].ToString().Replace(" ", "");
                // CI gets the same space stripping, so later lookups match the stored values.
                row["ci"] = row["ci"].ToString().Replace(" ", "");

                if (row["operator"] == System.DBNull.Value)
                    row["operator"] = CellTrack.OperatorCode;
            }
        }

        public static DataTable DTCells
        {
            get
            {
                return dtCells;
            }
        }

        public static DataTable DTAreas
        {
            get
            {
                return dtAreas;
            }
        }

        public static string DBPath
        {
            get
            {
                // The location is read from the configuration on each access, so a changed setting
                // affects the next Load or Save.
                return ConfigManager.DBLocation;
            }
        }
    }
}
