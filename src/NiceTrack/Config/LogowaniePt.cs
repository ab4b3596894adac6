using System;
using System.IO;
using System.Windows.Forms;
using NiceTrack;

namespace NiceTrack.Config
{
	public class LogowaniePt
	{
        /// <summary>
        /// Holds the tick count of the last ToLog1 call. Environment.TickCount wraps, so
        /// differences should be taken with int subtraction.
        /// </summary>
        public static int LastTickCount = Environment.TickCount; 
        
        public LogowaniePt()
        {
            string _path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + 
                @"\NiceTrack.log"; 

        }  
        public void ToLog(string logMessage)
        {
		}
        
        /// <summary>
        /// Only records the tick count; the message and writer are not used.
        /// </summary>
        public static void ToLog1(string logMessage, TextWriter w)
        {
            LastTickCount = Environment.TickCount; 
        }
	}
}
