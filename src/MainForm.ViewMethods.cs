/*
 * Opens the right view, wizard or editor for a project element, chooses an internal or external
 * viewer for HTML, RTF and PDF content, and keeps the project tree, process flow, status bar caret
 * and style menu in step with the active MDI child. OpenElementView resolves a shortcut or output
 * data to its target and reuses an open view if one is found. Otherwise it builds a view by
 * element type, or runs a dialog or scheduler that shows no view. A new view is wired to the
 * form's events, parented as an MDI child and, with tabbed documents, given a fresh tab icon. Code
 * editors opened here send keystrokes to handlers that offer to turn the code into a code task and
 * reopen it through OpenElementView.
 */
#pragma warning disable 1591
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Globalization;
using System.Data;
using System.Diagnostics;

using GARRETRA.EG.Controls;
using GARRETRA.EG.Controls.PubSub;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.SDS;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.StoredProcesses.UI;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.AddIns;
using GARRETRA.EG.AddIns.Management;

namespace GARRETRA.EG.SEGuide
{
    public partial class MainForm : System.Windows.Forms.Form, IDataModelFactory
	{
		#region Protected Methods

		protected void OpenElementView(GARRETRA.EG.ProjectElements.Element el)
		{
			Cursor oldCursor = Cursor.Current;
			// The wait cursor is set before the try block, and the finally block restores the
			// saved cursor on every exit path, including the early returns and exceptions.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if( el == null )
				{
					throw new ArgumentNullException("el");
				}
				// A disposed element ends the call quietly instead of throwing, so a stale
				// reference from an earlier view is harmless.
				if (el.IsDisposed)
				{
					// project element view, that was opened earlier, is already closed
					return;
				}
				GARRETRA.EG.ProjectElements.Element dataContent = el;
				// Both resolutions can apply in turn: a shortcut is first replaced by its
				// reference element, then output data by its data set. A shortcut that points at
				// output data is not unwrapped twice, because the second test checks el and not
				// dataContent.
				if( el.Type == ElementType.ShortCutToElement )
				{
					dataContent = ((ShortCutToElement) dataContent).ReferenceElement;
				}

				if( el.Type == ElementType.OutputData )
				{
					dataContent = ((OutputData) dataContent).DataSet;
				}

				if ( dataContent==null )
				{
					try
					{
						// Building a data view over null is used only to get the ViewException
						// whose message is shown. If no exception is thrown, nothing is shown and
						// the method still returns.
						GARRETRA.EG.ProjectElementViews.DataView dataView = new GARRETRA.EG.ProjectElementViews.DataView( (GARRETRA.EG.ProjectElements.Element) null );
					}
					catch( ViewException e )
					{
						string message = e.Message + Environment.NewLine + resStrings.GetString( "WantRemove" );

						if( ( DialogResult.Yes == MessageBox.Show( this, message, appName, 
							MessageBoxButtons.YesNo, 
							MessageBoxIcon.Question )))
						{
							// The prompt flag is switched off so the deletion runs without its own
							// confirmation, then put back to its earlier value.
							bool saveProp = promptToBeDeleted;
							promptToBeDeleted = false;
							project.DeleteItem( el );
							promptToBeDeleted = saveProp;
						}
					}
					return;
				}

				// Data plans are left out here because the DataPlan case below clears HasError
				// after its view opens. An element with HasError but a null ErrorException falls
				// through and opens normally.
				if( dataContent.HasError && dataContent.Type != ElementType.DataPlan )
				{
					Exception e = dataContent.ErrorException;
					if( e != null )
					{
						EGMessageBox.Show( this, e.Message, appName, 
							MessageBoxButtons.OK, MessageBoxIcon.Error, 
							MessageBoxDefaultButton.Button1 );
						return;				
					}
				}

				// see, if there is already an open view for this element
				ElementView view = FindElementViewEx( dataContent );
				// Reusing a found view stops a second window for the same element. Only MDI
				// windows are restored from minimized; in tabbed mode activation alone brings the
				// tab forward.
				if( view != null )
				{
					if (options.TabbedDocuments)
					{
						view.Activate();
					}
					else
					{
						if( view.WindowState == FormWindowState.Minimized )
						{
							view.WindowState = FormWindowState.Normal;
						}
						view.Activate();
					}
					return;
				}

				if (dataContent.Type==ElementType.Program) 
				{
					ImportTask importTask = dataContent as ImportTask;
					if (importTask!=null) 
					{
						// An import task with no input reads from its parent external file. Any
						// open view of that file is flushed first with Flush(true), and a false
						// result ends the open so the task never runs on uncommitted content.
						if (importTask.InputData==null || importTask.InputData.Count==0 ) 
						{
							string parentFileName = importTask.Parent;
							ExternalFile externalFile = project.GetElement(parentFileName) as ExternalFile;
							if (externalFile!=null) 
							{
								ElementView externalFileView = FindElementView(externalFile);
								if (externalFileView != null)
								{
									if (!externalFileView.Flush( true ))
									{
										// user does not want to commit csv/tab delimited file to GARRETRA dataset
										return;
									}									
								}
							}			
						}
					}
				}

				switch( dataContent.Type )
				{
					// create the view
						// OLAP cube
					case ElementType.Cube : 
						try
						{
							view = new MDDBView( dataContent, options );
						}
						catch( ViewException ve )
						{
							string caption = appName;

							string text = string.Format( resStrings.GetString( "FailedToOpenCube" ), dataContent.Label);
							string details = ve.Message;
							UtilErrorDialog err = new UtilErrorDialog(caption,
								text,
								details,
								0,
								false,
								true,
								ve,
								EExceptionType.VBScript);
                            // The using block disposes the error dialog after its modal display,
                            // and view stays null so nothing is shown for the failed cube.
                            using (err) 
                            {
                                err.StartPosition = FormStartPosition.CenterParent;
                                err.ShowDialog();
                            }
							view = null;
						}
						break;

						// data from dataset, library, or database
					case ElementType.Data : 
						try
						{
							view = new GARRETRA.EG.ProjectElementViews.DataView( dataContent );
						}
						catch( ViewException ve )
						{
							EGMessageBox.Show( this, ve.Message, appName );
							view = null;
						}
						break;

						// Code
					case ElementType.Code : 
					{
						EnhancedEditorView enhView = new EnhancedEditorView( dataContent );
						view = enhView;
						view.UseElementLabelAsTitle = false;

						// The title comes from el and not from dataContent, so a code element
						// opened through a shortcut shows the shortcut's parented label.
						view.Text = el.ParentedLabel;
						
						// Only code views get these key handlers; they let the first edit
						// keystroke offer to turn the code into a code task.
						enhView.KeyPress += new KeyPressEventHandler(EditorKeyPress);
						enhView.KeyDown  += new KeyEventHandler(EditorKeyDown);
						break;
					}
					// Report
					case ElementType.Report :
						view = new RtfView( dataContent );
						break;
					// Text
					case ElementType.Note :
					case ElementType.Log :
					{
						view = new EnhancedEditorView( dataContent );
						view.UseElementLabelAsTitle = false;

						view.Text = el.ParentedLabel;
						break;
					}

					// DataPlan
					case ElementType.DataPlan :
					{
						try
						{
							view = new GARRETRA.EG.ProjectElementViews.DataView( dataContent );

							// A data plan that opens successfully drops its error flag. This is
							// the counterpart of the DataPlan exclusion in the error check above.
							if( dataContent.HasError )
							{
								dataContent.HasError = false;
							}
						}
						catch( ViewException ve )
						{
							string message;
							string caption;
							view = null;
							caption = appName;
							message = ve.Message + Environment.NewLine + resStrings.GetString( "WantRemove" );
							if( ( DialogResult.Yes == MessageBox.Show( this, message, caption, 
								MessageBoxButtons.YesNo, 
								MessageBoxIcon.Question )))
							{
								// On Yes, every shortcut to the data and every output data element
								// named in its OutputData list are deleted with the confirmation
								// prompt off. Names that no longer resolve to OutputData are
								// skipped.
								bool saveProp = promptToBeDeleted;
								promptToBeDeleted = false;
								foreach (ShortCutToElement shortCut in ((Data) dataContent).ShortCutElements)
								{
									dataContent.ProjectCollection.DeleteItem(shortCut);
								}
								ArrayList outputDatas = ((Data)dataContent).OutputData;
								foreach (string outDataName in outputDatas)
								{
									OutputData theOutData = dataContent.ProjectCollection.GetElement(outDataName) as OutputData;
									if (theOutData!=null) 
									{
										dataContent.ProjectCollection.DeleteItem(theOutData);
									}
								}
								promptToBeDeleted = saveProp;
							}								
						}
						break;
					}

					// ODS result
					case ElementType.ODSResult : 
					{
						ODSResult odsResult = dataContent as ODSResult;
						try
						{
							// LocalFilePath is read only for its side effects. A
							// FileNotFoundException from it is ignored so a missing local file
							// does not stop a viewer from being chosen.
							string pathTest = odsResult.LocalFilePath;
						}
						catch (System.IO.FileNotFoundException)
						{
						}
						// The Rtf, Html and Pdf helpers return null when an external viewer was
						// started or the user declined, so view can stay null here. Unknown result
						// types fall back to a browser view.
						switch (odsResult.ResultType)
						{
							case ODSResult.ODSResultTypes.Rtf:
								view = CreateRtfElementView(dataContent);
								break;
							case ODSResult.ODSResultTypes.Text:
								view = new EnhancedEditorView( dataContent );
								break;
							case ODSResult.ODSResultTypes.Html:
								view = CreateHtmlElementView(dataContent);
								break;
							case ODSResult.ODSResultTypes.Pdf:
								view = CreatePdfElementView( dataContent );
								break;
							default:
								view = new BrowserView( dataContent );
								break;
						}
						break;
					}
					case ElementType.Program:
					{
						#region Open SubmitableElement
						// Append and query tasks, and publish actions, open through their own
						// dialogs and leave view null. Only Garretra-type tasks get an editor
						// view.
						SubmitableElement taskToRun = dataContent as SubmitableElement;
						if( taskToRun!= null )
						{
							switch( taskToRun.TypeOfTask )
							{
								case TaskType.Append:
								{
									OpenAppendTask(taskToRun as AppendTask, false);
									break;
								}
								case TaskType.Query:
								{
									OpenExistingQuery( taskToRun as Query );
									break;
								}
								case TaskType.Garretra:
								{
									view = new EnhancedEditorView( dataContent );
									break;
								}

								case TaskType.Publish:
								{
									PublishAction publishAction = taskToRun as PublishAction;
									if( publishAction != null )
									{
										Publisher thePublisher = publishAction.thePublisher;
										// The publisher is passed by ref, so the IsSubmittable and
										// LogText checks below use whatever publisher the wizard
										// leaves in the local. OnClosedView runs whether or not
										// the wizard ended with OK.
										using( PublishWizard publishWizard = new PublishWizard(ref thePublisher, false) )
										{
											publishWizard.GetNewItemsCallback = new PublishWizard.NewItemsAdder(PublishHelper.ShowAddItemsDialog);
											if( DialogResult.OK == publishWizard.ShowDialog() )
											{
												if( thePublisher.IsSubmittable )
												{
													RunElement( publishAction, false );
												}
												else
												{
													// A publish that cannot be submitted replaces the
													// action's old children with a new log holding the
													// publisher's log text.
													project.DeleteSubmitableElementChildren( publishAction );
													Log log = new Log( publishAction );
													log.AppendText( thePublisher.LogText );
													project.AddElement( log );
												}
											}
											publishAction.OnClosedView( System.EventArgs.Empty );
										} // end of 'using' block
									}
									break;
								}
								case TaskType.Analysis:
								case TaskType.Program:
								{
									if( dataContent is EGTask )
									{
										EGTask taskToShow = dataContent as EGTask;
										// taskStarted ensures EndTask runs in the finally block
										// only when BeginTask returned normally.
										bool taskStarted = false;
										try
										{
											taskToShow.BeginTask();
											taskStarted = true;
											taskToShow.CanICloseNowCallback = new CanICloseNow(CanICloseNowCallback);
											ShowResult result = taskToShow.Show(this);
											// Any result except Cancel clears the task's error
											// flag before acting on the result.
											if (result != ShowResult.Cancel)
											{
												taskToShow.HasError = false;
											}
											switch (result)
											{
												case ShowResult.Run:
													RunElement(taskToShow, true);
													break;							
												case ShowResult.SaveAndExit:
												{
													string msg = resStrings.GetString("TaskSaveRemovePrompt");
													// Output is removed by default. The question is
													// asked only when results already exist: Yes deletes
													// the old children, and No keeps them by cloning the
													// edited task as a new element and rolling the
													// original back.
													bool removeOutput = true;
													// show task Save prompt
													if (taskToShow.HasExistingResults())
													{
														DialogResult r = EGMessageBox.Show(this, msg, appName, 
															MessageBoxButtons.YesNo, MessageBoxIcon.Question );
														removeOutput = (r == DialogResult.Yes);
													}

													if (removeOutput)
													{
														project.DeleteSubmitableElementChildren( taskToShow );
													}
														// Clone task.
													else
													{
														EGTask newTask = taskToShow.Clone( project ) as EGTask;
														// The clone gets no job recipe.
														// GenerateNewOutputData decides whether it also
														// needs fresh output data names so it does not share
														// outputs with the original.
														newTask.ClearJobRecipe();
														taskToShow.RollBack( project );
														if( GenerateNewOutputData(taskToShow, newTask) )
														{
															newTask.GenerateNewOutputDataNames();
														}
														project.AddElement( newTask );
													}
													break;
												}									
												default:
													// Cancel and any other result discard the dialog's
													// changes by rolling the task back.
													taskToShow.RollBack( project );
													break;
											} // end of 'switch'
										}
										catch( ElementException e1 )
										{
											// Only element, SDS and add-in exceptions become error
											// messages here; any other exception passes out of
											// OpenElementView once EndTask has run.
											EGMessageBox.Show( e1.Message, appName,
												MessageBoxButtons.OK, MessageBoxIcon.Error);
										}
										catch( SDSException sdsEx)
										{
											EGMessageBox.Show( sdsEx.Message, appName,
												MessageBoxButtons.OK, MessageBoxIcon.Error);                                        
										}
										catch (AddInException aie)
										{
											EGMessageBox.Show( aie.Message, appName,
												MessageBoxButtons.OK, MessageBoxIcon.Error);
										}
										finally
										{
											if (taskStarted)
											{
												taskToShow.EndTask();
											}
										}
									}
									break;
								}
								default:
								{
									break;
								}
							}
						}
						break;
						#endregion
					}
					case ElementType.ExternalFile:
					{
						ExternalFile extFile = dataContent as ExternalFile;
						if( extFile != null)
						{
							switch (extFile.ExternalFileType)
							{
								case ExternalFileType.GARRETRA:
								case ExternalFileType.TextFile:
								case ExternalFileType.VbsFile:
									view = new EnhancedEditorView( dataContent );
									break;
								case ExternalFileType.HtmlFile:
									view = CreateHtmlElementView( dataContent );
									break;
								case ExternalFileType.PDFFile:
									view = CreatePdfElementView( dataContent );
									break;
								case ExternalFileType.WordFile:
								case ExternalFileType.RichTextFile:
									view = CreateRtfElementView( dataContent );
									break;
								case ExternalFileType.ExcelFile:
								case ExternalFileType.PowerPointFile:
									view = new OfficeDocView(dataContent);
									break;
							}
						}
						// The VBSFile check runs after the external-file switch, so an element
						// that is both gets an editor view whatever the switch chose. External
						// file types not listed leave view null.
						VBSFile extVBScript = dataContent as VBSFile;
						if( extVBScript != null)
						{
							view = new EnhancedEditorView(dataContent);
						}
						break;
					}

					// A process flow is shown in its pane, as if picked there.
					case ElementType.ProcessFlow :
						// The process flow pane is shown, then given the element and an
						// ActiveElementChanged event as if the user had picked it there; no
						// element view is created.
						OnShowProcessFlowView(this, EventArgs.Empty);
						pcsFlowView.ActiveElement = dataContent;
						pcsFlowView.ProcessView.RaiseFlowEvent(ProcessFlowEventType.ActiveElementChanged, dataContent, null);
						break;

					// StoredProcess
					case ElementType.StoredProcess :
						EditStoredProcess( dataContent as StoredProcess );
						break;

					case ElementType.IntrNet :
						EditIntrNet( dataContent as IntrNet );
						break;

					// DocBuilderElement
					case ElementType.DocBuilderElement:
						OnDocumentBuilderOpen( dataContent as DocBuilderElement );
						break;
						
					// Scheduler
					case ElementType.Schedule:
						ScheduleElement schedEl = (ScheduleElement)dataContent;

						// Make sure scheduler is running before opening the element.
						if (StartScheduler())
						{
							if (!schedEl.IsInScheduler) // Is it in the DB?
							{
								string question = (string) resStrings.GetObject("NotScheduled");
								DialogResult r = MessageBox.Show(this, question, appName, MessageBoxButtons.YesNo);
								if (r == DialogResult.Yes) // Create new schedule.
								{
									// Handle is passed so the scheduler's dialogs can use this
									// form as their owner. Declining to create a schedule ends the
									// open.
									schedEl.OpenNew(Handle);
								}
								else // Don't create a new schedule
								{
									return;
								}
							}
							else
							{
								schedEl.OpenExisting(Handle);
							}

							if (!schedEl.IsScheduled)
							{							
								// A schedule with no triggers is flagged. Yes cleans the element
								// up and applies that to the scheduler, while No keeps it as it
								// is.
								string msg = string.Format((string)resStrings.GetObject("NoTriggersWarning"), project.Label);
								DialogResult r = MessageBox.Show(this, msg, appName, MessageBoxButtons.YesNo);
								if (r == DialogResult.Yes) 
								{
									// no need to rollback - everything got set during schedEl.OpenNew()
									schedEl.CleanUp(true, true); // applyToScheduler == true
									return;
								}
							}
						}// if
						break;
				}// switch( dataContent.Type )

				if( view != null )
				{
					// These handlers must be attached before Show so the form gets the view's
					// events and learns when it closes.
					view.ElementViewEvent += new ElementViewEventHandler( OnElementViewEvent );
					view.Closed += new EventHandler(OnElementViewClosed );
					view.MdiParent = this;
					view.Show();
					// Update icon since it can change during element initialization
					if (options.TabbedDocuments)
					{
						// With tabbed documents the tab image is replaced after Show because the
						// element's icon can change while the view initializes. The icon is cloned
						// and resized to 16 by 16, then converted to a bitmap for the tab's image
						// list.
						Icon elementIcon = view.Element.GetIcon(new Size(16, 16));
						if (elementIcon != null)
						{
							Icon elementClone = (Icon)elementIcon.Clone();
							Icon tabIcon = new Icon(elementClone, 16, 16);
							Syncfusion.Windows.Forms.Tools.MDITabPanel mdiTabPanel = tabbedMDIManager.GetTabHostFromForm(view).MDITabPanel;
							Syncfusion.Windows.Forms.Tools.TabPageAdv tabPage = mdiTabPanel.GetTabPageAdvFromForm(view);
							mdiTabPanel.ImageList.Images[tabPage.ImageIndex] = tabIcon.ToBitmap();
							mdiTabPanel.Invalidate();
							mdiTabPanel.Update();
							// The bitmap from ToBitmap is a separate image, so the three icons can
							// be disposed once it sits in the image list.
							tabIcon.Dispose();
							elementClone.Dispose();
							elementIcon.Dispose();
						}
					}
				}
			}
			finally
			{
				Cursor.Current = oldCursor;
			}
		}

