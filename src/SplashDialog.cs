/*
 * Shows the application name from the Strings resources in large bold type, with the executing
 * assembly's version number beneath it. The window has a fixed border and no control box, and it
 * is centred on the screen.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace GARRETRA.EG.SEGuide
{
	/// <summary>
	/// Shown by App.Startup before the main window is built; the main window closes it once it
	/// is shown.
	/// </summary>
	public class SplashDialog : System.Windows.Forms.Form
	{
		public SplashDialog()
		{
			ResourceManager resStrings = new ResourceManager("GARRETRA.EG.SEGuide.Strings", Assembly.GetExecutingAssembly());

			Label title = new Label();
			title.Text = resStrings.GetString("AppName");
			// Font here is the form's own font, so the title keeps that family and changes only
			// its size and weight.
			title.Font = new Font(Font.FontFamily, 16, FontStyle.Bold);
			title.Dock = DockStyle.Fill;
			title.TextAlign = ContentAlignment.MiddleCenter;

			Label version = new Label();
			version.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			version.Dock = DockStyle.Bottom;
			version.TextAlign = ContentAlignment.MiddleCenter;

			Controls.Add(title);
			// The version label, added last, docks first along the bottom, and the title fills the
			// space above it.
			Controls.Add(version);
			BackColor = SystemColors.Window;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(420, 180);
			Text = title.Text;
		}
	}
}
