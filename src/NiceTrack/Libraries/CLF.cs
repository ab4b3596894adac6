using System;
using System.Data;
using System.IO;

namespace NiceTrack.Libraries
{
	/// <summary>
	/// Reads and writes cell lists in CLF 3.0: one cell a line, fields split by ';' in the order
	/// MCC+MNC; CellId; LAC; RNC; Latitude; Longitude; Ratio; Data; RFU.
	/// </summary>
	public class CLF
	{
		private const string Filename = "cells.clf";

		public CLF()
		{
		}

		/// <summary>
		/// A table "cells" with description, lac, ci, operator and extId; lines that begin with
		/// "//" are skipped, and a missing file gives an empty table.
		/// </summary>
		public DataTable readCLF(string filename)
		{
			DataTable table = new DataTable("cells");
			table.Columns.Add("description", typeof(string));
			table.Columns.Add("lac", typeof(string));
			table.Columns.Add("ci", typeof(string));
			table.Columns.Add("operator", typeof(string));
			table.Columns.Add("extId", typeof(string));

			if (!File.Exists(filename))
				return table;

			using (StreamReader reader = new StreamReader(filename))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.StartsWith("//"))
						continue;

					string[] fields = line.Split(';');
					if (fields.Length < 8)
						continue;

					DataRow row = table.NewRow();
					row["operator"] = fields[0];
					row["ci"] = fields[1];
					row["lac"] = fields[2];
					row["description"] = fields[7];
					table.Rows.Add(row);
				}
			}
			return table;
		}

		/// <summary>
		/// Writes folder\cells.clf from the table, "0" in the fields that it does not hold.
		/// </summary>
		public void writeCLF(string folder, DataTable table)
		{
			using (StreamWriter writer = new StreamWriter(MiscLib.ToFilename(folder, Filename)))
			{
				foreach (DataRow row in table.Rows)
				{
					writer.WriteLine(row["operator"] + ";" + row["ci"] + ";" + row["lac"] + ";0;0;0;0;" +
						row["description"] + ";0");
				}
			}
		}
	}
}
