/*
 * A collection of scheduler view cells that can also be read through
 * ISchedulerObjectAnchorCollection.
 */
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Services.Implementation;

namespace CYMENEX.XtraScheduler.Drawing {
    #region SchedulerViewCellBaseCollection
    public class SchedulerViewCellBaseCollection : SchedulerViewCellBaseCollectionCore<SchedulerViewCellBase>, ISchedulerObjectAnchorCollection {
        /// <summary>
        /// Returns a new instance of this type, so empty copies keep the derived collection type.
        /// </summary>
        public override ITimeIntervalCollection CreateEmptyCollection() {
            return new SchedulerViewCellBaseCollection();
        }
        #region ISchedulerObjectAnchorCollection Members
        /// <summary>
        /// Explicit implementation that returns the cell at the index typed as an anchor.
        /// </summary>
        ISchedulerObjectAnchor ISchedulerObjectAnchorCollection.this[int index] {
            get { return this[index]; }
        }
        #endregion
    }
    #endregion

}
