/*
 * Holds the main window's state, size and position and three last-used folder paths as plain get
 * and set properties. It is marked Serializable so the whole object can be written out and read
 * back. No setter checks its value; each stores whatever it is given.
 */
using System;
using System.Windows.Forms;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// Window placement and last-used folders, kept between runs (settings.xml).
	/// </summary>
	[Serializable]
	public class Settings
	{
		/// <summary>
		/// The three folder paths start as empty strings rather than null, so a fresh Settings
		/// always hands callers a string.
		/// </summary>
		private string initialFromServerDirectory = string.Empty;
		private string initialFromLocalDirectory = string.Empty;
		private string initialExportAllCodeDirectory = string.Empty;
		/// <summary>
		/// Defaults for a fresh object: maximized, with a restored size of 1024 by 768 placed at
		/// (0, 0).
		/// </summary>
		private FormWindowState mainFormWindowState = FormWindowState.Maximized;
		private int mainFormWidth = 1024;
		private int mainFormHeight = 768;
		private int mainFormLeft = 0;
		private int mainFormTop = 0;

		public Settings()
		{
		}

		public string InitialFromServerDirectory
		{
			get
			{
				return initialFromServerDirectory;
			}
			set
			{
				initialFromServerDirectory = value;
			}
		}

		public string InitialFromLocalDirectory
		{
			get
			{
				return initialFromLocalDirectory;
			}
			set
			{
				initialFromLocalDirectory = value;
			}
		}

		public string InitialExportAllCodeDirectory
		{
			get
			{
				return initialExportAllCodeDirectory;
			}
			set
			{
				initialExportAllCodeDirectory = value;
			}
		}

		public FormWindowState MainFormWindowState
		{
			get
			{
				return mainFormWindowState;
			}
			set
			{
				mainFormWindowState = value;
			}
		}

		public int MainFormWidth
		{
			get
			{
				return mainFormWidth;
			}
			set
			{
				mainFormWidth = value;
			}
		}

		public int MainFormHeight
		{
			get
			{
				return mainFormHeight;
			}
			set
			{
				mainFormHeight = value;
			}
		}

		public int MainFormLeft
		{
			get
			{
				return mainFormLeft;
			}
			set
			{
				mainFormLeft = value;
			}
		}

		public int MainFormTop
		{
			get
			{
				return mainFormTop;
			}
			set
			{
				mainFormTop = value;
			}
		}
	}
}
