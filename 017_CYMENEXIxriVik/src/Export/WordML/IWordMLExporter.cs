/*
 * WordML exporter that returns its output as a string or writes it to a stream.
 */
using CYMENEX.IxriVik.Export.Rtf;
using System.IO;

namespace CYMENEX.IxriVik.Export.WordML {
    #region IWordMLExporter
    public interface IWordMLExporter {
        string Export();
        void Export(Stream stream);
    }
    #endregion
}
