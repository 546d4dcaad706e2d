/*
 * Represents one reversible edit in document history through paired Redo and Undo.
 */
namespace CYMENEX.Pdf.Drawing;

public interface IPdfDocumentEditHistoryItem {
    void Redo();
    void Undo();
}
