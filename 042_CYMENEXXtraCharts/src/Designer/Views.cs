/*
 * Designer models that wrap chart series views so a property grid can show and edit them. Each
 * model receives its view in the constructor and re-exposes it through a SeriesView property that
 * casts to the concrete view type. Getters read the live view, and setters route the new value
 * through SetProperty together with the property's name. Class attributes supply the display name,
 * type converter, modelled view type and a "View: " group prefix. The waterfall model also keeps
 * child models for its value options and connector style: Update builds them, and AddChildren
 * registers them.
 */
using CYMENEX.XtraCharts.Annotation;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Drawing;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.XtraCharts;
using CYMENEX.Drawing;
using CYMENEX.XtraCharts.Designer.Extensions;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.Utils.Design;
using CYMENEX.Utils;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;

namespace CYMENEX.XtraCharts.Designer {
	[
	DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnFullStackedBar3D", "FullStackedBar3DSeriesView"),
	TypeConverter(typeof(FullStackedBar3DSeriesViewTypeConverter)),
	ModelOf(typeof(FullStackedBar3DSeriesView)),
	GroupPrefix("View: ")
	]
	public class FullStackedBar3DSeriesViewModel : StackedBar3DSeriesViewModel {
		/// <summary>
		/// Hides the base property with a typed view; the cast holds because the constructor
		/// accepts only this view type and passes it to the base.
		/// </summary>
		protected FullStackedBar3DSeriesView SeriesView { get { return (FullStackedBar3DSeriesView)base.SeriesView; } }
		/// <summary>
		/// Must stay in step with the ChartStringId named in this class's DXDisplayName attribute,
		/// since both identify the same series view name.
		/// </summary>
		internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnFullStackedBar3D; } }
		protected internal FullStackedBar3DSeriesViewModel(FullStackedBar3DSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
	}

	[
	DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnManhattanBar", "ManhattanBarSeriesView"),
	TypeConverter(typeof(ManhattanBarSeriesViewTypeConverter)),
	ModelOf(typeof(ManhattanBarSeriesView)),
	GroupPrefix("View: ")
	]
	public class ManhattanBarSeriesViewModel : Bar3DSeriesViewModel {
		/// <summary>
		/// Typed access to the view given to the constructor; the cast throws if the base ever
		/// returns another view type.
		/// </summary>
		protected ManhattanBarSeriesView SeriesView { get { return (ManhattanBarSeriesView)base.SeriesView; } }
		internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnManhattanBar; } }
		protected internal ManhattanBarSeriesViewModel(ManhattanBarSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
	}

	[
	DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnOverlappedRangeBar", "OverlappedRangeBarSeriesView"),
	TypeConverter(typeof(OverlappedRangeBarSeriesViewTypeConverter)),
	ModelOf(typeof(OverlappedRangeBarSeriesView)),
	GroupPrefix("View: ")
	]
	public class OverlappedRangeBarSeriesViewModel : RangeBarSeriesViewModel {
		/// <summary>
		/// Same typed narrowing as the sibling models, for the overlapped range bar view.
		/// </summary>
		protected OverlappedRangeBarSeriesView SeriesView { get { return (OverlappedRangeBarSeriesView)base.SeriesView; } }
		internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnOverlappedRangeBar; } }
		protected internal OverlappedRangeBarSeriesViewModel(OverlappedRangeBarSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
	}

	[
	DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSideBySideRangeBar", "SideBySideRangeBarSeriesView"),
	TypeConverter(typeof(SideBySideRangeBarSeriesViewTypeConverter)),
	ModelOf(typeof(SideBySideRangeBarSeriesView)),
	GroupPrefix("View: ")
	]
	public class SideBySideRangeBarSeriesViewModel : RangeBarSeriesViewModel {
		/// <summary>
		/// The added properties below read through this typed view, because the base property's
		/// type lacks them.
		/// </summary>
		protected SideBySideRangeBarSeriesView SeriesView { get { return (SideBySideRangeBarSeriesView)base.SeriesView; } }
		internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnSideBySideRangeBar; } }

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideRangeBarSeriesView.BarDistance")]
		public double BarDistance { get { return SeriesView.BarDistance; } set { SetProperty("BarDistance", value); } }
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideRangeBarSeriesView.BarDistanceFixed")]
		public int BarDistanceFixed { get { return SeriesView.BarDistanceFixed; } set { SetProperty("BarDistanceFixed", value); } }
		/// <summary>
		/// BooleanTypeConverter controls how the grid displays and parses this flag.
		/// </summary>
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideRangeBarSeriesView.EqualBarWidth"), TypeConverter(typeof(BooleanTypeConverter))]
		public bool EqualBarWidth { get { return SeriesView.EqualBarWidth; } set { SetProperty("EqualBarWidth", value); } }

		protected internal SideBySideRangeBarSeriesViewModel(SideBySideRangeBarSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
	}


	[
	DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnWaterfall", "WaterfallSeriesView"),
	TypeConverter(typeof(WaterfallSeriesViewTypeConverter)),
	ModelOf(typeof(WaterfallSeriesView)),
	GroupPrefix("View: ")
	]
	public class WaterfallSeriesViewModel : BarSeriesViewModel {
		protected WaterfallSeriesView SeriesView { get { return (WaterfallSeriesView)base.SeriesView; } }
		internal override ChartStringId LocalizationStringId { get { return ChartStringId.SvnWaterfall; } }
		/// <summary>
		/// Cached child model for the view's value options; it stays null until Update runs, so
		/// ValueOptions reads return null before then.
		/// </summary>
		private WaterfallValueOptionsBaseModel valueOptionsModel;
		/// <summary>
		/// Built only when the view has a connector style; ConnectorStyle has no setter, so edits
		/// go through this child model's own properties.
		/// </summary>
		private LineStyleModel connectorStyleModel;

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallSeriesView.FallingBarColor"), PropertyForOptions]
		public Color FallingBarColor { get { return SeriesView.FallingBarColor; } set { SetProperty("FallingBarColor", value); } }
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallSeriesView.RisingBarColor"), PropertyForOptions]
		public Color RisingBarColor { get { return SeriesView.RisingBarColor; } set { SetProperty("RisingBarColor", value); } }
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallSeriesView.StartBarColor"), PropertyForOptions]
		public Color StartBarColor { get { return SeriesView.StartBarColor; } set { SetProperty("StartBarColor", value); } }
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallSeriesView.SubtotalBarColor"), PropertyForOptions]
		public Color SubtotalBarColor { get { return SeriesView.SubtotalBarColor; } set { SetProperty("SubtotalBarColor", value); } }
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallSeriesView.TotalBarColor"), PropertyForOptions]
		public Color TotalBarColor { get { return SeriesView.TotalBarColor; } set { SetProperty("TotalBarColor", value); } }
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallSeriesView.ValueOptions"), Editor(typeof(WaterfallValueOptionsBaseModelPickerEditor), typeof(UITypeEditor))]
		public WaterfallValueOptionsBaseModel ValueOptions { get { return valueOptionsModel; } set { SetProperty("ValueOptions", value); } }
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallSeriesView.ConnectorColor"), PropertyForOptions]
		public Color ConnectorColor { get { return SeriesView.ConnectorColor; } set { SetProperty("ConnectorColor", value); } }
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallSeriesView.ConnectorStyle")]
		public LineStyleModel ConnectorStyle { get { return connectorStyleModel; } }

		protected internal WaterfallSeriesViewModel(WaterfallSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }

		/// <summary>
		/// Only non-null child models are added, so calling this before Update registers none of
		/// this class's own children; they are added ahead of the base class's children.
		/// </summary>
		internal override void AddChildren() {
			if(valueOptionsModel != null)
				Children.Add(valueOptionsModel);
			if(connectorStyleModel != null)
				Children.Add(connectorStyleModel);
			base.AddChildren();
		}
		internal override void Update() {
			// Reuses the cached model while it wraps the same options object; for example, if the
			// view's ValueOptions is swapped for a new instance, the reference check fails and a
			// fresh model is created.
			if(valueOptionsModel == null || valueOptionsModel.ChartElement != SeriesView.ValueOptions)
				valueOptionsModel = CreateModelItem<WaterfallValueOptionsBaseModel>(SeriesView.ValueOptions);
			// Unlike the value options, a new connector model is created on every Update while the
			// style is non-null; when it is null, the previous model is left in place.
			if(SeriesView.ConnectorStyle != null)
				connectorStyleModel = CreateModelItem<LineStyleModel>(SeriesView.ConnectorStyle);
			// The base update runs after this class's child models are refreshed.
			base.Update();
		}
	}

	/// <summary>
	/// Abstract base for the 3D XY view models, holding properties shared by those views.
	/// </summary>
	[ModelOf(typeof(XYDiagram3DSeriesViewBase))]
	public abstract class XYDiagram3DSeriesViewBaseModel : SeriesViewBaseModel {
		protected XYDiagram3DSeriesViewBase SeriesView { get { return (XYDiagram3DSeriesViewBase)base.SeriesView; } }

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.XYDiagram3DSeriesViewBase.Transparency")]
		public byte Transparency { get { return SeriesView.Transparency; } set { SetProperty("Transparency", value); } }
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.XYDiagram3DSeriesViewBase.AggregateFunction")]
		public SeriesAggregateFunction AggregateFunction { get { return SeriesView.AggregateFunction; } set { SetProperty("AggregateFunction", value); } }

		/// <summary>
		/// Protected internal, so only derived models and code in this assembly can create one.
		/// </summary>
		protected internal XYDiagram3DSeriesViewBaseModel(XYDiagram3DSeriesViewBase seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) { }
	}
}
