/*
 * A single-selection details list with Name, Type and Input from columns, whose items carry their
 * element in Tag. SelectedElement and FindItem map between items and elements by that Tag,
 * comparing by reference. Flow and run events are raised through this list so handlers subscribe
 * in one place. RaiseFlowEvent returns the Result a handler set, or false when no one is
 * subscribed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.Controls
{
	/// <summary>
	/// The list of the elements of one process flow, with the element each one takes its input
	/// from. It raises the flow events; ProcessFlowView fills it.
	/// </summary>
	public class ProcessView : ListView
	{
		public delegate void ProcessFlowEventHandler(object sender, ProcessFlowEventArgs e);
		public delegate void ProcessRunEventHandler(object sender, ProcessRunEventArgs e);

		public event ProcessFlowEventHandler ProcessFlowEvent;
		public event ProcessRunEventHandler ProcessRunEvent;

		public ProcessView()
		{
			View = View.Details;
			FullRowSelect = true;
			HideSelection = false;
			MultiSelect = false;
			AllowDrop = true;
			Columns.Add("Name", 180, HorizontalAlignment.Left);
			Columns.Add("Type", 100, HorizontalAlignment.Left);
			Columns.Add("Input from", 180, HorizontalAlignment.Left);
		}

		public Element SelectedElement
		{
			get
			{
				if (SelectedItems.Count == 0)
				{
					return null;
				}
				return SelectedItems[0].Tag as Element;
			}
		}

		public ListViewItem FindItem(Element element)
		{
			foreach (ListViewItem item in Items)
			{
				if (item.Tag == element)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// All subscribers share one args object, so the last one to set Result decides the value
		/// returned.
		/// </summary>
		public bool RaiseFlowEvent(ProcessFlowEventType type, Element element, string info)
		{
			ProcessFlowEventArgs args = new ProcessFlowEventArgs(type, element, info);
			if (ProcessFlowEvent != null)
			{
				ProcessFlowEvent(this, args);
			}
			return args.Result;
		}

		public void RaiseRunEvent(ArrayList processes)
		{
			if (ProcessRunEvent != null)
			{
				ProcessRunEvent(this, new ProcessRunEventArgs(processes));
			}
		}
	}
}
