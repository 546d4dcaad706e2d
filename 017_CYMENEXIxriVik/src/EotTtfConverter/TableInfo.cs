/*
 * Holds one sfnt table's tag, offset, size and checksum, all set by the constructor.
 */
using CYMENEX.Drawing.Internal.Fonts.Sfnt;


namespace CYMENEX.IxriVik.EotTtfConverter
{
	struct TableInfo
	{
		public SfntTag name;
		public int offset;
		public int size;
		public int checksum;
		public TableInfo(SfntTag name, int offset, int size, int checksum)
		{
			this.name = name;
			this.size = size;
			this.checksum = checksum;
			this.offset = offset;
		}
	}
}
