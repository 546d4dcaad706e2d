/*
 * Wraps a KnownDate chart element as a designer model, exposing its Date for editing through the
 * base named-element model.
 */
namespace CYMENEX.XtraCharts.Designer {
	using System;
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraEditors; 
	using CYMENEX.XtraCharts.Design;
	using System.ComponentModel;
	using CYMENEX.XtraCharts.Designer.Native;

	[ModelOf(typeof(KnownDate))]
	[TypeConverter(typeof(KnownDateTypeConverter))]
	public class KnownDateModel : ChartElementNamedModel {
		/// <summary>
		/// The cast relies on the base holding the KnownDate that the constructor passed in.
		/// </summary>
		protected KnownDate KnownDate { get { return (KnownDate)ChartElementNamed; } }
		/// <summary>
		/// Reads come straight from the element, while writes go through SetProperty under the name
		/// "Date".
		/// </summary>
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.KnownDate.Date")]
		public DateTime Date { get { return KnownDate.Date; } set { SetProperty("Date", value); } }
		protected internal KnownDateModel(KnownDate knownDate, CustomModelProvider customModelProvider) : base(knownDate, customModelProvider) { }
	}
}
