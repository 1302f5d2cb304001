using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Globalization;
using GARRETRA.EG.AddIns.Management;
using GARRETRA.EG.AddIns.Consumers;
using GARRETRA.EG.Controls;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.SDS.Model;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.DataAccess.Credentials;
using GARRETRA.EG.DataAccess.OpenDialogs;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.StoredProcesses.UI;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using System.Runtime.Serialization.Formatters.Soap;

namespace GARRETRA.EG.SEGuide
{
	#region MainForm class
	/// <summary>
	/// MainForm UI entity.  This is the top-level form for the application.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form, IDataModelFactory
	{
		#region Methods


		#region Other Utilities

		/// <summary>
		/// Fix up the file name to meet the needs of the underlying file system
		/// for data sets.
		/// </summary>
		/// <param name="name">The file name for the data</param>
		/// <param name="numSuffix">A counter. If greater than zero, suffix the name with the
		/// string representation of the number. Used to create a unique data set name.</param>
		/// <param name="extension">The file extension for the data type</param>
		/// <param name="message">A message to return to to the caller that describes the name change.</param>
		/// <returns></returns>
		private string ValidateFileName(string name, int numSuffix, string extension, out string message)
		{
			message = string.Empty;
			if (name == null)
			{
				return null; 
			}
			if (extension == null)
			{
				return null;
			}

			//NumCounter Suffixes are limited to maxValue of a 32 bit int => 2 147 483 647
			//To preserve the rest of the original name, we remove the trailing n characters, where n is the length of the suffix to be added,
			//and then add the suffix. This will keep the suffix counter less than the supplied limit,
			//allowing data sets to be distinct.
			string numSuffixStr = String.Empty;
			if (numSuffix > 0)
			{
				//do not use the current user culture
				//here as InvariantCulture to avoid ANY localized charecters in the return string.
				numSuffixStr = Convert.ToString(numSuffix, CultureInfo.InvariantCulture);
			}
			//Check for SD2
			if (extension.ToUpper().EndsWith("SD2"))
			{
				//change to GARRETRA valid name, don't truncate
				
				//uses max length of 8 which conforms to SD2 name restrictions
				string newNameSd2 = UtilityFunctions.GetValidGARRETRAName(name, 8);

				//truncate the orignial GARRETRA6 name per numCounterLength
				//improved logic to only truncate the name when the length of the suffix is equal or less than the length of the returned name
				if (numSuffixStr.Length <= newNameSd2.Length)
				{
					newNameSd2 = newNameSd2.Substring(0, (newNameSd2.Length - numSuffixStr.Length));
					newNameSd2 += numSuffixStr;
				}

				if (newNameSd2 != name)
				{
					message = String.Format(resStrings.GetString("InvalidSd2WithSuggestion"), name, newNameSd2);
					name = newNameSd2;
				}
			}
			//Check for Garretra7bdat
			else if (extension.ToUpper().EndsWith("GARRETRA7BDAT"))
			{
				//change to GARRETRA valid name don't truncate,  
				//uses default max length (32)
				string newNameGarretra7bdat = UtilityFunctions.GetValidGARRETRAName(name, 32);

				//truncate the orignial GARRETRA7 name per numCounterLength
				//improved logic to only truncate the name when the length of the suffix is equal or less than the length of the returned name
				if (numSuffixStr.Length <= newNameGarretra7bdat.Length)
				{
					newNameGarretra7bdat = newNameGarretra7bdat.Substring(0, (newNameGarretra7bdat.Length - numSuffixStr.Length));
					newNameGarretra7bdat += numSuffixStr;
				}

				if (newNameGarretra7bdat != name)
				{
					message = String.Format(resStrings.GetString("InvalidGarretra7bdatWithSuggestion"), name, newNameGarretra7bdat);
					name = newNameGarretra7bdat;
				}
			}
			//Check for Dbase Files
			//For now we check for these are DBF or DB.  
			//If this changes, see the openDialog.cs file for a list of aliases
			//	that need to be dealt with as well.
			else if (extension.ToUpper().EndsWith("DBF") ||
				extension.ToUpper().EndsWith("DB"))
			{
				//Dbase only allows 8 chars
				string newNameDbase = name.Substring(0, Math.Min(8, name.Length));
						
				//truncate the orignial Dbase name per numCounterLength
				//improved logic to only truncate the name when the length of the suffix is equal or less than the length of the returned name
				if (numSuffixStr.Length <= newNameDbase.Length)
				{
					newNameDbase = newNameDbase.Substring(0, (newNameDbase.Length - numSuffixStr.Length));
					newNameDbase += numSuffixStr;
				}

				if (newNameDbase != name)
				{
					message = String.Format(resStrings.GetString("InvalidDbfWithSuggestion"), name, newNameDbase);
					name = newNameDbase;
				}
			}

			return name;
		}
		
		/// <summary>
		/// Determine if a filter shows text data files
		/// </summary>
		/// <param name="filters">The entire filter string</param>
		/// <param name="filterIndex">1-based index of the filter</param>
		/// <returns>True if this filter describes a text file filter, false otherwise</returns>
		private bool IsFilterSpaceDelimitedText(string filters, int filterIndex)
		{
			bool isText = false;

			char[]   pipeChar = { '|' };

			string[]	individualFilters = filters.Split( pipeChar );
			string[]	spaceTextFilters = FODStrings.GetString( "Filter.TextSpace" ).Split( pipeChar );
			
			// need to work with 0-based filter
			--filterIndex;

			// need to get the zero-based index of the description
			// the filter
			filterIndex *= 2;

			// bounds checking
			if ( filterIndex >= 0 && filterIndex + 1 <= individualFilters.GetUpperBound(0) && spaceTextFilters.GetUpperBound(0) == 1 )
			{
				if ( individualFilters[filterIndex] == spaceTextFilters[0] && individualFilters[filterIndex + 1] == spaceTextFilters[1] )
				{
					isText = true;
				}
			}
			else
			{
				Trace.WriteLine("Probable resource problem with Filter.TextSpace");
			}

			return isText;
		}
		#endregion

		#region Project Utilities

		private bool SaveAsProject()
		{
			bool success = true;
			string fileName = string.Empty;
			
			if ( project == null )
			{
				return false;
			}

			// flush all element views - the user may have left an
			// element view in an edit mode
			success = FlushAllElementViews(true);
			if (success)
			{
				success = ResolveAllTempData();
			}

			// save the project
			if (success)
			{
				FODType fodType;
				int index;

				fileName = GetSaveAsPath(filters.ProjectSaveFilters,
					project.Label + ".egp",
					project.Label,
					false,
					false,
					false,
					out fodType,
					out index);
				if (fileName == null || fileName.Length == 0)
				{
					success = false;
				}
			}

			if (success)
			{
				Cursor prevCursor = Cursor.Current;
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					EGStatusBar.Message = String.Format(resStrings.GetString("ProjectSaveStatusBarMessageFmt"), project.Label);
					success = project.SaveAs(fileName);
				}
				catch (Exception e)
				{
					success = false;

					using (UtilErrorDialog eDlg = new UtilErrorDialog(
						appName, 
						resStrings.GetString("FileSaveError"), 
						e.Message,
						ExceptionTypes.DEFAULT,
						false, 
						true, 
						e, 
						EExceptionType.CurrentMethod))
					{
						eDlg.ShowDialog();
						Trace.WriteLine("Error saving project");
						for (Exception inner = e; inner != null; inner = inner.InnerException)
						{
							Trace.WriteLine(inner.ToString());
						}
					}
				}
				finally
				{
					Cursor.Current = prevCursor;
					EGStatusBar.Message = String.Empty;
				}
			}

			if (success)
			{
				mru.Add(project.FileName);
				this.Text = appName + " - " + new GARRETRA.EG.SDS.Model.OpenName(project.FileName).DisplayName;
			}

            if (!success)
            {
                string cleanSaveMsg = (string) resStrings.GetObject("UserCancelledSave");

                EGMessageBox.Show(
                    this,
                    cleanSaveMsg, 
                    appName, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning);
            }
			return success;
		}

