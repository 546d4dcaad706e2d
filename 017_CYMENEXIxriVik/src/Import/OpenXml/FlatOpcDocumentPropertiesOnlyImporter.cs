/*
 * Runs the flat OPC importer with the main document step replaced by an empty override, so the
 * main document part is not read. Every other step of the base importer is left unchanged.
 */
using System.Xml;
using System.IO;
using CYMENEX.Office.Export.XmlUtils;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Printing.Preview;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Import.OpenXml;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class FlatOpcDocumentPropertiesOnlyImporter : FlatOpcImporter {
		public FlatOpcDocumentPropertiesOnlyImporter(DocumentModel documentModel, FlatOpcDocumentImporterOptions options)
			: base(documentModel, options) {
		}
		protected override void ImportMainDocument(XmlReader reader, Stream baseStream, string contentFileName) {
		}
	}
}
