/*
 * Wraps chart elements (error bar indicators, fill options and candlestick reduction options) in
 * designer models that a property grid can edit. Each property getter reads the live value from
 * the wrapped element, which is reached by casting Indicator, FillOptionsBase or ChartElement.
 * Each setter never assigns directly and instead hands the property name and value to SetProperty.
 * Attributes link each model to its element type and supply display names, categories, editors and
 * converters. The fill models form a chain: a Color2 base, then a gradient base that fixes the
 * fill modes, then concrete classes with their own mode properties.
 */
namespace CYMENEX.XtraCharts.Designer {
    using System.Drawing;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing.Design;
    using CYMENEX.Data;
    using CYMENEX.XtraCharts;
    using CYMENEX.Data.Filtering;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using CYMENEX.Utils.Serializing;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using CYMENEX.Charts.Core;
    using CYMENEX.XtraCharts.Designer.Native;
    using DataSourceBasedErrorBarsDataMemberCommand = Native.SetDataSourceBasedErrorBarsDataMemberCommand;
    using CYMENEX.XtraCharts.Designer.Localization;
    [ModelOf(typeof(StandardDeviationErrorBars))]
    public class StandardDeviationErrorBarsModel : ErrorBarsModel {
        /// <summary>
        /// The constructor only accepts a StandardDeviationErrorBars, so this cast matches the
        /// indicator handed to the base constructor.
        /// </summary>
        StandardDeviationErrorBars StandardDeviationErrorBars { get { return (StandardDeviationErrorBars)Indicator; } }
        [PropertyForOptions("Behavior")]
        [LocalizableCategory(DesignerCategories.Behavior)]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StandardDeviationErrorBars.Multiplier")]
        public double Multiplier {
            // Reads straight from the indicator, so the grid always shows the element's current
            // value, not a copy held by the model.
            get { return StandardDeviationErrorBars.Multiplier; }
            // The name goes to SetProperty as a string literal, so renaming this property does not
            // update the literal.
            set { SetProperty("Multiplier", value); }
        }
        protected internal StandardDeviationErrorBarsModel(StandardDeviationErrorBars indicator, CustomModelProvider customModelProvider)
                : base(indicator, customModelProvider) {
        }
    }
    [ModelOf(typeof(PercentageErrorBars))]
    public class PercentageErrorBarsModel : ErrorBarsModel {
        PercentageErrorBars PercentageErrorBars { get { return (PercentageErrorBars)Indicator; } }
        [PropertyForOptions("Behavior")]
        [LocalizableCategory(DesignerCategories.Behavior)]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PercentageErrorBars.Percent")]
        public double Percent {
            get { return PercentageErrorBars.Percent; }
            // Same pattern as Multiplier above: the value goes through SetProperty by name rather
            // than onto the indicator directly.
            set { SetProperty("Percent", value); }
        }
        protected internal PercentageErrorBarsModel(PercentageErrorBars indicator, CustomModelProvider customModelProvider)
                : base(indicator, customModelProvider) {
        }
    }
    [ModelOf(typeof(FixedValueErrorBars))]
    public class FixedValueErrorBarsModel : ErrorBarsModel {
        FixedValueErrorBars FixedValueErrorBars { get { return (FixedValueErrorBars)Indicator; } }
        /// <summary>
        /// NegativeError and PositiveError are separate values, so the two sides of the bar can
        /// have different sizes.
        /// </summary>
        [PropertyForOptions("Behavior")]
        [LocalizableCategory(DesignerCategories.Behavior)]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FixedValueErrorBars.NegativeError")]
        public double NegativeError {
            get { return FixedValueErrorBars.NegativeError; }
            set { SetProperty("NegativeError", value); }
        }
        [PropertyForOptions("Behavior")]
        [LocalizableCategory(DesignerCategories.Behavior)]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FixedValueErrorBars.PositiveError")]
        public double PositiveError {
            get { return FixedValueErrorBars.PositiveError; }
            set { SetProperty("PositiveError", value); }
        }
        protected internal FixedValueErrorBarsModel(FixedValueErrorBars indicator, CustomModelProvider customModelProvider)
                : base(indicator, customModelProvider) {
        }
    }
    [ModelOf(typeof(DataSourceBasedErrorBars))]
    public class DataSourceBasedErrorBarsModel : ErrorBarsModel {
        /// <summary>
        /// Stays null until InitializeCommandManager runs. SetDataMember dereferences it, so
        /// InitializeCommandManager must be called first.
        /// </summary>
        DataSourceBasedErrorBarsDataMemberCommand setDataMemberCommand;
        /// <summary>
        /// Internal rather than private, unlike the casts in the sibling error bar models, so other
        /// designer code in the assembly can reach the typed indicator.
        /// </summary>
        internal DataSourceBasedErrorBars DataSourceBasedErrorBars { get { return (DataSourceBasedErrorBars)Indicator; } }
        /// <summary>
        /// Both data member properties use the indicator data member editor and converter, so the
        /// grid offers the series data source's members rather than free text.
        /// </summary>
        [Editor(typeof(IndicatorDataMemberModelEditor), typeof(UITypeEditor))]
        [LocalizableCategory(DesignerCategories.Data)]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DataSourceBasedErrorBars.NegativeErrorDataMember")]
        [TypeConverter(typeof(DesignerDataMemberTypeConverter))]
        public string NegativeErrorDataMember {
            get { return DataSourceBasedErrorBars.NegativeErrorDataMember; }
            set { SetProperty("NegativeErrorDataMember", value); }
        }
        [Editor(typeof(IndicatorDataMemberModelEditor), typeof(UITypeEditor))]
        [LocalizableCategory(DesignerCategories.Data)]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DataSourceBasedErrorBars.PositiveErrorDataMember")]
        [TypeConverter(typeof(DesignerDataMemberTypeConverter))]
        public string PositiveErrorDataMember {
            get { return DataSourceBasedErrorBars.PositiveErrorDataMember; }
            set { SetProperty("PositiveErrorDataMember", value); }
        }
        protected internal DataSourceBasedErrorBarsModel(DataSourceBasedErrorBars indicator, CustomModelProvider customModelProvider)
                : base(indicator, customModelProvider) {
        }
        /// <summary>
        /// Answers whether data members can be chosen for these error bars, ignoring isDesignTime.
        /// </summary>
        internal override bool IsSupportsDataControl(bool isDesignTime) {
            // Walks up the model tree to the owning series. Error bars outside any series give
            // null here, and the method then returns false.
            SeriesBaseModel seriesModel = FindParent<SeriesBaseModel>();
            // True only when a series model exists and its series has a data source. A series with
            // no bound data source also returns false.
            return seriesModel != null && CYMENEX.XtraCharts.Native.SeriesDataBindingUtils.GetDataSource(seriesModel.SeriesBase) != null;
        }
        internal override void InitializeCommandManager(Native.CommandManager commandManager) {
            // Creates the command before the base initialization, so the field is ready whatever
            // the base does with the manager.
            this.setDataMemberCommand = new DataSourceBasedErrorBarsDataMemberCommand(commandManager);
            base.InitializeCommandManager(commandManager);
        }
        internal override void SetDataMember(DataMemberInfo dataMemberInfo, string dataMember) {
            // The base handling runs first. The command then receives the property name from
            // dataMemberInfo, the chosen member and this model as its target.
            base.SetDataMember(dataMemberInfo, dataMember);
            this.setDataMemberCommand.Execute(new CYMENEX.XtraCharts.Designer.Native.SetDataMemberCommandParameter(dataMemberInfo.PropertyName, dataMember, this));
        }
        /// <summary>
        /// Builds the drag-and-drop entries for this model, positive first and then negative, so
        /// that order is what consumers see.
        /// </summary>
        internal override List<DataMemberInfo> GetDataMembersInfo(DesignerDataMemberTypeConverter converter) {
            List<DataMemberInfo> list = new List<DataMemberInfo>();
            // With a converter, the shown value is the converter's text for the current member.
            // With a null converter, the raw string is used. Only Numerical scale types are listed
            // as acceptable for the error member.
            list.Add(new DataMemberInfo("PositiveErrorDataMember", ChartDesignerLocalizer.GetString(ChartDesignerStringId.DragDropDataMembers_PositiveError), converter != null ? converter.ConvertTo(this, PositiveErrorDataMember) : PositiveErrorDataMember, new ScaleType[] { ScaleType.Numerical }));
            // Mirrors the positive entry, with the same single Numerical scale type.
            list.Add(new DataMemberInfo("NegativeErrorDataMember", ChartDesignerLocalizer.GetString(ChartDesignerStringId.DragDropDataMembers_NegativeError), converter != null ? converter.ConvertTo(this, NegativeErrorDataMember) : NegativeErrorDataMember, new ScaleType[] { ScaleType.Numerical }));
            return list;
        }
    }
    [ModelOf(typeof(SolidFillOptions)), TypeConverter(typeof(CYMENEX.XtraCharts.Design.SolidFillOptionsTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SolidFillOptions")]
    public class SolidFillOptionsModel : FillOptionsBaseModel {
        protected SolidFillOptions SolidFillOptions { get { return (SolidFillOptions)FillOptionsBase; } }
        /// <summary>
        /// Solid reports Solid for both the 2D and 3D fill modes.
        /// </summary>
        protected internal override FillMode FillMode { get { return FillMode.Solid; } }
        protected internal override FillMode3D FillMode3D { get { return FillMode3D.Solid; } }
        protected internal SolidFillOptionsModel(SolidFillOptions solidFillOptions, CustomModelProvider customModelProvider) : base(solidFillOptions, customModelProvider) { }
    }
    [ModelOf(typeof(FillOptionsColor2Base))]
    public abstract class FillOptionsColor2BaseModel : FillOptionsBaseModel {
        /// <summary>
        /// Every subclass casts the same FillOptionsBase to its own type, and each constructor's
        /// parameter type keeps these casts in agreement.
        /// </summary>
        protected FillOptionsColor2Base FillOptionsColor2Base { get { return (FillOptionsColor2Base)FillOptionsBase; } }
        [PropertyForOptions]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FillOptionsColor2Base.Color2")]
        public Color Color2 {
            get { return FillOptionsColor2Base.Color2; }
            set { SetProperty("Color2", value); }
        }
        protected internal FillOptionsColor2BaseModel(FillOptionsColor2Base fillOptionsColor2Base, CustomModelProvider customModelProvider)
            : base(fillOptionsColor2Base, customModelProvider) { }
    }
    [ModelOf(typeof(HatchFillOptions)), TypeConverter(typeof(CYMENEX.XtraCharts.Design.HatchFillOptionsTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.HatchFillOptions")]
    public class HatchFillOptionsModel : FillOptionsColor2BaseModel {
        protected HatchFillOptions HatchFillOptions { get { return (HatchFillOptions)FillOptionsBase; } }
        protected internal override FillMode FillMode { get { return FillMode.Hatch; } }
        /// <summary>
        /// Hatch reports Gradient-free and Solid-free FillMode3D.Empty, while its 2D mode is Hatch.
        /// </summary>
        protected internal override FillMode3D FillMode3D { get { return FillMode3D.Empty; } }
        [PropertyForOptions]
        [TypeConverter(typeof(CYMENEX.XtraCharts.Design.HatchStyleTypeConverter))]
        [Editor(typeof(CYMENEX.XtraCharts.Design.HatchStyleTypeEditor), typeof(UITypeEditor))]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.HatchFillOptions.HatchStyle")]
        public HatchStyle HatchStyle {
            get { return HatchFillOptions.HatchStyle; }
            set { SetProperty("HatchStyle", value); }
        }
        protected internal HatchFillOptionsModel(HatchFillOptions hatchFillOptions, CustomModelProvider customModelProvider) : base(hatchFillOptions, customModelProvider) { }
    }
    [ModelOf(typeof(GradientFillOptionsBase))]
    public abstract class GradientFillOptionsBaseModel : FillOptionsColor2BaseModel {
        protected GradientFillOptionsBase GradientFillOptionsBase { get { return (GradientFillOptionsBase)FillOptionsBase; } }
        protected internal override FillMode FillMode { get { return FillMode.Gradient; } }
        protected internal override FillMode3D FillMode3D { get { return FillMode3D.Gradient; } }
        protected internal GradientFillOptionsBaseModel(GradientFillOptionsBase gradientFillOptionsBase, CustomModelProvider customModelProvider) : base(gradientFillOptionsBase, customModelProvider) { }
    }
    [ModelOf(typeof(RectangleGradientFillOptions)), TypeConverter(typeof(CYMENEX.XtraCharts.Design.RectangleGradientFillOptionsTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RectangleGradientFillOptions")]
    public class RectangleGradientFillOptionsModel : GradientFillOptionsBaseModel {
        protected RectangleGradientFillOptions RectangleGradientFillOptions { get { return (RectangleGradientFillOptions)FillOptionsBase; } }
        [PropertyForOptions]
        [Editor(typeof(CYMENEX.XtraCharts.Designer.Native.RectangleGradientModeModelEditor), typeof(UITypeEditor))]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RectangleGradientFillOptions.GradientMode")]
        public RectangleGradientMode GradientMode {
            get { return RectangleGradientFillOptions.GradientMode; }
            set { SetProperty("GradientMode", value); }
        }
        protected internal RectangleGradientFillOptionsModel(RectangleGradientFillOptions rectangleGradientFillOptions, CustomModelProvider customModelProvider) : base(rectangleGradientFillOptions, customModelProvider) { }
    }
    [ModelOf(typeof(PolygonGradientFillOptions)), TypeConverter(typeof(CYMENEX.XtraCharts.Design.PolygonGradientFillOptionsTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PolygonGradientFillOptions")]
    public class PolygonGradientFillOptionsModel : GradientFillOptionsBaseModel {
        protected PolygonGradientFillOptions PolygonGradientFillOptions { get { return (PolygonGradientFillOptions)FillOptionsBase; } }
        [PropertyForOptions]
        [Editor(typeof(CYMENEX.XtraCharts.Designer.Native.PolygonGradientModeModelEditor), typeof(UITypeEditor))]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PolygonGradientFillOptions.GradientMode")]
        public PolygonGradientMode GradientMode {
            get { return PolygonGradientFillOptions.GradientMode; }
            set { SetProperty("GradientMode", value); }
        }
        protected internal PolygonGradientFillOptionsModel(PolygonGradientFillOptions polygonGradientFillOptions, CustomModelProvider customModelProvider)
            : base(polygonGradientFillOptions, customModelProvider) { }
    }
    [ModelOf(typeof(CandleStickReductionOptions)), TypeConverter(typeof(CYMENEX.Utils.Design.LocalizableExpandableObjectTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CandleStickReductionOptions")]
    public class CandleStickReductionOptionsModel : ReductionStockOptionsModel {
        /// <summary>
        /// Casts ChartElement, not Indicator or FillOptionsBase. The constructor accepts any
        /// ReductionStockOptions, so this cast only succeeds when a CandleStickReductionOptions was
        /// passed, and it is checked when the property is first read.
        /// </summary>
        CandleStickReductionOptions CandleStickReductionOptions { get { return (CandleStickReductionOptions)ChartElement; } }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CandleStickReductionOptions.FillMode")]
        public CandleStickFillMode FillMode {
            get { return CandleStickReductionOptions.FillMode; }
            set { SetProperty("FillMode", value); }
        }
        protected internal CandleStickReductionOptionsModel(ReductionStockOptions reductionStockOptions, CustomModelProvider customModelProvider) : base(reductionStockOptions, customModelProvider) { }
    }
}
