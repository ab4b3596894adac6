/*
 * Drives the main window, its dialogs and the radio, database and modem classes through one test
 * per user job. Tests set private controls by field name and invoke handlers by method name
 * instead of clicking, then check both the controls and the files written to the data and program
 * folders. Each test starts from a fresh data folder, where the radio's default cell reads as LAC
 * 1A2B, CI 3C4D until Tower moves it. Modal runs its first delegate, and each later delegate
 * handles the next window that opens, while Answer replies to a message box. Dispose releases any
 * main window a test left in form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.WindowsCE.Forms;
using NiceTrack.Config;
using NiceTrack.EventConfig;
using NiceTrack.Events;
using NiceTrack.Libraries;
using Xunit;
using static NiceTrack.Tests.Helpers;

namespace NiceTrack.Tests
{
	/// <summary>
	/// One test for each job of the program, through its own forms and classes.
	/// </summary>
	public class JobTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so this initializer gives each test its own
		/// reset data folder, which cellsXml later reads from.
		/// </summary>
		private string dbDir = Reset();
		/// <summary>
		/// Only the tests that open the main window set this; the rest leave it null, which Dispose
		/// allows for.
		/// </summary>
		private MainForm form;

		public void Dispose()
		{
			if (form != null)
				form.Dispose();
		}

		/// <summary>
		/// Reads the cell database as text, so a test can check that a save reached disk and not
		/// just the in-memory tables.
		/// </summary>
		private string cellsXml()
		{
			return File.ReadAllText(Path.Combine(dbDir, "cells.xml"));
		}

		[Fact]
		public void StartShowsTheRadiosCell()
		{
			form = Start();

			Assert.Equal("1A2B", Field<TextBox>(form, "textBoxLAC").Text);
			Assert.Equal("3C4D", Field<TextBox>(form, "textBoxCI").Text);
			Assert.Equal("<No name>", Field<TextBox>(form, "textBoxLocation").Text);
			Assert.Equal("Unknown", Field<TextBox>(form, "textBoxArea").Text);
			// Signal value 21 shown as -71 dBm follows the usual GSM mapping dBm = -113 + 2 ×
			// value: -113 + 42 = -71.
			Assert.Equal(21, Field<ProgressBar>(form, "progressBarSignal").Value);
			Assert.Equal("-71 dBM", Field<Label>(form, "labeldBM").Text);
			Assert.Equal(2, Field<ChartControl>(form, "signalChart").Data.Count);
			// The tests below reach these pages by job, so their names and order are checked here.
			Assert.Equal(new[] { "Location", "Areas", "Cells", "Events", "Log" },
				Field<TabControl>(form, "tabControlMain").TabPages.Cast<TabPage>().Select(page => page.Text));
		}

		[Fact]
		public void CellChangesCollectCellsAndAreas()
		{
			form = Start();
			// Moves the radio to LAC 0x1A2C, CI 1, and refreshCellData is called directly so the
			// new reading is taken at once.
			Tower(0x1A2C, 0x1, 40);
			Call(form, "refreshCellData");

			// LAC and CI are stored as hex text, so 0x1A2C and 0x1 appear as '1A2C' and '1', and
			// the row also gets the operator code.
			DataRow[] cells = CellDB.DTCells.Select("lac='1A2C' and ci='1'");
			Assert.Single(cells);
			Assert.Equal("26201", cells[0]["operator"]);
			Assert.Single(CellDB.DTAreas.Select("lac='1A2C'"));
			// Two rows: the cell read at start plus the new one.
			Assert.Equal(2, CellDB.DTCells.Rows.Count);
		}

		[Fact]
		public void CellsTabSavesTheDescription()
		{
			form = Start();
			Field<TextBox>(form, "textBoxCellDescription").Text = "Home";
			// Saving from the Cells tab updates the Location box and also writes cells.xml at
			// once, without a menu save.
			Call(form, "buttonCellSave_Click");

			Assert.Equal("Home", Field<TextBox>(form, "textBoxLocation").Text);
			Assert.Contains("<description>Home</description>", cellsXml());
		}

		[Fact]
		public void AreasTabSavesTheDescription()
		{
			form = Start();
			Field<TextBox>(form, "textBoxAreaDescription").Text = "Town";
			// The Areas tab works the same way, for the area box and the areas part of cells.xml.
			Call(form, "buttonAreaSave_Click");

			Assert.Equal("Town", Field<TextBox>(form, "textBoxArea").Text);
			Assert.Contains("<description>Town</description>", cellsXml());
		}

		[Fact]
		public void LogTabListsCellChangesUntilCleared()
		{
			form = Start();
			// The target cell is named before the move, so its log entry must show that stored
			// name.
			CellDB.AddNewCell("1A2C", "1", "Office", "");
			Tower(0x1A2C, 0x1, 40);
			Call(form, "refreshCellData");

			ListBox log = Field<ListBox>(form, "listBoxLog");
			Assert.Equal(2, log.Items.Count);
			// An unnamed cell is logged as '<No name>' with LAC/CI in brackets; the start of each
			// entry is not pinned down, hence EndsWith.
			Assert.EndsWith(" <No name>(1A2B/3C4D)", (string)log.Items[0]);
			Assert.EndsWith(" Office(1A2C/1)", (string)log.Items[1]);
			Call(form, "buttonClearLog_Click");
			Assert.Empty(log.Items);
			// Clearing empties both the visible list and the gsmCellLog list behind it.
			Assert.Empty(Field<ArrayList>(form, "gsmCellLog"));
		}

		[Fact]
		public void EventsTabAddsEditsKeepsAndRemovesEvents()
		{
			form = Start();
			ListBox registered = Field<ListBox>(form, "listBoxRegisteredEvents");
			// Registered events are listed by friendly name, in this order.
			Assert.Equal(new[] { "Flash backlight", "Internet post", "Show picture", "Play sound", "Set volume" },
				registered.Items.Cast<string>());
			registered.SelectedItem = "Set volume";
			Call(form, "buttonAddEvent_Click");
			ListBox yours = Field<ListBox>(form, "listBoxYourEvents");
			yours.SelectedIndex = 0;
			// Editing opens the dialog that matches the event's type, and after OK the list shows
			// the new description instead of the friendly name.
			Modal(form, delegate { Call(form, "buttonEditEvent_Click"); }, delegate(Form dialog)
			{
				Assert.IsType<EventSetVolumeForm>(dialog);
				((IEventConfigForm)dialog).Description = "Quiet";
				Ok(dialog);
			});
			Assert.Equal(new[] { "Quiet" }, yours.Items.Cast<string>());

			// The second window must show 'Quiet' after Restart, so the edit has to have reached
			// storage.
			form.Dispose();
			Restart();
			form = Start();
			yours = Field<ListBox>(form, "listBoxYourEvents");
			Assert.Equal(new[] { "Quiet" }, yours.Items.Cast<string>());
			yours.SelectedIndex = 0;
			Call(form, "buttonRemoveEvent_Click");
			Assert.Empty(yours.Items);
			// Removing the event must also rewrite events.xml in the program folder.
			Assert.DoesNotContain("Quiet", File.ReadAllText(Path.Combine(ProgramDir, "events.xml")));
		}

		[Fact]
		public void EventDialogChoosesCellsTestsAndConfirms()
		{
			form = Start();
			// The chooser offers only named cells, so the start cell is given a name first.
			CellDB.DTCells.Rows[0]["description"] = "Home";
			string sound = Path.Combine(dbDir, "ring.wav");
			// A small file under this name is enough for the dialog and its test button.
			File.WriteAllText(sound, "RIFF");
			EventPlaySound evt = new EventPlaySound();
			EventPlaySoundForm dialog = new EventPlaySoundForm(evt);
			DialogResult result = DialogResult.None;

			// The later delegates take, in turn, the Play sound dialog, the cell chooser opened by
			// buttonCells_Click, and a Yes to the message box that follows.
			Modal(form, delegate { result = dialog.ShowDialog(); },
				delegate(Form shown)
				{
					// A new event starts at trigger index 0 and mode index 0, which map to
					// EnterCell and OneCell.
					Assert.Equal(0, dialog.Trigger);
					Assert.Equal(0, dialog.TriggerMode);
					dialog.Description = "Ring";
					// Trigger index 2 maps to CellChanged, as checked after the dialog closes.
					dialog.Trigger = 2;
					Field<TextBox>(dialog, "textBoxFilename").Text = sound;
					Call(dialog, "buttonCells_Click");
					Call(dialog, "buttonTestEvent_Click");
					Ok(dialog);
				},
				delegate(Form chooser)
				{
					ListBox cells = Field<ListBox>(chooser, "listBoxCells");
					Assert.Equal(new[] { "Home" }, cells.Items.Cast<string>());
					cells.SelectedIndex = 0;
					Call(chooser, "buttonAdd_Click");
					// Adding the same cell twice gives two entries, and removing index 1 leaves
					// the single cell the event ends up with.
					Call(chooser, "buttonAdd_Click");
					Field<ListBox>(chooser, "listBoxEventCells").SelectedIndex = 1;
					Call(chooser, "buttonRemove_Click");
					Ok(chooser);
				},
				Answer(DialogResult.Yes));

			Assert.Equal(DialogResult.OK, result);
			Assert.Equal("Ring", evt.Description);
			Assert.Equal(EventBase.TriggerType.CellChanged, evt.Trigger);
			Assert.Equal(sound, evt.Filename);
			GSMCell chosen = Assert.Single(evt.ListCells().Cast<GSMCell>());
			Assert.Equal("3C4D", chosen.CI);

			// A dialog made without an event still opens.
			foreach (Form blank in new Form[] { new EventFlashBacklightForm(), new EventInternetPostForm(), new EventPlaySoundForm(), new EventShowPictureForm() })
				using (blank)
					blank.Show();
		}

		[Fact]
		public void EnteringAnEventsCellShowsItsPicture()
		{
			string picture = Path.Combine(dbDir, "home.png");
			// An 8×8 PNG gives the picture box a real image to load.
			new Bitmap(8, 8).Save(picture, ImageFormat.Png);
			// The event is stored before the window starts, so the picture must appear only
			// because the start cell 1A2B/3C4D is in its list.
			EventShowPicture evt = new EventShowPicture(null);
			evt.Filename = picture;
			evt.AddCell(new GSMCell("", "", "1A2B", "3C4D", "26201"));
			EventDB db = new EventDB();
			db.Load();
			// Each stored event is the full type name plus its configuration string.
			db.AddNewEvent(typeof(EventShowPicture).FullName, evt.GetConfigurationString());
			db.Save();

			form = Start();
			Assert.True(form.ShowPictureControl);
			Assert.NotNull(form.PictureControl.Image);
			Assert.Equal(picture, form.PictureControlFilename);
			// Each click on the chart toggles between chart and picture, so two clicks bring the
			// picture back.
			Call(form, "signalChart_Click");
			Assert.False(form.ShowPictureControl);
			Call(form, "signalChart_Click");
			Assert.True(form.ShowPictureControl);
			// Clicking the picture opens a preview holding the same image.
			Modal(form, delegate { Call(form, "pictureBox_Click"); }, delegate(Form preview)
			{
				Assert.IsType<PicturePreviewForm>(preview);
				Assert.NotNull(Controls<PictureBox>(preview)[0].Image);
				preview.Close();
			});
		}

		[Fact]
		public void SettingsApplyAndMoveTheCellDatabase()
		{
			form = Start();
			string newDir = Path.Combine(dbDir, "moved");
			Directory.CreateDirectory(newDir);
			Modal(form, delegate { Call(form, "menuItemSettings_Click"); }, delegate(Form settings)
			{
				// A frequency of 30 seconds becomes a timer interval of 30 × 1000 = 30000 ms.
				Field<NumericUpDown>(settings, "numericUpDownTimerFrequency").Value = 30;
				Field<CheckBox>(settings, "checkBoxShowHex").Checked = false;
				Field<CheckBox>(settings, "checkBoxShowdBMChart").Checked = false;
				Field<TextBox>(settings, "textBoxCellDbPath").Text = newDir;
				// button1 applies the settings and closes the dialog.
				Field<Button>(settings, "button1").PerformClick();
			});

			// With hex turned off, LAC and CI show in decimal: 0x1A2B = 6699 and 0x3C4D = 15437;
			// the chart's place goes to the percentage label.
			Assert.Equal("6699", Field<TextBox>(form, "textBoxLAC").Text);
			Assert.Equal("15437", Field<TextBox>(form, "textBoxCI").Text);
			Assert.Equal("100%", Field<Label>(form, "label100Pc").Text);
			Assert.Equal(30000, Field<Timer>(form, "timerUpdate").Interval);
			Assert.Equal(newDir, ConfigManager.DBLocation);
			// The database is moved, not copied: the file exists in the new folder and is gone
			// from the old one.
			Assert.True(File.Exists(Path.Combine(newDir, "cells.xml")));
			Assert.False(File.Exists(Path.Combine(dbDir, "cells.xml")));
			// The frequency is also written to config.xml in the program folder.
			Assert.Contains("<value>30</value>", File.ReadAllText(Path.Combine(ProgramDir, "config.xml")));

			// A folder that holds a cells.xml keeps it and is taken; a cleared path is refused.
			string other = Path.Combine(dbDir, "other");
			Directory.CreateDirectory(other);
			// A folder that already holds a cells.xml is taken as it is, and the file in the
			// earlier folder stays where it was.
			File.WriteAllText(Path.Combine(other, "cells.xml"), "<data />");
			Modal(form, delegate { Call(form, "menuItemSettings_Click"); }, delegate(Form settings)
			{
				Field<TextBox>(settings, "textBoxCellDbPath").Text = other;
				Field<Button>(settings, "button1").PerformClick();
			});
			Assert.Equal(other, ConfigManager.DBLocation);
			Assert.True(File.Exists(Path.Combine(newDir, "cells.xml")));
			string text = null;
			Modal(form, delegate { Call(form, "menuItemSettings_Click"); }, delegate(Form settings)
			{
				// An empty path is refused with a message that names the path (blank here), and
				// the location stays unchanged.
				Field<TextBox>(settings, "textBoxCellDbPath").Text = "";
				Field<Button>(settings, "button1").PerformClick();
			}, Answer(DialogResult.OK, delegate(string t) { text = t; }));
			Assert.Equal("New folder does not exist : \n\n", text);
			Assert.Equal(other, ConfigManager.DBLocation);
		}

		[Fact]
		public void FolderBrowserReadsFoldersAsTheyAreExpanded()
		{
			string sub = Path.Combine(dbDir, "sub");
			Directory.CreateDirectory(sub);
			FolderDialog dialog = new FolderDialog();
			dialog.SelectedPath = dbDir;
			Assert.Equal(dbDir, dialog.SelectedPath);
			DialogResult result = DialogResult.None;

			// No owner window is given, so the dialog is shown on its own.
			Modal(null, delegate { result = dialog.ShowDialog(); }, delegate(Form shown)
			{
				TreeView tree = Field<TreeView>(dialog, "treeViewFolders");
				FolderTreeNode node = (FolderTreeNode)tree.Nodes[0];
				// Walks down from the first root node through dbDir's parent, dbDir and sub, and
				// each node must report Loaded after Expand.
				foreach (string path in new[] { Path.GetDirectoryName(dbDir), dbDir, sub })
				{
					node = node.Nodes.Cast<FolderTreeNode>().Single(child => child.FolderPath == path);
					node.Expand();
					Assert.True(node.Loaded);
				}
				// Selecting the deepest node and pressing OK makes SelectedPath return its folder.
				tree.SelectedNode = node;
				Ok(dialog);
			});

			Assert.Equal(DialogResult.OK, result);
			Assert.Equal(sub, dialog.SelectedPath);
		}

		[Fact]
		public void DetectFindsTheModemsPort()
		{
			// Modem(5) starts a process that answers on COM5, and the finally block stops it even
			// when an assert fails.
			Process modem = Modem(5);
			try
			{
				ConfigForm settings = new ConfigForm();
				string text = null;
				// Detect reports the port it found and selects it in the port list, whose index
				// equals the port number here.
				Modal(null, delegate { Call(settings, "buttonDetect_Click"); }, Answer(DialogResult.OK, delegate(string t) { text = t; }));
				Assert.Equal("Modem found on COM5:", text);
				Assert.Equal(5, Field<ComboBox>(settings, "comboBoxComPort").SelectedIndex);
			}
			finally
			{
				Stop(modem, 5);
			}
		}

		[Fact]
		public void MenuSavesShowsAboutAndExport()
		{
			form = Start();
			CellDB.DTCells.Rows[0]["description"] = "Home";
			// A menu save writes both the cell database and events.xml.
			Call(form, "menuItemSave_Click");
			Assert.Contains("Home", cellsXml());
			Assert.True(File.Exists(Path.Combine(ProgramDir, "events.xml")));

			Modal(form, delegate { Call(form, "menuItemAbout_Click"); }, delegate(Form about)
			{
				List<string> texts = Controls<Label>(about).Select(label => label.Text).ToList();
				Assert.Contains("NiceTrack", texts);
				// The About box shows the name and the version as separate labels.
				Assert.Contains("Version 1.0.0.0", texts);
				about.Close();
			});
			string text = null;
			Modal(form, delegate { Call(form, "menuItemExport_Click"); }, Answer(DialogResult.OK, delegate(string t) { text = t; }));
			// Export only reports that it is not implemented.
			Assert.Equal("Not yet implemented", text);
		}

		[Fact]
		public void ClfModeReadsAndWritesCellsClf()
		{
			// CLF mode is switched on before loading, so Load reads cells.clf.
			ConfigManager.UseCLFFormat = true;
			string clf = Path.Combine(dbDir, "cells.clf");
			// Fields are separated by semicolons; as the lookup below shows, the second holds the
			// CI (15437), the third the LAC (6699) and the eighth the description.
			File.WriteAllLines(clf, new[] { "// CLF 3.0", "26201;15437;6699;0;0;0;0;Station;0" });
			CellDB.Load();
			Assert.Equal("Station", CellDB.GetCellDescription("6699", "15437"));

			CellDB.AddNewCell("7000", "1", "Park", "");
			CellDB.Save();
			// Save rewrites the file without the header line, one row per cell in table order,
			// with the operator filled in and zeros in the other numeric fields.
			Assert.Equal(new[] { "26201;15437;6699;0;0;0;0;Station;0", "26201;1;7000;0;0;0;0;Park;0" }, File.ReadAllLines(clf));
			// While CLF mode is on, cells.xml gets no cell data.
			Assert.DoesNotContain("<cells>", cellsXml());
		}

		[Fact]
		public void InputPanelShowsWhileTheDescriptionHasFocus()
		{
			EventFlashBacklightForm dialog = new EventFlashBacklightForm(new EventFlashBacklight());
			try
			{
				dialog.Show();
				InputPanel panel = Field<InputPanel>(dialog, "inputPanel1");
				// DoEvents lets the focus events run before the panel state is read.
				Field<TextBox>(dialog, "textBoxDescription").Focus();
				Application.DoEvents();
				Assert.True(panel.Enabled);
				Field<ComboBox>(dialog, "comboBoxTrigger").Focus();
				Application.DoEvents();
				Assert.False(panel.Enabled);
			}
			finally
			{
				dialog.Dispose();
			}
		}

		[Fact]
		public void ImportAddsCellsAndAreasFromXml()
		{
			CellDB.Load();
			XmlDocument doc = new XmlDocument();
			// Both entries are complete, including the cell's extId, so both imports take them.
			doc.LoadXml("<data><cells><operator>26201</operator><lac>1</lac><ci>2</ci><description>A</description>" +
				"<extId>x</extId></cells><areas><operator>26201</operator><lac>1</lac><description>Town</description></areas></data>");
			CellDB.ImportCells(doc);
			CellDB.ImportAreas(doc);

			Assert.Equal("A", CellDB.GetCellDescription("1", "2"));
			Assert.Equal("x", CellDB.GetCellExtId("1", "2"));
			// The area lookup uses only the LAC, so any CI returns the area's description.
			Assert.Equal("Town", CellDB.GetAreaDescription("1", "2"));
		}

		[Fact]
		public void ModemQueriesReturnTheModemsReplies()
		{
			Process modem = Modem(6);
			try
			{
				// Each query returns the modem's raw reply with its final OK line; the CREG reply
				// also starts with an extra OK line.
				Assert.Equal("+CSQ: 15,99\r\nOK\r\n", GSMLib.PerformCSQ("COM6:"));
				Assert.Equal("OK\r\n+CREG: 2,1,\"1A2B\",\"3C4D\"\r\nOK\r\n", GSMLib.PerformCREG("COM6:"));
				Assert.Equal("+COPS: 0,2,\"26201\"\r\nOK\r\n", GSMLib.PerformCOPS("COM6:"));
				Assert.Equal("+COPN: \"26201\",\"Operator 26201\"\r\nOK\r\n", GSMLib.PerformCOPN("COM6:"));
				Assert.Equal("Modem stand-in", GSMLib.PerformManufacturerInfo("COM6:"));
			}
			finally
			{
				Stop(modem, 6);
			}
		}

		[Fact]
		public void StartWritesTheStartUpLog()
		{
			// The log is kept in the Personal folder, and counting its lines first lets the test
			// check only what this run appended.
			string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "NiceTrack.log");
			int before = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
			form = Start();
			// The modem path, which devices without the RIL take, logs each +CREG reply too.
			typeof(CellTrack).GetMethod("Log", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "2,1,1A2B,3C4D" });

			// Start appends six lines and the direct call to the private Log adds one, seven in
			// all, each made of digits, a space and the message.
			string[] lines = File.ReadAllLines(log).Skip(before).ToArray();
			Assert.Equal(7, lines.Length);
			Assert.EndsWith(" ---- rozpoczęcie", lines[0]);
			Assert.EndsWith(" emstart", lines[1]);
			Assert.EndsWith(" przed refresh cd", lines[5]);
			Assert.Matches("^[0-9]+ 2,1,1A2B,3C4D$", lines[6]);
		}

		[Fact]
		public void UpdateRaisesCellAreaAndSignalChanges()
		{
			ConfigManager.ComPort = 3;
			CellTrack track = new CellTrack();
			List<string> raised = new List<string>();
			track.CellChanged += delegate { raised.Add("cell"); };
			track.AreaChanged += delegate { raised.Add("area"); };
			track.SignalChanged += delegate { raised.Add("signal"); };

			// The first update sees a new cell, area and signal, and raises the three events in
			// that order.
			track.Update();
			Assert.Equal(new[] { "cell", "area", "signal" }, raised);
			raised.Clear();
			// An unchanged reading raises nothing.
			track.Update();
			Assert.Empty(raised);
			// Only the CI changes (0x3C4D to 0x3C4E), so the area stays and no area event is
			// raised, while LastCell keeps the previous cell.
			Tower(0x1A2B, 0x3C4E, 50);
			track.Update();
			Assert.Equal(new[] { "cell", "signal" }, raised);
			Assert.Equal("3C4D", track.LastCell.CI);
			Assert.Equal("3C4E", track.CurrentCell.CI);
			Assert.Equal(26, track.Signal);
		}
	}
}
