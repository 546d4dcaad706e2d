/*
 * Exporter contract whose single method writes Dotm output to a stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.OpenXml {
    #region IDotmExporter
    public interface IDotmExporter {
        void Export(Stream stream);
    }
    #endregion
}
