/*
 * An event that applies a phone profile and the main and ring volumes through PPCLib. Both volumes
 * are parameters that round-trip through EventParameters as decimal strings.
 */
using System;
using NiceTrack.Config;
using NiceTrack.Libraries;
namespace NiceTrack.Events
{
    public class EventSetVolume : EventBase
    {
        public int Volume = 5;
        public int RingVolume = 5;

        public EventSetVolume()
            : base()
        {
        }

        /// <summary>
        /// The value -1 selects profile 1 and zeroes both volumes, ignoring RingVolume. Any other
        /// value selects profile 0 and passes both numbers through unchanged.
        /// </summary>
        public override void Action()
        {
            // -1 ist profile stummschalten
            if (Volume == -1)
            {
                PPCLib.SetProfile(1);
                PPCLib.SetVolume(0);
                PPCLib.SetRingVolume(0);
            }
            else
            {
                PPCLib.SetProfile(0);
                PPCLib.SetVolume(Volume);
                PPCLib.SetRingVolume(RingVolume);
            }
        }

        public override void LoadParameters(EventParameters eventParameters)
        {
            // A conversion failure is swallowed, so the defaults or earlier values stay. If only
            // RingVolume fails, Volume has already been updated.
            try
            {
                Volume = Convert.ToInt32(eventParameters.Get("Volume"));
                RingVolume = Convert.ToInt32(eventParameters.Get("RingVolume"));
            }
            catch (Exception)
            {
            }
        }

        public override void SaveParameters(EventParameters eventParameters)
        {
            eventParameters.Set("Volume", Volume.ToString());
            eventParameters.Set("RingVolume", RingVolume.ToString());
        }

    }
}
