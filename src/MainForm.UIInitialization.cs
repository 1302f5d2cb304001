/*
 * Builds the main window's chrome: a status bar along the bottom, the task status view placed
 * inside its docking panel, one icon list per menu group, and the icons and labels for the docking
 * windows. Each icon list is filled by appending 16 by 16 bitmaps in a fixed order. Menu items and
 * docking panels then pick an image by its position in that list, so the order of the Add calls
 * and the index numbers must always change together. All user-visible text is looked up by key in
 * resStrings. These methods create statusBar, taskStatusView and the icon lists themselves, but
 * every other panel, menu item and dockingManager they touch must already exist when they run.
 */
using System.Resources;
using System.Windows.Forms;
using System.Text;
using System.IO;

#region Using

using Interop.GARRETRA;
using Interop.GARRETRAMetadata;

using GARRETRA.EG.AddIns.Management;
using GARRETRA.EG.AddIns.Consumers;
using GARRETRA.EG.DataAccess.CredentialsViews;
using GARRETRA.EG.DataAccess.OpenDialogs;
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.SDS.Views;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.StoredProcesses.UI;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.Controls;

using Syncfusion.Windows.Forms.Tools;

#endregion

namespace GARRETRA.EG.SEGuide
{
	public partial class MainForm : System.Windows.Forms.Form, IDataModelFactory
	{
		#region Initialization of the UI

		/// <summary>
		///  Initializes the StatusBar.
		/// </summary>
		protected void InitializeStatusBar() 
		{ 
			// The statusBar field is only assigned here, so code that reads it before this method
			// runs sees no bar.
			statusBar = new EGStatusBar(); 

			// The idle message is read by key from resStrings rather than written in code, so
			// changing its wording means editing that resource entry, not this method.
			statusBar.DefaultMessage = resStrings.GetString("DefaultStatusBarMessage");
			statusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			// Mirrored is set from LanguageSwitcher.IsCurrentCultureRTL once, at this moment;
			// nothing in this method updates it if the culture changes later.
			statusBar.Mirrored = LanguageSwitcher.IsCurrentCultureRTL;
			// Dock is set before the bar joins the form's Controls, so its first layout already
			// places it along the bottom edge.
			Controls.Add(statusBar);
		}
				
		/// <summary>
		///  Initializes the TaskStatusView.
		/// </summary>
		protected void InitializeTaskStatusView() 
		{ 
			// The view is nested two levels deep: into taskStatusDummyPanel, which then goes into
			// taskStatusPanel. Both inner controls use Fill, so the view covers the whole docking
			// panel.
			taskStatusView = new TaskStatusView();

			taskStatusView.Name = "TaskStatusView";
			taskStatusView.Dock = System.Windows.Forms.DockStyle.Fill;
			// The view is added before the dummy panel's own Dock and Name are set. That order
			// does no harm, because all of the dummy panel's settings are in place before it joins
			// taskStatusPanel in the last step.
			taskStatusDummyPanel.Controls.Add(taskStatusView);
			taskStatusDummyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			taskStatusDummyPanel.Name = "taskStatusDummyPanel";
			// TabIndex 0 puts the dummy panel first in tab order among taskStatusPanel's children.
			taskStatusDummyPanel.TabIndex = 0;
			// taskStatusPanel is the panel that InitializeDockingWindowBitmaps labels with
			// TaskStatusViewLabel and icon 2, so this step supplies the content of that docked
			// window.
			taskStatusPanel.Controls.Add(taskStatusDummyPanel);
		}
			
