// Stands in for the Windows OLE DB layer: whatever the provider, the data source a connection string names ("Data Source=path") is a multi-table .db file of the code server stand-in.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Interop.GARRETRA;

namespace OleDb
{
	public class DataSource
	{
		public static string[] Tables(string connectionString)
		{
			return DataFile.Tables(PathOf(connectionString));
		}

		public static DataTable ReadTable(string connectionString, string table)
		{
			return DataFile.ReadTable(PathOf(connectionString), table);
		}

		private static string PathOf(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			object path;
			if (!builder.TryGetValue("Data Source", out path) || ((string)path).Length == 0)
			{
				throw new ArgumentException("The connection string names no Data Source.");
			}
			if (!File.Exists((string)path))
			{
				throw new FileNotFoundException("The data source " + path + " does not exist.", (string)path);
			}
			return (string)path;
		}
	}
}
