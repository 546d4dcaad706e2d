/*
 * Provides a key for grouping refined series by the axis their view uses for a given axis group.
 * The key holds that axis data; when the view is not an IXYSeriesView it holds null and is then a
 * plain series group key. Equality and the == and != operators compare the held axis data by
 * reference. Keys with null axis data are equal only to themselves.
 */
using CYMENEX.Utils;
namespace CYMENEX.Charts.Native
{
    public class RefinedSeriesGroupKey
    {
        readonly IAxisData axisData;

        /// <summary>
        /// Delegates to object.Equals, which handles nulls and then calls the overridden Equals.
        /// </summary>
        public static bool operator ==(RefinedSeriesGroupKey a, RefinedSeriesGroupKey b)
        {
            return object.Equals(a, b);
        }
        public static bool operator !=(RefinedSeriesGroupKey a, RefinedSeriesGroupKey b)
        {
            return !object.Equals(a, b);
        }

        public IAxisData AxisData { get { return axisData; } }

        public bool IsSeriesGroupKey { get { return axisData == null; } }

        public RefinedSeriesGroupKey(RefinedSeries series, AxisGroup axisGroup)
        {
            // A view that is not an IXYSeriesView gives null here, so the key gets no axis data.
            var view = series.SeriesView as IXYSeriesView;
            axisData = GetAxisByGroup(view, axisGroup);
        }

        IAxisData GetAxisByGroup(IXYSeriesView view, AxisGroup axisGroup)
        {
            if (view == null)
                return null;

            // ArgumentX maps to the X axis and ArgumentY to the Z axis; any other group falls
            // through to the Y axis.
            if (axisGroup == AxisGroup.ArgumentX)
                return view.AxisXData;
            if (axisGroup == AxisGroup.ArgumentY)
                return view.AxisZData;
            return view.AxisYData;
        }

        public RefinedSeriesGroupKey(IAxisData axisData)
        {
            this.axisData = axisData;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as RefinedSeriesGroupKey);
        }

        public override int GetHashCode()
        {
            // Keys with the same axis data hash alike, matching Equals.
            return HashCodeHelper.CalculateGeneric(axisData);
        }

        public bool Equals(RefinedSeriesGroupKey key)
        {
            if (key == null)
                return false;
            // Axis data is compared by reference because it is typed as an interface. Without axis
            // data, base.Equals is reference equality, so two distinct keys with null axis data
            // are never equal.
            return axisData != null ? axisData == key.axisData : base.Equals(key);

        }
    }
}
