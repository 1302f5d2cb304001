using System.Xml;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>
	/// A stored process on the server (OpenName, StoredProcessID), made from an element's code
	/// (then a child of it) or added from the server; running it submits its code with the
	/// parameter values the user gave.
	/// </summary>
	public class StoredProcess : Element
	{
		private string storedProcessID;
		private string openName;
		private string settings;
		private string server;
		private bool parametersSetup;
		private GARRETRA.EG.SDS.Model.StoredProcess entity;

		internal StoredProcess() : base(ElementType.StoredProcess, null, null)
		{
		}

		public StoredProcess(string label, string container) : base(ElementType.StoredProcess, label, container)
		{
		}

		public StoredProcess(SubmitableElement source) : base(ElementType.StoredProcess, source.Label, source.Container)
		{
			Parent = source.ID;
			server = source.Server;
		}

		public string StoredProcessID
		{
			get { return storedProcessID; }
			set
			{
				storedProcessID = value;
				Modified();
			}
		}

		public string OpenName
		{
			get { return openName; }
			set
			{
				openName = value;
				entity = null;
				Modified();
			}
		}

		/// <summary>The settings as the stored process wizard serializes them.</summary>
		public string Settings
		{
			get { return settings; }
			set
			{
				settings = value;
				Modified();
			}
		}

		public string Server
		{
			get
			{
				if ((server == null || server.Length == 0) && ProjectCollection != null)
				{
					return ProjectCollection.DefaultServer;
				}
				return server;
			}
			set
			{
				server = value;
				Modified();
			}
		}

		public bool IsRunning
		{
			get { return ProjectCollection.JobManager != null && ProjectCollection.JobManager.IsRunning(this); }
		}

		public bool CanRun
		{
			get { return !IsRunning && openName != null && openName.Length > 0; }
		}

		/// <summary>The stored process on the server, with its parameters; null if it cannot be found.</summary>
		public GARRETRA.EG.SDS.Model.StoredProcess Entity
		{
			get
			{
				if (entity == null && openName != null && openName.Length > 0)
				{
					entity = new GARRETRA.EG.SDS.Model.OpenName(openName).SDSObject as GARRETRA.EG.SDS.Model.StoredProcess;
				}
				return entity;
			}
		}

		/// <summary>Fetches the stored process again, so the user is asked for its parameters anew.</summary>
		public void ResetEntity()
		{
			entity = null;
			parametersSetup = false;
		}

		/// <summary>The number of parameters, or -1 if the stored process cannot be found.</summary>
		public int TotalParameterCount
		{
			get { return Entity == null ? -1 : Entity.Parameters.Count; }
		}

		public bool ParametersSetup
		{
			get { return parametersSetup; }
			set { parametersSetup = value; }
		}

		/// <summary>The code to submit: the parameter values, then the stored process's code.</summary>
		public string Code
		{
			get { return Entity == null ? null : Entity.GetSubmitCode(); }
		}

		protected override void WriteProperties(XmlWriter w)
		{
			WriteValue(w, "StoredProcessID", storedProcessID);
			WriteValue(w, "OpenName", openName);
			WriteValue(w, "Settings", settings);
			WriteValue(w, "Server", server);
		}

		protected override void ReadProperties(XmlElement x)
		{
			storedProcessID = ReadValue(x, "StoredProcessID");
			openName = ReadValue(x, "OpenName");
			settings = ReadValue(x, "Settings");
			server = ReadValue(x, "Server");
		}
	}
}
