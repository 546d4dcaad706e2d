/*
 * Another single-method exporter contract that writes to a given stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.Doc {
    #region IDotExporter
    public interface IDotExporter {
        void Export(Stream stream);
    }
    #endregion
}
