using System;
using GARRETRA.EG.SDS.Model;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace GARRETRA.EG.SDS.Views
{
	/// <summary>
	/// The object an item event is about, and for a context menu the menu about to be shown
	/// (handlers may add items to it).
	/// </summary>
	public class ViewEventArgs : EventArgs
	{
		private Base sdsObject;
		private ParentBarItem contextMenu;

		public ViewEventArgs(Base sdsObject, ParentBarItem contextMenu)
		{
			this.sdsObject = sdsObject;
			this.contextMenu = contextMenu;
		}

		public Base SDSObject
		{
			get { return sdsObject; }
		}

		public ParentBarItem ContextMenu
		{
			get { return contextMenu; }
		}
	}
}
