/*
 * Names the four tag events of numbering list export: opening and closing a list, and opening and
 * closing a list item.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Export.Html;

namespace CYMENEX.IxriVik.Export.OpenDocument {
    #region NumberingListTagType
    public enum NumberingListTagType {
        ListOpen,
        ListClose,
        ListItemOpen,
        ListItemClose
    }
    #endregion
}
