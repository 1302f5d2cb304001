using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.IO;
using System.Text.RegularExpressions;
using Interop.GARRETRA;
using Interop.GARRETRAMetadata;
using SDSOpenName = GARRETRA.EG.SDS.Model.OpenName;

namespace GARRETRA.EG.DataAccess.DmBridgeToCom
{
	/// <summary>
	/// Reads and writes the rows of one data source (ActiveDataSource): a local data file
	/// (.gds, .csv, .txt, .db), "file.db|table", a server name (garretra://Server/LIB/MEMBER,
	/// binder://...), or "odbc:connection|table" / "oledb:connection|table" (read only).
	/// </summary>
	public class DmBridge
	{
		private string activeDataSource;
		private string errorMessage;
		private bool useSpaceDelimiter;

		public DmBridge()
		{
		}

		public string ActiveDataSource
		{
			get { return activeDataSource; }
			set { activeDataSource = value; }
		}

		/// <summary>
		/// For the next save as .txt: blanks between values instead of tabs.
		/// </summary>
		public bool UseSpaceDelimiterOnTxtFileSaves
		{
			get { return useSpaceDelimiter; }
			set { useSpaceDelimiter = value; }
		}

		/// <summary>
		/// The error of the last failed read or write, or null.
		/// </summary>
		public string GetErrorMessage()
		{
			return errorMessage;
		}

		public DmUtil GetSASDMUtil()
		{
			return new DmUtil();
		}

		/// <summary>
		/// The name of the table: the member, the table in a .db file or database, or the file
		/// name without extension.
		/// </summary>
		public string TableName
		{
			get
			{
				string source = activeDataSource == null ? string.Empty : activeDataSource;
				string table = TablePart(ref source);
				if (table != null)
				{
					return table;
				}
				SDSOpenName on = new SDSOpenName(source);
				return on.Type != null ? on.DisplayName : Path.GetFileNameWithoutExtension(source);
			}
		}

		public static bool IsADataFile(string path)
		{
			if (path == null || path.Length == 0)
			{
				return false;
			}
			string file = path;
			string table = TablePart(ref file);
			if (IsDatabase(file) && table != null)
			{
				return !file.StartsWith("odbc", StringComparison.OrdinalIgnoreCase) || table.Length > 0;
			}
			string ext = Path.GetExtension(file).ToLowerInvariant();
			return IsNative(ext) || ext == MetadataServer.DatabaseFileExtension;
		}

		/// <summary>
		/// Extensions of the native data set format (.garretra7bdat and .sd2 are written as .gds).
		/// </summary>
		private static bool IsNative(string ext)
		{
			return ext == MetadataServer.DataFileExtension || ext == ".garretra7bdat" || ext == ".sd2";
		}

		public DataTable ReadTable()
		{
			try
			{
				errorMessage = null;
				string source = Require();
				string table = TablePart(ref source);
				DataTable result;
				if (IsDatabase(source))
				{
					result = ReadDatabase(source, table);
				}
				else
				{
					string path = LocalFile(source);
					if (table != null)
					{
						result = DataFile.ReadTable(path, table);
					}
					else
					{
						string ext = Path.GetExtension(path).ToLowerInvariant();
						if (ext == MetadataServer.DatabaseFileExtension)
						{
							string[] tables = DataFile.Tables(path);
							if (tables.Length == 0)
							{
								throw new IOException(path + " holds no table.");
							}
							result = DataFile.ReadTable(path, tables[0]);
						}
						else if (ext == ".txt" || ext == ".tab" || ext == ".asc")
						{
							result = DataFile.Parse(File.ReadAllText(path), '\t');
						}
						else if (IsNative(ext) || ext == ".csv")
						{
							result = DataFile.Read(path);
						}
						else
						{
							throw new NotSupportedException(Path.GetFileName(path) + ": data in " + ext + " files cannot be read here.");
						}
					}
				}
				result.TableName = TableName;
				return result;
			}
			catch (Exception e)
			{
				errorMessage = e.Message;
				throw;
			}
		}

		/// <summary>
		/// Writes the rows back over the data source.
		/// </summary>
		public void WriteTable(DataTable table)
		{
			try
			{
				errorMessage = null;
				string source = Require();
				if (IsDatabase(source))
				{
					throw new NotSupportedException("Tables of a database connection are read only.");
				}
				Write(source, table);
			}
			catch (Exception e)
			{
				errorMessage = e.Message;
				throw;
			}
		}

