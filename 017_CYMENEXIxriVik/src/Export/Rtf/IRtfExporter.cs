/*
 * RTF exporter that returns its output as a string or, through ExportSaveMemory, as a
 * ChunkedStringBuilder. It has two settable flags, for last paragraph run selection and field code
 * view state.
 */
using CYMENEX.IxriVik.Fields;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Rtf {
    #region IRtfExporter
    public interface IRtfExporter {
        string Export();
        ChunkedStringBuilder ExportSaveMemory();
        bool LastParagraphRunNotSelected { get; set; }
        bool KeepFieldCodeViewState { get; set; }
    }
    #endregion
}
