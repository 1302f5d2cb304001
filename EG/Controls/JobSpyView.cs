/*
 * Collects trace messages of category "JobManager" into a read-only, non-wrapping text box that
 * fills the control. The nested listener is handed out through TraceListener, and its categorised
 * WriteLine passes each matching message, with a newline added, to Append. When Append is called
 * from another thread, it reposts itself onto the control's thread with BeginInvoke.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace GARRETRA.EG.Controls
{
	/// <summary>
	/// Shows the job manager's trace messages; MainForm adds TraceListener to Trace.Listeners.
	/// </summary>
	public class JobSpyView : UserControl
	{
		private TextBox textBox;
		private SpyListener listener;

		public JobSpyView()
		{
			textBox = new TextBox();
			textBox.Multiline = true;
			textBox.ReadOnly = true;
			textBox.ScrollBars = ScrollBars.Both;
			textBox.WordWrap = false;
			textBox.Dock = DockStyle.Fill;
			Controls.Add(textBox);
			listener = new SpyListener(this);
		}

		public TraceListener TraceListener
		{
			get { return listener; }
		}

		public string Content
		{
			get { return textBox.Text; }
		}

		private delegate void AppendDelegate(string text);

		internal void Append(string text)
		{
			if (IsDisposed)
			{
				return;
			}
			if (InvokeRequired)
			{
				// Before the window handle exists there is nothing to post to, so text written
				// then is dropped rather than queued.
				if (IsHandleCreated)
				{
					BeginInvoke(new AppendDelegate(Append), new object[] { text });
				}
				return;
			}
			textBox.AppendText(text);
		}

		private class SpyListener : TraceListener
		{
			private JobSpyView view;

			public SpyListener(JobSpyView view) : base("JobSpyView")
			{
				this.view = view;
			}

			// Only the job manager's messages (category "JobManager") are shown.
			public override void Write(string message)
			{
			}

			public override void WriteLine(string message)
			{
			}

			public override void WriteLine(string message, string category)
			{
				if (category == "JobManager")
				{
					view.Append(message + Environment.NewLine);
				}
			}
		}
	}
}
