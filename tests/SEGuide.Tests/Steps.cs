using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GARRETRA.EG.SEGuide.Tests
{
	// What the tests do in the main window as its user does: the idle pass, menus, buttons, closing.
	internal static class Steps
	{
		// The pass the message loop makes when it goes idle (start-up, menu states); DoEvents does not make it on Mono.
		public static void Idle(MainForm form)
		{
			form.OnApplicationIdle(form, EventArgs.Empty);
		}

		// The main window as App.Startup opens it, after its start-up (the first idle pass) with a
		// new project, the welcome window's choice.
		public static MainForm OpenWithNewProject()
		{
			return OpenWithNewProject(new GARRETRA.EG.Utilities.EGOptions());
		}

		public static MainForm OpenWithNewProject(GARRETRA.EG.Utilities.EGOptions options)
		{
			MainForm form = MainWindowTests.OpenMainWindow(options);
			Ui.OnNextDialog(delegate (Form f) { return f is GARRETRA.EG.SEGuide.Forms.WelcomeForm; }, delegate (Form f) { ButtonOf(f, "New Project").PerformClick(); });
			Idle(form);
			Assert.NotNull(form.project);
			return form;
		}

		static string Caption(string text)
		{
			return text.Replace("&", "").TrimEnd('.');
		}

		// The menu item at this path of captions ("&" and "..." aside) once the idle pass has set the
		// menu states; each menu on the way is opened, as the user opens it.
		public static ToolStripMenuItem MenuItem(MainForm form, params string[] path)
		{
			Idle(form);
			ToolStripItemCollection items = form.MainMenuStrip.Items;
			ToolStripMenuItem item = null;
			System.Collections.ArrayList opened = new System.Collections.ArrayList();
			try
			{
				foreach (string caption in path)
				{
					if (item != null)
					{
						item.ShowDropDown();
						opened.Insert(0, item);
						items = item.DropDownItems;
					}
					item = null;
					foreach (ToolStripItem i in items)
						if (i is ToolStripMenuItem && i.Available && i.Text != null && Caption(i.Text) == Caption(caption))
							item = (ToolStripMenuItem)i;
					Assert.True(item != null, "no menu item " + String.Join(" > ", path));
				}
			}
			finally
			{
				// The menus close as they opened, the innermost first.
				foreach (ToolStripMenuItem menu in opened)
					menu.HideDropDown();
			}
			return item;
		}

		public static void ClickMenu(MainForm form, params string[] path)
		{
			ToolStripMenuItem item = MenuItem(form, path);
			Assert.True(item.Enabled, String.Join(" > ", path) + " is disabled");
			item.PerformClick();
			Application.DoEvents();
		}

		public static Button ButtonOf(Control parent, string text)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is Button && c.Text.Replace("&", "") == text)
					return (Button)c;
				Button found = ButtonOf(c, text);
				if (found != null)
					return found;
			}
			return null;
		}

		public static void ClickButton(Control parent, string text)
		{
			Button b = ButtonOf(parent, text);
			Assert.True(b != null, "no button " + text);
			b.PerformClick();
			Application.DoEvents();
		}

		// Answers a two-step input with this caption: the name in the first window, then the text in the next.
		public static void AnswerNameThenText(string caption, string name, string text)
		{
			Ui.OnNextDialog(delegate (Form f) { return f.Text == caption; }, delegate (Form first)
			{
				MainWindowTests.Find<TextBox>(first).Text = name;
				ClickButton(first, "OK");
				Ui.OnNextDialog(delegate (Form f) { return f.Text == caption && f != first; }, delegate (Form f)
				{
					MainWindowTests.Find<TextBox>(f).Text = text;
					ClickButton(f, "OK");
				});
			});
		}

		// Acts on each window that opens and matches, until the returned timer is disposed.
		public static Timer Answering(Predicate<Form> match, Action<Form> answer)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
					if (f.Visible && match(f))
						answer(f);
			};
			timer.Start();
			return timer;
		}

		// Closes the main window as the user does, answering No to any prompt (save changes, temporary data).
		public static void CloseMainWindow(MainForm form)
		{
			using (Answering(delegate (Form f) { return f != form && f.Modal; }, delegate (Form f) { f.DialogResult = DialogResult.No; }))
			{
				form.Close();
				Assert.True(Ui.WaitFor(delegate { return form.IsDisposed; }, 10000), "the main window stays open");
			}
		}

		// Clicks the menu item the main form keeps in this field, as a user would.
		public static void ClickBarItem(MainForm form, string field)
		{
			// The user's click in the document window before using the menu (focus does not come
			// back to it by itself after a dialog here).
			Form child = form.ActiveMdiChild;
			if (child != null && !child.ContainsFocus)
				(child.ActiveControl ?? child.Controls[0]).Focus();
			object item = Field<object>(form, field);
			item.GetType().GetMethod("RaiseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, null);
		}

		// A private field of the object (or a static one of the type).
		public static T Field<T>(object o, string name)
		{
			Type t = o as Type ?? o.GetType();
			return (T)t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(o is Type ? null : o);
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "segtests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}
	}
}
