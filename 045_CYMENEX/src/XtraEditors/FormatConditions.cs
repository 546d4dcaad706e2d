/*
 * Enumerations describing conditional formatting rules: comparison conditions, automatic range
 * types, above and below, top and bottom, unique and duplicate, value types, data update triggers
 * and rule change kinds. FormatCondition is shown through EnumTypeConverter with names looked up
 * via ResFinder.
 */
using System;
using System.ComponentModel;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Serializing;
namespace CYMENEX.XtraEditors {
	#region enums
	[TypeConverter(typeof(EnumTypeConverter))]
	[CYMENEX.Utils.Design.ResourceFinder(typeof(ResFinder), "PropertyNamesRes")]
	public enum FormatCondition { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }
	public enum FormatConditionAutomaticType { Default, ValueBased, ZeroBased }
	public enum FormatConditionAboveBelowType { Above, Below, EqualOrAbove, EqualOrBelow }
	public enum FormatConditionComparisonType { Greater, GreaterOrEqual }
	public enum FormatConditionDataUpdateTrigger { Custom, ValueIncreased, ValueDecreased, ValueChanged }
	public enum FormatConditionTopBottomType { Top, Bottom }
	public enum FormatConditionUniqueDuplicateType { Unique, Duplicate }
	public enum FormatConditionValueType { Number, Percent, Automatic }
	/// <summary>
	/// Flags: All is UI | Data, that is 1 | 2 = 3, while State is 4 and lies outside All, so All |
	/// State is 7 and a test for All alone misses State.
	/// </summary>
	[Flags]
	public enum FormatConditionRuleChangeType { None = 0, UI = 1, Data = 2, All = UI | Data, State = 4 }
	#endregion enums
}
