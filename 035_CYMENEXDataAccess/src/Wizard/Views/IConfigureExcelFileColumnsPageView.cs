/*
 * Column editor initialized with a FieldInfo schema and a Func that turns a schema into
 * ColumnarData; because it is a delegate, preview data is loaded only when the implementation
 * invokes it.
 */
using CYMENEX.DataAccess.Native;
using CYMENEX.DataAccess.Excel;
using System;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IConfigureExcelFileColumnsPageView
    {
        FieldInfo[] Schema { get; }
        event EventHandler Changed;
        event EventHandler ResetSchema;
        void Initialize(FieldInfo[] schema, Func<FieldInfo[], ColumnarData> loadPreviewData);
    }
}
