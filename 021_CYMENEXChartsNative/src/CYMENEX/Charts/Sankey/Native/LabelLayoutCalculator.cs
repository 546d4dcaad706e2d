/*
 * Computes the rectangle for a node's label from the alignment, the measured text size and the
 * node bounds. Width and height of the text are swapped for vertical text. Outside labels are
 * placed right of the node, or left of it for the last node. Inside labels are centered and cut to
 * the node width. The result is clamped to non-negative coordinates.
 */
using CYMENEX.Charts.Native;
using CYMENEX.Charts.Sankey.Native.Enums;
using CYMENEX.Utils;
using System;
using System.Linq;

namespace CYMENEX.Charts.Sankey.Native {
    public static class LabelLayoutCalculator {
        public static DXRectangle CalculateBounds(SankeyLabelAlignmentCore alignment, GRealSize2D textBounds, DXRectangle nodeBounds, int padding, bool isLastNode, bool isVerticalText) {
            int x, y;
            int verTextHeight = (int)(isVerticalText ? textBounds.Height : textBounds.Width);
            int horTextHeight = (int)(isVerticalText ? textBounds.Width : textBounds.Height);
            switch(alignment) {
                case SankeyLabelAlignmentCore.OutsideAuto:
                    if(isLastNode)
                        x = -verTextHeight - padding;
                    else
                        x = nodeBounds.Width + padding;
                    y = Math.Max((nodeBounds.Height - horTextHeight) / 2, 0);
                    break;
                case SankeyLabelAlignmentCore.Inside:
                default:
                    x = Math.Max((nodeBounds.Width - verTextHeight) / 2, 0);
                    y = Math.Max((nodeBounds.Height - horTextHeight) / 2, 0);
                    verTextHeight = Math.Min(verTextHeight, nodeBounds.Width);
                    break;
            }
            // A label taller than its node is centered across it. For node height 20 and label
            // height 30, y starts at 0, drops to -5 and overhangs by 5 on each side, unless the
            // clamp at 32 lifts Top back to 0.
            if(horTextHeight > nodeBounds.Height)
                y -= (horTextHeight - nodeBounds.Height) / 2;

            return new DXRectangle(Math.Max(nodeBounds.Left + x, 0), Math.Max(nodeBounds.Top + y, 0), verTextHeight, horTextHeight);
        }
    }
}
