/*
 * Prepares an Excel data source schema update by setting the inherited LookAndFeel to
 * UserLookAndFeel.Default and supplying a new schema provider and the shared data-directory
 * patching service. Each of these can be replaced after construction.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Data.Utils;
using CYMENEX.DataAccess.Excel;
using CYMENEX.DataAccess.UI.Sql;
using CYMENEX.DataAccess.Native;

namespace CYMENEX.DataAccess.UI.Excel
{
    public sealed class UpdateSchemaContext : EditContextBase
    {
        public UpdateSchemaContext()
        {
            LookAndFeel = UserLookAndFeel.Default;
            ExcelSchemaProvider = new ExcelSchemaProvider();
            DataDirectoryPatchingService = RuntimeDataDirectoryPatchingService.Instance;
        }

        public IExcelSchemaProvider ExcelSchemaProvider { get; set; }
        public IDataDirectoryPatchingService DataDirectoryPatchingService { get; set; }
    }
}
