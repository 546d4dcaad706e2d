/*
 * Converts between one-byte alignment codes and the model's alignment enums in both directions,
 * for paragraphs, list numbers and vertical alignment. Each pair is a decoder taking a byte and an
 * encoder returning one, built as plain switches with no shared state. Decoders give a fallback
 * value for codes they do not list, and encoders write 0 for values they do not list, so decoding
 * and then encoding a byte does not always return the same byte.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Util;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.Doc;

namespace CYMENEX.IxriVik.Import.Doc {
	#region AlignmentCalculator
	public static class AlignmentCalculator {
		/// <summary>
		/// Codes 0 to 9 are matched except 6, and any code not listed falls to the default.
		/// </summary>
		public static ParagraphAlignment CalcParagraphAlignment(byte alignmentCode) {
			switch (alignmentCode) {
				case 0: return ParagraphAlignment.Left;
				case 1: return ParagraphAlignment.Center;
				case 2: return ParagraphAlignment.Right;
				case 3: return ParagraphAlignment.Justify;
				case 4: return ParagraphAlignment.Distribute;
				case 5: return ParagraphAlignment.JustifyMedium;
				// There is no case for 6, so 6 decodes as Justify and is then written back as 3.
				case 7: return ParagraphAlignment.JustifyHigh;
				case 8: return ParagraphAlignment.JustifyLow;
				case 9: return ParagraphAlignment.ThaiDistribute;
				// Unknown codes read as Justify, while the encoder's fallback of 0 stands for
				// Left.
				default: return ParagraphAlignment.Justify;
			}
		}
		public static byte CalcParagraphAlignmentCode(ParagraphAlignment alignment) {
			switch (alignment) {
				case ParagraphAlignment.Left: return 0;
				case ParagraphAlignment.Center: return 1;
				case ParagraphAlignment.Right: return 2;
				case ParagraphAlignment.Justify: return 3;
				case ParagraphAlignment.Distribute: return 4;
				case ParagraphAlignment.JustifyMedium: return 5;
				case ParagraphAlignment.JustifyHigh: return 7;
				case ParagraphAlignment.JustifyLow: return 8;
				case ParagraphAlignment.ThaiDistribute: return 9;
				// Only values outside the nine listed cases reach this, and they are written as
				// Left's code.
				default: return 0;
			}
		}
		public static ListNumberAlignment CalcListNumberAlignment(byte alignmentCode) {
			switch (alignmentCode) {
				case 0: return ListNumberAlignment.Left;
				case 1: return ListNumberAlignment.Center;
				case 2: return ListNumberAlignment.Right;
				default: return ListNumberAlignment.Left;
			}
		}
		public static byte CalcListNumberAlignmentCode(ListNumberAlignment alignment) {
			switch (alignment) {
				case ListNumberAlignment.Left: return 0;
				case ListNumberAlignment.Center: return 1;
				case ListNumberAlignment.Right: return 2;
				default: return 0;
			}
		}
		public static VerticalAlignment CalcVerticalAlignment(byte alignmentTypeCode) {
			switch (alignmentTypeCode) {
				case 0: return VerticalAlignment.Top;
				case 1: return VerticalAlignment.Center;
				case 2: return VerticalAlignment.Bottom;
				// Any code above 2 gives Both, and Both has no case in the encoder, so it is
				// written as 0 and reads back as Top.
				default: return VerticalAlignment.Both;
			}
		}
		public static byte CalcVerticalAlignmentTypeCode(VerticalAlignment alignment) {
			switch (alignment) {
				case VerticalAlignment.Top: return 0;
				case VerticalAlignment.Center: return 1;
				case VerticalAlignment.Bottom: return 2;
				// This is reached by Both and any other unlisted value.
				default: return 0;
			}
		}
	}
	#endregion
}
