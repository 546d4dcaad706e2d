/*
 * Holds one dependent cell's reference as captured by StoreRemovedReferences: the region, the cell
 * key, the crossing flag and the corners. IsRelative is read from the corners. GetCell turns the
 * stored key back into a cell.
 */
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model {
    /// <summary>
    /// Storing elements for static relative references when delete rows/columns.
    /// It contains removed cell's sheetid and cell key and removed range.
    /// View method StaticRelativeReferencesCollection.StoreRemovedReferences
    /// </summary>
    public class RemovedReferenceWrapper {
		readonly RegionBounds region;
		readonly CellKey cellKey;
		readonly bool crossing;
		readonly Corners corners;
		public RemovedReferenceWrapper(RegionBounds region, CellKey cellKey, bool crossing, Corners corners) {
			this.region = region;
			this.cellKey = cellKey;
			this.crossing = crossing;
			this.corners = corners;
		}
		public RegionBounds Region { get { return region; } }
		public CellKey CellKey { get { return cellKey; } }
		public bool Crossing { get { return crossing; } }
		public Corners Corners { get { return corners; } }
		public bool IsRelative { get { return corners.IsRelative; } }
		/// <summary>
		/// The sheet is looked up by the stored sheet id on every call, then the cell by column and
		/// row. The result reflects the workbook at call time.
		/// </summary>
		public ICell GetCell(DocumentModel workbook) {
			Worksheet sheet = workbook.Sheets.GetById(cellKey.SheetId);
			return sheet.TryGetCell(cellKey.ColumnIndex, cellKey.RowIndex);
		}
		public override string ToString() {
			string ret = $"Cell {cellKey} referes {region.ToCellrangeString()}";
			if (crossing)
				ret += ", crossing";
			if (this.IsRelative)
				ret += ", relative";
			return ret;
		}
	}
}
