/*
 * Computes the zoom factor that fits an unscaled column grid and row grid, plus headings extents,
 * into a page's client size. The instance method returns the fixed percentage scale when
 * fit-to-page is off. Otherwise it takes a single-page factor per axis and, where more than one
 * page is requested, replaces it with the static per-axis estimate that simulates splitting grid
 * items across that many pages. HeadingsWidth and HeadingsHeight are read here, so they must be
 * set before the call.
 */
using System;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Layout;

namespace CYMENEX.SyvoRia.Layout.Engine {
    public class PageScalingCalculator {
        Size pageClientSize;
        readonly PrintSetup printSetup;
        public PageScalingCalculator(PrintSetup printSetup, Size pageClientSize) {
            this.printSetup = printSetup;
            this.pageClientSize = pageClientSize;
        }
        public int HeadingsWidth { get; set; }
        public int HeadingsHeight { get; set; }
        public float CalculateScalingFactor(PageGrid totalColumnGridNoScaling, PageGrid totalRowGridNoScaling) {
            if (!printSetup.FitToPage)
                return printSetup.Scale / 100f;
            int headingsWidth = HeadingsWidth;
            int headingsHeight = HeadingsHeight;
            int totalWidth = totalColumnGridNoScaling.Last.Far - totalColumnGridNoScaling.First.Near + headingsWidth;
            int totalHeight = totalRowGridNoScaling.Last.Far - totalRowGridNoScaling.First.Near + headingsHeight;
            // Capped at 1 so content is never enlarged; e.g. width 600 over total 1200 gives 0.5.
            float widthScalingFactor = Math.Min(pageClientSize.Width / (float)totalWidth, 1);
            float heightScalingFactor = Math.Min(pageClientSize.Height / (float)totalHeight, 1);
            // A fit count of 1 keeps the single-page factor and a count above 1 replaces it. A
            // count of 0 leaves that axis unconstrained, so only the other axis decides.
            if (printSetup.FitToWidth != 1 || printSetup.FitToHeight != 1) {
                if (printSetup.FitToWidth > 1)
                    widthScalingFactor = CalculateScalingFactor(totalColumnGridNoScaling, pageClientSize.Width, printSetup.FitToWidth, headingsWidth);
                if (printSetup.FitToHeight > 1)
                    heightScalingFactor = CalculateScalingFactor(totalRowGridNoScaling, pageClientSize.Height, printSetup.FitToHeight, headingsHeight);

                if (printSetup.FitToHeight == 0)
                    return RoundScaleFactor(widthScalingFactor);
                if (printSetup.FitToWidth == 0)
                    return RoundScaleFactor(heightScalingFactor);
            }
            return RoundScaleFactor(Math.Min(widthScalingFactor, heightScalingFactor));
        }
        float RoundScaleFactor(float scaleFactor) {
            float correctionFactor = 100;
            // Truncates rather than rounds, e.g. 0.4789 becomes 47 and then 0.47. Anything below
            // 0.10 is raised to 0.10.
            int factor = (int)(scaleFactor * correctionFactor);
            int minScaleFactor = Math.Max(10, factor);
            return minScaleFactor / correctionFactor;
        }
        public static float CalculateScalingFactor(PageGrid pageGrid, int pageSize, int fitToPages) {
            return CalculateScalingFactor(pageGrid, pageSize, fitToPages, 0);
        }
        public static float CalculateScalingFactor(PageGrid pageGrid, int pageSize, int fitToPages, int additionalExtentOnEveryPage) {
            Guard.ArgumentNotNull(pageGrid, "pageGrid");
            Guard.ArgumentPositive(pageGrid.Count, "pageGrid.Count");
            Guard.ArgumentPositive(pageSize, "pageSize");
            Guard.ArgumentPositive(fitToPages, "fitToPages");

            float scalingFactor = 1;
            // Headings repeat on every page, so their extent is counted once per page.
            int additionalExtent = additionalExtentOnEveryPage * fitToPages;
            int totalWidth = pageGrid.Last.Far - pageGrid.First.Near + additionalExtent;
            int averageWidth = totalWidth / fitToPages;
            // Returns 1 when the content already fits on one page or the integer per-page target
            // is 0.
            if (totalWidth <= pageSize || averageWidth == 0)
                return scalingFactor;

            int extentOnCurrentPage = additionalExtentOnEveryPage;
            int availablePagesCount = fitToPages;
            for (int i = 0; i < pageGrid.Count; i++) {
                int currentExtent = pageGrid[i].Extent;
                // Greedily fills the current page while it stays below the per-page target.
                if (extentOnCurrentPage + currentExtent < averageWidth) {
                    extentOnCurrentPage += currentExtent;
                    continue;
                }
                // The last available page absorbs every remaining item; its scale is measured
                // after the loop.
                if (availablePagesCount < 2) {
                    extentOnCurrentPage += currentExtent;
                    continue;
                }
                float scale;
                // If less than half of the item fits in the remaining room, the page closes before
                // the item and the item starts the next page. E.g. target 100, current 80, item
                // 50: room 20 is below 25, so the scale is pageSize/80.
                if (extentOnCurrentPage > 0 && averageWidth - extentOnCurrentPage < currentExtent / 2) {
                    scale = pageSize / (float)extentOnCurrentPage;
                    extentOnCurrentPage = currentExtent;
                } else {
                    extentOnCurrentPage += currentExtent;
                    scale = pageSize / (float)extentOnCurrentPage;
                    extentOnCurrentPage = 0;
                }
                availablePagesCount--;
                // Each new page starts with the headings extent.
                extentOnCurrentPage += additionalExtentOnEveryPage;
                if (scale < scalingFactor)
                    scalingFactor = scale;
            }
            // Accounts for the final, still-open page.
            if (extentOnCurrentPage > 0) {
                float scale = pageSize / (float)extentOnCurrentPage;
                if (scale < scalingFactor)
                    scalingFactor = scale;
            }
            return scalingFactor;
        }
    }
}
