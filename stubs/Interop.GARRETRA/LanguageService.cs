// Stands in for the GARRETRA code server (a workspace's language service): runs submitted code on a server of servers.xml and returns the log made from it.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Interop.GARRETRAMetadata;

namespace Interop.GARRETRA
{
	/// <summary>
	/// The log echoes each line of the code with its number and adds NOTE, WARNING and ERROR
	/// lines per step. Understood: DATA steps (SET, INPUT with DATALINES/CARDS, assignments, IF,
	/// IF-THEN, DELETE, OUTPUT, KEEP, DROP), PROC PRINT, SORT, MEANS, FREQ, CONTENTS, IMPORT and SQL
	/// (CREATE TABLE ... AS SELECT), LIBNAME, %LET and %PUT. Data sets are .gds files in the library folders of the server.
	/// </summary>
	public class LanguageService
	{
		private class Statement
		{
			public string Text;
			public int LastLine;
			public ArrayList Data;
		}

		private MetadataServer metadata;
		private ServerInfo server;
		private StringBuilder log;
		private StringBuilder listing;
		private ArrayList outputs = new ArrayList();
		private volatile bool cancelled;
		private Hashtable librefs = new Hashtable(StringComparer.OrdinalIgnoreCase);
		private Hashtable macros = new Hashtable(StringComparer.OrdinalIgnoreCase);
		private string[] lines;
		private int echoed;
		private string lastDataSet;

		public LanguageService(string serverName)
		{
			metadata = MetadataServer.Open();
			server = metadata.RequireServer(serverName);
			if (!Directory.Exists(server.Root))
			{
				throw new IOException("Server " + server.Name + " cannot be reached: its folder " + server.Root + " does not exist.");
			}
		}

		public string ServerName
		{
			get { return server.Name; }
		}

		/// <summary>
		/// The open names of the data sets the last Submit wrote.
		/// </summary>
		public string[] OutputDatasets
		{
			get { return (string[])outputs.ToArray(typeof(string)); }
		}

		/// <summary>
		/// The printed output (PROC PRINT, MEANS, CONTENTS) of the last Submit.
		/// </summary>
		public string Listing
		{
			get { return listing == null ? "" : listing.ToString(); }
		}

		public void Cancel()
		{
			cancelled = true;
		}

		public string Submit(string code)
		{
			log = new StringBuilder();
			listing = new StringBuilder();
			outputs.Clear();
			echoed = 0;
			code = code == null ? "" : code.Replace("\r\n", "\n").Replace('\r', '\n');
			lines = code.Split('\n');

			ArrayList step = null;
			foreach (Statement st in Scan(code))
			{
				if (cancelled)
				{
					Note("NOTE: The submission was cancelled.");
					break;
				}
				if (!Directory.Exists(server.Root))
				{
					throw new IOException("Server " + server.Name + " cannot be reached: its folder " + server.Root + " is gone.");
				}
				Echo(st.LastLine);
				string text = Substitute(st.Text);
				string kw = Keyword(text);
				if (text.Length == 0 || text.StartsWith("*") || text.StartsWith("%*"))
				{
					continue;
				}
				st.Text = text;
				if (kw == "data" || kw == "proc")
				{
					RunStep(step);
					step = new ArrayList();
					step.Add(st);
				}
				else if (kw == "run" || kw == "quit")
				{
					RunStep(step);
					step = null;
				}
				else if (RunGlobal(kw, text))
				{
				}
				else if (step != null)
				{
					step.Add(st);
				}
				else
				{
					Error("ERROR: " + kw.ToUpperInvariant() + " is not a statement this server runs outside a DATA or PROC step.");
				}
			}
			if (!cancelled)
			{
				RunStep(step);
			}
			Echo(lines.Length);
			return log.ToString();
		}

		private void Echo(int lastLine)
		{
			for (; echoed < lastLine && echoed < lines.Length; echoed++)
			{
				if (echoed == lines.Length - 1 && lines[echoed].Length == 0)
				{
					continue;
				}
				log.Append((echoed + 1).ToString(CultureInfo.InvariantCulture).PadRight(6)).Append(lines[echoed]).Append('\n');
			}
		}

		private void Note(string text)
		{
			log.Append(text).Append('\n');
		}

		private void Error(string text)
		{
			Note(text);
		}

		private static string Keyword(string text)
		{
			Match m = Regex.Match(text, @"^\s*(%?[A-Za-z_][A-Za-z0-9_]*)");
			return m.Success ? m.Groups[1].Value.ToLowerInvariant() : "";
		}

