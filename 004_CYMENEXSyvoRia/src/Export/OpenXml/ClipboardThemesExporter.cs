/*
 * Writes a theme as a clipboardTheme root element instead of the root the base theme exporter
 * would use. The namespace attributes and theme elements generated by the base class go inside
 * that root.
 */
namespace CYMENEX.SyvoRia.Export.OpenXml {
	using System.Xml;
	using CYMENEX.Office;
	using CYMENEX.Office.OpenXml.Export;
	#region ClipboardThemesExporter
	public class ClipboardThemesExporter : ThemesExporter {
		public ClipboardThemesExporter(IDocumentModel documentModel, System.Xml.XmlWriter documentContentWriter, IThemeOpenXmlExporter openXmlExporter) :
			base(documentModel, documentContentWriter, openXmlExporter) {
		}
		#region GenerateThemesContent
		public override void GenerateThemesContent() {
			WriteStartElement("a", "clipboardTheme", "http://schemas.openxmlformats.org/drawingml/2006/main");
			// The finally keeps the root element closed even if content generation throws, so
			// start and end writes stay paired on the shared writer.
			try {
				GenerateDrawingNamespaceAttributes();
				GenerateThemeElementsContent();
			}
			finally {
				WriteEndElement();
			}
		}
		#endregion
	}
	#endregion
}
