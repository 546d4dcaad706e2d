/*
 * Builds a small in-memory Open XML package for the document's theme, then either returns its
 * bytes or hands the stream to the RTF builder to write as hex. The overrides here supply its
 * parts: a root relationship to themeManager.xml, the theme manager with its own relationship to
 * theme1.xml, the theme content, and a content-types part with the rels/xml defaults and the two
 * theme overrides.
 */
using System;
using System.IO;
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.Utils.Zip;
using CYMENEX.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.OpenXml;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfThemesExporter : OpenXmlExporter {
		static readonly DateTime ThemeFilesDate = new DateTime(1981, 01, 01);
		/// <summary>
		/// Used in both the package .rels and themeManager.xml.rels; each relationships part is its
		/// own scope, so reusing the id does not clash.
		/// </summary>
		const string defaultThemeManagerRelationId = "rId1";
		const string ThemeManagerContentType = "application/vnd.openxmlformats-officedocument.themeManager+xml";
		readonly RtfBuilder rtfBuilder;
		public RtfThemesExporter(RtfBuilder rtfBuilder, DocumentModel documentModel)
			: base(documentModel, new OpenXmlDocumentExporterOptions(), ThemeFilesDate) {
			Guard.ArgumentNotNull(rtfBuilder, "rtfBuilder");
			this.rtfBuilder = rtfBuilder;
		}
		public byte[] GetThemeDataByte() {
			using (MemoryStream msRtf = new MemoryStream()) {
				this.CreateInternalZipArchive(msRtf);
				return msRtf.ToArray();
			}
		}
		public override void Export() {
			using (MemoryStream msRtf = new MemoryStream()) {
				this.CreateInternalZipArchive(msRtf);
				// The hex is written while the stream is still open, before the using block
				// disposes it.
				this.rtfBuilder.WriteStreamAsHex(msRtf);
			}
		}
		protected internal override void AddCompressedPackages() {
			this.ExportTheme();
			// The content-types part is added after every theme part and gets an empty content
			// type, since it describes the other parts rather than itself.
			this.AddCompressedPackageContent("[Content_Types].xml", string.Empty, this.ExportContentTypes());
		}
		protected internal override void InitializeExport() {
			// Both tables are emptied first because the Populate methods below add the same fixed
			// keys with Add on every export.
			this.Builder.UsedContentTypes.Clear();
			this.Builder.OverriddenContentTypes.Clear();
			this.InitializeExportCore();
		}
		protected internal override void ExportTheme() {
			// A fresh collection collects any relations that ExportThemeContent records;
			// theme1.xml.rels is written only when at least one was added.
			this.CurrentRelations = new OpenXmlRelationCollection();
			this.AddCompressedPackageContent("_rels\\.rels", "application/vnd.openxmlformats-package.relationships+xml", this.ExportPackageRelations());
			this.AddCompressedPackageContent(@"theme\theme\themeManager.xml", ThemeManagerContentType, this.ExportThemeManager());
			this.AddCompressedPackageContent(@"theme\theme\_rels\themeManager.xml.rels", "application/vnd.openxmlformats-package.relationships+xml", this.ExportThemeManagerRelations());
			this.AddCompressedPackageContent(@"theme\theme\theme1.xml", OpenXmlExporter.ThemeContentType, this.ExportThemeContent());

			if (this.CurrentRelations.Count > 0)
				this.AddRelationsPackageContent(@"theme\theme\_rels\theme1.xml.rels", this.CurrentRelations);
		}
		protected internal override void PopulateUsedContentTypesTable() {
			this.Builder.UsedContentTypes.Add("rels", RelsContentType);
			this.Builder.UsedContentTypes.Add("xml", XmlContentType);
		}
		protected internal override void PopulateOverriddenContentTypesTable() {
			// Override keys are part names with a leading slash and forward slashes, unlike the
			// backslash paths used when adding parts.
			this.Builder.OverriddenContentTypes.Add("/theme/theme/theme1.xml", ThemeContentType);
			this.Builder.OverriddenContentTypes.Add(@"/theme/theme/themeManager.xml", ThemeManagerContentType);
		}
		protected internal override void GeneratePackageRelationsContent(XmlWriter writer) {
			// An officeDocument-typed relationship makes themeManager.xml the package's main part.
			this.Builder.GenerateRelationsContent(writer, new OpenXmlRelation(defaultThemeManagerRelationId, "theme/theme/themeManager.xml", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument"));
		}
		CompressedStream ExportThemeManagerRelations() {
			return this.CreateXmlContentCore(this.GeneratePackageThemeRelationsContent);
		}
		void GeneratePackageThemeRelationsContent(XmlWriter writer) {
			this.Builder.GenerateRelationsContent(writer, new OpenXmlRelation(defaultThemeManagerRelationId, @"theme1.xml", OfficeThemesType));
		}
		CompressedStream ExportThemeManager() {
			return this.CreateXmlContentCore(this.GenerateThemeManagerContent);
		}
		void GenerateThemeManagerContent(XmlWriter writer) {
			// The Write helpers used below go through DocumentContentWriter, so it must point at
			// this part's writer first.
			this.DocumentContentWriter = writer;
			this.GenerateThemeManagerContent();
		}
		void GenerateThemeManagerContent() {
			this.WriteADrawingStartElement("themeManager");
			try {
				// The element carries only the namespace declaration, and finally closes it even
				// if that write throws.
				this.WriteStringAttr("xmlns", "a", null, "http://schemas.openxmlformats.org/drawingml/2006/main");
			}
			finally {
				this.WriteADrawingEndElement();
			}
		}
	}
}
