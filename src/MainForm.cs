/*
 * Builds and starts the application's main window, which splits startup across two threads. The
 * constructor runs on the UI thread: it creates the resource managers, the metadata broker, the
 * pane controls and the standard task entries, calls InitializeComponent, wires application, help,
 * focus and credential events, and finally starts a worker thread on StartupStuff. StartupStuff
 * reads the add-in registry, registers the form as the project collection's data model factory,
 * loads task information and styles, and then waits on uiDone before touching menus or the task
 * list. It reaches UI controls through Invoke, so each fills on the UI thread. The two threads
 * share the form's fields, several of which, such as taskReg, filters, FODStrings and
 * menuHelpStrings, stay null until the worker assigns them.
 */
using System;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

using System.Drawing.Printing;
using System.Threading;
using System.Resources;

using GARRETRA.EG.AddIns.Consumers;
using GARRETRA.EG.Controls;
using GARRETRA.EG.Controls.StyleEditor;
using GARRETRA.EG.DataAccess.Credentials;
using GARRETRA.EG.DataAccess.CredentialsViews;
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.DataAccess.OpenDialogs;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.SDS.Model;
using GARRETRA.EG.SDS.Views;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.AddIns;
using GARRETRA.EG.AddIns.Management;
using GARRETRA.EG.StoredProcesses.UI;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms.Tools;

using GARRETRA.EG.OLAP;
using System.Xml.XPath;
using GARRETRA.EG.DataAccess.PublishByEmail;


namespace GARRETRA.EG.SEGuide
{
	public partial class MainForm : System.Windows.Forms.Form, GARRETRA.EG.ProjectElements.IDataModelFactory
	{
		#region Variables

		/// <summary>
		/// Assigned in StartupStuff on the worker thread, not in the constructor, so it is null
		/// until that startup step has run.
		/// </summary>
		protected ResourceManager FODStrings;
		/// <summary>
		/// Created first in the constructor, because reading appName and every StdTask call both
		/// look up strings through it.
		/// </summary>
		protected ResourceManager resStrings;
		/// <summary>
		/// Built by its field initializer, so it exists before the constructor body runs, unlike
		/// resStrings, which the constructor assigns.
		/// </summary>
		readonly private ResourceManager resMessages = new ResourceManager("GARRETRA.EG.SEGuide.Messages", Assembly.GetExecutingAssembly());
		/// <summary>
		/// Like FODStrings, assigned on the worker thread in StartupStuff, so it is null until that
		/// step runs.
		/// </summary>
		protected ResourceManager menuHelpStrings;

		// Printer settings
		private PrinterSettings printerSettings = null;

		// Various file legs
		protected const string SETTINGS_FILE_NAME = "settings.xml";
		protected const string TASKINFO_FILE_NAME = "taskinfo.xml";
		protected string dockStatePath;
		protected string appStatePath;

		/// <summary>
		/// Abort state that StartupStuff checks: only a ThreadAbortException carrying exactly this
		/// string is cancelled with Thread.ResetAbort.
		/// </summary>
		protected const string SHUTDOWN_WORKER_MSG = "ShutdownWorkerThread";

		/// <summary>
		/// Read from the "AppName" entry of resStrings in the constructor and used as the caption
		/// of the information box in OnDisplayInformationText.
		/// </summary>
		protected string appName;
		// Default MDI FOD menu items
		private FODFilters filters;
		// Application global options
		private EGOptions options  = null;
		private Settings settings = null;
		// Task information
		private TaskDisplay taskinfo = null;
		// Current project
		internal ProjectCollection project = null;
		// Credential router
		private SdsCredentialRouter sdsCredentialRouter = null;
		// Job manager
		private JobManager jobManager = null;
		// Current submitter -- to be transfrerred into the project in the future
		private Submitter submitter = null;
		private bool appLoaded = false;
		/// <summary>
		/// Created empty in the constructor.
		/// </summary>
		private ArrayList maximizeContentWindowList;
		private bool maximizeContentViewFlag;
		// Broker (metadata connection manager)
		private Broker broker = null;
		// Add in tasks reg
		private AddInRegistry taskReg = null;
		// Current MRU list
		private MRU mru;

