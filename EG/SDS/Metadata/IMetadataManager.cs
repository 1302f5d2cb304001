using System;

namespace GARRETRA.EG.SDS.Metadata
{
	public interface IMetadataManager
	{
		/// <summary>
		/// The kind of repository that holds objects of a model type (Server, Binder, StoredProcess).
		/// </summary>
		Repository.eType GetObjectMapEntry(Type modelType);

		IRepository GetActiveRepository(Repository.eType type);
	}
}
