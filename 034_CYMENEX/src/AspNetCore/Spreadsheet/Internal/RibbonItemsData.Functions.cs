/*
 * Builds the ribbon menu descriptions for three formula-function groups of the spreadsheet: date
 * and time, lookup and reference, and math and trigonometry. Each public method creates a new
 * RibbonMenuItemInfo, gives it a localization key and an icon from GetIconName, then fills Items
 * with one entry per function through GetFormulaItem. GetIconName and GetFormulaItem come from the
 * rest of the partial class. The methods share no state and can be called in any order, and every
 * call returns a fresh object.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CYMENEX.AspNetCore.Office.Internal;


namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
    public static partial class RibbonItemsData {
        /// <summary>
        /// Returns the date and time group with 25 function entries, in the order written in the
        /// initializer.
        /// </summary>
        public static RibbonMenuItemInfo GetDateAndTimeFunctionsItemInfo() {
            // A new instance per call means a caller that changes the returned object or its Items
            // collection does not affect later calls.
            RibbonMenuItemInfo result = new RibbonMenuItemInfo();
            // The key is stored as written and is not resolved here. The text shown for the menu
            // depends on whatever later looks this key up.
            result.LocalizationId = "ASPxSpreadsheetStringId.MenuCmd_Date_&_Time";
            // The icon is derived from a command group identifier rather than from a fixed name,
            // so the three groups pick their icons by passing different SpreadsheetCommandId
            // values to the same helper.
            result.Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FunctionsDateAndTimeCommandGroup);
            // Each GetFormulaItem call pairs the function name as typed in a formula, such as
            // "NETWORKDAYS.INTL" with its dot kept, with a localization key. The collection
            // initializer adds them one by one, so Items holds them in source order, and DATEDIF
            // ends up last after YEARFRAC.
            result.Items = new Collection<RibbonMenuSubItemInfo>() {
                GetFormulaItem("DATE", "SyvoRiaFunctionNameStringId.Date"),
                GetFormulaItem("DATEVALUE", "SyvoRiaFunctionNameStringId.DateValue"),
                GetFormulaItem("DAY", "SyvoRiaFunctionNameStringId.Day"),
                GetFormulaItem("DAYS", "SyvoRiaFunctionNameStringId.Days"),
                GetFormulaItem("DAYS360", "SyvoRiaFunctionNameStringId.Days360"),
                GetFormulaItem("EDATE", "SyvoRiaFunctionNameStringId.EDate"),
                GetFormulaItem("EOMONTH", "SyvoRiaFunctionNameStringId.EOMonth"),
                GetFormulaItem("HOUR", "SyvoRiaFunctionNameStringId.Hour"),
                GetFormulaItem("ISOWEEKNUM", "SyvoRiaFunctionNameStringId.ISOWeekNum"),
                GetFormulaItem("MINUTE", "SyvoRiaFunctionNameStringId.Minute"),
                GetFormulaItem("MONTH", "SyvoRiaFunctionNameStringId.Month"),
                GetFormulaItem("NETWORKDAYS", "SyvoRiaFunctionNameStringId.NetworkDays"),
                GetFormulaItem("NETWORKDAYS.INTL", "SyvoRiaFunctionNameStringId.NetworkDaysIntl"),
                GetFormulaItem("NOW", "SyvoRiaFunctionNameStringId.Now"),
                GetFormulaItem("SECOND", "SyvoRiaFunctionNameStringId.Second"),
                GetFormulaItem("TIME", "SyvoRiaFunctionNameStringId.Time"),
                GetFormulaItem("TIMEVALUE", "SyvoRiaFunctionNameStringId.TimeValue"),
                GetFormulaItem("TODAY", "SyvoRiaFunctionNameStringId.Today"),
                GetFormulaItem("WEEKDAY", "SyvoRiaFunctionNameStringId.WeekDay"),
                GetFormulaItem("WEEKNUM", "SyvoRiaFunctionNameStringId.WeekNum"),
                GetFormulaItem("WORKDAY", "SyvoRiaFunctionNameStringId.WorkDay"),
                GetFormulaItem("WORKDAY.INTL", "SyvoRiaFunctionNameStringId.WorkDayIntl"),
                GetFormulaItem("YEAR", "SyvoRiaFunctionNameStringId.Year"),
                GetFormulaItem("YEARFRAC", "SyvoRiaFunctionNameStringId.YearFrac"),
                GetFormulaItem("DATEDIF", "SyvoRiaFunctionNameStringId.DateDif")
            };
            // Returned fully populated, with LocalizationId, Icon and Items all set before the
            // caller sees it.
            return result;
        }
        /// <summary>
        /// Builds the lookup and reference group the same way, with 19 function entries.
        /// </summary>
        public static RibbonMenuItemInfo GetLookupAndReferenceFunctionsItemInfo() {
            RibbonMenuItemInfo result = new RibbonMenuItemInfo();
            // Because the three groups follow one pattern, a new group needs only a new key, a new
            // command group id and its own list of GetFormulaItem calls.
            result.LocalizationId = "ASPxSpreadsheetStringId.MenuCmd_Lookup_&_Reference";
            result.Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FunctionsLookupAndReferenceCommandGroup);
            // Most entries take a key from the SyvoRiaFunctionNameStringId set. COLUMNS and ROWS
            // instead pass keys from the ASPxSpreadsheetStringId set that are named for pivot
            // table field list captions, so renaming those captions also changes the text tied to
            // these two entries.
            result.Items = new Collection<RibbonMenuSubItemInfo>() {
                GetFormulaItem("ADDRESS", "SyvoRiaFunctionNameStringId.Address"),
                GetFormulaItem("AREAS", "SyvoRiaFunctionNameStringId.Areas"),
                GetFormulaItem("CHOOSE", "SyvoRiaFunctionNameStringId.Choose"),
                GetFormulaItem("COLUMN", "SyvoRiaFunctionNameStringId.Column"),
                GetFormulaItem("COLUMNS", "ASPxSpreadsheetStringId.PivotTableFieldList_Columns"),
                GetFormulaItem("FORMULATEXT", "SyvoRiaFunctionNameStringId.FormulaText"),
                GetFormulaItem("GETPIVOTDATA", "SyvoRiaFunctionNameStringId.GetPivotData"),
                GetFormulaItem("HLOOKUP", "SyvoRiaFunctionNameStringId.HLookup"),
                GetFormulaItem("HYPERLINK", "SyvoRiaFunctionNameStringId.Hyperlink"),
                GetFormulaItem("INDEX", "SyvoRiaFunctionNameStringId.Index"),
                GetFormulaItem("INDIRECT", "SyvoRiaFunctionNameStringId.Indirect"),
                GetFormulaItem("LOOKUP", "SyvoRiaFunctionNameStringId.Lookup"),
                GetFormulaItem("MATCH", "SyvoRiaFunctionNameStringId.Match"),
                GetFormulaItem("OFFSET", "SyvoRiaFunctionNameStringId.Offset"),
                GetFormulaItem("ROW", "SyvoRiaFunctionNameStringId.Row"),
                GetFormulaItem("ROWS", "ASPxSpreadsheetStringId.PivotTableFieldList_Rows"),
                GetFormulaItem("RTD", "SyvoRiaFunctionNameStringId.Rtd"),
                GetFormulaItem("TRANSPOSE", "SyvoRiaFunctionNameStringId.Transpose"),
                GetFormulaItem("VLOOKUP", "SyvoRiaFunctionNameStringId.VLookup")
            };
            // The caller receives a new object each time, so adding or removing sub-items on it
            // changes only that instance.
            return result;
        }
        /// <summary>
        /// Builds the math and trigonometry group, the largest of the three, with 79 function
        /// entries.
        /// </summary>
        public static RibbonMenuItemInfo GetMathAndTrigFunctionsItemInfo() {
            RibbonMenuItemInfo result = new RibbonMenuItemInfo();
            // As in the other groups, the key is passed unchanged, including its ampersand, and
            // resolving it is left to whatever consumes LocalizationId.
            result.LocalizationId = "ASPxSpreadsheetStringId.MenuCmd_Math_&_Trig";
            result.Icon = GetIconName(CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FunctionsMathAndTrigonometryCommandGroup);
            // Entries are mostly alphabetical, but SERIESSUM comes before SEC, and CEILING.PRECISE
            // and FLOOR.PRECISE sit right after their .MATH forms. Items keeps exactly this order,
            // so moving a line here moves the entry within the collection.
            result.Items = new Collection<RibbonMenuSubItemInfo>() {
                GetFormulaItem("ABS", "SyvoRiaFunctionNameStringId.Abs"),
                GetFormulaItem("ACOS", "SyvoRiaFunctionNameStringId.ACos"),
                GetFormulaItem("ACOSH", "SyvoRiaFunctionNameStringId.ACosH"),
                GetFormulaItem("ACOT", "SyvoRiaFunctionNameStringId.ACot"),
                GetFormulaItem("ACOTH", "SyvoRiaFunctionNameStringId.ACotH"),
                GetFormulaItem("AGGREGATE", "SyvoRiaFunctionNameStringId.Aggregate"),
                GetFormulaItem("ARABIC", "SyvoRiaFunctionNameStringId.Arabic"),
                GetFormulaItem("ASIN", "SyvoRiaFunctionNameStringId.ASin"),
                GetFormulaItem("ASINH", "SyvoRiaFunctionNameStringId.ASinH"),
                GetFormulaItem("ATAN", "SyvoRiaFunctionNameStringId.ATan"),
                GetFormulaItem("ATAN2", "SyvoRiaFunctionNameStringId.ATan2"),
                GetFormulaItem("ATANH", "SyvoRiaFunctionNameStringId.ATanH"),
                GetFormulaItem("BASE", "SyvoRiaFunctionNameStringId.Base"),
                GetFormulaItem("CEILING", "SyvoRiaFunctionNameStringId.Ceiling"),
                GetFormulaItem("CEILING.MATH", "SyvoRiaFunctionNameStringId.CeilingMath"),
                GetFormulaItem("CEILING.PRECISE", "SyvoRiaFunctionNameStringId.CeilingDotPrecise"),
                GetFormulaItem("COMBIN", "SyvoRiaFunctionNameStringId.Combin"),
                GetFormulaItem("COMBINA", "SyvoRiaFunctionNameStringId.CombinA"),
                GetFormulaItem("COS", "SyvoRiaFunctionNameStringId.Cos"),
                GetFormulaItem("COSH", "SyvoRiaFunctionNameStringId.CosH"),
                GetFormulaItem("COT", "SyvoRiaFunctionNameStringId.Cot"),
                GetFormulaItem("COTH", "SyvoRiaFunctionNameStringId.CotH"),
                GetFormulaItem("CSC", "SyvoRiaFunctionNameStringId.Csc"),
                GetFormulaItem("CSCH", "SyvoRiaFunctionNameStringId.CscH"),
                GetFormulaItem("DECIMAL", "SyvoRiaFunctionNameStringId.Decimal"),
                GetFormulaItem("DEGREES", "SyvoRiaFunctionNameStringId.Degrees"),
                GetFormulaItem("EVEN", "SyvoRiaFunctionNameStringId.Even"),
                GetFormulaItem("EXP", "SyvoRiaFunctionNameStringId.Exp"),
                GetFormulaItem("FACT", "SyvoRiaFunctionNameStringId.Fact"),
                GetFormulaItem("FACTDOUBLE", "SyvoRiaFunctionNameStringId.FactDouble"),
                GetFormulaItem("FLOOR", "SyvoRiaFunctionNameStringId.Floor"),
                GetFormulaItem("FLOOR.MATH", "SyvoRiaFunctionNameStringId.FloorMath"),
                GetFormulaItem("FLOOR.PRECISE", "SyvoRiaFunctionNameStringId.FloorDotPrecise"),
                GetFormulaItem("GCD", "SyvoRiaFunctionNameStringId.Gcd"),
                GetFormulaItem("INT", "SyvoRiaFunctionNameStringId.Int"),
                GetFormulaItem("ISO.CEILING", "SyvoRiaFunctionNameStringId.IsoCeiling"),
                GetFormulaItem("LCM", "SyvoRiaFunctionNameStringId.Lcm"),
                GetFormulaItem("LN", "SyvoRiaFunctionNameStringId.Ln"),
                GetFormulaItem("LOG", "SyvoRiaFunctionNameStringId.Log"),
                GetFormulaItem("LOG10", "SyvoRiaFunctionNameStringId.Log10"),
                GetFormulaItem("MDETERM", "SyvoRiaFunctionNameStringId.MDeterm"),
                GetFormulaItem("MINVERSE", "SyvoRiaFunctionNameStringId.MInverse"),
                GetFormulaItem("MMULT", "SyvoRiaFunctionNameStringId.MMult"),
                GetFormulaItem("MOD", "SyvoRiaFunctionNameStringId.Mod"),
                GetFormulaItem("MROUND", "SyvoRiaFunctionNameStringId.MRound"),
                GetFormulaItem("MUNIT", "SyvoRiaFunctionNameStringId.MUnit"),
                GetFormulaItem("MULTINOMIAL", "SyvoRiaFunctionNameStringId.Multinomial"),
                GetFormulaItem("ODD", "SyvoRiaFunctionNameStringId.Odd"),
                GetFormulaItem("PI", "SyvoRiaFunctionNameStringId.Pi"),
                GetFormulaItem("POWER", "SyvoRiaFunctionNameStringId.Power"),
                GetFormulaItem("PRODUCT", "SyvoRiaFunctionNameStringId.Product"),
                GetFormulaItem("QUOTIENT", "SyvoRiaFunctionNameStringId.Quotient"),
                GetFormulaItem("RADIANS", "SyvoRiaFunctionNameStringId.Radians"),
                GetFormulaItem("RAND", "SyvoRiaFunctionNameStringId.Rand"),
                GetFormulaItem("RANDBETWEEN", "SyvoRiaFunctionNameStringId.RandBetween"),
                GetFormulaItem("ROMAN", "SyvoRiaFunctionNameStringId.Roman"),
                GetFormulaItem("ROUND", "SyvoRiaFunctionNameStringId.Round"),
                GetFormulaItem("ROUNDDOWN", "SyvoRiaFunctionNameStringId.RoundDown"),
                GetFormulaItem("ROUNDUP", "SyvoRiaFunctionNameStringId.RoundUp"),
                GetFormulaItem("SERIESSUM", "SyvoRiaFunctionNameStringId.Seriessum"),
                GetFormulaItem("SEC", "SyvoRiaFunctionNameStringId.Sec"),
                GetFormulaItem("SECH", "SyvoRiaFunctionNameStringId.SecH"),
                GetFormulaItem("SIGN", "SyvoRiaFunctionNameStringId.Sign"),
                GetFormulaItem("SIN", "SyvoRiaFunctionNameStringId.Sin"),
                GetFormulaItem("SINH", "SyvoRiaFunctionNameStringId.SinH"),
                GetFormulaItem("SQRT", "SyvoRiaFunctionNameStringId.Sqrt"),
                GetFormulaItem("SQRTPI", "SyvoRiaFunctionNameStringId.SqrtPi"),
                GetFormulaItem("SUBTOTAL", "SyvoRiaFunctionNameStringId.Subtotal"),
                GetFormulaItem("SUM", "SyvoRiaFunctionNameStringId.Sum"),
                GetFormulaItem("SUMIF", "SyvoRiaFunctionNameStringId.SumIf"),
                GetFormulaItem("SUMIFS", "SyvoRiaFunctionNameStringId.SumIfs"),
                GetFormulaItem("SUMPRODUCT", "SyvoRiaFunctionNameStringId.SumProduct"),
                GetFormulaItem("SUMSQ", "SyvoRiaFunctionNameStringId.SumSq"),
                GetFormulaItem("SUMX2MY2", "SyvoRiaFunctionNameStringId.SumX2MY2"),
                GetFormulaItem("SUMX2PY2", "SyvoRiaFunctionNameStringId.SumX2PY2"),
                GetFormulaItem("SUMXMY2", "SyvoRiaFunctionNameStringId.SumXMY2"),
                GetFormulaItem("TAN", "SyvoRiaFunctionNameStringId.Tan"),
                GetFormulaItem("TANH", "SyvoRiaFunctionNameStringId.TanH"),
                GetFormulaItem("TRUNC", "SyvoRiaFunctionNameStringId.Trunc")
            };
            // Each of the three methods returns its result the same way, so a caller can treat
            // them alike when assembling a ribbon.
            return result;
        }
    }
}
