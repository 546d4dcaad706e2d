/*
 * Designer models for two segment colorizers, each wrapping the colorizer passed to its
 * constructor and sharing SegmentColorizerBaseModel. Every property getter reads the live value
 * from the wrapped colorizer. Every setter hands the value to the inherited SetProperty under the
 * property's own name instead of writing to the colorizer directly. Attributes supply display-name
 * resource keys, type converters and option grouping for the designer UI.
 */
using System.ComponentModel;
using System.Drawing;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ ModelOf(typeof(TrendSegmentColorizer)),
	TypeConverter(typeof(TrendSegmentColorizerTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TrendSegmentColorizer") ]
	public class TrendSegmentColorizerModel : SegmentColorizerBaseModel {
		/// <summary>
		/// Recasts the base colorizer, so any element that is not a TrendSegmentColorizer makes
		/// each property access here throw InvalidCastException.
		/// </summary>
		protected TrendSegmentColorizer SegmentColorizer { get { return (TrendSegmentColorizer)base.SegmentColorizer; } }

		[ PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TrendSegmentColorizer.RisingTrendColor"), ]
		public Color RisingTrendColor {
			get { return SegmentColorizer.RisingTrendColor; }
			set { SetProperty("RisingTrendColor", value); }
		}

		[ PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TrendSegmentColorizer.FallingTrendColor"), ]
		public Color FallingTrendColor {
			get { return SegmentColorizer.FallingTrendColor; }
			set { SetProperty("FallingTrendColor", value); }
		}

		/// <summary>
		/// This is the only property in this file with a named PropertyForOptions group,
		/// "Behavior".
		/// </summary>
		[ PropertyForOptions("Behavior"), 
		TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TrendSegmentColorizer.ShowInLegend"), ]
		public bool ShowInLegend {
			get { return SegmentColorizer.ShowInLegend; }
			set { SetProperty("ShowInLegend", value); }
		}

		[ PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TrendSegmentColorizer.RisingTrendLegendText"), ]
		public string RisingTrendLegendText {
			get { return SegmentColorizer.RisingTrendLegendText; }
			set { SetProperty("RisingTrendLegendText", value); }
		}

		[ PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TrendSegmentColorizer.FallingTrendLegendText"), ]
		public string FallingTrendLegendText {
			get { return SegmentColorizer.FallingTrendLegendText; }
			set { SetProperty("FallingTrendLegendText", value); }
		}

		/// <summary>
		/// Takes the element as object; within this class its type is enforced only by the cast in
		/// SegmentColorizer.
		/// </summary>
		protected internal TrendSegmentColorizerModel(object element, CustomModelProvider customModelProvider) : base(element, customModelProvider) {
		}
	}

	[ ModelOf(typeof(PointBasedSegmentColorizer)),
	TypeConverter(typeof(PointBasedSegmentColorizerTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PointBasedSegmentColorizer") ]
	public class PointBasedSegmentColorizerModel : SegmentColorizerBaseModel {
		/// <summary>
		/// Same narrowing as in the trend model, here to PointBasedSegmentColorizer.
		/// </summary>
		protected PointBasedSegmentColorizer SegmentColorizer { get { return (PointBasedSegmentColorizer)base.SegmentColorizer; } }

		[ PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PointBasedSegmentColorizer.Direction"), ]
		public ColorDistributionDirection Direction {
			get { return SegmentColorizer.Direction; }
			set { SetProperty("Direction", value); }
		}

		protected internal PointBasedSegmentColorizerModel(object element, CustomModelProvider customModelProvider) : base(element, customModelProvider) {
		}
	}
}
