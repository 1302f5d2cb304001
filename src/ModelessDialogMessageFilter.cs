using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;

namespace GARRETRA.EG.SEGuide
{
	/// <summary>
	/// Routes Tab key presses to modeless dialogs so they get dialog keyboard handling.
	/// </summary>
	public class ModelessDialogMessageFilter : IMessageFilter
	{		
		[StructLayout(LayoutKind.Sequential)]
		private struct MSG
		{
			public IntPtr hwnd;   //HWND
			public uint message;//UINT
			public IntPtr wParam;
			public IntPtr lParam;
			public int time;
			public POINTAPI pt;
		}
	
		[StructLayout(LayoutKind.Sequential)]
		private struct POINTAPI
		{
			public int x;
			public int y;
		}

		// Keep track of the main form
		private IntPtr m_hwndMain;
		  
  
		// The external function that determines if a message is translated
		[DllImport("user32.dll")]
			private static extern bool IsDialogMessage(
			IntPtr hDlg,
			[MarshalAs(UnmanagedType.Struct)]ref MSG lpMsg);
  
  
		// Allows us to locate the root/parent window
		[DllImport("user32.dll")]
			private static extern IntPtr GetParent(IntPtr hwnd);
  		
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
			private static extern int GetClassName(IntPtr hwnd, [In][MarshalAs(UnmanagedType.LPTStr)] string strClassName, int cout);

		[DllImport("user32.dll")]
			private static extern int GetWindowText(
			IntPtr hWnd,
			System.Text.StringBuilder lpString, 
			int maxCount);

        static System.Text.StringBuilder _windowTextBuffer = new System.Text.StringBuilder(10);
		///		
		/// Returns true if the window is a dialog box with a caption
		///		
		public bool IsDialog(IntPtr hwndDialog)		
		{
			bool bDialog = false;
			string className = new String(' ', 7);
			GetClassName(hwndDialog, className,7);
			// "#32770" is the standard Win32 dialog window class. GetClassName is given only 7
			// characters, which allows 6 plus the terminator.
			if (String.Compare("#32770", className, true) == 0)
			{
				// Only a dialog with a non-empty caption counts; the shared buffer makes this
				// method non-reentrant.
				if(GetWindowText(hwndDialog, _windowTextBuffer, 10) != 0)
				{
					bDialog = true;
				}
			}
			return bDialog;
		}
  

		// The constructor requires a reference to the main form
		public ModelessDialogMessageFilter(Form mainForm)
		{
			// Reading Handle creates the main form's window if it does not exist yet.
			m_hwndMain = mainForm.Handle;
		}
  

		// The interesting portion - the message filter
		public bool PreFilterMessage(ref Message m)
		{  
			const int WM_KEYDOWN = 0x0100;

			bool bFilterThisMessage = false;
			MSG msg;
  
			// If this is WM_KEYDOWN
			if (m.Msg == WM_KEYDOWN)
			{
				// And if it's the [TAB] key
				if ((int)Keys.Tab == m.WParam.ToInt32())
				{
					// Get the underlying [Win32] MSG
					msg = new MSG();
					msg.hwnd = m.HWnd;
					msg.message = (uint)m.Msg;
					msg.lParam = m.LParam;
					msg.wParam = m.WParam;
					// Crawl up the parent chain until no more parents
					IntPtr hwndDialog = m.HWnd;
					// Climbs from the focused window until it reaches a captioned dialog, the main
					// form or the top; the main form is never treated as a dialog.
					try
					{
						while (IntPtr.Zero != hwndDialog && m_hwndMain != hwndDialog && !IsDialog(hwndDialog))
							hwndDialog = GetParent(hwndDialog);
					}
					catch (EntryPointNotFoundException)
					{
						// Where the system has no such window calls (Mono), no window is a dialog.
						hwndDialog = IntPtr.Zero;
					}
					// If we have a parent
					if (IntPtr.Zero != hwndDialog && m_hwndMain != hwndDialog)
					{
						// And the framework wants this as a dialog message...
						if (IsDialogMessage(hwndDialog, ref msg))
						{
							// Clear this message (to avoid Windows "NotifyDefault" wierdness)
							m.Msg = 0;
							m.LParam = new IntPtr(0);
							m.WParam = new IntPtr(0);
							bFilterThisMessage = true;
						}
					}
				}
			}
			// Returns true only for a Tab key-down that a modeless dialog has handled; all other
			// messages pass through.
			return bFilterThisMessage;
		}
	}
}
