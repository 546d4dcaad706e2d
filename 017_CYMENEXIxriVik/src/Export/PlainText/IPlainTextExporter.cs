/*
 * Plain text exporter. Export returns text as a string, ExportPieceTableContent returns the text
 * of a given piece table, and ExportSaveMemory returns the output in a StringBuilder; one flag is
 * settable.
 */
using System.Text;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.PlainText {
    #region IPlainTextExporter
    public interface IPlainTextExporter {
        string Export();
        string ExportPieceTableContent(PieceTable pieceTable);
        System.Text.StringBuilder ExportSaveMemory();
        bool LastParagraphRunNotSelected { get; set; }
    }
    #endregion
}
