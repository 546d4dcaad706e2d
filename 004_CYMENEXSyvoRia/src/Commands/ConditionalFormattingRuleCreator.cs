/*
 * Turns the settings of a conditional formatting rule view model into either a worksheet
 * conditional formatting object or a view-info object, using one shared decision tree. The
 * abstract base reads the view model's active flags and type enums and dispatches to one of ten
 * abstract factory methods. ConditionalFormattingRuleCreator implements those methods against the
 * active worksheet and its document cache. ConditionalFormattingViewInfoRuleCreator instead fills
 * view-info objects with value strings rebuilt for each range. Both expose Create, which runs the
 * base dispatch and casts the result with as, so a result of the wrong type comes back as null.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Forms;
namespace CYMENEX.SyvoRia.Commands {
    #region ConditionalFormattingRuleCreatorBase
    /// <summary>
    /// Holds the view model and worksheet that every factory method reads; the choice of rule kind
    /// is made only here, while subclasses decide what object each kind becomes.
    /// </summary>
    public abstract class ConditionalFormattingRuleCreatorBase {
        /// <summary>
        /// Source of every setting read during dispatch; the constructor rejects null for it.
        /// </summary>
        readonly ConditionalFormattingRuleViewModelBase viewModel;
        /// <summary>
        /// May be null: the view-info creator passes null, so only a subclass given a real sheet
        /// can rely on ActiveSheet.
        /// </summary>
        readonly Worksheet activeSheet;
        protected ConditionalFormattingRuleCreatorBase(ConditionalFormattingRuleViewModelBase viewModel, Worksheet activeSheet) {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            this.viewModel = viewModel;
            this.activeSheet = activeSheet;
        }
        protected Worksheet ActiveSheet { get { return activeSheet; } }
        /// <summary>
        /// Read on every access, so each view-info object gets the view model's Format as it is at
        /// the moment that object is built.
        /// </summary>
        protected MergedDifferentialFormat Format { get { return viewModel.Format; } }
        /// <summary>
        /// One factory hook per rule kind; each returns object so the two subclasses can return
        /// unrelated types, and each Create casts the result.
        /// </summary>
        protected abstract object CreateRangeCF(CellRangeBase range, ConditionalFormattingRangeCondition condition, string value1, string value2);
        protected abstract object CreateExpressionCF(CellRangeBase range, ConditionalFormattingExpressionCondition condition, string value);
        protected abstract object CreateSpecialCF(CellRangeBase range, ConditionalFormattingSpecialCondition condition);
        protected abstract object CreateTimePeriodCF(CellRangeBase range, ConditionalFormattingTimePeriod condition);
        protected abstract object CreateTextCF(CellRangeBase range, ConditionalFormattingTextCondition condition, string value);
        protected abstract object CreateRankCF(CellRangeBase range, ConditionalFormattingRankCondition condition, int rank);
        protected abstract object CreateAverageCF(CellRangeBase range, ConditionalFormattingAverageCondition condition, int stdDev);
        /// <summary>
        /// The value-based kinds receive the whole view model rather than a range, because they
        /// need many of its point, color, bar and icon settings.
        /// </summary>
        protected abstract object CreateColorScaleCF(ConditionalFormattingRuleViewModelBase viewModel);
        protected abstract object CreateDataBarCF(ConditionalFormattingRuleViewModelBase viewModel);
        protected abstract object CreateIconSetCF(ConditionalFormattingRuleViewModelBase viewModel);
        /// <summary>
        /// Entry point of the dispatch: the scale, bar and icon kinds when
        /// FormatAllCellsBasedTheirValuesActive is set, otherwise the formula kinds. For example,
        /// that flag true with DataBar chosen goes to CreateDataBarCF; any value type other than
        /// the two color scales and DataBar falls through to an icon set.
        /// </summary>
        protected object CreateConditionalFormattingObject() {
            if (!viewModel.FormatAllCellsBasedTheirValuesActive)
                return CreateFormulaCF(viewModel.Range);
            ConditionalFormattingCellsBasedOnValuesType valuesType = viewModel.FormatCellsBasedOnValuesType;
            if (valuesType == ConditionalFormattingCellsBasedOnValuesType.ColorScale2 || valuesType == ConditionalFormattingCellsBasedOnValuesType.ColorScale3)
                return CreateColorScaleCF(viewModel);
            if (valuesType == ConditionalFormattingCellsBasedOnValuesType.DataBar)
                return CreateDataBarCF(viewModel);
            return CreateIconSetCF(viewModel);
        }
        /// <summary>
        /// Checks the formula-style flags in a fixed order, so if several were set the earliest
        /// wins; when none is set, the rule is a custom formula built from viewModel.Formula with
        /// ExpressionIsTrue.
        /// </summary>
        object CreateFormulaCF(CellRangeBase range) {
            if (viewModel.FormatOnlyCellsThatContainActive)
                return CreateConditionalFormattingFormatCellsThatContain(range);
            if (viewModel.FormatOnlyTopOrBottomRankedValuesActive)
                return CreateRankCF(range, viewModel.RankCondition, viewModel.RankValue);
            if (viewModel.FormatOnlyValuesThatAreAboveOrBelowAverageActive)
                return CreateAverageCF(range, viewModel.ConditionalFormattingAverageConditionInfo.Condition, viewModel.ConditionalFormattingAverageConditionInfo.StdDev);
            if (viewModel.FormatOnlyUniqueOrDuplicateValuesActive)
                return CreateSpecialCF(range, GetUniqueOrDuplicateCondition());
            return CreateExpressionCF(range, ConditionalFormattingExpressionCondition.ExpressionIsTrue, viewModel.Formula);
        }
        /// <summary>
        /// Only ContainUniqueValue is passed through; every other special condition value, whatever
        /// it is, becomes ContainDuplicateValue.
        /// </summary>
        ConditionalFormattingSpecialCondition GetUniqueOrDuplicateCondition() {
            if (viewModel.ConditionalFormattingSpecialConditionType == ConditionalFormattingSpecialCondition.ContainUniqueValue)
                return ConditionalFormattingSpecialCondition.ContainUniqueValue;
            return ConditionalFormattingSpecialCondition.ContainDuplicateValue;
        }
        /// <summary>
        /// Blanks, NoBlanks and Errors map to fixed special conditions, and any type not named in
        /// the switch becomes NotContainError.
        /// </summary>
        object CreateConditionalFormattingFormatCellsThatContain(CellRangeBase range) {
            switch (viewModel.FormatCellsThatContainType) {
                case ConditionalFormattingCellsThatContainsType.CellValue:
                    // Passes both range bounds and the single comparison value; the operator
                    // chosen below decides which of them is actually used.
                    return CreateConditionalFormattingCellValueOperatorType(range, viewModel.FirstValueRangeOperators, viewModel.SecondValueRangeOperators, viewModel.ValueCompareOperators);
                case ConditionalFormattingCellsThatContainsType.SpecificText:
                    return CreateTextCF(range, viewModel.ConditionalFormattingTextConditionType, viewModel.TextValue);
                case ConditionalFormattingCellsThatContainsType.DatesOccurring:
                    return CreateTimePeriodCF(range, viewModel.ConditionalFormattingTimePeriodType);
                case ConditionalFormattingCellsThatContainsType.Blanks:
                    return CreateSpecialCF(range, ConditionalFormattingSpecialCondition.ContainBlanks);
                case ConditionalFormattingCellsThatContainsType.NoBlanks:
                    return CreateSpecialCF(range, ConditionalFormattingSpecialCondition.ContainNonBlanks);
                case ConditionalFormattingCellsThatContainsType.Errors:
                    return CreateSpecialCF(range, ConditionalFormattingSpecialCondition.ContainError);
                default:
                    return CreateSpecialCF(range, ConditionalFormattingSpecialCondition.NotContainError);
            }
        }
        /// <summary>
        /// Between and NotBetween use both bounds, as Inside and Outside; every other operator
        /// compares against valueCompare alone, and any operator not named in the switch becomes
        /// LessThanOrEqual.
        /// </summary>
        object CreateConditionalFormattingCellValueOperatorType(CellRangeBase range, string value1, string value2, string valueCompare){
            switch (viewModel.ConditionalFormattingCellValueOperatorType) {
                case ConditionalFormattingCellValueOperatorType.Between:
                    return CreateRangeCF(range, ConditionalFormattingRangeCondition.Inside, value1, value2);
                case ConditionalFormattingCellValueOperatorType.NotBetween:
                    return CreateRangeCF(range, ConditionalFormattingRangeCondition.Outside, value1, value2);
                case ConditionalFormattingCellValueOperatorType.EqualTo:
                    return CreateExpressionCF(range, ConditionalFormattingExpressionCondition.EqualTo, valueCompare);
                case ConditionalFormattingCellValueOperatorType.NotEqualTo:
                    return CreateExpressionCF(range, ConditionalFormattingExpressionCondition.InequalTo, valueCompare);
                case ConditionalFormattingCellValueOperatorType.GreaterThan:
                    return CreateExpressionCF(range, ConditionalFormattingExpressionCondition.GreaterThan, valueCompare);
                case ConditionalFormattingCellValueOperatorType.LessThan:
                    return CreateExpressionCF(range, ConditionalFormattingExpressionCondition.LessThan, valueCompare);
                case ConditionalFormattingCellValueOperatorType.GreaterThanOrEqualTo:
                    return CreateExpressionCF(range, ConditionalFormattingExpressionCondition.GreaterThanOrEqual, valueCompare);
                default:
                    return CreateExpressionCF(range, ConditionalFormattingExpressionCondition.LessThanOrEqual, valueCompare);
            }
        }
    }
    #endregion
    /// <summary>
    /// Builds conditional formatting objects bound to the active worksheet. Formula kinds are
    /// delegated to FormulaConditionalFormattingFactory, while scales, bars and icon sets are
    /// assembled here from converted value objects and cached color indexes.
    /// </summary>
    public class ConditionalFormattingRuleCreator : ConditionalFormattingRuleCreatorBase {
        public ConditionalFormattingRuleCreator(ConditionalFormattingRuleViewModelBase viewModel, Worksheet activeSheet) : base(viewModel, activeSheet) { }
        /// <summary>
        /// Needs a non-null ActiveSheet; it reaches the workbook cache that supplies color and
        /// display-info indexes.
        /// </summary>
        DocumentCache Cache { get { return ActiveSheet.Workbook.Cache; } }
        /// <summary>
        /// Returns null if the dispatched factory produced anything that is not a
        /// ConditionalFormatting.
        /// </summary>
        public ConditionalFormatting Create() {
            return CreateConditionalFormattingObject() as ConditionalFormatting;
        }
        protected override object CreateAverageCF(CellRangeBase range, ConditionalFormattingAverageCondition condition, int stdDev) {
            return FormulaConditionalFormattingFactory.GetAverage(ActiveSheet, range, condition, stdDev);
        }
        protected override object CreateRangeCF(CellRangeBase range, ConditionalFormattingRangeCondition condition, string value1, string value2) {
            return FormulaConditionalFormattingFactory.GetRange(ActiveSheet, range, condition, value1, value2);
        }
        protected override object CreateTextCF(CellRangeBase range, ConditionalFormattingTextCondition condition, string value) {
            return FormulaConditionalFormattingFactory.GetText(ActiveSheet, range, condition, value);
        }
        protected override object CreateTimePeriodCF(CellRangeBase range, ConditionalFormattingTimePeriod condition){
            return FormulaConditionalFormattingFactory.GetTime(ActiveSheet, range, condition);
        }
        protected override object CreateExpressionCF(CellRangeBase range, ConditionalFormattingExpressionCondition condition, string value) {
            return FormulaConditionalFormattingFactory.GetExpression(ActiveSheet, range, condition, value);
        }
        protected override object CreateSpecialCF(CellRangeBase range, ConditionalFormattingSpecialCondition condition) {
            return FormulaConditionalFormattingFactory.GetSpecial(ActiveSheet, range, condition);
        }
        protected override object CreateRankCF(CellRangeBase range, ConditionalFormattingRankCondition condition, int rank) {
            return FormulaConditionalFormattingFactory.GetRank(ActiveSheet, range, condition, rank);
        }
        /// <summary>
        /// Overload used for scale points and bar bounds, which always pass isGreaterOrEqual as
        /// true; icon thresholds use the three-argument form with their own flags.
        /// </summary>
        ConditionalFormattingValueObject CreateValue(ConditionalFormattingValueObjectType valueType, string value) {
            return CreateValue(valueType, value, true);
        }
        ConditionalFormattingValueObject CreateValue(ConditionalFormattingValueObjectType valueType, string value, bool isGreaterOrEqual) {
            // The text from the view model is converted by CFValueToInvartiantCultureConverter for
            // its value type and the active sheet before the value object is built.
            string validValue = CFValueToInvartiantCultureConverter.Convert(value, valueType, ActiveSheet);
            return new ConditionalFormattingValueObject(ActiveSheet, valueType, validValue, isGreaterOrEqual);
        }
        /// <summary>
        /// Data bar colors are stored as indexes, obtained from the color cache's GetItemIndex for
        /// a ColorModelInfo made from the color.
        /// </summary>
        int GetColorIndex(System.Drawing.Color color) {
            return Cache.ColorModelInfoCache.GetItemIndex(CYMENEX.Office.Model.ColorModelInfo.Create(color));
        }
        protected override object CreateColorScaleCF(ConditionalFormattingRuleViewModelBase viewModel) {
            var pointsData = CreatePointsData(viewModel);
            return new ColorScaleConditionalFormatting(ActiveSheet, viewModel.Range, pointsData);
        }
        /// <summary>
        /// Yields two or three points, with the middle one present only when its color is set.
        /// Example: a transparent or empty MiddlePointColor gives {low, high}; otherwise {low,
        /// middle, high}, so index 0 is the low point in both cases.
        /// </summary>
        ColorScalePointData[] CreatePointsData(ConditionalFormattingRuleViewModelBase viewModel) {
            var point1 = new ColorScalePointData(CreateValue(viewModel.LowPointValueType, viewModel.LowPointValue), viewModel.LowPointColor);
            var point3 = new ColorScalePointData(CreateValue(viewModel.HighPointValueType, viewModel.HighPointValue), viewModel.HighPointColor);
            if (CYMENEX.Utils.DXColor.IsTransparentOrEmpty(viewModel.MiddlePointColor))
                return new ColorScalePointData[] { point1, point3 };
            // The middle value is read and converted only when a middle color is set.
            var point2 = new ColorScalePointData(CreateValue(viewModel.MiddlePointValueType, viewModel.MiddlePointValue), viewModel.MiddlePointColor);
            return new ColorScalePointData[] { point1, point2, point3 };
        }
        /// <summary>
        /// Builds the bar from its converted low and high bounds and the fill color, then sets its
        /// color indexes and the display-info index.
        /// </summary>
        protected override object CreateDataBarCF(ConditionalFormattingRuleViewModelBase viewModel) {
            var lowBound = CreateValue(viewModel.LowBoundValueType, viewModel.LowBoundValue);
            var highBound = CreateValue(viewModel.HighBoundValueType, viewModel.HighBoundValue);
            var dataBar = new DataBarConditionalFormatting(ActiveSheet, viewModel.Range, lowBound, highBound, viewModel.FillColor);
            // Both border indexes are set only when HaveBorder is true; otherwise they keep the
            // values DataBarConditionalFormatting starts with.
            if (viewModel.HaveBorder) {
                dataBar.BorderColorIndex = GetColorIndex(viewModel.BorderColor);
                // The negative border reuses the positive border color when
                // IsNegativeBorderColorSameAsPositive is set.
                dataBar.NegativeValueBorderColorIndex = GetColorIndex(viewModel.IsNegativeBorderColorSameAsPositive ? viewModel.BorderColor : viewModel.NegativeValueBorderColor);
            }
            // Negative fill and axis colors are set whether or not the bar has a border.
            dataBar.NegativeValueColorIndex = GetColorIndex(viewModel.IsNegativeFillColorSameAsPositive ? viewModel.FillColor : viewModel.NegativeValueFillColor);
            dataBar.AxisColorIndex = GetColorIndex(viewModel.AxisColor);
            dataBar.ConditionalFormattingIndex = GetDataBarInfoIndex(viewModel);
            return dataBar;
        }
        /// <summary>
        /// Packs the bar display options into an info object and returns its cache index for the
        /// bar. ShowValue is the inverse of ShowBarOnly, so ShowBarOnly true means values are
        /// hidden.
        /// </summary>
        int GetDataBarInfoIndex(ConditionalFormattingRuleViewModelBase viewModel) {
            var info = new DataBarConditionalFormattingInfo();
            info.AxisPosition = viewModel.AxisPosition;
            info.Direction = viewModel.DataBarDirection;
            info.ShowValue = !viewModel.ShowBarOnly;
            info.GradientFill = viewModel.GradientFill;
            // The width limits are fixed here at 0 and 100 rather than taken from the view model.
            info.MinWidth = 0;
            info.MaxWidth = 100;
            return Cache.ConditionalFormattingInfoCache.GetItemIndex(info);
        }
        /// <summary>
        /// Thresholds are built first, then the icon type is chosen: a custom set uses
        /// LastNotNoneIconSetRule in place of IconSetRule, and that same type is passed to the info
        /// so both objects agree.
        /// </summary>
        protected override object CreateIconSetCF(ConditionalFormattingRuleViewModelBase viewModel) {
            var iconData = PrepareIconSetPoints(viewModel);
            IconSetType iconSet = viewModel.IsCustom ? viewModel.LastNotNoneIconSetRule : viewModel.IconSetRule;
            var iconSetCF = new IconSetConditionalFormatting(ActiveSheet, viewModel.Range, iconSet, iconData);
            iconSetCF.ConditionalFormattingIndex = GetIconSetInfoIndex(viewModel, iconSet);
            return iconSetCF;
        }
        /// <summary>
        /// A custom set records its own icon list and not the Reversed flag; a non-custom set
        /// records Reversed and no icon list.
        /// </summary>
        int GetIconSetInfoIndex(ConditionalFormattingRuleViewModelBase viewModel, IconSetType iconSet) {
            var info = new IconSetConditionalFormattingInfo();
            info.ShowValue = !viewModel.ShowIconOnly;
            info.CustomIconSet = viewModel.IsCustom;
            info.IconSet = iconSet;
            if (viewModel.IsCustom)
                info.SetCustomIcons(PrepareCustomIcons(viewModel));
            else 
                info.Reversed = viewModel.ReverseIconOrder;
            return Cache.ConditionalFormattingInfoCache.GetItemIndex(info);
        }
        /// <summary>
        /// Builds IconCount icons in order from the view model's slots. Example: IconCount 3 yields
        /// First, Second and Third; a count of 0 gives an empty array, and a count above five fills
        /// every extra position with the fifth icon.
        /// </summary>
        ConditionalFormattingCustomIcon[] PrepareCustomIcons(ConditionalFormattingRuleViewModelBase viewModel) {
            int count = viewModel.IconCount;
            var customIcons = new ConditionalFormattingCustomIcon[count];
            for (int i = 0; i < count; i++)
                customIcons[i] = GetCustomIconItem(viewModel, i);
            return customIcons;
        }
        /// <summary>
        /// Index 4 and any higher index return CustomIconFifth.
        /// </summary>
        ConditionalFormattingCustomIcon GetCustomIconItem(ConditionalFormattingRuleViewModelBase viewModel, int index) {
            switch (index)
            {
                case 0: return viewModel.CustomIconFirst;
                case 1: return viewModel.CustomIconSecond;
                case 2: return viewModel.CustomIconThird;
                case 3: return viewModel.CustomIconFourth;
                default: return viewModel.CustomIconFifth;
            }
        }
        /// <summary>
        /// Builds all five thresholds whatever IconCount is, so every value field is read and
        /// converted through CreateValue even for sets with fewer icons.
        /// </summary>
        ConditionalFormattingValueObject[] PrepareIconSetPoints(ConditionalFormattingRuleViewModelBase viewModel) {
            var iconData = new ConditionalFormattingValueObject[] {
                CreateValue(viewModel.ValueTypeFirst, viewModel.ValueFirst, viewModel.ValueFirstIsGreaterOrEqual),
                CreateValue(viewModel.ValueTypeSecond, viewModel.ValueSecond, viewModel.ValueSecondIsGreaterOrEqual),
                CreateValue(viewModel.ValueTypeThird, viewModel.ValueThird, viewModel.ValueThirdIsGreaterOrEqual),
                CreateValue(viewModel.ValueTypeFourth, viewModel.ValueFourth, viewModel.ValueFourthIsGreaterOrEqual),
                CreateValue(viewModel.ValueTypeFifth, viewModel.ValueFifth, viewModel.ValueFifthIsGreaterOrEqual)
            };
            return iconData;
        }
    }
    /// <summary>
    /// Builds view-info objects instead of worksheet objects. No sheet is passed to the base, so
    /// ActiveSheet is null here and the worksheet is taken from each range instead.
    /// </summary>
    public class ConditionalFormattingViewInfoRuleCreator : ConditionalFormattingRuleCreatorBase {
        public ConditionalFormattingViewInfoRuleCreator(ConditionalFormattingRuleViewModelBase viewModel)
            : base(viewModel, null) {
        }
        /// <summary>
        /// Null when the dispatched result is not an IConditionalFormattingViewInfo.
        /// </summary>
        public IConditionalFormattingViewInfo Create() {
            return CreateConditionalFormattingObject() as IConditionalFormattingViewInfo;
        }
        /// <summary>
        /// Turns a value from the view model into the string stored in a view info. The value is
        /// parsed against the range's worksheet; unless it is a single plain text token, it is
        /// rebuilt as an expression string with a leading '='.
        /// </summary>
        string ProcessStringValue(CellRangeBase range, string value, bool booleanFormula, bool textFormula = false) {
            // The cast requires the range to belong to a Worksheet; its data context is used both
            // for text conversion and for building the expression string.
            Worksheet worksheet = (Worksheet)range.Worksheet;
            WorkbookDataContext context = worksheet.DataContext;
            ParsedExpression expression = FormulaConditionalFormattingFactory.ParseExpression(worksheet, range, value, booleanFormula, textFormula);
            // For text conditions, a value that parses to a single variant token comes back as
            // plain text rather than as a formula.
            if (textFormula && expression != null && expression.Count == 1 && expression[0] is ParsedThingVariantValue)
            {
                VariantValue variantValue = ((ParsedThingVariantValue)expression[0]).Value.ToText(context);
                string textValue = variantValue.InlineTextValue;
                // A lone '=' would read as the start of a formula, so it is returned as a formula
                // holding the quoted string instead: the text = becomes ="=".
                if (textValue == "=")
                    return "=\"=\"";
                return textValue;
            }
            // The expression string is built with the range's top-left cell as the context's
            // current cell; the pop sits in finally so the context's current-cell stack is
            // restored even if building throws.
            context.PushCurrentCell(range.TopLeft);
            try
            {
                return "=" + expression.BuildExpressionString(context);
            }
            finally
            {
                context.PopCurrentCell();
            }
        }
        /// <summary>
        /// Each formula view info takes the range as its reference, the chosen condition and the
        /// view model's current Format.
        /// </summary>
        protected override object CreateAverageCF(CellRangeBase range, ConditionalFormattingAverageCondition condition, int stdDev) {
            var averageCondition = new AverageFormulaConditionalFormattingViewInfo();
            averageCondition.SetReference(range);
            averageCondition.Condition = condition;
            averageCondition.StdDev = stdDev;
            averageCondition.Format = Format;
            return averageCondition;
        }
        protected override object CreateRangeCF(CellRangeBase range, ConditionalFormattingRangeCondition condition, string value1, string value2) {
            var rangeCondition = new RangeFormulaConditionalFormattingViewInfo();
            rangeCondition.SetReference(range);
            rangeCondition.Condition = condition;
            // Both bounds go through ProcessStringValue as ordinary values, neither boolean nor
            // text.
            rangeCondition.Value1 = ProcessStringValue(range, value1, false);
            rangeCondition.Value2 = ProcessStringValue(range, value2, false);
            rangeCondition.Format = Format;
            return rangeCondition;
        }
        protected override object CreateTextCF(CellRangeBase range, ConditionalFormattingTextCondition condition, string value) {
            var textCondition = new TextFormulaConditionalFormattingViewInfo();
            textCondition.SetReference(range);
            textCondition.Condition = condition;
            // Only the text condition sets textFormula, which enables the plain-text path in
            // ProcessStringValue.
            textCondition.Value = ProcessStringValue(range, value, false, true);
            textCondition.Format = Format;
            return textCondition;
        }
        protected override object CreateTimePeriodCF(CellRangeBase range, ConditionalFormattingTimePeriod timePeriod) {
            var timePeriodInfo = new TimePeriodFormulaConditionalFormattingViewInfo();
            timePeriodInfo.SetReference(range);
            timePeriodInfo.TimePeriod = timePeriod;
            timePeriodInfo.Format = Format;
            return timePeriodInfo;
        }
        protected override object CreateExpressionCF(CellRangeBase range, ConditionalFormattingExpressionCondition condition, string value) {
            var expressionCondition = new ExpressionFormulaConditionalFormattingViewInfo();
            expressionCondition.SetReference(range);
            expressionCondition.Condition = condition;
            // Only the custom-formula case, ExpressionIsTrue, is parsed as a boolean formula; the
            // comparison operators parse their value as an ordinary one.
            expressionCondition.Value = ProcessStringValue(range, value, condition == ConditionalFormattingExpressionCondition.ExpressionIsTrue);
            expressionCondition.Format = Format;
            return expressionCondition;
        }
        protected override object CreateSpecialCF(CellRangeBase range, ConditionalFormattingSpecialCondition condition) {
            var specialCondition = new SpecialFormulaConditionalFormattingViewInfo();
            specialCondition.SetReference(range);
            specialCondition.Condition = condition;
            specialCondition.Format = Format;
            return specialCondition;
        }
        protected override object CreateRankCF(CellRangeBase range, ConditionalFormattingRankCondition condition, int rank) {
            var rankCondition = new RankFormulaConditionalFormattingViewInfo();
            rankCondition.SetReference(range);
            rankCondition.Condition = condition;
            rankCondition.Rank = rank;
            rankCondition.Format = Format;
            return rankCondition;
        }
        /// <summary>
        /// Copies the raw point values and types without converting them, unlike the worksheet
        /// creator. MiddlePoint and MiddlePointColor are set only when a middle color is set,
        /// otherwise they keep their defaults.
        /// </summary>
        protected override object CreateColorScaleCF(ConditionalFormattingRuleViewModelBase viewModel) {
            var colorScale = new ColorScaleConditionalFormattingViewInfo();
            colorScale.SetReference(viewModel.Range);
            colorScale.LowPoint = new ConditionalFormattingViewInfoValue(viewModel.LowPointValue, viewModel.LowPointValueType);
            colorScale.LowPointColor =  viewModel.LowPointColor;
            if (!DXColor.IsTransparentOrEmpty(viewModel.MiddlePointColor)) {
                colorScale.MiddlePoint = new ConditionalFormattingViewInfoValue(viewModel.MiddlePointValue, viewModel.MiddlePointValueType);
                colorScale.MiddlePointColor = viewModel.MiddlePointColor;
            }
            colorScale.HighPoint = new ConditionalFormattingViewInfoValue(viewModel.HighPointValue, viewModel.HighPointValueType);
            colorScale.HighPointColor = viewModel.HighPointColor;
            return colorScale;
        }
        /// <summary>
        /// Stores colors directly rather than as cache indexes; the negative fill follows the
        /// positive fill when IsNegativeFillColorSameAsPositive is set.
        /// </summary>
        protected override object CreateDataBarCF(ConditionalFormattingRuleViewModelBase viewModel) {
            var dataBar = new DataBarConditionalFormattingViewInfo();
            dataBar.SetReference(viewModel.Range);
            dataBar.LowBound = new ConditionalFormattingViewInfoValue(viewModel.LowBoundValue, viewModel.LowBoundValueType);
            dataBar.HighBound = new ConditionalFormattingViewInfoValue(viewModel.HighBoundValue, viewModel.HighBoundValueType);
            dataBar.NegativeValueFillColor = viewModel.IsNegativeFillColorSameAsPositive ? viewModel.FillColor : viewModel.NegativeValueFillColor;
            dataBar.FillColor = viewModel.FillColor;
            if (viewModel.HaveBorder) {
                dataBar.BorderColor = viewModel.BorderColor;
                dataBar.NegativeValueBorderColor = viewModel.IsNegativeBorderColorSameAsPositive ? viewModel.BorderColor : viewModel.NegativeValueBorderColor;
            }
            dataBar.ShowBarOnly = viewModel.ShowBarOnly;
            dataBar.GradientFill = viewModel.GradientFill;
            dataBar.DataBarDirection = viewModel.DataBarDirection;
            dataBar.AxisPosition = viewModel.AxisPosition;
            dataBar.AxisColor = viewModel.AxisColor;
            return dataBar;
        }
        /// <summary>
        /// Unlike the worksheet creator, this fills only as many thresholds and icons as IconCount
        /// calls for: the first three always, the fourth when the count is above 3 and the fifth
        /// when it is above 4. Example: IconCount 4 sets First to Fourth and leaves Fifth unset.
        /// </summary>
        protected override object CreateIconSetCF(ConditionalFormattingRuleViewModelBase viewModel) {
            var iconSet = new IconSetConditionalFormattingViewInfo();
            iconSet.SetReference(viewModel.Range);
            iconSet.ShowIconOnly = viewModel.ShowIconOnly;
            iconSet.IsCustom = viewModel.IsCustom;
            iconSet.IconSet = iconSet.IsCustom ? viewModel.LastNotNoneIconSetRule : viewModel.IconSetRule;
            // ReverseIconOrder is copied even for custom sets here, while the worksheet creator
            // records it only for non-custom ones.
            iconSet.ReverseIconOrder = viewModel.ReverseIconOrder;
            int count = viewModel.IconCount;
            iconSet.FirstValue = new ConditionalFormattingViewInfoValue(viewModel.ValueFirst, viewModel.ValueFirstIsGreaterOrEqual, viewModel.ValueTypeFirst);
            iconSet.FirstCustomIcon = CustomIconViewInfo.Create(viewModel.CustomIconFirst);
            iconSet.SecondValue = new ConditionalFormattingViewInfoValue(viewModel.ValueSecond, viewModel.ValueSecondIsGreaterOrEqual, viewModel.ValueTypeSecond);
            iconSet.SecondCustomIcon = CustomIconViewInfo.Create(viewModel.CustomIconSecond);
            iconSet.ThirdValue = new ConditionalFormattingViewInfoValue(viewModel.ValueThird, viewModel.ValueThirdIsGreaterOrEqual, viewModel.ValueTypeThird);
            iconSet.ThirdCustomIcon = CustomIconViewInfo.Create(viewModel.CustomIconThird);
            if (count > 3) {
                iconSet.FourthValue = new ConditionalFormattingViewInfoValue(viewModel.ValueFourth, viewModel.ValueFourthIsGreaterOrEqual, viewModel.ValueTypeFourth);
                iconSet.FourthCustomIcon = CustomIconViewInfo.Create(viewModel.CustomIconFourth);
                if (count > 4) {
                    iconSet.FifthValue = new ConditionalFormattingViewInfoValue(viewModel.ValueFifth, viewModel.ValueFifthIsGreaterOrEqual, viewModel.ValueTypeFifth);
                    iconSet.FifthCustomIcon = CustomIconViewInfo.Create(viewModel.CustomIconFifth);
                }
            }
            return iconSet;
        }
    }
}