		private static bool IsDatalines(string kw)
		{
			return kw == "datalines" || kw == "cards" || kw == "lines" || kw == "datalines4" || kw == "cards4" || kw == "lines4";
		}

		/// <summary>
		/// Splits the code into statements at semicolons outside quotes and comments. The lines after
		/// a DATALINES statement up to a line starting with ";" belong to it as data.
		/// </summary>
		private ArrayList Scan(string code)
		{
			ArrayList list = new ArrayList();
			StringBuilder sb = new StringBuilder();
			int line = 1;
			int i = 0;
			while (i < code.Length)
			{
				char c = code[i];
				if (c == '\n')
				{
					line++;
					sb.Append(' ');
					i++;
				}
				else if (c == '/' && i + 1 < code.Length && code[i + 1] == '*')
				{
					int end = code.IndexOf("*/", i + 2);
					end = end < 0 ? code.Length : end + 2;
					for (int k = i; k < end; k++)
					{
						if (code[k] == '\n')
						{
							line++;
						}
					}
					sb.Append(' ');
					i = end;
				}
				else if (c == '\'' || c == '"')
				{
					int end = code.IndexOf(c, i + 1);
					end = end < 0 ? code.Length : end + 1;
					for (int k = i; k < end; k++)
					{
						if (code[k] == '\n')
						{
							line++;
						}
					}
					sb.Append(code, i, end - i);
					i = end;
				}
				else if (c == ';')
				{
					Statement st = new Statement();
					st.Text = sb.ToString().Trim();
					st.LastLine = line;
					list.Add(st);
					sb.Length = 0;
					i++;
					if (IsDatalines(Keyword(st.Text)) && st.Text.Trim().IndexOf(' ') < 0)
					{
						st.Data = new ArrayList();
						int nl = code.IndexOf('\n', i);
						i = nl < 0 ? code.Length : nl + 1;
						line++;
						while (i < code.Length)
						{
							nl = code.IndexOf('\n', i);
							string raw = nl < 0 ? code.Substring(i) : code.Substring(i, nl - i);
							i = nl < 0 ? code.Length : nl + 1;
							st.LastLine = line;
							line++;
							if (raw.TrimStart().StartsWith(";"))
							{
								break;
							}
							st.Data.Add(raw);
						}
					}
				}
				else
				{
					sb.Append(c);
					i++;
				}
			}
			if (sb.ToString().Trim().Length > 0)
			{
				Statement st = new Statement();
				st.Text = sb.ToString().Trim();
				st.LastLine = line;
				list.Add(st);
			}
			return list;
		}

		private string Substitute(string text)
		{
			return Regex.Replace(text, @"&([A-Za-z_][A-Za-z0-9_]*)\.?", delegate(Match m)
			{
				object v = macros[m.Groups[1].Value];
				if (v == null)
				{
					Note("WARNING: No macro variable " + m.Groups[1].Value.ToUpperInvariant() + " is defined; the reference stays as written.");
					return m.Value;
				}
				return (string)v;
			});
		}

