/*
 * Caches the conditional formatting result for one cell, tagged with the workbook ContentVersion
 * it was computed for. Update compares that stamp with the current version and, only on a
 * mismatch, calls Reset and then lets the worksheet's ConditionalFormattings fill the accumulator
 * through its setters, so repeated reads of an unchanged workbook do no work. Boolean attributes
 * and their modified markers share one flags field, while border, fill and number format are
 * stored as indexes where -1 means unassigned. The empty variant answers only IsEmpty.
 */
using System;
using System.Drawing;
using CYMENEX.DocumentModelSpecification.ConditionalFormatting;
using CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.Model {
	/// <summary>
	/// IsEmpty is true and every other member throws InvalidOperationException, so callers must
	/// test IsEmpty before reading anything else.
	/// </summary>
	public class EmptyConditionalFormattingFormatAccumulator : IConditionalFormattingFormatAccumulator {
		#region Properties
		public bool IsEmpty { get { return true; } }
		public int StoppedAtPriority { get { throw new InvalidOperationException(); } }
		public bool BorderAssigned { get { throw new InvalidOperationException(); } }
		public int BorderIndex { get { throw new InvalidOperationException(); } }
		public bool NumberFormatModified { get { throw new InvalidOperationException(); } }
		public int NumberFormatIndex { get { throw new InvalidOperationException(); } }
		public bool ColorScaleFillModified { get { throw new InvalidOperationException(); } }
		public bool PatternFillAssigned { get { throw new InvalidOperationException(); } }
		public int PatternFillIndex { get { throw new InvalidOperationException(); } }
		public Color ColorScaleFill { get { throw new InvalidOperationException(); } }
		public bool ColorModified { get { throw new InvalidOperationException(); } }
		public Color Color { get { throw new InvalidOperationException(); } }
		public bool BoldAndItalicModified { get { throw new InvalidOperationException(); } }
		public bool Bold { get { throw new InvalidOperationException(); } }
		public bool Italic { get { throw new InvalidOperationException(); } }
		public bool StrikeThroughModified { get { throw new InvalidOperationException(); } }
		public bool StrikeThrough { get { throw new InvalidOperationException(); } }
		public bool UnderlineModified { get { throw new InvalidOperationException(); } }
		public XlUnderlineType Underline { get { throw new InvalidOperationException(); } }
		public ModelFillType FillType { get { throw new InvalidOperationException(); } }
		public bool GradientFillAssigned { get { throw new InvalidOperationException(); } }
		public int GradientFillIndex { get { throw new InvalidOperationException(); } }
		public bool FillAssigned { get { throw new InvalidOperationException(); } }
		public bool FontModified { get { throw new InvalidOperationException(); } }
		public bool HasVisibleFill { get { throw new InvalidOperationException(); } }
		public bool HasIconIndent { get { throw new InvalidOperationException(); } }
		public bool ApplyFillPatternType { get { throw new InvalidOperationException(); } }
		#endregion
		public void Update(Worksheet worksheet, CellPosition position, VariantValue cellValue) { throw new InvalidOperationException(); }
		public void Reset(int versionStamp) { throw new InvalidOperationException(); }
		public bool ShouldUpdateNumberFormat(Worksheet worksheet, CellPosition position) { throw new InvalidOperationException(); }
	}
	public class ConditionalFormattingFormatAccumulator : IConditionalFormattingFormatAccumulator {
		/// <summary>
		/// A single static instance is handed out through Empty, so it holds no per-cell state.
		/// </summary>
		static readonly EmptyConditionalFormattingFormatAccumulator empty = new EmptyConditionalFormattingFormatAccumulator();
		int borderIndex = -1;
		int patternFillIndex = -1;
		int gradientFillIndex = -1;
		int numberFormatIndex = -1;
		/// <summary>
		/// Starting at -1 makes the first Update recompute unless ContentVersion is itself -1.
		/// </summary>
		int versionStamp = -1;
		int stoppedAtPriority = int.MaxValue;
		/// <summary>
		/// Holds value bits and modified bits for the font style attributes, plus single bits for
		/// visible fill, icon indent and pattern type; see BinaryValue.
		/// </summary>
		BinaryValue packedValues;
		XlUnderlineType underline;
		Color color;
		Color colorScaleFill;
		public static EmptyConditionalFormattingFormatAccumulator Empty { get { return empty; } }
		#region Properties
		/// <summary>
		/// Color is not part of this test, so a color-only change leaves FontModified false.
		/// </summary>
		public bool FontModified { get { return (packedValues & (BinaryValue.StrikeThroughModified | BinaryValue.UnderlineModified | BinaryValue.StyleModified)) != 0; } }
		public int VersionStamp { get { return versionStamp; } set { versionStamp = value; } }
		public bool BorderAssigned { get { return borderIndex >= 0; } }
		public int BorderIndex { get { return borderIndex; } set { borderIndex = value; } }
		public bool FillAssigned { get { return PatternFillAssigned || GradientFillAssigned; } }
		/// <summary>
		/// Reports Gradient whenever no pattern index is set, even if no gradient is set either, so
		/// it is meaningful only when FillAssigned is true.
		/// </summary>
		public ModelFillType FillType { get { return PatternFillAssigned ? ModelFillType.Pattern : ModelFillType.Gradient; } }
		public bool PatternFillAssigned { get { return patternFillIndex >= 0; } }
		public int PatternFillIndex { get { return patternFillIndex; } set { patternFillIndex = value; } }
		public bool GradientFillAssigned { get { return gradientFillIndex >= 0; } }
		public int GradientFillIndex { get { return gradientFillIndex; } set { gradientFillIndex = value; } }
		public bool StrikeThroughModified { get { return (packedValues & BinaryValue.StrikeThroughModified) != 0; } }
		public bool StrikeThrough {
			get { return (packedValues & BinaryValue.StrikeThroughValue) != 0; }
			// The modified bit is set first, so assigning false still records an explicit override
			// rather than leaving the attribute untouched.
			set {
				packedValues |= BinaryValue.StrikeThroughModified;
				ApplyBooleanValue(BinaryValue.StrikeThroughValue, value);
			}
		}
		public bool ColorModified { get { return (packedValues & BinaryValue.ColorModified) != 0; } }
		public Color Color {
			get { return color; }
			set {
				packedValues |= BinaryValue.ColorModified;
				this.color = value;
			}
		}
		public bool ColorScaleFillModified { get { return ((packedValues & BinaryValue.ColorScaleFillModified) != 0); } }
		public Color ColorScaleFill {
			get { return colorScaleFill; }
			set {
				packedValues |= BinaryValue.ColorScaleFillModified;
				this.colorScaleFill = value;
			}
		}
		public bool BoldAndItalicModified { get { return (packedValues & BinaryValue.StyleModified) != 0; } }
		public bool Bold {
			get { return (packedValues & BinaryValue.BoldValue) != 0; }
			set {
				// Bold and Italic share StyleModified, so setting either marks both as overridden
				// while the other keeps whatever value bit it already has.
				packedValues |= BinaryValue.StyleModified;
				ApplyBooleanValue(BinaryValue.BoldValue, value);
			}
		}
		public bool Italic {
			get { return (packedValues & BinaryValue.ItalicValue) != 0; }
			set {
				packedValues |= BinaryValue.StyleModified;
				ApplyBooleanValue(BinaryValue.ItalicValue, value);
			}
		}
		public bool UnderlineModified { get { return (packedValues & BinaryValue.UnderlineModified) != 0; } }
		public XlUnderlineType Underline {
			get { return underline; }
			set {
				packedValues |= BinaryValue.UnderlineModified;
				underline = value;
			}
		}
		public bool HasVisibleFill {
			get { return (packedValues & BinaryValue.HasVisibleFill) != 0; }
			// One bit serves as both marker and value here: the OR is immediately overwritten by
			// ApplyBooleanValue, so setting false clears the bit and reads the same as never set.
			// The next two properties behave the same way.
			set {
				packedValues |= BinaryValue.HasVisibleFill;
				ApplyBooleanValue(BinaryValue.HasVisibleFill, value);
			}
		}
		public bool HasIconIndent {
			get { return (packedValues & BinaryValue.HasIconIndent) != 0; }
			set {
				packedValues |= BinaryValue.HasIconIndent;
				ApplyBooleanValue(BinaryValue.HasIconIndent, value);
			}
		}
		public bool ApplyFillPatternType {
			get { return (packedValues & BinaryValue.ApplyFillPatternType) != 0; }
			set {
				packedValues |= BinaryValue.ApplyFillPatternType;
				ApplyBooleanValue(BinaryValue.ApplyFillPatternType, value);
			}
		}
		public bool NumberFormatModified { get { return numberFormatIndex >= 0; } }
		/// <summary>
		/// Equivalent to: any modified bit, HasVisibleFill or HasIconIndent is set, or a border,
		/// fill or number format index is assigned; ApplyFillPatternType alone does not count.
		/// </summary>
		public bool Modified { get {return !((packedValues & (BinaryValue.StrikeThroughModified | BinaryValue.UnderlineModified | BinaryValue.ColorModified | BinaryValue.StyleModified | BinaryValue.ColorScaleFillModified | BinaryValue.HasVisibleFill | BinaryValue.HasIconIndent)) == 0 && !BorderAssigned && !FillAssigned) || NumberFormatModified; } }
		public int NumberFormatIndex { get { return numberFormatIndex; } set { numberFormatIndex = value; } }
		/// <summary>
		/// These masks name the same bit groups that FontModified, Modified and Reset spell out
		/// inline.
		/// </summary>
		const BinaryValue fontModifiedMask = BinaryValue.StrikeThroughModified | BinaryValue.UnderlineModified | BinaryValue.StyleModified;
		const BinaryValue anythingModified = BinaryValue.StrikeThroughModified | BinaryValue.UnderlineModified | BinaryValue.ColorModified | BinaryValue.StyleModified | BinaryValue.ColorScaleFillModified | BinaryValue.HasVisibleFill | BinaryValue.HasIconIndent;
		public int StoppedAtPriority { get { return stoppedAtPriority; } set { stoppedAtPriority = value; } }
		public bool IsEmpty { get { return false; } }
		#endregion
		public void Reset(int versionStamp) {
			// Only the modified bits, HasVisibleFill and HasIconIndent are cleared; the
			// strike-through, bold and italic value bits, ApplyFillPatternType and the color and
			// underline fields keep their last contents, so readers must check the matching
			// modified flag before trusting them.
			packedValues &= ~(BinaryValue.StrikeThroughModified | BinaryValue.UnderlineModified | BinaryValue.ColorModified | BinaryValue.StyleModified | BinaryValue.ColorScaleFillModified | BinaryValue.HasVisibleFill | BinaryValue.HasIconIndent);
			patternFillIndex = -1;
			borderIndex = -1;
			numberFormatIndex = -1;
			gradientFillIndex = -1;
			stoppedAtPriority = int.MaxValue;
			this.versionStamp = versionStamp;
		}
		void ApplyBooleanValue(BinaryValue mask, bool value) {
			if (value)
				packedValues |= mask;
			else
				packedValues &= ~mask;
		}
		public void Update(Worksheet worksheet, CellPosition position, VariantValue cellValue) {
			// Recomputation happens only when the stamp differs, and Reset must come first because
			// the setters that UpdateAccumulator drives only add bits and never clear the modified
			// markers.
			int workbookVersion = worksheet.Workbook.ContentVersion;
			if (workbookVersion != versionStamp) {
				Reset(workbookVersion);
				worksheet.ConditionalFormattings.UpdateAccumulator(this, position, cellValue);
			}
		}
		public bool ShouldUpdateNumberFormat(Worksheet worksheet, CellPosition position) {
			// An accumulator already stamped with the current version reports false without
			// consulting the worksheet.
			if (versionStamp == worksheet.Workbook.ContentVersion)
				return false;
			return worksheet.ConditionalFormattings.CanApplyNumberFormat(position);
		}
		#region BinaryValue
		[Flags]
		enum BinaryValue {
			None = 0x00,
			StrikeThroughValue = 0x01,
			StrikeThroughModified = 0x02,
			UnderlineModified = 0x04,
			ColorModified = 0x08,
			BoldValue = 0x10,
			ItalicValue = 0x20,
			StyleModified = 0x40,
			ColorScaleFillModified = 0x80,
			HasVisibleFill = 0x100,
			HasIconIndent = 0x200,
			ApplyFillPatternType = 0x400,
		}
		#endregion
	}
}
