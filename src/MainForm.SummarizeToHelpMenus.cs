/*
 * Sets up Syncfusion XP menu items held in fields of the main form, plus the bar2 toolbar. A
 * ResourceManager tied to the MainForm type supplies each item's localized state, text, tooltip,
 * shortcut, image index and paint style, while IDs, category numbers and a few flags are literals.
 * Parents receive their children through Items.AddRange, whose array order sets each submenu's
 * layout, and separator positions are indexes into those lists. Click goes to one handler per
 * command and Selected to the shared OnMenuItemSelected. Every field must already exist, and the
 * method should run once, since subscriptions and additions accumulate.
 */
using System;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace GARRETRA.EG.SEGuide
{
	public partial class MainForm : System.Windows.Forms.Form, IDataModelFactory
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Runs top to bottom with no branches or loops, one block per item, so a failed lookup
		/// stops configuration at that point and leaves every later property and block unset; for
		/// example, if the mnuSummarize.ImageIndex entry were absent, nothing from that line onward
		/// would be applied. No item is constructed here: every field touched, including ilBlank,
		/// barManager and the file and edit items placed on bar2, must already hold an instance or
		/// the first member access throws NullReferenceException. A second call would subscribe
		/// each Click and Selected handler again, so one click would run its command twice, and
		/// would append duplicate children and separator indexes.
		/// </summary>
		private void InitializeSummarizeToHelpMenus()
		{
            // The manager finds its resources through MainForm's type, so every key below must
            // exist in the resource set built for that form. Each lookup uses the current UI
            // culture at the moment of the call, so labels, tooltips and shortcut texts are fixed
            // when this method runs; changing the culture afterwards does not relabel these items.
            // Keys are built as field name, a dot, then property name, so renaming a field also
            // means renaming its keys in every culture's resource file.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            // 
            // mnuSummarize
            // 
            this.mnuSummarize.Enabled = ((bool)(resources.GetObject("mnuSummarize.Enabled")));
            // ID is assigned from a literal, not from resources, so it stays identical in every
            // culture while Text and Tooltip vary; every item in this method follows that split.
            // IDs do not always echo the field name: mnuGraph gets Graph_1, mnuCube gets OLAP and
            // parentBarItem15 gets Window, so trace an item by its field rather than by its ID.
            // All IDs assigned in this method are distinct strings.
            this.mnuSummarize.ID = "Summarize";
            // GetObject returns object and the cast unboxes it, so the entry must hold a boxed
            // int. When a key is missing, GetObject returns null and the unboxing throws
            // NullReferenceException; an entry of another type, such as a string, throws
            // InvalidCastException. The same rule applies to every bool, int and enum cast in this
            // method, which makes each of these keys mandatory for every item rather than
            // optional.
            this.mnuSummarize.ImageIndex = ((int)(resources.GetObject("mnuSummarize.ImageIndex")));
            // IsRecentlyUsedItem on each item and UsePartialMenus on its parent are both resource
            // values, so both can be changed in the resource file without touching code, and a
            // localized resource file can override either of them for its own culture.
            this.mnuSummarize.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuSummarize.IsRecentlyUsedItem")));
            // The enum casts unbox too: the runtime accepts a boxed PaintStyle or a boxed value of
            // its underlying integer type, but anything else, a string included, throws
            // InvalidCastException here. The same holds for ParentStyle on the next line and for
            // Shortcut after it.
            this.mnuSummarize.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuSummarize.PaintStyle")));
            this.mnuSummarize.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuSummarize.ParentStyle")));
            // Shortcut and ShortcutText come from separate keys and nothing here derives one from
            // the other, so the key combination bound to the item and the text shown beside it
            // agree only if both resource entries are edited together. Nothing in this method
            // keeps two items from being given the same Shortcut value.
            this.mnuSummarize.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuSummarize.Shortcut")));
            // GetString, unlike the casts, does not throw for a missing key; it returns null and
            // that null is assigned, so a lost text key fails quietly instead of stopping the
            // method.
            this.mnuSummarize.ShortcutText = resources.GetString("mnuSummarize.ShortcutText");
            this.mnuSummarize.Text = resources.GetString("mnuSummarize.Text");
            this.mnuSummarize.Tooltip = resources.GetString("mnuSummarize.Tooltip");
            this.mnuSummarize.UsePartialMenus = ((bool)(resources.GetObject("mnuSummarize.UsePartialMenus")));
            // Visible and Enabled are only starting values taken from resources; an item can be
            // hidden or disabled at startup by editing the resource file alone, and any later
            // assignment to these properties replaces what is set here.
            this.mnuSummarize.Visible = ((bool)(resources.GetObject("mnuSummarize.Visible")));
            // 
            // mnuGraph
            // 
            this.mnuGraph.CategoryIndex = 15;
            // CloseOnClick is set on mnuGraph, mnuAnalyze and on each item that is given children
            // in this method, but on no leaf item and not on mnuSummarize, so those keep the
            // library's default. A new parent added here would need its own CloseOnClick resource
            // key to be configured the same way as its siblings.
            this.mnuGraph.CloseOnClick = ((bool)(resources.GetObject("mnuGraph.CloseOnClick")));
            // Customizable is a literal false, set in this method only on mnuGraph and mnuAnalyze;
            // because it is not read from resources, no culture-specific resource file can turn
            // customization back on for these two items.
            this.mnuGraph.Customizable = false;
            this.mnuGraph.Enabled = ((bool)(resources.GetObject("mnuGraph.Enabled")));
            this.mnuGraph.ID = "Graph_1";
            this.mnuGraph.ImageIndex = ((int)(resources.GetObject("mnuGraph.ImageIndex")));
            this.mnuGraph.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuGraph.IsRecentlyUsedItem")));
            this.mnuGraph.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuGraph.PaintStyle")));
            this.mnuGraph.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuGraph.ParentStyle")));
            this.mnuGraph.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuGraph.Shortcut")));
            this.mnuGraph.ShortcutText = resources.GetString("mnuGraph.ShortcutText");
            this.mnuGraph.Text = resources.GetString("mnuGraph.Text");
            this.mnuGraph.Tooltip = resources.GetString("mnuGraph.Tooltip");
            this.mnuGraph.UsePartialMenus = ((bool)(resources.GetObject("mnuGraph.UsePartialMenus")));
            this.mnuGraph.Visible = ((bool)(resources.GetObject("mnuGraph.Visible")));
            // 
            // mnuAnalyze
            // 
            this.mnuAnalyze.CategoryIndex = 17;
            this.mnuAnalyze.CloseOnClick = ((bool)(resources.GetObject("mnuAnalyze.CloseOnClick")));
            this.mnuAnalyze.Customizable = false;
            this.mnuAnalyze.Enabled = ((bool)(resources.GetObject("mnuAnalyze.Enabled")));
            // Neither mnuAnalyze nor mnuGraph is given children, a Click handler or a Selected
            // handler in this method, so whatever sub-items or behaviour they carry is not set up
            // here; only their appearance and starting state are.
            this.mnuAnalyze.ID = "Analyze";
            this.mnuAnalyze.ImageIndex = ((int)(resources.GetObject("mnuAnalyze.ImageIndex")));
            this.mnuAnalyze.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuAnalyze.IsRecentlyUsedItem")));
            this.mnuAnalyze.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuAnalyze.PaintStyle")));
            this.mnuAnalyze.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuAnalyze.ParentStyle")));
            this.mnuAnalyze.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuAnalyze.Shortcut")));
            this.mnuAnalyze.ShortcutText = resources.GetString("mnuAnalyze.ShortcutText");
            this.mnuAnalyze.Text = resources.GetString("mnuAnalyze.Text");
            this.mnuAnalyze.Tooltip = resources.GetString("mnuAnalyze.Tooltip");
            this.mnuAnalyze.UsePartialMenus = ((bool)(resources.GetObject("mnuAnalyze.UsePartialMenus")));
            this.mnuAnalyze.Visible = ((bool)(resources.GetObject("mnuAnalyze.Visible")));
            // 
            // mnuCube
            // 
            this.mnuCube.CategoryIndex = 5;
            // CategoryIndex, set by the literal just above, is shared within each group configured
            // here: 5 for mnuCube and its whole tree, 6 for mnuTools and its four children, 7 for
            // parentBarItem15 and its five children, 8 for mnuHelp and everything under it.
            // mnuToolsAddinManager also uses 6 although its parent mnuAddIn uses 18, mnuGraph and
            // mnuAnalyze use 15 and 17, and mnuSummarize sets none.
            this.mnuCube.CloseOnClick = ((bool)(resources.GetObject("mnuCube.CloseOnClick")));
            this.mnuCube.Enabled = ((bool)(resources.GetObject("mnuCube.Enabled")));
            this.mnuCube.ID = "OLAP";
            this.mnuCube.ImageIndex = ((int)(resources.GetObject("mnuCube.ImageIndex")));
            this.mnuCube.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCube.IsRecentlyUsedItem")));
            // Items.AddRange fixes the order of mnuCube's eleven children; one of them,
            // parentBarItem2, is a parent in its own right and opens a nested two-item submenu.
            // The children are added before their own blocks below set their properties, which
            // works because the collection holds references to those same objects, so later
            // assignments still reach the items already in the menu. mnuCubeViewDesigner and
            // mnuCubeViewMDX are direct children of mnuCube, not of parentBarItem2, despite their
            // names.
            this.mnuCube.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuCubeDrillUp,
            this.mnuCubeDrillDown,
            this.mnuCubeExpand,
            this.mnuCubeCollapse,
            this.mnuCubePivot,
            this.mnuCubeCreateMeasure,
            this.mnuCubeBookmark,
            this.mnuCubeFilter,
            this.parentBarItem2,
            this.mnuCubeViewDesigner,
            this.mnuCubeViewMDX});
            this.mnuCube.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCube.PaintStyle")));
            this.mnuCube.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuCube.ParentStyle")));
            // The two separator positions are read from keys that differ only by a trailing 1, and
            // they are indexes into the Items list just filled. Inserting, removing or reordering
            // a child shifts every later index, so these resource values have to change together
            // with the array or the dividers fall between different items. AddRange appends, so
            // any index already in the collection stays there alongside the new ones.
            this.mnuCube.SeparatorIndices.AddRange(new int[] {
            ((int)(resources.GetObject("mnuCube.SeparatorIndices.SeparatorIndices"))),
            ((int)(resources.GetObject("mnuCube.SeparatorIndices.SeparatorIndices1")))});
            this.mnuCube.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCube.Shortcut")));
            this.mnuCube.ShortcutText = resources.GetString("mnuCube.ShortcutText");
            this.mnuCube.Text = resources.GetString("mnuCube.Text");
            this.mnuCube.Tooltip = resources.GetString("mnuCube.Tooltip");
            this.mnuCube.UsePartialMenus = ((bool)(resources.GetObject("mnuCube.UsePartialMenus")));
            this.mnuCube.Visible = ((bool)(resources.GetObject("mnuCube.Visible")));
            // Selected is routed to the shared OnMenuItemSelected, which every item in the cube
            // tree, mnuAddIn and its child, the Tools and Help trees and the four window commands
            // also subscribe to. A handler shared like this can tell the items apart only through
            // its sender argument. Click, by contrast, gets a dedicated handler per command.
            this.mnuCube.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubeDrillUp
            // 
            this.mnuCubeDrillUp.CategoryIndex = 5;
            // ParentStyle and UsePartialMenus are not set on leaf items like this one; in this
            // method they appear only on mnuSummarize, mnuGraph, mnuAnalyze and the items given
            // children, so leaves rely on the library's defaults for both.
            this.mnuCubeDrillUp.Enabled = ((bool)(resources.GetObject("mnuCubeDrillUp.Enabled")));
            this.mnuCubeDrillUp.ID = "CubeDrillUp";
            this.mnuCubeDrillUp.ImageIndex = ((int)(resources.GetObject("mnuCubeDrillUp.ImageIndex")));
            this.mnuCubeDrillUp.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeDrillUp.IsRecentlyUsedItem")));
            this.mnuCubeDrillUp.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeDrillUp.PaintStyle")));
            this.mnuCubeDrillUp.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeDrillUp.Shortcut")));
            this.mnuCubeDrillUp.ShortcutText = resources.GetString("mnuCubeDrillUp.ShortcutText");
            this.mnuCubeDrillUp.Text = resources.GetString("mnuCubeDrillUp.Text");
            this.mnuCubeDrillUp.Tooltip = resources.GetString("mnuCubeDrillUp.Tooltip");
            this.mnuCubeDrillUp.Visible = ((bool)(resources.GetObject("mnuCubeDrillUp.Visible")));
            // Click and Selected are separate subscriptions: the command in OnCubeDrillUp runs
            // only on Click, and detaching one handler later leaves the other attached.
            this.mnuCubeDrillUp.Click += new System.EventHandler(this.OnCubeDrillUp);
            this.mnuCubeDrillUp.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubeDrillDown
            // 
            this.mnuCubeDrillDown.CategoryIndex = 5;
            this.mnuCubeDrillDown.Enabled = ((bool)(resources.GetObject("mnuCubeDrillDown.Enabled")));
            this.mnuCubeDrillDown.ID = "CubeDrillDown";
            this.mnuCubeDrillDown.ImageIndex = ((int)(resources.GetObject("mnuCubeDrillDown.ImageIndex")));
            this.mnuCubeDrillDown.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeDrillDown.IsRecentlyUsedItem")));
            this.mnuCubeDrillDown.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeDrillDown.PaintStyle")));
            this.mnuCubeDrillDown.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeDrillDown.Shortcut")));
            this.mnuCubeDrillDown.ShortcutText = resources.GetString("mnuCubeDrillDown.ShortcutText");
            this.mnuCubeDrillDown.Text = resources.GetString("mnuCubeDrillDown.Text");
            this.mnuCubeDrillDown.Tooltip = resources.GetString("mnuCubeDrillDown.Tooltip");
            this.mnuCubeDrillDown.Visible = ((bool)(resources.GetObject("mnuCubeDrillDown.Visible")));
            // Handler names mostly mirror the field, as with OnCubeDrillDown here; the exceptions
            // are mnuCubeFilter, which runs OnCubeCreateFilter, mnuCubeViewDesigner, which runs
            // OnCubeLayout, and the Tools and Help leaves, whose handlers begin with OnShow or
            // OnTools. Follow a command by its handler name, not by its field name.
            this.mnuCubeDrillDown.Click += new System.EventHandler(this.OnCubeDrillDown);
            this.mnuCubeDrillDown.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubeExpand
            // 
            this.mnuCubeExpand.CategoryIndex = 5;
            this.mnuCubeExpand.Enabled = ((bool)(resources.GetObject("mnuCubeExpand.Enabled")));
            this.mnuCubeExpand.ID = "CubeExpand";
            this.mnuCubeExpand.ImageIndex = ((int)(resources.GetObject("mnuCubeExpand.ImageIndex")));
            this.mnuCubeExpand.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeExpand.IsRecentlyUsedItem")));
            this.mnuCubeExpand.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeExpand.PaintStyle")));
            this.mnuCubeExpand.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeExpand.Shortcut")));
            this.mnuCubeExpand.ShortcutText = resources.GetString("mnuCubeExpand.ShortcutText");
            this.mnuCubeExpand.Text = resources.GetString("mnuCubeExpand.Text");
            this.mnuCubeExpand.Tooltip = resources.GetString("mnuCubeExpand.Tooltip");
            this.mnuCubeExpand.Visible = ((bool)(resources.GetObject("mnuCubeExpand.Visible")));
            // Expand and Collapse are separate commands with separate handlers, OnCubeExpand and
            // OnCubeCollapse, and each reads Enabled from its own key, so one can start enabled
            // while the other starts disabled.
            this.mnuCubeExpand.Click += new System.EventHandler(this.OnCubeExpand);
            this.mnuCubeExpand.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubeCollapse
            // 
            this.mnuCubeCollapse.CategoryIndex = 5;
            this.mnuCubeCollapse.Enabled = ((bool)(resources.GetObject("mnuCubeCollapse.Enabled")));
            this.mnuCubeCollapse.ID = "CubeCollapse";
            this.mnuCubeCollapse.ImageIndex = ((int)(resources.GetObject("mnuCubeCollapse.ImageIndex")));
            this.mnuCubeCollapse.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeCollapse.IsRecentlyUsedItem")));
            this.mnuCubeCollapse.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeCollapse.PaintStyle")));
            this.mnuCubeCollapse.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeCollapse.Shortcut")));
            this.mnuCubeCollapse.ShortcutText = resources.GetString("mnuCubeCollapse.ShortcutText");
            this.mnuCubeCollapse.Text = resources.GetString("mnuCubeCollapse.Text");
            this.mnuCubeCollapse.Tooltip = resources.GetString("mnuCubeCollapse.Tooltip");
            this.mnuCubeCollapse.Visible = ((bool)(resources.GetObject("mnuCubeCollapse.Visible")));
            this.mnuCubeCollapse.Click += new System.EventHandler(this.OnCubeCollapse);
            this.mnuCubeCollapse.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubePivot
            // 
            this.mnuCubePivot.CategoryIndex = 5;
            this.mnuCubePivot.Enabled = ((bool)(resources.GetObject("mnuCubePivot.Enabled")));
            this.mnuCubePivot.ID = "CubePivot";
            this.mnuCubePivot.ImageIndex = ((int)(resources.GetObject("mnuCubePivot.ImageIndex")));
            this.mnuCubePivot.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubePivot.IsRecentlyUsedItem")));
            this.mnuCubePivot.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubePivot.PaintStyle")));
            this.mnuCubePivot.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubePivot.Shortcut")));
            this.mnuCubePivot.ShortcutText = resources.GetString("mnuCubePivot.ShortcutText");
            this.mnuCubePivot.Text = resources.GetString("mnuCubePivot.Text");
            this.mnuCubePivot.Tooltip = resources.GetString("mnuCubePivot.Tooltip");
            this.mnuCubePivot.Visible = ((bool)(resources.GetObject("mnuCubePivot.Visible")));
            this.mnuCubePivot.Click += new System.EventHandler(this.OnCubePivot);
            this.mnuCubePivot.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubeCreateMeasure
            // 
            this.mnuCubeCreateMeasure.CategoryIndex = 5;
            this.mnuCubeCreateMeasure.Enabled = ((bool)(resources.GetObject("mnuCubeCreateMeasure.Enabled")));
            this.mnuCubeCreateMeasure.ID = "CubeCreateMeasure";
            this.mnuCubeCreateMeasure.ImageIndex = ((int)(resources.GetObject("mnuCubeCreateMeasure.ImageIndex")));
            this.mnuCubeCreateMeasure.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeCreateMeasure.IsRecentlyUsedItem")));
            this.mnuCubeCreateMeasure.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeCreateMeasure.PaintStyle")));
            this.mnuCubeCreateMeasure.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeCreateMeasure.Shortcut")));
            this.mnuCubeCreateMeasure.ShortcutText = resources.GetString("mnuCubeCreateMeasure.ShortcutText");
            // For example, with the UI culture set to fr-CA, this label is looked up first in the
            // fr-CA resources, then in the neutral fr resources, then in the form's default
            // resources; the first set that contains mnuCubeCreateMeasure.Text supplies the value.
            // Every GetString and GetObject call in this method follows the same fallback, so a
            // culture file only needs the entries it changes.
            this.mnuCubeCreateMeasure.Text = resources.GetString("mnuCubeCreateMeasure.Text");
            this.mnuCubeCreateMeasure.Tooltip = resources.GetString("mnuCubeCreateMeasure.Tooltip");
            this.mnuCubeCreateMeasure.Visible = ((bool)(resources.GetObject("mnuCubeCreateMeasure.Visible")));
            this.mnuCubeCreateMeasure.Click += new System.EventHandler(this.OnCubeCreateMeasure);
            this.mnuCubeCreateMeasure.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubeBookmark
            // 
            this.mnuCubeBookmark.CategoryIndex = 5;
            this.mnuCubeBookmark.Enabled = ((bool)(resources.GetObject("mnuCubeBookmark.Enabled")));
            this.mnuCubeBookmark.ID = "CubeBookmark";
            this.mnuCubeBookmark.ImageIndex = ((int)(resources.GetObject("mnuCubeBookmark.ImageIndex")));
            this.mnuCubeBookmark.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeBookmark.IsRecentlyUsedItem")));
            this.mnuCubeBookmark.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeBookmark.PaintStyle")));
            this.mnuCubeBookmark.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeBookmark.Shortcut")));
            this.mnuCubeBookmark.ShortcutText = resources.GetString("mnuCubeBookmark.ShortcutText");
            this.mnuCubeBookmark.Text = resources.GetString("mnuCubeBookmark.Text");
            this.mnuCubeBookmark.Tooltip = resources.GetString("mnuCubeBookmark.Tooltip");
            this.mnuCubeBookmark.Visible = ((bool)(resources.GetObject("mnuCubeBookmark.Visible")));
            this.mnuCubeBookmark.Click += new System.EventHandler(this.OnCubeBookmark);
            this.mnuCubeBookmark.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubeFilter
            // 
            this.mnuCubeFilter.CategoryIndex = 5;
            this.mnuCubeFilter.Enabled = ((bool)(resources.GetObject("mnuCubeFilter.Enabled")));
            this.mnuCubeFilter.ID = "CubeFilter";
            this.mnuCubeFilter.ImageIndex = ((int)(resources.GetObject("mnuCubeFilter.ImageIndex")));
            this.mnuCubeFilter.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeFilter.IsRecentlyUsedItem")));
            this.mnuCubeFilter.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeFilter.PaintStyle")));
            this.mnuCubeFilter.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeFilter.Shortcut")));
            this.mnuCubeFilter.ShortcutText = resources.GetString("mnuCubeFilter.ShortcutText");
            this.mnuCubeFilter.Text = resources.GetString("mnuCubeFilter.Text");
            this.mnuCubeFilter.Tooltip = resources.GetString("mnuCubeFilter.Tooltip");
            this.mnuCubeFilter.Visible = ((bool)(resources.GetObject("mnuCubeFilter.Visible")));
            // mnuCubeFilter's Click runs OnCubeCreateFilter, whose name differs from the field's,
            // so changing what the filter command does means changing that method.
            this.mnuCubeFilter.Click += new System.EventHandler(this.OnCubeCreateFilter);
            this.mnuCubeFilter.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // parentBarItem2
            // 
            this.parentBarItem2.CategoryIndex = 5;
            this.parentBarItem2.CloseOnClick = ((bool)(resources.GetObject("parentBarItem2.CloseOnClick")));
            this.parentBarItem2.Enabled = ((bool)(resources.GetObject("parentBarItem2.Enabled")));
            this.parentBarItem2.ID = "View_1";
            this.parentBarItem2.ImageIndex = ((int)(resources.GetObject("parentBarItem2.ImageIndex")));
            this.parentBarItem2.IsRecentlyUsedItem = ((bool)(resources.GetObject("parentBarItem2.IsRecentlyUsedItem")));
            // parentBarItem2 is already an entry in mnuCube's list, so filling its Items builds a
            // second menu level: mnuCube, then this item with ID View_1, then mnuCubeViewGraph and
            // mnuCubeViewManager in that order. In this method those two children are placed
            // nowhere else.
            this.parentBarItem2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuCubeViewGraph,
            this.mnuCubeViewManager});
            this.parentBarItem2.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("parentBarItem2.PaintStyle")));
            this.parentBarItem2.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("parentBarItem2.ParentStyle")));
            this.parentBarItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("parentBarItem2.Shortcut")));
            this.parentBarItem2.ShortcutText = resources.GetString("parentBarItem2.ShortcutText");
            this.parentBarItem2.Text = resources.GetString("parentBarItem2.Text");
            this.parentBarItem2.Tooltip = resources.GetString("parentBarItem2.Tooltip");
            this.parentBarItem2.UsePartialMenus = ((bool)(resources.GetObject("parentBarItem2.UsePartialMenus")));
            this.parentBarItem2.Visible = ((bool)(resources.GetObject("parentBarItem2.Visible")));
            // The nested parent subscribes to the shared Selected handler like the other parents
            // but takes no Click handler; the commands sit on its two children.
            this.parentBarItem2.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubeViewGraph
            // 
            this.mnuCubeViewGraph.CategoryIndex = 5;
            this.mnuCubeViewGraph.Enabled = ((bool)(resources.GetObject("mnuCubeViewGraph.Enabled")));
            this.mnuCubeViewGraph.ID = "CubeViewGraph";
            this.mnuCubeViewGraph.ImageIndex = ((int)(resources.GetObject("mnuCubeViewGraph.ImageIndex")));
            this.mnuCubeViewGraph.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeViewGraph.IsRecentlyUsedItem")));
            this.mnuCubeViewGraph.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeViewGraph.PaintStyle")));
            this.mnuCubeViewGraph.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeViewGraph.Shortcut")));
            this.mnuCubeViewGraph.ShortcutText = resources.GetString("mnuCubeViewGraph.ShortcutText");
            this.mnuCubeViewGraph.Text = resources.GetString("mnuCubeViewGraph.Text");
            this.mnuCubeViewGraph.Tooltip = resources.GetString("mnuCubeViewGraph.Tooltip");
            this.mnuCubeViewGraph.Visible = ((bool)(resources.GetObject("mnuCubeViewGraph.Visible")));
            // mnuCubeViewGraph and mnuCubeViewManager sit one level deeper than the other cube
            // commands, under parentBarItem2, yet keep the cube tree's category value and the
            // shared Selected handler.
            this.mnuCubeViewGraph.Click += new System.EventHandler(this.OnCubeViewGraph);
            this.mnuCubeViewGraph.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubeViewManager
            // 
            this.mnuCubeViewManager.CategoryIndex = 5;
            this.mnuCubeViewManager.Enabled = ((bool)(resources.GetObject("mnuCubeViewManager.Enabled")));
            this.mnuCubeViewManager.ID = "CubeViewManager";
            this.mnuCubeViewManager.ImageIndex = ((int)(resources.GetObject("mnuCubeViewManager.ImageIndex")));
            this.mnuCubeViewManager.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeViewManager.IsRecentlyUsedItem")));
            this.mnuCubeViewManager.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeViewManager.PaintStyle")));
            this.mnuCubeViewManager.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeViewManager.Shortcut")));
            this.mnuCubeViewManager.ShortcutText = resources.GetString("mnuCubeViewManager.ShortcutText");
            this.mnuCubeViewManager.Text = resources.GetString("mnuCubeViewManager.Text");
            this.mnuCubeViewManager.Tooltip = resources.GetString("mnuCubeViewManager.Tooltip");
            this.mnuCubeViewManager.Visible = ((bool)(resources.GetObject("mnuCubeViewManager.Visible")));
            this.mnuCubeViewManager.Click += new System.EventHandler(this.OnCubeViewManager);
            this.mnuCubeViewManager.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubeViewDesigner
            // 
            this.mnuCubeViewDesigner.CategoryIndex = 5;
            this.mnuCubeViewDesigner.Enabled = ((bool)(resources.GetObject("mnuCubeViewDesigner.Enabled")));
            this.mnuCubeViewDesigner.ID = "CubeViewDesigner";
            this.mnuCubeViewDesigner.ImageIndex = ((int)(resources.GetObject("mnuCubeViewDesigner.ImageIndex")));
            this.mnuCubeViewDesigner.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeViewDesigner.IsRecentlyUsedItem")));
            this.mnuCubeViewDesigner.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeViewDesigner.PaintStyle")));
            this.mnuCubeViewDesigner.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeViewDesigner.Shortcut")));
            this.mnuCubeViewDesigner.ShortcutText = resources.GetString("mnuCubeViewDesigner.ShortcutText");
            this.mnuCubeViewDesigner.Text = resources.GetString("mnuCubeViewDesigner.Text");
            this.mnuCubeViewDesigner.Tooltip = resources.GetString("mnuCubeViewDesigner.Tooltip");
            this.mnuCubeViewDesigner.Visible = ((bool)(resources.GetObject("mnuCubeViewDesigner.Visible")));
            // mnuCubeViewDesigner's Click runs OnCubeLayout, another case where handler name and
            // field name differ.
            this.mnuCubeViewDesigner.Click += new System.EventHandler(this.OnCubeLayout);
            this.mnuCubeViewDesigner.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuCubeViewMDX
            // 
            this.mnuCubeViewMDX.CategoryIndex = 5;
            this.mnuCubeViewMDX.Enabled = ((bool)(resources.GetObject("mnuCubeViewMDX.Enabled")));
            this.mnuCubeViewMDX.ID = "CubeViewMDX";
            this.mnuCubeViewMDX.ImageIndex = ((int)(resources.GetObject("mnuCubeViewMDX.ImageIndex")));
            this.mnuCubeViewMDX.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuCubeViewMDX.IsRecentlyUsedItem")));
            this.mnuCubeViewMDX.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuCubeViewMDX.PaintStyle")));
            this.mnuCubeViewMDX.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCubeViewMDX.Shortcut")));
            this.mnuCubeViewMDX.ShortcutText = resources.GetString("mnuCubeViewMDX.ShortcutText");
            this.mnuCubeViewMDX.Text = resources.GetString("mnuCubeViewMDX.Text");
            this.mnuCubeViewMDX.Tooltip = resources.GetString("mnuCubeViewMDX.Tooltip");
            this.mnuCubeViewMDX.Visible = ((bool)(resources.GetObject("mnuCubeViewMDX.Visible")));
            this.mnuCubeViewMDX.Click += new System.EventHandler(this.OnCubeViewMDX);
            this.mnuCubeViewMDX.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuAddIn
            // 
            this.mnuAddIn.CategoryIndex = 18;
            this.mnuAddIn.CloseOnClick = ((bool)(resources.GetObject("mnuAddIn.CloseOnClick")));
            this.mnuAddIn.Enabled = ((bool)(resources.GetObject("mnuAddIn.Enabled")));
            // IDs are not limited to identifier characters: Add-In contains a hyphen, and Addin
            // Manager, Schedule Project and Window List contain spaces, so any code comparing IDs
            // has to use these exact strings.
            this.mnuAddIn.ID = "Add-In";
            this.mnuAddIn.ImageIndex = ((int)(resources.GetObject("mnuAddIn.ImageIndex")));
            this.mnuAddIn.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuAddIn.IsRecentlyUsedItem")));
            // mnuAddIn holds a single child, mnuToolsAddinManager, and reads no SeparatorIndices,
            // unlike mnuCube, mnuTools, parentBarItem15, mnuHelp and parentBarItem10.
            this.mnuAddIn.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuToolsAddinManager});
            this.mnuAddIn.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuAddIn.PaintStyle")));
            this.mnuAddIn.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuAddIn.ParentStyle")));
            this.mnuAddIn.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuAddIn.Shortcut")));
            this.mnuAddIn.ShortcutText = resources.GetString("mnuAddIn.ShortcutText");
            this.mnuAddIn.Text = resources.GetString("mnuAddIn.Text");
            this.mnuAddIn.Tooltip = resources.GetString("mnuAddIn.Tooltip");
            this.mnuAddIn.UsePartialMenus = ((bool)(resources.GetObject("mnuAddIn.UsePartialMenus")));
            this.mnuAddIn.Visible = ((bool)(resources.GetObject("mnuAddIn.Visible")));
            this.mnuAddIn.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuToolsAddinManager
            // 
            this.mnuToolsAddinManager.CategoryIndex = 6;
            this.mnuToolsAddinManager.Enabled = ((bool)(resources.GetObject("mnuToolsAddinManager.Enabled")));
            this.mnuToolsAddinManager.ID = "Addin Manager";
            this.mnuToolsAddinManager.ImageIndex = ((int)(resources.GetObject("mnuToolsAddinManager.ImageIndex")));
            this.mnuToolsAddinManager.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuToolsAddinManager.IsRecentlyUsedItem")));
            this.mnuToolsAddinManager.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuToolsAddinManager.PaintStyle")));
            this.mnuToolsAddinManager.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuToolsAddinManager.Shortcut")));
            this.mnuToolsAddinManager.ShortcutText = resources.GetString("mnuToolsAddinManager.ShortcutText");
            this.mnuToolsAddinManager.Text = resources.GetString("mnuToolsAddinManager.Text");
            this.mnuToolsAddinManager.Tooltip = resources.GetString("mnuToolsAddinManager.Tooltip");
            this.mnuToolsAddinManager.Visible = ((bool)(resources.GetObject("mnuToolsAddinManager.Visible")));
            this.mnuToolsAddinManager.Click += new System.EventHandler(this.OnToolsAddinManager);
            this.mnuToolsAddinManager.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuTools
            // 
            this.mnuTools.CategoryIndex = 6;
            this.mnuTools.CloseOnClick = ((bool)(resources.GetObject("mnuTools.CloseOnClick")));
            this.mnuTools.Enabled = ((bool)(resources.GetObject("mnuTools.Enabled")));
            this.mnuTools.ID = "Tools";
            this.mnuTools.ImageIndex = ((int)(resources.GetObject("mnuTools.ImageIndex")));
            this.mnuTools.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuTools.IsRecentlyUsedItem")));
            // mnuTools lists four children; their menu position comes from this array order,
            // document builder, style manager, project schedule, options, not from the order of
            // the blocks below.
            this.mnuTools.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuToolsDocBuilder,
            this.mnuToolsStyleManager,
            this.mnuToolsScheduleProject,
            this.mnuToolsOptions});
            this.mnuTools.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuTools.PaintStyle")));
            this.mnuTools.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuTools.ParentStyle")));
            // mnuTools reads only one separator index, from a key without the trailing 1, so its
            // four entries get a single divider at a position kept in resources.
            this.mnuTools.SeparatorIndices.AddRange(new int[] {
            ((int)(resources.GetObject("mnuTools.SeparatorIndices.SeparatorIndices")))});
            this.mnuTools.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuTools.Shortcut")));
            this.mnuTools.ShortcutText = resources.GetString("mnuTools.ShortcutText");
            this.mnuTools.Text = resources.GetString("mnuTools.Text");
            this.mnuTools.Tooltip = resources.GetString("mnuTools.Tooltip");
            this.mnuTools.UsePartialMenus = ((bool)(resources.GetObject("mnuTools.UsePartialMenus")));
            this.mnuTools.Visible = ((bool)(resources.GetObject("mnuTools.Visible")));
            this.mnuTools.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuToolsDocBuilder
            // 
            this.mnuToolsDocBuilder.CategoryIndex = 6;
            this.mnuToolsDocBuilder.Enabled = ((bool)(resources.GetObject("mnuToolsDocBuilder.Enabled")));
            this.mnuToolsDocBuilder.ID = "ToolsDocumentBuilder";
            this.mnuToolsDocBuilder.ImageIndex = ((int)(resources.GetObject("mnuToolsDocBuilder.ImageIndex")));
            this.mnuToolsDocBuilder.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuToolsDocBuilder.IsRecentlyUsedItem")));
            this.mnuToolsDocBuilder.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuToolsDocBuilder.PaintStyle")));
            this.mnuToolsDocBuilder.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuToolsDocBuilder.Shortcut")));
            this.mnuToolsDocBuilder.ShortcutText = resources.GetString("mnuToolsDocBuilder.ShortcutText");
            this.mnuToolsDocBuilder.Text = resources.GetString("mnuToolsDocBuilder.Text");
            this.mnuToolsDocBuilder.Tooltip = resources.GetString("mnuToolsDocBuilder.Tooltip");
            this.mnuToolsDocBuilder.Visible = ((bool)(resources.GetObject("mnuToolsDocBuilder.Visible")));
            this.mnuToolsDocBuilder.Click += new System.EventHandler(this.OnShowDocumentBuilderDialog);
            this.mnuToolsDocBuilder.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuToolsStyleManager
            // 
            this.mnuToolsStyleManager.CategoryIndex = 6;
            this.mnuToolsStyleManager.Enabled = ((bool)(resources.GetObject("mnuToolsStyleManager.Enabled")));
            this.mnuToolsStyleManager.ID = "ToolsStyleManager";
            this.mnuToolsStyleManager.ImageIndex = ((int)(resources.GetObject("mnuToolsStyleManager.ImageIndex")));
            // mnuToolsStyleManager is the only item in this method given image lists, both set to
            // ilBlank, so the ImageIndex read above selects from ilBlank; that field must already
            // be constructed when this line runs.
            this.mnuToolsStyleManager.ImageList = this.ilBlank;
            this.mnuToolsStyleManager.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuToolsStyleManager.IsRecentlyUsedItem")));
            // The large image list is the same ilBlank, so small and large display both draw from
            // one list with one index.
            this.mnuToolsStyleManager.LargeImageList = this.ilBlank;
            this.mnuToolsStyleManager.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuToolsStyleManager.PaintStyle")));
            this.mnuToolsStyleManager.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuToolsStyleManager.Shortcut")));
            this.mnuToolsStyleManager.ShortcutText = resources.GetString("mnuToolsStyleManager.ShortcutText");
            this.mnuToolsStyleManager.Text = resources.GetString("mnuToolsStyleManager.Text");
            this.mnuToolsStyleManager.Tooltip = resources.GetString("mnuToolsStyleManager.Tooltip");
            this.mnuToolsStyleManager.Visible = ((bool)(resources.GetObject("mnuToolsStyleManager.Visible")));
            this.mnuToolsStyleManager.Click += new System.EventHandler(this.OnShowStyleManagerDialog);
            this.mnuToolsStyleManager.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuToolsScheduleProject
            // 
            this.mnuToolsScheduleProject.CategoryIndex = 6;
            this.mnuToolsScheduleProject.Enabled = ((bool)(resources.GetObject("mnuToolsScheduleProject.Enabled")));
            this.mnuToolsScheduleProject.ID = "Schedule Project";
            this.mnuToolsScheduleProject.ImageIndex = ((int)(resources.GetObject("mnuToolsScheduleProject.ImageIndex")));
            this.mnuToolsScheduleProject.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuToolsScheduleProject.IsRecentlyUsedItem")));
            this.mnuToolsScheduleProject.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuToolsScheduleProject.PaintStyle")));
            this.mnuToolsScheduleProject.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuToolsScheduleProject.Shortcut")));
            this.mnuToolsScheduleProject.ShortcutText = resources.GetString("mnuToolsScheduleProject.ShortcutText");
            this.mnuToolsScheduleProject.Text = resources.GetString("mnuToolsScheduleProject.Text");
            this.mnuToolsScheduleProject.Tooltip = resources.GetString("mnuToolsScheduleProject.Tooltip");
            this.mnuToolsScheduleProject.Visible = ((bool)(resources.GetObject("mnuToolsScheduleProject.Visible")));
            // mnuToolsScheduleProject's Click runs OnToolsScheduleProject; its ID, Schedule
            // Project, is the only Tools ID containing a space.
            this.mnuToolsScheduleProject.Click += new System.EventHandler(this.OnToolsScheduleProject);
            this.mnuToolsScheduleProject.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuToolsOptions
            // 
            this.mnuToolsOptions.CategoryIndex = 6;
            this.mnuToolsOptions.Enabled = ((bool)(resources.GetObject("mnuToolsOptions.Enabled")));
            this.mnuToolsOptions.ID = "ToolsOptions";
            this.mnuToolsOptions.ImageIndex = ((int)(resources.GetObject("mnuToolsOptions.ImageIndex")));
            this.mnuToolsOptions.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuToolsOptions.IsRecentlyUsedItem")));
            this.mnuToolsOptions.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuToolsOptions.PaintStyle")));
            this.mnuToolsOptions.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuToolsOptions.Shortcut")));
            this.mnuToolsOptions.ShortcutText = resources.GetString("mnuToolsOptions.ShortcutText");
            this.mnuToolsOptions.Text = resources.GetString("mnuToolsOptions.Text");
            this.mnuToolsOptions.Tooltip = resources.GetString("mnuToolsOptions.Tooltip");
            this.mnuToolsOptions.Visible = ((bool)(resources.GetObject("mnuToolsOptions.Visible")));
            this.mnuToolsOptions.Click += new System.EventHandler(this.OnShowOptionsDialog);
            this.mnuToolsOptions.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // parentBarItem15
            // 
            this.parentBarItem15.CategoryIndex = 7;
            this.parentBarItem15.CloseOnClick = ((bool)(resources.GetObject("parentBarItem15.CloseOnClick")));
            this.parentBarItem15.Enabled = ((bool)(resources.GetObject("parentBarItem15.Enabled")));
            this.parentBarItem15.ID = "Window";
            this.parentBarItem15.ImageIndex = ((int)(resources.GetObject("parentBarItem15.ImageIndex")));
            this.parentBarItem15.IsRecentlyUsedItem = ((bool)(resources.GetObject("parentBarItem15.IsRecentlyUsedItem")));
            // parentBarItem15 lists five children, the last being mdiListBarItem1, and reads two
            // separator indexes below; as with mnuCube, those indexes count positions in this
            // array, so reordering it means updating both entries.
            this.parentBarItem15.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuWindowCloseAll,
            this.mnuWindowCascade,
            this.mnuWindowTileHorz,
            this.mnuWindowTileVert,
            this.mdiListBarItem1});
            this.parentBarItem15.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("parentBarItem15.PaintStyle")));
            this.parentBarItem15.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("parentBarItem15.ParentStyle")));
            this.parentBarItem15.SeparatorIndices.AddRange(new int[] {
            ((int)(resources.GetObject("parentBarItem15.SeparatorIndices.SeparatorIndices"))),
            ((int)(resources.GetObject("parentBarItem15.SeparatorIndices.SeparatorIndices1")))});
            this.parentBarItem15.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("parentBarItem15.Shortcut")));
            this.parentBarItem15.ShortcutText = resources.GetString("parentBarItem15.ShortcutText");
            this.parentBarItem15.Text = resources.GetString("parentBarItem15.Text");
            this.parentBarItem15.Tooltip = resources.GetString("parentBarItem15.Tooltip");
            this.parentBarItem15.UsePartialMenus = ((bool)(resources.GetObject("parentBarItem15.UsePartialMenus")));
            this.parentBarItem15.Visible = ((bool)(resources.GetObject("parentBarItem15.Visible")));
            // 
            // mnuWindowCloseAll
            // 
            this.mnuWindowCloseAll.CategoryIndex = 7;
            this.mnuWindowCloseAll.Enabled = ((bool)(resources.GetObject("mnuWindowCloseAll.Enabled")));
            this.mnuWindowCloseAll.ID = "WindowCloseAll";
            this.mnuWindowCloseAll.ImageIndex = ((int)(resources.GetObject("mnuWindowCloseAll.ImageIndex")));
            this.mnuWindowCloseAll.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuWindowCloseAll.IsRecentlyUsedItem")));
            this.mnuWindowCloseAll.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuWindowCloseAll.PaintStyle")));
            this.mnuWindowCloseAll.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuWindowCloseAll.Shortcut")));
            this.mnuWindowCloseAll.ShortcutText = resources.GetString("mnuWindowCloseAll.ShortcutText");
            this.mnuWindowCloseAll.Text = resources.GetString("mnuWindowCloseAll.Text");
            this.mnuWindowCloseAll.Tooltip = resources.GetString("mnuWindowCloseAll.Tooltip");
            this.mnuWindowCloseAll.Visible = ((bool)(resources.GetObject("mnuWindowCloseAll.Visible")));
            // The four window commands each pair a dedicated Click handler with the shared
            // Selected handler, and their CategoryIndex of 7 matches parentBarItem15.
            this.mnuWindowCloseAll.Click += new System.EventHandler(this.OnWindowCloseAll);
            this.mnuWindowCloseAll.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuWindowCascade
            // 
            this.mnuWindowCascade.CategoryIndex = 7;
            this.mnuWindowCascade.Enabled = ((bool)(resources.GetObject("mnuWindowCascade.Enabled")));
            this.mnuWindowCascade.ID = "WindowCasade";
            this.mnuWindowCascade.ImageIndex = ((int)(resources.GetObject("mnuWindowCascade.ImageIndex")));
            this.mnuWindowCascade.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuWindowCascade.IsRecentlyUsedItem")));
            this.mnuWindowCascade.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuWindowCascade.PaintStyle")));
            this.mnuWindowCascade.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuWindowCascade.Shortcut")));
            this.mnuWindowCascade.ShortcutText = resources.GetString("mnuWindowCascade.ShortcutText");
            this.mnuWindowCascade.Text = resources.GetString("mnuWindowCascade.Text");
            this.mnuWindowCascade.Tooltip = resources.GetString("mnuWindowCascade.Tooltip");
            this.mnuWindowCascade.Visible = ((bool)(resources.GetObject("mnuWindowCascade.Visible")));
            this.mnuWindowCascade.Click += new System.EventHandler(this.OnWindowCascade);
            this.mnuWindowCascade.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuWindowTileHorz
            // 
            this.mnuWindowTileHorz.CategoryIndex = 7;
            this.mnuWindowTileHorz.Enabled = ((bool)(resources.GetObject("mnuWindowTileHorz.Enabled")));
            this.mnuWindowTileHorz.ID = "WindowTileHorizontally";
            this.mnuWindowTileHorz.ImageIndex = ((int)(resources.GetObject("mnuWindowTileHorz.ImageIndex")));
            this.mnuWindowTileHorz.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuWindowTileHorz.IsRecentlyUsedItem")));
            this.mnuWindowTileHorz.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuWindowTileHorz.PaintStyle")));
            this.mnuWindowTileHorz.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuWindowTileHorz.Shortcut")));
            this.mnuWindowTileHorz.ShortcutText = resources.GetString("mnuWindowTileHorz.ShortcutText");
            this.mnuWindowTileHorz.Text = resources.GetString("mnuWindowTileHorz.Text");
            this.mnuWindowTileHorz.Tooltip = resources.GetString("mnuWindowTileHorz.Tooltip");
            this.mnuWindowTileHorz.Visible = ((bool)(resources.GetObject("mnuWindowTileHorz.Visible")));
            this.mnuWindowTileHorz.Click += new System.EventHandler(this.OnWindowTileHorz);
            this.mnuWindowTileHorz.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mnuWindowTileVert
            // 
            this.mnuWindowTileVert.CategoryIndex = 7;
            this.mnuWindowTileVert.Enabled = ((bool)(resources.GetObject("mnuWindowTileVert.Enabled")));
            this.mnuWindowTileVert.ID = "WindowTileVertically";
            this.mnuWindowTileVert.ImageIndex = ((int)(resources.GetObject("mnuWindowTileVert.ImageIndex")));
            this.mnuWindowTileVert.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuWindowTileVert.IsRecentlyUsedItem")));
            this.mnuWindowTileVert.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuWindowTileVert.PaintStyle")));
            this.mnuWindowTileVert.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuWindowTileVert.Shortcut")));
            this.mnuWindowTileVert.ShortcutText = resources.GetString("mnuWindowTileVert.ShortcutText");
            this.mnuWindowTileVert.Text = resources.GetString("mnuWindowTileVert.Text");
            this.mnuWindowTileVert.Tooltip = resources.GetString("mnuWindowTileVert.Tooltip");
            this.mnuWindowTileVert.Visible = ((bool)(resources.GetObject("mnuWindowTileVert.Visible")));
            this.mnuWindowTileVert.Click += new System.EventHandler(this.OnWindowTileVert);
            this.mnuWindowTileVert.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // mdiListBarItem1
            // 
            this.mdiListBarItem1.CategoryIndex = 7;
            // mdiListBarItem1 is the only child placed in a menu in this method that receives
            // neither a Click nor a Selected subscription; only its state and display properties
            // are set.
            this.mdiListBarItem1.Enabled = ((bool)(resources.GetObject("mdiListBarItem1.Enabled")));
            this.mdiListBarItem1.ID = "Window List";
            this.mdiListBarItem1.ImageIndex = ((int)(resources.GetObject("mdiListBarItem1.ImageIndex")));
            this.mdiListBarItem1.IsRecentlyUsedItem = ((bool)(resources.GetObject("mdiListBarItem1.IsRecentlyUsedItem")));
            this.mdiListBarItem1.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mdiListBarItem1.PaintStyle")));
            this.mdiListBarItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mdiListBarItem1.Shortcut")));
            this.mdiListBarItem1.ShortcutText = resources.GetString("mdiListBarItem1.ShortcutText");
            this.mdiListBarItem1.Text = resources.GetString("mdiListBarItem1.Text");
            this.mdiListBarItem1.Tooltip = resources.GetString("mdiListBarItem1.Tooltip");
            this.mdiListBarItem1.Visible = ((bool)(resources.GetObject("mdiListBarItem1.Visible")));
            // 
            // mnuHelp
            // 
            this.mnuHelp.CategoryIndex = 8;
            this.mnuHelp.CloseOnClick = ((bool)(resources.GetObject("mnuHelp.CloseOnClick")));
            this.mnuHelp.Enabled = ((bool)(resources.GetObject("mnuHelp.Enabled")));
            this.mnuHelp.ID = "Help";
            this.mnuHelp.ImageIndex = ((int)(resources.GetObject("mnuHelp.ImageIndex")));
            this.mnuHelp.IsRecentlyUsedItem = ((bool)(resources.GetObject("mnuHelp.IsRecentlyUsedItem")));
            // mnuHelp lists four children in this order: barItem22, barItem23, the nested
            // parentBarItem10 and barItem24. The generic field names say nothing about the items,
            // so in this code the IDs and Click handlers are what tell them apart.
            this.mnuHelp.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItem22,
            this.barItem23,
            this.parentBarItem10,
            this.barItem24});
            this.mnuHelp.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("mnuHelp.PaintStyle")));
            this.mnuHelp.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("mnuHelp.ParentStyle")));
            // Both separator indexes count positions in the four-item list above; with the nested
            // parent at zero-based position 2, moving it changes which entries a divider falls
            // between.
            this.mnuHelp.SeparatorIndices.AddRange(new int[] {
            ((int)(resources.GetObject("mnuHelp.SeparatorIndices.SeparatorIndices"))),
            ((int)(resources.GetObject("mnuHelp.SeparatorIndices.SeparatorIndices1")))});
            this.mnuHelp.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuHelp.Shortcut")));
            this.mnuHelp.ShortcutText = resources.GetString("mnuHelp.ShortcutText");
            this.mnuHelp.Text = resources.GetString("mnuHelp.Text");
            this.mnuHelp.Tooltip = resources.GetString("mnuHelp.Tooltip");
            this.mnuHelp.UsePartialMenus = ((bool)(resources.GetObject("mnuHelp.UsePartialMenus")));
            this.mnuHelp.Visible = ((bool)(resources.GetObject("mnuHelp.Visible")));
            this.mnuHelp.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // barItem22
            // 
            this.barItem22.CategoryIndex = 8;
            this.barItem22.Enabled = ((bool)(resources.GetObject("barItem22.Enabled")));
            this.barItem22.ID = "HelpEnterpriseGuideHelp";
            this.barItem22.ImageIndex = ((int)(resources.GetObject("barItem22.ImageIndex")));
            this.barItem22.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItem22.IsRecentlyUsedItem")));
            this.barItem22.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItem22.PaintStyle")));
            this.barItem22.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItem22.Shortcut")));
            this.barItem22.ShortcutText = resources.GetString("barItem22.ShortcutText");
            this.barItem22.Text = resources.GetString("barItem22.Text");
            this.barItem22.Tooltip = resources.GetString("barItem22.Tooltip");
            this.barItem22.Visible = ((bool)(resources.GetObject("barItem22.Visible")));
            // barItem22's Click runs OnShowHelp and barItem23's runs OnShowTutorial; every Help
            // leaf uses an OnShow handler.
            this.barItem22.Click += new System.EventHandler(this.OnShowHelp);
            this.barItem22.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // barItem23
            // 
            this.barItem23.CategoryIndex = 8;
            this.barItem23.Enabled = ((bool)(resources.GetObject("barItem23.Enabled")));
            this.barItem23.ID = "HelpGettingStartedTutorial";
            this.barItem23.ImageIndex = ((int)(resources.GetObject("barItem23.ImageIndex")));
            this.barItem23.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItem23.IsRecentlyUsedItem")));
            this.barItem23.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItem23.PaintStyle")));
            this.barItem23.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItem23.Shortcut")));
            this.barItem23.ShortcutText = resources.GetString("barItem23.ShortcutText");
            this.barItem23.Text = resources.GetString("barItem23.Text");
            this.barItem23.Tooltip = resources.GetString("barItem23.Tooltip");
            this.barItem23.Visible = ((bool)(resources.GetObject("barItem23.Visible")));
            this.barItem23.Click += new System.EventHandler(this.OnShowTutorial);
            this.barItem23.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // parentBarItem10
            // 
            this.parentBarItem10.CategoryIndex = 8;
            this.parentBarItem10.CloseOnClick = ((bool)(resources.GetObject("parentBarItem10.CloseOnClick")));
            this.parentBarItem10.Enabled = ((bool)(resources.GetObject("parentBarItem10.Enabled")));
            this.parentBarItem10.ID = "GARRETRA On the Web";
            this.parentBarItem10.ImageIndex = ((int)(resources.GetObject("parentBarItem10.ImageIndex")));
            this.parentBarItem10.IsRecentlyUsedItem = ((bool)(resources.GetObject("parentBarItem10.IsRecentlyUsedItem")));
            // parentBarItem10 forms the second menu level under mnuHelp and lists barItem25,
            // barItem26, barItem27 and barItem29 in that order; barItem24, though its field number
            // falls in that range, belongs directly to mnuHelp.
            this.parentBarItem10.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItem25,
            this.barItem26,
            this.barItem27,
            this.barItem29});
            this.parentBarItem10.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("parentBarItem10.PaintStyle")));
            this.parentBarItem10.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("parentBarItem10.ParentStyle")));
            // This nested list reads a single separator index, so its four entries are split by
            // one divider at a resource-defined position.
            this.parentBarItem10.SeparatorIndices.AddRange(new int[] {
            ((int)(resources.GetObject("parentBarItem10.SeparatorIndices.SeparatorIndices")))});
            this.parentBarItem10.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("parentBarItem10.Shortcut")));
            this.parentBarItem10.ShortcutText = resources.GetString("parentBarItem10.ShortcutText");
            this.parentBarItem10.Text = resources.GetString("parentBarItem10.Text");
            this.parentBarItem10.Tooltip = resources.GetString("parentBarItem10.Tooltip");
            this.parentBarItem10.UsePartialMenus = ((bool)(resources.GetObject("parentBarItem10.UsePartialMenus")));
            this.parentBarItem10.Visible = ((bool)(resources.GetObject("parentBarItem10.Visible")));
            this.parentBarItem10.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // barItem25
            // 
            this.barItem25.CategoryIndex = 8;
            this.barItem25.Enabled = ((bool)(resources.GetObject("barItem25.Enabled")));
            this.barItem25.ID = "HelpEnterpriseGuideHome";
            this.barItem25.ImageIndex = ((int)(resources.GetObject("barItem25.ImageIndex")));
            this.barItem25.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItem25.IsRecentlyUsedItem")));
            this.barItem25.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItem25.PaintStyle")));
            this.barItem25.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItem25.Shortcut")));
            this.barItem25.ShortcutText = resources.GetString("barItem25.ShortcutText");
            this.barItem25.Text = resources.GetString("barItem25.Text");
            this.barItem25.Tooltip = resources.GetString("barItem25.Tooltip");
            this.barItem25.Visible = ((bool)(resources.GetObject("barItem25.Visible")));
            this.barItem25.Click += new System.EventHandler(this.OnShowEGHomeWebPage);
            this.barItem25.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // barItem26
            // 
            this.barItem26.CategoryIndex = 8;
            this.barItem26.Enabled = ((bool)(resources.GetObject("barItem26.Enabled")));
            this.barItem26.ID = "HelpTechnicalSupport";
            this.barItem26.ImageIndex = ((int)(resources.GetObject("barItem26.ImageIndex")));
            this.barItem26.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItem26.IsRecentlyUsedItem")));
            this.barItem26.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItem26.PaintStyle")));
            this.barItem26.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItem26.Shortcut")));
            this.barItem26.ShortcutText = resources.GetString("barItem26.ShortcutText");
            this.barItem26.Text = resources.GetString("barItem26.Text");
            this.barItem26.Tooltip = resources.GetString("barItem26.Tooltip");
            this.barItem26.Visible = ((bool)(resources.GetObject("barItem26.Visible")));
            this.barItem26.Click += new System.EventHandler(this.OnShowTechSupportWebPage);
            this.barItem26.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // barItem27
            // 
            this.barItem27.CategoryIndex = 8;
            this.barItem27.Enabled = ((bool)(resources.GetObject("barItem27.Enabled")));
            this.barItem27.ID = "HelpFAQs";
            this.barItem27.ImageIndex = ((int)(resources.GetObject("barItem27.ImageIndex")));
            this.barItem27.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItem27.IsRecentlyUsedItem")));
            this.barItem27.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItem27.PaintStyle")));
            this.barItem27.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItem27.Shortcut")));
            this.barItem27.ShortcutText = resources.GetString("barItem27.ShortcutText");
            this.barItem27.Text = resources.GetString("barItem27.Text");
            this.barItem27.Tooltip = resources.GetString("barItem27.Tooltip");
            this.barItem27.Visible = ((bool)(resources.GetObject("barItem27.Visible")));
            this.barItem27.Click += new System.EventHandler(this.OnShowFAQWebPage);
            this.barItem27.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // barItem29
            // 
            this.barItem29.CategoryIndex = 8;
            this.barItem29.Enabled = ((bool)(resources.GetObject("barItem29.Enabled")));
            this.barItem29.ID = "HelpGARRETRAInstituteHome";
            this.barItem29.ImageIndex = ((int)(resources.GetObject("barItem29.ImageIndex")));
            this.barItem29.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItem29.IsRecentlyUsedItem")));
            this.barItem29.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItem29.PaintStyle")));
            this.barItem29.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItem29.Shortcut")));
            this.barItem29.ShortcutText = resources.GetString("barItem29.ShortcutText");
            this.barItem29.Text = resources.GetString("barItem29.Text");
            this.barItem29.Tooltip = resources.GetString("barItem29.Tooltip");
            this.barItem29.Visible = ((bool)(resources.GetObject("barItem29.Visible")));
            this.barItem29.Click += new System.EventHandler(this.OnShowGARRETRAHomeWebPage);
            this.barItem29.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // barItem24
            // 
            this.barItem24.CategoryIndex = 8;
            this.barItem24.Enabled = ((bool)(resources.GetObject("barItem24.Enabled")));
            this.barItem24.ID = "HelpAboutEnterpriseGuide";
            this.barItem24.ImageIndex = ((int)(resources.GetObject("barItem24.ImageIndex")));
            this.barItem24.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItem24.IsRecentlyUsedItem")));
            this.barItem24.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItem24.PaintStyle")));
            this.barItem24.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItem24.Shortcut")));
            this.barItem24.ShortcutText = resources.GetString("barItem24.ShortcutText");
            this.barItem24.Text = resources.GetString("barItem24.Text");
            this.barItem24.Tooltip = resources.GetString("barItem24.Tooltip");
            this.barItem24.Visible = ((bool)(resources.GetObject("barItem24.Visible")));
            // barItem24 is configured after the parentBarItem10 children but sits last in
            // mnuHelp's list; positions come only from the AddRange arrays, so the blocks in this
            // method can be reordered without moving any item, provided resources is still
            // declared first.
            this.barItem24.Click += new System.EventHandler(this.OnShowAboutDialog);
            this.barItem24.Selected += new System.EventHandler(this.OnMenuItemSelected);
            // 
            // bar2
            // 
            this.bar2.BarName = resources.GetString("bar2.BarName");
            // bar2's BarName, read just before from resources, can differ between cultures. The
            // twelve file and edit items added here are not configured in this method, and their
            // order in this array is the order they take on the bar.
            this.bar2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.mnuFileNew,
            this.mnuFileOpen,
            this.mnuFileSave,
            this.mnuFileSaveProject,
            this.mnuFilePrint,
            this.mnuEditCut,
            this.mnuEditCopy,
            this.mnuEditPaste,
            this.mnuEditDelete,
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.mnuEditFind});
            // Assigning Manager is the final step, after the items are in place, and ties bar2 to
            // the form's barManager field, which must already be constructed; bar2 is not added to
            // any collection here, so this assignment is its only link to the manager in this
            // method.
            this.bar2.Manager = this.barManager;
        }
		#endregion
	}
}
