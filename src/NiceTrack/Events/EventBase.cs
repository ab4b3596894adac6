/*
 * Defines an abstract event that watches a list of GSM cells and a list of whole areas, and runs
 * the subclass's Action when a reported cell first falls inside any of them. Callers pass each
 * newly observed cell to Perform, which checks areas by LAC and cells by LAC and CI. Perform keeps
 * inEventCatchment between calls, so Action fires when the catchment is entered, not on every
 * report from inside it. The settings and both lists round-trip through a flat string built with
 * EventParameters. Subclasses add their own keys in SaveParameters and read them back in
 * LoadParameters.
 */
using System;
using System.Collections;

namespace NiceTrack.Events
{
	public abstract class EventBase
	{
		public enum TriggerModeType { OneCell, EachCell }
		public enum TriggerType { EnterCell, ExitCell, CellChanged }

		/// <summary>
		/// Set at the start of every Perform call, so a subclass's Action can read the cell that
		/// triggered it.
		/// </summary>
		protected GSMCell currentCell = null;

		private string friendlyName = "<No name>";
		private string description = "<No name>";
		/// <summary>
		/// Holds whether the previous Perform call matched; Action is only called while this is
		/// false.
		/// </summary>
		private bool inEventCatchment = false;

		/// <summary>
		/// Both lists hold GSMCell objects: areaList entries are matched on LAC alone, cellList
		/// entries on LAC and CI.
		/// </summary>
		ArrayList cellList = new ArrayList();
		ArrayList areaList = new ArrayList();

		public TriggerType Trigger = TriggerType.EnterCell;
		public TriggerModeType TriggerMode = TriggerModeType.OneCell;

		public EventBase()
		{

		}

		public void AddCell(GSMCell cell)
		{
			cellList.Add(cell);
		}

		public void RemoveCell(GSMCell cell)
		{
			cellList.Remove(cell);
		}

		public void ClearCells()
		{
			cellList.Clear();
		}

		public ICollection ListCells()
		{
			return cellList;
		}

		public void AddArea(GSMCell cell)
		{
			areaList.Add(cell);
		}

		public void RemoveArea(GSMCell cell)
		{
			areaList.Remove(cell);
		}

		public void ClearAreas()
		{
			areaList.Clear();
		}

		public ICollection ListAreas()
		{
			return areaList;
		}

		/// <summary>
		/// Uses the same matching as Perform but only reads: it stops at the first hit, never calls
		/// Action and leaves inEventCatchment unchanged.
		/// </summary>
		public bool CheckEventCatchment(GSMCell newCell)
		{
			int i = 0;

			bool insideEvent = false;

			while(i < areaList.Count && insideEvent == false)
			{
				GSMCell cell = areaList[i] as GSMCell;
				if(cell.LAC == newCell.LAC)
				{
					insideEvent = true;
				}

				i++;
			}

			i = 0;
			while(i < cellList.Count && insideEvent == false)
			{
				GSMCell cell = cellList[i] as GSMCell;
				if(cell.LAC == newCell.LAC && cell.CI == newCell.CI)
				{
					insideEvent = true;
				}

				i++;
			}

			return insideEvent;
		}

		/// <summary>
		/// Example: the area list holds LAC 100 and the cell list holds LAC 100/CI 5, and the new
		/// cell is LAC 100/CI 5 while outside the catchment. OneCell calls Action once and skips
		/// the cell loop. EachCell calls it twice, because inEventCatchment is only updated at the
		/// end. A second identical call fires nothing.
		/// </summary>
		public void Perform(GSMCell newCell)
		{
			currentCell = newCell;

			bool lastCell = true;
			bool insideEvent = false;

			int i = 0;
			while(i < areaList.Count && lastCell)
			{
				GSMCell cell = areaList[i] as GSMCell;
				if(cell.LAC == newCell.LAC)
				{
					if(!inEventCatchment)	Action();

					insideEvent = true;

					if(TriggerMode == TriggerModeType.OneCell)
						lastCell = false;
				}
				
				i++;
			}

			i = 0;
			while(i < cellList.Count && lastCell)
			{
				GSMCell cell = cellList[i] as GSMCell;
				if(cell.LAC == newCell.LAC && cell.CI == newCell.CI)
				{
					if(!inEventCatchment)	Action();

					insideEvent = true;

					if(TriggerMode == TriggerModeType.OneCell)
						lastCell = false;
				}
				
				i++;
			}

			inEventCatchment = insideEvent;
		}

