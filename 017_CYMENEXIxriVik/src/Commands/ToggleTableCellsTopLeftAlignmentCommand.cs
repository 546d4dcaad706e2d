/*
 * Defines the table command that aligns cell content to the top left. It reports its caption and
 * description string ids, command id, image name and key tip. It also supplies one vertical and
 * paragraph alignment pair for each of three cases: unrotated, Rotate90 and Rotate270.
 */
#region Using Directives

using CYMENEX.Utils.Commands;
using CYMENEX.Web.Internal;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
#endregion
namespace CYMENEX.IxriVik.Commands {
	#region ToggleTableCellsTopLeftAlignmentCommand
	public class ToggleTableCellsTopLeftAlignmentCommand : ToggleTableCellsContentHorizontalAlignmentCommand {
		public ToggleTableCellsTopLeftAlignmentCommand(IRichEditControl control) : base(control) {
		}
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsTopLeftAlignmentCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsTopLeftAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsTopLeftAlignmentDescription; } }
		[System.ComponentModel.DescriptionAttribute("Gets the ID of the ToggleTableCellsTopLeftAlignmentCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsTopLeftAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets the name of the resource image corresponding to ToggleTableCellsTopLeftAlignmentCommand.")]
		public override string ImageName { get { return "AlignTopLeft"; } }
		#region XtraRibbon implementation
		/// <summary>
		/// "TL" is the ribbon key tip for this command.
		/// </summary>
		public override string KeyTip { get { return "TL"; } }
		#endregion
		/// <summary>
		/// Unrotated cells get Top vertically and Left for the paragraph.
		/// </summary>
		protected internal override VerticalAlignment CellVerticalAlignment { get { return VerticalAlignment.Top; } }
		protected internal override ParagraphAlignment ParagraphAlignment { get { return ParagraphAlignment.Left; } }
		/// <summary>
		/// Rotate90 turns the top position into paragraph Left and the left position into vertical
		/// Bottom. Rotate270 turns top into paragraph Right and left into vertical Top. The
		/// top-center and top-right commands follow the same mapping, so rotated cells only stay
		/// consistent across the corner commands if any edit to these pairs keeps that mapping.
		/// </summary>
		protected internal override VerticalAlignment CellVerticalAlignmentRotate90 { get { return VerticalAlignment.Bottom; } }
		protected internal override ParagraphAlignment ParagraphAlignmentRotate90 { get { return ParagraphAlignment.Left; } }
		protected internal override VerticalAlignment CellVerticalAlignmentRotate270 { get { return VerticalAlignment.Top; } }
		protected internal override ParagraphAlignment ParagraphAlignmentRotate270 { get { return ParagraphAlignment.Right; } }
	}
	#endregion
}