		/// <summary>
		/// Created in the constructor before InitializeComponent runs.
		/// </summary>
		private TabbedMDIManagerFix tabbedMDIManager;
		private ArrayList lstOfNewDataAddedToQuery = new ArrayList();

		private bool promptToBeDeleted = true;

		// Which is the active Element?
		private Element activeData=null;
		// and the active container
		private string activeContainer=null;

		// Sometimes there are events we need to happen before we want to alter our view
		private ManualResetEvent uiDone = new ManualResetEvent(false);

		private EnhancedEditorView _activeEditor = null;

		// Nothing tricky, just don't want to fire events in certain cases
		private bool _weArePromptingSoStayDontMakeABlockingCallIntoBrokerExclamation = false;

		/// <summary>
		/// prjTreeView, pcsFlowView, serverView, binderView, storedProcessView, taskListView,
		/// helpView and stylePickerListBox are created in the constructor before
		/// InitializeComponent. The three SDS tree views each take one branch of broker.Root, so
		/// the broker must exist before they are built.
		/// </summary>
		private GARRETRA.EG.Controls.EGProjectTreeView.ProjectTreeView prjTreeView;
		private GARRETRA.EG.SDS.Views.TreeView serverView;
		private GARRETRA.EG.SDS.Views.TreeView binderView;
		private GARRETRA.EG.SDS.Views.TreeView storedProcessView;
		private GARRETRA.EG.Controls.TaskStatusView taskStatusView;
		private TaskListView taskListView;
		private GARRETRA.EG.Controls.JobSpyView jobSpyView;
		private GARRETRA.EG.Controls.ProcessFlowView pcsFlowView;
		private HelpView helpView;
		private GARRETRA.EG.Controls.StyleEditor.StylePickerListBox stylePickerListBox;
		private GARRETRA.EG.Utilities.EGStatusBar statusBar;

		// Da batting order ....
		private DockingPanel storedProcessPanel;
		/// <summary>
		/// All eight DockingPanel fields are created in the constructor, before
		/// InitializeComponent.
		/// </summary>
		private DockingPanel serverPanel;
		private DockingPanel binderPanel;
		private DockingPanel prjTreeDummyPanel;
		private DockingPanel taskListDummyPanel;
		private DockingPanel taskStatusDummyPanel;
		private DockingPanel pcsFlowDummyPanel;
		private DockingPanel helpDummyPanel;

		// Tool guids

		private Guid createCodeGuid			= new Guid("2B58F2DC-9A2F-42f7-BDB8-AA80E61C03DB");
		/// <summary>
		/// These guids identify standard task entries. The constructor passes them to StdTask,
		/// which pairs each guid with a localized name and an icon.
		/// </summary>
		private Guid createDataGuid			= new Guid("5E27E19D-2763-4c72-A204-182F7EC6B959");
		private Guid createNoteGuid			= new Guid("9BD43F6F-BCA5-4f3c-8BF9-984A8BEB5F94");
		private Guid createQueryGuid		= new Guid("5010C10A-2250-4bd8-A9C2-C1A7BE13A3DB");
		private Guid createQueryEmptyGuid	= new Guid("520124E6-E149-422c-997F-CB2DF2F6ADBE");
		private Guid createProcessFlowGuid	= new Guid("07DE81D5-C981-4e23-B952-F610745F787C");
		private Guid createImportGuid		= new Guid("4d21eaae-0261-407d-a753-e31808b33896");

