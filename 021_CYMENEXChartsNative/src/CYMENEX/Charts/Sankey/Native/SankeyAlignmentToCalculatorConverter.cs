using CYMENEX.Charts.Native;
using CYMENEX.Charts.Sankey.Native.Core;
using CYMENEX.Charts.Sankey.Native.Enums;
using System;

namespace CYMENEX.Charts.Sankey.Native {
    public static class SankeyAlignmentToCalculatorConverter {
        public static ISankeyAlignmentCalculator Convert(SankeyNodeAlignmentCore nodeAlignment) {
            switch(nodeAlignment) {
                case SankeyNodeAlignmentCore.Center: return new SankeyCenterAlignmentCalculator();
                // Near maps to no calculator and falls through to return null, as does any value
                // not listed; callers must handle a null result.
                case SankeyNodeAlignmentCore.Near: break;
                // Far alignment is served by the bottom alignment calculator.
                case SankeyNodeAlignmentCore.Far: return new SankeyBottomAlignmentCalculator();
            }
            return null;
        }
    }
}
