#pragma warning disable 1591

namespace GARRETRA.EG.SEGuide
{
    public partial class MainForm : System.Windows.Forms.Form, GARRETRA.EG.ProjectElements.IDataModelFactory
    {
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            this.dockingManager = new Syncfusion.Windows.Forms.Tools.DockingManager(this.components);
            this.serverListViewPanel = new System.Windows.Forms.Panel();
            this.binderViewPanel = new System.Windows.Forms.Panel();
            this.storedProcessViewPanel = new System.Windows.Forms.Panel();
            this.helpViewPanel = new System.Windows.Forms.Panel();
            this.taskListPanel = new System.Windows.Forms.Panel();
            this.taskStatusPanel = new System.Windows.Forms.Panel();
            this.processFlowPanel = new System.Windows.Forms.Panel();
            this.projectTreePanel = new System.Windows.Forms.Panel();
            this.barManager = new Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager(this.components, this);
            this.bar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.barManager, "Main");
            this.mnuFile = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuFileNew = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.ilBlank = new System.Windows.Forms.ImageList(this.components);
            this.mnuNewProject = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuNewProcessFlow = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuNewStoredProcess = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuNewData = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuNewCode = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuNewNote = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileOpen = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuFileOpenLocalFile = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileOpenServer = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileOpenOLAPCube = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileOpenFromExchange = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileOpenFromOLEDB = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileOpenFromODBC = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileRecentProjects = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuFileSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileSaveAs = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileSaveProject = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileSaveProjectAs = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileExport = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileExportAllCode = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileClose = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileImportData = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFilePageSetup = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFilePrintPreview = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFilePrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileSendTo = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuFileSendToMail = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileSendToWord = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileSendToExcel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFilePublish = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileProperties = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuFileExit = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuEdit = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuEditUndo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuEditRedo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuEditCut = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuEditCopy = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuEditPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuEditDelete = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuEditSelectAll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuEditFind = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuEditReplace = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuView = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.toolbarListBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ToolbarListBarItem();
            this.mnuViewMaximizeContentView = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuViewProcessFlow = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuViewProject = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuViewTaskList = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuViewServerList = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuViewBinderList = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuViewStoredProcessList = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuViewTaskStatus = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuViewHelpView = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCode = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuCodeRun = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCodeRunSelection = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCodeStop = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCodeSelectServer = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCodeEditorMacros = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuMacrosRecordNew = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuMacrosRecordStop = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuMacrosRunMacros = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuMacrosMacros = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCodeAddAbbreviation = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuData = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuDataReadOnly = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuQueryCreateActiveData = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuQueryCreateEmpty = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuDataRows = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuRowsInsert = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuRowsAppend = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuRowsHide = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuRowsShow = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuRowsHold = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuRowsFree = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuRowsHeight = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuDataColumns = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuColumnsInsert = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuColumnsHide = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuColumnsShow = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuColumnsHold = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuColumnsFree = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuColumnsWidth = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuDataAppendTable = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuSummarize = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuGraph = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuAnalyze = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuCube = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuCubeDrillUp = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeDrillDown = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeExpand = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeCollapse = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubePivot = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeCreateMeasure = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeBookmark = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeFilter = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuCubeViewGraph = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeViewManager = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeViewDesigner = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeViewMDX = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuAddIn = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuToolsAddinManager = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuTools = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuToolsDocBuilder = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuToolsStyleManager = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuToolsScheduleProject = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuToolsOptions = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem15 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.mnuWindowCloseAll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuWindowCascade = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuWindowTileHorz = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuWindowTileVert = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mdiListBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.MdiListBarItem();
            this.mnuHelp = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItem22 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem23 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem10 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItem25 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem26 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem27 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem29 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem24 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.bar2 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.barManager, "Standard");
            this.bar4 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.barManager, "View");
            this.mnuViewClientStyle = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
            this.bar5 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.barManager, "Active Data");
            this.mnuDataActiveData = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
            this.bar3 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.barManager, "Project");
            this.bar6 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.barManager, "Control");
            this.mnuCubeExpandAll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeIsolateMember = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeExcludeMember = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeCollapseAll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeCreateNameSet = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem16 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItem7 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem9 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeSubset = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeDataSort = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeExceptionHighlights = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeExtractCubeData = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuCubeExportToPivotTable = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuQueryModify = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuQueryResetParams = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuDataFilter = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.mnuDataSort = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.staticBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.StaticBarItem();
            this.staticBarItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.StaticBarItem();
            this.barItem28 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem11 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dockingManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            // 
            // dockingManager
            // 
            this.dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("dockingManager.DockLayoutStream")));
            this.dockingManager.HostControl = this;
            this.dockingManager.PersistState = true;
            this.dockingManager.SetHiddenOnLoad(this.serverListViewPanel, true);
            this.dockingManager.SetHiddenOnLoad(this.binderViewPanel, true);
            this.dockingManager.SetHiddenOnLoad(this.storedProcessViewPanel, true);
            this.dockingManager.SetHiddenOnLoad(this.helpViewPanel, true);
            // 
            // serverListViewPanel
            // 
            this.serverListViewPanel.AccessibleDescription = ((string)(resources.GetObject("serverListViewPanel.AccessibleDescription")));
            this.serverListViewPanel.AccessibleName = ((string)(resources.GetObject("serverListViewPanel.AccessibleName")));
            this.serverListViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("serverListViewPanel.Anchor")));
            this.serverListViewPanel.AutoScroll = ((bool)(resources.GetObject("serverListViewPanel.AutoScroll")));
            this.serverListViewPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("serverListViewPanel.AutoScrollMargin")));
            this.serverListViewPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("serverListViewPanel.AutoScrollMinSize")));
            this.serverListViewPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("serverListViewPanel.BackgroundImage")));
            this.serverListViewPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("serverListViewPanel.Dock")));
            this.serverListViewPanel.Enabled = ((bool)(resources.GetObject("serverListViewPanel.Enabled")));
            this.dockingManager.SetEnableDocking(this.serverListViewPanel, true);
            this.serverListViewPanel.Font = ((System.Drawing.Font)(resources.GetObject("serverListViewPanel.Font")));
            this.serverListViewPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("serverListViewPanel.ImeMode")));
            this.serverListViewPanel.Location = ((System.Drawing.Point)(resources.GetObject("serverListViewPanel.Location")));
            this.serverListViewPanel.Name = "serverListViewPanel";
            this.serverListViewPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("serverListViewPanel.RightToLeft")));
            this.serverListViewPanel.Size = ((System.Drawing.Size)(resources.GetObject("serverListViewPanel.Size")));
            this.serverListViewPanel.TabIndex = ((int)(resources.GetObject("serverListViewPanel.TabIndex")));
            this.serverListViewPanel.Text = resources.GetString("serverListViewPanel.Text");
            this.serverListViewPanel.Visible = ((bool)(resources.GetObject("serverListViewPanel.Visible")));
            // 
            // binderViewPanel
            // 
            this.binderViewPanel.AccessibleDescription = ((string)(resources.GetObject("binderViewPanel.AccessibleDescription")));
            this.binderViewPanel.AccessibleName = ((string)(resources.GetObject("binderViewPanel.AccessibleName")));
            this.binderViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("binderViewPanel.Anchor")));
            this.binderViewPanel.AutoScroll = ((bool)(resources.GetObject("binderViewPanel.AutoScroll")));
            this.binderViewPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("binderViewPanel.AutoScrollMargin")));
            this.binderViewPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("binderViewPanel.AutoScrollMinSize")));
            this.binderViewPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("binderViewPanel.BackgroundImage")));
            this.binderViewPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("binderViewPanel.Dock")));
            this.binderViewPanel.Enabled = ((bool)(resources.GetObject("binderViewPanel.Enabled")));
            this.dockingManager.SetEnableDocking(this.binderViewPanel, true);
            this.binderViewPanel.Font = ((System.Drawing.Font)(resources.GetObject("binderViewPanel.Font")));
            this.binderViewPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("binderViewPanel.ImeMode")));
            this.binderViewPanel.Location = ((System.Drawing.Point)(resources.GetObject("binderViewPanel.Location")));
            this.binderViewPanel.Name = "binderViewPanel";
            this.binderViewPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("binderViewPanel.RightToLeft")));
            this.binderViewPanel.Size = ((System.Drawing.Size)(resources.GetObject("binderViewPanel.Size")));
            this.binderViewPanel.TabIndex = ((int)(resources.GetObject("binderViewPanel.TabIndex")));
            this.binderViewPanel.Text = resources.GetString("binderViewPanel.Text");
            this.binderViewPanel.Visible = ((bool)(resources.GetObject("binderViewPanel.Visible")));
            // 
            // storedProcessViewPanel
            // 
            this.storedProcessViewPanel.AccessibleDescription = ((string)(resources.GetObject("storedProcessViewPanel.AccessibleDescription")));
            this.storedProcessViewPanel.AccessibleName = ((string)(resources.GetObject("storedProcessViewPanel.AccessibleName")));
            this.storedProcessViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("storedProcessViewPanel.Anchor")));
            this.storedProcessViewPanel.AutoScroll = ((bool)(resources.GetObject("storedProcessViewPanel.AutoScroll")));
            this.storedProcessViewPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("storedProcessViewPanel.AutoScrollMargin")));
            this.storedProcessViewPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("storedProcessViewPanel.AutoScrollMinSize")));
            this.storedProcessViewPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("storedProcessViewPanel.BackgroundImage")));
            this.storedProcessViewPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("storedProcessViewPanel.Dock")));
            this.storedProcessViewPanel.Enabled = ((bool)(resources.GetObject("storedProcessViewPanel.Enabled")));
            this.dockingManager.SetEnableDocking(this.storedProcessViewPanel, true);
            this.storedProcessViewPanel.Font = ((System.Drawing.Font)(resources.GetObject("storedProcessViewPanel.Font")));
            this.storedProcessViewPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("storedProcessViewPanel.ImeMode")));
            this.storedProcessViewPanel.Location = ((System.Drawing.Point)(resources.GetObject("storedProcessViewPanel.Location")));
            this.storedProcessViewPanel.Name = "storedProcessViewPanel";
            this.storedProcessViewPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("storedProcessViewPanel.RightToLeft")));
            this.storedProcessViewPanel.Size = ((System.Drawing.Size)(resources.GetObject("storedProcessViewPanel.Size")));
            this.storedProcessViewPanel.TabIndex = ((int)(resources.GetObject("storedProcessViewPanel.TabIndex")));
            this.storedProcessViewPanel.Text = resources.GetString("storedProcessViewPanel.Text");
            this.storedProcessViewPanel.Visible = ((bool)(resources.GetObject("storedProcessViewPanel.Visible")));
            // 
            // helpViewPanel
            // 
            this.helpViewPanel.AccessibleDescription = ((string)(resources.GetObject("helpViewPanel.AccessibleDescription")));
            this.helpViewPanel.AccessibleName = ((string)(resources.GetObject("helpViewPanel.AccessibleName")));
            this.helpViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("helpViewPanel.Anchor")));
            this.helpViewPanel.AutoScroll = ((bool)(resources.GetObject("helpViewPanel.AutoScroll")));
            this.helpViewPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("helpViewPanel.AutoScrollMargin")));
            this.helpViewPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("helpViewPanel.AutoScrollMinSize")));
            this.helpViewPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpViewPanel.BackgroundImage")));
            this.helpViewPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("helpViewPanel.Dock")));
            this.helpViewPanel.Enabled = ((bool)(resources.GetObject("helpViewPanel.Enabled")));
            this.dockingManager.SetEnableDocking(this.helpViewPanel, true);
            this.helpViewPanel.Font = ((System.Drawing.Font)(resources.GetObject("helpViewPanel.Font")));
            this.helpViewPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("helpViewPanel.ImeMode")));
            this.helpViewPanel.Location = ((System.Drawing.Point)(resources.GetObject("helpViewPanel.Location")));
            this.helpViewPanel.Name = "helpViewPanel";
            this.helpViewPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("helpViewPanel.RightToLeft")));
            this.helpViewPanel.Size = ((System.Drawing.Size)(resources.GetObject("helpViewPanel.Size")));
            this.helpViewPanel.TabIndex = ((int)(resources.GetObject("helpViewPanel.TabIndex")));
            this.helpViewPanel.Text = resources.GetString("helpViewPanel.Text");
            this.helpViewPanel.Visible = ((bool)(resources.GetObject("helpViewPanel.Visible")));
            // 
            // taskListPanel
            // 
            this.taskListPanel.AccessibleDescription = ((string)(resources.GetObject("taskListPanel.AccessibleDescription")));
            this.taskListPanel.AccessibleName = ((string)(resources.GetObject("taskListPanel.AccessibleName")));
            this.taskListPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("taskListPanel.Anchor")));
            this.taskListPanel.AutoScroll = ((bool)(resources.GetObject("taskListPanel.AutoScroll")));
            this.taskListPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("taskListPanel.AutoScrollMargin")));
            this.taskListPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("taskListPanel.AutoScrollMinSize")));
            this.taskListPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("taskListPanel.BackgroundImage")));
            this.taskListPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("taskListPanel.Dock")));
            this.taskListPanel.Enabled = ((bool)(resources.GetObject("taskListPanel.Enabled")));
            this.dockingManager.SetEnableDocking(this.taskListPanel, true);
            this.taskListPanel.Font = ((System.Drawing.Font)(resources.GetObject("taskListPanel.Font")));
            this.taskListPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("taskListPanel.ImeMode")));
            this.taskListPanel.Location = ((System.Drawing.Point)(resources.GetObject("taskListPanel.Location")));
            this.taskListPanel.Name = "taskListPanel";
            this.taskListPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("taskListPanel.RightToLeft")));
            this.taskListPanel.Size = ((System.Drawing.Size)(resources.GetObject("taskListPanel.Size")));
            this.taskListPanel.TabIndex = ((int)(resources.GetObject("taskListPanel.TabIndex")));
            this.taskListPanel.Text = resources.GetString("taskListPanel.Text");
            this.taskListPanel.Visible = ((bool)(resources.GetObject("taskListPanel.Visible")));
            // 
            // taskStatusPanel
            // 
            this.taskStatusPanel.AccessibleDescription = ((string)(resources.GetObject("taskStatusPanel.AccessibleDescription")));
            this.taskStatusPanel.AccessibleName = ((string)(resources.GetObject("taskStatusPanel.AccessibleName")));
            this.taskStatusPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("taskStatusPanel.Anchor")));
            this.taskStatusPanel.AutoScroll = ((bool)(resources.GetObject("taskStatusPanel.AutoScroll")));
            this.taskStatusPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("taskStatusPanel.AutoScrollMargin")));
            this.taskStatusPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("taskStatusPanel.AutoScrollMinSize")));
            this.taskStatusPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("taskStatusPanel.BackgroundImage")));
            this.taskStatusPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("taskStatusPanel.Dock")));
            this.taskStatusPanel.Enabled = ((bool)(resources.GetObject("taskStatusPanel.Enabled")));
            this.dockingManager.SetEnableDocking(this.taskStatusPanel, true);
            this.taskStatusPanel.Font = ((System.Drawing.Font)(resources.GetObject("taskStatusPanel.Font")));
            this.taskStatusPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("taskStatusPanel.ImeMode")));
            this.taskStatusPanel.Location = ((System.Drawing.Point)(resources.GetObject("taskStatusPanel.Location")));
            this.taskStatusPanel.Name = "taskStatusPanel";
            this.taskStatusPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("taskStatusPanel.RightToLeft")));
            this.taskStatusPanel.Size = ((System.Drawing.Size)(resources.GetObject("taskStatusPanel.Size")));
            this.taskStatusPanel.TabIndex = ((int)(resources.GetObject("taskStatusPanel.TabIndex")));
            this.taskStatusPanel.Text = resources.GetString("taskStatusPanel.Text");
            this.taskStatusPanel.Visible = ((bool)(resources.GetObject("taskStatusPanel.Visible")));
            // 
            // processFlowPanel
            // 
            this.processFlowPanel.AccessibleDescription = ((string)(resources.GetObject("processFlowPanel.AccessibleDescription")));
            this.processFlowPanel.AccessibleName = ((string)(resources.GetObject("processFlowPanel.AccessibleName")));
            this.processFlowPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("processFlowPanel.Anchor")));
            this.processFlowPanel.AutoScroll = ((bool)(resources.GetObject("processFlowPanel.AutoScroll")));
            this.processFlowPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("processFlowPanel.AutoScrollMargin")));
            this.processFlowPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("processFlowPanel.AutoScrollMinSize")));
            this.processFlowPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("processFlowPanel.BackgroundImage")));
            this.processFlowPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("processFlowPanel.Dock")));
            this.processFlowPanel.Enabled = ((bool)(resources.GetObject("processFlowPanel.Enabled")));
            this.dockingManager.SetEnableDocking(this.processFlowPanel, true);
            this.processFlowPanel.Font = ((System.Drawing.Font)(resources.GetObject("processFlowPanel.Font")));
            this.processFlowPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("processFlowPanel.ImeMode")));
            this.processFlowPanel.Location = ((System.Drawing.Point)(resources.GetObject("processFlowPanel.Location")));
            this.processFlowPanel.Name = "processFlowPanel";
            this.processFlowPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("processFlowPanel.RightToLeft")));
            this.processFlowPanel.Size = ((System.Drawing.Size)(resources.GetObject("processFlowPanel.Size")));
            this.processFlowPanel.TabIndex = ((int)(resources.GetObject("processFlowPanel.TabIndex")));
            this.processFlowPanel.Text = resources.GetString("processFlowPanel.Text");
            this.processFlowPanel.Visible = ((bool)(resources.GetObject("processFlowPanel.Visible")));
            // 
            // projectTreePanel
            // 
            this.projectTreePanel.AccessibleDescription = ((string)(resources.GetObject("projectTreePanel.AccessibleDescription")));
            this.projectTreePanel.AccessibleName = ((string)(resources.GetObject("projectTreePanel.AccessibleName")));
            this.projectTreePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("projectTreePanel.Anchor")));
            this.projectTreePanel.AutoScroll = ((bool)(resources.GetObject("projectTreePanel.AutoScroll")));
            this.projectTreePanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("projectTreePanel.AutoScrollMargin")));
            this.projectTreePanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("projectTreePanel.AutoScrollMinSize")));
            this.projectTreePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("projectTreePanel.BackgroundImage")));
            this.projectTreePanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("projectTreePanel.Dock")));
            this.projectTreePanel.Enabled = ((bool)(resources.GetObject("projectTreePanel.Enabled")));
            this.dockingManager.SetEnableDocking(this.projectTreePanel, true);
            this.projectTreePanel.Font = ((System.Drawing.Font)(resources.GetObject("projectTreePanel.Font")));
            this.projectTreePanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("projectTreePanel.ImeMode")));
            this.projectTreePanel.Location = ((System.Drawing.Point)(resources.GetObject("projectTreePanel.Location")));
            this.projectTreePanel.Name = "projectTreePanel";
            this.projectTreePanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("projectTreePanel.RightToLeft")));
            this.projectTreePanel.Size = ((System.Drawing.Size)(resources.GetObject("projectTreePanel.Size")));
            this.projectTreePanel.TabIndex = ((int)(resources.GetObject("projectTreePanel.TabIndex")));
            this.projectTreePanel.Text = resources.GetString("projectTreePanel.Text");
            this.projectTreePanel.Visible = ((bool)(resources.GetObject("projectTreePanel.Visible")));
            // 
            // barManager
            // 
            this.barManager.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("barManager.BarPositionInfo")));
            this.barManager.Bars.Add(this.bar1);
            this.barManager.Bars.Add(this.bar2);
            this.barManager.Bars.Add(this.bar4);
            this.barManager.Bars.Add(this.bar5);
            this.barManager.Bars.Add(this.bar3);
            this.barManager.Bars.Add(this.bar6);
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories1"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories2"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories3"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories4"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories5"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories6"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories7"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories8"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories9"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories10"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories11"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories12"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories13"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories14"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories15"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories16"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories17"));
            this.barManager.Categories.Add(resources.GetString("barManager.Categories.Categories18"));
            this.barManager.CategoriesToIgnoreInCustDialog.AddRange(new int[] {
            ((int)(resources.GetObject("barManager.CategoriesToIgnoreInCustDialog.CategoriesToIgnoreInCustDialog"))),
            ((int)(resources.GetObject("barManager.CategoriesToIgnoreInCustDialog.CategoriesToIgnoreInCustDialog1"))),
            ((int)(resources.GetObject("barManager.CategoriesToIgnoreInCustDialog.CategoriesToIgnoreInCustDialog2")))});
            this.barManager.CurrentBaseFormType = "System.Windows.Forms.Form";
            this.barManager.EnableCustomizing = ((bool)(resources.GetObject("barManager.EnableCustomizing")));
            this.barManager.ExpandPartialMenusAfterDelay = ((bool)(resources.GetObject("barManager.ExpandPartialMenusAfterDelay")));
            this.barManager.Form = this;
            this.barManager.FormName = resources.GetString("barManager.FormName");
            this.barManager.ImageList = null;
            this.barManager.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuView,
            this.mnuFile,
            this.toolbarListBarItem1,
            this.mnuCube,
            this.mnuViewProject,
            this.mnuFileExit,
            this.mnuViewProcessFlow,
            this.mnuCubeDrillUp,
            this.mnuViewTaskList,
            this.mnuFileSave,
            this.mnuViewServerList,
            this.mnuCubeDrillDown,
            this.mnuViewBinderList,
            this.mnuFileSaveAs,
            this.mnuViewStoredProcessList,
            this.mnuCubeExpand,
            this.mnuViewTaskStatus,
            this.mnuFileSaveProject,
            this.mnuViewHelpView,
            this.mnuCubeExpandAll,
            this.mnuViewClientStyle,
            this.mnuFileSaveProjectAs,
            this.mnuCubeCollapse,
            this.mnuFileClose,
            this.mnuCubeIsolateMember,
            this.mnuFileExportAllCode,
            this.mnuGraph,
            this.mnuFilePageSetup,
            this.mnuCubeExcludeMember,
            this.mnuCubeCollapseAll,
            this.mnuFilePrintPreview,
            this.mnuCubeViewDesigner,
            this.mnuFilePrint,
            this.mnuCubeCreateMeasure,
            this.mnuFileRecentProjects,
            this.mnuCubePivot,
            this.parentBarItem2,
            this.mnuFileProperties,
            this.mnuCubeCreateNameSet,
            this.mnuFileSendTo,
            this.parentBarItem16,
            this.mnuFileExport,
            this.barItem7,
            this.mnuFileSendToWord,
            this.mnuCubeViewGraph,
            this.mnuFileSendToExcel,
            this.barItem9,
            this.mnuFileSendToMail,
            this.mnuCubeSubset,
            this.mnuCubeDataSort,
            this.mnuCubeFilter,
            this.mnuCubeBookmark,
            this.mnuData,
            this.mnuCubeExceptionHighlights,
            this.mnuCubeExtractCubeData,
            this.mnuCubeExportToPivotTable,
            this.mnuQueryCreateActiveData,
            this.mnuQueryCreateEmpty,
            this.mnuQueryModify,
            this.mnuCodeEditorMacros,
            this.mnuQueryResetParams,
            this.mnuDataReadOnly,
            this.mnuDataFilter,
            this.mnuMacrosRecordNew,
            this.mnuDataSort,
            this.mnuTools,
            this.mnuDataActiveData,
            this.mnuMacrosRecordStop,
            this.staticBarItem1,
            this.mnuMacrosRunMacros,
            this.staticBarItem2,
            this.mnuFileOpen,
            this.mnuMacrosMacros,
            this.mnuToolsDocBuilder,
            this.mnuFileOpenLocalFile,
            this.mnuFilePublish,
            this.mnuToolsStyleManager,
            this.mnuFileOpenServer,
            this.mnuFileOpenOLAPCube,
            this.mnuToolsOptions,
            this.mnuFileOpenFromExchange,
            this.mnuFileOpenFromOLEDB,
            this.mnuToolsAddinManager,
            this.mnuFileOpenFromODBC,
            this.parentBarItem15,
            this.mnuEdit,
            this.mdiListBarItem1,
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.mnuEditCut,
            this.mnuEditCopy,
            this.mnuEditPaste,
            this.mnuEditDelete,
            this.mnuEditSelectAll,
            this.mnuEditFind,
            this.mnuEditReplace,
            this.mnuCode,
            this.mnuHelp,
            this.barItem22,
            this.barItem23,
            this.parentBarItem10,
            this.barItem24,
            this.barItem25,
            this.barItem26,
            this.barItem27,
            this.barItem28,
            this.barItem29,
            this.mnuDataRows,
            this.mnuDataColumns,
            this.mnuRowsInsert,
            this.mnuRowsAppend,
            this.mnuRowsHide,
            this.mnuRowsShow,
            this.mnuRowsHold,
            this.mnuRowsFree,
            this.mnuRowsHeight,
            this.mnuColumnsInsert,
            this.mnuColumnsHide,
            this.mnuColumnsShow,
            this.mnuColumnsHold,
            this.mnuColumnsFree,
            this.mnuColumnsWidth,
            this.mnuCodeRun,
            this.mnuCodeRunSelection,
            this.mnuCodeSelectServer,
            this.mnuCodeAddAbbreviation,
            this.mnuWindowCloseAll,
            this.mnuWindowCascade,
            this.mnuWindowTileHorz,
            this.mnuWindowTileVert,
            this.mnuFileNew,
            this.mnuNewProject,
            this.mnuNewData,
            this.mnuNewCode,
            this.mnuNewNote,
            this.mnuNewProcessFlow,
            this.mnuNewStoredProcess,
            this.parentBarItem11,
            this.mnuToolsScheduleProject,
            this.mnuSummarize,
            this.mnuAnalyze,
            this.mnuAddIn,
            this.mnuCubeViewMDX,
            this.mnuCubeViewManager,
            this.mnuFileImportData,
            this.mnuCodeStop,
            this.mnuViewMaximizeContentView,
            this.mnuDataAppendTable});
            this.barManager.LargeIcons = ((bool)(resources.GetObject("barManager.LargeIcons")));
            this.barManager.LargeImageList = null;
            this.barManager.PartialMenusResetDelay = ((int)(resources.GetObject("barManager.PartialMenusResetDelay")));
            this.barManager.ResetCustomization = false;
            this.barManager.ShowItemsInCustomizationDialog = ((bool)(resources.GetObject("barManager.ShowItemsInCustomizationDialog")));
            this.barManager.UsePartialMenus = ((bool)(resources.GetObject("barManager.UsePartialMenus")));
            // 
            // bar1
            // 
            this.bar1.AllowCustomizing = false;
            this.bar1.BarName = resources.GetString("bar1.BarName");
            this.bar1.BarStyle = Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.IsMainMenu | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.UseWholeRow;
            this.bar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuView,
            this.mnuCode,
            this.mnuData,
            this.mnuSummarize,
            this.mnuGraph,
            this.mnuAnalyze,
            this.mnuCube,
            this.mnuAddIn,
            this.mnuTools,
            this.parentBarItem15,
            this.mnuHelp});
            this.bar1.Manager = this.barManager;
            this.mnuFile.CategoryIndex = 1;
            this.mnuFile.CloseOnClick = ((bool)(resources.GetObject("mnuFile.CloseOnClick")));
            this.mnuFile.Enabled = ((bool)(resources.GetObject("mnuFile.Enabled")));
            this.mnuFile.ID = "File";
            this.mnuFile.ImageIndex = ((int)(resources.GetObject("mnuFile.ImageIndex")));
            this.mnuFile.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFile.IsRecentlyUsedItem")));
            this.mnuFile.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuFileNew,
            this.mnuFileOpen,
            this.mnuFileRecentProjects,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.mnuFileSaveProject,
            this.mnuFileSaveProjectAs,
            this.mnuFileExport,
            this.mnuFileExportAllCode,
            this.mnuFileClose,
            this.mnuFileImportData,
            this.mnuFilePageSetup,
            this.mnuFilePrintPreview,
            this.mnuFilePrint,
            this.mnuFileSendTo,
            this.mnuFilePublish,
            this.mnuFileProperties,
            this.mnuFileExit});
            this.mnuFile.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFile.PaintStyle")));
            this.mnuFile.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuFile.ParentStyle")));
            this.mnuFile.SeparatorIndices.AddRange(new int[] {
            ((int)(resources.GetObject("mnuFile.SeparatorIndices.SeparatorIndices"))),
            ((int)(resources.GetObject("mnuFile.SeparatorIndices.SeparatorIndices1"))),
            ((int)(resources.GetObject("mnuFile.SeparatorIndices.SeparatorIndices2"))),
            ((int)(resources.GetObject("mnuFile.SeparatorIndices.SeparatorIndices3"))),
            ((int)(resources.GetObject("mnuFile.SeparatorIndices.SeparatorIndices4"))),
            ((int)(resources.GetObject("mnuFile.SeparatorIndices.SeparatorIndices5")))});
            this.mnuFile.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFile.Shortcut")));
            this.mnuFile.ShortcutText = resources.GetString("mnuFile.ShortcutText");
            this.mnuFile.Text = resources.GetString("mnuFile.Text");
            this.mnuFile.Tooltip = resources.GetString("mnuFile.Tooltip");
            this.mnuFile.UsePartialMenus = ((bool)(resources.GetObject("mnuFile.UsePartialMenus")));
            this.mnuFile.Visible = ((bool)(resources.GetObject("mnuFile.Visible")));
            this.mnuFileNew.CategoryIndex = 13;
            this.mnuFileNew.CloseOnClick = ((bool)(resources.GetObject("mnuFileNew.CloseOnClick")));
            this.mnuFileNew.Enabled = ((bool)(resources.GetObject("mnuFileNew.Enabled")));
            this.mnuFileNew.ID = "FileNew";
            this.mnuFileNew.ImageIndex = ((int)(resources.GetObject("mnuFileNew.ImageIndex")));
            this.mnuFileNew.ImageList = this.ilBlank;
            this.mnuFileNew.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileNew.IsRecentlyUsedItem")));
            this.mnuFileNew.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuNewProject,
            this.mnuNewProcessFlow,
            this.mnuNewStoredProcess,
            this.mnuNewData,
            this.mnuNewCode,
            this.mnuNewNote});
            this.mnuFileNew.LargeImageList = this.ilBlank;
            this.mnuFileNew.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileNew.PaintStyle")));
            this.mnuFileNew.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuFileNew.ParentStyle")));
            this.mnuFileNew.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileNew.Shortcut")));
            this.mnuFileNew.ShortcutText = resources.GetString("mnuFileNew.ShortcutText");
            this.mnuFileNew.Text = resources.GetString("mnuFileNew.Text");
            this.mnuFileNew.Tooltip = resources.GetString("mnuFileNew.Tooltip");
            this.mnuFileNew.UsePartialMenus = ((bool)(resources.GetObject("mnuFileNew.UsePartialMenus")));
            this.mnuFileNew.Visible = ((bool)(resources.GetObject("mnuFileNew.Visible")));
            this.mnuFileNew.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // ilBlank
            // 
            this.ilBlank.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilBlank.ImageSize = ((System.Drawing.Size)(resources.GetObject("ilBlank.ImageSize")));
            this.ilBlank.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilBlank.ImageStream")));
            this.ilBlank.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mnuNewProject
            // 
            this.mnuNewProject.CategoryIndex = 13;
            this.mnuNewProject.Enabled = ((bool)(resources.GetObject("mnuNewProject.Enabled")));
            this.mnuNewProject.ID = "FileNewProject";
            this.mnuNewProject.ImageIndex = ((int)(resources.GetObject("mnuNewProject.ImageIndex")));
            this.mnuNewProject.ImageList = this.ilBlank;
            this.mnuNewProject.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuNewProject.IsRecentlyUsedItem")));
            this.mnuNewProject.LargeImageList = this.ilBlank;
            this.mnuNewProject.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuNewProject.PaintStyle")));
            this.mnuNewProject.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewProject.Shortcut")));
            this.mnuNewProject.ShortcutText = resources.GetString("mnuNewProject.ShortcutText");
            this.mnuNewProject.Text = resources.GetString("mnuNewProject.Text");
            this.mnuNewProject.Tooltip = resources.GetString("mnuNewProject.Tooltip");
            this.mnuNewProject.Visible = ((bool)(resources.GetObject("mnuNewProject.Visible")));
            this.mnuNewProject.Click += new System.EventHandler(this.OnNewProject);
            this.mnuNewProject.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuNewProcessFlow
            // 
            this.mnuNewProcessFlow.CategoryIndex = 13;
            this.mnuNewProcessFlow.Enabled = ((bool)(resources.GetObject("mnuNewProcessFlow.Enabled")));
            this.mnuNewProcessFlow.ID = "Process Flow";
			this.InitializeFileAndEditMenus();
			this.InitializeViewCodeAndDataMenus();
			this.InitializeSummarizeToHelpMenus();
			this.InitializeToolbarsAndForm();
		}
}
}
