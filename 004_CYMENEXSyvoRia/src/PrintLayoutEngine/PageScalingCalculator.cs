/*
 * Chooses a print scale factor. Without fit-to-page, the setup's percentage is used directly.
 * Otherwise the whole grid plus headers is compared with the page client size. When a page count
 * across or down is requested, a binary search over whole percentages from 10 to 100 paginates the
 * grid at each candidate scale. Header size and repeated area are set through properties
 * beforehand.
 */
#region Using Directives

using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public class PageScalingCalculator {
        readonly PrintSetup printSetup;
        Size pageClientSize;

        Size headerSize;
        RepeatedAreaPageGridInterval repeatedArea;
        public PageScalingCalculator(PrintSetup printSetup, Size pageClientSize) {
            this.printSetup = printSetup;
            this.pageClientSize = pageClientSize;

            this.headerSize = Size.Empty;
            this.repeatedArea = RepeatedAreaPageGridInterval.Empty;
        }

        #region Properties
        public Size HeaderSize { get { return this.headerSize; } set { this.headerSize = value; } }
        public RepeatedAreaPageGridInterval RepeatedArea { get { return this.repeatedArea; } set { this.repeatedArea = value; } }
        #endregion

        #region Methods

        public float CalculateScalingFactor(PreliminaryPageSetGrid totalColumnGridNoScaling, PreliminaryPageSetGrid totalRowGridNoScaling) {
            if (!this.printSetup.FitToPage)
                return printSetup.Scale / 100.0f;

            int headerWidth = this.headerSize.Width;
            int headerHeight = this.headerSize.Height;

            int totalWidth = totalColumnGridNoScaling.ActualExtent + headerWidth;
            int totalHeight = totalRowGridNoScaling.ActualExtent + headerHeight;

            //нет масштабирования если вся таблица умещается на странице
            float maxWidthScaleFactor = RoundScaleFactor(Math.Min((float)pageClientSize.Width / (float)totalWidth, 1));
            // Each ratio is capped at 1, then cut to whole percent: a client width of 800 against
            // a total of 1200 gives 0.666, which becomes 0.66.
            float maxHeightScaleFactor = RoundScaleFactor(Math.Min((float)pageClientSize.Height / (float)totalHeight, 1));

            // A count of 0 leaves that direction unconstrained. In that case the other direction's
            // factor is returned alone, and if both are 0 the width factor is returned. A count of
            // 1 keeps the one-page factor.
            if (printSetup.FitToWidth != 1 || printSetup.FitToHeight != 1) {

                if (printSetup.FitToWidth > 1) {//необходимо вычислить масштаб чтобы таблица поместилась в указанном количестве страниц
                    maxWidthScaleFactor = CalculateScalingFactor(totalColumnGridNoScaling, this.pageClientSize.Width, printSetup.FitToWidth, headerWidth, repeatedArea.Column);
                }

                if (printSetup.FitToHeight > 1) {//необходимо вычислить масштаб чтобы таблица поместилась в указанном количестве страниц
                    maxHeightScaleFactor = CalculateScalingFactor(totalRowGridNoScaling, this.pageClientSize.Height, printSetup.FitToHeight, headerHeight, repeatedArea.Row);
                }

                if (printSetup.FitToHeight == 0)
                    return maxWidthScaleFactor;
                if (printSetup.FitToWidth == 0)
                    return maxHeightScaleFactor;
            }

            return Math.Min(maxWidthScaleFactor, maxHeightScaleFactor);

        }

        /// <summary>
        /// Truncates rather than rounds, with a floor of 10 percent: 0.057 gives 5, then 10, so 0.1
        /// is returned; 0.999 gives 0.99.
        /// </summary>
        float RoundScaleFactor(float scaleFactor) {
            float step = 100.0f; ;
            int val = (int)(scaleFactor * step);
            int newVal = Math.Max(10, val);
            return newVal / step;
        }

        public static float CalculateScalingFactor(PreliminaryPageSetGrid pageGrid, int pageSize, int fitToPages) {
            return CalculateScalingFactor(pageGrid, pageSize, fitToPages, 0);
        }

        public static float CalculateScalingFactor(PreliminaryPageSetGrid pageGrid, int pageSize, int fitToPages, int additionalExtentOnEveryPage) {
            return CalculateScalingFactor(pageGrid, pageSize, fitToPages, additionalExtentOnEveryPage, new PageGridInterval());
        }

        public static float CalculateScalingFactor(PreliminaryPageSetGrid pageGrid, int pageSize, int fitToPages, int additionalExtentOnEveryPage, PageGridInterval repeatedInterval) {
            Guard.ArgumentNotNull(pageGrid, "pageGrid");
            Guard.ArgumentPositive(pageGrid.Count, "pageGrid.Count");
            Guard.ArgumentPositive(pageSize, "pageSize");
            Guard.ArgumentPositive(fitToPages, "fitToPages");

            // Every page carries the extra extent. For example, a grid of 2000, an extra of 100
            // and 2 pages give a total of 2200, or 1100 per page.
            int totalAdditionalExtent = additionalExtentOnEveryPage * fitToPages;
            int totalExtent = pageGrid.Extent + totalAdditionalExtent;
            int pageContentSize = totalExtent / fitToPages;

            // If everything fits on one page, no scaling is needed. A zero per-page share also
            // returns 1.
            if (totalExtent <= pageSize || pageContentSize == 0)
                return 1;

            PaginationResult lastResult = null;
            int start = 10;
            int end = 100;
            // A fault or too many pages lowers the upper bound. Too few pages, or free space left
            // over, raises the lower bound. An exact fill returns at once.
            while (start <= end) {
                int scale = start + ((end - start) >> 1);
                PaginationResult result = Paginate(pageGrid, pageSize, scale, additionalExtentOnEveryPage, repeatedInterval);
                int direction = GetSearchDirection(result, fitToPages);
                if (direction == 0)
                    return result.Scale / 100.0f;
                if (direction > 0)
                    start = scale + 1;
                else
                    end = scale - 1;
                lastResult = result;
            }
            if (lastResult == null)
                return 1.0f;
            // If no exact fill was found, the last tried scale is used. It is stepped down one
            // percent, but not below 10, when that scale overflowed.
            if (lastResult.Fault || lastResult.PageCount > fitToPages)
                return (Math.Max(10, lastResult.Scale - 1)) / 100.0f;
            return lastResult.Scale / 100.0f;
        }

        static PaginationResult Paginate(PreliminaryPageSetGrid pageGrid, int pageSize, int scale, int additionalExtentOnEveryPage, PageGridInterval repeatedInterval) {
            // The page is measured in unscaled units: at scale 50, a 1000-unit page holds 2000
            // units of grid.
            int maxPageSize = pageSize * 100 / scale;
            PaginationResult result = new PaginationResult { Scale = scale };
            int index = 0;
            int extent = additionalExtentOnEveryPage;
            foreach (PageGridItem item in pageGrid.GetPageGridItemEnumerable()) {
                int itemExtent = item.Extent;
                // An item larger than a whole page can never fit at this scale, so the result is
                // marked as a fault.
                if (itemExtent > maxPageSize) {
                    result.Fault = true;
                    break;
                }
                // Items fill each page greedily. The first item that does not fit starts a new
                // page, which already holds the per-page extra.
                if (extent + itemExtent <= maxPageSize) {
                    extent += itemExtent;
                }
                else {
                    // Free space is converted back to scaled units. The final page's value below
                    // overwrites it.
                    result.FreeSpace = (maxPageSize - extent) * scale / 100;
                    extent = itemExtent + additionalExtentOnEveryPage;
                    // Once the walk is past the repeated interval's first grid index, each new
                    // page also reserves the repeated width.
                    result.PageCount++;

                    //check repeated area interval
                    if (!repeatedInterval.IsEmpty && repeatedInterval.FirstGridIndex < index)
                        extent += repeatedInterval.Width;
                }
                index++;
            }
            // Counts the still-open last page and records its free space, which GetSearchDirection
            // checks.
            if	(extent > 0)
			{
                result.FreeSpace = (maxPageSize - extent) * scale / 100;
                result.PageCount++;
            }
            return result;
        }

        /// <summary>
        /// Returns -1 for a fault or too many pages (shrink), 1 for fewer pages or leftover space
        /// (grow), and 0 for an exact fill.
        /// </summary>
        static int GetSearchDirection(PaginationResult result, int fitToPages) {
            if (result.Fault || result.PageCount > fitToPages)
                return -1;
            if (result.PageCount < fitToPages || result.FreeSpace > 0)
                return 1;
            return 0;
        }
        #endregion
    }
}
