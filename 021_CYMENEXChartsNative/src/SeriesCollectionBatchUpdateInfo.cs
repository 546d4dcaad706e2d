/*
 * Carries a collection change event whose old and new items are whole series collections, so one
 * notification can describe a batch.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class SeriesCollectionBatchUpdateInfo: CollectionUpdateInfo<ICollection<ISeries>> {
        public SeriesCollectionBatchUpdateInfo(object sender, ChartCollectionOperation operation, ICollection<ISeries> oldItem, int oldIndex, ICollection<ISeries> newItem, int newIndex) : base(sender, operation, oldItem, oldIndex, newItem, newIndex) {
        }
    }
}
