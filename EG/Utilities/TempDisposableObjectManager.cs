using System;
using System.Collections;
using System.Drawing;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// Keeps images (and other disposables) handed to lists until the owner is disposed.
	/// </summary>
	public class TempDisposableObjectManager : IDisposable
	{
		private ArrayList objects = new ArrayList();

		public TempDisposableObjectManager()
		{
		}

		public Image AddImage(Image image)
		{
			if (image != null)
			{
				objects.Add(image);
			}
			return image;
		}

		public void Dispose()
		{
			foreach (IDisposable obj in objects)
			{
				obj.Dispose();
			}
			objects.Clear();
		}
	}
}
