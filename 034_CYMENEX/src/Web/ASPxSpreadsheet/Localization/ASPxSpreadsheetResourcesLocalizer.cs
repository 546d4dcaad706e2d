/*
 * Supplies spreadsheet UI strings from a resource set, backed by an ASPxSpreadsheetLocalizer
 * passed to the base class, with the assembly and resx names fixed here.
 */
using CYMENEX.Utils.Localization;
using CYMENEX.Web.Localization;

namespace CYMENEX.Web.ASPxSpreadsheet.Localization {
	public class ASPxSpreadsheetResourcesLocalizer : ASPxResLocalizerBase<ASPxSpreadsheetStringId> {
		public ASPxSpreadsheetResourcesLocalizer() : base(new ASPxSpreadsheetLocalizer()) { }
		protected override string GlobalResourceAssemblyName { get { return "CYMENEX.Web.ASPxSpreadsheet"; } }
		protected override string ResxName { get { return "CYMENEX.AspNetCore.Spreadsheet.LocalizationRes"; } }
	}
}
