/*
 * Page geometry: the full paper size, the size reserved for row and column headings, and the
 * client rectangle left after margins.
 */
#region Using Directives

using System.Drawing;

#endregion

namespace CYMENEX.SyvoRia.TileLayout.Print {
	#region PageInfo
	public struct PageInfo {
		public PageInfo(Size pageSize, Size pageHeadingSize, Rectangle pageClientBounds) {
			this.Size = pageSize;
			this.HeadingSize = pageHeadingSize;
			this.ClientBounds = pageClientBounds;
		}
		public Size Size { get; }
		public Size HeadingSize { get; }
		public Rectangle ClientBounds { get; }
	}
	#endregion
}
