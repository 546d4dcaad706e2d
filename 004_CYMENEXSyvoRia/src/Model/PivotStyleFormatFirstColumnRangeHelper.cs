/*
 * Applies the table style's FirstColumn differential format to the pivot table's column-header
 * zone. CheckPrepare lets the work go ahead only when ShowRowHeaders is on and the style defines
 * that format. RegisterPositionInfo then adds the format to one cell, with border flags taken from
 * the zone's outline. GetFormatRanges reports the whole zone as one worksheet range.
 */
namespace CYMENEX.SyvoRia.Model {
    public struct PivotStyleFormatFirstColumnRangeHelper : ITableStyleFormatRangeHelper<IPivotStyleOwner> {
        public bool CheckPrepare(IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
            return owner.Options.ShowRowHeaders && styleCache.HasDifferentialFormatting(TableStyleElementType.FirstColumn);
        }

        public void RegisterPositionInfo(ActualTableStyleCellFormatting formatting, CellPosition absolutePosition, IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
            int column = absolutePosition.Column;
            int row = absolutePosition.Row;
            PivotTableLocationZone headerRow = owner.Location.Cache.ColumnHeader;
            // Cells outside the column-header zone get no formatting from this helper.
            if (headerRow.ContainsCell(column, row)) {
                TableStyleFormatBordersOutlineInfo borders = headerRow.GetBordersOutlineInfo(column, row);
                formatting.RegisterCellFormatting(styleCache.GetDifferentialFormatIndex(TableStyleElementType.FirstColumn), borders);
            }
        }
        public CellRangeBase GetFormatRanges(IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
            PivotTableLocationZone firstHeaderColumn = owner.Location.Cache.ColumnHeader;

            // An invalid zone yields null instead of a range.
            if (firstHeaderColumn.IsValid)
                return new CellRange(owner.Location.WholeRange.Worksheet, firstHeaderColumn.TopLeft, firstHeaderColumn.BottomRight);
            return null;
        }

        public int GetDifferentialFormatIndex(TableStyleElementInfoCache styleCache) {
            return styleCache.GetDifferentialFormatIndex(TableStyleElementType.FirstColumn);
        }
    }
}
