/*
 * Hands the run handler the list of processes built by ProcessFlowView.Run.
 */
using System;
using System.Collections;

namespace GARRETRA.EG.Controls
{
	public class ProcessRunEventArgs : EventArgs
	{
		private ArrayList processes;

		// processes: ProjectElements.Process items in run order.
		public ProcessRunEventArgs(ArrayList processes)
		{
			this.processes = processes;
		}

		public ArrayList Processes
		{
			get { return processes; }
		}
	}
}
