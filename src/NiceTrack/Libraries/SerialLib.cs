/*
 * Opens a COM port exclusively through coredll, writes each AT command in turn and collects the
 * modem's reply to each one. A reply is read until it contains OK or ERROR, or until a read
 * returns nothing within the one-second timeout. All replies are appended to one string. The
 * handle is closed on every path, and a failure to open the port or to write a command gives an
 * empty result.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using NiceTrack.Serial;

namespace NiceTrack.Libraries
{
	/// <summary>
	/// Sends AT commands to a modem on a COM port through coredll, as Windows CE opens ports.
	/// </summary>
	public class SerialLib
	{
		private struct COMMTIMEOUTS
		{
			public int ReadIntervalTimeout;
			public int ReadTotalTimeoutMultiplier;
			public int ReadTotalTimeoutConstant;
			public int WriteTotalTimeoutMultiplier;
			public int WriteTotalTimeoutConstant;
		}

		private const uint GENERIC_READ = 0x80000000;
		private const uint GENERIC_WRITE = 0x40000000;
		private const uint OPEN_EXISTING = 3;
		private const int READ_TIMEOUT_MS = 1000;

		[DllImport("coredll.dll")]
		private static extern IntPtr CreateFileW(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
		[DllImport("coredll.dll")]
		private static extern bool SetCommTimeouts(IntPtr hFile, ref COMMTIMEOUTS lpCommTimeouts);
		[DllImport("coredll.dll")]
		private static extern bool WriteFile(IntPtr hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, out int lpNumberOfBytesWritten, IntPtr lpOverlapped);
		[DllImport("coredll.dll")]
		private static extern bool ReadFile(IntPtr hFile, byte[] lpBuffer, int nNumberOfBytesToRead, out int lpNumberOfBytesRead, IntPtr lpOverlapped);
		[DllImport("coredll.dll")]
		private static extern bool CloseHandle(IntPtr hObject);

		public SerialLib()
		{
		}

		/// <summary>
		/// Writes each command to the port ("COM3:") and reads its reply up to "OK", "ERROR" or a
		/// read timeout. Returns all that was read, or "" when the port does not open.
		/// </summary>
		public static string SendModemCommand(string port, params string[] commands)
		{
			try
			{
				return sendCommands(port, commands);
			}
			catch (CommPortException)
			{
				// A write failure on a later command also ends up here, so replies already read
				// for earlier commands are lost.
				return "";
			}
		}

		private static string sendCommands(string port, string[] commands)
		{
			// A share mode of 0 asks for exclusive access, so a port already held elsewhere fails
			// to open.
			IntPtr handle = CreateFileW(port, GENERIC_READ | GENERIC_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
			if (handle == new IntPtr(-1) || handle == IntPtr.Zero)
				throw new CommPortException("Unable to open " + port);

			StringBuilder result = new StringBuilder();
			try
			{
				COMMTIMEOUTS timeouts = new COMMTIMEOUTS();
				// With every other field zero, each ReadFile waits until the 256-byte buffer fills
				// or one second passes.
				timeouts.ReadTotalTimeoutConstant = READ_TIMEOUT_MS;
				SetCommTimeouts(handle, ref timeouts);

				byte[] buffer = new byte[256];
				foreach (string command in commands)
				{
					byte[] data = Encoding.ASCII.GetBytes(command);
					int count;
					if (!WriteFile(handle, data, data.Length, out count, IntPtr.Zero))
						throw new CommPortException("Unable to write to " + port);

					string reply = "";
					// Searching the whole reply finds a token that is split across reads, such as
					// "O" followed by "K".
					while (reply.IndexOf("OK") == -1 && reply.IndexOf("ERROR") == -1)
					{
						// A timeout with nothing read ends the loop, so a silent modem costs one
						// second per command.
						if (!ReadFile(handle, buffer, buffer.Length, out count, IntPtr.Zero) || count == 0)
							break;
						reply += Encoding.ASCII.GetString(buffer, 0, count);
					}
					result.Append(reply);
				}
			}
			finally
			{
				CloseHandle(handle);
			}
			return result.ToString();
		}
	}
}
