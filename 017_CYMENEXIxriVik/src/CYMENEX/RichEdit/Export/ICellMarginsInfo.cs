/*
 * Declares resettable cell margins as four width-unit values, one per side, each marked UseCopier.
 */
using CYMENEX.RichEdit.Export.Infrastructure;

namespace CYMENEX.RichEdit.Export {

    public interface ICellMarginsInfo : IResettable {
        [UseCopier]
        IWidthUnitInfo Top { get; }
        [UseCopier]
        IWidthUnitInfo Left { get; }
        [UseCopier]
        IWidthUnitInfo Right { get; }
        [UseCopier]
        IWidthUnitInfo Bottom { get; }
    }
}
