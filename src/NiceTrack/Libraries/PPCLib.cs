using System;
using System.Text;
using NiceTrack.Config;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Net;

namespace NiceTrack.Libraries
{
	/// <summary>
	/// Static wrappers around coredll and aygshell calls, plus registry writes for sound settings.
	/// </summary>
	public class PPCLib
	{
        [DllImport("coredll.dll", EntryPoint = "SipShowIM")]
        private static extern bool SipShowIM(int dwFlag);
        public static bool ShowSip
        {
            set
            {
                // The else belongs to the inner if. When ExpandSip is false, the setter does
                // nothing in either case.
                if (ConfigManager.ExpandSip)
                    if (value) SipShowIM(1);
                    else SipShowIM(0);
            }
        }

        /// <summary>
        /// The set vibrate.
        /// </summary>
        /// <param name="duration">The duration.</param>
        public static void SetVibrate(int duration)
        {
            // The sleep below, not this call, sets the length. The vibration is stopped explicitly
            // after it.
            VibratePlay(0, IntPtr.Zero, uint.MaxValue, uint.MaxValue);
            // duration is in seconds, so 3 becomes 3000 ms. This blocks the calling thread for
            // that long. Zero stops the vibration almost at once.
            Thread.Sleep(duration * 1000);
            VibrateStop();
        }

        /// <summary>
        /// The set vibrate.
        /// </summary>
        /// <param name="cvn">The cvn.</param>
        /// <param name="rgvn">The rgvn.</param>
        /// <param name="fRepeat">The f repeat.</param>
        /// <param name="dwTimeout">The dw timeout.</param>
        /// <returns>The set vibrate.</returns>
        [DllImport("aygshell", EntryPoint = "Vibrate")]
        private static extern int VibratePlay(int cvn, IntPtr rgvn, uint fRepeat, uint dwTimeout);

        /// <summary>
        /// The vibrate stop.
        /// </summary>
        /// <returns>The vibrate stop.</returns>
        [DllImport("aygshell", EntryPoint = "VibrateStop")]
        private static extern int VibrateStop();

        /// <summary>
        /// The power state.
        /// </summary>
        public enum PowerState : int
        {
            /// <summary>
            /// These numbers go straight to DevicePowerNotify, so the order and the -1 start
            /// matter: FullOn is 0 and Off is 4.
            /// </summary>
            PwrDeviceUnspecified = -1,
            FullOn = 0,
            LowOn,
            Standby,
            Sleep,
            Off,
            PwrDeviceMaximum
        }

        /// <summary>
        /// The set backlight.
        /// </summary>
        /// <param name="pwr">The pwr.</param>
        public static void SetBacklight(PowerState pwr)
        {
            // The result is ignored, so a failure goes unnoticed.
            DevicePowerNotify("BKL1:", pwr, 1);
        }

        /// <summary>
        /// The device power notify.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="deviceState">The device state.</param>
        /// <param name="deviceFlags">The device flags.</param>
        /// <returns>The device power notify.</returns>
        [DllImport("coredll.dll", EntryPoint = "DevicePowerNotify")]
        private static extern int DevicePowerNotify(string device, PowerState deviceState,
            int deviceFlags);

        /// <summary>
        /// The get volume.
        /// </summary>
        /// <param name="hWaveOut">The h wave out.</param>
        /// <param name="dwVolume">The dw volume.</param>
        /// <returns>The get volume.</returns>
        [DllImport("coredll.dll", EntryPoint = "waveOutGetVolume")]
        private static extern int waveOutGetVolume(IntPtr hWaveOut, out int dwVolume);

        /// <summary>
        /// The wave format ex.
        /// </summary>

        struct WAVEFORMATEX
        {
            /// <summary>
            /// The w format tag.
            /// </summary>
            public ushort wFormatTag;
            /// <summary>
            /// The n channels.
            /// </summary>
            public ushort nChannels;
            /// <summary>
            /// The n samples per sec.
            /// </summary>
            public uint nSamplesPerSec;
            /// <summary>
            /// The n avg bytes per sec.
            /// </summary>
            public uint nAvgBytesPerSec;
            /// <summary>
            /// The n block align.
            /// </summary>
            public ushort nBlockAlign;
            /// <summary>
            /// The w bits per sample.
            /// </summary>
            public ushort wBitsPerSample;
            /// <summary>
            /// The cb size.
            /// </summary>
            public ushort cbSize;
        }

        /// <summary>
        /// The wave out get num devs.
        /// </summary>
        /// <returns>The wave out get num devs.</returns>
        [DllImport("coredll.dll", EntryPoint = "waveOutGetNumDevs")]
        private static extern int waveOutGetNumDevs();

        /// <summary>
        /// The wave out get num devices.
        /// </summary>
        /// <returns>The wave out get num devices.</returns>
        public static int WaveOutGetNumDevices()
        {
            // Zero means the device has no wave output.
            return waveOutGetNumDevs();
        }

