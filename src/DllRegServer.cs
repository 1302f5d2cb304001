using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace GARRETRA.EG.SEGuide
{
	/// <summary>
	/// Registers or unregisters a COM server file: loads it and calls its exported
	/// DllRegisterServer or DllUnregisterServer. A file that does not load, an export that is
	/// missing or fails, and a system without these calls throw.
	/// </summary>
	public class DllRegServer
	{
		private delegate int ServerEntry();

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern IntPtr LoadLibrary(string fileName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern IntPtr GetProcAddress(IntPtr module, string procName);

		[DllImport("kernel32.dll")]
		private static extern bool FreeLibrary(IntPtr module);

		private string fullPath;

		public DllRegServer(string fullPath)
		{
			this.fullPath = fullPath;
		}

		public void Register()
		{
			Call("DllRegisterServer");
		}

		public void UnRegister()
		{
			Call("DllUnregisterServer");
		}

		private void Call(string entryName)
		{
			IntPtr module = LoadLibrary(fullPath);
			if (module == IntPtr.Zero)
			{
				throw new Win32Exception(Marshal.GetLastWin32Error());
			}
			try
			{
				IntPtr entry = GetProcAddress(module, entryName);
				if (entry == IntPtr.Zero)
				{
					throw new EntryPointNotFoundException(fullPath + " has no " + entryName + ".");
				}
				ServerEntry call = (ServerEntry)Marshal.GetDelegateForFunctionPointer(entry, typeof(ServerEntry));
				Marshal.ThrowExceptionForHR(call());
			}
			finally
			{
				FreeLibrary(module);
			}
		}
	}
}
