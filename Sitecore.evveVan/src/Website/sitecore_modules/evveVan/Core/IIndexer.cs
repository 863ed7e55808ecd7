/*
 * Contract for an indexer that can be run and expose its implementation.
 */
namespace Sitecore.Modules.evveVan.Core
{
	public interface IIndexer
	{
		void Execute();
		/// <summary>
		/// Returned as object, so callers must cast it to use it.
		/// </summary>
		object Implementation();
	}
}
