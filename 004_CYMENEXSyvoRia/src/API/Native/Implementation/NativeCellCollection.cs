/*
 * Wraps a cell range, and its string indexer finds a cell by position text through the owning
 * worksheet's GetCell. The lookup does not check the position against this range's bounds.
 */
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    internal class NativeCellCollection : NativeRange, CYMENEX.Spreadsheet.CellCollection
    {
        public NativeCellCollection(CYMENEX.SyvoRia.Model.CellRange range, NativeWorksheet nativeWorksheet) : base(range, nativeWorksheet)
        {
        }

        public CYMENEX.Spreadsheet.Cell this[string position]
        {
            get { NativeCell nativeCell = (Worksheet as NativeWorksheet).GetCell(position);
                return nativeCell;
            }
        }
    }
}
