/*
 * Exposes a chart drawing as a picture format and adds access to the external chart and worksheet
 * objects supplied by the model chart, both typed only as object.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeChartFormat
	internal class NativeChartFormat : NativePictureFormat, ChartFormat {
		public NativeChartFormat(ModelChart chart) : base(chart) {
		}
		ModelChart ModelObject { get { return (ModelChart)base.ModelObject; } }
		public object Chart { get { return ModelObject.GetExternalChart(); } }
		public object Worksheet { get { return ModelObject.GetExternalWorksheet(); } }
	}
	#endregion
}
