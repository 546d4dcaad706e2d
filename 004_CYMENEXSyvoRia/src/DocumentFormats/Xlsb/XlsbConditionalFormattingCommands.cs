/*
 * Reads and writes the conditional formatting records of a binary workbook stream and turns them
 * into rule objects for the document model. The block command stores the target ranges and pivot
 * flag in contentBuilder.CurrentCondFormat. Each rule command builds an XlsbCondFormatRule, copies
 * that range and flag into it, and adds it to contentBuilder.ConditionalFormats. Value-object and
 * color records only enqueue their payloads onto CfValueObjectQueue and CfColorQueue. The color
 * scale, data bar and icon set commands later drain those queues into
 * contentBuilder.CurrentCondFormatRule. Each command's WriteCore mirrors its ReadCore byte layout,
 * and its GetSize returns the length of that layout.
 */
using System;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.DalratraExport.Xls;
using CYMENEX.DalratraExport.Xlsb;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Implementations;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils;
using System.IO;
using System.Diagnostics;
using CYMENEX.SyvoRia.Model.Internal;
using CYMENEX.SyvoRia.Services.Native;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	/// <summary>
	/// Two-way mapping between IconSetType values and the integer codes 0x00 to 0x13; the two
	/// switches must stay exact mirrors so that a round trip returns the input.
	/// </summary>
	public static class XlsbIconSetHelper {
		/// <summary>
		/// Any type without a code, such as IconSetType.None, yields -1.
		/// </summary>
		public static int ModelIconTypeToXlsbCode(IconSetType type) {
			switch(type) {
				case IconSetType.Arrows3: return 0x0000;
				case IconSetType.ArrowsGray3: return 0x0001;
				case IconSetType.Flags3: return 0x0002;
				case IconSetType.TrafficLights13: return 0x0003;
				case IconSetType.TrafficLights23: return 0x0004;
				case IconSetType.Signs3: return 0x0005;
				case IconSetType.Symbols3: return 0x0006;
				case IconSetType.Symbols23: return 0x0007;
				case IconSetType.Arrows4: return 0x0008;
				case IconSetType.ArrowsGray4: return 0x0009;
				case IconSetType.RedToBlack4: return 0x000A;
				case IconSetType.Rating4: return 0x000B;
				case IconSetType.TrafficLights4: return 0x000C;
				case IconSetType.Arrows5: return 0x000D;
				case IconSetType.ArrowsGray5: return 0x000E;
				case IconSetType.Rating5: return 0x000F;
				case IconSetType.Quarters5: return 0x0010;
				case IconSetType.Stars3: return 0x0011;
				case IconSetType.Triangles3: return 0x0012;
				case IconSetType.Boxes5: return 0x0013;
				default: return -1;
			}
		}
		/// <summary>
		/// Codes outside 0x00 to 0x13, for example 0x14, come back as IconSetType.None instead of
		/// failing.
		/// </summary>
		public static IconSetType XlsbCodeToModelType(int code) {
			switch(code) {
				case 0x0000: return IconSetType.Arrows3;
				case 0x0001: return IconSetType.ArrowsGray3;
				case 0x0002: return IconSetType.Flags3;
				case 0x0003: return IconSetType.TrafficLights13;
				case 0x0004: return IconSetType.TrafficLights23;
				case 0x0005: return IconSetType.Signs3;
				case 0x0006: return IconSetType.Symbols3;
				case 0x0007: return IconSetType.Symbols23;
				case 0x0008: return IconSetType.Arrows4;
				case 0x0009: return IconSetType.ArrowsGray4;
				case 0x000A: return IconSetType.RedToBlack4;
				case 0x000B: return IconSetType.Rating4;
				case 0x000C: return IconSetType.TrafficLights4;
				case 0x000D: return IconSetType.Arrows5;
				case 0x000E: return IconSetType.ArrowsGray5;
				case 0x000F: return IconSetType.Rating5;
				case 0x0010: return IconSetType.Quarters5;
				case 0x0011: return IconSetType.Stars3;
				case 0x0012: return IconSetType.Triangles3;
				case 0x0013: return IconSetType.Boxes5;
				default: return IconSetType.None;
			}
		}
	}


	/// <summary>
	/// Opens a block of rules sharing one range list; its factory accepts rule records (463) and
	/// FRT records (35), and it closes on record 462.
	/// </summary>
	public class XlsbBeginConditionalFormattingCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory result = new XlsbCommandFactory();
			result.AddCommandInfo(new XlsCommandInfo(463, typeof(XlsbBeginCFRuleCommand)));
			result.AddCommandInfo(new XlsCommandInfo(35, typeof(XlsbFRTBeginCommand)));
			result.AddCommandInfo(new XlsCommandInfo(462, typeof(XlsbEndCommand)));
			return result;
		}
		public int CFRuleCount { get; set; }
		public bool IsOnlyPivot { get; set; }
		public UncheckedSqRfx Ranges { get; set; }

		/// <summary>
		/// Payload is an int32 rule count, an int32 whose bit 0 is the pivot-only flag, then the
		/// range list; other bits of the second int are dropped and written back as zero.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			CFRuleCount = reader.ReadInt32();
			IsOnlyPivot = (reader.ReadInt32() & 0x0001) != 0;
			Ranges = UncheckedSqRfx.FromStream(reader);
		}
		/// <summary>
		/// Has to run before the nested rules' Initialize, because each rule copies Range and
		/// IsOnlyPivot from CurrentCondFormat.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentCondFormat = new XlsbCondFormat(IsOnlyPivot, Ranges.ToCellRangeBase(contentBuilder.CurrentWorksheet));
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(CFRuleCount);
			writer.Write(IsOnlyPivot ? 1 : 0);
			Ranges.Write(writer);
		}
		/// <summary>
		/// The 8 bytes are the two int32 fields ahead of the range list.
		/// </summary>
		protected override int GetSize() {
			return 8 + Ranges.GetSize();
		}
		/// <summary>
		/// Hands back this same object, so each new record read overwrites the values of the
		/// previous one.
		/// </summary>
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	/// <summary>
	/// One rule record; nested records may be a data bar (467), a color scale (469), an icon set
	/// (465) or an FRT record (35), and the rule ends at record 464.
	/// </summary>
	public class XlsbBeginCFRuleCommand : XlsbBeginCommand, ICFRuleCommand {
		#region Properties
		public ConditionalFormattingRuleType RuleType { get; set; }
		public XlsCFRuleTemplate RuleTemplate { get; set; }
		public int DXFId { get; set; }
		public int Priority { get; set; }
		/// <summary>
		/// Params is a single int whose meaning depends on the template: a text operator, a
		/// comparison operator, a filter count or a standard deviation.
		/// </summary>
		public int Params { get; set; }
		public bool StopIfTrue { get; set; }
		public bool Above { get; set; }
		public bool Bottom { get; set; }
		public bool Percent { get; set; }
		public XLNullableWideString StrParam { get; set; }
		public byte[] Formula1Bytes { get; set; }
		public byte[] Formula2Bytes { get; set; }
		public byte[] Formula3Data { get; set; }
		byte[] ICFRuleCommand.Formula1Data { get { return Formula1Bytes; } }
		byte[] ICFRuleCommand.Formula2Data { get { return Formula2Bytes; } }
		byte[] ICFRuleCommand.Formula3Data { get { return Formula3Data; } }
		public ParsedExpression Expression1 { get; set; }
		public ParsedExpression Expression2 { get; set; }
		public ParsedExpression Expression3 { get; set; }
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory result = new XlsbCommandFactory();
			result.AddCommandInfo(new XlsCommandInfo(467, typeof(XlsbBeginDatabarCommand)));
			result.AddCommandInfo(new XlsCommandInfo(469, typeof(XlsbBeginColorScaleCommand)));
			result.AddCommandInfo(new XlsCommandInfo(465, typeof(XlsbBeginIconSetCommand)));
			result.AddCommandInfo(new XlsCommandInfo(35, typeof(XlsbFRTBeginCommand)));
			result.AddCommandInfo(new XlsCommandInfo(464, typeof(XlsbEndCommand)));
			return result;
		}
		#endregion
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The rule type is stored as an int32, but only its low byte is passed to the
			// code-to-type conversion.
			RuleType = XlsCFHelper.ConditionRuleCodeToType((byte)reader.ReadInt32());
			RuleTemplate = (XlsCFRuleTemplate)reader.ReadInt32();
			DXFId = reader.ReadInt32();
			Priority = reader.ReadInt32();
			Params = reader.ReadInt32();
			// Skips the 8 bytes that WriteCore emits as two zero int32 values.
			reader.Seek(8, SeekOrigin.Current);
			ushort flags = reader.ReadUInt16();
			// Bit 0x0001 of the flags is not read; only bits 0x0002 to 0x0010 are.
			StopIfTrue = (flags & 0x0002) != 0;
			Above = (flags & 0x0004) != 0;
			Bottom = (flags & 0x0008) != 0;
			Percent = (flags & 0x0010) != 0;
			// Each formula's presence is a separate int32, and any nonzero value counts as
			// present.
			bool hasFormula1 = reader.ReadInt32() != 0;
			bool hasFormula2 = reader.ReadInt32() != 0;
			bool hasFormula3 = reader.ReadInt32() != 0;
			// The string parameter comes before the formulas, and the formulas are read in the
			// order 1, 2, 3; WriteFormulas must keep the same order.
			StrParam = XLNullableWideString.FromStream(reader);
			if(hasFormula1)
				Expression1 = contentBuilder.RPNContext.ReadFormula(reader);
			if(hasFormula2)
				Expression2 = contentBuilder.RPNContext.ReadFormula(reader);
			if(hasFormula3)
				Expression3 = contentBuilder.RPNContext.ReadFormula(reader);
		}
		/// <summary>
		/// Params is copied unconditionally into the text condition, FilterValue and StdDev. For
		/// example, Params 3 yields FilterValue 3, StdDev 3 and text condition 3, and under the
		/// specific-text template ApplyComprasionFunc also maps it to EndsWith.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			XlsbCondFormatRule newRule = new XlsbCondFormatRule();
			newRule.RuleType = RuleType;
			newRule.DXFIndex = DXFId;
			newRule.Priority = Priority;
			newRule.ApplyTemplate(RuleTemplate, (ConditionalFormattingTextCondition)Params);
			newRule.StopIfTrue = StopIfTrue;
			newRule.FilterPercent = Percent;
			newRule.FilterValue = Params;
			// FilterTop is the inverse of the Bottom flag.
			newRule.FilterTop = !Bottom;
			newRule.StdDev = Params;
			ApplyComprasionFunc(newRule);
			// Makes the current worksheet active while the formulas are converted. The finally
			// block pops it even if a conversion throws, so the data context's stack stays
			// balanced.
			contentBuilder.DocumentModel.DataContext.PushCurrentWorksheet(contentBuilder.CurrentWorksheet);
			try {
				ApplyExpressions(newRule, contentBuilder.RPNContext);
			}
			finally {
				contentBuilder.DocumentModel.DataContext.PopCurrentWorksheet();
			}
			// For the specific-text template, a one-token string expression built from StrParam
			// replaces any FirstFormula that ApplyExpressions set.
			if(RuleTemplate == XlsCFRuleTemplate.ContainsSpecificText) {
				ParsedExpression strParamExpression = new ParsedExpression();
				ParsedThingStringValue strParam = new ParsedThingStringValue();
				strParam.Value = StrParam.Value;
				strParamExpression.Add(strParam);
				newRule.FirstFormula = strParamExpression;
			}
			// Depends on CurrentCondFormat having been set by the enclosing block command's
			// Initialize.
			newRule.Range = contentBuilder.CurrentCondFormat.Range;
			newRule.IsOnlyPivot = contentBuilder.CurrentCondFormat.IsOnlyPivot;
			contentBuilder.ConditionalFormats.Add(newRule);
		}
		/// <summary>
		/// Chooses the operator from Params for two type/template pairs only. For any other pair,
		/// or a value not listed (such as Params 0 under ComparisonOperator), ComparisonFunction is
		/// left untouched here.
		/// </summary>
		private void ApplyComprasionFunc(XlsbCondFormatRule formatRule) {
			if(RuleType == ConditionalFormattingRuleType.ExpressionIsTrue && RuleTemplate == XlsCFRuleTemplate.ContainsSpecificText) {
				switch(Params) {
					case 0:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.ContainsText;
						break;
					case 1:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.NotContains;
						break;
					case 2:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.BeginsWith;
						break;
					case 3:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.EndsWith;
						break;
				}
			}
			else if(RuleType == ConditionalFormattingRuleType.CompareWithFormulaResult && RuleTemplate == XlsCFRuleTemplate.ComparisonOperator) {
				switch(Params) {
					case 1:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.Between;
						break;
					case 2:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.NotBetween;
						break;
					case 3:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.Equal;
						break;
					case 4:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.NotEqual;
						break;
					case 5:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.GreaterThan;
						break;
					case 6:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.LessThan;
						break;
					case 7:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.GreaterThanOrEqual;
						break;
					case 8:
						formatRule.ComparisonFunction = ConditionalFormattingOperator.LessThanOrEqual;
						break;
				}
			}
		}
		/// <summary>
		/// Each stored expression goes through two conversions, to the model form and then to the
		/// conditional-format form; the third expression becomes ActiveFormula.
		/// </summary>
		private void ApplyExpressions(XlsbCondFormatRule formatRule, XlsbRPNContext context) {
			if(Expression1 != null)
				formatRule.FirstFormula = XlsParsedThingConverter.ToCFExpression(XlsParsedThingConverter.ToModelExpression(Expression1, context), context);
			if(Expression2 != null)
				formatRule.SecondFormula = XlsParsedThingConverter.ToCFExpression(XlsParsedThingConverter.ToModelExpression(Expression2, context), context);
			if(Expression3 != null)
				formatRule.ActiveFormula = XlsParsedThingConverter.ToCFExpression(XlsParsedThingConverter.ToModelExpression(Expression3, context), context);
		}
		/// <summary>
		/// Resets the rule fields for reuse; DXFId -1 stands for no format index.
		/// </summary>
		public void Clear() {
			RuleType = ConditionalFormattingRuleType.AboveOrBelowAverage;
			RuleTemplate = XlsCFRuleTemplate.ComparisonOperator;
			DXFId = -1;
			Priority = 0;
			Params = 0;
			StopIfTrue = false;
			Above = false;
			Bottom = false;
			Percent = false;
			StrParam = new XLNullableWideString();
			Formula1Bytes = null;
			Formula2Bytes = null;
			Formula3Data = null;
		}
		/// <summary>
		/// Only formulas 1 and 2 have setters that convert a model expression into stored bytes;
		/// Formula3Data is assigned directly.
		/// </summary>
		public void SetFirstFormula(ParsedExpression expression, XlsbRPNContext context) {
			Formula1Bytes = XlsParsedThingConverter.ToXlsExpression(expression, context).ResultFormulaBytes;
		}
		public void SetSecondFormula(ParsedExpression expression, XlsbRPNContext context) {
			Formula2Bytes = XlsParsedThingConverter.ToXlsExpression(expression, context).ResultFormulaBytes;
		}
		/// <summary>
		/// Uses the same field order as ReadCore.
		/// </summary>
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((int)XlsCFHelper.ConditionRuleTypeToCode(RuleType));
			writer.Write((int)RuleTemplate);
			writer.Write(DXFId);
			writer.Write(Priority);
			writer.Write(Params);
			writer.Write((int)0);
			// These two zero int32 values fill the 8 bytes that ReadCore skips.
			writer.Write((int)0);  
			WriteFlags(writer);
			WriteFormulas(writer);
		}
		void WriteFlags(BinaryWriter writer) {
			ushort flags = 0;
			if(StopIfTrue) flags |= 0x0002;
			if(Above) flags |= 0x0004;
			if(Bottom) flags |= 0x0008;
			if(Percent) flags |= 0x0010;
			writer.Write(flags);
		}
		/// <summary>
		/// A null or empty byte array counts as absent: its flag is written as 0 and none of its
		/// bytes are written.
		/// </summary>
		void WriteFormulas(BinaryWriter writer) {
			bool hasFormula1 = Formula1Bytes != null && Formula1Bytes.Length != 0;
			bool hasFormula2 = Formula2Bytes != null && Formula2Bytes.Length != 0;
			bool hasFormula3 = Formula3Data != null && Formula3Data.Length != 0;
			writer.Write((int)(hasFormula1 ? 1 : 0));
			writer.Write((int)(hasFormula2 ? 1 : 0));
			writer.Write((int)(hasFormula3 ? 1 : 0));
			StrParam.Write(writer);
			if(hasFormula1)
				writer.Write(Formula1Bytes);
			if(hasFormula2)
				writer.Write(Formula2Bytes);
			if(hasFormula3)
				writer.Write(Formula3Data);
		}
		/// <summary>
		/// 42 bytes = five int32 fields (20) + 8 reserved + 2 flag bytes + three int32 presence
		/// flags (12). Null arrays add 0, and so do empty arrays, which matches WriteFormulas.
		/// </summary>
		protected override int GetSize() {
			int size = 0;
			if(Formula1Bytes != null)
				size += Formula1Bytes.Length;
			if(Formula2Bytes != null)
				size += Formula2Bytes.Length;
			if(Formula3Data != null)
				size += Formula3Data.Length;
			return 42 + StrParam.GetSize() + size;
		}
		/// <summary>
		/// Clears the formula bytes and parsed expressions before handing back the same instance,
		/// so formulas from a previous rule cannot carry over; the other properties stay until the
		/// next read overwrites them.
		/// </summary>
		public override IXlsbCommand GetInstance() {
			Formula1Bytes = null;
			Formula2Bytes = null;
			Formula3Data = null;
			Expression1 = null;
			Expression2 = null;
			Expression3 = null;
			return this;
		}
	}
	/// <summary>
	/// Accepts color (564) and value-object (471) records and closes on record 470.
	/// </summary>
	public class XlsbBeginColorScaleCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory result = new XlsbCommandFactory();
			result.AddCommandInfo(new XlsCommandInfo(564, typeof(XlsbCFColorCommand)));
			result.AddCommandInfo(new XlsCommandInfo(471, typeof(XlsbCFVOCommand)));
			result.AddCommandInfo(new XlsCommandInfo(470, typeof(XlsbEndCommand)));
			return result;
		}
		/// <summary>
		/// Pairs the queued value objects with the queued colors in arrival order, one point per
		/// pair. For example, three value objects and three colors give three points. The loop
		/// dequeues from both queues on every pass, so it relies on the two counts being equal.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			XlsbCondFormatRule newRule = contentBuilder.CurrentCondFormatRule;
			newRule.ColorScaleParams = new XlsCFColorScaleParams();
			while(contentBuilder.CfValueObjectQueue.Count != 0 || contentBuilder.CfColorQueue.Count != 0) {
				XlsCFColorScalePoint point = new XlsCFColorScalePoint();
				point.CellValue = contentBuilder.CfValueObjectQueue.Dequeue();
				point.ColorInfo = contentBuilder.CfColorQueue.Dequeue();
				newRule.ColorScaleParams.Points.Add(point);
			}
			return XlsbCommandReturnCode.None;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	/// <summary>
	/// Accepts color (564) and value-object (471) records and closes on record 468.
	/// </summary>
	public class XlsbBeginDatabarCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory result = new XlsbCommandFactory();
			result.AddCommandInfo(new XlsCommandInfo(564, typeof(XlsbCFColorCommand)));
			result.AddCommandInfo(new XlsCommandInfo(471, typeof(XlsbCFVOCommand)));
			result.AddCommandInfo(new XlsCommandInfo(468, typeof(XlsbEndCommand)));
			return result;
		}
		public byte MinCellWidth { get; set; }
		public byte MaxCellWidth { get; set; }
		public bool ShowValue { get; set; }
		/// <summary>
		/// Three single bytes: minimum width, maximum width, and a byte whose bit 0 is the
		/// show-value flag.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			MinCellWidth = reader.ReadByte();
			MaxCellWidth = reader.ReadByte();
			ShowValue = (reader.ReadByte() & 0x01) > 0;
		}
		/// <summary>
		/// Expects exactly two queued value objects, minimum first and then maximum, and one queued
		/// color. The Debug.Assert checks only in debug builds that both queues end up empty.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			XlsbCondFormatRule newRule = contentBuilder.CurrentCondFormatRule;
			XlsCFDatabarParams dataBar = new XlsCFDatabarParams();
			dataBar.PercentMax = MaxCellWidth;
			dataBar.PercentMin = MinCellWidth;
			// ShowBarOnly is the inverse of the stored show-value bit.
			dataBar.ShowBarOnly = !ShowValue;
			dataBar.MinValue = contentBuilder.CfValueObjectQueue.Dequeue();
			dataBar.MaxValue = contentBuilder.CfValueObjectQueue.Dequeue();
			dataBar.ColorInfo = contentBuilder.CfColorQueue.Dequeue();
			newRule.DataBarParams = dataBar;
			Debug.Assert(contentBuilder.CfColorQueue.Count == 0 && contentBuilder.CfValueObjectQueue.Count == 0);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(MinCellWidth);
			writer.Write(MaxCellWidth);
			writer.Write(ShowValue ? (byte)1 : (byte)0);
		}
		protected override int GetSize() {
			return 3;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	/// <summary>
	/// Accepts only value-object records (471), with no colors, and closes on record 466.
	/// </summary>
	public class XlsbBeginIconSetCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory result = new XlsbCommandFactory();
			result.AddCommandInfo(new XlsCommandInfo(471, typeof(XlsbCFVOCommand)));
			result.AddCommandInfo(new XlsCommandInfo(466, typeof(XlsbEndCommand)));
			return result;
		}
		public IconSetType IconSet { get; set; }
		public bool IconsOnly { get; set; }
		public bool Reverse { get; set; }
		/// <summary>
		/// Reads an int32 icon code and 16-bit flags, 6 bytes in all, which matches GetSize.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			IconSet = XlsbCFHelper.XlsbCodeToModelType(reader.ReadInt32());
			ushort flags = reader.ReadUInt16();
			IconsOnly = (flags & 0x0002) > 0;
			Reverse = (flags & 0x0004) > 0;
		}

		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			XlsbCondFormatRule newRule = contentBuilder.CurrentCondFormatRule;
			XlsCFIconSetParams iconParams = new XlsCFIconSetParams();
			iconParams.Reverse = Reverse;
			iconParams.IconsOnly = IconsOnly;
			iconParams.IconSet = IconSet;
			// Every queued value object becomes a threshold, in arrival order. EqualPass is set
			// only when the value object has UseGTE, and otherwise keeps the threshold's default.
			while(contentBuilder.CfValueObjectQueue.Count > 0) {
				XlsCFIconThreshold threshold = new XlsCFIconThreshold();
				XlsbCFValueObject value = contentBuilder.CfValueObjectQueue.Dequeue();
				threshold.Value = value;
				if(value.UseGTE)
					threshold.EqualPass = value.GTE;
				iconParams.Thresholds.Add(threshold);
			}
			newRule.IconSetParams = iconParams;
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			// The code is written as returned by the helper, so a type without a code is stored as
			// -1.
			writer.Write(XlsbCFHelper.ModelIconTypeToXlsbCode(IconSet));
			ushort flags = 0;
			if(IconsOnly) flags |= 0x0002;
			if(Reverse) flags |= 0x0004;
			writer.Write(flags);
		}
		protected override int GetSize() {
			return 6;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	/// <summary>
	/// Value-object record; Execute only queues it, and the enclosing color scale, data bar or icon
	/// set command consumes it.
	/// </summary>
	public class XlsbCFVOCommand : XlsbCommandBase {
		public XlsbCFValueObject ValueObject { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		#region StreamOperations
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ValueObject = XlsbCFValueObject.FromStream(reader);

		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.CfValueObjectQueue.Enqueue(ValueObject);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			ValueObject.Write(writer);
		}
		protected override int GetSize() {
			return ValueObject.GetSize();
		}
		#endregion
	}
	/// <summary>
	/// Color record; Execute queues the color, and the enclosing color scale or data bar command
	/// consumes it in arrival order.
	/// </summary>
	public class XlsbCFColorCommand : XlsbCommandBase {
		public ColorModelInfo ColorInfo { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ColorInfo = BrtColor.FromStream(reader, false);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.CfColorQueue.Enqueue(ColorInfo);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			BrtColor.WriteColor(writer, ColorInfo);
		}
		/// <summary>
		/// The size comes from BrtColor.GetSize(), which takes no argument, so it does not depend
		/// on ColorInfo.
		/// </summary>
		protected override int GetSize() {
			return BrtColor.GetSize();
		}
	}
}
