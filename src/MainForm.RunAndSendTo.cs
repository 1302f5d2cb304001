/*
 * Runs the main form's startup welcome flow, routes context help to topics, asks users to confirm
 * deletions, keeps the active-data choice in sync, finds open element views and runs tasks, stored
 * processes and Send To actions. A run goes from RunElement through a PrepareToRunElement
 * overload, which returns null to abort, and then on to the submitter. The field
 * _lastOutputDataAdded is set to null before each submission and checked afterward; if it is
 * non-null, it becomes the active data. Every view lookup searches tabbedMDIManager.MdiChildren
 * when options.TabbedDocuments is set, and the form's own MdiChildren otherwise.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.AddIns;
using GARRETRA.EG.SDS.Model;
using GARRETRA.EG.Utilities;
using OpenName = GARRETRA.EG.Utilities.OpenName;
using StoredProcess = GARRETRA.EG.ProjectElements.StoredProcess;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.Controls;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace GARRETRA.EG.SEGuide
{
	public partial class MainForm : System.Windows.Forms.Form, IDataModelFactory
	{
		/// <summary>
		/// Runs at most once per form, because bWelcomedAlready is set on the first pass, and only
		/// when no project is loaded yet. When the tutorial dialog option is off, a blank project
		/// is opened directly.
		/// </summary>
		private void ShowWelcomeWindow()
		{
			// if any data was specified in command line to start app, do not show welcome window.
			if(!bWelcomedAlready && project == null)
			{
				bWelcomedAlready = true;

				if(options.ShowTutorialDialog)
				{
					using (WelcomeForm welcome = new WelcomeForm())
					{
						welcome.mru = this.mru;
						welcome.Icon = this.Icon; // for upload assistant
						welcome.RightToLeft = LanguageSwitcher.IsCurrentCultureRTL ? RightToLeft.Yes : RightToLeft.No;
						// Shown modally; everything below reads the choice the user made before
						// the dialog closed.
						welcome.ShowDialog();

						// Processes queued window messages before the chosen action runs.
						Application.DoEvents();
						// A result not listed here leads to no action, so no project is opened in
						// that case.
						switch (welcome.Result)
						{
							case WelcomeFormResult.NewProject:
								OpenNewProject();
								break;
							case WelcomeFormResult.NewCode:
								AddNewCode();
								break;
							case WelcomeFormResult.NewData:
								AddNewData();
								break;
							case WelcomeFormResult.Browse:
								// CurrentProject is still null here when the open dialog was
								// cancelled, and a blank project is opened instead.
								DoOpenProjectDialog();
								// if cancel pressed, open blank project
								if (this.CurrentProject == null)
								{
									OpenNewProject();
								}
								break;
							case WelcomeFormResult.LastOpenProject:
								OpenExistingProject(new OpenName(welcome.SelectedProject));
								break;
							case WelcomeFormResult.Tutorial:
								OpenNewProject();
								LaunchTutorial();
								break;
						}
						// Turning the option off sends later calls down the else branch, which
						// opens a blank project without the dialog.
						if (welcome.DontShowAgain)
						{
							options.ShowTutorialDialog = false;
						}
					}
					// Focus returns to the main form after the modal dialog and whatever action it
					// started.
					this.Activate();
				}
				else
				{
					OpenNewProject();
				}
			}
		}

		private void LaunchTutorial()
		{
			OnlineHelp.ShowMainHelp(this, OnlineHelp.EGTutorialFile, true);
		}

		private void LaunchHelp()
		{
			OnlineHelp.ShowMainHelp(this, OnlineHelp.EGHelpFile);
		}

		private void OnHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// A sender that is not a Control becomes null, and that opens the general help file.
			LaunchHelpForControl(sender as Control);
			// Marking the event handled stops the default help processing for it.
			hlpevent.Handled = true;
		}

		private void LaunchHelpForControl(Control currentControl)
		{
			if (null == currentControl)
			{
				LaunchHelp();
				return;
			}

			// Topics is the fallback for any control whose type is not listed below.
			HelpIDs helpId = HelpIDs.Topics;
			// The match is on the exact full type name, so a subclass of a listed control gets the
			// default topic.
			switch(currentControl.GetType().FullName)
			{
				case "GARRETRA.EG.Controls.EGProjectTreeView.ProjectTreeView":
					helpId = HelpIDs.ProjectTreeView;
					break;
				case "GARRETRA.EG.Controls.ProcessFlowView":
					helpId = HelpIDs.ProcessFlowView;
					break;
				case "GARRETRA.EG.SEGuide.TaskListView":
					helpId = HelpIDs.LogView;
					break;
				case "GARRETRA.EG.Controls.TaskStatusView":
					helpId = HelpIDs.TaskStatusView;
					break;
				case "GARRETRA.EG.ProjectElementViews.DataView":
					helpId = HelpIDs.DataGrid;
					break;
				case "GARRETRA.EG.SDS.Views.TreeView":
					// The stored process, server and binder views share this one type, so they are
					// told apart by identity against the form's fields.
					if(currentControl.Equals(this.storedProcessView))
						helpId = HelpIDs.StoredProcessView;
					else if(currentControl.Equals(this.serverView))
						helpId = HelpIDs.ServerView;
					else if(currentControl.Equals(this.binderView))
						helpId = HelpIDs.DataView;
					break;
				case "GARRETRA.EG.SEGuide.DockingPanel":
					// A docking panel is matched by which of the three views it contains; a panel
					// holding none keeps the Topics id.
					if(currentControl.Contains(this.storedProcessView))
						helpId = HelpIDs.StoredProcessView;
					else if(currentControl.Contains(this.serverView))
						helpId = HelpIDs.ServerView;
					else if(currentControl.Contains(this.binderView))
						helpId = HelpIDs.DataView;
					break;
			}

			// When the topic cannot be shown, the main help file opens instead.
			if(!OnlineHelp.ShowTopic(this, OnlineHelp.EGHelpFile, (int)helpId))
			{
				LaunchHelp();
			}
		}

		/// <summary>
		/// Display all tasks and data that will be deleted, let the user cancel
		/// returns true if the user cancels
		/// </summary>
		private bool PromptCancelDeleteElements(SortedList arElements)
		{
			// Only an explicit Cancel counts as cancelling; any other dialog result lets the
			// deletion go on.
			bool bCancel = false;

			using (DeleteItemsDlg itemsDlg = new DeleteItemsDlg())
			{
				itemsDlg.Elements = arElements;
				itemsDlg.Icon = SystemIcons.Exclamation;
				if (itemsDlg.ShowDialog() == DialogResult.Cancel)
				{
					bCancel = true;
				}
			}

			return bCancel;
		}

		// make sure the user wants to delete selected items 
		// returns true if the user cancels
		private bool PromptCancelDeleteSelection()
		{
			bool bCancel = false;
			string sMsg = "Are you sure you want to delete the selected items?";
			DialogResult rslt = MessageBox.Show(this, sMsg, appName,
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
			// Only No cancels the deletion; Yes returns false.
			if(rslt == DialogResult.No)
			{
				bCancel = true;
			}

			return bCancel;
		}


		private void OnActiveDataBarItemClick (object sender, EventArgs e)
		{
			// The Tag holds an ArrayList of element paths in the same order as the choice list, so
			// the index of the displayed text picks the path. Example: the list shows A and B, the
			// Tag holds pa and pb, the user picks B, so pos is 1 and pb is loaded.
			ComboBoxBarItem activeDataChoiceList = sender as ComboBoxBarItem;

			if (activeDataChoiceList != null)
			{
				ArrayList elementNames = activeDataChoiceList.Tag as ArrayList;

				if (elementNames != null)
				{
					// find the name of the data from the selected index
					int pos = mnuDataActiveData.ChoiceList.IndexOf(activeDataChoiceList.TextBoxValue);
					string dataPath = elementNames[pos] as string;

					this.activeData = this.project.GetElement(dataPath);
					// Changing the active data marks the project modified, and both the project
					// tree and the process flow then highlight the new element.
					this.project.SetModified();
					this.prjTreeView.ActiveElement = this.activeData;
					this.pcsFlowView.ActiveElement = this.activeData;
				}
			}
		}

		/// <summary>
		/// Switches MDI children between tabbed documents managed by the Syncfusion manager and
		/// ordinary MDI windows.
		/// </summary>
		private void EnableTabbedMDIDocuments(bool enable)
		{
			if (enable)
			{
				tabbedMDIManager.AttachToMdiContainer(this);
			}
			else
			{
				tabbedMDIManager.DetachFromMdiContainer(this, true);
			}
		}

		/// <summary>
		/// Returns the first open view whose data matches the given server, library and member, or
		/// null when none does.
		/// </summary>
		protected ElementView FindDataView(string Server, string Library, string Member)
		{
			if (this.options.TabbedDocuments)
			{
				foreach (Form child in this.tabbedMDIManager.MdiChildren)
				{
					ElementView view = child as ElementView;
					if (view != null)
					{
						ProjectElements.Element e = view.Element;
						// An output data view is unwrapped to its data set, so a result view
						// matches the data it shows.
						if (e.Type == ElementType.OutputData)
						{
							e = ((ProjectElements.OutputData)view.Element).DataSet;
						}
						if (e.Type == ElementType.Data)
						{
							Data d = e as Data;
							if (d.IsSameData(Server, Library, Member))
							{
								return view;
							}
						}
					}
				}
			}
			else
			{
				foreach (Form child in this.MdiChildren)
				{
					ElementView view = child as ElementView;
					if (view != null)
					{
						ProjectElements.Element e = view.Element;
						if (e.Type == ElementType.OutputData)
						{
							e = ((ProjectElements.OutputData)view.Element).DataSet;
						}
						if (e.Type == ElementType.Data)
						{
							Data d = e as Data;
							if (d.IsSameData(Server, Library, Member))
							{
								return view;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A null element or an element with no open view is ignored.
		/// </summary>
		protected void ActivateElementView(ProjectElements.Element e)
		{
			if (e == null)
			{
				return;
			}
			ElementView match = FindElementViewEx(e);
			if (match != null)
			{
				match.Activate();
			}
		}

		/// <summary>
		/// Finds the view for an element after normalising it. Output data that has not been
		/// created yet returns null, output data maps to its data set, a shortcut maps to the
		/// element it refers to, and a doc builder element returns null. A view matches either by
		/// same data or by identity with the original element.
		/// </summary>
		protected ElementView FindElementViewEx(ProjectElements.Element e)
		{
			ProjectElements.Element target = e;
			if (e is OutputData)
			{
				OutputData od = (OutputData)e;
				if (!od.IsDataCreated)
				{
					return null;
				}
				target = od.DataSet;
			}
			else if (e is ShortCutToData)
			{
				target = ((ShortCutToData)e).ReferenceElement;
			}
			else if (e is DocBuilderElement)
			{
				return null;
			}

			if (this.options.TabbedDocuments)
			{
				foreach (Form child in this.tabbedMDIManager.MdiChildren)
				{
					ElementView view = child as ElementView;
					if (view != null)
					{
						ProjectElements.Element viewElement = view.Element;
						if (view.Element.Type == ElementType.OutputData)
						{
							viewElement = ((ProjectElements.OutputData)view.Element).DataSet;
						}
						// Comparing by data lets a shortcut or an output element find a view
						// opened on the same data set through another element.
						if (target.Type == ElementType.Data && viewElement.Type == ElementType.Data)
						{
							Data d1 = target as Data;
							Data d2 = viewElement as Data;
							if (d1.IsSameData(d2))
							{
								return view;
							}
						}
						// The identity check uses the original element, not the normalised target.
						if (view.Element == e)
						{
							return view;
						}
					}
				}
			}
			else
			{
				foreach (Form child2 in this.MdiChildren)
				{
					ElementView view2 = child2 as ElementView;
					if (view2 != null)
					{
						ProjectElements.Element viewElement = view2.Element;
						if (view2.Element.Type == ElementType.OutputData)
						{
							viewElement = ((ProjectElements.OutputData)view2.Element).DataSet;
						}
						if (target.Type == ElementType.Data && viewElement.Type == ElementType.Data)
						{
							Data d3 = target as Data;
							Data d4 = viewElement as Data;
							if (d3.IsSameData(d4))
							{
								return view2;
							}
						}
						if (view2.Element == e)
						{
							return view2;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Matches only by identity, with no unwrapping; unlike ActivateElementView, a null element
		/// throws.
		/// </summary>
		protected ElementView FindElementView(ProjectElements.Element e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			if (this.options.TabbedDocuments)
			{
				foreach (Form child in this.tabbedMDIManager.MdiChildren)
				{
					ElementView view = child as ElementView;
					if (view != null && view.Element == e)
					{
						return view;
					}
				}
			}
			else
			{
				foreach (Form child in this.MdiChildren)
				{
					ElementView view = child as ElementView;
					if (view != null && view.Element == e)
					{
						return view;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Prepares and submits in the same way as RunElement, but without its check for publish
		/// actions.
		/// </summary>
		protected void RunElementSyncronously(SubmitableElement e, bool promptToReplace)
		{
			SubmitableElement preparedElement = PrepareToRunElement(e, promptToReplace);
			SubmitElement(preparedElement);
		}

		protected void RunElement(SubmitableElement e, bool promptToReplace)
		{
			// A publish action whose publisher cannot be submitted is published in-process instead
			// of going through the submitter.
			if (e is PublishAction && ((PublishAction)e).thePublisher != null &&
				!((PublishAction)e).thePublisher.IsSubmittable)
			{
				PublishAction publishAction = (PublishAction)e;
				try
				{
					publishAction.Publish();
				}
				catch (Exception ex)
				{
					string message = this.resStrings.GetString("PublishError");
					using (UtilErrorDialog errorDialog = new UtilErrorDialog(appName, message,
								 UtilityFunctions.ExtractGARRETRAMessage(ex.Message), 0, false, true, ex,
								 EExceptionType.EGuide))
					{
						errorDialog.ShowDialog();
						Trace.WriteLine("Error publishing element");
						// Each exception in the inner exception chain is written to the trace,
						// outermost first.
						Exception current = ex;
						while (current != null)
						{
							Trace.WriteLine(current.ToString());
							current = current.InnerException;
						}
					}
				}
				// The return follows both success and failure, so a publish action of this kind
				// never reaches submission.
				return;
			}

			SubmitableElement preparedElement = PrepareToRunElement(e, promptToReplace);
			this.SubmitElement(preparedElement);
		}

		private void SubmitElement(SubmitableElement submitableElement)
		{
			// Null means preparation was declined or aborted, and nothing is submitted.
			if (submitableElement != null)
			{
				// reset the cached output data object
				_lastOutputDataAdded = null;

				try
				{
					submitter.Submit(submitableElement, this.project);
				}
				catch (ElementException ee)
				{
					string message = resStrings.GetString("SUBMIT_FAILED");
					if (ee.Type == ElementExceptionType.OpenDataError)
					{
						message = resStrings.GetString("OPEN_DATA_ERROR");
					}
					EGMessageBox.Show(this, message);
				}
				catch (GARRETRA.EG.JobManagement.JobException e)
				{
					string message = resStrings.GetString("JobSubmitError");
					message += Environment.NewLine;
					message += e.Message;
					EGMessageBox.Show(message);
				}
				catch (FileNotFoundException)
				{
					string message = resStrings.GetString("CodeTaskFileMissing");
					EGMessageBox.Show(message, appName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				catch (Exception)
				{
					string message = resStrings.GetString("SUBMIT_FAILED");
					EGMessageBox.Show(this, message);
				}

				// if output data was generated focus on it last in activedata combo.
				if (_lastOutputDataAdded != null)
				{
					// This check runs after any caught failure as well, so output added before the
					// failure still becomes the active data.
					this.activeData = _lastOutputDataAdded;
					this.UpdateActiveDataCombo(true);
				}
			}
		}

		/// <summary>
		/// Unlike SubmitElement, this overload catches only job and missing-file errors, so any
		/// other exception reaches the caller, and the active-data update happens only on success.
		/// </summary>
		protected void RunElement(CodeTask e, bool promptToReplace, string submitString)
		{
			SubmitableElement preparedElement = PrepareToRunElement(e, promptToReplace);

			try
			{
				if (preparedElement != null)
				{
					// reset the cached output data object
					_lastOutputDataAdded = null;

					submitter.Submit(preparedElement, this.project, submitString);
					
					// if output data was generated focus on it last in activedata combo.
					if (_lastOutputDataAdded != null)
					{
						this.activeData = _lastOutputDataAdded;
						this.UpdateActiveDataCombo(true);
					}
				}
			}
			catch (GARRETRA.EG.JobManagement.JobException ex)
			{
				string message = resStrings.GetString("JobSubmitError");
				message += Environment.NewLine;
				message += ex.Message;
				EGMessageBox.Show(message);
			}
			catch (FileNotFoundException)
			{
				string message = resStrings.GetString("CodeTaskFileMissing");
				EGMessageBox.Show(message, appName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Decides whether the clone needs new output names. It returns false when the clone has no
		/// outputs. It returns true when either list is null or the counts differ. With equal
		/// counts it returns true only if some pair at the same index has the same library and
		/// member. Example: old (WORK,A),(WORK,B) and new (WORK,X),(WORK,B) match at index 1, so
		/// true; old (WORK,A) and new (WORK,C) give false.
		/// </summary>
		private bool GenerateNewOutputData(SubmitableElement old, SubmitableElement newSe)
		{
			bool result = true;
			if (newSe.GetOutputDataCount() == 0)
			{
				result = false;
			}
			else
			{
				ArrayList oldol = old.ExpectedOutputData;
				ArrayList newol = newSe.ExpectedOutputData;
				if (oldol != null)
				{
					if (newol != null)
					{
						if (oldol.Count == newol.Count)
						{
							result = false;
							for (int i = 0; i < newol.Count; i++)
							{
								DataInfo oldInfo = oldol[i] as DataInfo;
								DataInfo newInfo = newol[i] as DataInfo;
								if (oldInfo.Library == newInfo.Library
									&& oldInfo.Member == newInfo.Member)
								{
									result = true;
									break;
								}
							}

						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the element to submit, which is the original or a clone, or null to abort. The
		/// steps run in order: the running check, flushing an import source, the server check, then
		/// handling of existing results.
		/// </summary>
		private SubmitableElement PrepareToRunElement(SubmitableElement e, bool promptToReplace)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			SubmitableElement re = e;
			string msg;

			// A task that is already running is never submitted again; the user is told and null
			// is returned.
			if (e.IsRunning)
			{
				msg = resStrings.GetString("Submitter.TaskAlreadyRunning");
				msg = String.Format(msg, e.Label);
				MessageBox.Show(msg, resStrings.GetString("SubmitterTitle"));
				return null;
			}

			// if were running an import task, let's make sure the file it is importing
			// from has been saved to file
			ImportTask iTask = e as ImportTask;
			// An import with no input data reads from its parent external file, so that file's
			// open view is flushed first; a failed flush aborts the run.
			if (iTask != null)
			{
				if (iTask.InputData == null || iTask.InputData.Count == 0)
				{
					string fileName = iTask.Parent;
					ExternalFile extFile = project.GetElement(fileName) as ExternalFile;
					if (extFile != null)
					{
						ElementView dataView = this.FindElementView(extFile);
						if (dataView != null)
						{
							if (!dataView.Flush(true))
							{
								return null;
							}
						}
					}
				}
			}

			// Make sure to test that the server connection is okay for this element
			// this is important b/c this task will not run if user does not have an
			// out-bound connection to computer
			if (!this.CheckServerConnnection(e.Server))
			{
				return null;
			}

			if (e.HasExistingResults())
			{
				if (e.UserWantsToReplaceResults == SubmitableElement.eReplaceResults.NotSet)
				{
					if (promptToReplace)
					{
						if (!CanICloseNowCallback(e, this))
						{
							return null;
						}
					}
				}

				// After the prompt, only an explicit Yes (ReplaceAll), or a call that skips the prompt, clears
				// the old results in place. Any other answer keeps them and runs a clone instead,
				// so earlier output is preserved.
				if (e.UserWantsToReplaceResults == SubmitableElement.eReplaceResults.ReplaceAll
					|| !promptToReplace)
				{
					project.DeleteSubmitableElementChildren(e);
				}
				else
				{
					// In the keep path, the old element is cloned through the project. A non-code
					// element or an embedded code task has its open view closed and is rolled
					// back. The old task is ended, its input links are updated, the clone is
					// added, renamed if needed, and its recipe is cleared before it begins.
					re = (SubmitableElement)e.Clone(project);
					CodeTask ctask = e as CodeTask;
					if (ctask == null || ctask.Embedded)
					{
						ElementView dView = FindElementView(e);
						if (dView != null)
						{
							dView.Close();
						}
						e.RollBack(project);
					}
					e.EndTask();
					project.ChangeTaskInputData(e);
					project.AddElement(re);
					if (GenerateNewOutputData(e, re))
					{
						re.GenerateNewOutputDataNames();
					}
					re.ClearJobRecipe();
					re.BeginTask();
				}
			}
			else if (!e.HasResults())
			{
				e.SetupJobRecipe(project);
			}


			// reset this property now the prompt is done
			e.UserWantsToReplaceResults = SubmitableElement.eReplaceResults.NotSet;
			// Both are reset because re is the clone when the old results were kept, and the same
			// element otherwise.
			re.UserWantsToReplaceResults = SubmitableElement.eReplaceResults.NotSet;

			return re;
		}

		/// <summary>
		/// Returns true only when a workspace is obtained for the named server. An SDSException is
		/// swallowed and counts as failure. The finally block restores the cursor and status
		/// message even when another exception propagates.
		/// </summary>
		private bool CheckServerConnnection(string sdsServerName)
		{
			SDS.Model.Server eServer = null;
			IWorkspace workspace = null;

			Cursor originalCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			EGStatusBar.Message = this.resStrings.GetString("ConnectingToServer");

			try
			{
				// A missing entry, or one that is not a Server, leaves the workspace null, so the
				// connection counts as failed.
				if (this.broker.Root.Servers[sdsServerName] is SDS.Model.Server)
				{
					eServer = this.broker.Root.Servers[sdsServerName] as SDS.Model.Server;
					if (eServer != null)
					{
						workspace = eServer.GARRETRAWorkspace();
					}
				}
			}
			catch(SDS.SDSException)
			{
			}
			finally
			{
				this.Cursor = originalCursor;
				EGStatusBar.Message = this.statusBar.DefaultMessage;
			}

			if (workspace == null)
			{
				// The server name fills the resource message's format placeholder.
				string message = String.Format(resMessages.GetString("ServerConnectionFailed"), sdsServerName);
				EGMessageBox.Show(this, message, appName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			return (workspace != null);
		}

		/// <summary>
		/// An ArgumentException during submission is reported as a damaged stored process, not
		/// propagated.
		/// </summary>
		protected void RunElement(StoredProcess e, bool promptToReplace)
		{
			StoredProcess preparedElement = PrepareToRunElement(e, promptToReplace);
			try
			{
				if (preparedElement != null)
				{
					// reset the cached output data object
					_lastOutputDataAdded = null;

					submitter.Submit(preparedElement, this.project);
					
					// if output data was generated focus on it last in activedata combo.
					if (_lastOutputDataAdded != null)
					{
						this.activeData = _lastOutputDataAdded;
						this.UpdateActiveDataCombo(true);
					}
				}
			}
			catch (ArgumentException)
			{
				EGMessageBox.Show(this, this.resMessages.GetString("DamagedStoredProcess"), this.appName);
			}
		}

		/// <summary>
		/// Checks that the process is not running, gets its parameters, then deletes the results of
		/// the previous run before returning the same element. Null means abort.
		/// </summary>
		private StoredProcess PrepareToRunElement(StoredProcess e, bool promptToReplace)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			string msg;

			if (e.IsRunning)
			{
				msg = resStrings.GetString("Submitter.TaskAlreadyRunning");
				msg = String.Format(msg, e.Label);
				MessageBox.Show(msg, resStrings.GetString("SubmitterTitle"));
				return null;
			}

			// Cancel in the parameter prompt aborts the run before any old results are removed.
			DialogResult res = GetStoredProcessParameters(e);
			if (res == DialogResult.Cancel)
			{
				return null;
			}

			// The children are the results of earlier runs and are deleted before the rerun.
			ArrayList kids = project.GetStoredProcessChildren(e);
			DialogResult rslt = DialogResult.Yes;

			if (kids.Count > 0)
			{
				// If ReplaceResults is ReplaceAll, old results are always deleted without asking.
				// Otherwise the user is asked only when promptToReplace is set.
				if (options.ReplaceResults != ReplaceMode.ReplaceAll)
				{
					if (promptToReplace)
					{
						string message = (string)resStrings.GetObject("StoredProcessReRunPrompt");
						rslt = EGMessageBox.Show(message, appName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (rslt == DialogResult.No)
						{
							return null;
						}
					}
				}

				foreach (ProjectElements.Element kid in kids)
				{
					// The flag is false only during each DeleteItem call and is set to true
					// afterward, whatever it was before.
					this.promptToBeDeleted = false;
					project.DeleteItem(kid);
					this.promptToBeDeleted = true;
				}
			}

			return e;
		}

		/// <summary>
		/// Returns OK without any dialog once parameters are set up. Otherwise it resets the
		/// entity. Zero parameters return OK, though ParametersSetup stays false. A positive count
		/// shows the dialog. A negative count, or a failure creating the dialog, returns Cancel.
		/// </summary>
		public DialogResult GetStoredProcessParameters(StoredProcess storedProcess)
		{
			if (storedProcess == null)
			{
				throw new ArgumentNullException("storedProcess", "Stored process element cannot be null");
			}

			if (storedProcess.ParametersSetup)
			{
				return DialogResult.OK;
			}

			DialogResult rslt = DialogResult.Cancel;
			storedProcess.ResetEntity();

			if (storedProcess.TotalParameterCount == 0)
			{
				rslt = DialogResult.OK;
			}
			else if (storedProcess.TotalParameterCount > 0)
			{
				try
				{
					using (StoredProcessParameterDialogWrapper dialogWrapper = new StoredProcessParameterDialogWrapper(storedProcess.Label, storedProcess.Entity))
					{
						rslt = dialogWrapper.ShowDialog(this);
						if (DialogResult.OK == rslt)
						{
							// Only an OK answer marks the parameters as set up, so later runs skip
							// the dialog.
							storedProcess.ParametersSetup = true;
						}
					}
				}
				catch (Exception e)
				{
					string message = resStrings.GetString("CantCreateStoredProcessParameterDlg");
					using (UtilErrorDialog errorDialog = new UtilErrorDialog(appName, message,
								   UtilityFunctions.ExtractGARRETRAMessage(e.Message), 0, false, true, e,
								   EExceptionType.EGuide))
					{
						errorDialog.ShowDialog();
					}
					Trace.WriteLine("Error creating sp prompt dialog");
					Trace.WriteLine(e.ToString());
				}
			}

			return rslt;
		}

		// for Send To Word menu item
		private void SendToWord(ProjectElements.Element element)
		{
			SendToHandler handler = new SendToHandler(SendToWordInvoked);
			// BeginInvoke posts the call to the form's message queue, so the export runs after the
			// current menu event handler returns.
			this.BeginInvoke(handler, new object[] { element });
		}

		private void SendToWordInvoked(ProjectElements.Element element)
		{
			// The cursor is restored in the finally block even when the export fails; the view is
			// flushed first so the export sees unsaved edits, except for code tasks.
			Cursor curCursor = Cursor.Current;
			// delay flush for code elements
			if (!(element is CodeTask))
			{
				FlushElementView(element);
			}
			try
			{
				Cursor = Cursors.WaitCursor;
				element.SendToWord();
			}
			catch (ElementException ee)
			{
				EGMessageBox.Show(this, ee.Message, appName);
			}
			catch (FileNotFoundException)
			{
				EGMessageBox.Show(this, resMessages.GetString("ElementFileMissing"), appName);
			}
			finally
			{
				Cursor = curCursor;
			}
		}

		// for Send To Excel menu item
		private void SendToExcel(ProjectElements.Element element)
		{
			// Defers the Excel export through the message queue, as SendToWord does.
			SendToHandler handler = new SendToHandler(SendToExcelInvoked);
			this.BeginInvoke(handler, new object[] { element });
		}

		private void SendToExcelInvoked(ProjectElements.Element element)
		{
			// Same order as the Word export: save the cursor, flush non-code views, export, then
			// restore the cursor.
			Cursor curCursor = Cursor.Current;
			// delay flush for code elements
			if (!(element is CodeTask))
			{
				FlushElementView(element);
			}
			try
			{
				Cursor = Cursors.WaitCursor;
				element.SendToExcel();
			}
			catch (FileNotFoundException)
			{
				EGMessageBox.Show(this, resMessages.GetString("ElementFileMissing"), appName);
			}
			catch (ElementException ee)
			{
				EGMessageBox.Show(this, ee.Message, appName);
			}
			finally
			{
				Cursor = curCursor;
			}
		}

		// for Send To Mail menu item
		private void SendToMail(ProjectElements.Element element)
		{
			// Posts the mail handler to the message queue, so it runs after the current event
			// handler returns.
			SendToHandler handler = new SendToHandler(SendToMailInvoked);
			this.BeginInvoke(handler, new object[] { element });
		}
	}
}