		private Guid openFromMyComputerGuid	= new Guid("BB001FC6-90ED-4598-89D4-D07D03DC1FE5");
		private Guid openFromGARRETRAServerGuid	= new Guid("C8B2030B-5E69-4c26-871F-87B95E6B9623");
		private Guid openOLAPCubeGuid		= new Guid("C8B2030C-5E69-4c26-871F-87B95E6B9623");
		private Guid openExchangeGuid		= new Guid("F240E4F4-D7aA-4D54-B539-33ED9AB1191C");
		private Guid openOLEDBGuid			= new Guid("38528835-19CC-4049-9A39-83D039DAFE8D");
		private Guid openODBCGuid			= new Guid("74F239A7-BE47-43b3-B837-2D9E24EE7001");
		private Guid dataAppendTableGuid	= new Guid("CDB7A0F6-30BA-4f0f-9050-A0CF0FCF2D48");

		/// <summary>
		/// Filled in the constructor: the create list gets four entries (code, data, note, process
		/// flow), the open list six, and the data list two (query and append table).
		/// </summary>
		private ArrayList m_stdCreateTasks;
		private ArrayList m_stdOpenTasks;
		private ArrayList m_stdDataTasks;

		#endregion variables

		#region Locals

		/// <summary>
		/// Returns the project field as it stands, which is null until a project is assigned.
		/// </summary>
		public ProjectCollection CurrentProject
		{
			get
			{
				return project;
			}
		}

		/// <summary>
		/// Returns the options field, which starts null. The constructor calls LoadOptions with the
		/// options it is given before it builds any pane.
		/// </summary>
		public EGOptions CurrentOptions
		{
			get
			{
				return options;
			}
		}

		/// <summary>
		/// Returns activeContainer, which starts null.
		/// </summary>
		public string ActiveContainer
		{
			get
			{
				return activeContainer;
			}
		}

		#endregion Locals

		/// <summary>
		/// The fields from here to components are assigned by InitializeComponent, so each is null
		/// until the constructor calls it. The constructor's later uses of mnuDataActiveData and
		/// mnuViewClientStyle therefore have to come after that call.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar1;
		private Syncfusion.Windows.Forms.Tools.DockingManager dockingManager;
		private Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager barManager;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem22;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem23;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem10;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem24;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem25;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem26;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem27;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem28;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem29;
		private Syncfusion.Windows.Forms.Tools.XPMenus.MdiListBarItem mdiListBarItem1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem15;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem16;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileSave;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileSaveAs;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileSaveProject;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileExit;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuNewProject;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuNewData;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuNewCode;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuNewNote;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar2;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar4;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ToolbarListBarItem toolbarListBarItem1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuViewProject;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuViewTaskList;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuViewBinderList;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuViewTaskStatus;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuViewServerList;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuEditCut;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuEditCopy;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuEditPaste;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuEditDelete;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuEditSelectAll;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuDataReadOnly;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuDataSort;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuRowsInsert;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuRowsAppend;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuRowsHide;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuRowsShow;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuRowsHold;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuRowsFree;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuRowsHeight;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuColumnsInsert;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuColumnsHide;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuColumnsShow;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuColumnsHold;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuColumnsFree;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuColumnsWidth;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCodeRun;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCodeRunSelection;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCodeAddAbbreviation;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuMacrosRunMacros;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuMacrosMacros;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuToolsDocBuilder;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuQueryModify;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuQueryResetParams;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuEditUndo;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuEditRedo;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuViewProcessFlow;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileSaveProjectAs;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileClose;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileExportAllCode;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFilePrintPreview;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFilePrint;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuQueryCreateActiveData;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuQueryCreateEmpty;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuEditFind;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuEditReplace;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuDataFilter;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuFileRecentProjects;
		/// <summary>
		/// After InitializeComponent the constructor sets this item's Tag to a new, empty
		/// ArrayList.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem mnuDataActiveData;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar5;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuViewHelpView;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuToolsAddinManager;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem2;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem7;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem9;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeDrillUp;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeDrillDown;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeExpand;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeCollapse;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeIsolateMember;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeExcludeMember;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeExpandAll;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeCollapseAll;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeCreateNameSet;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeCreateMeasure;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubePivot;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeSubset;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeDataSort;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeFilter;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeBookmark;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeExceptionHighlights;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeExtractCubeData;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeExportToPivotTable;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuFileOpen;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileOpenLocalFile;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileOpenServer;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileOpenOLAPCube;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileOpenFromExchange;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileOpenFromOLEDB;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileOpenFromODBC;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuViewStoredProcessList;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem11;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuToolsScheduleProject;
		/// <summary>
		/// The constructor uses stylePickerListBox as this combo item's list, and StartupStuff
		/// disables the item after the styles have loaded.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem mnuViewClientStyle;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCodeSelectServer;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuMacrosRecordNew;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuMacrosRecordStop;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileProperties;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuFileSendTo;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuCube;
		private Syncfusion.Windows.Forms.Tools.XPMenus.StaticBarItem staticBarItem1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.StaticBarItem staticBarItem2;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileExport;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileSendToWord;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileSendToExcel;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileSendToMail;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFilePublish;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem2;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuGraph;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuSummarize;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuFile;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuEdit;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuView;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuCode;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuData;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuTools;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuHelp;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuAnalyze;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuFileNew;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuNewProcessFlow;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuNewStoredProcess;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar3;
		private System.Windows.Forms.ImageList ilBlank;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuToolsStyleManager;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeViewGraph;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeViewDesigner;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeViewMDX;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCubeViewManager;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuAddIn;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFileImportData;
		private System.Windows.Forms.PrintDialog printDialog;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuFilePageSetup;
		private System.Windows.Forms.Panel taskListPanel;
		private System.Windows.Forms.Panel taskStatusPanel;
		private System.Windows.Forms.Panel processFlowPanel;
		private System.Windows.Forms.Panel projectTreePanel;
		private System.Windows.Forms.Panel serverListViewPanel;
		private System.Windows.Forms.Panel binderViewPanel;
		private System.Windows.Forms.Panel storedProcessViewPanel;
		private System.Windows.Forms.Panel helpViewPanel;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar6;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuCodeStop;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuToolsOptions;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuDataRows;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuDataColumns;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuCodeEditorMacros;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuWindowCloseAll;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuWindowCascade;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuWindowTileHorz;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuWindowTileVert;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuViewMaximizeContentView;
		private System.ComponentModel.IContainer components;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuDataAppendTable;

