using System;
using System.IO;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>Converts an old .seg project into a .egp project.</summary>
	public class Migrator
	{
		private const string Header = "SEG 1";

		// An old .seg project is a text file: the line "SEG 1", then one item per line as
		// kind TAB label TAB value, where kind is Code or Note (value: the text, with "\n" for a
		// line break and "\\" for a backslash), Data (value: the data file) or File (value: the
		// file, shown as an external file). Returns false if the file is not in that form.
		public bool Convert(string source, string destination)
		{
			string[] lines;
			try
			{
				lines = File.ReadAllLines(source);
			}
			catch (IOException ex)
			{
				throw new MigrationException("The old project could not be read: " + ex.Message, ex);
			}
			if (lines.Length == 0 || lines[0].Trim() != Header)
			{
				return false;
			}
			using (ProjectCollection project = new ProjectCollection())
			{
				for (int i = 1; i < lines.Length; i++)
				{
					if (lines[i].Trim().Length == 0)
					{
						continue;
					}
					string[] parts = lines[i].Split('\t');
					if (parts.Length != 3)
					{
						return false;
					}
					string label = parts[1];
					string value = parts[2];
					switch (parts[0])
					{
						case "Code":
							CodeTask code = new CodeTask(label, project.ID);
							code.SubmitString = Unescape(value);
							project.AddElement(code);
							break;
						case "Note":
							Note note = new Note(label, project.ID);
							note.Text = Unescape(value);
							project.AddElement(note);
							break;
						case "Data":
							project.AddData(new Data(value, label, null, null), false, project.ID);
							break;
						case "File":
							project.AddElement(new ExternalFile(value, ExternalFileType.TextFile, project.ID));
							break;
						default:
							return false;
					}
				}
				try
				{
					project.SaveAs(destination);
				}
				catch (IOException ex)
				{
					throw new MigrationException("The new project could not be written: " + ex.Message, ex);
				}
			}
			return true;
		}

		private static string Unescape(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				if (value[i] == '\\' && i + 1 < value.Length)
				{
					i++;
					sb.Append(value[i] == 'n' ? Environment.NewLine : value[i].ToString());
				}
				else
				{
					sb.Append(value[i]);
				}
			}
			return sb.ToString();
		}
	}
}
