using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using GARRETRA.EG.Controls;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.DataAccess.OpenDialogs;
using GARRETRA.EG.AddIns;

namespace GARRETRA.EG.SEGuide
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region MainForm Members

        public void OnProcessFlowViewEvent(object sender, ProcessFlowEventArgs args)
        {
            switch (args.EventType)
            {
                case ProcessFlowEventType.BreakLink:
                    OpenNewProject();
                    break;

                case ProcessFlowEventType.CreateProcessFlow:
                    AddNewProcessFlow();
                    break;

                case ProcessFlowEventType.CreateData:
                    AddNewData();
                    break;

                case ProcessFlowEventType.CreateEnhancedCode:
                    AddNewCode();
                    break;

                case ProcessFlowEventType.CreateNote:
                    AddNewNote();
                    break;

                case ProcessFlowEventType.FileOpenLocalFile:
                    OnFileOpenLocalFile(null, null);
                    break;

                case ProcessFlowEventType.FileOpenServer:
                    OnFileOpenServer(null, null);
                    break;

                case ProcessFlowEventType.FileOpenOLAPCube:
                    OnFileOpenOLAPCube(null, null);
                    break;

                case ProcessFlowEventType.FileOpenExchange:
                    OnFileOpenFromExchange(null, null);
                    break;

                case ProcessFlowEventType.FileOpenOLEDB:
                    OnFileOpenFromOLEDB(null, null);
                    break;

                case ProcessFlowEventType.FileOpenODBC:
                    OnFileOpenFromODBC(null, null);
                    break;

                case ProcessFlowEventType.CreateStoredProcess:                    
                    // If there's an active selection, create a stored process from that
                    if (args.Element != null && 
                        args.Element.Type != ElementType.DataItem && args.Element.Type != ElementType.NullElement)
                    {
                        CreateStoredProcess(args.Element as SubmitableElement);
                    }
                    else {
                        AddNewStoredProcess();
                    }
                    break;

                case ProcessFlowEventType.RefreshElement:
                    FlushElementView(args.Element);
                    break;

                case ProcessFlowEventType.FileOpenExisting:
                    AddExistingLocalItem(new OpenName(args.Info));
                    break;

                case ProcessFlowEventType.FileOpenProject:
                    OpenExistingProject(new OpenName(args.Info));
                    break;

                case ProcessFlowEventType.DragDrop:
                    // Items in the Local namespace are added as local files by name; anything else
                    // is resolved to a server object and added as one.
                    GARRETRA.EG.SDS.Model.OpenName n = new GARRETRA.EG.SDS.Model.OpenName(args.Info);
                    if (n.Namespace == OpenName.eNamespace.Local)
                    {
                        AddExistingLocalItem(new OpenName(args.Info));
                    }
                    else
                    {
                        AddSDSObjectToProject(n.SDSObject);
                    }

                    break;

                case ProcessFlowEventType.InvokeTask:
                    LaunchTask(new Guid(args.Info));
                    break;

                case ProcessFlowEventType.ViewOutput:
                    OpenElementView(args.Element);
                    break;

                case ProcessFlowEventType.PublishElement:
                    OnPublishElement(args.Element);
                    break;

                case ProcessFlowEventType.RunActiveElement:
                    if (args.Element is SubmitableElement)
                    {
                        // Set only after BeginTask succeeds, so EndTask in the finally block is
                        // never called for a task that was not started.
                        bool bRunning = false;
                        try
                        {
                            ((SubmitableElement)args.Element).BeginTask();
                            bRunning = true;
                            RunElement((SubmitableElement)args.Element, true);
                        }
                        catch (EGException EGex)
                        {
                            // A user cancellation ends the run quietly; any other EGException is
                            // rethrown to the caller after the finally block ends the task.
                            if (EGex.ExceptionType != EGExceptionType.TaskCancelled)
                            {
                                throw EGex;
                            }
                        }
                        catch (ElementException ex)
                        {
                            EGMessageBox.Show(ex.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        catch (AddIns.AddInException ex)
                        {
                            EGMessageBox.Show(ex.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        finally
                        {
                            if (bRunning)
                            {
                                ((SubmitableElement)args.Element).EndTask();
                            }
                        }
                    }
                    break;

                case ProcessFlowEventType.RunCode:
                    if (args.Element is SubmitableElement)
                    {
                        RunSelectedCode();
                    }
                    break;

                case ProcessFlowEventType.SaveAsActiveElement:
                    if (args.Element is ProjectCollection)
                    {
                        SaveAsProject();
                    }
                    else
                    {
                        SaveAsElement(args.Element);
                    }
                    break;

                case ProcessFlowEventType.EditProperties:
                    OnEditProperties(null, null);
                    break;
                case ProcessFlowEventType.ActiveElementChanged:
                    // A null element skips all container and active-data tracking, but the tree
                    // view below is still set to null so both views stay in step.
                    if (args.Element != null)
                    {
                        bool activeDataChanged = false;
                        string container = String.Empty;

                        // A flow or the project itself acts as its own container. Any other
                        // element uses its Container, or the project ID when that is null or
                        // empty.
                        if (args.Element is PFD || args.Element is ProjectCollection)
                        {
                            container = args.Element.ID;
                        }
                        else
                        {
                            if (args.Element.Container != null && args.Element.Container != String.Empty)
                            {
                                container = args.Element.Container;
                            }
                            else
                            {
                                container = project.ID;
                            }
                        }

                        // Only the value changes here; no view is told about the new container.
                        if (container.CompareTo(activeContainer) != 0)
                        {
                            activeContainer = container;
                        }

                        // Handle active data tracking, in case the item picked is 
                        // an active data item. Notice that in this event, we
                        // don't notify the process view.  That would cause another
                        // event to be generated for the process view expecting to be
                        // told to change to this container.
                        if (args.Element is ICanBeInputData)
                        {
                            activeData = args.Element;
                            activeDataChanged = true;
                        }

                        // Passing false keeps the active-data update from setting ActiveElement on
                        // the views, which would raise another selection event back into this
                        // handler.
                        if (activeDataChanged)
                        {
                            UpdateActiveDataCombo(false);
                        }
                    }
                    // Mirrors the flow view's selection into the tree view.
                    prjTreeView.ActiveElement = args.Element;
                    break;

                case ProcessFlowEventType.SendToMail:
                    SendToMail(args.Element);
                    break;

                case ProcessFlowEventType.SendToOffice:
                    SendToExcel(args.Element);
                    break;

                case ProcessFlowEventType.SendToWord:
                    SendToWord(args.Element);
                    break;

                case ProcessFlowEventType.CreateCodeTemplate:
                    CreateCodeTemplate(args.Element);
                    break;

                case ProcessFlowEventType.CreateQueryFromDataset:
                    CreateQueryFromActiveData();
                    break;

                case ProcessFlowEventType.CreateTransformFromDataset:
                    if (args.Element is ExternalFile)
                    {
                        ImportFromElement((ExternalFile)args.Element);
                    }
                    break;

                case ProcessFlowEventType.ScheduleElement:
                    OnScheduleElement(args.Element);
                    break;
                
                case ProcessFlowEventType.PreviewElement:
                    OnElementPreview(args.Element);
                    break;
                
                case ProcessFlowEventType.SaveActiveElement:
                    if (args.Element is ProjectCollection)
                    {
                        SaveProject();
                    }
                    else
                    {
                        SaveElement(args.Element);
                    }
                    break;

                case ProcessFlowEventType.CloseActiveElement:
                    if (args.Element is ProjectCollection)
                    {
                        CloseProject();
                    }
                    else
                    {
                        ElementView ev = FindElementViewEx(args.Element);

                        if (ev != null)
                        {
                            ev.Close();
                        }
                    }
                    break;

                case ProcessFlowEventType.MenuUpdate_QueryDataset:
                    // The value is passed back through the event arguments so the sender can
                    // enable or disable its menu entry.
                    args.Result = CanRunSelectedCode();
                    break;

                case ProcessFlowEventType.ExportActiveElement:
                    ExportElement(args.Element);
                    break;

                case ProcessFlowEventType.RunStoredProcess:
                    if (args.Element is StoredProcess)
                    {
                        RunElement((StoredProcess)args.Element, true);
                    }
                    break;

                case ProcessFlowEventType.OpenWithSystemViewer:
                    OpenElementWithSystemViewer(args.Element as IOpenWith);
                    break;

                case ProcessFlowEventType.SynchronizeCodeWithStoredProcess:
                    SynchronizeCodeWithStoredProcessServer(args.Element as SubmitableElement);
                    break;

                case ProcessFlowEventType.WriteCodeToStoredProcess:
                    WriteCodeToStoredProcessServer(args.Element as SubmitableElement);
                    break;

                case ProcessFlowEventType.CreateIntrnet:
                    CreateIntrNet(args.Element as SubmitableElement);
                    break;
            }
        }

        /// <summary>
        /// Launch the execution of a set of elements. The elements are all of type
        /// GARRETRA.EG.ProjectElements.Process, and they are given to us in an ArrayList
        /// inside the event arguments.
        /// 
        /// For each element in the list, we prepare it to run, putting it into
        /// the bag of work to be done next. We prepare and submit in two different
        /// steps because we don't want to start running anything until all of the
        /// elements can be submitted.
        /// </summary>
        /// <param name="args">
        /// Holds an ArrayList of 'process' objects. Each 'process' object says what
        /// element we are dealing with.
        /// </param> 
        public void OnProcessRunEvent(object sender, ProcessRunEventArgs args)
        {
            // Submit all of the code as a group, so things run in when they should.
            if (args.Processes != null)
            {
                // Builds the batch in two passes: every element is prepared first and only then is
                // the whole list submitted together. If any element fails preparation, nothing in
                // the group starts.
                ArrayList thisGroup = args.Processes;
                // Holds the processes that passed preparation, in the order they were given; this
                // is the list handed to the submitter.
                ArrayList toBeProcessed = new ArrayList(thisGroup.Count);
                // Records every element whose BeginTask was called, so the finally block can call
                // EndTask on exactly those, whether the method returns early, throws or completes.
                ArrayList runningTaskList = new ArrayList(thisGroup.Count);
                // Keeps the caller's cursor so it can be put back in the finally block, including
                // on the early returns below.
                System.Windows.Forms.Cursor holdCursor = Cursor;
                Cursor = Cursors.WaitCursor;
                try
                {
                    for (int i = 0; i < thisGroup.Count; i++)
                    {
                        GARRETRA.EG.ProjectElements.Process p = (GARRETRA.EG.ProjectElements.Process)thisGroup[i];
                        SubmitableElement codeElement = p.Element as SubmitableElement;
                        StoredProcess storedProcessElement = p.Element as StoredProcess;
                        PublishAction action = p.Element as PublishAction;

                        // A publish action whose publisher reports it is not submittable needs no
                        // preparation step, so it is queued as it is and the preparation below is
                        // skipped.
                        if (action != null && 
                            action.thePublisher != null && 
                            action.thePublisher.IsSubmittable == false)
                        {
                            toBeProcessed.Add(p);
                            continue;
                        }

                        if (codeElement != null)
                        {
                            // BeginTask is called before preparation and the element is recorded
                            // at once, so a failed or refused preparation still gets its EndTask
                            // in the finally block.
                            codeElement.BeginTask();
                            runningTaskList.Add(codeElement);

                            // A null result ends the whole run. No element of the group is
                            // submitted, the cursor is restored and every task begun so far is
                            // ended by the finally block.
                            if (PrepareToRunElement(codeElement, false) == null)
                            {
                                // user must not have been connected 
                                return;
                            }
                            toBeProcessed.Add(p);
                        }
                        else if (storedProcessElement != null)
                        {
                            // Stored processes are prepared without BeginTask, so they are never
                            // added to runningTaskList and never receive EndTask here.
                            if (PrepareToRunElement(storedProcessElement, false) == null)
                            {
                                // user must not have been connected 
                                return;
                            }
                            toBeProcessed.Add(p);
                        }
                    }

                    // Cleared just before Submit because OnElementAdded sets this field while the
                    // batch runs. Only output data produced by this submission can then become the
                    // active data afterwards.
                    _lastOutputDataAdded = null;

                    submitter.Submit(toBeProcessed, project, true);

                    // Output data is made active only after the batch finishes, once it can be
                    // expected to carry its column information. With notification on, the tree and
                    // flow views also select it.
                    if (_lastOutputDataAdded != null)
                    {
                        activeData = _lastOutputDataAdded;
                        UpdateActiveDataCombo(true);
                    }
                }
                catch (ElementException EGPsubmitException)
                {
                    EGMessageBox.Show(EGPsubmitException.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                catch (AddIns.AddInException EGPsubmitException)
                {
                    EGMessageBox.Show(EGPsubmitException.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    Cursor = holdCursor;
                    // Ends every task begun above. An element whose project collection has already
                    // ended is skipped silently; any other ElementException from EndTask
                    // propagates out of the finally block.
                    foreach (SubmitableElement task in runningTaskList)
                    {
                        try
                        {
                            task.EndTask();
                        }
                        catch (ElementException ee)
                        {
                            if (ee.Type != ElementExceptionType.ProjectCollectionAlreadyEnded)
                                throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler to receive events from within the 
        /// GARRETRA.EG.Control.ProjectTreeView
        /// </summary>
        /// <param name="sender">
        /// The ProjectTreeView that sent the event
        /// </param>
        /// <param name="args">
        /// The EGTreeViewEventArgs object that holds all relevant details to process
        /// this event.
        /// </param>
        public void OnProjectTreeViewEvent(object sender, ref EGTreeViewEventArgs args)
        {
            switch (args.EventType)
            {
                case TreeViewEventType.OpenProject:
                    OpenExistingProject(new OpenName(args.Info));
                    break;
                
                case TreeViewEventType.InvokeTask:
                    LaunchTask(new Guid(args.Info));
                    break;

                case TreeViewEventType.AddLocalData:
                    AddExistingLocalItem(new OpenName(args.Info));
                    break;

                case TreeViewEventType.RefreshElement:
                    FlushElementView(args.element);
                    break;

                case TreeViewEventType.ViewOutput:
                    OpenElementView(args.element);
                    break;

                case TreeViewEventType.CreateQueryFromActiveData:
                    CreateQueryFromActiveData();
                    break;

                case TreeViewEventType.PublishElement:
                    OnPublishElement(args.element);
                    break;

                case TreeViewEventType.RunActiveCode:
                    if (args.element is SubmitableElement)
                    {
                        SubmitableElement localCode = (SubmitableElement)args.element;
                        // Set only after BeginTask succeeds, so EndTask is never called for a task
                        // that was not started.
                        bool running = false;
                        try
                        {
                            localCode.BeginTask();
                            running = true;
                            RunElement(localCode, true);
                        }
                        catch (EGException EGex)
                        {
                            if (EGex.ExceptionType != EGExceptionType.TaskCancelled)
                            {
                                throw EGex;
                            }
                        }
                        catch (ElementException ex)
                        {
                            EGMessageBox.Show(ex.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        catch (AddInException ex)
                        {
                            // A network connection failure is reported with the element's server
                            // name. The break leaves the whole switch, and the finally block still
                            // ends the task first. Any other add-in error is rethrown.
                            if (ex.Type == AddIns.ErrorType.NetConnect)
                            {
                                string strMsg = string.Format(resMessages.GetString("ServerConnectionFailed"), localCode.Server);
                                EGMessageBox.Show(this, strMsg, appName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                break;
                            }
                            throw;
                        }
                        finally
                        {
                            if (running)
                            {
                                localCode.EndTask();
                            }
                        }
                    }
                    else if (args.element is StoredProcess)
                    {
                        RunElement((StoredProcess)args.element, true);
                    }
                    else if (args.element is PFD)
                    {
                        // Flushes the open views for the flow's container before the flow view is
                        // given the flow as its active element and run.
                        FlushElementViews(true, args.element.Container);
                        pcsFlowView.ActiveElement = args.element;
                        pcsFlowView.Run();
                    }
                    break;

                case TreeViewEventType.SaveAsActiveNode:
                    SaveAsElement(args.element);
                    break;

                case TreeViewEventType.SaveActiveNode:
                    SaveElement(args.element);
                    break;

                case TreeViewEventType.ExportActiveNode:
                    ExportElement(args.element);
                    break;

                case TreeViewEventType.NodeEditProperties:
                    OnEditProperties(null, null);
                    break;

                case TreeViewEventType.ScheduleElement:
                    OnScheduleElement(args.element);
                    break;

                case TreeViewEventType.CreateProcessFlow:
                    AddNewProcessFlow();
                    break;

                case TreeViewEventType.ActiveElementChanged:
                    // A null element skips all container and active-data tracking, but the flow
                    // view below is still set to null so both views stay in step.
                    if (args.element != null)
                    {
                        bool activeDataChanged = false;
                        string container = String.Empty;

                        // A flow or the project itself acts as its own container. Any other
                        // element uses its Container, or the project ID when that is null or
                        // empty.
                        if (args.element is PFD || args.element is ProjectCollection)
                        {
                            container = args.element.ID;
                        }
                        else
                        {
                            if (args.element.Container != null && args.element.Container != String.Empty)
                            {
                                container = args.element.Container;
                            }
                            else
                            {
                                container = project.ID;
                            }
                        }

                        if (container.CompareTo(activeContainer) != 0)
                        {
                            activeContainer = container;
                        }

                        // Handle active data tracking, in case the item picked is 
                        // an active data item. Notice that in this event, we
                        // don't notify the process view.  That would cause another
                        // event to be generated for the process view expecting to be
                        // told to change to this container.
                        if (args.element is ICanBeInputData)
                        {
                            activeData = args.element;
                            activeDataChanged = true;
                        }

                        // Passing false keeps the active-data update from setting ActiveElement on
                        // the views, which would raise another selection event back into this
                        // handler.
                        if (activeDataChanged)
                        {
                            UpdateActiveDataCombo(false);
                        }
                    }
                    // Mirrors the tree view's selection into the flow view.
                    pcsFlowView.ActiveElement = args.element;                    
                    break;

                case TreeViewEventType.SendMail:
                    SendToMail(args.element);
                    break;

                case TreeViewEventType.SendToWord:
                    SendToWord(args.element);
                    break;

                case TreeViewEventType.SendToExcel:
                    SendToExcel(args.element);
                    break;

                case TreeViewEventType.CreateStoredProcess:
                    CreateStoredProcess(args.element as SubmitableElement);
                    break;

                case TreeViewEventType.CreateIntrnet:
                    CreateIntrNet(args.element as SubmitableElement);
                    break;

                case TreeViewEventType.PreviewElement:
                    OnElementPreview(args.element);
                    break;
                
                case TreeViewEventType.CreateCodeTemplate:                   
                    CreateCodeTemplate(args.element);
                    break;

                case TreeViewEventType.MenuUpdate_QueryDataset:   
                    // The value is passed back through the ref arguments so the tree view can
                    // enable or disable its menu entry.
                    args.Boolean = CanRunSelectedCode();
                    break;

                case TreeViewEventType.CloseProject:
                    CloseProject();
                    break;

                case TreeViewEventType.RunProject:
                    RunProject();
                    break;

                case TreeViewEventType.SynchronizeCodeWithStoredProcess:
                    SynchronizeCodeWithStoredProcessServer(args.element as SubmitableElement);
                    break;

                case TreeViewEventType.WriteCodeToStoredProcess:
                    WriteCodeToStoredProcessServer(args.element as SubmitableElement);
                    break;

                case TreeViewEventType.OpenWithSystemViewer:
                    OpenElementWithSystemViewer(args.element as IOpenWith);
                    break;

                case TreeViewEventType.CreateTransformFromDataset:
                    if (args.element is ExternalFile)
                    {
                        ImportFromElement((ExternalFile)args.element);
                    }
                    break;
            }
        }

        /// <summary>
        /// Hander for events raised by viewers.
        /// </summary>
        /// <param name="sender">
        /// The instance of EG.FileViewers.DataView that sent the event.
        /// </param>
        /// <param name="e">
        /// The EG.FileViewers.DataViewEventArg that fully describes this event.
        /// </param>
        private void OnElementViewEvent(object sender, ElementViewEventArgs e)
        {
            switch (e.EventType)
            {
                case ElementViewEventType.Save:
                    SaveElement(e.Element);
                    break;

                case ElementViewEventType.SaveAs:
                    SaveAsElement(e.Element);
                    break;

                case ElementViewEventType.Export:
                    ExportElement(e.Element);
                    break;

                case ElementViewEventType.Mail:
                    SendToMail(e.Element);
                    break;

                case ElementViewEventType.Office:
                    SendToExcel(e.Element);
                    break;

                case ElementViewEventType.Word:
                    SendToWord(e.Element);
                    break;

                case ElementViewEventType.EditProperties:
                    OnEditProperties(null, null);
                    break;

                case ElementViewEventType.Run:
                    if (e.Element is SubmitableElement)
                    {
                        bool running = false;
                        SubmitableElement th = (SubmitableElement)e.Element;

                        // Unlike the tree and flow handlers, no exception is caught here, so every
                        // failure reaches the caller. The finally block still ends the task if
                        // BeginTask succeeded.
                        try
                        {
                            th.BeginTask();
                            running = true;

                            RunElement(th, true);
                        }
                        finally
                        {
                            if (running)
                            {
                                th.EndTask();
                            }
                        }
                    }
                    break;

                case ElementViewEventType.RunCode:
                    RunSelectedCode();                        
                    break;                                        

                case ElementViewEventType.SelectCodeServer:
                    OnCodeSelectServer(null, null);
                    break;
            }
        }

        private void OnElementViewClosed(object sender, EventArgs e)
        {
            ElementView ev = sender as ElementView;

            if (ev != null)
            {
                // Unhooks both handlers so a closed view no longer raises events into this form. A
                // freshly built delegate removes the subscription because delegates compare equal
                // by target and method.
                ev.ElementViewEvent -= new ElementViewEventHandler(OnElementViewEvent);
                ev.Closed -= new System.EventHandler(OnElementViewClosed);
            }
        }

        /// <summary>
        /// Handler for events where someone has clicked on a task.
        /// </summary>
        /// <param name="sender">
        /// In this case our application object, though we could
        /// acept events from anything that implements our interface.
        /// </param>
        /// <param name="e">
        /// A ClickEventArgs that contains a Guid that identifies
        /// the task that the user clicked on.
        /// </param>
        public void OnTaskListViewClick(object sender, TaskViewEventArgs args)
        {
            LaunchTask(args.TaskGuid);
        }

        public void OnTaskListViewLostFocus(object sender, System.EventArgs args)
        {
            helpView.Message = String.Empty;
        }

        /// <summary>
        /// Hover help for the task list: the task's name, and for a registry task its category
        /// and procedures. OnTaskListViewLostFocus clears it again.
        /// </summary>
        public void OnTaskListViewSelect(object sender, TaskViewEventArgs args)
        {
            string help = null;
            foreach (ArrayList list in new ArrayList[] { m_stdCreateTasks, m_stdOpenTasks, m_stdDataTasks })
            {
                foreach (TaskListView.StandardTaskEntry entry in list)
                {
                    if (entry.guid == args.TaskGuid)
                    {
                        help = entry.name;
                    }
                }
            }
            GARRETRA.EG.AddIns.Management.ISASAddInElementInfo info = (help == null && taskReg != null) ? taskReg.ElementInfo(args.TaskGuid.ToString()) : null;
            if (info != null)
            {
                GARRETRA.EG.AddIns.Management.ISASAddInCultureInfo names = info.CultureInfo(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
                help = names.FriendlyName + Environment.NewLine + names.TaskCategory + Environment.NewLine + info.ProcsUsed;
            }
            helpView.Message = help;
        }

        /// <summary>
        /// Launch the specified UI Task
        /// </summary>
        /// <param name="taskGuid">
        /// The identifier for the Task to be run.
        /// </param>
        public void LaunchTask(Guid taskGuid)
        {
            if (taskGuid == createCodeGuid)
            {
                AddNewCode();
            }
            else if (taskGuid == createNoteGuid)
            {
                AddNewNote();
            }
            else  if (taskGuid == createDataGuid)
            {
                AddNewData();
            }
            else if (taskGuid == createQueryGuid)
            {
                // With no active data set, the query task falls back to an empty query instead of
                // one based on data.
                if (activeData == null)
                {
                    CreateQueryEmpty();
                }
                else
                {
                    CreateQueryFromActiveData();
                }
            }
            else if (taskGuid == createQueryEmptyGuid)
            {
                CreateQueryEmpty();
            }
            else if (taskGuid == createProcessFlowGuid)
            {
                AddNewProcessFlow();
            }
            else if (taskGuid == openFromMyComputerGuid)
            {
                OnFileOpenLocalFile(null, null);
            }
            else if (taskGuid == openFromGARRETRAServerGuid)
            {
                OnFileOpenServer(null, null);
            }
            else if (taskGuid == openOLAPCubeGuid)
            {
                OnFileOpenOLAPCube(null, null);
            }
            else if (taskGuid == openExchangeGuid)
            {
                OnFileOpenFromExchange(null, null);
            }
            else if (taskGuid == openOLEDBGuid)
            {
                OnFileOpenFromOLEDB(null, null);
            }
            else if (taskGuid == openODBCGuid)
            {
                OnFileOpenFromODBC(null, null);
            }
            else if (taskGuid == dataAppendTableGuid)
            {
                OnDataAppendTable(null, null);
            }
            else
            {
                // Any task without a dedicated handler is added using the current active data as
                // its input, which may be null.
                AddTask(taskGuid, activeData);
            }
        }

        /// <summary>
        /// Handler to receive event when an object has finished being dragged to
        /// some element in the current Project.  These Drag and Drop events
        /// are enabled when LocalData items, Remote Server items, or Element items
        /// are dropped onto the Project Tree View control.
        /// </summary>
        /// <param name="sender">
        /// The Project Tree View control that has detected a Drop event.
        /// </param>
        /// <param name="ea">
        /// A <see cref="GARRETRA.EG.ProjectElements.ProjectCollectionEventArgs">ProjectCollectionEventArgs</see> object that 
        /// contain all of the information that describes the event
        /// </param>
        private void OnObjectDropped(object sender, ProjectCollectionEventArgs ea)
        {
            Debug.Assert(null != ea);

            GARRETRA.EG.ProjectElements.Element dropToElement = ea.element;

            //Store the old active container in a local variable to restore it later.
            string currentParent = activeContainer;
            activeContainer = dropToElement.ID;

            // True means a local file was dropped; false means a server item or an element was
            // dropped.
            if (ea.Boolean)
            {
                // Local File Object was dropped.
                string localFileInfo = ea.Info;

                App.Util.AddExistingItem(new OpenName(localFileInfo), OpenAs.Auto);
            }
            else
            {
                // Remote Server File or Element Object dropped
                string serverObjectInfo = ea.Info;

                GARRETRA.EG.SDS.Model.OpenName serverItemInfo = new GARRETRA.EG.SDS.Model.OpenName(serverObjectInfo);

                // Server items in the Local namespace are added by name, as local files are; the
                // rest are resolved to server objects.
                if (serverItemInfo.Namespace == OpenName.eNamespace.Local)
                {
                    App.Util.AddExistingItem(new OpenName(serverObjectInfo), OpenAs.Auto);
                }
                else
                {
                    AddSDSObjectToProject(serverItemInfo.SDSObject);
                }
            }

            // Restore the old active parent to the original value.
            activeContainer = currentParent;
        }

        /// <summary>
        /// Handler to receive events when an Element has been inserted into the current
        /// project.  This could have occurred after AddLocalData(), or after 
        /// the AddRemoteData() occurs.  In either case we need think about introducing
        /// what just got put into the project to those entities that might need to 
        /// know.
        /// 
        /// While we are at it, this would also be a good time to introduce the object
        /// to the rest of the world.
        /// </summary>
        /// <param name="sender">
        /// The Project Collection that has had an item added to it.  Normally this instance
        /// will be the ProjectCollection.
        /// </param>
        /// <param name="ea">
        /// The ProjectCollectionEventArgs that describes the event.  This object
        /// contains a reference to the element that has been added.
        /// </param>
        private void OnElementAdded(object sender, ProjectCollectionEventArgs ea)
        {
            if (ea != null &&
                ea.element is ICanBeInputData)
            {
                // If the newly inserted element could be a target of computation, then
                // we might as well make it the new active data item.  

                OutputData temp = ea.element as OutputData;
                // Output data is not made active at once. It is stored so that OnProcessRunEvent
                // can make it active after the current batch, when its column information is
                // expected to be present.
                if (temp != null)
                {
                    // Need to add it later, on the next ProcessBatch, so that we can be sure
                    // it's populated with column information.

                    _lastOutputDataAdded = temp;

                    return;
                }

                // Any other input-capable element becomes the active data straight away, and the
                // views are told to select it.
                activeData = ea.element;
                UpdateActiveDataCombo(true);
            }
        }

        /// <summary>
        /// We are about to delete the specified collection of elements.
        /// Inform the user to this fact and offer them a chance to save changes
        /// to elements they might be editing but haven't saved yet.
        /// </summary>
        /// <param name="sender">
        /// The ProjectCollection that is about to rid itself of some Elements.
        /// </param>
        /// <param name="ea">
        /// The about to be removed object.
        /// </param>
        private void OnElementToBeDeleted(object sender, ref ProjectCollectionEventArgs ea)
        {
            // When the prompt is enabled, a true result from the prompt sets Cancel, and the
            // project keeps the elements.
            if (promptToBeDeleted)
            {
                ea.Cancel = PromptCancelDeleteElements(ea.ElementList);
            }
        }

        /// <summary>
        /// We have just removed an element from the project collection.  We need to
        /// inform anyone that might have a need to know.  An example might the active
        /// data item moving on to the next one.  Or the handling of the closing of the
        /// associated DataView.
        /// 
        /// </summary>
        /// <param name="sender">
        /// The ProjectCollection that has just removed an item.  We could not see
        /// this event with elements contained inside sub-elements, say to the ArchiveOutputData.
        /// </param>
        /// <param name="ea">
        /// The removed Element.  Make sure this is not a 'null'.  
        /// </param>
        private void OnElementRemoved(object sender, ProjectCollectionEventArgs ea)
        {
            if (ea != null)
            {
                // Closes any open view of the removed element so it does not show an element that
                // is gone.
                ElementView ev = FindElementViewEx(ea.element);

                if (ev != null)
                {
                    ev.Close();
                }

                // If this was an input data element, handle the case where the active data use to point to this one.
                if (ea.element is ICanBeInputData)
                {
                    // The active data moves to the first input data that is still available, or to
                    // null when none is left. The combo rebuild then re-selects it in the views.
                    System.Collections.ArrayList inputElements = project.GetAvailableInputData();
                    if (inputElements.Count > 0)
                    {
                        activeData = inputElements[0] as Element;
                    }
                    else
                    {
                        activeData = null;
                    }

                    UpdateActiveDataCombo(true);
                }
            }
        }

        private void OnElementRenamed(object sender, ProjectCollectionEventArgs arg)
        {
            if (arg != null)
            {
                // If the renamed element is a shortcut, we need to get back the reference element
                // to find it's view (if one exists).
                Element e;
                // A shortcut has no view of its own, so the view is looked up through the element
                // it refers to. The caption still takes the shortcut's label.
                if (arg.element.Type == ElementType.ShortCutToElement)
                {
                    ShortCutToElement sc = arg.element as ShortCutToElement;
                    e = sc.ReferenceElement;
                }
                else
                {
                    e = arg.element;
                }

                // We need to ensure that any views displaying this element are renamed as well.
                ElementView ev = FindElementView(e);

                if (ev != null)
                {
                    ev.Text = arg.element.Label;
                }

                // If this was an input data element, handle the need for a change in the active data combo.
                if (arg.element is ICanBeInputData)
                {
                    // Rebuilds the combo so its entries show the new label.
                    UpdateActiveDataCombo(true);
                }
            }

        }

        private void OnProjectBeingSaved(object sender, ProjectCollectionEventArgs ea)
        {
            XmlTextWriter xWriter = ea.xWriter;

            if (xWriter != null)
            {
                // Writes <MAINFORM_TAG><ActiveData>id</ActiveData></MAINFORM_TAG>. The ActiveData
                // child is left out when nothing is active, so the element is empty on reload.
                xWriter.WriteStartElement(MAINFORM_TAG);
                //Save the active data. 

                if (activeData != null)
                {
                    xWriter.WriteElementString("ActiveData", activeData.ID);
                }

                xWriter.WriteEndElement();
            }

        }

        public void OnProjectOpening(object sender, ProjectCollectionEventArgs ea)
        {
            XmlNode xNode = ea.xNode;

            // Cleared first, so a project saved without an active-data entry opens with none,
            // rather than keeping the previous project's choice.
            activeData = null;

            if (xNode != null)
            {
                XmlNode ourNode = xNode[MAINFORM_TAG];
                if (ourNode != null)
                {
                    XmlElement activeDataNode = ourNode["ActiveData"];
                    if (activeDataNode != null)
                    {
                        // Looks up the element by the ID stored at save time. If no element
                        // matches, the combo rebuild falls back to the first available input data.
                        activeData = project.GetElement(activeDataNode.InnerText);

                        prjTreeView.ActiveData = activeData as ICanBeInputData;
                        UpdateActiveDataCombo(true);
                    }
                }
            }

        }

        #endregion

        #region IEGStudioCallback Members

        private void OnCanDownloadBigFile(object sender, DownloadCancelEventArgs e)
        {
            // Raised from a non-UI thread during downloads. Invoke runs the handler on the UI
            // thread and waits for it, so the caller sees the Cancel value set here once Invoke
            // returns.
            if (InvokeRequired)
            {
                DownloadCancelEventHandler downloadCancel = new DownloadCancelEventHandler(OnCanDownloadBigFile);
                object[] args = { sender, e };
                Invoke(downloadCancel, args);
                return;
            }

            string message = resStrings.GetString("LargeFileWarning");
            // The warning text is a format string that receives the file size in bytes.
            message = String.Format(message, e.Bytes);
            DialogResult result = EGMessageBox.Show(this, message, appName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // Cancel is set explicitly both ways, so only a No answer stops the download.
            if (result == DialogResult.No)
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }

            return;

        }

        #endregion

        #region DataSet Menu

        /// <summary>
        /// Rebuilds the active-data menu from the project's available input data and makes sure
        /// activeData points to one of those items, or is null. NotifyViews also makes the tree and
        /// flow views select it.
        /// </summary>
        internal void UpdateActiveDataCombo(bool NotifyViews)
        {
            // With no project, the menu is emptied and disabled. The Tag list is not touched on
            // this path.
            if (project == null)
            {
                mnuDataActiveData.TextBoxValue = "";
                mnuDataActiveData.ChoiceList.Clear();
                mnuDataActiveData.Enabled = false;
                return;
            }

            // The Tag holds the element IDs in the same order as ChoiceList, so index i in one
            // matches index i in the other.
            System.Collections.ArrayList activeDataIdList = (System.Collections.ArrayList)mnuDataActiveData.Tag;

            activeDataIdList.Clear();
            mnuDataActiveData.TextBoxValue = String.Empty;
            mnuDataActiveData.ChoiceList.Clear();

            if (project != null)
            {
                string parent;

                foreach (Element e in project.GetAvailableInputData())
                {
                    parent = e.Container;
                    if (parent == null || parent == String.Empty)
                    {
                        parent = project.ID;
                    }

                    // IDs and labels are added together to keep the two lists index-aligned.
                    activeDataIdList.Add(e.ID);
                    mnuDataActiveData.ChoiceList.Add(e.ParentedLabel);
                }

                // With no active data, or one that is no longer available, the first available
                // input data is chosen. An empty project leaves activeData null.
                if (activeData == null)
                {
                    if (activeDataIdList.Count > 0)
                    {
                        activeData = project.FindInputData((string)activeDataIdList[0]) as Element;
                    }
                }
                else
                {
                    if (!activeDataIdList.Contains(activeData.ID))
                    {
                        activeData = null;

                        if (activeDataIdList.Count > 0)
                        {
                            activeData = project.FindInputData((string)activeDataIdList[0]) as Element;
                        }
                    }
                }

                // With nothing to select, the menu stays disabled and the views are not notified.
                if (activeData == null)
                {
                    mnuDataActiveData.Enabled = false;
                    return;
                }

                mnuDataActiveData.Enabled = true;
                mnuDataActiveData.TextBoxValue = activeData.ParentedLabel;

                // Callers that are already handling a selection event pass false, so the views are
                // not told to select the data again and no event loop starts.
                if (NotifyViews)
                {
                    prjTreeView.ActiveElement = activeData;
                    pcsFlowView.ActiveElement = activeData;
                }
            }
            else
            {
                mnuDataActiveData.Enabled = false;
            }
        }

        #endregion

        #region Special-Use methods and events

        private void LaunchImportTask()
        {
            // The import task is added without input data, whatever the active data is.
            AddTask(createImportGuid, null);
        }

        #endregion

    }
}
