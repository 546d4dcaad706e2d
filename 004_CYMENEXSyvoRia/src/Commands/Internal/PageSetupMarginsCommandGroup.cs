/*
 * Defines the page-setup menu group for margin presets, giving its id, caption and description
 * ids, and separate names for the Asp, plain and Svg image properties.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.Office.Localization;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands.Internal {
	#region PageSetupMarginsCommandGroup
	public class PageSetupMarginsCommandGroup : PageSetupCommandGroupBase {
		public PageSetupMarginsCommandGroup(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.PageSetupMarginsCommandGroup; } }
		/// <summary>
		/// Caption and description come from the spreadsheet's own string ids.
		/// UseOfficeTextsAndImage is not overridden here, unlike in the orientation group and the
		/// margin preset commands.
		/// </summary>
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_PageSetupMarginsCommandGroup; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_PageSetupMarginsCommandGroupDescription; } }
		protected override string AspImageName { get { return "PageMargins"; } }
		public override string ImageName { get { return "RichEditPageMargins"; } }
		protected override string SvgImageName { get { return "NormalMargins"; } }
	}
	#endregion
}