		/// <summary>
		/// Closes the current project.
		/// </summary>
		/// <returns></returns>
		private bool CloseProject()
		{
			if (project == null)
			{
				return true;
			}

			bool ret = true;

			if (jobManager.ActiveJobCount > 0)
			{
				using (StopJobForm stopJobForm = new StopJobForm(jobManager))
				{
					stopJobForm.ShowDialog();
					if (jobManager.ActiveJobCount > 0)
					{
						EGMessageBox.Show(
							this,
							resStrings.GetString("CantCloseProjectWhenJobsAreRunning",CultureInfo.CurrentUICulture),
							appName,
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
						ret = false;
					}
				}
			}

			if (ret)
			{
				ret = CloseAllElementViews();
			}

			if (ret)
			{
				// ask user if they want to save the project
				if (project.IsDirty || pcsFlowView.IsDirty)
				{
					string msg = string.Format(resStrings.GetString("SaveProjectChanges"), project.Label);
					DialogResult res;
					if (LanguageSwitcher.IsCurrentCultureRTL)
						res = MessageBox.Show(this, msg, appName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
					else
						res = MessageBox.Show(this, msg, appName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

					if (res == DialogResult.Cancel)
						ret = false;
					else if (res == DialogResult.No)
						ret = true;
					else if (res == DialogResult.Yes)
						ret = SaveProject();
				}
			}

			if (ret)
			{
				CleanUpAfterProject();
			}

			return ret;
		}

		private void CleanUpAfterProject()
		{
			activeData = null;
			_lastOutputDataAdded = null;

			if (project == null)
			{
				return;
			}

			//Close View of the project.
			prjTreeView.RemoveProject();
			pcsFlowView.RemoveProject();

			//remove events.
			UnsubsribeToProjectCollectionEvents(project);

			this.Text = appName;
			CloseAllElementViews();
			project.Dispose();
			project = null;
			
			UpdateActiveDataCombo(true);
		}
		#endregion

		#region Subscribe and unsubscribe

		internal void SubsribeToProjectCollectionEvents(ProjectCollection pc)
		{
			if (pc == null)
			{
				throw new ArgumentNullException("pc");
			}

			pc.ElementDeleted += OnElementRemoved;
			pc.ElementRenamed += OnElementRenamed;
			pc.ElementAdded += OnElementAdded;
			pc.ProjectBeingSaved += OnProjectBeingSaved;
			pc.ProjectOpened += OnProjectOpening;
			pc.CanDownloadBigFile += OnCanDownloadBigFile;
			pc.ObjectDropped += OnObjectDropped;
			pc.ElementToBeDeleted += OnElementToBeDeleted;
		}

		internal void UnsubsribeToProjectCollectionEvents(ProjectCollection pc)
		{
			if (pc == null)
			{
				throw new ArgumentNullException("pc");
			}
			pc.ElementDeleted -= OnElementRemoved;
			pc.ElementRenamed -= OnElementRenamed;
			pc.ElementAdded -= OnElementAdded;
			pc.ProjectBeingSaved -= OnProjectBeingSaved;
			pc.ProjectOpened -= OnProjectOpening;
			pc.CanDownloadBigFile -= OnCanDownloadBigFile;
			pc.ObjectDropped -= OnObjectDropped;
			pc.ElementToBeDeleted -= OnElementToBeDeleted;
		}
		
		/// <summary>
		/// Loads user options that are stored in the file system
		/// </summary>
		private void LoadOptions(GARRETRA.EG.Utilities.EGOptions theOptions)
		{
			Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.LoadOptions() - Entering.", App.AppTraceSwitch.DisplayName);

			options = theOptions;
                
			Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.LoadOptions() - Handling default server.", App.AppTraceSwitch.DisplayName);
			if (options.DefaultServer == string.Empty)
			{
				Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.LoadOptions() - default server is not set.", App.AppTraceSwitch.DisplayName);
				Server server = null;
				//search for a local server
				Server localServer = null;
				try
				{
					localServer = broker.LocalServer;
				}
				catch (Exception)
				{
					Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.LoadOptions() - no local server.", App.AppTraceSwitch.DisplayName);
				}

				if (localServer != null)
				{
					server = localServer;						
				}
				else //otherwise conect to first server alphabetically
				{
					try
					{
						if (broker.Root.Servers.Count > 0)
						{
							server = broker.Root.Servers[0] as Server;
						}
						else
						{
							Trace.WriteLineIf(App.AppTraceSwitch.TraceError, "MainForm.LoadOptions() - broker found no servers.", App.AppTraceSwitch.DisplayName);	
						}

					}
					catch (Exception)
					{
					}
				}
				if (server != null)
				{
					Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.LoadOptions() - setting new default server.", App.AppTraceSwitch.DisplayName);
					options.DefaultServer = server.Name;
					options.ActiveRepository = server.Repository;

					Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, String.Format("DefaultServer={0}",options.DefaultServer), App.AppTraceSwitch.DisplayName);
             
					Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, String.Format("ActiveRepository={0}",options.ActiveRepository), App.AppTraceSwitch.DisplayName);
				}
			}

			options.OptionEvent += OptionEventHandler;

			Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.LoadOptions() - Leaving.", App.AppTraceSwitch.DisplayName);
		}
		private void SaveOptions()
		{
			if (options == null)
			{
				return;
			}


			options.CredentialPersistMode = CredentialManager.DefaultPersistMode;
			options.CredentialsLocalAlgorithm = CredentialManager.LocalAlgorithm;

			try
			{
				options.Save();
			}
			catch (Exception ex)
			{
				EGMessageBox.Show("Failed to save options: " + ex.Message);
			}
		}

		public void OptionEventHandler(object sender, OptionEventArgs e)
		{
			switch(e.EventType)
			{
				case OptionEventType.TabbedMDITabs:
					EnableTabbedMDIDocuments(options.TabbedDocuments);
					break;
				case OptionEventType.ActiveRepository:
					GetSDSCollections();
					if (project != null)
					{
						project.Repository = options.ActiveRepository;
						string msg = resStrings.GetString("ProjectRepositoryChanged");

                        EGMessageBox.Show(this, msg, appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					break;
				case OptionEventType.DefaultServer:
					if (project != null)
					{	
						project.DefaultServer = options.DefaultServer;
					}					
					break;
				case OptionEventType.CredentialsPersist:
					CredentialManager.DefaultPersistMode = options.CredentialPersistMode;
					break;
			}
		}

		#endregion Suscribe and unsubscribe to events


		#region Serializing and deserializing app data

		// MRU
		/// <summary>
		/// Loads the MRU list from MRU data file
		/// </summary>
		private void LoadMRU()
		{
			System.IO.FileStream fs = null;
			string fileName = EGEnvironment.ApplicationDataFolder + @"\mru.xml";
			try
			{
				fs	= new System.IO.FileStream(fileName, FileMode.Open);					
				SoapFormatter formatter = new SoapFormatter();
				mru = (MRU) formatter.Deserialize(fs);
			}
			catch (Exception)
			{
			}
			finally
			{
				if (mru == null)
				{
					mru = new MRU();
				}
				if (fs != null)
					fs.Close();
			}
		}

		/// <summary>
		/// Saves the MRU list to MRU data file
		/// </summary>
		private void SaveMRU()
		{
			if (mru == null)
			{
				return;
			}
			
			System.IO.FileStream fs	= null;

			string fileName = EGEnvironment.ApplicationDataFolder + @"\mru.xml";

			try
			{
				if (!Directory.Exists(EGEnvironment.ApplicationDataFolder))
				{
					Directory.CreateDirectory(EGEnvironment.ApplicationDataFolder);
				}

				fs	= new System.IO.FileStream(fileName, FileMode.Create);					
				System.Runtime.Serialization.Formatters.Soap.SoapFormatter formatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
				formatter.Serialize(fs, mru);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (fs != null)
					fs.Close();
			}
		}

		private void LoadTaskInfo()
		{
			System.IO.FileStream fs = null;
			try
			{
				fs = new System.IO.FileStream(EGEnvironment.ApplicationDataFolder + @"\taskinfo.xml", FileMode.Open);					
				SoapFormatter formatter = new SoapFormatter();
				taskinfo = (TaskDisplay) formatter.Deserialize(fs);
			}
			catch (Exception)
			{
			}
			finally
			{
				if (taskinfo == null)
				{
					taskinfo = new TaskDisplay();
				}

				if (fs != null)
					fs.Close();
			}
		}
		private void SaveTaskInfo()
		{
			if (taskinfo == null)
			{
				return;
			}
			
			System.IO.FileStream fs	= null;
			
			try
			{
				if (!Directory.Exists(EGEnvironment.ApplicationDataFolder))
				{
					Directory.CreateDirectory(EGEnvironment.ApplicationDataFolder);
				}

				fs	= new System.IO.FileStream(EGEnvironment.ApplicationDataFolder + @"\taskinfo.xml", FileMode.Create);					
				System.Runtime.Serialization.Formatters.Soap.SoapFormatter formatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
				formatter.Serialize(fs, taskinfo);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (fs != null)
					fs.Close();
			}
		}

		// Settings
		/// <summary>
		/// Loads the settings from the settings data file
		/// </summary>
		private void LoadSettings()
		{
			System.IO.FileStream fs = null;
			try
			{
				fs	= new System.IO.FileStream(EGEnvironment.ApplicationDataFolder + @"\settings.xml", FileMode.Open);					
				SoapFormatter formatter = new SoapFormatter();
				settings = (Settings) formatter.Deserialize(fs);
			}
			catch (Exception)
			{
			}
			finally
			{
				if (settings == null)
				{
					settings = new Settings();
					//don't see mainform unless maximized
					base.WindowState = FormWindowState.Maximized;
				}
				else
				{
					base.WindowState = settings.MainFormWindowState;

					if (settings.MainFormWindowState == FormWindowState.Normal)
					{
						// The saved place and size stand: no default start position moves the window and no
						// scaling to the font (AutoScaleBaseSize) widens it when it loads.
						base.StartPosition = FormStartPosition.Manual;
						base.AutoScale = false;
						base.Size      = new  System.Drawing.Size(settings.MainFormWidth, settings.MainFormHeight);
						base.Location  = new  System.Drawing.Point(settings.MainFormLeft, settings.MainFormTop);
					}
				}
				if (fs != null)
					fs.Close();
			}
		}
		/// <summary>
		/// Saves the settings to the settings data file
		/// </summary>
		private void SaveSettings()
		{
			if (settings == null)
			{
				return;
			}

			System.IO.FileStream fs = null;

			settings.MainFormWindowState = base.WindowState;
			if (settings.MainFormWindowState == FormWindowState.Minimized)
			{
				settings.MainFormWindowState = FormWindowState.Maximized;
			}
			else if (settings.MainFormWindowState == FormWindowState.Normal)
			{
				settings.MainFormLeft = base.Location.X;
				settings.MainFormTop = base.Location.Y;
				settings.MainFormHeight = base.Size.Height;
				settings.MainFormWidth = base.Size.Width;
			}

			try
			{
				if (!Directory.Exists(EGEnvironment.ApplicationDataFolder))
				{
					Directory.CreateDirectory(EGEnvironment.ApplicationDataFolder);
				}

				fs	= new System.IO.FileStream(EGEnvironment.ApplicationDataFolder + @"\settings.xml", FileMode.Create);					
				SoapFormatter formatter = new SoapFormatter();
				formatter.Serialize(fs, settings);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (fs != null)
					fs.Close();
			}
		}
		#endregion Serializing app data methods

		#region Menu handling methods

		private void UpdateAddinTaskMenu()
		{
			if (_addinLibrarian != null)
			{
				_addinLibrarian.Dispose();
			}

			_addinLibrarian = new Librarian(taskReg, barManager, Task_Click, OnMenuItemSelected, resStrings);


			if (mnuAddIn.Items.Count > 1)
			{
				mnuAddIn.Items.RemoveRange(1, mnuAddIn.Items.Count - 1);
			}
			if (_addinLibrarian.InitializeAddinMenus() &&
				_addinLibrarian.AddInMenuItems.Items.Count > 0)
			{
				//add this after the clear handles the case where
				// there are no items for a selected element
				BarItem separator = new BarItem("-");
				barManager.Items.Add(separator);
				mnuAddIn.Items.Add(separator);

				// add the menu items to the Add-Ins menu
				mnuAddIn.MergeItems(_addinLibrarian.AddInMenuItems);
			}
		}

		private void InitializeTaskMenus()
		{
			if(_taskLibrarian!=null)
			{
				_taskLibrarian.Dispose();
			}
			_taskLibrarian = new Librarian(taskReg,barManager,Task_Click,OnMenuItemSelected,resStrings);

			if (_taskLibrarian.InitializeTaskMenus())
			{
				if (_taskLibrarian.GraphMenuItems.Items.Count > 0)
				{
					mnuGraph.MergeItems(_taskLibrarian.GraphMenuItems);
				}
				else
				{
					//hide the graph menu item
					mnuGraph.Visible = false;
				}
				if (_taskLibrarian.DataMenuItems.Items.Count > 0)
				{
					mnuData.MergeItems(_taskLibrarian.DataMenuItems);
				}
				if (_taskLibrarian.SummarizeMenuItems.Items.Count > 0)
				{
					mnuSummarize.MergeItems(_taskLibrarian.SummarizeMenuItems);
				}
				else
				{
					//hide the summarize menu item
					mnuSummarize.Visible = false;
				}
				if (_taskLibrarian.AnalyzeMenuItems.Items.Count > 0)
				{
					mnuAnalyze.MergeItems(_taskLibrarian.AnalyzeMenuItems);
				}
				else
				{
					//hide the analyze menu item
					mnuAnalyze.Visible = false;
				}
			}
			else
			{
				//partial task menus are better than none at all
				mnuAnalyze.MergeItems(_taskLibrarian.AnalyzeMenuItems);
				mnuGraph.Visible = false;
				mnuSummarize.Visible = false;
			}
		}

		/// <summary>
		/// Event handler fires when a task from the task menu -
		/// will eventually call the LaunchTask methods to
		/// start the actual task.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Task_Click (object sender, EventArgs e)
		{
			BarItem mi = sender as BarItem;
			if (mi != null)
			{
				// get the TaskRegItem for the Tag of this MenuItem
				// use that to tell the main to launch that task
				LaunchTask((Guid) mi.Tag);
			}
		}
		#endregion

		#endregion Methods
	}
	#endregion MainForm class
}
