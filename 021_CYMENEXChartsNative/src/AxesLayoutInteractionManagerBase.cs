/*
 * Coordinates axis label layout between the primary X and Y axes. Intersection values come from
 * the subclass and are cached lazily. When labels are laid out, the X pass stores its label
 * layout, side and overlap resolver. The later Y pass uses them to correct both label sets through
 * AxisLabelOffsetCalculator, in zero mode or center mode, and then thins out overlapping labels.
 * Label bounds added with CacheAxisLabelBounds act as thin-out regions for every resolver passed
 * in, until ClearAxesLabelBounds empties the list.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public abstract class AxesLayoutInteractionManagerBase {
        readonly IAxisData primaryAxisX;
        readonly IAxisData primaryAxisY;
        /// <summary>
        /// Chooses between the zero-mode and the center-mode correction on the Y pass.
        /// </summary>
        readonly bool isZeroMode;

        /// <summary>
        /// These stay null until the subclass returns a valid value. Once set, they are only ever
        /// returned and are never recomputed here.
        /// </summary>
        double? intersectionValueX;
        double? intersectionValueY;
        /// <summary>
        /// Written during the X pass and read during the Y pass. If Y is processed first, the
        /// correction receives null.
        /// </summary>
        IAxisLabelLayout intersectionLabelLayoutX;
        AxisLabelOverlappingResolver axisXOverlappingResolver;

        protected abstract double? GetIntersectionValueX();
        protected abstract double? GetIntersectionValueY();

        protected IAxisData PrimaryAxisX { get { return primaryAxisX; } }
        protected IAxisData PrimaryAxisY { get { return primaryAxisY; } }

        /// <summary>
        /// Bounds of labels drawn inside the axes. Each one is handed to every resolver as an area
        /// that labels must be thinned out of.
        /// </summary>
        readonly List<GRealRect2D> insideAxesLabelBounds = new List<GRealRect2D>();

        /// <summary>
        /// Defaults to true, so a Y pass that runs without a prior X pass treats the X labels as
        /// outside.
        /// </summary>
        bool labelXIsOutside = true;

        protected AxesLayoutInteractionManagerBase(IAxisData axisX, IAxisData axisY, bool isZeroMode) {
            this.primaryAxisX = axisX;
            this.primaryAxisY = axisY;
            this.isZeroMode = isZeroMode;
        }

        /// <summary>
        /// Uses reference comparison, so only the exact axis instances given to the constructor
        /// count as primary.
        /// </summary>
        bool IsPrimaryAxis(IAxisData axis) { return axis == primaryAxisX || axis == primaryAxisY;}

        /// <summary>
        /// On the X axis pass, this only records state and re-thins the X labels. On the Y axis
        /// pass, it corrects the stored X layout together with the Y layout. It then re-thins the Y
        /// resolver, and the X resolver as well, because the correction can move the X labels. Any
        /// axis, primary or not, is finally thinned against every cached inside-label bound.
        /// </summary>
        protected void ProcessIntersectionLabelLayout(IAxisData axis, IAxisLabelLayout intersectionLabelLayout, AxisLabelOverlappingResolver overlappingResolver, bool outsideLabels, int axisThickness, ITickmarksOwner tickmarks, double indentToAxis)
        {
            if (IsPrimaryAxis(axis))
            {
                if (axis == primaryAxisX)
                {
                    intersectionLabelLayoutX = intersectionLabelLayout;
                    labelXIsOutside = outsideLabels;
                    axisXOverlappingResolver = overlappingResolver;
                }
                else
                {
                    // Zero mode passes 0 and true as fixed arguments. Center mode needs the X side
                    // recorded earlier plus indentToAxis.
                    if (isZeroMode)
                        AxisLabelOffsetCalculator.CorrectLabelForZeroMode(intersectionLabelLayoutX, intersectionLabelLayout, primaryAxisX, primaryAxisY, axisThickness, tickmarks, 0, outsideLabels, true);
                    else
                        AxisLabelOffsetCalculator.CorrectSpecialLabelForCenterMode(intersectionLabelLayoutX, intersectionLabelLayout, primaryAxisX, primaryAxisY, labelXIsOutside, outsideLabels, indentToAxis);
                    if (overlappingResolver != null)
                        overlappingResolver.ProcessLabelsThinOut(GRealRect2D.Empty);
                }
                // Runs on both primary passes. On the Y pass it re-evaluates X labels that were
                // shifted by the correction above.
                if (axisXOverlappingResolver != null)
                    axisXOverlappingResolver.ProcessLabelsThinOut(GRealRect2D.Empty);
            }
            // Applies to non-primary axes as well, and does nothing when the list is empty.
            if (overlappingResolver != null)
                foreach (GRealRect2D labelBounds in insideAxesLabelBounds)
                    overlappingResolver.ProcessLabelsThinOut(labelBounds);
        }

        /// <summary>
        /// Returns null for any axis other than the two primary axes. A value that is missing or
        /// fails GeometricUtils.IsValidDouble is not cached, so the subclass is asked again on the
        /// next call.
        /// </summary>
        protected double? GetIntersectionInternalValue(IAxisData axis) {
            if (IsPrimaryAxis(axis)) {
                if (axis == primaryAxisX) {
                    if (!intersectionValueX.HasValue) {
                        double? value = GetIntersectionValueX();
                        if (value.HasValue && GeometricUtils.IsValidDouble(value.Value))
                            intersectionValueX = value.Value;
                    }
                    return intersectionValueX;
                }
                else {
                    if (!intersectionValueY.HasValue) {
                        double? value = GetIntersectionValueY();
                        if (value.HasValue && GeometricUtils.IsValidDouble(value.Value))
                            intersectionValueY = value.Value;
                    }
                    return intersectionValueY;
                }
            }
            return null;
        }

        protected void CacheAxisLabelBounds(GRealRect2D bounds) {
            // Empty rectangles are skipped, so they never become thin-out regions.
            if (!bounds.IsEmpty)
                insideAxesLabelBounds.Add(bounds);
        }

        protected void ClearAxesLabelBounds() {
            insideAxesLabelBounds.Clear();
        }
    }
}
