/*
 * Extends IWordBreakProvider with character tests for IsWorkBreakSpace and newline characters.
 */
using CYMENEX.Utils.Text;

namespace CYMENEX.SyvoRia.Model {
    #region ISpreadsheetWordBreakProvider
    public interface ISpreadsheetWordBreakProvider : IWordBreakProvider{
        bool IsWorkBreakSpace(char ch);
        bool IsNewLine(char ch);
    }
    #endregion
}
