using System;
using System.Threading;
using NiceTrack.Libraries;

namespace NiceTrack.Events
{
	/// <summary>
	/// Event action that flashes the backlight for Duration seconds.
	/// </summary>
	public class EventFlashBacklight : EventBase
	{
		public int Duration = 5;

		public EventFlashBacklight()
		{
		}

		/// <summary>
		/// Full on and off in turn, half a second each, then back to LowOn, the state MainForm
		/// sets at start.
		/// </summary>
		public override void Action()
		{
			for (int i = 0; i < Duration; i++)
			{
				PPCLib.SetBacklight(PPCLib.PowerState.FullOn);
				Thread.Sleep(500);
				PPCLib.SetBacklight(PPCLib.PowerState.Off);
				Thread.Sleep(500);
			}
			PPCLib.SetBacklight(PPCLib.PowerState.LowOn);
		}

		public override void LoadParameters(EventParameters eventParameters)
		{
			try
			{
				Duration = Convert.ToInt32(eventParameters.Get("Duration"));
			}
			catch (Exception)
			{
			}
		}

		public override void SaveParameters(EventParameters eventParameters)
		{
			eventParameters.Set("Duration", Duration.ToString());
		}
	}
}
