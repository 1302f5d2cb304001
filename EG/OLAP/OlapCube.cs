/*
 * Builds a snapshot of an OLAP cube from the server's cube object: its name, measures, one
 * OlapDimension per dimension paired with its levels, and the fact table. Open is the only way to
 * get an instance, and List returns the cube names on a server.
 */
using System.Data;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.OLAP
{
	/// <summary>
	/// A cube of an OLAP server, as the server gives it: its dimensions, measures and facts.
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
			OlapServer.Cube source = OlapServer.Cube.Open(server, cubeName);
			OlapCube cube = new OlapCube();
			cube.name = source.Name;
			// The server is kept as the caller gave it, not read from the source cube.
			cube.server = server;
			cube.measures = source.Measures;
			// The source's Dimensions and Levels are parallel arrays: entry i of one belongs with
			// entry i of the other.
			cube.dimensions = new OlapDimension[source.Dimensions.Length];
			for (int i = 0; i < cube.dimensions.Length; i++)
			{
				cube.dimensions[i] = new OlapDimension(source.Dimensions[i], source.Levels[i]);
			}
			cube.facts = source.Facts;
			return cube;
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