		// Startup worker thread
		private Thread workerThread;
		private Librarian _addinLibrarian;
		private Librarian _taskLibrarian;
		private OutputData _lastOutputDataAdded;
		/// <summary>
		/// Created in the constructor as a plain object.
		/// </summary>
		private object _credentialDialogLock;

		protected const string MAINFORM_TAG = "MainForm";

		/// <summary>
		/// The order of steps matters. Strings come first, then the broker, then options, then the
		/// panes and task entries, then InitializeComponent, then the Initialize* helpers and event
		/// wiring. The worker thread starts last, so every field that StartupStuff reads already
		/// exists when it runs. The constructor returns without waiting for that thread.
		/// </summary>
		public MainForm(EGOptions egOptions)
		{
			// Must come before appName and before the StdTask calls below, since both read strings
			// through this manager. If it were moved later, those reads would hit a null
			// reference.
			resStrings = new ResourceManager("GARRETRA.EG.SEGuide.Strings", Assembly.GetExecutingAssembly());
			appName = resStrings.GetString("AppName");
			// The broker has to exist before the server, binder and stored process tree views,
			// which are built from its Root.Servers, Root.Binders and
			// Root.StoredProcesses.Folders.
			broker = new Broker();
			LoadOptions(egOptions);

			prjTreeView = new GARRETRA.EG.Controls.EGProjectTreeView.ProjectTreeView();
			pcsFlowView = new GARRETRA.EG.Controls.ProcessFlowView();
			serverView = new GARRETRA.EG.SDS.Views.TreeView(broker.Root.Servers);
			binderView = new GARRETRA.EG.SDS.Views.TreeView(broker.Root.Binders);
			storedProcessView = new GARRETRA.EG.SDS.Views.TreeView(broker.Root.StoredProcesses.Folders);
			taskListView = new TaskListView();
			helpView = new HelpView();
			stylePickerListBox = new GARRETRA.EG.Controls.StyleEditor.StylePickerListBox();
			storedProcessPanel = new DockingPanel();
			serverPanel = new DockingPanel();
			binderPanel = new DockingPanel();
			prjTreeDummyPanel = new DockingPanel();
			taskListDummyPanel = new DockingPanel();
			taskStatusDummyPanel = new DockingPanel();
			pcsFlowDummyPanel = new DockingPanel();
			helpDummyPanel = new DockingPanel();
			maximizeContentWindowList = new ArrayList();
			_credentialDialogLock = new object();
			printerSettings = new PrinterSettings();
			tabbedMDIManager = new TabbedMDIManagerFix();

			// Each StdTask call builds one entry with a localized name and a 16x16 icon. That
			// gives four create entries here, six open entries and two data entries.
			m_stdCreateTasks = new ArrayList();
			m_stdCreateTasks.Add(StdTask(createCodeGuid, "StdTask.NewCode", EGCommonImages.IMAGEID.ITEM_NEW_CODE));
			m_stdCreateTasks.Add(StdTask(createDataGuid, "StdTask.NewData", EGCommonImages.IMAGEID.ITEM_NEW_DATA));
			m_stdCreateTasks.Add(StdTask(createNoteGuid, "StdTask.NewNote", EGCommonImages.IMAGEID.ITEM_NEW_NOTE));
			m_stdCreateTasks.Add(StdTask(createProcessFlowGuid, "StdTask.NewProcessFlow", EGCommonImages.IMAGEID.ITEM_NEW_PROCESS_FLOW));
			m_stdOpenTasks = new ArrayList();
			m_stdOpenTasks.Add(StdTask(openFromMyComputerGuid, "StdTask.OpenFromMyComputer", EGCommonImages.IMAGEID.OPEN_FROM_LOCAL_FILE));
			m_stdOpenTasks.Add(StdTask(openFromGARRETRAServerGuid, "StdTask.OpenFromServer", EGCommonImages.IMAGEID.OPEN_FROM_SERVER));
			m_stdOpenTasks.Add(StdTask(openOLAPCubeGuid, "StdTask.OpenOLAPCube", EGCommonImages.IMAGEID.GENERIC_OPEN));
			m_stdOpenTasks.Add(StdTask(openExchangeGuid, "StdTask.OpenExchange", EGCommonImages.IMAGEID.OPEN_FROM_EXCHANGE));
			m_stdOpenTasks.Add(StdTask(openOLEDBGuid, "StdTask.OpenOLEDB", EGCommonImages.IMAGEID.OPEN_FROM_OLEDB));
			m_stdOpenTasks.Add(StdTask(openODBCGuid, "StdTask.OpenODBC", EGCommonImages.IMAGEID.OPEN_FROM_ODBC));
			m_stdDataTasks = new ArrayList();
			m_stdDataTasks.Add(StdTask(createQueryGuid, "StdTask.Query", EGCommonImages.IMAGEID.INSERT_QUERY));
			m_stdDataTasks.Add(StdTask(dataAppendTableGuid, "StdTask.AppendTable", EGCommonImages.IMAGEID.APPEND_TABLE));

			// Creates the designer-built menu items and controls. The statements that follow
			// dereference mnuDataActiveData and mnuViewClientStyle, so they must come after this
			// call.
			InitializeComponent();
			mnuDataActiveData.Tag = new ArrayList();
			// The client style combo uses the style picker as its drop-down list. StartupStuff
			// fills that list later on the worker thread.
			mnuViewClientStyle.ListBox = stylePickerListBox;

			// These helpers run after InitializeComponent, so the designer fields they may use are
			// already set. Each pane control they set up is then wired for help and focus events
			// further down.
			InitializeStatusBar();
			InitializeTaskStatusView();
			InitializeMenuBitmaps();
			InitializeDockingWindowBitmaps();
			InitializeJobSpyView();
			InitializeHelpView();
			InitializeProjectTreeView();
			InitializeProcessFlowView();
			InitializeTaskListView();
			InitializeServerView();
			InitializeStoredProcessView();
			InitializeBinderView();
			// Extra setup runs only when the environment reports learning edition mode.
			if (EGEnvironment.LearningEditionMode)
			{
				InitializeLearningEdition();
			}
			LoadSettings();

			// Hooks application-wide idle and exit events, plus the docking manager's
			// end-of-dock-state-load event, to handlers on this form.
			Application.Idle += new EventHandler(OnApplicationIdle);
			Application.ApplicationExit += new EventHandler(OnApplicationExit);
			dockingManager.NewDockStateEndLoad += new EventHandler(OnNewDockStateEndLoad);
			HelpRequested += new HelpEventHandler(OnHelpRequested);
			// F1 on a pane asks for the pane's own topic (the form alone would only see itself). Mono
			// hands the request to the focused control alone, not on to its parents: the controls in a
			// pane ask for the pane's topic too.
			foreach (Control pane in new Control[] { prjTreeView, pcsFlowView, taskListView, taskStatusView, serverView, binderView, storedProcessView })
			{
				// Each of the seven panes gets the handler itself. PassHelpToPane is then called
				// with the pane as both arguments, so the recursion starts at the pane and reports
				// the pane for every control nested inside it.
				pane.HelpRequested += new HelpEventHandler(OnHelpRequested);
				PassHelpToPane(pane, pane);
			}
			// The server, binder and stored process views share one HandleCreated handler, so that
			// handler runs once for each of the three views as its window handle is created.
			taskListView.LostFocus += new EventHandler(OnTaskListViewLostFocus);
			serverView.HandleCreated += new EventHandler(HandleSdsViewHandleCreated);
			binderView.HandleCreated += new EventHandler(HandleSdsViewHandleCreated);
			storedProcessView.HandleCreated += new EventHandler(HandleSdsViewHandleCreated);
			// Credential prompts from the router are routed to this form's handlers: one event for
			// general credentials and one for dataset credentials.
			sdsCredentialRouter = new SdsCredentialRouter();
			sdsCredentialRouter.PromptForCredentials += new PromptEventHandler(PromptForCredentials);
			sdsCredentialRouter.PromptForDatasetCredentials += new DatasetPromptEventHandler(PromptForDatasetCredentials);
			// Closes the splash screen when the form is first shown.
			Shown += new EventHandler(CloseSplash);

			// Registers this form in App.mainform before the worker starts, so code reached
			// through App during startup can find it.
			App.mainform = this;
			// Started last, after every field that StartupStuff reads (taskListView,
			// stylePickerListBox, mnuViewClientStyle, broker, uiDone) has been created.
			workerThread = new Thread(new ThreadStart(StartupStuff));
			workerThread.Start();
		}

