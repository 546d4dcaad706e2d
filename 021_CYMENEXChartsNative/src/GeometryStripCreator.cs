/*
 * Turns a series' refined points into geometry strips for line-like series. CreateStrip produces
 * an empty strip of the subclass's type. AddStripElement appends the point at a given index and
 * returns the strip to keep filling. CompleteFillingStrip finalizes a strip and appends it to the
 * output list. The base class supplies default visible-range lookups and rejects empty points;
 * subclasses choose the strip type and which point value becomes the Y coordinate.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native{
    public abstract class GeometryStripCreator{
        protected internal abstract bool Closed { get; }
        protected internal abstract bool ShouldAddEmptyStrip { get; }
#pragma warning disable 3008
        protected internal virtual bool FilteringPointsSupported => true;
#pragma warning restore 3008
#pragma warning disable 3008
        protected internal virtual int StripMaxCapacity => 0;
#pragma warning restore 3008
#pragma warning disable 3008
        protected internal virtual bool HasStripMaxCapacityLimit => false;
#pragma warning restore 3008

        /// <summary>
        /// The subclass's parameterless CreateStrip decides the strip type; this overload only
        /// copies the given style into the new strip's Style.
        /// </summary>
        protected internal IGeometryStrip CreateStrip(GeometryStripStyle style){
            IGeometryStrip strip = CreateStrip();
            strip.Style.Assign(style);
            return strip;
        }
        protected internal abstract IGeometryStrip CreateStrip();
        internal abstract IGeometryStrip AddStripElement(IList<RefinedPoint> points, int index,
            IGeometryStrip strip, List<IGeometryStrip> strips);
#pragma warning disable 3008
        /// <summary>
        /// Both visible-range lookups delegate to the refined series and pass true.
        /// </summary>
        protected internal virtual int GetMinVisiblePointIndex(IRefinedSeries refinedSeries){
            return refinedSeries.GetMinVisiblePointIndex(true);
        }
#pragma warning restore 3008
#pragma warning disable 3008
        protected internal virtual int GetMaxVisiblePointIndex(IRefinedSeries refinedSeries,
            IList<RefinedPoint> points){
            return refinedSeries.GetMaxVisiblePointIndex(true);
        }
#pragma warning restore 3008
#pragma warning disable 3008
        /// <summary>
        /// Reads the last point, so the strip must be a LineStrip holding at least one point; any
        /// other strip type fails the cast.
        /// </summary>
        protected internal virtual GRealPoint2D GetPreviousPoint(IGeometryStrip strip){
            LineStrip lineStrip = (LineStrip)strip;
            return lineStrip[lineStrip.Count - 1];
        }
#pragma warning restore 3008
        /// <summary>
        /// Completion happens before the strip joins strips, with null for both CompleteFilling
        /// arguments.
        /// </summary>
        internal virtual void CompleteFillingStrip(IList<RefinedPoint> points, List<IGeometryStrip> strips,
            IGeometryStrip currentStrip){
            currentStrip.CompleteFilling(null, null);
            strips.Add(currentStrip);
        }
        /// <summary>
        /// Empty points are rejected by default, and subclasses may override this test.
        /// </summary>
        internal virtual bool CanProcessPoint(RefinedPoint point){
            return !point.IsEmpty;
        }
    }

    public class LineGeometryStripCreator : GeometryStripCreator{
        readonly bool closed;
        readonly bool shouldAddEmptyStrip;

        protected internal override bool Closed => closed;
        protected internal override bool ShouldAddEmptyStrip => shouldAddEmptyStrip;
#pragma warning disable 3008
        /// <summary>
        /// Point filtering is offered only for open strips.
        /// </summary>
        protected internal override bool FilteringPointsSupported => !closed;
#pragma warning restore 3008
#pragma warning disable 3010, 3008
        /// <summary>
        /// Gives the Y coordinate of a point; the base reads IValuePoint.Value, so points must
        /// implement IValuePoint, and the stacked creators below substitute MaxValue.
        /// </summary>
        protected virtual double GetActualValue(RefinedPoint refinedPoint){
            return ((IValuePoint)refinedPoint).Value;
        }
#pragma warning restore 3010, 3008
#pragma warning disable 3010, 3008
        protected virtual double GetPointMinValue(RefinedPoint refinedPoint){
            return 0.0;
        }
#pragma warning restore 3010, 3008

        /// <summary>
        /// shouldAddEmptyStrip defaults to true here, while StackedLineGeometryStripCreator
        /// defaults it to false and always passes false for closed.
        /// </summary>
        public LineGeometryStripCreator(bool closed, bool shouldAddEmptyStrip = true){
            this.closed = closed;
            this.shouldAddEmptyStrip = shouldAddEmptyStrip;
        }
        /// <summary>
        /// Asks the splitter for colored pieces for the point at index, valuing points through
        /// GetActualValue. With no pieces, the point is simply appended. If the strip is still
        /// empty, it takes the style of the last piece and then receives the point. Otherwise the
        /// pieces go to ProcessIntervalsStrip, whose result is returned.
        /// </summary>
        protected IGeometryStrip ProcessSplitStrip(IStripSplitter stripSplitter, IList<RefinedPoint> points, int index,
            IGeometryStrip strip, List<IGeometryStrip> strips){
            var colorStripInfos = stripSplitter.SplitStrip(points, index, strip, rPoint => GetActualValue(rPoint));
            if (colorStripInfos == null || colorStripInfos.Count == 0)
                return AddStripElementCore(points, index, strip);
            if (strip.Count == 0){
                strip.Style.Assign(colorStripInfos.Last().Style);
                return AddStripElementCore(points, index, strip);
            }
            return ProcessIntervalsStrip(strip, strips, points, index, colorStripInfos);
        }
#pragma warning disable 3010, 3008
        /// <summary>
        /// Returns null in this class, so ProcessSplitStrip yields null for a non-empty strip with
        /// color pieces unless this is overridden.
        /// </summary>
        protected virtual IGeometryStrip ProcessIntervalsStrip(IGeometryStrip strip, List<IGeometryStrip> strips,
            IList<RefinedPoint> points, int index, List<ColoredStripInfo> coloredStripInfos){
            return null;
        }
#pragma warning restore 3010, 3008
#pragma warning disable 3010, 3008
        /// <summary>
        /// Appends (Argument, GetActualValue) to the strip, which must be a LineStrip, and returns
        /// the same strip so filling continues on it.
        /// </summary>
        protected virtual IGeometryStrip AddStripElementCore(IList<RefinedPoint> points, int index,
            IGeometryStrip strip){
            var currentPoint = points[index];
            ((LineStrip)strip).Add(new GRealPoint2D(currentPoint.Argument, GetActualValue(currentPoint)));
            return strip;
        }
#pragma warning restore 3010, 3008
        /// <summary>
        /// No splitting happens here: every point goes straight to AddStripElementCore.
        /// </summary>
        internal override IGeometryStrip AddStripElement(IList<RefinedPoint> points, int index,
            IGeometryStrip strip, List<IGeometryStrip> strips){
            return AddStripElementCore(points, index, strip);
        }

        protected internal override IGeometryStrip CreateStrip(){
            return new LineStrip();
        }
    }

    public class MeanLineGeometryStripCreator : GeometryStripCreator{
#pragma warning disable 3008
        /// <summary>
        /// Mean lines are never closed and never add an empty strip.
        /// </summary>
        protected internal override bool Closed => false;
#pragma warning restore 3008
#pragma warning disable 3008
        protected internal override bool ShouldAddEmptyStrip => false;
#pragma warning restore 3008

        /// <summary>
        /// Each mean marker sits at Argument + Offset with Mean as Y, and FixedOffset is passed
        /// along; points must be IBoxPlotPoint and the strip a BoxPlotMeanLineStrip, as CreateStrip
        /// returns.
        /// </summary>
        internal override IGeometryStrip AddStripElement(IList<RefinedPoint> points, int index,
            IGeometryStrip strip, List<IGeometryStrip> strips){
            var point = (IBoxPlotPoint)points[index];
            ((BoxPlotMeanLineStrip)strip).Add(point.Argument + point.Offset, point.Mean, point.FixedOffset);
            return strip;
        }

        protected internal override IGeometryStrip CreateStrip(){
            return new BoxPlotMeanLineStrip();
        }
    }

    public class StackedLineGeometryStripCreator : LineGeometryStripCreator{
#pragma warning disable 3010, 3008
        /// <summary>
        /// Uses the stacked point's MaxValue in place of IValuePoint.Value.
        /// </summary>
        protected override double GetActualValue(RefinedPoint refinedPoint){
            return ((IStackedPoint)refinedPoint).MaxValue;
        }
#pragma warning restore 3010, 3008
        /// <summary>
        /// Stacked lines are always open and, by default, add no empty strip.
        /// </summary>
        public StackedLineGeometryStripCreator(bool shouldAddEmptyStrip = false) : base(false, shouldAddEmptyStrip){
        }
    }

    public class StackedLineGeometrySplittedStripCreator : LineGeometrySplittedStripCreator{
#pragma warning disable 3010, 3008
        protected override double GetActualValue(RefinedPoint refinedPoint){
            return ((IStackedPoint)refinedPoint).MaxValue;
        }
#pragma warning restore 3010, 3008
        /// <summary>
        /// Passes the splitter through with closed fixed to false.
        /// </summary>
        public StackedLineGeometrySplittedStripCreator(IStripSplitter stripSplitter, bool shouldAddEmptyStrip) : base(stripSplitter, false, shouldAddEmptyStrip){
        }
    }
}
