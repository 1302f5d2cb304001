/*
 * Creates a stored process or edits an existing one in a wizard, then saves it.
 * ShowStoredProcessWizard opens the metadata server and looks for an existing .sp file by ID, then
 * by open name. It fills the wizard from that file, or else from the settings string. It then
 * saves the edited definition under root/folder/name and copies the name, ID, open name, code,
 * settings and folder back into the data. SetStoredProcessCode and SynchronizeCode use the same
 * Locate lookup, and every settings string they return comes from SettingsOf, which leaves the
 * code out of the XML.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.StoredProcesses.UI
{
	/// <summary>
	/// Creates and edits stored processes on the metadata server (.sp files under its stored
	/// process folder) and keeps their code in step with the project. The settings string is the
	/// definition without its code.
	/// </summary>
	public class StoredProcessManager
	{
		/// <summary>
		/// Static, so every manager hands the same callback to its wizards; when it is null, the
		/// wizard's "Add code..." button is disabled.
		/// </summary>
		private static NewItemsAdder getNewItemsCallback;

		public static NewItemsAdder GetNewItemsCallback
		{
			get { return getNewItemsCallback; }
			set { getNewItemsCallback = value; }
		}

		public EStoredProcessManagerResult ShowStoredProcessWizard(ref StoredProcessManagerData data)
		{
			MetadataServer md;
			try
			{
				// When the server cannot be opened, the error is shown and Error is returned
				// before data is read or changed.
				md = MetadataServer.Open();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Stored Process", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return EStoredProcessManagerResult.Error;
			}
			// A first guess from the settings string; it is replaced when a file is found on the
			// server.
			StoredProcessDefinition def = Settings(data.SerializedStoredProcessSettings);
			string oldPath = Locate(md, data.OpenName, data.StoredProcessID);
			string folder = data.UIDefaultValues == null ? string.Empty : data.UIDefaultValues;
			string code = data.GARRETRACode;
			if (oldPath != null)
			{
				// An existing file wins over the settings string, and its real folder wins over
				// the remembered one in UIDefaultValues.
				def = StoredProcessDefinition.Load(oldPath);
				folder = RelativeFolder(md, oldPath);
				// with no element code given, the stored process keeps its own
				if (code == null || code.Length == 0)
				{
					code = def.Code;
				}
			}
			using (StoredProcessWizard wizard = new StoredProcessWizard(data.StoredProcessName, folder, Folders(md.StoredProcessesRoot),
				def.Description, PromptsText(def), code, data.InputDataSources, data.OutputDataSources, getNewItemsCallback))
			{
				// Any close other than OK, whether the Cancel button or the window's close box,
				// returns Cancel and leaves data as it came in.
				if (wizard.ShowDialog(Form.ActiveForm) != DialogResult.OK)
				{
					return EStoredProcessManagerResult.Cancel;
				}
				try
				{
					def.Name = wizard.SpName;
					def.Description = wizard.Description;
					def.Code = wizard.Code;
					def.Parameters = ParsePrompts(wizard.Prompts);
					// Example: root R, folder "Sales/East" and name "Report" give
					// R\Sales\East\Report plus the extension. The wizard has already rejected
					// folders containing ".." or ':'.
					string path = Path.Combine(Path.Combine(md.StoredProcessesRoot, wizard.Folder), def.Name + MetadataServer.StoredProcessExtension);
					def.Save(path);
					// The old file is removed only after the new one is saved, and only when a
					// rename or move changed the full path.
					if (oldPath != null && Path.GetFullPath(oldPath) != Path.GetFullPath(path))
					{
						File.Delete(oldPath);
					}
					// Data is written back only after the save and delete succeed.
					data.StoredProcessName = def.Name;
					data.StoredProcessID = def.Id;
					data.OpenName = OpenNameOf(md, path);
					data.GARRETRACode = def.Code;
					data.SerializedStoredProcessSettings = SettingsOf(def);
					data.UIDefaultValues = wizard.Folder;
					// Tells the caller whether Save or Save and Run was pressed.
					return wizard.Result;
				}
				catch (Exception e)
				{
					MessageBox.Show(e.Message, "Stored Process", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return EStoredProcessManagerResult.Error;
				}
			}
		}

		/// <summary>
		/// Puts the code into the stored process on the server (made again from the settings when
		/// it is gone).
		/// </summary>
		public void SetStoredProcessCode(string openName, string id, string code, ref string settings)
		{
			// Unlike the wizard, this method shows no message: failures to open, locate or save
			// reach the caller as exceptions.
			MetadataServer md = MetadataServer.Open();
			string path = Locate(md, openName, id);
			// When no file is found, the process is made again from the settings at the path built
			// from openName. A non-empty id replaces the one in the settings.
			StoredProcessDefinition def = path != null ? StoredProcessDefinition.Load(path) : Settings(settings);
			if (path == null)
			{
				path = PathOf(md, openName);
				if (id != null && id.Length > 0)
				{
					def.Id = id;
				}
			}
			def.Code = code == null ? string.Empty : code;
			def.Save(path);
			settings = SettingsOf(def);
		}

		/// <summary>
		/// Takes the code the server has (the server's copy wins); when the server has none, the
		/// project's code is written there.
		/// </summary>
		public void SynchronizeCode(string openName, string id, ref string code, ref string settings)
		{
			MetadataServer md = MetadataServer.Open();
			string path = Locate(md, openName, id);
			// With no copy on the server, the project's code is written there, and only the
			// settings are refreshed.
			if (path == null)
			{
				SetStoredProcessCode(openName, id, code, ref settings);
				return;
			}
			StoredProcessDefinition def = StoredProcessDefinition.Load(path);
			code = def.Code;
			settings = SettingsOf(def);
		}

		private static string Locate(MetadataServer md, string openName, string id)
		{
			// The ID lookup comes first. The open name is tried only when it has the prefix and
			// its file exists. PathOf can still throw here for an empty or ".." segment.
			string path = md.FindStoredProcess(id);
			if (path == null && openName != null && openName.StartsWith(MetadataServer.StoredProcessPrefix, StringComparison.OrdinalIgnoreCase))
			{
				string byName = PathOf(md, openName);
				if (File.Exists(byName))
				{
					path = byName;
				}
			}
			return path;
		}

		private static string PathOf(MetadataServer md, string openName)
		{
			if (openName == null || !openName.StartsWith(MetadataServer.StoredProcessPrefix, StringComparison.OrdinalIgnoreCase))
			{
				throw new ArgumentException("\"" + openName + "\" does not name a stored process.");
			}
			// Example: prefix + "Repo/Sales/Report" splits into ["Repo","Sales","Report"]. Index
			// 0, the repository that OpenNameOf puts first, is skipped, giving root\Sales\Report
			// plus the extension.
			string[] parts = openName.Substring(MetadataServer.StoredProcessPrefix.Length).Split('/');
			string path = md.StoredProcessesRoot;
			for (int i = 1; i < parts.Length; i++)
			{
				if (parts[i] == ".." || parts[i].Length == 0)
				{
					throw new ArgumentException("\"" + openName + "\" does not name a stored process.");
				}
				path = Path.Combine(path, parts[i]);
			}
			return path + MetadataServer.StoredProcessExtension;
		}

		private static string OpenNameOf(MetadataServer md, string path)
		{
			string folder = RelativeFolder(md, path);
			// The inverse of PathOf. A file directly in the root has an empty folder, so no extra
			// slash is added.
			return MetadataServer.StoredProcessPrefix + md.StoredProcessRepository + "/" + (folder.Length > 0 ? folder + "/" : string.Empty)
				+ Path.GetFileNameWithoutExtension(path);
		}

		private static string RelativeFolder(MetadataServer md, string path)
		{
			string root = Path.GetFullPath(md.StoredProcessesRoot).TrimEnd(Path.DirectorySeparatorChar);
			string dir = Path.GetFullPath(Path.GetDirectoryName(path));
			// Example: root C:\SP and path C:\SP\Sales\East\R.sp give dir C:\SP\Sales\East, then
			// "Sales\East" after root plus separator, then "Sales/East".
			return dir.Length > root.Length ? dir.Substring(root.Length + 1).Replace(Path.DirectorySeparatorChar, '/') : string.Empty;
		}

		private static string[] Folders(string root)
		{
			ArrayList list = new ArrayList();
			// The empty entry stands for the root itself; it is an empty string, so it sorts
			// first.
			list.Add(string.Empty);
			if (Directory.Exists(root))
			{
				string full = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar);
				foreach (string dir in Directory.GetDirectories(root, "*", SearchOption.AllDirectories))
				{
					list.Add(Path.GetFullPath(dir).Substring(full.Length + 1).Replace(Path.DirectorySeparatorChar, '/'));
				}
			}
			list.Sort();
			return (string[])list.ToArray(typeof(string));
		}

		private static StoredProcessDefinition Settings(string settings)
		{
			// Blank settings or malformed XML give a fresh definition; other exceptions are not
			// caught.
			if (settings != null && settings.Trim().Length > 0)
			{
				try
				{
					return StoredProcessDefinition.FromXml(settings);
				}
				catch (System.Xml.XmlException)
				{
				}
			}
			return new StoredProcessDefinition();
		}

		private static string SettingsOf(StoredProcessDefinition def)
		{
			string code = def.Code;
			// The code is cleared only while the XML is built and is then put back, so the
			// caller's definition keeps its code.
			def.Code = string.Empty;
			string xml = def.ToXml();
			def.Code = code;
			return xml;
		}

		private static string PromptsText(StoredProcessDefinition def)
		{
			StringBuilder sb = new StringBuilder();
			foreach (StoredProcessDefinition.Parameter p in def.Parameters)
			{
				// Writes the "NAME=default" lines that ParsePrompts reads back.
				sb.Append(p.Name).Append('=').Append(p.DefaultValue).Append(Environment.NewLine);
			}
			return sb.ToString();
		}

		private static ArrayList ParsePrompts(string text)
		{
			ArrayList list = new ArrayList();
			// Splits on '\n'; Trim then drops the '\r' of Windows line endings.
			foreach (string line in text.Split('\n'))
			{
				string t = line.Trim();
				if (t.Length == 0)
				{
					continue;
				}
				int eq = t.IndexOf('=');
				// Example: "  region = East " gives name "region" and default "East", stored as
				// Parameter("REGION", "region", "East"). Only the first '=' splits, so "a=b=c" has
				// the default "b=c".
				string name = (eq < 0 ? t : t.Substring(0, eq)).Trim();
				// A bad name throws FormatException; in the wizard path this is caught, shown, and
				// Error is returned.
				if (!System.Text.RegularExpressions.Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]{0,31}$"))
				{
					throw new FormatException("Prompt \"" + name + "\" is not a valid name.");
				}
				list.Add(new StoredProcessDefinition.Parameter(name.ToUpperInvariant(), name, eq < 0 ? string.Empty : t.Substring(eq + 1).Trim()));
			}
			return list;
		}
	}
}
