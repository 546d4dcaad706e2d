/*
 * Menu command that applies the accounting number format of the document's own culture to the
 * selected cells, with two decimal places and that culture's currency symbol. The caption and
 * description are built from the culture each time they are read, and the command is hidden for
 * four specific culture names.
 */
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils.Commands;
using CYMENEX.Utils.Commands;

namespace CYMENEX.SyvoRia.Commands {
	#region FormatNumberAccountingDefaultCommand

	public class FormatNumberAccountingDefaultCommand : ChangeSelectedCellsNumberFormatCommand
	{
		public FormatNumberAccountingDefaultCommand(ISpreadsheetControl control) : base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatNumberAccountingDefault; } }
		public override string MenuCaption { get { return DocumentModel.Culture.NumberFormat.CurrencySymbol + " " + DocumentModel.Culture.DisplayName; } }
		public override string Description { get { return string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.MenuCmd_FormatNumberAccountingDefaultDescription), DocumentModel.Culture.NumberFormat.CurrencySymbol); } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		/// <summary>
		/// A new generator is created and updated on every read, so the format string always
		/// follows the current document culture.
		/// </summary>
		protected internal override string FormatString { get { return NumberFormat.GetFormatString(DocumentModel.DataContext); } }
		NumberFormat NumberFormat {
			get {
				AccountingCategoryNumberFormatGenerator generator = new AccountingCategoryNumberFormatGenerator(GeneratorParameters);
				generator.Update();
				return generator.ActiveFormat;
			}
		}
		CategoryNumberFormatGeneratorParameters GeneratorParameters {
			get {
				return new CategoryNumberFormatGeneratorParameters(null, DocumentModel.DataContext) {
					Currency = new NumberFormatCurrencyCulture(DocumentModel.Culture),
					DecimalPlaces = 2
				};
			}
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			string cultureInfo = DocumentModel.Culture.Name;
			// Exact, case-sensitive name comparison; any other culture, including a neutral one
			// such as "en", keeps the visibility the base class set.
			if (cultureInfo == "en-US" ||
				cultureInfo == "zh-CN" ||
				cultureInfo == "fr-CH" ||
				cultureInfo == "en-GB")
				state.Visible = false;
		}
	}
	#endregion
}
