/*
 * Shrinks and shifts static reference tree entries when a range is removed along one axis, and
 * records each change so it can be undone later. Shifted nodes and entries go to the base class.
 * Entries that only partly overlap the removed region have their anchor and margins cut here. Each
 * entry whose bounds change is logged in ModifiedRegions with its bounds before and after, its
 * hash code and the crossing flag. When saveCellsForRenew is set, the dependent cells of every
 * shifted, shrunk or deleted entry gather in CellsToRenew.
 * StaticReferencesCollection.OnRangeRemove sets Crossing before it hands the modifier to a tree.
 */
using System.Collections.Generic;

using CYMENEX.SyvoRia.Utils.Trees;
using CYMENEX.SyvoRia.Utils.Internal;

namespace CYMENEX.SyvoRia.Model {
    public class RangeRemoveModifierForStaticReferences : DefaultRangeRemoveModifier<ChainPrecedentList> {
        readonly List<ModifiedRegionWrapper> modifiedRegions;    // modified tree entries
        readonly HashSet<ICell> cellsToRenew;
        readonly bool saveCellsForRenew;
        /// <summary>
        /// Not readonly because the owning collection overwrites it before each removal, so every
        /// region logged in that pass carries the crossing mode of the tree being walked.
        /// </summary>
        bool crossing;
        public RangeRemoveModifierForStaticReferences(Axis axis, int shift, RegionBounds removedRegion, bool saveCellsForRenew, bool crossing)
            : base(axis, shift, removedRegion) {
            this.saveCellsForRenew = saveCellsForRenew;
            this.crossing = crossing;
            cellsToRenew = new HashSet<ICell>();
            modifiedRegions = new List<ModifiedRegionWrapper>();
        }
        public List<ModifiedRegionWrapper> ModifiedRegions {
            get { return modifiedRegions; }
        }
        public HashSet<ICell> CellsToRenew {
            get { return cellsToRenew; }
        }
        public bool Crossing {
            get { return crossing; }
            set { crossing = value; }
        }
        /// <summary>
        /// Cells are saved before the base call, and this callback returns true while the
        /// entry-level callbacks return false.
        /// </summary>
        public override bool ProcessShiftedNode(OffsetNode node, ColumnRowIndexes parentAnchorPosition) {
            // save status of cells for renew
            foreach (OffsetEntry<ChainPrecedentList> entry in node.GetAllEntriesEnumerable<ChainPrecedentList>())
                this.SaveCellsForRenew(entry.Value);

            base.ProcessShiftedNode(node, parentAnchorPosition);
            return true;
        }
        public override bool ProcessShiftedEntry(OffsetEntry<ChainPrecedentList> entry, ColumnRowIndexes parentAnchorPosition) {
            SaveCellsForRenew(entry.Value);
            base.ProcessShiftedEntry(entry, parentAnchorPosition);
            return false;
        }
        public override bool ProcessShiftAndResizeEntry(OffsetEntry<ChainPrecedentList> entry, ColumnRowIndexes parentAnchorPosition) {
            SaveCellsForRenew(entry.Value);
            RegionBounds regionBefore = entry.GetRegionBounds(parentAnchorPosition);
            ColumnRowIndexes anchorOffset = new ColumnRowIndexes(0, 0);
            RegionBounds margins = new RegionBounds(0, 0, 0, 0);
            // On X, a removed region starting at or left of the entry moves the anchor column back
            // by the removed width and trims the left margin by the LinearOverlap result. A
            // removed region starting inside the entry keeps the anchor and trims only the right
            // margin. The Y branch does the same with rows, top and bottom.
            if (Axis == Axis.X) {
                if (RemovedRegion.Left <= regionBefore.Left) {
                    anchorOffset.Column = RemovedRegion.Width;
                    margins.Left = LinearOverlap(RemovedRegion.Left, RemovedRegion.Right, regionBefore.Left, regionBefore.Right);
                }
                else {
                    margins.Right = LinearOverlap(RemovedRegion.Left, RemovedRegion.Right, regionBefore.Left, regionBefore.Right);
                }
                entry.AnchorColumnOffset -= anchorOffset.Column;
                entry.LeftMargin -= margins.Left;
                entry.RightMargin -= margins.Right;
            }
            else {
                if (RemovedRegion.Top <= regionBefore.Top) {
                    anchorOffset.Row = RemovedRegion.Height;
                    margins.Top = LinearOverlap(RemovedRegion.Top, RemovedRegion.Bottom, regionBefore.Top, regionBefore.Bottom);
                }
                else {
                    margins.Bottom = LinearOverlap(RemovedRegion.Top, RemovedRegion.Bottom, regionBefore.Top, regionBefore.Bottom);
                }
                entry.AnchorRowOffset -= anchorOffset.Row;
                entry.TopMargin -= margins.Top;
                entry.BottomMargin -= margins.Bottom;
            }
            // Only entries whose bounds really changed are logged, and the entry's hash code lets
            // BeginRestoreModifiedRegions find this same entry again.
            RegionBounds regionAfter = entry.GetRegionBounds(parentAnchorPosition);
            if (regionAfter != regionBefore) {
                modifiedRegions.Add(new ModifiedRegionWrapper(regionBefore, regionAfter, entry.GetHashCode(), crossing));
                SaveCellsForRenew(entry.Value);
            }
            return false;
        }
        public override bool ProcessBrokenEntry(OffsetEntry<ChainPrecedentList> entry, ColumnRowIndexes parentAnchorPosition) {
            RegionBounds regionBefore = entry.GetRegionBounds(parentAnchorPosition);
            if (RemovedRegion.Left <= regionBefore.Left && RemovedRegion.Right >= regionBefore.Right) { // affects to Top or Bottom margins of the entry
                // Example: for an entry covering rows 2..10, removed rows 1..4 end above its
                // bottom, so the top margin drops by 4 - 2 + 1 = 3. Removed rows 8..12 instead
                // take the else branch, and the bottom margin drops by 10 - 8 + 1 = 3.
                if (RemovedRegion.Bottom < regionBefore.Bottom) {
                    int newTopMargin = RemovedRegion.Bottom - regionBefore.Top + 1;
                    entry.TopMargin -= newTopMargin;
                }
                else {
                    int newBottomMargin = regionBefore.Bottom - RemovedRegion.Top + 1;
                    entry.BottomMargin -= newBottomMargin;
                }
            }
            if (RemovedRegion.Top <= regionBefore.Top && RemovedRegion.Bottom >= regionBefore.Bottom) {// affects to Left or Right margins of the entry
                // Example: for an entry covering columns 5..9, removed columns 3..6 take 6 - 5 + 1
                // = 2 off the left margin.
                if (RemovedRegion.Right < regionBefore.Right) {
                    int newLeftMargin = RemovedRegion.Right - regionBefore.Left + 1;
                    entry.LeftMargin -= newLeftMargin;
                }
                else {
                    int newRightMargin = regionBefore.Right - RemovedRegion.Left + 1;
                    entry.RightMargin -= newRightMargin;
                }
            }
            RegionBounds regionAfter = entry.GetRegionBounds(parentAnchorPosition);
            if (regionAfter != regionBefore) {
                modifiedRegions.Add(new ModifiedRegionWrapper(regionBefore, regionAfter, entry.GetHashCode(), crossing));
                SaveCellsForRenew(entry.Value);
            }
            return false;
        }
        /// <summary>
        /// Only saves the cells and returns true; the entry itself is not changed here.
        /// </summary>
        public override bool ProcessDeletedEntry(OffsetEntry<ChainPrecedentList> entry, ColumnRowIndexes parentAnchorPosition) {
            SaveCellsForRenew(entry.Value);
            return true;
        }
        /// <summary>
        /// Each entry is handled with the parent anchor it reports itself, not with the node's
        /// parentAnchorPosition argument.
        /// </summary>
        public override bool ProcessDeletedNode(OffsetNode node, ColumnRowIndexes parentAnchorPosition) {
            foreach (OffsetEntry<ChainPrecedentList> entry in node.GetAllEntriesEnumerable<ChainPrecedentList>())
                ProcessDeletedEntry(entry, entry.GetParentAnchorPosition());
            return true;
        }
        void SaveCellsForRenew(ChainPrecedentList dependentsList) {
            if (saveCellsForRenew) {
                foreach (ICell cell in dependentsList)
                    cellsToRenew.Add(cell);
            }
        }
    }
}
