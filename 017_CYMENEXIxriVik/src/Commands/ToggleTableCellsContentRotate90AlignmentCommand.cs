/*
 * Serves as the counterpart of the horizontal command base for commands whose own alignment
 * targets rotated-90 text. Its CellVerticalAlignment and ParagraphAlignment apply to the three
 * direction values it accepts. Subclasses add pairs for horizontal text and for the rotate-270
 * group. Both lookups try the own group, then horizontal, then rotate-270, and throw
 * ArgumentException when nothing matches.
 */
namespace CYMENEX.IxriVik.Commands {
	using CYMENEX.Office;
	using CYMENEX.IxriVik.Model;
	using System;
	public abstract class ToggleTableCellsContentRotate90AlignmentCommand : ToggleTableCellsContentAlignmentCommandBase {
		protected internal abstract CYMENEX.IxriVik.Model.ParagraphAlignment ParagraphAlignmentHorizontal { get; }
		protected internal abstract CYMENEX.IxriVik.Model.VerticalAlignment CellVerticalAlignmentHorizontal { get; }
		protected internal abstract CYMENEX.IxriVik.Model.ParagraphAlignment ParagraphAlignmentRotate270 { get; }
		protected internal abstract CYMENEX.IxriVik.Model.VerticalAlignment CellVerticalAlignmentRotate270 { get; }
		protected ToggleTableCellsContentRotate90AlignmentCommand(IRichEditControl control)
			: base(control) {
		}
		protected override bool CheckTextDirection(TextDirection textDirection) {
			return CheckTextDirectionCore(textDirection);
		}
		/// <summary>
		/// Accepts three direction values, none of them LeftToRightTopToBottom, so a cell never
		/// passes both this check and the horizontal one.
		/// </summary>
		internal static bool CheckTextDirectionCore(TextDirection textDirection) {
			return textDirection == TextDirection.TopToBottomRightToLeft || textDirection == TextDirection.LeftToRightBottomToTop || textDirection == TextDirection.TopToBottomLeftToRight;
		}
		/// <summary>
		/// For example, a LeftToRightTopToBottom cell fails the own check and passes the horizontal
		/// check, so it gets CellVerticalAlignmentHorizontal.
		/// </summary>
		protected override VerticalAlignment GetVerticalAlignment(TextDirection textDirection) {
			if(CheckTextDirection(textDirection))
				return CellVerticalAlignment;
			else if(ToggleTableCellsContentHorizontalAlignmentCommand.CheckTextDirectionCore(textDirection))
				return CellVerticalAlignmentHorizontal;
			else if(ToggleTableCellsContentRotate270AlignmentCommand.CheckTextDirectionCore(textDirection))
				return CellVerticalAlignmentRotate270;
			else
				throw new ArgumentException("Incorrect text direction");
		}
		/// <summary>
		/// Uses the same order and exception as GetVerticalAlignment, so the paragraph and vertical
		/// values always come from the same direction group.
		/// </summary>
		protected override ParagraphAlignment GetParagraphAlignment(TextDirection textDirection) {
			if(CheckTextDirection(textDirection))
				return ParagraphAlignment;
			else if(ToggleTableCellsContentHorizontalAlignmentCommand.CheckTextDirectionCore(textDirection))
				return ParagraphAlignmentHorizontal;
			else if(ToggleTableCellsContentRotate270AlignmentCommand.CheckTextDirectionCore(textDirection))
				return ParagraphAlignmentRotate270;
			else
				throw new ArgumentException("Incorrect text direction");
		}
	}
}
