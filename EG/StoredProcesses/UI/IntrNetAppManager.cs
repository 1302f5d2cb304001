/*
 * Edits an IntrNet application and stores its program as a file on a server. ShowWizard seeds the
 * name, server and file type from the caller's data and serialized settings, then shows a modal
 * form and checks the entry on Save. It writes the program through SetAppCode and only then copies
 * the results into data. Settings are one XML element, read by Read and produced by Write.
 * ProgramPath turns them into the server root, then IntrNet, then name plus file type; SetAppCode
 * writes that file and SynchronizeCode reads it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.StoredProcesses.UI
{
	/// <summary>
	/// Creates and edits GARRETRA/IntrNet applications: the program of an application is a file
	/// in the IntrNet folder of a server. The settings string is
	/// &lt;intrnet name="" server="" filetype=".garretra" /&gt;.
	/// </summary>
	public class IntrNetAppManager
	{
		public const string DefaultFileType = ".garretra";

		public EStoredProcessManagerResult ShowWizard(ref RemoteAppIntrNetData data)
		{
			string name = data.Name == null ? string.Empty : data.Name;
			// The last chosen server, kept in UIDefaultValues, is the default; a server in
			// readable settings replaces it.
			string server = data.UIDefaultValues;
			string fileType = DefaultFileType;
			Read(data.SerializedSettings, ref name, ref server, ref fileType);
			using (Form form = new Form())
			{
				form.Text = "GARRETRA/IntrNet Application";
				form.ShowInTaskbar = false;
				form.MinimizeBox = false;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ClientSize = new Size(520, 420);
				TextBox nameBox = Row(form, "Name:", new TextBox(), 10);
				nameBox.Text = name;
				ComboBox serverBox = Row(form, "Server:", new ComboBox(), 40);
				serverBox.DropDownStyle = ComboBoxStyle.DropDownList;
				// If the server list cannot be read, the form is never shown and the result is
				// Error.
				try
				{
					foreach (ServerInfo s in MetadataServer.Open().Servers)
					{
						serverBox.Items.Add(s.Name);
					}
				}
				catch (Exception e)
				{
					MessageBox.Show(e.Message, form.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return EStoredProcessManagerResult.Error;
				}
				// If the default server is not in the list, SelectedIndex stays -1 and the first
				// server is chosen; with no servers, nothing is selected and Save is refused
				// below.
				serverBox.SelectedItem = server;
				if (serverBox.SelectedIndex < 0 && serverBox.Items.Count > 0)
				{
					serverBox.SelectedIndex = 0;
				}
				TextBox code = new TextBox();
				code.Multiline = true;
				code.ScrollBars = ScrollBars.Both;
				code.WordWrap = false;
				code.Font = new Font(FontFamily.GenericMonospace, 9);
				code.Text = data.GARRETRACode;
				code.SetBounds(10, 72, 500, 300);
				code.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				form.Controls.Add(code);
				Button ok = new Button();
				ok.Text = "Save";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(350, 385, 75, 25);
				ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(435, 385, 75, 25);
				cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				form.Controls.Add(ok);
				form.Controls.Add(cancel);
				form.CancelButton = cancel;
				// After an invalid entry the same form is shown again, so what was typed is kept.
				while (true)
				{
					if (form.ShowDialog(Form.ActiveForm) != DialogResult.OK)
					{
						return EStoredProcessManagerResult.Cancel;
					}
					string newName = nameBox.Text.Trim();
					// Rejects an empty name, characters not allowed in a file name, and path or
					// drive separators. For example, "a/b" or "c:x" is refused, because the name
					// becomes a file name under the IntrNet folder.
					if (newName.Length == 0 || newName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || newName.IndexOfAny(new char[] { '/', '\\', ':' }) >= 0 || serverBox.SelectedItem == null)
					{
						MessageBox.Show("Enter a name that can be a file name, and choose a server.", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}
					try
					{
						string settings = Write(newName, (string)serverBox.SelectedItem, fileType);
						string text = code.Text;
						// The program is written before data is changed, so a failed write returns
						// Error and leaves data as it was.
						SetAppCode(ref text, ref settings);
						data.Name = newName;
						data.SerializedSettings = settings;
						data.GARRETRACode = text;
						data.UIDefaultValues = (string)serverBox.SelectedItem;
						return EStoredProcessManagerResult.Success;
					}
					catch (Exception e)
					{
						MessageBox.Show(e.Message, form.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return EStoredProcessManagerResult.Error;
					}
				}
			}
		}

		/// <summary>
		/// Writes the code as the application's program on its server.
		/// </summary>
		public void SetAppCode(ref string code, ref string settings)
		{
			string path = ProgramPath(settings);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// UTF8Encoding(false) writes the text without a byte order mark; a null code gives an
			// empty file.
			File.WriteAllText(path, code == null ? string.Empty : code, new UTF8Encoding(false));
		}

		/// <summary>
		/// Takes the program as it is on the server; writes ours there when it has none.
		/// </summary>
		public void SynchronizeCode(ref string code, ref string settings)
		{
			string path = ProgramPath(settings);
			// A program already on the server wins over the caller's code; the caller's code is
			// written only when the file does not exist.
			if (File.Exists(path))
			{
				code = File.ReadAllText(path);
			}
			else
			{
				SetAppCode(ref code, ref settings);
			}
		}

		/// <summary>
		/// The extension of the application's program file (".garretra" unless the settings say).
		/// </summary>
		public static string FileType(string settings)
		{
			// With blank or unreadable settings, the default ".garretra" is returned.
			string name = null, server = null, fileType = DefaultFileType;
			Read(settings, ref name, ref server, ref fileType);
			return fileType;
		}

		private static string ProgramPath(string settings)
		{
			string name = null, server = null, fileType = DefaultFileType;
			Read(settings, ref name, ref server, ref fileType);
			// The null check only catches settings that were blank or unreadable, since Read
			// leaves name and server null only then.
			if (name == null || server == null)
			{
				throw new ArgumentException("The GARRETRA/IntrNet settings name no application.");
			}
			ServerInfo info = MetadataServer.Open().RequireServer(server);
			// For example, name "Sales" with the default file type gives IntrNet/Sales.garretra
			// under the server's root folder.
			return Path.Combine(Path.Combine(info.Root, "IntrNet"), name + fileType);
		}

		private static void Read(string settings, ref string name, ref string server, ref string fileType)
		{
			// Blank settings leave every argument at the caller's default.
			if (settings == null || settings.Trim().Length == 0)
			{
				return;
			}
			// Malformed XML is ignored so the defaults stand. A readable element always sets name
			// and server, to an empty string when the attribute is missing; filetype replaces the
			// default only when it is not empty.
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(settings);
				XmlElement el = doc.DocumentElement;
				name = el.GetAttribute("name");
				server = el.GetAttribute("server");
				if (el.GetAttribute("filetype").Length > 0)
				{
					fileType = el.GetAttribute("filetype");
				}
			}
			catch (XmlException)
			{
			}
		}

		private static string Write(string name, string server, string fileType)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement el = doc.CreateElement("intrnet");
			el.SetAttribute("name", name);
			el.SetAttribute("server", server);
			el.SetAttribute("filetype", fileType);
			doc.AppendChild(el);
			// OuterXml gives the single element, e.g. <intrnet name="Sales" server="S1"
			// filetype=".garretra" />, which Read parses back.
			return doc.OuterXml;
		}

		/// <summary>
		/// Adds a caption at x 10 and the control at x 90 on the same row, stretched with the form.
		/// The generic type returns the caller's own control type.
		/// </summary>
		private static T Row<T>(Form form, string caption, T box, int y) where T : Control
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(10, y + 3, 80, 20);
			box.SetBounds(90, y, 420, 20);
			box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			form.Controls.Add(label);
			form.Controls.Add(box);
			return box;
		}
	}
}
