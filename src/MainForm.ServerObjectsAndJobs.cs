/*
 * Part of the main window's class. It mails an element as an exported file and resolves temporary
 * data by saving, discarding or ignoring each item. It also adds objects chosen in the server
 * browsing views to the project, and it reacts to job manager and credential events. Handlers that
 * can be raised on other threads use BeginInvoke to re-post themselves to the UI thread before
 * they touch controls. Credential prompts are instead routed to a single-threaded apartment
 * thread. The SDS list refreshes start asynchronously, and each completion clears the loading
 * message on the matching panel.
 */
namespace GARRETRA.EG.SEGuide
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using GARRETRA.EG.DataAccess.CredentialsViews;
    using GARRETRA.EG.DataAccess.DmBridgeToCom;
    using GARRETRA.EG.DataAccess.OpenDialogs;
    using GARRETRA.EG.DataAccess.PublishByEmail;
    using GARRETRA.EG.JobManagement;
    using GARRETRA.EG.ProjectElements;
    using GARRETRA.EG.ProjectElementViews;
    using GARRETRA.EG.SDS;
    using GARRETRA.EG.SDS.Model;
    using GARRETRA.EG.SDS.Views;
    using GARRETRA.EG.SEGuide.Forms;
    using GARRETRA.EG.Utilities;
    using TreeView = GARRETRA.EG.SDS.Views.TreeView;
    using OpenName = GARRETRA.EG.Utilities.OpenName;
    using File = GARRETRA.EG.SDS.Model.File;
    using Shortcut = GARRETRA.EG.SDS.Model.Shortcut;

    public partial class MainForm : Form, IDataModelFactory
    {
        /// <summary>
        /// Mails an element. An element that is both input data and exportable is first written to
        /// a temporary file in a format the user picks, and that file path is handed to
        /// SendToMailHelper. Any other element mails itself through SendToMailRecipient. A
        /// FileNotFoundException from either path ends in a message box; other exceptions reach the
        /// caller.
        /// </summary>
        private void SendToMailInvoked(Element element)
        {
            // Code tasks are kept out of FlushElementView. Every other element goes through it
            // before any export or mail step below.
            if (!(element is CodeTask))
            {
                FlushElementView(element);
            }

            try
            {
                // Both casts must succeed for the export path. If either one gives null, the else
                // branch lets the element mail itself.
                ICanBeInputData codeData = element as ICanBeInputData;
                IExportable exportable = element as IExportable;

                if ((codeData != null) && (exportable != null))
                {
                    // single file items should use save as dialog
                    using (SelectFormatDialog dlg = new SelectFormatDialog())
                    {
                        // The filter list is built with the local-installation flag, so the
                        // formats offered depend on it. The same string is read again later to
                        // decide the delimiter.
                        string saveasfilters = filters.GetDataSaveAsFilters(GARRETRAInstallation.LocalGarretraAvailable);
                        dlg.Filter = saveasfilters;
                        dlg.Icon = this.Icon;

                        if (DialogResult.OK == dlg.ShowDialog(this))
                        {
                            // The temporary path is built step by step. This step makes sure it
                            // ends with a backslash before anything more is appended.
                            string tempFilename = EGEnvironment.ApplicationTempFolder;
                            if (tempFilename.EndsWith("\\") == false)
                            {
                                tempFilename += "\\";
                            }

                            // An export that is not .db gets its own fresh folder, named by a GUID
                            // in "N" format (32 hex digits, no dashes), so repeated sends of the
                            // same default name do not collide. A .db export is written straight
                            // into the temporary folder.
                            if (dlg.SelectedExtension != ".db")
                            {
                                tempFilename += Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture);
                                Directory.CreateDirectory(tempFilename);
                            }

                            // Example: a .csv export whose DefaultFileName is Sales ends up as
                            // <temp>\<32 hex digits>\Sales.csv.
                            tempFilename += "\\";
                            tempFilename += exportable.DefaultFileName;
                            tempFilename += dlg.SelectedExtension;

                            // The delimiter setting is changed only when the data model is a
                            // DmBridge. IsFilterSpaceDelimitedText decides it from the filter
                            // string and the index the user selected.
                            DmBridge bridge = codeData.DataModel as DmBridge;
                            if (bridge != null)
                            {
                                bridge.UseSpaceDelimiterOnTxtFileSaves = IsFilterSpaceDelimitedText(saveasfilters, dlg.SelectedFilterIndex);
                            }
                            
                            // Processes pending window messages before the export runs, since the
                            // export runs on this thread.
                            Application.DoEvents();

                            // The cursor is saved so the finally block can put it back whether
                            // Export succeeds or throws.
                            Cursor curs = this.Cursor;
                            this.Cursor = Cursors.WaitCursor;

                            try
                            {
                                exportable.Export(tempFilename);
                            }
                            catch (Exception e)
                            {
                                // When the export fails, the user sees the error dialog first. The
                                // whole exception chain is then written to trace output, and the
                                // method returns without mailing.
                                using (UtilErrorDialog ued = new UtilErrorDialog(appName, resStrings.GetString("FileSaveError"),
                                                                e.Message, 0, false, true, e, EExceptionType.Interact))
                                {
                                    ued.ShowDialog();
                                }

                                System.Diagnostics.Trace.WriteLine("Error exporting element in send to mail recipient.");

                                // Walks the InnerException chain so every nested cause is traced,
                                // not only the outer one.
                                Exception e2 = e;
                                while (e2 != null)
                                {
                                    System.Diagnostics.Trace.WriteLine(e2.ToString());
                                    e2 = e2.InnerException;
                                }
                                // No mail goes out with a file that was never written.
                                return;
                            }
                            finally
                            {
                                this.Cursor = curs;
                            }

                            // The temporary file path is the only entry in this list, and it is
                            // also passed again as the second Send argument. The empty lists and
                            // strings leave the other Send parameters blank.
                            StringCollection toParams = new StringCollection();
                            toParams.Add(tempFilename);
                            StringCollection emptyList = new StringCollection();

                            try
                            {
                                SendToMailHelper.Send(toParams, tempFilename, string.Empty, string.Empty, emptyList, emptyList, emptyList, string.Empty, string.Empty, true);
                            }
                            catch (MapiException)
                            {
                                // do nothing. assume user cancelled.
                            }
                        }
                        // Clears the dialog's owner before the using block disposes of it.
                        dlg.Owner = null;
                    }// We're done here.
                }                
                else
                {
                    // Elements that are not both input data and exportable handle the mail
                    // themselves.
                    element.SendToMailRecipient();
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                // Only a missing element file is caught at this level. The export error dialog
                // above has already dealt with failures inside Export.
                EGMessageBox.Show(this, resMessages.GetString("ElementFileMissing"), appName);
            }
        }

        /// <summary>
        /// Reports only whether the project field is set; null means no project is open.
        /// </summary>
        public bool IsProjectLoaded
        {
            get { return project != null; }
        }
        
        /// <summary>
        /// Gives the control to treat as focused. That is the active MDI child if it holds focus;
        /// otherwise, if the docking manager's active control holds focus, a fixed nested control
        /// inside it; otherwise null. If a docked control is active but not focused, null is
        /// returned without any further checks.
        /// </summary>
        public Control ControlWithFocus
        {
            get
            {
                Control containsFocus = null;

                Form activeChild = this.ActiveMdiChild;
                if (activeChild != null)
                {
                    if (activeChild.ContainsFocus)
                    {
                        return activeChild;
                    }
                }

                // Reached only when there is no active MDI child or that child does not hold
                // focus.
                Control control = dockingManager.ActiveControl;
                if (control != null)
                {
                    if (control.ContainsFocus)
                    {
                        // Returns the second child of the first child of the docked control, not
                        // the docked control itself. The two indexes fix that nesting.
                        return control.Controls[0].Controls[1];
                    }
                    else
                    {
                        return null;
                    }
                }

                return containsFocus;
            }
        }

        #region Private Methods

        /// <summary>
        /// Resolves all the temporary data in the project.  Prompts the user for the
        /// action to perform on the data if the option is set to always prompt.
        /// </summary>
        /// <returns>True if all of the temporary data is resolved, false otherwise.</returns>
        private bool ResolveAllTempData()
        {
            // success is the method's result. It turns false when the user cancels, when a save-as
            // is cancelled during a move, or when MoveDataElement reports failure.
            bool success = true;

            // A single dialog instance is reused for every prompt in the loop below.
            using (TempDataQueryForm dlg = new TempDataQueryForm())
            {
                dlg.IconImage = SystemIcons.Exclamation.ToBitmap();
                dlg.Name = appName;

                // The question format gets the data's label as {0} and its library as {1}.
                string questionFormat = (string)resStrings.GetObject("TempDataQuestion");

                // applyToAll comes from the dialog, or is forced to true when auto-save is on.
                // When set, the chosen answer covers every remaining entry and not just the
                // current one.
                bool applyToAll = false;

                Cursor curs = this.Cursor;
                ArrayList tempData;

                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Building the list can throw. The wait cursor covers only this call, and the
                    // finally block restores the cursor.
                    tempData = project.GetTemporaryDataList();
                }
                catch (Exception e)
                {
                    // If the list cannot be built, the user decides. Yes deletes every output data
                    // element whose data was never created and reports success; No reports
                    // failure.
                    System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceError, "There was a problem resolving temp data.\r\n" + e.ToString(), App.AppTraceSwitch.DisplayName);

                    // Prompt the user on what they wish to do.
                    string message = resStrings.GetString("UnableToResolveTempData", 
                                                          CultureInfo.CurrentUICulture);
                    // The UnableToResolveTempData resource gets the exception message as {0}.
                    message = string.Format(message, e.Message);

                    DialogResult result = EGMessageBox.Show(this, message, appName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    Application.DoEvents();

                    if (result == DialogResult.Yes)
                    {
                        // Delete the project nodes.
                        ArrayList projectDataList = project.GetAllElementsOfType(ElementType.OutputData);
                        // The foreach casts each element to OutputData, which matches the
                        // OutputData type requested above.
                        foreach (OutputData probablyData in projectDataList)
                        {
                            if (!probablyData.IsDataCreated)
                            {
                                project.DeleteItem(probablyData);
                            }
                        }
                        // The finally block still runs on both returns from this catch, so the
                        // cursor is restored either way.
                        return true;
                    }
                    return false;
                }
                finally
                {
                    this.Cursor = curs;
                }

                // Entries are always taken from index 0 and removed once handled, so the list
                // shrinks from the front toward empty.
                while (tempData.Count > 0)
                {
                    Data data = tempData[0] as Data;
                    try
                    {
                        // If this is a shortcut to data the underling data may not be temporary.
                        if (data.IsTemporary == false)
                        {
                            // If it's not temporary it means this is a short cut.  It could also indicate there is
                            // a problem with the short cut.
                        }
                    }
                    catch (ElementException)
                    {
                        // This is a shortcut and the link to the underling data node is broken.
                        // Ignore the node. Not fatal and although I don't know if it can happen it could.
                        // There should not be short cuts to temporary data in the repository.
                        tempData.RemoveAt(0);
                        // The broken shortcut is dropped without asking, and the loop goes on to
                        // the next entry.
                        continue;
                    }

                    // The answer starts as Cancel and changes only for temporary data, which is
                    // the only case where the switch runs.
                    TempDataQueryForm.TempDataAnswer answer = TempDataQueryForm.TempDataAnswer.Cancel;
                    if (data.IsTemporary)
                    {
                        // If we are automatically saving temp data we don't need to ask the user
                        if (!options.AutoTempDataSave)
                        {
                            // Prompts for this one item. The answer and the apply-to-all choice
                            // are read only after the dialog closes.
                            dlg.TextMessage = string.Format(questionFormat, data.Label, data.Library);
                            dlg.StartPosition = FormStartPosition.CenterParent;
                            dlg.ShowDialog();
                            Application.DoEvents();

                            answer = dlg.Answer;
                            applyToAll = dlg.ApplyToAll;
                        }
                        else
                        {
                            // With auto-save on, every entry is answered Save with apply-to-all,
                            // so the Save branch moves the whole remaining list in one call.
                            answer = TempDataQueryForm.TempDataAnswer.Save;
                            applyToAll = true;
                        }

                        // Cancel stops the loop with failure. Entries not yet handled stay
                        // unresolved.
                        if (answer == TempDataQueryForm.TempDataAnswer.Cancel)
                        {
                            success = false;
                            break;
                        }

                        switch (answer)
                        {
                            case TempDataQueryForm.TempDataAnswer.Discard:
                                {
                                    // Discard with apply-to-all deletes the remaining entries in
                                    // list order until the list is empty or an entry is not Data.
                                    if (applyToAll)
                                    {
                                        while (data != null)
                                        {
                                            // promptToBeDeleted is turned off only while each
                                            // DeleteItem call runs and set back to true right
                                            // after it.
                                            promptToBeDeleted = false;
                                            project.DeleteItem(data);
                                            promptToBeDeleted = true;

                                            tempData.RemoveAt(0);

                                            if (tempData.Count > 0)
                                            {
                                                data = tempData[0] as Data;
                                            }
                                            else
                                            {
                                                data = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A single discard deletes only the current item and
                                        // removes it from the front of the list.
                                        promptToBeDeleted = false;
                                        project.DeleteItem(data);
                                        promptToBeDeleted = true;

                                        tempData.RemoveAt(0);
                                        data = null;
                                    }
                                }
                                break;
                            // Ignore leaves the data as it is. With apply-to-all it drops every
                            // remaining entry, so the outer loop ends.
                            case TempDataQueryForm.TempDataAnswer.Ignore:
                                {
                                    if (applyToAll)
                                    {
                                        tempData.Clear();
                                    }
                                    else
                                    {
                                        tempData.RemoveAt(0);
                                    }

                                    data = null;
                                }
                                break;
                            // Before the move, any open view on the current item is closed. Only
                            // this item's view is looked up, even when apply-to-all moves the rest
                            // too.
                            case TempDataQueryForm.TempDataAnswer.Save:
                                {
                                    // Close all the views on this item before we move it.
                                    ElementView view = FindElementView(data);
                                    if (view != null)
                                    {
                                        view.Close();
                                    }

                                    if (applyToAll)
                                    {
                                        // Copies the whole remaining list into an array for
                                        // MoveDataElement's params argument. With 3 entries left,
                                        // all 3 are moved in order, and the move stops at the
                                        // first cancelled save-as.
                                        Data[] dataToMove = new Data[tempData.Count];
                                        tempData.CopyTo(dataToMove, 0);

                                        success = MoveDataElement(dataToMove);

                                        // Even if they said all but they cancelled one in the middle
                                        // we need to break out.
                                        if (!success)
                                        {
                                            // This break leaves only the switch. The check after
                                            // the switch then ends the while loop, because success
                                            // is false.
                                            break;
                                        }

                                        tempData.Clear();
                                    }
                                    else
                                    {
                                        // Moves just the current item; it is taken off the list
                                        // only if the move succeeded.
                                        success = MoveDataElement(data);
                                        if (!success)
                                        {
                                            break;
                                        }

                                        // We're done with this data.
                                        tempData.RemoveAt(0);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Another thing that probably shouldn't happen but might and we should flow through silently
                        // if it does.
                        // This shouldn't happen since we already ruled out shortcuts to temp data, but we should be
                        // able to just remove it from the list as ourselves since cancelling doesn't matter and the
                        // other TempData instance should take care of the rest of it since it's not temp data anymore.
                        tempData.RemoveAt(0);
                    }

                    // The loop goes on only while nothing has failed and entries remain. Otherwise
                    // it exits with success as the result.
                    if (success && (tempData.Count > 0))
                    {
                        continue;
                    }
                    break;
                }
            }

            return success;
        }
        
        /// <summary>
        /// Move one more data element from the temporary library to the repository.
        /// This method can be used on normal data element if they are moved into the library.
        /// </summary>
        /// <param name="data">One or more data elements to move.</param>
        /// <returns>True if the element was moved, false otherwise.</returns>
        private bool MoveDataElement(params Data[] data)
        {
            // The project's ID is passed to AddData as the library that receives every moved item.
            string repositoryLibrary = project.ID;
            // Items are handled in array order. A cancelled save-as returns false at once, leaving
            // earlier items moved and later ones untouched.
            foreach (Data dataToMove in data)
            {
                // Only temporary data is moved, and only if its accessor closes. CloseAccessor is
                // not called for data that is not temporary, because && short-circuits. Skipped
                // items still count toward a true result.
                if (dataToMove.IsTemporary && dataToMove.CloseAccessor())
                {
                    // SaveAsData gives back the new Data element, or null when the user cancels.
                    Data newData = SaveAsData(dataToMove);
                    if (newData == null)
                    {
                        // The save as was cancelled, we can't move it.
                        return false;
                    }
                    

                    try
                    {
                        // AddData returns a shortcut to the new data. The shortcut is then renamed
                        // using the "Moved" format, with its current label as {0}.
                        ShortCutToData ssd = project.AddData(newData, false, repositoryLibrary);
                        string label = String.Format(resStrings.GetString("Moved"), ssd.Label);
                        project.RenameElement(ssd, label);
                    }
                    catch (ElementException ee)
                    {
                        // Only AlreadyMember is tolerated here; every other element error goes up
                        // to the caller.
                        if (ee.Type != ElementExceptionType.AlreadyMember)
                        {
                            throw ee;
                        }

                        // If they try to move a piece of temp data into the repository and there is already a piece of temp
                        // data in the repository then we should replace the output data in the element.
                        ShortCutToData shortCut = ee.EGElement as ShortCutToData;
                        // If the exception carries the existing shortcut, the data it refers to
                        // becomes the target, so output data and shortcuts are repointed to data
                        // already in the repository. Otherwise the save-as result stays the
                        // target.
                        if (shortCut != null)
                        {
                            newData = shortCut.ReferenceElement as Data;
                        }
                    }

                    // Move the value in the output list and all of the shortcuts to the data element in the repository.
                    if (newData != dataToMove)
                    {
                        // Rewiring runs only when the target differs from the source. Each output
                        // data element listed by ID is pointed at the new data, registered on it
                        // and removed from the old data. IDs that do not resolve to OutputData are
                        // skipped.
                        ArrayList outputData = dataToMove.OutputData;
                        foreach (string id in outputData)
                        {
                            OutputData outputDataToMove = project.GetElement(id) as OutputData;
                            if (outputDataToMove != null)
                            {
                                outputDataToMove.DataSet = newData;
                                newData.AddOutputData(outputDataToMove, project);
                                dataToMove.RemoveOutputData(outputDataToMove);
                            }
                        }

                        // Shortcuts go through the same three steps: retarget, register on the new
                        // data, then remove from the old data.
                        ArrayList shortCuts = dataToMove.ShortCutElements;
                        foreach (ShortCutToData shortCut in shortCuts)
                        {
                            shortCut.ReferenceElement = newData;
                            newData.AddShortCut(shortCut, project);
                            dataToMove.RemoveShortCut(shortCut);
                        }
                    }
                }
            }

            // Also returns true when none of the items needed moving.
            return true;
        }
        #endregion

        /// <summary>
        /// Adds one object from the server views to the project. A shortcut is first resolved to
        /// its target, and the work is then chosen by the runtime class name. Errors are shown in
        /// dialogs and never passed to the caller.
        /// </summary>
        protected void AddSDSObjectToProject(Base rawSdsObject)
        {
            // Obtain the resolved object
            if (rawSdsObject == null)
            {
                // A null object gets only the generic add-error message.
                string title = resMessages.GetString("Project.ErrorAddingItemTitle");
                string msg = resMessages.GetString("Project.ErrorAddingSDSItem");
                EGMessageBox.Show(this, msg, title, MessageBoxButtons.OK);
                return;
            }

            // Start with the initial node
            Base resolvedObject = rawSdsObject;
            // success is passed by ref to AddExistingData; its value is not read again in this
            // method.
            bool success = true;

            // If it's a shortcut, we need to the underlying object
            Shortcut shortcut = resolvedObject as Shortcut;
            if (shortcut != null)
            {
                // A shortcut whose target no longer resolves stops here with an informational
                // message.
                resolvedObject = shortcut.SDSObject;
                if (resolvedObject == null)
                {
                    EGMessageBox.Show(this,
                              resStrings.GetString("ShortcutTargetMissing",
                                  CultureInfo.CurrentUICulture),
                              appName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }


            // Depending on the type, do things
            try
            {
                // Chooses by the class name string. Any class whose name is not one of the listed
                // cases adds nothing and shows no message.
                switch (resolvedObject.GetType().Name)
                {
                    case "Dataset":
                    case "BoundDataset":
                        // Datasets and bound datasets are added by open name, with true passed
                        // through as AddExistingData's last argument.
                        AddExistingData(new OpenName(resolvedObject.OpenName), ref success, true);
                        break;
                    case "Table":
                        {
                            // The VBScript cheats on "Table", so we'll exactly mimic its behavior.
						    bool cancelInteraction = false;
						    // This model OpenName is used only for its FileName in the prompt. The
						    // add calls below build the utilities OpenName from the same string.
						    GARRETRA.EG.SDS.Model.OpenName dbName = new GARRETRA.EG.SDS.Model.OpenName(resolvedObject.OpenName);
						    // Link is the default, and it is used whenever the import prompt
						    // option is not Ask.
						    OpenOrImportDataDialog.WayOfOpening openMode = OpenOrImportDataDialog.WayOfOpening.Link;

						    // Asks whether to link or import only when the option is Ask. OK takes
						    // the chosen mode and, if PromptAgain is set, switches the option to
						    // Never so later adds skip the prompt. Cancel adds nothing.
						    if(options.ImportDataPrompt == ImportDataPromptType.Ask)
						    {
							    using (OpenOrImportDataDialog importDialog = new OpenOrImportDataDialog(dbName.FileName))
							    {
								    if(importDialog.ShowDialog() == DialogResult.OK)
								    {
									    openMode = importDialog.Mode;
									    if (importDialog.PromptAgain) options.ImportDataPrompt = ImportDataPromptType.Never;
								    }
								    else
								    {
									    cancelInteraction = true;
								    }
							    }
						    }
                            if (!cancelInteraction)
                            {
                                // Link adds the table as an existing item with OpenAs.Auto. Any
                                // other mode imports it from the file.
                                if (openMode == OpenOrImportDataDialog.WayOfOpening.Link)
                                {
                                    App.Util.AddExistingItem(new OpenName(resolvedObject.OpenName), OpenAs.Auto);
                                }
                                else
                                {
                                    ImportFromFile(new OpenName(resolvedObject.OpenName));
                                }
                            }
                        }
                        break;

                    case "File":

                        // "File" maps to DatabaseFile only if it's ends in ".db" 
                        // (i.e. "Database Table").  Otherwise, it is added directly.
                        if (((File)resolvedObject).IsDB)
                        {
							// For a database file the user can pick several sheets. The import
							// prompt follows the same rules as for a table, and each selected open
							// name is then handled on its own.
							using (SheetSelector selector = new SheetSelector((File)resolvedObject))
							{
								selector.Multiselect = true;
								if(selector.ShowDialog() == DialogResult.OK)
								{
                                    OpenOrImportDataDialog.WayOfOpening openMode = OpenOrImportDataDialog.WayOfOpening.Link;
									bool cancelInteraction = false;

									if(options.ImportDataPrompt == ImportDataPromptType.Ask)
									{
										using(OpenOrImportDataDialog importDialog = new OpenOrImportDataDialog(resolvedObject.Name))
										{
											if(importDialog.ShowDialog() == DialogResult.OK)
											{
												if(importDialog.PromptAgain) options.ImportDataPrompt = ImportDataPromptType.Never;
												openMode = importDialog.Mode;
											}
											else
											{
												cancelInteraction = true;
											}
										}
									}
									if(!cancelInteraction)
									{
										foreach(OpenName dbName in selector.OpenNames)
										{
											// Unlike the table case, a mode that is neither Link
											// nor Import adds nothing here.
											if(openMode == OpenOrImportDataDialog.WayOfOpening.Link)
											{
                                                App.Util.AddExistingItem(dbName, OpenAs.Auto);
											}
											else if (openMode == OpenOrImportDataDialog.WayOfOpening.Import)
											{
												ImportFromFile(dbName);
											}
										}
									}
								}
							}
                        }
                        else
                        {
                            // A file that is not a database file is linked directly, with no
                            // prompt.
                            App.Util.AddExistingItem(new OpenName(resolvedObject.OpenName), OpenAs.Auto);
                        }
                        break;

                    case "StoredProcess":
                        // The cast matches the class name checked by this case.
                        GARRETRA.EG.SDS.Model.StoredProcess storedProcess = (GARRETRA.EG.SDS.Model.StoredProcess)resolvedObject;
                        AddExistingStoredProcess(storedProcess);
                        break;
                }
            }
            catch (SDSException sds)
            {
                // Construct the error message
                string title = resMessages.GetString("Project.ErrorAddingItemTitle");
                // SDS errors get extra detail text looked up under "SDS." plus the error code. For
                // example, NoWorkspaceServer reads the key "SDS.NoWorkspaceServer" and then adds
                // the no-workspace message on a second line.
                string msg = resMessages.GetString("Project.ErrorAddingSDSItem");
                string details = "";
                // If the lookup throws, details stays empty and the dialog is still shown.
                try
                {
                    string key = string.Format("SDS.{0}", sds.ErrorCode);
                    details = resMessages.GetString(key);
                    if (sds.ErrorCode == eErrorCodes.NoWorkspaceServer)
                    {
                        details = string.Format("{0}\n{1}", details,
                            resMessages.GetString("GARRETRA.NoWorkspace"));
                    }
                }
                catch {}	// Use blank detail text

                // Create the dialog
                using (UtilErrorDialog dialog = new UtilErrorDialog(title, msg, details, 0, false, true, null,
                            EExceptionType.Interact))
                {
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    dialog.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Create an error message
                string title = resMessages.GetString("Project.ErrorAddingItemTitle");
                string msg = resMessages.GetString("Project.ErrorAddingSDSItem");
                // Any other exception shows its type name and message, and the exception itself is
                // handed to the dialog.
                using (UtilErrorDialog dialog = new UtilErrorDialog(title, msg, 
                            ex.GetType().ToString() + "\n\n" + ex.Message, 0, false, true, ex, EExceptionType.Interact))
                {
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    dialog.ShowDialog();
                }
            }
        }
        
        /// <summary>
        /// Item-open events from a server view use the same add path as the context menu command.
        /// </summary>
        public void OnSDSViewItemOpen(object sender, ViewEventArgs args)
        {
            AddSDSObjectToProject(args.SDSObject);
        }

        // OnAddToProject(sender, args) Handles AddToProject menu item:
        private void OnAddToProject(object sender, EventArgs e)
        {
            // Error checking
            Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem = sender as Syncfusion.Windows.Forms.Tools.XPMenus.BarItem;
            if (barItem == null)
            {
                return;
            }
            // The tree view was stored in the menu item's Tag when OnSDSViewContextMenuInvoked
            // created the item.
            TreeView treeView = barItem.Tag as TreeView;
            if (treeView == null)
            {
                return;
            }

            // Add all selected items        
            foreach (Base rawSdsObject in treeView.ContextMenuItems)
            {
                // Nodes that are not items are skipped. The command is offered only when every
                // selected node is an item.
                if (rawSdsObject.NodeType == Base.eNodeType.Item)
                {
                    AddSDSObjectToProject(rawSdsObject);
                }
            }			
        }

        // OnSDSViewContextMenuInvoked(sender, args): Handles the 
        // Infrastructure Services Manager Views invoke a context menu
        public void OnSDSViewContextMenuInvoked(object sender, ViewEventArgs args)
        {
            Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem popupMenu = args.ContextMenu;

            // We're only interested in those calling from a SDS TreeView
            TreeView treeView = sender as TreeView;
            if (treeView == null)
            {
                return;
            }
            
            // Check whether all the items in the collection are of type "Item" and hence can
            // be added to the project.
            bool allAreaddable = true;

            // A single node that is not an item in the selection hides the command for the whole
            // selection.
            foreach (Base rawSdsObject in treeView.ContextMenuItems)
            {
                if (rawSdsObject.NodeType != Base.eNodeType.Item)
                {
                    allAreaddable = false;
                }
            }
            
            // Add the AddToProject menu item
            if (allAreaddable) 
            {
                // The click handler needs the tree view, so sender is kept in Tag. Inserting at
                // index 0 puts the command first in the menu.
                Syncfusion.Windows.Forms.Tools.XPMenus.BarItem newBarItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem(resStrings.GetString("AddToProject"));
                newBarItem.Click += new EventHandler(OnAddToProject);
                newBarItem.Tag = sender;
                popupMenu.Items.Insert(0,newBarItem);
            }
        }

        #region SDS Collections

        /// <summary>
        /// Starts the refresh for the view whose window handle was just created. A sender that
        /// matches none of the three views is ignored.
        /// </summary>
        private void HandleSdsViewHandleCreated(object sender, EventArgs e)
        {
            if (sender == storedProcessView)
            {
                GetSdsStoredProcessCollection();
            }
            else if (sender == binderView)
            {
                GetSdsBindersCollection();
            }
            else if (sender == serverView)
            {
                GetSdsServersCollection();
            }
        }

        /// <summary>
        /// Starts all three refreshes. Each call returns at once and finishes later through
        /// OnSDSAsyncComplete.
        /// </summary>
        private void GetSDSCollections()
        {
            System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.GetSDSCollections() - Entering.", App.AppTraceSwitch.DisplayName);

            GetSdsBindersCollection();
            GetSdsServersCollection();
            GetSdsStoredProcessCollection();

            System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.GetSDSCollections() - Leaving.", App.AppTraceSwitch.DisplayName);
        }
        
        private void GetSdsStoredProcessCollection()
        {
            System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.GetSdsStoredProcessCollection()", App.AppTraceSwitch.DisplayName);
            // The completion handler is attached before AsyncRefresh starts, so a refresh that
            // finishes quickly still reaches it.
            Collection StoredProcesses = broker.Root.StoredProcesses.Folders;
            StoredProcesses.OnAsyncComplete += new AsyncCompleteDelegate(OnSDSAsyncComplete);
            StoredProcesses.AsyncRefresh();
        }
        
        private void GetSdsServersCollection()
        {
            System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.GetSdsServersCollection().", App.AppTraceSwitch.DisplayName);
            // Same subscribe-then-refresh order, for the servers collection.
            Collection b = broker.Root.Servers;
            b.OnAsyncComplete += new AsyncCompleteDelegate(OnSDSAsyncComplete);
            b.AsyncRefresh();
        }
        
        private void GetSdsBindersCollection()
        {
            System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceInfo, "MainForm.GetSdsBindersCollection().", App.AppTraceSwitch.DisplayName);
            // Same subscribe-then-refresh order, for the binders collection.
            Collection b = broker.Root.Binders;
            b.OnAsyncComplete += new AsyncCompleteDelegate(OnSDSAsyncComplete);
            b.AsyncRefresh();
        }

        /// <summary>
        /// A list refresh has finished, on any thread. The view refills itself from its collection,
        /// so its panel only drops the "Loading..." text, on the UI thread.
        /// </summary>
        private void OnSDSAsyncComplete(Base sdsObject)
        {
            // On a worker thread it re-posts itself to the UI thread and returns; BeginInvoke does
            // not wait for the call to run.
            if (this.InvokeRequired)
            {
                try
                {
                    this.BeginInvoke(new DisplayDelegate(OnSDSAsyncComplete), new object[] { sdsObject });
                }
                catch (InvalidOperationException)
                {
                    // the window has closed before the refresh ended
                }
                return;
            }
            // The panel is chosen by comparing the object with the broker's root collections. An
            // object that matches none of them changes nothing.
            if (sdsObject == broker.Root.Servers)
            {
                serverPanel.Message = string.Empty;
            }
            else if (sdsObject == broker.Root.Binders)
            {
                binderPanel.Message = string.Empty;
            }
            else if (sdsObject == broker.Root.StoredProcesses.Folders)
            {
                storedProcessPanel.Message = string.Empty;
            }
        }
        #endregion

        #region JobManager

        /// <summary>
        /// Shows a reset job server session in an error dialog on the UI thread. The caption names
        /// the server, and the message is taken from the exception text when there is an exception.
        /// </summary>
        private void JobManagerServerSessionReset(object sender, JobServerExceptionEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke posts the call and returns, so the raising thread is not held while
                // the dialog is open.
                this.BeginInvoke(new JobServerExceptionEventHandler(JobManagerServerSessionReset), new object[]{sender, e});
                return;
            }

            string caption = string.Format(resStrings.GetString("JobServerReset"), e.Server);
            string message = string.Empty;
            if (e.Exception != null)
            {
                message = UtilityFunctions.ExtractGARRETRAMessage(e.Exception.Message);
            }

            using (UtilErrorDialog ued = new UtilErrorDialog(appName, caption, message, 0,
                                                                false, true, e.Exception, EExceptionType.Interact))
            {
                ued.ShowDialog();
            }
        }


        /// <summary>
        /// Only server and compute message sources produce a caption; any other source shows
        /// nothing.
        /// </summary>
        private void JobManagerJobError(object sender, JobMessageEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new JobMessageEventHandler(JobManagerJobError), new object[]{sender, e});
                return;
            }

            string caption = null;
            if (e.MessageSource == MessageSource.Server)
            {
                caption = string.Format(resStrings.GetString("ExecutionErrorStoredProcess"), e.Job.Label);
            }
            else if (e.MessageSource == MessageSource.Compute)
            {
                caption = string.Format(resStrings.GetString("ExecutionErrorWorkspace"), e.Job.Label);
            }

            if ( (caption != null) && (caption.Length > 0) )
            {
                // The message box shows the caption, a blank line, then the job's message.
                EGMessageBox.Show(caption + "\r\n\r\n" + e.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void JobManagerJobAdded(object sender, JobQueueEventArgs e)
        {
            // Turns on the stop command as soon as a job is added; the check skips the set when it
            // is already on.
            if (!mnuCodeStop.Enabled)
            {
                mnuCodeStop.Enabled = true;
            }
        }

        // Called when a job is removed from the job manager.
        private void JobManagerJobRemoved(object sender, JobQueueEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Posted without arguments, because MarshaledJobRemoved reads only form state.
                this.BeginInvoke(new marshalJobRemovedHandler(MarshaledJobRemoved));
                return;
            }
            
            MarshaledJobRemoved();
        }

        // Marshal manipulation of code and data elements to the UI thread. Called by 
        // JobManagerJobRemoved.
        private void MarshaledJobRemoved()
        {
            // Stop is turned off only when no jobs remain active.
            if (mnuCodeStop.Enabled && jobManager.ActiveJobCount <= 0)
            {
                mnuCodeStop.Enabled = false;
            }

            // If we have output data from the last completed job, see whether we should
            // change the active data element to that item if its element view is already
            // open
            if (_lastOutputDataAdded != null)
            {
                // When there is output data from the last completed job, the active data becomes
                // that item and the combo is refreshed. The field is not cleared here, so each
                // later job removal selects it again.
                this.activeData = _lastOutputDataAdded; 
                this.UpdateActiveDataCombo(true);
            }
        }
        #endregion	// JobManager


        /// <summary>
        /// Handles a credentials request. It first waits for the form's handle and, when the
        /// welcome dialog may show with no project loaded, for the welcome step. It then shows the
        /// dialog on the current thread if that thread is STA, or otherwise through DialogRunner.
        /// </summary>
        private void PromptForCredentials(
            object reserved,
            GARRETRA.EG.DataAccess.Credentials.PromptEventArgs e)
        {
   
            System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceVerbose, "MainForm.PromptForCredentials() - Entering", App.AppTraceSwitch.DisplayName);
            System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceVerbose, System.Environment.StackTrace.ToString(CultureInfo.InvariantCulture));

            // A worker thread polls every 100 ms. The UI thread pumps messages instead, so it
            // keeps processing them while it waits.
            while (!this.IsHandleCreated)
            {
                if (this.InvokeRequired)
                {
                    System.Threading.Thread.Sleep(100);
                }
                else
                {
                    Application.DoEvents();
                }
            }

            // Wait until the welcome dialog has been dismissed before prompting.
            if (options.ShowTutorialDialog && project == null)
            {
                // This loop ends only when bWelcomedAlready becomes true. It uses the same
                // sleep-or-pump pattern.
                while (!bWelcomedAlready)
                {
                    if (this.InvokeRequired)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    else
                    {
                        Application.DoEvents();
                    }
                }
            }

            // An STA thread shows the dialog directly. Any other thread hands the event and
            // callback to DialogRunner.RunOnAnStaThread.
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                MarshaledPromptForCredentials(e);
                return;
            }

            DialogRunner runner = new DialogRunner(e, new WaitCallback(MarshaledPromptForCredentials));
            runner.RunOnAnStaThread();
        }//PromptForCredentials

        // Shows the credentials dialog; must run on a single-threaded apartment thread.
        private void MarshaledPromptForCredentials(object state)
        {
            // The lock allows only one credentials dialog at a time; another request waits until
            // the current one closes.
            lock (_credentialDialogLock)
            {
                GARRETRA.EG.DataAccess.Credentials.PromptEventArgs ce = state as GARRETRA.EG.DataAccess.Credentials.PromptEventArgs;

                // The prompting flag stays raised and the form stays disabled while the dialog is
                // open. The finally block resets both even if the dialog throws.
                this._weArePromptingSoStayDontMakeABlockingCallIntoBrokerExclamation = true;
                Enabled = false;

                try
                {
                    using(CredentialsDialog dlg = new CredentialsDialog(ce))
                    {
                        dlg.ShowDialog(this);
                    }
                }
                finally
                {
                    this._weArePromptingSoStayDontMakeABlockingCallIntoBrokerExclamation = false;
                    Enabled = true;
                }
            }
        }//MarshaledPromptForCredentials

        /// <summary>
        /// Routes to STA in the same way as PromptForCredentials, but without waiting for the
        /// handle or the welcome step.
        /// </summary>
        private void PromptForDatasetCredentials(object reserved, GARRETRA.EG.DataAccess.Credentials.DatasetPromptEventArgs e)
        {
            System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceVerbose, "MainForm.PromptForDatasetCredentials() - Entering", App.AppTraceSwitch.DisplayName);
            System.Diagnostics.Trace.WriteLineIf(App.AppTraceSwitch.TraceVerbose, System.Environment.StackTrace.ToString(CultureInfo.InvariantCulture));

            if (System.Threading.Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                MarshaledPromptForDatasetCredentials(e);
                return;
            }

            DialogRunner runner = new DialogRunner(e, new WaitCallback(MarshaledPromptForDatasetCredentials));
            runner.RunOnAnStaThread();
        }//PromptForDatasetCredentials
    }
}
