/*
 * Converts text wrap types in both directions between DocParagraphTextWrapType and two model
 * enums: floating-object wrap types and paragraph frame wrap types. Each direction is a plain
 * switch, and any value not listed falls back to None.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocWrapTypeCalculator
	public static class DocWrapTypeCalculator {
		/// <summary>
		/// TopAndBottom becomes NotBeside and Square becomes Around, while Tight and Through keep
		/// their names. These four and None round-trip through MapToWrapTypeStyle unchanged.
		/// </summary>
		public static DocParagraphTextWrapType MapToDocWrapTypeStyle(FloatingObjectTextWrapType wrapType) {
			switch(wrapType) {
				case FloatingObjectTextWrapType.TopAndBottom:
					return DocParagraphTextWrapType.NotBeside;
				case FloatingObjectTextWrapType.Square:
					return DocParagraphTextWrapType.Around;
				case FloatingObjectTextWrapType.Tight:
					return DocParagraphTextWrapType.Tight;
				case FloatingObjectTextWrapType.Through:
					return DocParagraphTextWrapType.Through;
				default:
					return DocParagraphTextWrapType.None;
			}
		}
		/// <summary>
		/// This reverses the mapping above. Auto has no floating-object counterpart here, so it and
		/// any other unlisted value give None.
		/// </summary>
		public static FloatingObjectTextWrapType MapToWrapTypeStyle(DocParagraphTextWrapType wrapType) {
			switch(wrapType) {
				case DocParagraphTextWrapType.NotBeside:
					return FloatingObjectTextWrapType.TopAndBottom;
				case DocParagraphTextWrapType.Around:
					return FloatingObjectTextWrapType.Square;
				case DocParagraphTextWrapType.Tight:
					return FloatingObjectTextWrapType.Tight;
				case DocParagraphTextWrapType.Through:
					return FloatingObjectTextWrapType.Through;
				default:
					return FloatingObjectTextWrapType.None;
			}
		}
		/// <summary>
		/// The paragraph frame pair maps Auto, Around, NotBeside, Through and Tight by name, so
		/// these five round-trip unchanged.
		/// </summary>
		public static DocParagraphTextWrapType MapToDocWrapTypeStyle(ParagraphFrameTextWrapType wrapType) {
			switch(wrapType) {
				case ParagraphFrameTextWrapType.Auto:
					return DocParagraphTextWrapType.Auto;
				case ParagraphFrameTextWrapType.Around:
					return DocParagraphTextWrapType.Around;
				case ParagraphFrameTextWrapType.NotBeside:
					return DocParagraphTextWrapType.NotBeside;
				case ParagraphFrameTextWrapType.Through:
					return DocParagraphTextWrapType.Through;
				case ParagraphFrameTextWrapType.Tight:
					return DocParagraphTextWrapType.Tight;
				default:
					return DocParagraphTextWrapType.None;
			}
		}
		/// <summary>
		/// DocCommandFrameWrapType.Execute calls this when applying a wrap byte it has read.
		/// </summary>
		public static ParagraphFrameTextWrapType MapToParagraphFrameWrapTypeStyle(DocParagraphTextWrapType wrapType) {
			switch(wrapType) {
				case DocParagraphTextWrapType.Auto:
					return ParagraphFrameTextWrapType.Auto;
				case DocParagraphTextWrapType.Around:
					return ParagraphFrameTextWrapType.Around;
				case DocParagraphTextWrapType.NotBeside:
					return ParagraphFrameTextWrapType.NotBeside;
				case DocParagraphTextWrapType.Through:
					return ParagraphFrameTextWrapType.Through;
				case DocParagraphTextWrapType.Tight:
					return ParagraphFrameTextWrapType.Tight;
				default:
					return ParagraphFrameTextWrapType.None;
			}
		}
	}
	#endregion
}
