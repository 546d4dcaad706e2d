/*
 * Holds the resolved alignment of a displayed cell. It packs horizontal and vertical alignment,
 * their initial values, wrap, shrink-to-fit and indent into one integer, and keeps text rotation
 * in a separate field. It is filled by the option-guarded Set methods, where only the first value
 * for each property sticks, or by CellFormatUpdate and DifferentialFormatUpdate. A Finish overload
 * then turns General, CenterContinuous, Fill and rotated cases into concrete alignments, based on
 * the value type, the number format and the show-formulas setting. InitialHorizontal and
 * InitialVertical keep the values as they were set.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	#region DisplayAlignment
	public class DisplayAlignment : IConditionalFormattingPainterAlignment {
		/// <summary>
		/// Single shared instance returned by Empty, with all packed values and the rotation at
		/// zero.
		/// </summary>
		static readonly DisplayAlignment empty = new DisplayAlignment();
		/// <summary>
		/// Layout of packedValues: bits 0-2 hold horizontal, 3-5 vertical, 6 wrap, 7 shrink, 8-15
		/// indent, 16-18 initial horizontal and 19-21 initial vertical; each offset shifts a
		/// field's value down to its lowest bit.
		/// </summary>
		const int OffsetVertical = 3;
		const int OffsetIndent = 8;
		const int OffsetInitialHorizontal = 16;
		const int OffsetInitialVertical = 19;
		const int MaskHorizontal = 0x00000007;
		const int MaskVertical = 0x00000038;
		const int MaskWrapText = 0x00000040;
		const int MaskShrinkToFit = 0x00000080;
		const int MaskIndent = 0x0000FF00;
		const int MaskInitialHorizontal = 0x0007_0000;
		const int MaskInitialVertical = 0x0038_0000;
		int packedValues;
		/// <summary>
		/// Kept outside packedValues and held in model units.
		/// </summary>
		int textRotation;
		public DisplayAlignment() {
			this.textRotation = 0;
		}
		public static DisplayAlignment Empty { get { return empty; } }
		/// <summary>
		/// Each setter clears its field and ORs in the value, shifted and masked to the field
		/// width, so other fields stay intact; a value above 7 keeps only its low three bits.
		/// Example: Vertical 2 is stored as 2 &lt;&lt; 3 = 0x10 and read back as (0x10 &amp; 0x38)
		/// &gt;&gt; 3 = 2.
		/// </summary>
		public Export.Xl.XlHorizontalAlignment Horizontal { get { return (Export.Xl.XlHorizontalAlignment)(packedValues & MaskHorizontal); } private set { packedValues &= ~MaskHorizontal; packedValues |= ((int)value & MaskHorizontal); } }
		public Export.Xl.XlVerticalAlignment Vertical { get { return (Export.Xl.XlVerticalAlignment)((packedValues & MaskVertical) >> OffsetVertical); } private set { packedValues &= ~MaskVertical; packedValues |= ((int)value << OffsetVertical) & MaskVertical; } }
		/// <summary>
		/// Setting an initial value also sets the current one, so both start equal; Finish later
		/// changes only the current one.
		/// </summary>
		public Export.Xl.XlHorizontalAlignment InitialHorizontal { get { return (Export.Xl.XlHorizontalAlignment)((packedValues & MaskInitialHorizontal) >> OffsetInitialHorizontal); } set { packedValues &= ~MaskInitialHorizontal; packedValues |= ((int)value << OffsetInitialHorizontal) & MaskInitialHorizontal; this.Horizontal = value; } }
		public Export.Xl.XlVerticalAlignment InitialVertical { get { return (Export.Xl.XlVerticalAlignment)((packedValues & MaskInitialVertical) >> OffsetInitialVertical); } set { packedValues &= ~MaskInitialVertical; packedValues |= ((int)value << OffsetInitialVertical) & MaskInitialVertical; this.Vertical = value; } }
		public bool WrapText { get { return GetBooleanValue(MaskWrapText); } set { SetBooleanValue(MaskWrapText, value); } }
		public bool ShrinkToFit { get { return GetBooleanValue(MaskShrinkToFit); } set { SetBooleanValue(MaskShrinkToFit, value); } }
		public byte Indent { get { return (byte)((packedValues & MaskIndent) >> OffsetIndent); } set { packedValues &= ~MaskIndent; packedValues |= (value << OffsetIndent) & MaskIndent; } }
		/// <summary>
		/// Assigning this replaces all packed fields at once, the initial alignments included, but
		/// leaves TextRotation unchanged.
		/// </summary>
		public int PackedValues { get { return packedValues; } set { packedValues = value; } }
		public int TextRotation {
			get { return textRotation; }
			set { textRotation = value; }
		}
		internal void SetHorizontal(Export.Xl.XlHorizontalAlignment value) {
			this.Horizontal = value;
		}
		/// <summary>
		/// The first call per property wins: once HasAlignmentHorizontal is set, later calls with
		/// the same options are ignored, so higher-priority sources must be applied first.
		/// </summary>
		public void SetHorizontal(DisplayFormatOptions options, Export.Xl.XlHorizontalAlignment value) {
			if (!options.HasAlignmentHorizontal) {
				this.Horizontal = value;
				this.InitialHorizontal = value;
				options.HasAlignmentHorizontal = true;
			}
		}
		public void SetVertical(DisplayFormatOptions options, Export.Xl.XlVerticalAlignment value) {
			if (!options.HasAlignmentVertical) {
				this.Vertical = value;
				this.InitialVertical = value;
				options.HasAlignmentVertical = true;
			}
		}
		/// <summary>
		/// Same first-wins rule as SetHorizontal; indent, shrink, wrap and rotation have no initial
		/// copy to keep.
		/// </summary>
		public void SetIndent(DisplayFormatOptions options, byte value) {
			if (!options.HasAlignmentIndent) {
				this.Indent = value;
				options.HasAlignmentIndent = true;
			}
		}
		public void SetShrinkToFit(DisplayFormatOptions options, bool value) {
			if (!options.HasAlignmentShrinkToFit) {
				this.ShrinkToFit = value;
				options.HasAlignmentShrinkToFit = true;
			}
		}
		public void SetWrapText(DisplayFormatOptions options, bool value) {
			if (!options.HasAlignmentWrapText) {
				this.WrapText = value;
				options.HasAlignmentWrapText = true;
			}
		}
		public void SetTextRotation(DisplayFormatOptions options, int value) {
			if (!options.HasAlignmentTextRotation) {
				this.TextRotation = value;
				options.HasAlignmentTextRotation = true;
			}
		}
		public void SetTextRotationCore(int value) {
			this.TextRotation = value;
		}
		bool GetBooleanValue(int mask) {
			return (packedValues & mask) != 0;
		}
		void SetBooleanValue(int mask, bool value) {
			if (value)
				packedValues |= mask;
			else
				packedValues &= ~mask;
		}
		/// <summary>
		/// An empty cell only gets Left. When formulas are shown, a formula cell is reset, and so
		/// is a non-text value while KeepCellAlignmentOnShowFormulas is off. The reset sets Left
		/// and Bottom with no wrap, indent or rotation, and resolution stops there. Shared-string
		/// and inline-text values without a formula fall through to normal resolution.
		/// </summary>
		public void Finish(DocumentModel documentModel, Worksheet sheet, DisplayFormatOptions options, int numberFormatIndex) {
			VariantValueType valueType = options.CellValueType;
			if (valueType == VariantValueType.None)
				Horizontal = Export.Xl.XlHorizontalAlignment.Left;
			else {
				if (sheet.ActiveView.ShowFormulas) {
					if (options.HasFormula || (valueType != VariantValueType.SharedString && valueType != VariantValueType.InlineText && !documentModel.CellOptions.KeepCellAlignmentOnShowFormulas)) {
						Horizontal = Export.Xl.XlHorizontalAlignment.Left;
						Vertical = Export.Xl.XlVerticalAlignment.Bottom;
						WrapText = false;
						Indent = 0;
						TextRotation = 0;
						return;
					}
				}
				// CenterContinuous remaps a Distributed vertical to Center and a Justify vertical
				// to Top, then is shown as Center; Fill turns both of those verticals into Bottom
				// and keeps Fill.
				if (Horizontal == Export.Xl.XlHorizontalAlignment.CenterContinuous) {
					Vertical = CreateVerticalAlignmentCenterContinuousHorizontal();
					Horizontal = Export.Xl.XlHorizontalAlignment.Center;
				}
				else if (Horizontal == Export.Xl.XlHorizontalAlignment.Fill) {
					Vertical = CreateVerticalAlignmentCenterContinuousFill();
					Horizontal = Export.Xl.XlHorizontalAlignment.Fill;
				}
				else {
					if (TextRotation == 0)
						FinishAlignmentForNonRotatedText(documentModel, valueType, numberFormatIndex);
					else
						FinishAlignmentForRotatedText(documentModel, valueType);
				}
			}
		}
		/// <summary>
		/// Only General is resolved; an explicit horizontal is kept. A negative numberFormatIndex
		/// skips the cache lookup and counts as a non-text format.
		/// </summary>
		void FinishAlignmentForNonRotatedText(DocumentModel documentModel, VariantValueType valueType, int numberFormatIndex) {
			if (Horizontal != Export.Xl.XlHorizontalAlignment.General)
				return;
			if (numberFormatIndex >= 0) {
				NumberFormat numberFormat = documentModel.Cache.NumberFormatCache[numberFormatIndex];
				this.Horizontal = CreateHorizontalAlignment(valueType, numberFormat.IsText);
			}
			else
				this.Horizontal = CreateHorizontalAlignment(valueType, false);
		}
		/// <summary>
		/// Boolean and Error values are centered; Numeric goes Right, or Left under a text number
		/// format; every other type goes Left.
		/// </summary>
		protected Export.Xl.XlHorizontalAlignment CreateHorizontalAlignment(VariantValueType valueType, bool isTextFormatApplied) {
			switch (valueType) {
				case VariantValueType.Boolean:
				case VariantValueType.Error:
					return Export.Xl.XlHorizontalAlignment.Center;
				case VariantValueType.Numeric:
					return isTextFormatApplied ? Export.Xl.XlHorizontalAlignment.Left : Export.Xl.XlHorizontalAlignment.Right;
				default:
					return Export.Xl.XlHorizontalAlignment.Left;
			}
		}
		void FinishAlignmentForRotatedText(DocumentModel documentModel, VariantValueType valueType) {
			// TextRotation is in model units, so it is converted to degrees before the angle's
			// quarter is found; that quarter then drives both the horizontal and the vertical
			// result.
			int rotationAngle = documentModel.UnitConverter.ModelUnitsToDegree(TextRotation);
			Office.Utils.AngleQuarter angleQuarter = Office.Utils.RotatedTextUtils.GetAngleQuarter(rotationAngle);
			this.Horizontal = CreateHorizontalAlignmentForRotatedText(valueType, angleQuarter);
			this.Vertical = CreateVerticalAlignmentForRotatedText(angleQuarter);
		}
		/// <summary>
		/// General centers Boolean and Error values; other values go Left only for exactly the
		/// second or fourth quarter and Right otherwise. Justify and Distributed test quarter bits
		/// with AND, and Distributed checks the ThirdQuarter bit first, returning Center when it is
		/// set.
		/// </summary>
		protected Export.Xl.XlHorizontalAlignment CreateHorizontalAlignmentForRotatedText(VariantValueType valueType, Office.Utils.AngleQuarter angleQuarter) {
			switch (this.Horizontal) {
				case Export.Xl.XlHorizontalAlignment.General:
					if (valueType == VariantValueType.Boolean || valueType == VariantValueType.Error)
						return Export.Xl.XlHorizontalAlignment.Center;
					else
						return (angleQuarter == Office.Utils.AngleQuarter.SecondQuarter || angleQuarter == Office.Utils.AngleQuarter.FourthQuarter) ? Export.Xl.XlHorizontalAlignment.Left : Export.Xl.XlHorizontalAlignment.Right;
				case Export.Xl.XlHorizontalAlignment.Justify:
					return ((angleQuarter & Office.Utils.AngleQuarter.SecondQuarter) > 0) ? Export.Xl.XlHorizontalAlignment.Left : Export.Xl.XlHorizontalAlignment.Right;
				case Export.Xl.XlHorizontalAlignment.Distributed:
					if ((angleQuarter & Office.Utils.AngleQuarter.ThirdQuarter) > 0)
						return Export.Xl.XlHorizontalAlignment.Center;
					return (angleQuarter == Office.Utils.AngleQuarter.SecondQuarter) ? Export.Xl.XlHorizontalAlignment.Left : Export.Xl.XlHorizontalAlignment.Right;
				case Export.Xl.XlHorizontalAlignment.Fill:
					return Export.Xl.XlHorizontalAlignment.Left;
				case Export.Xl.XlHorizontalAlignment.CenterContinuous:
				default:
					return Horizontal;
			}
		}
		/// <summary>
		/// Justify and Distributed become Bottom when the quarter has the SecondQuarter bit and Top
		/// otherwise; every other vertical is kept.
		/// </summary>
		Export.Xl.XlVerticalAlignment CreateVerticalAlignmentForRotatedText(Office.Utils.AngleQuarter angleQuarter) {
			switch (Vertical) {
				case Export.Xl.XlVerticalAlignment.Distributed:
				case Export.Xl.XlVerticalAlignment.Justify:
					return ((angleQuarter & Office.Utils.AngleQuarter.SecondQuarter) > 0) ? Export.Xl.XlVerticalAlignment.Bottom : Export.Xl.XlVerticalAlignment.Top;
				default:
					return Vertical;
			}
		}
		Export.Xl.XlVerticalAlignment CreateVerticalAlignmentCenterContinuousHorizontal() {
			switch (Vertical) {
				case Export.Xl.XlVerticalAlignment.Distributed:
					return Export.Xl.XlVerticalAlignment.Center;
				case Export.Xl.XlVerticalAlignment.Justify:
					return Export.Xl.XlVerticalAlignment.Top;
				default:
					return Vertical;
			}
		}
		Export.Xl.XlVerticalAlignment CreateVerticalAlignmentCenterContinuousFill() {
			switch (Vertical) {
				case Export.Xl.XlVerticalAlignment.Justify:
				case Export.Xl.XlVerticalAlignment.Distributed:
					return Export.Xl.XlVerticalAlignment.Bottom;
				default:
					return Vertical;
			}
		}
		/// <summary>
		/// Copies only the flagged parts, writing horizontal and vertical into both the current and
		/// initial values. Indent is taken only while rotation is zero; because rotation is applied
		/// last, that check sees the rotation from before this update.
		/// </summary>
		public void DifferentialFormatUpdate(CellAlignmentInfo sourceAlignment, DifferentialFormatFirstFlags sourceFlags) {
			if (sourceFlags.ApplyAlignmentHorizontal) {
				this.Horizontal = sourceAlignment.HorizontalAlignment;
				this.InitialHorizontal = sourceAlignment.HorizontalAlignment;
			}
			if (sourceFlags.ApplyAlignmentVertical) {
				this.Vertical = sourceAlignment.VerticalAlignment;
				this.InitialVertical = sourceAlignment.VerticalAlignment;
			}
			if (sourceFlags.ApplyAlignmentIndent && this.TextRotation == 0)
				this.Indent = sourceAlignment.Indent;
			if (sourceFlags.ApplyAlignmentWrapText)
				this.WrapText = sourceAlignment.WrapText;
			if (sourceFlags.ApplyAlignmentShrinkToFit)
				this.ShrinkToFit = sourceAlignment.ShrinkToFit;
			if (sourceFlags.ApplyAlignmentTextRotation)
				this.TextRotation = sourceAlignment.TextRotation;
		}
		/// <summary>
		/// Copies every property unconditionally, ignoring any options flags, and resets the
		/// initial alignments to the source values.
		/// </summary>
		public void CellFormatUpdate(IActualCellAlignmentInfo sourceAlignment) {
			this.Horizontal = sourceAlignment.Horizontal;
			this.InitialHorizontal = sourceAlignment.Horizontal;
			this.Vertical = sourceAlignment.Vertical;
			this.InitialVertical = sourceAlignment.Vertical;
			this.Indent = sourceAlignment.Indent;
			this.WrapText = sourceAlignment.WrapText;
			this.ShrinkToFit = sourceAlignment.ShrinkToFit;
			this.TextRotation = sourceAlignment.TextRotation;
		}
		/// <summary>
		/// Unlike the sheet overload, EnhancedLayout lets an empty cell keep CenterContinuous and
		/// stops a non-empty one being turned into Center. A null ActiveSheet skips the
		/// show-formulas reset, and Distributed or Justify forces WrapText on.
		/// </summary>
		public void Finish(DocumentModel documentModel, int numberFormatIndex, VariantValueType valueType, bool hasFormula) {
			if (valueType == VariantValueType.None) {
				if (!documentModel.CompatibilityOptions.EnhancedLayout || Horizontal != Export.Xl.XlHorizontalAlignment.CenterContinuous)
					Horizontal = Export.Xl.XlHorizontalAlignment.Left;
			}
			else {
				if (documentModel.ActiveSheet != null && documentModel.ActiveSheet.ActiveView.ShowFormulas) {
					if (hasFormula || (valueType != VariantValueType.SharedString && valueType != VariantValueType.InlineText && !documentModel.CellOptions.KeepCellAlignmentOnShowFormulas)) {
						Horizontal = Export.Xl.XlHorizontalAlignment.Left;
						Vertical = Export.Xl.XlVerticalAlignment.Bottom;
						WrapText = false;
						Indent = 0;
						TextRotation = 0;
						return;
					}
				}
				if (Horizontal == Export.Xl.XlHorizontalAlignment.CenterContinuous) {
					Vertical = CreateVerticalAlignmentCenterContinuousHorizontal();
					if (!documentModel.CompatibilityOptions.EnhancedLayout)
						Horizontal = Export.Xl.XlHorizontalAlignment.Center;
				}
				else if (Horizontal == Export.Xl.XlHorizontalAlignment.Fill) {
					Vertical = CreateVerticalAlignmentCenterContinuousFill();
					Horizontal = Export.Xl.XlHorizontalAlignment.Fill;
				}
				else {
					// Wrap is forced before the rotation check, so it stays on even when rotated
					// text turns Distributed or Justify into Left, Right or Center.
					if (Horizontal == Export.Xl.XlHorizontalAlignment.Distributed || Horizontal == Export.Xl.XlHorizontalAlignment.Justify)
						WrapText = true;
					if (TextRotation == 0)
						FinishAlignmentForNonRotatedText(documentModel, valueType, numberFormatIndex);
					else
						FinishAlignmentForRotatedText(documentModel, valueType);
				}
			}
		}
	}
	#endregion
}
