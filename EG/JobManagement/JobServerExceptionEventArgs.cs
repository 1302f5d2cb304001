/*
 * Carries the server name and the exception when a job could not open a session on that server.
 */
using System;

namespace GARRETRA.EG.JobManagement
{
	public class JobServerExceptionEventArgs : EventArgs
	{
		private string server;
		private Exception exception;

		public JobServerExceptionEventArgs(string server, Exception exception)
		{
			this.server = server;
			this.exception = exception;
		}

		public string Server
		{
			get { return server; }
		}

		public Exception Exception
		{
			get { return exception; }
		}
	}
}
