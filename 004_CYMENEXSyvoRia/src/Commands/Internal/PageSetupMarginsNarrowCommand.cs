/*
 * Margin preset command that builds a MarginsInfo from fixed twip values for its base class to use
 * on the active sheet or on a sheet named in the constructor.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;
using CYMENEX.Office.Localization;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands.Internal {
	public class PageSetupMarginsNarrowCommand : PageSetupMarginsCommandBase {
		public PageSetupMarginsNarrowCommand(ISpreadsheetControl control)
			: base(control) {
		}
		public PageSetupMarginsNarrowCommand(ISpreadsheetControl control, string sheetName)
			: base(control, sheetName) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.PageSetupMarginsNarrow; } }
		public override OfficeStringId OfficeMenuCaptionStringId { get { return OfficeStringId.PageSetupMarginsNarrow; } }
		public override OfficeStringId OfficeDescriptionStringId { get { return OfficeStringId.PageSetupMarginsNarrowDescription; } }
		public override string ImageName { get { return "PageMarginsNarrow"; } }
		protected override string SvgImageName { get { return "NarrowMargins"; } }
		protected override bool UseOfficeTextsAndImage { get { return true; } }
		/// <summary>
		/// A twip is 1/20 point, so 1440 twips make one inch. Left and right are set to 360 twips
		/// (0.25 in), top and bottom to 1080 (0.75 in), and header and footer to 432 (0.3 in). Each
		/// value goes through TwipsToModelUnits, so it is stored in the document model's own unit.
		/// </summary>
		protected override MarginsInfo CreatePredefinedValue() {
			DocumentModelUnitConverter c = DocumentModel.UnitConverter;
			MarginsInfo predefinedValue = new MarginsInfo();
			predefinedValue.Left = c.TwipsToModelUnits(360);
			predefinedValue.Right = c.TwipsToModelUnits(360);
			predefinedValue.Top = c.TwipsToModelUnits(1080);
			predefinedValue.Bottom = c.TwipsToModelUnits(1080);
			predefinedValue.Header = c.TwipsToModelUnits(432);
			predefinedValue.Footer = c.TwipsToModelUnits(432);
			return predefinedValue;
		}
	}
}
