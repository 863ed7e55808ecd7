/*
 * Progress update record; the constructor creates File, so a new instance never has a null File.
 */
namespace evveVan.Engine
{
	public class SearchProgressInfo
	{
		public MessageCode UpdateType;
		public string IndexPath;
		public SearchFileInfo File;
		public uint FilesToSearch;
		public uint FilesSearched;
		public uint TotalHitCount;
		public uint TotalFileCount;
		public SearchProgressInfo()
		{
			this.File = new SearchFileInfo();
		}
	}
}