		/// <summary>
		/// Walks the control tree below parent depth-first. Each control at any depth gets a
		/// handler that reports the outer pane as the sender. For example, a button inside a
		/// toolbar inside a pane calls OnHelpRequested(pane, e). Only controls that exist when the
		/// call runs are covered.
		/// </summary>
		private void PassHelpToPane(Control pane, Control parent)
		{
			foreach (Control inner in parent.Controls)
			{
				// The anonymous method captures this call's pane argument, so every nested control
				// forwards to the pane it was found under, not to itself.
				inner.HelpRequested += delegate (object sender, HelpEventArgs e) { OnHelpRequested(pane, e); };
				PassHelpToPane(pane, inner);
			}
		}

		/// <summary>
		/// Builds one standard task entry from the guid, the resStrings value under nameKey and a
		/// 16x16 icon. procsUsed starts as an empty string. If the key has no resource,
		/// ResourceManager.GetString returns null and the entry name is null.
		/// </summary>
		private TaskListView.StandardTaskEntry StdTask(Guid guid, string nameKey, EGCommonImages.IMAGEID image)
		{
			TaskListView.StandardTaskEntry entry = new TaskListView.StandardTaskEntry();
			entry.guid = guid;
			entry.name = resStrings.GetString(nameKey);
			entry.icon = EGCommonImages.GetIcon(image, 16, 16);
			entry.procsUsed = string.Empty;
			return entry;
		}

