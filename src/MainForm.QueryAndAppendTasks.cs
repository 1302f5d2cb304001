namespace GARRETRA.EG.SEGuide
{
	using System;
	using System.Collections;
	using System.Resources;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows.Forms;

    using GARRETRA.EG.SEGuide.Forms;
    using GARRETRA.EG.Utilities;
    using GARRETRA.EG.ProjectElements;
    using GARRETRA.EG.ProjectElements.Forms;
    using GARRETRA.EG.ProjectElementViews;
    using GARRETRA.EG.DataAccess.OpenDialogs;
    using GARRETRA.EG.DataAccess.Credentials;
    using GARRETRA.EG.Controls.EGProjectTreeView;
    using GARRETRA.EG.Controls.StyleEditor;
    using GARRETRA.EG.AddIns;
    using GARRETRA.EG.AddIns.Management;
    using GARRETRA.EG.AddIns.Consumers;
    using GARRETRA.EG.SDS;
    using GARRETRA.EG.SDS.Views;
    using GARRETRA.EG.SDS.Model;
    using GARRETRA.EG.JobManagement;
    using GARRETRA.EG.DataAccess.DmBridgeToCom;
    using OpenName = GARRETRA.EG.Utilities.OpenName;


	using System.Data;
	using System.Collections.Generic;
	using GARRETRA.EG.DataAccess.CredentialsViews;

	public partial class MainForm : System.Windows.Forms.Form, IDataModelFactory
	{        
		/////////////////////////////
		// Constants and Delegates	  
		#region Constants and Delegates	
		private delegate DmBridge CreateDataModelDelegate();
		private delegate void DisplayDelegate(Base sdsObject);
		private delegate void DisplayMessageString(string msgText);	
		private delegate void SendToHandler(Element element);
		private delegate void marshalJobRemovedHandler();

		#endregion Constants and Delegates

		/////////////////////////////
		// Class Variables		
		#region Class Variables

		private static bool bWelcomedAlready = false;

		#endregion Class Variables

		/// <summary>
		/// Decides whether a task dialog may close, recording on the element how its earlier
		/// results should be handled. Returns false only when the user cancels the prompt.
		/// </summary>
		public bool CanICloseNowCallback(SubmitableElement se,IWin32Window Owner)
		{
			if (this.options.ReplaceResults == ReplaceMode.ReplaceNone)
			{
				se.UserWantsToReplaceResults = SubmitableElement.eReplaceResults.ReplaceNone;
				return true;
			}
			
			if (this.options.ReplaceResults == ReplaceMode.ReplaceAll)
			{
				se.UserWantsToReplaceResults = SubmitableElement.eReplaceResults.ReplaceAll;
				return true;
			}
						
			// Prompt mode asks only when earlier results exist; with no results it falls through
			// and allows the close without touching UserWantsToReplaceResults.
			if (this.options.ReplaceResults == ReplaceMode.Prompt && se.HasExistingResults())
			{
				DialogResult dlgResult;
				string strPrompt = resStrings.GetString("TaskReRunPrompt");
				dlgResult = MessageBox.Show(Owner, strPrompt, appName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (dlgResult == DialogResult.Cancel)
				{
					se.UserWantsToReplaceResults = SubmitableElement.eReplaceResults.NotSet;
					return false;
				}
				else
				{
					// Yes maps to ReplaceAll and No to ReplaceNone; only Cancel blocks the close,
					// leaving the element not set so it asks again next time.
					se.UserWantsToReplaceResults = dlgResult == DialogResult.Yes ? SubmitableElement.eReplaceResults.ReplaceAll : SubmitableElement.eReplaceResults.ReplaceNone; 
				}
			}

			return true;
		}

		/*
		   This method is a call back that we pass to the QueryBuilder class so we can allow the user to add data from the 
		   ODBC/OLEDB/FileOpen dialog boxes without the QueryBuilder class having a dependencies on FODSelectorForm, ODBCDialog 
		     or OLEDBDialog
		*/
		public ICanBeInputData[] AddDataCallBack(Form owner, bool bMultiselect, bool bAddProjectObject, bool bAddResultToproject, ref QueryBuilder.AddDataHow browsetype)
		{
				/*
				 * At this point return the data add in from a non project object to the 
				 * QueryBuilder's SubmitableElement so we can manage the creation and deletion
				 * of the import task
				 */
				GARRETRA.EG.Utilities.ICanBeInputData[] dataElements = null;

				GARRETRA.EG.Utilities.OpenName[] bindings = null;

				// let the user pick where the data comes from
				if(browsetype == QueryBuilder.AddDataHow.Prompt)
				{
					using(FODSelectorForm selector = new FODSelectorForm())
					{
						selector.Mode = ModeType.Open;
						selector.ShowLocalComputer = true;
						selector.ShowGARRETRAServerBinder = true;
						selector.ShowODBC = true;
						selector.ShowOLEDB = true;
						selector.ShowExchange = true;
						// Project data can only be offered when the caller allows it.
						selector.ShowProject = bAddProjectObject;
						if(selector.ShowDialog() == DialogResult.OK)
						{
							switch(selector.FOD)
							{
								case FODType.LocalComputer:
									browsetype = QueryBuilder.AddDataHow.OpenExisting;
									break;
								case FODType.GARRETRAServer:
									browsetype = QueryBuilder.AddDataHow.Fod;
									break;
								case FODType.Project:
									browsetype = QueryBuilder.AddDataHow.Project;
									break;
								case FODType.Exchange:
									browsetype = QueryBuilder.AddDataHow.Exchange;
									break;
								case FODType.ODBC:
									browsetype = QueryBuilder.AddDataHow.ODBC;
									break;
								case FODType.OLEDB:
									browsetype = QueryBuilder.AddDataHow.OLEDB;
									break;
							}
						}
					}
				}
			    
				switch(browsetype)
				{
					case QueryBuilder.AddDataHow.OpenExisting:
						bindings = GetFileNamesFromLocal(filters.AllFilters, true, OpenOrImportDataDialog.WayOfOpening.Link);
						break;
					case QueryBuilder.AddDataHow.Fod:
						int nGroup = -1;
						bindings = GetDataNamesFromFOD(OpenOrImportDataDialog.WayOfOpening.Link, ref nGroup);
						break;
						
					case QueryBuilder.AddDataHow.Exchange:
						ExchangeDialog dlgEx = new ExchangeDialog();					
						try
						{
							if(dlgEx.ShowDialog() == DialogResult.OK)
							{
								bindings = new OpenName[1];
								bindings[0] = dlgEx.OpenName;
							}
						}
						finally
						{
							if(dlgEx != null)
								dlgEx.Dispose();
						}
						break;
					case QueryBuilder.AddDataHow.ODBC:
						// Only the first ODBC selection is kept even though an array comes back.
						OpenName[] odbcBindings = ODBCDialog.ShowDialog(this, false);
						if(odbcBindings != null)
						{
							bindings = new OpenName[1];
							bindings[0] = odbcBindings[0]; 
						}
					break;
						
					case QueryBuilder.AddDataHow.OLEDB:
						// As with ODBC, only the first OLE DB selection is used.
						OpenName[] oleDBBindings = GARRETRA.EG.DataAccess.OpenDialogs.OLEDBDialog.ShowDialog(this, false);
						if(oleDBBindings != null)
						{
							bindings = new OpenName[1];
							bindings[0] = oleDBBindings[0]; 
						}
						break;
					case QueryBuilder.AddDataHow.Project:
						AddProjectDataDlg projDlg = new AddProjectDataDlg(this.project, true);
						try
						{
							// A query's own outputs are excluded from the list so the query cannot
							// take its own results as input.
							if(owner is GARRETRA.EG.ProjectElements.Forms.QueryBuilder)
							{
								GARRETRA.EG.ProjectElements.Forms.QueryBuilder qb = (GARRETRA.EG.ProjectElements.Forms.QueryBuilder)owner;
								Query q = qb.Query;
								ArrayList outputList = q.OutputDataList;
								if(outputList != null && outputList.Count > 0)
								{
									projDlg.ExcludeElements = outputList;
								}
							}
							if(projDlg.ShowDialog() == DialogResult.OK)
							{
								ArrayList str = projDlg.SelectedData;
								if(str != null && str.Count>0)
								{
									// The array is sized to the selection; a name that does not
									// resolve to input data leaves a null slot at that index.
									dataElements = new ICanBeInputData[str.Count];
									for(int j=0; j < str.Count; j++)
									{
										string strName = str[j] as String;
										ICanBeInputData ican = project.GetElement(strName) as ICanBeInputData;
										if(ican != null)
										{
											// Output data is not used directly; a shortcut to its
											// data set is added to the active container instead
											// and recorded so it can be removed again if the
											// dialog is cancelled.
											if(ican is OutputData)
											{

												OutputData outData = (OutputData)ican;
												Data d = outData.DataSet;
												try
												{
													ShortCutToData scData = project.AddData(d, false, activeContainer);
													ican = scData;
													lstOfNewDataAddedToQuery.Add(scData);
												}
												catch(ElementException ex)
												{
													// A name conflict means a matching element already
													// exists; that element is reused and is not
													// recorded, so cleanup will not delete it.
													if(ex.Type == ElementExceptionType.AlreadyMember)
													{
														ican = ex.EGElement as ICanBeInputData;
													}
													else
													{
														throw ex;
													}
												}
											}

                                            if (ican is ShortCutToData)
                                            {
                                                ShortCutToData shortCut = ican as ShortCutToData;

                                                // check to see if it points to a data set in a different container,
                                                // if so create a short cut to the data set in the new container and use that for the query
                                                if (shortCut.Container != activeContainer)
                                                {
                                                    // Data and shortcuts created here go into
                                                    // lstOfNewDataAddedToQuery, which CleanUpAfterQuery
                                                    // and CleanupAfterAppendTask later prune.
                                                    Data refData = shortCut.ReferenceElement as Data;

                                                    try
                                                    {
                                                        shortCut = project.AddData(refData, false, activeContainer);
                                                        ican = shortCut;
                                                        lstOfNewDataAddedToQuery.Add(shortCut);
                                                    }
                                                    catch (ElementException ex)
                                                    {
                                                        if (ex.Type == ElementExceptionType.AlreadyMember)
                                                        {
                                                            ican = ex.EGElement as ICanBeInputData;
                                                        }
                                                        else
                                                        {
                                                            throw ex;
                                                        }
                                                    }
                                                }
                                            }
											dataElements[j] = ican;
										}
									}
								}
							}
						}
						finally
						{
							if(projDlg != null)
								projDlg.Dispose();
						}
						break;
				}
			
				if(bindings != null)
				{
					// Each binding may expand to several elements; every one of them is returned.
					ArrayList found = new ArrayList();
					for(int j=0; j < bindings.Length; j++)
					{
						ArrayList bindingElements = GetDataElementsFromOpenName(bindings[j]);
						foreach(Element bindingElement in bindingElements)
						{
							Element el = bindingElement;
							//this would be passed in as we know but for most cases we need to add the data to the project
							if(bAddResultToproject)
							{
								ShortCutToData scData = null;
								try
								{
									// Only Data elements get a shortcut; for other types scData
									// stays null and the element is used as it is.
									if(el.Type == ElementType.Data)
									{
                                        scData = project.AddData(el as Data, false, activeContainer);
                                        lstOfNewDataAddedToQuery.Add(scData);
									}
								}
								catch(ElementException ex)
								{
									// A conflict reuses the existing shortcut. Other element
									// errors are swallowed here, leaving el unchanged.
									if(ex.Type == ElementExceptionType.AlreadyMember)
									{
										scData = ex.EGElement as ShortCutToData;
									}
								}
								
								if(scData != null)
								{
									el = scData;
								}
							}

                            found.Add(el as ICanBeInputData);
						}
					}
					dataElements = (ICanBeInputData[])found.ToArray(typeof(ICanBeInputData));
				}
			return dataElements;
		}

		/// <summary>
		/// OpenNewQuery - creates a new query object, opens up the QueryBuilder dialog
		/// and processes any changes to the query made while the dialog is open.
		/// </summary>
		/// <param name="q"></param>
		public void OpenNewQuery(Query q)
		{
			// New queries are only added to the project when the dialog ends with OK; on Cancel
			// the query is disposed after the temporary data has been removed.
			using(QueryBuilder qb = new QueryBuilder(q, this.AddDataCallBack, this.options))
			{
				qb.CanICloseNowCallback = CanICloseNowCallback;

				qb.ShowDialog();

				// At this point we can do a hack check for DialogResult - 
				// there are cases where Asnyc communication causes problems
				// and DialogResult is true when !Visible 
				Application.DoEvents();

				if(qb.DialogResult == DialogResult.OK)
				{
					project.AddElement(q);
					q.OnClosedView(new EventArgs());
				}

				// Cleanup runs before disposal so data added through the dialog is deleted while
				// the query still exists.
				CleanUpAfterQuery(q,qb);

				if(qb.DialogResult == DialogResult.Cancel)
				{
					q.Dispose();
				}
					
				if(qb.RunNow)
				{
					// EndTask is paired only with a BeginTask that succeeded; a TaskCancelled
					// exception is swallowed, any other EGException is rethrown after cleanup.
					bool bBegin = false;
					try
					{
						q.BeginTask();
						bBegin = true;
						RunElement(q, false);
					}
					catch(EGException e)
					{
						if(e.ExceptionType!=EGExceptionType.TaskCancelled)
						{
							CleanUpAfterQuery(q,qb);
							qb.Dispose();
							throw e;
						}
					}
					finally
					{
						if(bBegin)
							q.EndTask();
					}
				}

			}
		}
		
		/// <summary>
		/// Removes data created while the dialog was open: all of it on Cancel, otherwise only
		/// items the query does not take as input. A result other than OK or Cancel is treated like
		/// OK.
		/// </summary>
		private void CleanUpAfterQuery(Query q, QueryBuilder qb)
		{
			if(lstOfNewDataAddedToQuery.Count > 0)
			{
				if(qb.DialogResult == DialogResult.Cancel)
				{					
					// Deletion is done with promptToBeDeleted off so the user is not asked to
					// confirm removing items they never saw as project items; it is turned back on
					// afterwards.
					promptToBeDeleted = false;
					project.DeleteItems(lstOfNewDataAddedToQuery);
					promptToBeDeleted = true;
				}
				else	//DialogResult  = DialogResult.OK
				{
					ArrayList removeItems = new ArrayList();
					ArrayList arrInputData = q.InputData;
					foreach(Element el in lstOfNewDataAddedToQuery)
					{
						if(!arrInputData.Contains(el))
						{
							removeItems.Add(el);
						}
					}

					if(removeItems.Count > 0)
					{
						promptToBeDeleted = false;
						project.DeleteItems(removeItems);
						promptToBeDeleted = true;
					}
				}
			}
		}

		/// <summary>
		/// OpenExistingQuery - opens up the QueryBuilder dialog for an existing query
		/// and processes any changes to the query made while the dialog is open.
		/// </summary>
		/// <param name="q"></param>
		public void OpenExistingQuery(Query q)
		{
			// The list is shared by every dialog and must start empty, or a later cleanup would
			// delete data belonging to an earlier task.
			lstOfNewDataAddedToQuery.Clear();

			// The task stays begun while the dialog is open; every exit path below calls EndTask
			// once.
			q.BeginTask();

			using(QueryBuilder qb = new QueryBuilder(q, this.AddDataCallBack, this.options))
			{
				qb.CanICloseNowCallback = CanICloseNowCallback;
				qb.ShowDialog();

				// At this point we can do a hack check for DialogResult - 
				// there are cases where Asnyc communication causes problems
				// and DialogResult is true when !Visible 
				Application.DoEvents();
				if(qb.DialogResult == DialogResult.OK)
				{
					if(qb.RunNow)
					{
						try
						{
							RunElement(q, true);
						}
						catch(EGException e)
						{
							if(e.ExceptionType!=EGExceptionType.TaskCancelled)
							{
								CleanUpAfterQuery(q,qb);
								qb.Dispose();
								throw e;
							}
						}
						finally
						{
							q.EndTask();
						}
					}
					else
					{
						// Without earlier results the edits are discarded with no prompt;
						// otherwise Yes discards them and No keeps them as a new query.
						bool bCancel = true;
						if(q.HasExistingResults())
						{
							string strCancelPrompt = resStrings.GetString("QuerySaveRemovePrompt");
							DialogResult result = EGMessageBox.Show(this, strCancelPrompt, appName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
							bCancel = result == DialogResult.Yes;
						}

						if(bCancel)
						{
							q.EndTask();
							project.DeleteSubmitableElementChildren(q);
						}
						else
						{
							//first thing we are going to do is look for the ElementView associated with the
							//Query and close it if we find it.
							ElementView ev = FindElementView(q);
							if(ev != null)
							{
								ev.Close();
							}

							// Cloned before rollback so the edits survive as tempQuery while q
							// returns to its previous state.
							Query tempQuery = q.Clone(project) as Query;
							q.RollBack(project);
							
							//clean up if new outputdata was generated
							project.ChangeTaskInputData(q);

							q.EndTask();
							
							//if the libref is unchanged the output data names
							//would conflict, so generate new ones
							string strOldLibRef = q.LibrefString;
							string strNewLibRef = tempQuery.LibrefString;
							// Equal librefs would give the clone output names that clash with the
							// original's, so new names are generated.
							if(strOldLibRef == strNewLibRef)
								tempQuery.GenerateNewOutputDataNames();
							
							project.AddElement(tempQuery);
						}
					}
				}
				if(qb.DialogResult == DialogResult.Cancel)
				{
					try
					{
						// Rollback failures are ignored on purpose so that EndTask still runs.
						q.RollBack(project);
					}
					catch{}
					finally{q.EndTask();}
				}

				// Runs for every dialog result, so views are notified even after Cancel.
				q.OnClosedView(EventArgs.Empty);
				CleanUpAfterQuery(q, qb);
			}
		}
		
		public void OpenAppendTask(AppendTask at, bool bAddToProject)
		{
			lstOfNewDataAddedToQuery.Clear();
            // When the task is new (bAddToProject), BeginTask is skipped here and the dialog opens
            // directly; for an existing task a TaskCancelled from BeginTask leaves this false and
            // the dialog is not shown.
            bool bBeginTask = false;
			try
			{
				if(!bAddToProject)
				{
					at.BeginTask();
					bBeginTask = true;
				}	
				else
				{
					bBeginTask = true;
				}
			}
			catch(EGException e)
			{
				if(e.ExceptionType!=EGExceptionType.TaskCancelled)
				{
					throw e;
				}	
			}

			if(bBeginTask == true)
			{
				AppendPanelStack dlg = new AppendPanelStack();
				
				try
				{
					dlg.AppendTable = at;

					dlg.CanICloseNowCallBack = CanICloseNowCallback;
					dlg.AddDataCallBack = AddDataCallBack;
					DialogResult dr = dlg.ShowDialog();

					// At this point we can do a hack check for DialogResult - 
					// there are cases where Asnyc communication causes problems
					// and DialogResult is true when !Visible 
					Application.DoEvents();

					// OK saves and always runs the task. Ignore saves without running. Cancel
					// discards the edits.
					if(dr == DialogResult.OK)
					{
						// Cleanup happens before the task is added or its inputs changed, so
						// unused temporary data never reaches them.
						CleanupAfterAppendTask(at, false);
						
						if(bAddToProject)
						{
							project.AddElement(at);
						}
						else
						{
							project.ChangeTaskInputData(at);
						}

						at.OnClosedView(new EventArgs());

						bool bBegin = false;
						try
						{
							at.BeginTask();
							bBegin = true;
							// The second argument is true only for a task that already existed in
							// the project.
							RunElement(at, !bAddToProject);
						}
						catch(EGException e)
						{
							if(e.ExceptionType!=EGExceptionType.TaskCancelled)
							{
								throw e;
							}	
						}
						finally
						{
							if(bBegin)
								at.EndTask();
						}

					}
					else if(dr == DialogResult.Ignore)
					{
						CleanupAfterAppendTask(at, false);
						if(bAddToProject)
						{
							project.AddElement(at);
						}
						else
						{
							// As with queries: Yes, or no earlier results, discards the edits; No
							// keeps them in a cloned task alongside the original.
							string strPrompt = resStrings.GetString("TaskSaveRemovePrompt");
							bool bCancel = true;
							
							if(at.HasExistingResults())
							{
								DialogResult result = EGMessageBox.Show(this, strPrompt, appName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								bCancel = result == DialogResult.Yes;
							}

							if(bCancel)
							{
								project.DeleteSubmitableElementChildren(at);
								project.ChangeTaskInputData(at);
							}
							else
							{
								//first thing we are going to do is get the Cloned version of the task before the rollback
								AppendTask tempTask = at.Clone(project) as AppendTask;
								// The clone's job recipe is cleared so it does not carry the
								// original's run state.
								tempTask.ClearJobRecipe();
								at.RollBack(project);
								
								//generate new output data names if needed to prevent naming conflicts.
								if(GenerateNewOutputData(at, tempTask))
								{
									tempTask.GenerateNewOutputDataNames();
								}

								//and Add the cloned task to the project
								project.AddElement(tempTask);
							}
						}
						at.OnClosedView(new EventArgs());
					}
					else if(dr == DialogResult.Cancel)
					{
						// A new task that was never added is simply disposed; an existing one is
						// rolled back to its saved state.
						if(bAddToProject)
							at.Dispose();
						else
						{
							at.RollBack(project);
						}
						CleanupAfterAppendTask(at,true);
					}
				} 
				finally
				{
					if(dlg != null)
						dlg.Dispose();
					// The BeginTask of an existing task above is ended on every path.
					if(!bAddToProject)
						at.EndTask();
				}
			}
		}
		
		/// <summary>
		/// Same pruning as CleanUpAfterQuery, but the caller passes in whether the dialog was
		/// cancelled.
		/// </summary>
		private void CleanupAfterAppendTask(AppendTask at, bool bCancelled)
		{
			if(lstOfNewDataAddedToQuery.Count > 0)
			{
				if(bCancelled)
				{
					promptToBeDeleted = false;					
					project.DeleteItems(lstOfNewDataAddedToQuery);
					promptToBeDeleted = true;
				}
				else	//ok pressed
				{
					ArrayList removeItems = new ArrayList();
					ArrayList arrInputData = at.InputData;
					foreach(Element el in lstOfNewDataAddedToQuery)
					{
						if(!arrInputData.Contains(el))
						{
							removeItems.Add(el);
						}
					}

					if(removeItems.Count > 0)
					{
						promptToBeDeleted = false;
						project.DeleteItems(removeItems);
						promptToBeDeleted = true;
					}
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				if ( jobManager != null )
				{
					jobManager.Dispose();
				}
				if ( broker != null )
				{
					broker.Dispose();
				}

				// persist the credentials when they are stored in the registry
				if( CredentialManager.DefaultPersistMode == CredentialPersistMode.Registry )
				{
					CredentialManager.SaveUserTable();
				}

				if (_addinLibrarian != null)
				{
					_addinLibrarian.Dispose();
				}

				if(_taskLibrarian != null)
				{
					_taskLibrarian.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void DisposeSyncfusionDockingWindows()
        {
            // Iterate through the windows controled by the dockmanager.
            IEnumerator enm = this.dockingManager.Controls;
            ArrayList controlArr = new ArrayList();
            while (enm.MoveNext() != false)
            {
                controlArr.Add(enm.Current);
            }

            // Dispose of them
            foreach (Control agentControl in controlArr)
            {
                // Docking is turned off before each control is disposed, and the manager itself is
                // disposed last.
                this.dockingManager.SetEnableDocking(agentControl, false);
                agentControl.Dispose();
            }

            this.dockingManager.Dispose();
        }
    
		/// <summary>
		/// Provide help when mnu item is selected
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMenuItemSelected(object sender, EventArgs e)
		{
			Syncfusion.Windows.Forms.Tools.XPMenus.BarItem item = sender as Syncfusion.Windows.Forms.Tools.XPMenus.BarItem;
			// menuHelpStrings may be null, in which case no help text is shown.
			if (item != null && this.menuHelpStrings != null)
			{
				this.helpView.Message = this.menuHelpStrings.GetString(item.ID);
			}
		}

        private void mnuViewClientStyle_Click(object sender, EventArgs e)
        {
            IClientStyleCommands cs = this.ActiveMdiChild as IClientStyleCommands;
            StyleInfo si = mnuViewClientStyle.ListBox.SelectedItem as StyleInfo;
            // Does nothing unless the active MDI child implements IClientStyleCommands, supports
            // client styles and a style is selected.
            if (cs != null && cs.SupportsClientStyle && si != null)
            {
                cs.StyleReference = si.URL;
            }
        }

		//runs the code on F3 or F8
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if((keyData == Keys.F3) || (keyData == Keys.F8)) // runcode
			{
				// F3 and F8 are consumed here and never reach the focused control.
				RunCodeAuto();
				return true;
			}
			
			// hide the active docking window on Shift + Esc
			if(keyData == (Keys.Shift | Keys.Escape))
			{
					Control activeWindow = this.dockingManager.ActiveControl;
					if( activeWindow != null )
						this.dockingManager.SetDockVisibility(activeWindow, false);
					return true;
			}
						
			return base.ProcessCmdKey (ref msg, keyData);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				const int WS_EX_LAYOUTRTL = 0x400000;
				const int WS_EX_NOINHERITLAYOUT = 0x100000;

				CreateParams cp = new CreateParams();
				// The base parameters replace the new instance, so only the base values are used.
				cp = base.CreateParams;

				//RightToLeft
				if (LanguageSwitcher.IsCurrentCultureRTL)
				{
					// Mirrors the window layout for right-to-left cultures; NOINHERITLAYOUT stops
					// child windows from inheriting the mirroring.
					cp.ExStyle = cp.ExStyle | WS_EX_LAYOUTRTL | WS_EX_NOINHERITLAYOUT;
				}
				return cp;
			}
		}

		/*
		 * PRIVATE MEMBERS
		 */
		#region Private Members
		
		/// <summary>
		/// CreateDataModelMarshaler ensures the thread safety while creating the DataModel Object.
		/// </summary>
		/// <returns>New Instance of the DataModel</returns>
        public DmBridge CreateDataModel()
        {
            // DmBridge is created on the form's UI thread; calls from other threads are marshalled
            // with Invoke, which blocks until it is done.
            if (this.InvokeRequired)
            {
                return (DmBridge)this.Invoke(new CreateDataModelDelegate(CreateDataModel));
            }
            else
            {
                return new DmBridge();
            }
        }

        /// <summary>
        /// restores the docking windows to their original state
        /// </summary>
        private void ResetMaximumContentView()
        {
            maximizeContentViewFlag = false;
            //this loop restores the defaults
            foreach (Control c in maximizeContentWindowList)
            {
                // Only windows this feature hid are restored, and only if they are still hidden.
                if (dockingManager.GetAutoHideMode(c))
                    dockingManager.SetAutoHideMode(c, false);
            }

            maximizeContentWindowList.Clear();
        }

        /// <summary>
        /// the sole purpose of this method is to maximize the studio client window.  This is 
        /// done by stripping away the content bounding boxes which include the taskstatus window,
        /// project tree, etc.
        /// </summary>
        private void mnuViewMaximizeContentView_Click(object sender, EventArgs e)
        {
            // Toggle: an empty list means content is not maximized, so this call hides the panes;
            // otherwise it restores them.
            if (maximizeContentWindowList.Count == 0)
            {
                maximizeContentViewFlag = true;
                IEnumerator enm = dockingManager.Controls;
                ArrayList tmpArr = new ArrayList();
                while (enm.MoveNext() == true)
                {
                    tmpArr.Add(enm.Current);
                }

                foreach (Control c in tmpArr)
                {
                    // Panes already auto-hidden are skipped so that restoring does not reveal
                    // panes the user had hidden.
                    if (dockingManager.GetEnableDocking(c) && !dockingManager.GetAutoHideMode(c))
                    {
                        dockingManager.SetAutoHideMode(c, true);
                        maximizeContentWindowList.Add(c);
                    }
                }
            }
            else
            {
                ResetMaximumContentView();
            }
        }

		#endregion Private Members

        /* ===================================================== */
        /* ========== INTERCEPTING CLOSE NOTIFICATION ========== */
        /* ===================================================== */

        #region Intercepting Close Notification

        /// <summary>
        /// WndProc is overriden to intercept the close notification.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            const int WM_CLOSE = 0x0010;

            if (WM_CLOSE == m.Msg) 
            {
                // This is a close notification

                // But if the Close Of ElementViews is not successful, dont propagate 
                // the close message.
                if (!CloseAllElementViews())
                {
                    m.Result = IntPtr.Zero;          // Return Value for Window Close.
                    return;                             // Swallow the close message.
                }
            }
            base.WndProc(ref m);                    // Process Event normally.
        }

        #endregion Intercepting Close Notification
     
    } // end of public MainForm
} // end of namespace GARRETRA.EG.SEGuide
