/*
 * Add moves a name to the front, dropping any earlier copy and any names past the eighth.
 */
using System;
using System.Collections;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// The recently used project files, newest first (kept in mru.xml).
	/// </summary>
	[Serializable]
	public class MRU
	{
		public const int MaxFiles = 8;

		private ArrayList fileList = new ArrayList();

		public MRU()
		{
		}

		public void Add(string fileName)
		{
			// Matching ignores case, so "C:\A.egp" replaces "c:\a.egp"; adding a ninth distinct
			// file drops the oldest.
			Remove(fileName);
			fileList.Insert(0, fileName);
			if (fileList.Count > MaxFiles)
			{
				fileList.RemoveRange(MaxFiles, fileList.Count - MaxFiles);
			}
		}

		public void Remove(string fileName)
		{
			for (int i = fileList.Count - 1; i >= 0; i--)
			{
				if (string.Compare((string)fileList[i], fileName, true) == 0)
				{
					fileList.RemoveAt(i);
				}
			}
		}

		public int Count
		{
			get
			{
				return fileList.Count;
			}
		}

		public ArrayList FileList
		{
			get
			{
				// The live list is returned, not a copy, so changes made through it change this
				// MRU.
				return fileList;
			}
		}
	}
}
