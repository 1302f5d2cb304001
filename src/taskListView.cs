/*
 * A user control with two tabs that shows the tasks the broker allows. The first tab groups them
 * under category headers in an XPTaskListCtl, and the second lists them by name in a sorted
 * two-column list. AddTasks stores the registry and broker, then fills both views, so
 * AdditionalDataTasks must be set before that call for its entries to appear. Link clicks,
 * double-clicks and the Enter key raise TaskClick with the task's Guid, while hover, mouse
 * movement and selection raise TaskSelect. Bitmaps made from icons are kept in
 * TempDisposableObjectManager instances, which Clear and Dispose dispose and replace.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using GARRETRA.EG.AddIns.Management;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.SDS.Model;

namespace GARRETRA.EG.SEGuide
{
    public class TaskListView : System.Windows.Forms.UserControl
    {
        private System.Resources.ResourceManager resStrings = null;

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tasksByCategory;
        private System.Windows.Forms.TabPage tasksByName;
        private TempDisposableObjectManager tasksByCategoryImagesToDispose;
        private XPTaskListCtl tasksByCategoryList;
        /// <summary>
        /// Holds StandardTaskEntry values, read only while InitTreeView and InitListView run, so
        /// setting it after AddTasks changes nothing shown.
        /// </summary>
        private ArrayList additionalDataTasks = new ArrayList();
        private TempDisposableObjectManager tasksByNameImagesToDispose;
        private ImageList tasksByNameImageList;
        private ListViewEx tasksByNameList;
        private bool mirrored = false;

        private System.Windows.Forms.ColumnHeader headerDescription;
        private System.Windows.Forms.ColumnHeader headerGARRETRAProcedures;

        private System.ComponentModel.Container components = null;

        public delegate void AddTasksDelegate(
            AddInRegistry registry, Broker broker);

        public TaskListView()
        {
            // This must come before InitializeComponent, which reads the tab and column captions
            // from this resource manager.
            resStrings = new System.Resources.ResourceManager("GARRETRA.EG.SEGuide.Strings", this.GetType().Assembly);

            InitializeComponent();

            tasksByCategoryImagesToDispose = new TempDisposableObjectManager();
            tasksByNameImagesToDispose = new TempDisposableObjectManager();
            tasksByNameImageList = new ImageList();
        }

        private AddInRegistry           taskReg;
        private Broker                  broker;

        /// <summary>
        /// This only adds to what is already shown, so calling it twice without Clear in between
        /// duplicates headers and items.
        /// </summary>
        public void AddTasks(AddInRegistry registry, Broker broker)
        {
            this.taskReg   = registry;
            this.broker     = broker;

            InitTreeView();
            InitListView();
        }

		public bool Mirrored
		{
			get
			{
				return mirrored;
			}
			set
			{
				// InitializeComponent reads Mirrored while it is still false, so only this setter
				// applies right-to-left to the lists, both tabs and the tab control.
				mirrored = value;
				this.tasksByCategoryList.Mirrored = value;
				this.tasksByNameList.Mirrored	  = value;
				this.tasksByName.RightToLeft	  = (value) ? RightToLeft.Yes : RightToLeft.No;
				this.tasksByCategory.RightToLeft  = (value) ? RightToLeft.Yes : RightToLeft.No;
				this.tabControl.RightToLeft		  = (value) ? RightToLeft.Yes : RightToLeft.No;
			}
		}

		public ArrayList AdditionalDataTasks
		{
			get
			{
				return this.additionalDataTasks;
			}
			set
			{
				this.additionalDataTasks = value;
			}
		}

		/// <summary>
		/// Always adds a new header, even if one with this name exists, and always returns true.
		/// Each entry's icon is used without a null check.
		/// </summary>
		public bool AddStdTasks(string category, ArrayList stdTaskList)
		{
			XPTaskHeader header = tasksByCategoryList.AddHeader(category);

			foreach (StandardTaskEntry entry in stdTaskList)
			{
				Image image = tasksByCategoryImagesToDispose.AddImage(entry.icon.ToBitmap());
				tasksByCategoryList.AddLink(header, entry.name, image, entry.guid);
			}

			tasksByCategoryList.RefreshList();

			return(true);
		}

        /// <summary>
        /// Items are removed before their images are disposed. The new image list is not attached
        /// as SmallImageList until InitListView runs again.
        /// </summary>
        public void Clear()
        {
            this.tasksByCategoryList.ClearList();
            this.tasksByNameList.Items.Clear();

            tasksByNameImageList.Dispose();

            tasksByNameImageList = new ImageList();

            tasksByCategoryImagesToDispose?.Dispose();

            tasksByCategoryImagesToDispose = new TempDisposableObjectManager();

            tasksByNameImagesToDispose?.Dispose();

            tasksByNameImagesToDispose = new TempDisposableObjectManager();          
        }

		public delegate void TaskClickEventHandler(object sender, TaskViewEventArgs e);
		public delegate void TaskSelectEventHandler(object sender, TaskViewEventArgs e);

		/// <summary>
		/// The guid becomes link data or an item Tag and is what the events carry. procsUsed fills
		/// the second column of the by-name list.
		/// </summary>
		public struct StandardTaskEntry
		{
			public Guid guid;
			public string name;
			public Icon icon;
			public string procsUsed;
		}

		public event TaskClickEventHandler TaskClick = null;
		public event TaskSelectEventHandler TaskSelect = null;

		/// <summary>
		/// Categories are listed by their "en" names, but their tasks and header captions come from
		/// the current UI culture. A header is made when the first task of a category is seen, so
		/// an empty category gets none. A category whose tasks are all filtered out still gets a
		/// header. The Data match ignores case.
		/// </summary>
		private void InitTreeView()
		{
			// ignore any tasks with clsid = this.
			string IGNORECLSID = "CA4E7D68-4F64-4EC1-AE3A-7FF4C5711E97";

			Image noIcon;

			// The Icon is disposed at once and only its bitmap copy is kept, as the fallback for
			// tasks whose GetIcon returns null.
			using (Icon blankIcon = new Icon(this.GetType(), "Resources.blank.ico"))
			{
				noIcon = tasksByCategoryImagesToDispose.AddImage(blankIcon.ToBitmap());
			}

			string uICulture = Thread.CurrentThread.CurrentUICulture.Name;

			string[] cat = taskReg.Categories("en");
			string dataStr = "Data";

			foreach (string category in cat)
			{
				if (category != null)
				{
					XPTaskHeader header = null;

					ISASAddInElementInfo[] tasks = taskReg.ElementInfoList(category, uICulture);

					foreach (ISASAddInElementInfo task in tasks)
					{
						ISASAddInCultureInfo cultureInfo = task.CultureInfo(uICulture);

						if (header == null)
						{
							header = tasksByCategoryList.AddHeader(cultureInfo.TaskCategory);

							// The extra data tasks go first under the Data header, before any
							// registry task in it. Like the icons below, these bitmaps are freed by
							// Clear or Dispose.
							if (category.ToLower().CompareTo(dataStr.ToLower()) == 0)
							{
								foreach (StandardTaskEntry stde in additionalDataTasks)
								{
									tasksByCategoryList.AddLink(header, stde.name, tasksByCategoryImagesToDispose.AddImage(stde.icon.ToBitmap()), stde.guid);
								}
							}
						}

						// skip this task, index task is handled differently by the parent window
						if ( (task.Clsid.CompareTo(IGNORECLSID) != 0) &&
							 (this.broker.IsTaskAllowed(task.Clsid))                 )
						{
							// The icon is disposed in the finally block after ToBitmap has copied
							// it, even if new Guid throws on a malformed Clsid.
							Icon iconI = task.GetIcon(16, 16);

							try
							{
								Image i = noIcon;

								if(iconI != null)
								{
									i = tasksByCategoryImagesToDispose.AddImage(iconI.ToBitmap());
								}

								tasksByCategoryList.AddLink(header,
									cultureInfo.FriendlyName,
									i,
									new Guid(task.Clsid));
							}
							finally
							{
								if(iconI != null)
								{
									iconI.Dispose();
								}
							}
						}
					}
				}
			}

			tasksByCategoryList.RefreshList();
		}

		private void OnXPTaskClicked(object sender, XPTaskListEventArgs e)
		{
			// Links whose data is null, or is not a Guid, raise nothing.
			if (e.Link.LinkData == null) return;

			if (TaskClick != null && e.Link.LinkData is Guid)
			{
				TaskViewEventArgs ev = new TaskViewEventArgs((Guid)e.Link.LinkData);

				TaskClick(this, ev);
			}
		}

		private void OnXPTaskHover(object sender, XPTaskListEventArgs e)
		{
			if (e.Link.LinkData == null) return;

			if (TaskSelect != null && e.Link.LinkData is Guid)
			{
				TaskViewEventArgs ev = new TaskViewEventArgs((Guid)e.Link.LinkData);

				TaskSelect(this, ev);
			}
		}

		/// <summary>
		/// Unlike the category view, this one lists every allowed task without the ignored-Clsid
		/// exclusion. Then it appends the extra data tasks. BeginUpdate and EndUpdate keep the list
		/// from repainting per item.
		/// </summary>
		private void InitListView()
		{
			tasksByNameList.BeginUpdate();

			String uICulture = Thread.CurrentThread.CurrentUICulture.Name;
			ISASAddInElementInfo[] tasks = taskReg.ElementInfoList(uICulture);

			foreach (ISASAddInElementInfo task in tasks)
			{
				if (this.broker.IsTaskAllowed(task.Clsid))
				{
					ISASAddInCultureInfo cultureInfo = task.CultureInfo(uICulture);
					ListViewItem item = new ListViewItem(cultureInfo.FriendlyName);
					item.Tag = new Guid(task.Clsid);

					Icon iconI = task.GetIcon(16,16);
					try
					{                          
						if(iconI != null)
						{
							// FromHicon copies the pixels before iconI is disposed. The new image
							// is last in the list, so after three adds its index is 2. Items
							// without an icon keep the default ImageIndex.
							tasksByNameImageList.Images.Add(tasksByNameImagesToDispose.AddImage(Bitmap.FromHicon(iconI.Handle)));

							item.ImageIndex = tasksByNameImageList.Images.Count - 1;
						}
					}
					finally
					{
						if(iconI != null)
						{
							iconI.Dispose();
						}
					}

					item.SubItems.Add(task.ProcsUsed);

					tasksByNameList.Items.Add(item);
				}
			}

			foreach (StandardTaskEntry stde in additionalDataTasks)
			{
				ListViewItem item = new ListViewItem(stde.name);
				item.Tag = stde.guid;

				// The entry's icon is copied but not disposed here, because the entry still holds
				// it.
				Icon icon = stde.icon;

				if(icon != null)
				{
					tasksByNameImageList.Images.Add(tasksByNameImagesToDispose.AddImage(Bitmap.FromHicon(icon.Handle)));

					item.ImageIndex = tasksByNameImageList.Images.Count - 1;
				}

				item.SubItems.Add(stde.procsUsed);

				tasksByNameList.Items.Add(item);
			}

			// Sorting and the image list are set after every item is added, before EndUpdate
			// repaints.
			tasksByNameList.Sorting = SortOrder.Ascending;
			tasksByNameList.SmallImageList = tasksByNameImageList;
			tasksByNameList.EndUpdate();
		}

		private void ListView_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// select the item when the enter key is pressed
			if (e.KeyChar == '\r')
			{
				// '\r' is the Enter key. It is marked handled even when nothing is raised.
				e.Handled = true;

				if (TaskClick != null)
				{
					ListView listView = sender as ListView;

					// MultiSelect is false, so this takes the only selected item.
					ListViewItem item = listView.SelectedItems.Count > 0 ? listView.SelectedItems[0] : null;

					if (item != null && item.Tag is Guid)
					{
						TaskViewEventArgs ev = new TaskViewEventArgs((Guid)item.Tag);

						TaskClick(this, ev);
					}
				}
			}
		}

		protected void ListView_DoubleClickEventHandler(object sender, EventArgs e)
		{
			if (TaskClick != null)
			{
				ListView listView = sender as ListView;

				ListViewItem item = listView.SelectedItems.Count > 0 ? listView.SelectedItems[0] : null;

				if (item != null && item.Tag is Guid)
				{
					TaskViewEventArgs ev = new TaskViewEventArgs((Guid)item.Tag);

					TaskClick(this, ev);
				}
			}
		}

		protected void ListView_MouseMoveEventHandler(object sender, MouseEventArgs e)
		{
			if (TaskSelect != null)
			{
				ListView listView = sender as ListView;

				// This fires on every mouse move over an item, so the same Guid is raised
				// repeatedly while the pointer stays on one row.
				ListViewItem item = listView.GetItemAt(e.X, e.Y);

				if (item != null && item.Tag is Guid)
				{
					TaskViewEventArgs ev = new TaskViewEventArgs((Guid)item.Tag);

					TaskSelect(this, ev);
				}
			}
		}

		protected void ListView_SelectedIndexChangedHandler(object sender, EventArgs e)
		{
			if (TaskSelect != null)
			{
				ListView listView = sender as ListView;

				// should only be able to select one item, but just in case we allow
				// multiple selections so we always provide all of the current selection
				foreach (ListViewItem item in listView.SelectedItems)
				{
					if (item.Tag is Guid)
					{
						TaskViewEventArgs ev = new TaskViewEventArgs((Guid)item.Tag);

						TaskSelect(this, ev);
					}
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// Integer division runs first. For a width of 325, 325 / 10 = 32, so the columns get
			// 192 and 128, and 5 pixels stay unused.
			tasksByNameList.Columns[0].Width = tasksByNameList.Width / 10 * 6;
			tasksByNameList.Columns[1].Width = tasksByNameList.Width / 10 * 4;
			base.OnLoad(e);
		}

		/// <summary>
		/// Both image managers and the by-name image list are disposed here as well, because the
		/// control owns them.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (tasksByCategoryImagesToDispose != null)
				{
					tasksByCategoryImagesToDispose.Dispose();
				}

				if (tasksByNameImagesToDispose != null)
				{
					tasksByNameImagesToDispose.Dispose();
				}

				if (tasksByNameImageList != null)
				{
					tasksByNameImageList.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tasksByCategoryList = new GARRETRA.EG.Utilities.XPTaskListCtl();
            this.tasksByNameList = new GARRETRA.EG.SEGuide.TaskDragListView();
            this.tasksByNameList.Sorter = new GARRETRA.EG.Utilities.ListViewDefaultSorter();
            this.tasksByNameList.Presentation = new GARRETRA.EG.Utilities.ListViewPresentation("name", 0, System.Windows.Forms.SortOrder.Ascending);
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tasksByCategory = new System.Windows.Forms.TabPage();
            this.tasksByName = new System.Windows.Forms.TabPage();
            this.headerDescription = new System.Windows.Forms.ColumnHeader();
            this.headerGARRETRAProcedures = new System.Windows.Forms.ColumnHeader();
            this.tabControl.SuspendLayout();
            this.tasksByCategory.SuspendLayout();
            this.tasksByName.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tasksByCategory,
            this.tasksByName});
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(328, 272);
            this.tabControl.TabIndex = 0;
            this.tabControl.RightToLeft = Mirrored ? RightToLeft.Yes : RightToLeft.No;
            // 
            // tasksByCategory
            // 
            this.tasksByCategory.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tasksByCategoryList});
            this.tasksByCategory.Location = new System.Drawing.Point(4, 22);
            this.tasksByCategory.Name = "tasksByCategory";
            this.tasksByCategory.Size = new System.Drawing.Size(320, 246);
            this.tasksByCategory.TabIndex = 0;
            this.tasksByCategory.Text = resStrings.GetString("TasksByCategory");
            this.tasksByCategory.RightToLeft = Mirrored ? RightToLeft.Yes : RightToLeft.No;
            // 
            // tasksByCategoryList
            // 
            this.tasksByCategoryList.AutoScroll = true;
            this.tasksByCategoryList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tasksByCategoryList.Name = "tasksByCategoryList";
            this.tasksByCategoryList.Size = new System.Drawing.Size(320, 246);
            this.tasksByCategoryList.TabIndex = 0;
            this.tasksByCategoryList.LinkClicked += new GARRETRA.EG.Utilities.XPTaskListCtl.XPTaskListEventHandler(this.OnXPTaskClicked);
            this.tasksByCategoryList.LinkHover += new GARRETRA.EG.Utilities.XPTaskListCtl.XPTaskListEventHandler(this.OnXPTaskHover);
            // 
            // tasksByName
            // 
            this.tasksByName.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tasksByNameList});
            this.tasksByName.Location = new System.Drawing.Point(4, 22);
            this.tasksByName.Name = "tasksByName";
            this.tasksByName.Size = new System.Drawing.Size(320, 246);
            this.tasksByName.TabIndex = 1;
            this.tasksByName.Text = resStrings.GetString("TasksByName");
            this.tasksByName.RightToLeft = Mirrored ? RightToLeft.Yes : RightToLeft.No;
            // 
            // tasksByNameList
            // 
            this.tasksByNameList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headerDescription,
            this.headerGARRETRAProcedures});
            this.tasksByNameList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tasksByNameList.FullRowSelect = true;
            this.tasksByNameList.MultiSelect = false;
            this.tasksByNameList.Name = "tasksByNameList";
            this.tasksByNameList.Size = new System.Drawing.Size(320, 246);
            this.tasksByNameList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.tasksByNameList.TabIndex = 0;
            this.tasksByNameList.View = System.Windows.Forms.View.Details;
            this.tasksByNameList.DoubleClick += new EventHandler(ListView_DoubleClickEventHandler);
            this.tasksByNameList.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChangedHandler);
            this.tasksByNameList.HideSelection = false;
            this.tasksByNameList.MouseMove += new MouseEventHandler(ListView_MouseMoveEventHandler);
            this.tasksByNameList.KeyPress += new KeyPressEventHandler(ListView_KeyPress);
            // 
            // headerDescription
            // 
            this.headerDescription.Text = resStrings.GetString("Description");
            // 
            // headerGARRETRAProcedures
            // 
            this.headerGARRETRAProcedures.Text = resStrings.GetString("GARRETRAProcedures");
            // 
            // TaskListView
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tabControl});
            this.Name = "TaskListView";
            this.Size = new System.Drawing.Size(328, 272);
            this.tabControl.ResumeLayout(false);
            this.tasksByCategory.ResumeLayout(false);
            this.tasksByName.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion
	}

}
