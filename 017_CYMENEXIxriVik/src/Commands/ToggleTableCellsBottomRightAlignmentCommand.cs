/*
 * Defines a table-cell command that aligns content to the bottom right for LeftToRightTopToBottom
 * text, and supplies separate alignment pairs for rotated text. The inherited GetVerticalAlignment
 * and GetParagraphAlignment pick one of three pairs by the cell's text direction. They use
 * CellVerticalAlignment with ParagraphAlignment for horizontal text, the Rotate90 pair for
 * directions the rotate-90 check accepts, and the Rotate270 pair for the rotate-270 check.
 */
namespace CYMENEX.IxriVik.Commands {
	#region ToggleTableCellsBottomRightAlignment
	public class ToggleTableCellsBottomRightAlignmentCommand : ToggleTableCellsContentHorizontalAlignmentCommand {
		public ToggleTableCellsBottomRightAlignmentCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsBottomRightAlignmentCommand.")]
		public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ToggleTableCellsBottomRightAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ToggleTableCellsBottomRightAlignmentDescription; } }
		[System.ComponentModel.DescriptionAttribute("Gets the ID of the ToggleTableCellsBottomRightAlignmentCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsBottomRightAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets the name of the resource image corresponding to ToggleTableCellsBottomRightAlignmentCommand.")]
		public override string ImageName { get { return "AlignBottomRight"; } }
		public override string KeyTip { get { return "BR"; } }
		/// <summary>
		/// Bottom with Right is the pair returned only when the cell's text direction is
		/// LeftToRightTopToBottom.
		/// </summary>
		protected internal override CYMENEX.IxriVik.Model.VerticalAlignment CellVerticalAlignment { get { return CYMENEX.IxriVik.Model.VerticalAlignment.Bottom; } }
		protected internal override CYMENEX.IxriVik.Model.ParagraphAlignment ParagraphAlignment { get { return CYMENEX.IxriVik.Model.ParagraphAlignment.Right; } }
		/// <summary>
		/// For a cell whose direction is TopToBottomRightToLeft, LeftToRightBottomToTop or
		/// TopToBottomLeftToRight, the command yields Top with Right instead of Bottom with Right.
		/// </summary>
		protected internal override CYMENEX.IxriVik.Model.VerticalAlignment CellVerticalAlignmentRotate90 { get { return CYMENEX.IxriVik.Model.VerticalAlignment.Top; } }
		protected internal override CYMENEX.IxriVik.Model.ParagraphAlignment ParagraphAlignmentRotate90 { get { return CYMENEX.IxriVik.Model.ParagraphAlignment.Right; } }
		/// <summary>
		/// Directions accepted by the rotate-270 check get Bottom with Left. Each of the three
		/// direction groups therefore has its own vertical and paragraph values, and changing one
		/// group leaves the others untouched.
		/// </summary>
		protected internal override CYMENEX.IxriVik.Model.VerticalAlignment CellVerticalAlignmentRotate270 { get { return CYMENEX.IxriVik.Model.VerticalAlignment.Bottom; } }
		protected internal override CYMENEX.IxriVik.Model.ParagraphAlignment ParagraphAlignmentRotate270 { get { return CYMENEX.IxriVik.Model.ParagraphAlignment.Left; } }
		#endregion
	}
	#endregion
}
