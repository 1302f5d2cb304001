using System;
using System.IO;
using System.Reflection;
using GARRETRA.EG.AddIns.Management;

namespace GARRETRA.EG.AddIns.Consumers
{
	/// <summary>
	/// Loads the task registered under a CLSID and holds it for the element that runs it.
	/// </summary>
	public class AddInConsumer
	{
		private ISASAddInElementInfo info;
		private IAddInTask addInTask;

		public AddInConsumer(Guid clsid, AddInRegistry registry)
		{
			if (registry != null)
			{
				info = registry.ElementInfo(clsid.ToString());
			}
			if (info == null)
			{
				throw new AddInException(string.Format("The task {0} is not registered.", clsid), ErrorType.NotRegistered);
			}
			try
			{
				addInTask = (IAddInTask)Activator.CreateInstance(LoadType(info.TypeName));
			}
			catch (Exception e)
			{
				throw new AddInException(string.Format("The task {0} could not be loaded: {1}", info.TypeName, e.Message), ErrorType.LoadFailed, e);
			}
			addInTask.Initialize(info);
		}

		/// <summary>
		/// "Namespace.Class, Assembly" is loaded by name; "Namespace.Class, path.dll" from the file.
		/// </summary>
		private static Type LoadType(string typeName)
		{
			int comma = typeName.IndexOf(',');
			if (comma > 0)
			{
				string assembly = typeName.Substring(comma + 1).Trim();
				if (File.Exists(assembly))
				{
					return Assembly.LoadFrom(assembly).GetType(typeName.Substring(0, comma).Trim(), true);
				}
			}
			return Type.GetType(typeName, true);
		}

		public IAddInTask AddInTask
		{
			get
			{
				return addInTask;
			}
		}

		public ISASAddInElementInfo Info
		{
			get
			{
				return info;
			}
		}
	}
}
