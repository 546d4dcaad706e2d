/*
 * Base for number-format gallery commands. The menu description is a live preview: the active
 * cell's content is rendered with the subclass's NumberFormat, flattened to one line and
 * shortened.
 */
using CYMENEX.Printing;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Commands
{
    #region ChangeSelectedCellsNumberFormatGalleryCommand
    public abstract class ChangeSelectedCellsNumberFormatGalleryCommand : ChangeSelectedCellsNumberFormatCommand
    {
        protected ChangeSelectedCellsNumberFormatGalleryCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        protected internal abstract NumberFormat NumberFormat { get; }
        protected internal string CalculateDescription()
        {
            // With no active sheet there is no cell to preview, so the description is empty.
            if(ActiveSheet == null)
                return string.Empty;
            CellPosition pos = ActiveSheet.Selection.ActiveCell;
            ICell cell = ActiveSheet.GetCellForFormatting(pos);
            string res = cell.GetFormatResultCore(NumberFormat, NumberFormatParameters.Empty).Text;
            // Line breaks are removed so the preview stays on a single line.
            res = res.Replace(System.Environment.NewLine, string.Empty);
            // Text longer than 50 characters keeps its first 49, and "..." is appended. A
            // 60-character result becomes 52 characters.
            if(res.Length > 50) {
                res = res.Substring(0, 49);
                res += "...";
            }
            return res;
        }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
        public override string Description { get { return CalculateDescription(); } }
        /// <summary>
        /// Parses FormatString through the document's data context.
        /// </summary>
        protected internal NumberFormat CreateNumberFormat()
        {
            return DocumentModel.DataContext.ParseNumberFormat(FormatString);
        }
    }
    #endregion
}
