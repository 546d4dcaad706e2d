/*
 * Keeps a cache of unique TableCellPropertiesOptions in which a default item is made with the
 * parameterless constructor and a root item has Mask.UseAll set.
 */
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Model
{
    public class TableCellPropertiesOptionsCache : UniqueItemsCache<TableCellPropertiesOptions>
    {
        internal const int EmptyCellPropertiesOptionsItem = 0;
        internal const int RootCellPropertiesOptionsItem = 1;
        public TableCellPropertiesOptionsCache(DocumentModelUnitConverter unitConverter)
            : base(unitConverter)
        {
        }

        /// <summary>
        /// The root item is appended after base.InitItems returns, so it comes after whatever the
        /// base adds; RootCellPropertiesOptionsItem = 1 depends on the base adding exactly one
        /// item.
        /// </summary>
        protected override void InitItems(IDocumentModelUnitConverter unitConverter)
        {
            base.InitItems(unitConverter);
            AddRootStyleOptions();
        }

        protected override TableCellPropertiesOptions CreateDefaultItem(IDocumentModelUnitConverter unitConverter)
        {
            return new TableCellPropertiesOptions();
        }
        void AddRootStyleOptions()
        {
            this.AppendItem(new TableCellPropertiesOptions(TableCellPropertiesOptions.Mask.UseAll));
        }
    }
}
