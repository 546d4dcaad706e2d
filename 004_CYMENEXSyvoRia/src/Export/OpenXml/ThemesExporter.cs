/*
 * Theme exporter whose two overridden hooks, drawing color content and format scheme content, do
 * no work of their own and forward straight to the IThemeOpenXmlExporter held by the base class.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.IO;
using CYMENEX.Office.OpenXml.Export;
namespace CYMENEX.SyvoRia.Export.OpenXml {
	public class ThemesExporter : ThemesBaseExporter {
		public ThemesExporter(CYMENEX.Office.IDocumentModel documentModel, System.Xml.XmlWriter documentContentWriter, IThemeOpenXmlExporter openXmlExporter)
			: base(documentModel, documentContentWriter, openXmlExporter) {
		}
		public override void GenerateDrawingColorContent(DrawingColor color)
		{
			base.OpenXmlExporter.GenerateDrawingColorContent(color);
		}
		protected override void GenerateThemeFormatSchemesContent() {
			base.OpenXmlExporter.GenerateThemeFormatSchemesContent();
		}
	}
}
