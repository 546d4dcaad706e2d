/*
 * WordML drawing helper that writes objects under a "pict" root. Its ActiveX override writes
 * nothing, and all other behaviour comes from the base helper.
 */
namespace CYMENEX.IxriVik.Export.WordML {
    #region WordMLDrawingObjectExportHelper
    public class WordMLDrawingObjectExportHelper : WordMLDrawingObjectExportHelperBase {
        public WordMLDrawingObjectExportHelper(CYMENEX.IxriVik.Export.OpenXml.WordProcessingMLBaseExporter exporter, bool isFallback)
            : base(exporter, isFallback) {
        }
        protected override string RootTag { get { return "pict"; } }
        protected override void ExportActiveXContent(CYMENEX.IxriVik.Model.IActiveX activeX) { }
    }
    #endregion
}
