/*
 * Copies trigger settings between an EventBase, which holds them as enums, and an
 * IEventConfigForm, which holds them as integer indices, in either direction; the combo-filling
 * helpers add labels in the same order as those indices (0 enter, 1 exit, 2 changed; mode 0 one, 1
 * each cell).
 */
using System.Windows.Forms;
using NiceTrack.Config;
using NiceTrack.Events;
using NiceTrack.Libraries;

namespace NiceTrack.Events
{
	/// <summary>
	/// Adapter class to copy event configuration data between
	/// EventBase and different control instances which may
	/// operate slightly differently from one-another (PocketPC vs Mono).
	/// </summary>
	public class EventConfigBase
	{
		public EventConfigBase()
		{
		}

		public static void Adapt(IEventConfigForm control, EventBase evt)
		{
			// An index outside 0 to 2 matches no branch and leaves evt.Trigger as it was.
			if (control.Trigger == 0)
				evt.Trigger = EventBase.TriggerType.EnterCell;
			else if (control.Trigger == 1)
				evt.Trigger = EventBase.TriggerType.ExitCell;
			else if (control.Trigger == 2)
				evt.Trigger = EventBase.TriggerType.CellChanged;

			if (control.TriggerMode == 0)
				evt.TriggerMode = EventBase.TriggerModeType.OneCell;
			else if (control.TriggerMode == 1)
				evt.TriggerMode = EventBase.TriggerModeType.EachCell;

			evt.Description = control.Description;
		}

		public static void Adapt(EventBase evt, IEventConfigForm control)
		{
			// An enum value not listed here leaves control.Trigger unchanged.
			if (evt.Trigger == EventBase.TriggerType.EnterCell)
				control.Trigger = 0;
			else if (evt.Trigger == EventBase.TriggerType.ExitCell)
				control.Trigger = 1;
			else if (evt.Trigger == EventBase.TriggerType.CellChanged)
				control.Trigger = 2;

			if (evt.TriggerMode == EventBase.TriggerModeType.OneCell)
				control.TriggerMode = 0;
			else if (evt.TriggerMode == EventBase.TriggerModeType.EachCell)
				control.TriggerMode = 1;

			control.Description = evt.Description;
		}

		public static void PopulateTriggerType(ComboBox combo)
		{
			// Adds items only to an empty list, so calling this again adds no duplicates.
			if (combo.Items.Count == 0)
			{
				combo.Items.Add("Enter cell");
				combo.Items.Add("Exit cell");
				combo.Items.Add("Cell changed");
			}
		}

		public static void PopulateTriggerModeType(ComboBox combo)
		{
			if (combo.Items.Count == 0)
			{
				combo.Items.Add("One cell");
				combo.Items.Add("Each cell");
			}
		}
	}
}
