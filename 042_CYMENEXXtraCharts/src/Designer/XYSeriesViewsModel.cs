/*
 * Designer models that present the 2D area-series views to the chart property grid, with one model
 * class per view type. The model classes inherit from each other in the same way the views do:
 * plain, stacked and full-stacked, each with step and spline variants. Each model receives its
 * view in a protected internal constructor and passes it to the base model, and a SeriesView
 * property casts the stored view back to the exact type. Getters read straight from that view,
 * while setters go through the inherited SetProperty with the property's name as a string.
 */
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	/// <summary>
	/// Root of this file's chain. The attributes tie the model to AreaSeriesView, prefix its
	/// property-grid group with "View: ", choose its type converter and give the display-string
	/// key, which LocalizationStringId repeats as an enum value.
	/// </summary>
	[ModelOf(typeof(AreaSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(AreaSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnArea", "AreaSeriesView")]
	public class AreaSeriesViewModel : AreaSeriesViewBaseModel {
		/// <summary>
		/// Hides rather than overrides the base SeriesView, so the narrowed type is seen only
		/// through references typed as this class or a subclass. The cast holds because the
		/// constructor accepts only an AreaSeriesView.
		/// </summary>
		protected AreaSeriesView SeriesView { get { return (AreaSeriesView)base.SeriesView; } }
		/// <summary>
		/// Returns the same ChartStringId member, SvnArea, that the DXDisplayName attribute names
		/// as a string. Every subclass below overrides it so that the pair stays matched for each
		/// view type.
		/// </summary>
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnArea; } }
		/// <summary>
		/// Like every constructor in this file it is protected internal, so only this assembly or a
		/// subclass can build the model. The parameter type fixes the view type that the SeriesView
		/// casts expect.
		/// </summary>
		protected internal AreaSeriesViewModel(AreaSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(StackedAreaSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(StackedAreaSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnStackedArea", "StackedAreaSeriesView")]
	public class StackedAreaSeriesViewModel : AreaSeriesViewModel {
		/// <summary>
		/// Each level casts its parent's result again. Here base.SeriesView first runs
		/// AreaSeriesViewModel's cast to AreaSeriesView, and then this property narrows it to
		/// StackedAreaSeriesView.
		/// </summary>
		protected StackedAreaSeriesView SeriesView { get { return (StackedAreaSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnStackedArea; } }
		/// <summary>
		/// These four auto-properties are hidden from the property grid and from IntelliSense.
		/// Their setters are private and they have no link to the series view, so they return only
		/// their type's default, for example false for ColorEach and null for MarkerOptions.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public CYMENEX.XtraCharts.Designer.MarkerModel MarkerOptions { get; private set; }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public CYMENEX.Utils.DefaultBoolean MarkerVisibility { get; private set; }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool ColorEach { get; private set; }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public XYMarkerAnimationBaseModel SeriesPointAnimation { get; private set; }
		protected internal StackedAreaSeriesViewModel(StackedAreaSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(FullStackedAreaSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(FullStackedAreaSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnFullStackedArea", "FullStackedAreaSeriesView")]
	public class FullStackedAreaSeriesViewModel : StackedAreaSeriesViewModel {
		protected FullStackedAreaSeriesView SeriesView { get { return (FullStackedAreaSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnFullStackedArea; } }
		/// <summary>
		/// Hidden from the property grid. It is a plain settable auto-property, so a value assigned
		/// here stays in the model and is not written to the view.
		/// </summary>
		[Browsable(false)]
		public CustomBorderModel Border { get; set; }
		protected internal FullStackedAreaSeriesViewModel(FullStackedAreaSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(StepAreaSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(StepAreaSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnStepArea", "StepAreaSeriesView")]
	public class StepAreaSeriesViewModel : AreaSeriesViewModel {
		protected StepAreaSeriesView SeriesView { get { return (StepAreaSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnStepArea; } }
		/// <summary>
		/// Reads the flag straight from the view. A set goes through SetProperty with the literal
		/// "InvertedStep", which has to change together with the property name.
		/// </summary>
		[PropertyForOptions]
		[TypeConverter(typeof(BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StepAreaSeriesView.InvertedStep")]
		public bool InvertedStep {
			get { return SeriesView.InvertedStep; }
			set { SetProperty("InvertedStep", value); }
		}
		/// <summary>
		/// Forwards in the same way as InvertedStep, but carries no PropertyForOptions attribute.
		/// </summary>
		[TypeConverter(typeof(BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StepAreaSeriesView.SnapCrosshairToActualStep")]
		public bool SnapCrosshairToActualStep {
			get { return SeriesView.SnapCrosshairToActualStep; }
			set { SetProperty("SnapCrosshairToActualStep", value); }
		}
		protected internal StepAreaSeriesViewModel(StepAreaSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(StackedStepAreaSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(StackedStepAreaSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnStackedStepArea", "StackedStepAreaSeriesView")]
	public class StackedStepAreaSeriesViewModel : StackedAreaSeriesViewModel {
		protected StackedStepAreaSeriesView SeriesView { get { return (StackedStepAreaSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnStackedStepArea; } }
		/// <summary>
		/// This class derives from StackedAreaSeriesViewModel, not StepAreaSeriesViewModel, so both
		/// step properties are declared again here instead of being inherited.
		/// </summary>
		[PropertyForOptions]
		[TypeConverter(typeof(BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StackedStepAreaSeriesView.InvertedStep")]
		public bool InvertedStep {
			get { return SeriesView.InvertedStep; }
			set { SetProperty("InvertedStep", value); }
		}
		[TypeConverter(typeof(BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StackedStepAreaSeriesView.SnapCrosshairToActualStep")]
		public bool SnapCrosshairToActualStep {
			get { return SeriesView.SnapCrosshairToActualStep; }
			set { SetProperty("SnapCrosshairToActualStep", value); }
		}
		protected internal StackedStepAreaSeriesViewModel(StackedStepAreaSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	/// <summary>
	/// Also derives from StackedAreaSeriesViewModel, not FullStackedAreaSeriesViewModel or
	/// StackedStepAreaSeriesViewModel. It therefore declares its own hidden Border and both step
	/// flags.
	/// </summary>
	[ModelOf(typeof(FullStackedStepAreaSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(FullStackedStepAreaSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnFullStackedStepArea", "FullStackedStepAreaSeriesView")]
	public class FullStackedStepAreaSeriesViewModel : StackedAreaSeriesViewModel {
		protected FullStackedStepAreaSeriesView SeriesView { get { return (FullStackedStepAreaSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnFullStackedStepArea; } }
		[Browsable(false)]
		public CustomBorderModel Border { get; set; }
		[PropertyForOptions]
		[TypeConverter(typeof(BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FullStackedStepAreaSeriesView.InvertedStep")]
		public bool InvertedStep {
			get { return SeriesView.InvertedStep; }
			set { SetProperty("InvertedStep", value); }
		}
		[TypeConverter(typeof(BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FullStackedStepAreaSeriesView.SnapCrosshairToActualStep")]
		public bool SnapCrosshairToActualStep {
			get { return SeriesView.SnapCrosshairToActualStep; }
			set { SetProperty("SnapCrosshairToActualStep", value); }
		}
		protected internal FullStackedStepAreaSeriesViewModel(FullStackedStepAreaSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(SplineAreaSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(SplineAreaSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSplineArea", "SplineAreaSeriesView")]
	public class SplineAreaSeriesViewModel : AreaSeriesViewModel {
		protected SplineAreaSeriesView SeriesView { get { return (SplineAreaSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnSplineArea; } }
		/// <summary>
		/// The algorithm is read from and written to the view, and this model adds no checks of its
		/// own.
		/// </summary>
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SplineAreaSeriesView.SplineAlgorithm")]
		public SplineAlgorithm SplineAlgorithm {
			get { return SeriesView.SplineAlgorithm; }
			set { SetProperty("SplineAlgorithm", value); }
		}
		/// <summary>
		/// Any int is passed to SetProperty unchanged, and no percentage range is enforced here, so
		/// a value such as 150 or -5 reaches SetProperty as given.
		/// </summary>
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SplineAreaSeriesView.LineTensionPercent")]
		public int LineTensionPercent {
			get { return SeriesView.LineTensionPercent; }
			set { SetProperty("LineTensionPercent", value); }
		}
		protected internal SplineAreaSeriesViewModel(SplineAreaSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(StackedSplineAreaSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(SplineStackedAreaSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSplineStackedArea", "StackedSplineAreaSeriesView")]
	public class StackedSplineAreaSeriesViewModel : StackedAreaSeriesViewModel {
		protected StackedSplineAreaSeriesView SeriesView { get { return (StackedSplineAreaSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnSplineStackedArea; } }
		/// <summary>
		/// Declared again because this class extends StackedAreaSeriesViewModel, not
		/// SplineAreaSeriesViewModel; the other spline models carry the same pair of properties.
		/// </summary>
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StackedSplineAreaSeriesView.SplineAlgorithm")]
		public SplineAlgorithm SplineAlgorithm {
			get { return SeriesView.SplineAlgorithm; }
			set { SetProperty("SplineAlgorithm", value); }
		}
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StackedSplineAreaSeriesView.LineTensionPercent")]
		public int LineTensionPercent {
			get { return SeriesView.LineTensionPercent; }
			set { SetProperty("LineTensionPercent", value); }
		}
		protected internal StackedSplineAreaSeriesViewModel(StackedSplineAreaSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}

	[ModelOf(typeof(FullStackedSplineAreaSeriesView))]
	[GroupPrefix("View: ")]
	[TypeConverter(typeof(SplineFullStackedAreaSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSplineFullStackedArea", "FullStackedSplineAreaSeriesView")]
	public class FullStackedSplineAreaSeriesViewModel : FullStackedAreaSeriesViewModel {
		/// <summary>
		/// The longest cast chain in the file: base.SeriesView passes through the
		/// FullStackedAreaSeriesViewModel, StackedAreaSeriesViewModel and AreaSeriesViewModel casts
		/// before this one narrows it to FullStackedSplineAreaSeriesView.
		/// </summary>
		protected FullStackedSplineAreaSeriesView SeriesView { get { return (FullStackedSplineAreaSeriesView)base.SeriesView; } }
		internal override Localization.ChartStringId LocalizationStringId { get { return Localization.ChartStringId.SvnSplineFullStackedArea; } }
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FullStackedSplineAreaSeriesView.SplineAlgorithm")]
		public SplineAlgorithm SplineAlgorithm {
			get { return SeriesView.SplineAlgorithm; }
			set { SetProperty("SplineAlgorithm", value); }
		}
		/// <summary>
		/// Same pass-through as the other LineTensionPercent properties: the int is not clamped
		/// before SetProperty.
		/// </summary>
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FullStackedSplineAreaSeriesView.LineTensionPercent")]
		public int LineTensionPercent {
			get { return SeriesView.LineTensionPercent; }
			set { SetProperty("LineTensionPercent", value); }
		}
		protected internal FullStackedSplineAreaSeriesViewModel(FullStackedSplineAreaSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	}
}
