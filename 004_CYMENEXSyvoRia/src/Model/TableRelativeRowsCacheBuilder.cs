/*
 * Tells the shared relative-index builder about hidden rows, either one index per hidden Row or an
 * index range per item. Each builder reports the visible indexes before a hidden item and how many
 * it hides.
 */
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
    public class TableRelativeRowsCacheBuilder : TableRelativeColumnRowItemsCacheBuilderBase<Row> {
        protected override int GetVisibleIndexesCountBeforeItem(int currentAbsoluteIndex, Row notVisibleItem) {
            // From current index 3, a hidden row at 7 leaves 4 visible indexes (3 to 6) before it.
            return notVisibleItem.RowIndex - currentAbsoluteIndex;
        }

        protected override int GetNotVisibleIndexesCount(Row notVisibleItem) {
            return 1;
        }
    }
    public class TableRelativeRowsCacheBuilderByIndices : TableRelativeColumnRowItemsCacheBuilderBase<IIndexRange> {
        protected override int GetVisibleIndexesCountBeforeItem(int currentAbsoluteIndex, IIndexRange notVisibleItem) {
            return notVisibleItem.StartIndex - currentAbsoluteIndex;
        }

        protected override int GetNotVisibleIndexesCount(IIndexRange notVisibleItem) {
            // The range is inclusive, so 10 to 12 hides 3 indexes.
            return notVisibleItem.EndIndex - notVisibleItem.StartIndex + 1;
        }
    }
}
