/*
 * Supplies the row side of a tile's header data: the tile's row number becomes the index, and
 * model indices, heights and total height come from the page's grid rows.
 */
using System;
using CYMENEX.SyvoRia.Layout;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
	[Serializable]
	public class RowHeaderInfo : HeaderInfo {
		public int[] heights { get; private set; }
		public int totalHeight { get; private set; }
		public RowHeaderInfo(Page page, TilePosition tilePosition) : base(page, tilePosition) {
		}
		protected override void AssignedHeaderIndex(TilePosition tilePosition) {
			this.index = tilePosition.TileRow;
		}
		protected override void PopulateHeaderInfo(Page page) {
			// The sheet's row count minus one is passed, which is the last zero-based row index.
			HeaderIndices tileInfo = base.PopulateTileInfo(page.GridRows, page.Sheet.MaxRowCount - 1, false);
			this.modelIndices = tileInfo.modelIndices;
			this.heights = tileInfo.sizes;
			this.totalHeight = tileInfo.totalSize;
		}
	}
}
