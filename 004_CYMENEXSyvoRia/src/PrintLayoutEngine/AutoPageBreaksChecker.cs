/*
 * Reports a page break whenever a grid item's far edge goes past the page size given at
 * construction. The model index is not used here.
 */
#region Using Directives 

using CYMENEX.Utils;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public class AutoPageBreaksChecker : IPageBreaksChecker {

        readonly int pageSize;
        public AutoPageBreaksChecker(int pageSize) {
            Guard.ArgumentNonNegative(pageSize, "pageSize");
            this.pageSize = pageSize;
        }
        public virtual bool CheckPageBreak(int gridItemModelIndex, int gridItemFar) {
            return gridItemFar > pageSize;
        }
    }
}