        /// <summary>
        /// The set volume.
        /// </summary>
        /// <param name="hWaveOut">The h wave out.</param>
        /// <param name="dwVolume">The dw volume.</param>
        [DllImport("coredll.dll", EntryPoint = "waveOutSetVolume")]
        private static extern int waveOutSetVolume(IntPtr hWaveOut, int dwVolume);

        /// <summary>
        /// The set volume.
        /// </summary>
        /// <param name="vol">The vol.</param>

        public static void SetVolume(int vol)
        {
            // vol is expected to be 0 to 5, so the top level reaches 255 (5 * 51). Above 5 the
            // result no longer fits in 16 bits.
            int nVol = vol * 51;
            // The level is copied into both bytes of the low 16 bits: vol 5 gives 255 * 257 =
            // 65535 (0xFFFF), vol 2 gives 102 * 257 = 26214. The high 16 bits stay zero.
            int nNewVol = nVol + (nVol * 256);
            waveOutSetVolume(IntPtr.Zero, nNewVol);
        }

        /// <summary>
        /// The set profile.
        /// </summary>
        /// <param name="profile">The profile.</param>
        public static void SetProfile(int profile)
        {
            Registry.RootKey rkroot = Registry.RootNameToValue("HKEY_CURRENT_USER");
            int hkcurrentuser = Registry.OpenKey(rkroot, "\\ControlPanel\\Notifications\\ShellOverrides");
            Registry.SetValue(hkcurrentuser, "Mode", profile);
            Registry.CloseKey(ref hkcurrentuser);
            // Runs after the key is closed, so the audio settings are reread with the value just
            // written.
            AudioUpdateFromRegistry();
        }

        /// <summary>
        /// The audio update from registry.
        /// </summary>
        /// <returns>The audio update from registry.</returns>
        [DllImport("coredll.dll", EntryPoint = "AudioUpdateFromRegistry")]
        private static extern bool AudioUpdateFromRegistry();

        /// <summary>
        /// The set ring volume.
        /// </summary>
        /// <param name="vol">The vol.</param>
        public static void SetRingVolume(int vol)
        {
            Registry.RootKey rkroot = Registry.RootNameToValue("HKEY_CURRENT_USER");
            int hkcurrentuser = Registry.OpenKey(rkroot, "\\ControlPanel\\SoundCategories\\Ring");
            Registry.SetValue(hkcurrentuser, "InitVol", vol);
            Registry.CloseKey(ref hkcurrentuser);
            // Same order as SetProfile: write, close, then refresh.
            AudioUpdateFromRegistry();
        }

        /// <summary>
        /// These bit values are passed straight to PlaySound and must keep their values.
        /// </summary>
        private static int SND_SYNC = 0x0000;
        private static int SND_ASYNC = 0x0001;
        private static int SND_NODEFAULT = 0x0002;
        private static int SND_MEMORY = 0x0004;
        private static int SND_LOOP = 0x0008;
        private static int SND_NOSTOP = 0x0010;
        private static int SND_NOWAIT = 0x00002000;
        private static int SND_ALIAS = 0x00010000;
        private static int SND_ALIAS_ID = 0x00110000;
        private static int SND_FILENAME = 0x00020000;
        private static int SND_RESOURCE = 0x00040004;
        private static int SND_PURGE = 0x0040;
        private static int SND_APPLICATION = 0x0080;

        /// <summary>
        /// The play sound.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="hmod">The hmod.</param>
        /// <param name="fdwSound">The fdw sound.</param>
        /// <returns>The play sound.</returns>
        [DllImport("coredll.dll", EntryPoint = "PlaySound")]
        private static extern bool PlaySound(StringBuilder filename, IntPtr hmod, int fdwSound);

        /// <summary>
        /// The play sound.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>
        /// A bool.
        /// </returns>
        public static bool PlaySound(string filename)
        {
            bool bResult = false;
            StringBuilder fl = new StringBuilder(filename);
            // A missing file returns false without calling the native function.
            if (File.Exists(fl.ToString()))
            {
                // SND_SYNC makes this block until playback ends. SND_FILENAME makes the text be
                // read as a path.
                bResult = PlaySound(fl, IntPtr.Zero, SND_SYNC | SND_FILENAME);
            }
            return bResult;
        }

        /// <summary>
        /// The internet connected.
        /// </summary>
        /// <returns>
        /// A bool.
        /// </returns>
        public static bool InternetConnected()
        {
            // Only checks that the first local address is not loopback. Nothing is contacted. Any
            // failure, including an empty address list, gives false.
            bool bResult = false;
            try
            {
                string strHostName = Dns.GetHostName();
                IPHostEntry objHost = Dns.GetHostByName(strHostName);
                String strLocalIP = objHost.AddressList[0].ToString();
                bResult = strLocalIP != IPAddress.Parse("127.0.0.1").ToString();
            }
            catch (Exception)
            {
                bResult = false;
            }
            return bResult;
        }		
    }
}
