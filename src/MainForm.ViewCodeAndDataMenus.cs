/*
 * Applies localized settings to the main form's view, code and data menu items and connects their
 * events to handlers on the form. One ResourceManager over MainForm's resources supplies almost
 * every property, each looked up under a key made of the field name, a dot and the property name.
 * CategoryIndex and ID are written as literals, so they stay the same in every culture. Parent
 * items such as mnuCode, mnuData, mnuDataRows and mnuDataColumns receive their children through
 * Items.AddRange and their separator positions from resources, and the children are configured
 * after they have been attached. Every item field and ilBlank must already be constructed when
 * InitializeViewCodeAndDataMenus runs, and it should run only once, because each call adds its
 * Click and Selected handlers again.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using GARRETRA.EG.AddIns.Consumers;
using GARRETRA.EG.AddIns.Management;
using GARRETRA.EG.DataAccess.Credentials;
using GARRETRA.EG.DataAccess.CredentialsViews;
using GARRETRA.EG.DataAccess.OpenDialogs;
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.SDS.Model;
using GARRETRA.EG.SDS.Views;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.Utilities;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using System.ServiceProcess;
using System.Collections.Generic;
using GARRETRA.EG.AddIns;
using System.Text;


namespace GARRETRA.EG.SEGuide
{
    public partial class MainForm : System.Windows.Forms.Form, GARRETRA.EG.ProjectElements.IDataModelFactory
    {
        /// <summary>
        /// Runs straight through with no branches. For most items it reads Enabled, ImageIndex,
        /// IsRecentlyUsedItem, PaintStyle, Shortcut, ShortcutText, Text, Tooltip and Visible from
        /// resources, then subscribes the handlers. A missing or mistyped resource key for a
        /// value-type property throws at its cast. That stops the method and leaves every later
        /// item unconfigured and without handlers, so renaming a field means renaming its resource
        /// keys too.
        /// </summary>
        private void InitializeViewCodeAndDataMenus()
        {
            // The manager resolves keys against the resources embedded for MainForm. Each
            // GetObject or GetString call picks the culture from the current UI culture at the
            // moment of the call and falls back to the neutral resources when no localized entry
            // exists. Changing CurrentUICulture before this method runs therefore changes which
            // Text, Tooltip and ShortcutText strings the menus show.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            // GetObject returns null for an unknown key, and unboxing null to bool throws
            // NullReferenceException. A stored value of another type throws InvalidCastException.
            // The same holds for every bool, int, PaintStyle, ParentBarItemStyle and Shortcut cast
            // in this method.
            toolbarListBarItem1.IsRecentlyUsedItem = ((bool)(resources.GetObject("toolbarListBarItem1.IsRecentlyUsedItem")));
            // The enum cast unboxes whatever the resource holds, so the stored entry must be a
            // boxed PaintStyle; an entry saved as a plain int fails the cast.
            toolbarListBarItem1.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("toolbarListBarItem1.PaintStyle")));
            toolbarListBarItem1.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("toolbarListBarItem1.ParentStyle")));
            // Shortcut is the actual key binding. ShortcutText, read separately from its own key,
            // is only the text shown beside the item, so the two can disagree if only one resource
            // entry is edited.
            toolbarListBarItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("toolbarListBarItem1.Shortcut")));
            // GetString is not cast, so a missing key assigns null without raising an exception;
            // the same is true of the Text and Tooltip reads below. A bad string key therefore
            // shows up as an empty caption or hint rather than as a failure in this method.
            toolbarListBarItem1.ShortcutText = resources.GetString("toolbarListBarItem1.ShortcutText");
            toolbarListBarItem1.Text = resources.GetString("toolbarListBarItem1.Text");
            toolbarListBarItem1.Tooltip = resources.GetString("toolbarListBarItem1.Tooltip");
            // UsePartialMenus and ParentStyle are set here, as on the other parent items in this
            // method, but no children are added to toolbarListBarItem1 in this method.
            toolbarListBarItem1.UsePartialMenus = ((bool)(resources.GetObject("toolbarListBarItem1.UsePartialMenus")));
            // Visible comes from resources, so a localized resource set can hide this item without
            // a code change. Code that sets Visible after this method runs overrides it.
            toolbarListBarItem1.Visible = ((bool)(resources.GetObject("toolbarListBarItem1.Visible")));
            // toolbarListBarItem1 subscribes only to Selected, and no Click handler is attached to
            // it here.
            toolbarListBarItem1.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuViewMaximizeContentView
            //
            mnuViewMaximizeContentView.CategoryIndex = 2;
            // From here on, each View item follows the same pattern: CategoryIndex 2, a literal
            // ID, appearance from resources, one Click handler of its own and the shared
            // OnMenuItemSelected for Selected. Enabled is only a starting value; later assignments
            // by other code replace it.
            mnuViewMaximizeContentView.Enabled = ((bool)(resources.GetObject("mnuViewMaximizeContentView.Enabled")));
            // IDs are literals and do not vary by culture. Every ID assigned in this method
            // differs from all the others, and a new item should keep that true so no two items
            // share an ID.
            mnuViewMaximizeContentView.ID = "MaximizeContentView";
            mnuViewMaximizeContentView.ImageIndex = ((int)(resources.GetObject("mnuViewMaximizeContentView.ImageIndex")));
            // ImageIndex, read from resources just before, indexes into ilBlank once it is
            // assigned as this item's ImageList. Changing the images held in ilBlank can change
            // which image a stored index picks.
            mnuViewMaximizeContentView.ImageList = ilBlank;
            mnuViewMaximizeContentView.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuViewMaximizeContentView.IsRecentlyUsedItem")));
            // Of the items in this method, only this one, mnuCodeRun, mnuCodeStop and
            // mnuDataAppendTable also get ilBlank as LargeImageList. The others get no large image
            // list from this method.
            mnuViewMaximizeContentView.LargeImageList = ilBlank;
            mnuViewMaximizeContentView.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuViewMaximizeContentView.PaintStyle")));
            mnuViewMaximizeContentView.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuViewMaximizeContentView.Shortcut")));
            mnuViewMaximizeContentView.ShortcutText = resources.GetString("mnuViewMaximizeContentView.ShortcutText");
            mnuViewMaximizeContentView.Text = resources.GetString("mnuViewMaximizeContentView.Text");
            mnuViewMaximizeContentView.Tooltip = resources.GetString("mnuViewMaximizeContentView.Tooltip");
            // Visible, like Enabled, is read before the handlers are attached. A hidden or
            // disabled item still gets both subscriptions, because subscribing does not depend on
            // either value.
            mnuViewMaximizeContentView.Visible = ((bool)(resources.GetObject("mnuViewMaximizeContentView.Visible")));
            // The item's own action is bound to Click, and Selected goes to the shared
            // OnMenuItemSelected. Because += appends, a second call of this method would run
            // mnuViewMaximizeContentView_Click twice per click.
            mnuViewMaximizeContentView.Click += new System.EventHandler(this.mnuViewMaximizeContentView_Click);
            mnuViewMaximizeContentView.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuViewProcessFlow
            //
            mnuViewProcessFlow.CategoryIndex = 2;
            // Process flow item: same layout as the previous item but without LargeImageList. Its
            // Enabled starting value comes from the mnuViewProcessFlow.Enabled resource key.
            mnuViewProcessFlow.Enabled = ((bool)(resources.GetObject("mnuViewProcessFlow.Enabled")));
            mnuViewProcessFlow.ID = "ViewProcessFlow";
            mnuViewProcessFlow.ImageIndex = ((int)(resources.GetObject("mnuViewProcessFlow.ImageIndex")));
            mnuViewProcessFlow.ImageList = ilBlank;
            mnuViewProcessFlow.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuViewProcessFlow.IsRecentlyUsedItem")));
            mnuViewProcessFlow.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuViewProcessFlow.PaintStyle")));
            mnuViewProcessFlow.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuViewProcessFlow.Shortcut")));
            mnuViewProcessFlow.ShortcutText = resources.GetString("mnuViewProcessFlow.ShortcutText");
            mnuViewProcessFlow.Text = resources.GetString("mnuViewProcessFlow.Text");
            mnuViewProcessFlow.Tooltip = resources.GetString("mnuViewProcessFlow.Tooltip");
            mnuViewProcessFlow.Visible = ((bool)(resources.GetObject("mnuViewProcessFlow.Visible")));
            // The eight View items after mnuViewMaximizeContentView each send Click to a different
            // OnShow handler, so changing one handler affects only its own menu entry.
            mnuViewProcessFlow.Click += new System.EventHandler(this.OnShowProcessFlowView);
            mnuViewProcessFlow.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuViewProject
            //
            mnuViewProject.CategoryIndex = 2;
            // Every resource key for this item starts with mnuViewProject., the field name. Its ID
            // is ViewProject, while mnuViewMaximizeContentView uses MaximizeContentView without a
            // View prefix, so IDs cannot be derived from field names and have to be looked up as
            // written.
            mnuViewProject.Enabled = ((bool)(resources.GetObject("mnuViewProject.Enabled")));
            mnuViewProject.ID = "ViewProject";
            mnuViewProject.ImageIndex = ((int)(resources.GetObject("mnuViewProject.ImageIndex")));
            mnuViewProject.ImageList = ilBlank;
            mnuViewProject.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuViewProject.IsRecentlyUsedItem")));
            mnuViewProject.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuViewProject.PaintStyle")));
            mnuViewProject.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuViewProject.Shortcut")));
            mnuViewProject.ShortcutText = resources.GetString("mnuViewProject.ShortcutText");
            mnuViewProject.Text = resources.GetString("mnuViewProject.Text");
            mnuViewProject.Tooltip = resources.GetString("mnuViewProject.Tooltip");
            mnuViewProject.Visible = ((bool)(resources.GetObject("mnuViewProject.Visible")));
            // OnShowProjectView is wired only to this item in this method; no other item here
            // shares it.
            mnuViewProject.Click += new System.EventHandler(this.OnShowProjectView);
            mnuViewProject.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuViewTaskList
            //
            mnuViewTaskList.CategoryIndex = 2;
            // Task list item, again with ilBlank as ImageList but no LargeImageList, like the
            // other View items apart from mnuViewMaximizeContentView.
            mnuViewTaskList.Enabled = ((bool)(resources.GetObject("mnuViewTaskList.Enabled")));
            mnuViewTaskList.ID = "ViewTaskList";
            mnuViewTaskList.ImageIndex = ((int)(resources.GetObject("mnuViewTaskList.ImageIndex")));
            mnuViewTaskList.ImageList = ilBlank;
            mnuViewTaskList.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuViewTaskList.IsRecentlyUsedItem")));
            mnuViewTaskList.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuViewTaskList.PaintStyle")));
            mnuViewTaskList.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuViewTaskList.Shortcut")));
            mnuViewTaskList.ShortcutText = resources.GetString("mnuViewTaskList.ShortcutText");
            mnuViewTaskList.Text = resources.GetString("mnuViewTaskList.Text");
            mnuViewTaskList.Tooltip = resources.GetString("mnuViewTaskList.Tooltip");
            mnuViewTaskList.Visible = ((bool)(resources.GetObject("mnuViewTaskList.Visible")));
            // OnShowTaskListView runs on Click. Task status below uses a separate
            // OnShowTaskStatusView handler, so the two entries can change independently.
            mnuViewTaskList.Click += new System.EventHandler(this.OnShowTaskListView);
            mnuViewTaskList.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuViewServerList
            //
            mnuViewServerList.CategoryIndex = 2;
            // Server list item. Its resource keys start with mnuViewServerList., and a missing
            // mnuViewServerList.Enabled or mnuViewServerList.ImageIndex entry throws at the cast.
            mnuViewServerList.Enabled = ((bool)(resources.GetObject("mnuViewServerList.Enabled")));
            mnuViewServerList.ID = "ViewServerList";
            mnuViewServerList.ImageIndex = ((int)(resources.GetObject("mnuViewServerList.ImageIndex")));
            mnuViewServerList.ImageList = ilBlank;
            mnuViewServerList.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuViewServerList.IsRecentlyUsedItem")));
            mnuViewServerList.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuViewServerList.PaintStyle")));
            mnuViewServerList.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuViewServerList.Shortcut")));
            mnuViewServerList.ShortcutText = resources.GetString("mnuViewServerList.ShortcutText");
            mnuViewServerList.Text = resources.GetString("mnuViewServerList.Text");
            mnuViewServerList.Tooltip = resources.GetString("mnuViewServerList.Tooltip");
            mnuViewServerList.Visible = ((bool)(resources.GetObject("mnuViewServerList.Visible")));
            // OnShowServerListView receives this item as sender when Click is raised.
            mnuViewServerList.Click += new System.EventHandler(this.OnShowServerListView);
            mnuViewServerList.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuViewBinderList
            //
            mnuViewBinderList.CategoryIndex = 2;
            // Binder list item, configured the same way as its View siblings, with CategoryIndex 2
            // and ID ViewBinderList.
            mnuViewBinderList.Enabled = ((bool)(resources.GetObject("mnuViewBinderList.Enabled")));
            mnuViewBinderList.ID = "ViewBinderList";
            mnuViewBinderList.ImageIndex = ((int)(resources.GetObject("mnuViewBinderList.ImageIndex")));
            mnuViewBinderList.ImageList = ilBlank;
            mnuViewBinderList.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuViewBinderList.IsRecentlyUsedItem")));
            mnuViewBinderList.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuViewBinderList.PaintStyle")));
            mnuViewBinderList.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuViewBinderList.Shortcut")));
            mnuViewBinderList.ShortcutText = resources.GetString("mnuViewBinderList.ShortcutText");
            mnuViewBinderList.Text = resources.GetString("mnuViewBinderList.Text");
            mnuViewBinderList.Tooltip = resources.GetString("mnuViewBinderList.Tooltip");
            mnuViewBinderList.Visible = ((bool)(resources.GetObject("mnuViewBinderList.Visible")));
            // Click for the binder list goes to OnShowBinderListView.
            mnuViewBinderList.Click += new System.EventHandler(this.OnShowBinderListView);
            mnuViewBinderList.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuViewStoredProcessList
            //
            mnuViewStoredProcessList.CategoryIndex = 2;
            // Stored process list item. Its ID ViewStoredProcessList follows the View prefix used
            // by most of this group.
            mnuViewStoredProcessList.Enabled = ((bool)(resources.GetObject("mnuViewStoredProcessList.Enabled")));
            mnuViewStoredProcessList.ID = "ViewStoredProcessList";
            mnuViewStoredProcessList.ImageIndex = ((int)(resources.GetObject("mnuViewStoredProcessList.ImageIndex")));
            mnuViewStoredProcessList.ImageList = ilBlank;
            mnuViewStoredProcessList.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuViewStoredProcessList.IsRecentlyUsedItem")));
            mnuViewStoredProcessList.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuViewStoredProcessList.PaintStyle")));
            mnuViewStoredProcessList.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuViewStoredProcessList.Shortcut")));
            mnuViewStoredProcessList.ShortcutText = resources.GetString("mnuViewStoredProcessList.ShortcutText");
            mnuViewStoredProcessList.Text = resources.GetString("mnuViewStoredProcessList.Text");
            mnuViewStoredProcessList.Tooltip = resources.GetString("mnuViewStoredProcessList.Tooltip");
            mnuViewStoredProcessList.Visible = ((bool)(resources.GetObject("mnuViewStoredProcessList.Visible")));
            // Click for the stored process list goes to OnShowStoredProcessListView.
            mnuViewStoredProcessList.Click += new System.EventHandler(this.OnShowStoredProcessListView);
            mnuViewStoredProcessList.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuViewTaskStatus
            //
            mnuViewTaskStatus.CategoryIndex = 2;
            // Task status item, the last of the View items that follows the ViewXxx ID pattern.
            mnuViewTaskStatus.Enabled = ((bool)(resources.GetObject("mnuViewTaskStatus.Enabled")));
            mnuViewTaskStatus.ID = "ViewTaskStatus";
            mnuViewTaskStatus.ImageIndex = ((int)(resources.GetObject("mnuViewTaskStatus.ImageIndex")));
            mnuViewTaskStatus.ImageList = ilBlank;
            mnuViewTaskStatus.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuViewTaskStatus.IsRecentlyUsedItem")));
            mnuViewTaskStatus.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuViewTaskStatus.PaintStyle")));
            mnuViewTaskStatus.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuViewTaskStatus.Shortcut")));
            mnuViewTaskStatus.ShortcutText = resources.GetString("mnuViewTaskStatus.ShortcutText");
            mnuViewTaskStatus.Text = resources.GetString("mnuViewTaskStatus.Text");
            mnuViewTaskStatus.Tooltip = resources.GetString("mnuViewTaskStatus.Tooltip");
            mnuViewTaskStatus.Visible = ((bool)(resources.GetObject("mnuViewTaskStatus.Visible")));
            // Click for task status goes to OnShowTaskStatusView.
            mnuViewTaskStatus.Click += new System.EventHandler(this.OnShowTaskStatusView);
            mnuViewTaskStatus.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuViewHelpView
            //
            mnuViewHelpView.CategoryIndex = 2;
            // The ID here is ViewWhatIs, not a name built from mnuViewHelpView. Any lookup of this
            // item by ID must use that literal exactly.
            mnuViewHelpView.Enabled = ((bool)(resources.GetObject("mnuViewHelpView.Enabled")));
            mnuViewHelpView.ID = "ViewWhatIs";
            mnuViewHelpView.ImageIndex = ((int)(resources.GetObject("mnuViewHelpView.ImageIndex")));
            mnuViewHelpView.ImageList = ilBlank;
            mnuViewHelpView.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuViewHelpView.IsRecentlyUsedItem")));
            mnuViewHelpView.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuViewHelpView.PaintStyle")));
            mnuViewHelpView.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuViewHelpView.Shortcut")));
            mnuViewHelpView.ShortcutText = resources.GetString("mnuViewHelpView.ShortcutText");
            mnuViewHelpView.Text = resources.GetString("mnuViewHelpView.Text");
            mnuViewHelpView.Tooltip = resources.GetString("mnuViewHelpView.Tooltip");
            mnuViewHelpView.Visible = ((bool)(resources.GetObject("mnuViewHelpView.Visible")));
            // The handler is given without this., which binds the same instance method as the
            // this.-qualified form used for other items.
            mnuViewHelpView.Click += new System.EventHandler(OnShowHelpView);
            mnuViewHelpView.Selected += new System.EventHandler(OnMenuItemSelected);

            // CategoryIndex 4 is shared by mnuCode and its direct children except
            // mnuCodeEditorMacros, which uses 11 like its own children. Category grouping
            // therefore does not follow menu nesting.
            mnuCode.CategoryIndex = 4;
            // CloseOnClick is set in this method only on parent items: mnuCode,
            // mnuCodeEditorMacros, mnuData, mnuDataRows, mnuDataColumns and mnuSummarize.
            mnuCode.CloseOnClick = ((bool)(resources.GetObject("mnuCode.CloseOnClick")));
            mnuCode.Enabled = ((bool)(resources.GetObject("mnuCode.Enabled")));
            mnuCode.ID = "Code";
            mnuCode.ImageIndex = ((int)(resources.GetObject("mnuCode.ImageIndex")));
            mnuCode.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCode.IsRecentlyUsedItem")));
            // The array order is the on-screen order of the Code submenu: Run, Run Selection,
            // Stop, Select Server, the macros submenu, then Add Abbreviation. The children are
            // configured further down. That works because AddRange stores the same object
            // references, so properties set later still show. Each of these fields must already be
            // constructed at this point.
            mnuCode.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuCodeRun,
            this.mnuCodeRunSelection,
            this.mnuCodeStop,
            this.mnuCodeSelectServer,
            this.mnuCodeEditorMacros,
            this.mnuCodeAddAbbreviation});
            // PaintStyle and ParentStyle both come from resources. ParentStyle is set only on
            // items that hold children or are set up like parents, here and on
            // toolbarListBarItem1.
            mnuCode.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCode.PaintStyle")));
            mnuCode.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuCode.ParentStyle")));
            // Two separator positions, both from resources, are appended to mnuCode. They count
            // entries in the six-item list above. For example, a stored position of 2 would sit
            // one entry earlier among the original items after a new entry is inserted at the
            // front of AddRange, unless the resource value is raised to 3. The int array is built
            // in full before AddRange runs, so a missing key adds neither position.
            mnuCode.SeparatorIndices.AddRange(new int[] {
            ((int)(resources.GetObject("mnuCode.SeparatorIndices.SeparatorIndices"))),
            ((int)(resources.GetObject("mnuCode.SeparatorIndices.SeparatorIndices1")))});
            mnuCode.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCode.Shortcut")));
            mnuCode.ShortcutText = resources.GetString("mnuCode.ShortcutText");
            mnuCode.Text = resources.GetString("mnuCode.Text");
            mnuCode.Tooltip = resources.GetString("mnuCode.Tooltip");
            // UsePartialMenus comes from resources for every parent in this method, so each
            // submenu's partial-menu behavior can be set per culture.
            mnuCode.UsePartialMenus = ((bool)(resources.GetObject("mnuCode.UsePartialMenus")));
            mnuCode.Visible = ((bool)(resources.GetObject("mnuCode.Visible")));
            // Parent items also report Selected to OnMenuItemSelected. That handler therefore
            // receives events from submenus as well as from leaf items and must accept either as
            // sender.
            mnuCode.Selected += new System.EventHandler(this.OnMenuItemSelected);
            //
            // mnuCodeRun
            //
            mnuCodeRun.CategoryIndex = 4;
            // mnuCodeRun has ilBlank as both small and large image list. mnuCodeRunSelection below
            // gets neither, so only its ImageIndex is set in this method.
            mnuCodeRun.Enabled = ((bool)(resources.GetObject("mnuCodeRun.Enabled")));
            mnuCodeRun.ID = "CodeRun";
            mnuCodeRun.ImageIndex = ((int)(resources.GetObject("mnuCodeRun.ImageIndex")));
            mnuCodeRun.ImageList = ilBlank;
            mnuCodeRun.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCodeRun.IsRecentlyUsedItem")));
            mnuCodeRun.LargeImageList = ilBlank;
            mnuCodeRun.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCodeRun.PaintStyle")));
            mnuCodeRun.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCodeRun.Shortcut")));
            mnuCodeRun.ShortcutText = resources.GetString("mnuCodeRun.ShortcutText");
            mnuCodeRun.Text = resources.GetString("mnuCodeRun.Text");
            mnuCodeRun.Tooltip = resources.GetString("mnuCodeRun.Tooltip");
            mnuCodeRun.Visible = ((bool)(resources.GetObject("mnuCodeRun.Visible")));
            // Run and Run Selection have separate handlers, OnCodeRun and OnCodeRunSelection, so
            // each can be changed without touching the other.
            mnuCodeRun.Click += new System.EventHandler(this.OnCodeRun);
            mnuCodeRun.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuCodeRunSelection
            //
            mnuCodeRunSelection.CategoryIndex = 4;
            // Run Selection item, ID CodeRunSelection, still in category 4 with the other direct
            // Code items.
            mnuCodeRunSelection.Enabled = ((bool)(resources.GetObject("mnuCodeRunSelection.Enabled")));
            mnuCodeRunSelection.ID = "CodeRunSelection";
            mnuCodeRunSelection.ImageIndex = ((int)(resources.GetObject("mnuCodeRunSelection.ImageIndex")));
            mnuCodeRunSelection.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCodeRunSelection.IsRecentlyUsedItem")));
            mnuCodeRunSelection.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCodeRunSelection.PaintStyle")));
            mnuCodeRunSelection.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCodeRunSelection.Shortcut")));
            mnuCodeRunSelection.ShortcutText = resources.GetString("mnuCodeRunSelection.ShortcutText");
            mnuCodeRunSelection.Text = resources.GetString("mnuCodeRunSelection.Text");
            mnuCodeRunSelection.Tooltip = resources.GetString("mnuCodeRunSelection.Tooltip");
            mnuCodeRunSelection.Visible = ((bool)(resources.GetObject("mnuCodeRunSelection.Visible")));
            mnuCodeRunSelection.Click += new System.EventHandler(this.OnCodeRunSelection);
            mnuCodeRunSelection.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuCodeStop
            //
            mnuCodeStop.CategoryIndex = 4;
            // Stop item: like mnuCodeRun, it gets ilBlank for both image lists.
            mnuCodeStop.Enabled = ((bool)(resources.GetObject("mnuCodeStop.Enabled")));
            mnuCodeStop.ID = "CodeStop";
            mnuCodeStop.ImageIndex = ((int)(resources.GetObject("mnuCodeStop.ImageIndex")));
            mnuCodeStop.ImageList = ilBlank;
            mnuCodeStop.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCodeStop.IsRecentlyUsedItem")));
            mnuCodeStop.LargeImageList = ilBlank;
            mnuCodeStop.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCodeStop.PaintStyle")));
            mnuCodeStop.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCodeStop.Shortcut")));
            mnuCodeStop.ShortcutText = resources.GetString("mnuCodeStop.ShortcutText");
            mnuCodeStop.Text = resources.GetString("mnuCodeStop.Text");
            mnuCodeStop.Tooltip = resources.GetString("mnuCodeStop.Tooltip");
            mnuCodeStop.Visible = ((bool)(resources.GetObject("mnuCodeStop.Visible")));
            // OnCodeStop is attached to Click only. Whether Stop can be clicked at a given moment
            // depends on its Enabled value, whose starting value comes from resources.
            mnuCodeStop.Click += new System.EventHandler(this.OnCodeStop);
            mnuCodeStop.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuCodeSelectServer
            //
            mnuCodeSelectServer.CategoryIndex = 4;
            // Select Server item, with no image list assigned in this method.
            mnuCodeSelectServer.Enabled = ((bool)(resources.GetObject("mnuCodeSelectServer.Enabled")));
            mnuCodeSelectServer.ID = "CodeSelectServer";
            mnuCodeSelectServer.ImageIndex = ((int)(resources.GetObject("mnuCodeSelectServer.ImageIndex")));
            mnuCodeSelectServer.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCodeSelectServer.IsRecentlyUsedItem")));
            mnuCodeSelectServer.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCodeSelectServer.PaintStyle")));
            mnuCodeSelectServer.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCodeSelectServer.Shortcut")));
            mnuCodeSelectServer.ShortcutText = resources.GetString("mnuCodeSelectServer.ShortcutText");
            mnuCodeSelectServer.Text = resources.GetString("mnuCodeSelectServer.Text");
            mnuCodeSelectServer.Tooltip = resources.GetString("mnuCodeSelectServer.Tooltip");
            mnuCodeSelectServer.Visible = ((bool)(resources.GetObject("mnuCodeSelectServer.Visible")));
            // OnCodeSelectServer handles Click for this item alone.
            mnuCodeSelectServer.Click += new System.EventHandler(this.OnCodeSelectServer);
            mnuCodeSelectServer.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuCodeEditorMacros
            //
            mnuCodeEditorMacros.CategoryIndex = 11;
            // mnuCodeEditorMacros is a parent placed inside mnuCode, giving a nested submenu. Like
            // the other parents, it reads CloseOnClick, ParentStyle and UsePartialMenus from
            // resources, and it has no Click handler, only Selected.
            mnuCodeEditorMacros.CloseOnClick = ((bool)(resources.GetObject("mnuCodeEditorMacros.CloseOnClick")));
            mnuCodeEditorMacros.Enabled = ((bool)(resources.GetObject("mnuCodeEditorMacros.Enabled")));
            mnuCodeEditorMacros.ID = "EditorMacros";
            mnuCodeEditorMacros.ImageIndex = ((int)(resources.GetObject("mnuCodeEditorMacros.ImageIndex")));
            mnuCodeEditorMacros.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCodeEditorMacros.IsRecentlyUsedItem")));
            // Macro entries in display order: record new, record stop, run macros, macros. A
            // single separator position from resources divides this four-item list.
            mnuCodeEditorMacros.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuMacrosRecordNew,
            this.mnuMacrosRecordStop,
            this.mnuMacrosRunMacros,
            this.mnuMacrosMacros});
            mnuCodeEditorMacros.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCodeEditorMacros.PaintStyle")));
            mnuCodeEditorMacros.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuCodeEditorMacros.ParentStyle")));
            // Only one separator key exists for this submenu, without a numeric suffix, so adding
            // a second separator needs a new key ending in SeparatorIndices1 and a second array
            // entry.
            mnuCodeEditorMacros.SeparatorIndices.AddRange(new int[] {
            ((int)(resources.GetObject("mnuCodeEditorMacros.SeparatorIndices.SeparatorIndices")))});
            mnuCodeEditorMacros.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCodeEditorMacros.Shortcut")));
            mnuCodeEditorMacros.ShortcutText = resources.GetString("mnuCodeEditorMacros.ShortcutText");
            mnuCodeEditorMacros.Text = resources.GetString("mnuCodeEditorMacros.Text");
            mnuCodeEditorMacros.Tooltip = resources.GetString("mnuCodeEditorMacros.Tooltip");
            mnuCodeEditorMacros.UsePartialMenus = ((bool)(resources.GetObject("mnuCodeEditorMacros.UsePartialMenus")));
            mnuCodeEditorMacros.Visible = ((bool)(resources.GetObject("mnuCodeEditorMacros.Visible")));
            mnuCodeEditorMacros.Selected += new System.EventHandler(this.OnMenuItemSelected);
            //
            // mnuMacrosRecordNew
            //
            mnuMacrosRecordNew.CategoryIndex = 11;
            // Record-new item. It and the record-stop item both send Click to OnMacrosRecord, so a
            // change to that handler affects both, and the handler can tell them apart through its
            // sender argument.
            mnuMacrosRecordNew.Enabled = ((bool)(resources.GetObject("mnuMacrosRecordNew.Enabled")));
            mnuMacrosRecordNew.ID = "EditorMacrosRecordNew";
            mnuMacrosRecordNew.ImageIndex = ((int)(resources.GetObject("mnuMacrosRecordNew.ImageIndex")));
            mnuMacrosRecordNew.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuMacrosRecordNew.IsRecentlyUsedItem")));
            mnuMacrosRecordNew.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuMacrosRecordNew.PaintStyle")));
            mnuMacrosRecordNew.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuMacrosRecordNew.Shortcut")));
            mnuMacrosRecordNew.ShortcutText = resources.GetString("mnuMacrosRecordNew.ShortcutText");
            mnuMacrosRecordNew.Text = resources.GetString("mnuMacrosRecordNew.Text");
            mnuMacrosRecordNew.Tooltip = resources.GetString("mnuMacrosRecordNew.Tooltip");
            mnuMacrosRecordNew.Visible = ((bool)(resources.GetObject("mnuMacrosRecordNew.Visible")));
            // Shared with mnuMacrosRecordStop. Since += appends, each item holds its own
            // subscription to OnMacrosRecord.
            mnuMacrosRecordNew.Click += new System.EventHandler(this.OnMacrosRecord);
            mnuMacrosRecordNew.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuMacrosRecordStop
            //
            mnuMacrosRecordStop.CategoryIndex = 11;
            // Record-stop item, with ID EditorMacrosRecordStop and category 11 like its siblings.
            mnuMacrosRecordStop.Enabled = ((bool)(resources.GetObject("mnuMacrosRecordStop.Enabled")));
            mnuMacrosRecordStop.ID = "EditorMacrosRecordStop";
            mnuMacrosRecordStop.ImageIndex = ((int)(resources.GetObject("mnuMacrosRecordStop.ImageIndex")));
            mnuMacrosRecordStop.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuMacrosRecordStop.IsRecentlyUsedItem")));
            mnuMacrosRecordStop.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuMacrosRecordStop.PaintStyle")));
            mnuMacrosRecordStop.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuMacrosRecordStop.Shortcut")));
            mnuMacrosRecordStop.ShortcutText = resources.GetString("mnuMacrosRecordStop.ShortcutText");
            mnuMacrosRecordStop.Text = resources.GetString("mnuMacrosRecordStop.Text");
            mnuMacrosRecordStop.Tooltip = resources.GetString("mnuMacrosRecordStop.Tooltip");
            mnuMacrosRecordStop.Visible = ((bool)(resources.GetObject("mnuMacrosRecordStop.Visible")));
            // Removing this subscription would leave the stop item with no Click action while its
            // ID and appearance stay set.
            mnuMacrosRecordStop.Click += new System.EventHandler(this.OnMacrosRecord);
            mnuMacrosRecordStop.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuMacrosRunMacros
            //
            mnuMacrosRunMacros.CategoryIndex = 11;
            // Run-macros item, with a handler of its own, OnMacrosRunMacros.
            mnuMacrosRunMacros.Enabled = ((bool)(resources.GetObject("mnuMacrosRunMacros.Enabled")));
            mnuMacrosRunMacros.ID = "EditorMacrosRunMacros";
            mnuMacrosRunMacros.ImageIndex = ((int)(resources.GetObject("mnuMacrosRunMacros.ImageIndex")));
            mnuMacrosRunMacros.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuMacrosRunMacros.IsRecentlyUsedItem")));
            mnuMacrosRunMacros.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuMacrosRunMacros.PaintStyle")));
            mnuMacrosRunMacros.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuMacrosRunMacros.Shortcut")));
            mnuMacrosRunMacros.ShortcutText = resources.GetString("mnuMacrosRunMacros.ShortcutText");
            mnuMacrosRunMacros.Text = resources.GetString("mnuMacrosRunMacros.Text");
            mnuMacrosRunMacros.Tooltip = resources.GetString("mnuMacrosRunMacros.Tooltip");
            mnuMacrosRunMacros.Visible = ((bool)(resources.GetObject("mnuMacrosRunMacros.Visible")));
            mnuMacrosRunMacros.Click += new System.EventHandler(this.OnMacrosRunMacros);
            mnuMacrosRunMacros.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuMacrosMacros
            //
            mnuMacrosMacros.CategoryIndex = 11;
            // Last macro entry, ID EditorMacrosMacros, whose Click goes to OnMacrosMacros.
            mnuMacrosMacros.Enabled = ((bool)(resources.GetObject("mnuMacrosMacros.Enabled")));
            mnuMacrosMacros.ID = "EditorMacrosMacros";
            mnuMacrosMacros.ImageIndex = ((int)(resources.GetObject("mnuMacrosMacros.ImageIndex")));
            mnuMacrosMacros.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuMacrosMacros.IsRecentlyUsedItem")));
            mnuMacrosMacros.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuMacrosMacros.PaintStyle")));
            mnuMacrosMacros.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuMacrosMacros.Shortcut")));
            mnuMacrosMacros.ShortcutText = resources.GetString("mnuMacrosMacros.ShortcutText");
            mnuMacrosMacros.Text = resources.GetString("mnuMacrosMacros.Text");
            mnuMacrosMacros.Tooltip = resources.GetString("mnuMacrosMacros.Tooltip");
            mnuMacrosMacros.Visible = ((bool)(resources.GetObject("mnuMacrosMacros.Visible")));
            mnuMacrosMacros.Click += new System.EventHandler(this.OnMacrosMacros);
            mnuMacrosMacros.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuCodeAddAbbreviation
            //
            mnuCodeAddAbbreviation.CategoryIndex = 4;
            // Back in category 4: this is the last entry of mnuCode, after the nested macros
            // submenu, and it shares the category of the other direct Code items.
            mnuCodeAddAbbreviation.Enabled = ((bool)(resources.GetObject("mnuCodeAddAbbreviation.Enabled")));
            mnuCodeAddAbbreviation.ID = "CodeAddAbbreviation";
            mnuCodeAddAbbreviation.ImageIndex = ((int)(resources.GetObject("mnuCodeAddAbbreviation.ImageIndex")));
            mnuCodeAddAbbreviation.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCodeAddAbbreviation.IsRecentlyUsedItem")));
            mnuCodeAddAbbreviation.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCodeAddAbbreviation.PaintStyle")));
            mnuCodeAddAbbreviation.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCodeAddAbbreviation.Shortcut")));
            mnuCodeAddAbbreviation.ShortcutText = resources.GetString("mnuCodeAddAbbreviation.ShortcutText");
            mnuCodeAddAbbreviation.Text = resources.GetString("mnuCodeAddAbbreviation.Text");
            mnuCodeAddAbbreviation.Tooltip = resources.GetString("mnuCodeAddAbbreviation.Tooltip");
            mnuCodeAddAbbreviation.Visible = ((bool)(resources.GetObject("mnuCodeAddAbbreviation.Visible")));
            // OnCodeAddAbbreviation handles Click; no image list is assigned to this item in this
            // method.
            mnuCodeAddAbbreviation.Click += new System.EventHandler(this.OnCodeAddAbbreviation);
            mnuCodeAddAbbreviation.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuData
            //
            mnuData.CategoryIndex = 3;
            // mnuData uses CategoryIndex 3. Of its six direct children, mnuDataReadOnly and
            // mnuDataAppendTable share that value, the two query items use 12, and the rows and
            // columns submenus use 9 and 10, each together with its own children.
            mnuData.CloseOnClick = ((bool)(resources.GetObject("mnuData.CloseOnClick")));
            mnuData.Enabled = ((bool)(resources.GetObject("mnuData.Enabled")));
            mnuData.ID = "Data";
            mnuData.ImageIndex = ((int)(resources.GetObject("mnuData.ImageIndex")));
            mnuData.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuData.IsRecentlyUsedItem")));
            // Data menu in display order: read-only, the two query-creation items, the rows
            // submenu, the columns submenu, then Append Table. All six fields must already be
            // constructed here.
            mnuData.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuDataReadOnly,
            this.mnuQueryCreateActiveData,
            this.mnuQueryCreateEmpty,
            this.mnuDataRows,
            this.mnuDataColumns,
            this.mnuDataAppendTable});
            mnuData.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuData.PaintStyle")));
            mnuData.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuData.ParentStyle")));
            // Three separators here, against two for mnuCode. The keys end in SeparatorIndices,
            // SeparatorIndices1 and SeparatorIndices2, and because the whole array is built before
            // AddRange, a missing key throws before any of the three is added.
            mnuData.SeparatorIndices.AddRange(new int[] {
            ((int)(resources.GetObject("mnuData.SeparatorIndices.SeparatorIndices"))),
            ((int)(resources.GetObject("mnuData.SeparatorIndices.SeparatorIndices1"))),
            ((int)(resources.GetObject("mnuData.SeparatorIndices.SeparatorIndices2")))});
            mnuData.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuData.Shortcut")));
            mnuData.ShortcutText = resources.GetString("mnuData.ShortcutText");
            mnuData.Text = resources.GetString("mnuData.Text");
            mnuData.Tooltip = resources.GetString("mnuData.Tooltip");
            mnuData.UsePartialMenus = ((bool)(resources.GetObject("mnuData.UsePartialMenus")));
            mnuData.Visible = ((bool)(resources.GetObject("mnuData.Visible")));
            mnuData.Selected += new System.EventHandler(this.OnMenuItemSelected);
            //
            // mnuDataReadOnly
            //
            mnuDataReadOnly.CategoryIndex = 3;
            // Read-only item in category 3. No Checked or similar state is set on it in this
            // method.
            mnuDataReadOnly.Enabled = ((bool)(resources.GetObject("mnuDataReadOnly.Enabled")));
            mnuDataReadOnly.ID = "DataReadOnly";
            mnuDataReadOnly.ImageIndex = ((int)(resources.GetObject("mnuDataReadOnly.ImageIndex")));
            mnuDataReadOnly.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuDataReadOnly.IsRecentlyUsedItem")));
            mnuDataReadOnly.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuDataReadOnly.PaintStyle")));
            mnuDataReadOnly.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDataReadOnly.Shortcut")));
            mnuDataReadOnly.ShortcutText = resources.GetString("mnuDataReadOnly.ShortcutText");
            mnuDataReadOnly.Text = resources.GetString("mnuDataReadOnly.Text");
            mnuDataReadOnly.Tooltip = resources.GetString("mnuDataReadOnly.Tooltip");
            mnuDataReadOnly.Visible = ((bool)(resources.GetObject("mnuDataReadOnly.Visible")));
            // OnDataReadOnly runs on Click for this entry only.
            mnuDataReadOnly.Click += new System.EventHandler(this.OnDataReadOnly);
            mnuDataReadOnly.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuQueryCreateActiveData
            //
            mnuQueryCreateActiveData.CategoryIndex = 12;
            // The ID QueryCreateFromActiveData contains From, which the field name
            // mnuQueryCreateActiveData lacks, so lookups by ID must use the literal rather than
            // the field name.
            mnuQueryCreateActiveData.Enabled = ((bool)(resources.GetObject("mnuQueryCreateActiveData.Enabled")));
            mnuQueryCreateActiveData.ID = "QueryCreateFromActiveData";
            mnuQueryCreateActiveData.ImageIndex = ((int)(resources.GetObject("mnuQueryCreateActiveData.ImageIndex")));
            mnuQueryCreateActiveData.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuQueryCreateActiveData.IsRecentlyUsedItem")));
            mnuQueryCreateActiveData.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuQueryCreateActiveData.PaintStyle")));
            mnuQueryCreateActiveData.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuQueryCreateActiveData.Shortcut")));
            mnuQueryCreateActiveData.ShortcutText = resources.GetString("mnuQueryCreateActiveData.ShortcutText");
            mnuQueryCreateActiveData.Text = resources.GetString("mnuQueryCreateActiveData.Text");
            mnuQueryCreateActiveData.Tooltip = resources.GetString("mnuQueryCreateActiveData.Tooltip");
            mnuQueryCreateActiveData.Visible = ((bool)(resources.GetObject("mnuQueryCreateActiveData.Visible")));
            // OnQueryCreateFromActiveData is the Click target, named after the ID rather than the
            // field.
            mnuQueryCreateActiveData.Click += new System.EventHandler(this.OnQueryCreateFromActiveData);
            mnuQueryCreateActiveData.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuQueryCreateEmpty
            //
            mnuQueryCreateEmpty.CategoryIndex = 12;
            // Empty-query item, sharing category 12 with the active-data query item.
            mnuQueryCreateEmpty.Enabled = ((bool)(resources.GetObject("mnuQueryCreateEmpty.Enabled")));
            mnuQueryCreateEmpty.ID = "QueryCreateEmpty";
            mnuQueryCreateEmpty.ImageIndex = ((int)(resources.GetObject("mnuQueryCreateEmpty.ImageIndex")));
            mnuQueryCreateEmpty.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuQueryCreateEmpty.IsRecentlyUsedItem")));
            mnuQueryCreateEmpty.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuQueryCreateEmpty.PaintStyle")));
            mnuQueryCreateEmpty.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuQueryCreateEmpty.Shortcut")));
            mnuQueryCreateEmpty.ShortcutText = resources.GetString("mnuQueryCreateEmpty.ShortcutText");
            mnuQueryCreateEmpty.Text = resources.GetString("mnuQueryCreateEmpty.Text");
            mnuQueryCreateEmpty.Tooltip = resources.GetString("mnuQueryCreateEmpty.Tooltip");
            mnuQueryCreateEmpty.Visible = ((bool)(resources.GetObject("mnuQueryCreateEmpty.Visible")));
            // OnQueryCreateEmpty is separate from the active-data handler, so the two query
            // entries behave independently.
            mnuQueryCreateEmpty.Click += new System.EventHandler(this.OnQueryCreateEmpty);
            mnuQueryCreateEmpty.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuDataRows
            //
            mnuDataRows.CategoryIndex = 9;
            // Rows submenu, ID Rows, nested inside mnuData. CategoryIndex 9 is shared with all
            // seven of its children.
            mnuDataRows.CloseOnClick = ((bool)(resources.GetObject("mnuDataRows.CloseOnClick")));
            mnuDataRows.Enabled = ((bool)(resources.GetObject("mnuDataRows.Enabled")));
            mnuDataRows.ID = "Rows";
            mnuDataRows.ImageIndex = ((int)(resources.GetObject("mnuDataRows.ImageIndex")));
            mnuDataRows.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuDataRows.IsRecentlyUsedItem")));
            // Row commands in display order: insert, append, hide, show, hold, free, height. Two
            // separator positions from resources divide these seven.
            mnuDataRows.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuRowsInsert,
            this.mnuRowsAppend,
            this.mnuRowsHide,
            this.mnuRowsShow,
            this.mnuRowsHold,
            this.mnuRowsFree,
            this.mnuRowsHeight});
            // As a parent, the rows submenu takes ParentStyle and UsePartialMenus from resources
            // and has no Click handler, only Selected.
            mnuDataRows.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuDataRows.PaintStyle")));
            mnuDataRows.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuDataRows.ParentStyle")));
            mnuDataRows.SeparatorIndices.AddRange(new int[] {
            ((int)(resources.GetObject("mnuDataRows.SeparatorIndices.SeparatorIndices"))),
            ((int)(resources.GetObject("mnuDataRows.SeparatorIndices.SeparatorIndices1")))});
            mnuDataRows.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDataRows.Shortcut")));
            mnuDataRows.ShortcutText = resources.GetString("mnuDataRows.ShortcutText");
            mnuDataRows.Text = resources.GetString("mnuDataRows.Text");
            mnuDataRows.Tooltip = resources.GetString("mnuDataRows.Tooltip");
            mnuDataRows.UsePartialMenus = ((bool)(resources.GetObject("mnuDataRows.UsePartialMenus")));
            mnuDataRows.Visible = ((bool)(resources.GetObject("mnuDataRows.Visible")));
            mnuDataRows.Selected += new System.EventHandler(this.OnMenuItemSelected);
            //
            // mnuRowsInsert
            //
            mnuRowsInsert.CategoryIndex = 9;
            // Insert-row item. Its keys start with mnuRowsInsert., not mnuDataRowsInsert., because
            // keys follow the field name exactly.
            mnuRowsInsert.Enabled = ((bool)(resources.GetObject("mnuRowsInsert.Enabled")));
            mnuRowsInsert.ID = "RowsInsert";
            mnuRowsInsert.ImageIndex = ((int)(resources.GetObject("mnuRowsInsert.ImageIndex")));
            mnuRowsInsert.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuRowsInsert.IsRecentlyUsedItem")));
            mnuRowsInsert.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuRowsInsert.PaintStyle")));
            mnuRowsInsert.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuRowsInsert.Shortcut")));
            mnuRowsInsert.ShortcutText = resources.GetString("mnuRowsInsert.ShortcutText");
            mnuRowsInsert.Text = resources.GetString("mnuRowsInsert.Text");
            mnuRowsInsert.Tooltip = resources.GetString("mnuRowsInsert.Tooltip");
            mnuRowsInsert.Visible = ((bool)(resources.GetObject("mnuRowsInsert.Visible")));
            // Insert and append have separate handlers, OnRowsInsert and OnRowsAppend.
            mnuRowsInsert.Click += new System.EventHandler(this.OnRowsInsert);
            mnuRowsInsert.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuRowsAppend
            //
            mnuRowsAppend.CategoryIndex = 9;
            // Append-row item; the columns submenu has no matching entry.
            mnuRowsAppend.Enabled = ((bool)(resources.GetObject("mnuRowsAppend.Enabled")));
            mnuRowsAppend.ID = "RowsAppend";
            mnuRowsAppend.ImageIndex = ((int)(resources.GetObject("mnuRowsAppend.ImageIndex")));
            mnuRowsAppend.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuRowsAppend.IsRecentlyUsedItem")));
            mnuRowsAppend.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuRowsAppend.PaintStyle")));
            mnuRowsAppend.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuRowsAppend.Shortcut")));
            mnuRowsAppend.ShortcutText = resources.GetString("mnuRowsAppend.ShortcutText");
            mnuRowsAppend.Text = resources.GetString("mnuRowsAppend.Text");
            mnuRowsAppend.Tooltip = resources.GetString("mnuRowsAppend.Tooltip");
            mnuRowsAppend.Visible = ((bool)(resources.GetObject("mnuRowsAppend.Visible")));
            mnuRowsAppend.Click += new System.EventHandler(this.OnRowsAppend);
            mnuRowsAppend.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuRowsHide
            //
            mnuRowsHide.CategoryIndex = 9;
            // Hide-row item. Hide and show are two entries with two handlers, not one toggle.
            mnuRowsHide.Enabled = ((bool)(resources.GetObject("mnuRowsHide.Enabled")));
            mnuRowsHide.ID = "RowsHide";
            mnuRowsHide.ImageIndex = ((int)(resources.GetObject("mnuRowsHide.ImageIndex")));
            mnuRowsHide.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuRowsHide.IsRecentlyUsedItem")));
            mnuRowsHide.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuRowsHide.PaintStyle")));
            mnuRowsHide.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuRowsHide.Shortcut")));
            mnuRowsHide.ShortcutText = resources.GetString("mnuRowsHide.ShortcutText");
            mnuRowsHide.Text = resources.GetString("mnuRowsHide.Text");
            mnuRowsHide.Tooltip = resources.GetString("mnuRowsHide.Tooltip");
            mnuRowsHide.Visible = ((bool)(resources.GetObject("mnuRowsHide.Visible")));
            // OnRowsHide is the Click target; OnRowsShow below handles the opposite entry.
            mnuRowsHide.Click += new System.EventHandler(this.OnRowsHide);
            mnuRowsHide.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuRowsShow
            //
            mnuRowsShow.CategoryIndex = 9;
            // Show-row item, ID RowsShow, in category 9.
            mnuRowsShow.Enabled = ((bool)(resources.GetObject("mnuRowsShow.Enabled")));
            mnuRowsShow.ID = "RowsShow";
            mnuRowsShow.ImageIndex = ((int)(resources.GetObject("mnuRowsShow.ImageIndex")));
            mnuRowsShow.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuRowsShow.IsRecentlyUsedItem")));
            mnuRowsShow.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuRowsShow.PaintStyle")));
            mnuRowsShow.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuRowsShow.Shortcut")));
            mnuRowsShow.ShortcutText = resources.GetString("mnuRowsShow.ShortcutText");
            mnuRowsShow.Text = resources.GetString("mnuRowsShow.Text");
            mnuRowsShow.Tooltip = resources.GetString("mnuRowsShow.Tooltip");
            mnuRowsShow.Visible = ((bool)(resources.GetObject("mnuRowsShow.Visible")));
            mnuRowsShow.Click += new System.EventHandler(this.OnRowsShow);
            mnuRowsShow.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuRowsHold
            //
            mnuRowsHold.CategoryIndex = 9;
            // Hold-row item, paired with the free-row item below, each with its own handler.
            mnuRowsHold.Enabled = ((bool)(resources.GetObject("mnuRowsHold.Enabled")));
            mnuRowsHold.ID = "RowsHold";
            mnuRowsHold.ImageIndex = ((int)(resources.GetObject("mnuRowsHold.ImageIndex")));
            mnuRowsHold.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuRowsHold.IsRecentlyUsedItem")));
            mnuRowsHold.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuRowsHold.PaintStyle")));
            mnuRowsHold.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuRowsHold.Shortcut")));
            mnuRowsHold.ShortcutText = resources.GetString("mnuRowsHold.ShortcutText");
            mnuRowsHold.Text = resources.GetString("mnuRowsHold.Text");
            mnuRowsHold.Tooltip = resources.GetString("mnuRowsHold.Tooltip");
            mnuRowsHold.Visible = ((bool)(resources.GetObject("mnuRowsHold.Visible")));
            // OnRowsHold receives Click; it does not share a handler with mnuRowsFree.
            mnuRowsHold.Click += new System.EventHandler(this.OnRowsHold);
            mnuRowsHold.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuRowsFree
            //
            mnuRowsFree.CategoryIndex = 9;
            // Free-row item, ID RowsFree.
            mnuRowsFree.Enabled = ((bool)(resources.GetObject("mnuRowsFree.Enabled")));
            mnuRowsFree.ID = "RowsFree";
            mnuRowsFree.ImageIndex = ((int)(resources.GetObject("mnuRowsFree.ImageIndex")));
            mnuRowsFree.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuRowsFree.IsRecentlyUsedItem")));
            mnuRowsFree.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuRowsFree.PaintStyle")));
            mnuRowsFree.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuRowsFree.Shortcut")));
            mnuRowsFree.ShortcutText = resources.GetString("mnuRowsFree.ShortcutText");
            mnuRowsFree.Text = resources.GetString("mnuRowsFree.Text");
            mnuRowsFree.Tooltip = resources.GetString("mnuRowsFree.Tooltip");
            mnuRowsFree.Visible = ((bool)(resources.GetObject("mnuRowsFree.Visible")));
            mnuRowsFree.Click += new System.EventHandler(this.OnRowsFree);
            mnuRowsFree.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuRowsHeight
            //
            mnuRowsHeight.CategoryIndex = 9;
            // Height item, the last of the seven row entries.
            mnuRowsHeight.Enabled = ((bool)(resources.GetObject("mnuRowsHeight.Enabled")));
            mnuRowsHeight.ID = "RowsHeight";
            mnuRowsHeight.ImageIndex = ((int)(resources.GetObject("mnuRowsHeight.ImageIndex")));
            mnuRowsHeight.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuRowsHeight.IsRecentlyUsedItem")));
            mnuRowsHeight.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuRowsHeight.PaintStyle")));
            mnuRowsHeight.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuRowsHeight.Shortcut")));
            mnuRowsHeight.ShortcutText = resources.GetString("mnuRowsHeight.ShortcutText");
            mnuRowsHeight.Text = resources.GetString("mnuRowsHeight.Text");
            mnuRowsHeight.Tooltip = resources.GetString("mnuRowsHeight.Tooltip");
            mnuRowsHeight.Visible = ((bool)(resources.GetObject("mnuRowsHeight.Visible")));
            // OnRowsHeight handles Click; no image list is assigned to row items in this method.
            mnuRowsHeight.Click += new System.EventHandler(this.OnRowsHeight);
            mnuRowsHeight.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuDataColumns
            //
            mnuDataColumns.CategoryIndex = 10;
            // Columns submenu with CategoryIndex 10, shared by its six children. It has no append
            // entry, so its list is one shorter than the rows list, and its two separator
            // positions count within six entries instead of seven.
            mnuDataColumns.CloseOnClick = ((bool)(resources.GetObject("mnuDataColumns.CloseOnClick")));
            mnuDataColumns.Enabled = ((bool)(resources.GetObject("mnuDataColumns.Enabled")));
            mnuDataColumns.ID = "Columns";
            mnuDataColumns.ImageIndex = ((int)(resources.GetObject("mnuDataColumns.ImageIndex")));
            mnuDataColumns.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuDataColumns.IsRecentlyUsedItem")));
            // Column commands in display order: insert, hide, show, hold, free, width. These
            // mirror the row commands apart from append, and width takes the place of height.
            mnuDataColumns.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuColumnsInsert,
            this.mnuColumnsHide,
            this.mnuColumnsShow,
            this.mnuColumnsHold,
            this.mnuColumnsFree,
            this.mnuColumnsWidth});
            mnuDataColumns.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuDataColumns.PaintStyle")));
            mnuDataColumns.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuDataColumns.ParentStyle")));
            // Two separator keys, as for mnuDataRows. Copying row separator values here would
            // place them against a list that is one entry shorter.
            mnuDataColumns.SeparatorIndices.AddRange(new int[] {
            ((int)(resources.GetObject("mnuDataColumns.SeparatorIndices.SeparatorIndices"))),
            ((int)(resources.GetObject("mnuDataColumns.SeparatorIndices.SeparatorIndices1")))});
            mnuDataColumns.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDataColumns.Shortcut")));
            mnuDataColumns.ShortcutText = resources.GetString("mnuDataColumns.ShortcutText");
            mnuDataColumns.Text = resources.GetString("mnuDataColumns.Text");
            mnuDataColumns.Tooltip = resources.GetString("mnuDataColumns.Tooltip");
            mnuDataColumns.UsePartialMenus = ((bool)(resources.GetObject("mnuDataColumns.UsePartialMenus")));
            mnuDataColumns.Visible = ((bool)(resources.GetObject("mnuDataColumns.Visible")));
            mnuDataColumns.Selected += new System.EventHandler(this.OnMenuItemSelected);
            //
            // mnuColumnsInsert
            //
            mnuColumnsInsert.CategoryIndex = 10;
            // Insert-column item, ID ColumnsInsert.
            mnuColumnsInsert.Enabled = ((bool)(resources.GetObject("mnuColumnsInsert.Enabled")));
            mnuColumnsInsert.ID = "ColumnsInsert";
            mnuColumnsInsert.ImageIndex = ((int)(resources.GetObject("mnuColumnsInsert.ImageIndex")));
            mnuColumnsInsert.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuColumnsInsert.IsRecentlyUsedItem")));
            mnuColumnsInsert.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuColumnsInsert.PaintStyle")));
            mnuColumnsInsert.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuColumnsInsert.Shortcut")));
            mnuColumnsInsert.ShortcutText = resources.GetString("mnuColumnsInsert.ShortcutText");
            mnuColumnsInsert.Text = resources.GetString("mnuColumnsInsert.Text");
            mnuColumnsInsert.Tooltip = resources.GetString("mnuColumnsInsert.Tooltip");
            mnuColumnsInsert.Visible = ((bool)(resources.GetObject("mnuColumnsInsert.Visible")));
            // OnColumnsInsert handles Click; row and column inserts use different handlers.
            mnuColumnsInsert.Click += new System.EventHandler(this.OnColumnsInsert);
            mnuColumnsInsert.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuColumnsHide
            //
            mnuColumnsHide.CategoryIndex = 10;
            // Hide-column item, with its own handler as for rows.
            mnuColumnsHide.Enabled = ((bool)(resources.GetObject("mnuColumnsHide.Enabled")));
            mnuColumnsHide.ID = "ColumnsHide";
            mnuColumnsHide.ImageIndex = ((int)(resources.GetObject("mnuColumnsHide.ImageIndex")));
            mnuColumnsHide.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuColumnsHide.IsRecentlyUsedItem")));
            mnuColumnsHide.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuColumnsHide.PaintStyle")));
            mnuColumnsHide.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuColumnsHide.Shortcut")));
            mnuColumnsHide.ShortcutText = resources.GetString("mnuColumnsHide.ShortcutText");
            mnuColumnsHide.Text = resources.GetString("mnuColumnsHide.Text");
            mnuColumnsHide.Tooltip = resources.GetString("mnuColumnsHide.Tooltip");
            mnuColumnsHide.Visible = ((bool)(resources.GetObject("mnuColumnsHide.Visible")));
            mnuColumnsHide.Click += new System.EventHandler(this.OnColumnsHide);
            mnuColumnsHide.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuColumnsShow
            //
            mnuColumnsShow.CategoryIndex = 10;
            // Show-column item, ID ColumnsShow.
            mnuColumnsShow.Enabled = ((bool)(resources.GetObject("mnuColumnsShow.Enabled")));
            mnuColumnsShow.ID = "ColumnsShow";
            mnuColumnsShow.ImageIndex = ((int)(resources.GetObject("mnuColumnsShow.ImageIndex")));
            mnuColumnsShow.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuColumnsShow.IsRecentlyUsedItem")));
            mnuColumnsShow.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuColumnsShow.PaintStyle")));
            mnuColumnsShow.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuColumnsShow.Shortcut")));
            mnuColumnsShow.ShortcutText = resources.GetString("mnuColumnsShow.ShortcutText");
            mnuColumnsShow.Text = resources.GetString("mnuColumnsShow.Text");
            mnuColumnsShow.Tooltip = resources.GetString("mnuColumnsShow.Tooltip");
            mnuColumnsShow.Visible = ((bool)(resources.GetObject("mnuColumnsShow.Visible")));
            mnuColumnsShow.Click += new System.EventHandler(this.OnColumnsShow);
            mnuColumnsShow.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuColumnsHold
            //
            mnuColumnsHold.CategoryIndex = 10;
            // Hold-column item, ID ColumnsHold.
            mnuColumnsHold.Enabled = ((bool)(resources.GetObject("mnuColumnsHold.Enabled")));
            mnuColumnsHold.ID = "ColumnsHold";
            mnuColumnsHold.ImageIndex = ((int)(resources.GetObject("mnuColumnsHold.ImageIndex")));
            mnuColumnsHold.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuColumnsHold.IsRecentlyUsedItem")));
            mnuColumnsHold.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuColumnsHold.PaintStyle")));
            mnuColumnsHold.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuColumnsHold.Shortcut")));
            mnuColumnsHold.ShortcutText = resources.GetString("mnuColumnsHold.ShortcutText");
            mnuColumnsHold.Text = resources.GetString("mnuColumnsHold.Text");
            mnuColumnsHold.Tooltip = resources.GetString("mnuColumnsHold.Tooltip");
            mnuColumnsHold.Visible = ((bool)(resources.GetObject("mnuColumnsHold.Visible")));
            mnuColumnsHold.Click += new System.EventHandler(this.OnColumnsHold);
            mnuColumnsHold.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuColumnsFree
            //
            mnuColumnsFree.CategoryIndex = 10;
            // Free-column item, ID ColumnsFree.
            mnuColumnsFree.Enabled = ((bool)(resources.GetObject("mnuColumnsFree.Enabled")));
            mnuColumnsFree.ID = "ColumnsFree";
            mnuColumnsFree.ImageIndex = ((int)(resources.GetObject("mnuColumnsFree.ImageIndex")));
            mnuColumnsFree.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuColumnsFree.IsRecentlyUsedItem")));
            mnuColumnsFree.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuColumnsFree.PaintStyle")));
            mnuColumnsFree.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuColumnsFree.Shortcut")));
            mnuColumnsFree.ShortcutText = resources.GetString("mnuColumnsFree.ShortcutText");
            mnuColumnsFree.Text = resources.GetString("mnuColumnsFree.Text");
            mnuColumnsFree.Tooltip = resources.GetString("mnuColumnsFree.Tooltip");
            mnuColumnsFree.Visible = ((bool)(resources.GetObject("mnuColumnsFree.Visible")));
            mnuColumnsFree.Click += new System.EventHandler(this.OnColumnsFree);
            mnuColumnsFree.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuColumnsWidth
            //
            mnuColumnsWidth.CategoryIndex = 10;
            // Width item, the last entry of the columns submenu.
            mnuColumnsWidth.Enabled = ((bool)(resources.GetObject("mnuColumnsWidth.Enabled")));
            mnuColumnsWidth.ID = "ColumnsWidth";
            mnuColumnsWidth.ImageIndex = ((int)(resources.GetObject("mnuColumnsWidth.ImageIndex")));
            mnuColumnsWidth.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuColumnsWidth.IsRecentlyUsedItem")));
            mnuColumnsWidth.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuColumnsWidth.PaintStyle")));
            mnuColumnsWidth.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuColumnsWidth.Shortcut")));
            mnuColumnsWidth.ShortcutText = resources.GetString("mnuColumnsWidth.ShortcutText");
            mnuColumnsWidth.Text = resources.GetString("mnuColumnsWidth.Text");
            mnuColumnsWidth.Tooltip = resources.GetString("mnuColumnsWidth.Tooltip");
            mnuColumnsWidth.Visible = ((bool)(resources.GetObject("mnuColumnsWidth.Visible")));
            // OnColumnsWidth handles Click for the width entry.
            mnuColumnsWidth.Click += new System.EventHandler(this.OnColumnsWidth);
            mnuColumnsWidth.Selected += new System.EventHandler(OnMenuItemSelected);
            //
            // mnuDataAppendTable
            //
            mnuDataAppendTable.CategoryIndex = 3;
            // CategoryIndex 3 puts this item in the same category as mnuData and mnuDataReadOnly.
            // Its ID, Append Table..., contains spaces and an ellipsis, unlike every other ID in
            // this method, so code matching IDs must use this exact text.
            mnuDataAppendTable.Enabled = ((bool)(resources.GetObject("mnuDataAppendTable.Enabled")));
            mnuDataAppendTable.ID = "Append Table...";
            mnuDataAppendTable.ImageIndex = ((int)(resources.GetObject("mnuDataAppendTable.ImageIndex")));
            mnuDataAppendTable.ImageList = ilBlank;
            mnuDataAppendTable.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuDataAppendTable.IsRecentlyUsedItem")));
            mnuDataAppendTable.LargeImageList = ilBlank;
            mnuDataAppendTable.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuDataAppendTable.PaintStyle")));
            mnuDataAppendTable.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDataAppendTable.Shortcut")));
            mnuDataAppendTable.ShortcutText = resources.GetString("mnuDataAppendTable.ShortcutText");
            mnuDataAppendTable.Text = resources.GetString("mnuDataAppendTable.Text");
            mnuDataAppendTable.Tooltip = resources.GetString("mnuDataAppendTable.Tooltip");
            mnuDataAppendTable.Visible = ((bool)(resources.GetObject("mnuDataAppendTable.Visible")));
            // Only Click is subscribed for this item in this method. The Selected subscription its
            // siblings receive is not added, so this code does not route its selection to
            // OnMenuItemSelected.
            mnuDataAppendTable.Click += new System.EventHandler(this.OnDataAppendTable);
            //
            // mnuSummarize
            //
            mnuSummarize.CategoryIndex = 16;
            // mnuSummarize uses CategoryIndex 16, a value no other item in this method uses. Of
            // its resource-driven properties, only CloseOnClick is read in this method.
            mnuSummarize.CloseOnClick = ((bool)(resources.GetObject("mnuSummarize.CloseOnClick")));
            // Customizable is a literal false, so unlike the properties read from resources, it
            // cannot be changed through localized resources.
            mnuSummarize.Customizable = false;
        }
    }
}
