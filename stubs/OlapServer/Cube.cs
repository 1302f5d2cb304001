// Stands in for a cube of an OLAP server: a .cube file in the root folder of a server of servers.xml.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using Interop.GARRETRA;
using Interop.GARRETRAMetadata;

namespace OlapServer
{
	/// <summary>
	/// The file holds lines "dimension Name: Level1, Level2", "measure Name", then a line "data"
	/// and the facts as CSV with a header line (one column per level and per measure).
	/// </summary>
	public class Cube
	{
		private string name;
		private string[] measures;
		private string[] dimensions;
		private string[][] levels;
		private DataTable facts;

		private Cube()
		{
		}

		public static Cube Open(string server, string cubeName)
		{
			string path = MetadataServer.Open().CubePath(server, cubeName);
			if (!File.Exists(path))
			{
				throw new FileNotFoundException("Cube " + cubeName + " does not exist on server " + server + ".", path);
			}
			Cube cube = new Cube();
			cube.name = Path.GetFileNameWithoutExtension(path);
			ArrayList dims = new ArrayList();
			ArrayList dimLevels = new ArrayList();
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
					dims.Add(parts[0].Trim());
					dimLevels.Add((string[])levels.ToArray(typeof(string)));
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
			cube.dimensions = (string[])dims.ToArray(typeof(string));
			cube.levels = (string[][])dimLevels.ToArray(typeof(string[]));
			cube.measures = (string[])meas.ToArray(typeof(string));
			cube.facts = DataFile.Parse(data == null ? string.Empty : data.ToString(), ',');
			cube.facts.TableName = cube.name;
			foreach (string[] dimension in cube.levels)
			{
				foreach (string level in dimension)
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

		public string[] Measures
		{
			get { return measures; }
		}

		/// <summary>
		/// The dimension names; Levels holds the levels of each, from the top down.
		/// </summary>
		public string[] Dimensions
		{
			get { return dimensions; }
		}

		public string[][] Levels
		{
			get { return levels; }
		}

		public DataTable Facts
		{
			get { return facts; }
		}
	}
}
