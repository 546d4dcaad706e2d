/*
 * Wraps chart indicator objects in designer-facing model classes. Each class is tagged with
 * ModelOf to pair it with the indicator type it represents. The models keep no state of their own.
 * Every getter reads straight from the wrapped indicator, cast to its concrete type. Every setter
 * passes the property name and new value to the inherited SetProperty instead of writing to the
 * indicator directly. Attributes on each property give the options group, localized category and
 * resource-backed display name, and each constructor only forwards the indicator and
 * CustomModelProvider to its base, so its concrete parameter type is what keeps the later casts
 * valid.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.Utils.Design;

namespace CYMENEX.XtraCharts.Designer {
	/// <summary>
	/// Exposes the two extrapolation switches of a TrendLine. The class-level TypeConverter and the
	/// BooleanTypeConverter on each flag control how the model and its values are converted for
	/// display in the designer.
	/// </summary>
	[
	ModelOf(typeof(TrendLine)),
	TypeConverter(typeof(TrendLineTypeConverter))
	]
	public class TrendLineModel : FinancialIndicatorModel {
		/// <summary>
		/// Gives a typed view of the inherited indicator so the properties below avoid repeating
		/// the cast. It hides the base member of the same name, so code that holds this object as a
		/// FinancialIndicatorModel gets the base member instead.
		/// </summary>
		protected TrendLine Indicator { get { return (TrendLine)base.Indicator; } }

		/// <summary>
		/// Reading goes to the live TrendLine, so the value always reflects the indicator's current
		/// state. Writing passes the name to SetProperty as a plain string that the compiler does
		/// not check, so keep it equal to the property name when renaming.
		/// </summary>
		[
		PropertyForOptions("Behavior"),
		LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TrendLine.ExtrapolateToInfinity")		
		]
		public bool ExtrapolateToInfinity {
			get { return Indicator.ExtrapolateToInfinity; }
			set { SetProperty("ExtrapolateToInfinity", value); }
		}
		/// <summary>
		/// Mirror of ExtrapolateToInfinity for the opposite direction. Nothing in this model
		/// couples the two flags, so both, either or neither may be set.
		/// </summary>
		[
		PropertyForOptions("Behavior"),
		LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TrendLine.ExtrapolateToNegativeInfinity")
		]
		public bool ExtrapolateToNegativeInfinity {
			get { return Indicator.ExtrapolateToNegativeInfinity; }
			set { SetProperty("ExtrapolateToNegativeInfinity", value); }
		}
		/// <summary>
		/// Typed to TrendLine so that the cast in the Indicator property matches the object handed
		/// to the base constructor.
		/// </summary>
		protected internal TrendLineModel(TrendLine indicator, CustomModelProvider customModelProvider) 
			: base(indicator, customModelProvider)
		{
		}
	}

	/// <summary>
	/// Models the text label of a Fibonacci indicator by reusing the title model, adding only the
	/// colour used for the base level's text.
	/// </summary>
	[
	ModelOf(typeof(FibonacciIndicatorLabel)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FibonacciIndicatorLabel")
	]
	public class FibonacciIndicatorLabelModel : TitleBaseModel {
		/// <summary>
		/// Casts the inherited Title to FibonacciIndicatorLabel. The constructor accepts only that
		/// type, which is what lets this cast succeed.
		/// </summary>
		protected FibonacciIndicatorLabel Label { get { return (FibonacciIndicatorLabel)Title; } }

		/// <summary>
		/// DependentUpon names Visible as the property this colour relies on in the designer. The
		/// colour itself is read from the label and written through SetProperty, never stored on
		/// the model.
		/// </summary>
		[
		PropertyForOptions("Appearance"),
		DependentUpon("Visible"),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FibonacciIndicatorLabel.BaseLevelTextColor")		
		]
		public System.Drawing.Color BaseLevelTextColor {
			get { return Label.BaseLevelTextColor; }
			set { SetProperty("BaseLevelTextColor", value); }
		}
		protected internal FibonacciIndicatorLabelModel(FibonacciIndicatorLabel label, CustomModelProvider customModelProvider) 
			: base(label, customModelProvider)
		{
		}
	}
	/// <summary>
	/// Like the other SeparatePaneIndicatorModel subclasses below, this adds only pass-through
	/// properties over the wrapped StandardDeviation. It casts Indicator inside each getter instead
	/// of going through a typed helper property.
	/// </summary>
	[ModelOf(typeof(StandardDeviation))]
	public class StandardDeviationModel : SeparatePaneIndicatorModel {
		[
		PropertyForOptions("Behavior"),
		LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StandardDeviation.ValueLevel")		
		]
		public ValueLevel ValueLevel {
			// The cast runs on every read and relies on the constructor having received a
			// StandardDeviation.
			get { return ((StandardDeviation)Indicator).ValueLevel; }
			set { SetProperty("ValueLevel", value); }
		}
		[
		PropertyForOptions("Behavior"),
		LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StandardDeviation.PointsCount")
		]
		public int PointsCount {
			// PointsCount is passed on as is. This model checks nothing, so zero or negative
			// values reach SetProperty unchanged.
			get { return ((StandardDeviation)Indicator).PointsCount; }
			set { SetProperty("PointsCount", value); }
		}
		protected internal StandardDeviationModel(StandardDeviation indicator, CustomModelProvider customModelProvider) 
			: base(indicator, customModelProvider)
		{
		}
	}
    /// <summary>
    /// Adds a single pass-through property, PointsCount, over the wrapped AverageTrueRange.
    /// </summary>
    [ModelOf(typeof(AverageTrueRange))]
    public class AverageTrueRangeModel : SeparatePaneIndicatorModel
    {
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AverageTrueRange.PointsCount")
        ]
        public int PointsCount
        {
            get { return ((AverageTrueRange)Indicator).PointsCount; }
            set { SetProperty("PointsCount", value); }
        }
        protected internal AverageTrueRangeModel(AverageTrueRange indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// Has the same single-property shape as AverageTrueRangeModel, over a CommodityChannelIndex.
    /// The resource key names the indicator type, so each model's display name is looked up
    /// separately.
    /// </summary>
    [ModelOf(typeof(CommodityChannelIndex))]
    public class CommodityChannelIndexModel : SeparatePaneIndicatorModel
    {
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CommodityChannelIndex.PointsCount")
        ]
        public int PointsCount
        {
            get { return ((CommodityChannelIndex)Indicator).PointsCount; }
            set { SetProperty("PointsCount", value); }
        }
        protected internal CommodityChannelIndexModel(CommodityChannelIndex indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// Pairs ValueLevel with PointsCount for a DetrendedPriceOscillator, both in the Behavior
    /// group.
    /// </summary>
    [ModelOf(typeof(DetrendedPriceOscillator))]
    public class DetrendedPriceOscillatorModel : SeparatePaneIndicatorModel
    {
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DetrendedPriceOscillator.ValueLevel")
        ]
        public ValueLevel ValueLevel
        {
            get { return ((DetrendedPriceOscillator)Indicator).ValueLevel; }
            set { SetProperty("ValueLevel", value); }
        }
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DetrendedPriceOscillator.PointsCount")
        ]
        public int PointsCount
        {
            get { return ((DetrendedPriceOscillator)Indicator).PointsCount; }
            set { SetProperty("PointsCount", value); }
        }
        protected internal DetrendedPriceOscillatorModel(DetrendedPriceOscillator indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// Unlike the single-count indicators, MassIndex carries two independent counts, each with its
    /// own setter name and resource key.
    /// </summary>
    [ModelOf(typeof(MassIndex))]
    public class MassIndexModel : SeparatePaneIndicatorModel
    {
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MassIndex.MovingAveragePointsCount")
        ]
        public int MovingAveragePointsCount
        {
            get { return ((MassIndex)Indicator).MovingAveragePointsCount; }
            set { SetProperty("MovingAveragePointsCount", value); }
        }
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MassIndex.SumPointsCount")
        ]
        public int SumPointsCount
        {
            get { return ((MassIndex)Indicator).SumPointsCount; }
            set { SetProperty("SumPointsCount", value); }
        }
        protected internal MassIndexModel(MassIndex indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// Derives from IndicatorModel rather than SeparatePaneIndicatorModel and declares no
    /// properties, so everything this model shows for a MedianPrice is inherited. ModelOf still
    /// pairs the MedianPrice type with this class.
    /// </summary>
    [ModelOf(typeof(MedianPrice))]
    public class MedianPriceModel : IndicatorModel
    {
        protected internal MedianPriceModel(MedianPrice indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// The largest model here, with three period counts, a signal line colour and style, and the
    /// value level, all read through the Macd helper.
    /// </summary>
    [ModelOf(typeof(MovingAverageConvergenceDivergence))]
    public class MovingAverageConvergenceDivergenceModel : SeparatePaneIndicatorModel
    {
        /// <summary>
        /// Private typed view of Indicator, so each getter below shares one cast instead of
        /// repeating it.
        /// </summary>
        private MovingAverageConvergenceDivergence Macd
        {
            get { return (MovingAverageConvergenceDivergence)Indicator; }
        }

        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MovingAverageConvergenceDivergence.LongPeriod")
        ]
        public int LongPeriod
        {
            get { return Macd.LongPeriod; }
            set { SetProperty("LongPeriod", value); }
        }
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MovingAverageConvergenceDivergence.ShortPeriod")
        ]
        public int ShortPeriod
        {
            get { return Macd.ShortPeriod; }
            set { SetProperty("ShortPeriod", value); }
        }
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MovingAverageConvergenceDivergence.SignalSmoothingPeriod")
        ]
        public int SignalSmoothingPeriod
        {
            get { return Macd.SignalSmoothingPeriod; }
            set { SetProperty("SignalSmoothingPeriod", value); }
        }
        /// <summary>
        /// Set through SetProperty like the others, but its attributes give only a category and a
        /// display name, with no options group.
        /// </summary>
        [
        LocalizableCategory(DesignerCategories.Appearance),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MovingAverageConvergenceDivergence.SignalLineColor")
        ]
        public System.Drawing.Color SignalLineColor
        {
            get { return Macd.SignalLineColor; }
            set { SetProperty("SignalLineColor", value); }
        }
        /// <summary>
        /// Has no setter, so this model offers no way to assign a different LineStyle and only
        /// exposes the value the getter returns.
        /// </summary>
        [
        LocalizableCategory(DesignerCategories.Appearance),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MovingAverageConvergenceDivergence.SignalLineStyle")
        ]
        public LineStyle SignalLineStyle
        {
            get { return Macd.SignalLineStyle; }
        }
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MovingAverageConvergenceDivergence.ValueLevel")
        ]
        public ValueLevel ValueLevel
        {
            get { return Macd.ValueLevel; }
            set { SetProperty("ValueLevel", value); }
        }
        protected internal MovingAverageConvergenceDivergenceModel(MovingAverageConvergenceDivergence indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// RateOfChange gets the same PointsCount and ValueLevel pair as DetrendedPriceOscillator,
    /// declared in the opposite order.
    /// </summary>
    [ModelOf(typeof(RateOfChange))]
    public class RateOfChangeModel : SeparatePaneIndicatorModel
    {
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RateOfChange.PointsCount")
        ]
        public int PointsCount
        {
            get { return ((RateOfChange)Indicator).PointsCount; }
            set { SetProperty("PointsCount", value); }
        }
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RateOfChange.ValueLevel")
        ]
        public ValueLevel ValueLevel
        {
            get { return ((RateOfChange)Indicator).ValueLevel; }
            set { SetProperty("ValueLevel", value); }
        }
        protected internal RateOfChangeModel(RateOfChange indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// RelativeStrengthIndex gets PointsCount and ValueLevel, and each getter casts Indicator on
    /// every read.
    /// </summary>
    [ModelOf(typeof(RelativeStrengthIndex))]
    public class RelativeStrengthIndexModel : SeparatePaneIndicatorModel
    {
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RelativeStrengthIndex.PointsCount")
        ]
        public int PointsCount
        {
            get { return ((RelativeStrengthIndex)Indicator).PointsCount; }
            set { SetProperty("PointsCount", value); }
        }
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RelativeStrengthIndex.ValueLevel")
        ]
        public ValueLevel ValueLevel
        {
            get { return ((RelativeStrengthIndex)Indicator).ValueLevel; }
            set { SetProperty("ValueLevel", value); }
        }
        protected internal RelativeStrengthIndexModel(RelativeStrengthIndex indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// TEMA is modelled as a moving average. It derives from MovingAverageModel, uses
    /// MovingAverageTypeConverter and declares nothing of its own, so all its properties come from
    /// that base.
    /// </summary>
    [
    ModelOf(typeof(TripleExponentialMovingAverageTema)),
    TypeConverter(typeof(MovingAverageTypeConverter))
    ]
    public class TripleExponentialMovingAverageTemaModel : MovingAverageModel {
        protected internal TripleExponentialMovingAverageTemaModel(TripleExponentialMovingAverageTema indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// Like MedianPriceModel, TypicalPrice needs only the base IndicatorModel and adds no
    /// properties.
    /// </summary>
    [ModelOf(typeof(TypicalPrice))]
    public class TypicalPriceModel : IndicatorModel
    {
        protected internal TypicalPriceModel(TypicalPrice indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// ChaikinsVolatility exposes only PointsCount, cast per read like the other single-count
    /// models.
    /// </summary>
    [ModelOf(typeof(ChaikinsVolatility))]
    public class ChaikinsVolatilityModel : SeparatePaneIndicatorModel
    {
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChaikinsVolatility.PointsCount")
        ]
        public int PointsCount
        {
            get { return ((ChaikinsVolatility)Indicator).PointsCount; }
            set { SetProperty("PointsCount", value); }
        }
        protected internal ChaikinsVolatilityModel(ChaikinsVolatility indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// Pairs WeightedClose with a model that, like the MedianPrice and TypicalPrice ones, adds no
    /// properties.
    /// </summary>
    [ModelOf(typeof(WeightedClose))]
    public class WeightedCloseModel : IndicatorModel
    {
        protected internal WeightedCloseModel(WeightedClose indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    [ModelOf(typeof(WilliamsR))]
    public class WilliamsRModel : SeparatePaneIndicatorModel
    {
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WilliamsR.PointsCount")
        ]
        public int PointsCount
        {
            get { return ((WilliamsR)Indicator).PointsCount; }
            set { SetProperty("PointsCount", value); }
        }
        protected internal WilliamsRModel(WilliamsR indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// Trix, unlike the TEMA variant above, is a separate-pane model with its own PointsCount and
    /// ValueLevel rather than a moving-average model.
    /// </summary>
    [ModelOf(typeof(TripleExponentialMovingAverageTrix))]
    public class TripleExponentialMovingAverageTrixModel : SeparatePaneIndicatorModel
    {
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TripleExponentialMovingAverageTrix.PointsCount")
        ]
        public int PointsCount
        {
            get { return ((TripleExponentialMovingAverageTrix)Indicator).PointsCount; }
            set { SetProperty("PointsCount", value); }
        }
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TripleExponentialMovingAverageTrix.ValueLevel")
        ]
        public ValueLevel ValueLevel
        {
            get { return ((TripleExponentialMovingAverageTrix)Indicator).ValueLevel; }
            set { SetProperty("ValueLevel", value); }
        }
        protected internal TripleExponentialMovingAverageTrixModel(TripleExponentialMovingAverageTrix indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// Derives from IndicatorModel, not the separate-pane base, yet carries the most settings after
    /// MACD: a count, the value level, band colour and style, and a multiplier.
    /// </summary>
    [ModelOf(typeof(BollingerBands))]
    public class BollingerBandsModel : IndicatorModel
    {
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BollingerBands.PointsCount")
        ]
        public int PointsCount
        {
            get { return ((BollingerBands)Indicator).PointsCount; }
            set { SetProperty("PointsCount", value); }
        }
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BollingerBands.ValueLevel")
        ]
        public ValueLevel ValueLevel
        {
            get { return ((BollingerBands)Indicator).ValueLevel; }
            set { SetProperty("ValueLevel", value); }
        }
        [
        PropertyForOptions("Appearance"),
        LocalizableCategory(DesignerCategories.Appearance),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BollingerBands.BandsColor")
        ]
        public System.Drawing.Color BandsColor
        {
            get { return ((BollingerBands)Indicator).BandsColor; }
            set { SetProperty("BandsColor", value); }
        }
        /// <summary>
        /// Getter only, as with SignalLineStyle in the MACD model, so no LineStyle can be assigned
        /// through this model.
        /// </summary>
        [
        LocalizableCategory(DesignerCategories.Appearance),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BollingerBands.BandsLineStyle")
        ]
        public LineStyle BandsLineStyle
        {
            get { return ((BollingerBands)Indicator).BandsLineStyle; }
        }
        /// <summary>
        /// The only double-valued property in the file. It is forwarded without rounding or bounds
        /// checks, so a zero or negative multiplier reaches SetProperty unchanged.
        /// </summary>
        [
        PropertyForOptions("Behavior"),
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BollingerBands.StandardDeviationMultiplier")
        ]
        public double StandardDeviationMultiplier
        {
            get { return ((BollingerBands)Indicator).StandardDeviationMultiplier; }
            set { SetProperty("StandardDeviationMultiplier", value); }
        }
        protected internal BollingerBandsModel(BollingerBands indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// Abstract, so only subclasses such as StandardErrorBarsModel are created. Each passes its own
    /// ErrorBars subtype to the protected constructor, and all of them share Direction and
    /// EndStyle.
    /// </summary>
    [ModelOf(typeof(ErrorBars))]
    public abstract class ErrorBarsModel : IndicatorModel
    {
        /// <summary>
        /// Private typed view shared by Direction and EndStyle. The constructor takes any
        /// ErrorBars, so the cast holds for every subclass.
        /// </summary>
        private ErrorBars ErrorBars
        {
            get { return (ErrorBars)Indicator; }
        }

        /// <summary>
        /// Both error-bar settings sit in the Appearance group, whereas the indicator counts above
        /// sit in Behavior.
        /// </summary>
        [
        PropertyForOptions("Appearance"),
        LocalizableCategory(DesignerCategories.Appearance),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ErrorBars.Direction")
        ]
        public ErrorBarDirection Direction
        {
            get { return ErrorBars.Direction; }
            set { SetProperty("Direction", value); }
        }
        [
        PropertyForOptions("Appearance"),
        LocalizableCategory(DesignerCategories.Appearance),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ErrorBars.EndStyle")
        ]
        public ErrorBarEndStyle EndStyle
        {
            get { return ErrorBars.EndStyle; }
            set { SetProperty("EndStyle", value); }
        }
        protected internal ErrorBarsModel(ErrorBars indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
    /// <summary>
    /// Adds nothing to ErrorBarsModel. ModelOf pairs StandardErrorBars with it, and its constructor
    /// narrows the accepted indicator to that type.
    /// </summary>
    [ModelOf(typeof(StandardErrorBars))]
    public class StandardErrorBarsModel : ErrorBarsModel
    {
        protected internal StandardErrorBarsModel(StandardErrorBars indicator, CustomModelProvider customModelProvider) 
            : base(indicator, customModelProvider)
		{
        }
    }
}
