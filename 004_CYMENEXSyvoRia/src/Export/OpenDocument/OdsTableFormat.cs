/*
 * Reads and writes OpenDocument table-level style properties for a worksheet, chiefly page
 * margins. On import, ReadAttributes starts from the cached MarginsInfo at MarginInfoIndex and
 * overrides each margin present in the XML. It then stores the cache index of the result, which
 * ApplyFormatOnSheet assigns to the sheet. On export, Generate writes fixed writing-mode and
 * display attributes.
 */
using System;
using System.Xml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.OpenDocument;
using CYMENEX.Export;
using CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.Export.OpenDocument  {
	#region OdsTableFormat
	public class OdsTableFormat  {
		#region Static
		public static OdsTableFormat GetFormat(Worksheet sheet) {
			OdsTableFormat result = new OdsTableFormat();
			return result;
		}
		#endregion
		#region Properties
		public int MarginInfoIndex { get; set; }
		public XlReadingOrder ReadingOrder { get; set; }
		#endregion
		public void ReadAttributes(XmlReader reader, OpenDocumentWorkbookImporter importer) {
			// The cached entry is cloned before editing so the shared cache item is not modified,
			// and MarginInfoIndex must already point to a valid cache entry.
			MarginsInfo info = importer.DocumentModel.Cache.MarginInfoCache[MarginInfoIndex].Clone();
			info.Bottom = ReadMarginCore(reader, importer, "fo:margin-bottom", info.Bottom);
			info.Left = ReadMarginCore(reader, importer, "fo:margin-left", info.Left);
			info.Right = ReadMarginCore(reader, importer, "fo:margin-right", info.Right);
			info.Top = ReadMarginCore(reader, importer, "fo:margin-top", info.Top);
			MarginInfoIndex = importer.DocumentModel.Cache.MarginInfoCache.GetItemIndex(info);
		}
		int ReadMarginCore(XmlReader reader, OpenDocumentWorkbookImporter importer, string attributeName, int defaultValue) {
			string value = importer.ReadAttribute(reader, attributeName);
			// Missing, empty or percentage margins are ignored, keeping the existing value.
			if (String.IsNullOrEmpty(value) || value.Contains("%"))
				return defaultValue;
			int result = (int)importer.ParseLength(value, defaultValue);
			// A negative parsed margin, such as -10, falls back to the existing value.
			return result >= 0 ? result : defaultValue;
		}
		public void ApplyFormatOnSheet(Worksheet sheet) {
			sheet.Properties.Margins.SetIndexInitial(MarginInfoIndex);
		}
		protected internal void Generate(OpenDocumentExporter exporter) {
			exporter.WriteStartElement("table-properties", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
			try {
				// Output is always left-to-right, top-to-bottom and visible; ReadingOrder and the
				// margins are not written here.
				exporter.WriteStringAttr("writing-mode", "urn:oasis:names:tc:opendocument:xmlns:style:1.0", "lr-tb");
				exporter.WriteStringAttr("display", "urn:oasis:names:tc:opendocument:xmlns:table:1.0", "true");
			} finally {
				exporter.WriteEndElement();
			}
		}
		public OdsTableFormat Clone() {
			OdsTableFormat result = new OdsTableFormat();
			// Only the margin index is copied; ReadingOrder keeps its default.
			result.MarginInfoIndex = MarginInfoIndex;
			return result;
		}
	}
	#endregion
}
