/*
 * Walks a page grid's actual items in consecutive runs. Each item goes to a processing callback
 * until a stop predicate fires. Every call to Walk resumes right after the last processed item, so
 * repeated calls split the grid into back-to-back runs. The callback can be swapped between runs
 * with ChangeProcessing.
 */
#region Using Directives

using System;
using System.Linq;
using CYMENEX.Utils;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public class PageGridItemsWalker {

        #region Fields
        readonly PageGrid sourceGrid;
        readonly Predicate<PageGridItem> endProcessing;

        Action<PageGridItem> processing;
        int lastProcessedIndex = -1;
        int startProcessedIndex = 0;
        #endregion
        public PageGridItemsWalker(PageGrid sourceGrid, Action<PageGridItem> processing, Predicate<PageGridItem> endProcessing) {
            Guard.ArgumentNotNull(sourceGrid, "sourceGrid");
            Guard.ArgumentPositive(sourceGrid.Count, "sourceGrid.Count");
            Guard.ArgumentNotNull(processing, "processing");
            Guard.ArgumentNotNull(endProcessing, "endProcess");
            this.sourceGrid = sourceGrid;
            this.processing = processing;
            this.endProcessing = endProcessing;
            // Starting one before the actual first index makes the first Walk begin at
            // ActualFirstIndex.
            this.lastProcessedIndex = sourceGrid.ActualFirstIndex - 1;
        }

        #region Properties
        public int StartProcessedIndex { get { return this.startProcessedIndex; } }
        public int LastProcessedIndex { get { return this.lastProcessedIndex; } }
        public bool ShouldProcessing { get { return this.lastProcessedIndex < sourceGrid.ActualLastIndex; } }
        #endregion

        public void ChangeProcessing(Action<PageGridItem> processing) {
            Guard.ArgumentNotNull(processing, "processing");
            this.processing = processing;
        }
        public void Walk() {
            if (!ShouldProcessing)
                return;
            this.startProcessedIndex = this.lastProcessedIndex + 1;
            // The first item of a run is processed without checking the stop predicate, so every
            // Walk that proceeds advances by at least one item.
            ProcessingItem(sourceGrid[this.startProcessedIndex], this.startProcessedIndex);
            for (int i = this.startProcessedIndex + 1; i <= sourceGrid.ActualLastIndex; i++) {
                PageGridItem item = sourceGrid[i];
                // The stopping item is left unprocessed and opens the next run.
                if (endProcessing(item))
                    return;
                ProcessingItem(item, i);
            }
        }
        void ProcessingItem(PageGridItem sourceItem, int index) {
            processing(sourceItem);
            lastProcessedIndex = index;
        }
    }
}
