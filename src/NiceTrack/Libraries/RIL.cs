using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NiceTrack.Libraries
{
	/// <summary>
	/// Cell tower information from the Windows Mobile radio interface layer (ril.dll).
	/// </summary>
	public class RIL
	{
		private delegate void RILRESULTCALLBACK(int dwCode, int hrCmdID, IntPtr lpData, int cbData, int dwParam);
		private delegate void RILNOTIFYCALLBACK(int dwCode, IntPtr lpData, int cbData, int dwParam);

		[DllImport("ril.dll")]
		private static extern int RIL_Initialize(int dwIndex, RILRESULTCALLBACK pfnResult, RILNOTIFYCALLBACK pfnNotify, int dwNotificationClasses, int dwParam, out IntPtr lphRil);
		[DllImport("ril.dll")]
		private static extern int RIL_GetCellTowerInfo(IntPtr hRil);
		[DllImport("ril.dll")]
		private static extern int RIL_Deinitialize(IntPtr hRil);

		private const int RIL_RESULT_OK = 1;
		private const int WAIT_MS = 3000;

		// The radio calls back through these, so they must outlive every call.
		private static RILRESULTCALLBACK resultCallback = new RILRESULTCALLBACK(onResult);
		private static RILNOTIFYCALLBACK notifyCallback = new RILNOTIFYCALLBACK(onNotify);
		private static AutoResetEvent answered = new AutoResetEvent(false);
		private static string towerInfo = "";

		public RIL()
		{
		}

		/// <summary>
		/// Returns "MCC-MNC-LAC-CI-SIGNAL-OPERATOR": LAC and CI in upper-case hex, the signal on
		/// the +CSQ scale of 0 to 31 and the operator as MCC followed by MNC. Gives "" when the
		/// radio does not answer.
		/// </summary>
		public static string GetCellTowerInfo()
		{
			IntPtr hRil;
			towerInfo = "";
			answered.Reset();
			RIL_Initialize(1, resultCallback, notifyCallback, 0, 0, out hRil);
			RIL_GetCellTowerInfo(hRil);
			answered.WaitOne(WAIT_MS, false);
			RIL_Deinitialize(hRil);
			return towerInfo;
		}

		/// <summary>
		/// Reads the RILCELLTOWERINFO answer: every field a DWORD, MCC at offset 8 up to the
		/// RX level at offset 32.
		/// </summary>
		private static void onResult(int dwCode, int hrCmdID, IntPtr lpData, int cbData, int dwParam)
		{
			if (dwCode == RIL_RESULT_OK && lpData != IntPtr.Zero && cbData >= 36)
			{
				int mcc = Marshal.ReadInt32(lpData, 8);
				int mnc = Marshal.ReadInt32(lpData, 12);
				int lac = Marshal.ReadInt32(lpData, 16);
				int ci = Marshal.ReadInt32(lpData, 20);
				// RXLEV n is -110 + n dBm and CSQ n is -113 + 2n dBm.
				int signal = Math.Min((Marshal.ReadInt32(lpData, 32) + 3) / 2, 31);

				towerInfo = String.Format("{0}-{1}-{2:X}-{3:X}-{4}-{0}{1:00}", mcc, mnc, lac, ci, signal);
			}
			answered.Set();
		}

		private static void onNotify(int dwCode, IntPtr lpData, int cbData, int dwParam)
		{
		}
	}
}
