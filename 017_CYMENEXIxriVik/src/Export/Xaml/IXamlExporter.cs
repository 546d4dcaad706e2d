/*
 * XAML exporter with a string-returning Export overload and a stream-writing one.
 */
using System.IO;

namespace CYMENEX.IxriVik.Export.Xaml {
    #region IXamlExporter
    public interface IXamlExporter {
        string Export();
        void Export(Stream stream);
    }
    #endregion
}
