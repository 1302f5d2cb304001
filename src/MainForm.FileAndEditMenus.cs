/*
 * Configures the main form's menu bar items for creating new project elements, opening data
 * sources, the file commands, the Send To submenu, the Edit menu and the start of the View menu.
 * Captions, tooltips, shortcuts, image indexes and the enabled, visible and paint flags are read
 * from the form's resource set under keys shaped like "fieldName.PropertyName", while category
 * numbers and ID strings are fixed in code. Parent items receive their child arrays through
 * Items.AddRange before those children are configured, so every item field must already be
 * constructed when this runs. Most items are wired both to their own Click or Popup handler and to
 * the shared OnMenuItemSelected handler.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using GARRETRA.EG.Controls;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.AddIns.Consumers;
using GARRETRA.EG.DataAccess.OpenDialogs;
using GARRETRA.EG.DataAccess.Credentials;
using GARRETRA.EG.AddIns;
using GARRETRA.EG.AddIns.Management;
using GARRETRA.EG.SDS.Model;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms.Tools;
using GARRETRA.EG.ProjectElementViews;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using GARRETRA.EG.SDS.Metadata;
using System.Runtime.Serialization.Formatters.Soap;
using GARRETRA.EG.DataAccess.CredentialsViews;
using System.Runtime.Serialization.Formatters.Binary;

namespace GARRETRA.EG.SEGuide
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>	
	public partial class MainForm : System.Windows.Forms.Form , IDataModelFactory
	{
		# region private methods

		/// <summary>
		/// Only assigns to existing fields and never creates items, so it must run after every menu
		/// field and ilBlank have been constructed; a field still null makes the first property
		/// access on it throw NullReferenceException. Each call adds another round of event
		/// subscriptions with +=, so running it a second time makes one click invoke the same
		/// handler twice.
		/// </summary>
		private void InitializeFileAndEditMenus()
		{
			// The manager takes its base name and assembly from MainForm and resolves each key for
			// the current UI culture, falling back to the neutral resources. A key missing from
			// every culture makes GetString and GetObject return null, and the unboxing casts
			// below then throw NullReferenceException, so each key named in this method has to
			// exist in the neutral resource file even when a culture-specific file overrides it.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			// 
			// mnuNewProcessFlow
			// 
			this.mnuNewProcessFlow.ImageIndex = ((int)(resources.GetObject("mnuNewProcessFlow.ImageIndex")));
			// Points the small image list at ilBlank, and the next-but-one line does the same for
			// the large list, so the ImageIndex read just above selects from ilBlank whichever
			// display size is used. Items that skip these two assignments, such as the children of
			// mnuFileOpen, are not tied to ilBlank by this method.
			this.mnuNewProcessFlow.ImageList = this.ilBlank;
			// Read from resources rather than written as a literal, so a translated resource file
			// can change it separately from the neutral one; the same holds for every bool and
			// enum property set in this method.
			this.mnuNewProcessFlow.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuNewProcessFlow.IsRecentlyUsedItem")));
			this.mnuNewProcessFlow.LargeImageList = this.ilBlank;
			// The stored object is cast straight to the Syncfusion PaintStyle enum, so the
			// resource entry must hold a value that unboxes to that enum; any other stored type
			// makes the cast throw InvalidCastException.
			this.mnuNewProcessFlow.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuNewProcessFlow.PaintStyle")));
			// The key combination and the text shown next to the item come from two separate
			// resource keys, "mnuNewProcessFlow.Shortcut" and "mnuNewProcessFlow.ShortcutText";
			// this method does not derive one from the other, so changing one key in a resource
			// file leaves the other as it was.
			this.mnuNewProcessFlow.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewProcessFlow.Shortcut")));
			// GetString returns null rather than throwing for a missing key, so unlike the casts
			// around it this line does not fail at startup when "mnuNewProcessFlow.ShortcutText"
			// is absent.
			this.mnuNewProcessFlow.ShortcutText = resources.GetString("mnuNewProcessFlow.ShortcutText");
			// Worked example of the key scheme: the caption of this item is read from
			// "mnuNewProcessFlow.Text". Renaming the field without renaming its resource keys
			// leaves every lookup for it missing, so the string properties come back null and the
			// cast properties throw.
			this.mnuNewProcessFlow.Text = resources.GetString("mnuNewProcessFlow.Text");
			this.mnuNewProcessFlow.Tooltip = resources.GetString("mnuNewProcessFlow.Tooltip");
			// mnuNewProcessFlow gets no CategoryIndex, Enabled or ID assignment in this method,
			// unlike the four New items configured after it, so those properties keep whatever
			// they are given elsewhere or by default.
			this.mnuNewProcessFlow.Visible = ((bool)(resources.GetObject("mnuNewProcessFlow.Visible")));
			// A click on this item runs OnFileNewProcessFlow; the handler is attached here, so
			// removing this block also disconnects the command.
			this.mnuNewProcessFlow.Click += new System.EventHandler(this.OnFileNewProcessFlow);
			// Selected goes to the one OnMenuItemSelected handler shared by nearly every item in
			// this method, so an item added to these menus needs the same line to take part in
			// that shared handling.
			this.mnuNewProcessFlow.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuNewStoredProcess
			// 
			this.mnuNewStoredProcess.CategoryIndex = 13;
			// The enabled state is loaded from resources, so the item's initial availability is
			// set by the resource file; the category number 13 assigned just above is shared by
			// the Stored Process, Data, Code and Note items and is a literal in code, not a
			// resource.
			this.mnuNewStoredProcess.Enabled = ((bool)(resources.GetObject("mnuNewStoredProcess.Enabled")));
			// ID values are plain strings in code and are not localized, unlike Text; they follow
			// no single pattern (this one contains a space, the next ones do not), so anything
			// compared against an ID must use it exactly as written, spaces included.
			this.mnuNewStoredProcess.ID = "Stored Process";
			this.mnuNewStoredProcess.ImageIndex = ((int)(resources.GetObject("mnuNewStoredProcess.ImageIndex")));
			this.mnuNewStoredProcess.ImageList = this.ilBlank;
			this.mnuNewStoredProcess.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuNewStoredProcess.IsRecentlyUsedItem")));
			this.mnuNewStoredProcess.LargeImageList = this.ilBlank;
			this.mnuNewStoredProcess.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuNewStoredProcess.PaintStyle")));
			this.mnuNewStoredProcess.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewStoredProcess.Shortcut")));
			this.mnuNewStoredProcess.ShortcutText = resources.GetString("mnuNewStoredProcess.ShortcutText");
			this.mnuNewStoredProcess.Text = resources.GetString("mnuNewStoredProcess.Text");
			this.mnuNewStoredProcess.Tooltip = resources.GetString("mnuNewStoredProcess.Tooltip");
			this.mnuNewStoredProcess.Visible = ((bool)(resources.GetObject("mnuNewStoredProcess.Visible")));
			// Click runs OnFileNewStoredProcess, while selection still flows through the shared
			// OnMenuItemSelected on the next line.
			this.mnuNewStoredProcess.Click += new System.EventHandler(this.OnFileNewStoredProcess);
			this.mnuNewStoredProcess.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuNewData
			// 
			this.mnuNewData.CategoryIndex = 13;
			this.mnuNewData.Enabled = ((bool)(resources.GetObject("mnuNewData.Enabled")));
			// Here the ID follows the "FileNew…" naming used by the Data, Code and Note items,
			// unlike "Stored Process" above.
			this.mnuNewData.ID = "FileNewData";
			this.mnuNewData.ImageIndex = ((int)(resources.GetObject("mnuNewData.ImageIndex")));
			this.mnuNewData.ImageList = this.ilBlank;
			this.mnuNewData.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuNewData.IsRecentlyUsedItem")));
			this.mnuNewData.LargeImageList = this.ilBlank;
			this.mnuNewData.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuNewData.PaintStyle")));
			this.mnuNewData.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewData.Shortcut")));
			this.mnuNewData.ShortcutText = resources.GetString("mnuNewData.ShortcutText");
			this.mnuNewData.Text = resources.GetString("mnuNewData.Text");
			this.mnuNewData.Tooltip = resources.GetString("mnuNewData.Tooltip");
			this.mnuNewData.Visible = ((bool)(resources.GetObject("mnuNewData.Visible")));
			// The handler here is OnNewData rather than an "OnFileNew…" name, so searching by the
			// field name is more reliable than searching by handler name.
			this.mnuNewData.Click += new System.EventHandler(this.OnNewData);
			this.mnuNewData.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuNewCode
			// 
			this.mnuNewCode.CategoryIndex = 13;
			this.mnuNewCode.Enabled = ((bool)(resources.GetObject("mnuNewCode.Enabled")));
			this.mnuNewCode.ID = "FileNewCode";
			this.mnuNewCode.ImageIndex = ((int)(resources.GetObject("mnuNewCode.ImageIndex")));
			this.mnuNewCode.ImageList = this.ilBlank;
			this.mnuNewCode.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuNewCode.IsRecentlyUsedItem")));
			this.mnuNewCode.LargeImageList = this.ilBlank;
			this.mnuNewCode.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuNewCode.PaintStyle")));
			this.mnuNewCode.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewCode.Shortcut")));
			this.mnuNewCode.ShortcutText = resources.GetString("mnuNewCode.ShortcutText");
			this.mnuNewCode.Text = resources.GetString("mnuNewCode.Text");
			this.mnuNewCode.Tooltip = resources.GetString("mnuNewCode.Tooltip");
			this.mnuNewCode.Visible = ((bool)(resources.GetObject("mnuNewCode.Visible")));
			// Click runs OnNewCode; like the other New items it gets its caption, tooltip and
			// shortcut from keys prefixed "mnuNewCode.".
			this.mnuNewCode.Click += new System.EventHandler(this.OnNewCode);
			this.mnuNewCode.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuNewNote
			// 
			this.mnuNewNote.CategoryIndex = 13;
			this.mnuNewNote.Enabled = ((bool)(resources.GetObject("mnuNewNote.Enabled")));
			this.mnuNewNote.ID = "FileNewNote";
			this.mnuNewNote.ImageIndex = ((int)(resources.GetObject("mnuNewNote.ImageIndex")));
			this.mnuNewNote.ImageList = this.ilBlank;
			this.mnuNewNote.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuNewNote.IsRecentlyUsedItem")));
			this.mnuNewNote.LargeImageList = this.ilBlank;
			this.mnuNewNote.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuNewNote.PaintStyle")));
			this.mnuNewNote.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewNote.Shortcut")));
			this.mnuNewNote.ShortcutText = resources.GetString("mnuNewNote.ShortcutText");
			this.mnuNewNote.Text = resources.GetString("mnuNewNote.Text");
			this.mnuNewNote.Tooltip = resources.GetString("mnuNewNote.Tooltip");
			this.mnuNewNote.Visible = ((bool)(resources.GetObject("mnuNewNote.Visible")));
			// Click runs OnNewNote, the last of the items that share category number 13.
			this.mnuNewNote.Click += new System.EventHandler(this.OnNewNote);
			this.mnuNewNote.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileOpen
			// 
			this.mnuFileOpen.CategoryIndex = 14;
			// mnuFileOpen is a parent item, so CloseOnClick, ParentStyle, SeparatorIndices and
			// UsePartialMenus are set on it, and it has no Click handler of its own; the category
			// number 14 above is shared with all six of its children.
			this.mnuFileOpen.CloseOnClick = ((bool)(resources.GetObject("mnuFileOpen.CloseOnClick")));
			this.mnuFileOpen.Enabled = ((bool)(resources.GetObject("mnuFileOpen.Enabled")));
			this.mnuFileOpen.ID = "FileOpen";
			this.mnuFileOpen.ImageIndex = ((int)(resources.GetObject("mnuFileOpen.ImageIndex")));
			this.mnuFileOpen.ImageList = this.ilBlank;
			this.mnuFileOpen.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileOpen.IsRecentlyUsedItem")));
			// The six children are listed in this order, which is also the order the separator
			// position below is counted against; they are added here before their own properties
			// are set further down, so their fields must be non-null already.
			this.mnuFileOpen.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
			this.mnuFileOpenLocalFile,
			this.mnuFileOpenServer,
			this.mnuFileOpenOLAPCube,
			this.mnuFileOpenFromExchange,
			this.mnuFileOpenFromOLEDB,
			this.mnuFileOpenFromODBC});
			this.mnuFileOpen.LargeImageList = this.ilBlank;
			this.mnuFileOpen.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileOpen.PaintStyle")));
			// ParentStyle is cast to the Syncfusion ParentBarItemStyle enum, so the stored value
			// has to unbox to that enum type.
			this.mnuFileOpen.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuFileOpen.ParentStyle")));
			// A single separator position is read from the key
			// "mnuFileOpen.SeparatorIndices.SeparatorIndices" and cast to int; it refers to a
			// position among the children added above, so inserting, removing or reordering
			// children without updating this resource moves the divider to a different place.
			this.mnuFileOpen.SeparatorIndices.AddRange(new int[] {
			((int)(resources.GetObject("mnuFileOpen.SeparatorIndices.SeparatorIndices")))});
			this.mnuFileOpen.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileOpen.Shortcut")));
			this.mnuFileOpen.ShortcutText = resources.GetString("mnuFileOpen.ShortcutText");
			this.mnuFileOpen.Text = resources.GetString("mnuFileOpen.Text");
			this.mnuFileOpen.Tooltip = resources.GetString("mnuFileOpen.Tooltip");
			// UsePartialMenus is set on the parent item, while each child sets its own
			// IsRecentlyUsedItem from resources; both values come from the resource file.
			this.mnuFileOpen.UsePartialMenus = ((bool)(resources.GetObject("mnuFileOpen.UsePartialMenus")));
			this.mnuFileOpen.Visible = ((bool)(resources.GetObject("mnuFileOpen.Visible")));
			// Only Selected is wired for this parent; the commands themselves live on the six
			// child items configured next.
			this.mnuFileOpen.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileOpenLocalFile
			// 
			this.mnuFileOpenLocalFile.CategoryIndex = 14;
			this.mnuFileOpenLocalFile.Enabled = ((bool)(resources.GetObject("mnuFileOpenLocalFile.Enabled")));
			// The child items of mnuFileOpen carry IDs that describe their source ("Local file",
			// "OLAP Cube", "Exchange", "OLEDB", "ODBC"), again as fixed strings outside the
			// resource file.
			this.mnuFileOpenLocalFile.ID = "Local file";
			this.mnuFileOpenLocalFile.ImageIndex = ((int)(resources.GetObject("mnuFileOpenLocalFile.ImageIndex")));
			this.mnuFileOpenLocalFile.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileOpenLocalFile.IsRecentlyUsedItem")));
			this.mnuFileOpenLocalFile.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileOpenLocalFile.PaintStyle")));
			this.mnuFileOpenLocalFile.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileOpenLocalFile.Shortcut")));
			this.mnuFileOpenLocalFile.ShortcutText = resources.GetString("mnuFileOpenLocalFile.ShortcutText");
			this.mnuFileOpenLocalFile.Text = resources.GetString("mnuFileOpenLocalFile.Text");
			this.mnuFileOpenLocalFile.Tooltip = resources.GetString("mnuFileOpenLocalFile.Tooltip");
			this.mnuFileOpenLocalFile.Visible = ((bool)(resources.GetObject("mnuFileOpenLocalFile.Visible")));
			// Click runs OnFileOpenLocalFile; each of the six children has its own handler, and
			// none of them shares a Click handler with another.
			this.mnuFileOpenLocalFile.Click += new System.EventHandler(this.OnFileOpenLocalFile);
			this.mnuFileOpenLocalFile.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileOpenServer
			// 
			this.mnuFileOpenServer.CategoryIndex = 14;
			this.mnuFileOpenServer.Enabled = ((bool)(resources.GetObject("mnuFileOpenServer.Enabled")));
			// This ID contains a slash and spaces and is used exactly as written wherever it is
			// matched.
			this.mnuFileOpenServer.ID = "GARRETRA Server/Binder";
			this.mnuFileOpenServer.ImageIndex = ((int)(resources.GetObject("mnuFileOpenServer.ImageIndex")));
			this.mnuFileOpenServer.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileOpenServer.IsRecentlyUsedItem")));
			this.mnuFileOpenServer.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileOpenServer.PaintStyle")));
			this.mnuFileOpenServer.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileOpenServer.Shortcut")));
			this.mnuFileOpenServer.ShortcutText = resources.GetString("mnuFileOpenServer.ShortcutText");
			this.mnuFileOpenServer.Text = resources.GetString("mnuFileOpenServer.Text");
			this.mnuFileOpenServer.Tooltip = resources.GetString("mnuFileOpenServer.Tooltip");
			this.mnuFileOpenServer.Visible = ((bool)(resources.GetObject("mnuFileOpenServer.Visible")));
			// Click runs OnFileOpenServer.
			this.mnuFileOpenServer.Click += new System.EventHandler(this.OnFileOpenServer);
			this.mnuFileOpenServer.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileOpenOLAPCube
			// 
			this.mnuFileOpenOLAPCube.CategoryIndex = 14;
			this.mnuFileOpenOLAPCube.Enabled = ((bool)(resources.GetObject("mnuFileOpenOLAPCube.Enabled")));
			this.mnuFileOpenOLAPCube.ID = "OLAP Cube";
			this.mnuFileOpenOLAPCube.ImageIndex = ((int)(resources.GetObject("mnuFileOpenOLAPCube.ImageIndex")));
			this.mnuFileOpenOLAPCube.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileOpenOLAPCube.IsRecentlyUsedItem")));
			this.mnuFileOpenOLAPCube.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileOpenOLAPCube.PaintStyle")));
			this.mnuFileOpenOLAPCube.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileOpenOLAPCube.Shortcut")));
			this.mnuFileOpenOLAPCube.ShortcutText = resources.GetString("mnuFileOpenOLAPCube.ShortcutText");
			this.mnuFileOpenOLAPCube.Text = resources.GetString("mnuFileOpenOLAPCube.Text");
			this.mnuFileOpenOLAPCube.Tooltip = resources.GetString("mnuFileOpenOLAPCube.Tooltip");
			this.mnuFileOpenOLAPCube.Visible = ((bool)(resources.GetObject("mnuFileOpenOLAPCube.Visible")));
			// Click runs OnFileOpenOLAPCube; the Exchange, OLEDB and ODBC children below follow
			// the same pattern with their own handlers.
			this.mnuFileOpenOLAPCube.Click += new System.EventHandler(this.OnFileOpenOLAPCube);
			this.mnuFileOpenOLAPCube.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileOpenFromExchange
			// 
			this.mnuFileOpenFromExchange.CategoryIndex = 14;
			this.mnuFileOpenFromExchange.Enabled = ((bool)(resources.GetObject("mnuFileOpenFromExchange.Enabled")));
			this.mnuFileOpenFromExchange.ID = "Exchange";
			this.mnuFileOpenFromExchange.ImageIndex = ((int)(resources.GetObject("mnuFileOpenFromExchange.ImageIndex")));
			this.mnuFileOpenFromExchange.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileOpenFromExchange.IsRecentlyUsedItem")));
			this.mnuFileOpenFromExchange.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileOpenFromExchange.PaintStyle")));
			this.mnuFileOpenFromExchange.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileOpenFromExchange.Shortcut")));
			this.mnuFileOpenFromExchange.ShortcutText = resources.GetString("mnuFileOpenFromExchange.ShortcutText");
			this.mnuFileOpenFromExchange.Text = resources.GetString("mnuFileOpenFromExchange.Text");
			this.mnuFileOpenFromExchange.Tooltip = resources.GetString("mnuFileOpenFromExchange.Tooltip");
			this.mnuFileOpenFromExchange.Visible = ((bool)(resources.GetObject("mnuFileOpenFromExchange.Visible")));
			this.mnuFileOpenFromExchange.Click += new System.EventHandler(this.OnFileOpenFromExchange);
			this.mnuFileOpenFromExchange.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileOpenFromOLEDB
			// 
			this.mnuFileOpenFromOLEDB.CategoryIndex = 14;
			this.mnuFileOpenFromOLEDB.Enabled = ((bool)(resources.GetObject("mnuFileOpenFromOLEDB.Enabled")));
			this.mnuFileOpenFromOLEDB.ID = "OLEDB";
			this.mnuFileOpenFromOLEDB.ImageIndex = ((int)(resources.GetObject("mnuFileOpenFromOLEDB.ImageIndex")));
			this.mnuFileOpenFromOLEDB.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileOpenFromOLEDB.IsRecentlyUsedItem")));
			this.mnuFileOpenFromOLEDB.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileOpenFromOLEDB.PaintStyle")));
			this.mnuFileOpenFromOLEDB.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileOpenFromOLEDB.Shortcut")));
			this.mnuFileOpenFromOLEDB.ShortcutText = resources.GetString("mnuFileOpenFromOLEDB.ShortcutText");
			this.mnuFileOpenFromOLEDB.Text = resources.GetString("mnuFileOpenFromOLEDB.Text");
			this.mnuFileOpenFromOLEDB.Tooltip = resources.GetString("mnuFileOpenFromOLEDB.Tooltip");
			this.mnuFileOpenFromOLEDB.Visible = ((bool)(resources.GetObject("mnuFileOpenFromOLEDB.Visible")));
			// Click runs OnFileOpenFromOLEDB.
			this.mnuFileOpenFromOLEDB.Click += new System.EventHandler(this.OnFileOpenFromOLEDB);
			this.mnuFileOpenFromOLEDB.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileOpenFromODBC
			// 
			this.mnuFileOpenFromODBC.CategoryIndex = 14;
			this.mnuFileOpenFromODBC.Enabled = ((bool)(resources.GetObject("mnuFileOpenFromODBC.Enabled")));
			this.mnuFileOpenFromODBC.ID = "ODBC";
			this.mnuFileOpenFromODBC.ImageIndex = ((int)(resources.GetObject("mnuFileOpenFromODBC.ImageIndex")));
			this.mnuFileOpenFromODBC.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileOpenFromODBC.IsRecentlyUsedItem")));
			this.mnuFileOpenFromODBC.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileOpenFromODBC.PaintStyle")));
			this.mnuFileOpenFromODBC.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileOpenFromODBC.Shortcut")));
			this.mnuFileOpenFromODBC.ShortcutText = resources.GetString("mnuFileOpenFromODBC.ShortcutText");
			this.mnuFileOpenFromODBC.Text = resources.GetString("mnuFileOpenFromODBC.Text");
			this.mnuFileOpenFromODBC.Tooltip = resources.GetString("mnuFileOpenFromODBC.Tooltip");
			this.mnuFileOpenFromODBC.Visible = ((bool)(resources.GetObject("mnuFileOpenFromODBC.Visible")));
			// Click runs OnFileOpenFromODBC, the last child listed in mnuFileOpen's AddRange call.
			this.mnuFileOpenFromODBC.Click += new System.EventHandler(this.OnFileOpenFromODBC);
			this.mnuFileOpenFromODBC.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileRecentProjects
			// 
			this.mnuFileRecentProjects.CategoryIndex = 1;
			// mnuFileRecentProjects is configured as a parent (CloseOnClick, ParentStyle,
			// UsePartialMenus) and shares category number 1 with the other file commands below,
			// but this method adds no child items to it.
			this.mnuFileRecentProjects.CloseOnClick = ((bool)(resources.GetObject("mnuFileRecentProjects.CloseOnClick")));
			this.mnuFileRecentProjects.Enabled = ((bool)(resources.GetObject("mnuFileRecentProjects.Enabled")));
			this.mnuFileRecentProjects.ID = "FileRecentProjects";
			this.mnuFileRecentProjects.ImageIndex = ((int)(resources.GetObject("mnuFileRecentProjects.ImageIndex")));
			this.mnuFileRecentProjects.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileRecentProjects.IsRecentlyUsedItem")));
			this.mnuFileRecentProjects.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileRecentProjects.PaintStyle")));
			this.mnuFileRecentProjects.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuFileRecentProjects.ParentStyle")));
			this.mnuFileRecentProjects.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileRecentProjects.Shortcut")));
			this.mnuFileRecentProjects.ShortcutText = resources.GetString("mnuFileRecentProjects.ShortcutText");
			this.mnuFileRecentProjects.Text = resources.GetString("mnuFileRecentProjects.Text");
			this.mnuFileRecentProjects.Tooltip = resources.GetString("mnuFileRecentProjects.Tooltip");
			this.mnuFileRecentProjects.UsePartialMenus = ((bool)(resources.GetObject("mnuFileRecentProjects.UsePartialMenus")));
			this.mnuFileRecentProjects.Visible = ((bool)(resources.GetObject("mnuFileRecentProjects.Visible")));
			// This item uses Popup instead of Click, so OnFileRecentProjectsPopup runs when its
			// submenu opens rather than when it is clicked.
			this.mnuFileRecentProjects.Popup += new System.EventHandler(this.OnFileRecentProjectsPopup);
			this.mnuFileRecentProjects.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileSave
			// 
			this.mnuFileSave.CategoryIndex = 1;
			this.mnuFileSave.Enabled = ((bool)(resources.GetObject("mnuFileSave.Enabled")));
			// mnuFileSave is one of the items with ilBlank as both image lists; mnuFileSaveAs
			// below does not set them.
			this.mnuFileSave.ID = "FileSave";
			this.mnuFileSave.ImageIndex = ((int)(resources.GetObject("mnuFileSave.ImageIndex")));
			this.mnuFileSave.ImageList = this.ilBlank;
			this.mnuFileSave.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileSave.IsRecentlyUsedItem")));
			this.mnuFileSave.LargeImageList = this.ilBlank;
			this.mnuFileSave.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileSave.PaintStyle")));
			this.mnuFileSave.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileSave.Shortcut")));
			this.mnuFileSave.ShortcutText = resources.GetString("mnuFileSave.ShortcutText");
			this.mnuFileSave.Text = resources.GetString("mnuFileSave.Text");
			this.mnuFileSave.Tooltip = resources.GetString("mnuFileSave.Tooltip");
			this.mnuFileSave.Visible = ((bool)(resources.GetObject("mnuFileSave.Visible")));
			// Click runs OnFileSave; Save As, Save Project and Save Project As each get their own
			// handler below.
			this.mnuFileSave.Click += new System.EventHandler(this.OnFileSave);
			this.mnuFileSave.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileSaveAs
			// 
			this.mnuFileSaveAs.CategoryIndex = 1;
			this.mnuFileSaveAs.Enabled = ((bool)(resources.GetObject("mnuFileSaveAs.Enabled")));
			this.mnuFileSaveAs.ID = "FileSaveAs";
			this.mnuFileSaveAs.ImageIndex = ((int)(resources.GetObject("mnuFileSaveAs.ImageIndex")));
			this.mnuFileSaveAs.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileSaveAs.IsRecentlyUsedItem")));
			this.mnuFileSaveAs.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileSaveAs.PaintStyle")));
			this.mnuFileSaveAs.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileSaveAs.Shortcut")));
			this.mnuFileSaveAs.ShortcutText = resources.GetString("mnuFileSaveAs.ShortcutText");
			this.mnuFileSaveAs.Text = resources.GetString("mnuFileSaveAs.Text");
			this.mnuFileSaveAs.Tooltip = resources.GetString("mnuFileSaveAs.Tooltip");
			this.mnuFileSaveAs.Visible = ((bool)(resources.GetObject("mnuFileSaveAs.Visible")));
			// Click runs OnFileSaveAs.
			this.mnuFileSaveAs.Click += new System.EventHandler(this.OnFileSaveAs);
			this.mnuFileSaveAs.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileSaveProject
			// 
			this.mnuFileSaveProject.CategoryIndex = 1;
			this.mnuFileSaveProject.Enabled = ((bool)(resources.GetObject("mnuFileSaveProject.Enabled")));
			this.mnuFileSaveProject.ID = "FileSaveProject";
			this.mnuFileSaveProject.ImageIndex = ((int)(resources.GetObject("mnuFileSaveProject.ImageIndex")));
			this.mnuFileSaveProject.ImageList = this.ilBlank;
			this.mnuFileSaveProject.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileSaveProject.IsRecentlyUsedItem")));
			this.mnuFileSaveProject.LargeImageList = this.ilBlank;
			this.mnuFileSaveProject.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileSaveProject.PaintStyle")));
			this.mnuFileSaveProject.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileSaveProject.Shortcut")));
			this.mnuFileSaveProject.ShortcutText = resources.GetString("mnuFileSaveProject.ShortcutText");
			this.mnuFileSaveProject.Text = resources.GetString("mnuFileSaveProject.Text");
			this.mnuFileSaveProject.Tooltip = resources.GetString("mnuFileSaveProject.Tooltip");
			this.mnuFileSaveProject.Visible = ((bool)(resources.GetObject("mnuFileSaveProject.Visible")));
			// Click runs OnFileSaveProject; this item, like mnuFileSave, uses ilBlank for its
			// image lists.
			this.mnuFileSaveProject.Click += new System.EventHandler(this.OnFileSaveProject);
			this.mnuFileSaveProject.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileSaveProjectAs
			// 
			this.mnuFileSaveProjectAs.CategoryIndex = 1;
			this.mnuFileSaveProjectAs.Enabled = ((bool)(resources.GetObject("mnuFileSaveProjectAs.Enabled")));
			this.mnuFileSaveProjectAs.ID = "FileSaveProjectAs";
			this.mnuFileSaveProjectAs.ImageIndex = ((int)(resources.GetObject("mnuFileSaveProjectAs.ImageIndex")));
			this.mnuFileSaveProjectAs.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileSaveProjectAs.IsRecentlyUsedItem")));
			this.mnuFileSaveProjectAs.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileSaveProjectAs.PaintStyle")));
			this.mnuFileSaveProjectAs.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileSaveProjectAs.Shortcut")));
			this.mnuFileSaveProjectAs.ShortcutText = resources.GetString("mnuFileSaveProjectAs.ShortcutText");
			this.mnuFileSaveProjectAs.Text = resources.GetString("mnuFileSaveProjectAs.Text");
			this.mnuFileSaveProjectAs.Tooltip = resources.GetString("mnuFileSaveProjectAs.Tooltip");
			this.mnuFileSaveProjectAs.Visible = ((bool)(resources.GetObject("mnuFileSaveProjectAs.Visible")));
			// Click runs OnFileSaveProjectAs.
			this.mnuFileSaveProjectAs.Click += new System.EventHandler(this.OnFileSaveProjectAs);
			this.mnuFileSaveProjectAs.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileExport
			// 
			this.mnuFileExport.CategoryIndex = 1;
			this.mnuFileExport.Enabled = ((bool)(resources.GetObject("mnuFileExport.Enabled")));
			this.mnuFileExport.ID = "Export";
			this.mnuFileExport.ImageIndex = ((int)(resources.GetObject("mnuFileExport.ImageIndex")));
			this.mnuFileExport.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileExport.IsRecentlyUsedItem")));
			this.mnuFileExport.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileExport.PaintStyle")));
			this.mnuFileExport.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileExport.Shortcut")));
			this.mnuFileExport.ShortcutText = resources.GetString("mnuFileExport.ShortcutText");
			this.mnuFileExport.Text = resources.GetString("mnuFileExport.Text");
			this.mnuFileExport.Tooltip = resources.GetString("mnuFileExport.Tooltip");
			this.mnuFileExport.Visible = ((bool)(resources.GetObject("mnuFileExport.Visible")));
			// Click runs OnFileExport, and mnuFileExportAllCode below has the separate handler
			// OnFileExportAllCode.
			this.mnuFileExport.Click += new System.EventHandler(this.OnFileExport);
			this.mnuFileExport.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileExportAllCode
			// 
			this.mnuFileExportAllCode.CategoryIndex = 1;
			this.mnuFileExportAllCode.Enabled = ((bool)(resources.GetObject("mnuFileExportAllCode.Enabled")));
			this.mnuFileExportAllCode.ID = "ExportAllCode";
			this.mnuFileExportAllCode.ImageIndex = ((int)(resources.GetObject("mnuFileExportAllCode.ImageIndex")));
			this.mnuFileExportAllCode.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileExportAllCode.IsRecentlyUsedItem")));
			this.mnuFileExportAllCode.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileExportAllCode.PaintStyle")));
			this.mnuFileExportAllCode.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileExportAllCode.Shortcut")));
			this.mnuFileExportAllCode.ShortcutText = resources.GetString("mnuFileExportAllCode.ShortcutText");
			this.mnuFileExportAllCode.Text = resources.GetString("mnuFileExportAllCode.Text");
			this.mnuFileExportAllCode.Tooltip = resources.GetString("mnuFileExportAllCode.Tooltip");
			this.mnuFileExportAllCode.Visible = ((bool)(resources.GetObject("mnuFileExportAllCode.Visible")));
			this.mnuFileExportAllCode.Click += new System.EventHandler(this.OnFileExportAllCode);
			this.mnuFileExportAllCode.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileClose
			// 
			this.mnuFileClose.CategoryIndex = 1;
			this.mnuFileClose.Enabled = ((bool)(resources.GetObject("mnuFileClose.Enabled")));
			// The field is mnuFileClose, but both this ID and the handler OnCloseProject name the
			// project, so all three names are needed to find every use of this item.
			this.mnuFileClose.ID = "FileCloseProject";
			this.mnuFileClose.ImageIndex = ((int)(resources.GetObject("mnuFileClose.ImageIndex")));
			this.mnuFileClose.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileClose.IsRecentlyUsedItem")));
			this.mnuFileClose.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileClose.PaintStyle")));
			this.mnuFileClose.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileClose.Shortcut")));
			this.mnuFileClose.ShortcutText = resources.GetString("mnuFileClose.ShortcutText");
			this.mnuFileClose.Text = resources.GetString("mnuFileClose.Text");
			this.mnuFileClose.Tooltip = resources.GetString("mnuFileClose.Tooltip");
			this.mnuFileClose.Visible = ((bool)(resources.GetObject("mnuFileClose.Visible")));
			this.mnuFileClose.Click += new System.EventHandler(this.OnCloseProject);
			this.mnuFileClose.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileImportData
			// 
			this.mnuFileImportData.CategoryIndex = 1;
			this.mnuFileImportData.Enabled = ((bool)(resources.GetObject("mnuFileImportData.Enabled")));
			this.mnuFileImportData.ID = "Import Data";
			this.mnuFileImportData.ImageIndex = ((int)(resources.GetObject("mnuFileImportData.ImageIndex")));
			this.mnuFileImportData.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileImportData.IsRecentlyUsedItem")));
			this.mnuFileImportData.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileImportData.PaintStyle")));
			this.mnuFileImportData.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileImportData.Shortcut")));
			this.mnuFileImportData.ShortcutText = resources.GetString("mnuFileImportData.ShortcutText");
			this.mnuFileImportData.Text = resources.GetString("mnuFileImportData.Text");
			this.mnuFileImportData.Tooltip = resources.GetString("mnuFileImportData.Tooltip");
			this.mnuFileImportData.Visible = ((bool)(resources.GetObject("mnuFileImportData.Visible")));
			// Click runs OnFileImportData; the ID on this item is "Import Data" with a space.
			this.mnuFileImportData.Click += new System.EventHandler(this.OnFileImportData);
			this.mnuFileImportData.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFilePageSetup
			// 
			this.mnuFilePageSetup.CategoryIndex = 1;
			this.mnuFilePageSetup.Enabled = ((bool)(resources.GetObject("mnuFilePageSetup.Enabled")));
			this.mnuFilePageSetup.ID = "FilePageSetup";
			this.mnuFilePageSetup.ImageIndex = ((int)(resources.GetObject("mnuFilePageSetup.ImageIndex")));
			this.mnuFilePageSetup.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFilePageSetup.IsRecentlyUsedItem")));
			this.mnuFilePageSetup.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFilePageSetup.PaintStyle")));
			this.mnuFilePageSetup.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFilePageSetup.Shortcut")));
			this.mnuFilePageSetup.ShortcutText = resources.GetString("mnuFilePageSetup.ShortcutText");
			this.mnuFilePageSetup.Text = resources.GetString("mnuFilePageSetup.Text");
			this.mnuFilePageSetup.Tooltip = resources.GetString("mnuFilePageSetup.Tooltip");
			this.mnuFilePageSetup.Visible = ((bool)(resources.GetObject("mnuFilePageSetup.Visible")));
			// Click runs OnFilePageSetup; Print Preview and Print follow with their own handlers.
			this.mnuFilePageSetup.Click += new System.EventHandler(this.OnFilePageSetup);
			this.mnuFilePageSetup.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFilePrintPreview
			// 
			this.mnuFilePrintPreview.CategoryIndex = 1;
			this.mnuFilePrintPreview.Enabled = ((bool)(resources.GetObject("mnuFilePrintPreview.Enabled")));
			this.mnuFilePrintPreview.ID = "FilePrintPreview";
			this.mnuFilePrintPreview.ImageIndex = ((int)(resources.GetObject("mnuFilePrintPreview.ImageIndex")));
			this.mnuFilePrintPreview.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFilePrintPreview.IsRecentlyUsedItem")));
			this.mnuFilePrintPreview.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFilePrintPreview.PaintStyle")));
			this.mnuFilePrintPreview.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFilePrintPreview.Shortcut")));
			this.mnuFilePrintPreview.ShortcutText = resources.GetString("mnuFilePrintPreview.ShortcutText");
			this.mnuFilePrintPreview.Text = resources.GetString("mnuFilePrintPreview.Text");
			this.mnuFilePrintPreview.Tooltip = resources.GetString("mnuFilePrintPreview.Tooltip");
			this.mnuFilePrintPreview.Visible = ((bool)(resources.GetObject("mnuFilePrintPreview.Visible")));
			// Click runs OnFilePrintPreview.
			this.mnuFilePrintPreview.Click += new System.EventHandler(this.OnFilePrintPreview);
			this.mnuFilePrintPreview.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFilePrint
			// 
			this.mnuFilePrint.CategoryIndex = 1;
			this.mnuFilePrint.Enabled = ((bool)(resources.GetObject("mnuFilePrint.Enabled")));
			this.mnuFilePrint.ID = "FilePrint";
			this.mnuFilePrint.ImageIndex = ((int)(resources.GetObject("mnuFilePrint.ImageIndex")));
			this.mnuFilePrint.ImageList = this.ilBlank;
			this.mnuFilePrint.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFilePrint.IsRecentlyUsedItem")));
			this.mnuFilePrint.LargeImageList = this.ilBlank;
			this.mnuFilePrint.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFilePrint.PaintStyle")));
			this.mnuFilePrint.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFilePrint.Shortcut")));
			this.mnuFilePrint.ShortcutText = resources.GetString("mnuFilePrint.ShortcutText");
			this.mnuFilePrint.Text = resources.GetString("mnuFilePrint.Text");
			this.mnuFilePrint.Tooltip = resources.GetString("mnuFilePrint.Tooltip");
			this.mnuFilePrint.Visible = ((bool)(resources.GetObject("mnuFilePrint.Visible")));
			// Click runs OnFilePrint; mnuFilePrint uses ilBlank for both image lists.
			this.mnuFilePrint.Click += new System.EventHandler(this.OnFilePrint);
			this.mnuFilePrint.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileSendTo
			// 
			this.mnuFileSendTo.CategoryIndex = 1;
			// mnuFileSendTo is another parent item, with CloseOnClick, ParentStyle and
			// UsePartialMenus from resources and no Click handler.
			this.mnuFileSendTo.CloseOnClick = ((bool)(resources.GetObject("mnuFileSendTo.CloseOnClick")));
			this.mnuFileSendTo.Enabled = ((bool)(resources.GetObject("mnuFileSendTo.Enabled")));
			// The ID "Send To_1" is kept exactly as written, including the underscore suffix.
			this.mnuFileSendTo.ID = "Send To_1";
			this.mnuFileSendTo.ImageIndex = ((int)(resources.GetObject("mnuFileSendTo.ImageIndex")));
			this.mnuFileSendTo.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileSendTo.IsRecentlyUsedItem")));
			// Three children are attached in this order: mail, Word and Excel; they are configured
			// after this call, so their fields must already exist.
			this.mnuFileSendTo.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
			this.mnuFileSendToMail,
			this.mnuFileSendToWord,
			this.mnuFileSendToExcel});
			this.mnuFileSendTo.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileSendTo.PaintStyle")));
			this.mnuFileSendTo.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuFileSendTo.ParentStyle")));
			this.mnuFileSendTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileSendTo.Shortcut")));
			this.mnuFileSendTo.ShortcutText = resources.GetString("mnuFileSendTo.ShortcutText");
			this.mnuFileSendTo.Text = resources.GetString("mnuFileSendTo.Text");
			this.mnuFileSendTo.Tooltip = resources.GetString("mnuFileSendTo.Tooltip");
			// Unlike mnuFileOpen and mnuEdit, no SeparatorIndices are added to this parent.
			this.mnuFileSendTo.UsePartialMenus = ((bool)(resources.GetObject("mnuFileSendTo.UsePartialMenus")));
			this.mnuFileSendTo.Visible = ((bool)(resources.GetObject("mnuFileSendTo.Visible")));
			this.mnuFileSendTo.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileSendToMail
			// 
			this.mnuFileSendToMail.CategoryIndex = 1;
			this.mnuFileSendToMail.Enabled = ((bool)(resources.GetObject("mnuFileSendToMail.Enabled")));
			this.mnuFileSendToMail.ID = "Send To Mail Recipient";
			this.mnuFileSendToMail.ImageIndex = ((int)(resources.GetObject("mnuFileSendToMail.ImageIndex")));
			this.mnuFileSendToMail.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileSendToMail.IsRecentlyUsedItem")));
			this.mnuFileSendToMail.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileSendToMail.PaintStyle")));
			this.mnuFileSendToMail.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileSendToMail.Shortcut")));
			this.mnuFileSendToMail.ShortcutText = resources.GetString("mnuFileSendToMail.ShortcutText");
			this.mnuFileSendToMail.Text = resources.GetString("mnuFileSendToMail.Text");
			this.mnuFileSendToMail.Tooltip = resources.GetString("mnuFileSendToMail.Tooltip");
			this.mnuFileSendToMail.Visible = ((bool)(resources.GetObject("mnuFileSendToMail.Visible")));
			// Click runs OnSendToMail.
			this.mnuFileSendToMail.Click += new System.EventHandler(this.OnSendToMail);
			this.mnuFileSendToMail.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileSendToWord
			// 
			this.mnuFileSendToWord.CategoryIndex = 1;
			this.mnuFileSendToWord.Enabled = ((bool)(resources.GetObject("mnuFileSendToWord.Enabled")));
			this.mnuFileSendToWord.ID = "Send To Microsoft Word";
			this.mnuFileSendToWord.ImageIndex = ((int)(resources.GetObject("mnuFileSendToWord.ImageIndex")));
			this.mnuFileSendToWord.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileSendToWord.IsRecentlyUsedItem")));
			this.mnuFileSendToWord.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileSendToWord.PaintStyle")));
			this.mnuFileSendToWord.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileSendToWord.Shortcut")));
			this.mnuFileSendToWord.ShortcutText = resources.GetString("mnuFileSendToWord.ShortcutText");
			this.mnuFileSendToWord.Text = resources.GetString("mnuFileSendToWord.Text");
			this.mnuFileSendToWord.Tooltip = resources.GetString("mnuFileSendToWord.Tooltip");
			this.mnuFileSendToWord.Visible = ((bool)(resources.GetObject("mnuFileSendToWord.Visible")));
			// Click runs OnSendToWord.
			this.mnuFileSendToWord.Click += new System.EventHandler(this.OnSendToWord);
			this.mnuFileSendToWord.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileSendToExcel
			// 
			this.mnuFileSendToExcel.CategoryIndex = 1;
			this.mnuFileSendToExcel.Enabled = ((bool)(resources.GetObject("mnuFileSendToExcel.Enabled")));
			this.mnuFileSendToExcel.ID = "Send To Microsoft Excel";
			this.mnuFileSendToExcel.ImageIndex = ((int)(resources.GetObject("mnuFileSendToExcel.ImageIndex")));
			this.mnuFileSendToExcel.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileSendToExcel.IsRecentlyUsedItem")));
			this.mnuFileSendToExcel.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileSendToExcel.PaintStyle")));
			this.mnuFileSendToExcel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileSendToExcel.Shortcut")));
			this.mnuFileSendToExcel.ShortcutText = resources.GetString("mnuFileSendToExcel.ShortcutText");
			this.mnuFileSendToExcel.Text = resources.GetString("mnuFileSendToExcel.Text");
			this.mnuFileSendToExcel.Tooltip = resources.GetString("mnuFileSendToExcel.Tooltip");
			this.mnuFileSendToExcel.Visible = ((bool)(resources.GetObject("mnuFileSendToExcel.Visible")));
			// Click runs OnSendToExcel, the last of the three Send To children.
			this.mnuFileSendToExcel.Click += new System.EventHandler(this.OnSendToExcel);
			this.mnuFileSendToExcel.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFilePublish
			// 
			this.mnuFilePublish.CategoryIndex = 6;
			// mnuFilePublish is the one item in this File group with category number 6 instead of
			// 1.
			this.mnuFilePublish.Enabled = ((bool)(resources.GetObject("mnuFilePublish.Enabled")));
			this.mnuFilePublish.ID = "FilePublish";
			this.mnuFilePublish.ImageIndex = ((int)(resources.GetObject("mnuFilePublish.ImageIndex")));
			this.mnuFilePublish.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFilePublish.IsRecentlyUsedItem")));
			this.mnuFilePublish.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFilePublish.PaintStyle")));
			this.mnuFilePublish.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFilePublish.Shortcut")));
			this.mnuFilePublish.ShortcutText = resources.GetString("mnuFilePublish.ShortcutText");
			this.mnuFilePublish.Text = resources.GetString("mnuFilePublish.Text");
			this.mnuFilePublish.Tooltip = resources.GetString("mnuFilePublish.Tooltip");
			this.mnuFilePublish.Visible = ((bool)(resources.GetObject("mnuFilePublish.Visible")));
			// The handler name OnShowPublishWizard does not follow the "OnFile…" pattern of its
			// neighbours.
			this.mnuFilePublish.Click += new System.EventHandler(this.OnShowPublishWizard);
			this.mnuFilePublish.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileProperties
			// 
			this.mnuFileProperties.CategoryIndex = 1;
			this.mnuFileProperties.Enabled = ((bool)(resources.GetObject("mnuFileProperties.Enabled")));
			this.mnuFileProperties.ID = "FileProperties";
			this.mnuFileProperties.ImageIndex = ((int)(resources.GetObject("mnuFileProperties.ImageIndex")));
			this.mnuFileProperties.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileProperties.IsRecentlyUsedItem")));
			this.mnuFileProperties.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileProperties.PaintStyle")));
			this.mnuFileProperties.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileProperties.Shortcut")));
			this.mnuFileProperties.ShortcutText = resources.GetString("mnuFileProperties.ShortcutText");
			this.mnuFileProperties.Text = resources.GetString("mnuFileProperties.Text");
			this.mnuFileProperties.Tooltip = resources.GetString("mnuFileProperties.Tooltip");
			this.mnuFileProperties.Visible = ((bool)(resources.GetObject("mnuFileProperties.Visible")));
			// Click runs OnFileProperties.
			this.mnuFileProperties.Click += new System.EventHandler(this.OnFileProperties);
			this.mnuFileProperties.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.CategoryIndex = 1;
			this.mnuFileExit.Enabled = ((bool)(resources.GetObject("mnuFileExit.Enabled")));
			this.mnuFileExit.ID = "FileExit";
			this.mnuFileExit.ImageIndex = ((int)(resources.GetObject("mnuFileExit.ImageIndex")));
			this.mnuFileExit.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuFileExit.IsRecentlyUsedItem")));
			this.mnuFileExit.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuFileExit.PaintStyle")));
			this.mnuFileExit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFileExit.Shortcut")));
			this.mnuFileExit.ShortcutText = resources.GetString("mnuFileExit.ShortcutText");
			this.mnuFileExit.Text = resources.GetString("mnuFileExit.Text");
			this.mnuFileExit.Tooltip = resources.GetString("mnuFileExit.Tooltip");
			this.mnuFileExit.Visible = ((bool)(resources.GetObject("mnuFileExit.Visible")));
			// Click runs OnFileExit, the last File command configured here.
			this.mnuFileExit.Click += new System.EventHandler(this.OnFileExit);
			this.mnuFileExit.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuEdit
			// 
			this.mnuEdit.CategoryIndex = 0;
			// mnuEdit heads the Edit menu, with category number 0 shared by all nine of its
			// children; CloseOnClick and the other parent properties are again loaded from
			// resources.
			this.mnuEdit.CloseOnClick = ((bool)(resources.GetObject("mnuEdit.CloseOnClick")));
			this.mnuEdit.Enabled = ((bool)(resources.GetObject("mnuEdit.Enabled")));
			this.mnuEdit.ID = "Edit";
			this.mnuEdit.ImageIndex = ((int)(resources.GetObject("mnuEdit.ImageIndex")));
			this.mnuEdit.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuEdit.IsRecentlyUsedItem")));
			// The nine children are attached in this order, and the two separator positions read
			// below are counted against this list.
			this.mnuEdit.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
			this.mnuEditUndo,
			this.mnuEditRedo,
			this.mnuEditCut,
			this.mnuEditCopy,
			this.mnuEditPaste,
			this.mnuEditDelete,
			this.mnuEditSelectAll,
			this.mnuEditFind,
			this.mnuEditReplace});
			this.mnuEdit.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuEdit.PaintStyle")));
			this.mnuEdit.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuEdit.ParentStyle")));
			// Two separator positions are read from the keys
			// "mnuEdit.SeparatorIndices.SeparatorIndices" and
			// "mnuEdit.SeparatorIndices.SeparatorIndices1"; adding a third would need both a new
			// key and another array element here.
			this.mnuEdit.SeparatorIndices.AddRange(new int[] {
			((int)(resources.GetObject("mnuEdit.SeparatorIndices.SeparatorIndices"))),
			((int)(resources.GetObject("mnuEdit.SeparatorIndices.SeparatorIndices1")))});
			this.mnuEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuEdit.Shortcut")));
			this.mnuEdit.ShortcutText = resources.GetString("mnuEdit.ShortcutText");
			this.mnuEdit.Text = resources.GetString("mnuEdit.Text");
			this.mnuEdit.Tooltip = resources.GetString("mnuEdit.Tooltip");
			this.mnuEdit.UsePartialMenus = ((bool)(resources.GetObject("mnuEdit.UsePartialMenus")));
			// mnuEdit gets neither a Click nor a Selected subscription in this method, so
			// selecting the Edit head itself does not reach OnMenuItemSelected.
			this.mnuEdit.Visible = ((bool)(resources.GetObject("mnuEdit.Visible")));
			// 
			// mnuEditUndo
			// 
			this.mnuEditUndo.CategoryIndex = 0;
			this.mnuEditUndo.Enabled = ((bool)(resources.GetObject("mnuEditUndo.Enabled")));
			this.mnuEditUndo.ID = "EditUndo";
			this.mnuEditUndo.ImageIndex = ((int)(resources.GetObject("mnuEditUndo.ImageIndex")));
			// Undo, Redo, Cut, Copy, Paste, Delete and Find use ilBlank for both image lists;
			// Select All and Replace do not set them in this method.
			this.mnuEditUndo.ImageList = this.ilBlank;
			this.mnuEditUndo.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuEditUndo.IsRecentlyUsedItem")));
			this.mnuEditUndo.LargeImageList = this.ilBlank;
			this.mnuEditUndo.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuEditUndo.PaintStyle")));
			this.mnuEditUndo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuEditUndo.Shortcut")));
			this.mnuEditUndo.ShortcutText = resources.GetString("mnuEditUndo.ShortcutText");
			this.mnuEditUndo.Text = resources.GetString("mnuEditUndo.Text");
			this.mnuEditUndo.Tooltip = resources.GetString("mnuEditUndo.Tooltip");
			this.mnuEditUndo.Visible = ((bool)(resources.GetObject("mnuEditUndo.Visible")));
			// Click runs OnEditUndo, and each Edit child below has its own handler.
			this.mnuEditUndo.Click += new System.EventHandler(this.OnEditUndo);
			this.mnuEditUndo.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuEditRedo
			// 
			this.mnuEditRedo.CategoryIndex = 0;
			this.mnuEditRedo.Enabled = ((bool)(resources.GetObject("mnuEditRedo.Enabled")));
			this.mnuEditRedo.ID = "EditRedo";
			this.mnuEditRedo.ImageIndex = ((int)(resources.GetObject("mnuEditRedo.ImageIndex")));
			this.mnuEditRedo.ImageList = this.ilBlank;
			this.mnuEditRedo.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuEditRedo.IsRecentlyUsedItem")));
			this.mnuEditRedo.LargeImageList = this.ilBlank;
			this.mnuEditRedo.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuEditRedo.PaintStyle")));
			this.mnuEditRedo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuEditRedo.Shortcut")));
			this.mnuEditRedo.ShortcutText = resources.GetString("mnuEditRedo.ShortcutText");
			this.mnuEditRedo.Text = resources.GetString("mnuEditRedo.Text");
			this.mnuEditRedo.Tooltip = resources.GetString("mnuEditRedo.Tooltip");
			this.mnuEditRedo.Visible = ((bool)(resources.GetObject("mnuEditRedo.Visible")));
			// Click runs OnEditRedo.
			this.mnuEditRedo.Click += new System.EventHandler(this.OnEditRedo);
			this.mnuEditRedo.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuEditCut
			// 
			this.mnuEditCut.CategoryIndex = 0;
			this.mnuEditCut.Enabled = ((bool)(resources.GetObject("mnuEditCut.Enabled")));
			this.mnuEditCut.ID = "EditCut";
			this.mnuEditCut.ImageIndex = ((int)(resources.GetObject("mnuEditCut.ImageIndex")));
			this.mnuEditCut.ImageList = this.ilBlank;
			this.mnuEditCut.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuEditCut.IsRecentlyUsedItem")));
			this.mnuEditCut.LargeImageList = this.ilBlank;
			this.mnuEditCut.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuEditCut.PaintStyle")));
			this.mnuEditCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuEditCut.Shortcut")));
			this.mnuEditCut.ShortcutText = resources.GetString("mnuEditCut.ShortcutText");
			this.mnuEditCut.Text = resources.GetString("mnuEditCut.Text");
			this.mnuEditCut.Tooltip = resources.GetString("mnuEditCut.Tooltip");
			this.mnuEditCut.Visible = ((bool)(resources.GetObject("mnuEditCut.Visible")));
			// Click runs OnEditCut.
			this.mnuEditCut.Click += new System.EventHandler(this.OnEditCut);
			this.mnuEditCut.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuEditCopy
			// 
			this.mnuEditCopy.CategoryIndex = 0;
			this.mnuEditCopy.Enabled = ((bool)(resources.GetObject("mnuEditCopy.Enabled")));
			this.mnuEditCopy.ID = "EditCopy";
			this.mnuEditCopy.ImageIndex = ((int)(resources.GetObject("mnuEditCopy.ImageIndex")));
			this.mnuEditCopy.ImageList = this.ilBlank;
			this.mnuEditCopy.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuEditCopy.IsRecentlyUsedItem")));
			this.mnuEditCopy.LargeImageList = this.ilBlank;
			this.mnuEditCopy.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuEditCopy.PaintStyle")));
			this.mnuEditCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuEditCopy.Shortcut")));
			this.mnuEditCopy.ShortcutText = resources.GetString("mnuEditCopy.ShortcutText");
			this.mnuEditCopy.Text = resources.GetString("mnuEditCopy.Text");
			this.mnuEditCopy.Tooltip = resources.GetString("mnuEditCopy.Tooltip");
			this.mnuEditCopy.Visible = ((bool)(resources.GetObject("mnuEditCopy.Visible")));
			// Click runs OnEditCopy.
			this.mnuEditCopy.Click += new System.EventHandler(this.OnEditCopy);
			this.mnuEditCopy.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuEditPaste
			// 
			this.mnuEditPaste.CategoryIndex = 0;
			this.mnuEditPaste.Enabled = ((bool)(resources.GetObject("mnuEditPaste.Enabled")));
			this.mnuEditPaste.ID = "EditPaste";
			this.mnuEditPaste.ImageIndex = ((int)(resources.GetObject("mnuEditPaste.ImageIndex")));
			this.mnuEditPaste.ImageList = this.ilBlank;
			this.mnuEditPaste.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuEditPaste.IsRecentlyUsedItem")));
			this.mnuEditPaste.LargeImageList = this.ilBlank;
			this.mnuEditPaste.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuEditPaste.PaintStyle")));
			this.mnuEditPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuEditPaste.Shortcut")));
			this.mnuEditPaste.ShortcutText = resources.GetString("mnuEditPaste.ShortcutText");
			this.mnuEditPaste.Text = resources.GetString("mnuEditPaste.Text");
			this.mnuEditPaste.Tooltip = resources.GetString("mnuEditPaste.Tooltip");
			this.mnuEditPaste.Visible = ((bool)(resources.GetObject("mnuEditPaste.Visible")));
			// Click runs OnEditPaste.
			this.mnuEditPaste.Click += new System.EventHandler(this.OnEditPaste);
			this.mnuEditPaste.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuEditDelete
			// 
			this.mnuEditDelete.CategoryIndex = 0;
			this.mnuEditDelete.Enabled = ((bool)(resources.GetObject("mnuEditDelete.Enabled")));
			this.mnuEditDelete.ID = "EditDelete";
			this.mnuEditDelete.ImageIndex = ((int)(resources.GetObject("mnuEditDelete.ImageIndex")));
			this.mnuEditDelete.ImageList = this.ilBlank;
			this.mnuEditDelete.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuEditDelete.IsRecentlyUsedItem")));
			this.mnuEditDelete.LargeImageList = this.ilBlank;
			this.mnuEditDelete.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuEditDelete.PaintStyle")));
			this.mnuEditDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuEditDelete.Shortcut")));
			this.mnuEditDelete.ShortcutText = resources.GetString("mnuEditDelete.ShortcutText");
			this.mnuEditDelete.Text = resources.GetString("mnuEditDelete.Text");
			this.mnuEditDelete.Tooltip = resources.GetString("mnuEditDelete.Tooltip");
			this.mnuEditDelete.Visible = ((bool)(resources.GetObject("mnuEditDelete.Visible")));
			// Click runs OnEditDelete.
			this.mnuEditDelete.Click += new System.EventHandler(this.OnEditDelete);
			this.mnuEditDelete.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuEditSelectAll
			// 
			this.mnuEditSelectAll.CategoryIndex = 0;
			this.mnuEditSelectAll.Enabled = ((bool)(resources.GetObject("mnuEditSelectAll.Enabled")));
			this.mnuEditSelectAll.ID = "EditSelectAll";
			this.mnuEditSelectAll.ImageIndex = ((int)(resources.GetObject("mnuEditSelectAll.ImageIndex")));
			this.mnuEditSelectAll.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuEditSelectAll.IsRecentlyUsedItem")));
			this.mnuEditSelectAll.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuEditSelectAll.PaintStyle")));
			this.mnuEditSelectAll.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuEditSelectAll.Shortcut")));
			this.mnuEditSelectAll.ShortcutText = resources.GetString("mnuEditSelectAll.ShortcutText");
			this.mnuEditSelectAll.Text = resources.GetString("mnuEditSelectAll.Text");
			this.mnuEditSelectAll.Tooltip = resources.GetString("mnuEditSelectAll.Tooltip");
			this.mnuEditSelectAll.Visible = ((bool)(resources.GetObject("mnuEditSelectAll.Visible")));
			// Click runs OnEditSelectAll.
			this.mnuEditSelectAll.Click += new System.EventHandler(this.OnEditSelectAll);
			this.mnuEditSelectAll.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuEditFind
			// 
			this.mnuEditFind.CategoryIndex = 0;
			this.mnuEditFind.Enabled = ((bool)(resources.GetObject("mnuEditFind.Enabled")));
			this.mnuEditFind.ID = "EditFind";
			this.mnuEditFind.ImageIndex = ((int)(resources.GetObject("mnuEditFind.ImageIndex")));
			this.mnuEditFind.ImageList = this.ilBlank;
			this.mnuEditFind.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuEditFind.IsRecentlyUsedItem")));
			this.mnuEditFind.LargeImageList = this.ilBlank;
			this.mnuEditFind.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuEditFind.PaintStyle")));
			this.mnuEditFind.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuEditFind.Shortcut")));
			this.mnuEditFind.ShortcutText = resources.GetString("mnuEditFind.ShortcutText");
			this.mnuEditFind.Text = resources.GetString("mnuEditFind.Text");
			this.mnuEditFind.Tooltip = resources.GetString("mnuEditFind.Tooltip");
			this.mnuEditFind.Visible = ((bool)(resources.GetObject("mnuEditFind.Visible")));
			// Click runs OnEditFind.
			this.mnuEditFind.Click += new System.EventHandler(this.OnEditFind);
			this.mnuEditFind.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuEditReplace
			// 
			this.mnuEditReplace.CategoryIndex = 0;
			this.mnuEditReplace.Enabled = ((bool)(resources.GetObject("mnuEditReplace.Enabled")));
			this.mnuEditReplace.ID = "EditReplace";
			this.mnuEditReplace.ImageIndex = ((int)(resources.GetObject("mnuEditReplace.ImageIndex")));
			this.mnuEditReplace.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuEditReplace.IsRecentlyUsedItem")));
			this.mnuEditReplace.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuEditReplace.PaintStyle")));
			this.mnuEditReplace.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuEditReplace.Shortcut")));
			this.mnuEditReplace.ShortcutText = resources.GetString("mnuEditReplace.ShortcutText");
			this.mnuEditReplace.Text = resources.GetString("mnuEditReplace.Text");
			this.mnuEditReplace.Tooltip = resources.GetString("mnuEditReplace.Tooltip");
			this.mnuEditReplace.Visible = ((bool)(resources.GetObject("mnuEditReplace.Visible")));
			// Click runs OnEditReplace, the last child listed for mnuEdit.
			this.mnuEditReplace.Click += new System.EventHandler(this.OnEditReplace);
			this.mnuEditReplace.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuView
			// 
			this.mnuView.CategoryIndex = 2;
			// mnuView heads the View menu and uses category number 2; it is configured in the same
			// way as the File and Edit parents.
			this.mnuView.CloseOnClick = ((bool)(resources.GetObject("mnuView.CloseOnClick")));
			this.mnuView.Enabled = ((bool)(resources.GetObject("mnuView.Enabled")));
			this.mnuView.ID = "View";
			this.mnuView.ImageIndex = ((int)(resources.GetObject("mnuView.ImageIndex")));
			this.mnuView.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuView.IsRecentlyUsedItem")));
			// Ten children are attached in this order, with toolbarListBarItem1 first; the two
			// separator positions below are counted against this list.
			this.mnuView.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
			this.toolbarListBarItem1,
			this.mnuViewMaximizeContentView,
			this.mnuViewProcessFlow,
			this.mnuViewProject,
			this.mnuViewTaskList,
			this.mnuViewServerList,
			this.mnuViewBinderList,
			this.mnuViewStoredProcessList,
			this.mnuViewTaskStatus,
			this.mnuViewHelpView});
			this.mnuView.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuView.PaintStyle")));
			this.mnuView.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuView.ParentStyle")));
			// Two separator positions are read with the same key pattern as mnuEdit, so these keys
			// must be kept in step with any change to the ten-item list above.
			this.mnuView.SeparatorIndices.AddRange(new int[] {
			((int)(resources.GetObject("mnuView.SeparatorIndices.SeparatorIndices"))),
			((int)(resources.GetObject("mnuView.SeparatorIndices.SeparatorIndices1")))});
			this.mnuView.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuView.Shortcut")));
			this.mnuView.ShortcutText = resources.GetString("mnuView.ShortcutText");
			this.mnuView.Text = resources.GetString("mnuView.Text");
			this.mnuView.Tooltip = resources.GetString("mnuView.Tooltip");
			this.mnuView.UsePartialMenus = ((bool)(resources.GetObject("mnuView.UsePartialMenus")));
			this.mnuView.Visible = ((bool)(resources.GetObject("mnuView.Visible")));
			// mnuView, unlike mnuEdit, is wired to the shared OnMenuItemSelected handler.
			this.mnuView.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// toolbarListBarItem1
			// 
			this.toolbarListBarItem1.CategoryIndex = 2;
			// toolbarListBarItem1 shares category number 2 with mnuView and, like the parent
			// items, reads a CloseOnClick value from resources.
			this.toolbarListBarItem1.CloseOnClick = ((bool)(resources.GetObject("toolbarListBarItem1.CloseOnClick")));
			this.toolbarListBarItem1.Enabled = ((bool)(resources.GetObject("toolbarListBarItem1.Enabled")));
			// The ID "ViewToolbars" is a fixed string, while the field name toolbarListBarItem1 is
			// what forms its resource keys, so the keys start with "toolbarListBarItem1." rather
			// than "ViewToolbars.".
			this.toolbarListBarItem1.ID = "ViewToolbars";
			// The image index is read from the key "toolbarListBarItem1.ImageIndex" and unboxed to
			// int, so this key must exist in the neutral resources like every other key in this
			// method.
			this.toolbarListBarItem1.ImageIndex = ((int)(resources.GetObject("toolbarListBarItem1.ImageIndex")));
		}

		#endregion private methods
	}
}
