using System;
using System.Windows.Forms;
using GARRETRA.EG.Utilities.TaskScheduler;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>
	/// A job in the task scheduler, named as the element, that opens the saved project with
	/// this program at the times the user picks; a child of the scheduled element.
	/// </summary>
	public class ScheduleElement : Element
	{
		private ProjectCollection project;

		internal ScheduleElement() : base(ElementType.Schedule, null, null)
		{
		}

		public ScheduleElement(string name, Element element, ProjectCollection project)
			: base(ElementType.Schedule, name, element == project ? project.ID : element.Container)
		{
			Parent = element.ID;
			this.project = project;
		}

		public bool IsInScheduler
		{
			get { return Scheduler.JobExists(Label); }
		}

		public bool IsScheduled
		{
			get { return IsInScheduler && Scheduler.GetRunTimes(Label).Length > 0; }
		}

		/// <summary>Creates the job and lets the user pick its run times; false if cancelled.</summary>
		public bool OpenNew(IntPtr owner)
		{
			Scheduler.SaveJob(Label, Application.ExecutablePath, "\"" + Project.FileName + "\"", new DateTime[0]);
			return Scheduler.EditTriggers(Control.FromHandle(owner), Label);
		}

		public bool OpenExisting(IntPtr owner)
		{
			return Scheduler.EditTriggers(Control.FromHandle(owner), Label);
		}

		/// <summary>Removes the schedule from the project and, if asked, its job from the scheduler.</summary>
		public void CleanUp(bool removeFromProject, bool applyToScheduler)
		{
			if (applyToScheduler && IsInScheduler)
			{
				Scheduler.DeleteJob(Label);
			}
			if (removeFromProject && Project != null && Project.ContainsElement(this))
			{
				Project.DeleteItem(this);
			}
		}

		private ProjectCollection Project
		{
			get { return ProjectCollection != null ? ProjectCollection : project; }
		}

		// A schedule taken out of the project no longer runs.
		internal override void OnRemoved(ProjectCollection pc)
		{
			if (IsInScheduler)
			{
				Scheduler.DeleteJob(Label);
			}
		}
	}
}
