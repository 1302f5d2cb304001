/*
 * Browses folders on the metadata server and returns the chosen or typed objects as open names,
 * both for opening and for saving. The current location is a server name held in location, with
 * empty meaning the top level. Navigate resolves that location, falls back to the top when it is
 * not a folder, and fills the list, which Listed and PatternMatches filter by the show flags and
 * the selected filter pair. OnLoad does the first Navigate, so flags set before showing apply to
 * the first listing, and later changes apply at the next navigation. OnOk collects names from the
 * selection, or from the typed name through ChildName, fills OpenNames, and lets FileOk cancel
 * before closing with OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GARRETRA.EG.SDS.Model;
using Interop.GARRETRAMetadata;
using UtilOpenName = GARRETRA.EG.Utilities.OpenName;
using SDSOpenName = GARRETRA.EG.SDS.Model.OpenName;

namespace GARRETRA.EG.DataAccess.OpenDialogs
{
	/// <summary>
	/// Opens or saves on the metadata server: a list of the objects at the current location
	/// (the top lists the servers, the binders and the stored processes), a file name box, the
	/// types filter and an "open as" list. OpenNames holds the chosen server names.
	/// </summary>
	public class SDSDialog : Form
	{
		public enum DialogType
		{
			Open,
			Save
		}

		private DialogType type;
		/// <summary>
		/// Its Root supplies the servers listed at the top level.
		/// </summary>
		private Broker broker = new Broker();
		/// <summary>
		/// Empty means the top level; Navigate rewrites it to the location actually shown.
		/// </summary>
		private string location = string.Empty;
		private UtilOpenName[] openNames;
		/// <summary>
		/// Raw filter text; PatternMatches and ChildName split it again on every call.
		/// </summary>
		private string filter = string.Empty;
		private bool showStoredProcess = true;
		private bool showBinders = true;
		private bool showServers = true;
		/// <summary>
		/// Set by NoLibraryNavigation and NoFileNavigation; nothing clears them.
		/// </summary>
		private bool noLibraries;
		private bool noFiles;

		private TextBox locationBox = new TextBox();
		private Button upButton = new Button();
		private ListView list = new ListView();
		private TextBox nameBox = new TextBox();
		private ComboBox typeBox = new ComboBox();
		private ComboBox openAsBox = new ComboBox();
		private Label openAsLabel = new Label();

		/// <summary>
		/// Raised by OnOk after OpenNames is filled. Setting Cancel keeps the dialog open, and
		/// OpenNames stays filled.
		/// </summary>
		public event CancelEventHandler FileOk;

		public SDSDialog(DialogType type)
		{
			this.type = type;
			Text = type == DialogType.Save ? "Save to Server" : "Open from Server";
			ClientSize = new Size(520, 400);
			MinimumSize = new Size(400, 300);
			ShowInTaskbar = false;
			MinimizeBox = false;

			Label lookIn = new Label();
			lookIn.Text = type == DialogType.Save ? "Save in:" : "Look in:";
			lookIn.SetBounds(8, 12, 60, 20);
			locationBox.ReadOnly = true;
			locationBox.SetBounds(70, 9, 360, 20);
			locationBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			upButton.Text = "Up";
			upButton.SetBounds(438, 8, 74, 23);
			upButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			upButton.Click += new EventHandler(OnUp);

			list.View = View.Details;
			list.FullRowSelect = true;
			list.HideSelection = false;
			list.MultiSelect = false;
			list.Columns.Add("Name", 300, HorizontalAlignment.Left);
			list.Columns.Add("Type", 150, HorizontalAlignment.Left);
			list.SetBounds(8, 38, 504, 250);
			list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			list.DoubleClick += new EventHandler(OnListDoubleClick);
			list.SelectedIndexChanged += new EventHandler(OnListSelection);

			Label nameLabel = new Label();
			nameLabel.Text = "Name:";
			nameLabel.SetBounds(8, 300, 90, 20);
			nameLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			nameBox.SetBounds(100, 297, 330, 20);
			nameBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Label typeLabel = new Label();
			typeLabel.Text = "Files of type:";
			typeLabel.SetBounds(8, 330, 90, 20);
			typeLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			typeBox.DropDownStyle = ComboBoxStyle.DropDownList;
			typeBox.SetBounds(100, 327, 330, 21);
			typeBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			typeBox.SelectedIndexChanged += new EventHandler(OnTypeChanged);
			openAsLabel.Text = "Open as:";
			openAsLabel.SetBounds(8, 360, 90, 20);
			openAsLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			openAsBox.DropDownStyle = ComboBoxStyle.DropDownList;
			openAsBox.SetBounds(100, 357, 330, 21);
			openAsBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			openAsLabel.Visible = openAsBox.Visible = false;

			Button ok = new Button();
			ok.Text = type == DialogType.Save ? "Save" : "Open";
			ok.SetBounds(438, 296, 74, 23);
			ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			// OK has no DialogResult; OnOk sets it only after names are gathered and FileOk did
			// not cancel.
			ok.Click += new EventHandler(OnOk);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(438, 326, 74, 23);
			cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			AcceptButton = ok;
			CancelButton = cancel;

			Controls.AddRange(new Control[] { lookIn, locationBox, upButton, list, nameLabel, nameBox, typeLabel, typeBox, openAsLabel, openAsBox, ok, cancel });
		}

		/// <summary>
		/// A name usable as a file name: characters no file name may hold become "_".
		/// </summary>
		public static string MakeFilenameString(string name)
		{
			if (name == null)
			{
				return string.Empty;
			}
			// For example, " In/Box " becomes "In_Box". The characters in the explicit list are
			// replaced even if the platform's invalid set lacks one of them.
			StringBuilder sb = new StringBuilder(name.Trim());
			char[] invalid = Path.GetInvalidFileNameChars();
			for (int i = 0; i < sb.Length; i++)
			{
				if (Array.IndexOf(invalid, sb[i]) >= 0 || "\\/:*?\"<>|".IndexOf(sb[i]) >= 0)
				{
					sb[i] = '_';
				}
			}
			return sb.ToString();
		}

		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>
		/// Pairs "description|pattern;pattern|..." as in a file dialog.
		/// </summary>
		public string Filter
		{
			get { return filter; }
			set
			{
				// Null becomes empty. Each description comes from an even-position part, and a
				// trailing description without a pattern is dropped: "Data|*.gds|All|*.*" gives
				// "Data" and "All". Selecting the first item fires OnTypeChanged, which navigates
				// only once the handle exists.
				filter = value == null ? string.Empty : value;
				typeBox.Items.Clear();
				string[] parts = filter.Split('|');
				for (int i = 0; i + 1 < parts.Length; i += 2)
				{
					typeBox.Items.Add(parts[i]);
				}
				if (typeBox.Items.Count > 0)
				{
					typeBox.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// One-based, as in a file dialog (0 also means the first).
		/// </summary>
		public int FilterIndex
		{
			get { return typeBox.SelectedIndex + 1; }
			set
			{
				if (typeBox.Items.Count > 0)
				{
					// The value is clamped into range: 0 or a negative value selects the first
					// item, and 5 with three items selects the third.
					typeBox.SelectedIndex = Math.Min(Math.Max(value, 1), typeBox.Items.Count) - 1;
				}
			}
		}

		public string[] OpenAsStrings
		{
			set
			{
				openAsBox.Items.Clear();
				if (value != null)
				{
					openAsBox.Items.AddRange(value);
				}
				// The open-as row is visible only when there are items.
				openAsLabel.Visible = openAsBox.Visible = openAsBox.Items.Count > 0;
				if (openAsBox.Items.Count > 0)
				{
					openAsBox.SelectedIndex = 0;
				}
			}
		}

		public int OpenAsSelectedIndex
		{
			// Returns 0 when nothing is selected.
			get { return Math.Max(openAsBox.SelectedIndex, 0); }
			set
			{
				if (value >= 0 && value < openAsBox.Items.Count)
				{
					openAsBox.SelectedIndex = value;
				}
			}
		}

		public bool Multiselect
		{
			set { list.MultiSelect = value; }
		}

		public bool ShowStoredProcess
		{
			set { showStoredProcess = value; }
		}

		public bool ShowBinders
		{
			set { showBinders = value; }
		}

		public bool ShowServers
		{
			set { showServers = value; }
		}

		/// <summary>
		/// Libraries are not listed (only files can be chosen).
		/// </summary>
		public void NoLibraryNavigation()
		{
			noLibraries = true;
		}

		/// <summary>
		/// Only libraries and data sets are listed.
		/// </summary>
		public void NoFileNavigation()
		{
			noFiles = true;
		}

		/// <summary>
		/// The server name of the folder shown; "GARRETRA:\Library\Server\LIB" also names a library.
		/// </summary>
		public string DisplayLocation
		{
			get { return location; }
			set
			{
				string v = value == null ? string.Empty : value;
				// For example, "GARRETRA:\Library\S1\WORK" becomes MetadataServer.NamePrefix +
				// "S1/WORK"; any other text is kept as it is.
				Match m = Regex.Match(v, @"^GARRETRA:\\Library\\([^\\]+)\\([^\\]+)$", RegexOptions.IgnoreCase);
				if (m.Success)
				{
					v = MetadataServer.NamePrefix + m.Groups[1].Value + "/" + m.Groups[2].Value;
				}
				location = v;
				// Before the handle exists, OnLoad does the navigation; after that, the list
				// follows at once.
				if (IsHandleCreated)
				{
					Navigate(location);
				}
			}
		}

		public string FileName
		{
			get { return nameBox.Text; }
			set
			{
				string v = value == null ? string.Empty : value;
				if (SDSOpenName.IsServerName(v))
				{
					int slash = v.LastIndexOf('/');
					string parent = v.Substring(0, slash);
					if (parent.Length > v.IndexOf("://") + 2)
					{
						DisplayLocation = parent;
					}
					v = v.Substring(slash + 1);
				}
				nameBox.Text = v;
			}
		}

		/// <summary>
		/// The chosen names after OK; null before.
		/// </summary>
		public UtilOpenName[] OpenNames
		{
			get { return openNames; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Navigate(location);
		}

		private void Navigate(string target)
		{
			Cursor old = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			list.BeginUpdate();
			try
			{
				list.Items.Clear();
				// An empty target is the top level, and a target that does not resolve to a Folder
				// also falls back to the top. location then holds the target actually shown.
				Folder folder = target.Length == 0 ? null : new SDSOpenName(target).SDSObject as Folder;
				if (target.Length > 0 && folder == null)
				{
					target = string.Empty;
				}
				location = target;
				locationBox.Text = target.Length == 0 ? "(top)" : target;
				upButton.Enabled = target.Length > 0;
				IEnumerable items;
				if (folder == null)
				{
					// The top level holds the servers, the binder repository and, in Open mode,
					// the stored-process repository, each subject to its flag. Binders and stored
					// processes are left out after NoFileNavigation.
					ArrayList tops = new ArrayList();
					if (showServers)
					{
						foreach (Base s in broker.Root.Servers)
						{
							tops.Add(s);
						}
					}
					if (showBinders && !noFiles)
					{
						tops.Add(new SDSOpenName(MetadataServer.BinderPrefix + Broker.RepositoryName).SDSObject);
					}
					if (showStoredProcess && type == DialogType.Open && !noFiles)
					{
						tops.Add(new SDSOpenName(MetadataServer.StoredProcessPrefix + Broker.StoredProcessRepositoryName).SDSObject);
					}
					items = tops;
				}
				else
				{
					folder.Folders.Refresh();
					items = folder.Folders;
				}
				foreach (Base b in items)
				{
					// Null entries are skipped. Each kept row stores its Base in Tag, which the
					// selection, double-click and OK handlers read back.
					if (b != null && Listed(b, folder))
					{
						ListViewItem item = new ListViewItem(new string[] { b.Name, TypeLabel(b) });
						item.Tag = b;
						list.Items.Add(item);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				list.EndUpdate();
				Cursor.Current = old;
			}
		}

		private bool Listed(Base b, Folder parent)
		{
			// The tests run in order and the first matching type decides, so a Library is judged
			// only by noLibraries.
			if (b is Library)
			{
				return !noLibraries;
			}
			if (b is Folder)
			{
				// Other folders are hidden after NoFileNavigation, except servers and anything at
				// the top level, where parent is null.
				return !noFiles || b is Server || parent == null;
			}
			if (b is Dataset || b is Table)
			{
				// The filter is tested on a dummy name ending in the data-file extension, so data
				// sets and tables show only when the selected filter admits that extension and
				// libraries are allowed.
				return !noLibraries && PatternMatches("x" + MetadataServer.DataFileExtension);
			}
			if (b is StoredProcess)
			{
				return showStoredProcess;
			}
			// Anything else counts as a file and is matched by its own name.
			return !noFiles && PatternMatches(b.Name);
		}

		private bool PatternMatches(string name)
		{
			string[] parts = filter.Split('|');
			// Selected index i points at the pattern half of pair i, which is part 2i+1. For
			// example, "Data|*.gds;*.csv|All|*.*" with the first item selected reads
			// "*.gds;*.csv". An empty filter or a missing pattern matches everything.
			int index = Math.Max(typeBox.SelectedIndex, 0) * 2 + 1;
			if (index >= parts.Length)
			{
				return true;
			}
			foreach (string pattern in parts[index].Split(';'))
			{
				string p = pattern.Trim();
				if (p == "*" || p == "*.*")
				{
					return true;
				}
				// Regex.Escape turns '*' into "\*" and '?' into "\?", which are then replaced by
				// ".*" and ".". So "*.gds" becomes "^.*\.gds$", which is matched without regard to
				// case.
				string regex = "^" + Regex.Escape(p).Replace("\\*", ".*").Replace("\\?", ".") + "$";
				if (Regex.IsMatch(name, regex, RegexOptions.IgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		private static string TypeLabel(Base b)
		{
			// The types are checked in order and the first match gives the label; "File" is the
			// fallback.
			if (b is Server) return "Server";
			if (b is Library) return "Library";
			if (b is Binder) return "Binder";
			if (b is Folder) return "Folder";
			if (b is Dataset) return "Data set";
			if (b is Table) return "Table";
			if (b is StoredProcess) return "Stored process";
			if (b is GARRETRA.EG.SDS.Model.Shortcut) return "Shortcut";
			return "File";
		}

		private void OnUp(object sender, EventArgs e)
		{
			int slash = location.LastIndexOf('/');
			int root = location.IndexOf("://") + 3;
			string parent = slash >= root ? location.Substring(0, slash) : string.Empty;
			if (new SDSOpenName(parent).SDSObject == null)
			{
				parent = string.Empty;
			}
			Navigate(parent);
		}

		private void OnTypeChanged(object sender, EventArgs e)
		{
			if (IsHandleCreated)
			{
				Navigate(location);
			}
		}

		private void OnListSelection(object sender, EventArgs e)
		{
			// Only item-type nodes fill the name box, so selecting a folder leaves the typed name
			// alone.
			if (list.SelectedItems.Count == 1 && ((Base)list.SelectedItems[0].Tag).NodeType == Base.eNodeType.Item)
			{
				nameBox.Text = ((Base)list.SelectedItems[0].Tag).Name;
			}
		}

		private void OnListDoubleClick(object sender, EventArgs e)
		{
			if (list.SelectedItems.Count != 1)
			{
				return;
			}
			Base b = (Base)list.SelectedItems[0].Tag;
			// Double-clicking a folder opens it; anything else is accepted as if OK were pressed.
			if (b is Folder)
			{
				Navigate(b.OpenName);
			}
			else
			{
				OnOk(sender, e);
			}
		}

		private void OnOk(object sender, EventArgs e)
		{
			ArrayList names = new ArrayList();
			Folder folder = location.Length == 0 ? null : new SDSOpenName(location).SDSObject as Folder;
			string typed = nameBox.Text.Trim();
			// In Open mode the selection is used when several items are chosen or the single one
			// still matches the typed name; otherwise, and always in Save mode, the typed name is
			// used. A lone selected folder is entered instead of returned, and folders in a
			// multiple selection are skipped.
			if (type == DialogType.Open && list.SelectedItems.Count > 0 && (list.SelectedItems.Count > 1 || ((Base)list.SelectedItems[0].Tag).Name == typed))
			{
				foreach (ListViewItem item in list.SelectedItems)
				{
					Base b = (Base)item.Tag;
					if (b is Folder)
					{
						if (list.SelectedItems.Count == 1)
						{
							Navigate(b.OpenName);
							return;
						}
						continue;
					}
					names.Add(b.OpenName);
				}
			}
			else if (typed.Length > 0)
			{
				// A typed name needs a real folder to resolve against, so at the top level it is
				// refused.
				if (folder == null)
				{
					MessageBox.Show(this, "Choose a folder on a server first.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				string child = ChildName(folder, typed);
				if (child == null)
				{
					return;
				}
				Base existing = new SDSOpenName(child).SDSObject;
				// A typed name that is an existing folder is entered, and the name box is cleared.
				if (existing is Folder)
				{
					nameBox.Text = string.Empty;
					Navigate(existing.OpenName);
					return;
				}
				// Save accepts a new name, while Open requires the object to exist.
				if (type == DialogType.Open && existing == null)
				{
					MessageBox.Show(this, typed + " was not found.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				names.Add(child);
			}
			// When nothing was gathered, for example because the name box was empty, the dialog
			// stays open.
			if (names.Count == 0)
			{
				return;
			}
			openNames = new UtilOpenName[names.Count];
			for (int i = 0; i < names.Count; i++)
			{
				openNames[i] = new UtilOpenName((string)names[i]);
			}
			CancelEventArgs ce = new CancelEventArgs();
			if (FileOk != null)
			{
				FileOk(this, ce);
			}
			if (!ce.Cancel)
			{
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// The server name for a typed name in a folder: in a library it is a data set (the
		/// extension is dropped); elsewhere a file, given the filter's extension when it has none.
		/// </summary>
		private string ChildName(Folder folder, string typed)
		{
			if (folder is Library)
			{
				string member = Path.GetFileNameWithoutExtension(typed);
				// A data set name starts with a letter or underscore, continues with letters,
				// digits or underscores, and has 32 characters at most; the name is then
				// upper-cased. For example, "sales.gds" gives "SALES".
				if (!Regex.IsMatch(member, "^[A-Za-z_][A-Za-z0-9_]{0,31}$"))
				{
					MessageBox.Show(this, member + " is not a valid data set name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return null;
				}
				return folder.MakeChildOpenName(member.ToUpperInvariant());
			}
			// Outside libraries, a name holding '/' or '\', or the name "." or "..", is refused.
			if (typed.IndexOfAny(new char[] { '/', '\\' }) >= 0 || typed == "." || typed == "..")
			{
				MessageBox.Show(this, typed + " is not a valid name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}
			// In Save mode, a name without an extension gets the extension of the selected
			// filter's first pattern, if that is a literal extension. For example, "*.gds;*.csv"
			// yields ".gds", so "report" becomes "report.gds"; "*.*" leaves ".*", which still
			// holds a wildcard, so nothing is added.
			if (type == DialogType.Save && Path.GetExtension(typed).Length == 0)
			{
				string[] parts = filter.Split('|');
				int index = Math.Max(typeBox.SelectedIndex, 0) * 2 + 1;
				if (index < parts.Length)
				{
					string ext = parts[index].Split(';')[0].Trim().TrimStart('*');
					if (ext.StartsWith(".") && ext.IndexOfAny(new char[] { '*', '?' }) < 0)
					{
						typed += ext;
					}
				}
			}
			return folder.MakeChildOpenName(typed);
		}
	}
}
