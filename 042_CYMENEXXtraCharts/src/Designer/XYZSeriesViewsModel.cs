/*
 * Designer models for the 3D area-series views, built the same way as the 2D ones. Each class
 * narrows SeriesView to its view type, reports a matching ChartStringId, and forwards its own
 * options to the view through getters and SetProperty. Area3DSeriesViewModel extends
 * Line3DSeriesViewModel and hides two line settings, and the stacked, full-stacked, step and
 * spline models build on it. The stacked and full-stacked models add only a view type and a
 * localization id.
 */
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	/// <summary>
	/// Every 3D area model below derives from this class, either directly or through
	/// StackedArea3DSeriesViewModel, so the hidden line properties apply to all of them.
	/// </summary>
	[ModelOf(typeof(Area3DSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(Area3DSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnArea3D", "Area3DSeriesView")]
	public class Area3DSeriesViewModel : Line3DSeriesViewModel {
		protected Area3DSeriesView SeriesView { get { return (Area3DSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnArea3D; } }
		/// <summary>
		/// LineThickness and LineWidth are declared again as hidden auto-properties. They hide any
		/// members of the same name inherited from Line3DSeriesViewModel, and they neither read nor
		/// write the view.
		/// </summary>
		[Browsable(false)]
		public int LineThickness { get; set; }
		[Browsable(false)]
		public double LineWidth { get; set; }
		/// <summary>
		/// AreaWidth is a double read straight from the view. Setting it goes through SetProperty
		/// with no range check in this model.
		/// </summary>
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Area3DSeriesView.AreaWidth")]
		public double AreaWidth {
			get { return SeriesView.AreaWidth; }
			set { SetProperty("AreaWidth", value); }
		}
		protected internal Area3DSeriesViewModel(Area3DSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(StackedArea3DSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(StackedArea3DSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnStackedArea3D", "StackedArea3DSeriesView")]
	public class StackedArea3DSeriesViewModel : Area3DSeriesViewModel {
		/// <summary>
		/// Narrows twice: base.SeriesView already applies Area3DSeriesViewModel's cast to
		/// Area3DSeriesView.
		/// </summary>
		protected StackedArea3DSeriesView SeriesView { get { return (StackedArea3DSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnStackedArea3D; } }
		/// <summary>
		/// Adds nothing beyond the view type and localization id, so all editable options come from
		/// Area3DSeriesViewModel.
		/// </summary>
		protected internal StackedArea3DSeriesViewModel(StackedArea3DSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(FullStackedArea3DSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(FullStackedArea3DSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnFullStackedArea3D", "FullStackedArea3DSeriesView")]
	public class FullStackedArea3DSeriesViewModel : StackedArea3DSeriesViewModel {
		/// <summary>
		/// Adds nothing to the stacked model: the options are the same, with only a different view
		/// type and ChartStringId.
		/// </summary>
		protected FullStackedArea3DSeriesView SeriesView { get { return (FullStackedArea3DSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnFullStackedArea3D; } }
		protected internal FullStackedArea3DSeriesViewModel(FullStackedArea3DSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(StepArea3DSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(StepArea3DSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnStepArea3D", "StepArea3DSeriesView")]
	public class StepArea3DSeriesViewModel : Area3DSeriesViewModel {
		protected StepArea3DSeriesView SeriesView { get { return (StepArea3DSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnStepArea3D; } }
		/// <summary>
		/// Unlike the 2D step models, this model offers only InvertedStep and has no
		/// SnapCrosshairToActualStep property.
		/// </summary>
		[PropertyForOptions]
		[TypeConverter(typeof(BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StepArea3DSeriesView.InvertedStep")]
		public bool InvertedStep {
			get { return SeriesView.InvertedStep; }
			set { SetProperty("InvertedStep", value); }
		}
		protected internal StepArea3DSeriesViewModel(StepArea3DSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(SplineArea3DSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(SplineArea3DSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSpline3DArea", "SplineArea3DSeriesView")]
	public class SplineArea3DSeriesViewModel : Area3DSeriesViewModel {
		protected SplineArea3DSeriesView SeriesView { get { return (SplineArea3DSeriesView)base.SeriesView; } }
		/// <summary>
		/// The id is SvnSpline3DArea, whose word order differs from the SplineArea3D class name;
		/// the DXDisplayName attribute names the same id.
		/// </summary>
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnSpline3DArea; } }
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SplineArea3DSeriesView.SplineAlgorithm")]
		public SplineAlgorithm SplineAlgorithm {
			get { return SeriesView.SplineAlgorithm; }
			set { SetProperty("SplineAlgorithm", value); }
		}
		/// <summary>
		/// The tension percent is passed through as an int without clamping.
		/// </summary>
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SplineArea3DSeriesView.LineTensionPercent")]
		public int LineTensionPercent {
			get { return SeriesView.LineTensionPercent; }
			set { SetProperty("LineTensionPercent", value); }
		}
		protected internal SplineArea3DSeriesViewModel(SplineArea3DSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(StackedSplineArea3DSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(SplineAreaStacked3DSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSplineAreaStacked3D", "StackedSplineArea3DSeriesView")]
	public class StackedSplineArea3DSeriesViewModel : StackedArea3DSeriesViewModel {
		protected StackedSplineArea3DSeriesView SeriesView { get { return (StackedSplineArea3DSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnSplineAreaStacked3D; } }
		/// <summary>
		/// Declared again because this class extends StackedArea3DSeriesViewModel, not
		/// SplineArea3DSeriesViewModel.
		/// </summary>
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StackedSplineArea3DSeriesView.SplineAlgorithm")]
		public SplineAlgorithm SplineAlgorithm {
			get { return SeriesView.SplineAlgorithm; }
			set { SetProperty("SplineAlgorithm", value); }
		}
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StackedSplineArea3DSeriesView.LineTensionPercent")]
		public int LineTensionPercent {
			get { return SeriesView.LineTensionPercent; }
			set { SetProperty("LineTensionPercent", value); }
		}
		/// <summary>
		/// The StackedSplineArea3DSeriesView parameter is what lets the SeriesView cast above
		/// succeed.
		/// </summary>
		protected internal StackedSplineArea3DSeriesViewModel(StackedSplineArea3DSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}
}
