/*
 * Builds a fixed, centered dialog in code. One label fills the form and shows the AppName string
 * from the GARRETRA.EG.SEGuide.Strings resources and the executing assembly's version. A
 * bottom-docked OK button closes the dialog.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace GARRETRA.EG.SEGuide.Forms
{
	/// <summary>
	/// Help > About: the product name and the program's version.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		public AboutBox()
		{
			ResourceManager resStrings = new ResourceManager("GARRETRA.EG.SEGuide.Strings", Assembly.GetExecutingAssembly());
			string appName = resStrings.GetString("AppName");

			Label info = new Label();
			// Version.ToString gives all four parts, for example 1.2.0.0.
			info.Text = appName + Environment.NewLine + Environment.NewLine
				+ "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
			info.Dock = DockStyle.Fill;
			info.TextAlign = ContentAlignment.MiddleCenter;

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;

			// The Fill label is added before the Bottom button; the later-added button is docked
			// first, so it takes the bottom strip and the label fills the rest.
			Controls.Add(info);
			Controls.Add(ok);
			AcceptButton = ok;
			// Enter and Escape both close the dialog with OK.
			CancelButton = ok;
			Text = "About " + appName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(340, 160);
		}
	}
}