		/// <summary>
		/// Writes the rows to another file (or server name) in the format its extension names:
		/// .gds (also .garretra7bdat, .sd2), .db (as a table of that name), .csv, .txt/.tab (tabs,
		/// or blanks), .htm/.html (a table). A server data set name (no extension) is written as .gds.
		/// </summary>
		public void SaveAs(string path)
		{
			DataTable table = ReadTable();
			try
			{
				Write(path, table);
			}
			catch (Exception e)
			{
				errorMessage = e.Message;
				throw;
			}
		}

		private void Write(string target, DataTable table)
		{
			string tableName = TablePart(ref target);
			string path = LocalFile(target);
			string ext = Path.GetExtension(path).ToLowerInvariant();
			if (ext == MetadataServer.DatabaseFileExtension)
			{
				DataFile.WriteTable(path, tableName != null ? tableName : TableName, table);
			}
			else if (ext == ".csv")
			{
				DataFile.WriteDelimited(path, table, ',');
			}
			else if (ext == ".txt" || ext == ".tab" || ext == ".asc")
			{
				DataFile.WriteDelimited(path, table, useSpaceDelimiter ? ' ' : '\t');
			}
			else if (ext == ".htm" || ext == ".html")
			{
				File.WriteAllText(path, Html(table));
			}
			else if (IsNative(ext))
			{
				DataFile.Write(path, table);
			}
			else
			{
				throw new NotSupportedException("Data cannot be saved as " + ext + " files here.");
			}
		}

		private static string Html(DataTable table)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("<html><body><table border=\"1\">\n<tr>");
			foreach (DataColumn c in table.Columns)
			{
				sb.Append("<th>").Append(System.Net.WebUtility.HtmlEncode(c.ColumnName)).Append("</th>");
			}
			sb.Append("</tr>\n");
			foreach (DataRow r in table.Rows)
			{
				sb.Append("<tr>");
				foreach (DataColumn c in table.Columns)
				{
					sb.Append("<td>").Append(System.Net.WebUtility.HtmlEncode(DataFile.FormatValue(r[c]))).Append("</td>");
				}
				sb.Append("</tr>\n");
			}
			return sb.Append("</table></body></html>\n").ToString();
		}

		private string Require()
		{
			if (activeDataSource == null || activeDataSource.Length == 0)
			{
				throw new InvalidOperationException("No data source is set.");
			}
			return activeDataSource;
		}

		/// <summary>
		/// Cuts "|table" off the source and returns the table, or null.
		/// </summary>
		private static string TablePart(ref string source)
		{
			int bar = source.LastIndexOf('|');
			if (bar < 0)
			{
				return null;
			}
			string table = source.Substring(bar + 1);
			source = source.Substring(0, bar);
			return table;
		}

		private static bool IsDatabase(string source)
		{
			string s = source.ToLowerInvariant();
			return s.StartsWith("odbc:") || s.StartsWith("odbc;") || s.StartsWith("oledb:") || s.StartsWith("oledb;");
		}

		/// <summary>
		/// The local file behind a path or a server name.
		/// </summary>
		internal static string LocalFile(string source)
		{
			string table = TablePart(ref source);
			SDSOpenName on = new SDSOpenName(source);
			if (on.Type == null)
			{
				return source;
			}
			string path = on.FileName;
			if (on.Type == typeof(GARRETRA.EG.SDS.Model.Dataset) || Path.GetExtension(path).Length > 0)
			{
				return path;
			}
			return path + MetadataServer.DataFileExtension;
		}

		private static DataTable ReadDatabase(string source, string table)
		{
			if (table == null || !Regex.IsMatch(table, @"^[A-Za-z_][A-Za-z0-9_$]*(\.[A-Za-z_][A-Za-z0-9_$]*)*$"))
			{
				throw new ArgumentException("\"" + table + "\" is not a valid table name.");
			}
			bool odbc = source.StartsWith("odbc", StringComparison.OrdinalIgnoreCase);
			string connection = source.Substring(odbc ? 5 : 6);
			if (!odbc)
			{
				return OleDb.DataSource.ReadTable(connection, table);
			}
			using (DbConnection conn = new OdbcConnection(connection))
			{
				conn.Open();
				using (DbCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = "SELECT * FROM " + table;
					DataTable result = new DataTable(table);
					using (DbDataReader reader = cmd.ExecuteReader())
					{
						result.Load(reader);
					}
					return result;
				}
			}
		}
	}
}
