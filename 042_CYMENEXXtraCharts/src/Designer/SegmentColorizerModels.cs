/*
 * Designer models for segment colorizers. An abstract base casts the wrapped element to a segment
 * colorizer and uses its ToString for display. A range segment model adds range stops, palette
 * name, legend pattern and legend visibility on top of that base. Its settable properties go
 * through SetProperty, and it exposes its colorizer as a palette provider.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Native;
using CYMENEX.Utils;
using CYMENEX.Utils.Win;
using CYMENEX.XtraCharts.Designer.Native;
namespace CYMENEX.XtraCharts.Designer {
	using CYMENEX.Data.DataBinding;
	using CYMENEX.XtraCharts.Localization;
	[
	ModelOf(typeof(SegmentColorizerBase)),
	TypeConverter(typeof(CYMENEX.Utils.Design.LocalizableExpandableObjectTypeConverter)),
	]
	public abstract class SegmentColorizerBaseModel : ChartElementModel {
		/// <summary>
		/// The cast runs on each access, not in the constructor, which accepts any object. A wrong
		/// element type therefore surfaces only on first use.
		/// </summary>
		protected internal SegmentColorizerBase SegmentColorizer { get { return (SegmentColorizerBase)Element; } }
		protected internal SegmentColorizerBaseModel(object element, CustomModelProvider customModelProvider)
			: base(element, customModelProvider) {
		}
		public override string ToString() {
			return SegmentColorizer.ToString();
		}
	}
	[
	ModelOf(typeof(RangeSegmentColorizer)),
	TypeConverter(typeof(CYMENEX.XtraCharts.Design.RangeSegmentColorizerTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeSegmentColorizer")
	]
	public class RangeSegmentColorizerModel : SegmentColorizerBaseModel, IPaletteColorizerModel {
		/// <summary>
		/// Narrows the base property further, with the same deferred cast.
		/// </summary>
		protected RangeSegmentColorizer SegmentColorizer { get { return (RangeSegmentColorizer)base.SegmentColorizer; } }
		/// <summary>
		/// Read-only: the collection is edited in place on the colorizer.
		/// </summary>
		[
		PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeSegmentColorizer.RangeStops")
		]
		public DoubleCollection RangeStops { get { return SegmentColorizer.RangeStops; } }
		/// <summary>
		/// Uses the same runtime-resolved palette editor as the chart colorizer models.
		/// </summary>
		[
		Editor("CYMENEX.XtraCharts.Design.ColorizerPaletteTypeEditor,CYMENEX.XtraCharts.Wizard, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor)),
		TypeConverter(typeof(CYMENEX.XtraCharts.Designer.Native.DesignerPaletteNameConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeSegmentColorizer.PaletteName")
		]
		public string PaletteName { get { return SegmentColorizer.PaletteName; } set { SetProperty("PaletteName", value); } }
		[
		PropertyForOptions,
		Editor(typeof(RangeColorizerLegendItemModelPatternEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeSegmentColorizer.LegendItemPattern")
		]
		public string LegendItemPattern { get { return SegmentColorizer.LegendItemPattern; } set { SetProperty("LegendItemPattern", value); } }
		[
		PropertyForOptions("Behavior"),
		TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeSegmentColorizer.ShowInLegend")
		]
		public bool ShowInLegend { get { return SegmentColorizer.ShowInLegend; } set { SetProperty("ShowInLegend", value); } }
		protected internal RangeSegmentColorizerModel(object element, CustomModelProvider customModelProvider)
			: base(element, customModelProvider) {
		}
		#region IPaletteColorizerModel implementation
		/// <summary>
		/// Hands palette code the segment colorizer itself as the provider.
		/// </summary>
		IPaletteProvider IPaletteColorizerModel.Colorizer { get { return SegmentColorizer; } }
		#endregion
	}
}
