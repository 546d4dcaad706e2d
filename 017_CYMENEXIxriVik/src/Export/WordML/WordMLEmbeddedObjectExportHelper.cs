/*
 * WordML helper for embedded objects. It uses a "pict" root, writes a Moniker for linked OLE
 * content, and writes nothing for ActiveX controls.
 */
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Export.WordML {
    #region WordMLEmbeddedObjectExportHelper
    public class WordMLEmbeddedObjectExportHelper : WordMLEmbeddedObjectExportHelperBase {
        public WordMLEmbeddedObjectExportHelper(WordProcessingMLBaseExporter exporter, bool isFallback)
            : base(exporter, isFallback) {
        }
        #region Properties
        protected override string RootTag { get { return "pict"; } }
        #endregion
        /// <summary>
        /// Only external OLE content gets a Moniker attribute holding its file name; other content
        /// writes nothing here.
        /// </summary>
        protected override void ExportOleObjectRelsId(IOleObject oleObject) {
            ExternalOleObjectContent externalOleObjectContent = oleObject.Content as ExternalOleObjectContent;
            if (externalOleObjectContent != null)
                Exporter.WriteAttributeString("Moniker", externalOleObjectContent.FileName);
        }
        protected override void ExportActiveXContent(IActiveX activeX) {
        }
    }
    #endregion
}
