/*
 * Resolves an element to an existing local path and turns every failure into a ViewException whose
 * message a view can show in place of content. An element that is not an IFileElement gives a null
 * path and fails as having no file.
 */
using System;
using System.IO;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.ProjectElementViews
{
	// Finds the local file behind a file-backed element (external file, result, report).
	public class ViewFiles
	{
		public static string GetLocalFile(Element element)
		{
			string path = null;
			try
			{
				IFileElement file = element as IFileElement;
				if (file != null)
				{
					path = file.LocalFilePath;
				}
			}
			catch (FileNotFoundException e)
			{
				throw new ViewException(e.Message, e);
			}
			if (path == null || path.Length == 0)
			{
				throw new ViewException("\"" + element.Label + "\" has no file to show.");
			}
			// A path that is set but no longer exists on disk fails here.
			if (!File.Exists(path))
			{
				throw new ViewException("The file \"" + path + "\" can't be found.");
			}
			return path;
		}
	}
}
