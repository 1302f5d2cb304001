/*
 * Starts a Windows Forms desktop application, handles its command line, and supplies the helpers
 * its main window uses to open files. Main runs Startup, which reads options and culture, writes
 * diagnostics to trace and installs unhandled-exception handlers. The command line then decides
 * what happens next: only register or unregister components, hand a file to an already-running
 * instance, or continue to the date and component checks and run the main form. Files to open are
 * kept in a static queue guarded by a lock. It is filled from the command line and from messages
 * sent by later instances, and drained through DequeueFileToOpen. Util maps file names to an
 * OpenAs kind and adds them to the current project through the static mainform.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Configuration;
using Microsoft.Win32;
using System.Collections;
using System.Diagnostics;
using System.Text;

using GARRETRA.EG.SDS;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.ProjectElements;

using GARRETRA.EG.AddIns;
using GARRETRA.EG.AddIns.Management;
using Registry = Microsoft.Win32.Registry;
using Process = System.Diagnostics.Process;

namespace GARRETRA.EG.SEGuide
{
	/// <summary>
	/// Static holder for process-wide state: the trace switch, the main form and splash references,
	/// the messaging object and the queue of pending files.
	/// </summary>
	public class App
	{
        /// <summary>
        /// Message ids carried over the messaging topic; the same value is used when sending from a
        /// second instance and when filtering in HandleDmrMessage.
        /// </summary>
        internal enum eMessages
        {
            OpenFile = 0        // Open a file
        };

        /// <summary>
        /// Mirrors the oleaut32 REGKIND values; REGKIND_REGISTER makes LoadTypeLibEx also write the
        /// loaded type library into the registry.
        /// </summary>
        internal enum REGKIND
        {
            REGKIND_DEFAULT = 0,
            REGKIND_REGISTER = 1,
            REGKIND_NONE = 2
        };

        /// <summary>
        /// With PreserveSig false, a failing HRESULT is raised as an exception instead of returned,
        /// which is why RegisterAssemblies wraps the call in try/catch and ignores the returned
        /// interface.
        /// </summary>
        [DllImport("oleaut32.dll", EntryPoint = "LoadTypeLibEx", CharSet = CharSet.Unicode, PreserveSig = false)]
        internal static extern UCOMITypeLib LoadTypeLibEx(string strTypeLibName, REGKIND regKind);

        /// <summary>
        /// Topic shared by the listener set up in Startup and the sender created for /openfile, so
        /// both sides must use this exact value.
        /// </summary>
        internal const string EGDMRTopic = "SEGuide";
		/// <summary>
		/// Created only when the main window is about to run, and kept in a static so its
		/// MessageReceived subscription lasts for the whole process.
		/// </summary>
		private static DMR _dmr;

   		internal static TraceSwitch AppTraceSwitch { get { return _appTraceSwitch; } }
        /// <summary>
        /// The switch level comes from the application configuration; every trace call in this
        /// class checks one of its Trace* levels before writing.
        /// </summary>
        private static TraceSwitch _appTraceSwitch =
			new TraceSwitch("SEGuide", "Enterprise Guide");

		/// <summary>
		/// Read by OpenNewProject, the exception dialog owner logic and Util; all readers except
		/// Util.AddExistingItem check for null first.
		/// </summary>
		internal static MainForm mainform = null;
		internal static SplashDialog splash;

		/// <summary>
		/// Returns false without doing anything while no main form is set; otherwise returns what
		/// the form's own OpenNewProject reports.
		/// </summary>
		internal static bool OpenNewProject()
		{	
			return (mainform != null && mainform.OpenNewProject() );
		}

		#region Entry Point

        
		/// <summary>
		/// A single-threaded apartment is required for Windows Forms and for the COM components
		/// created during startup.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Anything escaping Startup is traced and flushed before being rethrown, so the log is
			// written even though the process still ends with the original exception.
			try
			{
				Thread.CurrentThread.Name = "Main";
                Startup(args);

			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(AppTraceSwitch.TraceError, "Unhandled exception detected in Main().", AppTraceSwitch.DisplayName);
                Trace.WriteLineIf(AppTraceSwitch.TraceError, UtilityFunctions.DeepExceptionToString(ex), AppTraceSwitch.DisplayName);
                Trace.Flush();

                throw;
            }
		}

		/// <summary>
		/// Order matters here. Options and culture are set before any window or resource string is
		/// created. The exception handlers are attached before any command-line work. The splash
		/// screen and message listener appear only once both the command line and PerformSniffTest
		/// allow the program to continue.
		/// </summary>
		static void Startup(string[] args)
		{
            Trace.WriteLine("Starting SEGuide", AppTraceSwitch.DisplayName);

            // Extract version info and write to trace
            string versionInfo = string.Empty;
			// The process object is disposed right after its main module's version details are
			// read.
			using (Process thisProcess = Process.GetCurrentProcess())
			{
				versionInfo = string.Format("Version: {0}",thisProcess.MainModule.FileVersionInfo.ToString());
			}
			Trace.WriteLineIf(AppTraceSwitch.TraceInfo, versionInfo, AppTraceSwitch.DisplayName);

            // write apartment state to trace, make sure we are STA (should be because of the STAThread attribute on Main())
			Trace.WriteLineIf(AppTraceSwitch.TraceInfo, string.Format(CultureInfo.InvariantCulture, "ApartmentState={0}",Thread.CurrentThread.ApartmentState.ToString(CultureInfo.InvariantCulture)), AppTraceSwitch.DisplayName);


            // Read options from a file and setup culture.
			EGOptions egOptions = null;
			// A failure loading options or building the culture is only traced. Startup continues
			// with the thread's existing culture, and egOptions is passed to MainForm in whatever
			// state it reached, possibly null.
			try
			{
				egOptions = new EGOptions();

				Trace.WriteLineIf(AppTraceSwitch.TraceInfo, "App.Startup() - loading options.", AppTraceSwitch.DisplayName);
				egOptions.Load();

				Trace.WriteLineIf(AppTraceSwitch.TraceInfo, "App.Startup() - Setup UI Culture.", AppTraceSwitch.DisplayName);
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(egOptions.CultureName);
				// The formatting culture follows the UI culture, so numbers and dates match the
				// chosen language.
				Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(AppTraceSwitch.TraceError, "App.Startup() - error.", AppTraceSwitch.DisplayName);
				Trace.WriteLineIf(AppTraceSwitch.TraceError, UtilityFunctions.DeepExceptionToString(ex), AppTraceSwitch.DisplayName);
			}

			// Log EG environment
			try
			{
				// Building the environment description is skipped entirely unless info tracing is
				// on.
				if (AppTraceSwitch.TraceInfo)
				{
					Trace.WriteLine(new EGEnvironment().ToString(), AppTraceSwitch.DisplayName);
				}
			}
			catch (Exception exEgEnv)
			{
				Trace.WriteLineIf(AppTraceSwitch.TraceError, "Unable to get EG Environment", AppTraceSwitch.DisplayName);
				Trace.WriteLineIf(AppTraceSwitch.TraceError, UtilityFunctions.DeepExceptionToString(exEgEnv), AppTraceSwitch.DisplayName);
			}

            DumpEnvironment();

			// Setup handling for unhandled exceptions
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(AppDomainUEHandler);
			// Application.ThreadException covers exceptions raised on the Windows Forms message
			// loop, while the AppDomain handler above receives those from other threads.
			CustomExceptionHandler ceh = new CustomExceptionHandler();
			Application.ThreadException += new ThreadExceptionEventHandler(ceh.OnThreadException);
			
			// Determine if we should launch SEGuide
			if (ProcessCommandLineArgs(args) && PerformSniffTest())
			{
				Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "Showing Splash Screen", AppTraceSwitch.DisplayName);
				splash = new SplashDialog();
				splash.Show();

				Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "Setup DMR", AppTraceSwitch.DisplayName);
				// This listener is created only after ProcessCommandLineArgs, so it does not exist
				// yet when this process tries to pass an /openfile file to another instance.
				_dmr = new DMR(EGDMRTopic,DMR.eScope.EG,true);
				// Incoming open-file requests are only queued by HandleDmrMessage; they are taken
				// out later through DequeueFileToOpen.
				_dmr.MessageReceived += new EventHandler(HandleDmrMessage);
			
				Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "Preparing to run main window", AppTraceSwitch.DisplayName);
            
				// Check for Message Dispatcher setting in configuration file.
				string dispatcherSetting = ConfigurationSettings.AppSettings["EditorTabbing"];
				// With no setting the filter is on. "true" or "false" in any letter case is parsed
				// as given, and any other text, for example "yes", throws FormatException and
				// turns the filter off.
				bool yesDispatchEditorMessages = true;
				if (dispatcherSetting != null)
				{
					try
					{
						yesDispatchEditorMessages = Convert.ToBoolean(dispatcherSetting, CultureInfo.InvariantCulture);
					}
					catch (FormatException)
					{
						yesDispatchEditorMessages = false;
					}
				}
            
				// The form is created before the message filter because the filter is constructed
				// with this form.
				MainForm form1 = new MainForm(egOptions);
            
				if (yesDispatchEditorMessages)
				{
					// Setup modeless dialog message dispatcher.
					Application.AddMessageFilter(new ModelessDialogMessageFilter(form1));
					Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "Enhanced editor message filter is enabled.", AppTraceSwitch.DisplayName);
					
				}
				else
				{
					Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "Enhanced editor message filter is disabled.", AppTraceSwitch.DisplayName);
				}

				// Blocks until the main form closes; Startup returns after that.
				Application.Run(form1);
			}
		}

		#endregion

		/// <summary>
		/// Returns false only when the date check fails. The two component checks show a message
		/// but leave the result true, and they run only when the date check has passed.
		/// </summary>
		static bool PerformSniffTest()
		{
			Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "App.PerformSniffTest() - Entering", AppTraceSwitch.DisplayName);

			// variables to remember the test date
			int buildYear = 2020;
			
			// this is the return boolean, assume true
			bool bRet = true;

			// Example, taking Y as buildYear: month 10 of Y shows nothing; month 11 of Y shows the
			// warning text and still returns true; month 12 of Y, or any date in a later year,
			// shows the failure text and sets bRet false. Both texts receive buildYear as format
			// argument {0}.
			unchecked
			{
				// get the current DateTime
				DateTime now = DateTime.Now;

				// if the current date is in November of the build year or later, tell the user
				if ( now.Year > buildYear || (now.Year == buildYear && now.Month >= 11) )
				{
					// load the resource manager
					ResourceManager rm = new ResourceManager("GARRETRA.EG.SEGuide.Strings", Assembly.GetExecutingAssembly());
					string messageTitle = string.Empty;
					string messageText = string.Empty;

					// load the message describing what happened based on
					// whether we're in the warning month or beyond it
					if (now.Year == buildYear && now.Month == 11)
					{
						messageTitle = rm.GetString("StartingToGoBadTitle");
						messageText = rm.GetString("StartingToGoBad");
					}
					else
					{
						messageTitle = rm.GetString("FailedSniffTestTitle");
						messageText = rm.GetString("FailedSniffTest");
						bRet = false;
					}

					MessageBox.Show(string.Format(messageText, buildYear.ToString()), messageTitle);
				}
			}

			// and also check the COM stuff
			if (bRet)
			{
				// The component is looked up by its fixed id; when it is absent, only an error
				// trace and a message follow, and bRet is left unchanged.
				if (! AutoRegister.IsComponentAvailable("B8736777-78C6-11D2-B968-00C04F81EBEB"))
				{
					Trace.WriteLineIf(AppTraceSwitch.TraceError, "PerformSniffTest() Enhanced Editor is missing", AppTraceSwitch.Description);

					// load the resource manager
					ResourceManager rm = new ResourceManager("GARRETRA.EG.SEGuide.Strings", Assembly.GetExecutingAssembly());
					string messageTitle = rm.GetString("MissingRequiredComponentTitle");
					string messageText = rm.GetString("MissingEnhancedEditor");

					MessageBox.Show(messageText, messageTitle);
				}
			}

			if (bRet)
			{
				string version = "";
				// IsComponentAvailable fills the version through the ref parameter. bvalid is
				// reset to false right after, so only a version that passes the parse below
				// counts.
				bool bvalid = AutoRegister.IsComponentAvailable("6964D000-4E64-11D2-B94D-00C04F81BC00", ref version);
				if (bvalid)
				{
					bvalid = false;
					string[] versblocks = version.Split(new char[] { '.' }, 3);
					if (versblocks.GetLength(0) > 2)
					{
						// Version 9.100 or later: any major part above 9, or 9 with a minor part
						// of at least 100. Convert.ToInt32 throws on a piece that is not a
						// number, and nothing here catches it.
						int major = Convert.ToInt32(versblocks[0]);
						// Example: "10.0.0" passes on the major part alone, "9.100.5" passes, and
						// "9.99.0" fails. && binds tighter than ||, so the minor part is read only
						// when the major part is exactly 9.
						if (major > 9 || major == 9 && Convert.ToInt32(versblocks[1]) >= 100)
							bvalid = true;
					}
				}
				// A missing component and a version that is too old or cannot be parsed both end
				// here with the same message.
				if (! bvalid)
				{
					Trace.WriteLineIf(AppTraceSwitch.TraceError, "PerformSniffTest() Workspace Manager missing", AppTraceSwitch.Description);
					
					// load the resource manager
					ResourceManager rm = new ResourceManager("GARRETRA.EG.SEGuide.Strings", Assembly.GetExecutingAssembly());
					string messageTitle = rm.GetString("MissingRequiredComponentTitle");
					string messageText = rm.GetString("MissingSASWMan");

					MessageBox.Show(messageText, messageTitle);
				}
			}
			Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "App.PerformSniffTest() - Leaving", AppTraceSwitch.DisplayName);
			return bRet;
		}



        #region Register/Unregister 
	
		/// <summary>
		/// Registers or unregisters each library in the table one at a time, so one failure does
		/// not stop the rest. With bForce, the listed id is replaced by an empty string before it
		/// reaches AutoRegister; both command-line paths pass true. The constructor call does all
		/// the work, and the object itself is discarded.
		/// </summary>
		static void RegisterCOMObjectsIfNeeded(bool unregister, bool bForce)
		{
			string[,] libUuid = {
				{"sasdatam.dll", "29128F5B-0808-43D6-BDF1-4D91BE115A2F" },
				{"sasqtool.ocx", "40CE1336-FBAE-11D1-B917-00C04F919E51" },
				{"SASDSOFramer.ocx", "4CB75F57-AB53-4867-AE79-94243DBFAB23" },
				{"SASPGui.ocx", "DA24185E-D2E2-4781-B43A-E0170931347F" },
				{"UMFormatCreation.ocx", "7D3332C3-8B76-422D-B1A2-462353326064" },
				{"UMGLMModelControl.ocx", "C516AB08-A125-4B66-90DE-238B63D2E8F7" },
				{"AccessibilityProxy.dll", "CC2CD043-BED6-4199-9983-3C8FDFB28298" },
				{"GARRETRACubeDataModel.dll", "451CFACE-B9C6-4A7A-B661-A06B7FB2C512" },
				{"GARRETRAExpBld.dll", "94864475-4A11-43A2-8326-1914A3B7BA7B" },
				{"sasaiobj.dll", "07C7E2AA-B69B-11D5-B2BE-00B0D074F669" },
				{"GARRETRAVaSel.ocx", "51259822-CC6E-4540-9A41-A3C8CDBDE155" },
				{"UMTabulateModelControl.ocx", "E16C9DA3-71D4-4976-9904-7527E6EA881C" },
				{"EGPrjMig.dll", "B95599D0-3D23-4185-B175-3F5086CE2FFD" },
				{"MAPIExchangeAPIs.dll", "A642E149-773B-4023-9FE2-4FED5555E831" },
			};
			// n is fixed at the table's row count; each row holds a file name, then an id.
			for (int i = 0, n = libUuid.GetLength(0); i < n; ++i)
			{
				try
				{
					new AutoRegister(bForce ? "" : libUuid[i, 1], libUuid[i, 0], unregister);
					Trace.WriteLineIf(AppTraceSwitch.TraceVerbose,
						String.Format(unregister ? "Unregistered {0}" : "Registered {0}", libUuid[i, 0]), AppTraceSwitch.DisplayName);
				}
				catch (Exception e)
				{
					// Only the inner exception's message is logged; an exception with no inner
					// exception yields an empty detail line.
					string s = String.Format("WARNING: Could not register {0}:\r\n\t{1}", libUuid[i, 0],
						e.InnerException != null ? e.InnerException.Message : "");
					Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, s, AppTraceSwitch.DisplayName);
				}
			}
		}

		/// <summary>
		/// Registers or unregisters the listed managed assemblies for COM. Each name is resolved
		/// with a partial-name load, and a name that cannot be loaded is only traced. On
		/// registration the code base is written; when that succeeds, the type library at the same
		/// path is registered as well.
		/// </summary>
		static void RegisterAssemblies(bool unregister)
		{
			RegistrationServices regSvs = new RegistrationServices();
			string[] s =
				{
					"SASEGScripting",
					"GARRETRA.EG.Addins",
					"GARRETRA.EG.AddIns.Management",
					"GARRETRA.EG.Controls.TemporaryCOMForms",
					"GARRETRA.EG.DataAccess.DmMigratedCode",
					"QueryModel",
					"GARRETRA.EG.DataAccess.EGExpressionBuilder",
					"GARRETRA.EG.SDS.Dialogs",
					"GARRETRA.EG.SEGuide.Tools",
					"GARRETRA.EG.Tasks.Framework.Convert"
				};
			for (int i = 0; i < s.Length; ++i)
			{
				Assembly assm = Assembly.LoadWithPartialName(s[i]);
				if (assm != null)
				{
					if (! unregister)
					{
						// RegisterAssembly returns false when the assembly has no types to
						// register; that case is traced and the type library step is skipped.
						if (! regSvs.RegisterAssembly(assm, AssemblyRegistrationFlags.SetCodeBase))
						{
							Trace.WriteLineIf(AppTraceSwitch.TraceVerbose,
								String.Format("ERROR: Could not register {0}", assm.Location), AppTraceSwitch.DisplayName);
						}
						else
						{
							Trace.WriteLine(
								String.Format("Registered module: {0}", assm.Location), AppTraceSwitch.DisplayName);
							try
							{
								// Runs only after a successful assembly registration; if it fails,
								// the assembly registration stays in place and the failure is only
								// traced.
								LoadTypeLibEx(assm.Location, REGKIND.REGKIND_REGISTER);
								Trace.WriteLineIf(AppTraceSwitch.TraceVerbose,
									String.Format("Registered typelib: {0}", assm.Location), AppTraceSwitch.DisplayName);
							}
							catch
							{
								string strNotice = String.Format("WARNING: Could not load type library from {0}", assm.Location);
								Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, strNotice, AppTraceSwitch.DisplayName);
							}
						}
					}
					else
					{
						// The unregister path does not touch the type library.
						if (! regSvs.UnregisterAssembly(assm))
						{
							Trace.WriteLineIf(AppTraceSwitch.TraceVerbose,
								String.Format("ERROR: Could not unregister {0}", assm.FullName), AppTraceSwitch.DisplayName);
						}
						else
						{
							Trace.WriteLineIf(AppTraceSwitch.TraceVerbose,
								String.Format("Unregistered {0}", assm.FullName), AppTraceSwitch.DisplayName);
						}
					}
				}
				else
				{
					Trace.WriteLineIf(AppTraceSwitch.TraceVerbose,
						String.Format("WARNING: Could not load {0}", s[i]), AppTraceSwitch.DisplayName);
				}
			}
		}
		
		/// <summary>
		/// Writes the application id mapping for the executable and the authentication level under
		/// HKLM. Writing to that hive needs matching rights, and any failure, including a lack of
		/// rights, is caught and only traced.
		/// </summary>
		static void RegisterComSecurity()
		{
			// DCOM AppID Setup
			// To be able to instanciate a .net remoting object, we must allow all COM
			// authentication levels. This is specified in the registry:
			// HKLM\Software\Classes\AppID\{Remote GUID}
			//   [ ] value name = AuthenticationLevel (REG_DWORD) value = 1
			// Also, there should be a registry entry for the executable file with a
			// value of the form "AppId" = "Application GUID"
			// HKLM\Software\Classes\AppID\SEGUIDE.EXE
			//    [ ] value name = AppId (REG_SZ) value = {Application GUID}

			// Setup the COM authentication level
			try
			{
				const string remoteGuid = "{F064F716-AEBF-4AAC-8FC4-1ED635A026BE}";
				const string remoteProgramID = "GARRETRA Enterprise Guide Application Object";
			
				// CreateSubKey opens the key when it already exists, so running /register again
				// just overwrites these values.
				using (RegistryKey regAppId = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\AppID\SEGUIDE.EXE"))
				{
					regAppId.SetValue("AppId", remoteGuid);
				}

				using (RegistryKey regAuth = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\AppID\" + remoteGuid))
				{
					// A null value name sets the key's default value, here the readable program
					// name.
					regAuth.SetValue(null, remoteProgramID);
					// Passing an int stores a REG_DWORD, which is the value type the comment above
					// calls for.
					regAuth.SetValue("AuthenticationLevel", 1);
				}
			}
			catch (Exception e)
			{
				string s = String.Format("WARNING: Could not setup COM security:\r\n\t{0}", e != null ? e.ToString() : "");
				Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, s, AppTraceSwitch.DisplayName);
			}
		}
		
		/// <summary>
		/// Deletes every .xml file directly inside the application data folder; subfolders are not
		/// searched. Each failed delete is ignored on its own. A missing folder makes GetFiles
		/// throw, and the outer catch swallows that.
		/// </summary>
		static void CleanupResidualFiles()
		{
			try
			{
				string[] files = Directory.GetFiles(EGEnvironment.ApplicationDataFolder, "*.xml");
				foreach (string file in files)
				{
					try
					{
						File.Delete(file);
					}
					catch {}
				}
			}
			catch {}
		}

		/// <summary>
		/// Called on the unregister path after the COM libraries are unregistered. It reads a
		/// folder path from a registry key's default value and registers the DLL in that folder
		/// again through DllRegServer. Failures before the registration step are swallowed
		/// silently; a failure of the registration itself is traced.
		/// </summary>
		static void ReregisterAddinLibrary()
		{
			RegistryKey folderKey = null;

			string path = "";
			try
			{
				folderKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\GARRETRA Institute Inc.\Common Data\Shared Files\Enterprise Guide", false);
				// An empty value name reads the key's default value; the key is opened read-only.
				if (folderKey != null && folderKey.GetValue("") != null)
				{
					path = folderKey.GetValue("") as string;
				}
				folderKey.Close();

				// The as-cast turns a default value that is not a string into null, in which case
				// nothing is registered.
				if (path != null && path.Length > 0)
				{
					string file = Path.Combine(path, "SASAIOBJ.dll");

					try
					{
						DllRegServer regserv = new DllRegServer(file);
						regserv.Register();

						Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, String.Format("Re-Registered {0}", file), AppTraceSwitch.DisplayName);
					}
					catch (Exception e)
					{
						string s = String.Format("WARNING: Could not re-register {0}:\r\n\r\n{1}", file, e.Message);
						Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, s, AppTraceSwitch.DisplayName);
					}
				}
			}
			catch {}
		
		}

        #endregion

		#region Exception Handling
		/// <summary>
		/// Runs on whichever thread raised the exception. After tracing, it hands args to
		/// DialogRunner with MarshaledAppDomainUEHandler as the callback, so the error dialog is
		/// built there and not on this thread.
		/// </summary>
		static void AppDomainUEHandler(object sender, UnhandledExceptionEventArgs args)
		{
			Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "App.AppDomainUEHandler() - Entering", AppTraceSwitch.DisplayName);

			Exception exception = (Exception) args.ExceptionObject;
            Trace.WriteLineIf(AppTraceSwitch.TraceError, "AppDomain Unhandled Exception", AppTraceSwitch.DisplayName);
            Trace.WriteLineIf(AppTraceSwitch.TraceError , UtilityFunctions.DeepExceptionToString(exception), AppTraceSwitch.Description );

        
            DialogRunner dr = new DialogRunner(args, new WaitCallback(MarshaledAppDomainUEHandler));
			dr.RunOnAnStaThread();

			Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "AppDomainUEHandler() - Leaving", AppTraceSwitch.DisplayName);
		}

		/// <summary>
		/// Builds and shows the fatal error dialog for an unhandled AppDomain exception. state is
		/// the UnhandledExceptionEventArgs passed by AppDomainUEHandler. A null or wrongly typed
		/// state leaves the exception null, so the dialog shows empty type and message text.
		/// </summary>
		static void MarshaledAppDomainUEHandler(object state)
		{
			Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "App.MarshaledAppDomainUEHandler() - Entering", AppTraceSwitch.DisplayName);

			UnhandledExceptionEventArgs args = state as UnhandledExceptionEventArgs;
			Exception exception = null;
			if (args != null)
			{
				exception = (Exception)args.ExceptionObject;
			}

			// load the resource manager
			string messageTitle = "";
			string messageText = "";
			try
			{
				ResourceManager rm = new ResourceManager("GARRETRA.EG.SEGuide.Strings", Assembly.GetExecutingAssembly());
				messageTitle = rm.GetString("AppErrorTitle");
				messageText = rm.GetString("AppErrorText");
			}
			catch {}

			// Only the title is tested; when it is missing, both title and text fall back to the
			// built-in English pair, replacing any text that was found.
			if (messageTitle == null || messageTitle == string.Empty)
			{
				messageTitle = "Application Error";
				messageText = "Enterprise Guide has encountered an unexpected error; click Show Details for more information.";
			}

			string exceptionType = string.Empty;
			string exceptionMessage = string.Empty;
			if (exception != null)
			{
				exceptionType = exception.GetType().ToString();
				exceptionMessage = exception.Message;
			}

			// Show dialog
			UtilErrorDialog dialog = new UtilErrorDialog(
				messageTitle,
				messageText,
				string.Format("{0}\n\n{1}", exceptionType, exceptionMessage),
				UtilErrorDialog.UseFlags.MOREINFO,
				true,
				false,
				exception,
				EExceptionType.FATAL);

			dialog.StartPosition = FormStartPosition.CenterParent;

			// The main form is used as owner only once its window handle exists; otherwise a null
			// owner is passed and ShowDialog uses the active window.
			IWin32Window owningWindow = null;
			if (mainform != null && mainform.IsHandleCreated)
			{
				if (mainform.IsHandleCreated)
				{
					owningWindow = mainform;
				}
			}

			dialog.ShowDialog(owningWindow);
			Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "MarshaledAppDomainUEHandler() - Leaving", AppTraceSwitch.DisplayName);
		}
		
		#endregion
		
		#region DMR message handling
		
		/// <summary>
		/// Guards _filesToOpenQueue, which may be used from different threads. It is filled from
		/// the command line and from HandleDmrMessage, and emptied by DequeueFileToOpen.
		/// </summary>
		private static object _syncLock = new object();
		/// <summary>
		/// Non-generic queue of file-name strings, read first in, first out.
		/// </summary>
		private static Queue _filesToOpenQueue = new Queue();

		/// <summary>
		/// The message arrives as the sender, not in the EventArgs. Anything that is not a
		/// DMRMessage or carries another id is ignored, and the message text is queued, not opened
		/// here.
		/// </summary>
		static private void HandleDmrMessage(object sender, EventArgs e)
		{
			Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "App.HandleDmrMessage() - Entering", AppTraceSwitch.DisplayName);
			DMRMessage msg = sender as DMRMessage;
			if (msg != null)
			{
				if (msg.ID == (int)App.eMessages.OpenFile)
				{
					lock(_syncLock)
					{
						_filesToOpenQueue.Enqueue(msg.Text);
					}
				}
			}
			Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "App.HandleDmrMessage() - Leaving", AppTraceSwitch.DisplayName);
		}

		/// <summary>
		/// Returns the oldest queued file name, or null when the queue is empty, so callers can
		/// loop until null.
		/// </summary>
		static public string DequeueFileToOpen()
		{
			string returnValue = null;
			lock(_syncLock)
			{
				if (_filesToOpenQueue.Count > 0)
				{
					returnValue = _filesToOpenQueue.Dequeue() as string;
				}
			}
			return returnValue;
		}
		#endregion

        
		#region Options parsing
		/// <summary>
		/// One supported switch. value is the text that is matched and shown, alias is a second
		/// spelling, and description is a resource key looked up for the help text.
		/// </summary>
		protected class Option
		{
			public string value;
			public string alias;
			public string description;
			public bool parameterized;

			public Option(string v, string a, string d, bool p)
			{
				value = v;
				alias = a;
				description = d;
				parameterized = p;
			}

			/// <summary>
			/// Formats a help line, for example "    /register or
			/// /regserver\tCommandLineHelp.Options.Register". An option with an empty value gives
			/// "", and an empty alias leaves out the " or " part.
			/// </summary>
			public override string ToString()
			{
				string str = "";

				if (value != "")
				{
					str = "    " + value;

					if (alias != "")
					{
						str += " or " + alias;
					}

					str += "\t" + description;
				}

				return str;
			}
		}

		/// <summary>
		/// Pairs a parsed argument with the option it matched. option is null for a bare argument.
		/// value holds the text after the first colon, or the whole bare argument.
		/// </summary>
		protected class Setting
		{
			public Option option;
			public string value;

			public Setting(Option opt, string val)
			{
				option = opt;
				value = val;
			}
		}
		
		/// <summary>
		/// GetSwitches tests options in this order and takes the first match. For
		/// "/openfile:filename", the part after ':' is dropped when matching, so only "/openfile"
		/// is compared.
		/// </summary>
		protected static Option[] options = new Option[]
			{
				new Option("/register", "/regserver", "CommandLineHelp.Options.Register", false),
				new Option("/unregister", "/unregserver", "CommandLineHelp.Options.Unregister", false),
				new Option("/openfile:filename", "", "CommandLineHelp.Options.OpenFile", false),
				new Option("/?", "/help", "CommandLineHelp.Options.Usage", false)
			};

		/// <summary>
		/// Turns raw arguments into Settings, keeping argument order. An argument starting with '/'
		/// is split at its first colon. Its name is then compared in full, ignoring case, with each
		/// option's value name and then its alias name; the first hit wins. A switch that matches
		/// nothing is dropped, and any other non-empty argument becomes a bare Setting.
		/// </summary>
		protected static Setting[] GetSwitches(string[] args)
		{
			ArrayList result = new ArrayList();
			Option[] tmpOptions = new Option[options.Length];

			// want to go through the list of options in the order in which they were defined.
			options.CopyTo(tmpOptions, 0);

			foreach (string arg in args)
			{
				if (arg != "")
				{
					int i = 0; 
					// CompareString against "/" compares only one character, so this is a
					// case-insensitive "starts with /" test.
					if (CompareString(arg, "/") == 0)
					{
						foreach (Option opt in tmpOptions)
						{
							string val, valname;

							// Example: "/OpenFile:C:\data\a.txt" splits at the first colon into
							// "/OpenFile" and "C:\data\a.txt", so the drive colon stays in the
							// value.
							Split(arg, ':', out valname, out val);

							string optval, optvalname;
							Split(opt.value, ':', out optvalname, out optval);

							if (string.Compare(valname, optvalname, true) == 0)
							{
								result.Add(new Setting(opt, val));

								break;
							}

							// An empty alias splits to an empty name, which never equals an
							// argument name that begins with '/'.
							Split(opt.alias, ':', out optvalname, out optval);

							if (string.Compare(valname, optvalname, true) == 0)
							{
								result.Add(new Setting(opt, val));

								break;
							}

							++i;
						}
					}
					else
					{
						result.Add(new Setting(null, arg));
					}	
				}
			}
			result.TrimToSize();

			Setting[] settings = new Setting[result.Count];
			int j = 0;
			foreach (Setting setting in result)
				settings[j++] = setting;

			return settings;
			
		}
		#endregion

		/// <summary>
		/// Splits at the first separator only. With no separator, the whole string goes to pBefore
		/// and pAfter is "", never null.
		/// </summary>
		static void Split(string s, char separator, out string pBefore, out string pAfter)
		{
			int n = s.IndexOf(separator);

			if (n >= 0)
			{
				pBefore = s.Substring(0, n);
				pAfter = s.Substring(n+1);
			}
			else
			{
				pBefore = s; 
				pAfter = "";
			}
		}

		/// <summary>
		/// Compares, ignoring case, only the first min(length) characters, so a shorter string that
		/// matches the start of the longer one compares equal: "/reg" against "/register" gives 0.
		/// If either string is empty, the result is the length difference: "" against "/" gives 1,
		/// and two empty strings give 0.
		/// </summary>
		public static int CompareString(string s1, string s2)
		{
			int n1 = s1.Length;
			int n2 = s2.Length;

			int n = (n1 <= n2) ? n1 : n2;
			
			if ((n1 == 0) || (n2 == 0)) 
				return n2 - n1;
			else
				return string.Compare(s1, 0, s2, 0, n, true);
		}
	
		/// <summary>
		/// Project path taken from a bare .seg or .egp argument. A later such argument replaces an
		/// earlier one, and the value stays "" when none was given.
		/// </summary>
		internal static string ProjectToOpen { get { return m_strProjectToOpen; } }
		private static string m_strProjectToOpen = "";

		/// <summary>
		/// Acts on each parsed setting in order and returns whether the main window should start.
		/// Help exits the process at once, and register and unregister do their work and return
		/// false. /openfile either passes the file to another instance and returns false, or queues
		/// it. Bare file names become the project to open or are queued.
		/// </summary>
		private static bool ProcessCommandLineArgs(string[] args)
		{
			Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "App.ProcessCommandLineArgs() - Entering", AppTraceSwitch.DisplayName);
			bool bRet = true;

			Setting[] switches = GetSwitches(args);

			foreach (Setting setting in switches)
			{
				if (setting.option != null)
				{
					// option was specified
					if ((CompareString(setting.option.value, "/?") == 0) ||
						(CompareString(setting.option.value, "/help") == 0))
					{
						// usage
						ResourceManager rm = new ResourceManager("GARRETRA.EG.SEGuide.Strings", Assembly.GetExecutingAssembly());
						string strCaption = rm.GetString("CommandLineHelp.Caption");
						string strText = "";
						// Every option is listed with its description looked up from resources,
						// whichever spelling was typed.
						foreach (Option opt in options)
						{
							strText += "" + opt.value + " - " + rm.GetString(opt.description) + Environment.NewLine;
						}

						MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);

						// Environment.Exit ends the process here, without returning to Startup.
						Environment.Exit(0);
					}
					else if ((CompareString(setting.option.value, "/register") == 0) ||
						(CompareString(setting.option.value, "/regserver") == 0))
					{
						// Registration runs assemblies, then the forced COM libraries, then COM
						// security. Unregistering below runs the first two in reverse order, then
						// re-registers one library and deletes leftover files.
						RegisterAssemblies(false);
						RegisterCOMObjectsIfNeeded(false, true);
						RegisterComSecurity();
						Application.Exit();
						// Returning false is what keeps Startup from showing any window, and break
						// ignores all later arguments.
						bRet = false;
						break;				// don't want to run the app because there was a command-line switch
					}
					else if ((CompareString(setting.option.value, "/unregister") == 0) ||
						(CompareString(setting.option.value, "/unregserver") == 0))
					{
						RegisterCOMObjectsIfNeeded(true, true);
						RegisterAssemblies(true);
						ReregisterAddinLibrary();
						CleanupResidualFiles();
						Application.Exit();
						bRet = false;
						break;				// don't want to run the app because there was a command-line switch
					}
					else if ((CompareString(setting.option.value, "/openfile") == 0) && ( setting.value != null))
					{
						// open file
						DMR dmr = new DMR(EGDMRTopic, DMR.eScope.EG, false);
						// When SendToFirstMember reports delivery, this process stops without
						// starting its window. A bare "/openfile" with no colon sends an empty
						// string.
						if (dmr.SendToFirstMember((int)eMessages.OpenFile, setting.value))
						{
							dmr.Dispose();
							Application.Exit();
							bRet = false;
							break;				// don't want to run the app because there was a command-line switch
						}
						else
						{
							// no other instance received it..save for later
							lock(_syncLock)
							{
								// With no receiver, the file waits in the queue for this process's
								// own window once it starts.
								_filesToOpenQueue.Enqueue(setting.value);
							}
						}

						dmr.Dispose();
					}
				}
				else if (setting.value != null)
				{
					// value w/o switch was specified
					FileInfo fileInfo = null;
					// FileInfo throws for malformed paths; such an argument is silently ignored.
					try{fileInfo = new FileInfo(setting.value);}catch{}

					if (fileInfo != null)
					{
						// The extension includes the dot and is lowercased invariantly, so
						// "Report.EGP" gives ".egp". Both project extensions set the project to
						// open; everything else, including names without an extension, is queued.
						string fileExtension = fileInfo.Extension.ToLower(CultureInfo.InvariantCulture);
						switch (fileExtension)
						{
						case ".seg":
						   m_strProjectToOpen = setting.value;
							break;
						case ".egp":
							m_strProjectToOpen = setting.value;
							break;
						default:// save for later
							lock(_syncLock)
							{
								_filesToOpenQueue.Enqueue(setting.value);
							}
							break;
						}
					}


				}
			}
			Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "App.ProcessCommandLineArgs() - Leaving", AppTraceSwitch.DisplayName);

			return bRet;
		}
		#region Environment Dump
		
		/// <summary>
		/// Dump info about the environment to the trace file
		/// </summary>
		public static void DumpEnvironment()
		{
			// Runs only at verbose level. It lists environment variables, the current process's
			// public properties and loaded modules, then the static properties of Environment and
			// Debugger. Each of those sections has its own try; the outer catch stops the dump at
			// the first failure outside them.
			try
			{
				if (AppTraceSwitch.TraceVerbose)
				{

					Trace.WriteLine("=== Environment Dump ======================", AppTraceSwitch.DisplayName);
					Trace.WriteLine("OS Environment Variables", AppTraceSwitch.DisplayName);
					Trace.WriteLine("-------------------------------------------", AppTraceSwitch.DisplayName);

					// Get OS environment variables
					System.Collections.IDictionary osEnv = System.Environment.GetEnvironmentVariables();
					try
					{
						// Entries whose key or value is not a string are skipped.
						foreach (object obj in osEnv.Keys)
						{
							string key = obj as string;
							if (key != null)
							{
								string val = osEnv[obj] as string;

								if (val != null) 
								{
									Trace.WriteLine(String.Format("{0}={1}", key, val), AppTraceSwitch.DisplayName);
								}
							}
						}
					}
					catch (Exception exEnv)
					{
						Trace.WriteLine("Error getting environment variables", AppTraceSwitch.DisplayName);
						Trace.WriteLine(exEnv.ToString(), AppTraceSwitch.DisplayName);
					}

					Trace.WriteLine("", AppTraceSwitch.DisplayName);
					Trace.WriteLine("Process", AppTraceSwitch.DisplayName);
					Trace.WriteLine("-------------------------------------------", AppTraceSwitch.DisplayName);

					// current process
					Process p = Process.GetCurrentProcess();

					// Passing the instance dumps both instance and static public properties of the
					// process object.
					DumpObjectProperties(p.GetType(), p);

					Trace.WriteLine("", AppTraceSwitch.DisplayName);
					Trace.WriteLine("Loaded modules", AppTraceSwitch.DisplayName);
					Trace.WriteLine("-------------------------------------------", AppTraceSwitch.DisplayName);

					try
					{
						foreach (ProcessModule module in p.Modules)
						{
							Trace.WriteLine(module.FileVersionInfo.ToString(), AppTraceSwitch.DisplayName);
						}
					}
					catch (Exception exMods)
					{
						Trace.WriteLine("Error getting process moules", AppTraceSwitch.DisplayName);
						Trace.WriteLine(exMods.ToString(), AppTraceSwitch.DisplayName);
					}
					// Disposed only after the module list, because both sections read from the
					// same object.
					p.Dispose();

					Trace.WriteLine("", AppTraceSwitch.DisplayName);
					Trace.WriteLine(".NET environment", AppTraceSwitch.DisplayName);
					Trace.WriteLine("-------------------------------------------", AppTraceSwitch.DisplayName);

					DumpObjectProperties(typeof(System.Environment), null);

					Trace.WriteLine("", AppTraceSwitch.DisplayName);
					Trace.WriteLine("Debugger", AppTraceSwitch.DisplayName);
					Trace.WriteLine("-------------------------------------------", AppTraceSwitch.DisplayName);

					// dump debugger state
					DumpObjectProperties(typeof(Debugger), null);

					Trace.WriteLine("=== End of Enviroment Dump =================", AppTraceSwitch.DisplayName);
					Trace.WriteLine("");
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Error dumping environment", AppTraceSwitch.DisplayName);
				Trace.WriteLine(ex.ToString(), AppTraceSwitch.DisplayName);
			}
		}

		/// <summary>
		/// Dump object properties to trace.  Checks instance level properties if the
		///   object passed is not null, then checks type level properties.
		/// </summary>
		/// <param name="type">type of object</param>
		/// <param name="obj">if instance properties are also desired pass the actual object</param>
		private static void DumpObjectProperties(Type type, object obj)
		{
			try
			{
				// Instance properties are read first, then static ones. With a null obj only the
				// static pass runs, since instance getters need a target.
				BindingFlags[] flags = new BindingFlags[2] {BindingFlags.Public|BindingFlags.Instance, BindingFlags.Public|BindingFlags.Static};

				// if object was not passed, then only dump Static
				if (obj == null) flags = new BindingFlags[1] {BindingFlags.Public|BindingFlags.Static};

				for (int j = 0; j < flags.Length; ++j)
				{
					PropertyInfo[] properties = type.GetProperties(flags[j]);
					foreach (PropertyInfo property in properties)
					{
						StringBuilder sb = new StringBuilder();
						sb.Append(property.Name);
						sb.Append("=");

						try
						{
							// Each getter call is wrapped, so a property that throws writes its
							// message in place of the value and the remaining properties are still
							// listed.
							object val = property.GetValue(obj, flags[j], null, null, null);
							if (val == null)
							{
								sb.Append("(null)");
							}
							else
							{
								sb.Append(val.ToString());
							}
						}
						catch (Exception ex)
						{
							sb.Append(ex.Message);
                
							// repeat for nested exceptions
							Exception inner = ex.InnerException;
							// Appends each inner exception's message after ';', stopping after 100
							// levels.
							for (int i = 0; i < 100 && inner != null; inner = inner.InnerException, ++i)
							{
								sb.Append(";");
								sb.Append(inner.Message);
							}
                
						}
						
						Trace.WriteLine(sb.ToString(), AppTraceSwitch.DisplayName);
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Error dumping object properties");
				Trace.WriteLine(ex.ToString());
			}
		}
		
		#endregion

		/// <summary>
		/// Static helpers that classify a file name into an OpenAs kind and add it to the current
		/// project as the matching element type.
		/// </summary>
		internal class Util
		{
			/// <summary>
			/// Shortcut names in the MetaServer namespace are resolved to their target before the type
			/// checks run. The first matching check in this order wins, and Auto means no type was
			/// recognized.
			/// </summary>
			public static OpenAs DetermineOpenAs(string fileName)
			{
				// Auto doubles as "not recognized" and is returned as-is for null or empty names.
				OpenAs openAs = OpenAs.Auto;
				if ( (fileName != null) && (fileName.Length > 0) )
				{
					OpenName on = new OpenName(fileName);
					if ( on.Namespace == OpenName.eNamespace.MetaServer)
					{
						GARRETRA.EG.SDS.Model.OpenName sdson = new GARRETRA.EG.SDS.Model.OpenName(fileName);
						if (sdson.Type == typeof(GARRETRA.EG.SDS.Model.Shortcut))
						{
							GARRETRA.EG.SDS.Model.Shortcut shortcut = sdson.SDSObject as GARRETRA.EG.SDS.Model.Shortcut;
							if (shortcut != null)
							{
								fileName = shortcut.Target;
							}
						}
					}
					
					// The checks are ordered, so a name matching two tests takes the earlier one.
					// A .txt data file becomes Text, and IsDataFile is consulted only after every
					// extension test fails.
					if (IsProjectFile(fileName))
					{
						openAs = OpenAs.Project;
					}
					else if (IsCodeFile(fileName))
					{
						openAs = OpenAs.Code;
					}
					else if (IsTextFile(fileName))
					{
						openAs = OpenAs.Text;
					}
					else if (IsHtmlFile(fileName))
					{
						openAs = OpenAs.Html;
					}
					else if (IsPdfFile(fileName))
					{
						openAs = OpenAs.Pdf;
					}
					else if (IsRtfFile(fileName))
					{
						openAs = OpenAs.RichText;
					}
					else if (IsWordFile(fileName))
					{
						openAs = OpenAs.Word;
					}
					else if (IsPowerPointFile(fileName))
					{
						openAs = OpenAs.PowerPoint;
					}
					else if (IsExcelFile(fileName))
					{
						openAs = OpenAs.Excel;
					}
					else if (IsListingFile(fileName))
					{
						openAs = OpenAs.Listing;
					}
					else if (IsLogFile(fileName))
					{
						openAs = OpenAs.Log;
					}
					else if (IsDataFile(fileName))
					{
						openAs = OpenAs.Data;
					}
					else if (IsVbsFile(fileName))
					{
						openAs = OpenAs.Vbs;
					}
				}
				return openAs;
			}

			/// <summary>
			/// Adds the item named by on to the project, or returns the element already there after
			/// telling the user. An Auto request is resolved from the name, and a name with no
			/// recognized kind is still added as a plain text external file. App.mainform must be
			/// set, because it is used without a null check.
			/// </summary>
			internal static Element AddExistingItem(OpenName on, OpenAs openFileAs)
			{
				if (on == null)
				{
					throw new ArgumentNullException("fileName");
				}

				Element f = null;
				bool bValidOpenName = true;
				string oname = on.ToString();
				// The duplicate check uses the name's full string form.
				if (App.mainform.project != null)
				{
					f = App.mainform.project.FindFileElement(oname);
					if (f != null)
					{
						App.mainform.ShowFileExistsInProjectDialog();
						return f;
					}
				}
				if (openFileAs == OpenAs.Auto)
				{
					openFileAs = DetermineOpenAs(oname);
					if (openFileAs == OpenAs.Auto)
					{
						bValidOpenName = false;
					}
				}
				bool openSilently = true;
				if (bValidOpenName)
				{
					switch (openFileAs)
					{
						case OpenAs.Data:
							f = App.mainform.AddExistingData(on, ref openSilently, true);
							break;
						case OpenAs.Code:
							f = App.mainform.AddExistingCode(on);
							break;

						case OpenAs.Project:
							f = App.mainform.OpenExistingProject(on);
							break;

						case OpenAs.Text:
							f = AddExternalFile(oname, ExternalFileType.TextFile);
							break;

						case OpenAs.Html:
							f = AddExternalFile(oname, ExternalFileType.HtmlFile);
							break;

						case OpenAs.Pdf:
							f = AddExternalFile(oname, ExternalFileType.PDFFile);
							break;

						case OpenAs.RichText:
							f = AddExternalFile(oname, ExternalFileType.RichTextFile);
							break;

						case OpenAs.Word:
							f = AddExternalFile(oname, ExternalFileType.WordFile);
							break;

						case OpenAs.Excel:
							f = AddExternalFile(oname, ExternalFileType.ExcelFile);
							break;

						case OpenAs.PowerPoint:
							f = AddExternalFile(oname, ExternalFileType.PowerPointFile);
							break;

						case OpenAs.Listing:
							f = AddExistingListing(oname);
							break;

						case OpenAs.Log:
							f = AddExistingLog(oname);
							break;

						case OpenAs.Vbs:
							f = AddExternalFile(oname, ExternalFileType.VbsFile);
							break;

						// Any kind without a case here leaves f null.
						default:
							break;
					}
				}
				else 
				{
					f = AddExternalFile(oname, ExternalFileType.TextFile);
				}

				return f;
			}

			/// <summary>
			/// Listings, like logs below, are added as plain text external files.
			/// </summary>
			internal static Element AddExistingListing(string fileName)
			{
				return AddExternalFile(fileName, ExternalFileType.TextFile);
			}

			internal static Element AddExistingLog(string fileName)
			{
				return AddExternalFile(fileName, ExternalFileType.TextFile);
			}

			/// <summary>
			/// True for .seg or .egp in any letter case; a null name throws.
			/// </summary>
			public static bool IsProjectFile(string fileName)
			{
				bool isvalid = false;
				
				if (fileName == null)
				{
					throw new ArgumentNullException("fileName");
				}

				if (FileHasExtension(fileName, "seg"))
				{
					isvalid = true;
				}
				else if (FileHasExtension(fileName, "egp"))
				{
					isvalid = true;
				}

				return isvalid;
			}

			public static bool IsCodeFile(string fileName)
			{
				if (fileName == null)
				{
					throw new ArgumentNullException("fileName");
				}

				return FileHasExtension(fileName, "garretra");
			}

			public static bool IsDataFile(string fileName)
			{
				if (fileName == null)
				{
					throw new ArgumentNullException("fileName");
				}

				// Stays false for any namespace that has no case below.
				bool isvalid = false;

				// Database namespaces always count as data. MetaServer items count when they are datasets
				// or tables, and MetaServer and local files count only if DmBridge says so.
				switch (OpenName.GetNamespace(fileName))
				{
					case OpenName.eNamespace.PostgreSQL:
					case OpenName.eNamespace.SAP:
					case OpenName.eNamespace.Teradata:
					case OpenName.eNamespace.MicrosoftSQLServer:
					case OpenName.eNamespace.Oracle:
						isvalid = true;
						break;
					case OpenName.eNamespace.MetaServer:
						GARRETRA.EG.SDS.Model.OpenName sdson = new GARRETRA.EG.SDS.Model.OpenName(fileName);
						if (sdson.Type == typeof(GARRETRA.EG.SDS.Model.Dataset))
						{
							isvalid = true;
						}
						else if (sdson.Type == typeof(GARRETRA.EG.SDS.Model.BoundDataset))
						{
							isvalid = true;
						}
						else if (sdson.Type == typeof(GARRETRA.EG.SDS.Model.Table))
						{
							isvalid = true;
						}
						else if (sdson.Type == typeof(GARRETRA.EG.SDS.Model.File))
						{
							isvalid = DmBridge.IsADataFile(fileName);
						}
						break;
					case OpenName.eNamespace.Local:
					case OpenName.eNamespace.Garretra7bdat:
						isvalid = DmBridge.IsADataFile(fileName);
						break;
				}
				return isvalid;
			}

			/// <summary>
			/// Accepts four plain-text extensions in any letter case. A null name reaches
			/// FileHasExtension, which throws ArgumentNullException.
			/// </summary>
			public static bool IsTextFile(string fileName)
			{
				if (FileHasExtension(fileName, "txt"))
				{
					return true;
				}
				if (FileHasExtension(fileName, "csv"))
				{
					return true;
				}
				if (FileHasExtension(fileName, "asc"))
				{
					return true;
				}
				if (FileHasExtension(fileName, "tab"))
				{
					return true;
				}

				return false;
			}

			/// <summary>
			/// .htm is tried before .html; either one gives true.
			/// </summary>
			public static bool IsHtmlFile(string fileName)
			{
				bool isvalid = false;
				
				isvalid = FileHasExtension(fileName, "htm");
				if (isvalid == false)
				{
					isvalid = FileHasExtension(fileName, "html");
				}
				return isvalid;
			}

			public static bool IsPdfFile(string fileName)
			{
				return FileHasExtension(fileName, "pdf");
			}

			public static bool IsRtfFile(string fileName)
			{
				return FileHasExtension(fileName, "rtf");
			}

			public static bool IsWordFile(string fileName)
			{
				return FileHasExtension(fileName, "doc");
			}

			public static bool IsPowerPointFile(string fileName)
			{
				return FileHasExtension(fileName, "ppt");
			}

			public static bool IsExcelFile(string fileName)
			{
				return FileHasExtension(fileName, "xls");
			}

			public static bool IsListingFile(string fileName)
			{
				return FileHasExtension(fileName, "lst");
			}

			public static bool IsLogFile(string fileName)
			{
				return FileHasExtension(fileName, "log");
			}

			public static bool IsVbsFile(string fileName)
			{
				if (fileName == null)
				{
					throw new ArgumentNullException("fileName");
				}

				return FileHasExtension(fileName, "vbs");
			}

			/// <summary>
			/// The extension after the last dot, ignoring case. "notes.thtml" does not match "html",
			/// and "x.htm" fails for "html" but passes for "htm", which IsHtmlFile checks first.
			/// </summary>
			public static bool FileHasExtension(string fileName, string extension)
			{
				if (fileName == null)
				{
					throw new ArgumentNullException("fileName");
				}

				// ToUpper uses the current culture. The dot is added here, so the extension must
				// be passed without it: "seg", not ".seg".
				string upperName = fileName.ToUpper();
				string upperExt = extension.ToUpper();
				if (upperName.EndsWith("." + upperExt))
				{
					return true;
				}
				return false;
			}

			// helper method for AddExisting* members
			public static Element AddExternalFile(string fileName, ExternalFileType fileType)
			{
				// With no project open, a new one is opened first. If that still leaves no
				// project, or there is no main form, null is returned and nothing is added.
				if (App.mainform != null)
				{
					if (App.mainform.CurrentProject == null)
					{
						App.OpenNewProject();
					}
					if (App.mainform.CurrentProject != null)
					{
						// The new element is created in the main form's active container and then
						// added to the current project.
						ExternalFile extFile = new ExternalFile(fileName, fileType, App.mainform.ActiveContainer);		
						App.mainform.CurrentProject.AddElement(extFile);

						return extFile;
					}
				}
				return null;
			}

			/// <summary>
			/// Builds one ParentedLabel per line, in the sorted list's key order; an empty list
			/// gives "".
			/// </summary>
			public static string GetDeleteString(SortedList sl)
			{
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < sl.Count; i++)
				{
					Element e = sl.GetByIndex(i) as Element;

					sb.AppendFormat("{0}{1}",
						e.ParentedLabel,
						System.Environment.NewLine);
				}
				return sb.ToString();
			}
		}
        

		#region Custom Exception Handler
		/// <summary>
		/// Handles exceptions from the Windows Forms thread: it traces them, shows the error dialog
		/// through DialogRunner, and exits the application when the user chooses to abort.
		/// </summary>
		internal class CustomExceptionHandler
		{
			#region ThreadException WinForms Handler
			public void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
			{
				Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "CustomExceptionHandler.OnThreadException() - Entering", AppTraceSwitch.DisplayName);

                Trace.WriteLineIf(AppTraceSwitch.TraceError, "*** Unhandled Thread Exception", AppTraceSwitch.DisplayName);
			    if (t != null && t.Exception != null) 
			    {
				    Trace.WriteLineIf(AppTraceSwitch.TraceError , UtilityFunctions.DeepExceptionToString(t.Exception), AppTraceSwitch.DisplayName);
			    }

				DialogResult result = DialogResult.Cancel;
				
				// If showing the dialog itself throws, a plain message box is tried, and the
				// application exits whatever that box returns.
				try
				{
					result = ShowThreadExceptionDialog(t.Exception);
				}
				catch
				{
					try
					{
						MessageBox.Show("Fatal Error", "Fatal Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);
					}
					finally
					{
						Application.Exit();
					}
				}

				Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "CustomExceptionHandler.OnThreadException() - Leaving", AppTraceSwitch.DisplayName);

				// Only Abort exits; Ignore, or the default Cancel, returns control to the message
				// loop.
				if (result == DialogResult.Abort)
				{
					Application.Exit();
				}
			}

			/// <summary>
			/// Carries the exception to the callback and the user's choice back out, since the
			/// WaitCallback run by DialogRunner returns nothing.
			/// </summary>
			class ThreadExceptionState
			{
				Exception _exception;
				DialogResult _dialogResult;

				public ThreadExceptionState(Exception exception)
				{
					_exception = exception;
				}

				public Exception Exception { get { return _exception; } }

				public DialogResult DialogResult 
				{
					get { return _dialogResult; }
					set { _dialogResult = value; }
				}
			}
			
			/// <summary>
			/// tes.DialogResult is read after RunOnAnStaThread returns; if the callback never set
			/// it, the enum's default value is returned, which OnThreadException does not treat as
			/// Abort.
			/// </summary>
			DialogResult ShowThreadExceptionDialog(Exception e)
			{
				Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "CustomExceptionHandler.ShowThreadExceptionDialog() - Entering", AppTraceSwitch.DisplayName);

				ThreadExceptionState tes = new ThreadExceptionState(e);
				DialogRunner dr = new DialogRunner(tes, new WaitCallback(MarshaledShowThreadExceptionDialog));
				dr.RunOnAnStaThread();

				Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "CustomExceptionHandler.ShowThreadExceptionDialog() - Leaving", AppTraceSwitch.DisplayName);
			
				return tes.DialogResult;
			}

			void MarshaledShowThreadExceptionDialog(object state)
			{
				ThreadExceptionState args = (ThreadExceptionState)state;
				Exception exception = args.Exception;

				Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "CustomExceptionHandler.MarshaledShowThreadExceptionDialog() - Entering", AppTraceSwitch.DisplayName);

				string messageTitle = "";
				string messageText = "";
				try
				{
					ResourceManager rm = new ResourceManager("GARRETRA.EG.SEGuide.Strings", Assembly.GetExecutingAssembly());
					messageTitle = rm.GetString("AppErrorTitle");
					messageText = rm.GetString("AppErrorText");
				}
				catch {}

				// Uses the same built-in fallback pair as MarshaledAppDomainUEHandler when the
				// resource title is missing.
				if (messageTitle == null || messageTitle == string.Empty)
				{
					messageTitle = "Application Error";
					messageText = "Enterprise Guide has encountered an unexpected error; click Show Details for more information.";
				}

				// Unlike the AppDomain handler, the sixth argument here is true and no owner
				// window is passed to ShowDialog.
				UtilErrorDialog dialog = new UtilErrorDialog(
					messageTitle,
					messageText,
					string.Format("{0}\n\n{1}", exception.GetType().ToString(), exception.Message),
					UtilErrorDialog.UseFlags.MOREINFO,
					true,
					true,
					exception,
					EExceptionType.FATAL);

				dialog.StartPosition = FormStartPosition.CenterParent;

				dialog.ShowDialog();

				Trace.WriteLineIf(AppTraceSwitch.TraceVerbose, "CustomExceptionHandler.MarshaledShowThreadExceptionDialog() - Leaving", AppTraceSwitch.DisplayName);

				// The error dialog's OK maps to Abort, which makes OnThreadException exit; any
				// other result maps to Ignore and the program keeps running.
				args.DialogResult = (dialog.DialogResult == UtilErrorDialog.EDialogResult.OK) ? DialogResult.Abort : DialogResult.Ignore;
			}

			#endregion
		}
		#endregion
	}
}
