using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;
using System.Resources;

using GARRETRA.EG.Controls;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.Utilities.TaskScheduler;
using GARRETRA.EG.SDS.Model;
using GARRETRA.EG.SDS.Views;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.AddIns.Management;
using GARRETRA.EG.JobManagement;

using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;


namespace GARRETRA.EG.SEGuide
{
	public partial class MainForm : System.Windows.Forms.Form, IDataModelFactory
	{
		#region User code - MainForm

		#region Menu-related callbacks

		private void OnShowProcessFlowView(object sender, System.EventArgs e)
		{
			// Hidden panels are made visible before activation, since activating a hidden docked
			// control alone would not show it.
			if (!dockingManager.GetDockVisibility(processFlowPanel))
				dockingManager.SetDockVisibility(processFlowPanel, true);
			dockingManager.ActivateControl(processFlowPanel);
		}

		private void OnShowBinderListView(object sender, System.EventArgs e)
		{
			if (!dockingManager.GetDockVisibility(binderViewPanel))
				dockingManager.SetDockVisibility(binderViewPanel, true);
			dockingManager.ActivateControl(binderViewPanel);
		}
    
		private void OnShowTaskStatusView(object sender, System.EventArgs e)
		{
			if (!dockingManager.GetDockVisibility(taskStatusPanel))
				dockingManager.SetDockVisibility(taskStatusPanel, true);
			dockingManager.ActivateControl(taskStatusPanel);
		}

        private void OnDataReadOnly(object sender, System.EventArgs e) {
            IDataCommands dataCommands = ActiveMdiChild as IDataCommands;
            if (dataCommands != null) {
                dataCommands.ReadOnly();
            }
        }

        private void OnDataFilter(object sender, System.EventArgs e)
		{
		}

		private void OnDataSort(object sender, System.EventArgs e)
		{
		}
    
		private void OnRowsHide(object sender, System.EventArgs e)
		{
			// Row and column commands go to the focused control, so they act on whichever data
			// view has focus. If the focused control does not implement IDataCommands, the command
			// is ignored.
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
                dataCommands.HideRows();
			}
		}

