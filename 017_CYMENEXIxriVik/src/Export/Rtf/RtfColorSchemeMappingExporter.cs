/*
 * Writes the document theme's color-scheme mapping as a DrawingML clrMap XML element and hands the
 * encoded bytes to the RTF builder as hex. The public Export builds an in-memory UTF-8 XmlWriter,
 * routes it through the private Export, which stores it in DocumentContentWriter, writes the
 * element and flushes, and then passes the filled stream to the builder. Each of the twelve scheme
 * slots becomes one attribute, and only when the theme maps that slot to a color that has an Open
 * XML name.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CYMENEX.Office.Model;
using CYMENEX.Office.Numbering;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Services.Implementation;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfColorSchemeMappingExporter {
		public const string DrawingMLPrefix = "a";
		public const string DrawingMLNamespace = "http://schemas.openxmlformats.org/drawingml/2006/main";

		/// <summary>
		/// Required; the constructor rejects null.
		/// </summary>
		readonly RtfBuilder rtfBuilder;
		readonly DocumentModel documentModel;
		/// <summary>
		/// Set by the private Export before any element is written; the mapping methods write
		/// through it rather than their writer argument.
		/// </summary>
		XmlWriter documentContentWriter;
		public RtfColorSchemeMappingExporter(RtfBuilder rtfBuilder, DocumentModel documentModel) {
			Guard.ArgumentNotNull(rtfBuilder, "rtfBuilder");
			this.rtfBuilder = rtfBuilder;
			this.documentModel = documentModel;
		}
		XmlWriter DocumentContentWriter { get { return documentContentWriter; } set { documentContentWriter = value; } }
		public void Export() {
			using (MemoryStream memoryStream = new MemoryStream()) {
				using (XmlWriter writer = XmlWriter.Create(memoryStream, CreateXmlWriterSettings())) {
					Export(writer);
					// Runs while the writer is still open, so it relies on the Flush in the
					// private Export having pushed the XML into memoryStream.
					rtfBuilder.WriteStreamAsHex(memoryStream);
				}
			}
		}
		#region Create Export WriterSettings
		/// <summary>
		/// No indentation, UTF-8 without a byte order mark, an XML declaration kept, and invalid
		/// XML characters raising an exception instead of being written.
		/// </summary>
		protected internal virtual XmlWriterSettings CreateXmlWriterSettings() {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.Encoding = DXEncoding.UTF8NoByteOrderMarks;
			settings.CheckCharacters = true;
			settings.OmitXmlDeclaration = false;
			return settings;
		}
		#endregion
		void Export(XmlWriter writer) {
			DocumentContentWriter = writer;
			RtfExportColorSchemeMapping(writer);
			writer.Flush();
		}
		protected internal virtual void RtfExportColorSchemeMapping(XmlWriter writer) {
			// Translation table from scheme slots such as Background1 to theme color indexes, read
			// from the document's office theme.
			Dictionary<SchemeColorValues, ThemeColorIndex> mapping = documentModel.OfficeTheme.Colors.SchemeColorValuesToThemeColorIndexTranslationTable;
			DocumentContentWriter.WriteStartElement(DrawingMLPrefix, "clrMap", DrawingMLNamespace);
			// The finally block closes clrMap even if writing an attribute throws, so the writer
			// is not left with an open element.
			try {
				DocumentContentWriter.WriteAttributeString("xmlns", DrawingMLPrefix, null, DrawingMLNamespace);
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.Background1, "bg1");
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.Text1, "tx1");
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.Background2, "bg2");
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.Text2, "tx2");
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.Accent1, "accent1");
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.Accent2, "accent2");
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.Accent3, "accent3");
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.Accent4, "accent4");
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.Accent5, "accent5");
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.Accent6, "accent6");
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.Hyperlink, "hlink");
				RtfExportColorSchemeMappingElement(mapping, SchemeColorValues.FollowedHyperlink, "folHlink");
			}
			finally {
				DocumentContentWriter.WriteEndElement();
			}
		}
		/// <summary>
		/// Writes one attribute named by the attribute argument, for example tx1, whose value is
		/// the Open XML name for the slot's theme color. The attribute is left out when the slot is
		/// absent from the mapping, maps to ThemeColorIndex.None, or has no entry in the shared
		/// themeColorIndexTable.
		/// </summary>
		protected internal void RtfExportColorSchemeMappingElement(Dictionary<SchemeColorValues, ThemeColorIndex> mapping, SchemeColorValues key, string attribute) {
			ThemeColorIndex colorIndex;
			WordProcessingMLValue value;
			if (mapping.TryGetValue(key, out colorIndex))
				if (colorIndex != ThemeColorIndex.None && ColorsSchemeMappingOverrideDestination.themeColorIndexTable.Value.TryGetValue(colorIndex, out value))
					DocumentContentWriter.WriteAttributeString(attribute, value.OpenXmlValue);
		}
	}
}
