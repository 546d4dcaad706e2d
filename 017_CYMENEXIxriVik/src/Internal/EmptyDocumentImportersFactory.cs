using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.Import.Html;
using CYMENEX.IxriVik.Import.Mht;
using CYMENEX.IxriVik.Import.OpenDocument;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Import.WordML;
using CYMENEX.IxriVik.Import.Xaml;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

#pragma warning disable 1591

namespace CYMENEX.IxriVik.Internal {
	public partial class EmptyDocumentImportersFactory : IDocumentImportersFactory {
	}
}
#pragma warning restore 1591
