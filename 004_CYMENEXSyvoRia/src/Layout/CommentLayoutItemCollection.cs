/*
 * A named list type for comment layout items, adding nothing beyond List behaviour.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Layout {
    #region CommentLayoutItemCollection
    public class CommentLayoutItemCollection : List<CommentLayoutItem> {
        public CommentLayoutItemCollection() {
        }
    }
    #endregion
}
