/*
 * Copies trigger settings and the description between an event and its configuration form, mapping
 * the form's integer choices to EventBase enum values and back, and fills the combo boxes whose
 * item order those integers index.
 */
using System.Windows.Forms;

namespace NiceTracker.Events
{
	/// <summary>
	/// Summary description for EventConfigBase.
	/// </summary>
	public class EventConfigBase
	{
		public EventConfigBase(){}

		/// <summary>
		/// A Trigger outside 0 to 2 or a TriggerMode outside 0 to 1 leaves the event's current
		/// value unchanged.
		/// </summary>
		public static void Adapt(IEventConfigForm control, EventBase evt)
		{
			if (control.Trigger == 0) evt.Trigger = EventBase.TriggerType.EnterCell;
			else if (control.Trigger == 1) evt.Trigger = EventBase.TriggerType.ExitCell;
			else if (control.Trigger == 2) evt.Trigger = EventBase.TriggerType.CellChanged;
			
			if (control.TriggerMode == 0) evt.TriggerMode = EventBase.TriggerModeType.OneCell;
			else if (control.TriggerMode == 1) evt.TriggerMode = EventBase.TriggerModeType.EachCell;
			evt.Description = control.Description;
		}

		/// <summary>
		/// Enum values with no mapping leave the form's field as it was.
		/// </summary>
		public static void Adapt(EventBase evt, IEventConfigForm control)
		{
			if (evt.Trigger == EventBase.TriggerType.EnterCell) control.Trigger = 0;
			else if (evt.Trigger == EventBase.TriggerType.ExitCell) control.Trigger = 1;
			else if (evt.Trigger == EventBase.TriggerType.CellChanged) control.Trigger = 2;

			if (evt.TriggerMode == EventBase.TriggerModeType.OneCell) control.TriggerMode = 0;
			else if (evt.TriggerMode == EventBase.TriggerModeType.EachCell) control.TriggerMode = 1;
			control.Description = evt.Description;
		}

		/// <summary>
		/// Item order must match the indices used in Adapt: 0 enter, 1 exit, 2 changed. A combo
		/// that already has items is left alone, so repeated calls add no duplicates.
		/// </summary>
		public static void PopulateTriggerType(ComboBox combo)
		{
			if (combo.Items.Count == 0)
			{
				combo.Items.Add("Enter cell");
				combo.Items.Add("Exit cell");
				combo.Items.Add("Cell changed");
			}

		}

		/// <summary>
		/// Order matches Adapt's mapping: 0 is OneCell, 1 is EachCell.
		/// </summary>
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
