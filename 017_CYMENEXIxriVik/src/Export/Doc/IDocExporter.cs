/*
 * Single-method exporter contract that writes its output to a stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.Doc {
    #region IDocExporter
    public interface IDocExporter {
        void Export(Stream stream);
    }
    #endregion
}
