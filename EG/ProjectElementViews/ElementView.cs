/*
 * Holds one Element and provides what all views share: title and icon from the element,
 * ElementViewEvent for commands the main window carries out, a Flush hook run on closing, and
 * plain-text printing. A derived view supplies its text through GetPrintText and turns printing on
 * with Printable. Print and PrintPreview then run the same begin, page and end handlers, which
 * share printReader and printFont.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElementViews
{
	// The document window of one project element. Derived views show the content; the base
	// raises the view's commands to the main window, flushes on closing and prints plain text.
	public class ElementView : Form, IPrintCommands, ISendToCommands
	{
		private Element element;
		private bool useElementLabelAsTitle = true;
		/// <summary>
		/// Shared by PageSetup, Print and PrintPreview, so a margin change applies to all of them.
		/// </summary>
		private PageSettings pageSettings = new PageSettings();
		/// <summary>
		/// Set by OnBeginPrint and read line by line across pages by OnPrintPage, so the handlers
		/// must run in the order begin, pages, end.
		/// </summary>
		private StringReader printReader;
		private Font printFont;

		public event ElementViewEventHandler ElementViewEvent;

		public ElementView()
		{
			this.Size = new Size(640, 480);
		}

		public ElementView(Element element) : this()
		{
			if (element == null)
			{
				// A null element means the item's content is gone, and the view refuses to open.
				throw new ViewException("The content of this item can't be found. It may have been moved or deleted.");
			}
			this.element = element;
			this.Text = element.Label;
			Icon icon = element.GetIcon(new Size(16, 16));
			if (icon != null)
			{
				this.Icon = icon;
			}
		}

		public Element Element
		{
			get { return element; }
		}

		public bool UseElementLabelAsTitle
		{
			get { return useElementLabelAsTitle; }
			set
			{
				useElementLabelAsTitle = value;
				// Setting true copies the label into the title again; false leaves the current
				// title.
				if (value && element != null)
				{
					this.Text = element.Label;
				}
			}
		}

		public bool Flush()
		{
			// Flushes without asking the user.
			return Flush(false);
		}

		// Writes pending edits back into the element (or its linked file). False means the user
		// cancelled, so the caller must not go on.
		public virtual bool Flush(bool promptForLinkedFiles)
		{
			return true;
		}

		protected void RaiseElementViewEvent(ElementViewEventType type)
		{
			// With no handler attached, the request is dropped.
			if (ElementViewEvent != null)
			{
				ElementViewEvent(this, new ElementViewEventArgs(type, element));
			}
		}

		protected void AddViewCommand(ContextMenu menu, string text, ElementViewEventType type)
		{
			MenuItem item = new MenuItem(text, new EventHandler(OnViewCommand));
			// The event type rides in the item's Tag and is read back in OnViewCommand, so one
			// handler serves every menu item.
			item.Tag = type;
			menu.MenuItems.Add(item);
		}

		private void OnViewCommand(object sender, EventArgs e)
		{
			RaiseElementViewEvent((ElementViewEventType)((MenuItem)sender).Tag);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// base.OnClosing runs first so other handlers can cancel; a disposed element is not
			// flushed; a false result from Flush keeps the window open.
			if (!e.Cancel && element != null && !element.IsDisposed && !Flush(true))
			{
				e.Cancel = true;
			}
		}

		#region Printing
		// A view that can print returns its content as text lines.
		protected virtual string GetPrintText()
		{
			return null;
		}

		protected virtual bool Printable
		{
			get { return false; }
		}

		public bool CanPageSetup
		{
			get { return Printable; }
		}

		public bool CanPrintPreview
		{
			get { return Printable; }
		}

		public bool CanPrint
		{
			get { return Printable; }
		}

		public void PageSetup()
		{
			using (PageSetupDialog dlg = new PageSetupDialog())
			{
				dlg.PageSettings = pageSettings;
				dlg.ShowDialog(this);
			}
		}

		// The pages are drawn here as pictures: a PrintDocument (and so PrintPreviewDialog) needs
		// an installed printer.
		public virtual void PrintPreview()
		{
			// Without a valid printer the page is 850 by 1100 with margins of 100; page settings
			// are in hundredths of an inch and are drawn here at one pixel per unit.
			Rectangle page = new Rectangle(0, 0, 850, 1100);
			Margins margins = new Margins(100, 100, 100, 100);
			if (pageSettings.PrinterSettings.IsValid)
			{
				page = new Rectangle(Point.Empty, pageSettings.Bounds.Size);
				margins = pageSettings.Margins;
			}
			// With the defaults, the text area runs from (100,100) to (750,1000).
			Rectangle marginBounds = Rectangle.FromLTRB(margins.Left, margins.Top, page.Width - margins.Right, page.Height - margins.Bottom);
			using (Form dlg = new Form())
			{
				dlg.Text = "Print Preview - " + Text;
				dlg.ShowInTaskbar = false;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.ClientSize = new Size(page.Width + 40, 700);
				FlowLayoutPanel pages = new FlowLayoutPanel();
				pages.Dock = DockStyle.Fill;
				pages.AutoScroll = true;
				pages.BackColor = SystemColors.AppWorkspace;
				dlg.Controls.Add(pages);
				OnBeginPrint(this, new PrintEventArgs());
				try
				{
					PrintPageEventArgs e;
					// The loop runs at least once, so empty text still shows one blank page; a new
					// picture is added per page until OnPrintPage reports no more.
					do
					{
						PictureBox picture = new PictureBox();
						picture.Image = new Bitmap(page.Width, page.Height);
						picture.Size = page.Size;
						pages.Controls.Add(picture);
						using (Graphics g = Graphics.FromImage(picture.Image))
						{
							g.Clear(Color.White);
							e = new PrintPageEventArgs(g, marginBounds, page, pageSettings);
							OnPrintPage(this, e);
						}
					}
					while (e.HasMorePages);
				}
				finally
				{
					// In finally, so the font is disposed even if drawing a page throws.
					OnEndPrint(this, new PrintEventArgs());
				}
				dlg.ShowDialog(this);
				// Bitmaps stay on screen until the preview window closes, and only then are they
				// disposed.
				foreach (PictureBox picture in pages.Controls)
				{
					picture.Image.Dispose();
				}
			}
		}

		public virtual void Print(PrinterSettings printerSettings)
		{
			PrintDocument doc = CreatePrintDocument();
			if (printerSettings != null)
			{
				// Null keeps the document's default printer.
				doc.PrinterSettings = printerSettings;
			}
			using (PrintDialog dlg = new PrintDialog())
			{
				dlg.Document = doc;
				dlg.UseEXDialog = true;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						doc.Print();
					}
					catch (InvalidPrinterException e)
					{
						MessageBox.Show(this, e.Message, doc.DocumentName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		private PrintDocument CreatePrintDocument()
		{
			PrintDocument doc = new PrintDocument();
			doc.DocumentName = this.Text;
			doc.DefaultPageSettings = pageSettings;
			doc.BeginPrint += new PrintEventHandler(OnBeginPrint);
			doc.EndPrint += new PrintEventHandler(OnEndPrint);
			doc.PrintPage += new PrintPageEventHandler(OnPrintPage);
			return doc;
		}

		private void OnBeginPrint(object sender, PrintEventArgs e)
		{
			string text = GetPrintText();
			printReader = new StringReader(text == null ? string.Empty : text);
			printFont = new Font(FontFamily.GenericMonospace, 9f);
		}

		private void OnEndPrint(object sender, PrintEventArgs e)
		{
			printReader = null;
			if (printFont != null)
			{
				printFont.Dispose();
				printFont = null;
			}
		}

		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			float lineHeight = printFont.GetHeight(e.Graphics);
			float y = e.MarginBounds.Top;
			string line;
			// The fit test comes before ReadLine, so a line is read only when there is room to
			// draw it; the other order would drop one line at each page break. Tabs are drawn as
			// four spaces.
			while (y + lineHeight <= e.MarginBounds.Bottom && (line = printReader.ReadLine()) != null)
			{
				e.Graphics.DrawString(line.Replace("\t", "    "), printFont, Brushes.Black, e.MarginBounds.Left, y);
				y += lineHeight;
			}
			// Peek tells whether any text is left without consuming it.
			e.HasMorePages = printReader.Peek() != -1;
		}
		#endregion

		#region Send to
		// Sending is done by the main window on the element (ElementViewEventType Mail/Office/Word).
		public virtual bool CanSendToMailRecipient
		{
			get { return false; }
		}

		public virtual bool CanSendToExcel
		{
			get { return false; }
		}

		public virtual bool CanSendToWord
		{
			get { return false; }
		}

		public void SendToMailRecipient()
		{
			RaiseElementViewEvent(ElementViewEventType.Mail);
		}

		public void SendToExcel()
		{
			RaiseElementViewEvent(ElementViewEventType.Office);
		}

		public void SendToWord()
		{
			RaiseElementViewEvent(ElementViewEventType.Word);
		}
		#endregion
	}
}
