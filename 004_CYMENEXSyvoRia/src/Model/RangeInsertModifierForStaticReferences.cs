/*
 * Extends the default range-insert modifier for static reference trees so it can collect the cells
 * that depend on entries an insertion changes. For shifted nodes, shifted entries and resized
 * entries, each override first lets the base class update the entry, then saves the entry's
 * dependent cells. Broken entries skip the base call and are only recorded. Cells gather in
 * CellsToRenew only when saveCellsForRenew was set at construction, and every override returns
 * false.
 */
using System.Collections.Generic;

using CYMENEX.SyvoRia.Utils.Trees;
using CYMENEX.SyvoRia.Utils.Internal;

namespace CYMENEX.SyvoRia.Model {
    public class RangeInsertModifierForStaticReferences : DefaultRangeInsertModifier<ChainPrecedentList> {
        readonly HashSet<ICell> cellsToRenew;
        /// <summary>
        /// When false, CellsToRenew stays empty, but the base updates still run in each callback.
        /// </summary>
        readonly bool saveCellsForRenew;
        public RangeInsertModifierForStaticReferences(Axis axis, int shift, bool saveCellsForRenew)
            : base(axis, shift) {
            this.saveCellsForRenew = saveCellsForRenew;
            this.cellsToRenew = new HashSet<ICell>();
        }
        public HashSet<ICell> CellsToRenew {
            get { return cellsToRenew; }
        }
        public override bool ProcessShiftedNode(OffsetNode node, ColumnRowIndexes parentAnchorPosition) {
            base.ProcessShiftedNode(node, parentAnchorPosition);
            foreach (OffsetEntry<ChainPrecedentList> entry in node.GetAllEntriesEnumerable<ChainPrecedentList>())
                this.SaveCellsForRenew(entry.Value);
            return false;
        }
        public override bool ProcessShiftedEntry(OffsetEntry<ChainPrecedentList> entry, ColumnRowIndexes parentAnchorPosition) {
            base.ProcessShiftedEntry(entry, parentAnchorPosition);
            SaveCellsForRenew(entry.Value);
            return false;
        }
        public override bool ProcessResizedEntry(OffsetEntry<ChainPrecedentList> entry, ColumnRowIndexes parentAnchorPosition) {
            base.ProcessResizedEntry(entry, parentAnchorPosition);
            SaveCellsForRenew(entry.Value);
            return false;
        }
        public override bool ProcessBrokenEntry(OffsetEntry<ChainPrecedentList> entry, ColumnRowIndexes parentAnchorPosition) {
            this.SaveCellsForRenew(entry.Value);
            return false;
        }
        /// <summary>
        /// A cell listed by several touched entries is kept once, because the store is a HashSet.
        /// </summary>
        void SaveCellsForRenew(ChainPrecedentList dependentsList) {
            if (saveCellsForRenew) {
                foreach (ICell cell in dependentsList)
                    cellsToRenew.Add(cell);
            }
        }
    }
}
