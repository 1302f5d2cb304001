// Stands in for the Syncfusion UI library: hosts docking windows as tabs on the sides of the main window (the side is the control's Dock: Left, Right, Top or Bottom; Left otherwise).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public class DockingManager : Component, ISupportInitialize
	{
		private class Pane
		{
			public System.Windows.Forms.Control Control;
			public TabPage Page = new TabPage();
			public DockStyle Side = DockStyle.Left;
			public bool Visible = true;
			public bool AutoHide = false;
		}

		private System.Windows.Forms.Control host;
		private ArrayList panes = new ArrayList();
		private ArrayList hiddenOnLoad = new ArrayList();
		private Hashtable sides = new Hashtable();
		private ImageList imageList;
		private bool laidOut = false;

		// Raised when the host form loads, after the saved pane visibility has been applied.
		public event EventHandler NewDockStateEndLoad;

		public DockingManager()
		{
		}

		public DockingManager(IContainer container)
		{
			container.Add(this);
		}

		public MemoryStream DockLayoutStream { get; set; }
		public bool PersistState { get; set; }

		public System.Windows.Forms.Control HostControl
		{
			get { return host; }
			set
			{
				host = value;
				Form form = host as Form;
				if (form != null)
				{
					form.Load += new EventHandler(HostLoad);
					form.Closing += new CancelEventHandler(HostClosing);
				}
			}
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set
			{
				imageList = value;
				foreach (TabControl tabs in sides.Values)
				{
					tabs.ImageList = value;
				}
			}
		}

		public System.Windows.Forms.Control ActiveControl
		{
			get
			{
				foreach (Pane p in panes)
				{
					if (p.Control.ContainsFocus)
					{
						return p.Control;
					}
				}
				return null;
			}
		}

		public IEnumerator Controls
		{
			get
			{
				ArrayList controls = new ArrayList();
				foreach (Pane p in panes)
				{
					controls.Add(p.Control);
				}
				return controls.GetEnumerator();
			}
		}

		private Pane Find(System.Windows.Forms.Control c)
		{
			foreach (Pane p in panes)
			{
				if (p.Control == c)
				{
					return p;
				}
			}
			return null;
		}

		public void SetEnableDocking(System.Windows.Forms.Control c, bool enable)
		{
			Pane p = Find(c);
			if (enable && p == null)
			{
				p = new Pane();
				p.Control = c;
				panes.Add(p);
				if (laidOut)
				{
					Host(p);
					Arrange();
				}
			}
			else if (!enable && p != null)
			{
				panes.Remove(p);
				Arrange();
				p.Page.Controls.Remove(c);
			}
		}

		public bool GetEnableDocking(System.Windows.Forms.Control c)
		{
			return Find(c) != null;
		}

		public void SetHiddenOnLoad(System.Windows.Forms.Control c, bool hidden)
		{
			hiddenOnLoad.Remove(c);
			if (hidden)
			{
				hiddenOnLoad.Add(c);
			}
		}

		public void SetDockLabel(System.Windows.Forms.Control c, string label)
		{
			Pane p = Find(c);
			if (p != null)
			{
				p.Page.Text = label;
			}
		}

		public void SetDockIcon(System.Windows.Forms.Control c, int index)
		{
			Pane p = Find(c);
			if (p != null)
			{
				p.Page.ImageIndex = index;
			}
		}

		public bool GetDockVisibility(System.Windows.Forms.Control c)
		{
			Pane p = Find(c);
			return p != null && p.Visible;
		}

		public void SetDockVisibility(System.Windows.Forms.Control c, bool visible)
		{
			Pane p = Find(c);
			if (p != null && p.Visible != visible)
			{
				p.Visible = visible;
				Arrange();
			}
		}

		// An auto-hidden pane gives its room to the documents until auto-hide is turned off.
		public bool GetAutoHideMode(System.Windows.Forms.Control c)
		{
			Pane p = Find(c);
			return p != null && p.AutoHide;
		}

		/// <summary>
		/// An auto-hidden pane is simply left out of its side's tabs in this stub, while Syncfusion
		/// keeps it as a tab on the window edge that slides the pane out when pointed at.
		/// </summary>
		public void SetAutoHideMode(System.Windows.Forms.Control c, bool autoHide)
		{
			Pane p = Find(c);
			if (p != null && p.AutoHide != autoHide)
			{
				p.AutoHide = autoHide;
				Arrange();
			}
		}

		public void ActivateControl(System.Windows.Forms.Control c)
		{
			Pane p = Find(c);
			if (p == null)
			{
				return;
			}
			if (p.AutoHide)
			{
				p.AutoHide = false;
				Arrange();
			}
			TabControl tabs = p.Page.Parent as TabControl;
			if (tabs != null)
			{
				tabs.SelectedTab = p.Page;
			}
			if (!c.ContainsFocus)
			{
				c.SelectNextControl(null, true, true, true, false);
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			if (laidOut || host == null)
			{
				return;
			}
			laidOut = true;
			host.SuspendLayout();
			foreach (Pane p in panes)
			{
				Host(p);
			}
			Arrange();
			host.ResumeLayout();
		}

		/// <summary>
		/// Each pane stays a fixed tab on the one side its control's Dock picked. Unlike
		/// Syncfusion, this stub offers the user no dragging, floating or redocking of a pane.
		/// </summary>
		private void Host(Pane p)
		{
			DockStyle dock = p.Control.Dock;
			if (dock == DockStyle.Right || dock == DockStyle.Top || dock == DockStyle.Bottom)
			{
				p.Side = dock;
			}
			p.Visible = !hiddenOnLoad.Contains(p.Control);
			TabControl tabs = (TabControl)sides[p.Side];
			if (tabs == null)
			{
				Splitter splitter = new Splitter();
				splitter.Dock = p.Side;
				tabs = new TabControl();
				tabs.Dock = p.Side;
				tabs.ImageList = imageList;
				tabs.Tag = splitter;
				if (p.Side == DockStyle.Left || p.Side == DockStyle.Right)
				{
					tabs.Width = Math.Min(Math.Max(p.Control.Width, 150), 400);
				}
				else
				{
					tabs.Height = Math.Min(Math.Max(p.Control.Height, 100), 300);
				}
				// the splitter is added first so that it sits inside its pane
				host.Controls.Add(splitter);
				host.Controls.Add(tabs);
				sides[p.Side] = tabs;
				foreach (System.Windows.Forms.Control c in host.Controls)
				{
					if (c is MdiClient)
					{
						c.BringToFront();
					}
				}
			}
			p.Control.Dock = DockStyle.Fill;
			p.Control.Visible = true;
			p.Page.Controls.Add(p.Control);
		}

		// Shown panes are tabs on their side, in the order they were registered; a side with none is hidden.
		private void Arrange()
		{
			if (!laidOut)
			{
				return;
			}
			foreach (DictionaryEntry side in sides)
			{
				TabControl tabs = (TabControl)side.Value;
				ArrayList shown = new ArrayList();
				foreach (Pane p in panes)
				{
					if (p.Side == (DockStyle)side.Key && p.Visible && !p.AutoHide)
					{
						shown.Add(p.Page);
					}
				}
				bool same = shown.Count == tabs.TabCount;
				for (int i = 0; same && i < shown.Count; i++)
				{
					same = tabs.TabPages[i] == shown[i];
				}
				if (!same)
				{
					TabPage selected = tabs.SelectedTab;
					// Mono's TabControl keeps its selected index while pages are removed and reads it when focus leaves a removed page.
					tabs.SelectedIndex = -1;
					tabs.TabPages.Clear();
					tabs.TabPages.AddRange((TabPage[])shown.ToArray(typeof(TabPage)));
					if (shown.Contains(selected))
					{
						tabs.SelectedTab = selected;
					}
				}
				tabs.Visible = shown.Count > 0;
				((Splitter)tabs.Tag).Visible = shown.Count > 0;
			}
		}

		private string StateFile()
		{
			return Path.Combine(Application.UserAppDataPath, host.Name + ".dockstate");
		}

		// The saved state is one line per pane: its control's name, "=", and 1 when shown or 0 when hidden.
		private void HostLoad(object sender, EventArgs e)
		{
			// Only each pane's shown or hidden state is saved and restored, matched by the
			// control's Name. Syncfusion's persisted dock state also keeps sides, sizes and
			// floating positions.
			if (PersistState)
			{
				try
				{
					if (File.Exists(StateFile()))
					{
						foreach (string line in File.ReadAllLines(StateFile()))
						{
							string[] parts = line.Split('=');
							foreach (Pane p in panes)
							{
								if (parts.Length == 2 && p.Control.Name == parts[0])
								{
									p.Visible = parts[1] == "1";
								}
							}
						}
						Arrange();
					}
				}
				catch (IOException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
			if (NewDockStateEndLoad != null)
			{
				NewDockStateEndLoad(this, EventArgs.Empty);
			}
		}

		private void HostClosing(object sender, CancelEventArgs e)
		{
			if (!PersistState || e.Cancel)
			{
				return;
			}
			ArrayList lines = new ArrayList();
			foreach (Pane p in panes)
			{
				lines.Add(p.Control.Name + "=" + (p.Visible ? "1" : "0"));
			}
			try
			{
				File.WriteAllLines(StateFile(), (string[])lines.ToArray(typeof(string)));
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && host != null)
			{
				if (host is Form)
				{
					((Form)host).Load -= new EventHandler(HostLoad);
					((Form)host).Closing -= new CancelEventHandler(HostClosing);
				}
				foreach (TabControl tabs in sides.Values)
				{
					host.Controls.Remove((Splitter)tabs.Tag);
					host.Controls.Remove(tabs);
					((Splitter)tabs.Tag).Dispose();
					tabs.Dispose();
				}
				sides.Clear();
				panes.Clear();
			}
			base.Dispose(disposing);
		}
	}
}
