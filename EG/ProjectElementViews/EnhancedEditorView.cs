/*
 * Shows an element's text in a RichTextBox and writes edits back to it. The constructor loads the
 * text according to the element's kind. OnTextChanged marks the view modified, and keeps a code
 * task's submit string current. Flush copies the text into the element, and asks before saving an
 * external file. While a macro is recording, the key handlers collect plain keystrokes, and Replay
 * plays them back by editing the selection directly. Tab expands an abbreviation typed just before
 * the caret. Macros, the last macro and abbreviations are static, so every editor in the process
 * shares them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElementViews
{
	// The text editor for code, code tasks, notes, logs, listings and text files.
	public class EnhancedEditorView : ElementView, IEditCommands, ICodeCommands
	{
		// Shared by all editors for the session: macro name -> ArrayList of strokes, and
		// abbreviation -> text.
		private static SortedList macros = new SortedList();
		private static Hashtable abbreviations = new Hashtable();
		/// <summary>
		/// The name last recorded or chosen in the macro list; RunMacro plays it only while it is
		/// still a key of macros.
		/// </summary>
		private static string lastMacro;

		private RichTextBox editor;
				/// <summary>
				/// Set by any text change after loading and cleared by Flush; while it is false,
				/// Flush writes nothing back.
				/// </summary>
				private bool modified;
		/// <summary>
		/// True while the view itself replaces the text, so OnTextChanged does not count that as an
		/// edit.
		/// </summary>
		private bool loading;
		/// <summary>
		/// Non-null only while a macro is being recorded; it holds chars and Keys values in the
		/// order they were typed.
		/// </summary>
		private ArrayList recording;
		private bool replaying;
		/// <summary>
		/// 1-based caret position, kept current by OnSelectionChanged.
		/// </summary>
		private int line = 1;
		private int column = 1;
		/// <summary>
		/// The one find or replace dialog this editor keeps; opening another closes it first.
		/// </summary>
		private FindReplaceDialog findDialog;

		public event LocationChangedEventHandler CaretMove;

		public EnhancedEditorView(Element element) : base(element)
		{
			editor = new RichTextBox();
			editor.Dock = DockStyle.Fill;
			editor.Font = new Font(FontFamily.GenericMonospace, 10f);
			editor.WordWrap = false;
			editor.AcceptsTab = true;
			editor.DetectUrls = false;
			editor.HideSelection = false;
			editor.ScrollBars = RichTextBoxScrollBars.Both;

			loading = true;
			// A load failure shows its message as the text and makes the editor read-only, so the
			// message cannot be written back as content.
			bool failed = false;
			try
			{
				editor.Text = LoadText();
			}
			catch (ViewException e)
			{
				editor.Text = e.Message;
				failed = true;
			}
			catch (FileNotFoundException e)
			{
				editor.Text = e.Message;
				failed = true;
			}
			editor.ReadOnly = failed || IsReadOnlyContent;
			// Clears the undo history, so Undo cannot take the editor from the loaded text back to
			// empty.
			editor.ClearUndo();
			editor.Select(0, 0);
			loading = false;

			// The handlers are attached only after loading, so the initial text never marks the
			// view modified.
			editor.TextChanged += new EventHandler(OnTextChanged);
			editor.SelectionChanged += new EventHandler(OnSelectionChanged);
			editor.KeyDown += new KeyEventHandler(OnEditorKeyDown);
			editor.KeyPress += new KeyPressEventHandler(OnEditorKeyPress);

			ContextMenu menu = new ContextMenu();
			menu.MenuItems.Add("Cu&t", new EventHandler(OnMenuCut));
			menu.MenuItems.Add("&Copy", new EventHandler(OnMenuCopy));
			menu.MenuItems.Add("&Paste", new EventHandler(OnMenuPaste));
			menu.MenuItems.Add("-");
			if (element is SubmitableElement)
			{
				AddViewCommand(menu, "&Run", ElementViewEventType.Run);
				AddViewCommand(menu, "Run &Selection", ElementViewEventType.RunCode);
				AddViewCommand(menu, "Select Ser&ver...", ElementViewEventType.SelectCodeServer);
				menu.MenuItems.Add("-");
			}
			AddViewCommand(menu, "Save &As...", ElementViewEventType.SaveAs);
			AddViewCommand(menu, "P&roperties", ElementViewEventType.EditProperties);
			editor.ContextMenu = menu;

			// The main window watches keystrokes of plain code through the form's key events.
			this.KeyPreview = true;
			this.Controls.Add(editor);
		}

		/// <summary>
		/// Picks the text by element kind, checked in this order: a code task's submit string, a
		/// text element's text, an external file's text after fetching its local copy, and
		/// otherwise the whole local file read from disk.
		/// </summary>
		private string LoadText()
		{
			Element e = this.Element;
			if (e is CodeTask)
			{
				return ((CodeTask)e).SubmitString;
			}
			if (e is TextElement)
			{
				return ((TextElement)e).Text;
			}
			if (e is ExternalFile)
			{
				ViewFiles.GetLocalFile(e);
				return ((ExternalFile)e).Text;
			}
			return File.ReadAllText(ViewFiles.GetLocalFile(e));
		}

		private bool IsReadOnlyContent
		{
			get
			{
				Element e = this.Element;
				// Code, logs and ODS results are shown but never edited.
				return e is Code || e is Log || e is ODSResult;
			}
		}

		public string EditorText
		{
			get { return editor.Text; }
		}

		public int Line
		{
			get { return line; }
		}

		public int Column
		{
			get { return column; }
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			if (loading)
			{
				return;
			}
			modified = true;
			// A code task is run without flushing its view, so it always holds the current text.
			CodeTask task = this.Element as CodeTask;
			if (task != null)
			{
				task.SubmitString = editor.Text;
				task.IsViewDirty = true;
			}
		}

		/// <summary>
		/// Converts the caret index to a 1-based line and column. For ab, newline, cd with the
		/// caret at index 4, the 0-based line is 1 and its first index is 3, so column = 4 - 3 + 1
		/// = 2 and line becomes 2. CaretMove fires only when either value changes, with X as the
		/// column and Y as the line.
		/// </summary>
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			int pos = editor.SelectionStart;
			int newLine = editor.GetLineFromCharIndex(pos);
			int newColumn = pos - editor.GetFirstCharIndexFromLine(newLine) + 1;
			newLine++;
			if (newLine != line || newColumn != column)
			{
				line = newLine;
				column = newColumn;
				if (CaretMove != null)
				{
					CaretMove(this, new LocationChangedEventArgs(new Point(column, line)));
				}
			}
		}

		/// <summary>
		/// Writes the editor text back into the element. Returns false only when the user cancels
		/// the save prompt for an external file, and true otherwise, including when nothing was
		/// modified. A read-only text element or file is left alone but still counts as flushed.
		/// </summary>
		public override bool Flush(bool promptForLinkedFiles)
		{
			if (!modified)
			{
				return true;
			}
			Element e = this.Element;
			if (e is CodeTask)
			{
				CodeTask task = (CodeTask)e;
				task.SubmitString = editor.Text;
				// A read-only task keeps its dirty flag so that Save stays offered.
				task.IsViewDirty = task.IsReadOnly;
			}
			else if (e is TextElement && !editor.ReadOnly)
			{
				((TextElement)e).Text = editor.Text;
			}
			else if (e is ExternalFile && !editor.ReadOnly)
			{
				ExternalFile file = (ExternalFile)e;
				file.Text = editor.Text;
				if (promptForLinkedFiles)
				{
					DialogResult answer = MessageBox.Show(this, "Save the changes to \"" + file.FileName + "\"?",
						this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (answer == DialogResult.Cancel)
					{
						return false;
					}
					if (answer == DialogResult.Yes)
					{
						file.Save();
					}
					else
					{
						// Answering No discards the edit: the element's text is set to null and
						// the editor reloads whatever the element then returns, with loading set
						// so the reload is not counted as a new change.
						file.Text = null;
						loading = true;
						editor.Text = file.Text;
						loading = false;
					}
				}
			}
			modified = false;
			return true;
		}

		#region Keys, macros and abbreviations
		/// <summary>
		/// Tab first tries an abbreviation; when one expands, the key is suppressed, so no tab is
		/// typed and KeyPress records nothing. Only the listed keys are recorded here, and only
		/// without modifiers, because KeyData carries modifier bits: Shift+Left does not match
		/// Keys.Left.
		/// </summary>
		private void OnEditorKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled || editor.ReadOnly)
			{
				return;
			}
			if (e.KeyData == Keys.Tab && ExpandAbbreviation())
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				return;
			}
			if (recording != null)
			{
				switch (e.KeyData)
				{
					case Keys.Back:
					case Keys.Delete:
					case Keys.Left:
					case Keys.Right:
					case Keys.Up:
					case Keys.Down:
					case Keys.Home:
					case Keys.End:
						recording.Add(e.KeyData);
						break;
				}
			}
		}

		/// <summary>
		/// Records typed characters: printable ones plus Enter ('\r') and Tab. Other control
		/// characters, such as backspace, are left to OnEditorKeyDown. Nothing is added while a
		/// macro is replaying.
		/// </summary>
		private void OnEditorKeyPress(object sender, KeyPressEventArgs e)
		{
			if (recording != null && !e.Handled && !editor.ReadOnly && !replaying)
			{
				char c = e.KeyChar;
				if (!char.IsControl(c) || c == '\r' || c == '\t')
				{
					recording.Add(c);
				}
			}
		}

		/// <summary>
		/// Scans back from the caret over letters, digits and underscores, and looks up that word
		/// upper-cased, so case does not matter. With x = pr and the caret at the end, the word is
		/// pr and the key is PR; if PR is defined, the two letters are replaced by its text.
		/// Returns false when there is a selection, when the caret is at the start of the text, or
		/// when no word or abbreviation matches.
		/// </summary>
		private bool ExpandAbbreviation()
		{
			int pos = editor.SelectionStart;
			if (editor.SelectionLength > 0 || pos == 0)
			{
				return false;
			}
			string text = editor.Text;
			int start = pos;
			while (start > 0 && (char.IsLetterOrDigit(text[start - 1]) || text[start - 1] == '_'))
			{
				start--;
			}
			if (start == pos)
			{
				return false;
			}
			string expansion = abbreviations[text.Substring(start, pos - start).ToUpperInvariant()] as string;
			if (expansion == null)
			{
				return false;
			}
			editor.Select(start, pos - start);
			editor.SelectedText = expansion;
			return true;
		}

		/// <summary>
		/// Plays strokes by editing the selection directly rather than by sending keys, so no key
		/// events fire and nothing is recorded. The finally clears replaying even if a stroke
		/// throws.
		/// </summary>
		private void Replay(ArrayList strokes)
		{
			replaying = true;
			try
			{
				foreach (object stroke in strokes)
				{
					if (stroke is char)
					{
						char c = (char)stroke;
						// Enter was recorded as '\r', but the RichTextBox holds line breaks as \n,
						// so \n is what gets inserted.
						editor.SelectedText = c == '\r' ? "\n" : c.ToString();
						continue;
					}
					int pos = editor.SelectionStart;
					switch ((Keys)stroke)
					{
						case Keys.Back:
							// With no selection, Back removes the character before the caret; with
							// a selection, it removes the selection, as the real key would.
							if (editor.SelectionLength == 0 && pos > 0)
							{
								editor.Select(pos - 1, 1);
							}
							editor.SelectedText = string.Empty;
							break;
						case Keys.Delete:
							if (editor.SelectionLength == 0 && pos < editor.TextLength)
							{
								editor.Select(pos, 1);
							}
							editor.SelectedText = string.Empty;
							break;
						case Keys.Left:
							editor.Select(Math.Max(0, pos - 1), 0);
							break;
						case Keys.Right:
							editor.Select(Math.Min(editor.TextLength, pos + 1), 0);
							break;
						case Keys.Home:
							editor.Select(editor.GetFirstCharIndexOfCurrentLine(), 0);
							break;
						case Keys.End:
							// End goes to one before the next line's first index, which is this
							// line's break. On the last line the next index is -1, so the caret
							// goes to the end of the text. For ab, newline, cd with the caret at
							// 1, the next line starts at 3, so the caret lands at 2.
							int next = editor.GetFirstCharIndexFromLine(editor.GetLineFromCharIndex(pos) + 1);
							editor.Select(next < 0 ? editor.TextLength : next - 1, 0);
							break;
						case Keys.Up:
						case Keys.Down:
							int current = editor.GetLineFromCharIndex(pos);
							int target = current + ((Keys)stroke == Keys.Up ? -1 : 1);
							int lineStart = editor.GetFirstCharIndexFromLine(target);
							if (target >= 0 && lineStart >= 0)
							{
								// Keeps the column but clips it to the target line's length:
								// column 5 moved onto a line of 3 characters lands at column 3.
								int col = pos - editor.GetFirstCharIndexFromLine(current);
								int lineEnd = editor.GetFirstCharIndexFromLine(target + 1);
								int max = (lineEnd < 0 ? editor.TextLength : lineEnd - 1) - lineStart;
								editor.Select(lineStart + Math.Min(col, max), 0);
							}
							break;
					}
				}
			}
			finally
			{
				replaying = false;
			}
		}

		public bool CanAddAbbreviation
		{
			get { return !editor.ReadOnly; }
		}

		public void AddAbbreviation()
		{
			string name = ViewInputDialog.Ask(this, "Add Abbreviation", "Abbreviation (type it and press Tab to expand):", string.Empty);
			if (name == null || name.Trim().Length == 0)
			{
				return;
			}
			string text = ViewInputDialog.Ask(this, "Add Abbreviation", "Text that replaces \"" + name.Trim() + "\":", editor.SelectedText, true);
			if (text != null)
			{
				// Stored upper-cased to match ExpandAbbreviation, with \r\n turned into \n so an
				// expansion inserts the editor's own line breaks. Defining the same name again
				// replaces the earlier text.
				abbreviations[name.Trim().ToUpperInvariant()] = text.Replace("\r\n", "\n");
			}
		}

		public bool CanRecordNewMacro
		{
			get { return recording == null && !editor.ReadOnly; }
		}

		public bool CanStopRecordingMacro
		{
			get { return recording != null; }
		}

		public bool CanRunMacro
		{
			get { return lastMacro != null && macros.ContainsKey(lastMacro) && !editor.ReadOnly; }
		}

		public bool CanShowMacros
		{
			get { return macros.Count > 0; }
		}

		public void RecordNewMacro()
		{
			recording = new ArrayList();
			editor.Focus();
		}

		/// <summary>
		/// Ends recording first, then keeps the strokes only if there are any and the user gives a
		/// name; cancelling drops them. The default name counts the existing macros, e.g. Macro3
		/// when two are defined. An existing name is overwritten, and the saved macro becomes the
		/// one RunMacro plays.
		/// </summary>
		public void StopRecordingMacro()
		{
			ArrayList strokes = recording;
			recording = null;
			if (strokes == null || strokes.Count == 0)
			{
				return;
			}
			string name = ViewInputDialog.Ask(this, "Record Macro", "Macro name:", "Macro" + (macros.Count + 1));
			if (name != null && name.Trim().Length > 0)
			{
				macros[name.Trim()] = strokes;
				lastMacro = name.Trim();
			}
		}

		public void RunMacro()
		{
			if (CanRunMacro)
			{
				Replay((ArrayList)macros[lastMacro]);
			}
		}

		public void ShowMacros()
		{
			// Delete removes the chosen macro from the shared list at once. Run, also reached with
			// Enter, makes the chosen macro the last one and plays it in this editor; it is
			// disabled while the editor is read-only.
			using (Form dlg = new Form())
			{
				dlg.Text = "Macros";
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.ShowInTaskbar = false;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.ClientSize = new Size(300, 200);
				ListBox list = new ListBox();
				list.SetBounds(10, 10, 190, 180);
				foreach (string name in macros.Keys)
				{
					list.Items.Add(name);
				}
				if (lastMacro != null)
				{
					list.SelectedItem = lastMacro;
				}
				Button run = new Button();
				run.Text = "Run";
				run.SetBounds(210, 10, 80, 23);
				run.DialogResult = DialogResult.OK;
				run.Enabled = !editor.ReadOnly;
				Button delete = new Button();
				delete.Text = "Delete";
				delete.SetBounds(210, 40, 80, 23);
				delete.Click += delegate
				{
					if (list.SelectedItem != null)
					{
						macros.Remove(list.SelectedItem);
						list.Items.Remove(list.SelectedItem);
					}
				};
				Button close = new Button();
				close.Text = "Close";
				close.SetBounds(210, 70, 80, 23);
				close.DialogResult = DialogResult.Cancel;
				dlg.Controls.AddRange(new Control[] { list, run, delete, close });
				dlg.AcceptButton = run;
				dlg.CancelButton = close;
				if (dlg.ShowDialog(this) == DialogResult.OK && list.SelectedItem != null)
				{
					lastMacro = (string)list.SelectedItem;
					RunMacro();
				}
			}
		}

		// The editor has no folding: all of the text is always shown.
		public void ExpandAll()
		{
		}

		public void CollapseAll()
		{
		}

		public bool CanRunSelection
		{
			get { return this.Element is SubmitableElement && editor.SelectionLength > 0; }
		}

		// Reading the selection to run it also clears it.
		public string RunSelection
		{
			get
			{
				string text = editor.SelectedText;
				// Collapses the selection to its end, so CanRunSelection stays false until
				// something is selected again.
				editor.Select(editor.SelectionStart + editor.SelectionLength, 0);
				return text;
			}
		}
		#endregion

		#region Edit commands
		public bool CanUndo
		{
			get { return !editor.ReadOnly && editor.CanUndo; }
		}

		public bool CanRedo
		{
			get { return !editor.ReadOnly && editor.CanRedo; }
		}

		public bool CanCut
		{
			get { return !editor.ReadOnly && editor.SelectionLength > 0; }
		}

		public bool CanCopy
		{
			get { return editor.SelectionLength > 0; }
		}

		public bool CanPaste
		{
			get { return !editor.ReadOnly && Clipboard.ContainsText(); }
		}

		public bool CanDelete
		{
			get { return !editor.ReadOnly && editor.SelectionLength > 0; }
		}

		public bool CanSelectAll
		{
			get { return editor.TextLength > 0; }
		}

		public bool CanFind
		{
			get { return editor.TextLength > 0; }
		}

		public bool CanReplace
		{
			get { return !editor.ReadOnly && editor.TextLength > 0; }
		}

		public bool CanShowProperties
		{
			get { return true; }
		}

		public void Undo()
		{
			editor.Undo();
		}

		public void Redo()
		{
			editor.Redo();
		}

		public void Cut()
		{
			editor.Cut();
		}

		public void Copy()
		{
			editor.Copy();
		}

		public void Paste()
		{
			// Only plain text is inserted, through SelectedText, so any formatting on the
			// clipboard is not pasted.
			if (Clipboard.ContainsText())
			{
				editor.SelectedText = Clipboard.GetText();
			}
		}

		public void Delete()
		{
			editor.SelectedText = string.Empty;
		}

		public void SelectAll()
		{
			editor.SelectAll();
		}

		public void Find()
		{
			ShowFindDialog(false);
		}

		public void Replace()
		{
			ShowFindDialog(true);
		}

		private void ShowFindDialog(bool replace)
		{
			// An open dialog is closed and a new one built, because the find or replace mode is
			// fixed when the dialog is constructed.
			if (findDialog != null && !findDialog.IsDisposed)
			{
				findDialog.Close();
			}
			findDialog = new FindReplaceDialog(editor, replace);
			findDialog.Show(this);
		}

		public void ShowProperties()
		{
			RaiseElementViewEvent(ElementViewEventType.EditProperties);
		}

		/// <summary>
		/// Checks CanCut first, so the menu item does nothing in a read-only editor or with no
		/// selection.
		/// </summary>
		private void OnMenuCut(object sender, EventArgs e)
		{
			if (CanCut)
			{
				Cut();
			}
		}

		private void OnMenuCopy(object sender, EventArgs e)
		{
			Copy();
		}

		private void OnMenuPaste(object sender, EventArgs e)
		{
			if (CanPaste)
			{
				Paste();
			}
		}
		#endregion

		protected override bool Printable
		{
			get { return true; }
		}

		protected override string GetPrintText()
		{
			return editor.Text;
		}

		public override bool CanSendToMailRecipient
		{
			get { return true; }
		}

		public override bool CanSendToWord
		{
			get { return true; }
		}
	}
}
