/*
 * Wraps a two-dimensional R-tree of cell rectangles whose values are ChainPrecedentList objects.
 * It converts cells, ranges and rectangles into tree searches. A cell query uses a 1x1 rectangle
 * with MatchContains and lets each found list add its dependents for that cell. Range and
 * rectangle queries use Contacts and return the lists themselves.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model
{
    public class SharedAndArrayFormulaReferencesTree : RTree2D<ChainPrecedentList>
    {
        public void Insert(Rectangle region, ChainPrecedentList value)
        {
            // The tree takes column, row, width and height in that order.
            Insert(region.ColumnIndex, region.RowIndex, region.Width, region.Height, value);
        }

        public void GetDependents(CellKey cellKey, ICollection<ICell> dependents)
        {
            foreach (IChainPrecedent chainPrecedent in SearchAllEnumerable(new Rectangle(cellKey.ColumnIndex, cellKey.RowIndex, 1, 1), IntersectionCheckResult.MatchContains))
            {
                // Each matching list adds its items for this cell key to the caller's collection,
                // which is never cleared here.
                chainPrecedent.AddItemsTo(dependents, cellKey, null);
            }
        }

        public void GetDependents(CellRange range, ICollection<IChainPrecedent> dependents)
        {
            GetDependents(new Rectangle(range), dependents);
        }

        public void GetDependents(Rectangle rectangle, ICollection<IChainPrecedent> dependents)
        {
            // Uses Contacts rather than the MatchContains mode used for single cells, and adds
            // each found list whole.
            foreach (ChainPrecedentList sharedFormula in SearchAllEnumerable(rectangle, IntersectionCheckResult.Contacts))
                dependents.Add(sharedFormula);
        }
    }
}
