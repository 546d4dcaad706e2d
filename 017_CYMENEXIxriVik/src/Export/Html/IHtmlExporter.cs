/*
 * HTML exporter that either writes into a TextWriter or returns its output as a string.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.Html {
    #region IHtmlExporter
    public interface IHtmlExporter {
        void Export(TextWriter writer);
        string Export();
    }
    #endregion
}
