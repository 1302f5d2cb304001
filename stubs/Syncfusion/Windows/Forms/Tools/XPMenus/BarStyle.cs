// Stands in for the Syncfusion UI library: how a bar is shown.
using System;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	[Flags]
	public enum BarStyle
	{
		Visible = 1,
		IsMainMenu = 2,
		UseWholeRow = 4
	}
}
