/*
 * Scales every item of a grid list in place by one factor.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public class PageGridScaleMethod : IPageGridScaleMethod {
        public List<PageGridItem> Scale(float scaleFactor, List<PageGridItem> innerList) {

            int count = innerList.Count;
            for (int i = 0; i < count; i++) {
                PageGridItem item = innerList[i];

                double start = item.Near * scaleFactor;
                double end = item.Far * scaleFactor;

                // The near and far edges are rounded separately, so neighbouring items stay
                // touching. For example, near 10 and far 25 at factor 0.5 give 5 and 12, because
                // Math.Round rounds 12.5 to even. The next item then starts at 12.
                int roundStart = (int)Math.Round(start);
                int roundEnd = (int)Math.Round(end);

                item.Near = roundStart;
                item.Extent = roundEnd - roundStart;

                innerList[i] = item;
            }
            return innerList;
        }
    }
}
