/*
 * Supplies the column side of a tile's header data: the tile's column number becomes the index,
 * and model indices, widths and total width come from the page's grid columns.
 */
using System;
using CYMENEX.SyvoRia.Layout;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
	[Serializable]
	public class ColumnHeaderInfo : HeaderInfo {
		public int[] widths { get; private set; }
		public int totalWidth { get; private set; }
		public ColumnHeaderInfo(Page page, TilePosition tilePosition) : base(page, tilePosition) {
		}
		protected override void AssignedHeaderIndex(TilePosition tilePosition) {
			this.index = tilePosition.TileColumn;
		}
		protected override void PopulateHeaderInfo(Page page) {
			// The sheet's column count minus one is passed, which is the last zero-based column
			// index.
			HeaderIndices tileInfo = base.PopulateTileInfo(page.GridColumns, page.Sheet.MaxColumnCount - 1, true);
			this.modelIndices = tileInfo.modelIndices;
			this.widths = tileInfo.sizes;
			this.totalWidth = tileInfo.totalSize;
		}
	}
}
