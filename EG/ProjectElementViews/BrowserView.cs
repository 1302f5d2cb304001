/*
 * Picks one of three layouts once, in the constructor. A WebBrowser is used when the local file
 * was found and the runtime is not Mono. Under Mono, a file that is not HTML-type gets a label
 * with an Open button. Every other case gets a read-only RichTextBox holding either the error
 * message or the HTML reduced to text by HtmlToText. The fields browser and textView record which
 * layout was chosen, and the command, print and style members test them to decide what they can
 * do. StyleReference re-renders the browser with a linked style sheet, or recolours the text box
 * from the sheet's body rule.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElementViews
{
	// Shows an HTML (or PDF) result. On Windows a WebBrowser renders it; where no browser engine
	// is at hand (Mono) the HTML is shown as text, and other files get a button to open them.
	public class BrowserView : ElementView, IEditCommands, IClientStyleCommands
	{
		/// <summary>
		/// Local copy of the element's file; it stays null when ViewFiles.GetLocalFile throws, and
		/// the exception text is shown instead.
		/// </summary>
		private string path;
		/// <summary>
		/// True for .htm, .html, .xml and .txt, compared in lower case so "Report.HTML" counts;
		/// only these files can take a client style or be shown as text under Mono.
		/// </summary>
		private bool isHtml;
		/// <summary>
		/// Never null: the setter turns null into the empty string, and an empty value means no
		/// style sheet is applied.
		/// </summary>
		private string styleReference = string.Empty;
		private WebBrowser browser;
		private RichTextBox textView;
		private FindReplaceDialog findDialog;

		public BrowserView(Element element) : base(element)
		{
			string message = null;
			try
			{
				path = ViewFiles.GetLocalFile(element);
			}
			catch (ViewException e)
			{
				message = e.Message;
			}
			// A null path gives an empty extension, so isHtml is false and an error message falls
			// through to the text box branch.
			string ext = path == null ? string.Empty : Path.GetExtension(path).ToLowerInvariant();
			isHtml = ext == ".htm" || ext == ".html" || ext == ".xml" || ext == ".txt";

			// The presence of the Mono.Runtime type tells Mono apart from the .NET Framework; the
			// WebBrowser is not used there.
			bool mono = Type.GetType("Mono.Runtime") != null;
			if (message == null && !mono)
			{
				browser = new WebBrowser();
				browser.Dock = DockStyle.Fill;
				this.Controls.Add(browser);
				// styleReference is still empty here, so this first display always navigates
				// straight to the file.
				ShowDocument();
			}
			else if (message == null && !isHtml)
			{
				Label label = new Label();
				label.Text = "\"" + path + "\" is shown by the program registered for its type.";
				label.SetBounds(12, 12, 600, 20);
				Button open = new Button();
				open.Text = "Open";
				open.SetBounds(12, 40, 90, 24);
				open.Click += new EventHandler(OnOpenExternal);
				this.Controls.Add(label);
				this.Controls.Add(open);
			}
			else
			{
				textView = new RichTextBox();
				textView.Dock = DockStyle.Fill;
				textView.ReadOnly = true;
				textView.HideSelection = false;
				textView.BackColor = SystemColors.Window;
				// With no message, this branch is reached only for HTML-type files under Mono, so
				// the file is read and stripped of markup.
				textView.Text = message != null ? message : HtmlToText(File.ReadAllText(path));
				this.Controls.Add(textView);
			}
		}

		private void ShowDocument()
		{
			// Without a style the file is navigated to unchanged, which also covers PDFs and other
			// types.
			if (isHtml && styleReference.Length > 0)
			{
				string html = File.ReadAllText(path);
				string link = "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + styleReference + "\">";
				int head = html.IndexOf("</head>", StringComparison.OrdinalIgnoreCase);
				// The link goes just before the first "</head>", found case-insensitively, so it
				// is parsed as part of the head; a file with no "</head>" gets the link prepended
				// to its text.
				browser.DocumentText = head >= 0 ? html.Insert(head, link) : link + html;
			}
			else
			{
				browser.Navigate(path);
			}
		}

		private void OnOpenExternal(object sender, EventArgs e)
		{
			try
			{
				GARRETRA.EG.Utilities.UtilityFunctions.OpenWithSystemViewer(path);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.Text);
			}
		}

		/// <summary>
		/// The steps run in a fixed order. For example, "&lt;p&gt;a &amp;amp;
		/// b&lt;/p&gt;\n&lt;p&gt;c&lt;/p&gt;" becomes "&lt;p&gt;a &amp;amp; b&lt;/p&gt;
		/// &lt;p&gt;c&lt;/p&gt;", then "a &amp;amp; b\n c\n", then "a &amp;amp; b\nc\n", and after
		/// decoding and trimming "a &amp; b\nc".
		/// </summary>
		public static string HtmlToText(string html)
		{
			// The backreference \1 makes the closing tag match the opening one, so a script block
			// is removed up to its own closing tag and text between blocks survives.
			string text = Regex.Replace(html, "<(script|style|head)[^>]*>.*?</\\1\\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			// Whitespace is collapsed before line breaks are added, so the source's own line
			// breaks vanish and only the tags below decide where lines end.
			text = Regex.Replace(text, "\\s+", " ");
			text = Regex.Replace(text, "<(br|/p|/tr|/div|/li|/h[1-6]|/table|/caption)[^>]*>", "\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, "</t[dh]\\s*>", "\t", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, "<[^>]*>", string.Empty);
			text = Regex.Replace(text, "\n[ \t]+", "\n");
			return WebUtility.HtmlDecode(text).Trim();
		}

		public bool SupportsClientStyle
		{
			get { return isHtml && (browser != null || textView != null && path != null); }
		}

		public string StyleReference
		{
			get { return styleReference; }
			set
			{
				styleReference = value == null ? string.Empty : value;
				// The browser re-renders the whole document with the link; the text box only
				// changes its colours.
				if (SupportsClientStyle && browser != null)
				{
					ShowDocument();
				}
				else if (SupportsClientStyle)
				{
					ShowStyleColors();
				}
			}
		}

		// The text stand-in shows the style sheet's body colours.
		private void ShowStyleColors()
		{
			// A missing or empty reference reads as no CSS, so both colours fall back to the
			// system window colours.
			string css = styleReference.Length > 0 && File.Exists(styleReference) ? File.ReadAllText(styleReference) : string.Empty;
			// Only the first "body { ... }" block's declarations are used; with no match the group
			// is empty and both fallbacks apply.
			string body = Regex.Match(css, "body\\s*\\{([^}]*)\\}", RegexOptions.IgnoreCase).Groups[1].Value;
			textView.ForeColor = StyleColor(body, "color", SystemColors.WindowText);
			textView.BackColor = StyleColor(body, "background(-color)?", SystemColors.Window);
		}

		private static Color StyleColor(string rules, string property, Color fallback)
		{
			// The property must start the rules or follow ';' or whitespace, so "color" does not
			// match inside "background-color:#fff"; the value runs up to the next ';'.
			Match m = Regex.Match(rules, "(^|[;\\s])" + property + "\\s*:\\s*(?<v>[^;]+)", RegexOptions.IgnoreCase);
			try
			{
				// FromHtml accepts values such as "#336699" or "navy"; a value it can't parse,
				// such as "url(a.png) #fff", throws and yields the fallback.
				return m.Success ? ColorTranslator.FromHtml(m.Groups["v"].Value.Trim()) : fallback;
			}
			catch (Exception)
			{
				return fallback;
			}
		}

		public bool CanUndo { get { return false; } }
		public bool CanRedo { get { return false; } }
		public bool CanCut { get { return false; } }
		public bool CanPaste { get { return false; } }
		public bool CanDelete { get { return false; } }
		public bool CanReplace { get { return false; } }

		public bool CanCopy
		{
			// The browser keeps its own selection, so Copy is always offered there; the text box
			// needs a non-empty selection.
			get { return browser != null || (textView != null && textView.SelectionLength > 0); }
		}

		public bool CanSelectAll
		{
			get { return browser != null || textView != null; }
		}

		public bool CanFind
		{
			// Find searches only the text box.
			get { return textView != null; }
		}

		public bool CanShowProperties
		{
			get { return true; }
		}

		public void Undo() { }
		public void Redo() { }
		public void Cut() { }
		public void Paste() { }
		public void Delete() { }
		public void Replace() { }

		public void Copy()
		{
			if (browser != null && browser.Document != null)
			{
				browser.Document.ExecCommand("Copy", false, null);
			}
			else if (textView != null)
			{
				textView.Copy();
			}
		}

		public void SelectAll()
		{
			if (browser != null && browser.Document != null)
			{
				browser.Document.ExecCommand("SelectAll", false, null);
			}
			else if (textView != null)
			{
				textView.SelectAll();
			}
		}

		public void Find()
		{
			if (textView == null)
			{
				return;
			}
			// Closes any earlier dialog still open, so only one find dialog is bound to the text
			// box at a time.
			if (findDialog != null && !findDialog.IsDisposed)
			{
				findDialog.Close();
			}
			findDialog = new FindReplaceDialog(textView, false);
			findDialog.Show(this);
		}

		public void ShowProperties()
		{
			RaiseElementViewEvent(ElementViewEventType.EditProperties);
		}

		protected override bool Printable
		{
			// The label-and-button layout has neither control and can't be printed.
			get { return browser != null || textView != null; }
		}

		public override void Print(System.Drawing.Printing.PrinterSettings printerSettings)
		{
			if (browser != null)
			{
				// The browser prints through its own dialog and ignores printerSettings; the text
				// box goes through the base class's plain-text printing.
				browser.ShowPrintDialog();
			}
			else
			{
				base.Print(printerSettings);
			}
		}

		public override void PrintPreview()
		{
			if (browser != null)
			{
				browser.ShowPrintPreviewDialog();
			}
			else
			{
				base.PrintPreview();
			}
		}

		protected override string GetPrintText()
		{
			return textView != null ? textView.Text : null;
		}

		public override bool CanSendToMailRecipient
		{
			get { return path != null; }
		}
	}
}
