/*
 * Exporter contract writing Flat OPC template output to a given stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.OpenXml {
    #region IFlatOpcTemplateExporter
    public interface IFlatOpcTemplateExporter {
        void Export(Stream stream);
    }
    #endregion
}