		private bool RunGlobal(string kw, string text)
		{
			switch (kw)
			{
				case "%let":
					{
						Match m = Regex.Match(text, @"^%let\s+([A-Za-z_][A-Za-z0-9_]*)\s*=(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
						if (m.Success)
						{
							macros[m.Groups[1].Value] = m.Groups[2].Value.Trim();
						}
						else
						{
							Error("ERROR: Invalid %LET statement.");
						}
						return true;
					}
				case "%put":
					Note(text.Substring(4).Trim());
					return true;
				case "libname":
					Libname(text);
					return true;
				case "options":
				case "title":
				case "footnote":
				case "ods":
				case "goptions":
				case "filename":
					return true;
			}
			return false;
		}

		private void Libname(string text)
		{
			Match m = Regex.Match(text, @"^libname\s+([A-Za-z_][A-Za-z0-9_]*)\s*(.*)$", RegexOptions.IgnoreCase);
			if (!m.Success)
			{
				Error("ERROR: Invalid LIBNAME statement.");
				return;
			}
			string libref = m.Groups[1].Value.ToUpperInvariant();
			string rest = m.Groups[2].Value.Trim();
			if (libref.Length > 8)
			{
				Error("ERROR: The library name " + libref + " is longer than 8 characters.");
				return;
			}
			if (string.Compare(rest, "clear", StringComparison.OrdinalIgnoreCase) == 0)
			{
				librefs.Remove(libref);
				Note("NOTE: Library " + libref + " is cleared.");
				return;
			}
			Match p = Regex.Match(rest, "['\"](.*)['\"]");
			if (!p.Success)
			{
				Error("ERROR: The LIBNAME statement needs a quoted path.");
				return;
			}
			string path = p.Groups[1].Value;
			if (!Path.IsPathRooted(path))
			{
				path = Path.Combine(server.Root, path);
			}
			if (!Directory.Exists(path))
			{
				Error("ERROR: Library " + libref + " does not exist: " + path);
				return;
			}
			librefs[libref] = path;
			Note("NOTE: Library " + libref + " is the folder " + path + ".");
		}

		private void RunStep(ArrayList step)
		{
			if (step == null || step.Count == 0)
			{
				return;
			}
			Statement head = (Statement)step[0];
			try
			{
				if (Keyword(head.Text) == "data")
				{
					RunDataStep(step);
				}
				else
				{
					RunProc(step);
				}
			}
			catch (Exception e)
			{
				Error("ERROR: " + e.Message);
			}
			Note("");
		}

		#region Data sets

		/// <summary>
		/// The file of a data set reference (LIB.MEMBER or MEMBER in WORK); display gets the
		/// name in capitals, openName the name reported for it.
		/// </summary>
		private string DataSetPath(string reference, out string display, out string openName)
		{
			string lib = "WORK";
			string member = reference;
			int dot = reference.IndexOf('.');
			if (dot >= 0)
			{
				lib = reference.Substring(0, dot);
				member = reference.Substring(dot + 1);
			}
			lib = lib.ToUpperInvariant();
			if (!Regex.IsMatch(member, "^[A-Za-z_][A-Za-z0-9_]*$") || !Regex.IsMatch(lib, "^[A-Za-z_][A-Za-z0-9_]*$"))
			{
				throw new FormatException("Invalid data set name " + reference + ".");
			}
			display = lib + "." + member.ToUpperInvariant();
			string libPath = librefs[lib] as string;
			if (libPath != null)
			{
				string found = MetadataServer.FindEntry(libPath, member + MetadataServer.DataFileExtension, false);
				openName = found != null ? found : Path.Combine(libPath, member.ToLowerInvariant() + MetadataServer.DataFileExtension);
				return openName;
			}
			libPath = metadata.LibraryPath(server.Name, lib);
			if (!Directory.Exists(libPath))
			{
				if (lib != "WORK")
				{
					throw new IOException("Libref " + lib + " is not assigned.");
				}
				Directory.CreateDirectory(libPath);
			}
			openName = MetadataServer.DataSetName(server.Name, lib, member);
			return metadata.MemberPath(server.Name, lib, member);
		}

		private DataTable ReadDataSet(string reference, out string display)
		{
			string openName;
			string path = DataSetPath(reference, out display, out openName);
			if (!File.Exists(path))
			{
				throw new IOException("File " + display + ".DATA does not exist.");
			}
			return DataFile.Read(path);
		}

		private void WriteDataSet(string reference, DataTable table)
		{
			string display, openName;
			string path = DataSetPath(reference, out display, out openName);
			DataFile.Write(path, table);
			if (!outputs.Contains(openName))
			{
				outputs.Add(openName);
			}
			lastDataSet = reference;
			Note("NOTE: " + display + " written: " + table.Rows.Count + " rows, " + table.Columns.Count + " columns.");
		}

		/// <summary>
		/// Names in a statement, with data set options in parentheses left out.
		/// </summary>
		private static string[] Names(string text)
		{
			string plain = Regex.Replace(text, @"\([^)]*\)", " ");
			ArrayList list = new ArrayList();
			foreach (string s in plain.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
			{
				list.Add(s);
			}
			return (string[])list.ToArray(typeof(string));
		}

		private static string Rest(string text)
		{
			Match m = Regex.Match(text, @"^\s*\S+\s*(.*)$", RegexOptions.Singleline);
			return m.Groups[1].Value;
		}

		#endregion

		#region DATA step

		private void RunDataStep(ArrayList step)
		{
			ArrayList outNames = new ArrayList();
			ArrayList outOptions = new ArrayList();
			foreach (Match m in Regex.Matches(Rest(((Statement)step[0]).Text), @"([A-Za-z_][A-Za-z0-9_.]*)\s*(\(([^)]*)\))?"))
			{
				outNames.Add(m.Groups[1].Value);
				outOptions.Add(m.Groups[3].Value);
			}
			ArrayList program = new ArrayList();
			ArrayList sets = new ArrayList();
			ArrayList inputVars = new ArrayList();
			ArrayList inputChar = new ArrayList();
			ArrayList data = null;
			ArrayList keep = null;
			ArrayList drop = new ArrayList();
			bool explicitOutput = false;

			for (int i = 1; i < step.Count; i++)
			{
				Statement st = (Statement)step[i];
				string kw = Keyword(st.Text);
				string rest = Rest(st.Text);
				if (kw == "set")
				{
					sets.AddRange(Names(rest));
				}
				else if (kw == "input")
				{
					string[] parts = Names(rest);
					for (int k = 0; k < parts.Length; k++)
					{
						if (parts[k] == "$")
						{
							if (inputChar.Count > 0)
							{
								inputChar[inputChar.Count - 1] = true;
							}
							continue;
						}
						bool isChar = parts[k].EndsWith("$");
						inputVars.Add(parts[k].TrimEnd('$'));
						inputChar.Add(isChar);
					}
				}
				else if (IsDatalines(kw))
				{
					data = st.Data == null ? new ArrayList() : st.Data;
				}
				else if (kw == "keep")
				{
					keep = new ArrayList(Names(rest));
				}
				else if (kw == "drop")
				{
					drop.AddRange(Names(rest));
				}
				else if (kw == "length" || kw == "format" || kw == "informat" || kw == "label" || kw == "attrib" || kw == "retain")
				{
				}
				else
				{
					if (kw == "output")
					{
						explicitOutput = true;
					}
					else if (kw == "if" && Regex.IsMatch(st.Text, @"\bthen\s+output\s*$", RegexOptions.IgnoreCase))
					{
						explicitOutput = true;
					}
					else if (kw != "if" && kw != "delete" && FindAssignment(st.Text) < 0)
					{
						Note("WARNING: Statement " + kw.ToUpperInvariant() + " is not supported by this server and was ignored.");
						continue;
					}
					program.Add(st.Text);
				}
			}

			ArrayList columns = new ArrayList();
			Hashtable charCols = new Hashtable(StringComparer.OrdinalIgnoreCase);
			ArrayList rows = new ArrayList();
			if (sets.Count > 0)
			{
				foreach (string s in sets)
				{
					string display;
					DataTable t = ReadDataSet(s, out display);
					foreach (DataColumn c in t.Columns)
					{
						AddColumn(columns, c.ColumnName);
						if (!DataFile.IsNumeric(c))
						{
							charCols[c.ColumnName] = true;
						}
					}
					foreach (DataRow r in t.Rows)
					{
						Hashtable pdv = new Hashtable(StringComparer.OrdinalIgnoreCase);
						foreach (DataColumn c in t.Columns)
						{
							pdv[c.ColumnName] = PdvValue(r, c);
						}
						rows.Add(pdv);
					}
					Note("NOTE: " + display + " read: " + t.Rows.Count + " rows.");
				}
			}
			else if (inputVars.Count > 0)
			{
				for (int k = 0; k < inputVars.Count; k++)
				{
					AddColumn(columns, (string)inputVars[k]);
					if ((bool)inputChar[k])
					{
						charCols[inputVars[k]] = true;
					}
				}
				if (data != null)
				{
					foreach (string raw in data)
					{
						if (raw.Trim().Length == 0)
						{
							continue;
						}
						string[] fields = raw.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
						Hashtable pdv = new Hashtable(StringComparer.OrdinalIgnoreCase);
						for (int k = 0; k < inputVars.Count; k++)
						{
							string f = k < fields.Length ? fields[k] : "";
							pdv[inputVars[k]] = (bool)inputChar[k] ? (object)f : CodeExpression.Num(f);
						}
						rows.Add(pdv);
					}
					Note("NOTE: In-stream data read: " + rows.Count + " rows.");
				}
			}
			else
			{
				rows.Add(new Hashtable(StringComparer.OrdinalIgnoreCase));
			}

			ArrayList result = new ArrayList();
			foreach (Hashtable pdv in rows)
			{
				bool keepRow = true;
				foreach (string text in program)
				{
					if (!Execute(text, pdv, columns, charCols, result, ref keepRow))
					{
						break;
					}
				}
				if (keepRow && !explicitOutput)
				{
					result.Add(pdv.Clone());
				}
			}

			ArrayList kept = new ArrayList();
			foreach (string col in columns)
			{
				if (!drop.Contains(col) && (keep == null || ContainsIgnoreCase(keep, col)))
				{
					kept.Add(col);
				}
			}
			DataTable table = MakeTable(kept, charCols, result);
			for (int k = 0; k < outNames.Count; k++)
			{
				string name = (string)outNames[k];
				if (string.Compare(name, "_null_", StringComparison.OrdinalIgnoreCase) != 0)
				{
					WriteDataSet(name, KeepDrop(table, (string)outOptions[k]));
				}
			}
			Note("NOTE: DATA step done.");
		}

		private static object PdvValue(DataRow r, DataColumn c)
		{
			bool numeric = DataFile.IsNumeric(c);
			if (r[c] == DBNull.Value)
			{
				return numeric ? (object)double.NaN : "";
			}
			return numeric ? (object)Convert.ToDouble(r[c], CultureInfo.InvariantCulture) : r[c].ToString();
		}

		/// <summary>
		/// Builds the table a DATA step or a query made from rows of name/value pairs.
		/// </summary>
		private static DataTable MakeTable(ArrayList columns, Hashtable charCols, ArrayList rows)
		{
			DataTable table = new DataTable();
			foreach (string col in columns)
			{
				table.Columns.Add(col, charCols.ContainsKey(col) ? typeof(string) : typeof(double));
			}
			foreach (Hashtable pdv in rows)
			{
				DataRow row = table.NewRow();
				foreach (DataColumn c in table.Columns)
				{
					object v = pdv[c.ColumnName];
					if (c.DataType == typeof(string))
					{
						row[c] = v == null ? "" : CodeExpression.AsString(v);
					}
					else
					{
						double d = v == null ? double.NaN : CodeExpression.Num(v);
						row[c] = double.IsNaN(d) ? (object)DBNull.Value : d;
					}
				}
				table.Rows.Add(row);
			}
			return table;
		}

		/// <summary>
		/// Applies the KEEP= and DROP= data set options of an output data set.
		/// </summary>
		private static DataTable KeepDrop(DataTable table, string options)
		{
			Match keep = Regex.Match(options, @"\bkeep\s*=\s*([A-Za-z0-9_ ]*?)(\s+\w+\s*=|$)", RegexOptions.IgnoreCase);
			Match drop = Regex.Match(options, @"\bdrop\s*=\s*([A-Za-z0-9_ ]*?)(\s+\w+\s*=|$)", RegexOptions.IgnoreCase);
			if (!keep.Success && !drop.Success)
			{
				return table;
			}
			DataTable copy = table.Copy();
			ArrayList keepList = keep.Success ? new ArrayList(Names(keep.Groups[1].Value)) : null;
			ArrayList dropList = drop.Success ? new ArrayList(Names(drop.Groups[1].Value)) : new ArrayList();
			foreach (DataColumn c in table.Columns)
			{
				if (ContainsIgnoreCase(dropList, c.ColumnName) || (keepList != null && !ContainsIgnoreCase(keepList, c.ColumnName)))
				{
					copy.Columns.Remove(c.ColumnName);
				}
			}
			return copy;
		}

		private static bool ContainsIgnoreCase(ArrayList list, string name)
		{
			foreach (string s in list)
			{
				if (string.Compare(s, name, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return true;
				}
			}
			return false;
		}

		private static void AddColumn(ArrayList columns, string name)
		{
			if (!ContainsIgnoreCase(columns, name))
			{
				columns.Add(name);
			}
		}

		/// <summary>
		/// The index of the "=" of an assignment "name = expression", or -1.
		/// </summary>
		private static int FindAssignment(string text)
		{
			Match m = Regex.Match(text, @"^\s*[A-Za-z_][A-Za-z0-9_]*\s*=(?!=)");
			return m.Success ? m.Length - 1 : -1;
		}

		/// <summary>
		/// Runs one statement for the current row; false stops the row (DELETE or a false
		/// subsetting IF).
		/// </summary>
		private bool Execute(string text, Hashtable pdv, ArrayList columns, Hashtable charCols, ArrayList result, ref bool keepRow)
		{
			string kw = Keyword(text);
			if (kw == "delete")
			{
				keepRow = false;
				return false;
			}
			if (kw == "output")
			{
				result.Add(pdv.Clone());
				return true;
			}
			if (kw == "if")
			{
				string body = Rest(text);
				Match m = Regex.Match(body, @"^(.*?)\s+then\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				if (!m.Success)
				{
					if (!CodeExpression.IsTrue(CodeExpression.Evaluate(body, pdv)))
					{
						keepRow = false;
						return false;
					}
					return true;
				}
				if (CodeExpression.IsTrue(CodeExpression.Evaluate(m.Groups[1].Value, pdv)))
				{
					return Execute(m.Groups[2].Value, pdv, columns, charCols, result, ref keepRow);
				}
				return true;
			}
			int eq = FindAssignment(text);
			if (eq < 0)
			{
				throw new FormatException("Statement \"" + text + "\" is not valid.");
			}
			string name = text.Substring(0, eq).Trim();
			object value = CodeExpression.Evaluate(text.Substring(eq + 1), pdv);
			if (!ContainsIgnoreCase(columns, name))
			{
				columns.Add(name);
				if (value is string)
				{
					charCols[name] = true;
				}
			}
			pdv[name] = charCols.ContainsKey(name) ? (object)CodeExpression.AsString(value) : CodeExpression.Num(value);
			return true;
		}

		#endregion

		#region PROC steps

		private void RunProc(ArrayList step)
		{
			string head = Rest(((Statement)step[0]).Text);
			string proc = Keyword(head).ToUpperInvariant();
			string dataRef = Option(head, "data");
			string outRef = Option(head, "out");
			string by = null;
			string var = null;
			for (int i = 1; i < step.Count; i++)
			{
				Statement st = (Statement)step[i];
				string kw = Keyword(st.Text);
				if (kw == "by")
				{
					by = Rest(st.Text);
				}
				else if (kw == "var" || kw == "tables" || kw == "table")
				{
					var = Rest(st.Text);
				}
			}
			if (proc == "IMPORT")
			{
				Import(head, outRef);
				return;
			}
			if (proc == "SQL")
			{
				RunSql(step);
				Note("NOTE: PROC SQL done.");
				return;
			}
			if (proc != "PRINT" && proc != "SORT" && proc != "MEANS" && proc != "FREQ" && proc != "CONTENTS")
			{
				Error("ERROR: This server has no procedure " + proc + ".");
				return;
			}
			if (dataRef == null)
			{
				dataRef = lastDataSet;
			}
			if (dataRef == null)
			{
				Error("ERROR: No DATA= given and no data set made before it to read.");
				return;
			}
			string display;
			DataTable table = ReadDataSet(dataRef, out display);
			Note("NOTE: " + display + " read: " + table.Rows.Count + " rows.");
			switch (proc)
			{
				case "PRINT":
					Print(table, display);
					break;
				case "SORT":
					if (by == null)
					{
						Error("ERROR: PROC SORT needs a BY statement.");
						return;
					}
					WriteDataSet(outRef != null ? outRef : dataRef, Sort(table, by));
					break;
				case "MEANS":
					Means(table, var);
					break;
				case "FREQ":
					Freq(table, var);
					break;
				case "CONTENTS":
					listing.Append("Data Set Name: ").Append(display).Append('\n');
					listing.Append("Observations: ").Append(table.Rows.Count).Append('\n');
					foreach (DataColumn c in table.Columns)
					{
						listing.Append(c.Ordinal + 1).Append("  ").Append(c.ColumnName.PadRight(32)).Append(DataFile.IsNumeric(c) ? "Num" : "Char").Append('\n');
					}
					listing.Append('\n');
					break;
			}
			Note("NOTE: PROC " + proc + " done.");
		}

		/// <summary>
		/// PROC IMPORT DATAFILE="file" OUT=data set [DBMS=CSV|TAB] [REPLACE]: delimited text whose
		/// first line names the columns, a data file, or "file.db|table".
		/// </summary>
		private void Import(string head, string outRef)
		{
			Match m = Regex.Match(head, @"\bdatafile\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
			if (!m.Success || outRef == null)
			{
				Error("ERROR: PROC IMPORT needs DATAFILE= and OUT=.");
				return;
			}
			string file = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
			int bar = file.LastIndexOf('|');
			string path = bar < 0 ? file : file.Substring(0, bar);
			if (!File.Exists(path))
			{
				Error("ERROR: The file " + path + " does not exist.");
				return;
			}
			string ext = Path.GetExtension(path).ToLowerInvariant();
			string dbms = Option(head, "dbms");
			DataTable table;
			if (bar >= 0)
			{
				table = DataFile.ReadTable(path, file.Substring(bar + 1));
			}
			else if (ext == MetadataServer.DataFileExtension)
			{
				table = DataFile.Read(path);
			}
			else
			{
				string text = File.ReadAllText(path);
				bool csv = dbms != null ? dbms.ToUpperInvariant() == "CSV" : ext == ".csv" || text.Split('\n')[0].IndexOf('\t') < 0;
				table = DataFile.Parse(text, csv ? ',' : '\t');
			}
			Note("NOTE: \"" + path + "\" read: " + table.Rows.Count + " rows.");
			WriteDataSet(outRef, table);
			Note("NOTE: PROC IMPORT done.");
		}

		private static string Option(string text, string name)
		{
			Match m = Regex.Match(text, @"\b" + name + @"\s*=\s*([A-Za-z_][A-Za-z0-9_.]*)", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value : null;
		}

		private void Print(DataTable table, string display)
		{
			int[] widths = new int[table.Columns.Count];
			for (int i = 0; i < widths.Length; i++)
			{
				widths[i] = table.Columns[i].ColumnName.Length;
				foreach (DataRow r in table.Rows)
				{
					widths[i] = Math.Max(widths[i], DataFile.FormatValue(r[i]).Length);
				}
			}
			listing.Append(display).Append("\n\n");
			listing.Append("Obs");
			for (int i = 0; i < widths.Length; i++)
			{
				listing.Append("  ").Append(table.Columns[i].ColumnName.PadLeft(widths[i]));
			}
			listing.Append('\n');
			int obs = 1;
			foreach (DataRow r in table.Rows)
			{
				listing.Append(obs++.ToString(CultureInfo.InvariantCulture).PadLeft(3));
				for (int i = 0; i < widths.Length; i++)
				{
					string v = r[i] == DBNull.Value && DataFile.IsNumeric(table.Columns[i]) ? "." : DataFile.FormatValue(r[i]);
					listing.Append("  ").Append(v.PadLeft(widths[i]));
				}
				listing.Append('\n');
			}
			listing.Append('\n');
		}

		private static DataTable Sort(DataTable table, string by)
		{
			StringBuilder sort = new StringBuilder();
			bool descending = false;
			foreach (string word in Names(by))
			{
				if (string.Compare(word, "descending", StringComparison.OrdinalIgnoreCase) == 0)
				{
					descending = true;
					continue;
				}
				if (!table.Columns.Contains(word))
				{
					throw new ArgumentException("Variable " + word.ToUpperInvariant() + " not found.");
				}
				if (sort.Length > 0)
				{
					sort.Append(", ");
				}
				sort.Append('[').Append(table.Columns[word].ColumnName).Append(']').Append(descending ? " DESC" : " ASC");
				descending = false;
			}
			DataView view = new DataView(table);
			view.Sort = sort.ToString();
			return view.ToTable();
		}

		private void Means(DataTable table, string var)
		{
			ArrayList cols = new ArrayList();
			if (var != null)
			{
				foreach (string name in Names(var))
				{
					if (!table.Columns.Contains(name))
					{
						throw new ArgumentException("Variable " + name.ToUpperInvariant() + " not found.");
					}
					cols.Add(table.Columns[name]);
				}
			}
			else
			{
				foreach (DataColumn c in table.Columns)
				{
					if (DataFile.IsNumeric(c))
					{
						cols.Add(c);
					}
				}
			}
			listing.Append("Variable".PadRight(16)).Append("N".PadLeft(6)).Append("Mean".PadLeft(14)).Append("Std Dev".PadLeft(14))
				.Append("Minimum".PadLeft(14)).Append("Maximum".PadLeft(14)).Append('\n');
			foreach (DataColumn c in cols)
			{
				int n = 0;
				double sum = 0, sumSq = 0, min = double.MaxValue, max = double.MinValue;
				foreach (DataRow r in table.Rows)
				{
					if (r[c] == DBNull.Value)
					{
						continue;
					}
					double d = CodeExpression.Num(r[c] is double ? r[c] : (object)r[c].ToString());
					if (double.IsNaN(d))
					{
						continue;
					}
					n++;
					sum += d;
					sumSq += d * d;
					min = Math.Min(min, d);
					max = Math.Max(max, d);
				}
				double mean = n > 0 ? sum / n : double.NaN;
				double std = n > 1 ? Math.Sqrt((sumSq - n * mean * mean) / (n - 1)) : double.NaN;
				listing.Append(c.ColumnName.PadRight(16)).Append(n.ToString(CultureInfo.InvariantCulture).PadLeft(6))
					.Append(Fmt(mean)).Append(Fmt(std)).Append(Fmt(n > 0 ? min : double.NaN)).Append(Fmt(n > 0 ? max : double.NaN)).Append('\n');
			}
			listing.Append('\n');
		}

		private void Freq(DataTable table, string tables)
		{
			string[] names = tables != null ? Names(tables) : new string[0];
			if (names.Length == 0)
			{
				ArrayList all = new ArrayList();
				foreach (DataColumn c in table.Columns)
				{
					all.Add(c.ColumnName);
				}
				names = (string[])all.ToArray(typeof(string));
			}
			foreach (string name in names)
			{
				if (!table.Columns.Contains(name))
				{
					throw new ArgumentException("Variable " + name.ToUpperInvariant() + " not found.");
				}
				SortedList counts = new SortedList();
				foreach (DataRow r in table.Rows)
				{
					string v = r[name] == DBNull.Value ? "." : DataFile.FormatValue(r[name]);
					counts[v] = counts.ContainsKey(v) ? (int)counts[v] + 1 : 1;
				}
				string column = table.Columns[name].ColumnName;
				listing.Append(column.PadRight(16)).Append("Frequency".PadLeft(12)).Append("Percent".PadLeft(12)).Append('\n');
				foreach (DictionaryEntry e in counts)
				{
					int n = (int)e.Value;
					listing.Append(((string)e.Key).PadRight(16)).Append(n.ToString(CultureInfo.InvariantCulture).PadLeft(12))
						.Append((100.0 * n / table.Rows.Count).ToString("0.00", CultureInfo.InvariantCulture).PadLeft(12)).Append('\n');
				}
				listing.Append('\n');
			}
		}

		/// <summary>
		/// CREATE TABLE out AS SELECT list FROM data [alias], ... [WHERE condition]: the rows of
		/// every combination of the tables' rows that meet the condition. Columns are named as
		/// they are or as alias.name.
		/// </summary>
		private void RunSql(ArrayList step)
		{
			for (int i = 1; i < step.Count; i++)
			{
				Match m = Regex.Match(((Statement)step[i]).Text, @"^create\s+table\s+(\S+)\s+as\s+select\s+(.+?)\s+from\s+(.+?)(?:\s+where\s+(.+))?$",
					RegexOptions.IgnoreCase | RegexOptions.Singleline);
				if (!m.Success)
				{
					Error("ERROR: This server runs only CREATE TABLE ... AS SELECT ... FROM ... [WHERE ...] in PROC SQL.");
					continue;
				}
				ArrayList rows = new ArrayList();
				rows.Add(new Hashtable(StringComparer.OrdinalIgnoreCase));
				ArrayList all = new ArrayList();
				Hashtable charCols = new Hashtable(StringComparer.OrdinalIgnoreCase);
				foreach (string source in m.Groups[3].Value.Split(','))
				{
					string[] parts = Names(source);
					string display;
					DataTable t = ReadDataSet(parts[0], out display);
					string prefix = parts.Length > 1 ? parts[parts.Length - 1] + "__" : null;
					ArrayList product = new ArrayList();
					foreach (Hashtable left in rows)
					{
						foreach (DataRow r in t.Rows)
						{
							Hashtable pdv = (Hashtable)left.Clone();
							foreach (DataColumn c in t.Columns)
							{
								if (!pdv.ContainsKey(c.ColumnName))
								{
									pdv[c.ColumnName] = PdvValue(r, c);
								}
								if (prefix != null)
								{
									pdv[prefix + c.ColumnName] = PdvValue(r, c);
								}
							}
							product.Add(pdv);
						}
					}
					rows = product;
					foreach (DataColumn c in t.Columns)
					{
						AddColumn(all, c.ColumnName);
						if (!DataFile.IsNumeric(c))
						{
							charCols[c.ColumnName] = true;
							if (prefix != null)
							{
								charCols[prefix + c.ColumnName] = true;
							}
						}
					}
				}
				ArrayList result = new ArrayList();
				string where = m.Groups[4].Success ? Unqualify(m.Groups[4].Value) : null;
				foreach (Hashtable pdv in rows)
				{
					if (where == null || CodeExpression.IsTrue(CodeExpression.Evaluate(where, pdv)))
					{
						result.Add(pdv);
					}
				}
				ArrayList columns = all;
				if (m.Groups[2].Value.Trim() != "*")
				{
					columns = new ArrayList();
					foreach (string item in m.Groups[2].Value.Split(','))
					{
						string key = Unqualify(item.Trim());
						string name = key.Substring(key.IndexOf("__") < 0 ? 0 : key.IndexOf("__") + 2);
						foreach (Hashtable pdv in result)
						{
							pdv[name] = pdv[key];
						}
						if (charCols.ContainsKey(key))
						{
							charCols[name] = true;
						}
						AddColumn(columns, name);
					}
				}
				WriteDataSet(m.Groups[1].Value, MakeTable(columns, charCols, result));
			}
		}

		private static string Unqualify(string text)
		{
			return Regex.Replace(text, @"\b([A-Za-z_][A-Za-z0-9_]*)\.([A-Za-z_][A-Za-z0-9_]*)", "$1__$2");
		}

		private static string Fmt(double d)
		{
			return (double.IsNaN(d) ? "." : d.ToString("0.#######", CultureInfo.InvariantCulture)).PadLeft(14);
		}

		#endregion
	}
}
