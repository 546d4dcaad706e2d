/*
 * Turns a replace-point update into one SeriesPointCollectionReplacePointAction carrying the
 * series, index and new point; as a light processor, it appends no Commit.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class ReplaceSeriesPointUpdateProcessor : LightUpdateProcessorBase<ReplaceSeriesPointUpdateInfo> {
        protected override IList<IUpdateAction> TypedProcess(ReplaceSeriesPointUpdateInfo updateInfo) {
            return new List<IUpdateAction> {
                new SeriesPointCollectionReplacePointAction(updateInfo.Series, updateInfo.Index, updateInfo.SeriesPoint)
            };
        }
    }
}
