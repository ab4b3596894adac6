using System;
using System.IO;
using System.Windows.Forms;
using NiceTrack;

namespace NiceTrack.Config
{
	public class LogowaniePt
	{
        /// <summary>
        /// Holds the tick count of the last entry written. Environment.TickCount wraps, so
        /// differences should be taken with int subtraction.
        /// </summary>
        public static int LastTickCount = Environment.TickCount; 
        
        private string _path;

        public LogowaniePt()
        {
            _path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + 
                @"\NiceTrack.log"; 

        }  
        public void ToLog(string logMessage)
        {
            using (StreamWriter w = File.AppendText(_path))
            {
                ToLog(logMessage, w);
            }
		}
        
        /// <summary>
        /// Writes the milliseconds since the last entry and the message, then records the tick
        /// count.
        /// </summary>
        public static void ToLog(string logMessage, TextWriter w)
        {
            w.WriteLine("{0} {1}", Environment.TickCount - LastTickCount, logMessage);
            LastTickCount = Environment.TickCount; 
        }
	}
}
