/*
 * Pins down the rules the jobs rest on: how radio readings become cells, how GSMCell and
 * EventParameters text is parsed, when events fire, and how the settings, cell and event stores
 * load and save. It also covers how the modem, network and registry paths behave on success and on
 * failure. CountingEvent is a minimal EventBase that counts Action calls and carries one extra
 * parameter, so trigger rules and configuration strings can be checked without real side effects.
 * Each test starts from a data folder reset by the field initializer, and the shared helpers drive
 * the radio, dialogs and processes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using NiceTrack.Config;
using NiceTrack.Events;
using NiceTrack.Libraries;
using Xunit;
using static NiceTrack.Tests.Helpers;

namespace NiceTrack.Tests
{
	/// <summary>
	/// An event that counts its actions.
	/// </summary>
	public class CountingEvent : EventBase
	{
		/// <summary>
		/// Counts how often the event fired; the trigger tests compare this with expected totals.
		/// </summary>
		public int Actions = 0;
		public string Extra = "";

		public override void Action()
		{
			Actions++;
		}

		/// <summary>
		/// Reads back the value SaveParameters wrote under the same key, so a configuration string
		/// round trip keeps Extra.
		/// </summary>
		public override void LoadParameters(EventParameters eventParameters)
		{
			Extra = eventParameters.Get("Extra");
		}

		public override void SaveParameters(EventParameters eventParameters)
		{
			eventParameters.Set("Extra", Extra);
		}
	}

	/// <summary>
	/// The rules, branches and error paths that the jobs rest on.
	/// </summary>
	public class RuleTests
	{
		/// <summary>
		/// Runs before every test, since xUnit makes a new instance each time.
		/// </summary>
		private string dbDir = Reset();

		/// <summary>
		/// Builds a cell with blank name fields and operator 26201; an empty CI stands for a whole
		/// area in the area lists.
		/// </summary>
		private static GSMCell cell(string lac, string ci)
		{
			return new GSMCell("", "", lac, ci, "26201");
		}

		// ---- radio and CellTrack ----

		[Fact]
		public void RilGivesHexCellCsqSignalAndOperator()
		{
			// 6699 and 255 are 0x1A2B and 0xFF, so the info string shows LAC and CI in hex; the
			// fifth field gives 31 for signal input 63 and 1 for input 0.
			Tower(6699, 255, 63);
			Assert.Equal("262-1-1A2B-FF-31-26201", RIL.GetCellTowerInfo());
			Tower(6699, 255, 0);
			Assert.Equal("262-1-1A2B-FF-1-26201", RIL.GetCellTowerInfo());
			// The operator code read from the radio is the same 26201.
			Assert.Equal("26201", CellTrack.OperatorCode);
		}

		[Fact]
		public void NoRadioAnswerOrNoPortReadsNothing()
		{
			// With the port left at its default of -1, Update reads no cell and LAC stays empty.
			CellTrack track = new CellTrack();
			bool changed = false;
			track.CellChanged += delegate { changed = true; };
			track.Update();
			Assert.Equal("", track.CurrentCell.LAC);

			ConfigManager.ComPort = 3;
			// With the tower file deleted, the radio gives an empty info string, and Update keeps
			// the empty cell and a zero signal and raises no change.
			File.Delete(TowerFile);
			Assert.Equal("", RIL.GetCellTowerInfo());
			track.Update();
			Assert.False(changed);
			Assert.Equal("", track.CurrentCell.LAC);
			Assert.Equal(0, track.Signal);
		}

		// ---- GSMCell and EventParameters ----

		[Fact]
		public void GsmCellStringsRoundTripAndSort()
		{
			GSMCell original = new GSMCell("9", "1", "51041", "135", "724");
			// ToString prints the constructor arguments in order, joined by dashes inside braces.
			Assert.Equal("{9-1-51041-135-724}", original.ToString());
			GSMCell copy = new GSMCell();
			copy.ConfigureByString(original.ToString().Trim('{', '}'));
			Assert.Equal(original.ToString(), copy.ToString());

			// Spaces around the dashes are trimmed, and a string with four parts takes the default
			// operator 26201.
			copy.ConfigureByString("9 - 1 - 51042 - 136");
			Assert.Equal("{9-1-51042-136-26201}", copy.ToString());
			// A string with only three parts is ignored, so LAC keeps 51042.
			copy.ConfigureByString("1-2-3");
			Assert.Equal("51042", copy.LAC);

			GSMCell b = new GSMCell();
			b.Description = "b";
			GSMCell a = new GSMCell();
			a.Description = "a";
			ArrayList cells = new ArrayList(new[] { b, a });
			// GSMCellComparer orders by description, so 'a' comes before 'b'.
			cells.Sort(new GSMCellComparer());
			Assert.Same(a, cells[0]);
		}

		[Fact]
		public void EventParametersParseAndPrint()
		{
			// Pairs are split on ';' and then on the first '=' only: A gets '1=2', a key without
			// '=' maps to itself, a repeated key keeps its last value and a missing key gives ''.
			EventParameters param = new EventParameters("A=1=2;B;C=3;C=4");
			Assert.Equal("1=2", param.Get("A"));
			Assert.Equal("B", param.Get("B"));
			Assert.Equal("4", param.Get("C"));
			Assert.Equal("", param.Get("D"));
			// ToString prints text that the constructor reads back to the same values.
			EventParameters again = new EventParameters(param.ToString());
			Assert.Equal("1=2", again.Get("A"));
			Assert.Equal("4", again.Get("C"));
		}

		// ---- EventBase ----

		[Fact]
		public void PerformFiresOnceOnEntryAreasFirst()
		{
			// Both events cover area LAC 1 and cell 1/2, so any cell with LAC 1 counts as inside,
			// even the unlisted 1/9.
			CountingEvent one = new CountingEvent();
			one.AddArea(cell("1", ""));
			one.AddCell(cell("1", "2"));
			CountingEvent each = new CountingEvent();
			each.TriggerMode = EventBase.TriggerModeType.EachCell;
			each.AddArea(cell("1", ""));
			each.AddCell(cell("1", "2"));

			foreach (CountingEvent evt in new[] { one, each })
			{
				Assert.True(evt.CheckEventCatchment(cell("1", "9")));
				Assert.False(evt.CheckEventCatchment(cell("2", "2")));
				// Trace: OneCell fires on entering at 1/2, stays quiet at 1/3, leaves at 2/2 and
				// fires again on re-entry, 2 in all; EachCell also fires on the move to 1/3, 3 in
				// all.
				evt.Perform(cell("1", "2"));
				evt.Perform(cell("1", "3"));
				evt.Perform(cell("2", "2"));
				Assert.False(evt.InEventCatchment);
				evt.Perform(cell("1", "3"));
			}
			Assert.Equal(2, one.Actions);
			Assert.Equal(3, each.Actions);
		}

		[Fact]
		public void ConfigurationStringKeepsEverySetting()
		{
			// Both trigger values are checked, so the trigger is shown to be written and not just
			// left at its default.
			foreach (EventBase.TriggerType trigger in new[] { EventBase.TriggerType.ExitCell, EventBase.TriggerType.CellChanged })
			{
				CountingEvent evt = new CountingEvent();
				evt.FriendlyName = "Counting";
				evt.Description = "Home";
				evt.Trigger = trigger;
				evt.TriggerMode = EventBase.TriggerModeType.EachCell;
				evt.AddCell(new GSMCell("9", "1", "1A2B", "3C4D", "26201"));
				evt.AddArea(cell("1A2C", ""));
				evt.Extra = "x";

				CountingEvent copy = new CountingEvent();
				// Every setting, both lists and the subclass's own parameter must survive one
				// GetConfigurationString to SetConfigurationByString round trip.
				copy.SetConfigurationByString(evt.GetConfigurationString());
				Assert.Equal("Counting", copy.FriendlyName);
				Assert.Equal("Home", copy.Description);
				Assert.Equal(trigger, copy.Trigger);
				Assert.Equal(EventBase.TriggerModeType.EachCell, copy.TriggerMode);
				// The stored cell keeps all five fields, name parts included.
				Assert.Equal("{9-1-1A2B-3C4D-26201}", Assert.Single(copy.ListCells().Cast<GSMCell>()).ToString());
				Assert.Equal("1A2C", Assert.Single(copy.ListAreas().Cast<GSMCell>()).LAC);
				Assert.Equal("x", copy.Extra);
			}
		}

		// ---- EventManager ----

		[Fact]
		public void TriggersFireOverASequenceOfCells()
		{
			EventManager manager = new EventManager(null);
			CountingEvent enter = new CountingEvent();
			CountingEvent exit = new CountingEvent();
			exit.Trigger = EventBase.TriggerType.ExitCell;
			CountingEvent changed = new CountingEvent();
			changed.Trigger = EventBase.TriggerType.CellChanged;
			// All three events watch cells 1/1 and 1/2 and differ only in trigger.
			foreach (CountingEvent evt in new[] { enter, exit, changed })
			{
				evt.AddCell(cell("1", "1"));
				evt.AddCell(cell("1", "2"));
				manager.AddEvent(evt);
			}

			GSMCell outside = cell("2", "1");
			// Counts for enter, exit and changed after each step: entering 1/1 from outside fires
			// enter and changed, 1/2 fires only changed, leaving to 2/1 fires exit, 2/2 fires
			// nothing and returning to 1/1 fires enter and changed.
			int[][] expected = { new[] { 1, 0, 1 }, new[] { 1, 0, 2 }, new[] { 1, 1, 2 }, new[] { 1, 1, 2 }, new[] { 2, 1, 3 } };
			GSMCell[] path = { cell("1", "1"), cell("1", "2"), outside, cell("2", "2"), cell("1", "1") };
			GSMCell last = outside;
			for (int i = 0; i < path.Length; i++)
			{
				// ProcessEvents takes the new cell and the previous one, so last is moved on after
				// each call.
				manager.ProcessEvents(path[i], last);
				last = path[i];
				Assert.Equal(expected[i], new[] { enter.Actions, exit.Actions, changed.Actions });
			}
		}

		[Fact]
		public void EventsOfEveryTypeAreSavedAndLoaded()
		{
			EventManager manager = new EventManager(null);
			// An unknown type name gives null instead of an event.
			Assert.Null(manager.CreateEvent("NiceTrack.Events.EventUnknown"));
			foreach (string name in manager.RegisteredEvents)
			{
				// Each registered friendly name maps back to a type whose event carries that same
				// friendly name.
				EventBase evt = manager.CreateEvent(manager.GetTypeFromFriendly(name));
				Assert.Equal(name, evt.FriendlyName);
				// The description is set to the friendly name, the same text given to GetEvent
				// below.
				evt.Description = name;
				evt.AddCell(cell("1A2B", "3C4D"));
				manager.AddEvent(evt);
			}
			((EventSetVolume)manager.GetEvent("Set volume")).Volume = -1;
			((EventInternetPost)manager.GetEvent("Internet post")).URL = "http://127.0.0.1/";
			((EventFlashBacklight)manager.GetEvent("Flash backlight")).Duration = 7;
			EventShowPicture picture = (EventShowPicture)manager.GetEvent("Show picture");
			picture.PictureMode = PictureBoxSizeMode.StretchImage;
			picture.Filename = "a.png";
			((EventPlaySound)manager.GetEvent("Play sound")).Filename = "a.wav";
			manager.Save();

			// A second manager reads what Save wrote, and every configuration string must match,
			// so each event type keeps its own parameters.
			EventManager loaded = new EventManager(null);
			Assert.Equal(manager.UserEvents.Cast<EventBase>().Select(evt => evt.GetConfigurationString()),
				loaded.UserEvents.Cast<EventBase>().Select(evt => evt.GetConfigurationString()));
			Assert.Equal(-1, ((EventSetVolume)loaded.GetEvent("Set volume")).Volume);
			Assert.Equal(7, ((EventFlashBacklight)loaded.GetEvent("Flash backlight")).Duration);
			// Removing by that text leaves four of the five events.
			loaded.RemoveEvent("Play sound");
			Assert.Null(loaded.GetEvent("Play sound"));
			Assert.Equal(4, loaded.UserEvents.Count);
		}

		// ---- ConfigManager ----

		[Fact]
		public void SettingsDefaultAndReloadAfterSave()
		{
			// These are the defaults of a fresh store.
			Assert.Equal(20, ConfigManager.UpdateFrequency);
			Assert.Equal(40, ConfigManager.ChartWrapLimit);
			Assert.True(ConfigManager.CollectCells && ConfigManager.ProcessEvents && ConfigManager.ExpandSip);
			Assert.True(ConfigManager.ShowDBMChart && ConfigManager.ShowDBMValue && ConfigManager.ShowLacCiInHex);
			Assert.False(ConfigManager.UseCLFFormat);
			Assert.Equal(-1, ConfigManager.ComPort);
			Assert.Equal("", ConfigManager.ComPortString);
			// Port 0 gives an empty port string just like -1, while 4 below gives 'COM4:'.
			ConfigManager.ComPort = 0;
			Assert.Equal("", ConfigManager.ComPortString);

			ConfigManager.ComPort = 4;
			ConfigManager.ProcessEvents = false;
			// A value of '2' written through Set reads back as false after the restart.
			ConfigManager.Set(ConfigManager.COLLECT_CELLS, "2");
			ConfigManager.Save();
			ConfigManager.UpdateFrequency = 99;
			// Refresh rereads the saved values, so the unsaved 99 gives way to the saved 20.
			ConfigManager.Refresh();
			Assert.Equal(20, ConfigManager.UpdateFrequency);

			// After Restart the saved port, flags and database folder come back.
			Restart();
			Assert.Equal("COM4:", ConfigManager.ComPortString);
			Assert.False(ConfigManager.ProcessEvents);
			Assert.False(ConfigManager.CollectCells);
			Assert.Equal(dbDir, ConfigManager.DBLocation);

			// A setting written and saved before any is read loads the store first.
			SetStatic(typeof(ConfigManager), "configDB", null);
			SetStatic(typeof(ConfigManager), "ht", null);
			ConfigManager.ComPort = 5;
			ConfigManager.Save();
			Restart();
			Assert.Equal("COM5:", ConfigManager.ComPortString);
			Assert.False(ConfigManager.ProcessEvents);
		}

		// ---- CellDB ----

		[Fact]
		public void FirstLoadWritesAnEmptyDatabase()
		{
			// Loading without a cells.xml creates the file and starts with empty tables.
			CellDB.Load();
			Assert.True(File.Exists(Path.Combine(dbDir, "cells.xml")));
			Assert.Empty(CellDB.DTCells.Rows);
			Assert.Equal(new[] { "description", "lac", "ci", "operator", "extId" },
				CellDB.DTCells.Columns.Cast<DataColumn>().Select(column => column.ColumnName));
			// Lookups in an empty database answer 'Unknown'.
			Assert.Equal("Unknown", CellDB.GetCellDescription("1", "2"));
			Assert.Equal("Unknown", CellDB.GetCellExtId("1", "2"));
			Assert.Equal("Unknown", CellDB.GetAreaDescription("1", "2"));
			// A quote inside the LAC still gives true from IsNewCell and does not break the
			// lookup.
			Assert.True(CellDB.IsNewCell("1'", "2"));
		}

		[Fact]
		public void LoadMergesAreasFromCellsAndFillsDefaults()
		{
			File.WriteAllText(Path.Combine(dbDir, "cells.xml"), "<data>" +
				"<cells><description>Station</description><lac>1 2</lac><ci>3 4</ci></cells>" +
				"<cells><description>Park</description><lac>13</lac><ci>35</ci><operator>26202</operator></cells>" +
				"<areas><description>Old town</description><lac>77</lac></areas></data>");
			// Loading drops spaces ('1 2' becomes '12') and fills a missing operator with 26201;
			// LACs 12 and 13 add areas named after their cells, and with 77 from the file that
			// makes three.
			CellDB.Load();

			Assert.Equal("Station", CellDB.GetCellDescription("12", "34"));
			Assert.Equal("26201", CellDB.DTCells.Select("ci='34'")[0]["operator"]);
			Assert.Equal("26202", CellDB.DTCells.Select("ci='35'")[0]["operator"]);
			Assert.Equal(3, CellDB.DTAreas.Rows.Count);
			Assert.Equal("Station", CellDB.GetAreaDescription("12", ""));
			Assert.Equal("Park", CellDB.GetAreaDescription("13", ""));
			Assert.Equal("Old town", CellDB.GetAreaDescription("77", ""));
			Assert.Equal("26201", CellDB.DTAreas.Select("lac='77'")[0]["operator"]);
		}

		[Fact]
		public void ImportSkipsIncompleteAndKnownEntries()
		{
			CellDB.Load();
			CellDB.AddNewCell("1", "2", "Mine", "m");
			CellDB.AddNewArea("1", "My town");
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<data>" +
				"<cells><operator>26201</operator><lac>1</lac><ci>2</ci><description>Theirs</description></cells>" +
				"<cells><lac>1</lac><ci>3</ci><description>No operator</description></cells>" +
				"<cells><operator>26201</operator><lac>1</lac><ci>4</ci><description></description></cells>" +
				"<cells><operator>26201</operator><lac>1</lac><ci>5</ci><description>No extId</description></cells>" +
				"<areas><operator>26201</operator><lac>1</lac><description>Their town</description></areas>" +
				"<areas><operator>26201</operator><lac>2</lac></areas></data>");
			// Import keeps entries already stored and leaves out cells with no operator or an
			// empty description and areas without a description; a missing extId becomes ''.
			CellDB.ImportCells(doc);
			CellDB.ImportAreas(doc);

			Assert.Equal("Mine", CellDB.GetCellDescription("1", "2"));
			Assert.True(CellDB.IsNewCell("1", "3"));
			Assert.True(CellDB.IsNewCell("1", "4"));
			Assert.Equal("", CellDB.GetCellExtId("1", "5"));
			Assert.Equal("My town", CellDB.GetAreaDescription("1", ""));
			Assert.True(CellDB.IsNewArea("2"));
		}

		[Fact]
		public void ClfWithoutAFileGivesAnEmptyTable()
		{
			// A missing CLF file gives an empty table named cells with its five columns instead of
			// an error.
			DataTable table = new CLF().readCLF(Path.Combine(dbDir, "cells.clf"));
			Assert.Equal("cells", table.TableName);
			Assert.Empty(table.Rows);
			Assert.Equal(5, table.Columns.Count);
		}

		// ---- serial port and modem ----

		[Fact]
		public void PortsThatDoNotOpenGiveNothing()
		{
			// A port that does not open gives an empty reply and detection returns -1, and the
			// settings dialog then asks the user to restart.
			Assert.Equal("", SerialLib.SendModemCommand("COM8:", "AT+CSQ\r"));
			Assert.Equal(-1, GSMLib.DetectModem());
			ConfigForm settings = new ConfigForm();
			string text = null;
			Modal(null, delegate { Call(settings, "buttonDetect_Click"); }, Answer(DialogResult.OK, delegate(string t) { text = t; }));
			Assert.Equal("Modem not found, please restart the application and try again.", text);
		}

		[Fact]
		public void ModemErrorEndsTheReply()
		{
			System.Diagnostics.Process modem = Modem(7);
			try
			{
				// The reply ends at the ERROR line, and the next command on the same port still
				// gets its full answer.
				Assert.Equal("ERROR\r\n", SerialLib.SendModemCommand("COM7:", "AT+XYZ\r"));
				Assert.Equal("+CSQ: 15,99", GSMLib.PerformCSQ("COM7:").Split('\r')[0]);
			}
			finally
			{
				Stop(modem, 7);
			}
		}

		// ---- event actions ----

		[Fact]
		public void InternetPostSendsTheCellOrReportsFailure()
		{
			CellDB.Load();
			CellDB.AddNewCell("1A2B", "3C4D", "Home", "h1");
			// Binding to port 0 and stopping again yields a free port number for the HttpListener.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			List<string> bodies = new List<string>();
			// The server thread takes exactly two requests, one for each post below, and records
			// each method and body.
			Thread server = new Thread(delegate()
			{
				for (int i = 0; i < 2; i++)
				{
					HttpListenerContext context = listener.GetContext();
					bodies.Add(context.Request.HttpMethod + " " + new StreamReader(context.Request.InputStream).ReadToEnd());
					context.Response.Close();
				}
			});
			server.Start();
			try
			{
				EventInternetPost evt = new EventInternetPost();
				evt.URL = "http://127.0.0.1:" + port + "/cell";
				// Action without a cell posts every field empty.
				evt.Action();
				evt.AddCell(cell("1A2B", "3C4D"));
				// Perform on a listed cell posts the cell's LAC, CI and operator along with its
				// stored description and extId, form encoded.
				evt.Perform(cell("1A2B", "3C4D"));
				// Join waits up to 5 seconds for both posts.
				Assert.True(server.Join(5000));
				Assert.Equal("POST lac=&ci=&operator=&description=&extId=", bodies[0]);
				Assert.Equal("POST lac=1A2B&ci=3C4D&operator=26201&description=Home&extId=h1", bodies[1]);
			}
			finally
			{
				listener.Close();
			}

			// Once the listener is closed the same URL fails, and the failure is shown in a
			// message box.
			EventInternetPost failing = new EventInternetPost();
			failing.URL = "http://127.0.0.1:" + port + "/cell";
			string text = null;
			Modal(null, failing.Action, Answer(DialogResult.OK, delegate(string t) { text = t; }));
			Assert.Equal("Unable to post to URL", text);
		}

		[Fact]
		public void SetVolumeWritesProfileAndRingVolume()
		{
			EventSetVolume evt = new EventSetVolume();
			// Volume -1 writes profile Mode 1 and ring volume 0, while volume 3 with ring 4 writes
			// Mode 0 and ring 4.
			evt.Volume = -1;
			evt.Action();
			Assert.Equal(new[] { 1, 0 }, readProfileAndRing());
			evt.Volume = 3;
			evt.RingVolume = 4;
			evt.Action();
			Assert.Equal(new[] { 0, 4 }, readProfileAndRing());

			// Strings keep every character and their end.
			int key = Registry.OpenKey(Registry.RootNameToValue("HKEY_CURRENT_USER"), "\\ControlPanel\\Sounds");
			Registry.SetValue(key, "Empty", "");
			Registry.SetValue(key, "Town", "Łódź");
			// String values read back with a trailing NUL, so an empty string is a lone NUL, and
			// non-ASCII characters stay intact.
			Assert.Equal("\0", Registry.QueryValueString(key, "Empty"));
			Assert.Equal("Łódź\0", Registry.QueryValueString(key, "Town"));
			Registry.CloseKey(ref key);
		}

		/// <summary>
		/// Reads the profile Mode and the ring InitVol values and closes both keys before
		/// returning.
		/// </summary>
		private static int[] readProfileAndRing()
		{
			Registry.RootKey user = Registry.RootNameToValue("HKEY_CURRENT_USER");
			int profile = Registry.OpenKey(user, "\\ControlPanel\\Notifications\\ShellOverrides");
			int ring = Registry.OpenKey(user, "\\ControlPanel\\SoundCategories\\Ring");
			int[] values = { Registry.QueryValueInteger(profile, "Mode"), Registry.QueryValueInteger(ring, "InitVol") };
			Registry.CloseKey(ref profile);
			Registry.CloseKey(ref ring);
			return values;
		}

		[Fact]
		public void PlaySoundReportsAMissingFile()
		{
			EventPlaySound evt = new EventPlaySound();
			evt.Filename = Path.Combine(dbDir, "missing.wav");
			string text = null;
			// A missing sound file is reported in a message box instead of being played.
			Modal(null, evt.Action, Answer(DialogResult.OK, delegate(string t) { text = t; }));
			Assert.Equal("Unable to play sound file", text);
		}

		// ---- main window ----

		[Fact]
		public void WithoutCollectingOrEventsCellsAreOnlyLogged()
		{
			// With collecting, events and the dBm value turned off, the start cell is only logged
			// by its raw LAC/CI, the database stays empty, no name is known, the signal bar is 160
			// wide and the dBm label is hidden.
			ConfigManager.CollectCells = false;
			ConfigManager.ProcessEvents = false;
			ConfigManager.ShowDBMValue = false;
			EventDB db = new EventDB();
			db.Load();
			EventPlaySound evt = new EventPlaySound();
			evt.AddCell(cell("1A2B", "3C4D"));
			// The stored Play sound event lists the start cell, so that cell falls inside an event
			// while event processing is off.
			db.AddNewEvent(typeof(EventPlaySound).FullName, evt.GetConfigurationString());
			db.Save();

			using (MainForm form = Start())
			{
				Assert.Empty(CellDB.DTCells.Rows);
				Assert.EndsWith(" 1A2B/3C4D", (string)Field<ListBox>(form, "listBoxLog").Items[0]);
				Assert.Equal("Unknown", Field<TextBox>(form, "textBoxLocation").Text);
				Assert.Equal(160, Field<ProgressBar>(form, "progressBarSignal").Width);
				Assert.False(Field<Label>(form, "labeldBM").Visible);
			}
		}

		// ---- dialogs ----

		[Fact]
		public void EachDialogShowsAndKeepsItsEvent()
		{
			string picture = Path.Combine(dbDir, "a.png");
			new Bitmap(4, 4).Save(picture, ImageFormat.Png);
			EventFlashBacklight flash = new EventFlashBacklight();
			EventInternetPost post = new EventInternetPost();
			post.URL = "http://127.0.0.1/a";
			EventPlaySound sound = new EventPlaySound();
			sound.Filename = "a.wav";
			EventShowPicture show = new EventShowPicture(null);
			show.Filename = picture;
			show.PictureMode = PictureBoxSizeMode.CenterImage;
			EventSetVolume volume = new EventSetVolume();
			volume.Volume = -1;
			Form[] dialogs = { new EventFlashBacklightForm(flash), new EventInternetPostForm(post), new EventPlaySoundForm(sound),
				new EventShowPictureForm(show), new EventSetVolumeForm(volume) };
			// Each dialog is paired with the event at the same index.
			EventBase[] events = { flash, post, sound, show, volume };

			for (int i = 0; i < dialogs.Length; i++)
			{
				events[i].Description = "Before";
				// ExitCell and EachCell show in the dialog as index 1 and 1, and writing 0 and 0
				// maps back to EnterCell and OneCell.
				events[i].Trigger = EventBase.TriggerType.ExitCell;
				events[i].TriggerMode = EventBase.TriggerModeType.EachCell;
				Form dialog = dialogs[i];
				IEventConfigForm fields = (IEventConfigForm)dialog;
				DialogResult result = DialogResult.None;
				Modal(null, delegate { result = dialog.ShowDialog(); }, delegate(Form shown)
				{
					Assert.Equal("Before", fields.Description);
					Assert.Equal(1, fields.Trigger);
					Assert.Equal(1, fields.TriggerMode);
					fields.Description = "After";
					fields.Trigger = 0;
					fields.TriggerMode = 0;
					Ok(dialog);
				});
				Assert.Equal(DialogResult.OK, result);
				// After OK, MakeChanges is called here to copy the dialog fields into the event.
				Call(dialog, "MakeChanges");
				Assert.Equal("After", events[i].Description);
				Assert.Equal(EventBase.TriggerType.EnterCell, events[i].Trigger);
				Assert.Equal(EventBase.TriggerModeType.OneCell, events[i].TriggerMode);
			}

			// Fields the test never set keep their values, and both Duration and RingVolume read
			// 5.
			Assert.Equal(5, flash.Duration);
			Assert.Equal("http://127.0.0.1/a", post.URL);
			Assert.Equal("a.wav", sound.Filename);
			Assert.Equal(PictureBoxSizeMode.CenterImage, show.PictureMode);
			Assert.Equal(picture, show.Filename);
			Assert.Equal(-1, volume.Volume);
			Assert.Equal(5, volume.RingVolume);
		}

		[Fact]
		public void ChoosersLeaveOutUnnamedCellsAndKeepOnNo()
		{
			CellDB.Load();
			// Cell 1/1 and area 2 have no name, so the choosers leave them out and show a warning
			// first.
			CellDB.AddNewCell("1", "1", "", "");
			CellDB.AddNewCell("1", "2", "Zoo", "");
			CellDB.AddNewCell("1", "3", "Airport", "");
			CellDB.AddNewArea("1", "Town");
			CellDB.AddNewArea("2", "");
			CountingEvent evt = new CountingEvent();
			evt.AddCell(cell("1", "2"));
			evt.AddArea(cell("1", ""));

			string warning = null;
			CellChooserForm cells = new CellChooserForm(evt);
			Modal(null, delegate { cells.ShowDialog(); },
				Answer(DialogResult.OK, delegate(string t) { warning = t; }),
				delegate(Form chooser)
				{
					// Named cells are listed alphabetically, and the event's own list shows the
					// cell it already holds.
					Assert.Equal(new[] { "Airport", "Zoo" }, Field<ListBox>(chooser, "listBoxCells").Items.Cast<string>());
					Assert.Equal(new[] { "Zoo" }, Field<ListBox>(chooser, "listBoxEventCells").Items.Cast<string>());
					Field<ListBox>(chooser, "listBoxEventCells").SelectedIndex = 0;
					// Zoo is removed, but answering No to the question that follows keeps the
					// event's original selection.
					Call(chooser, "buttonRemove_Click");
					Ok(chooser);
				},
				Answer(DialogResult.No));
			Assert.Equal("Some cells have no names and will be omitted from this list.", warning);
			Assert.Single(cells.SelectedCells);

			AreaChooserForm areas = new AreaChooserForm(evt);
			Modal(null, delegate { areas.ShowDialog(); },
				Answer(DialogResult.OK, delegate(string t) { warning = t; }),
				delegate(Form chooser)
				{
					// Area 2 has no name and is left out, so only Town is offered and already
					// chosen.
					Assert.Equal(new[] { "Town" }, Field<ListBox>(chooser, "listBoxAreas").Items.Cast<string>());
					Assert.Equal(new[] { "Town" }, Field<ListBox>(chooser, "listBoxEventAreas").Items.Cast<string>());
					Ok(chooser);
				});
			Assert.Equal("Some Areas have no names and will be omitted from this list.", warning);
			Assert.Single(areas.SelectedAreas);
		}
	}
}
