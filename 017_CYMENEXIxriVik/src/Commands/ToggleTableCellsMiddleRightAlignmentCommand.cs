/*
 * Defines the table command that aligns cell content to the middle right. It reports its caption
 * and description string ids, command id, image name and key tip. It also hands its base class one
 * vertical and paragraph alignment pair for each of three cases: unrotated, Rotate90 and
 * Rotate270.
 */
namespace CYMENEX.IxriVik.Commands {
	using CYMENEX.Utils.Commands;
	using CYMENEX.IxriVik.Localization;
	using CYMENEX.IxriVik.Model;
	#region ToggleTableCellsMiddleRightAlignmentCommand
	public class ToggleTableCellsMiddleRightAlignmentCommand : ToggleTableCellsContentHorizontalAlignmentCommand {
		public ToggleTableCellsMiddleRightAlignmentCommand(IRichEditControl control) : base(control) {
		}
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsMiddleRightAlignmentCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsMiddleRightAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsMiddleRightAlignmentDescription; } }
		[System.ComponentModel.DescriptionAttribute("Gets the ID of the ToggleTableCellsMiddleRightAlignmentCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsMiddleRightAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets the name of the resource image corresponding to ToggleTableCellsMiddleRightAlignmentCommand.")]
		public override string ImageName { get { return "AlignMiddleRight"; } }
		#region XtraRibbon implementation
		/// <summary>
		/// "CR" is the ribbon key tip for this command.
		/// </summary>
		public override string KeyTip { get { return "CR"; } }
		#endregion
		/// <summary>
		/// Unrotated cells get Center vertically and Right for the paragraph.
		/// </summary>
		protected internal override VerticalAlignment CellVerticalAlignment { get { return VerticalAlignment.Center; } }
		protected internal override ParagraphAlignment ParagraphAlignment { get { return ParagraphAlignment.Right; } }
		/// <summary>
		/// In the Rotate90 case the right-hand position moves into vertical alignment as Top and
		/// the paragraph is centered. Rotate270 mirrors this with Bottom, so the two rotated cases
		/// are opposite each other.
		/// </summary>
		protected internal override VerticalAlignment CellVerticalAlignmentRotate90 { get { return VerticalAlignment.Top; } }
		protected internal override ParagraphAlignment ParagraphAlignmentRotate90 { get { return ParagraphAlignment.Center; } }
		protected internal override VerticalAlignment CellVerticalAlignmentRotate270 { get { return VerticalAlignment.Bottom; } }
		protected internal override ParagraphAlignment ParagraphAlignmentRotate270 { get { return ParagraphAlignment.Center; } }
	}
	#endregion
}
