/*
 * Creates tasks, new project items, stored process and IntrNet definitions and process flows for
 * the main window, and saves elements or saves them under a new path. Most entry points first make
 * sure a project is open through OpenNewProject, then build an element in activeContainer, add it
 * to project and often open its view. AddTask turns its input into a shortcut in the active
 * container before it begins and shows the task, and AddTaskExternal sets activeContainer only for
 * the length of that call. The stored process and IntrNet methods copy an element's settings into
 * a record that a wizard edits by ref, and write the settings back only for success results. The
 * Write and Synchronize methods pass the parent element's submit code through each child's
 * settings.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using GARRETRA.EG.SDS.Model;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.Controls;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.Utilities;
using System.Resources;
using GARRETRA.EG.SDS.Metadata;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;
using System.Diagnostics;

using GARRETRA.EG.AddIns;
using GARRETRA.EG.Controls.StyleEditor;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.DataAccess.OpenDialogs;
using System.Collections.Specialized;
using System.Text;
using StoredProcess = GARRETRA.EG.ProjectElements.StoredProcess;
namespace GARRETRA.EG.SEGuide
{
    public partial class MainForm : System.Windows.Forms.Form, IDataModelFactory
    {
        #region Add ons and Tasks
        /// <summary>
        /// Builds a task for taskGuid (an ImportTask when it equals createImportGuid), resolves its
        /// input data, begins it, adds it to the project and shows it; a Cancel result removes it
        /// again and a Run result runs it. Without inputData, a file dialog supplies the input, and
        /// an empty choice ends the call with nothing added.
        /// </summary>
        private void AddTask(System.Guid taskGuid, Element inputData)
        {
            EGTask task = null;
            Cursor oldCursor = Cursor.Current;
            // Set only when this call adds a shortcut for an OutputData's data set, so that a
            // cancelled task can also remove that shortcut.
            bool createInput = false;

            //show the open or new project dialog
            if (project == null && (!OpenNewProject()))
            {
                return;
            }

            // Lets the finally block call EndTask only when BeginTask has run, so every early
            // return before that point skips it.
            bool didBeginTask = false;

            try
            {
                //create the task
                if (taskGuid != createImportGuid)
                {
                    // Ordinary tasks are created from their guid alone and start in the active
                    // container; input data is attached further down.
                    task = new EGTask(taskGuid, activeContainer, project);
                }
                else
                {
                    // The import task receives inputData directly, and it may still be null here.
                    task = new ImportTask(inputData, activeContainer, project);
                }

                if (task.RequiresData)
                {
                    //get input data if not given

                    if (inputData == null)
                    {
                        //show an open file dialog
                        
                        string inputPath = string.Empty;
                       
                        // Import tasks and other tasks use different open dialogs. A null path
                        // means the user cancelled; the return still runs the finally block, which
                        // restores the cursor and skips EndTask.
                        if (task is ImportTask)
                        {
                            if ((inputPath = GetImportInputFileName()) == null)
                                return;
                        }
                        else if ((inputPath = GetTaskInputFileName()) == null)
                            return;
                        

                        bool alreadyInProject = false;

                        // inputPath is a data file and not a text / html file
                        if (App.Util.IsDataFile(inputPath) &&
                            !App.Util.IsTextFile(inputPath) &&
                            !App.Util.IsHtmlFile(inputPath))
                        {

                            // Data files that are neither text nor HTML are added as project data
                            // and become the task input.
                            inputData = AddExistingData(new GARRETRA.EG.Utilities.OpenName(inputPath), ref alreadyInProject, false);
                            
                        }
                        else // otherwise do an addexistingitem (external file) on it
                        {
                            // Any other file is added as an existing item, and only an
                            // ExternalFile result is turned into input through ImportFromElement.
                            Element el = App.Util.AddExistingItem(new GARRETRA.EG.Utilities.OpenName(inputPath), OpenAs.Auto);
                            if (el is ExternalFile)
                            {
                                inputData = ImportFromElement((ExternalFile)el);
                            }

                            // For the import guid the work ends once the file is added; the
                            // ImportTask built above is never begun or added to the project.
                            if (taskGuid == createImportGuid)
                                return;
                        }
                    }

                    if (inputData != null)
                    {
                        // A cube is not used directly; the slice it creates becomes the input
                        // instead.
                        if (inputData.Type == ElementType.Cube)
                        {
                            Cube cube = (Cube)inputData;
                            inputData = cube.CreateSlice();
                        }

                        // For OutputData the input becomes a shortcut to its underlying data set
                        // in the active container. The first existing shortcut whose Container
                        // matches is reused, and only when there is none is a new one added.
                        if (inputData.Type == ElementType.OutputData)
                        {
                            GARRETRA.EG.ProjectElements.Data rawData = ((OutputData)inputData).DataSet;
                            ArrayList shortCutElements = rawData.ShortCutElements;
                            ShortCutToData foundShortCut = null;
                            foreach (ShortCutToData shortCutData in shortCutElements)
                            {
                                if (shortCutData.Container == this.activeContainer)
                                {
                                    foundShortCut = shortCutData;
                                    break;
                                }
                            }

                            // no existing short cut to the input data in this container, so add one
                            if (foundShortCut == null)
                            {
                                try
                                {
                                    // The new shortcut lands in the active container, and
                                    // createInput records that it belongs to this call.
                                    foundShortCut = project.AddData(rawData, false, this.activeContainer);
                                    createInput = true;
                                }
                                catch (ElementException eex)
                                {
                                    // An AlreadyMember error still carries the existing element,
                                    // so that element is used as the shortcut. Every other error
                                    // type goes on to the outer ElementException handler, which
                                    // shows the message.
                                    if (eex.Type == GARRETRA.EG.ProjectElements.ElementExceptionType.AlreadyMember)
                                    {
                                        foundShortCut = eex.EGElement as ShortCutToData;
                                    }
                                    else
                                        throw eex;
                                }
                            }
                            // If no shortcut could be found or made, the OutputData itself stays
                            // as the input.
                            if (foundShortCut != null)
                                inputData = foundShortCut;
                        }

                        // if input data is shortcut in wrong container, add another immediately
                        ShortCutToData sc = inputData as ShortCutToData;
                        // A shortcut that lives in another container is swapped for input the
                        // active container already holds. When there is none, a new shortcut to
                        // the referenced Data is added there. Non-shortcut input from another
                        // container does not move; the task moves to that container instead.
                        if (sc != null && sc.Container != this.activeContainer)
                        {
                            ICanBeInputData foundInput = FindInputDataInContainer(sc, this.activeContainer);
                            if (foundInput != null)
                            {
                                inputData = (Element)foundInput;
                            }
                            else
                            {
                                Data dataToDupe = sc.ReferenceElement as Data;
                                if (dataToDupe != null)
                                {
                                    inputData = project.AddData(dataToDupe, false, this.activeContainer);
                                }

                            }
                        }
                        else if (inputData.Container != this.activeContainer)
                            task.Container = inputData.Container;

                        // This point is reached only with non-null input, which is now in the
                        // task's container.
                        task.AddInputData((ICanBeInputData)inputData);
                    }
                }

                // wont be any input data if user cancelled the open dialog
                if (task.RequiresData && task.InputData.Count <= 0)
                    return;

                // The wait cursor is set only after every dialog has closed, so the dialogs show
                // the normal cursor.
                Cursor.Current = Cursors.WaitCursor;

                task.BeginTask();
                // Set right after BeginTask, so that a failure in any later step still pairs it
                // with EndTask in finally.
                didBeginTask = true;

                // add the task to the project collection
                project.AddElement(task);

                // The task is added before it is shown, so a cancel has to delete it from the
                // project again.
                task.CanICloseNowCallback = new CanICloseNow(this.CanICloseNowCallback);

                // finish up
                ShowResult result = task.Show(this);
                if (result == ShowResult.Cancel)
                {
                    // promptToBeDeleted is cleared while the task, and any shortcut this call
                    // created, are deleted, and it is set to true again afterwards.
                    promptToBeDeleted = false;
                    project.DeleteItem(task);

                    // Inputs that were already in the project before this call are never deleted
                    // here; only a shortcut added above is.
                    if (createInput)
                    {
                        project.DeleteItem(inputData);
                    }

                    promptToBeDeleted = true;
                }
                else if (result == ShowResult.Run)
                    this.RunElement(task, true);
            }
            catch (ElementException exp)
            {
                // ElementException and SDSException are handled the same way: the message is
                // shown, and the task is removed if it had already reached the project. Any other
                // exception goes to the caller once finally has run.
                EGMessageBox.Show(exp.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (task != null && project.ContainsElement(task))
                    project.DeleteItem(task);
            }
            catch (SDS.SDSException sdsException)
            {
                EGMessageBox.Show(sdsException.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (task != null && project.ContainsElement(task))
                    project.DeleteItem(task);
            }
            finally
            {
                // Runs on every exit path, including the early returns after a cancelled dialog.
                if (task != null)
                {
                    if (didBeginTask)
                        task.EndTask();
                }
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Addins can call this method to run tasks.
        /// </summary>
        /// <param name="taskGuid">A globally unique identifier for the task.</param>
        /// <param name="container">The container the task is added to.</param>
        /// <param name="inputData">The input data for the task.</param>
        internal void AddTaskExternal(System.Guid taskGuid, string container, Element inputData)
        {
            // Saves the current container so it can be restored in finally, even when AddTask
            // throws. While the call runs, the passed container is the default one that tasks and
            // shortcuts are created in.
            String tmpContainer = activeContainer;
            try
            {
                this.activeContainer = container;
                this.AddTask(taskGuid, inputData);
            }
            finally
            {
                this.activeContainer = tmpContainer;
            }
        }
        #endregion Add ons and Tasks

        #region Add New
        /// <summary>
        /// Adds a new data element to the project
        /// </summary>
        private void AddNewData()
        {
            //show the open or new project dialog
            if (project == null && (!OpenNewProject()))
                return;


            // OpenNewProject may return true and still leave project null, so project is checked
            // again.
            if (project != null)
            {
                try
                {
                    string server = project.DefaultServer;
                    // This Data only supplies the save filters and the default label; the element
                    // actually added comes from the location the user picks.
                    Data data = new Data(server, project, project.GetDefaultDataName());
                    using (SDSDialog sd = new SDSDialog(SDSDialog.DialogType.Save))
                    {
                        sd.Filter = this.filters.GetSaveAsFilters(data);
                        sd.FilterIndex = 0;

                        sd.ShowStoredProcess = false;
                        sd.ShowBinders = false;
                        sd.ShowServers = true;
                        // The dialog offers servers but no stored processes, no binders and no
                        // file navigation, so the new data can only be placed in a server library.
                        sd.NoFileNavigation();
                        sd.FileName = data.Label;
                        sd.Title = resStrings.GetString("Newdatalocation");
                        sd.Icon = new Icon(this.GetType(), "Resources.egapp.ico");
                        // The dialog opens at the server's WORK library; for a server named Local
                        // this gives GARRETRA:\Library\Local\WORK.
                        sd.DisplayLocation =
                            String.Format("GARRETRA:\\Library\\{0}\\{1}", data.Server, "WORK");

                        if (sd.ShowDialog() == DialogResult.OK)
                        {
                            // Only the first chosen name is used, and its first data element
                            // becomes the new data.
                            ArrayList openObjects = GetDataElementsFromOpenName(sd.OpenNames[0]);
                            Data newData = openObjects[0] as Data;
                            // The new data is marked as new before it is added to the project.
                            newData.IsNewData = true;

                            try
                            {
                                project.AddData(newData, true, activeContainer);
                            }
                            catch (ElementException ee)
                            {
                                // When the data is already a member, its open view is closed and a
                                // fresh view is opened, so the view shows the data again instead
                                // of a duplicate being added.
                                if (ElementExceptionType.AlreadyMember == ee.Type)
                                {
                                    // close the element view
                                    ElementView ev = FindElementViewEx(newData);
                                    if (ev != null)
                                        ev.Close();

                                    // reopen the data
                                    this.OpenElementView(newData);
                                }
                                else
                                    throw ee;
                            }
                        }
                    }
                }
                catch (ElementException ex)
                {
                    // Every ElementException raised above ends here, including the ones rethrown
                    // from the inner handler, and is shown as an error.
                    EGMessageBox.Show(ex.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Adds a new note to the project
        /// </summary>
        private void AddNewNote()
        {
            // show the open or new project dialog
            if (project == null && (!OpenNewProject()))
                return;


            if (project != null)
            {
                Note noteElement;
                // With an element selected in the project tree, the note is tied to that element;
                // otherwise it stands alone in the active container.
                Element activeElement = this.prjTreeView.ActiveElement;

                if (activeElement != null)
                    noteElement = new Note(activeElement, project.GetDefaultNoteName(), activeContainer);
                else
                    noteElement = new Note(project.GetDefaultNoteName(), activeContainer);

                // The note is added to the project before its view is opened.
                project.AddElement(noteElement);
                OpenElementView(noteElement);
            }
        }

        /// <summary>
        /// Adds a new Stored Process definition to the project
        /// </summary>
        private void AddNewStoredProcess()
        {
            // show the open or new project dialog
            if (project == null && (!OpenNewProject()))
                return;

            if (project != null)
            {
                // create a new StoredProcess element
                string defaultLabel = project.GetDefaultStoredProcessName();
                // The new element is not added to the project here. CallStoredProcessUI adds it
                // only when the wizard ends with a success result, so a cancelled wizard leaves
                // the project unchanged.
                StoredProcess spElement = new StoredProcess(defaultLabel, activeContainer);

                CallStoredProcessUI(spElement);
            }
        }

        /// <summary>
        /// Adds a new Stored Process defintion from an existing StoredProcess
        /// </summary>
        /// <param name="spBroker">Stored Process definition object from the metadata of the default repository</param>
        private void AddExistingStoredProcess(SDS.Model.StoredProcess spBroker)
        {
            // show the open or new project dialog
            if (project == null && (!OpenNewProject()))
                return;

            if (project != null)
            {
                // create a new StoredProcess element
                StoredProcess spElement = new StoredProcess(spBroker.Name, activeContainer);
                // The element is added to the project first, and then the repository ID and open
                // name of the existing stored process are copied onto it. No wizard is shown on
                // this path.
                project.AddElement(spElement);
                spElement.StoredProcessID = spBroker.ID;
                spElement.OpenName = spBroker.OpenName;
            }
        }
        #endregion Add New

        #region Saving/Loading StoredProcess

        /// <summary>
        /// Wraps a submittable element in a new StoredProcess and runs the wizard on it. A null
        /// element is rejected with ArgumentException before anything is created.
        /// </summary>
        private void CreateStoredProcess(SubmitableElement element)
        {
            if (element == null)
                throw new ArgumentException("SubmitableElement is null", "element");

            StoredProcess spElement = new StoredProcess(element);
            CallStoredProcessUI(spElement);
        }

        private void EditStoredProcess(StoredProcess element)
        {
            CallStoredProcessUI(element);
        }

        /// <summary>
        /// Fills the wizard's data record from the element and from its parent, shows the stored
        /// process wizard, and on a success result writes the edited values back to the element,
        /// the project and the options. The wizard result is returned either way.
        /// </summary>
        private GARRETRA.EG.StoredProcesses.UI.EStoredProcessManagerResult CallStoredProcessUI(StoredProcess element)
        {
            GARRETRA.EG.StoredProcesses.UI.StoredProcessManager spManager = new GARRETRA.EG.StoredProcesses.UI.StoredProcessManager();
            
            GARRETRA.EG.StoredProcesses.UI.EStoredProcessManagerResult result;
            // data is used without new, so each of its fields is assigned below before it is
            // passed by ref; this is why fields that have no value are set to null explicitly.
            GARRETRA.EG.StoredProcesses.UI.StoredProcessManagerData data;
            data.StoredProcessName = element.Label;
            data.UIDefaultValues = this.options.StoredProcessUIDefaults;
            data.GARRETRACode = string.Empty;
            // Null settings, ID and open name are sent to the wizard as empty strings.
            data.SerializedStoredProcessSettings = element.Settings == null ? "" : element.Settings;

            data.StoredProcessID = (element.StoredProcessID == null ? "" : element.StoredProcessID);
            data.OpenName = (element.OpenName == null ? "" : element.OpenName);
            SubmitableElement parentElement = null;
            data.InputDataSources = null;
            data.OutputDataSources = null;
            data.Task = null;

            // The parent's code, input data, expected outputs and add-in task are passed to the
            // wizard only when the parent resolves to a SubmitableElement.
            if (element.Parent != null)
            {
                parentElement = project.GetElement(element.Parent) as SubmitableElement;

                if (parentElement != null)
                {
                    // If reading the parent's values fails, the failure is traced, a message is
                    // shown and Error is returned without the wizard being shown.
                    try
                    {
                        data.GARRETRACode = parentElement.SubmitString;
                        data.InputDataSources = parentElement.InputData;
                        data.OutputDataSources = new ArrayList();

                        EGTask egTask = parentElement as EGTask;
                        if (egTask != null && egTask.Consumer != null)
                            data.Task   = egTask.Consumer.AddInTask;
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine("Create Stored Process failed: " + e.ToString());
                        EGMessageBox.Show(resStrings.GetString("CreateStoredProcessFailed"));
                        return GARRETRA.EG.StoredProcesses.UI.EStoredProcessManagerResult.Error;
                    }

                    // OutputDataSources was created inside the try, so the open names of the
                    // expected outputs can be appended here.
                    foreach (DataInfo dataInfo in parentElement.ExpectedOutputData)
                        data.OutputDataSources.Add(dataInfo.OpenName);
                }
            }

            // Ensure SP element has a name.
            if (data.StoredProcessName == null || data.StoredProcessName.Length == 0)
                data.StoredProcessName = project.GetDefaultStoredProcessName();

            // The static callback is set again before every wizard, so the wizard always uses
            // PublishHelper.ShowAddCodeDialog for new items.
            GARRETRA.EG.StoredProcesses.UI.StoredProcessManager.GetNewItemsCallback
                = new GARRETRA.EG.StoredProcesses.UI.NewItemsAdder(PublishHelper.ShowAddCodeDialog);
            result = spManager.ShowStoredProcessWizard(ref data);
           
            // Pending window messages are processed after the wizard closes and before the project
            // is changed.
            Application.DoEvents();

            // Success, PublishTo and Publish keep the edits. Any other result, Error included,
            // leaves the element untouched and, for a new element, outside the project.
            if (result == GARRETRA.EG.StoredProcesses.UI.EStoredProcessManagerResult.Success
                || result == GARRETRA.EG.StoredProcesses.UI.EStoredProcessManagerResult.PublishTo
                || result == GARRETRA.EG.StoredProcesses.UI.EStoredProcessManagerResult.Publish)
            {
                element.Settings = data.SerializedStoredProcessSettings;
                element.StoredProcessID = data.StoredProcessID;
                element.OpenName = data.OpenName;

                this.options.StoredProcessUIDefaults = data.UIDefaultValues;

                // An element with no ProjectCollection, such as one made by AddNewStoredProcess or
                // CreateStoredProcess, is added now; an element being edited is already in the
                // project.
                if (element.ProjectCollection == null)
                    project.AddElement(element);
                // The project performs the rename so that the new name goes through
                // project.RenameElement.
                if (data.StoredProcessName != element.Label)
                    project.RenameElement(element, data.StoredProcessName);

                // Only a CodeTask parent can take the code edited in the wizard, and the user is
                // asked first whether the code should be replaced.
                CodeTask ct = parentElement as CodeTask;

                if (ct != null)
                {
                    if (ct.SubmitString != data.GARRETRACode)
                    {
                        //ask user about code changed
                        if (System.Windows.Forms.DialogResult.Yes
                            == EGMessageBox.Show(this.resStrings.GetString("StoredProcessUpdateCode"), this.appName, MessageBoxButtons.YesNo))
                        {
                            ct.SubmitString = data.GARRETRACode;
                        }
                    }
                }

                // Publish also runs the stored process element once it has been saved.
                if (result == GARRETRA.EG.StoredProcesses.UI.EStoredProcessManagerResult.Publish)
                    RunElement(element, true);
            }
            return result;
        }

        /// <summary>
        /// Writes the code associated with an element to its auto-saved
        /// Stored Processes on the repository server. If there are no
        /// syncronized Stored Processes, typically none are created at
        /// this time.
        /// </summary>
        /// <param name="se">A SubmitableElement from which to get
        /// the synchronized Stored Process children.</param>
        private void WriteCodeToStoredProcessServer(SubmitableElement se)
        {
            // The element's current code is written into each StoredProcess child. The wizard
            // manager updates each child's serialized settings by ref, and those settings are
            // stored back. The element's own code is not changed, and children of other types are
            // skipped.
            if (se != null && se.CanWriteCodeToStoredProcessServer)
            {
                String garretraCode = se.SubmitString;
                GARRETRA.EG.StoredProcesses.UI.StoredProcessManager spManager
                    = new GARRETRA.EG.StoredProcesses.UI.StoredProcessManager();
                System.Collections.ArrayList children = se.StoredProcessChildren;

                foreach (Element child in children)
                {
                    StoredProcess storedProcessElementChild = child as StoredProcess;
                    if (storedProcessElementChild != null)
                    {
                        string serializedStoredProcessSettings = storedProcessElementChild.Settings;

                        // The child's open name and repository ID tell the manager which stored
                        // process receives the code.
                        spManager.SetStoredProcessCode(
                            storedProcessElementChild.OpenName,
                            storedProcessElementChild.StoredProcessID,
                            garretraCode,
                            ref serializedStoredProcessSettings);

                        storedProcessElementChild.Settings = serializedStoredProcessSettings;
                    }
                }
            }
        }

        /// <summary>
        /// Synchronizes the code associated with an element to its auto-saved
        /// Stored Process on the repository server. 
        /// </summary>
        private void SynchronizeCodeWithStoredProcessServer(SubmitableElement se)
        {
            // Unlike the write path, the code is passed by ref through each StoredProcess child in
            // turn, so each child sees the code as the previous one left it. The final code is
            // stored back on the element even when there are no children.
            if (se != null && se.CanSynchronizeCodeWithStoredProcessServer)
            {
                String garretraCode = se.SubmitString;
                GARRETRA.EG.StoredProcesses.UI.StoredProcessManager spManager
                    = new GARRETRA.EG.StoredProcesses.UI.StoredProcessManager();

                System.Collections.ArrayList children = se.StoredProcessChildren;

                foreach (Element child in children)
                {
                    StoredProcess storedProcessElementChild = child as StoredProcess;
                    if (storedProcessElementChild != null)
                    {
                        String serializedStoredProcessSettings = storedProcessElementChild.Settings;

                        spManager.SynchronizeCode(
                            storedProcessElementChild.OpenName,
                            storedProcessElementChild.StoredProcessID,
                            ref garretraCode,
                            ref serializedStoredProcessSettings);

                        storedProcessElementChild.Settings = serializedStoredProcessSettings;
                    }
                }

                se.SubmitString = garretraCode;
            }
        }
        #endregion Saving/Loading StoredProcess

        #region Saving/Loading IntrNet
        /// <summary>
        /// Wraps a submittable element in a new IntrNet and runs its wizard; a null element is
        /// rejected before anything is created.
        /// </summary>
        private void CreateIntrNet(SubmitableElement element)
        {
            if (element == null)
                throw new ArgumentException("SubmitableElement is null", "element");

            IntrNet intrNet = new IntrNet(element);
            CallIntrNetManager(intrNet);
        }

        private void EditIntrNet(IntrNet intrNet)
        {
            CallIntrNetManager(intrNet);
        }

        /// <summary>
        /// Fills a RemoteAppIntrNetData from the IntrNet and its parent, shows the IntrNet wizard,
        /// and on PublishTo or Success stores the results. If the parent does not resolve to a
        /// SubmitableElement, no input data or code is passed.
        /// </summary>
        private void CallIntrNetManager(IntrNet intrNet)
        {
            if (intrNet == null)
                throw new ArgumentNullException("intrNet", "intrNet cannot be null");

            SubmitableElement parentElement = project.GetElement(intrNet.Parent) as SubmitableElement;
            EGTask egTask = parentElement as EGTask;
            GARRETRA.EG.StoredProcesses.UI.IntrNetAppManager appMgr = new GARRETRA.EG.StoredProcesses.UI.IntrNetAppManager();

            GARRETRA.EG.StoredProcesses.UI.RemoteAppIntrNetData data = new GARRETRA.EG.StoredProcesses.UI.RemoteAppIntrNetData();
            data.Name = intrNet.Label;
            data.SerializedSettings = intrNet.Settings;
            
            if (parentElement != null)
            {
                data.InputDataSources = parentElement.InputData;
                data.GARRETRACode = parentElement.SubmitString;
            }

            // Only the lookup of the add-in task is guarded. If it fails, the failure is traced, a
            // message is shown and the wizard is not opened.
            try
            {
                if (egTask != null && egTask.Consumer != null)
                    data.Task   = egTask.Consumer.AddInTask;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Create GARRETRA/IntrNet page failed: " + e.ToString());
                EGMessageBox.Show(resStrings.GetString("CreateIntrnetFailed"));
                return;
            }

            GARRETRA.EG.StoredProcesses.UI.EStoredProcessManagerResult result;
            result = appMgr.ShowWizard(ref data);

            // PublishTo and Success add a new IntrNet to the project, then store its settings,
            // name and the UI defaults. Any other result, Error included, leaves the element and
            // options unchanged.
            switch (result)
            {
                case GARRETRA.EG.StoredProcesses.UI.EStoredProcessManagerResult.PublishTo:
                case GARRETRA.EG.StoredProcesses.UI.EStoredProcessManagerResult.Success:
                    if (intrNet.ProjectCollection == null)
                        project.AddElement(intrNet);

                    intrNet.Settings = data.SerializedSettings;

                    if (intrNet.Label != data.Name)
                        project.RenameElement(intrNet, data.Name);

                    this.options.IntrNetUIDefaults = data.UIDefaultValues;

                    break;
                case GARRETRA.EG.StoredProcesses.UI.EStoredProcessManagerResult.Error:
                    break;            
            }
            
        }

        /// <summary>
        /// Writes the code associated with an element to its auto-saved
        /// GARRETRA/IntrNet on the project server. If there are no
        /// syncronized GARRETRA/IntrNets, typically none are created at
        /// this time.
        /// </summary>
        /// <param name="se">A SubmitableElement from which to get
        /// the synchronized GARRETRA/IntrNet children.</param>
        /// <param name="fileExtensionFilter">Used to filter the specific GARRETRA/IntrNet types
        /// that need code written.  String is in the format 
        /// "Express files (*.bat,*.exp)|*.bat;*.exp|Website Express files (*.wex)|*.wex".  Supports multiple
        /// file types being separated by the pipe.  Can be string.Empty and rewrite all GARRETRA/Intrnets</param>
        private void WriteCodeToIntrNetServer(SubmitableElement se, string fileExtensionFilter)
        {
            // Writes the element's code into the IntrNet children whose FileRefType matches the
            // filter, or into all of them when the filter is empty. Each child's settings change
            // by ref, and so may the code, which is passed from one child to the next.
            if (se != null && se.CanWriteCodeToIntrNetServer)
            {

                string garretraCode = se.SubmitString;
                GARRETRA.EG.StoredProcesses.UI.IntrNetAppManager appMgr = new GARRETRA.EG.StoredProcesses.UI.IntrNetAppManager();
                ArrayList children = se.IntrNetChildren;
                
                // build a list of file extensions to filter by
                NameValueCollection fileRefTypes = new NameValueCollection();
                // Only the empty string means no filter; any other value is split into description
                // and pattern parts.
                if (fileExtensionFilter != string.Empty)
                {
                    // hold an array of filters
                    string[] filters = fileExtensionFilter.Split('|');

                    // Patterns sit at the odd indexes after splitting on the pipe. For "Express
                    // files (*.bat,*.exp)|*.bat;*.exp|Website Express files (*.wex)|*.wex" these
                    // are index 1, "*.bat;*.exp", and index 3, "*.wex".
                    for (int i = 1; i < filters.Length; i += 2)
                    {
                        // add each filter with the remainder of each filter for the file list
                        string[] extArray = filters[i].Split(';');
                        // The whole pattern string is also a key, so a FileRefType equal to
                        // "*.bat;*.exp" matches as well.
                        fileRefTypes.Add(filters[i], string.Empty);

                        // get each individual extension for the file
                        for (int j = 0; j < extArray.Length; j++)
                        {
                            int extIndex = extArray[j].IndexOf('.');
                            // Only text after a dot that is not the first character is taken.
                            // "*.bat" has the dot at index 1 and adds "bat"; ".bat" has it at
                            // index 0 and adds nothing.
                            if (extIndex > 0 && extIndex < extArray[j].Length)
                            {
                                string filter = extArray[j].Substring(extIndex + 1);
                                fileRefTypes.Add(filter, string.Empty);
                            }
                        }
                    }
                }

                foreach (Element child in children)
                {

                    IntrNet intrNetElement = child as IntrNet;
                    if (intrNetElement != null)
                    {
                        // update all intrnets when there is no filter, otherwise
                        // only the ones of the filtered types
                        if (fileRefTypes.Count == 0 || fileRefTypes.Get(intrNetElement.FileRefType) != null)
                        {
                            string serializedIntrNetSettings = intrNetElement.Settings;
                            // garretraCode is passed by ref, so each matching child receives the
                            // code as the previous child left it.
                            appMgr.SetAppCode(ref garretraCode, ref serializedIntrNetSettings);
                            intrNetElement.Settings = serializedIntrNetSettings;
                        }
                    }
                }
                // The code is stored back whenever the element has any IntrNet children, even when
                // none matched the filter.
                if (children.Count > 0)
                    se.SubmitString = garretraCode;
            }
        }

        /// <summary>
        /// Synchronizes the code associated with an element to its auto-saved
        /// GARRETRA/IntrNet on the project server. All GARRETRA/IntrNet, including 
        /// non-SEGuide generated ones will be synchronized.
        /// </summary>
        private void SynchronizeCodeWithIntrNetServer(SubmitableElement se)
        {
            // Like the stored process version, but every IntrNet child takes part with no type
            // filter. The code goes through each child in turn and is stored back on the element
            // even when there are no children.
            if (se != null && se.CanSynchronizeCodeWithIntrNetServer)
            {
                string garretraCode = se.SubmitString;
                GARRETRA.EG.StoredProcesses.UI.IntrNetAppManager appMgr = new GARRETRA.EG.StoredProcesses.UI.IntrNetAppManager();

                System.Collections.ArrayList children = se.IntrNetChildren;

                foreach (Element child in children)
                {
                    IntrNet intrNetElementChild = child as IntrNet;
                    if (intrNetElementChild != null)
                    {
                        string serializedIntrNetSettings = intrNetElementChild.Settings;
                        appMgr.SynchronizeCode(ref garretraCode, ref serializedIntrNetSettings);
                        intrNetElementChild.Settings = serializedIntrNetSettings;
                    }
                }

                se.SubmitString = garretraCode;
            }
        }
        #endregion Saving/Loading IntrNet

        #region Process Flows
        private void AddNewProcessFlow()
        {
            // show the open or new project dialog
            if (project == null && (!OpenNewProject()))
                return;

            if (project != null)
            {
                //create a new processflow element
                PFD pfdElement = new PFD(project.GetDefaultPFDName(), project.ID );
                project.AddElement(pfdElement);

                OpenElementView(pfdElement);
            }
        }
        #endregion Process Flows

        #region Save Elements

        /// <summary>
        /// A project is saved through SaveProject. Any other element must implement ISaveable, and
        /// an element that does not is rejected before the cursor changes. Returns the result of
        /// Save, or false when access is denied.
        /// </summary>
        private bool SaveElement(Element e)
        {
            if (e is ProjectCollection)
                return SaveProject();

            bool ret = false;

            ISaveable savableElement = e as ISaveable;
            if (savableElement == null)
                throw new ArgumentException("Element doesn't implement ISaveable");

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Only an access error is caught and shown; other exceptions reach the caller
                // after the cursor is restored. The element's open view first hands over its
                // edits (a data view writes its rows to the data's file).
                ElementView view = FindElementViewEx(e);
                if (view != null)
                    view.Flush();
                ret = savableElement.Save();
            }
            catch (System.UnauthorizedAccessException ex)
            {
                MessageBox.Show(this, ex.Message, this.appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }

            return ret;
        }

        #endregion Save Elements

        #region Save as Elements
        /// <summary>
        /// Exports the data to a path the user picks. If the project already has a data element at
        /// that path, that element is returned. Otherwise the project's data path for e is changed,
        /// in e's container, and e is returned. Returns null when the dialog is cancelled or the
        /// export fails.
        /// </summary>
        private Data SaveAsData(Data e)
        {
            Data retData = null;

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                //allow user to specify save as path

                string dataFileExt = e.DefaultExtension;
                string saveAsFileName = e.DefaultFileName;
                // With this option on, a project labelled Sales and a default name Data1 give
                // "Sales- Data1".
                if (this.options.ProjectNameInSaveAs)
                    saveAsFileName = String.Format("{0}- {1}", project.Label, saveAsFileName);

                FODType outType;
                int filterIndex;
                string result = GetSaveAsPath(this.filters.GetSaveAsFilters(e), saveAsFileName,
                    e.ParentedLabel, false, true, false, out outType, out filterIndex);

                // A null path means the dialog was cancelled, and null is returned.
                if (result != null)
                {
                    try
                    {
                        e.Export(result);

                        retData = project.FindDataElement(result, string.Empty);
                        if (retData == null)
                        {
                            // This Data carries only the label and the new path that
                            // ChangeDataPath uses to point e at the exported file.
                            Data newData = new Data(e.Label, new GARRETRA.EG.SDS.Model.OpenName(result));
                            project.ChangeDataPath(e, newData, e.Container);
                            retData = e;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure shows the save error dialog and writes the exception and
                        // each inner exception to the trace; retData stays null.
                        using (UtilErrorDialog eDialog = new UtilErrorDialog(this.appName,
                                                                             this.
                                                                                 resStrings.GetString("FileSaveError"),
                                                                             ex.Message, 0, false, true, ex,
                                                                             EExceptionType.Exported))
                        {
                            eDialog.ShowDialog();
                        }
                        System.Diagnostics.Trace.WriteLine("Error saving element");
                        for (Exception le = ex; le != null; le = le.InnerException)
                            System.Diagnostics.Trace.WriteLine(le.ToString());
                    }
                }
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
            return retData;
        }

        /// <summary>
        /// Saves the element as a new file
        /// </summary>
        /// <param name="e">the element to be saved</param>
        /// <returns>true if the save was successful</returns>
        private bool SaveAsElement(Element e)
        {
            // A project goes to SaveAsProject. Any other element must implement ISaveable and
            // allow CanSaveAs, or ArgumentException is thrown before the cursor changes.
            if (e is ProjectCollection)
                return SaveAsProject();

            bool ret = false;
            bool canSaveInProject = false;

            ISaveable savableElement = e as ISaveable;
            if (savableElement == null)
                throw new ArgumentException("Element doesn't implement ISaveable");
            if (!savableElement.CanSaveAs)
                throw new ArgumentException("Element doesn't support save");

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Get a default name.
                string dataFileExt = savableElement.DefaultExtension;

                string saveAsFileName = savableElement.DefaultFileName;
                if (this.options.ProjectNameInSaveAs)
                    saveAsFileName = String.Format("{0}- {1}", project.Label, saveAsFileName);

                canSaveInProject = savableElement.CanSaveInProject;
                FODType outType;
                int filterIndex;
                // Whether the element can be input data decides one of the options passed to the
                // save dialog.
                bool showInputTable = (e is ICanBeInputData);
                string result = GetSaveAsPath(this.filters.GetSaveAsFilters(e), saveAsFileName,
                    e.ParentedLabel, false, showInputTable, canSaveInProject, out outType, out filterIndex);

                // When the dialog picks the project as the target, the element is saved into the
                // project, and the returned path is not used.
                if (outType == FODType.Project)
                {
                    savableElement.SaveInProject();
                }
                else if (result != null)
                {
                    try
                    {
                        // As with Save, the open view first hands over its edits.
                        ElementView view = FindElementViewEx(e);
                        if (view != null)
                            view.Flush();
                        ret = savableElement.SaveAs(result);
                    }
                    catch (ElementException ex)
                    {
                        // Only FileExists is handled here. A plain throw inside a catch is not
                        // caught by the general handler below, so every other ElementException
                        // goes to the caller after finally restores the cursor.
                        if (ElementExceptionType.FileExists != ex.Type)
                            throw;

                        ShowFileExistsInProjectDialog();
                    }
                    catch (Exception ex)
                    {
                        // Exceptions that are not ElementException show the save error dialog, the
                        // whole inner exception chain is traced, and false is returned.
                        using (UtilErrorDialog eDialog = new UtilErrorDialog(this.appName,
                                                                             this.
                                                                                 resStrings.GetString("FileSaveError"),
                                                                             ex.Message, 0, false, true, ex,
                                                                             EExceptionType.Exported))
                        {
                            eDialog.ShowDialog();
                        }
                        System.Diagnostics.Trace.WriteLine("Error saving element");
                        for (Exception le = ex; le != null; le = le.InnerException)
                            System.Diagnostics.Trace.WriteLine(le.ToString());
                    }
                }
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
            return ret;
        }
        #endregion Save as Elements
    }
}
