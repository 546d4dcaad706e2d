/*
 * Defines the page-setup menu group for orientation commands, with its own id and separate names
 * for the Asp, plain and Svg image properties.
 */
using CYMENEX.SyvoRia.Localization;
namespace CYMENEX.SyvoRia.Commands.Internal {
	using CYMENEX.Office.Localization;

	#region PageSetupOrientationCommandGroup
	public class PageSetupOrientationCommandGroup : PageSetupCommandGroupBase {
		public PageSetupOrientationCommandGroup(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.PageSetupOrientationCommandGroup; } }
		/// <summary>
		/// The caption and description ids are Office ones, and UseOfficeTextsAndImage returns true
		/// alongside them. Unlike in the margins and paper-kind groups, no SyvoRia string id is
		/// overridden.
		/// </summary>
		public override OfficeStringId OfficeMenuCaptionStringId { get { return OfficeStringId.MenuCmd_PageSetupOrientationCommandGroup; } }
		public override OfficeStringId OfficeDescriptionStringId { get { return OfficeStringId.MenuCmd_PageSetupOrientationCommandGroupDescription; } }
		protected override string AspImageName { get { return "PageOrientation"; } }
		public override string ImageName { get { return "RichEditPageOrientation"; } }
		protected override string SvgImageName { get { return "Orientation"; } }
		protected override bool UseOfficeTextsAndImage { get { return true; } }
	}
	#endregion
}
