/*
 * Runs the NiceTrack main window, which follows the current GSM cell (LAC and CI) and reacts when
 * it changes. On load it builds the EventManager, applies ConfigManager settings, loads CellDB,
 * binds the cell and area tables to two grids through sorted DataViews and hooks CellTrack's
 * change events. On Windows CE a timer then calls CellTrack.Update and feeds the signal chart on
 * each tick. The cell, area and signal handlers add new cells (when collection is on) and new
 * areas to CellDB, log the cell, refresh the Location tab and run user events. The Events tab
 * edits the EventManager's list, and the save paths write CellDB, the events and the settings back
 * out.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using NiceTrack.Libraries;
using NiceTrack.Config;
using NiceTrack.Events;
using NiceTrack.EventConfig;

namespace NiceTrack
{
	/// <summary>
	/// Main NiceTrack form
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemMain;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.Label labelLAC;
		private System.Windows.Forms.Label labelCI;
		private System.Windows.Forms.TextBox textBoxLAC;
		private System.Windows.Forms.TextBox textBoxCI;

		// Flags
		private bool m_showDbmValue = false;
		/// <summary>
		/// Path of the picture shown in pictureBox; while it is empty, pictureBox_Click opens no
		/// preview.
		/// </summary>
		private string m_currentPictureFilename = "";

		// EventManager handles all stuff about events
		private EventManager eventManager = null;

		// DataView objects
		private System.Data.DataView dvCells = null;
		/// <summary>
		/// Both views sort the CellDB tables and feed the grids, so a grid row number is a position
		/// in its sorted view and is used directly to index that view.
		/// </summary>
		private System.Data.DataView dvAreas = null;

		private System.Windows.Forms.MenuItem menuItemSave;
		private System.Windows.Forms.MenuItem menuItemExport;
		private System.Windows.Forms.DataGrid dataGridCellDB;
		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.TabPage tabPageLocation;
		private System.Windows.Forms.TabPage tabPageLog;
		private System.Windows.Forms.ListBox listBoxLog;
		private System.Windows.Forms.Label labelSignal;
		private System.Windows.Forms.ProgressBar progressBarSignal;
		private System.Windows.Forms.Button buttonClearLog;
		private System.Windows.Forms.PictureBox pictureBoxLogo;
		private System.Windows.Forms.TabPage tabPageEvents;
		private System.Windows.Forms.Label labelYourEvents;
		private System.Windows.Forms.ListBox listBoxYourEvents;
		private System.Windows.Forms.Label labelNewEvent;
		private System.Windows.Forms.ListBox listBoxRegisteredEvents;
		private System.Windows.Forms.Button buttonAddEvent;
		private System.Windows.Forms.Button buttonRemoveEvent;
		private System.Windows.Forms.Button buttonEditEvent;
		private System.Windows.Forms.TabControl tabControlMain;
		private System.Windows.Forms.TabPage tabPageCells;
		private System.Windows.Forms.TabPage tabPageAreas;
		private System.Windows.Forms.DataGrid dataGridAreaDB;
		private System.Windows.Forms.Button buttonCellSave;
		private System.Windows.Forms.Button buttonAreaSave;
		private System.Windows.Forms.TextBox textBoxCellDescription;
		private System.Windows.Forms.TextBox textBoxAreaDescription;
		private System.Windows.Forms.TextBox textBoxArea;
		private System.Windows.Forms.Label labelArea;
		private System.Windows.Forms.MenuItem menuItemSettings;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label100Pc;
		private System.Windows.Forms.Label label0Pc;
		private System.Windows.Forms.Label label50Pc;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.Label labelLogTitle;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.TextBox textBoxLocation;
		private System.Windows.Forms.PictureBox pictureBoxLogo_Off;
		private System.Windows.Forms.Label label75Pc;
		private System.Windows.Forms.Label label25Pc;
		private System.Windows.Forms.Label labeldBM;
		private System.Windows.Forms.Timer timerUpdate;
		private System.Windows.Forms.MenuItem menuItemCellDB;
		/// <summary>
		/// Signal history chart; it is created here but only sized and placed into panel1 by
		/// setupChart during load.
		/// </summary>
		ChartControl signalChart = new ChartControl();

		/// <summary>
		/// Source of the current cell, the last cell and the signal; once MainForm_Load hooks its
		/// change events, they drive most of the form's updates.
		/// </summary>
		private CellTrack cellTracker = new CellTrack();
		/// <summary>
		/// Every GSMCell passed to LogCell, kept alongside the text entries in listBoxLog and
		/// cleared together with them.
		/// </summary>
		private ArrayList gsmCellLog = new ArrayList();

		/// <summary>
		/// Application entry point
		/// </summary>
		[MTAThread]
		static void Main() 
		{
			// Run the MainForm form
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		} // MainForm


		/// <summary>
		/// Dispose of window resources
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		} // Dispose()

		/// <summary>
		/// Main form has loaded - handle all initialisation 
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// Each ToLog call below records that the load step before it has finished.
			LogowaniePt log = new LogowaniePt();
			log.ToLog("---- rozpoczęcie");
			// Must exist before refreshEventPage below, which reads its event lists.
			eventManager = new EventManager(this);
			log.ToLog("emstart");
			configureSettings();
			log.ToLog("confstart");
			// The tables must be loaded before setupGrids wraps CellDB.DTCells and DTAreas in
			// views.
			CellDB.Load();
			log.ToLog("loadceldata");
			setupGrids();
			setupChart();
			refreshEventPage();
			log.ToLog("przedzdarze");
			// hook recently created events
			cellTracker.SignalChanged += new EventHandler(cellTracker_SignalChanged);
			cellTracker.CellChanged += new EventHandler(cellTracker_CellChanged);
			cellTracker.AreaChanged += new EventHandler(cellTracker_AreaChanged);

			// show sip when text boxes get focus
			this.textBoxCellDescription.GotFocus += new EventHandler(textBoxCellDescription_GotFocus);
			this.textBoxCellDescription.LostFocus += new EventHandler(textBoxCellDescription_LostFocus);
			this.textBoxAreaDescription.GotFocus += new EventHandler(textBoxAreaDescription_GotFocus);
			this.textBoxAreaDescription.LostFocus += new EventHandler(textBoxAreaDescription_LostFocus);

			// Must call DoEvents at this point
			// Without it, the DataGrid hasn't been assigned a data source, and
			// things go wobbly.
			Application.DoEvents();
			log.ToLog("przed refresh cd");
			refreshCellData();
			
			// Seeds the chart with the starting signal twice before the timer adds further
			// readings.
			signalChart.AddReading(cellTracker.Signal);
			signalChart.AddReading(cellTracker.Signal);			
			
			// The update timer is only started on Windows CE; on any other platform the form shows
			// a notice, and cell data is read only once, during load.
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				PPCLib.SetBacklight(PPCLib.PowerState.LowOn);
				timerUpdate.Enabled = true;
			}
			else
			{
				MessageBox.Show("This application is designed to run on a Pocket PC");
			}
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Designer-built layout: text, positions and images come from the form's resources.
		/// Nothing here sets the timer's Interval or enables it; configureSettings and
		/// MainForm_Load do that. The Location page is added first, so it is tab index 0, which
		/// refreshForm relies on. The Maximum of 31 on progressBarSignal bounds the values that
		/// cellTracker_SignalChanged may assign.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemMain = new System.Windows.Forms.MenuItem();
			this.menuItemSettings = new System.Windows.Forms.MenuItem();
			this.menuItemCellDB = new System.Windows.Forms.MenuItem();
			this.menuItemExport = new System.Windows.Forms.MenuItem();
			this.menuItemSave = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.labelLAC = new System.Windows.Forms.Label();
			this.labelCI = new System.Windows.Forms.Label();
			this.textBoxLAC = new System.Windows.Forms.TextBox();
			this.textBoxCI = new System.Windows.Forms.TextBox();
			this.tabControlMain = new System.Windows.Forms.TabControl();
			this.tabPageLocation = new System.Windows.Forms.TabPage();
			this.labeldBM = new System.Windows.Forms.Label();
			this.label25Pc = new System.Windows.Forms.Label();
			this.label75Pc = new System.Windows.Forms.Label();
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this.label50Pc = new System.Windows.Forms.Label();
			this.label0Pc = new System.Windows.Forms.Label();
			this.label100Pc = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelArea = new System.Windows.Forms.Label();
			this.textBoxArea = new System.Windows.Forms.TextBox();
			this.progressBarSignal = new System.Windows.Forms.ProgressBar();
			this.labelSignal = new System.Windows.Forms.Label();
			this.textBoxLocation = new System.Windows.Forms.TextBox();
			this.labelLocation = new System.Windows.Forms.Label();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.pictureBoxLogo_Off = new System.Windows.Forms.PictureBox();
			this.tabPageAreas = new System.Windows.Forms.TabPage();
			this.textBoxAreaDescription = new System.Windows.Forms.TextBox();
			this.buttonAreaSave = new System.Windows.Forms.Button();
			this.dataGridAreaDB = new System.Windows.Forms.DataGrid();
			this.tabPageCells = new System.Windows.Forms.TabPage();
			this.buttonCellSave = new System.Windows.Forms.Button();
			this.textBoxCellDescription = new System.Windows.Forms.TextBox();
			this.dataGridCellDB = new System.Windows.Forms.DataGrid();
			this.tabPageEvents = new System.Windows.Forms.TabPage();
			this.buttonEditEvent = new System.Windows.Forms.Button();
			this.buttonRemoveEvent = new System.Windows.Forms.Button();
			this.buttonAddEvent = new System.Windows.Forms.Button();
			this.listBoxRegisteredEvents = new System.Windows.Forms.ListBox();
			this.labelNewEvent = new System.Windows.Forms.Label();
			this.listBoxYourEvents = new System.Windows.Forms.ListBox();
			this.labelYourEvents = new System.Windows.Forms.Label();
			this.tabPageLog = new System.Windows.Forms.TabPage();
			this.labelLogTitle = new System.Windows.Forms.Label();
			this.buttonClearLog = new System.Windows.Forms.Button();
			this.listBoxLog = new System.Windows.Forms.ListBox();
			this.timerUpdate = new System.Windows.Forms.Timer();
			this.tabControlMain.SuspendLayout();
			this.tabPageLocation.SuspendLayout();
			this.tabPageAreas.SuspendLayout();
			this.tabPageCells.SuspendLayout();
			this.tabPageEvents.SuspendLayout();
			this.tabPageLog.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemMain);
			this.mainMenu1.MenuItems.Add(this.menuItemHelp);
			// 
			// menuItemMain
			// 
			resources.ApplyResources(this.menuItemMain, "menuItemMain");
			this.menuItemMain.MenuItems.Add(this.menuItemSettings);
			this.menuItemMain.MenuItems.Add(this.menuItemCellDB);
			this.menuItemMain.MenuItems.Add(this.menuItemExport);
			this.menuItemMain.MenuItems.Add(this.menuItemSave);
			this.menuItemMain.MenuItems.Add(this.menuItemExit);
			// 
			// menuItemSettings
			// 
			resources.ApplyResources(this.menuItemSettings, "menuItemSettings");
			this.menuItemSettings.Click += new System.EventHandler(this.menuItemSettings_Click);
			// 
			// menuItemCellDB
			// 
			resources.ApplyResources(this.menuItemCellDB, "menuItemCellDB");
			// 
			// menuItemExport
			// 
			resources.ApplyResources(this.menuItemExport, "menuItemExport");
			this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
			// 
			// menuItemSave
			// 
			resources.ApplyResources(this.menuItemSave, "menuItemSave");
			this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
			// 
			// menuItemExit
			// 
			resources.ApplyResources(this.menuItemExit, "menuItemExit");
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItemHelp
			// 
			resources.ApplyResources(this.menuItemHelp, "menuItemHelp");
			this.menuItemHelp.MenuItems.Add(this.menuItemAbout);
			// 
			// menuItemAbout
			// 
			resources.ApplyResources(this.menuItemAbout, "menuItemAbout");
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// labelLAC
			// 
			resources.ApplyResources(this.labelLAC, "labelLAC");
			this.labelLAC.Name = "labelLAC";
			// 
			// labelCI
			// 
			resources.ApplyResources(this.labelCI, "labelCI");
			this.labelCI.Name = "labelCI";
			// 
			// textBoxLAC
			// 
			resources.ApplyResources(this.textBoxLAC, "textBoxLAC");
			this.textBoxLAC.Name = "textBoxLAC";
			this.textBoxLAC.ReadOnly = true;
			// 
			// textBoxCI
			// 
			resources.ApplyResources(this.textBoxCI, "textBoxCI");
			this.textBoxCI.Name = "textBoxCI";
			this.textBoxCI.ReadOnly = true;
			// 
			// tabControlMain
			// 
			resources.ApplyResources(this.tabControlMain, "tabControlMain");
			this.tabControlMain.Controls.Add(this.tabPageLocation);
			this.tabControlMain.Controls.Add(this.tabPageAreas);
			this.tabControlMain.Controls.Add(this.tabPageCells);
			this.tabControlMain.Controls.Add(this.tabPageEvents);
			this.tabControlMain.Controls.Add(this.tabPageLog);
			this.tabControlMain.Name = "tabControlMain";
			this.tabControlMain.SelectedIndex = 0;
			// 
			// tabPageLocation
			// 
			resources.ApplyResources(this.tabPageLocation, "tabPageLocation");
			this.tabPageLocation.Controls.Add(this.labeldBM);
			this.tabPageLocation.Controls.Add(this.label25Pc);
			this.tabPageLocation.Controls.Add(this.label75Pc);
			this.tabPageLocation.Controls.Add(this.pictureBoxLogo);
			this.tabPageLocation.Controls.Add(this.label50Pc);
			this.tabPageLocation.Controls.Add(this.label0Pc);
			this.tabPageLocation.Controls.Add(this.label100Pc);
			this.tabPageLocation.Controls.Add(this.panel1);
			this.tabPageLocation.Controls.Add(this.labelArea);
			this.tabPageLocation.Controls.Add(this.textBoxArea);
			this.tabPageLocation.Controls.Add(this.progressBarSignal);
			this.tabPageLocation.Controls.Add(this.labelSignal);
			this.tabPageLocation.Controls.Add(this.textBoxLocation);
			this.tabPageLocation.Controls.Add(this.labelLocation);
			this.tabPageLocation.Controls.Add(this.labelLAC);
			this.tabPageLocation.Controls.Add(this.labelCI);
			this.tabPageLocation.Controls.Add(this.textBoxLAC);
			this.tabPageLocation.Controls.Add(this.textBoxCI);
			this.tabPageLocation.Controls.Add(this.pictureBox);
			this.tabPageLocation.Controls.Add(this.pictureBoxLogo_Off);
			this.tabPageLocation.Name = "tabPageLocation";
			// 
			// labeldBM
			// 
			resources.ApplyResources(this.labeldBM, "labeldBM");
			this.labeldBM.Name = "labeldBM";
			// 
			// label25Pc
			// 
			resources.ApplyResources(this.label25Pc, "label25Pc");
			this.label25Pc.Name = "label25Pc";
			// 
			// label75Pc
			// 
			resources.ApplyResources(this.label75Pc, "label75Pc");
			this.label75Pc.Name = "label75Pc";
			// 
			// pictureBoxLogo
			// 
			resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			// 
			// label50Pc
			// 
			resources.ApplyResources(this.label50Pc, "label50Pc");
			this.label50Pc.Name = "label50Pc";
			// 
			// label0Pc
			// 
			resources.ApplyResources(this.label0Pc, "label0Pc");
			this.label0Pc.Name = "label0Pc";
			// 
			// label100Pc
			// 
			resources.ApplyResources(this.label100Pc, "label100Pc");
			this.label100Pc.Name = "label100Pc";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// labelArea
			// 
			resources.ApplyResources(this.labelArea, "labelArea");
			this.labelArea.Name = "labelArea";
			// 
			// textBoxArea
			// 
			resources.ApplyResources(this.textBoxArea, "textBoxArea");
			this.textBoxArea.Name = "textBoxArea";
			this.textBoxArea.ReadOnly = true;
			// 
			// progressBarSignal
			// 
			resources.ApplyResources(this.progressBarSignal, "progressBarSignal");
			this.progressBarSignal.Maximum = 31;
			this.progressBarSignal.Name = "progressBarSignal";
			// 
			// labelSignal
			// 
			resources.ApplyResources(this.labelSignal, "labelSignal");
			this.labelSignal.Name = "labelSignal";
			// 
			// textBoxLocation
			// 
			resources.ApplyResources(this.textBoxLocation, "textBoxLocation");
			this.textBoxLocation.Name = "textBoxLocation";
			this.textBoxLocation.ReadOnly = true;
			// 
			// labelLocation
			// 
			resources.ApplyResources(this.labelLocation, "labelLocation");
			this.labelLocation.Name = "labelLocation";
			// 
			// pictureBox
			// 
			resources.ApplyResources(this.pictureBox, "pictureBox");
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Click += new System.EventHandler(this.pictureBox_Click);
			// 
			// pictureBoxLogo_Off
			// 
			resources.ApplyResources(this.pictureBoxLogo_Off, "pictureBoxLogo_Off");
			this.pictureBoxLogo_Off.Name = "pictureBoxLogo_Off";
			// 
			// tabPageAreas
			// 
			resources.ApplyResources(this.tabPageAreas, "tabPageAreas");
			this.tabPageAreas.Controls.Add(this.textBoxAreaDescription);
			this.tabPageAreas.Controls.Add(this.buttonAreaSave);
			this.tabPageAreas.Controls.Add(this.dataGridAreaDB);
			this.tabPageAreas.Name = "tabPageAreas";
			// 
			// textBoxAreaDescription
			// 
			resources.ApplyResources(this.textBoxAreaDescription, "textBoxAreaDescription");
			this.textBoxAreaDescription.Name = "textBoxAreaDescription";
			// 
			// buttonAreaSave
			// 
			resources.ApplyResources(this.buttonAreaSave, "buttonAreaSave");
			this.buttonAreaSave.Name = "buttonAreaSave";
			this.buttonAreaSave.Click += new System.EventHandler(this.buttonAreaSave_Click);
			// 
			// dataGridAreaDB
			// 
			resources.ApplyResources(this.dataGridAreaDB, "dataGridAreaDB");
			this.dataGridAreaDB.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.dataGridAreaDB.Name = "dataGridAreaDB";
			// 
			// tabPageCells
			// 
			resources.ApplyResources(this.tabPageCells, "tabPageCells");
			this.tabPageCells.Controls.Add(this.buttonCellSave);
			this.tabPageCells.Controls.Add(this.textBoxCellDescription);
			this.tabPageCells.Controls.Add(this.dataGridCellDB);
			this.tabPageCells.Name = "tabPageCells";
			// 
			// buttonCellSave
			// 
			resources.ApplyResources(this.buttonCellSave, "buttonCellSave");
			this.buttonCellSave.Name = "buttonCellSave";
			this.buttonCellSave.Click += new System.EventHandler(this.buttonCellSave_Click);
			// 
			// textBoxCellDescription
			// 
			resources.ApplyResources(this.textBoxCellDescription, "textBoxCellDescription");
			this.textBoxCellDescription.Name = "textBoxCellDescription";
			// 
			// dataGridCellDB
			// 
			resources.ApplyResources(this.dataGridCellDB, "dataGridCellDB");
			this.dataGridCellDB.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.dataGridCellDB.Name = "dataGridCellDB";
			// 
			// tabPageEvents
			// 
			resources.ApplyResources(this.tabPageEvents, "tabPageEvents");
			this.tabPageEvents.Controls.Add(this.buttonEditEvent);
			this.tabPageEvents.Controls.Add(this.buttonRemoveEvent);
			this.tabPageEvents.Controls.Add(this.buttonAddEvent);
			this.tabPageEvents.Controls.Add(this.listBoxRegisteredEvents);
			this.tabPageEvents.Controls.Add(this.labelNewEvent);
			this.tabPageEvents.Controls.Add(this.listBoxYourEvents);
			this.tabPageEvents.Controls.Add(this.labelYourEvents);
			this.tabPageEvents.Name = "tabPageEvents";
			// 
			// buttonEditEvent
			// 
			resources.ApplyResources(this.buttonEditEvent, "buttonEditEvent");
			this.buttonEditEvent.Name = "buttonEditEvent";
			this.buttonEditEvent.Click += new System.EventHandler(this.buttonEditEvent_Click);
			// 
			// buttonRemoveEvent
			// 
			resources.ApplyResources(this.buttonRemoveEvent, "buttonRemoveEvent");
			this.buttonRemoveEvent.Name = "buttonRemoveEvent";
			this.buttonRemoveEvent.Click += new System.EventHandler(this.buttonRemoveEvent_Click);
			// 
			// buttonAddEvent
			// 
			resources.ApplyResources(this.buttonAddEvent, "buttonAddEvent");
			this.buttonAddEvent.Name = "buttonAddEvent";
			this.buttonAddEvent.Click += new System.EventHandler(this.buttonAddEvent_Click);
			// 
			// listBoxRegisteredEvents
			// 
			resources.ApplyResources(this.listBoxRegisteredEvents, "listBoxRegisteredEvents");
			this.listBoxRegisteredEvents.Name = "listBoxRegisteredEvents";
			// 
			// labelNewEvent
			// 
			resources.ApplyResources(this.labelNewEvent, "labelNewEvent");
			this.labelNewEvent.Name = "labelNewEvent";
			// 
			// listBoxYourEvents
			// 
			resources.ApplyResources(this.listBoxYourEvents, "listBoxYourEvents");
			this.listBoxYourEvents.Name = "listBoxYourEvents";
			// 
			// labelYourEvents
			// 
			resources.ApplyResources(this.labelYourEvents, "labelYourEvents");
			this.labelYourEvents.Name = "labelYourEvents";
			// 
			// tabPageLog
			// 
			resources.ApplyResources(this.tabPageLog, "tabPageLog");
			this.tabPageLog.Controls.Add(this.labelLogTitle);
			this.tabPageLog.Controls.Add(this.buttonClearLog);
			this.tabPageLog.Controls.Add(this.listBoxLog);
			this.tabPageLog.Name = "tabPageLog";
			// 
			// labelLogTitle
			// 
			resources.ApplyResources(this.labelLogTitle, "labelLogTitle");
			this.labelLogTitle.Name = "labelLogTitle";
			// 
			// buttonClearLog
			// 
			resources.ApplyResources(this.buttonClearLog, "buttonClearLog");
			this.buttonClearLog.Name = "buttonClearLog";
			this.buttonClearLog.Click += new System.EventHandler(this.buttonClearLog_Click);
			// 
			// listBoxLog
			// 
			resources.ApplyResources(this.listBoxLog, "listBoxLog");
			this.listBoxLog.Name = "listBoxLog";
			// 
			// timerUpdate
			// 
			this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.tabControlMain);
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.tabControlMain.ResumeLayout(false);
			this.tabPageLocation.ResumeLayout(false);
			this.tabPageAreas.ResumeLayout(false);
			this.tabPageCells.ResumeLayout(false);
			this.tabPageEvents.ResumeLayout(false);
			this.tabPageLog.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Update info about current cell 
		/// </summary>
		private void refreshCellData()
		{
			// Both the load sequence and every timer tick come through here to re-read the cell
			// state.
			cellTracker.Update();
		}

		/// <summary>
		/// Update Main form controls with latest LAC/CI and location description
		/// </summary>
		private void refreshForm()
		{
			// LAC and CI are parsed as hexadecimal and, unless hex display is chosen, shown in
			// decimal; for example "1A2B" becomes 6699. The empty test keeps an empty LAC from
			// being converted.
			if (cellTracker.CurrentCell.LAC != "" && !ConfigManager.ShowLacCiInHex)
				this.textBoxLAC.Text = Convert.ToInt32(cellTracker.CurrentCell.LAC, 16).ToString();
			else
				this.textBoxLAC.Text = cellTracker.CurrentCell.LAC;

			// The CI conversion is guarded by its own test, so an empty CI is shown as it is.
			if (cellTracker.CurrentCell.CI != "" && !ConfigManager.ShowLacCiInHex)
				this.textBoxCI.Text = Convert.ToInt32(cellTracker.CurrentCell.CI, 16).ToString();
			else
				this.textBoxCI.Text = cellTracker.CurrentCell.CI;

			// The descriptions are looked up with the raw strings, not with the decimal form shown
			// above.
			this.textBoxLocation.Text = CellDB.GetCellDescription(cellTracker.CurrentCell.LAC, 
				cellTracker.CurrentCell.CI);
			this.textBoxArea.Text = CellDB.GetAreaDescription(cellTracker.CurrentCell);
			// Index 0 is the Location tab, the first page added in InitializeComponent.
			if (tabControlMain.SelectedIndex == 0)
			{
				// only update the cell database if it's relevant tab page to speed up user interaction
				selectCellRow(cellTracker.CurrentCell.LAC, cellTracker.CurrentCell.CI);
				selectAreaRow(cellTracker.CurrentCell.LAC);
			}
		}

		/// <summary>
		/// Update the Event tab page
		/// </summary>
		private void refreshEventPage()
		{
			// Both lists are rebuilt from scratch, so calling this after any add, remove or edit
			// keeps them in step with the EventManager.
			listBoxYourEvents.Items.Clear();
			listBoxRegisteredEvents.Items.Clear();

			foreach (EventBase evt in eventManager.UserEvents)
			{
				// This description text is what the remove and edit handlers later pass back to
				// the EventManager to find the event.
				listBoxYourEvents.Items.Add(evt.Description);
			}
			foreach (string evt in eventManager.RegisteredEvents)
			{
				listBoxRegisteredEvents.Items.Add(evt);
			}
		}

		/// <summary>
		/// Setup the chart used to visualize signal strength
		/// </summary>
		private void setupChart()
		{
			signalChart.WrapX = true;
			// Also set in configureSettings, which runs before this during load and again after
			// each settings change.
			signalChart.BufferLimit = NiceTrack.Config.ConfigManager.ChartWrapLimit;
			signalChart.Location = new Point(1,1);
			// The chart sits at (1,1) and is one pixel smaller than panel1 in each direction.
			signalChart.Size = new System.Drawing.Size(this.panel1.Size.Width - 1,
				this.panel1.Size.Height - 1);
			// 32 covers the signal range 0..31 used by the progress bar; the dBm axis labels in
			// configureSettings run up to this value, for example 32*2-113 = -49 at the top.
			signalChart.YMax = 32;
			signalChart.Click += new EventHandler(this.signalChart_Click);
			panel1.Controls.Add(signalChart);
		}

		/// <summary>
		/// Initial setup for the data grids
		/// </summary>
		private void setupGrids()
		{
			// Mono's DataGrid refuses a current row until it has a window handle, and the grids on
			// the hidden tab pages get none before they are shown: reading Handle creates it now.
			IntPtr gridHandle = this.dataGridCellDB.Handle;
			gridHandle = this.dataGridAreaDB.Handle;

			// Make data table style
			System.Windows.Forms.DataGridTableStyle tsh = new DataGridTableStyle();

			// cells grid
			DataGridTextBoxColumn dtbDescription = new DataGridTextBoxColumn();
			// Column widths add up to 187 in both grids: 121+33+33 here, and 154+33 for areas.
			dtbDescription.HeaderText = "Description";
			// MappingName must equal the column's name in the bound table for the column to show.
			dtbDescription.MappingName = "description";
			dtbDescription.Width = 121;
			tsh.GridColumnStyles.Add(dtbDescription);

			DataGridTextBoxColumn dtbLAC = new DataGridTextBoxColumn();
			dtbLAC.HeaderText = "LAC";
			dtbLAC.MappingName = "lac";
			dtbLAC.Width = 33;
			tsh.GridColumnStyles.Add(dtbLAC);

			DataGridTextBoxColumn dtbCI = new DataGridTextBoxColumn();
			dtbCI.HeaderText = "CI";
			dtbCI.MappingName = "ci";
			dtbCI.Width = 33;
			tsh.GridColumnStyles.Add(dtbCI);

			// The style only applies when this matches the name of the table behind the bound
			// view.
			tsh.MappingName = "cells";
			this.dataGridCellDB.TableStyles.Add(tsh);
			// Selecting a row copies its description into textBoxCellDescription through
			// activateCellRow.
			this.dataGridCellDB.CurrentCellChanged += new EventHandler(this.dataGridCells_CurrentCellChanged);

			// set up dataview for cells
			dvCells = new DataView(CellDB.DTCells);
			dvCells.AllowEdit = true;
			dvCells.AllowNew = true;
			// The sort fixes the row order that selectCellRow and buttonCellSave_Click index by.
			dvCells.Sort = "lac, ci";
			dataGridCellDB.DataSource = dvCells;

			// areas grid
			tsh = new DataGridTableStyle();
			dtbDescription = new DataGridTextBoxColumn();
			dtbDescription.HeaderText = "Description";
			dtbDescription.MappingName = "description";
			dtbDescription.Width = 154;
			tsh.GridColumnStyles.Add(dtbDescription);

			dtbLAC = new DataGridTextBoxColumn();
			dtbLAC.HeaderText = "LAC";
			dtbLAC.MappingName = "lac";
			dtbLAC.Width = 33;
			tsh.GridColumnStyles.Add(dtbLAC);

			tsh.MappingName = "areas";
			this.dataGridAreaDB.TableStyles.Add(tsh);
			this.dataGridAreaDB.CurrentCellChanged += new EventHandler(this.dataGridAreas_CurrentCellChanged);

			// set up dataview for areas
			dvAreas = new DataView(CellDB.DTAreas);
			dvAreas.AllowEdit = true;
			dvAreas.AllowNew = true;
			// The areas view has one sort key, so each LAC's position in the grid follows from its
			// text order.
			dvAreas.Sort = "lac";
			dataGridAreaDB.DataSource = dvAreas;
		}

		/// <summary>
		/// Terminate the application
		/// </summary>
		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Save all configuration store files
		/// </summary>
		private void menuItemSave_Click(object sender, System.EventArgs e)
		{
			// Writes the cell database, the user events and the settings, in that order; the other
			// save points each write only their own store.
			CellDB.Save();
			eventManager.Save();
			ConfigManager.Save();
		}

		/// <summary>
		/// Display configuration form and save any changed settings
		/// </summary>
		private void menuItemSettings_Click(object sender, System.EventArgs e)
		{
			ConfigForm cf = new ConfigForm();
			// Nothing is applied on cancel. On OK the dialog pushes its values into ConfigManager
			// first, so configureSettings and refreshForm see the new ones; for example, switching
			// hex display redraws LAC and CI at once.
			if (cf.ShowDialog() == DialogResult.OK)
			{
				cf.UpdateChanges();
				configureSettings();
				refreshForm();
				ConfigManager.Save();
			}
		}

		/// <summary>
		/// Show the About box 
		/// </summary>
		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			AboutForm frm = new AboutForm();
			frm.ShowDialog();
		}

		/// <summary>
		/// Export menu item; tells the user that export is not available.
		/// </summary>
		private void menuItemExport_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Not yet implemented");
		}

		// -------------------------------------
		// cellTracker event handlers
		// -------------------------------------

		/// <summary>
		/// Handler for CellChanged event. 
		/// </summary>
		private void cellTracker_CellChanged(object sender, System.EventArgs args)
		{
			// if autocollect is true, add new cells to cell database
			if (ConfigManager.CollectCells)
			{
				// add cell if it's used for the first time
				if (CellDB.IsNewCell(cellTracker.CurrentCell.LAC, cellTracker.CurrentCell.CI))
				{
					// Adding the cell before LogCell and refreshForm lets them find it in CellDB.
					CellDB.AddNewCell(cellTracker.CurrentCell.LAC, cellTracker.CurrentCell.CI);
				}
			}

			// Every cell change is logged, whether or not collection is on.
			LogCell(cellTracker.CurrentCell);
			refreshForm();
			if (ConfigManager.ProcessEvents)
			{
				// Events are judged from the move between the last cell and the current one.
				eventManager.ProcessEvents(cellTracker.CurrentCell, cellTracker.LastCell);
			}
		
		}

		// cellTracker has received location changed signal
		private void cellTracker_AreaChanged(object sender, System.EventArgs args)
		{
			// add new area if it's used for the first time
			if (CellDB.IsNewArea(cellTracker.CurrentCell.LAC))
			{
				// Unlike cells, areas are added whether or not ConfigManager.CollectCells is set.
				CellDB.AddNewArea(cellTracker.CurrentCell.LAC);
			}
		}

		/// <summary>
		/// Handler for CellTrack.SignalChanged event.
		/// Update the progess bar and text box.
		/// </summary>
		private void cellTracker_SignalChanged(object sender, System.EventArgs args)
		{
			// The signal must stay within the bar's 0..31 range, because the progress bar rejects
			// values outside it.
			progressBarSignal.Value = cellTracker.Signal;
			// Each step is 2 dBm above -113; for example, a signal of 15 shows -83 dBM and 31
			// shows -51 dBM.
			this.labeldBM.Text = Convert.ToString(cellTracker.Signal * 2 + -113) + " dBM";
		}

		/// <summary>
		/// Handler for signalChart.Click event.
		/// Toggle signalChart and pictureBox controls.
		/// </summary>
		private void signalChart_Click(object sender, System.EventArgs e)
		{
			// A click on the chart brings the picture in front of it; a second click hides the
			// picture and the chart returns to the front.
			ShowPictureControl = !ShowPictureControl;
		}
		
		/// <summary>
		/// Handler for pictureBox.Click event.
		/// Show PicturePreviewForm if picture is available.
		/// </summary>
		private void pictureBox_Click(object sender, System.EventArgs e)
		{
			// The preview opens only when a picture has been loaded and the picture box is
			// currently shown.
			if ((m_currentPictureFilename != "")&&(pictureBox.Visible))
			{
				// show picture preview dialog
				PicturePreviewForm pr = new PicturePreviewForm(m_currentPictureFilename);
				pr.ShowDialog();
			}
		}

		// --------------------------------------------
		// Data grid management
		// --------------------------------------------

		/// <summary>
		/// Handler for CurrentCellChanged event of dataGridAreas.
		/// </summary>
		private void dataGridAreas_CurrentCellChanged(object sender, System.EventArgs e)
		{
			activateAreaRow();
		}

		/// <summary>
		/// Show Sip for area description.
		/// </summary>
		private void textBoxAreaDescription_GotFocus(object sender, System.EventArgs e)
		{
			// The soft input panel stays up only while this description box has focus.
			PPCLib.ShowSip = true;
		}
		
		/// <summary>
		/// Hide Sip for area description.
		/// </summary>
		private void textBoxAreaDescription_LostFocus(object sender, System.EventArgs e)
		{
			PPCLib.ShowSip = false;
		}

		/// <summary>
		/// Handler for Save button of tab page Areas.
		/// </summary>
		private void buttonAreaSave_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.DataGridCell cell = dataGridAreaDB.CurrentCell;
			// The grid's current row number indexes the sorted view directly, because the grid is
			// bound to that view.
			dvAreas[cell.RowNumber]["description"] = this.textBoxAreaDescription.Text;
			this.dataGridAreaDB.Refresh();

			PPCLib.ShowSip = false;
			// Descriptions are re-read so the Location tab shows the new text, and then the
			// database is written straight away.
			refreshForm();
			CellDB.Save();
		}

		/// <summary>
		/// Handler for CurrentCellChanged event of dataGrindCells.
		/// </summary>
		private void dataGridCells_CurrentCellChanged(object sender, System.EventArgs e)
		{
			activateCellRow();
		}

		/// <summary>
		/// Show Sip for cell description.
		/// </summary>
		private void textBoxCellDescription_GotFocus(object sender, System.EventArgs e)
		{
			PPCLib.ShowSip = true;
		}

		/// <summary>
		/// Hide Sip for cell description.
		/// </summary>
		private void textBoxCellDescription_LostFocus(object sender, System.EventArgs e)
		{
			PPCLib.ShowSip = false;
		}

		/// <summary>
		/// Handler for Save button of tab page Cells.
		/// </summary>
		private void buttonCellSave_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.DataGridCell cell = dataGridCellDB.CurrentCell;
			// Same indexing as the area save: the row number is a position in the sorted cells
			// view.
			dvCells[cell.RowNumber]["description"] = this.textBoxCellDescription.Text;
			this.dataGridCellDB.Refresh();

			PPCLib.ShowSip = false;
			refreshForm();
			CellDB.Save();
		}

		// ---------------------------------
		// Events tab - event handlers
		// ---------------------------------

		private void buttonAddEvent_Click(object sender, System.EventArgs e)
		{
			// -1 means that no event type is selected.
			if (listBoxRegisteredEvents.SelectedIndex != -1)
			{
				// get selected type
				string evtType = listBoxRegisteredEvents.SelectedItem.ToString();

				// get full name of event type
				string fullName = eventManager.GetTypeFromFriendly(evtType);

				// The list shows friendly names, but CreateEvent needs the full type name, so the
				// friendly name is translated first.
				EventBase evtNew = eventManager.CreateEvent(fullName);
				eventManager.AddEvent(evtNew);
				// Rebuilding the lists shows the new event, and the change is stored at once
				// instead of waiting for the Save menu.
				refreshEventPage();

				// save changes to file
				eventManager.Save();
			}
			else
			{
				MessageBox.Show("Please select an event type");
			}
		}

		private void buttonRemoveEvent_Click(object sender, System.EventArgs e)
		{
			if (listBoxYourEvents.SelectedIndex != -1)
			{
				// get selected event
				string evtDesc = listBoxYourEvents.SelectedItem.ToString();
				// Events are identified by their description text, as it appears in the list.
				eventManager.RemoveEvent(evtDesc);
				listBoxYourEvents.Items.RemoveAt(listBoxYourEvents.SelectedIndex);
				refreshEventPage();

				// save changes to file
				eventManager.Save();
			}
			else
			{
				MessageBox.Show("Please select an event");
			}
		}

		private void buttonEditEvent_Click(object sender, System.EventArgs e)
		{
			if (listBoxYourEvents.SelectedIndex != -1)
			{
				// get selected event
				string evtDesc = listBoxYourEvents.SelectedItem.ToString();
				// Each event type has its own edit form; an event of any other type opens no
				// dialog and changes nothing.
				EventBase evt = eventManager.GetEvent(evtDesc);

				if (evt is EventFlashBacklight)
				{
					// show event dialog
					EventFlashBacklight evtFlashBacklight = (EventFlashBacklight)evt;
					EventFlashBacklightForm dlg = new EventFlashBacklightForm(evtFlashBacklight);
					
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// MakeChanges copies the dialog's values into the event, and the lists are
						// then rebuilt so they show its current description.
						dlg.MakeChanges();
						refreshEventPage();
						
						// save changes to file
						eventManager.Save();
					}
				}
				else if (evt is EventInternetPost)
				{
					// show event dialog
					EventInternetPost evtInternetPost = (EventInternetPost)evt;
					EventInternetPostForm dlg = new EventInternetPostForm(evtInternetPost);
					
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						dlg.MakeChanges();
						refreshEventPage();

						// save changes to file
						eventManager.Save();
					}
				}
				else if (evt is EventShowPicture)
				{
					// show event dialog
					EventShowPicture evtShowPicture = (EventShowPicture)evt;
					EventShowPictureForm dlg = new EventShowPictureForm(evtShowPicture);

					if (dlg.ShowDialog() == DialogResult.OK)
					{
						dlg.MakeChanges();
						refreshEventPage();

						// update picture if event is valid
						if (evtShowPicture.CheckEventCatchment(cellTracker.CurrentCell))
						{
							// An edited picture event takes effect at once if the current cell
							// falls within its catchment, without waiting for the next cell
							// change.
							UpdatePicture(evtShowPicture);
						}

						// save changes to file
						eventManager.Save();
					}
				}
				else if (evt is EventPlaySound)
				{
					// show event dialog
					EventPlaySound evtPlaySound = (EventPlaySound)evt;
					EventPlaySoundForm dlg = new EventPlaySoundForm(evtPlaySound);

					if (dlg.ShowDialog() == DialogResult.OK)
					{
						dlg.MakeChanges();
						refreshEventPage();

						// save changes to file
						eventManager.Save();
					}
				}
				else if (evt is EventSetVolume)
				{
					// show event dialog
					EventSetVolume evtSetVol = (EventSetVolume)evt;
					EventSetVolumeForm dlg = new EventSetVolumeForm(evtSetVol);

					if (dlg.ShowDialog() == DialogResult.OK)
					{
						dlg.MakeChanges();
						refreshEventPage();

						// save changes to file
						eventManager.Save();
					}
				}
			}
			else
			{
				MessageBox.Show("Please select an event");
			}
		}

		// --------------------------------------
		// Log tab - event handlers
		// --------------------------------------
		private void buttonClearLog_Click(object sender, System.EventArgs e)
		{
			// The visual log and the object log are cleared together, since LogCell adds one entry
			// to each.
			listBoxLog.Items.Clear();
			gsmCellLog.Clear();
		}

		/// <summary>
		/// Log the cell.
		/// </summary>
		/// <param name="cell"></param>
		private void LogCell(GSMCell cell)
		{
			// add to visual log if cell description is known
			string cellDesc = CellDB.GetCellDescription(cell.LAC, cell.CI);
			// CELL_UNKNOWN is the text that GetCellDescription returns for a cell that is not in
			// the database. Such a cell is logged as LAC/CI only.
			if (cellDesc != CellDB.CELL_UNKNOWN)
			{
				// An entry reads as the time, the description and the raw LAC/CI in parentheses;
				// an unknown cell gets only the time and LAC/CI.
				listBoxLog.Items.Add(DateTime.Now.ToShortTimeString() + " " + cellDesc +
					"(" + cellTracker.CurrentCell.LAC + "/" + cellTracker.CurrentCell.CI + ")");
			}
			else
			{
				listBoxLog.Items.Add(DateTime.Now.ToShortTimeString() + " "  +
					cellTracker.CurrentCell.LAC + "/" + cellTracker.CurrentCell.CI);
			}

			// add to nonvisual log
			gsmCellLog.Add(cell);
		}

		/// <summary>
		/// Load the given picture from file and show it in the pictureBox.
		/// </summary>
		public void UpdatePicture(EventShowPicture pictureEvent)
		{
			// A missing file leaves the current picture and its filename unchanged.
			if(System.IO.File.Exists(pictureEvent.Filename))
			{
				Bitmap picture = new Bitmap(pictureEvent.Filename);
				this.PictureControl.SizeMode = pictureEvent.PictureMode;
				this.PictureControl.Visible = true;
				// Setting ShowPictureControl also moves the picture in front of the chart.
				this.ShowPictureControl = true;
				// The picture it replaces is released.
				if(this.PictureControl.Image != null)
					this.PictureControl.Image.Dispose();
				this.PictureControl.Image = picture;
				// The filename is recorded so that a click on the picture opens a preview of the
				// same file.
				this.PictureControlFilename = pictureEvent.Filename;
			}
		}

		/// <summary>
		/// Read configuration and update all application features if needed.
		/// </summary>
		private void configureSettings()
		{
			// UpdateFrequency is in seconds and the timer counts milliseconds; for example, 5
			// becomes 5000.
			timerUpdate.Interval = ConfigManager.UpdateFrequency * 1000;
			signalChart.BufferLimit = ConfigManager.ChartWrapLimit;      

			// The five labels mark quarter steps of the chart's 0..32 range; in dBm mode each one
			// is value*2-113, for example 8 gives -97 and 24 gives -65.
			if (ConfigManager.ShowDBMChart)
			{
				this.label0Pc.Text = "-113";
				this.label25Pc.Text = "-97";
				this.label50Pc.Text = "-81";
				this.label75Pc.Text = "-65";
				this.label100Pc.Text = "-49";
			}
			else
			{
				this.label0Pc.Text = "0%";
				this.label25Pc.Text = "25%";
				this.label50Pc.Text = "50%";
				this.label75Pc.Text = "75%";
				this.label100Pc.Text = "100%";
			}

			// The value goes through the property, so the bar width and the label's visibility
			// follow the setting.
			this.ShowDbmValue = ConfigManager.ShowDBMValue;
		}

		/// <summary>
		/// Show description of area row after activating.
		/// </summary>
		private void activateAreaRow()
		{
			System.Windows.Forms.DataGridCell cell = dataGridAreaDB.CurrentCell;
			// Reads the description of the row the grid currently points at.
			this.textBoxAreaDescription.Text = dvAreas[cell.RowNumber]["description"].ToString();
		}

		/// <summary>
		/// Show description of area row after activating.
		/// </summary>
		private void activateAreaRow(int rowNumber)
		{
			// Used by selectAreaRow with a position in the sorted view, not the grid's current
			// cell.
			this.textBoxAreaDescription.Text = dvAreas[rowNumber]["description"].ToString();
		}

		/// <summary>
		/// Selects and activates the row that belongs to the given LAC.
		/// </summary>
		/// <param name="lac"></param>
		private void selectAreaRow(string lac)
		{
			bool isFound = false;
			int cellRow = -1;
			int i = 0;

			// The scan visits every row; if several rows share the LAC, the last one in sort order
			// is chosen.
			foreach (System.Data.DataRowView row in dvAreas)
			{
				if ((row["lac"].ToString() == lac))
				{
					isFound = true;
					cellRow = i;
				}

				i++;
			}

			// When no row matches, the grid selection and the description box are left as they
			// were.
			if (isFound && cellRow != -1)
			{
				// Moves the grid selection; the description box is then filled from the same row
				// explicitly.
				dataGridAreaDB.CurrentRowIndex = cellRow;
				activateAreaRow(cellRow);
			}
		}

		/// <summary>
		/// Show description of cell row after activating
		/// </summary>
		private void activateCellRow()
		{
			System.Windows.Forms.DataGridCell cell = dataGridCellDB.CurrentCell;
			this.textBoxCellDescription.Text = dvCells[cell.RowNumber]["description"].ToString();
		}

		/// <summary>
		/// Show description of cell row after activating
		/// </summary>
		private void activateCellRow(int rowNumber)
		{
			this.textBoxCellDescription.Text = dvCells[rowNumber]["description"].ToString();
		}

		/// <summary>
		/// Selects and activates the row that belongs to the given LAC and CI.
		/// </summary>
		/// <param name="ci"></param>
		/// <param name="lac"></param>
		private void selectCellRow(string lac, string ci)
		{
			bool isFound = false;
			int cellRow = -1;
			int i = 0;

			// A row matches only when both its LAC and its CI equal the tracker's raw strings,
			// compared as text.
			foreach (System.Data.DataRowView row in dvCells)
			{
				if ((row["lac"].ToString() == lac)&&(row["ci"].ToString() == ci))
				{
					isFound = true;
					cellRow = i;
				}

				i++;
			}

			if (isFound && cellRow != -1)
			{
				dataGridCellDB.CurrentRowIndex = cellRow;
				activateCellRow(cellRow);
			}
		}

		/// <summary>
		/// Handler for Tick event of update timer.
		/// Updates the cell data and the signal chart.
		/// </summary>
		private void timerUpdate_Tick(object sender, System.EventArgs e)
		{
			// Each tick re-reads the cell first, then adds the signal as it stands after that
			// update to the chart.
			refreshCellData();
			signalChart.AddReading(cellTracker.Signal);
		}

		// -----------------------------
		// Properties
		// -----------------------------

		/// <summary>
		/// The control used to show a picture
		/// </summary>
		public PictureBox PictureControl
		{
			get
			{
				return pictureBox;
			}
		}

		/// <summary>
		/// The filename of the currently shown picture
		/// </summary>
		public string PictureControlFilename
		{
			get
			{
				return m_currentPictureFilename;
			}
			set
			{
				// Setting this changes nothing else; UpdatePicture sets it after loading the
				// image.
				m_currentPictureFilename = value;
			}
		}

		/// <summary>
		/// Show or hide the logo.
		/// </summary>
		public bool LogoOn
		{
			get
			{
				return pictureBoxLogo.Visible;
			}
			set
			{
				// This changes the visibility of pictureBoxLogo only; pictureBoxLogo_Off is not
				// touched here.
				pictureBoxLogo.Visible = value;
			}
		}

		/// <summary>
		/// Show dbm value of signal
		/// </summary>
		public bool ShowDbmValue
		{
			get
			{
				return m_showDbmValue;
			}
			set
			{
				m_showDbmValue = value;
				if (value)
				{
					// The bar is 104 wide while the dBm label is visible and 160 wide without it.
					this.progressBarSignal.Width = 104;
					this.labeldBM.Visible = true;
				}
				else
				{
					this.progressBarSignal.Width = 160;
					this.labeldBM.Visible = false;
				}
			}
		}

		/// <summary>
		/// Show or hide the picture control.
		/// </summary>
		public bool ShowPictureControl
		{
			get
			{
				// The state is read back from pictureBox.Visible rather than stored separately.
				return pictureBox.Visible;
			}
			set
			{
				this.pictureBox.Visible = value;
				if(pictureBox.Visible)
				{
					// Without its right anchor the chart stops stretching with the panel's right
					// edge while the picture is in front; the anchor is restored when the chart is
					// brought back.
					signalChart.Anchor &= ~AnchorStyles.Right;
					pictureBox.BringToFront();
				}
				else
				{
					signalChart.Anchor |= AnchorStyles.Right;
					signalChart.BringToFront();
				} 
			}
		}
	}
} // namespace
