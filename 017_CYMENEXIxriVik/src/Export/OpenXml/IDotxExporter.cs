/*
 * Exporter contract whose single method writes Dotx output to a stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.OpenXml {
    #region IDotxExporter
    public interface IDotxExporter {
        void Export(Stream stream);
    }
    #endregion
}
