using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GARRETRA.EG.SEGuide.Tests
{
	// Runs test code on one STA thread with a message loop, as the program's own UI thread would.
	internal static class Ui
	{
		static Thread thread;
		// The first exception a window's message raised during the test.
		static Exception windowError;
		static Control marshal;
		static System.Collections.Generic.List<System.Windows.Forms.Timer> armed = new System.Collections.Generic.List<System.Windows.Forms.Timer>();

		public static void Run(Action action)
		{
			Start();
			Exception error = null;
			marshal.Invoke(new MethodInvoker(delegate
			{
				windowError = null;
				try { action(); }
				catch (Exception ex) { error = ex; }
				if (error == null)
					error = windowError;
				// Mono's drawing library can free memory twice when the finalizer thread deletes fonts
				// while this thread draws: the run's garbage is finalized here, with this thread waiting.
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}));
			if (error != null)
				throw new Exception("on the UI thread: " + error.Message, error);
		}

		// Pumps messages until the condition holds or the time runs out.
		public static bool WaitFor(Func<bool> condition, int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!condition())
			{
				if (DateTime.Now > end)
					return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		// Presses the keys (xdotool's names) as the user does, with the input focus on this window,
		// and lets the message loop take them as the program's own loop does (message filters, then
		// the command keys), until the condition holds; a message that threw fails the test.
		public static bool Press(Control window, string keys, Func<bool> condition)
		{
			IntPtr handle = (IntPtr)marshal.Invoke(new Func<IntPtr>(delegate
			{
				// A menu that the steps opened and hid (ShowDropDown, HideDropDown) keeps the keyboard on
				// Mono, which a user's closing of the menu gives back.
				ToolStrip menu = (ToolStrip)typeof(Application).GetProperty("KeyboardCapture", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
				if (menu != null && !menu.Visible)
					typeof(ToolStrip).GetProperty("KeyboardActive", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, false);
				return window.Handle;
			}));
			AppStartTests.Xdotool("windowfocus " + handle + " key " + keys);
			DateTime end = DateTime.Now.AddSeconds(20);
			bool held;
			while (!(held = (bool)marshal.Invoke(condition)) && windowError == null && DateTime.Now < end)
				Thread.Sleep(50);
			if (windowError != null)
				throw new Exception("in the message loop: " + windowError.Message, windowError);
			return held;
		}

		// Acts on the next window that opens and matches (a modal dialog or message box): the timer
		// ticks on the UI thread inside the dialog's own message loop, as a user's answer would.
		public static void OnNextDialog(Predicate<Form> match, Action<Form> answer)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.Visible && match(f))
					{
						timer.Stop();
						timer.Dispose();
						answer(f);
						return;
					}
				}
			};
			timer.Start();
			armed.Add(timer);
		}

		// Ends the answers armed and left unused.
		public static void Disarm()
		{
			foreach (System.Windows.Forms.Timer timer in armed)
				timer.Dispose();
			armed.Clear();
		}

		// Ends the answers an earlier test armed and left unused, and closes the windows it left open.
		public static void Reset()
		{
			Disarm();
			foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
				f.Dispose();
		}

		// Answers the next message box with this caption.
		public static void AnswerMessageBox(string caption, DialogResult result)
		{
			OnNextDialog(delegate (Form f) { return f.Text == caption; }, delegate (Form f) { f.DialogResult = result; });
		}

		static string configFolder;

		// The program keeps its per-user files (options, recent projects, settings, pane layout) in the
		// user's configuration folder; a test run keeps them in a folder of its own, which no earlier run
		// has written to.
		public static void UseOwnConfigFolder()
		{
			if (configFolder != null)
				return;
			configFolder = Path.Combine(Path.GetTempPath(), "segtests-config-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(configFolder);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configFolder);
		}

		static void Start()
		{
			if (thread != null)
				return;
			UseOwnConfigFolder();
			// The program reads SEGMenu.config beside the running exe; under the test host that is
			// the host's folder.
			string menuConfig = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "SEGMenu.config");
			if (!File.Exists(menuConfig))
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SEGMenu.config"), menuConfig);
			ManualResetEvent ready = new ManualResetEvent(false);
			thread = new Thread(delegate ()
			{
				// As App.Startup does, an exception in a window's message is handled rather than left
				// to Mono's default, which closes every window; the test during which it came fails.
				Application.ThreadException += delegate (object sender, ThreadExceptionEventArgs e)
				{
					Console.Error.WriteLine(e.Exception);
					if (windowError == null)
						windowError = e.Exception;
				};
				marshal = new Control();
				marshal.CreateControl();
				IntPtr handle = marshal.Handle;
				ready.Set();
				// An exception from a message filter leaves the message loop: it fails the test, and
				// the loop goes on.
				for (;;)
				{
					try
					{
						Application.Run();
					}
					catch (Exception ex)
					{
						if (windowError == null)
							windowError = ex;
					}
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			ready.WaitOne();
		}
	}
}
