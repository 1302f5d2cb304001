using System;
using System.ComponentModel;
using System.Data;
// for use of DialogResult
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Runtime.Serialization.Formatters.Soap;
using GARRETRA.EG.SDS.Metadata;
using Syncfusion.Windows.Forms.Tools;
using GARRETRA.EG.Controls;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.SDS;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.Utilities;


using GARRETRA.EG.AddIns.Consumers;

namespace GARRETRA.EG.SEGuide {
    public partial class MainForm : System.Windows.Forms.Form
        , GARRETRA.EG.ProjectElements.IDataModelFactory {
        #region Query Commands
        /// <summary>
        /// Opens a new empty query, creating a project first when none is open. Returns without a
        /// query if the user cancels the new project.
        /// </summary>
        private void CreateQueryEmpty() {
            // Create our empty query and get the default name for it.
            if (project == null)							// Call supports double/single usage through
            {												// new menu and run code menu.
                if (!OpenNewProject())
                    return;
            }

            // Initialize the list of data added to the query on startup.
            lstOfNewDataAddedToQuery.Clear();

            Query newQ;
            // An empty label yields the generic default query name. Tables use their own label to
            // name the query instead.
            string sDefaultName = project.GetDefaultQueryName(string.Empty);
            newQ = new Query(sDefaultName, project, activeContainer);

            OpenNewQuery(newQ);
        }

        /// <summary>
        /// Builds a query from the selected data element. It does nothing without a project or
        /// selection. A cube is sliced into a table first, and output data is swapped for a
        /// shortcut to its dataset. Queries are cloned rather than embedded, and any other element
        /// becomes the query's input.
        /// </summary>
        private void CreateQueryFromActiveData() {
            // Create our query and key in off the type of the active data
            if (project == null || activeData == null)
                return;

            Query newQ = null;

            // Initialize the list of data added to the query on startup.
            lstOfNewDataAddedToQuery.Clear();
           
            // We must check for cube slice or output data where we must convert them to tables first.
            // The tables that they are created really shouldn't be a part of the project so we will be slick
            // and look for a shortcut to the table and use that instead.
            if (activeData.Type == ElementType.Cube) {
                Cube myCube = (Cube) activeData;
                // CreateSlice returns a table. This replaces activeData, so the field holds the
                // slice from here on, not the cube.
                activeData = myCube.CreateSlice();
                lstOfNewDataAddedToQuery.Add(activeData);
            }
            else if (activeData.Type == ElementType.OutputData) {
                Data activeTable = ((OutputData) activeData).DataSet;
                // Reuse an existing shortcut to the output's dataset in the same container, so no
                // duplicate entry is created.
                ShortCutToData shortCut = project.FindDataElement(activeTable, activeData.Container) as ShortCutToData;
                if (shortCut != null)
                    activeData = shortCut;
                else {
                    ShortCutToData newShortCut = null;

                    try {
                        newShortCut = project.AddData(activeTable, false, activeData.Container);
                        // Remember the shortcut added for this query, so it can be told apart
                        // from data the user already had.
                        lstOfNewDataAddedToQuery.Add(newShortCut);
                    }
                    catch (ElementException e) {
                        // if the table is already in the project, we're ok, and can reuse it.
                        if (e.Type == ElementExceptionType.AlreadyMember)
                            newShortCut = e.EGElement as ShortCutToData;
                        else
                            throw e;
                    }

                    activeData = newShortCut;
                };
            }


            // For tables & query "templates", we start with a query with the table inside.
            // (So we dont want the user to have the query "template" inside the prj.)
            if (activeData.Type == ElementType.Query) {
                Query q = activeData as Query;
                if (q != null) {
                    // The clone is a fresh copy of the selected query. Its job recipe is cleared
                    // and new output names are generated so it does not overwrite the source
                    // query's results.
                    newQ = q.Clone(project) as Query;
                    newQ.ClearJobRecipe();
                    newQ.GenerateNewOutputDataNames();
                }
            }
            else {
                // were going to have to add this table to the query so let's change the name of the query
                // backing the query with the name of the table that we are going to add to it.
                string sDefaultName = project.GetDefaultQueryName(activeData.Label);
                newQ = new Query(sDefaultName, project, activeContainer);

                try {
                    newQ.AddInputData(activeData as ICanBeInputData);
                }
                catch {
                    string errMesg = string.Format(resStrings.GetString("QueryInvalidTable"), activeData.Label);
                    EGMessageBox.Show(this, errMesg, appName, MessageBoxButtons.OK);
                    newQ.Dispose();
                    return;
                }
            }

            if (newQ != null)
                OpenNewQuery(newQ);
        }

        /// <summary>
        /// Builds an append task from the selection. It creates a project when needed, and prompts
        /// for an input file when nothing is selected. Cubes and output data are converted the same
        /// way as in CreateQueryFromActiveData.
        /// </summary>
        private void CreateAppendTaskFromActiveData() {
            // Create our query and key in off the type of the active data
            if (project == null && !OpenNewProject())
                return;

            if (activeData == null) {
                // Let the user select the table that they want to create an append task off, they don't
                // have any active data.
                string fileName = GetTaskInputFileName();
                if (fileName == null)
                    return;

                // Data files other than text and HTML are added directly. Anything else is added
                // as a generic item, and only an ExternalFile result is imported as data.
                if (App.Util.IsDataFile(fileName) && !App.Util.IsTextFile(fileName) && !App.Util.IsHtmlFile(fileName)) {
                    // The flag AddExistingData reports through ref is not needed here.
                    bool dummy = false;
                    activeData = AddExistingData(new OpenName(fileName), ref dummy, false);
                }
                else {
                    Element element = App.Util.AddExistingItem(new OpenName(fileName), OpenAs.Auto);

                    // Create the table element from the external file if we can!
                    if (element is ExternalFile) {
                        activeData = ImportFromElement((ExternalFile) element);
                    }
                }
            }

            // activeData stays null when the user's file could not be turned into data, and then
            // no task is created.
            if (activeData != null) {
                GARRETRA.EG.ProjectElements.AppendTask task = new GARRETRA.EG.ProjectElements.AppendTask(project);

                // Initialize the list of data added to the query on startup.
                lstOfNewDataAddedToQuery.Clear();

                // We must check for cube slice or output data where we must convert them to tables first.
                // The tables that they are created really shouldn't be a part of the project so we will be slick
                // and look for a shortcut to the table and use that instead.
                if (activeData.Type == ElementType.Cube) {
                    Cube myCube = (Cube) activeData;
                    activeData = myCube.CreateSlice();
                    lstOfNewDataAddedToQuery.Add(activeData);
                }
                else if (activeData.Type == ElementType.OutputData) {
                    Data activeTable = ((OutputData) activeData).DataSet;
                    ShortCutToData shortCut = project.FindDataElement(activeTable, activeData.Container) as ShortCutToData;
                    if (shortCut != null)
                        activeData = shortCut;
                    else {
                        ShortCutToData newShortCut = null;

                        try {
                            newShortCut = project.AddData(activeTable, false, activeData.Container);
                        }
                        catch (ElementException e) {
                            // if the table is already in the project, we're ok, and can reuse it.
                            if (e.Type == ElementExceptionType.AlreadyMember)
                                newShortCut = e.EGElement as ShortCutToData;
                            else
                                throw e;
                        }

                        activeData = newShortCut;
                    };
                    lstOfNewDataAddedToQuery.Add(activeData);
                }

                task.AddTable(activeData as ICanBeInputData);
                OpenAppendTask(task, true);
            }
        }

        private void OnQueryCreateEmpty(object sender, System.EventArgs e) {
            CreateQueryEmpty();
        }

        private void OnQueryModify(object sender, System.EventArgs e) {
            IQueryCommands qCmd = ControlWithFocus as IQueryCommands;
            if (qCmd != null)
                qCmd.Modify();
        }

        private void OnQueryResetParameters(object sender, System.EventArgs e) {
            IQueryCommands qCmd = ControlWithFocus as IQueryCommands;
            if (qCmd != null)
                qCmd.ResetParameters();
        }
        #endregion Query Commands

        #region Window Commands
        private void OnWindowCloseAll(object sender, System.EventArgs e) {
            // In tabbed mode the children are taken from the tab manager rather than from
            // Form.MdiChildren.
            if (options.TabbedDocuments) {
                foreach (Form childForm in tabbedMDIManager.MdiChildren)
                    childForm.Close();
            }
            else {
                foreach (Form childForm in MdiChildren)
                    childForm.Close();
            }
        }

        private void OnWindowCascade(object sender, System.EventArgs e) {
            LayoutMdi(MdiLayout.Cascade);
        }

        private void OnWindowTileHorz(object sender, System.EventArgs e) {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void OnWindowTileVert(object sender, System.EventArgs e) {
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void OnWindowPopup(object sender, System.EventArgs e) {
            Form activeMDIChild = ActiveMdiChild;

            if (activeMDIChild == null)
                return;
        }

        private void OnShowAboutDialog(object sender, System.EventArgs e) {
            using (AboutBox aboutBox = new AboutBox()) {
                // The dialog's default icon comes from the executable, so the main form's icon is
                // assigned explicitly.
                aboutBox.Icon = Icon; // We want the main form's icon, not the exe's!
                aboutBox.ShowDialog();
            }
        }

        private void OnShowHelp(object sender, System.EventArgs e) {
            LaunchHelp();
        }

        private void OnShowTutorial(object sender, System.EventArgs e) {
            LaunchTutorial();
        }

        private void OnShowEGHomeWebPage(object sender, System.EventArgs e) {
            System.Diagnostics.Process.Start("http://www.analytics-vendor.example/eguide");
        }

        private void OnShowTechSupportWebPage(object sender, System.EventArgs e) {
            System.Diagnostics.Process.Start("http://www.analytics-vendor.example/ts");
        }

        private void OnShowFAQWebPage(object sender, System.EventArgs e) {
            System.Diagnostics.Process.Start("http://www.analytics-vendor.example/service/techsup/faq");
        }

        private void OnShowFeedBackWebPage(object sender, System.EventArgs e) {
            System.Diagnostics.Process.Start("http://www.analytics-vendor.example/service/techsup/faq");
        }

        private void OnShowGARRETRAHomeWebPage(object sender, System.EventArgs e) {
            System.Diagnostics.Process.Start("http://www.analytics-vendor.example");
        }
        #endregion "Window Commands"

        #region Menu Updates
        protected void UpdateEditMenuItems() {
            IEditCommands cmd = ControlWithFocus as IEditCommands;
            if (cmd != null) {
                mnuEditRedo.Enabled = cmd.CanRedo;
                mnuEditUndo.Enabled = cmd.CanUndo;
                mnuEditCut.Enabled = cmd.CanCut;
                mnuEditCopy.Enabled = cmd.CanCopy;
                mnuEditPaste.Enabled = cmd.CanPaste;
                mnuEditDelete.Enabled = cmd.CanDelete;
                mnuEditSelectAll.Enabled = cmd.CanSelectAll;
                mnuEditFind.Enabled = cmd.CanFind;
                mnuEditReplace.Enabled = cmd.CanReplace;
                mnuFileProperties.Enabled = cmd.CanShowProperties;
            }
            else {
                mnuEditRedo.Enabled = false;
                mnuEditUndo.Enabled = false;
                mnuEditCut.Enabled = false;
                mnuEditCopy.Enabled = false;
                mnuEditPaste.Enabled = false;
                mnuEditDelete.Enabled = false;
                mnuEditSelectAll.Enabled = false;
                mnuEditFind.Enabled = false;
                mnuEditReplace.Enabled = false;
                mnuFileProperties.Enabled = false;
            }
        }

        protected void UpdateFileMenuItems() {
            // Update the Project Menu Items
            if (project == null) {
                mnuFileClose.Enabled = false;
                mnuFileSaveProject.Enabled = false;
                mnuFileSaveProject.Text = string.Format(resStrings.GetString("FileSaveProject.DisabledText"));
                mnuFileSaveProjectAs.Enabled = false;
                mnuFileSaveProjectAs.Text = string.Format(resStrings.GetString("FileSaveProjectAs.DisabledText"));
                mnuFileExportAllCode.Enabled = false;
            }
            else {
                mnuFileClose.Enabled = true;
                // Only allow us to save the project if it's not read-only.
                mnuFileSaveProject.Enabled = !project.IsReadOnly;

                mnuFileSaveProject.Text = string.Format(resStrings.GetString("FileSaveProject.EnabledText"), project.Label);
                mnuFileSaveProjectAs.Enabled = true;
                mnuFileSaveProjectAs.Text = string.Format(resStrings.GetString("FileSaveProjectAs.EnabledText"), project.Label);
                mnuFileExportAllCode.Enabled = true;
            }

            // Active element save commands
            Element el = prjTreeView.ActiveElement;
            ISaveable isaveable = el as ISaveable;
            IExportable iexportable = el as IExportable;
            // An element of type None cannot be saved or exported, so all three commands are
            // disabled.
            if (el != null && el.Type == ElementType.None) {
                mnuFileSave.Enabled = false;
                mnuFileSave.Text = resStrings.GetString("FileSave.DisabledText");
                mnuFileSaveAs.Enabled = false;
                mnuFileSaveAs.Text = resStrings.GetString("FileSaveAs.DisabledText");
                mnuFileExport.Enabled = false;
                mnuFileExport.Text = resStrings.GetString("FileExport.DisabledText");
            }
            else {
                bool enableSaveMenu = false;
                if (isaveable != null && isaveable.CanSave) {
                    enableSaveMenu = true;
                }
                else {
                    // Some elements (e.g., CodeTask) will un-dirty themselves if you switch views.
                    // So we need to watch for an extra flag in that case.    We'll activate the
                    // "Save...." command for ReadOnly CodeTask object where we have a dirty view.
                    try {
                        CodeTask ct = el as CodeTask;
                        if (ct != null && ct.IsReadOnly && ct.IsViewDirty) {
                            enableSaveMenu = true;
                        }
                    }
                    catch (Exception) {
                        Trace.WriteLineIf(App.AppTraceSwitch.TraceError, "MainForm.UpdateFileMenuItems() - Code task file not found",
                                           App.AppTraceSwitch.DisplayName);
                    }
                }
                if (enableSaveMenu) {
                    mnuFileSave.Enabled = true;
                    mnuFileSave.Text = string.Format(resStrings.GetString("FileSave.EnabledText"), el.Label);
                }
                else {
                    mnuFileSave.Enabled = false;
                    mnuFileSave.Text = resStrings.GetString("FileSave.DisabledText");
                }

                if (isaveable != null && isaveable.CanSaveAs) {
                    mnuFileSaveAs.Enabled = true;
                    mnuFileSaveAs.Text = string.Format(resStrings.GetString("FileSaveAs.EnabledText"), el.Label);
                }
                else {
                    mnuFileSaveAs.Enabled = false;
                    mnuFileSaveAs.Text = resStrings.GetString("FileSaveAs.DisabledText");
                }
                if (iexportable != null) {
                    mnuFileExport.Enabled = true;
                    mnuFileExport.Text = string.Format(resStrings.GetString("FileExport.EnabledText"), el.Label);
                }
                else {
                    mnuFileExport.Enabled = false;
                    mnuFileExport.Text = resStrings.GetString("FileExport.DisabledText");
                }
            }

            // Print Commands
            IPrintCommands prtCmd = ActiveMdiChild as IPrintCommands;
            if (prtCmd != null) {
                mnuFilePageSetup.Enabled = prtCmd.CanPageSetup;
                mnuFilePrintPreview.Enabled = prtCmd.CanPrintPreview;
                mnuFilePrint.Enabled = prtCmd.CanPrint;
            }
            else {
                mnuFilePageSetup.Enabled = false;
                mnuFilePrintPreview.Enabled = false;
                mnuFilePrint.Enabled = false;
            }

            // Send To Commands
            ISendToCommands sndCmd = ControlWithFocus as ISendToCommands;
            if (sndCmd != null) {
                // Each send target needs both the focused control's support and the program being
                // available on this machine.
                mnuFileSendToMail.Enabled = sndCmd.CanSendToMailRecipient && EGEnvironment.MailAvail;
                mnuFileSendToExcel.Enabled = sndCmd.CanSendToExcel && EGEnvironment.ExcelAvail;
                mnuFileSendToWord.Enabled = sndCmd.CanSendToWord && EGEnvironment.WordAvail;
            }
            else {
                mnuFileSendToMail.Enabled = false;
                mnuFileSendToExcel.Enabled = false;
                mnuFileSendToWord.Enabled = false;
            }

            mnuFilePublish.Enabled = IsProjectLoaded;
        }

        protected void UpdateDataMenuItems() {
            IDataCommands dataCmd;
            dataCmd = ActiveMdiChild as IDataCommands;
            if (dataCmd != null) {
                bool isReadOnly;
                // CanReadOnly reports the current read-only state through the out value, which
                // drives the check mark.
                mnuDataReadOnly.Enabled = dataCmd.CanReadOnly(out isReadOnly);
                mnuDataReadOnly.Checked = isReadOnly;
            }
            else {
                mnuDataReadOnly.Enabled = false;
                mnuDataReadOnly.Checked = false;
            }

            // Data commands
            dataCmd = ControlWithFocus as IDataCommands;
            if (dataCmd != null) {
                mnuRowsHide.Enabled = dataCmd.CanHideRows;
                mnuRowsShow.Enabled = dataCmd.CanShowRows;
                mnuRowsHold.Enabled = dataCmd.CanHoldRows;
                mnuRowsFree.Enabled = dataCmd.CanFreeRows;
                mnuRowsHeight.Enabled = dataCmd.CanRowHeight;
                mnuRowsAppend.Enabled = dataCmd.CanAppendRow;
                mnuRowsInsert.Enabled = dataCmd.CanInsertRows;

                mnuColumnsHide.Enabled = dataCmd.CanHideColumns;
                mnuColumnsShow.Enabled = dataCmd.CanShowColumns;
                mnuColumnsHold.Enabled = dataCmd.CanHoldColumns;
                mnuColumnsFree.Enabled = dataCmd.CanFreeColumns;
                mnuColumnsWidth.Enabled = dataCmd.CanColumnWidth;
                mnuColumnsInsert.Enabled = dataCmd.CanInsertColumns;
            }
            else {
                mnuRowsHide.Enabled = false;
                mnuRowsShow.Enabled = false;
                mnuRowsHold.Enabled = false;
                mnuRowsFree.Enabled = false;
                mnuRowsHeight.Enabled = false;
                mnuRowsAppend.Enabled = false;
                mnuRowsInsert.Enabled = false;
                mnuColumnsHide.Enabled = false;
                mnuColumnsShow.Enabled = false;
                mnuColumnsHold.Enabled = false;
                mnuColumnsFree.Enabled = false;
                mnuColumnsWidth.Enabled = false;
                mnuColumnsInsert.Enabled = false;
            }

            // Query commands
            mnuQueryCreateEmpty.Enabled = IsProjectLoaded;
            mnuQueryCreateActiveData.Enabled = IsProjectLoaded && activeData != null;
            IQueryCommands qCmd = ControlWithFocus as IQueryCommands;
            if (qCmd != null) {
                mnuQueryModify.Enabled = qCmd.CanModify;
                mnuQueryResetParams.Enabled = qCmd.CanResetParameters;
            }
            else {
                mnuQueryModify.Enabled = false;
                mnuQueryResetParams.Enabled = false;
            }
        }

        protected void UpdateCodeMenuItems() {
            // Everything starts disabled so these items stay off when the focused control offers
            // no code commands.
            mnuCodeAddAbbreviation.Enabled = false;
            mnuMacrosRecordNew.Enabled = false;
            mnuMacrosRecordStop.Enabled = false;
            mnuMacrosRunMacros.Enabled = false;
            mnuMacrosMacros.Enabled = false;

            ICodeCommands cmd = ControlWithFocus as ICodeCommands;
            if (cmd != null) {
                mnuCodeAddAbbreviation.Enabled = cmd.CanAddAbbreviation;
                mnuMacrosRecordNew.Enabled = cmd.CanRecordNewMacro;
                mnuMacrosRecordStop.Enabled = cmd.CanStopRecordingMacro;
                mnuMacrosRunMacros.Enabled = cmd.CanRunMacro;
                mnuMacrosMacros.Enabled = cmd.CanShowMacros;
            }

            mnuCodeRun.Enabled = CanRunAllCode();
            if (mnuCodeRun.Enabled) {
                SubmitableElement el = prjTreeView.ActiveElement as SubmitableElement;
                if (el != null)
                    mnuCodeRun.Text = string.Format(resStrings.GetString("CodeRun.EnabledText"), el.Server);
            }
            else {
                mnuCodeRun.Text = resStrings.GetString("CodeRun.DisabledText");
            }

            mnuCodeRunSelection.Enabled = CanRunSelectedCode();

            // Only one item may hold Ctrl+Shift+R at a time. While recording, the shortcut moves
            // to Stop, so the same keys start and then stop a macro.
            if (mnuMacrosRecordStop.Enabled) {
                mnuMacrosRecordNew.Shortcut = Shortcut.None;
                mnuMacrosRecordStop.Shortcut = Shortcut.CtrlShiftR;
            }
            else {
                mnuMacrosRecordNew.Shortcut = Shortcut.CtrlShiftR;
                mnuMacrosRecordStop.Shortcut = Shortcut.None;
            }
            mnuCodeSelectServer.Enabled = prjTreeView.ActiveElement is CodeTask;
        }

        protected void UpdateCubeMenuItems() {
            IMDDBCommands cmd = ControlWithFocus as IMDDBCommands;
            if (cmd != null) {
                mnuCubeDrillUp.Enabled = cmd.CanDrillUp;
                mnuCubeDrillDown.Enabled = cmd.CanDrillDown;
                mnuCubeExpand.Enabled = cmd.CanExpand;
                mnuCubeCollapse.Enabled = cmd.CanCollapse;
                mnuCubeViewDesigner.Enabled = cmd.CanLayout;
                mnuCubeCreateMeasure.Enabled = cmd.CanCreateMeasure;
                mnuCubePivot.Enabled = cmd.CanPivot;
                mnuCubeFilter.Enabled = cmd.CanFilter;
                mnuCubeBookmark.Enabled = cmd.CanBookMark;
                mnuCubeViewMDX.Enabled = cmd.CanViewMDX;

                bool bChecked;
                mnuCubeViewGraph.Enabled = cmd.CanViewGraph(out bChecked);
                mnuCubeViewGraph.Checked = bChecked;

                mnuCubeViewManager.Enabled = cmd.CanViewCubeViewManager(out bChecked);
                mnuCubeViewManager.Checked = bChecked;
            }
            else {
                mnuCubeDrillUp.Enabled = false;
                mnuCubeDrillDown.Enabled = false;
                mnuCubeExpand.Enabled = false;
                mnuCubeCollapse.Enabled = false;
                mnuCubeViewDesigner.Enabled = false;
                mnuCubeCreateMeasure.Enabled = false;
                mnuCubePivot.Enabled = false;
                mnuCubeFilter.Enabled = false;
                mnuCubeBookmark.Enabled = false;
                mnuCubeViewMDX.Enabled = false;
                mnuCubeViewGraph.Enabled = false;
                mnuCubeViewManager.Enabled = false;
            }
        }

        protected void UpdateToolsMenuItems() {
            mnuToolsScheduleProject.Enabled = IsProjectLoaded;
            mnuToolsDocBuilder.Enabled = IsProjectLoaded;
        }

        protected void UpdateViewMenuItems() {
            mnuViewMaximizeContentView.Checked = maximizeContentViewFlag;
        }

        protected void UpdateWindowMenuItems() {
            // If we're using tabbed documents, then hide the Cascade, Tile Horz, & Tile
            // Vert commands, since they don't make sense
            if (options.TabbedDocuments) {
                mnuWindowCascade.Visible = false;
                mnuWindowTileHorz.Visible = false;
                mnuWindowTileVert.Visible = false;
            }
            else {
                mnuWindowCascade.Visible = true;
                mnuWindowTileHorz.Visible = true;
                mnuWindowTileVert.Visible = true;
            }

            if (ActiveMdiChild == null) {
                mnuWindowCloseAll.Enabled = false;
                mnuWindowCascade.Enabled = false;
                mnuWindowTileHorz.Enabled = false;
                mnuWindowTileVert.Enabled = false;
            }
            else {
                mnuWindowCloseAll.Enabled = true;
                mnuWindowCascade.Enabled = true;
                mnuWindowTileHorz.Enabled = true;
                mnuWindowTileVert.Enabled = true;
            }
        }
        #endregion Menu Updates

        #region Event Handlers
        /// <summary>
        /// Settings, task info, options and the MRU list are saved before the temp folder is
        /// cleaned.
        /// </summary>
        public void OnApplicationExit(object sender, System.EventArgs args) {
            SaveSettings();
            SaveTaskInfo();
            SaveOptions();
            SaveMRU();
            EGEnvironment.CleanupTempFolder();
        }

        /// <summary>
        /// Runs each time the message loop goes idle, so every step here must be cheap and
        /// non-blocking. When the flag is set a prompt is already showing, and the whole pass is
        /// skipped.
        /// </summary>
        public void OnApplicationIdle(object sender, System.EventArgs args) {
            if (_weArePromptingSoStayDontMakeABlockingCallIntoBrokerExclamation)
                return;

            // Startup work runs once, on the first idle after the form is shown. appLoaded is set
            // before OnAppLoaded so a reentrant idle during that call does not run it a second
            // time.
            if (!appLoaded) {
                appLoaded = true;
                OnAppLoaded();
            }

            // When queued files were opened on this pass, the menu refresh waits for the next
            // idle. By then the newly opened items have focus and the menu state matches them.
            if (!CheckForFilesToOpen()) {
                UpdateFileMenuItems();
                UpdateEditMenuItems();
                UpdateDataMenuItems();
                UpdateCodeMenuItems();
                UpdateCubeMenuItems();
                UpdateToolsMenuItems();
                UpdateViewMenuItems();
                UpdateWindowMenuItems();
            }
        }

        /// <summary>
        /// Builds the job manager, submitter and shared ProjectCollection state before anything can
        /// open a project. The project opening and welcome window at the end depend on them being
        /// in place.
        /// </summary>
        protected virtual void OnAppLoaded()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Create the JobManager and hook up the events for manipulating the task status window.
            jobManager = new JobManager();
            jobManager.ServerSessionReset += new JobServerExceptionEventHandler(this.JobManagerServerSessionReset);
            jobManager.JobError += new JobMessageEventHandler(this.JobManagerJobError);
            jobManager.JobAdded += new JobQueueEventHandler(JobManagerJobAdded);
            jobManager.JobRemoved += new JobQueueEventHandler(JobManagerJobRemoved);
            taskStatusView.SetJobManager(jobManager);

            // Create the project code submitter.
            submitter = new Submitter(jobManager, options);

            // Initialize our static members on the Project Element collection.
            ProjectCollection.AppOptions = options;
            // These static settings are shared by every project element, so they must be assigned
            // before any project is opened or loaded from the MRU.
            ProjectCollection.TaskInfo = taskinfo;
            ProjectCollection.JobManager = jobManager;
            // Job events are marshalled onto the UI thread through this form.
            ProjectCollection.SynchronizingObject = this;

            // Load MRU here since some UI stuff is needed that isn't ready
            // earlier, e.g. the machine icons on the tree view.
            LoadMRU();

            Cursor.Current = Cursors.Default;

            // Handle situations where we've been asked to open a specific
            // project or the user's open "automatically" using
            // Open With on an .seprj or .egp ?
            //
            // This logic is a little weird because we're not guaranteed the
            // order in which OnAppLoaded and OnNewDockStateEndLoad are called,
            // which governs whether the storedProcessPanel can be visible.
            if (App.ProjectToOpen.Length > 0) {
                // take the App.ProjectToOpen first since if there
                // is one, we don't want to show the default project 
                OpenExistingProject(new OpenName(App.ProjectToOpen));
            }
            else if (!CheckForFilesToOpen()) {
                // show the splash screen
                ShowWelcomeWindow();
            }

            // Task list handlers are attached last, after the project and welcome state are set
            // up.
            taskListView.TaskClick += new TaskListView.TaskClickEventHandler(this.OnTaskListViewClick);
            taskListView.TaskSelect += new TaskListView.TaskSelectEventHandler(this.OnTaskListViewSelect);
        }

        /// <summary>
        /// Returns true when options.DefaultServer names a server in the active repository.
        /// Otherwise it picks a replacement server, saves it, and tells the user. It returns false
        /// when the repository has no servers or the metadata connection fails; in that case an
        /// error is shown and the options are left unchanged.
        /// </summary>
        private bool WeHaveAValidDefaultServer() {
            /* Do two things:
                1) Make sure that our current default server is valid.
                2) If not, update the default server.  If there are no repositories
                    or no reachable servers in the current metadata profile,
                    then fail.
            */

            bool isValid = false;

            try {
                IMetadataManager metadataManager = broker.MetadataManager;
                if (metadataManager != null) {
                    Repository.eType type = metadataManager.GetObjectMapEntry(typeof(GARRETRA.EG.SDS.Model.Server));
                    IRepository repository = metadataManager.GetActiveRepository(type);

                    // Keep the saved repository name in step with the repository the metadata
                    // manager reports as active. This name also appears in the message shown when
                    // the server is changed.
                    if (repository != null && repository.Name != options.ActiveRepository) {
                        options.ActiveRepository = repository.Name;
                    }
                }
                GARRETRA.EG.SDS.Model.Collection servers = broker.Root.Servers;

                isValid = servers.Contains(options.DefaultServer);
                if (isValid) {
                    return true;

                }
                else if (servers.Count > 0) {
                    // Get the default setting for the new repository from the same machine
                    // that's running this current instance of EG.   (Because if there's no
                    // default setting for the current repository, that's exactly what
                    // SDSBroker.SetDefaultRepository will do the first time that we run EG
                    // in a user's account.)   Just to be safe, fallback on any server in
                    // the list as a default.
                    GARRETRA.EG.SDS.Model.Server localServerApp = null;
                    string localServer = null;
                    try {
                        localServerApp = broker.LocalServer;
                        localServer = localServerApp.Name;
                    }
                    catch (Exception) {
                        Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.LoadOptions() - no local server.",
                                           App.AppTraceSwitch.DisplayName);

                        // Can't get local server -> don't worry; we'll use the first one on the list
                    }

                    // The local server is preferred only when it belongs to this repository.
                    // Otherwise the first listed server is used, so with servers = {B, C} and a
                    // local server of A, the default becomes B.
                    if (localServer == null || !servers.Contains(localServer)) {
                        localServer = servers[0].Name;
                    }
                    string oldServer = options.DefaultServer;
                    options.DefaultServer = localServer;
                    // The new default is saved before the user is asked anything, so it persists
                    // even when the user declines to open the options dialog.
                    options.Save();

                    string msg = string.Format(resStrings.GetString("InvalidDefaultServerChanged"),
                            options.ActiveRepository, oldServer, localServer);
                    // An empty or null old server means this is a first run, so the initial-setup
                    // text replaces the "changed" text.
                    if (oldServer == null || oldServer.Length == 0) {
                        msg = string.Format(resStrings.GetString("InvalidDefaultServerInitialSetup"),
                                               localServer);
                    }
                    if (DialogResult.Yes ==
                            EGMessageBox.Show(this, msg, appName, MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Information)) {
                        OnShowOptionsDialog(this, EventArgs.Empty);
                    }
                    // Re-check after the options dialog, since the user may have picked a server
                    // outside this list.
                    isValid = servers.Contains(options.DefaultServer);
                }
                else {
                    EGMessageBox.Show(this, resStrings.GetString("InvalidDefaultServerEmptyRepository"),
                            appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex) {
                UtilErrorDialog errDialog = new UtilErrorDialog(appName,
                    resMessages.GetString("SDS.Metadata.Connection", System.Globalization.CultureInfo.CurrentUICulture),
                    UtilityFunctions.ExtractGARRETRAMessage(ex.Message),
                    0, false, true, ex, EExceptionType.SDS);
                try {
                    errDialog.ShowDialog();
                    Trace.WriteLine("Error connecting to repository");
                    // Log the whole chain of inner exceptions, because the dialog shows only the
                    // outer message.
                    for (Exception e = ex; e != null; e = e.InnerException) {
                        Trace.WriteLine(e.ToString());
                    }
                }
                finally {
                    if (errDialog != null) {
                        errDialog.Dispose();
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Opens every file queued with App and brings this window to the front after each one. It
        /// returns true when at least one file was opened, and false on an empty queue.
        /// </summary>
        protected bool CheckForFilesToOpen() {
            bool bFoundFileToOpen = false;
            for (string file = App.DequeueFileToOpen(); file != null; file = App.DequeueFileToOpen()) {
                bFoundFileToOpen = true;
                OpenName name = new OpenName(file);
                AddExistingLocalItem(name);
                Activate();
            }
            return bFoundFileToOpen;
        }

        /// <summary>
        /// The stored process and binder panels are hidden in learning edition mode. Docking state
        /// can load before or after OnAppLoaded, so this must not depend on startup having
        /// finished.
        /// </summary>
        public void OnNewDockStateEndLoad(object sender, System.EventArgs args) {
            if (EGEnvironment.LearningEditionMode) // Very Little Learning (VLL) edition
            {
                dockingManager.SetDockVisibility(storedProcessViewPanel, false);
                dockingManager.SetDockVisibility(binderViewPanel, false);
            }
        }

        /// <summary>
        /// Decides whether the main window may close. Closing is vetoed when the project refuses to
        /// close or jobs are still active. Only when nothing vetoes is the base handler run and the
        /// docking windows disposed.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            if (e.Cancel) {
                return;
            }

            if (e.Cancel && !Validate()) {
                e.Cancel = false;
            }

            // CloseProject returning false leaves the project open, for example when the user
            // keeps the window open at a save prompt. The close is then cancelled so the form
            // stays alive.
            if (!CloseProject()) {
                e.Cancel = true;
            }
            else if (jobManager != null && jobManager.ActiveJobCount > 0) {
                using (StopJobForm stopForm = new StopJobForm(jobManager)) {
                    stopForm.ShowDialog();
                    // The job count is read again after the user has closed StopJobForm. Any job
                    // still active then keeps the window open, because closing would dispose UI
                    // that job events still post to.
                    if (jobManager.ActiveJobCount > 0) {
                        e.Cancel = true;
                    }
                }
            }

            if (!e.Cancel) {
                // The base OnClosing raises the Closing event, and a subscriber may still set
                // Cancel. Cancel is checked again afterwards so the window is hidden and torn down
                // only when nothing vetoed.
                base.OnClosing(e);

                // if the form will close then we need to save some parameters
                if (!e.Cancel) {
                    // Stop the background worker once nothing can cancel the close, so a cancelled
                    // close leaves it running. Abort raises ThreadAbortException in it with
                    // SHUTDOWN_WORKER_MSG as state, and Join blocks until it has finished
                    // unwinding. That way no worker code is still touching the docking windows
                    // when they are disposed below.
                    if (workerThread.IsAlive) {
                        workerThread.Abort(SHUTDOWN_WORKER_MSG);
                        workerThread.Join();
                    }

                    // We're not going to be reused so dispose of everything.
                    Hide();
                    // Restore the normal layout before the docking windows are disposed. Once the
                    // window has closed, nothing will reuse it.
                    ResetMaximumContentView();
                    DisposeSyncfusionDockingWindows();
                }
            }
        }

        /// <summary>
        /// uiDone is set only after the tabbed MDI mode is applied, so the worker thread cannot
        /// start before the form has finished loading.
        /// </summary>
        private void OnLoad(object sender, EventArgs e) {
            EnableTabbedMDIDocuments(options.TabbedDocuments);

            // Signal the worker thread that it can start
            uiDone.Set();
        }
        #endregion Event Handlers
    }  // END of MainForm class

}  // END of namespace GARRETRA.EG.SEGuide
