/*
 * Lists the OpenDocument cell value types and style families used when writing ODS styles.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Export.OpenDocument {
    #region CellValueOdsType
    public enum CellValueOdsType {
        None,
        Float,
        Currency,
        Percentage,
        Date,
        Time,
        Boolean,
        String
    }
    #endregion

    #region StyleFamily
    /// <summary>
    /// None is the fourth member, so default(StyleFamilyType) is Chart, not None.
    /// </summary>
    public enum StyleFamilyType {
        Chart,
        DrawingPage,
        Graphic,
        None,
        Paragraph,
        Presentation,
        Ruby,
        Table,
        TableCell,
        TableColumn,
        TableRow,
        Text
    }
    #endregion
}
