/*
 * Shows an element's file read-only in a RichTextBox and implements IEditCommands, so menu
 * commands can copy, select all, find and show properties, while every editing command reports
 * false and does nothing. The constructor loads the file as RTF, falls back to plain text when the
 * box rejects the content, and puts a ViewException's message in the box itself when there is no
 * file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElementViews
{
	// Shows an RTF report or document read-only.
	public class RtfView : ElementView, IEditCommands
	{
		private RichTextBox rtf;
		private FindReplaceDialog findDialog;

		public RtfView(Element element) : base(element)
		{
			rtf = new RichTextBox();
			rtf.Dock = DockStyle.Fill;
			rtf.ReadOnly = true;
			// Keeps the selection highlighted while the find dialog, a separate window, has focus,
			// so matches it finds stay visible.
			rtf.HideSelection = false;
			rtf.BackColor = SystemColors.Window;
			try
			{
				string path = ViewFiles.GetLocalFile(element);
				try
				{
					// RichTextBox.LoadFile throws ArgumentException when the file is not valid
					// RTF, which is what the catch below relies on.
					rtf.LoadFile(path, RichTextBoxStreamType.RichText);
				}
				catch (ArgumentException)
				{
					// not RTF after all: show it as text
					rtf.Text = File.ReadAllText(path);
				}
			}
			catch (ViewException e)
			{
				rtf.Text = e.Message;
			}
			// Save As and Properties are raised as view events for the host to handle, not done
			// here.
			ContextMenu menu = new ContextMenu();
			AddViewCommand(menu, "Save &As...", ElementViewEventType.SaveAs);
			AddViewCommand(menu, "P&roperties", ElementViewEventType.EditProperties);
			rtf.ContextMenu = menu;
			this.Controls.Add(rtf);
		}

		public bool CanUndo { get { return false; } }
		public bool CanRedo { get { return false; } }
		public bool CanCut { get { return false; } }
		public bool CanPaste { get { return false; } }
		public bool CanDelete { get { return false; } }
		public bool CanReplace { get { return false; } }

		public bool CanCopy
		{
			get { return rtf.SelectionLength > 0; }
		}

		public bool CanSelectAll
		{
			get { return rtf.TextLength > 0; }
		}

		public bool CanFind
		{
			get { return rtf.TextLength > 0; }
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
			rtf.Copy();
		}

		public void SelectAll()
		{
			rtf.SelectAll();
		}

		public void Find()
		{
			// Only one find dialog per view: a still-open one is closed before a new one bound to
			// this box is shown.
			if (findDialog != null && !findDialog.IsDisposed)
			{
				findDialog.Close();
			}
			findDialog = new FindReplaceDialog(rtf, false);
			findDialog.Show(this);
		}

		public void ShowProperties()
		{
			RaiseElementViewEvent(ElementViewEventType.EditProperties);
		}

		protected override bool Printable
		{
			get { return true; }
		}

		/// <summary>
		/// Text is the plain text of the box, so printing drops the RTF formatting.
		/// </summary>
		protected override string GetPrintText()
		{
			return rtf.Text;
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