		private ElementView CreateHtmlElementView(Element element) 
		{
			// Returns a browser view only for the internal viewer. Otherwise an external program
			// is started and null is returned, so the caller shows no MDI view.
			ElementView retView=null;
			if (options.HtmlViewer == ViewerType.InternalViewer) 
			{
				retView = new BrowserView(element);
			}
			else 
			{
				CreateExternalViewer(options.HtmlViewer, options.HtmlPreferredViewerPath, element);
			}
			return retView;
		}

		private ElementView CreateRtfElementView(Element element) 
		{
			ElementView retView=null;
			// The internal RTF viewer is an Office document view when Word is available. Without
			// Word, a warning is shown and the plain RTF view is used.
			if (options.RtfViewer == ViewerType.InternalViewer) 
			{
				if (EGEnvironment.WordAvail)
				{
					retView = new OfficeDocView(element);
				}
				else
				{
					string msgText = resStrings.GetString("WordNotAvailWarning");
					EGMessageBox.Show( this, msgText, appName, 
						MessageBoxButtons.OK, MessageBoxIcon.Warning );
					retView = new RtfView(element);
				}
			}
			else 
			{
				CreateExternalViewer(options.RtfViewer, options.RtfPreferredViewerPath, element);
			}
			return retView;
		}

		private ElementView CreatePdfElementView(Element element)
		{
			// The internal PDF viewer is a browser view. If the component with this class id is
			// not registered, the user is warned with No as the default button, and No returns
			// null.
			if (options.PdfViewer == ViewerType.InternalViewer)
			{
				if (AutoRegister.IsComponentAvailable("CA8A9780-280D-11CF-A24D-444553540000"))
				{
					return new BrowserView( element );
				}
				else
				{
					String msg = resStrings.GetString("AcrobatNotDetectedWarning", CultureInfo.CurrentUICulture);
					DialogResult result = EGMessageBox.Show(this, msg, appName,
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					if (result == DialogResult.No)
					{
						return null;
					}
					else
					{
						return new BrowserView( element );
					}
				}
			}
			else
			{
				// The external viewer path always returns null because no MDI view is created.
				CreateExternalViewer( this.options.PdfViewer, this.options.PdfPreferredViewerPath, element );
				return null;
			}
		}
		
		/// <summary>
		/// Starts an outside program for a file element and shows one error message if it cannot.
		/// Non-file elements count as a failed start.
		/// </summary>
		private void CreateExternalViewer(ViewerType viewerType, string preferredViewerPath, Element element) 
		{
			IFileElement fileElement = element as IFileElement;
			bool started = true;
			if (fileElement!=null) 
			{
				string program=string.Empty;
				string arg=string.Empty;
				// The preferred viewer gets the file path as a quoted argument so paths with
				// spaces stay one argument. Any other viewer type starts the file itself with no
				// arguments.
				if (viewerType == ViewerType.PreferredViewer)
				{
					program = preferredViewerPath;
					arg="\"" + fileElement.LocalFilePath + "\"";
				}
				else
				{
					program = fileElement.LocalFilePath;
				}

				try
				{
					// Only Win32Exception is caught. Its message chain goes to the trace output,
					// one entry per nested exception, and the start is marked as failed.
					System.Diagnostics.Process.Start(program, arg);
				}
				catch(System.ComponentModel.Win32Exception e)
				{
					Trace.WriteLine("Error opening external viewer");
					for(Exception x = e; x != null; x = x.InnerException)
					{
						Trace.WriteLine(x.ToString());
					}
					started = false;
				}
			}
			else
			{
				started = false;
			}
			if (!started) 
			{
				string msg = resStrings.GetString("UnableToOpenExternalViewer");
				EGMessageBox.Show(msg, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region Protected Overriden Methods
		protected override void OnMdiChildActivate(EventArgs e)
		{
			base.OnMdiChildActivate (e);
			// optionally show the element in the project and process flow pane
			ElementView elementView = this.ActiveMdiChild as ElementView;
			if (elementView!=null)
			{
				GARRETRA.EG.ProjectElements.Element dataElement = elementView.Element;
				// For data elements a shortcut is chosen so the panes highlight the entry the user
				// sees. A shortcut in the active container wins. Otherwise the last matching
				// shortcut is used: shortcuts in X and Y with Y active pick Y, and with Z active
				// they also end on Y.
				if (elementView.Element is Data) 
				{
					Data data = (Data)dataElement;
					foreach (ShortCutToElement shortCut in data.ShortCutElements) 
					{
						if (shortCut.ReferenceElement.ID==elementView.Element.ID) 
						{
							dataElement = shortCut;
							if (shortCut.Container == ActiveContainer) 
							{
								break;
							}
						}
					}
				}
				// Both the project tree and the process flow pane receive the same element, either
				// the shortcut or the data itself.
				prjTreeView.ActiveElement = dataElement; 
				pcsFlowView.ActiveElement = dataElement;
			}
			
			// update caret position
			if (_activeEditor!=null)
			{
				// The caret handler is removed from the last editor and the caret text cleared, so
				// an editor that is no longer active cannot write to the status bar.
				_activeEditor.CaretMove -= new LocationChangedEventHandler(EditorCaretMove);
				statusBar.Caret = string.Empty;
			}
			EnhancedEditorView ev = this.ActiveMdiChild as EnhancedEditorView;
			if (ev != null) 
			{
				ev.CaretMove += new LocationChangedEventHandler(EditorCaretMove);				
				_activeEditor = ev;					
				// Update status bar right away.
				statusBar.Caret = string.Format(resStrings.GetString("EditorCaretLocation"), _activeEditor.Line, _activeEditor.Column);
			}
			
			// client stack styles toggle update
			IClientStyleCommands view = this.ActiveMdiChild as IClientStyleCommands;
			// The View/Style menu item is enabled only for a child that supports client styles and
			// whose style reference resolves. A default-category style also needs a non-empty
			// reference.
			if (view != null && view.SupportsClientStyle)
			{
				GARRETRA.EG.Controls.StyleEditor.StyleFinder finder = new GARRETRA.EG.Controls.StyleEditor.StyleFinder();
				finder.BuiltInStylesPath = EGEnvironment.BuiltInStylesFolder;
				finder.BuildStyleList();
				GARRETRA.EG.Controls.StyleEditor.StyleInfo styleInfo = finder.FindStyleByUrl(view.StyleReference);
			
				if ( styleInfo != null 
				&& ( styleInfo.Category != GARRETRA.EG.Controls.StyleEditor.StyleFinder.eCategory.Default 
					 || !view.StyleReference.Equals( "" ) ) )
				{
					this.mnuViewClientStyle.TextBoxValue = styleInfo.Name;
					// enable the View/Style choice of the menu
					this.mnuViewClientStyle.Enabled = true;
				}
				else
				{
					// disable the View/Style choice of the menu
					this.mnuViewClientStyle.Enabled = false;
				}
			}
			else
			{
				// disable the View/Style choice of the menu
				this.mnuViewClientStyle.Enabled = false;
			}
			
		}
	
		#endregion

		#region Eventhandler
	
		/// <summary>
		/// KeyData includes modifiers, so only the bare Enter, Tab, Backspace and Delete keys
		/// match. These keys change text but may not reach KeyPress as printable characters.
		/// </summary>
		private void EditorKeyDown(object sender, KeyEventArgs e)
		{
			switch( e.KeyData )
			{
				case Keys.Enter:
				case Keys.Tab:
				case Keys.Back:
				case Keys.Delete:
				{
					EnhancedEditorView editView= sender as EnhancedEditorView;
					// Setting Handled from the result swallows the keystroke whenever the editor
					// shows a Code element.
					e.Handled = CreateCodeTaskFromCode(editView);
					break;
				}
				default:
					break;
			}
		}

		private void EditorKeyPress(object sender, KeyPressEventArgs e)
		{
			// Control characters are left to KeyDown, so each printable character in a code editor
			// triggers the offer.
			if (!Char.IsControl(e.KeyChar))
			{
				EnhancedEditorView editView= sender as EnhancedEditorView;
				e.Handled = CreateCodeTaskFromCode(editView);
			}
		}

		private void EditorCaretMove(object sender, LocationChangedEventArgs e)
		{
			// The format receives Y as the line and X as the column, the same order used when an
			// editor first becomes active.
			string line = string.Format( resStrings.GetString( "EditorCaretLocation" ), e.Location.Y, e.Location.X);
			statusBar.Caret =  line;
		}
		#endregion
		/// <summary>
		/// Returns true for any editor over a Code element, whatever the answer, so the caller
		/// suppresses the keystroke and the code is not edited in place. Returns false for a null
		/// editor or a non-code element.
		/// </summary>
		private bool CreateCodeTaskFromCode(EnhancedEditorView editor)
		{
			bool retVal = false;
			if (editor!=null) 
			{
				Code code = editor.Element as Code;
				if (code!=null)
				{
					retVal = true;
					string message = resStrings.GetString("CreateCodeTaskFromCode.Text");
					string caption = resStrings.GetString("AppName");
					if (DialogResult.Yes == EGMessageBox.Show( message, caption, MessageBoxButtons.YesNo))
					{
						// On Yes, a code task is built from the code in the active container,
						// added to the project and opened through OpenElementView, the same path
						// as any other element.
						CodeTask code2Task = new CodeTask(code, activeContainer);
						project.AddElement(code2Task);
						OpenElementView(code2Task);
					}
				}
			}
			return retVal;
		}
	}
}
#pragma warning restore 1591
