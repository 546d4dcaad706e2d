/*
 * Whether a spreadsheet header is a column header or a row header.
 */
using DrawingBrush = CYMENEX.Web.ASPxSpreadsheet.Internal.SystemDrawingInternal.SolidBrush;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public enum SpreadsheetHeaderType { Column, Row }
}
