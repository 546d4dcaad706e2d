/*
 * Applies a table style, chosen by the base class's StyleId Guid, to a range and reports that
 * style's names. Apply converts the start and end positions into a start offset and length within
 * one piece table and calls ApplyTableStyle with the index resolved from StyleId, but only when
 * the document's capabilities permit table styles.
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
    #region TableStyleFormatting
    public class TableStyleFormatting : StyleFormattingBase {
        public TableStyleFormatting(Guid styleId)
            : base(styleId) {
        }
        #region Properties
        public override bool AllowSelectionExpanding { get { return true; } }
        #endregion
        public override void Apply(DocumentModel documentModel, DocumentModelPosition start, DocumentModelPosition end) {
            // Checked only in debug builds, and only start.PieceTable is used, so both positions
            // must come from the same piece table.
            Debug.Assert(start.PieceTable != null);
            Debug.Assert(end.PieceTable != null);
            Debug.Assert(start.PieceTable == end.PieceTable);
            bool allowStyle = documentModel.DocumentCapabilities.TableStyleAllowed;
            // Log position difference, so 100 to 130 gives 30, and end must not precede start.
            int length = end.LogPosition - start.LogPosition;
            // With TableStyleAllowed false, the range stays unchanged.
            if(allowStyle)
                start.PieceTable.ApplyTableStyle(start.LogPosition, length, documentModel.TableStyles.GetStyleIndexById(StyleId));
        }
        public override string GetStyleName(DocumentModel documentModel) {
            TableStyle style = documentModel.TableStyles.GetStyleById(StyleId);
            // Falls back to an empty string when StyleId matches no entry in TableStyles.
            return style != null ? style.StyleName : string.Empty;
        }
        public override string GetLocalizedStyleName(DocumentModel documentModel) {
            TableStyle style = documentModel.TableStyles.GetStyleById(StyleId);
            return style != null ? style.LocalizedStyleName : string.Empty;
        }
    }
    #endregion
}
