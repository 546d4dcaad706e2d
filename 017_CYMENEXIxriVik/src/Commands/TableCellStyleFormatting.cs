/*
 * Applies a table cell style, selected by the Guid kept by the base class, to a range of a
 * document and resolves that style's plain and localized names. Apply turns the two positions into
 * a start and length in their shared piece table and, only when the document's capabilities allow
 * table cell styles, passes the style index looked up from StyleId to ApplyTableCellStyle.
 */
using System;
using System.Diagnostics;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.API.Native;
namespace CYMENEX.IxriVik.Commands {
    #region TableCellStyleFormatting
    public class TableCellStyleFormatting : StyleFormattingBase {
        public TableCellStyleFormatting(Guid styleId)
            : base(styleId) {
        }
        #region Properties
        public override bool AllowSelectionExpanding { get { return true; } }
        #endregion
        public override void Apply(DocumentModel documentModel, DocumentModelPosition start, DocumentModelPosition end) {
            // These asserts run only in debug builds, and only start's piece table receives the
            // change.
            Debug.Assert(start.PieceTable != null);
            Debug.Assert(end.PieceTable != null);
            Debug.Assert(start.PieceTable == end.PieceTable);
            bool allowStyle = documentModel.DocumentCapabilities.TableCellStyleAllowed;
            // Length is the difference of log positions, so 40 to 55 gives 15, and end is expected
            // not to be before start.
            int length = end.LogPosition - start.LogPosition;
            // When the capability is off, the call does nothing.
            if(allowStyle)
                start.PieceTable.ApplyTableCellStyle(start.LogPosition, length, documentModel.TableCellStyles.GetStyleIndexById(StyleId));
        }
        public override string GetStyleName(DocumentModel documentModel) {
            TableCellStyle style = documentModel.TableCellStyles.GetStyleById(StyleId);
            // An id not found in TableCellStyles gives an empty name rather than null.
            return style != null ? style.StyleName : string.Empty;
        }
        public override string GetLocalizedStyleName(DocumentModel documentModel) {
            TableCellStyle style = documentModel.TableCellStyles.GetStyleById(StyleId);
            return style != null ? style.LocalizedStyleName : string.Empty;
        }
    }
    #endregion
}
