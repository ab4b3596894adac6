using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NiceTrack.Config;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NiceTrack.Tests
{
	/// <summary>
	/// Shared set-up: fresh program state and files, the stand-ins' tower and modem, private
	/// members, and answers to the forms that open modally.
	/// </summary>
	public static class Helpers
	{
		public static readonly string ProgramDir = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
		public static readonly string TowerFile = Path.Combine(Path.GetTempPath(), "nicetrack-tower-" + Guid.NewGuid().ToString("N"));

		static Helpers()
		{
			Environment.SetEnvironmentVariable("NICETRACK_TOWER", TowerFile);
		}

		/// <summary>
		/// Clears the program's static state and its files, puts the radio in cell 1A2B/3C4D and
		/// returns a new, empty cell database folder.
		/// </summary>
		public static string Reset()
		{
			File.Delete(Path.Combine(ProgramDir, "config.xml"));
			File.Delete(Path.Combine(ProgramDir, "events.xml"));
			Restart();
			string dir = Path.Combine(Path.GetTempPath(), "nicetrack-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			ConfigManager.DBLocation = dir;
			Tower(0x1A2B, 0x3C4D, 40);
			return dir;
		}

		/// <summary>
		/// Clears the program's static state, as a new start of the program does; files stay.
		/// </summary>
		public static void Restart()
		{
			SetStatic(typeof(ConfigManager), "configDB", null);
			SetStatic(typeof(ConfigManager), "ht", null);
			SetStatic(typeof(CellDB), "dsData", new DataSet("data"));
			SetStatic(typeof(CellDB), "dtCells", null);
			SetStatic(typeof(CellDB), "dtAreas", null);
			SetStatic(typeof(CellTrack), "Operator", "");
			ConfigManager.Get(ConfigManager.COM_PORT);
		}

		/// <summary>
		/// The radio stand-in's next answer: operator 262 01, this LAC, CI and RX level.
		/// </summary>
		public static void Tower(int lac, int ci, int rxLevel)
		{
			File.WriteAllText(TowerFile, "262 1 " + lac + " " + ci + " " + rxLevel + "\n");
		}

		/// <summary>
		/// Starts the program's main window on COM3 (the radio answers; the port only has to be
		/// set) and answers the Pocket PC notice.
		/// </summary>
		public static MainForm Start()
		{
			ConfigManager.ComPort = 3;
			ConfigManager.Save();
			MainForm form = new MainForm();
			string notice = null;
			Modal(form, delegate { form.Show(); }, Answer(DialogResult.OK, delegate(string text) { notice = text; }));
			Assert.Equal("This application is designed to run on a Pocket PC", notice);
			return form;
		}

		/// <summary>
		/// The modem stand-in on COMn in the current folder, where SerialLib's coredll opens it.
		/// </summary>
		public static Process Modem(int port)
		{
			string link = "COM" + port;
			ProcessStartInfo info = new ProcessStartInfo(Path.Combine(ProgramDir, "modem"), link + " 15 1A2B 3C4D 26201");
			info.UseShellExecute = false;
			info.WorkingDirectory = Environment.CurrentDirectory;
			Process modem = Process.Start(info);
			for (int i = 0; i < 50 && !File.Exists(link); i++)
				Thread.Sleep(100);
			return modem;
		}

		public static void Stop(Process modem, int port)
		{
			modem.Kill();
			modem.WaitForExit();
			File.Delete("COM" + port);
		}

		/// <summary>
		/// Runs body; each form that opens meanwhile (besides owner) goes in turn to the next
		/// handler, which must close it. Every handler must be used; a form that no handler
		/// closes within five seconds, or that none is left for, is closed and fails the test.
		/// </summary>
		public static void Modal(Form owner, Action body, params Action<Form>[] handlers)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(handlers);
			ArrayList seen = new ArrayList(Application.OpenForms);
			List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();
			List<string> unclosed = new List<string>();
			if (owner != null)
				seen.Add(owner);
			watch(queue, seen, timers, unclosed);
			try
			{
				body();
			}
			finally
			{
				foreach (System.Windows.Forms.Timer timer in timers)
					timer.Dispose();
			}
			Assert.Empty(unclosed);
			Assert.Empty(queue);
		}

		// A new timer for each form, since a timer does not tick again while its handler runs.
		private static void watch(Queue<Action<Form>> queue, ArrayList seen, List<System.Windows.Forms.Timer> timers, List<string> unclosed)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timers.Add(timer);
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form form = null;
				foreach (Form open in Application.OpenForms)
					if (!seen.Contains(open) && open.Visible)
						form = open;
				if (form == null)
					return;
				timer.Stop();
				seen.Add(form);
				watch(queue, seen, timers, unclosed);
				if (queue.Count == 0)
				{
					close(form, unclosed);
					return;
				}
				queue.Dequeue()(form);
				System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer();
				timers.Add(watchdog);
				watchdog.Interval = 5000;
				watchdog.Tick += delegate
				{
					watchdog.Stop();
					if (form.Visible)
						close(form, unclosed);
				};
				watchdog.Start();
			};
			timer.Start();
		}

		private static void close(Form form, List<string> unclosed)
		{
			string text = form.GetType().Name + " " + (form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic) != null ? Field(form, "msgbox_text") : form.Text);
			unclosed.Add(text);
			form.Close();
		}

		/// <summary>
		/// Answers a message box with the button of that result, handing its text on first.
		/// </summary>
		public static Action<Form> Answer(DialogResult result, Action<string> text = null)
		{
			return delegate(Form box)
			{
				if (text != null)
					text((string)Field(box, "msgbox_text"));
				foreach (Button button in Controls<Button>(box))
					if (button.DialogResult == result)
					{
						button.PerformClick();
						return;
					}
				box.DialogResult = result;
			};
		}

		/// <summary>
		/// Confirms a dialog with the "OK" item of its menu.
		/// </summary>
		public static void Ok(Form dialog)
		{
			foreach (MenuItem item in dialog.Menu.MenuItems)
				if (item.Text == "OK")
					item.PerformClick();
		}

		public static List<T> Controls<T>(Control parent) where T : Control
		{
			List<T> found = new List<T>();
			foreach (Control child in parent.Controls)
			{
				if (child is T)
					found.Add((T)child);
				found.AddRange(Controls<T>(child));
			}
			return found;
		}

		public static object Field(object target, string name)
		{
			return field(target.GetType(), name).GetValue(target);
		}

		public static T Field<T>(object target, string name)
		{
			return (T)Field(target, name);
		}

		public static void SetStatic(Type type, string name, object value)
		{
			field(type, name).SetValue(null, value);
		}

		private static FieldInfo field(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				FieldInfo info = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				if (info != null)
					return info;
			}
			throw new MissingFieldException(name);
		}

		/// <summary>
		/// Calls a private method, such as a form's click handler, with empty event arguments.
		/// </summary>
		public static object Call(object target, string name, params object[] args)
		{
			MethodInfo method = null;
			foreach (MethodInfo candidate in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (candidate.Name == name && (method == null || candidate.GetParameters().Length == args.Length))
					method = candidate;
			if (method == null)
				throw new MissingMethodException(name);
			if (method.GetParameters().Length == 2 && args.Length == 0)
				args = new object[] { target, EventArgs.Empty };
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}
	}
}
