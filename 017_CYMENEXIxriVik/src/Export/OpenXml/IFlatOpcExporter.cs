/*
 * Exporter contract whose single method writes Flat OPC output to a stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.OpenXml {
    #region IFlatOpcExporter
    public interface IFlatOpcExporter {
        void Export(Stream stream);
    }
    #endregion
}
