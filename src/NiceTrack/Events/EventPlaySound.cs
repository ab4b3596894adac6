/*
 * An event that plays a sound file, whose path is saved and restored under the parameter key
 * "Filename".
 */
using System;
using NiceTrack.Libraries;
using System.Windows.Forms;

namespace NiceTrack.Events
{
    public class EventPlaySound : EventBase
    {
        public string Filename = "";
        public EventPlaySound()
        {
        }

        public override void Action()
        {
            // A failed playback is reported in a message box instead of by an exception.
            if (!PPCLib.PlaySound(Filename)) MessageBox.Show("Unable to play sound file");
        }

        public override void LoadParameters(EventParameters eventParameters)
        {
            Filename = eventParameters.Get("Filename");
        }

        public override void SaveParameters(EventParameters eventParameters)
        {
            eventParameters.Set("Filename", Filename);
        }
    }
}
