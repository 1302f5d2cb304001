using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Diagnostics;
using System.Xml;
using GARRETRA.EG.SDS.Model;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.AddIns.Management;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace GARRETRA.EG.SEGuide
{
	/// <summary>
	/// A helper methods used to build menus and display bitmaps in menus
	/// </summary>
	public class Librarian : IDisposable
	{
		#region Variable Declaration
			/// <summary>
			/// Each ImageList is paired with a TempDisposableObjectManager holding the bitmaps
			/// added to it; Dispose(true) releases both.
			/// </summary>
			protected Broker broker;
			protected AddInRegistry taskReg;
			protected ResourceManager resStrings;
			protected MainFrameBarManager barManager;
			protected EventHandler onClickEventHandler;
			protected EventHandler onSelectEventHandler;
			private System.Windows.Forms.ImageList _addinImageList;
			private TempDisposableObjectManager _addinImagesToDispose;
			private System.Windows.Forms.ImageList _categoryImageList;
			private TempDisposableObjectManager _categoryImagesToDispose;
			private TempDisposableObjectManager _menuImagesToDispose;
			private System.Windows.Forms.ImageList _menuImageList;
			/// <summary>
			/// These five parents are created once and only appended to, so running an Initialize
			/// method twice duplicates its entries.
			/// </summary>
			protected ParentBarItem mnuGraph = new ParentBarItem();
			protected ParentBarItem mnuSummarize = new ParentBarItem();
			protected ParentBarItem mnuData = new ParentBarItem();
			protected ParentBarItem mnuAnalyze = new ParentBarItem();
			protected ParentBarItem mnuAddIn = new ParentBarItem();
		#endregion Variable Declaration
		#region Constructor & Destructor

		/// <summary>
		/// Creates instance of a Librarian and assigns members to variables.  Initializes 
		/// ImageLists.
		/// </summary>
		/// <param name="taskReg">Registered SDS Tasks</param>
		/// <param name="barManager">The manager used to manage the menu</param>
		/// <param name="onClickEventHandler">Click event to call for the bar items</param>
		/// <param name="onSelectEventHandler">Select event to call for the bar items</param>
		/// <param name="resStrings">The resource strings used to set the localized strings for the menu items</param>
		public Librarian(AddInRegistry taskReg, MainFrameBarManager barManager, EventHandler onClickEventHandler, EventHandler onSelectEventHandler, ResourceManager resStrings)
		{
			if(taskReg == null)
			{
				throw new ArgumentNullException("taskReg");
			}

			if(barManager == null)
			{
				throw new ArgumentNullException("barManager");
			}

			if(onClickEventHandler == null)
			{
				throw new ArgumentNullException("onClickEventHandler");
			}

			if(onSelectEventHandler == null)
			{
				throw new ArgumentNullException("onSelectEventHandler");
			}

			if(resStrings == null)
			{
				throw new ArgumentNullException("resStrings");
			}

			this.taskReg = taskReg;
			this.barManager = barManager;
			this.onClickEventHandler = onClickEventHandler;
			this.onSelectEventHandler = onSelectEventHandler;
			this.resStrings = resStrings;

			// Every task permission check goes through this broker.
			this.broker = new Broker();
			_addinImageList = new System.Windows.Forms.ImageList();
			_addinImagesToDispose = new TempDisposableObjectManager();

			_categoryImageList = new System.Windows.Forms.ImageList();
			_categoryImagesToDispose = new TempDisposableObjectManager();

			_menuImageList = new System.Windows.Forms.ImageList();
			_menuImagesToDispose = new TempDisposableObjectManager();
		}

		#endregion Constructor & Destructor

		#region Methods
		
		/// <summary>
		/// Builds a collection of bar items.  Assigns appropriate icon and events to the bar items.
		/// BarItems are built recursively.  
		/// If a bar item will not have any child items added it is skipped.
		/// </summary>
		/// <param name="node">The XmlNode to use when building the menus</param>
		/// <returns>An array list of the items created</returns>
		private ArrayList BuildMenuFromXmlNode(XmlNode node)
		{
			ArrayList menuItems = new ArrayList(node.ChildNodes.Count);

			foreach(XmlNode child in node.ChildNodes)
			{
				// Nodes with children become submenus only if they yield at least one item, so
				// empty submenus never appear.
				if(child.HasChildNodes)
				{
					ArrayList temp = BuildMenuFromXmlNode(child);
					if(temp.Count > 0)
					{
						ParentBarItem newParent = new ParentBarItem();

						if(child.Attributes["NAME"] != null)
						{
							// if the XmlNode has a name attribute
							// use it for the text on the new parent
							newParent.Text = resStrings.GetString(child.Attributes["NAME"].Value);
						}

						menuItems.Add(newParent);

						newParent.Items.AddRange(temp);
						// Child items are registered with barManager here, but the new parent is
						// only returned; the caller registers it.
						barManager.Items.AddRange(temp);
					}
				}
				else
				{
					if(child.NodeType != XmlNodeType.Comment)
					{
						BarItem item = new BarItem();
                    
						string menuText = string.Empty;
                
						// Attributes are handled in document order, so a NAME after ID replaces
						// the localized task name with the literal NAME text.
						for(int j = 0; j < child.Attributes.Count; ++j)
						{
							switch (child.Attributes[j].Name)
							{
								case "NAME":
									menuText = child.Attributes[j].Value;
									break;
								case "ID":
									string strClsid = child.Attributes[j].Value;
									// If the task is not allowed or not registered, the item keeps
									// any NAME text but gets no Tag, icon or handlers.
									if((broker != null) && (broker.IsTaskAllowed(strClsid)))
									{
										ISASAddInElementInfo taskInfo = taskReg.ElementInfo(strClsid);
										if(taskInfo != null)
										{
											// Get the friendly name in the current UI culture.
											string strUICulture = Thread.CurrentThread.CurrentUICulture.Name;
											ISASAddInCultureInfo cultureInfo = 
												taskInfo.CultureInfo(strUICulture);
											menuText = cultureInfo.TaskName + "...";

											using (Icon icon = taskInfo.GetIcon(16, 16))
											{
												if(icon != null)
												{
													// The bitmap is tracked by _menuImagesToDispose so
													// that it is released in Dispose, after the icon
													// itself is freed by the using block.
													_menuImageList.Images.Add(_menuImagesToDispose.AddImage(Bitmap.FromHicon(icon.Handle)));
													item.ImageList = _menuImageList;
													// The icon was just appended, so its index is the
													// last one: the third icon added gets index 2.
													item.ImageIndex = _menuImageList.Images.Count - 1;
												}
											}

											// new Guid throws FormatException if ID is not in GUID
											// format.
											item.Tag = new Guid(strClsid);
											item.Click += onClickEventHandler;
											item.Selected += onSelectEventHandler;
										}
									}
									break;
							}
						}

						if(menuText != string.Empty)
						{
							item.Text = menuText;

							menuItems.Add(item);
						}
					}
				}
			}
			
			// Remove any consecutive separators
			RemoveSeparators(menuItems);

			return menuItems;
		}

		/// <summary>
		/// Removes any separators that are last or repeated between menu items.  
		/// Looks specifically for items where BarItem.Text is "-" to determine 
		/// which items are separators.
		/// </summary>
		/// <param name="list">The list of bar items.</param>
		private void RemoveSeparators(ArrayList list)
		{	// Repeated separators
			ArrayList deleteList = new ArrayList();
			// An empty list also counts as only separators. A list cleared here has Count 0, so
			// the caller drops the whole submenu.
			if(HasOnlySeparators(list))
			{
				list.Clear();
			}
			else
			{
				BarItem item_n_1 = null;
				foreach(BarItem item in list)
				{
					if(item.Text.CompareTo("-") == 0)
					{
						if(list.IndexOf(item) == (list.Count - 1))
						{	// last item, delete
							deleteList.Add(item);
						}
						else if((item_n_1 != null) && (item_n_1.Text.CompareTo("-") == 0))
						{	// a repeated separator, delete
							deleteList.Add(item);
						}
					}

					// The previous item is tracked even when it is marked for deletion, so a run
					// of separators keeps only its first one: [A, -, -, -, B] becomes [A, -, B]. A
					// leading separator is never removed.
					item_n_1 = item;
				}

				// Deletion waits until the scan ends because removing from an ArrayList during its
				// foreach throws InvalidOperationException.
				foreach(BarItem item in deleteList)
				{
					list.Remove(item);
				}

				// A run of separators at the end, [A, -, -], loses only its last one in a pass,
				// so the list is scanned again until nothing is removed.
				if(deleteList.Count > 0)
				{
					RemoveSeparators(list);
				}
			}
		}

		/// <summary>
		/// Checks to see if an ArrayList is only made up of BarItems where Text == "-"
		/// </summary>
		/// <param name="list">The array list of bar items to examine</param>
		/// <returns>true if all items in the list are separators</returns>
		private bool HasOnlySeparators(ArrayList list)
		{
			bool onlySeparators = true;

			foreach(BarItem item in list)
			{
				// Only the exact text "-" marks a separator.
				if(item.Text.CompareTo("-") != 0)
				{
					onlySeparators = false;
					break;
				}
			}

			return onlySeparators;
		}

		/// <summary>
		/// Builds the menus based on the XML config file.  If the file can
		/// not be opened uses InitializeTaskMenusByCategory
		/// </summary>
		/// <returns>true if the task menus were initialized</returns>
		public bool InitializeTaskMenus()
		{
			FileInfo fiApp = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
			XmlTextReader reader = new XmlTextReader(fiApp.DirectoryName + @"\SEGMenu.config");
			// With no resolver, loading never fetches external entities or DTDs.
			reader.XmlResolver = null;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				doc.Load(reader);
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message, "GARRETRA.EG.SEGuide.Librarian");
				// Returns false even though category menus were built as a fallback.
				InitializeTaskMenusByCategory();
				return false;
			}
			finally
			{
				// The reader is closed on both success and failure, so the config file is never
				// left open.
				reader.Close();
				reader = null;
			}

			XmlElement root = doc.DocumentElement;
			// I get all the items in the first node so that I can process 
			// all the nodes recursively.  Otherwise, the first
			// set of menus would be in a different form than the following nodes.
			foreach(XmlNode child in root.ChildNodes)
			{
				if(child.NodeType != XmlNodeType.Comment)
				{
					ArrayList items = BuildMenuFromXmlNode(child);

					if(items.Count > 0)
					{
						// Top level menu
						barManager.Items.AddRange(items);

						XmlAttribute attName = child.Attributes["NAME"];
						if(attName != null)
						{
							string menuName = attName.Value;
							// The comparison is case-sensitive. Items under any other NAME are
							// registered with barManager but are not placed in any of the exposed
							// menus.
							if(menuName.CompareTo("Graph") == 0)
							{
								mnuGraph.Items.AddRange(items);
							}
							else if(menuName.CompareTo("Summarize") == 0)
							{
								mnuSummarize.Items.AddRange(items);
							}
							else if(menuName.CompareTo("Data") == 0)
							{
								mnuData.Items.AddRange(items);
							}
							else if(menuName.CompareTo("Analyze") == 0)
							{
								mnuAnalyze.Items.AddRange(items);
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Simple auto generation of what is an SDS task based on the category.
		/// </summary>
		protected void InitializeTaskMenusByCategory()
		{
			string strUICulture = Thread.CurrentThread.CurrentUICulture.Name;
			string[] arrCategories = taskReg.Categories(strUICulture, false);

			BarItem[] items = new BarItem[arrCategories.Length];

			// Enumerate categories
			for(int i=0; i < arrCategories.Length; i++)
			{
				ParentBarItem topMenu = new ParentBarItem(arrCategories[i]);
				items[i] = topMenu;

				ISASAddInElementInfo[] taskInfos = taskReg.ElementInfoList(arrCategories[i], strUICulture, false);
				// Tasks are not filtered through broker on this path, unlike the XML and add-in
				// paths.
				BarItem[] subItems = new BarItem[taskInfos.Length];

				// Build each menu item under the parent
				for(int j=0; j < taskInfos.Length; j++)
				{
					ISASAddInCultureInfo cultureInfo = taskInfos[j].CultureInfo(strUICulture);
					BarItem item = new BarItem(cultureInfo.TaskName + "...");
					subItems[j] = item;

					item.Tag = new Guid(taskInfos[j].Clsid);
					// The ImageList is set even when no icon is found; ImageIndex then keeps its
					// default.
					item.ImageList = _categoryImageList;
					item.Click += onClickEventHandler;
					item.Selected += onSelectEventHandler;

					using (Icon icon = taskInfos[j].GetIcon(16, 16))
					{
						if(icon != null)
						{
							_categoryImageList.Images.Add(_categoryImagesToDispose.AddImage(icon.ToBitmap()));
							item.ImageIndex = _categoryImageList.Images.Count - 1;
						}
					}
				}
            
				if(subItems.Length > 0)
				{
					barManager.Items.AddRange(subItems);
					topMenu.Items.AddRange(subItems);
				}
			}

			if(items.Length > 0)
			{
				barManager.Items.AddRange(items);
				// Every category menu goes under Analyze.
				mnuAnalyze.Items.AddRange(items);
			}
		}

		/// <summary>
		/// Add the menu items for the addins loaded in AddInRegistry.
		/// </summary>
		/// <returns>true if successful</returns>
		public bool InitializeAddinMenus()
		{
			ArrayList arrElements = new ArrayList();
			string strUICulture = Thread.CurrentThread.CurrentUICulture.Name;
			ISASAddInElementInfo[] elementInfos = taskReg.ElementInfoList(strUICulture);

			// Try to remove any existing SEG tasks.
			for(int i = 0; i < elementInfos.Length; i++)
			{
				// Only tasks that TaskInformation does not recognize (Unknown) are offered as
				// add-ins.
				if(TaskInformation.TaskFromGUID(elementInfos[i].Clsid) == TaskInformation.Tasks.Unknown)
				{
					arrElements.Add(elementInfos[i]);				
				}
			}

			// Since we are not removing the SDS tasks just the SEG tasks, see
			// if there are any addins left to add.
			if(arrElements.Count > 0)
			{
				BarItem[] items = new BarItem[arrElements.Count];
				for(int i = 0; i < arrElements.Count; i++)
				{
					ISASAddInElementInfo ai = arrElements[i] as ISASAddInElementInfo;

					// Exclude any task the current users is not allowed to run.
					if((broker != null) && (broker.IsTaskAllowed(ai.Clsid)))
					{
						// Get the friendly name in the current UI culture.
						ISASAddInCultureInfo cultureInfo = ai.CultureInfo(strUICulture);
						BarItem item = new BarItem(cultureInfo.TaskName + "...");
						items[i] = item;

						item.Tag = new Guid(ai.Clsid);
						item.ImageList = _addinImageList;
						item.Click += onClickEventHandler;
						item.Selected += onSelectEventHandler;

						using (Icon icon = ai.GetIcon(16, 16))
						{
							if(icon != null)
							{
								_addinImageList.Images.Add(_addinImagesToDispose.AddImage(Bitmap.FromHicon(icon.Handle)));
								item.ImageIndex = _addinImageList.Images.Count - 1;
							}
						}
					}
				}
            
				// A task the user may not run left its slot empty.
				items = Array.FindAll(items, delegate(BarItem b) { return b != null; });
				if(items.Length > 0)
				{
					barManager.Items.AddRange(items);

					mnuAddIn.Items.AddRange(items);
				}
			}

			// Always returns true.
			return true;
		}

		/// <summary>
		/// Read-only property to included bar item when this library is used as barManger.Items.AddRange(libraryInstance.GraphMenuItems)
		/// </summary>
		public ParentBarItem GraphMenuItems
		{
			get
			{
				return mnuGraph;
			}
		}
		/// <summary>
		/// Read-only property to included bar item when this library is used as barManger.Items.AddRange(libraryInstance.SummarizeMenuItems)
		/// </summary>
		public ParentBarItem SummarizeMenuItems
		{
			get
			{
				return mnuSummarize;
			}
		}
		/// <summary>
		/// Read-only property to included bar item when this library is used as barManger.Items.AddRange(libraryInstance.DataMenuItems)
		/// </summary>
		public ParentBarItem DataMenuItems
		{
			get
			{
				return mnuData;
			}
		}
		/// <summary>
		/// Read-only property to included bar item when this library is used as barManger.Items.AddRange(libraryInstance.AnalyzeMenuItems)
		/// </summary>
		public ParentBarItem AnalyzeMenuItems
		{
			get
			{
				return mnuAnalyze;
			}
		}
		/// <summary>
		/// Read-only property to included bar item when this library is used as barManger.Items.AddRange(libraryInstance.AddInMenuItems)
		/// </summary>
		public ParentBarItem AddInMenuItems
		{
			get
			{
				return mnuAddIn;
			}
		}
		#endregion Methods
		#region IDisposable Members

		/// <summary>
		/// The destructor for the instance.
		/// </summary>
		~Librarian()
		{
			// Passing false to come from destructor
			Dispose(false);
		}

		/// <summary>
		/// Releases image lists and the images held for them.
		/// </summary>
		public void Dispose()
		{
			// Passing true to this way of calling Dispose
			// 1) Dispose was called
			// 2) We need to dispose the images
			Dispose(true);

			// We do not need to have the destructor called once we are disposed
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases image lists and the images held for them
		/// </summary>
		/// <param name="disposing">
		/// true if the user called Dispose, false if called from destructor.
		/// </param>
		protected virtual void Dispose(bool disposing) 
		{
			// Managed image lists and bitmaps are released only on an explicit Dispose. The
			// finalizer path touches nothing, since those objects may already be finalized.
			if(disposing)
			{
				// Free any MenuItem images
				if(_menuImageList != null)
				{
					// Each list is disposed before the bitmaps it displays.
					_menuImageList.Dispose();	
				}

				if(_menuImagesToDispose != null)
				{
					_menuImagesToDispose.Dispose();
				}

				// Free any bitmaps for categories
				if(_categoryImageList != null)
				{
					_categoryImageList.Dispose();
				}

				if(_categoryImagesToDispose != null)
				{
					_categoryImagesToDispose.Dispose();
				}

				// Free any addin images
				if(_addinImageList != null)
				{
					_addinImageList.Dispose();
				}

				if(_addinImagesToDispose != null)
				{
					_addinImagesToDispose.Dispose();
				}
			}
		}

		#endregion IDisposable Members
	}
}
