/*
 * Gallery command that applies an accounting number format. The format is produced by an
 * accounting generator configured with the document's culture currency and two decimal places.
 * FormatString is derived from that generated format rather than stored, so the format is rebuilt
 * from the current culture each time either property is read.
 */
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Commands
{
    public class FormatNumberAccountingCommand : ChangeSelectedCellsNumberFormatGalleryCommand
    {
        public FormatNumberAccountingCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatNumberAccountingRegular; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatNumberAccounting; } }
        #region CreateGenerator
        protected internal override NumberFormat NumberFormat
        {
            get
            {
                // A new generator is created on every read, and Update must run before
                // ActiveFormat is taken.
                AccountingCategoryNumberFormatGenerator generator = new AccountingCategoryNumberFormatGenerator(GeneratorParameters);
                generator.Update();
                return generator.ActiveFormat;
            }
        }
        #endregion
        CategoryNumberFormatGeneratorParameters GeneratorParameters
        {
            get
            {
                // A new parameter object is built on every read.
                CategoryNumberFormatGeneratorParameters result = new CategoryNumberFormatGeneratorParameters(null, DocumentModel.DataContext);
                // The currency symbol follows the document culture.
                result.Currency = new NumberFormatCurrencyCulture(DocumentModel.Culture);
                result.DecimalPlaces = 2;
                return result;
            }
        }
        /// <summary>
        /// Reading this calls NumberFormat, which runs the generator again.
        /// </summary>
        protected internal override string FormatString { get { return this.NumberFormat.GetFormatString(Control.InnerControl.DocumentModel.DataContext); } }
        public override string ImageName { get { return "Accounting"; } }

        protected override string AspImageName => "FormatNumberAccounting";
    }
}
