// Stands in for the analysis tasks of the add-in registry (AddInRegistry.xml), which are separate products.
using System;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GARRETRA.EG.AddIns;
using GARRETRA.EG.AddIns.Management;

namespace AnalysisTasks
{
	/// <summary>
	/// One plain dialog serves every task. The statements typed there go into the task's code after
	/// each of its procedures (ProcsUsed). State keeps the input names on its first line and the
	/// statements after it, so a reloaded task makes the same code.
	/// </summary>
	public class StandInTask : IAddInTask
	{
		private ISASAddInElementInfo info;
		private string statements = string.Empty;
		private string[] inputData = new string[0];

		public void Initialize(ISASAddInElementInfo info)
		{
			this.info = info;
		}

		public bool RequiresData
		{
			get
			{
				return true;
			}
		}

		public ShowResult Show(IWin32Window owner, string[] inputData)
		{
			string[] names = inputData == null ? new string[0] : inputData;
			string taskName = info.CultureInfo(Thread.CurrentThread.CurrentUICulture.Name).TaskName;

			using (Form dlg = new Form())
			{
				Label input = new Label();
				input.Text = "Input data: " + (names.Length > 0 ? string.Join(", ", names) : "(none)")
					+ Environment.NewLine + "Procedures: " + info.ProcsUsed + Environment.NewLine + "Statements:";
				input.Dock = DockStyle.Top;
				input.Height = 48;

				TextBox statementsBox = new TextBox();
				statementsBox.Multiline = true;
				statementsBox.AcceptsReturn = true;
				statementsBox.ScrollBars = ScrollBars.Both;
				statementsBox.Font = new Font(FontFamily.GenericMonospace, 9);
				statementsBox.Dock = DockStyle.Fill;
				statementsBox.Text = statements;

				Button run = new Button();
				run.Text = "Run";
				run.DialogResult = DialogResult.Yes;
				Button save = new Button();
				save.Text = "Save";
				save.DialogResult = DialogResult.OK;
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				FlowLayoutPanel buttons = new FlowLayoutPanel();
				buttons.FlowDirection = FlowDirection.RightToLeft;
				buttons.Dock = DockStyle.Bottom;
				buttons.Height = 36;
				buttons.Controls.Add(cancel);
				buttons.Controls.Add(save);
				buttons.Controls.Add(run);

				dlg.Controls.Add(statementsBox);
				dlg.Controls.Add(input);
				dlg.Controls.Add(buttons);
				dlg.CancelButton = cancel;
				dlg.Text = taskName;
				dlg.ShowInTaskbar = false;
				dlg.MinimizeBox = false;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.ClientSize = new Size(480, 320);

				DialogResult answer = owner == null ? dlg.ShowDialog() : dlg.ShowDialog(owner);
				if (answer == DialogResult.Cancel)
				{
					return ShowResult.Cancel;
				}
				statements = statementsBox.Text;
				this.inputData = names;
				return answer == DialogResult.Yes ? ShowResult.Run : ShowResult.SaveAndExit;
			}
		}

		public string Code
		{
			get
			{
				StringBuilder code = new StringBuilder();
				foreach (string proc in info.ProcsUsed.Split(new char[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					code.Append("PROC ").Append(proc);
					if (inputData.Length > 0)
					{
						code.Append(" DATA=").Append(inputData[0]);
					}
					code.Append(";").Append(Environment.NewLine);
					if (statements.Trim().Length > 0)
					{
						code.Append(statements.Trim()).Append(Environment.NewLine);
					}
					code.Append("RUN;").Append(Environment.NewLine);
				}
				return code.ToString();
			}
		}

		public string State
		{
			get
			{
				return string.Join(",", inputData) + "\n" + statements;
			}
			set
			{
				string text = value == null ? string.Empty : value;
				int newLine = text.IndexOf('\n');
				string inputs = newLine < 0 ? string.Empty : text.Substring(0, newLine);
				inputData = inputs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				statements = newLine < 0 ? text : text.Substring(newLine + 1);
			}
		}
	}
}
