/*
 * Defines the table command that aligns cell content to the top right. It reports its caption and
 * description string ids, command id, image name and key tip. It also gives its base class one
 * vertical and paragraph alignment pair for each of three cases: unrotated, Rotate90 and
 * Rotate270.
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
	#region ToggleTableCellsTopRightAlignmentCommand
	public class ToggleTableCellsTopRightAlignmentCommand : ToggleTableCellsContentHorizontalAlignmentCommand {
		public ToggleTableCellsTopRightAlignmentCommand(IRichEditControl control) : base(control) {
		}
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsTopRightAlignmentCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsTopRightAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsTopRightAlignmentDescription; } }
		[System.ComponentModel.DescriptionAttribute("Gets the ID of the ToggleTableCellsTopRightAlignmentCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsTopRightAlignment; } }
		[System.ComponentModel.DescriptionAttribute("Gets the name of the resource image corresponding to ToggleTableCellsTopRightAlignmentCommand.")]
		public override string ImageName { get { return "AlignTopRight"; } }
		#region XtraRibbon implementation
		/// <summary>
		/// "TR" is the ribbon key tip for this command.
		/// </summary>
		public override string KeyTip { get { return "TR"; } }
		#endregion
		/// <summary>
		/// Unrotated cells get Top vertically and Right for the paragraph.
		/// </summary>
		protected internal override VerticalAlignment CellVerticalAlignment { get { return VerticalAlignment.Top; } }
		protected internal override ParagraphAlignment ParagraphAlignment { get { return ParagraphAlignment.Right; } }
		/// <summary>
		/// In the Rotate90 case top becomes paragraph Left and right becomes vertical Top, which
		/// gives Top and Left. Rotate270 is the mirror image: right becomes vertical Bottom and top
		/// becomes paragraph Right, which gives Bottom and Right.
		/// </summary>
		protected internal override VerticalAlignment CellVerticalAlignmentRotate90 { get { return VerticalAlignment.Top; } }
		protected internal override ParagraphAlignment ParagraphAlignmentRotate90 { get { return ParagraphAlignment.Left; } }
		protected internal override VerticalAlignment CellVerticalAlignmentRotate270 { get { return VerticalAlignment.Bottom; } }
		protected internal override ParagraphAlignment ParagraphAlignmentRotate270 { get { return ParagraphAlignment.Right; } }
	}
	#endregion
}
