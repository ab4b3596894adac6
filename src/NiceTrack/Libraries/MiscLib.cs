using System;
using System.IO;

namespace NiceTrack.Libraries
{
	/// <summary>
	/// Small helpers shared by the databases.
	/// </summary>
	public class MiscLib
	{
		public MiscLib()
		{
		}

		/// <summary>
		/// The path of the file in the folder.
		/// </summary>
		public static string ToFilename(string folder, string file)
		{
			return Path.Combine(folder, file);
		}
	}
}
