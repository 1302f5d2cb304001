/*
 * Models a folder whose children are read lazily from the local directory its open name resolves
 * to. Folders builds its Collection on first read and gives it LoadChildren as the loader.
 * LoadChildren lists subdirectories and files, sorts the names case-insensitively and skips names
 * starting with a dot. It turns each remaining name into a model object through a child open name,
 * leaving out any that give no object.
 */
using System;
using System.Collections;
using System.IO;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A folder on the metadata server: its Folders collection lists the folders and items in it.
	/// </summary>
	public class Folder : Base
	{
		private Collection folders;

		public Folder(string openName, string name) : base(openName, name, eNodeType.Folder)
		{
		}

		public Collection Folders
		{
			get
			{
				if (folders == null)
				{
					folders = new Collection(OpenName, Name, new Collection.Loader(LoadChildren));
				}
				return folders;
			}
		}

		public string MakeChildOpenName(string childName)
		{
			return OpenName.TrimEnd('/', '\\') + "/" + childName;
		}

		protected virtual ArrayList LoadChildren()
		{
			OpenName self = new OpenName(OpenName);
			string dir = self.FileName;
			if (dir == null || !Directory.Exists(dir))
			{
				throw new SDSException(eErrorCodes.ObjectNotFound, "The folder " + OpenName + " does not exist.");
			}
			// In a library, data files are listed upper-cased and without extension, so they match
			// Dataset member names. In the stored process tree, only stored process files are
			// kept, without extension. Any other file keeps its full name.
			bool library = self.Type == typeof(Library);
			bool storedProcesses = self.Scheme == MetadataServer.StoredProcessPrefix;
			ArrayList names = new ArrayList();
			foreach (string sub in Directory.GetDirectories(dir))
			{
				names.Add(Path.GetFileName(sub));
			}
			foreach (string file in Directory.GetFiles(dir))
			{
				string fileName = Path.GetFileName(file);
				string ext = Path.GetExtension(fileName);
				if (library && string.Compare(ext, MetadataServer.DataFileExtension, StringComparison.OrdinalIgnoreCase) == 0)
				{
					names.Add(Path.GetFileNameWithoutExtension(fileName).ToUpperInvariant());
				}
				else if (storedProcesses)
				{
					if (string.Compare(ext, MetadataServer.StoredProcessExtension, StringComparison.OrdinalIgnoreCase) == 0)
					{
						names.Add(Path.GetFileNameWithoutExtension(fileName));
					}
				}
				else
				{
					names.Add(fileName);
				}
			}
			// Sorting before building the objects keeps children in case-insensitive name order,
			// with directories and files mixed.
			names.Sort(new CaseInsensitiveComparer());
			ArrayList children = new ArrayList();
			foreach (string childName in names)
			{
				if (childName.StartsWith("."))
				{
					continue;
				}
				Base child = new OpenName(MakeChildOpenName(childName)).SDSObject;
				if (child != null)
				{
					children.Add(child);
				}
			}
			return children;
		}
	}
}
