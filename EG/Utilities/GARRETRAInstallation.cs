using System;
using GARRETRA.EG.SDS.Model;

namespace GARRETRA.EG.Utilities
{
	public class GARRETRAInstallation
	{
		/// <summary>
		/// Whether this machine has a code server of its own (the server stand-in's local server).
		/// </summary>
		public static bool LocalGarretraAvailable
		{
			get
			{
				try
				{
					using (Broker broker = new Broker())
					{
						return broker.LocalServer != null;
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
		}
	}
}
