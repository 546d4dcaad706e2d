/*
 * Supplies a cache whose default error-bars info is a freshly constructed ErrorBarsInfo, and a
 * chart collection of error bars. The collection copies items under its own parent, passes range
 * and sheet events on to each item, and restores items from history by integer id.
 */
namespace CYMENEX.SyvoRia.Model {
    public class ErrorBarsInfoCache : CYMENEX.Office.UniqueItemsCache<ErrorBarsInfo> {
        public ErrorBarsInfoCache(CYMENEX.Office.IDocumentModelUnitConverter converter)
            : base(converter) {
        }
        protected override ErrorBarsInfo CreateDefaultItem(CYMENEX.Office.IDocumentModelUnitConverter unitConverter) {
            return new ErrorBarsInfo();
        }
    }
    #region ErrorBarsCollection
    public class ErrorBarsCollection : ChartUndoableCollectionSupportsCopyFrom<ErrorBars> {
        public ErrorBarsCollection(IChart parent)
            : base(parent) {
        }
        protected override ErrorBars CreateNewItem(ErrorBars source) {
            // Unlike data labels, error bars carry no item index, so only the parent is passed
            // before copying.
            ErrorBars result = new ErrorBars(Parent);
            result.CopyFrom(source);
            return result;
        }
        /// <summary>
        /// Forwards the event to every error bars item in order.
        /// </summary>
        public void OnRangeInserting(InsertRangeNotificationContext context) {
            foreach (ErrorBars item in this)
                item.OnRangeInserting(context);
        }
        public void OnRangeRemoving(RemoveRangeNotificationContext context) {
            foreach (ErrorBars item in this)
                item.OnRangeRemoving(context);
        }
        public void OnSheetRemoving(SheetRemovedFormulaWalker visitor) {
            foreach (ErrorBars item in this)
                item.OnSheetRemoving(visitor);
        }
        public override ErrorBars DeserializeItem(CYMENEX.Office.History.IHistoryReader reader) {
            // Returns null when the id maps to no ErrorBars object.
            return reader.GetObject(reader.ReadInt32()) as ErrorBars;
        }
    }
    #endregion
}