		/// <summary>
		/// Initializes the menu bitmaps.
		/// </summary>
		private void InitializeMenuBitmaps() 
		{
			#region Edit menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList EditImageList = new ImageList();

			// Cut
			EditImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_CUT, 16, 16));
			// Copy
			EditImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_COPY, 16, 16));
			// Paste
			EditImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_PASTE, 16, 16));
			// Delete
			EditImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_DELETE, 16, 16));
			// Undo
			EditImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_UNDO, 16, 16));
			// Redo
			EditImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_REDO, 16, 16));
			// Find
			EditImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_FIND, 16,16));
			// Replace
			EditImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_REPLACE, 16, 16));
            
			// Bind to the MenuItems in the Edit menu
			mnuEditCut.ImageList = EditImageList;
			// ImageIndex is the position in EditImageList, in the order the Add calls ran: Cut 0,
			// Copy 1, Paste 2, Delete 3, Undo 4, Redo 5, Find 6, Replace 7. Inserting an Add call
			// in the middle shifts every later index by one, so the numbers here must be updated
			// with it. The bitmaps are requested at 16 by 16, which matches the default ImageSize
			// of a new ImageList.
			mnuEditCut.ImageIndex = 0;
			mnuEditCopy.ImageList = EditImageList;
			mnuEditCopy.ImageIndex = 1;
			mnuEditPaste.ImageList = EditImageList;
			mnuEditPaste.ImageIndex = 2;
			mnuEditDelete.ImageList = EditImageList;
			mnuEditDelete.ImageIndex = 3;
			mnuEditUndo.ImageList = EditImageList;
			mnuEditUndo.ImageIndex = 4;
			mnuEditRedo.ImageList = EditImageList;
			mnuEditRedo.ImageIndex = 5;
			mnuEditFind.ImageList = EditImageList;
			mnuEditFind.ImageIndex = 6;
			mnuEditReplace.ImageList = EditImageList;
			// Replace is the eighth and last image, so 7 is the highest valid index in
			// EditImageList.
			mnuEditReplace.ImageIndex = 7;

			#endregion

			#region View menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList ViewImageList = new ImageList();

			// Project
			ViewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_PROJECT_VIEW, 16, 16));
			// ProcessFlow
			ViewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_PROCESS_FLOW_VIEW, 16, 16));
			// TaskList
			ViewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_TASK_LIST_VIEW, 16, 16));
			// ServerList
			ViewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_SERVERS_VIEW, 16, 16));
			// BinderList
			ViewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_BINDER_LIST_VIEW, 16, 16));
			// StoredProcessList
			ViewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_STORED_PROCESSES_VIEW, 16, 16));
			// TaskStatus
			ViewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_TASK_STATUS_VIEW, 16, 16));
			// HelpView
			ViewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_HELP_VIEW, 16, 16));
			// Maximize content View
			ViewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_MAXIMIZE_CONTENT_VIEW, 16,16));
			
			// Bind to the MenuItems in the View menu
			mnuViewProject.ImageList = ViewImageList;
			// The View list follows the same positional rule, with nine images at indexes 0 to 8.
			// It holds the same view icons as the docking list built in
			// InitializeDockingWindowBitmaps, but in a different order. An index from one list
			// therefore cannot be reused in the other: Project is 0 here but 5 there.
			mnuViewProject.ImageIndex = 0;
			mnuViewProcessFlow.ImageList = ViewImageList;
			mnuViewProcessFlow.ImageIndex = 1;
			mnuViewTaskList.ImageList = ViewImageList;
			mnuViewTaskList.ImageIndex = 2;
			mnuViewServerList.ImageList = ViewImageList;
			mnuViewServerList.ImageIndex = 3;
			mnuViewBinderList.ImageList = ViewImageList;
			// BinderList is the fifth Add, so it is index 4. In the docking list the same
			// MENU_BINDER_LIST_VIEW image sits at index 1.
			mnuViewBinderList.ImageIndex = 4;
			mnuViewStoredProcessList.ImageList = ViewImageList;
			mnuViewStoredProcessList.ImageIndex = 5;
			mnuViewTaskStatus.ImageList = ViewImageList;
			mnuViewTaskStatus.ImageIndex = 6;			
			mnuViewHelpView.ImageList = ViewImageList;
			mnuViewHelpView.ImageIndex = 7;			
			mnuViewMaximizeContentView.ImageList = ViewImageList;
			// Maximize content view is the ninth and last Add, so index 8 is the highest valid one
			// in ViewImageList.
			mnuViewMaximizeContentView.ImageIndex = 8;			
			
			#endregion

			#region File menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList FileImageList = new ImageList();

			// New
			FileImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.FILE_NEW, 16, 16));
			// Open
			FileImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.FILE_OPEN, 16, 16));
			// Save
			FileImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.FILE_SAVE, 16, 16));
			// SaveProject
			FileImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.FILE_SAVE_ALL, 16, 16));
			// Print
			FileImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.FILE_PRINT, 16, 16));
			// Properties
			FileImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.FILE_PROPERTIES, 16, 16));
			// Publish
			FileImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.FILE_PUBLISH, 16, 16));
			// PageSetup
			FileImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.FILE_PAGE_SETUP, 16, 16));
			// ImportData
			FileImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.FILE_IMPORT_SINGLE_TASK, 16, 16));
			// ExportAllCode
			FileImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.FILE_EXPORT_ALL_CODE, 16, 16));

			// Bind to the MenuItems in the File menu
			mnuFileNew.ImageList = FileImageList;
			// The File list has ten images, indexes 0 to 9. Some image ids do not share the menu
			// item's name: SaveProject at 3 uses FILE_SAVE_ALL, and ImportData at 8 uses
			// FILE_IMPORT_SINGLE_TASK. Match an item to its image by the position of the Add call,
			// not by name.
			mnuFileNew.ImageIndex = 0;
			mnuFileOpen.ImageList = FileImageList;
			mnuFileOpen.ImageIndex = 1;
			mnuFileSave.ImageList = FileImageList;
			mnuFileSave.ImageIndex = 2;
			mnuFileSaveProject.ImageList = FileImageList;
			mnuFileSaveProject.ImageIndex = 3;
			mnuFilePrint.ImageList = FileImageList;
			mnuFilePrint.ImageIndex = 4;
			mnuFileProperties.ImageList = FileImageList;
			mnuFileProperties.ImageIndex = 5;
			mnuFilePublish.ImageList = FileImageList;
			mnuFilePublish.ImageIndex = 6;
			mnuFilePageSetup.ImageList = FileImageList;
			mnuFilePageSetup.ImageIndex = 7;
			mnuFileImportData.ImageList = FileImageList;
			mnuFileImportData.ImageIndex = 8;
			mnuFileExportAllCode.ImageList = FileImageList;
			// ExportAllCode takes the tenth and last image. A new File item needs a new Add after
			// it and index 10.
			mnuFileExportAllCode.ImageIndex = 9;
			
			#endregion

			#region New menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList NewImageList = new ImageList();

			// New Project
			NewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ITEM_NEW_PROJECT, 16, 16));
			// New ProcessFlow
			NewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ITEM_NEW_PROCESS_FLOW, 16, 16));
			// New StoredProcess
			NewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ITEM_NEW_STORED_PROCESS, 16, 16));
			// New Data
			NewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ITEM_NEW_DATA, 16, 16));
			// New Code
			NewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ITEM_NEW_CODE, 16, 16));
			// New Note
			NewImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ITEM_NEW_NOTE, 16, 16));

			// Bind to the MenuItems in the New menu
			mnuNewProject.ImageList = NewImageList;
			// Each of the six New items has its own image, indexes 0 to 5, in the same order as
			// the Add calls above.
			mnuNewProject.ImageIndex = 0;
			mnuNewProcessFlow.ImageList = NewImageList;
			mnuNewProcessFlow.ImageIndex = 1;
			mnuNewStoredProcess.ImageList = NewImageList;
			mnuNewStoredProcess.ImageIndex = 2;			
			mnuNewData.ImageList = NewImageList;
			mnuNewData.ImageIndex = 3;			
			mnuNewCode.ImageList = NewImageList;
			mnuNewCode.ImageIndex = 4;			
			mnuNewNote.ImageList = NewImageList;
			mnuNewNote.ImageIndex = 5;			

			#endregion

			#region OpenFrom menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList OpenFromImageList = new ImageList();

			// FromExchange
			OpenFromImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.OPEN_FROM_EXCHANGE, 16, 16));
			// FromLocalFile
			OpenFromImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.OPEN_FROM_LOCAL_FILE, 16, 16));
			// ODBC
			OpenFromImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.OPEN_FROM_ODBC, 16, 16));
			// OLAPCube
			OpenFromImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.GENERIC_OPEN, 16, 16));
			// OLEDB
			OpenFromImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.OPEN_FROM_OLEDB, 16, 16));
			// Server
			OpenFromImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.OPEN_FROM_SERVER, 16, 16));

			// Bind to the MenuItems in the Open From menu
			mnuFileOpenFromExchange.ImageList = OpenFromImageList;
			// The Open From list has six images. mnuFileOpenOLAPCube at 3 gets the GENERIC_OPEN
			// image rather than one of its own, and that image was still appended fourth to keep 3
			// correct.
			mnuFileOpenFromExchange.ImageIndex = 0;
			mnuFileOpenLocalFile.ImageList = OpenFromImageList;
			mnuFileOpenLocalFile.ImageIndex = 1;
			mnuFileOpenFromODBC.ImageList = OpenFromImageList;
			mnuFileOpenFromODBC.ImageIndex = 2;
			mnuFileOpenOLAPCube.ImageList = OpenFromImageList;
			// Index 3 is the fourth Add, GENERIC_OPEN. Replacing that image with a dedicated one
			// only needs a change to that Add, not to this index.
			mnuFileOpenOLAPCube.ImageIndex = 3;
			mnuFileOpenFromOLEDB.ImageList = OpenFromImageList;
			mnuFileOpenFromOLEDB.ImageIndex = 4;
			mnuFileOpenServer.ImageList = OpenFromImageList;
			mnuFileOpenServer.ImageIndex = 5;			
		
			#endregion

			#region Code menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList CodeImageList = new ImageList();

			// Run
			CodeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CODE_RUN, 16, 16));
			// Stop
			CodeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CODE_STOP, 16, 16));
			// EditorMacros
			CodeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CODE_EDITOR_MENU, 16, 16));
			// Macros
			CodeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CODE_MACROS, 16, 16));

			// Bind to the MenuItems in the Code menu
			mnuCodeRun.ImageList = CodeImageList;
			// The Code list has four images. mnuMacrosMacros does not carry the mnuCode prefix,
			// yet it shares CodeImageList at index 3, the CODE_MACROS image, and EditorMacros at 2
			// uses CODE_EDITOR_MENU.
			mnuCodeRun.ImageIndex = 0;
			mnuCodeStop.ImageList = CodeImageList;
			mnuCodeStop.ImageIndex = 1;
			mnuCodeEditorMacros.ImageList = CodeImageList;
			mnuCodeEditorMacros.ImageIndex = 2;
			mnuMacrosMacros.ImageList = CodeImageList;
			// 3 is the highest valid index in CodeImageList.
			mnuMacrosMacros.ImageIndex = 3;			
		
			#endregion

			#region Data menu bitmaps

			#region Query menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList QueryImageList = new ImageList();

			// CreateEmpty
			QueryImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.INSERT_QUERY, 16, 16));
			// DataAppendTable
			QueryImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.APPEND_TABLE, 16, 16));		

			// Bind to the MenuItems in the Query menu
			mnuQueryCreateEmpty.ImageList = QueryImageList;
			// The Data menu's icons are split into three lists: Query, Rows and Columns. Each
			// starts again at index 0, so index 1 means APPEND_TABLE here but TABLE_ROWS in the
			// Rows list. mnuDataAppendTable takes its image from this two-entry Query list.
			mnuQueryCreateEmpty.ImageIndex = 0;
			mnuDataAppendTable.ImageList = QueryImageList;
			mnuDataAppendTable.ImageIndex = 1;

			#endregion

			#region Rows menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList RowsImageList = new ImageList();

			// Height
			RowsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ROW_HEIGHT, 16, 16));
			// Rows
			RowsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.TABLE_ROWS, 16, 16));
			// Append
			RowsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ROW_ADD, 16, 16));
			// Hide
			RowsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ROW_HIDE, 16, 16));
			// Hold
			RowsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ROW_HOLD, 16, 16));
			// Insert
			RowsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ROW_INSERT, 16, 16));
			// Show
			RowsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ROW_SHOW, 16, 16));
			
			// Bind to the MenuItems in the Rows menu
			mnuRowsHeight.ImageList = RowsImageList;
			// In the Rows list, mnuDataRows sits at 1, between Height at 0 and Append at 2. The
			// order of the Add calls sets this position, not the item names.
			mnuRowsHeight.ImageIndex = 0;
			mnuDataRows.ImageList = RowsImageList;
			mnuDataRows.ImageIndex = 1;
			mnuRowsAppend.ImageList = RowsImageList;
			mnuRowsAppend.ImageIndex = 2;
			mnuRowsHide.ImageList = RowsImageList;
			mnuRowsHide.ImageIndex = 3;
			mnuRowsHold.ImageList = RowsImageList;
			mnuRowsHold.ImageIndex = 4;
			mnuRowsInsert.ImageList = RowsImageList;
			mnuRowsInsert.ImageIndex = 5;
			mnuRowsShow.ImageList = RowsImageList;
			// Show is the seventh Add, so index 6 is the last valid one in RowsImageList.
			mnuRowsShow.ImageIndex = 6;
			
			#endregion

			#region Columns menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList ColumnsImageList = new ImageList();

			// Columns
			ColumnsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.COL_COLUMNS, 16, 16));
			// Hide
			ColumnsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.COL_HIDE, 16, 16));
			// Hold
			ColumnsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.COL_HOLD, 16, 16));
			// Insert
			ColumnsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.COL_INSERT, 16, 16));
			// Show
			ColumnsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.COL_SHOW, 16, 16));
			// Width
			ColumnsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.COL_WIDTH, 16, 16));

			// Bind to the MenuItems in the Columns menu
			mnuDataColumns.ImageList = ColumnsImageList;
			// In the Columns list, mnuDataColumns takes the first image, COL_COLUMNS. The five
			// column actions follow at 1 to 5.
			mnuDataColumns.ImageIndex = 0;
			mnuColumnsHide.ImageList = ColumnsImageList;
			mnuColumnsHide.ImageIndex = 1;
			mnuColumnsHold.ImageList = ColumnsImageList;
			mnuColumnsHold.ImageIndex = 2;
			mnuColumnsInsert.ImageList = ColumnsImageList;
			mnuColumnsInsert.ImageIndex = 3;
			mnuColumnsShow.ImageList = ColumnsImageList;
			mnuColumnsShow.ImageIndex = 4;
			mnuColumnsWidth.ImageList = ColumnsImageList;
			// Width is the sixth and last image, so index 5 is the top of ColumnsImageList.
			mnuColumnsWidth.ImageIndex = 5;
			
			#endregion

			#endregion

			#region Tools menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList ToolsImageList = new ImageList();

			// StyleManager
			ToolsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.STYLE_MANAGER, 16, 16));
			// Options
			ToolsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.GENERIC_PROPERTIES, 16, 16));
			// Documents
			ToolsImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.WEB_M, 16, 16));

			// Bind to the MenuItems in the Tools menu
			mnuToolsStyleManager.ImageList = ToolsImageList;
			// The Tools list has three images. Options at 1 reuses the GENERIC_PROPERTIES image.
			// mnuToolsDocBuilder at 2 uses the image added under the "Documents" comment.
			mnuToolsStyleManager.ImageIndex = 0;
			mnuToolsOptions.ImageList = ToolsImageList;
			mnuToolsOptions.ImageIndex = 1;
			mnuToolsDocBuilder.ImageList = ToolsImageList;
			mnuToolsDocBuilder.ImageIndex = 2;
			
			#endregion

			#region Cube menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList CubeImageList = new ImageList();

			// DrillUp
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.DRILL_UP, 16, 16));
			// DrillDown
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.DRILL_DOWN, 16, 16));
			// Expand
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CUBE_EXPAND, 16, 16));
			// Collapse
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CUBE_COLLAPSE, 16, 16));
			// Pivot
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CUBE_PIVOT, 16, 16));
			// CreateMeasure
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CUBE_CREATE_MEASURE, 16, 16));
			// Bookmark
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CUBE_BOOKMARK, 16, 16));
			// Filter
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CUBE_FILTER, 16, 16));
			// ViewDesigner
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CUBE_WINDOW_DESIGNER, 16, 16));
			// ViewMDX
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CUBE_WINDOW_MDX, 16, 16));
			// ViewManager
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CUBE_WINDOW_MANAGER, 16, 16));
			// ViewGraph
			CubeImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.CUBE_WINDOW_GRAPH, 16, 16));
			
			// Bind to the MenuItems in the Cube menu
			mnuCubeDrillUp.ImageList = CubeImageList;
			// The Cube list is the largest, with twelve images at indexes 0 to 11. The drill,
			// expand, collapse, pivot, measure, bookmark and filter actions take 0 to 7. The four
			// window items, ViewDesigner, ViewMDX, ViewManager and ViewGraph, take 8 to 11.
			mnuCubeDrillUp.ImageIndex = 0;
			mnuCubeDrillDown.ImageList = CubeImageList;
			mnuCubeDrillDown.ImageIndex = 1;
			mnuCubeExpand.ImageList = CubeImageList;
			mnuCubeExpand.ImageIndex = 2;
			mnuCubeCollapse.ImageList = CubeImageList;
			mnuCubeCollapse.ImageIndex = 3;
			mnuCubePivot.ImageList = CubeImageList;
			mnuCubePivot.ImageIndex = 4;
			mnuCubeCreateMeasure.ImageList = CubeImageList;
			mnuCubeCreateMeasure.ImageIndex = 5;
			mnuCubeBookmark.ImageList = CubeImageList;
			mnuCubeBookmark.ImageIndex = 6;
			mnuCubeFilter.ImageList = CubeImageList;
			mnuCubeFilter.ImageIndex = 7;
			mnuCubeViewDesigner.ImageList = CubeImageList;
			// ViewDesigner is the ninth Add, CUBE_WINDOW_DESIGNER, which gives index 8.
			mnuCubeViewDesigner.ImageIndex = 8;
			mnuCubeViewMDX.ImageList = CubeImageList;
			mnuCubeViewMDX.ImageIndex = 9;
			mnuCubeViewManager.ImageList = CubeImageList;
			mnuCubeViewManager.ImageIndex = 10;
			mnuCubeViewGraph.ImageList = CubeImageList;
			// Index 11 is the last valid one. A new Cube item needs its image appended after
			// CUBE_WINDOW_GRAPH and index 12.
			mnuCubeViewGraph.ImageIndex = 11;
			
			#endregion

			#region Window menu bitmaps

			// Create ImageList and add each required image to it.
			ImageList WindowImageList = new ImageList();

			// CloseAll
			WindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.WINDOW_CLOSE_ALL, 16, 16));
			// Cascade
			WindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_CASCADE, 16, 16));
			// TileHorz
			WindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_HORIZONTALLY, 16, 16));
			// TileVert
			WindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.ARRANGE_VERTICALLY, 16, 16));
	    
			// Bind to the MenuItems in the Window menu
			mnuWindowCloseAll.ImageList = WindowImageList;
			// The Window list has four images. CloseAll is 0, then Cascade, horizontal tile and
			// vertical tile at 1 to 3, matching the Add order.
			mnuWindowCloseAll.ImageIndex = 0;
			mnuWindowCascade.ImageList = WindowImageList;
			mnuWindowCascade.ImageIndex = 1;
			mnuWindowTileHorz.ImageList = WindowImageList;
			mnuWindowTileHorz.ImageIndex = 2;
			mnuWindowTileVert.ImageList = WindowImageList;
			mnuWindowTileVert.ImageIndex = 3;
			
			#endregion
		}
		
		/// <summary>
		/// Initializes the docking window bitmaps.
		/// </summary>
		protected void InitializeDockingWindowBitmaps() 
		{ 
			// BeginInit and EndInit bracket every docking change in this method: the icon list,
			// the labels and the icons. If any call in between throws, EndInit is not reached.
			dockingManager.BeginInit();
			
			// Create a new ImageList and write statements to add each required image to it.
			ImageList DockingWindowImageList = new ImageList();

			//Add a code statement for each required image.
			DockingWindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_PROCESS_FLOW_VIEW, 16, 16));
			// The first Add, process flow, is index 0. This binder list icon is 1, and each later
			// Add takes the next index: task status 2, servers 3, task list 4, project 5, help 6
			// and stored processes 7.
			DockingWindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_BINDER_LIST_VIEW, 16, 16));
			DockingWindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_TASK_STATUS_VIEW, 16, 16));
			DockingWindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_SERVERS_VIEW, 16, 16));
			DockingWindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_TASK_LIST_VIEW, 16, 16));
			DockingWindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_PROJECT_VIEW, 16, 16));
			DockingWindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_HELP_VIEW, 16, 16));
			DockingWindowImageList.Images.Add(EGCommonImages.GetIconAsBitmap(EGCommonImages.IMAGEID.MENU_STORED_PROCESSES_VIEW, 16, 16));
			
			// The icon list is handed to the manager before any SetDockIcon call, so every index
			// below refers to this list.
			dockingManager.ImageList = DockingWindowImageList;

			// Each panel receives a label looked up in resStrings and an icon index that must
			// match the Add order above. processFlowPanel gets 0 because MENU_PROCESS_FLOW_VIEW
			// was added first.
			dockingManager.SetDockLabel(processFlowPanel, resStrings.GetString("ProcessFlowViewLabel"));
			dockingManager.SetDockIcon(processFlowPanel, 0);

			dockingManager.SetDockLabel(binderViewPanel,  resStrings.GetString("BinderListViewLabel"));
			// binderViewPanel gets 1, the MENU_BINDER_LIST_VIEW image, which is the second Add.
			dockingManager.SetDockIcon(binderViewPanel, 1);

			dockingManager.SetDockLabel(taskStatusPanel, resStrings.GetString("TaskStatusViewLabel"));
			// taskStatusPanel holds the view placed by InitializeTaskStatusView. Its icon 2 is the
			// third Add, MENU_TASK_STATUS_VIEW.
			dockingManager.SetDockIcon(taskStatusPanel, 2);

			dockingManager.SetDockLabel(serverListViewPanel, resStrings.GetString("ServerListViewLabel"));
			// serverListViewPanel gets 3, MENU_SERVERS_VIEW, the fourth Add.
			dockingManager.SetDockIcon(serverListViewPanel, 3);

			dockingManager.SetDockLabel(taskListPanel, resStrings.GetString("TaskListViewLabel"));
			dockingManager.SetDockIcon(taskListPanel, 4);

			// projectTreePanel gets 5 here, while the Project menu item uses 0 in the View list.
			// The two lists were filled in different orders, so this is not a mismatch.
			dockingManager.SetDockLabel(projectTreePanel, resStrings.GetString("ProjectViewLabel"));
			dockingManager.SetDockIcon(projectTreePanel, 5);
			
			dockingManager.SetDockLabel(helpViewPanel, resStrings.GetString("HelpViewLabel"));
			// helpViewPanel gets 6, MENU_HELP_VIEW, the seventh Add.
			dockingManager.SetDockIcon(helpViewPanel, 6);	

			dockingManager.SetDockLabel(storedProcessViewPanel, resStrings.GetString("StoredProcessListViewLabel"));
			// storedProcessViewPanel takes 7, the last image. A new docked panel needs its icon
			// appended after MENU_STORED_PROCESSES_VIEW and index 8.
			dockingManager.SetDockIcon(storedProcessViewPanel, 7);

			// Closes the bracket opened by BeginInit, after every label and icon has been set.
			dockingManager.EndInit();
		}

		#endregion  
	}
}
