/*
 * Reports whether a COM class is usable by reading the default value of its InprocServer32 key
 * under HKLM\SOFTWARE\Classes\CLSID and checking that the file it names exists, optionally
 * returning that file's version. The constructor then registers or unregisters, through
 * DllRegServer, an ActiveX file expected beside the running executable.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.IO;
using System.Diagnostics;

namespace GARRETRA.EG.SEGuide
{
	class AutoRegister
	{
		/// <summary>
		/// With a null module handle this fills the buffer with the current executable's path; the
		/// return value is ignored and the callers check the buffer length instead.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		public static extern int GetModuleFileName(
			int hModule, 
			[MarshalAs(UnmanagedType.LPTStr)] 
			StringBuilder buffer, 
			int length); 

		public static bool IsComponentAvailable(String classID)
		{
			string regCodeBase = "";
			bool fileExists = false;
			if( classID.Length > 0 )
			{
				// The ID must be bare hex groups of 1-8, 1-4, 1-4, 1-4 and 1-12 digits without
				// braces, since the braces are added in the key path; only the start of the string
				// is tested.
				if( !Regex.IsMatch( classID, @"^(([0-9a-fA-F]){1,8}(\-([0-9a-fA-F]){1,4}){3}\-([0-9a-fA-F]){1,12})" ) )
				{
					throw( new ArgumentException( String.Format( "Internal Error: IsComponentAvailable() was supplied an invalid COM GUID of {0}", classID ), "classID" ) );
				}
				using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\CLSID\{" + classID + "}\\InprocServer32"))
				{
					if (rk != null)
					{
						// A missing default value yields the empty-string default, so the result
						// stays false.
						regCodeBase = ( rk != null ) ? (string)rk.GetValue(null, String.Empty) : String.Empty;
						if (regCodeBase != String.Empty)
						{
							FileInfo f = new FileInfo(regCodeBase);
							fileExists = f.Exists;
						}
					}
				}
			}
			return fileExists;
		}

		public static bool IsComponentAvailable(String classID, ref String version)
		{
			string regCodeBase = "";
			bool fileExists = false;
			if(classID.Length > 0)
			{
				if( !Regex.IsMatch( classID, @"^(([0-9a-fA-F]){1,8}(\-([0-9a-fA-F]){1,4}){3}\-([0-9a-fA-F]){1,12})" ) )
				{
					throw( new ArgumentException( String.Format( "Internal Error: IsComponentAvailable() was supplied an invalid COM GUID of {0}", classID ), "classID" ) );
				}
				using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\CLSID\{" + classID + "}\\InprocServer32"))
				{
					if (rk != null)
					{
						regCodeBase = (rk != null) ? (string)rk.GetValue(null, String.Empty) : String.Empty;
						if (regCodeBase != String.Empty)
						{
							FileInfo f = new FileInfo(regCodeBase);
							fileExists = f.Exists;
						}
					}
				}
			}

			// version is cleared on every call, so it stays empty when the server is not found.
			version = "";
			if (fileExists)
			{
				FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(regCodeBase);
				if (fvi != null)
					version = fvi.FileVersion;
			}

			return fileExists;
		}

		public AutoRegister(String classID, String activeXFileName, bool bUnregister)
		{
			string activeXFilePath;
			bool fileExists = false;
			
			fileExists = AutoRegister.IsComponentAvailable(classID);
			// Registration runs only when the class is unusable; if it is available and
			// unregistering was not asked for, nothing happens.
			if (!fileExists && !bUnregister)
			{
				StringBuilder modulePath = new StringBuilder(260);
				GetModuleFileName(0, modulePath, modulePath.Capacity);
				// to get the path, just the filename -> replace the filename with the ocx name
				if (modulePath.Length > 0)
				{
					FileInfo f = new FileInfo( modulePath.ToString());
					string directory = f.DirectoryName;
					activeXFilePath = directory + @"\" + activeXFileName;
					DllRegServer d = new DllRegServer( activeXFilePath );
					d.Register();
				}
			}
			else
			{
				// Unregistering ignores the registry result and acts whenever the file sits beside
				// the executable.
				if (bUnregister)
				{
					StringBuilder modulePath = new StringBuilder(260);
					GetModuleFileName(0, modulePath, modulePath.Capacity);
					// to get the path, just the filename -> replace the filename with the ocx name
					if (modulePath.Length > 0)
					{
						FileInfo f = new FileInfo( modulePath.ToString());
						string directory = f.DirectoryName;
						activeXFilePath = directory + @"\" + activeXFileName;
						f = new FileInfo(activeXFilePath);
						fileExists = f.Exists;
						if (fileExists)
						{
							DllRegServer d = new DllRegServer( activeXFilePath );
							d.UnRegister();
						}
					}
				}
			}			
		}
	}
}
