using System;
using System.Collections;
using Microsoft.Win32;

namespace GARRETRA.EG.DataAccess.Credentials
{
	/// <summary>
	/// Keeps the log-ins given in this session, by server, in memory.
	/// </summary>
	public class CredentialManager
	{
		private const string RegistryKey = @"Software\GARRETRA\EG\Credentials";

		private static Hashtable credentials = new Hashtable(StringComparer.OrdinalIgnoreCase);
		private static Hashtable savedUsers;
		private static CredentialPersistMode defaultPersistMode = CredentialPersistMode.Session;
		private static SdsCredentialRouter router;
		private static object sync = new object();

		public static CredentialPersistMode DefaultPersistMode
		{
			get { return defaultPersistMode; }
			set { defaultPersistMode = value; }
		}

		/// <summary>
		/// How passwords are protected where they are kept: they are never written anywhere.
		/// </summary>
		public static string LocalAlgorithm
		{
			get { return "None"; }
		}

		internal static SdsCredentialRouter Router
		{
			get { return router; }
			set { router = value; }
		}

		/// <summary>
		/// The log-in for a server: the one given before in this session, or one asked for now
		/// through the router (null when the user cancels or nobody can ask).
		/// </summary>
		public static Credential GetCredential(string target, string defaultUser)
		{
			lock (sync)
			{
				Credential c = (Credential)credentials[target];
				if (c != null)
				{
					return c;
				}
			}
			string user = defaultUser;
			if (defaultPersistMode == CredentialPersistMode.Registry && SavedUsers[target] != null)
			{
				user = (string)SavedUsers[target];
			}
			SdsCredentialRouter r = router;
			PromptEventArgs e = new PromptEventArgs(target, user);
			if (r == null || !r.Prompt(e))
			{
				return null;
			}
			Credential given = new Credential(e.UserName, e.Password);
			lock (sync)
			{
				credentials[target] = given;
			}
			return given;
		}

		public static void Forget(string target)
		{
			lock (sync)
			{
				credentials.Remove(target);
			}
		}

		private static Hashtable SavedUsers
		{
			get
			{
				if (savedUsers == null)
				{
					savedUsers = new Hashtable(StringComparer.OrdinalIgnoreCase);
					try
					{
						using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey))
						{
							if (key != null)
							{
								foreach (string name in key.GetValueNames())
								{
									savedUsers[name] = key.GetValue(name) as string;
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}
				return savedUsers;
			}
		}

		/// <summary>
		/// Writes the user name of each log-in of this session to the registry.
		/// </summary>
		public static void SaveUserTable()
		{
			lock (sync)
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
				{
					foreach (DictionaryEntry entry in credentials)
					{
						key.SetValue((string)entry.Key, ((Credential)entry.Value).UserName);
					}
				}
			}
		}
	}
}
