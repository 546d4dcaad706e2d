/*
 * Builds the lower edges of stacked range strips from a border line held by StackedGeometry.
 * SeriesGeometry stores a series' strips. Through its StackedGeometry, it first makes each strip's
 * bottom the border section beneath it, then splices each strip's top into that border, so a later
 * call on the same StackedGeometry sees these tops as the border. When no border exists yet, a
 * zero baseline is built at the given arguments.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Data;

namespace CYMENEX.Charts.Native{
    public class SeriesGeometry{
        readonly StackedGeometry stackedGeometry;
        readonly ISeries series;
        IList<IGeometryStrip> geometry;
        public IList<IGeometryStrip> Geometry => geometry;

        public SeriesGeometry(StackedGeometry stackedGeometry, ISeries series){
            this.stackedGeometry = stackedGeometry;
            this.series = series;
        }

        /// <summary>
        /// Returns null unless the creator is present and makes a RangeStrip. The baseline uses the
        /// same line type as that range strip's bottom, holds one point (argument, constant) per
        /// argument, and is completed with the default Bezier splitter.
        /// </summary>
        LineStrip CreateConstantStrip(IGeometryStripCreator stripCreator, double constant,
            IList<double> arguments){
            if(stripCreator == null)
                return null;
            var rangeStrip = stripCreator.CreateStrip() as RangeStrip;
            if (rangeStrip == null)
                return null;
            var constantStrip = rangeStrip.BottomStrip.CreateInstance();
            foreach(double argument in arguments)
                constantStrip.Add(new GRealPoint2D(argument, constant));
            constantStrip.CompleteFilling(null, DefaultBezierSplitter.Instance);
            return constantStrip;
        }
        /// <summary>
        /// The two loops must stay separate: every bottom is cut from the border before any top is
        /// spliced in, so all strips of this call rest on the earlier border. Each element is cast
        /// to RangeStrip, which throws for other strip types.
        /// </summary>
        public void SetGeometry(IList<IGeometryStrip> geometry, IList<double> arguments){
            this.geometry = geometry;
            LineStrip borderStrip = stackedGeometry.BorderStrip;
            if (borderStrip == null){
                // If the view is not an IGeometryStripCreator or makes no RangeStrip, the border
                // stays null and the geometry is stored unchanged.
                borderStrip = CreateConstantStrip(series.SeriesView as IGeometryStripCreator, 0.0, arguments);
                stackedGeometry.BorderStrip = borderStrip;
            }
            if (borderStrip != null && borderStrip.Count > 0){
                foreach (RangeStrip rangeStrip in geometry)
                    stackedGeometry.UpdateBottomSegment(rangeStrip);
                foreach (RangeStrip rangeStrip in geometry)
                    stackedGeometry.ModifyBorderStrip(rangeStrip);
            }
        }
    }

    public class StackedGeometry{
        LineStrip borderStrip;

        public LineStrip BorderStrip{
            get => borderStrip;
            set => borderStrip = value;
        }
        /// <summary>
        /// Finds the border indices whose X exactly equals the first and last X of the strip's top,
        /// assuming ascending border X and stopping once X passes max. For example, border Xs
        /// 0,1,2,3,4 and top Xs 1 to 3 give minPos 1 and maxPos 3. If either end is missing, or the
        /// top spans one X, the bottom is left as it was.
        /// </summary>
        public void UpdateBottomSegment(RangeStrip strip){
            int count = strip.Count;
            if (count == 0)
                return;
            double min = strip.TopStrip[0].X;
            double max = strip.TopStrip[count - 1].X;

            if (max == min)
                return;

            int minPos = -1;
            int maxPos = -1;
            for (int i = 0; i < borderStrip.Count; i++){
                GRealPoint2D pt = borderStrip[i];
                if(minPos == -1 && pt.X == min)
                    minPos = i;
                if (pt.X > max)
                    break;
                if (pt.X == max)
                    maxPos = i;
            }

            if (minPos >= 0 && maxPos - minPos > 0)
                strip.BottomStrip = borderStrip.ExtractSubStrip(minPos, maxPos);
        }

        /// <summary>
        /// Example: with border Xs 0,1,2,3,4 and top Xs 1,2,3, the border neither starts at 1 nor
        /// ends at 3. The top copy is therefore extended with the border points at X 1 and X 3.
        /// Start is 1, the loop stops at end 4, and border indices 1 to 3 are replaced, giving Xs
        /// 0,1,1,2,3,3,4.
        /// </summary>
        public void ModifyBorderStrip(RangeStrip strip){
            LineStrip topStrip = strip.TopStrip;
            if (topStrip.Count < 2 || borderStrip.Count < 2)
                return;
            double x1 = topStrip[0].X;
            double x2 = topStrip[topStrip.Count - 1].X;
            double startBorderStrip = borderStrip[0].X;
            double endBorderStrip = borderStrip[borderStrip.Count - 1].X;
            var topSubstrip = topStrip.ExtractSubStrip(0, topStrip.Count - 1);
            // Nothing is added at an end when no border X equals that end's X exactly.
            if (startBorderStrip != x1){
                for (int i = 0; i < borderStrip.Count; i++){
                    GRealPoint2D pt = borderStrip[i];
                    if (pt.X == x1){
                        topSubstrip.Extend(pt, true);
                        break;
                    }
                }
            }
            if (endBorderStrip != x2){
                for (int i = borderStrip.Count - 1; i >= 0; i--){
                    GRealPoint2D pt = borderStrip[i];
                    if (pt.X == x2){
                        topSubstrip.Extend(pt, false);
                        break;
                    }
                }
            }
            // start is the first border index with X at or above x1. end stops at the first later
            // index with X above x2, or at Count, so end - 1 is the last replaced index. If every
            // border X is below x1, nothing is substituted.
            int start = -1;
            int end;
            for (end = 0; end < borderStrip.Count; end++){
                GRealPoint2D pt = borderStrip[end];
                if (pt.X < x1)
                    continue;
                if (start < 0)
                    start = end;
                else if (pt.X > x2)
                    break;
            }
            if (start >= 0)
                borderStrip.Substitute(start, end - 1, topSubstrip);
        }
    }
}
