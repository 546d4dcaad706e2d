/*
 * Formats alternating row stripes in a pivot table, cell by cell, from the owner's relative stripe
 * cache. A row's entry there tells whether it belongs to a first or second stripe and whether it
 * lies on that stripe's top or bottom outline. The matching differential format is then
 * registered. It reports no fixed range and no single format index.
 */
namespace CYMENEX.SyvoRia.Model {
    public struct PivotStyleFormatRowStripeRangeHelper : ITableStyleFormatRangeHelper<IPivotStyleOwner> {
        public bool CheckPrepare(IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
            // Requires the ShowRowStripes option, at least one data or column field, and at least
            // one of the two stripe formats defined in the style.
            return owner.Options.ShowRowStripes && (owner.DataFieldsCount != 0 || owner.ColumnFieldsCount != 0) && 
                (styleCache.HasDifferentialFormatting(TableStyleElementType.FirstRowStripe)
                || styleCache.HasDifferentialFormatting(TableStyleElementType.SecondRowStripe));
        }

        public void RegisterPositionInfo(ActualTableStyleCellFormatting formatting, CellPosition absolutePosition, IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
            ITableRelativeRangeItemsCaches<IPivotStyleOwner, IPivotRelativeColumnRowCache> caches = owner.StyleFormatCache.Relative;
            ITableStyleFormatStripeInfoCache rowStripesCache = caches.RowStripesCache;
            // Without a row stripes cache there is nothing to register.
            if (rowStripesCache == null)
                return;
            int row = absolutePosition.Row;
            if(rowStripesCache.ContainsIndex(row)) {
                TableStyleStripeInfo stripeInfo = rowStripesCache.GetStripeInfo(row);
                bool isFirstStripe = stripeInfo.IsFirstStripe;
                // The two branches exclude each other through isFirstStripe, and a stripe kind
                // whose format is missing in the style is skipped.
                if(isFirstStripe && styleCache.HasDifferentialFormatting(TableStyleElementType.FirstRowStripe)) {
                    TableStyleFormatBordersOutlineInfo borders = GetBordersOutlineInfo(absolutePosition, caches.ColumnsCache.GeneralCache, stripeInfo);
                    formatting.RegisterCellFormatting(styleCache.GetDifferentialFormatIndex(TableStyleElementType.FirstRowStripe), borders);
                }
                if (!isFirstStripe && styleCache.HasDifferentialFormatting(TableStyleElementType.SecondRowStripe)) {
                    TableStyleFormatBordersOutlineInfo borders = GetBordersOutlineInfo(absolutePosition, caches.ColumnsCache.GeneralCache, stripeInfo);
                    formatting.RegisterCellFormatting(styleCache.GetDifferentialFormatIndex(TableStyleElementType.SecondRowStripe), borders);
                }
            }
        }
        public CellRangeBase GetFormatRanges(IPivotStyleOwner owner, TableStyleElementInfoCache styleCache) {
            return null;
        }

        public int GetDifferentialFormatIndex(TableStyleElementInfoCache styleCache) {
            return -1;
        }
        /// <summary>
        /// Left and right outline flags come from comparing the cell's relative column with the
        /// first and last relative data columns. For example, with those at 0 and 4, relative
        /// column 0 gives left true and right false. Top and bottom come straight from the stripe.
        /// </summary>
        TableStyleFormatBordersOutlineInfo GetBordersOutlineInfo(CellPosition absolutePosition, ITableRelativeColumnRowCache columnsCache, TableStyleStripeInfo stripeInfo) {
            int relativeColumn = columnsCache.GetRelativeIndex(absolutePosition.Column);
            return new TableStyleFormatBordersOutlineInfo(relativeColumn == columnsCache.FirstRelativeDataIndex, relativeColumn == columnsCache.LastRelativeDataIndex, 
                stripeInfo.IsFirstOutline, stripeInfo.IsLastOutline);
        }
    }
}
