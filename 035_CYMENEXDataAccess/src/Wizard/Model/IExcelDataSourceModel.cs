/*
 * Excel model holding a file name, source options, a password-saving flag and a FieldInfo array as
 * its schema; the setter replaces the whole array.
 */
using CYMENEX.DataAccess.Excel;

namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface IExcelDataSourceModel : IDataComponentModel
    {
        bool ShouldSavePassword { get; set; }
        ExcelSourceOptionsBase SourceOptions { get; set; }
        string FileName { get; set; }
        FieldInfo[] Schema { get; set; }
    }
}
