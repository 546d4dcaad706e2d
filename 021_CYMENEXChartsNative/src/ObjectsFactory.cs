/*
 * Creates chart point objects and keeps a pool of crosshair data lists for reuse. Default creates
 * one shared instance on first access. The RefinedPoint overloads forward to the matching
 * constructors. Crosshair lists are taken with CreateCrosshairDataList and handed back with Free,
 * while Dispose empties the pool.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public class ObjectsFactory : IDisposable {
        static ObjectsFactory instance = null;
        public static ObjectsFactory Default {
            get {
                if (instance == null)
                    instance = new ObjectsFactory();
                return instance;
            }
        }

        /// <summary>
        /// Holds lists returned through Free, which CreateCrosshairDataList reuses last in, first
        /// out.
        /// </summary>
        readonly Stack<CrosshairDataList> crosshairDataListInstances;
        readonly object lockObj = new object();
        internal ObjectsFactory() {
            crosshairDataListInstances = new Stack<CrosshairDataList>();
        }
        public CrosshairDataList CreateCrosshairDataList() {
            // A pooled list is reused when one is available; Free has already emptied it.
            if (crosshairDataListInstances.Count > 0)
                return crosshairDataListInstances.Pop();
            return new CrosshairDataList();
        }
        public LineStrip CreateLineStrip() {
            return new LineStrip();
        }

        public RefinedPoint Create() {
            return new RefinedPoint();
        }
        /// <summary>
        /// If the series point is already a RefinedPoint, the same object is returned instead of
        /// being wrapped.
        /// </summary>
        public RefinedPoint Create(ISeriesPoint point) {
            RefinedPoint rp = point as RefinedPoint;
            return rp ?? new RefinedPoint(point);
        }
        public RefinedPoint Create(double argument, double value) {
            return new RefinedPoint(argument, value);
        }
        public RefinedPoint Create(ISeriesPoint point, double argument, double value) {
            return new RefinedPoint(point, argument, value);
        }
        public RefinedPoint Create(ISeriesPoint point, double argument, IList<double> values) {
            return new RefinedPoint(point, argument, values);
        }
        public RefinedPoint Create(ISeriesPoint point, double argument, IList<double> values, CorePointState state) {
            return new RefinedPoint(point, argument, values, state);
        }
        public RefinedPoint Create(ISeriesPoint point, double argumentX, double argumentY, IList<double> values) {
            return new RefinedPoint(point, argumentX, argumentY, values);
        }
        public RefinedPoint Create(ISeriesPoint point, double argument, IList<double> values, IList<double> errorBarsValues) {
            return new RefinedPoint(point, argument, values, errorBarsValues);
        }
        public RefinedPoint Create(ISeriesPoint point, double argumentX, double argumentY, IList<double> values, CorePointState state) {
            return new RefinedPoint(point, argumentX, argumentY, values, state);
        }
        public RefinedPoint Create(ISeriesPoint point, double argument, IList<double> values, IList<double> errorBarsValues, CorePointState state) {
            return new RefinedPoint(point, argument, values, errorBarsValues, state);
        }
        /// <summary>
        /// Keeps the source point's series point and Tag but takes the new argument and values.
        /// </summary>
        public RefinedPoint CreateFromRefined(RefinedPoint point, double argument, IList<double> values) {
            return new RefinedPoint(point.SeriesPoint, argument, values, point.Tag);
        }

        public void Dispose() {
            lock (lockObj) {
                crosshairDataListInstances.Clear();
            }
        }

        public void Free(CrosshairDataList cdl) {
            // A null list is ignored; otherwise the list is pooled and emptied, so the caller must
            // not keep using it afterwards.
            if (cdl == null) return;
            crosshairDataListInstances.Push(cdl);
            cdl.Clear();
        }
    }

}
