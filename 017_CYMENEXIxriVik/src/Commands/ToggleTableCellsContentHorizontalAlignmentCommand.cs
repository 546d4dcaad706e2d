/*
 * Supplies the shared lookup for commands aimed at horizontal text. The command's own pair applies
 * when a cell's text is LeftToRightTopToBottom, and subclasses provide extra pairs for the two
 * rotated direction groups. Direction tests call the static checks of the rotate-90 and rotate-270
 * command classes, so those classes share one classification of text directions.
 */
namespace CYMENEX.IxriVik.Commands {
	using CYMENEX.Office;
	using CYMENEX.IxriVik.Model;
	using System;
	public abstract class ToggleTableCellsContentHorizontalAlignmentCommand : ToggleTableCellsContentAlignmentCommandBase {
		protected internal abstract CYMENEX.IxriVik.Model.ParagraphAlignment ParagraphAlignmentRotate90 { get; }
		protected internal abstract CYMENEX.IxriVik.Model.VerticalAlignment CellVerticalAlignmentRotate90 { get; }
		protected internal abstract CYMENEX.IxriVik.Model.ParagraphAlignment ParagraphAlignmentRotate270 { get; }
		protected internal abstract CYMENEX.IxriVik.Model.VerticalAlignment CellVerticalAlignmentRotate270 { get; }
		protected ToggleTableCellsContentHorizontalAlignmentCommand(IRichEditControl control)
			: base(control) {
		}
		protected override bool CheckTextDirection(TextDirection textDirection) {
			return CheckTextDirectionCore(textDirection);
		}
		/// <summary>
		/// This check is static so the rotate-90 and rotate-270 commands can test for horizontal
		/// text without an instance; only LeftToRightTopToBottom passes.
		/// </summary>
		internal static bool CheckTextDirectionCore(TextDirection textDirection) {
			return textDirection == TextDirection.LeftToRightTopToBottom;
		}
		/// <summary>
		/// Tests the own direction first, then rotate-90, then rotate-270. Any direction none of
		/// them accepts throws ArgumentException instead of falling back to a default.
		/// </summary>
		protected override VerticalAlignment GetVerticalAlignment(TextDirection textDirection) {
			if(CheckTextDirection(textDirection))
				return CellVerticalAlignment;
			else if(ToggleTableCellsContentRotate90AlignmentCommand.CheckTextDirectionCore(textDirection))
				return CellVerticalAlignmentRotate90;
			else if(ToggleTableCellsContentRotate270AlignmentCommand.CheckTextDirectionCore(textDirection))
				return CellVerticalAlignmentRotate270;
			else
				throw new ArgumentException("Incorrect text direction");
		}
		/// <summary>
		/// Mirrors GetVerticalAlignment with the same order and the same exception, so both values
		/// for a cell come from one direction group.
		/// </summary>
		protected override ParagraphAlignment GetParagraphAlignment(TextDirection textDirection) {
			if(CheckTextDirection(textDirection))
				return ParagraphAlignment;
			else if(ToggleTableCellsContentRotate90AlignmentCommand.CheckTextDirectionCore(textDirection))
				return ParagraphAlignmentRotate90;
			else if(ToggleTableCellsContentRotate270AlignmentCommand.CheckTextDirectionCore(textDirection))
				return ParagraphAlignmentRotate270;
			else
				throw new ArgumentException("Incorrect text direction");
		
		}
	}
}
