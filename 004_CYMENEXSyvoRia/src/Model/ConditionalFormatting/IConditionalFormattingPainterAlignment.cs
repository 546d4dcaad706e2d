/*
 * Declares read-only initial horizontal and vertical alignments for conditional formatting
 * painting.
 */
using CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.Model.ConditionalFormatting {
	public interface IConditionalFormattingPainterAlignment {
		XlHorizontalAlignment InitialHorizontal { get; }
		XlVerticalAlignment InitialVertical { get; }
  }
}
