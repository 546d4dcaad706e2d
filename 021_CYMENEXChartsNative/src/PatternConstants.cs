/*
 * Holds the short string codes that can appear in patterns and, once, gathers all their values
 * into a set so callers can test whether a string is one of these codes. The static constructor
 * finds the codes by reflection over the class's own public static compile-time constants, so
 * adding a new `const` here adds it to the set with no other change. `IsPredefinedConstant` then
 * becomes a plain set lookup.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Reflection;

namespace CYMENEX.Charts.Native {
    public static class PatternConstants {
	    /// <summary>
	    /// Filled once by the static constructor before any member runs. Codes that share a value,
	    /// such as the two "LV" constants, collapse into one entry.
	    /// </summary>
	    static readonly HashSet<string> predefinedConstants;
		public const string Argument =				"A";
		public const string ArgumentX =				"X";
		public const string ArgumentY =				"Y";
		public const string Value =					"V";
		public const string ValueZ =				"Z";
		public const string PercentValue =			"VP";
		public const string SeriesName =			"S";
		public const string SeriesGroup =			"G";
		public const string Weight =				"W";
		public const string Value1 =				"V1";
		public const string Value2 =				"V2";
		public const string PercentValue1 =			"VP1";
		public const string PercentValue2 =			"VP2";
		public const string HighValue =				"HV";
		public const string LowValue =				"LV";
		public const string OpenValue =				"OV";
		public const string CloseValue =			"CV";
		public const string PointHint =				"HINT";
		public const string ValueDuration =			"VD";
		public const string ValueDurationDays =		"VDTD";
		public const string ValueDurationHours =	"VDTH";
		public const string ValueDurationMinutes =	"VDTM";
		public const string ValueDurationSeconds =	"VDTS";
		public const string ValueDurationMilliseconds =	"VDTMS";
		public const string TotalValue =			"TV";
		public const string DurationFormatDays =	"TD";
		public const string DurationFormatHours =	"TH";
		public const string DurationFormatMinutes =	"TM";
		public const string DurationFormatSeconds =	"TS";
		public const string DurationFormatMilliseconds = "TMS";
		public const string DateTimeFormatQuarter =	"q";
		public const string IndicatorName =			"I";
		public const string IndicatorMovingAverageValue = "AV";
		public const string MovingAverageCrosshairIndicatorLowerEnvelope = "LV";
		public const string MovingAverageCrosshairIndicatorUpperEnvelope = "UV";
		public const string ErrorBarIndicatorTop	= "T";
		public const string ErrorBarIndicatorBottom = "B";
		public const string IndicatorMACDSignal = "SV";
		public const string OpeningBracket	=		"OB";
		public const string ClosingBracket	=		"CB";
		public const string OverflowSymbol  =		"OS";
		public const string UnderflowSymbol =		"US";
		public const string IntervalArgumentMin =	"A1";
		public const string IntervalArgumentMax =	"A2";
		public const string BoxPlotMin =			"BP_MIN";
		public const string BoxPlotQuartile1 =		"BP_Q1";
		public const string BoxPlotMedian =			"BP_MDN";
		public const string BoxPlotMean =			"BP_AVG";
		public const string BoxPlotQuartile3 =		"BP_Q3";
		public const string BoxPlotMax =			"BP_MAX";
		public const string AbsoluteValue =			"VABS";

		/// <summary>
		/// The runtime runs this before first use of the class, so `IsPredefinedConstant` always
		/// sees the full set. The cast to string holds because every public constant here is a
		/// string; a non-string constant would make this initializer throw an
		/// `InvalidCastException`.
		/// </summary>
		static PatternConstants() {
			predefinedConstants = new HashSet<string>();
			List<FieldInfo> constants = GetConstants(typeof(PatternConstants));
			foreach(FieldInfo constant in constants) {
				predefinedConstants.Add((string)constant.GetValue(null));
			}
		}
		static List<FieldInfo> GetConstants(Type type) {
			List<FieldInfo> constants = new List<FieldInfo>();
			// The private set field is excluded by the Public flag, and instance fields are
			// excluded by Static.
			FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
			// `IsLiteral` is true only for `const` fields, and `!IsInitOnly` rules out `static
			// readonly`. Only compile-time codes are collected.
			foreach(FieldInfo fi in fields)
				if(fi.IsLiteral && !fi.IsInitOnly)
					constants.Add(fi);
			return constants;
		}
		/// <summary>
		/// Exact, case-sensitive match with the default string comparer, so "v" does not match "V"
		/// while "q" does. A null argument returns false.
		/// </summary>
		public static bool IsPredefinedConstant(string constant) {
			return predefinedConstants.Contains(constant);
		}
	}
}
