/*
 * Margin preset command that builds a MarginsInfo from fixed twip values for its base class to use
 * on the active sheet or on a sheet named in the constructor.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;
using CYMENEX.Office.Localization;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands.Internal {
	public class PageSetupMarginsWideCommand : PageSetupMarginsCommandBase {
		public PageSetupMarginsWideCommand(ISpreadsheetControl control)
			: base(control) {
		}
		public PageSetupMarginsWideCommand(ISpreadsheetControl control, string sheetName)
			: base(control, sheetName) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.PageSetupMarginsWide; } }
		public override OfficeStringId OfficeMenuCaptionStringId { get { return OfficeStringId.PageSetupMarginsWide; } }
		public override OfficeStringId OfficeDescriptionStringId { get { return OfficeStringId.PageSetupMarginsWideDescription; } }
		public override string ImageName { get { return "PageMarginsWide"; } }
		protected override string SvgImageName { get { return "WideMargins"; } }
		protected override bool UseOfficeTextsAndImage { get { return true; } }
		/// <summary>
		/// With 1440 twips to the inch, every edge gets 1440 twips (1 in) and header and footer get
		/// 720 twips (0.5 in). Each value is converted by TwipsToModelUnits, so the result is in
		/// the document model's unit rather than in twips.
		/// </summary>
		protected override MarginsInfo CreatePredefinedValue() {
			DocumentModelUnitConverter c = DocumentModel.UnitConverter;
			MarginsInfo predefinedValue = new MarginsInfo();
			predefinedValue.Left = c.TwipsToModelUnits(1440);
			predefinedValue.Right = c.TwipsToModelUnits(1440);
			predefinedValue.Top = c.TwipsToModelUnits(1440);
			predefinedValue.Bottom = c.TwipsToModelUnits(1440);
			predefinedValue.Header = c.TwipsToModelUnits(720);
			predefinedValue.Footer = c.TwipsToModelUnits(720);
			return predefinedValue;
		}
	}
}
