// Stands in for the GARRETRA data set file format: a .gds file is CSV text with a header line (a name ending in "$" marks a character column; other columns are numeric when every value is a number); a .db file holds several such tables, each after a line "[TABLE]".
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace Interop.GARRETRA
{
	public class DataFile
	{
		private static readonly Encoding Utf8 = new UTF8Encoding(false);

		public static DataTable Read(string path)
		{
			DataTable table = Parse(File.ReadAllText(path, Encoding.UTF8), ',');
			table.TableName = Path.GetFileNameWithoutExtension(path);
			return table;
		}

		public static void Write(string path, DataTable table)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, Format(table, ',', true), Utf8);
		}

		/// <summary>
		/// Plain delimited text (for .csv and .txt exports): a header line without type marks.
		/// </summary>
		public static void WriteDelimited(string path, DataTable table, char delimiter)
		{
			File.WriteAllText(path, Format(table, delimiter, false), Utf8);
		}

		public static string[] Tables(string dbPath)
		{
			ArrayList names = new ArrayList();
			foreach (DictionaryEntry section in Sections(dbPath))
			{
				names.Add(section.Key);
			}
			return (string[])names.ToArray(typeof(string));
		}

		public static DataTable ReadTable(string dbPath, string tableName)
		{
			foreach (DictionaryEntry section in Sections(dbPath))
			{
				if (string.Compare((string)section.Key, tableName, StringComparison.OrdinalIgnoreCase) == 0)
				{
					DataTable table = Parse((string)section.Value, ',');
					table.TableName = (string)section.Key;
					return table;
				}
			}
			throw new IOException("Table " + tableName + " does not exist in " + dbPath + ".");
		}

		/// <summary>
		/// Replaces the table of that name in the .db file, or adds it at the end.
		/// </summary>
		public static void WriteTable(string dbPath, string tableName, DataTable table)
		{
			StringBuilder sb = new StringBuilder();
			bool written = false;
			if (File.Exists(dbPath))
			{
				foreach (DictionaryEntry section in Sections(dbPath))
				{
					string name = (string)section.Key;
					string text = (string)section.Value;
					if (string.Compare(name, tableName, StringComparison.OrdinalIgnoreCase) == 0)
					{
						text = Format(table, ',', true);
						written = true;
					}
					sb.Append("[").Append(name).Append("]\n").Append(text);
				}
			}
			if (!written)
			{
				sb.Append("[").Append(tableName).Append("]\n").Append(Format(table, ',', true));
			}
			File.WriteAllText(dbPath, sb.ToString(), Utf8);
		}

		private static ArrayList Sections(string dbPath)
		{
			ArrayList sections = new ArrayList();
			string name = null;
			StringBuilder text = new StringBuilder();
			foreach (string line in File.ReadAllLines(dbPath, Encoding.UTF8))
			{
				string t = line.Trim();
				if (t.StartsWith("[") && t.EndsWith("]") && t.IndexOf(',') < 0)
				{
					if (name != null)
					{
						sections.Add(new DictionaryEntry(name, text.ToString()));
					}
					name = t.Substring(1, t.Length - 2);
					text = new StringBuilder();
				}
				else if (name != null)
				{
					text.Append(line).Append('\n');
				}
			}
			if (name != null)
			{
				sections.Add(new DictionaryEntry(name, text.ToString()));
			}
			return sections;
		}

		public static DataTable Parse(string text, char delimiter)
		{
			ArrayList records = Records(text, delimiter);
			DataTable table = new DataTable();
			if (records.Count == 0)
			{
				return table;
			}
			string[] header = (string[])records[0];
			bool[] isChar = new bool[header.Length];
			string[] names = new string[header.Length];
			for (int i = 0; i < header.Length; i++)
			{
				string h = header[i].Trim();
				isChar[i] = h.EndsWith("$");
				names[i] = isChar[i] ? h.Substring(0, h.Length - 1) : h;
				if (names[i].Length == 0 || table.Columns.Contains(names[i]))
				{
					names[i] = "VAR" + (i + 1);
				}
				table.Columns.Add(names[i]);
			}
			for (int i = 0; i < header.Length; i++)
			{
				if (!isChar[i])
				{
					for (int r = 1; r < records.Count && !isChar[i]; r++)
					{
						string[] rec = (string[])records[r];
						double d;
						if (i < rec.Length && !IsMissing(rec[i]) && !double.TryParse(rec[i], NumberStyles.Float, CultureInfo.InvariantCulture, out d))
						{
							isChar[i] = true;
						}
					}
				}
				table.Columns[i].DataType = isChar[i] ? typeof(string) : typeof(double);
			}
			for (int r = 1; r < records.Count; r++)
			{
				string[] rec = (string[])records[r];
				DataRow row = table.NewRow();
				for (int i = 0; i < header.Length; i++)
				{
					string v = i < rec.Length ? rec[i] : "";
					if (isChar[i])
					{
						row[i] = v;
					}
					else if (IsMissing(v))
					{
						row[i] = DBNull.Value;
					}
					else
					{
						row[i] = double.Parse(v, NumberStyles.Float, CultureInfo.InvariantCulture);
					}
				}
				table.Rows.Add(row);
			}
			return table;
		}

		private static bool IsMissing(string v)
		{
			v = v.Trim();
			return v.Length == 0 || v == ".";
		}

		private static ArrayList Records(string text, char delimiter)
		{
			ArrayList records = new ArrayList();
			ArrayList fields = new ArrayList();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			bool any = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c == '"')
					{
						if (i + 1 < text.Length && text[i + 1] == '"')
						{
							field.Append('"');
							i++;
						}
						else
						{
							quoted = false;
						}
					}
					else
					{
						field.Append(c);
					}
				}
				else if (c == '"')
				{
					quoted = true;
					any = true;
				}
				else if (c == delimiter)
				{
					fields.Add(field.ToString());
					field.Length = 0;
					any = true;
				}
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					{
						i++;
					}
					if (any || field.Length > 0)
					{
						fields.Add(field.ToString());
						records.Add(fields.ToArray(typeof(string)));
					}
					fields = new ArrayList();
					field.Length = 0;
					any = false;
				}
				else
				{
					field.Append(c);
					any = true;
				}
			}
			if (any || field.Length > 0)
			{
				fields.Add(field.ToString());
				records.Add(fields.ToArray(typeof(string)));
			}
			return records;
		}

		public static string Format(DataTable table, char delimiter, bool markTypes)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < table.Columns.Count; i++)
			{
				DataColumn col = table.Columns[i];
				if (i > 0)
				{
					sb.Append(delimiter);
				}
				string name = col.ColumnName;
				if (markTypes && !IsNumeric(col))
				{
					name += "$";
				}
				sb.Append(Quote(name, delimiter));
			}
			sb.Append('\n');
			foreach (DataRow row in table.Rows)
			{
				if (row.RowState == DataRowState.Deleted)
				{
					continue;
				}
				for (int i = 0; i < table.Columns.Count; i++)
				{
					if (i > 0)
					{
						sb.Append(delimiter);
					}
					sb.Append(Quote(FormatValue(row[i]), delimiter));
				}
				sb.Append('\n');
			}
			return sb.ToString();
		}

		public static bool IsNumeric(DataColumn col)
		{
			Type t = col.DataType;
			return t == typeof(double) || t == typeof(float) || t == typeof(decimal) || t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte);
		}

		public static string FormatValue(object value)
		{
			if (value == null || value == DBNull.Value)
			{
				return "";
			}
			IFormattable f = value as IFormattable;
			if (f != null && !(value is DateTime))
			{
				return f.ToString(null, CultureInfo.InvariantCulture);
			}
			return value.ToString();
		}

		private static string Quote(string value, char delimiter)
		{
			if (value.IndexOf(delimiter) >= 0 || value.IndexOf('"') >= 0 || value.IndexOf('\n') >= 0 || value.IndexOf('\r') >= 0
				|| (value.Length > 0 && (value[0] == ' ' || value[value.Length - 1] == ' ')))
			{
				return "\"" + value.Replace("\"", "\"\"") + "\"";
			}
			return value;
		}
	}
}
