using System.Windows.Forms;

namespace GARRETRA.EG.Controls.StyleEditor
{
	/// <summary>
	/// A list of the styles its StyleFinder finds; the items are StyleInfo objects.
	/// </summary>
	public class StylePickerListBox : ListBox
	{
		private StyleFinder styles = new StyleFinder();

		public StyleFinder Styles
		{
			get { return styles; }
		}

		// Called from the start-up worker thread too, so the list is filled on its own thread.
		public void LoadStyles()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(LoadStyles));
				return;
			}
			styles.BuildStyleList();
			BeginUpdate();
			Items.Clear();
			foreach (StyleInfo style in styles.Styles)
			{
				Items.Add(style);
			}
			EndUpdate();
		}
	}
}
