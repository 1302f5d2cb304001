/*
 * Handles the main window's File, Edit, View and print menu commands. Opening files goes through a
 * picker: GetFileNamesFromLocal uses the local file dialog and GetFileNamesFromFOD uses the server
 * dialog. Each picked name is either returned so the caller can link it into the project with
 * App.Util.AddExistingItem, or imported at once through ImportFromFile. The choice between the two
 * comes from the open-or-import prompt, the options.ImportDataPrompt setting and the file's
 * detected kind. The folder last used in each picker is written back to settings for the next
 * time. Edit and send-to commands go to the focused control, print commands go to the active MDI
 * child, and view commands show and activate docked panels.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.DataAccess.OpenDialogs;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.Controls;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.AddIns.Management;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.SDS.Views;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.StoredProcesses.UI;

using GARRETRA.EG.SDS.Model;

using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;

using OpenName = GARRETRA.EG.Utilities.OpenName;
using StoredProcess = GARRETRA.EG.ProjectElements.StoredProcess;

namespace GARRETRA.EG.SEGuide
{
	public partial class MainForm : Form, IDataModelFactory
	{
		#region File Creators
		/// <summary>
		/// Returns only the names to be linked; files the user chose to import are handled here by
		/// ImportFromFile and left out of the result. If the dialog is cancelled, the result is an
		/// empty array. The mode parameter is a local copy that the loop rewrites: once one file's
		/// prompt answer sets it to Link or Import, later files in the same selection reuse that
		/// answer without asking again.
		/// </summary>
		private OpenName[] GetFileNamesFromLocal( string filter, bool multiselect, OpenOrImportDataDialog.WayOfOpening mode )
		{
			ArrayList				names = new ArrayList();
			// The caller's cursor is saved so it can be put back just before the modal dialog
			// appears.
			Cursor					oldCursor = Cursor.Current;
			
			Cursor.Current = Cursors.WaitCursor;			
			using (OpenFileDialog fileDialog = new OpenFileDialog())
			{
				fileDialog.AddExtension	= false;
				fileDialog.Multiselect	= multiselect;
				fileDialog.Filter       = filter;
				fileDialog.FilterIndex  = 0;
				fileDialog.Title = resStrings.GetString("FOD.OpenLocalFile.Title");
				fileDialog.RestoreDirectory = false;
				// The dialog opens in the folder the user last picked from, which is stored at 60.
				fileDialog.InitialDirectory = settings.InitialFromLocalDirectory;
				Cursor.Current = oldCursor;
				DialogResult	rsl = fileDialog.ShowDialog();
				// DoEvents lets the main window repaint after the modal dialog closes and before
				// per-file work starts.
				Application.DoEvents();
				if( DialogResult.OK == rsl )
				{
					FileInfo	fileInfo = new FileInfo(fileDialog.FileName);

					// Only the folder of FileName, the first selected file, is remembered, even
					// when several files come from one selection.
					settings.InitialFromLocalDirectory = fileInfo.DirectoryName;
					foreach( string	fileName in fileDialog.FileNames )
					{
						fileInfo = new FileInfo(fileName);
						// Files that SheetSelector recognises get a second dialog, and each sheet
						// picked there becomes its own OpenName.
						if( SheetSelector.IsDBFile( fileName ) )
						{							
							using (SheetSelector sheets = new SheetSelector( fileName, fileInfo.Name))
							{
								sheets.Multiselect = true;
								rsl = sheets.ShowDialog();	
								Application.DoEvents();

								if( DialogResult.OK == rsl )
								{
									bool				wasCancelled = false;

									if( 
										OpenOrImportDataDialog.WayOfOpening.Ask == mode )
									{
										// When the prompt is switched off in options, this branch
										// is skipped and the else at 101 links every sheet.
										if( ImportDataPromptType.Ask == options.ImportDataPrompt )
										{
											using (OpenOrImportDataDialog openOrImportDlg = new OpenOrImportDataDialog(fileInfo.Name ) )
											{
												rsl = openOrImportDlg.ShowDialog();
												Application.DoEvents();
												if( DialogResult.OK == rsl )
												{
													mode = openOrImportDlg.Mode;
													if( openOrImportDlg.PromptAgain )
													{
														// When PromptAgain is set, Never is stored, so later
														// opens skip this dialog and take the Link path.
														options.ImportDataPrompt = ImportDataPromptType.Never;
													}
												}
												else
												{
													// Cancelling drops only this file's sheets. The mode
													// stays Ask, so the next file in the loop asks
													// again.
													wasCancelled = true;
												}
											}
										}
										else
										{
											mode = OpenOrImportDataDialog.WayOfOpening.Link;
										}
									}
									if( !wasCancelled )
									{
										foreach( OpenName openName in sheets.OpenNames )
										{
											if( OpenOrImportDataDialog.WayOfOpening.Link == mode )
											{
												names.Add( openName );
											}
											else
											{
												// Imported sheets are not added to names, so the
												// caller never sees them.
												ImportFromFile( openName );
											}
										}
									}
								}
							}
						}
						else
						{
							bool				showPrompt = false;
							// Need to decide what prompts to display
							OpenAs			detected = App.Util.DetermineOpenAs( fileName );

							// If the prompt setting is not Ask, showPrompt stays false and the
							// file is linked directly at 187.
							if( ImportDataPromptType.Ask == options.ImportDataPrompt )
							{
								switch( detected )
								{
									// Code files are never prompted for. Neither is any OpenAs
									// value missing from this switch, since it leaves showPrompt
									// false.
									case OpenAs.Code:
										break;
									case OpenAs.Auto:
									case OpenAs.Text:
									case OpenAs.Html:
										showPrompt = true;
										break;
									case OpenAs.Data:
										// Data files prompt only when they are not already in the
										// application's own data file format.
										showPrompt = !DataExportHelper.PathIsGarretraDataFile(fileName);
										break;
								}
							}
							if( showPrompt )
							{
								bool		wasCancelled = false;

								// A mode already fixed by an earlier file's answer skips the
								// dialog.
								if( 
									OpenOrImportDataDialog.WayOfOpening.Ask == mode )
								{
									if( ImportDataPromptType.Ask == options.ImportDataPrompt )
									{
										using (OpenOrImportDataDialog openOrImportDlg = new OpenOrImportDataDialog(fileInfo.Name ) )
										{
											rsl = openOrImportDlg.ShowDialog();
											Application.DoEvents();
											if( DialogResult.OK == rsl )
											{
												mode = openOrImportDlg.Mode;
												if( openOrImportDlg.PromptAgain )
												{
													options.ImportDataPrompt = ImportDataPromptType.Never;
												}
											}
											else
											{
												// Cancel skips this file only; the loop carries on
												// with the remaining names.
												wasCancelled = true;
											}
										}
									}
									else
									{
										mode = OpenOrImportDataDialog.WayOfOpening.Link;
									}
								}
								if( !wasCancelled )
								{
									OpenName   openName = new OpenName(fileName);

									if( OpenOrImportDataDialog.WayOfOpening.Link == mode )
										names.Add( openName );
									else
										ImportFromFile( openName );
								}
							}
							else
							{
								// Files that need no prompt are always linked.
								names.Add(new OpenName(fileName));
							}
						}
					}
				}
			}
			// The untyped list is copied into a typed array; zero entries gives an empty array,
			// never null.
			OpenName[]		result = new OpenName[ names.Count ];
			names.CopyTo( result );

			return result;
		}
		/// <summary>
		/// The default pick uses every file filter, allows several files and asks whether to open
		/// or import.
		/// </summary>
		private OpenName[] GetFileNamesFromLocal()
		{
			return GetFileNamesFromLocal(filters.AllFilters, true, OpenOrImportDataDialog.WayOfOpening.Ask );
		}
		private void OnFileOpenLocalFile(object sender, System.EventArgs e)
		{
			// Only process flows are opened in a view straight away; other kinds are just added to
			// the project as Auto.
			OpenName[] openNames = GetFileNamesFromLocal();
			if( null != openNames ) 
			{
				foreach( OpenName openName in openNames )
				{
					// AddExistingItem can return null, and then nothing further happens for that
					// name.
					Element			item = App.Util.AddExistingItem( openName, OpenAs.Auto );
					if( null != item )
					{
						if( ElementType.ProcessFlow == item.Type )
						{
							OpenElementView( item );
						}
					}
				}
			}
		}
		/// <summary>
		/// Offers every Open As choice in the server dialog.
		/// </summary>
		private OpenName[] GetFileNamesFromFOD( OpenOrImportDataDialog.WayOfOpening mode, ref int OpenAsIndex)
		{
			 return GetFileNamesFromFOD(filters.AllFilters, filters.AllOpenAsFilters, mode, ref OpenAsIndex);
		}
		/// <summary>
		/// Same as the overload above, but only the data Open As choice is offered.
		/// </summary>
		private OpenName[] GetDataNamesFromFOD( OpenOrImportDataDialog.WayOfOpening mode, ref int OpenAsIndex)
		{
			return GetFileNamesFromFOD(filters.AllFilters, filters.OpenAsDataFilter, mode, ref OpenAsIndex);
		}
		/// <summary>
		/// OpenAsIndex is written only when the dialog returns OK; otherwise the caller's value is
		/// left as it was. Because the index is cast straight to OpenAs at 253, entry i of
		/// openAsFilter must match OpenAs value i. Like the local picker, it returns only the names
		/// to link and imports the others itself.
		/// </summary>
		private OpenName[]	GetFileNamesFromFOD( string filter, string[] openAsFilter, OpenOrImportDataDialog.WayOfOpening mode, ref int OpenAsIndex)
		{
			OpenName[]		names = null;
			ArrayList		openedNames = new ArrayList();
			Cursor			oldCursor = Cursor.Current;
			
			// The wait cursor covers construction of the dialog. The saved cursor is restored at
			// 246, before the dialog is shown.
			Cursor.Current = Cursors.WaitCursor;			
			using (SDSDialog dialog = new SDSDialog(SDSDialog.DialogType.Open))
			{			
				DialogResult	rsl;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.OpenAsStrings = openAsFilter;
				dialog.OpenAsSelectedIndex = 0;
				dialog.Filter = filter;
				dialog.FilterIndex = 0;
				dialog.Multiselect = true;
				dialog.Title = resStrings.GetString("FOD.OpenServerBinder.Title");
				dialog.DisplayLocation = settings.InitialFromServerDirectory;
				Cursor.Current = oldCursor;

				rsl = dialog.ShowDialog();
				Application.DoEvents();
				if( DialogResult.OK == rsl )
				{
					OpenAsIndex = dialog.OpenAsSelectedIndex;
					OpenAs			openAsType = (OpenAs)dialog.OpenAsSelectedIndex;
					// Determine whether or not we need to display the open/import dialog
					foreach(OpenName openName in dialog.OpenNames)
					{
						// The name is reparsed as a model OpenName so that its Type shows whether
						// it refers to a server dataset.
						GARRETRA.EG.SDS.Model.OpenName		sdsOpenName = new GARRETRA.EG.SDS.Model.OpenName(openName.ToString());
						bool			sdsDataset = sdsOpenName.Type == typeof(Dataset) ||
												     sdsOpenName.Type == typeof(BoundDataset);
						OpenAs			openAs = openAsType;
					
						// Auto is resolved per file from its name, so one selection can mix kinds.
						if( OpenAs.Auto == openAs )
							openAs = App.Util.DetermineOpenAs( openName.ToString() );

						bool			wasCancelled = false;
						bool			showPrompt = false;
						
						// Auto (left unresolved), Excel, Html and Text always qualify for the
						// prompt. Data qualifies only when it is neither a server dataset nor an
						// own-format data file. Every other case forces mode to Link, and because
						// mode is shared across the loop, every later name in the same selection
						// is then linked too.
						switch( openAs )
						{
							case OpenAs.Auto:
							case OpenAs.Excel:
							case OpenAs.Html:
							case OpenAs.Text:
								showPrompt = true;
								break;
							case OpenAs.Data:
								if( !sdsDataset && 
									!DataExportHelper.PathIsGarretraDataFile(openName.ToString()) )
									showPrompt = true;
								else
									mode = OpenOrImportDataDialog.WayOfOpening.Link;
								break;
							default:
								mode = OpenOrImportDataDialog.WayOfOpening.Link;
								break;
						}
						// The dialog appears only if the kind qualifies, no earlier answer fixed
						// the mode, and the prompt is enabled in options.
						if( showPrompt && 
							OpenOrImportDataDialog.WayOfOpening.Ask == mode &&
							ImportDataPromptType.Ask == options.ImportDataPrompt )
						{
							// The dialog is given just the file name, not the full server path.
							using (OpenOrImportDataDialog openOrImportDlg = new OpenOrImportDataDialog(
								new GARRETRA.EG.SDS.Model.OpenName(openName.ToString()).FileName))
							{
								rsl = openOrImportDlg.ShowDialog();
								Application.DoEvents();

								if( DialogResult.OK == rsl )
								{
									mode = openOrImportDlg.Mode;
									if( openOrImportDlg.PromptAgain )
									{
										options.ImportDataPrompt = ImportDataPromptType.Never;
									}
								}
								else
								{
									wasCancelled = true;
								}
							}
						}
						if( !wasCancelled )
						{
							if( OpenOrImportDataDialog.WayOfOpening.Link == mode )
								openedNames.Add( openName );
							else
								ImportFromFile( openName );
						}
					}
					// The server location is remembered only when the user confirmed the dialog.
					settings.InitialFromServerDirectory = dialog.DisplayLocation;
				}
			}
			// The as cast skips any entry that is not an OpenName. Every entry added above is an
			// OpenName, so idx ends equal to the array length.
			names = new OpenName[ openedNames.Count ];
			int		idx = 0;
			foreach( object name in openedNames )
			{
				OpenName	openName = name as OpenName;
				if( null != openName )
				{
					names[idx++] = openName;
				}
			}
			return names;
		}
		private void OnFileOpenServer(object sender, System.EventArgs e)
		{
			// The value -1 survives only when the dialog is cancelled, and then the loop has no
			// names, so it is never cast.
			int			OpenAsIndex = -1;
			OpenName[] openNames = GetFileNamesFromFOD( OpenOrImportDataDialog.WayOfOpening.Ask, ref OpenAsIndex);
			if( null != openNames ) 
			{
				foreach( OpenName openName in openNames )
				{
					// Every selected name is added with the same Open As choice made in the
					// dialog.
					App.Util.AddExistingItem( openName, (OpenAs)OpenAsIndex );
				}
			}
		}
		private void OnFileOpenOLAPCube(object sender, System.EventArgs e)
		{
			using (OLAPLoginDialog loginDialog = new OLAPLoginDialog())
			{
				if( DialogResult.OK==loginDialog.ShowDialog() )
				{
					Application.DoEvents();
					foreach(OpenName name in loginDialog.OpenNames)
					{
						// OLAP cube names from the login dialog are always added as data.
						App.Util.AddExistingItem(name, OpenAs.Data );
					}
				}
			}
		}
		private void OnFileOpenFromExchange(object sender, System.EventArgs e)
		{
			using (ExchangeDialog exchangeDialog = new ExchangeDialog())
			{
				if( DialogResult.OK==exchangeDialog.ShowDialog() )
				{
					App.Util.AddExistingItem( exchangeDialog.OpenName, 
						OpenAs.Data );
				}
			}
		}
		private void OnFileOpenFromOLEDB(object sender, System.EventArgs e)
		{
			// This static dialog returns the chosen names, or null when there are none.
			OpenName[]		openNames = OLEDBDialog.ShowDialog( this );
			if( null != openNames )
			{
				foreach( OpenName openName in openNames )
				{
					App.Util.AddExistingItem( openName, 
						OpenAs.Data );
				}
			}
		}
		private void OnFileOpenFromODBC(object sender, System.EventArgs e)
		{
			OpenName[]		openNames = ODBCDialog.ShowDialog( this );
			if( null != openNames )
			{
				foreach( OpenName openName in openNames )
				{
					App.Util.AddExistingItem( openName, 
						OpenAs.Data );
				}
			}
		}
		#endregion

		#region Project Commands
		private void OnNewProject(object sender, System.EventArgs e)
		{
			OpenNewProject();
		}

		private void OnFileSaveProject(object sender, System.EventArgs e)
		{
			SaveProject();
		}

		private void OnFileSaveProjectAs(object sender, System.EventArgs e)
		{
			SaveAsProject();
		}

		private void OnFileNewProcessFlow(object sender, System.EventArgs e)
		{
			AddNewProcessFlow();
		}

		private void OnFileNewStoredProcess(object sender, System.EventArgs e)
		{
			AddNewStoredProcess();
		}

		private void OnNewData(object sender, System.EventArgs e)
		{
			AddNewData();
		}

		private void OnNewCode(object sender, System.EventArgs e)
		{
			AddNewCode();
		}

		private void OnNewNote(object sender, System.EventArgs e)
		{
			AddNewNote();
		}

		/// <summary>
		/// Lets the user choose where a project comes from, then opens at most one project: the
		/// first name returned.
		/// </summary>
		private void DoOpenProjectDialog()
		{
			using (FODSelectorForm	dlg = new FODSelectorForm())
			{
				dlg.Mode = ModeType.OpeningProject;
				dlg.Text = resStrings.GetString("FODSelector.OpenProjectTitle" );
				dlg.WhereToLabelText = resStrings.GetString("FODSelector.OpenProjectWhereTo" );
				dlg.ShowLocalComputer = true;
				dlg.ShowGARRETRAServerBinder = true;

				if( DialogResult.OK == dlg.ShowDialog() )
				{
					switch( dlg.FOD )
					{
						case FODType.GARRETRAServer:
						{
							int			OpenAsIndex = -1;
							// Project filters replace the general file list; if the result is
							// imported rather than linked, the array is empty and nothing opens.
							OpenName[] spsNames = GetFileNamesFromFOD(filters.ProjectOpenFilters, filters.OpenAsProjectFilter, OpenOrImportDataDialog.WayOfOpening.Ask, ref OpenAsIndex);
							if( null != spsNames )
							{
								if( spsNames.Length > 0 )
								{									
									App.Util.AddExistingItem( spsNames[0],
										(OpenAs)OpenAsIndex );
								}
							}
							break;
						}
						case FODType.LocalComputer:
						{
							// Single selection, but a sheet-based file can still return several
							// names, so only index 0 is used.
							OpenName[]	spsNames = GetFileNamesFromLocal(filters.ProjectOpenFilters, false, OpenOrImportDataDialog.WayOfOpening.Ask );
							if( null != spsNames )
							{
								if( spsNames.Length > 0 )
								{
									App.Util.AddExistingItem( spsNames[0],
										OpenAs.Auto );
								}
							}
							break;
						}
					}
				}
			}
		}
		private void OnCloseProject(object sender, System.EventArgs e)
		{
			CloseProject();
		}
		#endregion

		#region Edit commands
		private void OnFileProperties(object sender, System.EventArgs e)
		{
			// Each of these handlers does nothing when the focused control lacks the interface.
			if( ControlWithFocus is IEditCommands )
			{
				((IEditCommands)ControlWithFocus).ShowProperties();
			}
		}
		private void OnSendToExcel(object sender, System.EventArgs e)
		{
			if( ControlWithFocus is ISendToCommands )
			{	
				((ISendToCommands)ControlWithFocus).SendToExcel();
			}
		}
		private void OnSendToWord(object sender, System.EventArgs e)
		{
			if( ControlWithFocus is ISendToCommands )
			{	
				((ISendToCommands)ControlWithFocus).SendToWord();
			}
		}
		private void OnSendToMail(object sender, System.EventArgs e)
		{
			if( ControlWithFocus is ISendToCommands )
			{	
				((ISendToCommands)ControlWithFocus).SendToMailRecipient();
			}
		}

		/// <summary>
		/// Save As needs both ISaveable and CanSaveAs, whereas plain Save at 527 only needs
		/// ISaveable.
		/// </summary>
		private void OnFileSaveAs(object sender, System.EventArgs e)
		{
			Element		element = prjTreeView.ActiveElement;
			ISaveable	saveable = element as ISaveable;

			if( null != saveable && saveable.CanSaveAs )
				SaveAsElement( element );
		}
		private void OnFileSave(object sender, System.EventArgs e)
		{
			Element		element = prjTreeView.ActiveElement;
			ISaveable	saveable = element as ISaveable;

			if( null != saveable )
				SaveElement( element );
		}
		private void OnFileExport(object sender, System.EventArgs e)
		{
			Element		element = prjTreeView.ActiveElement;
			IExportable	exportable = element as IExportable;

			// Elements that do not implement IExportable are ignored silently.
			if( null != exportable )
				ExportElement( element );
		}
		private void OnFileExit(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion

		#region FileRecent
		/// <summary>
		/// The recent-projects submenu is rebuilt each time it opens. Entries are numbered from 1
		/// as mnemonics: the third file shows as "&amp;3 " followed by its display name.
		/// </summary>
		private void OnFileRecentProjectsPopup(object sender, System.EventArgs e)
		{
			if( 0< this.mru.Count )
			{
				int		idx = 1;

				mnuFileRecentProjects.Items.Clear();
				foreach( string fileName in mru.FileList )
				{
					string topName = String.Format( "&{0} {1}", idx, 
						new GARRETRA.EG.SDS.Model.OpenName(fileName).DisplayName );
					BarItem		menuItem = new BarItem(topName);

					// The full stored path is kept in Tag, because mnuFileMRU_Click reads it back
					// from there.
					menuItem.Tag = fileName;
					menuItem.Click += new System.EventHandler(this.mnuFileMRU_Click);
					mnuFileRecentProjects.Items.Add(menuItem);
					idx++;
				}
			}
			else
			{
				mnuFileRecentProjects.Items.Clear();
				// An empty list shows one disabled placeholder item instead of an empty submenu.
				string topName = resStrings.GetString("RecentProjectsEmpty");
				BarItem		menuItem = new BarItem(topName);
				menuItem.Enabled = false;
				mnuFileRecentProjects.Items.Add(menuItem);
			}
		}
		private void mnuFileMRU_Click(object sender, System.EventArgs e)
		{
			BarItem		item = sender as BarItem;
			// Sender is expected to be a BarItem built by the popup above, whose Tag holds a path
			// string.
			OpenExistingProject( new OpenName((string)item.Tag) );
		}
		#endregion
		#region Printing
		private void OnFilePageSetup(object sender, System.EventArgs e)
		{
			// Print commands target the active MDI child, not the focused control used by the edit
			// commands.
			if( base.ActiveMdiChild is IPrintCommands )
				((IPrintCommands)base.ActiveMdiChild).PageSetup();
		}
		private void OnFilePrint(object sender, System.EventArgs e)
		{
			if( base.ActiveMdiChild is IPrintCommands )
				((IPrintCommands)base.ActiveMdiChild).Print(printerSettings);
		}
		private void OnFilePrintPreview(object sender, System.EventArgs e)
		{
			if( base.ActiveMdiChild is IPrintCommands )
				((IPrintCommands)base.ActiveMdiChild).PrintPreview();
		}
		#endregion
		/// <summary>
		/// Collects submittable elements in the order GetSEOrder returns, keeping only Garretra
		/// tasks, and passes them with the project to the export form.
		/// </summary>
		private void OnFileExportAllCode(object sender, System.EventArgs e)
		{
			ArrayList	allText = new ArrayList();

			foreach(SubmitableElement cont in prjTreeView.GetSEOrder())
			{
				if( cont.TypeOfTask == TaskType.Garretra )
				{
					allText.Add(cont);
				}
			}

			using(ExportAllCodeForm	dlg = new ExportAllCodeForm(project, allText))
			{
				dlg.Icon = this.Icon;
				dlg.Directory = settings.InitialExportAllCodeDirectory;
				if( DialogResult.OK == dlg.ShowDialog() )
				{
					// The export folder is saved only when the user confirms.
					settings.InitialExportAllCodeDirectory = dlg.Directory;
				}
			}
		}
		private void OnFileImportData(object sender, System.EventArgs e)
		{
			LaunchImportTask();
		}
		#region Edit Menu

		/// <summary>
		/// Cut
		/// </summary>
		private void OnEditCut(object sender, System.EventArgs e)
		{
			if( this.ControlWithFocus is IEditCommands )
				((IEditCommands)this.ControlWithFocus).Cut();
		}

		/// <summary>
		/// Copy
		/// </summary>
		private void OnEditCopy(object sender, System.EventArgs e)
		{
			if( this.ControlWithFocus is IEditCommands )
				((IEditCommands)this.ControlWithFocus).Copy();
		}

		/// <summary>
		/// Paste
		/// </summary>
		private void OnEditPaste(object sender, System.EventArgs e)
		{
			if( this.ControlWithFocus is IEditCommands )
				((IEditCommands)this.ControlWithFocus).Paste();
		}

		/// <summary>
		/// Delete
		/// </summary>
		private void OnEditDelete(object sender, System.EventArgs e)
		{
			if( this.ControlWithFocus is IEditCommands )
				((IEditCommands)this.ControlWithFocus).Delete();
		}

		/// <summary>
		/// Select All
		/// </summary>
		private void OnEditSelectAll(object sender, System.EventArgs e)
		{
			if( this.ControlWithFocus is IEditCommands )
				((IEditCommands)this.ControlWithFocus).SelectAll();
		}

		/// <summary>
		/// Find
		/// </summary>
		private void OnEditFind(object sender, System.EventArgs e)
		{
			// Find runs only when the focused control reports CanFind; Replace at 693 checks
			// CanReplace the same way.
			if( this.ControlWithFocus is IEditCommands )
			{
				IEditCommands	iec = (IEditCommands)this.ControlWithFocus;

				if( iec.CanFind )
					iec.Find();
			}
		}

		/// <summary>
		/// Replace
		/// </summary>
		private void OnEditReplace(object sender, System.EventArgs e)
		{
			if( this.ControlWithFocus is IEditCommands )
			{
				IEditCommands	iec = (IEditCommands)this.ControlWithFocus;

				if( iec.CanReplace )
					iec.Replace();
			}
		}

		/// <summary>
		/// Undo
		/// </summary>
		private void OnEditUndo(object sender, System.EventArgs e)
		{
			if( this.ControlWithFocus is IEditCommands )
				((IEditCommands)this.ControlWithFocus).Undo();
		}

		/// <summary>
		/// Redo
		/// </summary>
		private void OnEditRedo(object sender, System.EventArgs e)
		{
			if( this.ControlWithFocus is IEditCommands )
				((IEditCommands)this.ControlWithFocus).Redo();
		}
		#endregion
		#region Fonts and Properties
		/// <summary>
		/// Chooses a property form by the active element's type, and the first matching branch
		/// wins. EGTask and AppendTask share TaskPropForm, and any unlisted type gets
		/// GenericElementPropForm. Nothing is shown when no element is active.
		/// </summary>
		private void OnEditProperties(object sender, System.EventArgs e)
		{
			Element				element = prjTreeView.ActiveElement;

			ElementPropForm		form = null;
			try
			{
				if( null != element )
				{
					if( element is CodeTask )
					{
						form = new CodeTaskPropForm( element, options );
					}
					else if( element is ProjectCollection )
					{
						form = new ProjectPropForm( element, options );
					}
					else if( element is StoredProcess )
					{
						form = new StoredProcessPropForm(
							element, options );				
					}
					else if( element is EGTask )
					{
						form = new TaskPropForm( element, options );

					}
					else if( element is AppendTask )
					{
						form = new TaskPropForm( element, options );

					}
					else if( element is Query )
					{
						form = new QueryElementPropForm(
							element, options );				
					}
					else if( element is ShortCutToData || element is OutputData ||
							 element is CubeSlice || element is CubeDetail )
					{
						// Display the number of obs
						ElementView			view = FindElementViewEx(element);
						// Building a data property form can fail. Any exception is traced and
						// leaves form null, so no dialog appears, and the finally block sets the
						// cursor back to Arrow.
						try
						{
							if( Cursors.WaitCursor!=this.Cursor)
								this.Cursor = Cursors.WaitCursor;
							// An open DataView is passed along when one exists; otherwise the form
							// gets null in its place.
							if( view is DataView )
							{
								form = new DataElementPropForm(
									element, options, (DataView)view);
							}
							else
							{
								form = new DataElementPropForm(
									element, options, null);
							}
						}
						catch(Exception ex)
						{
							form = null;
							Trace.WriteLine( ex.Message);
							Trace.WriteLine( ex.StackTrace);
						}
						catch
						{
							form = null;
						}
						finally
						{
							this.Cursor = Cursors.Arrow;
						}
					}
					else
					{
						form = new GenericElementPropForm(element, options);				
					}
					if( form!=null)
					{
						// The form is mirrored when the current culture reads right to left.
						form.Mirrored = LanguageSwitcher.IsCurrentCultureRTL;				
						form.ShowDialog();
					}
				}
			}
			finally
			{
				// The outer finally disposes the form even if ShowDialog throws.
				if( null != form)
					form.Dispose();
			}
		}
		#endregion
		#region View
		private void OnShowHelpView(object sender, System.EventArgs e)
		{
			// Each View command first makes its docked panel visible if hidden, then activates it
			// so it takes focus.
			if( !dockingManager.GetDockVisibility(this.helpViewPanel) )
			{
				dockingManager.SetDockVisibility(this.helpViewPanel, true);
			}
			dockingManager.ActivateControl(this.helpViewPanel);
		}
		private void OnShowProjectView(object sender, System.EventArgs e)
		{
			if( !dockingManager.GetDockVisibility(this.projectTreePanel) )
			{
				dockingManager.SetDockVisibility(this.projectTreePanel, true);
			}
			dockingManager.ActivateControl(this.projectTreePanel);
		}

		private void OnShowTaskListView(object sender, System.EventArgs e)
		{
			if( !dockingManager.GetDockVisibility(this.taskListPanel) )
			{
				dockingManager.SetDockVisibility(this.taskListPanel, true);
			}
			dockingManager.ActivateControl(this.taskListPanel);
		}

		private void OnShowServerListView(object sender, System.EventArgs e)
		{
			if( !dockingManager.GetDockVisibility(this.serverListViewPanel) )
			{
				dockingManager.SetDockVisibility(this.serverListViewPanel, true);
			}
			dockingManager.ActivateControl(this.serverListViewPanel);
		}
		private void OnShowStoredProcessListView(object sender, System.EventArgs e)
		{
			if( !dockingManager.GetDockVisibility(this.storedProcessViewPanel) )
			{
				dockingManager.SetDockVisibility(this.storedProcessViewPanel, true);
			}
			dockingManager.ActivateControl(this.storedProcessViewPanel);
		}
		#endregion
	}
}
