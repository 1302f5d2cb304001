/*
 * Sets up the main window's docked views and drives the project lifecycle: creating a blank
 * project, opening an existing one (converting a .seg file to a new .egp first), and saving it.
 * Each Initialize helper places one view control inside a fill-docked panel, wires its events to
 * form handlers and, for most views, mirrors it for right-to-left cultures. Creating and opening
 * both need CloseProject to return true and a valid default server before a new ProjectCollection
 * is built, added to the tree and flow views and subscribed to. The project field is the shared
 * state that every path reads or replaces. Saving flushes views and temporary data before writing
 * and falls back to SaveAsProject when the project has no file name or is read-only; both save
 * dialogs share HandleIsFileOK to check the chosen name before it is accepted.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using EGControls = GARRETRA.EG.Controls;
using JobManagement = GARRETRA.EG.JobManagement;
using ProjectElements = GARRETRA.EG.ProjectElements;
using SDSModel = GARRETRA.EG.SDS.Model;
using SDSMetadata = GARRETRA.EG.SDS.Metadata;
using SDSMetadataOpenDialogsDialog = GARRETRA.EG.DataAccess.OpenDialogs.SDSDialog;
using SDSViews = GARRETRA.EG.SDS.Views;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms.Tools;
using Utilities = GARRETRA.EG.Utilities;

namespace GARRETRA.EG.SEGuide
{
	/// <summary>
	/// MainForm exports the View Layer for the application
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form, ProjectElements.IDataModelFactory
	{
		#region Private and helper methods
		/// <summary>
		/// Builds the job spy view only when the job manager's trace spy is verbose; otherwise the
		/// field is set to null, so any use of jobSpyView has to allow for null.
		/// </summary>
		private void InitializeJobSpyView()
		{
			if (JobManagement.JobManager.TraceInfoSpy.TraceVerbose)
			{
				// Check that we want to show the job manager spy windows...
				this.jobSpyView = new EGControls.JobSpyView();
				this.jobSpyView.Name="JobSpyView";
				this.jobSpyView.Dock = DockStyle.Fill;

				// The spy view gets its own top-level window, shown at once, rather than a place
				// in the main form's panels.
				Form frmMessageSpy = new Form();
				frmMessageSpy.Controls.Add(this.jobSpyView);
				frmMessageSpy.Show();
				frmMessageSpy.Icon = Utilities.EGCommonImages.GetIcon(Utilities.EGCommonImages.IMAGEID.EG_TASK_EXECUTE16, 16, 16);
				frmMessageSpy.Text = resStrings.GetString( "JobManagerSpyView" , CultureInfo.CurrentUICulture);
				// Every close request on the spy window is cancelled, so the user cannot close it.
				frmMessageSpy.Closing += new CancelEventHandler(HandleAlwaysCancel);

				// Hook up the job message spy view to the Job Manager event dumper...
				Trace.Listeners.Add(this.jobSpyView.TraceListener);
			}
			else
			{
				this.jobSpyView = null;
			}
		}


		/// <summary>
		/// Sets Cancel on every event it receives; it is attached to the spy window's Closing
		/// event.
		/// </summary>
		private void HandleAlwaysCancel(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
		}

		/// <summary>
		/// Docks the help view to fill helpDummyPanel, which in turn is placed in helpViewPanel;
		/// the tree, flow and task list views below use the same two-level nesting.
		/// </summary>
		protected void InitializeHelpView()
		{
			helpView.Dock = System.Windows.Forms.DockStyle.Fill;
			
			// If we are running in a Right to Left language, set the parent view to be RTL...
			if (Utilities.LanguageSwitcher.IsCurrentCultureRTL)
			{
				// Only switched on for RTL cultures; for other cultures the control keeps its
				// inherited RightToLeft value.
				helpView.RightToLeft = RightToLeft.Yes;
			}

			this.helpDummyPanel.Controls.Add(this.helpView);
			this.helpDummyPanel.Dock = DockStyle.Fill;
			this.helpDummyPanel.Name = "helpDummyPanel";
			this.helpDummyPanel.TabIndex = 0;
			this.helpViewPanel.Controls.Add(this.helpDummyPanel);
		}

		#region Initializer helpers

		/// <summary>
		/// OnProjectTreeViewEvent is subscribed before the view is placed. Mirrored is assigned the
		/// RTL flag directly, so it is set false for left-to-right cultures instead of being left
		/// unchanged.
		/// </summary>
		protected void InitializeProjectTreeView()
		{
			prjTreeView.TreeViewEvent += new EGControls.EGProjectTreeView.ProjectTreeView.TreeViewEventHandler(OnProjectTreeViewEvent);
			prjTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			// If we are running in a Right to Left language, set the parent view to be RTL...
			prjTreeView.Mirrored = Utilities.LanguageSwitcher.IsCurrentCultureRTL;
			this.prjTreeDummyPanel.Controls.Add(this.prjTreeView);
			this.prjTreeDummyPanel.Dock = DockStyle.Fill;
			this.prjTreeDummyPanel.Name = "prjTreeDummyPanel";
			this.prjTreeDummyPanel.TabIndex = 0;
			this.projectTreePanel.Controls.Add(this.prjTreeDummyPanel);
		}

		/// <summary>
		/// Sends both flow edits and run requests from the inner ProcessView to the form, then
		/// nests the flow view inside pcsFlowDummyPanel within processFlowPanel.
		/// </summary>
		protected void InitializeProcessFlowView()
		{
			pcsFlowView.ProcessView.ProcessFlowEvent += new EGControls.ProcessView.ProcessFlowEventHandler(OnProcessFlowViewEvent);
			pcsFlowView.ProcessView.ProcessRunEvent += new EGControls.ProcessView.ProcessRunEventHandler(this.OnProcessRunEvent);
			pcsFlowView.Dock = System.Windows.Forms.DockStyle.Fill;
			// If we are running in a Right to Left language, set the parent view to be RTL...
			pcsFlowView.Mirrored = Utilities.LanguageSwitcher.IsCurrentCultureRTL;
			this.pcsFlowDummyPanel.Controls.Add(this.pcsFlowView);
			this.pcsFlowDummyPanel.Dock = DockStyle.Fill;
			this.pcsFlowDummyPanel.Name = "pcsFlowDummyPanel";
			this.pcsFlowDummyPanel.TabIndex = 0;
			this.processFlowPanel.Controls.Add(this.pcsFlowDummyPanel);
		}

		/// <summary>
		/// Registers two task categories with localized headings, create tasks first and then add
		/// tasks, and passes the data tasks as additional entries.
		/// </summary>
		protected void InitializeTaskListView()
		{
			this.taskListView.AddStdTasks(resStrings.GetString("TaskCreateItemsCategory.Text"), m_stdCreateTasks);	
			this.taskListView.AddStdTasks(resStrings.GetString("TaskAddItemsCategory.Text"), m_stdOpenTasks);	
			this.taskListView.AdditionalDataTasks = m_stdDataTasks;
			this.taskListView.Name = "TaskListView";
			this.taskListView.Dock = DockStyle.Fill;
			// If we are running in a Right to Left language, set the parent view to be RTL...
			this.taskListView.Mirrored = Utilities.LanguageSwitcher.IsCurrentCultureRTL;
			this.taskListDummyPanel.Controls.Add(this.taskListView);
			this.taskListDummyPanel.Dock = DockStyle.Fill;
			this.taskListDummyPanel.Name = "taskListDummyPanel";
			this.taskListDummyPanel.TabIndex = 0;
			this.taskListPanel.Controls.Add(this.taskListDummyPanel);
		}

		/// <summary>
		/// The server, stored process and binder views all send item-open and context-menu events
		/// to the same two handlers. Unlike those other two views, the server view is not mirrored
		/// for RTL cultures here.
		/// </summary>
		protected void InitializeServerView()
		{
			this.serverView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.serverView.ItemOpened += new SDSViews.ViewEventHandler(OnSDSViewItemOpen);
			this.serverView.ApplicationName = appName;
			this.serverView.ContextMenuInvoked += new SDSViews.ViewEventHandler(OnSDSViewContextMenuInvoked);
			this.serverPanel.Controls.Add(this.serverView);
			this.serverPanel.Dock = DockStyle.Fill;
			this.serverPanel.Name = "ServerPanel";
			this.serverPanel.Message = resStrings.GetString("LoadingStatus"); // Loading...
			this.serverListViewPanel.Controls.Add(this.serverPanel);
		}

		/// <summary>
		/// Same wiring as the server view plus RTL mirroring; this panel gets no TabIndex here,
		/// unlike binderPanel.
		/// </summary>
		protected void InitializeStoredProcessView()
		{
			storedProcessView.ItemOpened += new SDSViews.ViewEventHandler(OnSDSViewItemOpen);
			storedProcessView.ApplicationName = appName;
			storedProcessView.Dock = System.Windows.Forms.DockStyle.Fill;
			storedProcessView.ContextMenuInvoked += new SDSViews.ViewEventHandler(OnSDSViewContextMenuInvoked);
			// If we are running in a Right to Left language, set the parent view to be RTL...
			storedProcessView.Mirrored = Utilities.LanguageSwitcher.IsCurrentCultureRTL;
			this.storedProcessPanel.Controls.Add(this.storedProcessView);
			this.storedProcessPanel.Dock = DockStyle.Fill;
			this.storedProcessPanel.Name = "StoredProcessPanel";

			this.storedProcessPanel.Message = resStrings.GetString("LoadingStatus"); // Loading...
			this.storedProcessViewPanel.Controls.Add(this.storedProcessPanel);
		}

		/// <summary>
		/// Same wiring as the stored process view; the host panel also shows the localized loading
		/// message.
		/// </summary>
		protected void InitializeBinderView()
		{
			this.binderView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.binderView.ItemOpened += new SDSViews.ViewEventHandler(OnSDSViewItemOpen);
			this.binderView.ApplicationName = appName;
			this.binderView.ContextMenuInvoked += new SDSViews.ViewEventHandler(OnSDSViewContextMenuInvoked);
			// If we are running in a Right to Left language, set the parent view to be RTL...
			this.binderView.Mirrored = Utilities.LanguageSwitcher.IsCurrentCultureRTL;
			this.binderPanel.Controls.Add(this.binderView);
			this.binderPanel.Dock = DockStyle.Fill;
			this.binderPanel.Name = "BinderPanel";
			this.binderPanel.TabIndex = 0;
			this.binderPanel.Message = resStrings.GetString("LoadingStatus"); // Loading...
			this.binderViewPanel.Controls.Add(this.binderPanel);
		}

		/// <summary>
		/// Changes only visibility, so the hidden cube, binder list, stored process list, new
		/// stored process and publish items stay on their menus; the window title is replaced by a
		/// fixed string.
		/// </summary>
		private void InitializeLearningEdition()
		{
			this.Text = "GARRETRA Learning Edition";

			this.mnuCube.Visible = false;
			this.mnuFileOpenOLAPCube.Visible = false;
			this.mnuViewBinderList.Visible = false;
			this.mnuViewStoredProcessList.Visible = false;
			this.mnuNewStoredProcess.Visible = false;
			this.mnuFilePublish.Visible = false;
		}
		#endregion

		#region Projects

		#region Open

		/// <summary>
		/// Open a new project
		/// </summary>
		/// <returns>True if new project succesfully opened, false otherwise</returns>
		internal bool OpenNewProject()
		{
			// Stays false unless every step completes: a refused close, a missing default server
			// or a metadata error all lead to false.
			bool bOpened = false;
			// If CloseProject returns false, the current project is kept and nothing else happens.
			if(this.CloseProject())
			{
				// Returns false before any project is built when no valid default server exists.
				if(!WeHaveAValidDefaultServer())
				{
					return false;
				}

				try
				{
					// The new collection takes the active repository and default server from
					// options.
					project = new ProjectElements.ProjectCollection();
					project.Repository = options.ActiveRepository;
					project.DefaultServer = options.DefaultServer;
					String repName = GetStoredProcessRepositoryName();
					// A null or empty name leaves StoredProcessRepository at its default; a name
					// is only returned for a connected repository.
					if(repName != null && repName.Length > 0)
					{
						project.StoredProcessRepository = repName;
					}
					// The same collection instance goes to both views and is subscribed to before
					// the data combo is refreshed.
					prjTreeView.AddProject(project);
					pcsFlowView.AddProject(project);
					SubsribeToProjectCollectionEvents(project);
					UpdateActiveDataCombo(true);
					bOpened = true;
				}
				catch (SDSMetadata.MetadataException me)
				{
					// The metadata error is traced in full, then reported with its
					// invariant-formatted error code and repository name; bOpened stays false.
					System.Diagnostics.Trace.WriteLine("MetadataException caught trying to open a new project");
					System.Diagnostics.Trace.WriteLine(Utilities.UtilityFunctions.DeepExceptionToString(me));
					// 20007	Error caught from sdsq library.\nErrorCode {0}\nRepository name: {1}\n.
					String strInvalidRepository = String.Format(this.resStrings.GetString("SdsRespoitoryError"),
						me.ErrorCode.ToString(CultureInfo.InvariantCulture),
						me.RepositoryName);
					Utilities.EGMessageBox.Show(this, strInvalidRepository, this.appName);
                }
			}

			return bOpened;
		}


		/// <summary>
		/// OpenExistingProject
		/// </summary>
		/// <param name="openName">string used to open project file</param>
		/// <returns>ProjectElements.Element representing route project element in project collection</returns>
		internal ProjectElements.Element OpenExistingProject(Utilities.OpenName openName)
		{
			// Only a null openName throws here; the exception types caught below are shown to the
			// user instead.
			if(openName == null)
			{
				throw new ArgumentNullException("openName");
			}

			// Local names use their full ToString form as the path, and all other names use
			// FileName alone.
			string filePath = openName.FileName;
			if(openName.Namespace == Utilities.OpenName.eNamespace.Local)
			{
				filePath = openName.ToString();
			}
			// The cursor is restored and the status bar cleared in finally, so this also happens
			// on the early returns inside the try.
			Cursor previousCursor = this.Cursor;
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// *.seg
				if (filePath.ToLower().EndsWith(".seg"))
				{
					// A path ending in .seg, in any letter case, is converted to a new .egp, and
					// the open step only goes ahead if that conversion succeeds.
					Utilities.EGStatusBar.Message = resStrings.GetString("MigratingProject");
					bool migrationSucceeded = false;

					// filename keeps the original path for the success message, because filePath
					// may be replaced by a cached local copy.
					string filename = filePath;
					// Starts as the Documents folder, but by the time Convert is called it holds
					// the full target .egp path.
					string migAutoSaveFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

					if(openName.Namespace == Utilities.OpenName.eNamespace.Local)
					{
						// For Local names the .seg is cached to a local file, and the converted
						// project is written to Documents under the file's base name.
						ProjectElements.LinkedFile linkedSeg = new ProjectElements.LinkedFile();
						linkedSeg.FilePath = filePath;
						linkedSeg.BinaryTransfer = true;
						linkedSeg.Cache(".seg");

						filePath = linkedSeg.LocalFilePath;
						string tmpFilename = System.IO.Path.Combine(migAutoSaveFolder, linkedSeg.FileNameNoExtension);
						// Example: a base name Sales tries Documents\Sales.egp, then Sales1.egp,
						// Sales2.egp and so on until a name that does not yet exist is found.
						migAutoSaveFolder = $"{tmpFilename}.egp";
						int nn = 1;
						while(File.Exists(migAutoSaveFolder))
						{
							migAutoSaveFolder = $"{tmpFilename}{nn}.egp";
							nn++;
						}
					}
					else
					{
						// Path of the file remains the same, extension egp, auto increment migration filename if exists
						int index = filename.ToLower().LastIndexOf(".seg");
						// Otherwise the .egp goes beside the source: C:\p\Plan.SEG becomes
						// C:\p\Plan.egp, or Plan1.egp if that exists. The EndsWith check above
						// guarantees that LastIndexOf finds the extension, so index is never -1.
						string namepart = filename.Substring(0, index);
						migAutoSaveFolder = $"{namepart}.egp";
						int n = 1;
						while(File.Exists(migAutoSaveFolder))
						{
							migAutoSaveFolder = $"{namepart}{n}.egp";
							n++;
						}
					}

					// Convert returning false and a MigrationException both leave
					// migrationSucceeded false; only the success branch points filePath at the new
					// .egp.
					ProjectElements.Migrator migrator = new ProjectElements.Migrator();
					try
					{
						if(!migrator.Convert(filePath, migAutoSaveFolder))
						{
							string strMigrationFailed = resStrings.GetString("MigrationFailed");
							Utilities.EGMessageBox.Show(this, strMigrationFailed, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						else
						{
							string strMigrationSucceeded = "MigrationSucceeded";
							string strMsg = resStrings.GetString(strMigrationSucceeded);
							string strMigrationSucceededMsg = string.Format(strMsg, filename, migAutoSaveFolder);
							Utilities.EGMessageBox.DoNotShowAgain(strMigrationSucceeded, this, strMigrationSucceededMsg, this.appName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							filePath = migAutoSaveFolder;
							migrationSucceeded = true;
						}
					}
					catch(ProjectElements.MigrationException migEx)
					{
						MessageBox.Show(migEx.Message);
					}

					// On a failed migration the current project field is returned without
					// CloseProject having been called, so the open project is left as it was.
					if(!migrationSucceeded)
					{
						return project;
					}
				}
				// We are opening an *.egp
				if(CloseProject())
				{
					//Increasing likely hood of the EGStatusBar resetting to "opening project..."
					Application.DoEvents();
					Utilities.EGStatusBar.Message = String.Format(resStrings.GetString("OpeningProject"), filePath);
					// Returns null, unlike the failed-migration path, and CloseProject has already
					// returned true at this point.
					if(!WeHaveAValidDefaultServer())
					{
						return null;
					}

					try
					{
						// The collection is attached to both views and subscribed to before
						// OpenProject reads the file; OpenProject returns the version number that
						// is checked below.
						project = new ProjectElements.ProjectCollection();
						prjTreeView.AddProject(project);
						pcsFlowView.AddProject(project);
						SubsribeToProjectCollectionEvents(project);
						double projectVersion = project.OpenProject(filePath);

						#region Verify file version
						// can only open or upgrade files from GARRETRA EG 3.0 or higher
						if(projectVersion < 3.0)
						{
							// For a version below 3.0 the user gets a warning and the open
							// continues.
							string strError = string.Format(resStrings.GetString("MigrationSaveMsg"), projectVersion);
							Utilities.EGMessageBox.Show(this, strError, appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						#endregion

						// The title becomes appName, the display name of the project file and, for
						// read-only projects only, a localized suffix.
						string roMessaage = "";
						if(project.IsReadOnly)
						{
							string strError = string.Format(resStrings.GetString("ProjectReadOnly"), project.ReadOnlyReason);
							Utilities.EGMessageBox.Show(this, strError, appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							roMessaage = resStrings.GetString("ProjectReadOnlyTitle");
						}
						this.Text = string.Format("{0} - {1} {2}", appName, new SDSModel.OpenName(project.FileName).DisplayName, roMessaage);

						#region Verify Repository
						// A non-empty repository saved in the file that differs from the active
						// one causes a warning, but the project is then bound to the active
						// repository and default server either way.
						if(project.Repository != null &&
							project.Repository.Length > 0 &&
							project.Repository != this.options.ActiveRepository)
						{
							string strMsg = string.Format(resStrings.GetString("ProjectRepositoryChangedSinceSaved"), project.Repository, options.ActiveRepository);
							Utilities.EGMessageBox.Show(this, strMsg, appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						project.Repository = this.options.ActiveRepository;
						project.DefaultServer = this.options.DefaultServer;
						#endregion

						#region Verify Stored Process Repository
						// Stored process warnings only appear when the project contains stored
						// process elements: one when the connected repository differs from the
						// saved one, another when none is connected.
						ArrayList storedProcList = project.GetAllElementsOfType(ProjectElements.ElementType.StoredProcess);
						string spRepositoryName = GetStoredProcessRepositoryName();

						if (storedProcList != null && storedProcList.Count > 0)
						{
							if(spRepositoryName != null && spRepositoryName.Length > 0)
							{
								if(spRepositoryName != project.StoredProcessRepository)
								{
									string strMsg = string.Format(resStrings.GetString("ProjectStoredProcessRepsoitoryChanged"),  project.StoredProcessRepository, spRepositoryName );
									Utilities.EGMessageBox.Show(this, strMsg, appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
							else
							{
								string strMsg = string.Format(resStrings.GetString("ProjectStoredProcessRepsoitoryNotSet"), project.StoredProcessRepository);
								Utilities.EGMessageBox.Show(this, strMsg, appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
						// After the checks, the project's stored process repository is overwritten
						// with the current one, or with an empty string when none is connected.
						if(spRepositoryName != null)
						{
							project.StoredProcessRepository = spRepositoryName;
						}
						else
						{
							project.StoredProcessRepository = string.Empty;
						}
						#endregion

						// Only a project that opened without an exception is added to the MRU
						// list, under the .egp path, which after a conversion is the new file.
						mru.Add(filePath);
					}
					catch (System.Security.SecurityException)
					{
						// 10038	Invalid password
						string strError = resStrings.GetString("InvalidProjectPassword");
						// After a password failure the new collection stays in the project field
						// and the title is reset to the bare application name.
						MessageBox.Show(this, strError, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.Text = appName;
					}
					catch(FileNotFoundException fnf)
					{
						MessageBox.Show(this, fnf.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.Text = appName;
						// The entry is removed under openName's string form, which for non-Local
						// names can differ from the filePath that was opened.
						mru.Remove(openName.ToString());
					}
					catch (ProjectElements.ElementException ee)
					{
						// 19006 - Project was not found.
						if (ee.Type == ProjectElements.ElementExceptionType.ProjectElementNotFound)
						{
							// Only the not-found case calls CleanUpAfterProject and drops the MRU
							// entry; the other element error types just show a message.
							MessageBox.Show(this, ee.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							CleanUpAfterProject();
							mru.Remove(openName.ToString());
						}
						// 20156 - Failed while opening project.
						if (ee.Type == ProjectElements.ElementExceptionType.OpenProjectFailed)
						{
							MessageBox.Show(this, ee.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						// 10004 - Not a valid project file
						if (ee.Type == ProjectElements.ElementExceptionType.InvalidProjectFile)
						{
							string strInvalidProjectFile = string.Format(resStrings.GetString("InvalidProjectFile"), filePath);
							MessageBox.Show(this, strInvalidProjectFile, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						// 10051 - Invalid project file, please create new project instead
						if (ee.Type == ProjectElements.ElementExceptionType.MigrationVersionTooLow)
						{
							string strInvalidProjectFile = string.Format(resStrings.GetString("InvalidProjectFileToNew"), filePath);
							MessageBox.Show(this, strInvalidProjectFile, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					catch (SDSMetadata.MetadataException me)
					{
						System.Diagnostics.Trace.WriteLine("MetadataException caught trying to open a new project");
						System.Diagnostics.Trace.WriteLine(Utilities.UtilityFunctions.DeepExceptionToString(me));
						//20007	Error caught from sdsq library.\nErrorCode {0}\nRepository name: {1}\n.
						String strInvalidRepository = String.Format(this.resStrings.GetString("SdsRespoitoryError"), me.ErrorCode.ToString(CultureInfo.InvariantCulture), me.RepositoryName);
						Utilities.EGMessageBox.Show(this, strInvalidRepository, this.appName);
					}
				}
			}
			finally
			{
				this.Cursor = previousCursor;
				Utilities.EGStatusBar.Message = String.Empty;
			}

			// Returns the field as it stands: the new collection once one was created, even if
			// loading it threw, or the previous project when CloseProject returned false.
			return project;
		}

		/// <summary>
		/// Returns the active stored process repository's name only when the repository exists, has
		/// a non-empty name and is connected; in every other case it returns null.
		/// </summary>
		private string GetStoredProcessRepositoryName()
		{
			string repName = null;
			SDSMetadata.IRepository repository = broker.MetadataManager.GetActiveRepository(SDSMetadata.Repository.eType.StoredProcess);
			if(repository != null)
			{
				if(repository.Name != null && repository.Name.Length > 0 && repository.IsConnected)
				{
					repName = repository.Name;
				}
			}
			return repName;
		}
		#endregion

		#region Save

		/// <summary>
		/// Save the current project
		/// </summary>
		/// <returns> true if save succeeded or not required; false otherwise </returns>
		private bool SaveProject()
		{
			// With no project there is nothing to save, and false is returned without any message.
			if(project == null)
				return false;

			// A project with no file name, or a read-only one, goes through SaveAsProject so that
			// a new location is chosen.
			if (project.FileName == string.Empty || project.IsReadOnly)
				return SaveAsProject();

			// bOk is carried through the steps, so each later step runs only if every earlier step
			// succeeded.
			bool bOk = true;

			if (bOk) 
				// Give controls a chance to update the model
				bOk = FlushAllElementViews(true);							

			// Give file elements with physical files the chance to update themselves
			if (bOk)
				bOk = ResolveAllTempData();

			if (bOk)
			{
				// The wait cursor and status bar message are reset in finally whether Save returns
				// true, returns false or throws.
				Cursor origCursor = Cursor.Current;

				try	
				{
					Cursor.Current = Cursors.WaitCursor;
					Utilities.EGStatusBar.Message = String.Format(resStrings.GetString("ProjectSaveStatusBarMessageFmt"), project.Label);
					bOk = project.Save();
				} 
				catch (Exception exception) 	
				{
					// Any exception from Save is shown in an error dialog and counted as a failed
					// save.
					bOk = false;
					string strErrorSummary = resStrings.GetString("ProjectSaveFailed") + " " + exception.Message;
					using (Utilities.UtilErrorDialog dlg = new Utilities.UtilErrorDialog(appName, strErrorSummary, exception.Message, 0, false, true, exception, Utilities.EExceptionType.EXT_CATCH))
					{
						dlg.ShowDialog();
					}
				} 
				finally	
				{
					Cursor.Current = origCursor;
					Utilities.EGStatusBar.Message = String.Empty;
				}
			}

			if(!bOk)
			{
				// Every failure, whether from flushing, temporary data or Save, also shows this
				// warning, so a thrown exception produces two dialogs.
				string strMessage = (string)this.resStrings.GetObject("UserCancelledSave");
				MessageBox.Show(this, strMessage, this.appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return bOk;
		}

		/// <summary>
		/// First asks where to save through FODSelectorForm, then opens either the server save
		/// dialog or the standard SaveFileDialog. Returns the chosen path, or null when a dialog is
		/// cancelled or the selector picks neither target. selectorType always reports the
		/// selector's choice, and selectedFilterIndex stays 0 unless a path is chosen.
		/// </summary>
		private string GetSaveAsPath(string filter, string defaultFileName, string strLabel, bool export, bool isData, bool showProject,
			out Utilities.FODType selectorType, out int selectedFilterIndex)
		{
			string strPath = null;
			selectedFilterIndex = 0;

			// The default name passes through the server dialog's helper before either dialog sees
			// it.
			defaultFileName = SDSMetadataOpenDialogsDialog.MakeFilenameString(defaultFileName);
			using (Utilities.FODSelectorForm frm = new Utilities.FODSelectorForm())
			{
				frm.Mode = Utilities.ModeType.SAVE;
				frm.ShowProject = showProject;

				// export switches the selector's title and label, and later the file dialog title,
				// from save wording to export wording.
				if (export)
				{
					frm.Text = string.Format(resStrings.GetString("FODSelector.ExportTitle"), strLabel);
					frm.WhereToLabelText = string.Format(resStrings.GetString("FODSelector.ExportLabel"), strLabel);
				}
				else
				{
					frm.Text = string.Format(resStrings.GetString("FODSelector.SaveTitle"), strLabel);
					frm.WhereToLabelText = string.Format(resStrings.GetString("FODSelector.SaveLabel"), strLabel);
				}

				DialogResult dr = frm.ShowDialog();
				Application.DoEvents();
				if (dr == DialogResult.OK)
				{	
					if (Utilities.FODType.GARRETRAServer == frm.FOD)
					{
						using (SDSMetadataOpenDialogsDialog dlg = new SDSMetadataOpenDialogsDialog(SDSMetadataOpenDialogsDialog.DialogType.Save))
						{
							// HandleIsFileOK checks the name before the dialog closes, and it is
							// unsubscribed once ShowDialog returns.
							dlg.FileOk += new CancelEventHandler(HandleIsFileOK);
							if (filter != null && filter.Length > 0)
							{
								dlg.Filter = filter;
								dlg.FilterIndex = 0;
							}
							if (export)
							{
								dlg.Title = FODStrings.GetString("FileExportDlg.Title");
							}
							else
							{
								dlg.Title = FODStrings.GetString("FileSaveDlg.Title");
							}
							if (!isData)
							{
								dlg.NoLibraryNavigation();
							}
							dlg.StartPosition = FormStartPosition.CenterParent;
							// Starts in the last server folder used and stores the folder chosen,
							// so the next server save opens there.
							dlg.DisplayLocation = settings.InitialFromServerDirectory;
							dlg.FileName = defaultFileName;
							dr = dlg.ShowDialog();
							Application.DoEvents();
							if (dr == DialogResult.OK)
							{
								// Only the first selected name is used.
								strPath = dlg.OpenNames[0].ToString();
								settings.InitialFromServerDirectory = dlg.DisplayLocation;
								selectedFilterIndex = dlg.FilterIndex;
							}
							dlg.FileOk -= new CancelEventHandler(HandleIsFileOK);
						}
					}
					else if (Utilities.FODType.LocalComputer == frm.FOD)
					{
						using (SaveFileDialog dlg = new SaveFileDialog())
						{
							dlg.FileOk += new CancelEventHandler(HandleIsFileOK);
							dlg.AddExtension = true;
							if (filter != null && filter.Length > 0)
							{
								dlg.Filter = filter;
								dlg.FilterIndex = 0;
								// The default extension comes from the first pattern of the first
								// filter. For example "Program files
								// (*.garretra)|*.garretra;*.txt" gives "garretra".
								string[] filterParts = filter.Split("|".ToCharArray());
								// A filter with no '|' leaves DefaultExt unset.
								if (filterParts.Length >= 2)
								{	// e.g. GARRETRA Program files (*.garretra)|*.garretra
									string[] filterExtsParts = filterParts[1].Split(";".ToCharArray());
									if (filterExtsParts.Length >= 1) 
									{	// e.g. *.garretra
										string filterExt = filterExtsParts[0];
										filterExt = filterExt.Replace("*.", "");
										dlg.DefaultExt = filterExt;	
									}
								}
							}
							if (export)
							{
								dlg.Title = FODStrings.GetString("FileExportDlg.Title");
							}
							else
							{
								dlg.Title = FODStrings.GetString("FileSaveDlg.Title");
							}
							dlg.FileName = defaultFileName;
							dr = dlg.ShowDialog();
							Application.DoEvents();
							if (dr == DialogResult.OK)
							{
								strPath = dlg.FileName;
								selectedFilterIndex = dlg.FilterIndex;
							}
							dlg.FileOk -= new CancelEventHandler(HandleIsFileOK);
						}
					}
				}
			
				selectorType = frm.FOD;
			}

			return strPath;
		}

		/// <summary>
		/// Checks the name when either save dialog is about to accept it, and sets Cancel to keep
		/// the dialog open when the name is rejected. The server dialog is checked once, and only
		/// for a single selection of file type; the standard dialog may step through up to 1000
		/// suggested alternatives.
		/// </summary>
		private void HandleIsFileOK(object sender, CancelEventArgs e)
		{
			SaveFileDialog saveDialog = sender as SaveFileDialog;
			SDSMetadataOpenDialogsDialog sdsDialog = sender as SDSMetadataOpenDialogsDialog;
			
			// Actual file name/path (if any)
			string fileNameWithExt = null;
			// Current folder path (if any)
			SDSModel.Folder folder = null;
			if (saveDialog != null)
			{	// SaveFileDialog
				fileNameWithExt = saveDialog.FileName;
			}
			else if (sdsDialog != null)
			{	// SDSDialog
				// A missing selection, a multiple selection or a name that is not a file is let
				// through without any check.
				if (sdsDialog.OpenNames == null)
				{
					return;
				}

				if (sdsDialog.OpenNames.Length != 1)
				{
					return;
				}

				fileNameWithExt = sdsDialog.OpenNames[0].ToString();
				SDSModel.OpenName openName = new SDSModel.OpenName(fileNameWithExt);
				if (openName.Type != typeof(SDSModel.File))
				{
					// Only used to validate File type objects...
					return;
				}
			}

			// When neither dialog type matched, fileNameWithExt stays null and e.Cancel is left
			// unchanged.
			if (fileNameWithExt != null)
			{
				// LinkedFile splits the chosen path into a base name and an extension for the
				// checks below.
				ProjectElements.LinkedFile lf = new ProjectElements.LinkedFile();
				lf.FilePath = fileNameWithExt;
				// filename is separated from the file extension (if any)
				string fileNameNoExt = lf.FileNameNoExtension;
				// how many tries
				const int maxTries = 1000;
				int tries = 0;
				string message;
				// Without a SaveFileDialog the name is only checked once, no new name is offered...
				if (saveDialog == null)
				{
					// The server dialog gets one check with counter 0. An unchanged name is
					// accepted; otherwise tries stays 0, the loop is skipped and the error below
					// cancels the save.
					string validatedName = ValidateFileName(fileNameNoExt, 0, lf.FileExtension, out message);
					if (validatedName == fileNameNoExt)
					{
						return;
					}
				}
				else
				{
					// The standard dialog may try counters 0 to 999 in turn.
					tries = maxTries;
				}

				// Each time we have a filename that exists (we try maxTries)...
				for (int i=0; i<tries; i++)
				{
					// ValidateFileName returning the name unchanged counts as acceptance; any
					// other result is treated as a suggestion, with message explaining it.
					string suggestedName = ValidateFileName(fileNameNoExt, i, lf.FileExtension, out message);
					if(suggestedName == fileNameNoExt)
					{
						// The item doesn't exist, allow it through
						return;
					}

					if (suggestedName != fileNameNoExt)
					{
						string strFileName = suggestedName + lf.FileExtension;
						string filenameAndExt;
						if (folder != null)
						{
							// Use the current folder path
							filenameAndExt = folder.MakeChildOpenName(strFileName);
						}
						else
						{
							// Combine the file name base path with the user proposed string, which has been altered when needed
							filenameAndExt = Path.Combine(Path.GetDirectoryName(fileNameWithExt), strFileName);
						}

						// Does this file exist?
						if (!ProjectElements.LinkedFile.FileExists(filenameAndExt))
						{
							// No error, get out of this
							if (DialogResult.Yes == Utilities.EGMessageBox.Show(this, message, appName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
							{
								// When the user accepts a suggestion whose file does not yet
								// exist, the dialog's FileName is replaced by the full suggested
								// path.
								if (saveDialog != null)
								{
									saveDialog.FileName = filenameAndExt;
								}
								else if (sdsDialog != null)
								{
									sdsDialog.FileName = filenameAndExt;
								}
								else
								{
									e.Cancel = true;
								}
								return;
							}
							else
							{
								// Declining sets Cancel so that the user stays in the dialog.
								e.Cancel = true;
							}
							break;
						}
					}
				}

				// ran out of tries, resolve:-
				message = resStrings.GetString("InvalidNameForExtension", CultureInfo.CurrentUICulture);
				// Reached when every suggestion tried already exists, when the server check fails
				// or when a suggestion is declined; the error names the base name and the
				// extension, and the close is cancelled.
				message = string.Format(message, lf.FileNameNoExtension, lf.FileExtension);
				Utilities.EGMessageBox.Show(this, message, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				e.Cancel = true;
			}
		}
		#endregion
		#endregion

		#endregion
	}
}
