/*
 * Exporter contract whose single method writes Open XML output to a stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.OpenXml {
    #region IOpenXmlExporter
    public interface IOpenXmlExporter {
        void Export(Stream stream);
    }
    #endregion
}
