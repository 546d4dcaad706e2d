/*
 * Positions axis labels relative to their tick point by setting each label's Offset. The shift is
 * half the label's size along the axis direction, plus extra spacing in some modes. Each of the
 * three static methods handles one layout case: alignment, zero mode and center mode. The axis
 * orientation and the "outside" flags choose the sign of the shift. Nothing is shared between
 * calls, and each call overwrites the Offset it sets.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public static class AxisLabelOffsetCalculator
    {
        public static void CorrectLabelWithAlignment(List<IAxisLabelLayout> labels, IAxisData axis, AxisLabelAlignmentCore labelAlignment)
        {
            // Default alignment leaves existing offsets untouched. Example: a horizontal axis
            // label 15 wide gets Ceiling(7.5) = 8, so Near gives X = -8 and Far gives X = +8. On a
            // vertical axis the signs flip, so Far gives Y = -8.
            if (labelAlignment != AxisLabelAlignmentCore.Default)
            {
                var isFar = labelAlignment == AxisLabelAlignmentCore.Far;
                var vertical = axis.IsVertical;
                foreach (var label in labels)
                {
                    var size = label.Size;
                    if (vertical)
                        label.Offset =
                            new GRealPoint2D(0, (int)Math.Ceiling(size.Height / 2) * (isFar ? -1 : 1));
                    else
                        label.Offset =
                            new GRealPoint2D((int)Math.Ceiling(size.Width / 2) * (isFar ? 1 : -1), 0);
                }
            }
        }

        public static void CorrectLabelForZeroMode(IAxisLabelLayout labelX, IAxisLabelLayout labelY, IAxisData axisX, IAxisData axisY, int axisYThickness, ITickmarksOwner axisYTickmarks, double indentToAxis, bool labelsYOutside, bool intersectionIsVisible)
        {
            // The value-axis label is hidden unconditionally, whatever happens to labelX below.
            if (labelY != null)
                labelY.Visible = false; // zero mode -> there are not more labels for value axis

            if (labelX != null)
            {
                // axisYTickmarks is dereferenced only when the intersection is visible, so it must
                // be non-null in that case.
                if (!intersectionIsVisible)
                    labelX.Visible = false;
                else
                {
                    // The gap starts at the Y axis thickness and adds the longer visible tickmark.
                    // It then adds the indent only when Y labels are shown. Example: thickness 1,
                    // major 5 and minor 3 both visible, indent 2 gives 1 + 5 + 2 = 8.
                    var offset = (double)axisYThickness;
                    if (axisYTickmarks.TickmarksVisible || axisYTickmarks.TickmarksMinorVisible)
                        offset += Math.Max(
                            axisYTickmarks.TickmarksVisible ? axisYTickmarks.TickmarksLength : 0,
                            axisYTickmarks.TickmarksMinorVisible ? axisYTickmarks.TickmarksMinorLength : 0);
                    if (axisY.ShowLabels)
                        offset += indentToAxis;
                    // For a horizontal label 20 wide with labelsYOutside, X = -(StrongRound(10) +
                    // 8).
                    if (axisX.IsVertical)
                        labelX.Offset = new GRealPoint2D(0, (GeometricUtils.StrongRound(labelX.Size.Height / 2) + offset) * (labelsYOutside ? 1 : -1));
                    else
                        labelX.Offset = new GRealPoint2D((GeometricUtils.StrongRound(labelX.Size.Width / 2) + offset) * (labelsYOutside ? -1 : 1), 0);
                }
            }
        }

        public static void CorrectSpecialLabelForCenterMode(IAxisLabelLayout labelX, IAxisLabelLayout labelY, IAxisData axisX, IAxisData axisY, bool labelsXOutside, bool labelsYOutside, double indentToAxis)
        {
            if (labelY != null)
            {
                // Only indentToAxis is added here. Each label's sign comes from the other axis's
                // outside flag, and vertical and horizontal axes use opposite signs.
                if (axisY.IsVertical)
                    labelY.Offset = new GRealPoint2D(0, (GeometricUtils.StrongRound(labelY.Size.Height / 2) + indentToAxis) * (labelsXOutside ? -1 : 1));
                else
                    labelY.Offset = new GRealPoint2D((GeometricUtils.StrongRound(labelY.Size.Width / 2) + indentToAxis) * (labelsXOutside ? 1 : -1), 0);
            }

            if (labelX != null)
            {
                if (axisX.IsVertical)
                    labelX.Offset = new GRealPoint2D(0, (GeometricUtils.StrongRound(labelX.Size.Height / 2) + indentToAxis) * (labelsYOutside ? -1 : 1));
                else
                    labelX.Offset = new GRealPoint2D((GeometricUtils.StrongRound(labelX.Size.Width / 2) + indentToAxis) * (labelsYOutside ? 1 : -1), 0);
            }
        }
    }
}
