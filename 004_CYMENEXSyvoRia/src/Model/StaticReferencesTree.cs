/*
 * Adds two dependents queries to the offset R-tree. For a cell, it returns every cell listed in an
 * entry whose region contains that cell; for a range, it returns every entry list touching the
 * range, added whole. StaticReferencesWithCrossingTree overrides both.
 */
using System.Collections.Generic;
using System.Collections;
using CYMENEX.Drawing;
using CYMENEX.Office.Utils.Internal;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Utils.Trees;
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model {
    public class StaticReferencesTree : OffsetRTree2D<ChainPrecedentList> {
        public virtual void GetDependents(CellKey cellKey, ICollection<ICell> dependents) {
            // A cell listed by several matching entries is added once per entry unless the
            // collection passed in removes duplicates.
            foreach (ChainPrecedentList precList in SearchAllEnumerable(new Rectangle(cellKey.ColumnIndex, cellKey.RowIndex, 1, 1), IntersectionCheckResult.MatchContains)) {
                foreach (ICell cell in precList)
                    dependents.Add(cell);
            }
        }
        public virtual void GetDependents(CellRange range, ICollection<IChainPrecedent> dependents) {
            foreach (ChainPrecedentList precList in SearchAllEnumerable(new Rectangle(range), IntersectionCheckResult.Contacts))
                dependents.Add(precList);
        }
    }
}
