/*
 * Starts SEGuide.exe under mono as a separate process and checks how it begins and ends: the
 * expiry refusal, the usage help, /register and /unregister, and handing a file to an already
 * running instance. Windows are found by their exact title with xdotool and dismissed with Enter,
 * and the titles are taken from the application's own string resources. After each start the
 * program must exit by itself with code 0. Two tests instead call private static App methods by
 * reflection, in this process, to check how the command line is queued and how an unhandled
 * exception is shown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using GARRETRA.EG.Utilities;
using Microsoft.Win32;
using Xunit;

namespace GARRETRA.EG.SEGuide.Tests
{
	// The start as a user runs it: SEGuide.exe with its command line, on this test's display.
	public class AppStartTests
	{
		/// <summary>
		/// Titles are read from the application's own resources, so the tests look for the text the
		/// program actually shows.
		/// </summary>
		static readonly ResourceManager strings = new ResourceManager("GARRETRA.EG.SEGuide.Strings", typeof(App).Assembly);

		/// <summary>
		/// xUnit creates a new instance for each test, so every test runs with its own
		/// configuration folder.
		/// </summary>
		public AppStartTests()
		{
			Ui.UseOwnConfigFolder();
		}

		static Process Start(string args)
		{
			// Runs the program under mono from the test output folder; MONO_IOMAP=all makes Mono
			// ignore case in file paths and accept backslashes.
			ProcessStartInfo psi = new ProcessStartInfo("mono", "SEGuide.exe " + args);
			psi.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
			psi.UseShellExecute = false;
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			return Process.Start(psi);
		}

		/// <summary>
		/// Runs xdotool, waits for it to finish and returns its trimmed output; an empty result
		/// means no window matched.
		/// </summary>
		internal static string Xdotool(string args)
		{
			ProcessStartInfo psi = new ProcessStartInfo("xdotool", args);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			using (Process p = Process.Start(psi))
			{
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output.Trim();
			}
		}

		// Waits for the window with this title, then dismisses it with Enter as a user would.
		static void Dismiss(Process program, string title)
		{
			// Makes up to 300 attempts, 100 ms apart while no window is found (about 30 s), and
			// stops early once the program exits.
			bool seen = false;
			for (int i = 0; i < 300 && !program.HasExited; i++)
			{
				// The ^ and $ anchors make only an exact title match count.
				string window = Xdotool("search --name \"^" + title + "$\"");
				if (window.Length > 0)
				{
					seen = true;
					// Only the first matching window id is used; after pressing Return the test
					// waits up to 1 s for the program to exit.
					Xdotool("windowfocus " + window.Split('\n')[0] + " key Return");
					program.WaitForExit(1000);
				}
				else
					Thread.Sleep(100);
			}
			Assert.True(seen, "no window titled " + title);
		}

		static void AssertEndsByItself(Process program)
		{
			// Allows 30 s for the program to exit, and then requires exit code 0.
			Assert.True(program.WaitForExit(30000), "the program is still running");
			Assert.Equal(0, program.ExitCode);
		}

		[Fact]
		public void TheExpiryCheckRefusesTheStartWithItsMessage()
		{
			// With no arguments, the test expects the message box of the expiry check and nothing
			// else.
			using (Process program = Start(""))
			{
				Dismiss(program, strings.GetString("FailedSniffTestTitle"));
				AssertEndsByItself(program);
			}
		}

		[Fact]
		public void UsageShowsTheOptionsAndEnds()
		{
			using (Process program = Start("/?"))
			{
				Dismiss(program, strings.GetString("CommandLineHelp.Caption"));
				AssertEndsByItself(program);
			}
		}

		const string appIdKey = @"SOFTWARE\Classes\AppID\SEGUIDE.EXE";
		const string remoteGuid = "{F064F716-AEBF-4AAC-8FC4-1ED635A026BE}";

		[Fact]
		public void RegisterWritesTheAppIdKeysAndUnregisterRemovesTheSettingsFiles()
		{
			// The key is deleted first, with false meaning no error if it is absent, so the values
			// read below must come from this run.
			Registry.LocalMachine.DeleteSubKeyTree(appIdKey, false);
			using (Process program = Start("/register"))
				AssertEndsByItself(program);
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(appIdKey))
				Assert.Equal(remoteGuid, key.GetValue("AppId"));
			// The AppId value names a second key, which must hold an AuthenticationLevel of 1.
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\AppID\" + remoteGuid))
				Assert.Equal(1, key.GetValue("AuthenticationLevel"));

			// A leftover file in the settings folder stands for saved settings: /unregister must
			// delete it, but the AppID key must still exist afterwards.
			Directory.CreateDirectory(EGEnvironment.ApplicationDataFolder);
			string leftover = Path.Combine(EGEnvironment.ApplicationDataFolder, "leftover.xml");
			File.WriteAllText(leftover, "<x/>");
			using (Process program = Start("/unregister"))
				AssertEndsByItself(program);
			Assert.False(File.Exists(leftover));
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(appIdKey))
				Assert.NotNull(key);
		}

		[Fact]
		public void OpenFileIsHandedToTheRunningInstance()
		{
			DMRMessage received = null;
			// A DMR listener on the application's topic plays the part of the running instance;
			// the started program must send it the file name and then exit.
			using (DMR running = new DMR(App.EGDMRTopic, DMR.eScope.EG, true))
			{
				running.MessageReceived += delegate (object sender, EventArgs e) { received = sender as DMRMessage; };
				using (Process program = Start("/openfile:report.txt"))
					AssertEndsByItself(program);
				// Waits up to 100 times 50 ms, that is 5 s, for the message to arrive.
				for (int i = 0; i < 100 && received == null; i++)
					Thread.Sleep(50);
			}
			Assert.NotNull(received);
			Assert.Equal((int)App.eMessages.OpenFile, received.ID);
			Assert.Equal("report.txt", received.Text);
		}

		[Fact]
		public void WithNoInstanceRunningFilesAreQueuedAndAProjectBecomesTheProjectToOpen()
		{
			MethodInfo process = typeof(App).GetMethod("ProcessCommandLineArgs", BindingFlags.NonPublic | BindingFlags.Static);
			// Returning true means the start goes on. The .egp file becomes the project to open,
			// report.txt and table.csv are queued in that order, and old.seg is in neither place.
			bool goOn = (bool)process.Invoke(null, new object[] { new string[] { "/openfile:report.txt", "table.csv", "old.seg", "work.egp" } });

			Assert.True(goOn);
			Assert.Equal("work.egp", App.ProjectToOpen);
			Assert.Equal("report.txt", App.DequeueFileToOpen());
			Assert.Equal("table.csv", App.DequeueFileToOpen());
			Assert.Null(App.DequeueFileToOpen());
			// Windows opened by later tests start without it.
			typeof(App).GetField("m_strProjectToOpen", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
		}

		[Fact]
		public void AnUnhandledExceptionIsShownInTheErrorDialogOnItsOwnThread()
		{
			MethodInfo handler = typeof(App).GetMethod("AppDomainUEHandler", BindingFlags.NonPublic | BindingFlags.Static);
			// The handler runs on a new thread, as it would for an exception raised on a worker
			// thread.
			Thread failing = new Thread(delegate ()
			{
				handler.Invoke(null, new object[] { null, new UnhandledExceptionEventArgs(new InvalidOperationException("boom"), false) });
			});
			failing.Start();

			UtilErrorDialog dialog = null;
			// Checks Application.OpenForms every 50 ms for up to 10 s and keeps any
			// UtilErrorDialog it finds.
			for (int i = 0; i < 200 && dialog == null; i++)
			{
				Thread.Sleep(50);
				foreach (Form f in Application.OpenForms)
					dialog = (f as UtilErrorDialog) ?? dialog;
			}
			Assert.NotNull(dialog);
			Assert.Equal(strings.GetString("AppErrorTitle"), dialog.Text);
			// InvokeRequired shows that the dialog belongs to the failing thread rather than the
			// test's thread, so it is closed through Invoke, after which that thread must end
			// within 10 s.
			Assert.True(dialog.InvokeRequired);
			dialog.Invoke(new MethodInvoker(dialog.Close));
			Assert.True(failing.Join(10000));
		}
	}
}
