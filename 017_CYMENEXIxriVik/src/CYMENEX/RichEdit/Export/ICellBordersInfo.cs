/*
 * Declares cell borders that extend the table border set with two diagonal borders, both marked
 * UseCopier.
 */
using CYMENEX.RichEdit.Export.Infrastructure;

namespace CYMENEX.RichEdit.Export {
    public interface ICellBordersInfo : ITableBordersInfo, IResettable {
        [UseCopier]
        IBorderInfo TopLeftDiagonalBorder { get; }
        [UseCopier]
        IBorderInfo TopRightDiagonalBorder { get; }
    }
}
