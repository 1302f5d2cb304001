/*
 * Runs a callback with its state on a new single-threaded-apartment thread that copies the
 * caller's cultures, and blocks the caller until the callback returns.
 */
using System.Threading;

namespace GARRETRA.EG.SEGuide
{
	internal class DialogRunner
	{
		private object _state;
		private WaitCallback _callback;
		private ManualResetEvent _resetEvent;

		public DialogRunner(object state, WaitCallback callback)
		{
			_state = state;
			_callback = callback;
			_resetEvent = new ManualResetEvent(true);
		}

 		public void RunOnAnStaThread()
		{
			Thread thread = new Thread(new ThreadStart(InternalRun));
			thread.ApartmentState = ApartmentState.STA;
			thread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			thread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

			// The event is created signaled, so it must be reset before the thread starts or
			// WaitOne would return at once.
			_resetEvent.Reset();
			thread.Start();
			_resetEvent.WaitOne();
		}

		private void InternalRun()
		{
			if(_callback != null)
			{
				_callback(_state);
			}

			_resetEvent.Set();
		}
 	}
}
