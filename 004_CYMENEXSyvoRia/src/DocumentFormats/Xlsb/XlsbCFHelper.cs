/*
 * Static helpers translate conditional-formatting and data-validation model values into XLSB codes
 * and back, and inspect or rewrite parsed formula tokens. The token-type sets decide when a rule
 * needs the extended record form (NeedExtension, NeedExtensionDVal, Is3DTextCFExpression) and when
 * a formula cannot be stored at all (IsXlsbFormulaCompliant). GetTextCFFormulaRule builds a text
 * rule into an RPN formula that tests the rule's own cell. The enum mappings are explicit
 * switches, and each falls back to a default for unmapped input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xls;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	internal static class XlsbCFHelper {
		/// <summary>
		/// These function codes are looked up by invariant name once, when the class is first used,
		/// and are reused by every rule GetTextCFFormulaRule builds.
		/// </summary>
		readonly static int funcIsError = FormulaCalculator.GetFunctionByInvariantName("ISERROR").Code;
		readonly static int funcLeft = FormulaCalculator.GetFunctionByInvariantName("LEFT").Code;
		readonly static int funcLen = FormulaCalculator.GetFunctionByInvariantName("LEN").Code;
		readonly static int funcNot = FormulaCalculator.GetFunctionByInvariantName("NOT").Code;
		readonly static int funcRight = FormulaCalculator.GetFunctionByInvariantName("RIGHT").Code;
		readonly static int funcSearch = FormulaCalculator.GetFunctionByInvariantName("SEARCH").Code;
		/// <summary>
		/// The sets compare exact runtime types through GetType, so a subclass of a listed token
		/// type is not matched.
		/// </summary>
		static readonly HashSet<Type> ptgToExtension = CreateSetPtgToExtension();
		static readonly HashSet<Type> cfParsedFormulaIncompliant = CreateCFParsedFormulaIncompliant();
		/// <summary>
		/// A relative reference at offset (0, 0) points at the cell being evaluated, so one shared
		/// instance serves as the cell argument in every text rule.
		/// </summary>
		static readonly ParsedThingRefRel ptgRefN = new ParsedThingRefRel(new CellOffset(0, 0, CellOffsetType.Offset, CellOffsetType.Offset)) { DataType = OperandDataType.Value };
		static HashSet<Type> CreateSetPtgToExtension() {
			HashSet<Type> result = new HashSet<Type>();
			result.Add(typeof(ParsedThingRef3d));
			result.Add(typeof(ParsedThingErr3d));
			result.Add(typeof(ParsedThingArea3d));
			result.Add(typeof(ParsedThingAreaErr3d));
			result.Add(typeof(ParsedThingNameX));
			return result;
		}
		static HashSet<Type> CreateCFParsedFormulaIncompliant() {
			HashSet<Type> result = new HashSet<Type>();
			result.Add(typeof(ParsedThingExp));
			result.Add(typeof(ParsedThingDataTable));
			result.Add(typeof(ParsedThingTable));
			result.Add(typeof(ParsedThingTableExt));
			result.Add(typeof(ParsedThingSxName));
			result.Add(typeof(ParsedThingIntersect));
			result.Add(typeof(ParsedThingUnion));
			result.Add(typeof(ParsedThingArray));
			result.Add(typeof(ParsedThingMemArea));
			result.Add(typeof(ParsedThingMemNoMem));
			return result;
		}
		public static int ModelOperatorToCFOperCode(ConditionalFormattingOperator op) {
			switch(op) {
				case ConditionalFormattingOperator.Between:
					return 1;
				case ConditionalFormattingOperator.NotBetween:
					return 2;
				case ConditionalFormattingOperator.Equal:
					return 3;
				case ConditionalFormattingOperator.NotEqual:
					return 4;
				case ConditionalFormattingOperator.GreaterThan:
					return 5;
				case ConditionalFormattingOperator.LessThan:
					return 6;
				case ConditionalFormattingOperator.GreaterThanOrEqual:
					return 7;
				case ConditionalFormattingOperator.LessThanOrEqual:
					return 8;
			}
			// Operators outside the eight comparisons fall through to 0.
			return 0;
		}
		public static int TimePeriodToCFDataOperCode(ConditionalFormattingTimePeriod op) {
			switch(op) {
				case ConditionalFormattingTimePeriod.Today:
					return 0;
				case ConditionalFormattingTimePeriod.Yesterday:
					return 1;
				case ConditionalFormattingTimePeriod.Last7Days:
					return 2;
				case ConditionalFormattingTimePeriod.ThisWeek:
					return 3;
				case ConditionalFormattingTimePeriod.LastWeek:
					return 4;
				case ConditionalFormattingTimePeriod.LastMonth:
					return 5;
				case ConditionalFormattingTimePeriod.Tomorrow:
					return 6;
				case ConditionalFormattingTimePeriod.NextWeek:
					return 7;
				case ConditionalFormattingTimePeriod.NextMonth:
					return 8;
				case ConditionalFormattingTimePeriod.ThisMonth:
					return 9;
			}
			// Unmatched periods also give 0, the same code as Today.
			return 0;
		}
		/// <summary>
		/// Codes below 8 go to the XLS mapping, 8 and 9 are the XLSB-only automatic bounds, and
		/// anything else is Unknown; for example, 9 gives AutoMax and 12 gives Unknown.
		/// </summary>
		public static ConditionalFormattingValueObjectType CFValueObjectCodeToType(int type) {
			if(type < 8) 
				return XlsCFHelper.CFValueObjectCodeToType((byte)type);
			switch(type) {
				case 8:
					return ConditionalFormattingValueObjectType.AutoMin;
				case 9:
					return ConditionalFormattingValueObjectType.AutoMax;
			}
			return ConditionalFormattingValueObjectType.Unknown;
		}
		public static int CFValueObjectTypeToCode(ConditionalFormattingValueObjectType type) {
			// The XLS mapping is tried first, and a 0 result means it had no code, so only then
			// are the automatic bounds mapped to 8 or 9.
			int res = XlsCFHelper.CFValueObjectTypeToCode(type);
			if(res == 0) {
				if(type == ConditionalFormattingValueObjectType.AutoMin)
					res = 8;
				if(type == ConditionalFormattingValueObjectType.AutoMax)
					res = 9;
			}
			return res;
		}
		public static ParsedExpression GetTextCFFormulaRule(this TextFormulaConditionalFormatting cf) {
			ParsedExpression result = new ParsedExpression();
			ParsedExpression filter = new ParsedExpression();
			// A single variant-value token stands for a literal, so it is replaced by the rule's
			// Value as a string constant. Any other expression is copied token by token, and the
			// same token instances appear twice for BeginsWith and EndsWith.
			if(cf.ValueExpression.Count == 1 && cf.ValueExpression[0] is ParsedThingVariantValue)
				filter.Add(new ParsedThingStringValue(cf.Value));
			else
				filter.AddRange(cf.ValueExpression);
			// The RPN order gives LEFT(cell, LEN(text)) = text for BeginsWith and
			// NOT(ISERROR(SEARCH(text, cell))) for Contains. EndsWith uses RIGHT in the same
			// pattern, and NotContains omits the NOT. Other conditions return an empty expression.
			switch(cf.Condition) {
				case ConditionalFormattingTextCondition.BeginsWith:
					result.Add(ptgRefN);
					result.AddRange(filter);
					result.Add(new ParsedThingFunc(funcLen, OperandDataType.Value));
					result.Add(new ParsedThingFuncVar(funcLeft, 2, OperandDataType.Value));
					result.AddRange(filter);
					result.Add(ParsedThingEqual.Instance);
					break;
				case ConditionalFormattingTextCondition.Contains:
					result.AddRange(filter);
					result.Add(ptgRefN);
					result.Add(new ParsedThingFuncVar(funcSearch, 2, OperandDataType.Value));
					result.Add(new ParsedThingFunc(funcIsError, OperandDataType.Value));
					result.Add(new ParsedThingFunc(funcNot, OperandDataType.Value));
					break;
				case ConditionalFormattingTextCondition.EndsWith:
					result.Add(ptgRefN);
					result.AddRange(filter);
					result.Add(new ParsedThingFunc(funcLen, OperandDataType.Value));
					result.Add(new ParsedThingFuncVar(funcRight, 2, OperandDataType.Value));
					result.AddRange(filter);
					result.Add(ParsedThingEqual.Instance);
					break;
				case ConditionalFormattingTextCondition.NotContains:
					result.AddRange(filter);
					result.Add(ptgRefN);
					result.Add(new ParsedThingFuncVar(funcSearch, 2, OperandDataType.Value));
					result.Add(new ParsedThingFunc(funcIsError, OperandDataType.Value));
					break;
			}
			return result;
		}
		/// <summary>
		/// Any expression holding a 3D or external-name token forces the extension first. After
		/// that, a text rule needs it unless its value is a plain literal, and an icon set needs it
		/// when it is custom or has no XLSB code (-1).
		/// </summary>
		public static bool NeedExtension(this ConditionalFormatting cf, List<ParsedExpression> expressions) {
			foreach(ParsedExpression expression in expressions)
				if(NeedExtension(expression))
					return true;
			TextFormulaConditionalFormatting textCF = cf as TextFormulaConditionalFormatting;
			if(textCF != null) {
				if(textCF.ValueExpression.Count == 1 && textCF.ValueExpression[0] is ParsedThingVariantValue)
					return false;
				return true;
			}
			IconSetConditionalFormatting iconCF = cf as IconSetConditionalFormatting;
			if(iconCF != null)
				return iconCF.IsCustom || ModelIconTypeToXlsbCode(iconCF.IconSet) < 0;
			return false;
		}
		public static bool NeedExtension(this ParsedExpression expression) {
			foreach(ParsedThingBase thing in expression)
				if(ptgToExtension.Contains(thing.GetType()))
					return true;
			return false;
		}
		/// <summary>
		/// Unlike NeedExtension, relative 3D references also count here.
		/// </summary>
		public static bool NeedExtensionDVal(this ParsedExpression expression) {
			foreach(ParsedThingBase thing in expression)
				if(ptgToExtension.Contains(thing.GetType()) || thing is ParsedThingArea3dRel || thing is ParsedThingRef3dRel)
					return true;
			return false;
		}
		/// <summary>
		/// A formula made of nothing but one area token is rejected. So is any formula containing a
		/// token type from the incompliant set.
		/// </summary>
		public static bool IsXlsbFormulaCompliant(this ParsedExpression things) {
			if(things.Count == 1) {
				if(things[0] is ParsedThingArea || things[0] is ParsedThingAreaN || things[0] is ParsedThingArea3d)
					return false;
			}
			foreach(ParsedThingBase thing in things) {
				Type thingType = thing.GetType();
				if(cfParsedFormulaIncompliant.Contains(thingType))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Relative 3D references and areas are rebuilt as their absolute 3D forms, using the sheet
		/// index and the positions given by ToCellPosition. Every other token is added to the new
		/// expression as the same instance.
		/// </summary>
		public static ParsedExpression ToCFExpression(ParsedExpression expression, XlsbRPNContext context) {
			ParsedExpression result = new ParsedExpression();
			for(int i = 0; i < expression.Count; i++) {
				IParsedThing thing = expression[i];
				if(thing is ParsedThingRef3dRel)
					ConvertCFRef3dRel(result, thing as ParsedThingRef3dRel, context);
				else if(thing is ParsedThingArea3dRel)
					ConvertCFArea3dRel(result, thing as ParsedThingArea3dRel, context);
				else
					result.Add(thing);
			}
			return result;
		}
		static void ConvertCFRef3dRel(ParsedExpression result, ParsedThingRef3dRel thing, XlsbRPNContext context) {
			ParsedThingRef3d res = new ParsedThingRef3d();
			res.DataType = thing.DataType;
			res.SheetDefinitionIndex = thing.SheetDefinitionIndex;
			res.Position = thing.Location.ToCellPosition();
			result.Add(res);
		}
		static void ConvertCFArea3dRel(ParsedExpression result, ParsedThingArea3dRel thing, XlsbRPNContext context) {
			ParsedThingArea3d res = new ParsedThingArea3d();
			res.DataType = thing.DataType;
			res.SheetDefinitionIndex = thing.SheetDefinitionIndex;
			res.TopLeft = thing.First.ToCellPosition();
			res.BottomRight = thing.Last.ToCellPosition();
			result.Add(res);
		}
		/// <summary>
		/// This is the same test as NeedExtensionDVal: any extension token or relative 3D reference
		/// or area returns true.
		/// </summary>
		public static bool Is3DTextCFExpression(this ParsedExpression expression) {
			foreach(ParsedThingBase thing in expression) {
				if(ptgToExtension.Contains(thing.GetType()) || thing is ParsedThingRef3dRel || thing is ParsedThingArea3dRel)
					return true;
			}
			return false;
		}
		/// <summary>
		/// This is the inverse of ModelIconTypeToXlsbCode for codes 0–16, and any other code gives
		/// None.
		/// </summary>
		public static IconSetType XlsbCodeToModelType(int code) {
			switch(code) {
				case 0:
					return IconSetType.Arrows3;
				case 1:
					return IconSetType.ArrowsGray3;
				case 2:
					return IconSetType.Flags3;
				case 3:
					return IconSetType.TrafficLights13;
				case 4:
					return IconSetType.TrafficLights23;
				case 5:
					return IconSetType.Signs3;
				case 6:
					return IconSetType.Symbols3;
				case 7:
					return IconSetType.Symbols23;
				case 8:
					return IconSetType.Arrows4;
				case 9:
					return IconSetType.ArrowsGray4;
				case 10:
					return IconSetType.RedToBlack4;
				case 11:
					return IconSetType.Rating4;
				case 12:
					return IconSetType.TrafficLights4;
				case 13:
					return IconSetType.Arrows5;
				case 14:
					return IconSetType.ArrowsGray5;
				case 15:
					return IconSetType.Rating5;
				case 16:
					return IconSetType.Quarters5;
			}
			return IconSetType.None;
		}
		public static int ModelIconTypeToXlsbCode(IconSetType type) {
			switch(type) {
				case IconSetType.Arrows3:
					return 0;
				case IconSetType.ArrowsGray3:
					return 1;
				case IconSetType.Flags3:
					return 2;
				case IconSetType.TrafficLights13:
					return 3;
				case IconSetType.TrafficLights23:
					return 4;
				case IconSetType.Signs3:
					return 5;
				case IconSetType.Symbols3:
					return 6;
				case IconSetType.Symbols23:
					return 7;
				case IconSetType.Arrows4:
					return 8;
				case IconSetType.ArrowsGray4:
					return 9;
				case IconSetType.RedToBlack4:
					return 10;
				case IconSetType.Rating4:
					return 11;
				case IconSetType.TrafficLights4:
					return 12;
				case IconSetType.Arrows5:
					return 13;
				case IconSetType.ArrowsGray5:
					return 14;
				case IconSetType.Rating5:
					return 15;
				case IconSetType.Quarters5:
					return 16;
			}
			// The -1 result for an icon set with no XLSB code is what makes NeedExtension require
			// the extended form.
			return -1;
		}
	}
}
