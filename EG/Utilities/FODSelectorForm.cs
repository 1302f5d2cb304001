/*
 * Builds one radio button per FODType in the constructor, lays out only the visible ones in OnLoad
 * and reads the checked one back in OnClosed. Which choices show is held in a bool array indexed
 * by FODType, which the Show properties and the Mode setter edit; it must be set before the form
 * is shown. FOD stays LocalComputer until the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// Asks where to open from or save to: this computer, a server (or binder), the project,
	/// Exchange, ODBC, OLE DB or an OLAP cube. Saving and opening a project offer only this
	/// computer, the server and, if asked, the project; the other modes offer all unless switched off.
	/// </summary>
	public class FODSelectorForm : Form
	{
		/// <summary>
		/// Captions are in FODType order, so index i names both the radio button and the place.
		/// </summary>
		private static readonly string[] captions = new string[]
		{
			"My Computer", "GARRETRA Servers and Binders", "Project", "Microsoft Exchange", "ODBC Data Source", "OLE DB Data Source", "OLAP Cube"
		};

		private ModeType mode = ModeType.Open;
		/// <summary>
		/// Project starts hidden and the other six start shown.
		/// </summary>
		private bool[] shown = new bool[] { true, true, false, true, true, true, true };
		private RadioButton[] choices = new RadioButton[captions.Length];
		private Label whereToLabel = new Label();
		private FODType fod = FODType.LocalComputer;

		public FODSelectorForm()
		{
			Text = "Select Location";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			RightToLeft = LanguageSwitcher.IsCurrentCultureRTL ? RightToLeft.Yes : RightToLeft.No;
			whereToLabel.Text = "Where is the item?";
			whereToLabel.SetBounds(12, 10, 300, 20);
			Controls.Add(whereToLabel);
			for (int i = 0; i < captions.Length; i++)
			{
				choices[i] = new RadioButton();
				choices[i].Text = captions[i];
				Controls.Add(choices[i]);
			}
		}

		public ModeType Mode
		{
			get
			{
				return mode;
			}
			set
			{
				mode = value;
				bool all = value == ModeType.Open;
				// Mode resets Exchange through OLAPCube (indexes 3 to 6): they are shown for Open
				// and hidden otherwise. Set Mode before the Show properties, or it overwrites
				// them.
				for (int i = (int)FODType.Exchange; i < shown.Length; i++)
				{
					shown[i] = all;
				}
			}
		}

		public string WhereToLabelText
		{
			get
			{
				return whereToLabel.Text;
			}
			set
			{
				whereToLabel.Text = value;
			}
		}

		public bool ShowLocalComputer
		{
			get { return shown[(int)FODType.LocalComputer]; }
			set { shown[(int)FODType.LocalComputer] = value; }
		}

		public bool ShowGARRETRAServerBinder
		{
			get { return shown[(int)FODType.GARRETRAServer]; }
			set { shown[(int)FODType.GARRETRAServer] = value; }
		}

		public bool ShowProject
		{
			get { return shown[(int)FODType.Project]; }
			set { shown[(int)FODType.Project] = value; }
		}

		public bool ShowExchange
		{
			get { return shown[(int)FODType.Exchange]; }
			set { shown[(int)FODType.Exchange] = value; }
		}

		public bool ShowODBC
		{
			get { return shown[(int)FODType.ODBC]; }
			set { shown[(int)FODType.ODBC] = value; }
		}

		public bool ShowOLEDB
		{
			get { return shown[(int)FODType.OLEDB]; }
			set { shown[(int)FODType.OLEDB] = value; }
		}

		public bool ShowOLAPCube
		{
			get { return shown[(int)FODType.OLAPCube]; }
			set { shown[(int)FODType.OLAPCube] = value; }
		}

		/// <summary>
		/// The place chosen.
		/// </summary>
		public FODType FOD
		{
			get
			{
				return fod;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			int y = 36;
			bool first = true;
			for (int i = 0; i < choices.Length; i++)
			{
				choices[i].Visible = shown[i];
				if (shown[i])
				{
					choices[i].SetBounds(24, y, 280, 22);
					// The first visible choice is checked and the others are cleared.
					choices[i].Checked = first;
					first = false;
					y += 24;
				}
			}
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(148, y + 10, 80, 26);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(236, y + 10, 80, 26);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			// Each visible choice adds 24 pixels: with all seven shown, the buttons sit at y = 214
			// and the client area is 328 by 250.
			ClientSize = new Size(328, y + 46);
			base.OnLoad(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			// This runs for Cancel as well as OK, so FOD holds the checked choice either way; if
			// no choice is visible, FOD keeps its earlier value.
			for (int i = 0; i < choices.Length; i++)
			{
				if (shown[i] && choices[i].Checked)
				{
					fod = (FODType)i;
				}
			}
			base.OnClosed(e);
		}
	}
}
