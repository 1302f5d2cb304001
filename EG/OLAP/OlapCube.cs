using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using Interop.GARRETRA;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.OLAP
{
	/// <summary>
	/// A cube of the OLAP server stand-in: a .cube file in a server's root folder, holding lines
	/// "dimension Name: Level1, Level2", "measure Name", then a line "data" and the facts as CSV
	/// with a header line (one column per level and per measure).
	/// </summary>
	public class OlapCube
	{
		public const string Catalog = "Cubes";

		private string name;
		private string server;
		private string[] measures;
		private OlapDimension[] dimensions;
		private DataTable facts;

		private OlapCube()
		{
		}

		public static string[] List(string server)
		{
			return MetadataServer.Open().Cubes(server);
		}

		public static OlapCube Open(string server, string cubeName)
		{
			string path = MetadataServer.Open().CubePath(server, cubeName);
			if (!File.Exists(path))
			{
				throw new FileNotFoundException("Cube " + cubeName + " does not exist on server " + server + ".", path);
			}
			OlapCube cube = new OlapCube();
			cube.name = Path.GetFileNameWithoutExtension(path);
			cube.server = server;
			ArrayList dims = new ArrayList();
			ArrayList meas = new ArrayList();
			StringBuilder data = null;
			foreach (string line in File.ReadAllLines(path))
			{
				if (data != null)
				{
					data.Append(line).Append('\n');
					continue;
				}
				string t = line.Trim();
				if (t.StartsWith("dimension ", StringComparison.OrdinalIgnoreCase))
				{
					string[] parts = t.Substring(10).Split(':');
					ArrayList levels = new ArrayList();
					foreach (string level in (parts.Length > 1 ? parts[1] : parts[0]).Split(','))
					{
						if (level.Trim().Length > 0)
						{
							levels.Add(level.Trim());
						}
					}
					dims.Add(new OlapDimension(parts[0].Trim(), (string[])levels.ToArray(typeof(string))));
				}
				else if (t.StartsWith("measure ", StringComparison.OrdinalIgnoreCase))
				{
					meas.Add(t.Substring(8).Trim());
				}
				else if (string.Compare(t, "data", StringComparison.OrdinalIgnoreCase) == 0)
				{
					data = new StringBuilder();
				}
			}
			cube.dimensions = (OlapDimension[])dims.ToArray(typeof(OlapDimension));
			cube.measures = (string[])meas.ToArray(typeof(string));
			cube.facts = DataFile.Parse(data == null ? string.Empty : data.ToString(), ',');
			cube.facts.TableName = cube.name;
			foreach (OlapDimension d in cube.dimensions)
			{
				foreach (string level in d.Levels)
				{
					Require(cube.facts, level, path);
				}
			}
			foreach (string m in cube.measures)
			{
				if (!DataFile.IsNumeric(Require(cube.facts, m, path)))
				{
					throw new InvalidDataException("Measure " + m + " of " + path + " is not numeric.");
				}
			}
			return cube;
		}

		private static DataColumn Require(DataTable facts, string column, string path)
		{
			if (!facts.Columns.Contains(column))
			{
				throw new InvalidDataException("The facts of " + path + " have no column " + column + ".");
			}
			return facts.Columns[column];
		}

		public string Name
		{
			get { return name; }
		}

		public string Server
		{
			get { return server; }
		}

		public string[] Measures
		{
			get { return measures; }
		}

		public OlapDimension[] Dimensions
		{
			get { return dimensions; }
		}

		public DataTable Facts
		{
			get { return facts; }
		}
	}
}
