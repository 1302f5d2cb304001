// Stands in for the Syncfusion UI library: the tabs of the document windows, one per window, with the window's icon.
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public class MDITabPanel : TabControl
	{
		public MDITabPanel()
		{
			ImageList = new ImageList();
			ImageList.ColorDepth = ColorDepth.Depth32Bit;
			ImageList.ImageSize = new Size(16, 16);
		}

		public TabPageAdv GetTabPageAdvFromForm(Form form)
		{
			foreach (TabPageAdv page in TabPages)
			{
				if (page.Form == form)
				{
					return page;
				}
			}
			return null;
		}

		// Each tab gets its own image slot, so a window's icon can be replaced in place.
		internal void AddTab(Form form)
		{
			TabPageAdv page = new TabPageAdv(form);
			ImageList.Images.Add(form.Icon != null ? form.Icon.ToBitmap() : new Bitmap(16, 16));
			page.ImageIndex = ImageList.Images.Count - 1;
			TabPages.Add(page);
			SelectedTab = page;
		}

		internal void RemoveTab(Form form)
		{
			TabPageAdv page = GetTabPageAdvFromForm(form);
			if (page != null)
			{
				TabPages.Remove(page);
				page.Dispose();
			}
		}
	}
}
