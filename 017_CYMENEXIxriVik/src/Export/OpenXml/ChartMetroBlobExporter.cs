/*
 * Packages one chart as a standalone zip with two parts: e2oDoc.xml, which holds the chart
 * drawing, and downrev.xml, which holds a plain bounds record. The public Export overload stores
 * the chart in a field before running the base export, and every content generator below reads
 * that field. AddCompressedPackages writes both parts, the package relations linking them, the
 * content types and the document relations. Before any of that,
 * PopulateOverriddenContentTypesTable registers the two part paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export;
using CYMENEX.Utils.Zip;
namespace CYMENEX.IxriVik.Export.OpenXml {
	public class ChartMetroBlobExporter : OpenXmlExporter {
		public const string GraphicFrameDocContentType = "application/vnd.ms-office.DrsE2oDoc+xml";
		public const string GraphicFrameDocType = "http://schemas.microsoft.com/office/2006/relationships/graphicFrameDoc";
		public const string DownRevType = "http://schemas.microsoft.com/office/2006/relationships/downRev";
		public const string DownRevContentType = "application/vnd.ms-office.DrsDownRev+xml";
		ModelChart chart;
		public ChartMetroBlobExporter(DocumentModel documentModel, OpenXmlDocumentExporterOptions options)
			: base(documentModel, options) {
		}
		/// <summary>
		/// The chart is assigned first so that the generators reading this.chart during the export
		/// see it.
		/// </summary>
		public void Export(Stream stream, ModelChart chart) {
			this.chart = chart;
			Export(stream);
		}
		public override void Export() {
			CreateInternalZipArchive(OutputStream);
		}
		protected internal override void PopulateOverriddenContentTypesTable() {
			Dictionary<string, string> table = Builder.OverriddenContentTypes;
			// Cleared before adding so that only these two overrides remain and a repeated run
			// does not fail on duplicate keys in Dictionary.Add.
			table.Clear();
			table.Add("/drs/downrev.xml", DownRevContentType);
			table.Add("/drs/e2oDoc.xml", GraphicFrameDocContentType);
		}
		protected internal override void AddCompressedPackages() {
			AddCompressedPackageContent(@"drs\e2oDoc.xml", GraphicFrameDocContentType, ExportDocumentContent());
			AddCompressedPackageContent(@"drs\downrev.xml", DownRevContentType, ExportDownRevContent());
			AddCompressedPackageContent(@"_rels\.rels", "application/vnd.openxmlformats-package.relationships+xml", ExportPackageRelations());
			AddContentTypesPackageContent();
			AddCompressedPackageContent(@"drs\_rels\e2oDoc.xml.rels", "application/vnd.openxmlformats-package.relationships+xml", ExportDocumentRelations());
		}
		/// <summary>
		/// Nests e2oholder around effectOffset and a:graphic, then a:graphicData around the chart,
		/// and each finally closes its own element so the writer stays balanced even if ExportChart
		/// throws.
		/// </summary>
		protected internal override void GenerateDocumentContent() {
			WriteWpDrawingStartElement("e2oholder");
			try {
				this.WriteDrawingObjectContainerEffectOffset(DrawingObjectEffectExtent.Empty);
				WriteADrawingStartElement("graphic");
				try {
					WriteADrawingStartElement("graphicData");
					try {
						this.ExportChart(chart, "drs");
					}
					finally {
						WriteADrawingEndElement();
					}
				}
				finally {
					WriteADrawingEndElement();
				}
			}
			finally {
				WriteWpDrawingEndElement();
			}
		}
		/// <summary>
		/// Each side is converted from model units to EMU and written as an integer attribute of a
		/// wp effectOffset element.
		/// </summary>
		internal void WriteDrawingObjectContainerEffectOffset(DrawingObjectEffectExtent effectOffset) {
			WriteWpDrawingStartElement("effectOffset");
			try {
				WriteIntValue("l", ModelUnitsToEMU(effectOffset.Left));
				WriteIntValue("t", ModelUnitsToEMU(effectOffset.Top));
				WriteIntValue("r", ModelUnitsToEMU(effectOffset.Right));
				WriteIntValue("b", ModelUnitsToEMU(effectOffset.Bottom));
			}
			finally {
				WriteWpDrawingEndElement();
			}
		}
		/// <summary>
		/// The fixed DocumentRelationId points to e2oDoc and a computed id points to downrev, both
		/// using absolute targets.
		/// </summary>
		protected internal override void GeneratePackageRelationsContent(XmlWriter writer) {
			writer.WriteStartElement("Relationships", PackageRelsNamespace);
			writer.WriteStartElement("Relationship");
			writer.WriteAttributeString("Id", DocumentRelationId);
			writer.WriteAttributeString("Type", GraphicFrameDocType);
			writer.WriteAttributeString("Target", "/drs/e2oDoc.xml");
			writer.WriteEndElement();
			writer.WriteStartElement("Relationship");
			writer.WriteAttributeString("Id", CalcDocumentRelationId());
			writer.WriteAttributeString("Type", DownRevType);
			writer.WriteAttributeString("Target", "/drs/downrev.xml");
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		protected internal override void GenerateDocumentRelationsContent(XmlWriter writer) {
			writer.WriteStartElement("Relationships", PackageRelsNamespace);
			GenerateDocumentRelations(writer);
			writer.WriteEndElement();
		}
		protected internal virtual CompressedStream ExportDownRevContent() {
			return CreateCompressedXmlContent(new Action<XmlWriter>(this.GenerateDownRevXmlContent));
		}
		protected internal virtual void GenerateDownRevXmlContent(XmlWriter writer) {
			// Switching DocumentContentWriter sends the shared Write helpers to this part's
			// writer, so GenerateDownRevContent lands in downrev.xml.
			this.DocumentContentWriter = writer;
			GenerateDownRevContent();
		}
		/// <summary>
		/// Writes empty checksums and version 1, then bounds anchored at 0,0 whose right and bottom
		/// come from the container size. That size is rounded per dimension before conversion to
		/// twips, so 100.6 by 50.4 becomes 101 by 50.
		/// </summary>
		protected internal virtual void GenerateDownRevContent() {
			WriteADrawingStartElement("downRevStg");
			try {
				WriteStringValue("shapeCheckSum", string.Empty);
				WriteStringValue("textCheckSum", string.Empty);
				WriteStringValue("ver", "1");
				// Conversion uses the chart's own document model unit converter rather than the
				// exporter's ModelUnitsToEMU.
				DocumentModel modelStyles = this.chart.PieceTable.DocumentModel;
				Size size = Size.Round(this.chart.Container.Size);
				WriteADrawingStartElement("bounds");
				WriteIntValue("l", 0);
				WriteIntValue("t", 0);
				WriteIntValue("r", modelStyles.UnitConverter.ModelUnitsToTwips(size.Width));
				WriteIntValue("b", modelStyles.UnitConverter.ModelUnitsToTwips(size.Height));
				WriteADrawingEndElement();
			}
			finally {
				WriteADrawingEndElement();
			}
		}
	}
}
