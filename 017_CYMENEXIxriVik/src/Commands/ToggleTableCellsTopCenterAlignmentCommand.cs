/*
 * Defines the table command that aligns cell content to the top center. It reports its caption and
 * description string ids, command id, image name and key tip. It also gives its base class one
 * vertical and paragraph alignment pair for each of three cases: unrotated, Rotate90 and
 * Rotate270.
 */
#region Using Directives

using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
#endregion
namespace CYMENEX.IxriVik.Commands {
	#region ToggleTableCellsTopCenterAlignmentCommand
	public class ToggleTableCellsTopCenterAlignmentCommand : ToggleTableCellsContentHorizontalAlignmentCommand {
		public ToggleTableCellsTopCenterAlignmentCommand(IRichEditControl control) : base(control) {
		}
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsTopCenterAlignmentCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsTopCenterAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsTopCenterAlignmentDescription; } }
		[System.ComponentModel.DescriptionAttribute("Gets the ID of the ToggleTableCellsTopCenterAlignmentCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsTopCenterAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets the name of the resource image corresponding to ToggleTableCellsTopCenterAlignmentCommand.")]
		public override string ImageName { get { return "AlignTopCenter"; } }
		#region XtraRibbon implementation
		/// <summary>
		/// "TC" is the ribbon key tip for this command.
		/// </summary>
		public override string KeyTip { get { return "TC"; } }
		#endregion
		/// <summary>
		/// Unrotated cells get Top vertical alignment with a centered paragraph.
		/// </summary>
		protected internal override VerticalAlignment CellVerticalAlignment { get { return VerticalAlignment.Top; } }
		protected internal override ParagraphAlignment ParagraphAlignment { get { return ParagraphAlignment.Center; } }
		/// <summary>
		/// In the Rotate90 case the top position becomes paragraph Left and the centering moves to
		/// the vertical axis. Rotate270 mirrors this with paragraph Right. For example, a Rotate270
		/// cell ends up with Center vertically and Right for its paragraphs.
		/// </summary>
		protected internal override VerticalAlignment CellVerticalAlignmentRotate90 { get { return VerticalAlignment.Center; } }
		protected internal override ParagraphAlignment ParagraphAlignmentRotate90 { get { return ParagraphAlignment.Left; } }
		protected internal override VerticalAlignment CellVerticalAlignmentRotate270 { get { return VerticalAlignment.Center; } }
		protected internal override ParagraphAlignment ParagraphAlignmentRotate270 { get { return ParagraphAlignment.Right; } }
	}
	#endregion
}
