/*
 * Exporter contract writing macro-enabled Flat OPC template output to a stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.OpenXml {
    #region IFlatOpcMacroEnabledTemplateExporter
    public interface IFlatOpcMacroEnabledTemplateExporter {
        void Export(Stream stream);
    }
    #endregion
}
