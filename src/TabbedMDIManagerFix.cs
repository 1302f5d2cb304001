using System;
using Syncfusion.Windows.Forms.Tools;

namespace GARRETRA.EG.SEGuide
{
	/// <summary>
	/// The program's own tabbed MDI manager. The stand-in base already lists the tabbed windows in
	/// tab order and ignores a detach while nothing is attached, so nothing is added here.
	/// </summary>
	public class TabbedMDIManagerFix : TabbedMDIManager
	{
	}
}
