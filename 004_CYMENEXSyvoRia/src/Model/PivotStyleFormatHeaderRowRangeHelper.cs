/*
 * Applies the HeaderRow differential format to the pivot table's row-header zone. It is enabled
 * when ShowColumnHeaders is set and the style defines HeaderRow formatting. RegisterPositionInfo
 * tags each cell inside the zone with that format and its outline borders. GetFormatRanges returns
 * the same zone as one range on the owner's worksheet.
 */
namespace CYMENEX.SyvoRia.Model {
    public struct PivotStyleFormatHeaderRowRangeHelper : ITableStyleFormatRangeHelper<IPivotStyleOwner> {
        public bool CheckPrepare(IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
            return owner.Options.ShowColumnHeaders && styleCache.HasDifferentialFormatting(TableStyleElementType.HeaderRow);
        }

        public void RegisterPositionInfo(ActualTableStyleCellFormatting formatting, CYMENEX.SyvoRia.CellPosition absolutePosition, IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
            int column = absolutePosition.Column;
            int row = absolutePosition.Row;
            PivotTableLocationZone headerRow = owner.Location.Cache.RowHeader;
            // Only cells inside the row-header zone are registered; other positions return with no
            // change.
            if (headerRow.ContainsCell(column, row)) {
                TableStyleFormatBordersOutlineInfo borders = headerRow.GetBordersOutlineInfo(column, row);
                formatting.RegisterCellFormatting(styleCache.GetDifferentialFormatIndex(TableStyleElementType.HeaderRow), borders);
            }
        }
        public CellRangeBase GetFormatRanges(IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
            PivotTableLocationZone firstHeaderCell = owner.Location.Cache.RowHeader;

            // An invalid zone gives null.
            if (firstHeaderCell.IsValid)
                return new CellRange(owner.Location.WholeRange.Worksheet, firstHeaderCell.TopLeft, firstHeaderCell.BottomRight);
            return null;
        }

        public int GetDifferentialFormatIndex(TableStyleElementInfoCache styleCache) {
            return styleCache.GetDifferentialFormatIndex(TableStyleElementType.HeaderRow);
        }
    }
}
