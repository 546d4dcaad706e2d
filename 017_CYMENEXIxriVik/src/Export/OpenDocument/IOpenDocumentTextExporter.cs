/*
 * Exporter contract whose only method writes OpenDocument text output to a stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.OpenDocument {
    #region IOpenDocumentTextExporter
    public interface IOpenDocumentTextExporter {
        void Export(Stream stream);
    }
    #endregion
}
