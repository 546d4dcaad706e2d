/*
 * Defines the table command that puts cell content in the middle center of each selected cell. It
 * gives its base class a caption and description string id, a command id, an image name and a key
 * tip. It also supplies one vertical and paragraph alignment pair for each of three cases:
 * unrotated, Rotate90 and Rotate270.
 */
namespace CYMENEX.IxriVik.Commands {
	using CYMENEX.Utils.Commands;
	using CYMENEX.IxriVik.Export;
	using CYMENEX.IxriVik.Export.Rtf;
	using CYMENEX.IxriVik.Localization;
	using CYMENEX.IxriVik.Model;
	#region ToggleTableCellsMiddleCenterAlignmentCommand
	public class ToggleTableCellsMiddleCenterAlignmentCommand : ToggleTableCellsContentHorizontalAlignmentCommand {
		public ToggleTableCellsMiddleCenterAlignmentCommand(IRichEditControl control) : base(control) {
		}
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsMiddleCenterAlignmentCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsMiddleCenterAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsMiddleCenterAlignmentDescription; } }
		[System.ComponentModel.DescriptionAttribute("Gets the ID of the ToggleTableCellsMiddleCenterAlignmentCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsMiddleCenterAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets the name of the resource image corresponding to ToggleTableCellsMiddleCenterAlignmentCommand.")]
		public override string ImageName { get { return "AlignMiddleCenter"; } }
		#region XtraRibbon implementation
		/// <summary>
		/// "CC" is the two-letter ribbon key tip for this command.
		/// </summary>
		public override string KeyTip { get { return "CC"; } }
		#endregion
		/// <summary>
		/// Every pair is Center for both vertical and paragraph alignment, so the rotated cases
		/// need no remapping, unlike the top and right variants in the sibling commands.
		/// </summary>
		protected internal override VerticalAlignment CellVerticalAlignment { get { return VerticalAlignment.Center; } }
		protected internal override ParagraphAlignment ParagraphAlignment { get { return ParagraphAlignment.Center; } }
		protected internal override VerticalAlignment CellVerticalAlignmentRotate90 { get { return VerticalAlignment.Center; } }
		protected internal override ParagraphAlignment ParagraphAlignmentRotate90 { get { return ParagraphAlignment.Center; } }
		protected internal override VerticalAlignment CellVerticalAlignmentRotate270 { get { return VerticalAlignment.Center; } }
		protected internal override ParagraphAlignment ParagraphAlignmentRotate270 { get { return ParagraphAlignment.Center; } }
	}
	#endregion
}
