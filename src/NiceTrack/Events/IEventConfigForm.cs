using System;

namespace NiceTrack.Events
{
	/// <summary>
	/// The fields that every event dialog shares. Trigger and TriggerMode are the combo indexes
	/// in the order of EventConfigBase's Populate methods.
	/// </summary>
	public interface IEventConfigForm
	{
		string Description { get; set; }
		int Trigger { get; set; }
		int TriggerMode { get; set; }
	}
}
