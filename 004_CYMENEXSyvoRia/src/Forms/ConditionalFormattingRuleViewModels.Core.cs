/*
 * Defines the choices and contracts behind the conditional formatting dialogs. They cover which
 * rule family is edited and how cells are matched by value operator, text, dates, blanks, errors,
 * rank or duplicates. They also cover where a rule applies, which icons exist, and the view model
 * and data bar form interfaces. Every enum here is numbered implicitly from 0 in declaration
 * order, so each first member is the default value.
 */
using CYMENEX.SyvoRia.Model;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Office.Utils;
using CYMENEX.SyvoRia.Forms;

namespace CYMENEX.SyvoRia.Forms {
    #region ConditionalFormattingCellsBasedOnValuesType
    public enum ConditionalFormattingCellsBasedOnValuesType {
        ColorScale2,
        ColorScale3,
        DataBar,
        IconSets
    }
    #endregion

    #region ConditionalFormattingRankDirection
    public enum ConditionalFormattingRankDirection {
        Top,
        Bottom
    }
    #endregion

    #region ConditionalFormattingRuleType
    /// <summary>
    /// Inside CYMENEX.SyvoRia.Forms this name resolves to this enum before any same-named type
    /// brought in by a using directive. The Xlsb and Xls interfaces that use
    /// ConditionalFormattingRuleType don't import Forms, so they never see this one.
    /// </summary>
    public enum ConditionalFormattingRuleType {
        FormatAllCellsBasedTheirValues,
        FormatOnlyCellsThatContain,
        FormatOnlyTopOrBottomRankedValues,
        FormatOnlyValuesThatAreAboveOrBelowAverage,
        FormatOnlyUniqueOrDuplicateValues,
        UseFormulaToDetermineWhichCellsToFormat
    }
    #endregion

    #region ConditionalFormattingCellsThatContainsType
    public enum ConditionalFormattingCellsThatContainsType {
        CellValue,
        SpecificText,
        DatesOccurring,
        Blanks,
        NoBlanks,
        Errors,
        NoErrors
    }
    #endregion

    #region ConditionalFormattingDuplicateValuesCondition
    public enum ConditionalFormattingDuplicateValuesCondition {
        Duplicate,
        Unique
    }
    #endregion

    #region ConditionalFormattingRuleSourceType
    public enum ConditionalFormattingRuleSourceType {
        CurrentSelection,
        ThisWorksheet,
        ThisTable,
        ThisPivotTable,
        Worksheet,
        Table,
        PivotTable
    }
    #endregion

    #region ConditionalFormattingCellValueOperatorType
    public enum ConditionalFormattingCellValueOperatorType {
        Between,
        NotBetween,
        EqualTo,
        NotEqualTo,
        GreaterThan,
        LessThan,
        GreaterThanOrEqualTo,
        LessThanOrEqualTo
    }
    #endregion

    #region ConditionalFormattingTimePeriodCondition
    /// <summary>
    /// Weeks run Last, This, Next (4, 5, 6) but months run Last, Next, This (7, 8, 9), so no single
    /// offset maps a week member to its month counterpart.
    /// </summary>
    public enum ConditionalFormattingTimePeriodCondition {
        Yesterday,
        Today,
        Tomorrow,
        Last7Days,
        LastWeek,
        ThisWeek,
        NextWeek,
        LastMonth,
        NextMonth,
        ThisMonth
    }
    #endregion

    #region IconsAllRules
    /// <summary>
    /// Values follow declaration order, from NoIcon at 0 to ZeroFilledBoxes at 51, so inserting a
    /// member shifts the number of every later icon.
    /// </summary>
    public enum IconsAllRules {
        NoIcon,
        GreenUpArrow,
        YellowSideArrow,
        RedDownArrow,
        GrayUpArrow,
        GraySideArrow,
        GrayDownArrow,
        GreenFlag,
        YellowFlag,
        RedFlag,
        GreenCircle,
        YellowCircle,
        RedCircleWithBorder,
        GreenTrafficLight,
        YellowTrafficLight,
        RedTrafficLight,
        YellowTriangle,
        RedDiamond,
        GreenCheckSymbol,
        YellowExclamationSymbol,
        RedCrossSymbol,
        GreenCheck,
        YellowExclamation,
        RedCross,
        YellowUpInclineArrow,
        YellowDownInclineArrow,
        GrayUpInclineArrow,
        GrayDownInclineArrow,
        RedCircle,
        PinkCircle,
        GrayCircle,
        BlackCircle,
        CircleWithOneWhiteQuarter,
        CircleWithTwoWhiteQuarters,
        CircleWithThreeWhiteQuarters,
        WhiteCircle,
        SignalMeterWithNoFilledBars,
        SignalMeterWithOneFilledBar,
        SignalMeterWithTwoFilledBars,
        SignalMeterWithThreeFilledBars,
        SignalMeterWithFourFilledBars,
        GoldStar,
        HalfGoldStar,
        SilverStar,
        GreenUpTriangle,
        YellowDash,
        RedDownTriangle,
        FourFilledBoxes,
        ThreeFilledBoxes,
        TwoFilledBoxes,
        OneFilledBox,
        ZeroFilledBoxes
    }
    #endregion

    #region IConditionalFormattingHighlightCellsRuleViewModel
    /// <summary>
    /// Through IReferenceEditViewModel this also extends INotifyPropertyChanged, so every
    /// implementation carries a PropertyChanged event and a Control. Styles has only a getter, but
    /// it is a List, so callers can still change its contents.
    /// </summary>
    public interface IConditionalFormattingHighlightCellsRuleViewModel : IReferenceEditViewModel {
        string Value { get; set; }
        string FormText { get; set; }
        string LabelHeaderText { get; set; }
        ConditionalFormattingStyle Style { get; set; }
        List<ConditionalFormattingStyle> Styles { get; }
    }
    #endregion

    #region IConditionalFormattingDataBarForm
    public interface IConditionalFormattingDataBarForm {
        void Show();
        void Update(ConditionalFormattingDataBarNegativeValueAndAxisViewModel viewModel);
    }
    #endregion

}
