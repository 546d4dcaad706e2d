/*
 * MHT exporter with the same shape as the HTML one: it writes into a TextWriter or returns the
 * whole output as a string.
 */
using System.IO;

using CYMENEX.IxriVik.Export.Html;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Export.PlainText;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Mht {
    #region IMhtExporter
    public interface IMhtExporter {
        void Export(TextWriter writer);
        string Export();
    }
    #endregion
}
