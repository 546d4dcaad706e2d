/*
 * Exporter contract whose single method writes Docm output to a stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.OpenXml {
    #region IDocmExporter
    public interface IDocmExporter {
        void Export(Stream stream);
    }
    #endregion
}
