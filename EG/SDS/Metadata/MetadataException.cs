/*
 * Wraps a failure to read metadata settings; Broker.Metadata passes the settings path as the
 * repository name and code 3 for I/O or 4 for access errors.
 */
using System;

namespace GARRETRA.EG.SDS.Metadata
{
	public class MetadataException : Exception
	{
		private int errorCode;
		private string repositoryName;

		public MetadataException(int errorCode, string repositoryName, string message, Exception inner) : base(message, inner)
		{
			this.errorCode = errorCode;
			this.repositoryName = repositoryName;
		}

		public int ErrorCode
		{
			get { return errorCode; }
		}

		public string RepositoryName
		{
			get { return repositoryName; }
		}
	}
}
