/*
 * Public-field record describing one file: its name, type, size, word count and flags.
 */
using System;
namespace evveVan.Engine
{
	public class SearchFileInfo
	{
		public string Name;
		public string Type;
		public string OpenFailMessage;
		public long Size;
		public int WordCount;
		public TypeId TypeId;
		public FileInfoFlags Flags;
	}
}
