// Stands in for the Syncfusion UI library: shows the document windows of an MDI form as maximized windows with a row of tabs above them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public class TabbedMDIManager : Component
	{
		private Form container;
		private MdiClient client;
		/// <summary>
		/// One tab strip serves every document window here. Syncfusion can split the documents into
		/// several tab groups, each with its own TabHost, which GetTabHostFromForm then tells
		/// apart.
		/// </summary>
		private TabHost host;
		private ArrayList forms = new ArrayList();

		public TabbedMDIManager()
		{
		}

		public TabbedMDIManager(IContainer container)
		{
			container.Add(this);
		}

		// The tabbed document windows, in tab order.
		public Form[] MdiChildren
		{
			get { return (Form[])forms.ToArray(typeof(Form)); }
		}

		public TabHost GetTabHostFromForm(Form form)
		{
			return forms.Contains(form) ? host : null;
		}

		public void AttachToMdiContainer(Form form)
		{
			if (container != null)
			{
				return;
			}
			container = form;
			host = new TabHost();
			form.Controls.Add(host);
			form.Controls.SetChildIndex(host, 0);
			foreach (System.Windows.Forms.Control c in form.Controls)
			{
				if (c is MdiClient)
				{
					client = (MdiClient)c;
				}
			}
			if (client != null)
			{
				client.BringToFront();
				client.ControlAdded += new ControlEventHandler(ChildAdded);
				client.ControlRemoved += new ControlEventHandler(ChildRemoved);
			}
			form.MdiChildActivate += new EventHandler(ChildActivated);
			host.MDITabPanel.SelectedIndexChanged += new EventHandler(TabSelected);
			foreach (Form child in form.MdiChildren)
			{
				Add(child);
			}
		}

		// Does nothing when not attached; restoreChildren puts the windows back to their normal size.
		public void DetachFromMdiContainer(Form form, bool restoreChildren)
		{
			if (container == null || form != container)
			{
				return;
			}
			if (client != null)
			{
				client.ControlAdded -= new ControlEventHandler(ChildAdded);
				client.ControlRemoved -= new ControlEventHandler(ChildRemoved);
			}
			form.MdiChildActivate -= new EventHandler(ChildActivated);
			foreach (Form child in forms)
			{
				child.Closed -= new EventHandler(ChildClosed);
				child.TextChanged -= new EventHandler(ChildTextChanged);
				if (restoreChildren)
				{
					child.WindowState = FormWindowState.Normal;
				}
			}
			forms.Clear();
			form.Controls.Remove(host);
			host.Dispose();
			host = null;
			client = null;
			container = null;
		}

		private void Add(Form child)
		{
			if (forms.Contains(child))
			{
				return;
			}
			forms.Add(child);
			child.WindowState = FormWindowState.Maximized;
			child.Closed += new EventHandler(ChildClosed);
			child.TextChanged += new EventHandler(ChildTextChanged);
			host.MDITabPanel.AddTab(child);
		}

		private void ChildAdded(object sender, ControlEventArgs e)
		{
			Form child = e.Control as Form;
			if (child != null)
			{
				Add(child);
			}
		}

		private void ChildRemoved(object sender, ControlEventArgs e)
		{
			if (forms.Contains(e.Control))
			{
				ChildClosed(e.Control, EventArgs.Empty);
			}
		}

		private void ChildClosed(object sender, EventArgs e)
		{
			Form child = (Form)sender;
			child.Closed -= new EventHandler(ChildClosed);
			child.TextChanged -= new EventHandler(ChildTextChanged);
			forms.Remove(child);
			if (host != null)
			{
				host.MDITabPanel.RemoveTab(child);
			}
		}

		private void ChildTextChanged(object sender, EventArgs e)
		{
			TabPageAdv page = host.MDITabPanel.GetTabPageAdvFromForm((Form)sender);
			if (page != null)
			{
				page.Text = ((Form)sender).Text;
			}
		}

		private void ChildActivated(object sender, EventArgs e)
		{
			TabPageAdv page = host.MDITabPanel.GetTabPageAdvFromForm(container.ActiveMdiChild);
			if (page != null && host.MDITabPanel.SelectedTab != page)
			{
				host.MDITabPanel.SelectedTab = page;
			}
		}

		private void TabSelected(object sender, EventArgs e)
		{
			TabPageAdv page = host.MDITabPanel.SelectedTab as TabPageAdv;
			if (page != null && page.Form != container.ActiveMdiChild)
			{
				page.Form.Activate();
			}
		}
	}
}
