/*
 * Applies the FirstHeaderCell differential format to the pivot table's first-header-cell zone.
 * CheckPrepare needs both ShowColumnHeaders and ShowRowHeaders, plus a defined format for that
 * element. RegisterPositionInfo registers the format for cells inside the zone, with borders that
 * show where the cell lies on the zone's outline. GetFormatRanges returns the zone as a range on
 * the owner's worksheet.
 */
namespace CYMENEX.SyvoRia.Model {
	public struct PivotStyleFormatFirstHeaderCellRangeHelper : ITableStyleFormatRangeHelper<IPivotStyleOwner> {
        public bool CheckPrepare(IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
			IPivotStyleOptions options = owner.Options;
            return options.ShowColumnHeaders && options.ShowRowHeaders && styleCache.HasDifferentialFormatting(TableStyleElementType.FirstHeaderCell);
        }

        public void RegisterPositionInfo(ActualTableStyleCellFormatting formatting, CellPosition absolutePosition, IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
            int column = absolutePosition.Column;
            int row = absolutePosition.Row;
            PivotTableLocationZone firstHeaderCell = owner.Location.Cache.FirstHeaderCell;
            // Positions outside the first-header-cell zone leave the formatting untouched.
            if (firstHeaderCell.ContainsCell(column, row)) {
                TableStyleFormatBordersOutlineInfo borders = firstHeaderCell.GetBordersOutlineInfo(column, row);
                formatting.RegisterCellFormatting(styleCache.GetDifferentialFormatIndex(TableStyleElementType.FirstHeaderCell), borders);
            }
        }
        public CellRangeBase GetFormatRanges(IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
            PivotTableLocationZone firstHeaderCell = owner.Location.Cache.FirstHeaderCell;

            // When the cached zone is not valid, null is returned and no range is reported.
            if (firstHeaderCell.IsValid)
                return new CellRange(owner.Location.WholeRange.Worksheet, firstHeaderCell.TopLeft, firstHeaderCell.BottomRight);
            return null;
        }
        public int GetDifferentialFormatIndex(TableStyleElementInfoCache styleCache) {
            return styleCache.GetDifferentialFormatIndex(TableStyleElementType.FirstHeaderCell);
        }
    }
}