		/// <summary>
		/// Handler for the form's Shown event. Setting App.splash to null after closing it turns a
		/// second call into a no-op.
		/// </summary>
		private void CloseSplash(object sender, EventArgs e)
		{
			if (App.splash != null)
			{
				App.splash.Close();
				App.splash = null;
			}
		}

		/// <summary>
		/// Called when the app is starting up.
		/// Contains everything that takes too long to run during the
		/// constructor but should run while the splash screen is still
		/// displaying.
		/// </summary>
		protected void StartupStuff()
		{
			// Only ThreadAbortException is caught around the whole body, so any other exception
			// escapes the thread method.
			try 
			{
				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Entering.", App.AppTraceSwitch.DisplayName);

				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Creating add in task registry.", App.AppTraceSwitch.DisplayName);
				// Create the Add In task registry
				taskReg = new AddInRegistry();

				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - loading add in task.", App.AppTraceSwitch.DisplayName);
				// Holds the add-in registry error text. An empty string means the read succeeded.
				// It is checked only after uiDone is signalled, because showing it needs the UI.
				string message = String.Empty;
				try
				{
					// The shared location is set on the type before Read, and the instance is
					// pointed at the private registry, so Read sees both settings.
					AddInRegistry.SharedLocation = EGEnvironment.BuiltInTasksFolder;
					taskReg.Location = GARRETRA.EG.AddIns.Management.Registry.Private;
					taskReg.Read();
				}
					// May just be a bad file
				catch (Exception e)
				{
					// A failed registry read does not stop startup. Only the exception text is
					// kept, and taskReg is still handed to the project collection and the task
					// list below.
					message = e.Message;
				}
				
				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Telling project collection about task registry.", App.AppTraceSwitch.DisplayName);
				// Add it to the project collection
				ProjectCollection.AddInReg = taskReg;

				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Telling project collection about data model factory.", App.AppTraceSwitch.DisplayName);
				// The form registers itself through the type as the data model factory; MainForm
				// implements IDataModelFactory.
				ProjectCollection.DataModelFactory = this;

				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Initializing folders.", App.AppTraceSwitch.DisplayName);
				// Runs before LoadTaskInfo and the style steps that follow it.
				EGEnvironment.InitializeFolders();

				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Loading tasks.", App.AppTraceSwitch.DisplayName);
				LoadTaskInfo();

				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Creating FOD filters.", App.AppTraceSwitch.DisplayName);
				// Open/Save file type filter
				filters = new FODFilters();

				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Initializing resource managers.", App.AppTraceSwitch.DisplayName);
				// Create main form's string resources -- should always be called GARRETRA.EG.SEGuide.FODStrings
				FODStrings = new ResourceManager("GARRETRA.EG.SEGuide.FODStrings", System.Reflection.Assembly.GetExecutingAssembly());

				// new help system resource
				menuHelpStrings = new ResourceManager("GARRETRA.EG.SEGuide.MenuHelpStrings", System.Reflection.Assembly.GetExecutingAssembly());

				// Style Editor
				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Loading client styles.", App.AppTraceSwitch.DisplayName);
				// A local StyleFinder builds its list and is then discarded. The built-in styles
				// path is assigned only when the environment provides one; otherwise the finder
				// keeps whatever path it already had.
				StyleFinder styleFinder = new StyleFinder();
				if (EGEnvironment.BuiltInStylesFolder != null)
				{
					styleFinder.BuiltInStylesPath = 
						EGEnvironment.BuiltInStylesFolder;
				}
				styleFinder.BuildStyleList();

				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Waiting for UI to finish.", App.AppTraceSwitch.DisplayName);
				// Blocks this worker thread until uiDone is signalled. Everything after this point
				// shows messages, builds menus or invokes onto controls. If the event is never
				// set, the thread stays here.
				uiDone.WaitOne();

				// If we have a warning from loading the add ins, report that now.
				if (message != String.Empty)
				{
					// On the worker thread InvokeRequired is true, so the message box runs on the
					// UI thread. Control.Invoke is synchronous, so the rest of startup waits until
					// the user dismisses the box.
					if (this.InvokeRequired)
					{
						this.Invoke(new DisplayMessageString(OnDisplayInformationText), new object[] { message });
					}
					else
					{
						this.OnDisplayInformationText(message);
					}
				}

				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Initialize task menu's.", App.AppTraceSwitch.DisplayName);
				// After we have the tasks loaded, setup our Tasks Menu
				InitializeTaskMenus();

				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() -Updating task menu.", App.AppTraceSwitch.DisplayName);
				// Add extra tools to the various menus
				UpdateAddinTaskMenu();
				// Polls every 100 ms until the task list's window handle exists, because
				// Control.Invoke needs a created handle. Without this loop, an early call would
				// throw InvalidOperationException.
				while (!taskListView.IsHandleCreated) 
					System.Threading.Thread.Sleep(100);
				// Adds the tasks on the UI thread, using the registry read above and the broker
				// built in the constructor.
				taskListView.Invoke(new TaskListView.AddTasksDelegate(taskListView.AddTasks), new object[] { taskReg, broker });

				// Get and add styles to the style combo box
				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Loading Styles.", App.AppTraceSwitch.DisplayName);
				// The picker's style collection gets the built-in styles folder before LoadStyles
				// reads the styles into the list shown by the client style combo.
				stylePickerListBox.Styles.BuiltInStylesPath = EGEnvironment.BuiltInStylesFolder;
				stylePickerListBox.LoadStyles();

				// Disable Client Style control
				mnuViewClientStyle.Enabled = false;

				System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Leaving.", App.AppTraceSwitch.DisplayName);
			} 
			catch (ThreadAbortException tae) 
			{
				/* Make sure we only abort the thread we want to abort ; */
				if (tae.ExceptionState != null && ((string) tae.ExceptionState).Equals(SHUTDOWN_WORKER_MSG)) 
				{
					// Thread.ResetAbort cancels the automatic rethrow of ThreadAbortException at
					// the end of this catch, so the thread ends normally. An abort with other
					// state, or with no state, is rethrown when the catch block finishes.
					System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.StartupStuff() - Aborting.", App.AppTraceSwitch.DisplayName);
					Thread.ResetAbort();
				}
			}
		}

