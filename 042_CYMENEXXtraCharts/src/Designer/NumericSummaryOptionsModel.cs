/*
 * Wraps chart option objects (numeric, date-time, time-span and qualitative summary options,
 * waterfall value options and area empty-point options) in designer model classes whose public
 * properties the chart designer shows and edits. Every getter reads straight from the inherited
 * ChartElement cast to the wrapped options type. Every setter passes a property name and the new
 * value to the inherited SetProperty instead of writing to the options object itself. Each class
 * is tied to its options type by ModelOf and gets its displayed caption from a localized resource
 * key through DXDisplayName. Only the area empty-point model keeps state of its own: child models
 * for border and fill style, built in Update and attached in AddChildren.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraVerticalGrid;
using CYMENEX.XtraVerticalGrid.Rows;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts;

namespace CYMENEX.XtraCharts.Designer
{
	//
	// NumericSummaryOptions
	//
	[ModelOf(typeof(NumericSummaryOptions))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.NumericSummaryOptions")]
	public class NumericSummaryOptionsModel : SummaryOptionsBaseModel {
		/// <summary>
		/// Typed view of ChartElement used by the getters below; the cast throws
		/// InvalidCastException if ChartElement holds anything other than NumericSummaryOptions.
		/// </summary>
		protected NumericSummaryOptions NumericSummaryOptions { get { return (NumericSummaryOptions)ChartElement; } }

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.NumericSummaryOptions.MeasureUnit")]
		public double MeasureUnit {
			get { return NumericSummaryOptions.MeasureUnit; }
			// The string literal repeats this property's own name, so renaming the property means
			// changing the literal too; the value goes through SetProperty unchanged, with no
			// range check here.
			set { SetProperty("MeasureUnit", value); }
		}

		/// <summary>
		/// Uses the library's boolean converter rather than the default one, so the grid edits and
		/// shows this value through that converter.
		/// </summary>
		[TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.NumericSummaryOptions.UseAxisMeasureUnit")]
		public bool UseAxisMeasureUnit {
			get { return NumericSummaryOptions.UseAxisMeasureUnit; }
			set { SetProperty("UseAxisMeasureUnit", value); }
		}

		/// <summary>
		/// Accepts only NumericSummaryOptions, and the cast in NumericSummaryOptions depends on
		/// ChartElement holding this same object.
		/// </summary>
		protected internal NumericSummaryOptionsModel(NumericSummaryOptions summaryOptions, CustomModelProvider customModelProvider)
			: base(summaryOptions, customModelProvider) {
		}
	}
	//
	// DateTimeSummaryOptions
	//
	[ModelOf(typeof(DateTimeSummaryOptions))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DateTimeSummaryOptions")]
	public class DateTimeSummaryOptionsModel : SummaryOptionsBaseModel {
		/// <summary>
		/// Same typed-access pattern as the numeric model; every property of this class reads
		/// through it.
		/// </summary>
		protected DateTimeSummaryOptions DateTimeSummaryOptions { get { return (DateTimeSummaryOptions)ChartElement; } }

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DateTimeSummaryOptions.MeasureUnit")]
		public DateTimeMeasureUnit MeasureUnit {
			get { return DateTimeSummaryOptions.MeasureUnit; }
			set { SetProperty("MeasureUnit", value); }
		}

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DateTimeSummaryOptions.MeasureUnitMultiplier")]
		public int MeasureUnitMultiplier {
			get { return DateTimeSummaryOptions.MeasureUnitMultiplier; }
			// No check is made here, so 0, negative or very large multipliers reach SetProperty
			// exactly as entered.
			set { SetProperty("MeasureUnitMultiplier", value); }
		}

		[TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DateTimeSummaryOptions.UseAxisMeasureUnit")]
		public bool UseAxisMeasureUnit {
			get { return DateTimeSummaryOptions.UseAxisMeasureUnit;  }
			set { SetProperty("UseAxisMeasureUnit", value); }
		}

		protected internal DateTimeSummaryOptionsModel(DateTimeSummaryOptions summaryOptions, CustomModelProvider customModelProvider)
			: base(summaryOptions, customModelProvider) {
		}
	}
	//
	// TimeSpanSummaryOptions
	//
	[ModelOf(typeof(TimeSpanSummaryOptions))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TimeSpanSummaryOptions")]
	public class TimeSpanSummaryOptionsModel : SummaryOptionsBaseModel {
		/// <summary>
		/// Typed view of ChartElement for the time-span properties, which follow the same rules as
		/// the date-time model above.
		/// </summary>
		protected TimeSpanSummaryOptions TimeSpanSummaryOptions { get { return (TimeSpanSummaryOptions)ChartElement; } }

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TimeSpanSummaryOptions.MeasureUnit")]
		public TimeSpanMeasureUnit MeasureUnit {
			get { return TimeSpanSummaryOptions.MeasureUnit; }
			set { SetProperty("MeasureUnit", value); }
		}

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TimeSpanSummaryOptions.MeasureUnitMultiplier")]
		public int MeasureUnitMultiplier {
			get { return TimeSpanSummaryOptions.MeasureUnitMultiplier; }
			set { SetProperty("MeasureUnitMultiplier", value); }
		}

		[TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TimeSpanSummaryOptions.UseAxisMeasureUnit")]
		public bool UseAxisMeasureUnit {
			get { return TimeSpanSummaryOptions.UseAxisMeasureUnit; }
			set { SetProperty("UseAxisMeasureUnit", value); }
		}

		protected internal TimeSpanSummaryOptionsModel(TimeSpanSummaryOptions summaryOptions, CustomModelProvider customModelProvider)
			: base(summaryOptions, customModelProvider) {
		}
	}
	//
	// QualitativeSummaryOptions
	//
	[ModelOf(typeof(QualitativeSummaryOptions))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.QualitativeSummaryOptions")]
	public class QualitativeSummaryOptionsModel : SummaryOptionsBaseModel {
		/// <summary>
		/// Adds no editable properties of its own; the designer sees only what
		/// SummaryOptionsBaseModel exposes.
		/// </summary>
		protected QualitativeSummaryOptions QualitativeSummaryOptions { get { return (QualitativeSummaryOptions)ChartElement; } }

		protected internal QualitativeSummaryOptionsModel(QualitativeSummaryOptions summaryOptions, CustomModelProvider customModelProvider)
			: base(summaryOptions, customModelProvider) {
		}
	}

	// 
	// WaterfallRelativeValueOptions
	//
	[ModelOf(typeof(WaterfallRelativeValueOptions))]
	[TypeConverter(typeof(CYMENEX.XtraCharts.Design.WaterfallRelativeValueOptionsTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallRelativeValueOptions")]
	public class WaterfallRelativeValueOptionsModel : WaterfallValueOptionsBaseModel {
		/// <summary>
		/// Private, unlike the summary models' typed accessors, so derived classes cannot reach the
		/// typed options through it.
		/// </summary>
		WaterfallRelativeValueOptions ValueOptions { get { return (WaterfallRelativeValueOptions)ChartElement; } }

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallRelativeValueOptions.StartBarLabel")]
		public string StartBarLabel {
			get { return ValueOptions.StartBarLabel; }
			set { SetProperty("StartBarLabel", value); }
		}

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallRelativeValueOptions.StartBarValue")]
		public double StartBarValue {
			get { return ValueOptions.StartBarValue; }
			set { SetProperty("StartBarValue", value); }
		}

		protected internal WaterfallRelativeValueOptionsModel(WaterfallRelativeValueOptions valueOptions, CustomModelProvider customModelProvider)
			: base(valueOptions, customModelProvider) {
		}
	}

	//
	// WaterfallAbsoluteValueOptions
	//
	[ModelOf(typeof(WaterfallAbsoluteValueOptions))]
	[TypeConverter(typeof(CYMENEX.XtraCharts.Design.WaterfallAbsoluteValueOptionsTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallAbsoluteValueOptions")]
	public class WaterfallAbsoluteValueOptionsModel : WaterfallValueOptionsBaseModel {
		/// <summary>
		/// Adds nothing to WaterfallValueOptionsBaseModel beyond the ModelOf link, the type
		/// converter and the display name attributes.
		/// </summary>
		protected internal WaterfallAbsoluteValueOptionsModel(WaterfallAbsoluteValueOptions valueOptions, CustomModelProvider customModelProvider)
			: base(valueOptions, customModelProvider) {
		}
	}

	//
	// AreaEmptyPointOptions
	//
	[ModelOf(typeof(AreaEmptyPointOptions))]
	[TypeConverter(typeof(CYMENEX.Utils.Design.LocalizableExpandableObjectTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AreaEmptyPointOptions")]
	public class AreaEmptyPointOptionsModel : EmptyPointOptionsModel {
		/// <summary>
		/// Child models for the border and fill style; both stay null until Update runs, so Border
		/// and FillStyle return null before then.
		/// </summary>
		CustomBorderModel borderModel;
		PolygonFillStyleModel fillStyleModel;

		protected AreaEmptyPointOptions AreaOptions { get { return (AreaEmptyPointOptions)ChartElement; } }

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AreaEmptyPointOptions.Border")]
		public CustomBorderModel Border {
			// Returns the cached child model and does not rebuild it; a later Update replaces the
			// model, so any reference taken earlier may be stale.
			get { return borderModel; }
		}

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AreaEmptyPointOptions.FillStyle")]
		public PolygonFillStyleModel FillStyle {
			get { return fillStyleModel; }
		}

		protected internal AreaEmptyPointOptionsModel(AreaEmptyPointOptions options, CustomModelProvider customModelProvider)
			: base(options, customModelProvider) {
		}
		/// <summary>
		/// The null checks mean a call made before Update adds neither child, and base.AddChildren
		/// still runs.
		/// </summary>
		internal override void AddChildren() {
			if(borderModel != null)
				this.Children.Add(borderModel);
			if(fillStyleModel != null)
				this.Children.Add(fillStyleModel);
			// The border and fill-style models are added before the base class's children, so they
			// come first in Children if the base also appends.
			base.AddChildren();
		}
		/// <summary>
		/// Builds fresh child models from the options' current Border and FillStyle on every call,
		/// replacing any earlier ones.
		/// </summary>
		internal override void Update() {
			this.borderModel = CreateModelItem<CustomBorderModel>(AreaOptions.Border);
			this.fillStyleModel = CreateModelItem<PolygonFillStyleModel>(AreaOptions.FillStyle);
			// Runs after both fields are set, so the new child models already exist when
			// base.Update runs.
			base.Update();
		}
	}
}
