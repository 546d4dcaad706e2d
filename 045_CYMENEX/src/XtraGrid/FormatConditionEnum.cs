/*
 * Comparison operators for a format condition, plus None and Expression. EnumTypeConverter
 * controls how these values are shown when properties are edited.
 */
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;


namespace CYMENEX.XtraGrid {
    [TypeConverter(typeof(EnumTypeConverter))]
    [ResourceFinderAttribute(typeof(ResFinder), "PropertyNamesRes")]
    public enum FormatConditionEnum {
        None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression
    }   
}
