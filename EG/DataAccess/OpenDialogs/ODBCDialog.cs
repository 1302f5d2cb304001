/*
 * Calls the ODBC driver manager (odbc32.dll) through P/Invoke to list data sources and the tables
 * of a database, and shows DatabaseTableDialog in ODBC mode. Each listing allocates an environment
 * with NewEnvironment, makes its calls and frees the handles it allocated in a finally block.
 * Return codes are tested with "& ~1", which accepts SQL_SUCCESS (0) and SQL_SUCCESS_WITH_INFO (1)
 * and rejects errors and SQL_NO_DATA.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using UtilOpenName = GARRETRA.EG.Utilities.OpenName;

namespace GARRETRA.EG.DataAccess.OpenDialogs
{
	/// <summary>
	/// Chooses tables of a database reached through ODBC; null when cancelled.
	/// </summary>
	public class ODBCDialog
	{
		private const short SQL_HANDLE_ENV = 1;
		private const short SQL_HANDLE_DBC = 2;
		private const short SQL_HANDLE_STMT = 3;
		/// <summary>
		/// This length value tells ODBC that the string argument is null-terminated.
		/// </summary>
		private const short SQL_NTS = -3;
		private const short SQL_C_CHAR = 1;
		private const int SQL_ATTR_ODBC_VERSION = 200;
		private const ushort SQL_FETCH_NEXT = 1;
		private const ushort SQL_FETCH_FIRST = 2;

		[DllImport("odbc32.dll")]
		private static extern short SQLAllocHandle(short handleType, IntPtr inputHandle, out IntPtr outputHandle);

		[DllImport("odbc32.dll")]
		private static extern short SQLSetEnvAttr(IntPtr env, int attribute, IntPtr value, int length);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		private static extern short SQLDataSources(IntPtr env, ushort direction, StringBuilder name, short nameSize, out short nameLength,
			StringBuilder description, short descriptionSize, out short descriptionLength);

		[DllImport("odbc32.dll")]
		private static extern short SQLFreeHandle(short handleType, IntPtr handle);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		private static extern short SQLDriverConnect(IntPtr dbc, IntPtr window, string connection, short length, StringBuilder outConnection,
			short outSize, out short outLength, ushort completion);

		[DllImport("odbc32.dll")]
		private static extern short SQLDisconnect(IntPtr dbc);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		private static extern short SQLTables(IntPtr stmt, string catalog, short catalogLength, string schema, short schemaLength,
			string table, short tableLength, string type, short typeLength);

		[DllImport("odbc32.dll")]
		private static extern short SQLFetch(IntPtr stmt);

		[DllImport("odbc32.dll")]
		private static extern short SQLGetData(IntPtr stmt, ushort column, short targetType, byte[] value, IntPtr size, out IntPtr length);

		public static UtilOpenName[] ShowDialog(IWin32Window owner)
		{
			// Multiple selection is the default.
			return ShowDialog(owner, true);
		}

		public static UtilOpenName[] ShowDialog(IWin32Window owner, bool multiselect)
		{
			using (DatabaseTableDialog dialog = new DatabaseTableDialog(true, multiselect))
			{
				// OpenNames is read only when the dialog ended with OK; any other result gives
				// null.
				return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.OpenNames : null;
			}
		}

		/// <summary>
		/// The data sources the ODBC driver manager knows (user and system DSNs).
		/// </summary>
		internal static string[] DataSources()
		{
			ArrayList names = new ArrayList();
			IntPtr env = NewEnvironment();
			try
			{
				StringBuilder name = new StringBuilder(256);
				StringBuilder description = new StringBuilder(256);
				short nameLength, descriptionLength;
				// The first call must use SQL_FETCH_FIRST to start at the beginning of the list.
				// Later calls switch to SQL_FETCH_NEXT until the driver manager stops returning
				// success.
				ushort direction = SQL_FETCH_FIRST;
				while ((SQLDataSources(env, direction, name, 256, out nameLength, description, 256, out descriptionLength) & ~1) == 0)
				{
					names.Add(name.ToString());
					direction = SQL_FETCH_NEXT;
				}
			}
			finally
			{
				SQLFreeHandle(SQL_HANDLE_ENV, env);
			}
			names.Sort();
			return (string[])names.ToArray(typeof(string));
		}

		/// <summary>
		/// The tables (not views or system tables) of the database the connection string reaches,
		/// as the driver's catalog (SQLTables) lists them.
		/// </summary>
		internal static string[] Tables(string connection)
		{
			ArrayList names = new ArrayList();
			IntPtr env = NewEnvironment();
			IntPtr dbc = IntPtr.Zero;
			IntPtr stmt = IntPtr.Zero;
			// Set only after SQLDriverConnect succeeds, so the finally block disconnects only a
			// connection that was actually made.
			bool connected = false;
			try
			{
				short length;
				if (SQLAllocHandle(SQL_HANDLE_DBC, env, out dbc) != 0
					|| (SQLDriverConnect(dbc, IntPtr.Zero, connection, SQL_NTS, null, 0, out length, 0) & ~1) != 0)
				{
					throw new InvalidOperationException("The ODBC data source cannot be reached.");
				}
				connected = true;
				// Passing "TABLE" as the type limits the catalog to ordinary tables. The null
				// catalog, schema and table arguments with length 0 ask for all of them.
				if (SQLAllocHandle(SQL_HANDLE_STMT, dbc, out stmt) != 0 || (SQLTables(stmt, null, 0, null, 0, null, 0, "TABLE", SQL_NTS) & ~1) != 0)
				{
					throw new InvalidOperationException("The ODBC data source does not list its tables.");
				}
				byte[] value = new byte[512];
				IntPtr got;
				while ((SQLFetch(stmt) & ~1) == 0)
				{
					// Column 3 of the SQLTables result set is TABLE_NAME. A name longer than the
					// buffer is truncated by the driver while got still reports its full length,
					// so the length is capped at 511 bytes, the most that fit before the
					// terminator.
					if ((SQLGetData(stmt, 3, SQL_C_CHAR, value, (IntPtr)value.Length, out got) & ~1) == 0 && (long)got > 0)
					{
						names.Add(Encoding.UTF8.GetString(value, 0, (int)Math.Min((long)got, value.Length - 1)));
					}
				}
			}
			finally
			{
				// Handles are released child first: the statement, then the disconnect, then the
				// connection, then the environment.
				if (stmt != IntPtr.Zero)
				{
					SQLFreeHandle(SQL_HANDLE_STMT, stmt);
				}
				if (connected)
				{
					SQLDisconnect(dbc);
				}
				if (dbc != IntPtr.Zero)
				{
					SQLFreeHandle(SQL_HANDLE_DBC, dbc);
				}
				SQLFreeHandle(SQL_HANDLE_ENV, env);
			}
			return (string[])names.ToArray(typeof(string));
		}

		private static IntPtr NewEnvironment()
		{
			IntPtr env;
			if (SQLAllocHandle(SQL_HANDLE_ENV, IntPtr.Zero, out env) != 0)
			{
				throw new InvalidOperationException("The ODBC driver manager cannot be started.");
			}
			// The ODBC 3 version attribute must be set on the environment before a connection
			// handle can be allocated from it.
			SQLSetEnvAttr(env, SQL_ATTR_ODBC_VERSION, (IntPtr)3, 0);
			return env;
		}
	}
}