		/// <summary>
		/// Matches the DisplayMessageString delegate so StartupStuff can pass it to Invoke. It
		/// shows an information box with an OK button, captioned with appName and owned by this
		/// form.
		/// </summary>
		private void OnDisplayInformationText(string text)
		{
			EGMessageBox.Show(this, text, appName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Converts state to DatasetPromptEventArgs with as, then shows a modal CredentialsDialog
		/// built from those args and owned by this form.
		/// _weArePromptingSoStayDontMakeABlockingCallIntoBrokerExclamation is true while the dialog
		/// is open and false after it returns. The using block disposes the dialog once it closes.
		/// </summary>
		private void MarshaledPromptForDatasetCredentials(Object state)
		{
			GARRETRA.EG.DataAccess.Credentials.DatasetPromptEventArgs e = state as GARRETRA.EG.DataAccess.Credentials.DatasetPromptEventArgs;
			_weArePromptingSoStayDontMakeABlockingCallIntoBrokerExclamation = true;
			using (GARRETRA.EG.DataAccess.CredentialsViews.CredentialsDialog dlg = new GARRETRA.EG.DataAccess.CredentialsViews.CredentialsDialog(e))
			{
				dlg.ShowDialog(this);
			}
			_weArePromptingSoStayDontMakeABlockingCallIntoBrokerExclamation = false;
		}

	} // End class MainForm
}
