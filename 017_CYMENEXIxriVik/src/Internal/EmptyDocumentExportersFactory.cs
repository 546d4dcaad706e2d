using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Export.Doc;
using CYMENEX.IxriVik.Export.Html;
using CYMENEX.IxriVik.Export.Mht;
using CYMENEX.IxriVik.Export.OpenDocument;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Export.PlainText;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Export.WordML;
using CYMENEX.IxriVik.Export.Xaml;
using CYMENEX.IxriVik.Model;

#pragma warning disable 1591

namespace CYMENEX.IxriVik.Internal {
	public partial class EmptyDocumentExportersFactory : IDocumentExportersFactory {
	}
}
#pragma warning restore 1591
