/*
 * Exporter contract writing macro-enabled Flat OPC output to a given stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.OpenXml {
    #region IFlatOpcMacroEnabledExporter
    public interface IFlatOpcMacroEnabledExporter {
        void Export(Stream stream);
    }
    #endregion
}
