// Stands in for the Syncfusion UI library: the tab of one document window.
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public class TabPageAdv : TabPage
	{
		private Form form;

		public TabPageAdv(Form form)
		{
			this.form = form;
			Text = form.Text;
		}

		public Form Form
		{
			get { return form; }
		}
	}
}
