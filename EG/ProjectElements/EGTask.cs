using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using GARRETRA.EG.AddIns;
using GARRETRA.EG.AddIns.Consumers;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>
	/// An analysis task from the add-in registry: the add-in's dialog sets it up (kept as its
	/// State) and the add-in makes the code it submits.
	/// </summary>
	public class EGTask : SubmitableElement
	{
		private Guid taskGuid;
		private AddInConsumer consumer;
		private string state;
		private string code = string.Empty;
		private CanICloseNow canICloseNowCallback;

		internal EGTask() : base(TaskType.Analysis, null, null)
		{
		}

		/// <summary>Throws AddInException if the task is not in the add-in registry.</summary>
		public EGTask(Guid taskGuid, string container, ProjectCollection project) : base(TaskType.Analysis, null, container)
		{
			this.taskGuid = taskGuid;
			string name = Consumer.Info.CultureInfo(CultureInfo.CurrentUICulture.Name).TaskName;
			SetLabel(project != null ? project.GetDefaultLabel(name) : name);
			// A new task starts from the settings last used for this kind of task.
			if (ProjectCollection.TaskInfo != null)
			{
				state = ProjectCollection.TaskInfo[taskGuid.ToString()];
			}
		}

		public AddInConsumer Consumer
		{
			get
			{
				if (consumer == null)
				{
					consumer = new AddInConsumer(taskGuid, ProjectCollection.AddInReg);
				}
				return consumer;
			}
		}

		public bool RequiresData
		{
			get { return Consumer.AddInTask.RequiresData; }
		}

		/// <summary>Asked before the task's dialog closes with changes; false keeps it open.</summary>
		public CanICloseNow CanICloseNowCallback
		{
			get { return canICloseNowCallback; }
			set { canICloseNowCallback = value; }
		}

		/// <summary>Shows the add-in's dialog; unless cancelled, keeps its settings and code.</summary>
		public ShowResult Show(IWin32Window owner)
		{
			IAddInTask task = Consumer.AddInTask;
			task.State = state;
			ShowResult result;
			do
			{
				result = task.Show(owner, GetInputNames());
			}
			while (result != ShowResult.Cancel && canICloseNowCallback != null && !canICloseNowCallback(this, owner));
			if (result != ShowResult.Cancel)
			{
				state = task.State;
				code = task.Code;
				if (ProjectCollection.TaskInfo != null)
				{
					ProjectCollection.TaskInfo[taskGuid.ToString()] = state;
				}
				Modified();
			}
			return result;
		}

		/// <summary>Makes the code again from the kept settings.</summary>
		public void RefreshSubmitString()
		{
			IAddInTask task = Consumer.AddInTask;
			task.State = state;
			code = task.Code;
		}

		public override string SubmitString
		{
			get { return code; }
			set
			{
				code = value == null ? string.Empty : value;
				Modified();
			}
		}

		protected override void WriteProperties(XmlWriter w)
		{
			base.WriteProperties(w);
			WriteValue(w, "TaskGuid", taskGuid.ToString());
			WriteValue(w, "State", state);
			WriteValue(w, "Code", code);
		}

		protected override void ReadProperties(XmlElement x)
		{
			base.ReadProperties(x);
			taskGuid = new Guid(ReadValue(x, "TaskGuid"));
			state = ReadValue(x, "State");
			code = ReadValue(x, "Code");
			if (code == null)
			{
				code = string.Empty;
			}
		}
	}
}
