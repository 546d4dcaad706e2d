/*
 * Defines the page-setup menu group for paper sizes, giving its id, its spreadsheet caption and
 * description ids, and separate names for the Asp, plain and Svg image properties. Its enabling
 * rule comes from PageSetupCommandGroupBase.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands.Internal {
	#region PageSetupPaperKindCommandGroup
	public class PageSetupPaperKindCommandGroup : PageSetupCommandGroupBase {
		public PageSetupPaperKindCommandGroup(ISpreadsheetControl control)
			: base(control) {
		}
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_PageSetupPaperKindCommandGroup; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_PageSetupPaperKindCommandGroupDescription; } }
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.PageSetupPaperKindCommandGroup; } }
		protected override string AspImageName { get { return "PaperSize"; } }
		public override string ImageName { get { return "RichEditPaperSize"; } }
		protected override string SvgImageName { get { return "Size"; } }
	}
	#endregion
}
