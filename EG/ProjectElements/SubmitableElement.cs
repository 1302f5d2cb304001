using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>
	/// An element whose code is sent to a server: code, tasks, queries. A run adds its results
	/// (Log, OutputData, ODSResult, Code) to the project as children of the element.
	/// </summary>
	public abstract class SubmitableElement : Element
	{
		public enum eReplaceResults
		{
			NotSet,
			ReplaceNone,
			ReplaceAll,
			Prompt
		}

		private TaskType typeOfTask;
		private string server;
		private ArrayList inputData = new ArrayList();
		private ArrayList inputDataIds;
		private ArrayList expectedOutputData = new ArrayList();
		private bool isRunning;
		private bool jobRecipe;
		private eReplaceResults userWantsToReplaceResults = eReplaceResults.NotSet;
		private int taskDepth;
		private string snapshot;

		protected SubmitableElement(TaskType typeOfTask, string label, string container)
			: base(ElementType.Program, label, container)
		{
			this.typeOfTask = typeOfTask;
		}

		public TaskType TypeOfTask
		{
			get { return typeOfTask; }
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

		/// <summary>The code sent to the server.</summary>
		public abstract string SubmitString { get; set; }

		/// <summary>The input data elements (ICanBeInputData).</summary>
		public ArrayList InputData
		{
			get { return inputData; }
		}

		public virtual void AddInputData(ICanBeInputData data)
		{
			if (data == null || !(data is Element))
			{
				throw new ArgumentException("Not input data.", "data");
			}
			if (!inputData.Contains(data))
			{
				inputData.Add(data);
				Modified();
			}
		}

		public void RemoveInputData(ICanBeInputData data)
		{
			inputData.Remove(data);
			Modified();
		}

		/// <summary>The name code uses for input data: LIBRARY.MEMBER, or the data's location.</summary>
		public static string InputName(ICanBeInputData input)
		{
			Data d = input as Data;
			if (input is ShortCutToData)
			{
				d = ((ShortCutToData)input).ReferenceElement as Data;
			}
			else if (input is OutputData)
			{
				d = ((OutputData)input).DataSet;
			}
			if (d == null)
			{
				return ((Element)input).Label;
			}
			if (d.Library != null && d.Member != null)
			{
				return d.Library + "." + d.Member;
			}
			return d.Location;
		}

		protected virtual string[] GetInputNames()
		{
			string[] names = new string[inputData.Count];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = InputName((ICanBeInputData)inputData[i]);
			}
			return names;
		}

		/// <summary>The data sets (DataInfo) a run is expected to write.</summary>
		public ArrayList ExpectedOutputData
		{
			get { return expectedOutputData; }
		}

		public int GetOutputDataCount()
		{
			return expectedOutputData.Count;
		}

		/// <summary>Set by the job manager while a job of this element is queued or running.</summary>
		public bool IsRunning
		{
			get { return isRunning; }
			set { isRunning = value; }
		}

		public virtual bool CanRun
		{
			get { return !isRunning && !IsDisposed; }
		}

		public eReplaceResults UserWantsToReplaceResults
		{
			get { return userWantsToReplaceResults; }
			set { userWantsToReplaceResults = value; }
		}

		#region Edit session

		/// <summary>
		/// Starts an edit or run of the element; the outermost call keeps its state, which
		/// RollBack returns to. Calls nest and each is ended by EndTask.
		/// </summary>
		public void BeginTask()
		{
			if (taskDepth == 0)
			{
				snapshot = SaveState();
			}
			taskDepth++;
		}

		public void EndTask()
		{
			if (taskDepth > 0)
			{
				taskDepth--;
			}
			if (taskDepth == 0)
			{
				snapshot = null;
			}
		}

		public void RollBack(ProjectCollection project)
		{
			if (snapshot == null)
			{
				return;
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(snapshot);
			inputData.Clear();
			expectedOutputData.Clear();
			ReadProperties(doc.DocumentElement);
			Resolve(project != null ? project : ProjectCollection);
		}

		/// <summary>A copy with a new ID and name, not in the project; its input data is shared.</summary>
		public object Clone(ProjectCollection project)
		{
			SubmitableElement copy = (SubmitableElement)CopyElement();
			copy.inputData = new ArrayList(inputData);
			copy.inputDataIds = null;
			if (project != null)
			{
				copy.SetLabel(project.GetDefaultLabel(Label));
			}
			return copy;
		}

		private string SaveState()
		{
			StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
			XmlTextWriter w = new XmlTextWriter(sw);
			w.WriteStartElement("State");
			WriteProperties(w);
			w.WriteEndElement();
			w.Flush();
			return sw.ToString();
		}

		#endregion

		#region Results

		/// <summary>The children a run added: logs, output data, results and code.</summary>
		public ArrayList GetResults()
		{
			ArrayList list = new ArrayList();
			foreach (Element e in GetChildren())
			{
				if (e is Log || e is OutputData || e is ODSResult || e is Code)
				{
					list.Add(e);
				}
			}
			return list;
		}

		public bool HasExistingResults()
		{
			return GetResults().Count > 0;
		}

		/// <summary>True if the element has results or is already set up for its next run.</summary>
		public bool HasResults()
		{
			return jobRecipe || HasExistingResults();
		}

		/// <summary>Gets the element ready to be submitted: its expected output names are fixed.</summary>
		public void SetupJobRecipe(ProjectCollection project)
		{
			PrepareOutputData();
			jobRecipe = true;
		}

		public void ClearJobRecipe()
		{
			jobRecipe = false;
		}

		/// <summary>Fills ExpectedOutputData before a run; tasks that write data override it.</summary>
		protected virtual void PrepareOutputData()
		{
		}

		/// <summary>Gives every expected output a member name no other output data in the project uses.</summary>
		public void GenerateNewOutputDataNames()
		{
			Hashtable used = new Hashtable();
			if (ProjectCollection != null)
			{
				foreach (Element e in ProjectCollection.GetAllElementsOfType(ElementType.Data))
				{
					Data d = (Data)e;
					used[(d.Library + "." + d.Member).ToUpper(CultureInfo.InvariantCulture)] = d;
				}
			}
			foreach (DataInfo info in expectedOutputData)
			{
				used[(info.Library + "." + info.Member).ToUpper(CultureInfo.InvariantCulture)] = info;
			}
			foreach (DataInfo info in expectedOutputData)
			{
				string stem = System.Text.RegularExpressions.Regex.Replace(info.Member, "_[0-9]+$", string.Empty);
				for (int i = 1; ; i++)
				{
					string name = stem + "_" + i.ToString(CultureInfo.InvariantCulture);
					string key = (info.Library + "." + name).ToUpper(CultureInfo.InvariantCulture);
					if (!used.ContainsKey(key))
					{
						used[key] = info;
						info.Member = name;
						break;
					}
				}
			}
			Modified();
		}

		public ArrayList StoredProcessChildren
		{
			get { return ChildrenOfType(typeof(StoredProcess)); }
		}

		public ArrayList IntrNetChildren
		{
			get { return ChildrenOfType(typeof(IntrNet)); }
		}

		private ArrayList ChildrenOfType(Type t)
		{
			ArrayList list = new ArrayList();
			foreach (Element e in GetChildren())
			{
				if (t.IsInstanceOfType(e))
				{
					list.Add(e);
				}
			}
			return list;
		}

		public bool CanWriteCodeToStoredProcessServer
		{
			get { return StoredProcessChildren.Count > 0; }
		}

		public bool CanSynchronizeCodeWithStoredProcessServer
		{
			get { return StoredProcessChildren.Count > 0; }
		}

		public bool CanWriteCodeToIntrNetServer
		{
			get { return IntrNetChildren.Count > 0; }
		}

		public bool CanSynchronizeCodeWithIntrNetServer
		{
			get { return IntrNetChildren.Count > 0; }
		}

		#endregion

		/// <summary>Called when the dialog or view that edited the element has closed.</summary>
		public virtual void OnClosedView(EventArgs e)
		{
			Modified();
		}

		internal override void OnRemoved(ProjectCollection pc)
		{
			isRunning = false;
		}

		internal override void Resolve(ProjectCollection pc)
		{
			if (inputDataIds != null && pc != null)
			{
				inputData.Clear();
				foreach (string id in inputDataIds)
				{
					Element e = pc.GetElement(id);
					if (e is ICanBeInputData)
					{
						inputData.Add(e);
					}
				}
				inputDataIds = null;
			}
		}

		protected override void WriteProperties(XmlWriter w)
		{
			WriteValue(w, "Server", server);
			ArrayList ids = new ArrayList();
			foreach (Element e in inputData)
			{
				ids.Add(e.ID);
			}
			WriteList(w, "InputData", ids);
			w.WriteStartElement("ExpectedOutputData");
			foreach (DataInfo info in expectedOutputData)
			{
				w.WriteStartElement("DataInfo");
				w.WriteAttributeString("Library", info.Library);
				w.WriteAttributeString("Member", info.Member);
				if (info.OpenName != null) w.WriteAttributeString("OpenName", info.OpenName);
				w.WriteEndElement();
			}
			w.WriteEndElement();
		}

		protected override void ReadProperties(XmlElement x)
		{
			server = ReadValue(x, "Server");
			inputDataIds = ReadList(x, "InputData");
			expectedOutputData.Clear();
			XmlElement outputs = x["ExpectedOutputData"];
			if (outputs != null)
			{
				foreach (XmlNode n in outputs.ChildNodes)
				{
					XmlElement o = n as XmlElement;
					if (o != null)
					{
						DataInfo info = new DataInfo(o.GetAttribute("Library"), o.GetAttribute("Member"));
						if (o.HasAttribute("OpenName")) info.OpenName = o.GetAttribute("OpenName");
						expectedOutputData.Add(info);
					}
				}
			}
		}
	}
}
