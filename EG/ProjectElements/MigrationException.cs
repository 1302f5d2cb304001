/*
 * Wraps the I/O error Migrator.Convert hits while reading or writing a project.
 */
using System;

namespace GARRETRA.EG.ProjectElements
{
	public class MigrationException : Exception
	{
		public MigrationException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
