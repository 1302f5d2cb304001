/*
 * Offers the start-up choices as a column of buttons on the left and a list of recent project
 * files on the right. Once the dialog closes, the caller reads the pick through Result,
 * SelectedProject and DontShowAgain. Each button carries its WelcomeFormResult in Tag, so one
 * click handler serves them all. Double-clicking a recent file sets LastOpenProject and keeps that
 * file's name. The caller must assign mru before the form loads, because OnLoad reads its FileList
 * then; a null mru leaves the list empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.SEGuide.Forms
{
	/// <summary>
	/// Start-up choice: a new project, code or data, a recent project, another project, or the
	/// tutorial. Set mru before showing it.
	/// </summary>
	public class WelcomeForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Read only in OnLoad, so the recent list shows the files this holds at load time.
		/// </summary>
		public MRU mru;

		/// <summary>
		/// These defaults are what the caller sees when the window closes without a choice: a new
		/// project and an empty project name.
		/// </summary>
		private WelcomeFormResult result = WelcomeFormResult.NewProject;
		private string selectedProject = string.Empty;
		private ListBox recentList;
		private CheckBox dontShowAgain;
		private FlowLayoutPanel buttons;

		public WelcomeForm()
		{
			// The panel must exist before the AddChoice calls below, since each of them adds its
			// button to it.
			buttons = new FlowLayoutPanel();
			buttons.FlowDirection = FlowDirection.TopDown;
			buttons.Dock = DockStyle.Left;
			buttons.Width = 170;
			buttons.Padding = new Padding(8);
			AddChoice("New Project", WelcomeFormResult.NewProject);
			AddChoice("New Code", WelcomeFormResult.NewCode);
			AddChoice("New Data", WelcomeFormResult.NewData);
			AddChoice("Open Project...", WelcomeFormResult.Browse);
			AddChoice("Tutorial", WelcomeFormResult.Tutorial);

			Label recentLabel = new Label();
			recentLabel.Text = "Open a recent project:";
			recentLabel.Dock = DockStyle.Top;

			recentList = new ListBox();
			recentList.Dock = DockStyle.Fill;
			recentList.IntegralHeight = false;
			recentList.DoubleClick += new EventHandler(OnRecentDoubleClick);

			Panel right = new Panel();
			right.Dock = DockStyle.Fill;
			right.Padding = new Padding(8);
			// The list is added before its label so that the label docks at the top and the list
			// fills the rest of the panel.
			right.Controls.Add(recentList);
			right.Controls.Add(recentLabel);

			dontShowAgain = new CheckBox();
			dontShowAgain.Text = "Don't show this window again";
			dontShowAgain.Dock = DockStyle.Bottom;
			dontShowAgain.Padding = new Padding(8, 0, 0, 0);

			// As docking runs from the last control added to the first, the right panel added here
			// fills what the left buttons and the bottom check box leave.
			Controls.Add(right);
			Controls.Add(buttons);
			Controls.Add(dontShowAgain);

			Text = "Welcome";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(520, 300);
		}

		public WelcomeFormResult Result
		{
			get
			{
				return result;
			}
		}

		public string SelectedProject
		{
			get
			{
				return selectedProject;
			}
		}

		public bool DontShowAgain
		{
			get
			{
				return dontShowAgain.Checked;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			recentList.Items.Clear();
			if (mru != null)
			{
				foreach (string fileName in mru.FileList)
				{
					recentList.Items.Add(fileName);
				}
			}
		}

		private void AddChoice(string text, WelcomeFormResult choice)
		{
			Button button = new Button();
			button.Text = text;
			button.Tag = choice;
			button.Width = 150;
			button.Click += new EventHandler(OnChoiceClick);
			buttons.Controls.Add(button);
		}

		private void OnChoiceClick(object sender, EventArgs e)
		{
			// The cast holds for every button made by AddChoice, which stores a WelcomeFormResult
			// in Tag.
			result = (WelcomeFormResult)((Button)sender).Tag;
			DialogResult = DialogResult.OK;
		}

		private void OnRecentDoubleClick(object sender, EventArgs e)
		{
			// A double-click while nothing is selected changes nothing and leaves the dialog open.
			if (recentList.SelectedItem != null)
			{
				selectedProject = (string)recentList.SelectedItem;
				result = WelcomeFormResult.LastOpenProject;
				DialogResult = DialogResult.OK;
			}
		}
	}
}
