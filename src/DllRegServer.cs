using System;
using System.IO;

namespace GARRETRA.EG.SEGuide
{
	/// <summary>
	/// Registering a COM server (DllRegisterServer/DllUnregisterServer) is a Windows service that
	/// cannot run here; this stand-in only checks that the file is there.
	/// </summary>
	public class DllRegServer
	{
		private string fullPath;

		public DllRegServer(string fullPath)
		{
			this.fullPath = fullPath;
		}

		public void Register()
		{
			CheckFileExists();
		}

		public void UnRegister()
		{
			CheckFileExists();
		}

		private void CheckFileExists()
		{
			if (!File.Exists(fullPath))
			{
				throw new FileNotFoundException("COM server file not found.", fullPath);
			}
		}
	}
}
