/*
 * Carries the state used to resample series data. ResamplerData holds the processed index range,
 * the viewport width, the visible and whole ranges, the value dimension, the resampled interval
 * values and a list of interval offsets. Each IntervalData records an interval's starting
 * argument, its end data index and its manager index, and links back to its ResamplerData.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class IntervalData {
        int endIntervalDataIndex;
        ResamplerData resamplerData;
        public IComparable Argument { get; set; }
        public int EndIntervalDataIndex { get { return endIntervalDataIndex; } set { endIntervalDataIndex = value; } }
        public int IntervalManagerIndex { get; set; }
        public ResamplerData ResamplerData { get { return resamplerData; } set { resamplerData = value; } }
        /// <summary>
        /// The dataSourceIndex argument is stored as EndIntervalDataIndex.
        /// </summary>
        public IntervalData(int dataSourceIndex, IComparable startIntervalArgument, ResamplerData rdata, int intervalManagerIndex) {
            this.Argument = startIntervalArgument;
            this.ResamplerData = rdata;
            this.IntervalManagerIndex = intervalManagerIndex;
            this.EndIntervalDataIndex = dataSourceIndex;
        }
    }
    public class ResamplerData {
        public int EndIndex { get; set; }
        public IList<IntervalData> Offsets { get; set; }
        public List<IComparable[]> ResampledIntervalValues { get; set; }
        public int StartIndex { get; set; }
        public int ViewportWidth { get; set; }
        public IMinMaxValues VisibleRange { get; set; }
        public IMinMaxValues WholeRange { get; set; }
        public int ValuesDimension { get; set; }
    }
}
