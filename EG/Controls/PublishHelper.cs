using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.SDS.Model;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.Controls
{
	public sealed class PublishHelper
	{
		private PublishHelper()
		{
		}

		// The publishing channels are listed by the metadata server the broker reads.
		public static bool CheckForChannels(Broker broker)
		{
			try
			{
				return broker != null && Broker.Metadata().Channels.Length > 0;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Adds the elements to the package; a task brings its results (logs, output data) along.
		/// </summary>
		public static void AddElementsToPackage(PubSub.Publisher publisher, Element[] elements, EGOptions options)
		{
			if (publisher == null || elements == null)
			{
				return;
			}
			foreach (Element e in elements)
			{
				AddItem(publisher, e);
				SubmitableElement task = e as SubmitableElement;
				if (task != null)
				{
					foreach (Element result in task.GetResults())
					{
						AddItem(publisher, result);
					}
					if (publisher.SDSServer == null && task.Server != null && task.Server.Length > 0)
					{
						publisher.SDSServer = task.Server;
					}
				}
			}
			if (publisher.SDSServer == null && options != null)
			{
				publisher.SDSServer = options.DefaultServer;
			}
		}

		private static void AddItem(PubSub.Publisher publisher, Element e)
		{
			if (e != null && !publisher.PackageToPublish.Items.Contains(e))
			{
				publisher.PackageToPublish.Items.Add(e);
			}
		}

		/// <summary>
		/// Lets the user pick more project elements for the package; null when cancelled.
		/// </summary>
		public static Element[] ShowAddItemsDialog(IWin32Window owner, PubSub.Publisher publisher)
		{
			ProjectCollection project = publisher == null ? null : publisher.Project;
			if (project == null)
			{
				return null;
			}
			// Packaged already: the items, and what a packaged shortcut points to.
			ArrayList packaged = new ArrayList(publisher.PackageToPublish.Items);
			foreach (Element e in publisher.PackageToPublish.Items)
			{
				if (e is ShortCutToElement)
				{
					packaged.Add(((ShortCutToElement)e).ReferenceElement);
				}
			}
			ArrayList candidates = new ArrayList();
			foreach (Element e in project.GetElementList())
			{
				if (e != publisher.Owner && e.Type != ElementType.ProcessFlow && !(e is ShortCutToElement) && !packaged.Contains(e))
				{
					candidates.Add(e);
				}
			}
			ArrayList chosen = PickElements(owner, "Add Items", candidates);
			return chosen == null ? null : (Element[])chosen.ToArray(typeof(Element));
		}

		/// <summary>
		/// The stored-process wizard's "Add code": the text of a code file the user picks, or null.
		/// </summary>
		public static string ShowAddCodeDialog(IWin32Window owner)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "Code files (*.garretra)|*.garretra|All files (*.*)|*.*";
				if (dlg.ShowDialog(owner) != DialogResult.OK)
				{
					return null;
				}
				return System.IO.File.ReadAllText(dlg.FileName);
			}
		}

		/// <summary>
		/// A checked list of elements; returns the checked ones, or null when cancelled.
		/// </summary>
		public static ArrayList PickElements(IWin32Window owner, string title, ArrayList elements)
		{
			using (Form form = new Form())
			{
				form.Text = title;
				form.ClientSize = new Size(320, 300);
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.MaximizeBox = false;
				form.MinimizeBox = false;
				form.ShowInTaskbar = false;
				form.StartPosition = FormStartPosition.CenterParent;
				CheckedListBox list = new CheckedListBox();
				list.CheckOnClick = true;
				list.DisplayMember = "ParentedLabel";
				list.SetBounds(10, 10, 300, 245);
				foreach (Element e in elements)
				{
					list.Items.Add(e);
				}
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(140, 265, 80, 25);
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(230, 265, 80, 25);
				form.Controls.AddRange(new Control[] { list, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				if (form.ShowDialog(owner) != DialogResult.OK)
				{
					return null;
				}
				return new ArrayList(list.CheckedItems);
			}
		}
	}
}
