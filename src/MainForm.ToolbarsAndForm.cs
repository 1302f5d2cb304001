/*
 * Configures the main window's menu and toolbar items and the form itself, with almost all values
 * read from localized resources stored under the MainForm type. InitializeToolbarsAndForm fills
 * bars bar2 through bar6 with their items and separators and attaches each bar to barManager. It
 * then sets category, ID, display and behaviour properties on each bar item and wires its Click
 * and Selected events. Last, it applies the form-level window settings and closes the
 * initialization of dockingManager and barManager with EndInit. Every bar, item and manager field
 * it touches must already hold an object, or the first property access throws
 * NullReferenceException.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.XPath;
using System.Diagnostics;
using System.Text;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.SDS.Metadata;
using GARRETRA.EG.SDS.Model;
using GARRETRA.EG.SDS.Views;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;

using Bars=Syncfusion.Windows.Forms.Tools.XPMenus;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.AddIns.Management;


namespace GARRETRA.EG.SEGuide
{
	public partial class MainForm : System.Windows.Forms.Form, IDataModelFactory
	{
		#region Private methods
		/// <summary>
		/// Runs as one straight sequence with no branches or loops: bar contents first, then item
		/// properties, then form properties, then the two EndInit calls. Value-type settings are
		/// read with GetObject and unboxed by a cast. A missing key makes GetObject return null,
		/// and unboxing null to int, bool or an enum throws NullReferenceException, so each such
		/// key must exist for the current culture or its fallback. Text properties use GetString,
		/// where a missing key yields null rather than an exception. Reference-type casts such as
		/// Image or Icon also accept null.
		/// </summary>
		private void InitializeToolbarsAndForm()
		{
			// ResourceManager finds the resource set from the full name of MainForm in that type's
			// assembly. On each lookup it uses the current UI culture and falls back to neutral
			// resources. So a translation can replace any property read below, including Enabled
			// and Visible, without changing this code. If no resource set exists at all, the
			// lookups throw MissingManifestResourceException.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SEGuide.MainForm));
			// bar2's items are not added in this method; only its three separator positions are
			// set here. The positions are item indices read from resources, so adding, removing or
			// reordering bar2's items elsewhere needs the matching resource entries updated.
			// Otherwise separators land between the wrong items.
			this.bar2.SeparatorIndices.AddRange(new int[] {
															  ((int)(resources.GetObject("bar2.SeparatorIndices.SeparatorIndices"))),
															  ((int)(resources.GetObject("bar2.SeparatorIndices.SeparatorIndices1"))),
															  ((int)(resources.GetObject("bar2.SeparatorIndices.SeparatorIndices2")))});
			// 
			// bar4
			// 
			this.bar4.BarName = resources.GetString("bar4.BarName");
			// The order of this array is the on-screen order of bar4's eleven items. The two
			// separator indices below count positions in this same list. For example, inserting an
			// item at the front would shift every following item by one and move each separator
			// one item earlier.
			this.bar4.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																							  this.mnuViewMaximizeContentView,
																							  this.mnuViewProject,
																							  this.mnuViewProcessFlow,
																							  this.mnuViewTaskList,
																							  this.mnuViewServerList,
																							  this.mnuViewBinderList,
																							  this.mnuViewStoredProcessList,
																							  this.mnuViewTaskStatus,
																							  this.mnuViewHelpView,
																							  this.mnuToolsStyleManager,
																							  this.mnuViewClientStyle});
			// Attaching the bar to barManager makes it one of the manager's bars. That is the
			// object whose EndInit runs at the end of this method, so bars configured here take
			// part in that single initialization pass.
			this.bar4.Manager = this.barManager;
			// bar4 gets two separators from resources, against bar2's three; each value is an
			// index into the eleven-item list just added.
			this.bar4.SeparatorIndices.AddRange(new int[] {
															  ((int)(resources.GetObject("bar4.SeparatorIndices.SeparatorIndices"))),
															  ((int)(resources.GetObject("bar4.SeparatorIndices.SeparatorIndices1")))});
			// 
			// mnuViewClientStyle
			// 
			this.mnuViewClientStyle.CategoryIndex = 2;
			// Customizable and Editable are fixed in code rather than read from resources, so no
			// culture-specific resource can change them. The same holds for CategoryIndex and ID
			// on every item configured below.
			this.mnuViewClientStyle.Customizable = false;
			this.mnuViewClientStyle.Editable = false;
			// Enabled, ImageIndex, IsRecentlyUsedItem, MinWidth, PaintStyle and Shortcut are all
			// unboxed from resources. Each of these keys must be present, as described for this
			// method. ImageIndex is an index into an image list that this method does not assign.
			this.mnuViewClientStyle.Enabled = ((bool)(resources.GetObject("mnuViewClientStyle.Enabled")));
			// IDs are literal strings and do not follow one pattern: some keep the mnu prefix
			// (mnuViewClientStyle, mnuCubeExcludeMember) and others drop it (DataActiveData,
			// CubeExpandAll). Code that looks items up by ID must use the exact literal set here,
			// not one derived from the field name.
			this.mnuViewClientStyle.ID = "mnuViewClientStyle";
			this.mnuViewClientStyle.ImageIndex = ((int)(resources.GetObject("mnuViewClientStyle.ImageIndex")));
			this.mnuViewClientStyle.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuViewClientStyle.IsRecentlyUsedItem")));
			this.mnuViewClientStyle.MinWidth = ((int)(resources.GetObject("mnuViewClientStyle.MinWidth")));
			this.mnuViewClientStyle.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuViewClientStyle.PaintStyle")));
			this.mnuViewClientStyle.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuViewClientStyle.Shortcut")));
			// ShortcutText is a separate resource string from Shortcut. The displayed key text and
			// the actual key binding can therefore be localized independently.
			this.mnuViewClientStyle.ShortcutText = resources.GetString("mnuViewClientStyle.ShortcutText");
			this.mnuViewClientStyle.Text = resources.GetString("mnuViewClientStyle.Text");
			this.mnuViewClientStyle.Tooltip = resources.GetString("mnuViewClientStyle.Tooltip");
			this.mnuViewClientStyle.Visible = ((bool)(resources.GetObject("mnuViewClientStyle.Visible")));
			// Click runs mnuViewClientStyle_Click. This item's handler follows the field-name
			// pattern, while the other handlers in this method use On-prefixed names.
			this.mnuViewClientStyle.Click += new System.EventHandler(this.mnuViewClientStyle_Click);
			// OnMenuItemSelected is shared by every item that subscribes to Selected in this
			// method. The only items configured here without it are parentBarItem11 and barItem2.
			// The handler receives the item as sender, so it must tell items apart itself rather
			// than rely on a per-item handler.
			this.mnuViewClientStyle.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// bar5
			// 
			this.bar5.BarName = resources.GetString("bar5.BarName");
			// bar5 holds a single item and gets no separator indices.
			this.bar5.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																							  this.mnuDataActiveData});
			this.bar5.Manager = this.barManager;
			// 
			// mnuDataActiveData
			// 
			this.mnuDataActiveData.CategoryIndex = 3;
			// CategoryIndex 3 groups this item with the other data items configured below:
			// mnuDataFilter, mnuDataSort, staticBarItem1 and staticBarItem2.
			this.mnuDataActiveData.Customizable = false;
			this.mnuDataActiveData.Editable = false;
			this.mnuDataActiveData.Enabled = ((bool)(resources.GetObject("mnuDataActiveData.Enabled")));
			this.mnuDataActiveData.ID = "DataActiveData";
			this.mnuDataActiveData.ImageIndex = ((int)(resources.GetObject("mnuDataActiveData.ImageIndex")));
			this.mnuDataActiveData.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuDataActiveData.IsRecentlyUsedItem")));
			// MaxDropDownItems is the only drop-down size set in this method. It is fixed at 10 in
			// code, not read from resources.
			this.mnuDataActiveData.MaxDropDownItems = 10;
			this.mnuDataActiveData.MinWidth = ((int)(resources.GetObject("mnuDataActiveData.MinWidth")));
			this.mnuDataActiveData.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuDataActiveData.PaintStyle")));
			this.mnuDataActiveData.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDataActiveData.Shortcut")));
			this.mnuDataActiveData.ShortcutText = resources.GetString("mnuDataActiveData.ShortcutText");
			this.mnuDataActiveData.Text = resources.GetString("mnuDataActiveData.Text");
			this.mnuDataActiveData.Tooltip = resources.GetString("mnuDataActiveData.Tooltip");
			this.mnuDataActiveData.Visible = ((bool)(resources.GetObject("mnuDataActiveData.Visible")));
			// Clicks go to OnActiveDataBarItemClick; selection goes to the shared
			// OnMenuItemSelected like the other items.
			this.mnuDataActiveData.Click += new System.EventHandler(this.OnActiveDataBarItemClick);
			this.mnuDataActiveData.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// bar3
			// 
			this.bar3.BarName = resources.GetString("bar3.BarName");
			// bar3's six items appear in array order. No separator indices are set for bar3 here,
			// so this method adds no separators to it.
			this.bar3.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																							  this.mnuNewProject,
																							  this.mnuNewProcessFlow,
																							  this.mnuNewStoredProcess,
																							  this.mnuNewData,
																							  this.mnuNewCode,
																							  this.mnuNewNote});
			// Attaches bar3 to the same barManager as bars 4, 5 and 6.
			this.bar3.Manager = this.barManager;
			// 
			// bar6
			// 
			this.bar6.BarName = resources.GetString("bar6.BarName");
			// bar6 holds two items in this order. Their own properties are not set in this method;
			// only their membership in the bar is.
			this.bar6.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																							  this.mnuCodeRun,
																							  this.mnuCodeStop});
			// Last bar attached in this method. The item blocks that follow configure items
			// without adding them to any bar here, so their placement in bars or menus is made
			// outside this method.
			this.bar6.Manager = this.barManager;
			// 
			// mnuCubeExpandAll
			// 
			this.mnuCubeExpandAll.CategoryIndex = 5;
			// The cube items share CategoryIndex 5 with barItem7 and barItem9. Unlike the view
			// items they set no MinWidth, so their width is left at the item's default.
			this.mnuCubeExpandAll.Customizable = false;
			this.mnuCubeExpandAll.Enabled = ((bool)(resources.GetObject("mnuCubeExpandAll.Enabled")));
			// The cube items' IDs follow the Cube prefix pattern, except mnuCubeExcludeMember
			// below, which keeps its field name as its ID.
			this.mnuCubeExpandAll.ID = "CubeExpandAll";
			this.mnuCubeExpandAll.ImageIndex = ((int)(resources.GetObject("mnuCubeExpandAll.ImageIndex")));
			this.mnuCubeExpandAll.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeExpandAll.IsRecentlyUsedItem")));
			this.mnuCubeExpandAll.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeExpandAll.PaintStyle")));
			this.mnuCubeExpandAll.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeExpandAll.Shortcut")));
			this.mnuCubeExpandAll.ShortcutText = resources.GetString("mnuCubeExpandAll.ShortcutText");
			this.mnuCubeExpandAll.Text = resources.GetString("mnuCubeExpandAll.Text");
			this.mnuCubeExpandAll.Tooltip = resources.GetString("mnuCubeExpandAll.Tooltip");
			this.mnuCubeExpandAll.Visible = ((bool)(resources.GetObject("mnuCubeExpandAll.Visible")));
			// Only four cube items get a Click handler here: expand all, isolate member, exclude
			// member and collapse all. The other cube items subscribe only to Selected.
			this.mnuCubeExpandAll.Click += new System.EventHandler(this.OnCubeExpandAll);
			this.mnuCubeExpandAll.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuCubeIsolateMember
			// 
			this.mnuCubeIsolateMember.CategoryIndex = 5;
			this.mnuCubeIsolateMember.Customizable = false;
			this.mnuCubeIsolateMember.Enabled = ((bool)(resources.GetObject("mnuCubeIsolateMember.Enabled")));
			this.mnuCubeIsolateMember.ID = "CubeIsolateMember";
			this.mnuCubeIsolateMember.ImageIndex = ((int)(resources.GetObject("mnuCubeIsolateMember.ImageIndex")));
			this.mnuCubeIsolateMember.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeIsolateMember.IsRecentlyUsedItem")));
			this.mnuCubeIsolateMember.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeIsolateMember.PaintStyle")));
			this.mnuCubeIsolateMember.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeIsolateMember.Shortcut")));
			this.mnuCubeIsolateMember.ShortcutText = resources.GetString("mnuCubeIsolateMember.ShortcutText");
			this.mnuCubeIsolateMember.Text = resources.GetString("mnuCubeIsolateMember.Text");
			this.mnuCubeIsolateMember.Tooltip = resources.GetString("mnuCubeIsolateMember.Tooltip");
			this.mnuCubeIsolateMember.Visible = ((bool)(resources.GetObject("mnuCubeIsolateMember.Visible")));
			// OnCubeIsolateMember and OnCubeExcludeMember are separate handlers, so each action
			// can be changed without affecting the other.
			this.mnuCubeIsolateMember.Click += new System.EventHandler(this.OnCubeIsolateMember);
			this.mnuCubeIsolateMember.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuCubeExcludeMember
			// 
			this.mnuCubeExcludeMember.CategoryIndex = 5;
			this.mnuCubeExcludeMember.Customizable = false;
			this.mnuCubeExcludeMember.Enabled = ((bool)(resources.GetObject("mnuCubeExcludeMember.Enabled")));
			// This ID is the one cube exception noted above. A lookup by "CubeExcludeMember" would
			// not find this item.
			this.mnuCubeExcludeMember.ID = "mnuCubeExcludeMember";
			this.mnuCubeExcludeMember.ImageIndex = ((int)(resources.GetObject("mnuCubeExcludeMember.ImageIndex")));
			this.mnuCubeExcludeMember.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeExcludeMember.IsRecentlyUsedItem")));
			this.mnuCubeExcludeMember.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeExcludeMember.PaintStyle")));
			this.mnuCubeExcludeMember.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeExcludeMember.Shortcut")));
			this.mnuCubeExcludeMember.ShortcutText = resources.GetString("mnuCubeExcludeMember.ShortcutText");
			this.mnuCubeExcludeMember.Text = resources.GetString("mnuCubeExcludeMember.Text");
			this.mnuCubeExcludeMember.Tooltip = resources.GetString("mnuCubeExcludeMember.Tooltip");
			this.mnuCubeExcludeMember.Visible = ((bool)(resources.GetObject("mnuCubeExcludeMember.Visible")));
			this.mnuCubeExcludeMember.Click += new System.EventHandler(this.OnCubeExcludeMember);
			this.mnuCubeExcludeMember.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuCubeCollapseAll
			// 
			this.mnuCubeCollapseAll.CategoryIndex = 5;
			this.mnuCubeCollapseAll.Customizable = false;
			this.mnuCubeCollapseAll.Enabled = ((bool)(resources.GetObject("mnuCubeCollapseAll.Enabled")));
			this.mnuCubeCollapseAll.ID = "CubeCollapseAll";
			this.mnuCubeCollapseAll.ImageIndex = ((int)(resources.GetObject("mnuCubeCollapseAll.ImageIndex")));
			this.mnuCubeCollapseAll.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeCollapseAll.IsRecentlyUsedItem")));
			this.mnuCubeCollapseAll.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeCollapseAll.PaintStyle")));
			this.mnuCubeCollapseAll.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeCollapseAll.Shortcut")));
			this.mnuCubeCollapseAll.ShortcutText = resources.GetString("mnuCubeCollapseAll.ShortcutText");
			this.mnuCubeCollapseAll.Text = resources.GetString("mnuCubeCollapseAll.Text");
			this.mnuCubeCollapseAll.Tooltip = resources.GetString("mnuCubeCollapseAll.Tooltip");
			this.mnuCubeCollapseAll.Visible = ((bool)(resources.GetObject("mnuCubeCollapseAll.Visible")));
			// OnCubeCollapseAll is the counterpart of the OnCubeExpandAll subscription above.
			this.mnuCubeCollapseAll.Click += new System.EventHandler(this.OnCubeCollapseAll);
			this.mnuCubeCollapseAll.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuCubeCreateNameSet
			// 
			this.mnuCubeCreateNameSet.CategoryIndex = 5;
			this.mnuCubeCreateNameSet.Customizable = false;
			this.mnuCubeCreateNameSet.Enabled = ((bool)(resources.GetObject("mnuCubeCreateNameSet.Enabled")));
			this.mnuCubeCreateNameSet.ID = "CubeCreateNameSet";
			this.mnuCubeCreateNameSet.ImageIndex = ((int)(resources.GetObject("mnuCubeCreateNameSet.ImageIndex")));
			this.mnuCubeCreateNameSet.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeCreateNameSet.IsRecentlyUsedItem")));
			this.mnuCubeCreateNameSet.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeCreateNameSet.PaintStyle")));
			this.mnuCubeCreateNameSet.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeCreateNameSet.Shortcut")));
			this.mnuCubeCreateNameSet.ShortcutText = resources.GetString("mnuCubeCreateNameSet.ShortcutText");
			this.mnuCubeCreateNameSet.Text = resources.GetString("mnuCubeCreateNameSet.Text");
			this.mnuCubeCreateNameSet.Tooltip = resources.GetString("mnuCubeCreateNameSet.Tooltip");
			this.mnuCubeCreateNameSet.Visible = ((bool)(resources.GetObject("mnuCubeCreateNameSet.Visible")));
			// From this item through mnuCubeExportToPivotTable, the cube items get no Click
			// subscription in this method. Selecting them still reaches OnMenuItemSelected.
			this.mnuCubeCreateNameSet.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// parentBarItem16
			// 
			this.parentBarItem16.CategoryIndex = 12;
			// Parent items read CloseOnClick, ParentStyle and UsePartialMenus from resources, in
			// addition to the fields set on ordinary items. These keys must also exist, since each
			// is unboxed.
			this.parentBarItem16.CloseOnClick = ((bool)(resources.GetObject("parentBarItem16.CloseOnClick")));
			this.parentBarItem16.Enabled = ((bool)(resources.GetObject("parentBarItem16.Enabled")));
			// CategoryIndex 12 matches mnuQueryModify and mnuQueryResetParams below. This method
			// does not add those items to this parent's item list, so sharing a category does not
			// by itself place them under it.
			this.parentBarItem16.ID = "Query";
			this.parentBarItem16.ImageIndex = ((int)(resources.GetObject("parentBarItem16.ImageIndex")));
			this.parentBarItem16.IsRecentlyUsedItem = ((bool)(resources.GetObject("parentBarItem16.IsRecentlyUsedItem")));
			this.parentBarItem16.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("parentBarItem16.PaintStyle")));
			// ParentStyle is an enum from the Syncfusion XPMenus library. The resource value must
			// be stored as that enum type for the cast to succeed.
			this.parentBarItem16.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("parentBarItem16.ParentStyle")));
			this.parentBarItem16.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("parentBarItem16.Shortcut")));
			this.parentBarItem16.ShortcutText = resources.GetString("parentBarItem16.ShortcutText");
			this.parentBarItem16.Text = resources.GetString("parentBarItem16.Text");
			this.parentBarItem16.Tooltip = resources.GetString("parentBarItem16.Tooltip");
			// UsePartialMenus comes from resources, so a culture's resource file could switch the
			// parent's menu behaviour.
			this.parentBarItem16.UsePartialMenus = ((bool)(resources.GetObject("parentBarItem16.UsePartialMenus")));
			this.parentBarItem16.Visible = ((bool)(resources.GetObject("parentBarItem16.Visible")));
			this.parentBarItem16.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// barItem7
			// 
			this.barItem7.CategoryIndex = 5;
			this.barItem7.Customizable = false;
			this.barItem7.Enabled = ((bool)(resources.GetObject("barItem7.Enabled")));
			// The literal ID "Table" is set in code; the visible label comes from the Text
			// resource below.
			this.barItem7.ID = "Table";
			this.barItem7.ImageIndex = ((int)(resources.GetObject("barItem7.ImageIndex")));
			this.barItem7.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItem7.IsRecentlyUsedItem")));
			this.barItem7.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItem7.PaintStyle")));
			this.barItem7.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItem7.Shortcut")));
			this.barItem7.ShortcutText = resources.GetString("barItem7.ShortcutText");
			this.barItem7.Text = resources.GetString("barItem7.Text");
			this.barItem7.Tooltip = resources.GetString("barItem7.Tooltip");
			this.barItem7.Visible = ((bool)(resources.GetObject("barItem7.Visible")));
			this.barItem7.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// barItem9
			// 
			this.barItem9.CategoryIndex = 5;
			this.barItem9.Customizable = false;
			this.barItem9.Enabled = ((bool)(resources.GetObject("barItem9.Enabled")));
			// Both barItem7 and barItem9 carry the cube category index 5 while using short IDs
			// without a Cube prefix.
			this.barItem9.ID = "Tree";
			this.barItem9.ImageIndex = ((int)(resources.GetObject("barItem9.ImageIndex")));
			this.barItem9.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItem9.IsRecentlyUsedItem")));
			this.barItem9.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItem9.PaintStyle")));
			this.barItem9.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItem9.Shortcut")));
			this.barItem9.ShortcutText = resources.GetString("barItem9.ShortcutText");
			this.barItem9.Text = resources.GetString("barItem9.Text");
			this.barItem9.Tooltip = resources.GetString("barItem9.Tooltip");
			this.barItem9.Visible = ((bool)(resources.GetObject("barItem9.Visible")));
			this.barItem9.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuCubeSubset
			// 
			this.mnuCubeSubset.CategoryIndex = 5;
			this.mnuCubeSubset.Customizable = false;
			this.mnuCubeSubset.Enabled = ((bool)(resources.GetObject("mnuCubeSubset.Enabled")));
			// From here on, each cube item has the same property set: category 5, Customizable
			// false, values from resources, and only the Selected subscription.
			this.mnuCubeSubset.ID = "CubeSubset";
			this.mnuCubeSubset.ImageIndex = ((int)(resources.GetObject("mnuCubeSubset.ImageIndex")));
			this.mnuCubeSubset.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeSubset.IsRecentlyUsedItem")));
			this.mnuCubeSubset.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeSubset.PaintStyle")));
			this.mnuCubeSubset.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeSubset.Shortcut")));
			this.mnuCubeSubset.ShortcutText = resources.GetString("mnuCubeSubset.ShortcutText");
			this.mnuCubeSubset.Text = resources.GetString("mnuCubeSubset.Text");
			this.mnuCubeSubset.Tooltip = resources.GetString("mnuCubeSubset.Tooltip");
			this.mnuCubeSubset.Visible = ((bool)(resources.GetObject("mnuCubeSubset.Visible")));
			this.mnuCubeSubset.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuCubeDataSort
			// 
			this.mnuCubeDataSort.CategoryIndex = 5;
			this.mnuCubeDataSort.Customizable = false;
			this.mnuCubeDataSort.Enabled = ((bool)(resources.GetObject("mnuCubeDataSort.Enabled")));
			// Note the ID is "CubeDataSort", which differs from mnuDataSort's "DataSort" below.
			// Each item keeps its own distinct ID even though both names mention sorting.
			this.mnuCubeDataSort.ID = "CubeDataSort";
			this.mnuCubeDataSort.ImageIndex = ((int)(resources.GetObject("mnuCubeDataSort.ImageIndex")));
			this.mnuCubeDataSort.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeDataSort.IsRecentlyUsedItem")));
			this.mnuCubeDataSort.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeDataSort.PaintStyle")));
			this.mnuCubeDataSort.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeDataSort.Shortcut")));
			this.mnuCubeDataSort.ShortcutText = resources.GetString("mnuCubeDataSort.ShortcutText");
			this.mnuCubeDataSort.Text = resources.GetString("mnuCubeDataSort.Text");
			this.mnuCubeDataSort.Tooltip = resources.GetString("mnuCubeDataSort.Tooltip");
			this.mnuCubeDataSort.Visible = ((bool)(resources.GetObject("mnuCubeDataSort.Visible")));
			this.mnuCubeDataSort.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuCubeExceptionHighlights
			// 
			this.mnuCubeExceptionHighlights.CategoryIndex = 5;
			this.mnuCubeExceptionHighlights.Customizable = false;
			this.mnuCubeExceptionHighlights.Enabled = ((bool)(resources.GetObject("mnuCubeExceptionHighlights.Enabled")));
			this.mnuCubeExceptionHighlights.ID = "CubeExceptionHighlights";
			this.mnuCubeExceptionHighlights.ImageIndex = ((int)(resources.GetObject("mnuCubeExceptionHighlights.ImageIndex")));
			this.mnuCubeExceptionHighlights.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeExceptionHighlights.IsRecentlyUsedItem")));
			this.mnuCubeExceptionHighlights.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeExceptionHighlights.PaintStyle")));
			this.mnuCubeExceptionHighlights.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeExceptionHighlights.Shortcut")));
			this.mnuCubeExceptionHighlights.ShortcutText = resources.GetString("mnuCubeExceptionHighlights.ShortcutText");
			this.mnuCubeExceptionHighlights.Text = resources.GetString("mnuCubeExceptionHighlights.Text");
			this.mnuCubeExceptionHighlights.Tooltip = resources.GetString("mnuCubeExceptionHighlights.Tooltip");
			this.mnuCubeExceptionHighlights.Visible = ((bool)(resources.GetObject("mnuCubeExceptionHighlights.Visible")));
			this.mnuCubeExceptionHighlights.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuCubeExtractCubeData
			// 
			this.mnuCubeExtractCubeData.CategoryIndex = 5;
			this.mnuCubeExtractCubeData.Customizable = false;
			this.mnuCubeExtractCubeData.Enabled = ((bool)(resources.GetObject("mnuCubeExtractCubeData.Enabled")));
			this.mnuCubeExtractCubeData.ID = "CubeExtractCubeData";
			this.mnuCubeExtractCubeData.ImageIndex = ((int)(resources.GetObject("mnuCubeExtractCubeData.ImageIndex")));
			this.mnuCubeExtractCubeData.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeExtractCubeData.IsRecentlyUsedItem")));
			this.mnuCubeExtractCubeData.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeExtractCubeData.PaintStyle")));
			this.mnuCubeExtractCubeData.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeExtractCubeData.Shortcut")));
			this.mnuCubeExtractCubeData.ShortcutText = resources.GetString("mnuCubeExtractCubeData.ShortcutText");
			this.mnuCubeExtractCubeData.Text = resources.GetString("mnuCubeExtractCubeData.Text");
			this.mnuCubeExtractCubeData.Tooltip = resources.GetString("mnuCubeExtractCubeData.Tooltip");
			this.mnuCubeExtractCubeData.Visible = ((bool)(resources.GetObject("mnuCubeExtractCubeData.Visible")));
			this.mnuCubeExtractCubeData.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuCubeExportToPivotTable
			// 
			this.mnuCubeExportToPivotTable.CategoryIndex = 5;
			this.mnuCubeExportToPivotTable.Customizable = false;
			this.mnuCubeExportToPivotTable.Enabled = ((bool)(resources.GetObject("mnuCubeExportToPivotTable.Enabled")));
			// Last of the category-5 items. Its Selected event is wired like the rest, and it has
			// no Click subscription here.
			this.mnuCubeExportToPivotTable.ID = "CubeExportToPivotTable";
			this.mnuCubeExportToPivotTable.ImageIndex = ((int)(resources.GetObject("mnuCubeExportToPivotTable.ImageIndex")));
			this.mnuCubeExportToPivotTable.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeExportToPivotTable.IsRecentlyUsedItem")));
			this.mnuCubeExportToPivotTable.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeExportToPivotTable.PaintStyle")));
			this.mnuCubeExportToPivotTable.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeExportToPivotTable.Shortcut")));
			this.mnuCubeExportToPivotTable.ShortcutText = resources.GetString("mnuCubeExportToPivotTable.ShortcutText");
			this.mnuCubeExportToPivotTable.Text = resources.GetString("mnuCubeExportToPivotTable.Text");
			this.mnuCubeExportToPivotTable.Tooltip = resources.GetString("mnuCubeExportToPivotTable.Tooltip");
			this.mnuCubeExportToPivotTable.Visible = ((bool)(resources.GetObject("mnuCubeExportToPivotTable.Visible")));
			this.mnuCubeExportToPivotTable.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuQueryModify
			// 
			this.mnuQueryModify.CategoryIndex = 12;
			// The two query items leave Customizable at the library default instead of forcing
			// false, unlike the cube and view items. This leaves them open to user customization.
			this.mnuQueryModify.Enabled = ((bool)(resources.GetObject("mnuQueryModify.Enabled")));
			this.mnuQueryModify.ID = "QueryModify";
			this.mnuQueryModify.ImageIndex = ((int)(resources.GetObject("mnuQueryModify.ImageIndex")));
			this.mnuQueryModify.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuQueryModify.IsRecentlyUsedItem")));
			this.mnuQueryModify.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuQueryModify.PaintStyle")));
			this.mnuQueryModify.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuQueryModify.Shortcut")));
			this.mnuQueryModify.ShortcutText = resources.GetString("mnuQueryModify.ShortcutText");
			this.mnuQueryModify.Text = resources.GetString("mnuQueryModify.Text");
			this.mnuQueryModify.Tooltip = resources.GetString("mnuQueryModify.Tooltip");
			this.mnuQueryModify.Visible = ((bool)(resources.GetObject("mnuQueryModify.Visible")));
			// OnQueryModify handles clicks, and selection goes to the shared handler.
			this.mnuQueryModify.Click += new System.EventHandler(this.OnQueryModify);
			this.mnuQueryModify.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuQueryResetParams
			// 
			this.mnuQueryResetParams.CategoryIndex = 12;
			this.mnuQueryResetParams.Enabled = ((bool)(resources.GetObject("mnuQueryResetParams.Enabled")));
			// The ID spells out "QueryResetParameters" in full even though the field name is
			// shortened. Lookups must use this exact literal.
			this.mnuQueryResetParams.ID = "QueryResetParameters";
			this.mnuQueryResetParams.ImageIndex = ((int)(resources.GetObject("mnuQueryResetParams.ImageIndex")));
			this.mnuQueryResetParams.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuQueryResetParams.IsRecentlyUsedItem")));
			this.mnuQueryResetParams.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuQueryResetParams.PaintStyle")));
			this.mnuQueryResetParams.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuQueryResetParams.Shortcut")));
			this.mnuQueryResetParams.ShortcutText = resources.GetString("mnuQueryResetParams.ShortcutText");
			this.mnuQueryResetParams.Text = resources.GetString("mnuQueryResetParams.Text");
			this.mnuQueryResetParams.Tooltip = resources.GetString("mnuQueryResetParams.Tooltip");
			this.mnuQueryResetParams.Visible = ((bool)(resources.GetObject("mnuQueryResetParams.Visible")));
			// Clicks run OnQueryResetParameters, which matches the ID rather than the field name.
			this.mnuQueryResetParams.Click += new System.EventHandler(this.OnQueryResetParameters);
			this.mnuQueryResetParams.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuDataFilter
			// 
			this.mnuDataFilter.CategoryIndex = 3;
			// Like the query items, the data filter and sort items leave Customizable at its
			// default.
			this.mnuDataFilter.Enabled = ((bool)(resources.GetObject("mnuDataFilter.Enabled")));
			this.mnuDataFilter.ID = "DataFilter";
			this.mnuDataFilter.ImageIndex = ((int)(resources.GetObject("mnuDataFilter.ImageIndex")));
			this.mnuDataFilter.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuDataFilter.IsRecentlyUsedItem")));
			this.mnuDataFilter.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuDataFilter.PaintStyle")));
			this.mnuDataFilter.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDataFilter.Shortcut")));
			this.mnuDataFilter.ShortcutText = resources.GetString("mnuDataFilter.ShortcutText");
			this.mnuDataFilter.Text = resources.GetString("mnuDataFilter.Text");
			this.mnuDataFilter.Tooltip = resources.GetString("mnuDataFilter.Tooltip");
			this.mnuDataFilter.Visible = ((bool)(resources.GetObject("mnuDataFilter.Visible")));
			// OnDataFilter and OnDataSort are the only Click subscriptions among the category-3
			// items apart from mnuDataActiveData.
			this.mnuDataFilter.Click += new System.EventHandler(this.OnDataFilter);
			this.mnuDataFilter.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// mnuDataSort
			// 
			this.mnuDataSort.CategoryIndex = 3;
			this.mnuDataSort.Enabled = ((bool)(resources.GetObject("mnuDataSort.Enabled")));
			this.mnuDataSort.ID = "DataSort";
			this.mnuDataSort.ImageIndex = ((int)(resources.GetObject("mnuDataSort.ImageIndex")));
			this.mnuDataSort.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuDataSort.IsRecentlyUsedItem")));
			this.mnuDataSort.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuDataSort.PaintStyle")));
			this.mnuDataSort.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDataSort.Shortcut")));
			this.mnuDataSort.ShortcutText = resources.GetString("mnuDataSort.ShortcutText");
			this.mnuDataSort.Text = resources.GetString("mnuDataSort.Text");
			this.mnuDataSort.Tooltip = resources.GetString("mnuDataSort.Tooltip");
			this.mnuDataSort.Visible = ((bool)(resources.GetObject("mnuDataSort.Visible")));
			this.mnuDataSort.Click += new System.EventHandler(this.OnDataSort);
			this.mnuDataSort.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// staticBarItem1
			// 
			this.staticBarItem1.CategoryIndex = 3;
			// The two static items are not customizable and subscribe only to Selected. Neither
			// gets a Click handler here.
			this.staticBarItem1.Customizable = false;
			this.staticBarItem1.Enabled = ((bool)(resources.GetObject("staticBarItem1.Enabled")));
			// This ID contains a space ("Active Data"), unlike the compact IDs used elsewhere. Any
			// lookup must include the space exactly.
			this.staticBarItem1.ID = "Active Data";
			this.staticBarItem1.ImageIndex = ((int)(resources.GetObject("staticBarItem1.ImageIndex")));
			this.staticBarItem1.IsRecentlyUsedItem = ((bool)(resources.GetObject("staticBarItem1.IsRecentlyUsedItem")));
			this.staticBarItem1.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("staticBarItem1.PaintStyle")));
			this.staticBarItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("staticBarItem1.Shortcut")));
			this.staticBarItem1.ShortcutText = resources.GetString("staticBarItem1.ShortcutText");
			this.staticBarItem1.Text = resources.GetString("staticBarItem1.Text");
			this.staticBarItem1.Tooltip = resources.GetString("staticBarItem1.Tooltip");
			this.staticBarItem1.Visible = ((bool)(resources.GetObject("staticBarItem1.Visible")));
			this.staticBarItem1.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// staticBarItem2
			// 
			this.staticBarItem2.CategoryIndex = 3;
			this.staticBarItem2.Customizable = false;
			this.staticBarItem2.Enabled = ((bool)(resources.GetObject("staticBarItem2.Enabled")));
			// "Active Process Flow" follows the same spaced ID form as staticBarItem1.
			this.staticBarItem2.ID = "Active Process Flow";
			this.staticBarItem2.ImageIndex = ((int)(resources.GetObject("staticBarItem2.ImageIndex")));
			this.staticBarItem2.IsRecentlyUsedItem = ((bool)(resources.GetObject("staticBarItem2.IsRecentlyUsedItem")));
			this.staticBarItem2.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("staticBarItem2.PaintStyle")));
			this.staticBarItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("staticBarItem2.Shortcut")));
			this.staticBarItem2.ShortcutText = resources.GetString("staticBarItem2.ShortcutText");
			this.staticBarItem2.Text = resources.GetString("staticBarItem2.Text");
			this.staticBarItem2.Tooltip = resources.GetString("staticBarItem2.Tooltip");
			this.staticBarItem2.Visible = ((bool)(resources.GetObject("staticBarItem2.Visible")));
			this.staticBarItem2.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// barItem28
			// 
			this.barItem28.CategoryIndex = 8;
			this.barItem28.Enabled = ((bool)(resources.GetObject("barItem28.Enabled")));
			// Category 8 is used only by this item in this method.
			this.barItem28.ID = "HelpSendFeedback";
			this.barItem28.ImageIndex = ((int)(resources.GetObject("barItem28.ImageIndex")));
			this.barItem28.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItem28.IsRecentlyUsedItem")));
			this.barItem28.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItem28.PaintStyle")));
			this.barItem28.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItem28.Shortcut")));
			this.barItem28.ShortcutText = resources.GetString("barItem28.ShortcutText");
			this.barItem28.Text = resources.GetString("barItem28.Text");
			this.barItem28.Tooltip = resources.GetString("barItem28.Tooltip");
			this.barItem28.Visible = ((bool)(resources.GetObject("barItem28.Visible")));
			// Clicking runs OnShowFeedBackWebPage; selection reaches the shared
			// OnMenuItemSelected.
			this.barItem28.Click += new System.EventHandler(this.OnShowFeedBackWebPage);
			this.barItem28.Selected += new System.EventHandler(this.OnMenuItemSelected);
			// 
			// parentBarItem11
			// 
			this.parentBarItem11.CategoryIndex = -1;
			// CategoryIndex -1 is set in code just above this line. This parent gets its
			// properties from resources but no event subscriptions at all in this method.
			this.parentBarItem11.CloseOnClick = ((bool)(resources.GetObject("parentBarItem11.CloseOnClick")));
			this.parentBarItem11.Enabled = ((bool)(resources.GetObject("parentBarItem11.Enabled")));
			this.parentBarItem11.ID = "Tasks";
			this.parentBarItem11.ImageIndex = ((int)(resources.GetObject("parentBarItem11.ImageIndex")));
			this.parentBarItem11.IsRecentlyUsedItem = ((bool)(resources.GetObject("parentBarItem11.IsRecentlyUsedItem")));
			this.parentBarItem11.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("parentBarItem11.PaintStyle")));
			this.parentBarItem11.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("parentBarItem11.ParentStyle")));
			this.parentBarItem11.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("parentBarItem11.Shortcut")));
			this.parentBarItem11.ShortcutText = resources.GetString("parentBarItem11.ShortcutText");
			this.parentBarItem11.Text = resources.GetString("parentBarItem11.Text");
			this.parentBarItem11.Tooltip = resources.GetString("parentBarItem11.Tooltip");
			// Its UsePartialMenus and CloseOnClick come from resources, the same way as
			// parentBarItem16.
			this.parentBarItem11.UsePartialMenus = ((bool)(resources.GetObject("parentBarItem11.UsePartialMenus")));
			this.parentBarItem11.Visible = ((bool)(resources.GetObject("parentBarItem11.Visible")));
			// 
			// barItem2
			// 
			this.barItem2.CategoryIndex = 15;
			// Category 15 is used only by this item here. Like parentBarItem11, barItem2
			// subscribes to neither Click nor Selected in this method.
			this.barItem2.Enabled = ((bool)(resources.GetObject("barItem2.Enabled")));
			this.barItem2.ID = "Bar...";
			this.barItem2.ImageIndex = ((int)(resources.GetObject("barItem2.ImageIndex")));
			this.barItem2.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItem2.IsRecentlyUsedItem")));
			this.barItem2.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItem2.PaintStyle")));
			this.barItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItem2.Shortcut")));
			this.barItem2.ShortcutText = resources.GetString("barItem2.ShortcutText");
			this.barItem2.Text = resources.GetString("barItem2.Text");
			this.barItem2.Tooltip = resources.GetString("barItem2.Tooltip");
			this.barItem2.Visible = ((bool)(resources.GetObject("barItem2.Visible")));
			// 
			// MainForm
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			// The form-level block reads layout and appearance from the "$this." keys of the same
			// resource set. Value-type keys such as Anchor, Dock and sizes must exist, because
			// each is unboxed.
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			// AutoScaleBaseSize works together with the Font read below in WinForms' font-based
			// form scaling. Both come from resources, so a culture can change them as a pair.
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			// BackgroundImage is a reference-type cast. A missing key simply leaves the image null
			// instead of throwing, unlike the value-type reads around it.
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			// Set in code: with CausesValidation false, focus moving to this form does not raise
			// validation events on the control that loses focus.
			this.CausesValidation = false;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			// Icon, like BackgroundImage, is a reference cast, so a missing resource yields null
			// rather than an exception.
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			// IsMdiContainer is fixed to true in code. This makes the form a host for MDI child
			// windows regardless of the resource values.
			this.IsMdiContainer = true;
			// With KeyPreview true, the form receives key events before the focused control.
			// Form-level key handlers therefore see keystrokes first.
			this.KeyPreview = true;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			// MaximumSize and MinimumSize bound the size that the resource-supplied ClientSize and
			// later user resizing can take.
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			// Name comes from the constant MAINFORM_TAG rather than from resources, so it stays
			// the same in every culture.
			this.Name = MAINFORM_TAG;
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			// The window title is the "$this.Text" resource string, so it follows the current UI
			// culture.
			this.Text = resources.GetString("$this.Text");
			// Visible is read from resources like the other form properties.
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			// OnLoad is attached before the EndInit calls that close this method. After those
			// calls, dockingManager and then barManager finish initializing with all bars, items
			// and form settings applied above.
			this.Load += new System.EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)(this.dockingManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
		}
		#endregion
	}
}
