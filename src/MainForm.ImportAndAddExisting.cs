/*
 * Adds existing data, code files and import tasks to the current project and runs imports,
 * prompting the user through selection dialogs. ImportFromFile resolves an OpenName to a data
 * element, reusing an existing shortcut or adding the item, and then hands an ImportTask to
 * RunImportTask. RunImportTask may flush an external-file parent, adds and shows the task between
 * BeginTask and EndTask, and returns the output data whose Parent equals the task's ID.
 * GetDataElementsFromOpenName turns an OpenName into Data or Cube elements by namespace, which
 * AddExistingData adds to the project. Most entry points first create a project through
 * OpenNewProject when none is open, and return null if that fails. GetImportInputFileName and
 * GetTaskInputFileName return the chosen source as a string, or null.
 */
namespace GARRETRA.EG.SEGuide
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System.Text;
	using System.Data;
	using System.IO;
	using System.Security;
	using System.Security.Permissions;
	using System.Resources;

	using Syncfusion.Windows.Forms.Tools.XPMenus;
	using Syncfusion.Windows.Forms.Tools;

	using A=GARRETRA.EG.AddIns;
	using Model = GARRETRA.EG.SDS.Model;
	using GARRETRA.EG.AddIns.Management;
	using GARRETRA.EG.DataAccess.CredentialsViews;
	using GARRETRA.EG.DataAccess.OpenDialogs;
	using GARRETRA.EG.ProjectElements;
	using GARRETRA.EG.ProjectElements.Forms;
	using GARRETRA.EG.ProjectElementViews;
	using GARRETRA.EG.SEGuide;
	using GARRETRA.EG.SEGuide.Forms;
	using GARRETRA.EG.Utilities;
	using GARRETRA.EG.StoredProcesses.UI;

	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form, IDataModelFactory
	{
		/// <summary>
		///  Import from element
		/// </summary>
		private OutputData ImportFromElement(Element parent)
		{
			

			// Uses the given element directly as the import parent, with no name lookup, in the
			// active container; unlike the other entry points it opens no new project, so
			// this.project must already be set.
			ImportTask task = new ImportTask(parent, activeContainer, this.project);
			
			
			
			// Yields the task's output data, or null when the task was cancelled or no output data
			// points at it.
			return RunImportTask(task);
		}

		/// <summary>
		/// Import from file
		/// </summary>
		private OutputData ImportFromFile(OpenName on)
		{
			Element pelement = null;			
						
			// With no open project a new one is created first; if that does not succeed, nothing
			// is looked up or imported.
			if (this.project == null)
			{
				if (!OpenNewProject())
				{
					return null;
				}
			}
			
			
			// The lookup key is the file name when there is one, otherwise the OpenName's string
			// form; the table name is passed in both cases so a multi-table source resolves to the
			// right element.
			Data pdata;

			// From ExternalFile:: If it is an external file there might be a PG connector and table index disparaty
			// first check list, pass tablename if known
			if (on.FileName != null)
			{
				pdata = this.project.FindDataElement(on.FileName, on.TableName);			
			}
			else
			{
				pdata = this.project.FindDataElement(on.ToString(), on.TableName);
			}

			if( pdata != null)
			{
				ArrayList shortcuts = pdata.ShortCutElements;							

				// When the data is already in the project, its first shortcut element becomes the
				// import parent, so no second copy of the item is added.
				if( shortcuts != null && shortcuts.Count > 0)
				{
					pelement = shortcuts[0] as Element;
				}
			}
			
			if (pelement == null)
			{
				// Only when no shortcut was found is the item added; if this also yields null, no
				// task is created and null is returned.
				pelement = App.Util.AddExistingItem( on, OpenAs.Auto );
			}

			if (pelement != null)
			{
				ImportTask task = new ImportTask(pelement, activeContainer, this.project);				
				return RunImportTask(task);				
			}
			return null;		
		}

		/// <summary>
		/// Run Import task and flush parent element, if necessary
		/// </summary>
		private OutputData RunImportTask(ImportTask element)
		{
			// Saved so the finally block can restore whatever cursor was showing before the wait
			// cursor.
			Cursor cursor = Cursor.Current;
			bool taskHasBeenBegun = false;
			string parent = null;
			ExternalFile pExternalFile;
			ElementView pParentElementView;
			// flush parent chart, if necessary
			if (element.InputData == null || element.InputData.Count == 0)
			{
				// If the parent is an external file, then flush it.
				parent = element.Parent;
				// Only a task with no input data triggers this, and only an ExternalFile parent is
				// flushed; if Flush(true) returns false the method returns null before the task is
				// begun or added to the project.
				pExternalFile = project.GetElement(parent) as ExternalFile;
				if (pExternalFile != null) 
				{
					pParentElementView = FindElementView(pExternalFile);
					if (pParentElementView != null && !pParentElementView.Flush(true))
					{
						return null;
					}
				}
			}			
			
			A.ShowResult result;
			try
			{
				// The wait cursor covers adding, showing and a possible run of the task.
				Cursor.Current = Cursors.WaitCursor;

				// We need to set the task running prior to the add or the task will be added and then run resulting
				// in a possible crash if the task raises the ContentsAdded event before the Running flag is true.
				element.BeginTask();
				// Set only after BeginTask returns, so EndTask in the finally block is never
				// called for a task that was not begun.
				taskHasBeenBegun = true;

				project.AddElement(element);			

				// Show presents the task's UI; Cancel removes the task again, Run also starts it,
				// and any other result leaves it in the project.
				result = element.Show(this);
				if (result == A.ShowResult.Cancel)
				{
					// The field is lowered only around the deletion of the cancelled task and set
					// back right after it.
					promptToBeDeleted = false;
					project.DeleteItem(element);					
					promptToBeDeleted = true;
				}
				else if (element.HasError)
				{
					// A task that was kept has its error flag cleared.
					element.HasError = false;
				}

				// now that the output data has been created, we can run the element asynchronously
				if (result == A.ShowResult.Run)
				{
					// The run happens while the task is still begun; EndTask follows in the
					// finally block.
					RunElementSyncronously(element, true);				
				}			
			}
			catch (ElementException e)
			{
				// Only ElementException is reported here; other exceptions leave the method after
				// the finally block has ended the task and restored the cursor.
				EGMessageBox.Show(e.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				if (taskHasBeenBegun) 
				{
					element.EndTask();
				}
				Cursor.Current = cursor;
			}		
			
			// find the output data associated with this task
			ArrayList outputList = project.GetAllElementsOfType(ElementType.OutputData);					

			// Scans every output data element in the project and returns the first whose Parent
			// equals the task's ID; after a cancel the task was deleted, so normally none matches
			// and null is returned.
			foreach (OutputData outputData in outputList)
			{
				if (outputData.Parent == element.ID)
				{
					return outputData;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Utility to Add a file, from the file system, to the project
		/// </summary>
		internal void AddExistingLocalItem(OpenName on)
		{
			
			// Only a non-empty file name that SheetSelector recognizes as a database file gets the
			// sheet dialog; every other name goes straight to AddExistingItem at the end.
			if( on.FileName != null && on.FileName != string.Empty && SheetSelector.IsDBFile(on.FileName) )
			{
				FileInfo fi = new FileInfo(on.FileName);

				using (SheetSelector sheetDialog = new SheetSelector(on.FileName, fi.Name))
				{			
					// Several sheets may be chosen, and each becomes its own item in the loop
					// below.
					sheetDialog.Multiselect = true;

					if (sheetDialog.ShowDialog() == DialogResult.OK)
					{			
						bool wasCancelled = false;						
						// Link is the default, used as is when the options say not to ask.
						OpenOrImportDataDialog.WayOfOpening openAs = OpenOrImportDataDialog.WayOfOpening.Link;

						if (options.ImportDataPrompt == ImportDataPromptType.Ask)
						{
							using (OpenOrImportDataDialog promptDialog = new OpenOrImportDataDialog(fi.Name))
							{
								if (promptDialog.ShowDialog() == DialogResult.OK)
								{
									openAs = promptDialog.Mode;
									// When PromptAgain is set, the option becomes Never, so later
									// calls skip this dialog and fall back to Link.
									if (promptDialog.PromptAgain)
									{
										options.ImportDataPrompt = ImportDataPromptType.Never;										
									}
								}
								else
								{
									// cancelled
									wasCancelled = true;
								}
							}																																
						}

						// A cancelled prompt adds none of the chosen sheets.
						if (!wasCancelled)
						{
							foreach (OpenName curOn in sheetDialog.OpenNames)
							{
								// Link adds each sheet as an item; any other mode imports each
								// sheet through ImportFromFile, which reuses a shortcut when the
								// data is already present.
								if (openAs == OpenOrImportDataDialog.WayOfOpening.Link)
								{					
									App.Util.AddExistingItem( curOn, OpenAs.Auto );
								}
								else
								{
									ImportFromFile(curOn);
								}
							}
						}
					}

					// Returns even when the sheet dialog was cancelled, so the fallback below is
					// reached only for names that are not database files.
					return;
				}
			}		
			App.Util.AddExistingItem( on, OpenAs.Auto );
		}
		
		
		/// <summary>
		/// Utility to Add a code file, from the file system, to the project NOT doing anything
		/// to the ODS or HTML file.
		/// </summary>
		internal Element AddExistingCode(OpenName on)
		{
			if (on == null)
			{
				// A null OpenName throws; the parameter name reported is "fn".
				throw new ArgumentNullException("fn");
			}	

			if(project == null)
			{
				if (!OpenNewProject())
				{
					return null;
				}
			}

			CodeTask element;
			
			try
			{
				// The CodeTask is built from the OpenName's string form; a missing file is
				// reported in an error dialog and null is returned without adding anything.
				element = new CodeTask(on.ToString(), false, activeContainer);
			}
			catch (FileNotFoundException e)
			{
				string msg = resMessages.GetString("ElementFileMissing");

				using (UtilErrorDialog errorDialog = new UtilErrorDialog(appName, msg, e.Message, 0, false, true, e, EExceptionType.Format))
				{
					errorDialog.ShowDialog();
				}

				return null;
			}

			bool taskHasBeenBegun = false;
			
			try
			{
				// BeginTask comes before AddElement, and the flag makes sure EndTask in the
				// finally block runs only for a begun task, even if adding or opening the view
				// throws.
				element.BeginTask();
				taskHasBeenBegun = true;
				project.AddElement(element);						

				OpenElementView(element);
			}
			finally
			{
				if (taskHasBeenBegun) 
				{
					element.EndTask();
				}
			}

			// Returns the new code task, which has been added to the project and shown in its
			// view.
			return element;
		}

		/// <summary>
		/// Creates an empty GARRETRA Program
		/// </summary>
		private void AddNewCode()
		{
			if(project == null)
			{
				if (!OpenNewProject())
				{
					return;
				}
			}

			// Guards the creation so a code task is made only when a project exists after the step
			// above.
			if(project != null)
			{
				// The task is named with the project's default code name and placed in the active
				// container.
				CodeTask element = new CodeTask(project.GetDefaultCodeName(), activeContainer);	
		
				bool taskHasBeenBegun = false;
				try
				{
					element.BeginTask();
					taskHasBeenBegun = true;
					project.AddElement(element);				

					OpenElementView(element);
				}
				finally
				{
					if (taskHasBeenBegun) 
					{
						element.EndTask();
					}
				}
			}
		}
		
		
		/// <summary>
		/// Convenience overload: a data item already in the project is returned as the existing
		/// element instead of raising an error, and the open event is fired.
		/// </summary>
		internal Element AddExistingData(OpenName on)
		{
			bool bExists = false;

			return AddExistingData(on, ref bExists, true);
		}

		/// <summary>
		/// The ref flag is both input and output: on entry it chooses whether an already-member
		/// error is raised, and on return it tells whether the last data item added was already in
		/// the project.
		/// </summary>
		internal Element AddExistingData(OpenName on, ref bool bAlreadyInProjectThrowEx, bool bFireOpenEvent)
		{
			if (on == null)
			{
				throw new ArgumentNullException("fn");
			}	
			
			if(project == null)
			{
				if (!OpenNewProject())
				{
					return null;
				}
			}                        

			Element element = null;
            // For a local database file this can show the sheet dialog; an empty list leaves
            // element null, which is then returned.
            ArrayList elements = GetDataElementsFromOpenName(on);
            // The caller's choice holds for every item; the flag itself is set for the return.
            bool bThrowEx = bAlreadyInProjectThrowEx;


            // Copies the caller's flag before the loop, because the loop overwrites
            // bAlreadyInProjectThrowEx for each data item.
            foreach (Element baseElement in elements)
            {
                if (baseElement != null)
                {
                    // Element always ends up as the last non-null item handled, so with several
                    // sheets the return value refers to the last one.
                    element = baseElement;

                    // Non-data elements, such as a Cube, are added directly without duplicate
                    // handling.
                    if (baseElement.Type != ElementType.Data)
                    {
                        project.AddElement(baseElement);
                    }
                    else
                    {
                        try
                        {
                            Data data = baseElement as Data;
                            if (data != null)
                            {
                                try
                                {
                                    // Element becomes whatever AddData returns for this item
                                    // rather than the object that was built.
                                    element = project.AddData(data, bFireOpenEvent, activeContainer);
                                    bAlreadyInProjectThrowEx = false;
                                }
                                catch (ElementException ex)
                                {
                                    if (ex.Type == ElementExceptionType.AlreadyMember)
                                    {
                                        if (bThrowEx)
                                        {
                                            // This rethrow, and the one for other exception types
                                            // below, is caught by the outer handler in this
                                            // method, so the loop continues with the next item.
                                            throw ex;
                                        }
                                        // The exception carries the element already in the
                                        // project, and that element is returned in place of the
                                        // new one.
                                        element = ex.EGElement;

                                        // If it is thrown already then tell we dont really want to do this
                                        bAlreadyInProjectThrowEx = true;
                                    }
                                    else
                                    {
                                        throw ex;
                                    }
                                }
                            }
                        }
                        catch (ElementException ee)
                        {
                            // Only already-member errors show a message; other element errors are
                            // dropped and the loop moves on.
                            if (ee.Type == ElementExceptionType.AlreadyMember)
                            {
                                MessageBox.Show(resStrings.GetString("DataExistsInProject"), appName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
            }
			
			return element;
		}

		private ArrayList GetDataElementsFromOpenName(OpenName on)
		{
            Element element = null;
			ArrayList outputList = new ArrayList();

			// Each namespace builds its element differently; only the Local database case can add
			// more than one element.
			switch (on.Namespace)
			{
				case OpenName.eNamespace.Cube:
					// The name is the cube followed by its catalog in parentheses, for example
					// cube Sales in catalog Main gives "Sales(Main)".
					string name = string.Format("{0}({1})", on.CubeName, on.CatalogName);                    
					element = new Cube(name, on, String.Empty, activeContainer);

					outputList.Add(element);
					break;

				case OpenName.eNamespace.MetaServer:
                    // The string form of the OpenName is parsed into the model's OpenName, whose
                    // Type selects the display name below.
                    Model.OpenName sdsOn = new Model.OpenName(on.ToString());

                    if (sdsOn != null)
                    {
                        // The full string form is the default name, kept for types not listed
                        // below.
                        string ename = sdsOn.ToString();

                        if (sdsOn.Type == typeof(Model.Dataset))
                        {
                            ename = sdsOn.DatasetName;
                        }
                        else if (sdsOn.Type == typeof(Model.BoundDataset))
                        {
                            ename = sdsOn.BoundDatasetName;
                        }
                        else if (sdsOn.Type == typeof(Model.File))
                        {
                            FileInfo fi = new FileInfo(sdsOn.FileName);
                            ename = fi.Name;
                            // Strips the extension, for example "report.txt" becomes "report"; an
                            // index of 0, or no extension, leaves the name unchanged.
                            int index = fi.Name.LastIndexOf(fi.Extension);
                            if (index > 0 && fi.Extension.Length > 0)
                            {
                                ename = fi.Name.Substring(0, index);
                            }
                        }
                        else if (sdsOn.Type == typeof(Model.Table))
                        {
                            // Tables get an empty name, which selects the constructor that takes
                            // only the model OpenName.
                            ename = string.Empty;
                        }
                        else if (sdsOn.Type == typeof(Model.Shortcut))
                        {
                            ename = sdsOn.ShortcutName;
                        }

                        // An empty name means no explicit name is passed to Data.
                        if (ename == string.Empty)
                        {
                            element = new Data( sdsOn );
                        }
                        else
                        {
                            element = new Data(ename, sdsOn);
                        }
                        outputList.Add(element);
                    }

					break;

				case OpenName.eNamespace.Local:
					if (SheetSelector.IsDBFile(on.FileName))
					{
						FileInfo fi = new FileInfo(on.FileName);

						using (SheetSelector sheetDialog = new SheetSelector(on.FileName, fi.Name))
						{
							sheetDialog.Multiselect = true;

							if (sheetDialog.ShowDialog() == DialogResult.OK)
							{
								foreach (OpenName onTmp in sheetDialog.OpenNames)
								{
									// Each selected sheet becomes a Data element with the file
									// name and that sheet's table name, and the server name is
									// copied from the sheet's OpenName; a cancelled dialog returns
									// an empty list.
									element = new Data(onTmp.FileName, null, "", onTmp.TableName);
									((Data)element).Server = onTmp.ServerName;
									outputList.Add(element);
								}								
							}
						}
					}
					else
					{						
						// Keeps the text after the last directory separator; with none, index is -1
						// and the whole name is kept.
						int index = on.FileName.LastIndexOf(Path.DirectorySeparatorChar);
						string filename = on.FileName.Remove(0, index+1);

						// Extract the short name (no extension) so that create library doesn't choke on an invalid file name syntax err.
						string[] splitfn = filename.Split('.');    // Use '.' since that is what the LIBNAME statements require
						// The short name is the text before the first '.', so "sales.q1.csv" gives
						// "sales".
						element = new Data(on.FileName, splitfn[0], "", "");
						outputList.Add(element);
					}
					break;

				// Data from this namespace keeps its file name and table name.
				case OpenName.eNamespace.Garretra7bdat:
					element = new Data(on.FileName, null, "", on.TableName);
					outputList.Add(element);
					break;

				case OpenName.eNamespace.ODBC:
					// The source is the connection string prefixed with "ODBC;"; with no table
					// name the second argument is null, otherwise it is the table name.
					if (on.TableName.Equals(string.Empty))
					{
						element = new Data("ODBC;" + on.ConnectionString, null, "", on.TableName);
					}
					else
					{
						element = new Data("ODBC;" + on.ConnectionString, on.TableName, "", on.TableName);
					}
					
					outputList.Add(element);					
					break;

				case OpenName.eNamespace.GARRETRAServerBinder:
					// Only the connection string identifies the data, with no table name.
					element = new Data(on.ConnectionString, null, "", "");
					outputList.Add(element);
					break;

				case OpenName.eNamespace.OLEDB:
					if (on.TableName.Equals(string.Empty))
					{
						// Same shape as the ODBC case, but with the prefix "OLEDB:".
						element = new Data("OLEDB:" + on.ConnectionString, null, "", on.TableName);
					}
					else
					{
						element = new Data("OLEDB:" + on.ConnectionString, on.TableName, "", on.TableName);
					}

					outputList.Add(element);
					break;

				default:
					// An unknown namespace asserts and returns an empty list, so AddExistingData
					// returns null.
					Trace.Assert(false, "TODO: Unknown data type.");
					break;
			}

			return outputList;
		}
		
		/// <summary>
		/// Get the file name for the import
		/// </summary>
		/// <returns>File name</returns>
		private string GetImportInputFileName()
		{
			string returnValue = null;
			DialogResult result = DialogResult.None;
            
			using (FODSelectorForm selectorForm = new FODSelectorForm())
			{
				// Cube, Exchange, ODBC and OLEDB are hidden; only the server and local computer
				// branches below yield a name, and any other choice returns null.
				selectorForm.Mode = ModeType.Open;				
				selectorForm.ShowOLAPCube = false;
				
				selectorForm.ShowExchange = false;

				selectorForm.ShowODBC = false;

				selectorForm.ShowOLAPCube = false;

				selectorForm.ShowOLEDB = false;

				selectorForm.ShowGARRETRAServerBinder = true;
				
				DialogResult settingResult = selectorForm.ShowDialog();
				
				// Lets pending window messages be handled after the selector closes, before the
				// next dialog opens.
				Application.DoEvents();
				if (DialogResult.Cancel == settingResult)
				{
					return null;
				}
				
				if (selectorForm.FOD == FODType.GARRETRAServer) 
				{
					// The wait cursor is set here and is not restored in this method.
					Cursor.Current = Cursors.WaitCursor;	

					using (SDSDialog dialog = new SDSDialog(SDSDialog.DialogType.Open)) 
					{
						dialog.StartPosition = FormStartPosition.CenterParent;

						dialog.OpenAsStrings	= filters.OpenAsDataFilter;
						dialog.OpenAsSelectedIndex = 0;
						dialog.Filter			= filters.ImportDataFilters;
						dialog.FilterIndex	= 0;
						dialog.Multiselect	= false;
						dialog.Title			= FODStrings.GetString("FileOpenDlg.Title");				
                        
						// The server dialog opens at the last server location, and that location
						// is saved back only when the user clicks OK.
						dialog.DisplayLocation	= settings.InitialFromServerDirectory;		
						result				= dialog.ShowDialog();					
					                        
                        Application.DoEvents();

						if (DialogResult.OK == result) 
						{
                            settings.InitialFromServerDirectory = dialog.DisplayLocation;

							if (dialog.OpenNames.Length > 0) 
							{
								returnValue = dialog.OpenNames[0].ToString();
							}
						}
                        else
                        {
                            // Cancelling the server dialog returns null.
                            return null;
                        }
					}
				}
				else if (selectorForm.FOD == FODType.LocalComputer)
				{
					using(OpenFileDialog openFileDialog = new OpenFileDialog()) 
					{	
						openFileDialog.AddExtension = false;
						openFileDialog.Filter = filters.ImportDataFilters;
						openFileDialog.FilterIndex = 0;						
						openFileDialog.Title = resStrings.GetString("FileOpenDlg.Title");						
						openFileDialog.Multiselect = false;
											
						openFileDialog.InitialDirectory	= settings.InitialFromLocalDirectory;
						result							= openFileDialog.ShowDialog();

						Application.DoEvents();

						if (DialogResult.OK == result) 
						{
							FileInfo fi = new FileInfo(openFileDialog.FileName);
							// The chosen file's directory becomes the starting directory next
							// time.
							settings.InitialFromLocalDirectory	= fi.DirectoryName;

							returnValue = openFileDialog.FileName;
							// A database file goes on to a single-choice sheet dialog; on OK the
							// sheet's OpenName string replaces the path, while cancelling keeps
							// the plain file path.
							if (returnValue != null && SheetSelector.IsDBFile(returnValue))
							{
								using (SheetSelector sheetDialog = new SheetSelector(returnValue, fi.Name))
								{
									sheetDialog.Multiselect = false;
									settingResult = sheetDialog.ShowDialog();

									// The sheet dialog's Owner is cleared after it closes and
									// before it is disposed.
									sheetDialog.Owner = null;

									Application.DoEvents();

									if (DialogResult.OK == settingResult)
									{
										if (sheetDialog.OpenNames.Length > 0)
										{
											returnValue = sheetDialog.OpenNames[0].ToString();
										}
									}						
								}
							}
						}
					}				
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Get the file name for the Task
		/// </summary>
		/// <returns>File name</returns>
		private string GetTaskInputFileName()
		{
			string returnValue = null;
			DialogResult result = DialogResult.None;
            
			using (FODSelectorForm selectorForm = new FODSelectorForm())
			{
				selectorForm.Mode = ModeType.Open;				
				// Only the cube option is hidden here, so the Exchange, ODBC and OLEDB branches
				// below can also supply a name.
				selectorForm.ShowOLAPCube = false;
				
				DialogResult settingResult = selectorForm.ShowDialog();
				
				Application.DoEvents();
				if (DialogResult.Cancel == settingResult)
				{
					return null;
				}

				if (selectorForm.FOD == FODType.GARRETRAServer) 
				{
					Cursor.Current = Cursors.WaitCursor;

					using (SDSDialog dialog = new SDSDialog(SDSDialog.DialogType.Open)) 
					{ 
						dialog.StartPosition = FormStartPosition.CenterParent;
						dialog.OpenAsStrings	= filters.OpenAsDataFilter;
						dialog.OpenAsSelectedIndex = 0;
						// Uses the open-data filters, not the import filters of
						// GetImportInputFileName.
						dialog.Filter			= filters.OpenDataFilters;
						dialog.FilterIndex	= 0;
						dialog.Multiselect	= false;
						dialog.Title			= FODStrings.GetString("FileOpenDlg.Title");
						                    
                        
                        dialog.DisplayLocation	= settings.InitialFromServerDirectory;	
						result				= dialog.ShowDialog();					
					                        
                        Application.DoEvents();

						if (DialogResult.OK == result) 
						{							
                            settings.InitialFromServerDirectory	= dialog.DisplayLocation;

							if (dialog.OpenNames.Length > 0) 
							{								
								returnValue = dialog.OpenNames[0].ToString();
							}
						}
                        else
                        {
                            return null;
                        }
					}
				}
				else if (selectorForm.FOD == FODType.LocalComputer)
				{
					using(OpenFileDialog openFileDialog = new OpenFileDialog()) 
					{	
						openFileDialog.AddExtension = false;
						openFileDialog.Filter = filters.OpenDataFilters;
						openFileDialog.FilterIndex = 0;						
						openFileDialog.Title = resStrings.GetString("FileOpenDlg.Title");						
						openFileDialog.Multiselect = false;
											
						openFileDialog.InitialDirectory	= settings.InitialFromLocalDirectory;
						result							= openFileDialog.ShowDialog();

						Application.DoEvents();

						if (DialogResult.OK == result) 
						{
							FileInfo fi = new FileInfo(openFileDialog.FileName);
							settings.InitialFromLocalDirectory	= fi.DirectoryName;

							returnValue = openFileDialog.FileName;

							if (returnValue != null && SheetSelector.IsDBFile(returnValue))
							{
								using (SheetSelector sheetDialog = new SheetSelector(returnValue, fi.Name))
								{
									sheetDialog.Multiselect = false;
									settingResult = sheetDialog.ShowDialog();
									Application.DoEvents();

									if (DialogResult.OK == settingResult)
									{
										if (sheetDialog.OpenNames.Length > 0)
										{
											returnValue = sheetDialog.OpenNames[0].ToString();
										}
										else
										{
											// Unlike the import version, choosing no sheet or
											// cancelling the sheet dialog returns null instead of
											// the file path.
											return null;
										}
									}
									else
									{						
										return null;
									}
								}
							}
						}
					}				
				}
				else if (selectorForm.FOD == FODType.Exchange) 
				{
					using (ExchangeDialog dialog = new ExchangeDialog()) 
					{
						result = dialog.ShowDialog();
						Application.DoEvents();

						if (DialogResult.OK == result) 
						{
							// Uses the string form of the OpenName chosen in the Exchange dialog.
							returnValue = dialog.OpenName.ToString();
						}
					}
				}
				else if (selectorForm.FOD == FODType.ODBC)
				{					
					OpenName [] tResult;
                    // A null array means the dialog was cancelled; an empty array leaves the
                    // result null, otherwise the first entry's string form is used.
                    tResult = ODBCDialog.ShowDialog( this, false);

					Application.DoEvents();

					result = DialogResult.Cancel;

					if (tResult != null)
					{
						result = DialogResult.OK;
						if (tResult.Length > 0) 
						{
							returnValue = tResult[0].ToString();
						}
					}
					else
					{
						result = DialogResult.Cancel;
					}
				}
				else if (selectorForm.FOD == FODType.OLEDB)
				{
					OpenName [] tResult;
                    // Same as the ODBC case: null means cancel, and only the first entry is used.
                    tResult = OLEDBDialog.ShowDialog(this, false);
					
					Application.DoEvents();

					result = DialogResult.Cancel;

					if (tResult != null)
					{
						result = DialogResult.OK;
						if (tResult.Length > 0) 
						{
							returnValue = tResult[0].ToString();
						}
					}
				}				
			}
            return returnValue;
		}
		
		/// <summary>
		/// Finds the input data library ref within an element collection of a given container
		/// </summary>
        private ICanBeInputData FindInputDataInContainer(ICanBeInputData ipdata, string containerID)
		{
			// Elements in the given container that can be input data are collected only when
			// ipdata is not null; a null ipdata leaves the list empty and the method returns null.
			ArrayList elements = new ArrayList();
			if (ipdata != null)
			{
				ArrayList allElements = project.GetAllElementsInThisPFD(containerID);

				foreach (Element element in allElements)
				{
					if (element is ICanBeInputData)
					{
						elements.Add(element);
					}	
				}
				
			}

			if (elements != null)
			{
				for(int i = 0; i < elements.Count; i++)
				{
					ICanBeInputData canBe = elements[i] as ICanBeInputData;
					if (canBe != null)
					{
						// Returns the first element, in container order, for which IsSameData
						// reports the same data as ipdata; no match gives null.
						if (canBe.IsSameData(ipdata) == true)
						{						
							return canBe;
						}
					}
				}
			}
			return null;
		}		
	}
}
