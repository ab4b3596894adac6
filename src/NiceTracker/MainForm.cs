/*
 * Runs the main window of a cell tracker. On load it builds the event manager, applies settings,
 * loads CellDB, binds sorted views of its cell and area tables to two grids, and subscribes to
 * CellTrack's signal, cell and area change events. Under WinCE a timer calls CellTrack.Update on
 * each tick and adds the signal to the chart; the change handlers then update the text boxes, grow
 * CellDB with unseen cells and areas, log cells and run user events. The Events tab creates,
 * removes and edits user events through EventManager and saves after each change.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using NiceTracker;
using NiceTracker.Config;
using NiceTracker.EventConfig;
using NiceTracker.Storage;
using NiceTracker.Ctab;
using NiceTracker.Libraries;
using NiceTracker.Events;

namespace NiceTracker
{
	/// <summary>
	/// Main window of the cell tracker.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// These controls are created in InitializeComponent, and most of their layout, text and
		/// visibility is read from the form's resources.
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemMain;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.Label labelLAC;
		private System.Windows.Forms.Label labelCI;
		private System.Windows.Forms.TextBox textBoxLAC;
		private System.Windows.Forms.TextBox textBoxCI;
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

		/// <summary>
		/// Created here but only placed inside panel1, and sized to it, by setupChart.
		/// </summary>
		private ChartControl signalChart = new ChartControl();
		/// <summary>
		/// LogCell appends each logged GSMCell in order; buttonClearLog_Click empties it together
		/// with listBoxLog.
		/// </summary>
		private System.Collections.ArrayList gsmCellLog = new ArrayList();
		// Our event manager object
		private EventManager eventManager = null;
		/// <summary>
		/// Its Interval comes from configureSettings, and MainForm_Load enables it only on WinCE.
		/// </summary>
		private System.Windows.Forms.Timer timerUpdate;
		// Dataview for our data grid of cells
		private DataView dvCells = null;
		// Dataview for our data grid of areas
		private DataView dvAreas = null;
		// Cell tracking module
		private CellTrack cellTracker = new CellTrack();
		// Show the dBM value
		private bool m_showDbmValue = false;
		// Store the last loaded picture filename
		private string m_currentPictureFilename = "";
		private System.Windows.Forms.MenuItem menuItemCellDB;

		// Property for accessing the about object picture control
		public System.Windows.Forms.PictureBox PictureControl 
		{
			get
			{
				// Exposes pictureBox so UpdatePicture can set its image and size mode.
				return this.pictureBox;
			}
		}

		// Property for getting and setting the filename of the picture shown
		// in the picture control
		public string PictureControlFilename
		{
			get
			{
				return m_currentPictureFilename;
			}
			set
			{
				// Only stores the name; pictureBox_Click opens a preview only when this is
				// non-empty.
				m_currentPictureFilename = value;
			}
		}
		
		// Property for turning the logo on and off
		public bool LogoOn
		{
			get 
			{
				return pictureBoxLogo.Visible;
			}
			set 
			{
				// Only pictureBoxLogo changes here; pictureBoxLogo_Off keeps its designer
				// visibility.
				pictureBoxLogo.Visible = value;
			}
		}

		// Property for showing and hiding DBM value label
		public bool ShowDbmValue
		{
			get 
			{
				return m_showDbmValue;
			}
			set
			{
				// With the dBm label shown, the progress bar shrinks from 160 to 104 pixels wide
				// so the label fits beside it.
				m_showDbmValue = value;
				if (value == true) 
				{
					progressBarSignal.Width = 104;
					labeldBM.Visible = true;
				} 
				else 
				{
					progressBarSignal.Width = 160;
					labeldBM.Visible = false;
				}
			}
		}

		/// <summary>
		/// The chart and pictureBox take turns in front: showing the picture narrows the chart to
		/// 94 pixels, and hiding it restores 198.
		/// </summary>
		public bool ShowPictureControl
		{
			get
			{
				return this.pictureBox.Visible;
			}
			set
			{
				this.pictureBox.Visible = value;
				if (this.pictureBox.Visible == true)
				{
					this.signalChart.Width = 94;
					this.pictureBox.BringToFront();
				}
				else
				{
					this.signalChart.Width = 198;
					this.signalChart.BringToFront();
				}
			}
		}

		/// <summary>
		/// Only designer setup runs here; everything that needs CellDB, config or the tracker waits
		/// for MainForm_Load.
		/// </summary>
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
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
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemMain);
			this.mainMenu1.MenuItems.Add(this.menuItemHelp);
			// 
			// menuItemMain
			// 
			this.menuItemMain.Enabled = ((bool)(resources.GetObject("menuItemMain.Enabled")));
			this.menuItemMain.MenuItems.Add(this.menuItemSettings);
			this.menuItemMain.MenuItems.Add(this.menuItemCellDB);
			this.menuItemMain.MenuItems.Add(this.menuItemExport);
			this.menuItemMain.MenuItems.Add(this.menuItemSave);
			this.menuItemMain.MenuItems.Add(this.menuItemExit);
			this.menuItemMain.Text = resources.GetString("menuItemMain.Text");
			// 
			// menuItemSettings
			// 
			this.menuItemSettings.Enabled = ((bool)(resources.GetObject("menuItemSettings.Enabled")));
			this.menuItemSettings.Text = resources.GetString("menuItemSettings.Text");
			this.menuItemSettings.Click += new System.EventHandler(this.menuItemSettings_Click);
			// 
			// menuItemCellDB
			// 
			this.menuItemCellDB.Enabled = ((bool)(resources.GetObject("menuItemCellDB.Enabled")));
			this.menuItemCellDB.Text = resources.GetString("menuItemCellDB.Text");
			this.menuItemCellDB.Click += new System.EventHandler(this.menuItemCellDB_Click);
			// 
			// menuItemExport
			// 
			this.menuItemExport.Enabled = ((bool)(resources.GetObject("menuItemExport.Enabled")));
			this.menuItemExport.Text = resources.GetString("menuItemExport.Text");
			this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
			// 
			// menuItemSave
			// 
			this.menuItemSave.Enabled = ((bool)(resources.GetObject("menuItemSave.Enabled")));
			this.menuItemSave.Text = resources.GetString("menuItemSave.Text");
			this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
			// 
			// menuItemExit
			// 
			this.menuItemExit.Enabled = ((bool)(resources.GetObject("menuItemExit.Enabled")));
			this.menuItemExit.Text = resources.GetString("menuItemExit.Text");
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Enabled = ((bool)(resources.GetObject("menuItemHelp.Enabled")));
			this.menuItemHelp.MenuItems.Add(this.menuItemAbout);
			this.menuItemHelp.Text = resources.GetString("menuItemHelp.Text");
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Enabled = ((bool)(resources.GetObject("menuItemAbout.Enabled")));
			this.menuItemAbout.Text = resources.GetString("menuItemAbout.Text");
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// labelLAC
			// 
			this.labelLAC.Enabled = ((bool)(resources.GetObject("labelLAC.Enabled")));
			this.labelLAC.Font = ((System.Drawing.Font)(resources.GetObject("labelLAC.Font")));
			this.labelLAC.Location = ((System.Drawing.Point)(resources.GetObject("labelLAC.Location")));
			this.labelLAC.Size = ((System.Drawing.Size)(resources.GetObject("labelLAC.Size")));
			this.labelLAC.Text = resources.GetString("labelLAC.Text");
			this.labelLAC.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLAC.TextAlign")));
			this.labelLAC.Visible = ((bool)(resources.GetObject("labelLAC.Visible")));
			// 
			// labelCI
			// 
			this.labelCI.Enabled = ((bool)(resources.GetObject("labelCI.Enabled")));
			this.labelCI.Font = ((System.Drawing.Font)(resources.GetObject("labelCI.Font")));
			this.labelCI.Location = ((System.Drawing.Point)(resources.GetObject("labelCI.Location")));
			this.labelCI.Size = ((System.Drawing.Size)(resources.GetObject("labelCI.Size")));
			this.labelCI.Text = resources.GetString("labelCI.Text");
			this.labelCI.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCI.TextAlign")));
			this.labelCI.Visible = ((bool)(resources.GetObject("labelCI.Visible")));
			// 
			// textBoxLAC
			// 
			this.textBoxLAC.Enabled = ((bool)(resources.GetObject("textBoxLAC.Enabled")));
			this.textBoxLAC.Font = ((System.Drawing.Font)(resources.GetObject("textBoxLAC.Font")));
			this.textBoxLAC.Location = ((System.Drawing.Point)(resources.GetObject("textBoxLAC.Location")));
			this.textBoxLAC.MaxLength = ((int)(resources.GetObject("textBoxLAC.MaxLength")));
			this.textBoxLAC.Multiline = ((bool)(resources.GetObject("textBoxLAC.Multiline")));
			this.textBoxLAC.PasswordChar = ((char)(resources.GetObject("textBoxLAC.PasswordChar")));
			this.textBoxLAC.ReadOnly = true;
			this.textBoxLAC.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxLAC.ScrollBars")));
			this.textBoxLAC.Size = ((System.Drawing.Size)(resources.GetObject("textBoxLAC.Size")));
			this.textBoxLAC.Text = resources.GetString("textBoxLAC.Text");
			this.textBoxLAC.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxLAC.TextAlign")));
			this.textBoxLAC.Visible = ((bool)(resources.GetObject("textBoxLAC.Visible")));
			this.textBoxLAC.WordWrap = ((bool)(resources.GetObject("textBoxLAC.WordWrap")));
			// 
			// textBoxCI
			// 
			this.textBoxCI.Enabled = ((bool)(resources.GetObject("textBoxCI.Enabled")));
			this.textBoxCI.Font = ((System.Drawing.Font)(resources.GetObject("textBoxCI.Font")));
			this.textBoxCI.Location = ((System.Drawing.Point)(resources.GetObject("textBoxCI.Location")));
			this.textBoxCI.MaxLength = ((int)(resources.GetObject("textBoxCI.MaxLength")));
			this.textBoxCI.Multiline = ((bool)(resources.GetObject("textBoxCI.Multiline")));
			this.textBoxCI.PasswordChar = ((char)(resources.GetObject("textBoxCI.PasswordChar")));
			this.textBoxCI.ReadOnly = true;
			this.textBoxCI.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxCI.ScrollBars")));
			this.textBoxCI.Size = ((System.Drawing.Size)(resources.GetObject("textBoxCI.Size")));
			this.textBoxCI.Text = resources.GetString("textBoxCI.Text");
			this.textBoxCI.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxCI.TextAlign")));
			this.textBoxCI.Visible = ((bool)(resources.GetObject("textBoxCI.Visible")));
			this.textBoxCI.WordWrap = ((bool)(resources.GetObject("textBoxCI.WordWrap")));
			// 
			// tabControlMain
			// 
			this.tabControlMain.Controls.Add(this.tabPageLocation);
			this.tabControlMain.Controls.Add(this.tabPageAreas);
			this.tabControlMain.Controls.Add(this.tabPageCells);
			this.tabControlMain.Controls.Add(this.tabPageEvents);
			this.tabControlMain.Controls.Add(this.tabPageLog);
			this.tabControlMain.Enabled = ((bool)(resources.GetObject("tabControlMain.Enabled")));
			this.tabControlMain.Font = ((System.Drawing.Font)(resources.GetObject("tabControlMain.Font")));
			this.tabControlMain.Location = ((System.Drawing.Point)(resources.GetObject("tabControlMain.Location")));
			this.tabControlMain.SelectedIndex = 0;
			this.tabControlMain.Size = ((System.Drawing.Size)(resources.GetObject("tabControlMain.Size")));
			this.tabControlMain.Text = resources.GetString("tabControlMain.Text");
			this.tabControlMain.Visible = ((bool)(resources.GetObject("tabControlMain.Visible")));
			this.tabControlMain.SelectedIndexChanged += new System.EventHandler(this.tabControlMain_SelectedIndexChanged);
			// 
			// tabPageLocation
			// 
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
			this.tabPageLocation.Enabled = ((bool)(resources.GetObject("tabPageLocation.Enabled")));
			this.tabPageLocation.Location = ((System.Drawing.Point)(resources.GetObject("tabPageLocation.Location")));
			this.tabPageLocation.Size = ((System.Drawing.Size)(resources.GetObject("tabPageLocation.Size")));
			this.tabPageLocation.Text = resources.GetString("tabPageLocation.Text");
			// 
			// labeldBM
			// 
			this.labeldBM.Enabled = ((bool)(resources.GetObject("labeldBM.Enabled")));
			this.labeldBM.Font = ((System.Drawing.Font)(resources.GetObject("labeldBM.Font")));
			this.labeldBM.Location = ((System.Drawing.Point)(resources.GetObject("labeldBM.Location")));
			this.labeldBM.Size = ((System.Drawing.Size)(resources.GetObject("labeldBM.Size")));
			this.labeldBM.Text = resources.GetString("labeldBM.Text");
			this.labeldBM.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labeldBM.TextAlign")));
			this.labeldBM.Visible = ((bool)(resources.GetObject("labeldBM.Visible")));
			// 
			// label25Pc
			// 
			this.label25Pc.Enabled = ((bool)(resources.GetObject("label25Pc.Enabled")));
			this.label25Pc.Font = ((System.Drawing.Font)(resources.GetObject("label25Pc.Font")));
			this.label25Pc.Location = ((System.Drawing.Point)(resources.GetObject("label25Pc.Location")));
			this.label25Pc.Size = ((System.Drawing.Size)(resources.GetObject("label25Pc.Size")));
			this.label25Pc.Text = resources.GetString("label25Pc.Text");
			this.label25Pc.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label25Pc.TextAlign")));
			this.label25Pc.Visible = ((bool)(resources.GetObject("label25Pc.Visible")));
			// 
			// label75Pc
			// 
			this.label75Pc.Enabled = ((bool)(resources.GetObject("label75Pc.Enabled")));
			this.label75Pc.Font = ((System.Drawing.Font)(resources.GetObject("label75Pc.Font")));
			this.label75Pc.Location = ((System.Drawing.Point)(resources.GetObject("label75Pc.Location")));
			this.label75Pc.Size = ((System.Drawing.Size)(resources.GetObject("label75Pc.Size")));
			this.label75Pc.Text = resources.GetString("label75Pc.Text");
			this.label75Pc.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label75Pc.TextAlign")));
			this.label75Pc.Visible = ((bool)(resources.GetObject("label75Pc.Visible")));
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
			this.pictureBoxLogo.Location = ((System.Drawing.Point)(resources.GetObject("pictureBoxLogo.Location")));
			this.pictureBoxLogo.Size = ((System.Drawing.Size)(resources.GetObject("pictureBoxLogo.Size")));
			this.pictureBoxLogo.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBoxLogo.SizeMode")));
			this.pictureBoxLogo.Text = resources.GetString("pictureBoxLogo.Text");
			this.pictureBoxLogo.Visible = ((bool)(resources.GetObject("pictureBoxLogo.Visible")));
			// 
			// label50Pc
			// 
			this.label50Pc.Enabled = ((bool)(resources.GetObject("label50Pc.Enabled")));
			this.label50Pc.Font = ((System.Drawing.Font)(resources.GetObject("label50Pc.Font")));
			this.label50Pc.Location = ((System.Drawing.Point)(resources.GetObject("label50Pc.Location")));
			this.label50Pc.Size = ((System.Drawing.Size)(resources.GetObject("label50Pc.Size")));
			this.label50Pc.Text = resources.GetString("label50Pc.Text");
			this.label50Pc.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label50Pc.TextAlign")));
			this.label50Pc.Visible = ((bool)(resources.GetObject("label50Pc.Visible")));
			// 
			// label0Pc
			// 
			this.label0Pc.Enabled = ((bool)(resources.GetObject("label0Pc.Enabled")));
			this.label0Pc.Font = ((System.Drawing.Font)(resources.GetObject("label0Pc.Font")));
			this.label0Pc.Location = ((System.Drawing.Point)(resources.GetObject("label0Pc.Location")));
			this.label0Pc.Size = ((System.Drawing.Size)(resources.GetObject("label0Pc.Size")));
			this.label0Pc.Text = resources.GetString("label0Pc.Text");
			this.label0Pc.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label0Pc.TextAlign")));
			this.label0Pc.Visible = ((bool)(resources.GetObject("label0Pc.Visible")));
			// 
			// label100Pc
			// 
			this.label100Pc.Enabled = ((bool)(resources.GetObject("label100Pc.Enabled")));
			this.label100Pc.Font = ((System.Drawing.Font)(resources.GetObject("label100Pc.Font")));
			this.label100Pc.Location = ((System.Drawing.Point)(resources.GetObject("label100Pc.Location")));
			this.label100Pc.Size = ((System.Drawing.Size)(resources.GetObject("label100Pc.Size")));
			this.label100Pc.Text = resources.GetString("label100Pc.Text");
			this.label100Pc.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label100Pc.TextAlign")));
			this.label100Pc.Visible = ((bool)(resources.GetObject("label100Pc.Visible")));
			// 
			// panel1
			// 
			this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
			this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
			this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
			this.panel1.Text = resources.GetString("panel1.Text");
			this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
			// 
			// labelArea
			// 
			this.labelArea.Enabled = ((bool)(resources.GetObject("labelArea.Enabled")));
			this.labelArea.Font = ((System.Drawing.Font)(resources.GetObject("labelArea.Font")));
			this.labelArea.Location = ((System.Drawing.Point)(resources.GetObject("labelArea.Location")));
			this.labelArea.Size = ((System.Drawing.Size)(resources.GetObject("labelArea.Size")));
			this.labelArea.Text = resources.GetString("labelArea.Text");
			this.labelArea.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelArea.TextAlign")));
			this.labelArea.Visible = ((bool)(resources.GetObject("labelArea.Visible")));
			// 
			// textBoxArea
			// 
			this.textBoxArea.Enabled = ((bool)(resources.GetObject("textBoxArea.Enabled")));
			this.textBoxArea.Font = ((System.Drawing.Font)(resources.GetObject("textBoxArea.Font")));
			this.textBoxArea.Location = ((System.Drawing.Point)(resources.GetObject("textBoxArea.Location")));
			this.textBoxArea.MaxLength = ((int)(resources.GetObject("textBoxArea.MaxLength")));
			this.textBoxArea.Multiline = ((bool)(resources.GetObject("textBoxArea.Multiline")));
			this.textBoxArea.PasswordChar = ((char)(resources.GetObject("textBoxArea.PasswordChar")));
			this.textBoxArea.ReadOnly = true;
			this.textBoxArea.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxArea.ScrollBars")));
			this.textBoxArea.Size = ((System.Drawing.Size)(resources.GetObject("textBoxArea.Size")));
			this.textBoxArea.Text = resources.GetString("textBoxArea.Text");
			this.textBoxArea.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxArea.TextAlign")));
			this.textBoxArea.Visible = ((bool)(resources.GetObject("textBoxArea.Visible")));
			this.textBoxArea.WordWrap = ((bool)(resources.GetObject("textBoxArea.WordWrap")));
			// 
			// progressBarSignal
			// 
			this.progressBarSignal.Enabled = ((bool)(resources.GetObject("progressBarSignal.Enabled")));
			this.progressBarSignal.Location = ((System.Drawing.Point)(resources.GetObject("progressBarSignal.Location")));
			this.progressBarSignal.Maximum = 31;
			this.progressBarSignal.Size = ((System.Drawing.Size)(resources.GetObject("progressBarSignal.Size")));
			this.progressBarSignal.Text = resources.GetString("progressBarSignal.Text");
			this.progressBarSignal.Visible = ((bool)(resources.GetObject("progressBarSignal.Visible")));
			// 
			// labelSignal
			// 
			this.labelSignal.Enabled = ((bool)(resources.GetObject("labelSignal.Enabled")));
			this.labelSignal.Font = ((System.Drawing.Font)(resources.GetObject("labelSignal.Font")));
			this.labelSignal.Location = ((System.Drawing.Point)(resources.GetObject("labelSignal.Location")));
			this.labelSignal.Size = ((System.Drawing.Size)(resources.GetObject("labelSignal.Size")));
			this.labelSignal.Text = resources.GetString("labelSignal.Text");
			this.labelSignal.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSignal.TextAlign")));
			this.labelSignal.Visible = ((bool)(resources.GetObject("labelSignal.Visible")));
			// 
			// textBoxLocation
			// 
			this.textBoxLocation.Enabled = ((bool)(resources.GetObject("textBoxLocation.Enabled")));
			this.textBoxLocation.Font = ((System.Drawing.Font)(resources.GetObject("textBoxLocation.Font")));
			this.textBoxLocation.Location = ((System.Drawing.Point)(resources.GetObject("textBoxLocation.Location")));
			this.textBoxLocation.MaxLength = ((int)(resources.GetObject("textBoxLocation.MaxLength")));
			this.textBoxLocation.Multiline = ((bool)(resources.GetObject("textBoxLocation.Multiline")));
			this.textBoxLocation.PasswordChar = ((char)(resources.GetObject("textBoxLocation.PasswordChar")));
			this.textBoxLocation.ReadOnly = true;
			this.textBoxLocation.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxLocation.ScrollBars")));
			this.textBoxLocation.Size = ((System.Drawing.Size)(resources.GetObject("textBoxLocation.Size")));
			this.textBoxLocation.Text = resources.GetString("textBoxLocation.Text");
			this.textBoxLocation.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxLocation.TextAlign")));
			this.textBoxLocation.Visible = ((bool)(resources.GetObject("textBoxLocation.Visible")));
			this.textBoxLocation.WordWrap = ((bool)(resources.GetObject("textBoxLocation.WordWrap")));
			// 
			// labelLocation
			// 
			this.labelLocation.Enabled = ((bool)(resources.GetObject("labelLocation.Enabled")));
			this.labelLocation.Font = ((System.Drawing.Font)(resources.GetObject("labelLocation.Font")));
			this.labelLocation.Location = ((System.Drawing.Point)(resources.GetObject("labelLocation.Location")));
			this.labelLocation.Size = ((System.Drawing.Size)(resources.GetObject("labelLocation.Size")));
			this.labelLocation.Text = resources.GetString("labelLocation.Text");
			this.labelLocation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLocation.TextAlign")));
			this.labelLocation.Visible = ((bool)(resources.GetObject("labelLocation.Visible")));
			// 
			// pictureBox
			// 
			this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
			this.pictureBox.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox.Location")));
			this.pictureBox.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox.Size")));
			this.pictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox.SizeMode")));
			this.pictureBox.Text = resources.GetString("pictureBox.Text");
			this.pictureBox.Visible = ((bool)(resources.GetObject("pictureBox.Visible")));
			this.pictureBox.Click += new System.EventHandler(this.pictureBox_Click);
			// 
			// pictureBoxLogo_Off
			// 
			this.pictureBoxLogo_Off.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo_Off.Image")));
			this.pictureBoxLogo_Off.Location = ((System.Drawing.Point)(resources.GetObject("pictureBoxLogo_Off.Location")));
			this.pictureBoxLogo_Off.Size = ((System.Drawing.Size)(resources.GetObject("pictureBoxLogo_Off.Size")));
			this.pictureBoxLogo_Off.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBoxLogo_Off.SizeMode")));
			this.pictureBoxLogo_Off.Text = resources.GetString("pictureBoxLogo_Off.Text");
			this.pictureBoxLogo_Off.Visible = ((bool)(resources.GetObject("pictureBoxLogo_Off.Visible")));
			// 
			// tabPageAreas
			// 
			this.tabPageAreas.Controls.Add(this.textBoxAreaDescription);
			this.tabPageAreas.Controls.Add(this.buttonAreaSave);
			this.tabPageAreas.Controls.Add(this.dataGridAreaDB);
			this.tabPageAreas.Enabled = ((bool)(resources.GetObject("tabPageAreas.Enabled")));
			this.tabPageAreas.Location = ((System.Drawing.Point)(resources.GetObject("tabPageAreas.Location")));
			this.tabPageAreas.Size = ((System.Drawing.Size)(resources.GetObject("tabPageAreas.Size")));
			this.tabPageAreas.Text = resources.GetString("tabPageAreas.Text");
			// 
			// textBoxAreaDescription
			// 
			this.textBoxAreaDescription.Enabled = ((bool)(resources.GetObject("textBoxAreaDescription.Enabled")));
			this.textBoxAreaDescription.Font = ((System.Drawing.Font)(resources.GetObject("textBoxAreaDescription.Font")));
			this.textBoxAreaDescription.Location = ((System.Drawing.Point)(resources.GetObject("textBoxAreaDescription.Location")));
			this.textBoxAreaDescription.MaxLength = ((int)(resources.GetObject("textBoxAreaDescription.MaxLength")));
			this.textBoxAreaDescription.Multiline = ((bool)(resources.GetObject("textBoxAreaDescription.Multiline")));
			this.textBoxAreaDescription.PasswordChar = ((char)(resources.GetObject("textBoxAreaDescription.PasswordChar")));
			this.textBoxAreaDescription.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxAreaDescription.ScrollBars")));
			this.textBoxAreaDescription.Size = ((System.Drawing.Size)(resources.GetObject("textBoxAreaDescription.Size")));
			this.textBoxAreaDescription.Text = resources.GetString("textBoxAreaDescription.Text");
			this.textBoxAreaDescription.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxAreaDescription.TextAlign")));
			this.textBoxAreaDescription.Visible = ((bool)(resources.GetObject("textBoxAreaDescription.Visible")));
			this.textBoxAreaDescription.WordWrap = ((bool)(resources.GetObject("textBoxAreaDescription.WordWrap")));
			// 
			// buttonAreaSave
			// 
			this.buttonAreaSave.Enabled = ((bool)(resources.GetObject("buttonAreaSave.Enabled")));
			this.buttonAreaSave.Font = ((System.Drawing.Font)(resources.GetObject("buttonAreaSave.Font")));
			this.buttonAreaSave.Location = ((System.Drawing.Point)(resources.GetObject("buttonAreaSave.Location")));
			this.buttonAreaSave.Size = ((System.Drawing.Size)(resources.GetObject("buttonAreaSave.Size")));
			this.buttonAreaSave.Text = resources.GetString("buttonAreaSave.Text");
			this.buttonAreaSave.Visible = ((bool)(resources.GetObject("buttonAreaSave.Visible")));
			this.buttonAreaSave.Click += new System.EventHandler(this.buttonAreaSave_Click);
			// 
			// dataGridAreaDB
			// 
			this.dataGridAreaDB.Enabled = ((bool)(resources.GetObject("dataGridAreaDB.Enabled")));
			this.dataGridAreaDB.Location = ((System.Drawing.Point)(resources.GetObject("dataGridAreaDB.Location")));
			this.dataGridAreaDB.Size = ((System.Drawing.Size)(resources.GetObject("dataGridAreaDB.Size")));
			this.dataGridAreaDB.Text = resources.GetString("dataGridAreaDB.Text");
			this.dataGridAreaDB.Visible = ((bool)(resources.GetObject("dataGridAreaDB.Visible")));
			// 
			// tabPageCells
			// 
			this.tabPageCells.Controls.Add(this.buttonCellSave);
			this.tabPageCells.Controls.Add(this.textBoxCellDescription);
			this.tabPageCells.Controls.Add(this.dataGridCellDB);
			this.tabPageCells.Enabled = ((bool)(resources.GetObject("tabPageCells.Enabled")));
			this.tabPageCells.Location = ((System.Drawing.Point)(resources.GetObject("tabPageCells.Location")));
			this.tabPageCells.Size = ((System.Drawing.Size)(resources.GetObject("tabPageCells.Size")));
			this.tabPageCells.Text = resources.GetString("tabPageCells.Text");
			// 
			// buttonCellSave
			// 
			this.buttonCellSave.Enabled = ((bool)(resources.GetObject("buttonCellSave.Enabled")));
			this.buttonCellSave.Font = ((System.Drawing.Font)(resources.GetObject("buttonCellSave.Font")));
			this.buttonCellSave.Location = ((System.Drawing.Point)(resources.GetObject("buttonCellSave.Location")));
			this.buttonCellSave.Size = ((System.Drawing.Size)(resources.GetObject("buttonCellSave.Size")));
			this.buttonCellSave.Text = resources.GetString("buttonCellSave.Text");
			this.buttonCellSave.Visible = ((bool)(resources.GetObject("buttonCellSave.Visible")));
			this.buttonCellSave.Click += new System.EventHandler(this.buttonCellSave_Click);
			// 
			// textBoxCellDescription
			// 
			this.textBoxCellDescription.Enabled = ((bool)(resources.GetObject("textBoxCellDescription.Enabled")));
			this.textBoxCellDescription.Font = ((System.Drawing.Font)(resources.GetObject("textBoxCellDescription.Font")));
			this.textBoxCellDescription.Location = ((System.Drawing.Point)(resources.GetObject("textBoxCellDescription.Location")));
			this.textBoxCellDescription.MaxLength = ((int)(resources.GetObject("textBoxCellDescription.MaxLength")));
			this.textBoxCellDescription.Multiline = ((bool)(resources.GetObject("textBoxCellDescription.Multiline")));
			this.textBoxCellDescription.PasswordChar = ((char)(resources.GetObject("textBoxCellDescription.PasswordChar")));
			this.textBoxCellDescription.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxCellDescription.ScrollBars")));
			this.textBoxCellDescription.Size = ((System.Drawing.Size)(resources.GetObject("textBoxCellDescription.Size")));
			this.textBoxCellDescription.Text = resources.GetString("textBoxCellDescription.Text");
			this.textBoxCellDescription.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxCellDescription.TextAlign")));
			this.textBoxCellDescription.Visible = ((bool)(resources.GetObject("textBoxCellDescription.Visible")));
			this.textBoxCellDescription.WordWrap = ((bool)(resources.GetObject("textBoxCellDescription.WordWrap")));
			// 
			// dataGridCellDB
			// 
			this.dataGridCellDB.Enabled = ((bool)(resources.GetObject("dataGridCellDB.Enabled")));
			this.dataGridCellDB.Location = ((System.Drawing.Point)(resources.GetObject("dataGridCellDB.Location")));
			this.dataGridCellDB.Size = ((System.Drawing.Size)(resources.GetObject("dataGridCellDB.Size")));
			this.dataGridCellDB.Text = resources.GetString("dataGridCellDB.Text");
			this.dataGridCellDB.Visible = ((bool)(resources.GetObject("dataGridCellDB.Visible")));
			// 
			// tabPageEvents
			// 
			this.tabPageEvents.Controls.Add(this.buttonEditEvent);
			this.tabPageEvents.Controls.Add(this.buttonRemoveEvent);
			this.tabPageEvents.Controls.Add(this.buttonAddEvent);
			this.tabPageEvents.Controls.Add(this.listBoxRegisteredEvents);
			this.tabPageEvents.Controls.Add(this.labelNewEvent);
			this.tabPageEvents.Controls.Add(this.listBoxYourEvents);
			this.tabPageEvents.Controls.Add(this.labelYourEvents);
			this.tabPageEvents.Enabled = ((bool)(resources.GetObject("tabPageEvents.Enabled")));
			this.tabPageEvents.Location = ((System.Drawing.Point)(resources.GetObject("tabPageEvents.Location")));
			this.tabPageEvents.Size = ((System.Drawing.Size)(resources.GetObject("tabPageEvents.Size")));
			this.tabPageEvents.Text = resources.GetString("tabPageEvents.Text");
			// 
			// buttonEditEvent
			// 
			this.buttonEditEvent.Enabled = ((bool)(resources.GetObject("buttonEditEvent.Enabled")));
			this.buttonEditEvent.Font = ((System.Drawing.Font)(resources.GetObject("buttonEditEvent.Font")));
			this.buttonEditEvent.Location = ((System.Drawing.Point)(resources.GetObject("buttonEditEvent.Location")));
			this.buttonEditEvent.Size = ((System.Drawing.Size)(resources.GetObject("buttonEditEvent.Size")));
			this.buttonEditEvent.Text = resources.GetString("buttonEditEvent.Text");
			this.buttonEditEvent.Visible = ((bool)(resources.GetObject("buttonEditEvent.Visible")));
			this.buttonEditEvent.Click += new System.EventHandler(this.buttonEditEvent_Click);
			// 
			// buttonRemoveEvent
			// 
			this.buttonRemoveEvent.Enabled = ((bool)(resources.GetObject("buttonRemoveEvent.Enabled")));
			this.buttonRemoveEvent.Font = ((System.Drawing.Font)(resources.GetObject("buttonRemoveEvent.Font")));
			this.buttonRemoveEvent.Location = ((System.Drawing.Point)(resources.GetObject("buttonRemoveEvent.Location")));
			this.buttonRemoveEvent.Size = ((System.Drawing.Size)(resources.GetObject("buttonRemoveEvent.Size")));
			this.buttonRemoveEvent.Text = resources.GetString("buttonRemoveEvent.Text");
			this.buttonRemoveEvent.Visible = ((bool)(resources.GetObject("buttonRemoveEvent.Visible")));
			this.buttonRemoveEvent.Click += new System.EventHandler(this.buttonRemoveEvent_Click);
			// 
			// buttonAddEvent
			// 
			this.buttonAddEvent.Enabled = ((bool)(resources.GetObject("buttonAddEvent.Enabled")));
			this.buttonAddEvent.Font = ((System.Drawing.Font)(resources.GetObject("buttonAddEvent.Font")));
			this.buttonAddEvent.Location = ((System.Drawing.Point)(resources.GetObject("buttonAddEvent.Location")));
			this.buttonAddEvent.Size = ((System.Drawing.Size)(resources.GetObject("buttonAddEvent.Size")));
			this.buttonAddEvent.Text = resources.GetString("buttonAddEvent.Text");
			this.buttonAddEvent.Visible = ((bool)(resources.GetObject("buttonAddEvent.Visible")));
			this.buttonAddEvent.Click += new System.EventHandler(this.buttonAddEvent_Click);
			// 
			// listBoxRegisteredEvents
			// 
			this.listBoxRegisteredEvents.Enabled = ((bool)(resources.GetObject("listBoxRegisteredEvents.Enabled")));
			this.listBoxRegisteredEvents.Font = ((System.Drawing.Font)(resources.GetObject("listBoxRegisteredEvents.Font")));
			this.listBoxRegisteredEvents.Location = ((System.Drawing.Point)(resources.GetObject("listBoxRegisteredEvents.Location")));
			this.listBoxRegisteredEvents.Size = ((System.Drawing.Size)(resources.GetObject("listBoxRegisteredEvents.Size")));
			this.listBoxRegisteredEvents.Visible = ((bool)(resources.GetObject("listBoxRegisteredEvents.Visible")));
			// 
			// labelNewEvent
			// 
			this.labelNewEvent.Enabled = ((bool)(resources.GetObject("labelNewEvent.Enabled")));
			this.labelNewEvent.Font = ((System.Drawing.Font)(resources.GetObject("labelNewEvent.Font")));
			this.labelNewEvent.Location = ((System.Drawing.Point)(resources.GetObject("labelNewEvent.Location")));
			this.labelNewEvent.Size = ((System.Drawing.Size)(resources.GetObject("labelNewEvent.Size")));
			this.labelNewEvent.Text = resources.GetString("labelNewEvent.Text");
			this.labelNewEvent.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewEvent.TextAlign")));
			this.labelNewEvent.Visible = ((bool)(resources.GetObject("labelNewEvent.Visible")));
			// 
			// listBoxYourEvents
			// 
			this.listBoxYourEvents.Enabled = ((bool)(resources.GetObject("listBoxYourEvents.Enabled")));
			this.listBoxYourEvents.Font = ((System.Drawing.Font)(resources.GetObject("listBoxYourEvents.Font")));
			this.listBoxYourEvents.Location = ((System.Drawing.Point)(resources.GetObject("listBoxYourEvents.Location")));
			this.listBoxYourEvents.Size = ((System.Drawing.Size)(resources.GetObject("listBoxYourEvents.Size")));
			this.listBoxYourEvents.Visible = ((bool)(resources.GetObject("listBoxYourEvents.Visible")));
			// 
			// labelYourEvents
			// 
			this.labelYourEvents.Enabled = ((bool)(resources.GetObject("labelYourEvents.Enabled")));
			this.labelYourEvents.Font = ((System.Drawing.Font)(resources.GetObject("labelYourEvents.Font")));
			this.labelYourEvents.Location = ((System.Drawing.Point)(resources.GetObject("labelYourEvents.Location")));
			this.labelYourEvents.Size = ((System.Drawing.Size)(resources.GetObject("labelYourEvents.Size")));
			this.labelYourEvents.Text = resources.GetString("labelYourEvents.Text");
			this.labelYourEvents.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelYourEvents.TextAlign")));
			this.labelYourEvents.Visible = ((bool)(resources.GetObject("labelYourEvents.Visible")));
			this.labelYourEvents.ParentChanged += new System.EventHandler(this.labelYourEvents_ParentChanged);
			// 
			// tabPageLog
			// 
			this.tabPageLog.Controls.Add(this.labelLogTitle);
			this.tabPageLog.Controls.Add(this.buttonClearLog);
			this.tabPageLog.Controls.Add(this.listBoxLog);
			this.tabPageLog.Enabled = ((bool)(resources.GetObject("tabPageLog.Enabled")));
			this.tabPageLog.Location = ((System.Drawing.Point)(resources.GetObject("tabPageLog.Location")));
			this.tabPageLog.Size = ((System.Drawing.Size)(resources.GetObject("tabPageLog.Size")));
			this.tabPageLog.Text = resources.GetString("tabPageLog.Text");
			// 
			// labelLogTitle
			// 
			this.labelLogTitle.Enabled = ((bool)(resources.GetObject("labelLogTitle.Enabled")));
			this.labelLogTitle.Font = ((System.Drawing.Font)(resources.GetObject("labelLogTitle.Font")));
			this.labelLogTitle.Location = ((System.Drawing.Point)(resources.GetObject("labelLogTitle.Location")));
			this.labelLogTitle.Size = ((System.Drawing.Size)(resources.GetObject("labelLogTitle.Size")));
			this.labelLogTitle.Text = resources.GetString("labelLogTitle.Text");
			this.labelLogTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLogTitle.TextAlign")));
			this.labelLogTitle.Visible = ((bool)(resources.GetObject("labelLogTitle.Visible")));
			// 
			// buttonClearLog
			// 
			this.buttonClearLog.Enabled = ((bool)(resources.GetObject("buttonClearLog.Enabled")));
			this.buttonClearLog.Font = ((System.Drawing.Font)(resources.GetObject("buttonClearLog.Font")));
			this.buttonClearLog.Location = ((System.Drawing.Point)(resources.GetObject("buttonClearLog.Location")));
			this.buttonClearLog.Size = ((System.Drawing.Size)(resources.GetObject("buttonClearLog.Size")));
			this.buttonClearLog.Text = resources.GetString("buttonClearLog.Text");
			this.buttonClearLog.Visible = ((bool)(resources.GetObject("buttonClearLog.Visible")));
			this.buttonClearLog.Click += new System.EventHandler(this.buttonClearLog_Click);
			// 
			// listBoxLog
			// 
			this.listBoxLog.Enabled = ((bool)(resources.GetObject("listBoxLog.Enabled")));
			this.listBoxLog.Font = ((System.Drawing.Font)(resources.GetObject("listBoxLog.Font")));
			this.listBoxLog.Location = ((System.Drawing.Point)(resources.GetObject("listBoxLog.Location")));
			this.listBoxLog.Size = ((System.Drawing.Size)(resources.GetObject("listBoxLog.Size")));
			this.listBoxLog.Visible = ((bool)(resources.GetObject("listBoxLog.Visible")));
			// 
			// timerUpdate
			// 
			this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
			// 
			// MainForm
			// 
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.tabControlMain);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Menu = this.mainMenu1;
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Load += new System.EventHandler(this.MainForm_Load);
		}

		/// <summary>
		/// Main application entry point.
		/// </summary>
		static void Main() 
		{
			// Runs the message loop until this form closes or Application.Exit is called.
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Order matters here. eventManager must exist before refreshEventPage reads it, and
		/// CellDB.Load must run before setupGrids wraps its DTCells and DTAreas tables. The tracker
		/// handlers are attached before the first Update, so any change that Update reports reaches
		/// them.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			this.eventManager = new EventManager(this);
			this.configureSettings();
			CellDB.Load();
			this.setupGrids();
			this.setupChart();
			this.refreshEventPage();

			cellTracker.SignalChanged +=new EventHandler(cellTracker_SignalChanged);
			cellTracker.CellChanged +=new EventHandler(cellTracker_CellChanged);
			cellTracker.AreaChanged +=new EventHandler(cellTracker_AreaChanged);
			textBoxCellDescription.GotFocus +=new EventHandler(textBoxCellDescription_GotFocus);
			textBoxCellDescription.LostFocus +=new EventHandler(textBoxCellDescription_LostFocus);
			textBoxAreaDescription.GotFocus +=new EventHandler(textBoxAreaDescription_GotFocus);
			textBoxAreaDescription.LostFocus +=new EventHandler(textBoxAreaDescription_LostFocus);

			// Processes pending window messages so the form can paint before the first tracker
			// update.
			Application.DoEvents();

			this.refreshCellData();
			// Seeds the chart with two identical readings of the starting signal.
			signalChart.AddReading(cellTracker.Signal);
			signalChart.AddReading(cellTracker.Signal);

			//Do a quick check to see if we're not running on a pocket pc... and if
			//we're not, warn
			if(System.Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				// Only on WinCE is the backlight set and polling started; elsewhere the form shows
				// a warning and the single refresh above is the only update.
				PPCLib.SetBacklight(PPCLib.PowerState.LowOn);
				this.timerUpdate.Enabled = true;
			} 
			else 
			{
				MessageBox.Show("This application is designed to run on a Pocket PC");
			}
		}
		
		// Refresh all of our cell data
		private void refreshCellData()
		{
			// Update the cell tracker
			cellTracker.Update();
		}

		// Update our form with information from the celltracker.  typically
		// includes updating textboxes with information that has changed but
		// before we've had the chance to update it on screen
		private void refreshForm()
		{
			// The tracker holds LAC and CI as hex strings. With hex display off they are shown in
			// decimal, so "1A2B" becomes 6699. An empty LAC is shown as it is. Grid rows are
			// synced only while the first tab is selected.
			if (cellTracker.CurrentCell.LAC != "" && ConfigManager.ShowLacCiInHex == false)
			{
				textBoxLAC.Text = Convert.ToInt32(cellTracker.CurrentCell.LAC, 16).ToString();
			} 
			else 
			{
				textBoxLAC.Text = cellTracker.CurrentCell.LAC;
			}
			if (cellTracker.CurrentCell.LAC != "" && ConfigManager.ShowLacCiInHex == false) 
			{
				textBoxCI.Text = Convert.ToInt32(cellTracker.CurrentCell.CI, 16).ToString();
			} 
			else 
			{
				textBoxCI.Text = cellTracker.CurrentCell.CI;
			}
			// Descriptions are looked up with the raw tracker strings, whatever display format is
			// chosen.
			textBoxLocation.Text = CellDB.GetCellDescription(cellTracker.CurrentCell.LAC, cellTracker.CurrentCell.CI);
			textBoxArea.Text = CellDB.GetAreaDescription(cellTracker.CurrentCell);

			// Make sure we're looking at our datagrid
			if (this.tabControlMain.SelectedIndex == 0)
			{
				// See if we need (and can) select the correct rows
				selectCellRow(cellTracker.CurrentCell.LAC, cellTracker.CurrentCell.CI);
				selectAreaRow(cellTracker.CurrentCell.LAC);
			}
		}

		// Update our event page's listboxes
		private void refreshEventPage() 
		{
			// Clear them out
			this.listBoxYourEvents.Items.Clear();
			// Both lists are rebuilt from scratch, so listBoxYourEvents follows the order of
			// eventManager.UserEvents, and items are later found again by their description text.
			this.listBoxRegisteredEvents.Items.Clear();
			// Insert our needed values
			foreach(EventBase ev in this.eventManager.UserEvents) 
			{
				this.listBoxYourEvents.Items.Add(ev.Description);
			}
			foreach(string t in this.eventManager.RegisteredEvents) 
			{
				this.listBoxRegisteredEvents.Items.Add(t.ToString());
			}
		}
		
		// Initialise and setup the chart
		private void setupChart()
		{
			// YMax of 32 sits one above the progress bar's Maximum of 31. The chart sits at (1,1)
			// and is one pixel smaller than panel1 in each dimension.
			signalChart.WrapX = true;
			signalChart.BufferLimit = ConfigManager.ChartWrapLimit;
			signalChart.Location = new Point(1, 1);
			signalChart.Size = new Size(this.panel1.Size.Width-1, this.panel1.Size.Height-1);
			signalChart.YMax = 32;
			signalChart.Click +=new EventHandler(signalChart_Click);
			this.panel1.Controls.Add(signalChart);
		}

		// Setup our grid of cell data
		private void setupGrids()
		{
			// Each table style's MappingName ("cells", "areas") must match the bound table's name,
			// or the grid ignores the column setup.
			DataGridTableStyle dgts = new DataGridTableStyle();
			DataGridTextBoxColumn dgc;

			// Cells first
			dgc = new DataGridTextBoxColumn();
			dgc.HeaderText = "Description";
			dgc.MappingName = "description";
			dgc.Width = 121;
			dgts.GridColumnStyles.Add(dgc);
			dgc = new DataGridTextBoxColumn();
			dgc.HeaderText = "LAC";
			dgc.MappingName = "lac";
			dgc.Width = 33;
			dgts.GridColumnStyles.Add(dgc);
			dgc = new DataGridTextBoxColumn();
			dgc.HeaderText = "CI";
			dgc.MappingName = "ci";
			dgc.Width = 33;
			dgts.GridColumnStyles.Add(dgc);
			dgts.MappingName = "cells";
			this.dataGridCellDB.TableStyles.Add(dgts);
			this.dataGridCellDB.CurrentCellChanged += new System.EventHandler(this.dataGridCells_CurrentCellChanged);
			// Make sure the datagrid is editable
			dvCells = new DataView(CellDB.DTCells);
			dvCells.AllowEdit = true;
			dvCells.AllowNew = true;
			// Grid row numbers index into this sorted view. activateCellRow and selectCellRow
			// therefore use dvCells indexes directly, and changing the sort changes which row an
			// index means.
			dvCells.Sort = "lac, ci";
			dataGridCellDB.DataSource = dvCells;

			// Areas second
			dgts = new DataGridTableStyle();
			dgc = new DataGridTextBoxColumn();
			dgc.HeaderText = "Description";
			dgc.MappingName = "description";
			dgc.Width = 154;
			dgts.GridColumnStyles.Add(dgc);
			dgc = new DataGridTextBoxColumn();
			dgc.HeaderText = "LAC";
			dgc.MappingName = "lac";
			dgc.Width = 33;
			dgts.GridColumnStyles.Add(dgc);
			dgts.MappingName = "areas";
			this.dataGridAreaDB.TableStyles.Add(dgts);
			this.dataGridAreaDB.CurrentCellChanged += new System.EventHandler(this.dataGridAreas_CurrentCellChanged);
			// Make sure the datagrid is editable
			dvAreas = new DataView(CellDB.DTAreas);
			dvAreas.AllowEdit = true;
			dvAreas.AllowNew = true;
			// Sorted by LAC, so dvAreas indexes match the area grid rows used by activateAreaRow
			// and selectAreaRow.
			dvAreas.Sort = "lac";
			dataGridAreaDB.DataSource = dvAreas;
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Writes all three stores. Cell and area edits, event changes and settings changes also
		/// save on their own paths.
		/// </summary>
		private void menuItemSave_Click(object sender, System.EventArgs e)
		{
			CellDB.Save();
			eventManager.Save();
			ConfigManager.Save();
		}

		/// <summary>
		/// Changes are applied only on OK. configureSettings then resets the timer, chart limit and
		/// labels, and refreshForm redraws LAC and CI in the chosen format before settings are
		/// saved.
		/// </summary>
		private void menuItemSettings_Click(object sender, System.EventArgs e)
		{
			ConfigForm cf = new ConfigForm();
			if (cf.ShowDialog() == DialogResult.OK) 
			{
				cf.UpdateChanges();
				this.configureSettings();
				this.refreshForm();
				ConfigManager.Save();
			}
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			AboutForm about = new AboutForm();
			about.ShowDialog();
		}

		private void menuItemExport_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Not yet implemented");
		}

		// Cell tracker has detected a cell change
		private void cellTracker_CellChanged(object sender, EventArgs e)
		{
			// If we're set to collect cells then do so if this is a new one
			if (ConfigManager.CollectCells == true && CellDB.IsNewCell(cellTracker.CurrentCell.LAC, cellTracker.CurrentCell.CI) == true)
			{
				// This runs before refreshForm, so anything it adds to CellDB is visible to the
				// lookups and grid selection there.
				CellDB.AddNewCell(cellTracker.CurrentCell.LAC, cellTracker.CurrentCell.CI);
			}
			// Log the cell change for user display
			this.LogCell(cellTracker.CurrentCell);
			// Refresh our form
			this.refreshForm();
			// Should we process events ?
			if (ConfigManager.ProcessEvents == true) 
			{
				// User events receive both the new cell and the previous one, so they can act on
				// the transition.
				eventManager.ProcessEvents(cellTracker.CurrentCell, cellTracker.LastCell);
			}
		}

		// Cell tracker has detected an area change
		private void cellTracker_AreaChanged(object sender, EventArgs e)
		{
			// Unlike cells, new areas are added whether or not CollectCells is set.
			if (CellDB.IsNewArea(cellTracker.CurrentCell.LAC) == true)
			{
				// Add this area to our database
				CellDB.AddNewArea(cellTracker.CurrentCell.LAC);
			}
		}

		// Cell tracker has detected a signal strength change
		private void cellTracker_SignalChanged(object sender, EventArgs e) 
		{
			// Signal must stay within the bar's 0 to 31 range. The label uses Signal*2-113, so a
			// signal of 20 reads "-73 dBM" and 31 reads "-51 dBM".
			progressBarSignal.Value = cellTracker.Signal;
			this.labeldBM.Text = Convert.ToString(cellTracker.Signal*2-113) + " dBM";
		}

		// Click event on the signal chart to show the picture control
		private void signalChart_Click(object sender, System.EventArgs e)
		{
			// Each chart click swaps which of chart and picture is in front.
			this.ShowPictureControl = !this.ShowPictureControl;
		}

		// Click event on the picture control
		private void pictureBox_Click(object sender, System.EventArgs e)
		{
			// Check we a)have a filename that we've loaded and
			// b)are shown
			if (m_currentPictureFilename != "" && this.pictureBox.Visible)
			{
				// The dialog is modal, so the timer's updates wait until it closes.
				PicturePreviewForm picPrevForm = new PicturePreviewForm(this.m_currentPictureFilename);
				picPrevForm.ShowDialog();
			}
		}

		// User has changed selection on our area data grid
		private void dataGridAreas_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Copies the description of the newly selected row into the edit box.
			activateAreaRow();
		}

		// Need to show the sip so they can edit a grid row
		private void textBoxAreaDescription_GotFocus(object sender, EventArgs e)
		{
			// ShowSip stays on only while the description box has focus and is turned off on
			// leaving it or after saving.
			PPCLib.ShowSip = true;
		}

		// Turn off the sip as we've done with our area row editing
		private void textBoxAreaDescription_LostFocus(object sender, EventArgs e)
		{
			PPCLib.ShowSip = false;
		}

		// User wants to update the selected area description
		private void buttonAreaSave_Click(object sender, System.EventArgs e)
		{
			// Get cursor position
			DataGridCell dgc = dataGridAreaDB.CurrentCell;
			// Update our dataview from the textarea
			this.dvAreas[dgc.RowNumber]["description"] = textBoxAreaDescription.Text;
			// Refresh our grid
			dataGridAreaDB.Refresh();
			// The current grid row number indexes dvAreas because the grid is bound to that view.
			// The description is written there, then refreshForm shows the new area text and
			// CellDB.Save persists it.
			PPCLib.ShowSip = false;
			// Refresh our form i.e. update area description
			this.refreshForm();
			// Save the database
			CellDB.Save();
		}

		// User has changed selection on our cell data grid
		private void dataGridCells_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Copies the description of the newly selected row into the edit box.
			activateCellRow();
		}

		// Need to show the sip so they can edit a grid row
		private void textBoxCellDescription_GotFocus(object sender, EventArgs e)
		{
			PPCLib.ShowSip = true;
		}

		// Turn off the sip as we've done with our cell row editing
		private void textBoxCellDescription_LostFocus(object sender, EventArgs e)
		{
			PPCLib.ShowSip = false;
		}

		// User wants to update the selected cell description
		private void buttonCellSave_Click(object sender, System.EventArgs e)
		{
			// Get cursor position
			DataGridCell dgc = dataGridCellDB.CurrentCell;
			// Update our dataview from the textarea
			this.dvCells[dgc.RowNumber]["description"] = textBoxCellDescription.Text;
			// Refresh our grid
			dataGridCellDB.Refresh();
			// The same row-number rule applies to dvCells. refreshForm updates the location text
			// before CellDB.Save persists the change.
			PPCLib.ShowSip = false;
			// Refresh our form i.e. update location
			refreshForm();
			// Save the database
			CellDB.Save();
		}

		private void buttonAddEvent_Click(object sender, System.EventArgs e)
		{
			// The friendly name shown in the list is mapped back to a type string. EventManager
			// then builds and adds a default event of that type, and the list is rebuilt and
			// saved.
			if (listBoxRegisteredEvents.SelectedIndex != -1)
			{
				string ev = listBoxRegisteredEvents.SelectedItem.ToString();
				string type = this.eventManager.GetTypeFromFriendly(ev);
				EventBase eb = this.eventManager.CreateEvent(type);
				this.eventManager.AddEvent(eb);
				this.refreshEventPage();
				this.eventManager.Save();
			}
			else 
			{
				MessageBox.Show("Please select an event type");
			}
		}

		private void buttonRemoveEvent_Click(object sender, System.EventArgs e)
		{
			// Events are removed by their description text, and refreshEventPage then rebuilds
			// both lists from eventManager.
			if (listBoxYourEvents.SelectedIndex != -1) 
			{
				string ev = listBoxYourEvents.SelectedItem.ToString();
				this.eventManager.RemoveEvent(ev);
				this.listBoxYourEvents.Items.RemoveAt(listBoxYourEvents.SelectedIndex);
				this.refreshEventPage();
				this.eventManager.Save();
			} 
			else 
			{
				MessageBox.Show("Please select an event");
			}
		}

		private void buttonEditEvent_Click(object sender, System.EventArgs e)
		{
			// The event is found by description, and its runtime type picks the matching dialog.
			// MakeChanges applies edits only on OK. A type outside these five gets no dialog.
			if (listBoxYourEvents.SelectedIndex != -1) 
			{
				string ev = listBoxYourEvents.SelectedItem.ToString();
				EventBase eb = this.eventManager.GetEvent(ev);
				// If the event is backlight flash show the specific dialog
				if (eb is EventFlashBacklight) 
				{
					EventFlashBacklight ebl = (eb as EventFlashBacklight);
					EventFlashBacklightForm efbf = new EventFlashBacklightForm(ebl);
					if (efbf.ShowDialog() == DialogResult.OK) 
					{
						efbf.MakeChanges();
						this.refreshEventPage();
						this.eventManager.Save();
					}
				} 
				else if (eb is EventInternetPost)
				{
					EventInternetPost eip = (eb as EventInternetPost);
					EventInternetPostForm eipf = new EventInternetPostForm(eip);
					if (eipf.ShowDialog() == DialogResult.OK) 
					{
						eipf.MakeChanges();
						this.refreshEventPage();
						this.eventManager.Save();
					}
				} 
				else if (eb is EventShowPicture)
				{
					EventShowPicture esp = (eb as EventShowPicture);
					EventShowPictureForm espf = new EventShowPictureForm(esp);
					if (espf.ShowDialog() == DialogResult.OK) 
					{
						espf.MakeChanges();
						this.refreshEventPage();
						// If the edited picture event covers the current cell, the new picture is
						// shown at once instead of waiting for the next cell change.
						if (esp.CheckEventCatchment(cellTracker.CurrentCell))
						{
							UpdatePicture(esp);
						}
						this.eventManager.Save();
					}
				} 
				else if (eb is EventPlaySound)
				{
					EventPlaySound eps = (eb as EventPlaySound);
					EventPlaySoundForm epsf = new EventPlaySoundForm(eps);
					if (epsf.ShowDialog() == DialogResult.OK) 
					{
						epsf.MakeChanges();
						this.refreshEventPage();
						this.eventManager.Save();
					}
				} 
				else if (eb is EventSetVolume)
				{
					EventSetVolume esv = (eb as EventSetVolume);
					EventSetVolumeForm esvf = new EventSetVolumeForm(esv);
					if (esvf.ShowDialog() == DialogResult.OK) 
					{
						esvf.MakeChanges();
						this.refreshEventPage();
						this.eventManager.Save();
					}
				}
			} 
			else 
			{
				MessageBox.Show("Please select an event");
			}
		}

		// Clear our log entries
		private void buttonClearLog_Click(object sender, System.EventArgs e)
		{
			// Clears both the visible log and the stored cell list, so they stay in step.
			this.listBoxLog.Items.Clear();
			this.gsmCellLog.Clear();
		}

		private void LogCell(GSMCell cell)
		{
			// A cell described as "Home" with LAC 1A2B and CI 3C4D is logged as the short time,
			// then "Home(1A2B/3C4D)". The LAC/CI text comes from cellTracker.CurrentCell, which is
			// the cell the only caller passes.
			string description = CellDB.GetCellDescription(cell.LAC, cell.CI);
			// CELL_UNKNOWN is the text CellDB returns for a cell it does not hold, so such cells
			// are logged by LAC/CI alone.
			if (description != CellDB.CELL_UNKNOWN) 
			{
				this.listBoxLog.Items.Add(System.DateTime.Now.ToShortTimeString() + " " + description + "(" + cellTracker.CurrentCell.LAC + "/" + cellTracker.CurrentCell.CI + ")");
			} 
			else 
			{
				this.listBoxLog.Items.Add(System.DateTime.Now.ToShortTimeString() + " " + cellTracker.CurrentCell.LAC + "/" + cellTracker.CurrentCell.CI);
			}
			this.gsmCellLog.Add(cell);
		}

		// Update our picture box with the latest filename
		public void UpdatePicture(EventShowPicture pictureEvent) 
		{
			// If the file is missing, nothing changes. Otherwise the new bitmap loads first, the
			// previous image is disposed to free its resources, and the filename is recorded for
			// the click preview.
			if (File.Exists(pictureEvent.Filename)) 
			{
				Bitmap bm = new Bitmap(pictureEvent.Filename);
				PictureControl.SizeMode = pictureEvent.PictureMode;
				PictureControl.Visible = true;
				this.ShowPictureControl = true;
				if (PictureControl.Image != null) PictureControl.Image.Dispose();
				PictureControl.Image = bm;
				PictureControlFilename = pictureEvent.Filename; 
			} 
		}

		// Update our settings after our config dialog has been closed
		private void configureSettings()
		{
			// Update the timer interval
			timerUpdate.Interval = ConfigManager.UpdateFrequency*1000;
			// Update the chart wrap limit
			signalChart.BufferLimit = ConfigManager.ChartWrapLimit;
			// Should we show dbM or %
			if (ConfigManager.ShowDBMChart == true) 
			{
				// The dBm labels apply Signal*2-113 at the quarter points of the chart's YMax of
				// 32: 0 gives -113, 8 gives -97, 16 gives -81, 24 gives -65 and 32 gives -49.
				label0Pc.Text = "-113";
				label25Pc.Text = "-97";
				label50Pc.Text = "-81";
				label75Pc.Text = "-65";
				label100Pc.Text = "-49";
			} 
			else 
			{
				label0Pc.Text = "0%";
				label25Pc.Text = "25%";
				label50Pc.Text = "50%";
				label75Pc.Text = "75%";
				label100Pc.Text = "100%";
			}
			// Should we show dbM value
			this.ShowDbmValue = ConfigManager.ShowDBMValue;
		}

		// Update our area textboxes with the contents of a dataset row
		private void activateAreaRow() 
		{
			// Reads the grid's current row number as a dvAreas index. The overload below takes an
			// explicit index from selectAreaRow.
			DataGridCell dgc = dataGridAreaDB.CurrentCell;
			textBoxAreaDescription.Text = dvAreas[dgc.RowNumber]["description"].ToString();
		}
		private void activateAreaRow(int rowNumber) 
		{
			textBoxAreaDescription.Text = dvAreas[rowNumber]["description"].ToString();
		}
		// Update the selected datagrid area row to match our current cell area
		private void selectAreaRow(string lac) 
		{
			// Scans every row, comparing LAC as text. If several rows match, the last one wins.
			// With no match, the grid selection and edit box are left unchanged.
			bool foundIt = false;
			int foundAt = -1;
			int loopCount = 0;
			foreach (DataRowView dv in dvAreas) 
			{
				if (dv["lac"].ToString() == lac) 
				{
					// We've found the entry, need to update the selection
					foundIt = true;
					foundAt = loopCount;
				}
				loopCount++;
			}
			if (foundIt == true && foundAt >= 0) 
			{
				// Update the datagrid
				dataGridAreaDB.CurrentRowIndex = foundAt;
				// Show the row in the textbox
				activateAreaRow(foundAt);
			}
		}

		// Update our cell textboxes with the contents of a dataset row
		private void activateCellRow() 
		{
			DataGridCell dgc = dataGridCellDB.CurrentCell;
			textBoxCellDescription.Text = dvCells[dgc.RowNumber]["description"].ToString();
		}
		private void activateCellRow(int rowNumber) 
		{
			textBoxCellDescription.Text = dvCells[rowNumber]["description"].ToString();
		}
		// Update the selected datagrid cell row to match our current cell
		private void selectCellRow(string lac, string ci) 
		{
			// Same scan as selectAreaRow, but a row must match both LAC and CI. Indexes count in
			// the "lac, ci" sort order of dvCells.
			bool foundIt = false;
			int foundAt = -1;
			int loopCount = 0;
			foreach (DataRowView dv in dvCells) 
			{
				if (dv["lac"].ToString() == lac && dv["ci"].ToString() == ci) 
				{
					// We've found the entry, need to update the selection
					foundIt = true;
					foundAt = loopCount;
				}
				loopCount++;
			}
			if (foundIt == true && foundAt >= 0) 
			{
				// Update the datagrid
				dataGridCellDB.CurrentRowIndex = foundAt;
				// Show the row in the textbox
				this.activateCellRow(foundAt);
			}
		}

		/// <summary>
		/// One chart point is added per tick, taken after the update so it reflects the freshest
		/// signal.
		/// </summary>
		private void timerUpdate_Tick(object sender, System.EventArgs e)
		{
			// Update our cell stuff
			this.refreshCellData();
			// Update our signal chart
			signalChart.AddReading(cellTracker.Signal);
		}

		private void menuItemCellDB_Click(object sender, System.EventArgs e)
		{
		}

		private void labelYourEvents_ParentChanged(object sender, System.EventArgs e)
		{
		}

		private void tabControlMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
	}
}
