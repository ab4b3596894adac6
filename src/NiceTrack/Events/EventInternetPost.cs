using System;
using System.Collections.Specialized;
using System.Net;
using System.Windows.Forms;

namespace NiceTrack.Events
{
	/// <summary>
	/// Event action that posts the cell that reached the event to URL.
	/// </summary>
	public class EventInternetPost : EventBase
	{
		public string URL = "";

		public EventInternetPost()
		{
		}

		/// <summary>
		/// Sends lac, ci, operator, description and extId as form fields; they are empty while no
		/// cell has reached the event. A failed post is reported to the user rather than thrown.
		/// </summary>
		public override void Action()
		{
			NameValueCollection fields = new NameValueCollection();
			GSMCell cell = currentCell;
			fields.Add("lac", cell != null ? cell.LAC : "");
			fields.Add("ci", cell != null ? cell.CI : "");
			fields.Add("operator", cell != null ? cell.Operator : "");
			fields.Add("description", cell != null ? CellDB.GetCellDescription(cell) : "");
			fields.Add("extId", cell != null ? CellDB.GetCellExtId(cell) : "");

			try
			{
				using (WebClient client = new WebClient())
				{
					client.UploadValues(URL, "POST", fields);
				}
			}
			catch (Exception)
			{
				MessageBox.Show("Unable to post to URL");
			}
		}

		public override void LoadParameters(EventParameters eventParameters)
		{
			URL = eventParameters.Get("URL");
		}

		public override void SaveParameters(EventParameters eventParameters)
		{
			eventParameters.Set("URL", URL);
		}
	}
}