		private void OnRowsShow(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
				dataCommands.ShowRows();
			}
		}

		private void OnRowsHold(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
				dataCommands.HoldRows();
			}
		}

		private void OnRowsFree(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
				dataCommands.FreeRows();
			}
		}

		private void OnRowsHeight(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
				dataCommands.RowHeight();
			}
		}

		private void OnRowsInsert(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
				dataCommands.InsertRows();
			}
		}

		private void OnRowsAppend(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
				dataCommands.AppendRow();
		}

		private void OnColumnsShow(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
				dataCommands.ShowColumns();
			}
		}

		private void OnColumnsHold(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
				dataCommands.HoldColumns();
			}
		}

		private void OnColumnsHide(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
				dataCommands.HideColumns();
			}
		}

		private void OnColumnsFree(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
				dataCommands.FreeColumns();
			}
		}

		private void OnColumnsWidth(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
				dataCommands.ColumnWidth();
			}
		}

		private void OnColumnsInsert(object sender, System.EventArgs e)
		{
			IDataCommands dataCommands = ControlWithFocus as IDataCommands;
			if (dataCommands != null)
			{
				dataCommands.InsertColumns();
			}
		}

		private void OnDataAppendTable(object sender, System.EventArgs e)
		{
		    CreateAppendTaskFromActiveData();
		}

		private void OnCodeRun(object sender, System.EventArgs e)
		{
			RunAllCode();
		}

		private void OnCodeRunSelection(object sender, System.EventArgs e)
		{
			RunSelectedCode();
		}
		
		private void OnCodeStop(object sender, System.EventArgs e)
		{
			// Cancel the active job
			ArrayList activeJobs = jobManager.ActiveJobs;
			// One active job is cancelled directly. With several, the user picks which one in a
			// dialog. With none, nothing happens.
			if (activeJobs.Count == 1)
			{
				GarretraJob job = (GarretraJob)activeJobs[0] ;
				job.BeginCancel();
			}
			else if (activeJobs.Count > 1)
			{
				// User must select which job to cancel.
				using (GARRETRA.EG.SEGuide.Forms.StopJobForm dlg = new GARRETRA.EG.SEGuide.Forms.StopJobForm(this.jobManager))
				{
					dlg.ShowDialog();
				}
			}
		}

		private void OnCodeAddAbbreviation(object sender, System.EventArgs e)
		{
			ICodeCommands codeCommands = ControlWithFocus as ICodeCommands;	
			if (codeCommands != null)
			{
				codeCommands.AddAbbreviation();
			}
		}
        
		private void CreateCodeTemplate(Element element)
		{
			// Element may be either a container like Report or Query
			// Or it may be a code item within a container

			SubmitableElement submitableParent = null;
			GARRETRA.EG.ProjectElements.Code codeParent = element as GARRETRA.EG.ProjectElements.Code;
			// A code item is resolved to its parent container, so the template is built from the
			// container's code.
			if (codeParent != null)
				submitableParent = codeParent.Parent;
			else
				submitableParent = element as SubmitableElement;

			if (submitableParent != null)
			{
				CodeTask taskElement = null;
				try
				{
					// EGTask containers rebuild their submit string first, so the template
					// reflects current settings.
					if (submitableParent is EGTask)
						((EGTask)submitableParent).RefreshSubmitString();
					taskElement = new CodeTask(submitableParent, activeContainer);
				}
				catch (ElementException e)
				{
					// Only bad-syntax element errors are shown as a warning. Other
					// ElementException types propagate to the caller.
					if (e.Type == ElementExceptionType.BadSyntax)
					{
						EGMessageBox.Show(
						this,
						resStrings.GetString("CreateCodeTemplateFailed"),
						appName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
						return;
					}
					else
						throw e;
				}
				catch (GARRETRA.EG.AddIns.AddInException ex)
				{
					EGMessageBox.Show(ex.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// The task is added to the project only if construction succeeded. Both handled
				// failures return before this point.
				project.AddElement(taskElement);
				OpenElementView(taskElement);
			}
		}

		private void OnCodeSelectServer(object sender, System.EventArgs e)
		{
			CodeTask taskElement = prjTreeView.ActiveElement as CodeTask;
			if (taskElement != null)
			{
				using(SelectServerDlg selectServerDlg = new SelectServerDlg())
				{
					selectServerDlg.SelectedServer = taskElement.Server;
					// The server changes only on OK, so a cancelled dialog keeps the task's
					// existing server.
					if (DialogResult.OK == selectServerDlg.ShowDialog())
					{
						taskElement.Server = selectServerDlg.SelectedServer;
					}
				}
			}
		}

		private void RunProject()
		{
			if (project != null)
			{
				pcsFlowView.ActiveElement = project;
				pcsFlowView.Run();
			}
		}

		private void RunAllCode()
		{
			// Run the code contained in the active element.
			// Refresh the logs
			SubmitableElement submitableActiveElement = prjTreeView.ActiveElement as SubmitableElement;
			// Stored processes are not treated as SubmitableElement here. They get their own
			// branch and run without BeginTask/EndTask.
			GARRETRA.EG.ProjectElements.StoredProcess sp = prjTreeView.ActiveElement as GARRETRA.EG.ProjectElements.StoredProcess;

			if (submitableActiveElement != null && submitableActiveElement.CanRun)
			{
				// taskStarted is set only after BeginTask returns, so EndTask runs only for a task
				// that actually began, including when RunElement throws.
				bool taskStarted = false;
				try
				{
					// Set the appropriate Element.Task
					// NOTE: It is not guaranteed that EndTask will get called because the client can cancel
					// our user prompts or because SubmitElement could bail early (not guaranteed that it will call EndTask)
					submitableActiveElement.BeginTask();
					taskStarted = true;
					RunElement(submitableActiveElement, true);
				}
				catch (ElementException ex)
				{
					EGMessageBox.Show(
						this,
						ex.Message,
						appName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
				finally
				{
					if (taskStarted)
					{
						submitableActiveElement.EndTask();
					}
				}
			}
			else if (sp != null && sp.CanRun)
			{
				RunElement(sp, true);
			}
		}

		private void RunSelectedCode()
		{
			// Run the code selection in the current data or code item.
			// Refresh the logs
			ICodeCommands codeCommands = ControlWithFocus as ICodeCommands;
			GARRETRA.EG.ProjectElementViews.ElementView activeView = ControlWithFocus as GARRETRA.EG.ProjectElementViews.ElementView;
			if (codeCommands != null && activeView != null && codeCommands.CanRunSelection)
			{	
				// Note: The code is still selected but the next line will clear it out
				string selectedCode = codeCommands.RunSelection;
				Element activeElement = activeView.Element;
				if (activeElement is SubmitableElement)
				{
					bool taskStarted = false;
					SubmitableElement codeTask = (SubmitableElement)activeElement;
					try
					{
						// Set the appropriate Element.Task
						// NOTE: It is not guaranteed that EndTask will get called because the client can cancel
						// our user prompts or because SubmitElement could bail early (not guaranteed that it will call EndTask)
						codeTask.BeginTask();
						taskStarted = true;
						// A null result means the user cancelled during preparation. Nothing is
						// submitted then, but EndTask still runs in the finally block.
						SubmitableElement preparedElement = PrepareToRunElement(codeTask, true);
                        // If - user canceled
						if (preparedElement != null)
						{
							try
							{
								// New code submission, reset the _lastOutputDataAdded so that we don't get very confused
								_lastOutputDataAdded = null;
								submitter.SubmitSelected(preparedElement, project, selectedCode);
                                if (_lastOutputDataAdded != null) {
                                    // If artifacts were created and added - set them as the active data.
                                    activeData = _lastOutputDataAdded;
                                    UpdateActiveDataCombo(true);
                                }
							}
							catch (GARRETRA.EG.JobManagement.JobException ex)
							{
								// Show the user why we couldn't run the selection
								string msg = resStrings.GetString("JobSubmitError");
								msg += Environment.NewLine;
								msg += ex.Message;
								EGMessageBox.Show(msg);
							}
                            catch (FileNotFoundException)
							{
								// Show the user error msg - missing the code work file
								string msg = resStrings.GetString("CodeTaskFileMissing");
								EGMessageBox.Show(msg, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
					}
					finally
					{
						if (taskStarted)
						{
							codeTask.EndTask();
						}
					}
				}
			}
		}
			
		private void RunCodeAuto()
		{
			ICodeCommands codeCommands = ControlWithFocus as ICodeCommands;
			// When a selection can be run it takes priority. Otherwise the whole active element
			// runs.
			if (codeCommands != null && codeCommands.CanRunSelection)
			{
				// Some code is selected, run that
				RunSelectedCode();
			}
			else
			{
				// No code is selected, run all
				RunAllCode();
			}
		}

		/// <summary>
		/// This mirrors the branch conditions of RunAllCode, so enabling the command matches what
		/// running it would do.
		/// </summary>
		private bool CanRunAllCode()
		{
			SubmitableElement submitableActiveElement = prjTreeView.ActiveElement as SubmitableElement;
			GARRETRA.EG.ProjectElements.StoredProcess sp = prjTreeView.ActiveElement as GARRETRA.EG.ProjectElements.StoredProcess;
			if (submitableActiveElement != null && submitableActiveElement.CanRun)
			{
				return true;
			}
			else if (sp != null && sp.CanRun)
			{
				return true;
			}
			return false;
		}

		private bool CanRunSelectedCode()
		{
			ICodeCommands codeCommands = ActiveMdiChild as ICodeCommands;
			if (codeCommands != null && codeCommands.CanRunSelection)
			{
				return true;
			}
			return false;
		}

		private void OnMacrosRecord(object sender, System.EventArgs e)
		{
			// The active item is either a 'code item' under data or the data itself.
			// So we can't use the ActiveMdiChild
			ICodeCommands codeCommands = ControlWithFocus as ICodeCommands;
			if (codeCommands != null)
			{
				// One command toggles recording: it stops recording in progress first, otherwise
				// it starts a new macro when allowed.
				if (codeCommands.CanStopRecordingMacro)
				{
					codeCommands.StopRecordingMacro();
				}
				else if (codeCommands.CanRecordNewMacro)
				{
					codeCommands.RecordNewMacro();
				}
			}
		}

		private void OnMacrosRunMacros(object sender, System.EventArgs e)
		{
			// The active item is either a 'code item' under data or the data itself.
			// So we can't use the ActiveMdiChild
			ICodeCommands codeCommands = ControlWithFocus as ICodeCommands;
			if (codeCommands != null)
			{
				codeCommands.RunMacro();
			}
		}

		private void OnMacrosMacros(object sender, System.EventArgs e)
		{
			// The active item is either a 'code item' under data or the data itself.
			// So we can't use the ActiveMdiChild
			ICodeCommands codeCommands = ControlWithFocus as ICodeCommands;
			if (codeCommands != null)
			{
				codeCommands.ShowMacros();
			}
		}
		
		private void OnCubeDrillDown(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.DrillDown();
		}

		private void OnCubeDrillUp(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.DrillUp();
		}

		private void OnCubeExpand(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.Expand();
		}

		private void OnCubeCollapse(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.Collapse();
		}
		
		private void OnCubeExpandAll(object sender, System.EventArgs e)
		{
			ICodeCommands codeCommands = ControlWithFocus as ICodeCommands;
			if (codeCommands != null)
				codeCommands.ExpandAll();
		}

		private void OnCubeCollapseAll(object sender, System.EventArgs e)
		{
			ICodeCommands codeCommands = ControlWithFocus as ICodeCommands;
			if (codeCommands != null)
				codeCommands.CollapseAll();
		}
	
		private void OnCubeBookmark(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.BookMark();
		}

		private void OnCubeException(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.ExceptionHilights();
		}

		private void OnCubePivot(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.Pivot();
		}

		private void OnCubeLayout(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.Layout();
		}

		private void OnCubeIsolateMember(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.IsolateMember();
		}

		private void OnCubeExcludeMember(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.ExcludeMember();
		}

		private void OnCubeCreateFilter(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.Filter();
		}

		private void OnCubeViewMDX(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.ViewMDX();
		}

		private void OnCubeCreateMeasure(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.CreateMeasure();		
		}

		private void OnCubeViewGraph(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.ViewGraph();
		}

		private void OnCubeViewManager(object sender, System.EventArgs e)
		{
			IMDDBCommands mddbCommands = ControlWithFocus as IMDDBCommands;
			if (mddbCommands != null)
				mddbCommands.ViewCubeViewManager();
		}

		private bool StartScheduler()
		{
			// Does the scheduler need to be started?
			// In V9 it can run as a standalone service. Try to start it.
			bool schedulerStarted = false;
			try
			{
				Scheduler.StartSchedulerService();
				schedulerStarted = true;
			}
			catch (SchedulerException se)
			{
				// A paused service counts as started only if the user accepts the warning. Any
				// other status is reported as a failure. The raw exception text is shown as well
				// only when a debugger is attached.
				if (se.ServiceStatus == Service_Status.SERVICE_PAUSED)
				{
					// Paused service, warn the user, but let them schedule the project as long as
					// they are okay with the service being paused.
					string msg = (string)resStrings.GetObject("SchedulerPausedWarning");
					string caption = (string)resStrings.GetObject("Warning");
					DialogResult result = MessageBox.Show(
						this,
						msg,
						caption,
						MessageBoxButtons.YesNo);
					if (result == DialogResult.Yes)
					{
						schedulerStarted = true;
					}
				}
				else
				{
					// In the 'Debugger is attached' case - also show the underlying exception message
					if (Debugger.IsAttached)
					{
						MessageBox.Show(this, se.Message);
					}
					// Not running, let the user know.
					string msg = (string)resStrings.GetObject("SchedulerNotStartedError");
					MessageBox.Show(this, msg);
				}
			}

			return schedulerStarted;
		}

		private void OnDocumentBuilderOpen(DocBuilderElement element)
		{
		    // A null element is rejected here, before Clone is called on it.
		    if (element == null)
		        throw new NullReferenceException("DocBuilderElement is null");

			// Give user a chance to cancel
			DocBuilderElement clonedElementCopy = (DocBuilderElement)element.Clone();
			using (GARRETRA.EG.ProjectElements.Forms.DocBuilderDialog dlg = new GARRETRA.EG.ProjectElements.Forms.DocBuilderDialog(element, project))
			{
				if (DialogResult.OK != dlg.ShowDialog())
					element.Rollback(clonedElementCopy);
			}
		}
		
		private void OnScheduleElement(GARRETRA.EG.ProjectElements.Element ele)
		{
			// The project must be saved
			while (0==String.Compare(project.FileName, String.Empty) || project.IsLocal != true)
			{
				string msg = (string)resStrings.GetObject("ProjectNotSaved");
				DialogResult result = EGMessageBox.DoNotShowAgain(msg, this, msg, appName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				if (result == DialogResult.OK)
				{
					// Give user a chance to cancel (bail if they do)
					if (!SaveAsProject())
					{
						return;
					}
				}
                else
                {
                    return;
                }
			}

			// Does the scheduler need to be started?
			// In V9 it can run as a standalone service. Try to start it.
			// Give user a chance to cancel (bail if they do)
			if (!StartScheduler())
			{
				return;
			}

			// Show scheduler
			if (ele.Type == ElementType.Type_Project || ele.Type == ElementType.SchedulableCode )
			{
				try
				{
					string schedName = project.GetDefaultScheduleName(ele);
					ScheduleElement sched = new ScheduleElement(schedName, ele, project);
					// OpenNew returning false means the dialog was cancelled. CleanUp(true, true)
					// then removes what the ScheduleElement set up, and it is never added to the
					// project.
					bool scheduled = sched.OpenNew(Handle);
					if (scheduled)
					{
						// A schedule with no triggers is kept only if the user answers No. Yes
						// discards it the same way a cancel does.
						if (!sched.IsScheduled)
						{
							// Give the user a friendly heads up that some triggers need to be created
							string msg = (string)resStrings.GetObject("NoTriggersWarning");
							string msgFormatted = String.Format(msg, project.Label);
							DialogResult result = MessageBox.Show(this, msgFormatted, appName, MessageBoxButtons.YesNo);
							if (result == DialogResult.Yes)
							{
								// Remove the schedulable object from the project
								sched.CleanUp(true, true);
								return;
							}
						}
						project.AddElement(sched);
					}
					else
					{
						// Remove the schedulable object from the project
                        sched.CleanUp(true, true);
                        return;
					}
				}
				catch (ElementException e)
				{
					System.Windows.Forms.MessageBox.Show(this, e.Message, appName);
				}
			}
		}

		private void OnShowOptionsDialog(object sender, System.EventArgs e)
		{
			// The wait cursor wasn't needed to do anything w/this dialog,
			// however, for consistency we'll keep it.
			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				using (GARRETRA.EG.SEGuide.Forms.OptionsForm dialog = new GARRETRA.EG.SEGuide.Forms.OptionsForm(options, this.dockingManager))
				{
					dialog.Mirrored = GARRETRA.EG.Utilities.LanguageSwitcher.IsCurrentCultureRTL;
					// Options are saved and pushed to the project's data model only when the
					// dialog returns OK. Without an open project only the save happens.
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						SaveOptions();
						if (project != null)
						{
							project.SetDataModelOptions();
						}
					}
				}
			}
			finally
			{
				Cursor.Current = currentCursor;
			}
		}

		private void OnShowDocumentBuilderDialog(object sender, System.EventArgs e)
		{
			string docBuilderTitle = resStrings.GetString("DocBuilder.DefaultElementTitle");
			int docCount = 1;
			string title = string.Format(docBuilderTitle, docCount);
			int nElements = project.GetElementList().Count;
			ArrayList elements = project.GetElementList();
			for (int i=0; i<nElements; i++)
			{
				if (((Element)elements[i]).Label.Equals(title))
				{
					docCount++;
					title = string.Format(docBuilderTitle, docCount);
					// Setting i to -1 restarts the scan from the first element once the loop
					// increments it, so a title is accepted only when no element carries it. With
					// "Document 1" and "Document 2" already present, the result is "Document 3",
					// whatever order the elements are listed in.
					i = -1;
				}
			}
			DocBuilderElement element = new DocBuilderElement(title, project);
			element.Container = activeContainer;
			project.AddElement(element);
			element.Style = GetCurrentHTMLStyle();

			using (GARRETRA.EG.ProjectElements.Forms.DocBuilderDialog dlg = new GARRETRA.EG.ProjectElements.Forms.DocBuilderDialog(element, project))
			{
				if (DialogResult.OK != dlg.ShowDialog())
				{
					// promptToBeDeleted is cleared around DeleteItem so that discarding the
					// element the user just cancelled does not ask for confirmation. It is set
					// back to true afterwards so later deletions prompt again.
					promptToBeDeleted = false;
					project.DeleteItem(element);
					promptToBeDeleted = true;
				}
			}
		}

		private GARRETRA.EG.Controls.StyleEditor.StyleInfo GetCurrentHTMLStyle()
		{
			GARRETRA.EG.Controls.StyleEditor.StyleFinder.eCategory category
                = GARRETRA.EG.Controls.StyleEditor.StyleFinder.eCategory.standard;
			// A missing option value (ArgumentNullException) or an unknown category name
			// (ArgumentException) falls back to the standard category, so a style is always
			// returned.
			try
			{
                // Note - can 'blow' up in some cases so we need to catch the exception and set them to a known good state
				category = (GARRETRA.EG.Controls.StyleEditor.StyleFinder.eCategory)Enum.Parse(category.GetType(), options.HtmlStyleCategory);
			}
			catch(ArgumentNullException)
			{
				category = GARRETRA.EG.Controls.StyleEditor.StyleFinder.eCategory.standard;
			}
			catch(ArgumentException)
			{
				category = GARRETRA.EG.Controls.StyleEditor.StyleFinder.eCategory.standard;
			}

			return new GARRETRA.EG.Controls.StyleEditor.StyleInfo(options.HtmlStyleName, options.HtmlStyleUrl, category);
		}

		private void OnToolsScheduleProject(object sender, System.EventArgs e)
		{
			OnScheduleElement(project);
		}

		private void OnShowStyleManagerDialog(object sender, System.EventArgs e)
		{
			// Create a StyleFinder object to detect installed styles
			GARRETRA.EG.Controls.StyleEditor.StyleFinder finder = new
                GARRETRA.EG.Controls.StyleEditor.StyleFinder();
			finder.BuiltInStylesPath = EGEnvironment.BuiltInStylesFolder;
			finder.BuildStyleList();

			// Now that we have a style finder create a StyleManager dlg and
			// set its StyleFinder to the one we've just created
			using (GARRETRA.EG.Controls.StyleEditor.StyleManager dlg = new GARRETRA.EG.Controls.StyleEditor.StyleManager())
			{
                dlg.Default = GetCurrentHTMLStyle();
				dlg.Finder = finder;
				// Options change only on OK. The three style fields are copied together from the
				// dialog's default.
				if (DialogResult.OK == dlg.ShowDialog())
				{
					options.HtmlStyleCategory = dlg.Default.Category.ToString();
					options.HtmlStyleName = dlg.Default.Name;
					options.HtmlStyleUrl = dlg.Default.URL;
				}
			}
		}

		private void OnShowPublishWizard(object sender, System.EventArgs e)
		{
			// Publish the project
			OnPublishElement(null);
		}

		private void OnPublishElement(Element element)
		{
			// With no publishing channels there is nowhere to publish to, so the wizard is never
			// opened.
			if (PublishHelper.CheckForChannels(this.broker) == false)
			{
				EGMessageBox.Show(
					this,
					resStrings.GetString("NoChannelsAvailable"),
                    resStrings.GetString("NoChannelsAvailableTitle"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
				return;
			}

            string publishTitle;
            // A null element means the whole project is being published, and that decides the
            // title format.
            if( element == null )
            {
				publishTitle = string.Format(
					resStrings.GetString("PublishProjectTitle"),
					project.Label);
            }
            else
            {
 				publishTitle = string.Format(
                    resStrings.GetString("PublishAction.TitleFormat"),
                    element.Label);
            }


			// Instantiate a publishing object
			string description;
			EGEnvironment curEnv = new EGEnvironment();
			description = string.Format(
				resStrings.GetString("PublishProjectDesc"),
				curEnv.UserName);
			GARRETRA.EG.Controls.PubSub.Publisher publisher = 
                 new GARRETRA.EG.Controls.PubSub.Publisher(publishTitle, description);

			// If we are here because of a request to publish an individual item as opposed
			// to an entire project, add that item to the package that is being assembled
			if( element != null )
			{
				PublishHelper.AddElementsToPackage( publisher, new Element[] {element}, options );
			}
               
			GARRETRA.EG.Controls.PubSub.PublishWizard publishDlg =
				new GARRETRA.EG.Controls.PubSub.PublishWizard(ref publisher, false);
           
			try
			{ 
				publishDlg.GetNewItemsCallback = new GARRETRA.EG.Controls.PubSub.PublishWizard.NewItemsAdder(PublishHelper.ShowAddItemsDialog);

				// Add a publish action and all the source material to the project,
				// before running the publish wizard
				PublishAction action = new PublishAction(
							publisher.PackageToPublish.Title.ToString(),
							pcsFlowView.ActiveContainer.ID,
							publisher);

                // A single document or submitable element becomes the parent of the publish
                // action. Any other element, and the whole-project case where the element is null,
                // uses the active container.
                if( element != null )
                {
                    if( element is DocBuilderElement || element is SubmitableElement )
                    {
                        action.Parent = element.ID;
                    }
                    else
                    {
                        action.Parent = pcsFlowView.ActiveContainer.ID;
                    }
                }
           
				project.AddElement(action);

				if (DialogResult.OK == publishDlg.ShowDialog())
				{
					// set the server on the element to be the server it was published to
					action.Server = publisher.SDSServer;

					// Submittable packages run as a job and need BeginTask/EndTask around the
					// submit. Others produce no job, so the publisher's log text is stored as a
					// Log element in the project instead.
					if (publisher.IsSubmittable)
					{
						// Prepare it to run.
						action.SetupJobRecipe(project);
						bool taskStarted = false;
						try
						{
							// Set the appropriate Element.Task
							// NOTE: It is not guaranteed that EndTask will get called because the client can cancel
							// our user prompts or because SubmitElement could bail early (not guaranteed that it will call EndTask)
							action.BeginTask();
							taskStarted = true;

							// NOTE: We do this at the last possible moment due to dependencies between the project and server objects
							publisher.PrepareForPublish();

							// Note, do not show new items dlg before submitting
							SubmitElement(action);
						}
						finally
						{
							if (taskStarted)
							{
								action.EndTask();
							}
						}
					}	
					else
					{
						// prepare it to run.
						action.SetupJobRecipe(project);

						// no job to kick off, so add text to a log
						Log log = new Log(action);
						log.AppendText( publisher.LogText );
						project.AddElement( log );
					}

					// Show the outputs
					action.OnClosedView( EventArgs.Empty );
				}
				else
				{
					try
					{
						// Remove the action from the project
						promptToBeDeleted = false;
						project.DeleteItem(action);
					}
					finally
					{
						promptToBeDeleted = true;
					}
				}
			}
			finally
			{
				if (publishDlg != null)
					publishDlg.Dispose();
			}
		}

		private void OnToolsCustomize(object sender, System.EventArgs e)
		{
			barManager.Customize(true);
		}

		private void OnToolsAddinManager(object sender, System.EventArgs e)
		{
			AddInRegistry dlg = new AddInRegistry();
			// After a successful add-in change, the task list is rebuilt from scratch. The
			// standard tasks go first, then the reloaded registry's add-in tasks, and then the
			// add-in menu is updated to match.
			if (dlg.Show())
			{
				taskListView.Clear();
				taskListView.AddStdTasks(resStrings.GetString("TaskCreateItemsCategory.Text"), m_stdCreateTasks);
				taskListView.AddStdTasks(resStrings.GetString("TaskAddItemsCategory.Text"), m_stdOpenTasks);
				taskReg.Clear();
				taskReg.Read();
				taskListView.AddTasks(taskReg, broker);				
				UpdateAddinTaskMenu();
			}
		}

		private void OnQueryCreateFromActiveData(object sender, System.EventArgs e)
		{
			// With no active data, an empty query is created instead of one based on data.
			if (activeData == null)
			{
				CreateQueryEmpty();
			}
			else
			{
				CreateQueryFromActiveData();
			}
		}

		#endregion

		#endregion
	}
}
