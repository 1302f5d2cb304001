using System;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// The name of something that can be opened, as one string:
	///   a file path ("/data/x.csv", "C:\data\x.csv"), or "path|table" for a table inside a local file;
	///   "garretra://Server/Library/Member" for an object on a server ("|table" for a table in a server
	///   file), "binder://Repository/Binder/path";
	///   "cube://Server/Catalog/Cube";
	///   "odbc:connection string|table", and likewise oledb:, postgresql:, sap:, teradata:, mssql:, oracle:.
	/// </summary>
	public class OpenName
	{
		/// <summary>
		/// Every file path is Local.
		/// </summary>
		public enum eNamespace
		{
			Local,
			MetaServer,
			GARRETRAServerBinder,
			Cube,
			ODBC,
			OLEDB,
			PostgreSQL,
			SAP,
			Teradata,
			MicrosoftSQLServer,
			Oracle,
			Garretra7bdat
		}

		private static readonly string[] prefixes = new string[]
		{
			"garretra://", "binder://", "cube://", "odbc:", "oledb:", "postgresql:", "sap:", "teradata:", "mssql:", "oracle:"
		};

		private static readonly eNamespace[] prefixNamespaces = new eNamespace[]
		{
			eNamespace.MetaServer, eNamespace.GARRETRAServerBinder, eNamespace.Cube, eNamespace.ODBC, eNamespace.OLEDB,
			eNamespace.PostgreSQL, eNamespace.SAP, eNamespace.Teradata, eNamespace.MicrosoftSQLServer, eNamespace.Oracle
		};

		protected string name;
		protected eNamespace nameSpace;
		/// <summary>
		/// The name without its prefix.
		/// </summary>
		protected string body;

		protected OpenName()
		{
		}

		public OpenName(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			this.name = name;
			nameSpace = Parse(name, out body);
		}

		private static eNamespace Parse(string name, out string body)
		{
			for (int i = 0; i < prefixes.Length; i++)
			{
				if (name.StartsWith(prefixes[i], StringComparison.OrdinalIgnoreCase))
				{
					body = name.Substring(prefixes[i].Length);
					return prefixNamespaces[i];
				}
			}
			body = name;
			return name.IndexOf('|') > 0 ? eNamespace.Garretra7bdat : eNamespace.Local;
		}

		public static eNamespace GetNamespace(string name)
		{
			string body;
			return Parse(name, out body);
		}

		public virtual eNamespace Namespace
		{
			get
			{
				return nameSpace;
			}
		}

		private bool IsServerForm
		{
			get
			{
				return nameSpace == eNamespace.MetaServer || nameSpace == eNamespace.GARRETRAServerBinder || nameSpace == eNamespace.Cube;
			}
		}

		private string BeforeBar
		{
			get
			{
				int bar = body.IndexOf('|');
				return bar < 0 ? body : body.Substring(0, bar);
			}
		}

		private string[] Segments
		{
			get
			{
				return body.Split(new char[] { '/' }, 3);
			}
		}

		/// <summary>
		/// The file path, or for a server object its path on the server ("/Library/Member");
		/// empty for database names and cubes.
		/// </summary>
		public virtual string FileName
		{
			get
			{
				if (nameSpace == eNamespace.MetaServer || nameSpace == eNamespace.GARRETRAServerBinder)
				{
					// The file on this machine that holds the server's item (as a project is opened from it).
					return new GARRETRA.EG.SDS.Model.OpenName(name.Substring(0, name.Length - body.Length) + BeforeBar).FileName;
				}
				return (nameSpace == eNamespace.Local || nameSpace == eNamespace.Garretra7bdat) ? BeforeBar : string.Empty;
			}
		}

		/// <summary>
		/// The table after '|', or empty.
		/// </summary>
		public virtual string TableName
		{
			get
			{
				int bar = body.IndexOf('|');
				return bar < 0 || nameSpace == eNamespace.Cube ? string.Empty : body.Substring(bar + 1);
			}
		}

		/// <summary>
		/// The server of a server, binder or cube name; empty otherwise.
		/// </summary>
		public virtual string ServerName
		{
			get
			{
				return IsServerForm ? Segments[0] : string.Empty;
			}
		}

		/// <summary>
		/// The connection string of a database name; the whole name for server objects.
		/// </summary>
		public virtual string ConnectionString
		{
			get
			{
				if (IsServerForm)
				{
					return name;
				}
				return nameSpace == eNamespace.Local || nameSpace == eNamespace.Garretra7bdat ? string.Empty : BeforeBar;
			}
		}

		public virtual string CatalogName
		{
			get
			{
				string[] segments = Segments;
				return nameSpace == eNamespace.Cube && segments.Length > 1 ? segments[1] : string.Empty;
			}
		}

		public virtual string CubeName
		{
			get
			{
				string[] segments = Segments;
				return nameSpace == eNamespace.Cube && segments.Length > 2 ? segments[2] : string.Empty;
			}
		}

		public override string ToString()
		{
			return name;
		}
	}
}
