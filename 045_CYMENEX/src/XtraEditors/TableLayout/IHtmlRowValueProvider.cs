/*
 * Internal contract that supplies an HTML images object and, by row index and field name, a
 * field's display text or raw value.
 */
using CYMENEX.Data;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.XtraEditors.TableLayout
{
    interface IHtmlRowValueProvider
    {
        object GetHtmlImages();
        string GetHtmlDisplayValue(int rowIndex, string fieldName);
        object GetHtmlValue(int rowIndex, string fieldName);
    }
}
