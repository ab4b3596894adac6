using System;
using System.Collections;
using System.Data;

namespace NiceTrack.Events
{
	/// <summary>
	/// Holds the registered event types and the user's events, kept in events.xml, and runs them
	/// on a cell change.
	/// </summary>
	public class EventManager
	{
		private MainForm mainForm = null;
		private EventDB eventDB = new EventDB();
		private ArrayList userEvents = new ArrayList();
		private Hashtable registeredEvents = new Hashtable();
		private ArrayList friendlyNames = new ArrayList();

		public EventManager(MainForm form)
		{
			mainForm = form;

			register("Flash backlight", typeof(EventFlashBacklight));
			register("Internet post", typeof(EventInternetPost));
			register("Show picture", typeof(EventShowPicture));
			register("Play sound", typeof(EventPlaySound));
			register("Set volume", typeof(EventSetVolume));

			eventDB.Load();
			foreach (DataRow row in eventDB.DTEvents.Rows)
			{
				EventBase evt = CreateEvent(row["type"].ToString());
				if (evt != null)
				{
					evt.SetConfigurationByString(row["config"].ToString());
					AddEvent(evt);
				}
			}
		}

		private void register(string friendlyName, Type type)
		{
			friendlyNames.Add(friendlyName);
			registeredEvents[friendlyName] = type.FullName;
		}

		/// <summary>
		/// The friendly names of the event types, in the order they are registered.
		/// </summary>
		public ICollection RegisteredEvents
		{
			get { return friendlyNames; }
		}

		public ICollection UserEvents
		{
			get { return userEvents; }
		}

		public string GetTypeFromFriendly(string friendlyName)
		{
			return registeredEvents[friendlyName] as string;
		}

		/// <summary>
		/// A new event of the type with this full name, or null for a type that is not registered.
		/// </summary>
		public EventBase CreateEvent(string fullName)
		{
			foreach (string friendlyName in friendlyNames)
			{
				if ((string)registeredEvents[friendlyName] == fullName)
				{
					Type type = Type.GetType(fullName);
					EventBase evt;
					if (type == typeof(EventShowPicture))
						evt = new EventShowPicture(mainForm);
					else
						evt = (EventBase)Activator.CreateInstance(type);
					evt.FriendlyName = friendlyName;
					return evt;
				}
			}
			return null;
		}

		public void AddEvent(EventBase evt)
		{
			userEvents.Add(evt);
		}

		public void RemoveEvent(string description)
		{
			EventBase evt = GetEvent(description);
			if (evt != null)
				userEvents.Remove(evt);
		}

		/// <summary>
		/// The first event with this description, or null.
		/// </summary>
		public EventBase GetEvent(string description)
		{
			foreach (EventBase evt in userEvents)
			{
				if (evt.Description == description)
					return evt;
			}
			return null;
		}

		public void Save()
		{
			eventDB.Clear();
			foreach (EventBase evt in userEvents)
				eventDB.AddNewEvent(evt.GetType().FullName, evt.GetConfigurationString());
			eventDB.Save();
		}

		/// <summary>
		/// Runs each event whose trigger the move from last to current fires.
		/// </summary>
		public void ProcessEvents(GSMCell current, GSMCell last)
		{
			foreach (EventBase evt in userEvents)
			{
				if (evt.Trigger == EventBase.TriggerType.EnterCell)
				{
					evt.Perform(current);
				}
				else if (evt.Trigger == EventBase.TriggerType.ExitCell)
				{
					if (evt.CheckEventCatchment(last) && !evt.CheckEventCatchment(current))
					{
						evt.InEventCatchment = false;
						evt.Perform(last);
					}
				}
				else if (evt.Trigger == EventBase.TriggerType.CellChanged)
				{
					if (evt.CheckEventCatchment(current))
					{
						evt.InEventCatchment = false;
						evt.Perform(current);
					}
				}
			}
		}
	}
}
