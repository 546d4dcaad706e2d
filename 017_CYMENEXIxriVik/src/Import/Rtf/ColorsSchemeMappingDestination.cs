/*
 * Gathers a group's data into the Value stream and, once the group closes, reads it as XML with a
 * "clrMap" root. That element goes to a ColorsSchemeMappingOverrideDestination, which works
 * against the document model through a ColorsSchemeMappingImporter. Exceptions in both steps are
 * caught and dropped, so bad data does not halt the RTF import.
 */
using System.IO;
using System.Xml;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.OpenXml;

namespace CYMENEX.IxriVik.Import.Rtf {
	public class ColorsSchemeMappingDestination : HexStreamDestination {
		public ColorsSchemeMappingDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected internal override HexStreamDestination CreateEmptyClone() {
			return new ColorsSchemeMappingDestination(Importer);
		}
		public override void AfterPopRtfState() {
			try {
				// Reading begins at the stream's current position, so the stream is rewound first.
				Value.Seek(0, SeekOrigin.Begin);
				ReadColorsSchemeMappingHash();
			} catch { 
			}
		}
		void ReadColorsSchemeMappingHash() {
			if (Value.Length > 0) {
				ColorsSchemeMappingImporter importer = new ColorsSchemeMappingImporter(Importer.DocumentModel);
				importer.Import(Value);
			}
		}
	}
	public class ColorsSchemeMappingImporter : OpenXmlImporter {
		public ColorsSchemeMappingImporter(DocumentModel documentModel) : base(documentModel, new OpenXmlDocumentImporterOptions()) {
		}
		public override void Import(Stream stream) {
			try {
				XmlReader reader = CYMENEX.Utils.SafeXml.CreateReader(stream);
				ImportColorSchemeMapping(reader);
			} catch {
			}
		}
		protected internal void ImportColorSchemeMapping(XmlReader reader) {
			// Without a "clrMap" root, nothing is imported.
			if (!ReadToRootAElement(reader, "clrMap"))
				return;
			Office.Destination destination = new ColorsSchemeMappingOverrideDestination(this);
			destination.ProcessElementOpen(reader);
			destination.ProcessElementClose(reader);
		}
	}
}