		public string GetConfigurationString()
		{
			EventParameters param = new EventParameters();

			param.Set("FriendlyName", FriendlyName);
			param.Set("Description", Description);

			if(Trigger == TriggerType.EnterCell) param.Set("Trigger", "Enter");
			else if(Trigger == TriggerType.ExitCell) param.Set("Trigger", "Exit");
			else if(Trigger == TriggerType.CellChanged) param.Set("Trigger", "Changed");

			if(TriggerMode == TriggerModeType.OneCell) param.Set("TriggerMode", "One");
			else if (TriggerMode == TriggerModeType.EachCell) param.Set("TriggerMode", "Each");

			string cells = "";
			// Cell strings are joined with no separator, so the loader relies on each GSMCell
			// string ending in '}'.
			foreach(GSMCell cell in cellList) cells += cell.ToString();
			param.Set("Cells", cells);

			string areas = "";
			foreach(GSMCell area in areaList) areas += area.ToString();
			param.Set("Areas", areas);

			// Runs after the base keys are set, and Set replaces entries, so a subclass that
			// reuses a base key name overwrites it.
			SaveParameters(param);

			return param.ToString();
		}

		public void SetConfigurationByString(string configString)
		{
			EventParameters param = new EventParameters(configString);

			// Missing keys come back as empty strings. Unrecognised Trigger or TriggerMode values
			// leave the current setting as it is.
			FriendlyName = param.Get("FriendlyName");
			Description = param.Get("Description");
			string trig = param.Get("Trigger");
			if(trig == "Enter") Trigger = TriggerType.EnterCell;
			else if(trig == "Exit") Trigger = TriggerType.ExitCell;
			else if(trig == "Changed") Trigger = TriggerType.CellChanged;

			string mode = param.Get("TriggerMode");
			if(mode == "One") TriggerMode = TriggerModeType.OneCell;
			else if(mode == "Each") TriggerMode = TriggerModeType.EachCell;

			string cells = param.Get("Cells");
			// Parsed entries are added to the existing lists rather than replacing them, so
			// loading into an event that already has cells duplicates them.
			cells = cells.Replace("{", "");

			string[] cellArray = cells.Split('}');

			foreach(string cell in cellArray)
			{
				if(cell != "")
				{
					GSMCell gsmCell = new GSMCell();
					gsmCell.ConfigureByString(cell);					
					AddCell(gsmCell);
				}
			}


			string areas = param.Get("Areas");
			areas = areas.Replace("{", "");

			string[] areaArray = areas.Split('}');

			foreach(string area in areaArray)
			{
				if(area != "")
				{
					GSMCell gsmCell = new GSMCell();
					gsmCell.ConfigureByString(area);					
					AddArea(gsmCell);
				}
			}

			LoadParameters(param);
		}

		public abstract void SaveParameters(EventParameters eventParameters);

		public abstract void LoadParameters(EventParameters eventParameters);

		public abstract void Action();


		public string FriendlyName
		{
			get {return friendlyName;}
			set {friendlyName = value;}
		}

		public string Description
		{
			get {return description;}
			set {description = value;}
		}

		public EventBase EventObject
		{
			get {return this;}
		}

		public bool InEventCatchment
		{
			get {return inEventCatchment;}
			set {inEventCatchment = value;}
		}

	}
}
