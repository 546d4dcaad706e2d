/*
 * Writes DrawingML color elements for theme export. Everything else goes to the base exporter, and
 * format-scheme content goes to the supplied OpenXml exporter. System colors also carry the last
 * computed color, RGB colors carry only the original RGB value, and any other color type writes
 * nothing.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.OpenXml.Export;

namespace CYMENEX.IxriVik.Export.OpenXml {
	public class ThemesExporter : ThemesBaseExporter {
		public ThemesExporter(IDocumentModel documentModel, XmlWriter documentContentWriter, IThemeOpenXmlExporter openXmlExporter) :
			base(documentModel, documentContentWriter, openXmlExporter) {
		}

		public override void GenerateDrawingColorContent(DrawingColor color) {
			switch(color.ColorType) {
				case DrawingColorType.RgbColor:
					ExportRgbColor(color);
					break;
				case DrawingColorType.SystemColor:
					ExportSystemColor(color);
					break;
			}
		}
		protected internal virtual void ExportSystemColor(DrawingColor color) {
			WriteStartElement("sysClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
			// The finally block closes the element even when attribute export throws, which keeps
			// the writer's element nesting balanced.
			try {
				ExportSystemColorAttributes(color.Info.SystemColor);
				ExportLastComputedColorAttribute(color.FinalColor);
			}
			finally {
				WriteEndElement();
			}
		}

		protected internal virtual void ExportRgbColor(DrawingColor color) {
			WriteStartElement("srgbClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
			try {
				ExportRgbColorAttributes(color.OriginalColor.Rgb);
			}
			finally {
				WriteEndElement();
			}
		}
		protected override void GenerateThemeFormatSchemesContent() {
			OpenXmlExporter.GenerateThemeFormatSchemesContent();
		}
	}
}
