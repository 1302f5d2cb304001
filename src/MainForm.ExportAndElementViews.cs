/*
 * Handles the main form's work of exporting a project element to a file, opening elements in the
 * system viewer, previewing elements in MDI child views, and flushing or closing those views.
 * ExportElement checks the element, asks for a destination through the save-as dialog, and
 * validates data destinations. It then flushes the element's open view so unsaved edits are
 * written before Export runs. The flush and close helpers read their child list from
 * tabbedMDIManager when the TabbedDocuments option is on, and from the form's own MdiChildren
 * otherwise, so both branches must be changed together.
 */
using System ;
using System.IO ;
using System.Text ;
using System.Drawing ;
using System.Xml.Serialization ;
using System.Xml.XPath ;
using System.Runtime.Serialization.Formatters.Soap ;
using System.Diagnostics ;
using EG = GARRETRA.EG ;
using System.Windows.Forms ;
using System.Resources ;
using System.Drawing.Drawing2D ;
using System.Reflection.Emit ;

using GARRETRA.EG.ProjectElements ;
using GARRETRA.EG.Utilities ;
using GARRETRA.EG.DataAccess.DmBridgeToCom ;
using GARRETRA.EG.SDS.Model;
using Syncfusion.Windows.Forms.Tools;

namespace GARRETRA.EG.SEGuide
{
	public partial class MainForm : Form, IDataModelFactory
	{
        /// <summary>
        /// Returns true only when Export finishes without an exception. It returns false when the
        /// dialog gives no name, when ProtectAccessor refuses, when a destination check fails, or
        /// after an export error has been shown. An ElementException of type FileNameIsDead is
        /// rethrown to the caller.
        /// </summary>
        private bool ExportElement(Element e)
        {
            bool exported = false;
            FODType FODType;

            // An element that does not implement IExportable is rejected with an exception before
            // any dialog appears.
            IExportable exportable = e as IExportable;
            if (exportable == null)
            {
                throw new ArgumentNullException("Element doesn't implement IExportable");
            }

            // The saved cursor is restored in the outer finally, so every early return inside the
            // try also puts the cursor back.
            Cursor current = Cursor.Current;
        
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string defaultExt = exportable.DefaultExtension;
                string defaultName = exportable.DefaultFileName;
                // For example, a project label "Sales" and a default name "Report" produce "Sales-
                // Report".
                if (this.options.ProjectNameInSaveAs)
                    defaultName = string.Format ("{0}- {1}", this.project.Label, defaultName) ;
                int filterIndex;
                string filter = this.filters.GetSaveAsFilters(e) ; 

                // The remote-file option in the dialog is offered only for elements that can be
                // input data.
                bool showRemoteFileOption = e is ICanBeInputData ;
                // Cubes skip the ProtectAccessor check. For any other input-data element, a false
                // result ends the export before the dialog is shown.
                if (showRemoteFileOption && !(e is GARRETRA.EG.ProjectElements.Cube))
                {
                    ICanBeInputData casted = e as ICanBeInputData;
                    if ((casted != null) && !casted.ProtectAccessor())
                    {
                        return false;
                    }
                }
                // A null result skips the export and the method returns false. The filterIndex
                // output feeds the space-delimiter decision further down.
                string name = GetSaveAsPath(filter, defaultName, e.ParentedLabel, true, showRemoteFileOption, false, out FODType, out filterIndex) ; 
                // Keeps the name exactly as chosen. Export receives this value, while the checks
                // below work on the resolved path.
                string originalFile = name;
        
                //| SAVEAS1
                //| + Need to verify if the file name is
                //| + GARRETRA-based dataset name.  The OpenName(name)
                //| + can throw exception if it is not an file name
                //| + OpenName.GetNameSpace(name) can be used to
                //| + check if it is a garretra-based dataset name
                //| + Then OpenName(name) to construct the openname instance
                //| + and then PathIsFile(e.Name) to see it is
                //| + a valid file name
                //| SAVEAS1
                if (name != null)
                {
                    // Save to file with source element active
                    try
                    {
                        //DO save as
                        ICanBeInputData _e = e as ICanBeInputData ;
                        if (_e != null) // Get rid of this here if apply to other element type, ie fileset
                        {
                            // A cube is replaced by a new slice in both _e and e, so the
                            // data-model cast, the view flush and the error message all use the
                            // slice. The exportable reference still points to the element that was
                            // passed in.
                            if (e.Type == ElementType.Cube)
                            {
                                GARRETRA.EG.ProjectElements.CubeSlice slice = ((Cube)e).CreateSlice(false);
                                _e = slice; 
                                e = slice; 
                            }
                            //if the file name is an garretra-based dataset
                            // do some extra validation (see below)
                            // here FilePathHelper is used to resolve
                            // any macro variables
            
                            if( GARRETRA.EG.Utilities.OpenName.GetNamespace( name ) == GARRETRA.EG.Utilities.OpenName.eNamespace.MetaServer )
                            {
                                // The name is parsed here so its server name and type can be read;
                                // a name that does not parse throws into the general handler
                                // below.
                                GARRETRA.EG.SDS.Model.OpenName openedName = new GARRETRA.EG.SDS.Model.OpenName( name ) ;
                
                                if( openedName.ServerName != null )
                                {
                                    // Looks up the named server among the broker's root servers.
                                    // An MVS server paired with a type named "File" is refused
                                    // with an error box.
                                    Server server = (Server)this.broker.Root.Servers[openedName.ServerName];
                                    if( server != null && server.IsMVS && openedName.Type.Name.Equals("File") )
                                    {
                                        EGMessageBox.Show(this, this.resStrings.GetString("MVS Files Error"), this.resMessages.GetString("Error"),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return false;
                                    }
                                }
                            }
                            // All later path checks use the resolved form of the name.
                            name = DataExportHelper.ResolvePath( name );
    
                            if( DataExportHelper.PathIsFile( name ) )
                            {
                                // The Local-namespace check runs first, so on a machine without a
                                // local installation the user sees that message rather than the
                                // file-name validation message.
                                if( DataExportHelper.PathIsGarretraDataFile( name ) )
                                {
                                    // Data files in the Local namespace need a local
                                    // installation, so that case is rejected before the general
                                    // path validation runs.
                                    if( GARRETRA.EG.Utilities.OpenName.eNamespace.Local == GARRETRA.EG.Utilities.OpenName.GetNamespace(name) &&
                                        !GARRETRAInstallation.LocalGarretraAvailable )
                                    {
                                        EGMessageBox.Show( this,
                                            resMessages.GetString("LocalGarretraRequired"),
                                            appName, MessageBoxButtons.OK, MessageBoxIcon.Error) ;
                                        return false;
                                    }
                                    else if( !DataExportHelper.FilePathIsValidGarretraDataFilePath( name) )
                                    {
                                        EGMessageBox.Show( this,
                                            resMessages.GetString("InvalidDatasetFileName"),
                                            appName, MessageBoxButtons.OK, MessageBoxIcon.Error) ;
                                        return false;
                                    }
                                }
                            }
                            // A direct cast, so a data model that is not a DmBridge throws and is
                            // reported by the general exception handler.
                            DmBridge dm = (DmBridge)_e.DataModel;
                            // Set before Export runs, so a text save uses space delimiters only
                            // when the filter chosen in the dialog is space-delimited text.
                            dm.UseSpaceDelimiterOnTxtFileSaves = IsFilterSpaceDelimitedText(filter, filterIndex);
                        }
                        // Code tasks are exported without flushing. For every other element, the
                        // matching open view is flushed so that pending edits reach the element
                        // first.
                        if (!(e is CodeTask))
                            FlushElementView(e);
                        exportable.Export(originalFile);
                        exported = true;
                    }
                    catch ( ElementException ee ) {
                        // This exception is rethrown untouched; the outer finally still restores
                        // the cursor. Any other ElementException is reported as the file already
                        // being in the project, and the method returns false.
                        if (ElementExceptionType.FileNameIsDead == ee.Type) {
                            // User has performed a DAM with a project open but
                            // the appropriate file may not have been removed from
                            // the project as no eGuide code cleanup has occurred yet.
                            throw ;
                        }
                        ShowFileExistsInProjectDialog();
                    }
                    catch (Exception exc) 
                    {
                        // The generic save-error text is extended with the data bridge's own
                        // message, when one exists, with the GARRETRA part extracted.
                        string stringName = this.resStrings.GetString("FileSaveError");
                        ICanBeInputData ibid = e as ICanBeInputData;
                        if (ibid != null)
                        {
                            DmBridge dmBridge = ibid.DataModel as DmBridge;
                            if (dmBridge != null)
                            {
                                string messageFromDMBridge = dmBridge.GetErrorMessage() ;
                                if (messageFromDMBridge != null)
                                {
                                    messageFromDMBridge = UtilityFunctions.ExtractGARRETRAMessage(messageFromDMBridge) ;
                                    stringName = stringName + Environment.NewLine + messageFromDMBridge ;
                                }
                            }
                        }
                        
                        //added parameter to make sure we keep this dialog's error classification consistent with 
                        // what the user will desire after submitting an error report via 'Submit Problem'.
                        UtilErrorDialog errorDlg = new UtilErrorDialog(appName, stringName, 
                            UtilityFunctions.ExtractGARRETRAMessage(exc.Message), 
                            /*garretraWriteReturnCode */ 0, /*fileNotFound */ false, /*showDetailsButton */ true, exc, 
                            EExceptionType.RES_USER_VISIBLE_ERROR_EXCEPTION );

                        // The dialog is disposed in finally, even if ShowDialog throws.
                        try
                        {
                            errorDlg.ShowDialog();
                        }
                        finally
                        {
                            if( errorDlg != null )
                            {
                                errorDlg.Dispose();
                            }
                        }

                        Trace.WriteLine("Error saving element");                        
                        // Walks the InnerException chain so that each nested exception is written
                        // to the trace, outermost first.
                        for (Exception e1 = exc; e1 != null; e1 = e1.InnerException)
                        {
                            Trace.WriteLine(e1.ToString());
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = current;
            }
            return exported;
        }
        /// <summary>
        /// Does nothing for null. A missing file is shown as an error box; any other exception
        /// propagates to the caller.
        /// </summary>
        private void OpenElementWithSystemViewer(IOpenWith iOpenWith)
        {
            if (iOpenWith != null)
            {
                try 
                {
                    iOpenWith.OpenWithSystemViewer();
                }
                catch ( System.IO.FileNotFoundException fnfe )
                {
                    EGMessageBox.Show( this, fnfe.Message, 
                        this.appName, MessageBoxButtons.OK, MessageBoxIcon.Error ) ;
                }
            }
        }
        internal void ShowFileExistsInProjectDialog()
        {
            EGMessageBox.Show(this, this.resStrings.GetString("FileAlreadyInProject"), this.appName, 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// If a view for the element is already open, it is brought forward and no new view is
        /// created. Only Browser elements get a new view; other types just show and restore the
        /// wait cursor.
        /// </summary>
        private void OnElementPreview(Element e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            //SEBL 9382160 - We need to activate the already open element view.
            GARRETRA.EG.ProjectElementViews.ElementView elemViewFound = this.FindElementViewEx(e);
            if (elemViewFound != null)
            {
                if (this.options.TabbedDocuments == true)
                {
                    //get focus on document that is already opened
                    elemViewFound.Activate();

                }
                else
                {
                    // In plain MDI mode a minimized view is restored before Activate; in tabbed
                    // mode Activate is enough.
                    if (elemViewFound.WindowState == FormWindowState.Minimized)
                        elemViewFound.WindowState = FormWindowState.Normal;
                
                    elemViewFound.Activate();
                }

                // The cursor is restored here because this early return bypasses the final restore
                // at the end of the method.
                Cursor.Current = current;

                return;
            }

            GARRETRA.EG.ProjectElementViews.ElementView elementView = null;
            switch (e.Type)
            {
                case ElementType.Browser:
                        elementView = new GARRETRA.EG.ProjectElementViews.BrowserView(e);
                    break;
                    
            }
            
            if (elementView != null)
            {
                // Setting MdiParent before Show makes the view open as a child of this form.
                elementView.MdiParent = this;
                elementView.Show();
                //SEBL 9382160 update tab icon to latest element icon
                if (this.options.TabbedDocuments == true)
                {
                   // In tabbed mode, the element's 16x16 icon is copied into the tab's image list
                   // slot at the tab's ImageIndex. The panel is then invalidated and updated so it
                   // repaints at once.
                   Icon icon = elementView.Element.GetIcon(new Size(16, 16));
                   if (icon != null)
                   {
                     Icon tempImage = new Icon(icon, 16, 16);

                     // Find tab to update icon for
                     MDITabPanel panel = this.tabbedMDIManager.GetTabHostFromForm(elementView).MDITabPanel;
                     TabPageAdv tpa = panel.GetTabPageAdvFromForm(elementView);
                     panel.ImageList.Images[tpa.ImageIndex] = tempImage.ToBitmap();
                     panel.Invalidate();
                     panel.Update();
                     // ToBitmap makes a separate bitmap, so both icons can be disposed once the
                     // image list holds it.
                     tempImage.Dispose();
                     icon.Dispose();
                   }
                }
            }

            Cursor.Current = current;
        }

        // SEBL 6516
        protected void FlushElementView(Element e)
        {
            // Only the first view whose Element compares equal to e is flushed; the search stops
            // there. Children that are not element views are skipped.
            if (e == null)
            {
                throw new ArgumentNullException ("e");
            }

            if (this.options.TabbedDocuments)
            {
                foreach (Form form in this.tabbedMDIManager.MdiChildren)
                {
                    EG.ProjectElementViews.ElementView view = form as EG.ProjectElementViews.ElementView;
                    if (view == null)
                        continue;

                    if (view.Element == e)
                    {
                        view.Flush();
                        break;
                    }
                }
            }
            else
            {
                foreach (Form form in this.MdiChildren)
                {
                    EG.ProjectElementViews.ElementView view = form as EG.ProjectElementViews.ElementView;
                    if (view == null)
                        continue;

                    if (view.Element == e)
                    {
                        view.Flush();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only if no child views remain after every close request. A form that stays
        /// open, for instance because its closing was cancelled, makes the result false.
        /// </summary>
        private bool CloseAllElementViews()
        {
            Form[] mdiList;

            if (this.options.TabbedDocuments)
            {
                // Iterates over a copy, so forms closing during the loop do not change the array
                // being walked.
                mdiList = (Form[])( this.tabbedMDIManager.MdiChildren.Clone() ) ;
            }
            else
            {
                mdiList = (Form[])(MdiChildren.Clone()) ;
            }

            foreach (Form form in mdiList)
            {
                form.Close();
            }

            if (this.options.TabbedDocuments)
            {
                return ( 0 ==  this.tabbedMDIManager.MdiChildren.Length ) ;
            }
            else
            {
                return (0 == MdiChildren.Length) ;
            }
        }

        /// <summary>
        /// Flushes element views in child order and stops at the first Flush that returns false.
        /// Later views are left unflushed and the method returns false. With no element views, it
        /// returns true.
        /// </summary>
        protected bool FlushAllElementViews(bool promptForLinkedFiles)
        {
            bool flushed = true;

            Form[] mdiChildren = null;

            if (this.options.TabbedDocuments)
            {
                mdiChildren = this.tabbedMDIManager.MdiChildren;
            }
            else
            {
                mdiChildren = MdiChildren;
            }

            foreach (Form form in mdiChildren)
            {
                EG.ProjectElementViews.ElementView elementView = form as EG.ProjectElementViews.ElementView;
                if (elementView != null)
                {
                    bool inner = elementView.Flush(promptForLinkedFiles);
                    if (!inner)
                    {
                        flushed = false;
                        break;
                    }
                }
            }

            return flushed;
        }

        /// <summary>
        /// Works like FlushAllElementViews, but only views whose element's Container string equals
        /// container are flushed. The == comparison on strings compares values, and a null
        /// container matches only elements whose Container is null.
        /// </summary>
        protected bool FlushElementViews(bool promptForLinkedFiles, string container)
        {
            bool flushed = true;

            Form[] mdiChildren = null;

            if (this.options.TabbedDocuments)
            {
                mdiChildren = this.tabbedMDIManager.MdiChildren;
            }
            else
            {
                mdiChildren = MdiChildren;
            }

            foreach (Form form in mdiChildren)
            {
                EG.ProjectElementViews.ElementView elementView = form as EG.ProjectElementViews.ElementView;
                if ((elementView != null) && (elementView.Element.Container == container))
                {
                    bool inner = elementView.Flush(promptForLinkedFiles) ;
                    if (!inner)
                    {
                        flushed = false;
                        break;
                    }
                }
            }
            return flushed;
        }
	}
}
