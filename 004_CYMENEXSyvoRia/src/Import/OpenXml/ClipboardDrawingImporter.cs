/*
 * Loads one drawing from a clipboard OpenXml package into the first sheet of the document model.
 * Import rewinds the stream, opens the package, sets the root folder to "clipboard" and pushes the
 * package-level relations. ImportDrawing then reads a fixed drawing part, pushes that part's
 * relations and parses, in order, its graphic element, the clipboard theme and the charts. Each
 * push onto DocumentRelationsStack is paired with a pop in a finally block, so the top of the
 * stack belongs to the part being read.
 */
using System.IO;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class ClipboardDrawingImporter : OpenXmlImporter {
		public ClipboardDrawingImporter(IDocumentModel documentModel)
			: base(documentModel, new OpenXmlDocumentImporterOptions()) {
		}
		public override void Import(Stream stream) {
			// A null stream is not rewound but is still handed to OpenPackage.
			if (stream != null)
				stream.Seek(0, SeekOrigin.Begin);
			OpenPackage(stream);
			DocumentRootFolder = "clipboard";
			DocumentRelationsStack.Push(ImportRelations("/_rels/.rels"));
			try {
				ImportDrawing();
			}
			finally {
				DocumentRelationsStack.Pop();
			}
		}
		void ImportDrawing() {
			string contentFileName = @"/clipboard/drawings/drawing1.xml";
			XmlReader reader = GetPackageFileXmlReaderChain(contentFileName);
			if (reader != null) {
				// The relations part sits beside the content part, so drawing1.xml in drawings
				// gets drawings/_rels/drawing1.xml.rels.
				string relationsFileName = Path.GetDirectoryName(contentFileName) + "/_rels/" + Path.GetFileName(contentFileName) + ".rels";
				DocumentRelationsStack.Push(GetRelations(relationsFileName));
				try {
					ImportDrawingCore(reader, contentFileName);
					// The theme is looked up through DocumentRelations, so it must be read before
					// the drawing's relations are popped.
					ImportClipboardTheme();
					ImportCharts();
				}
				finally {
					DocumentRelationsStack.Pop();
				}
			}
		}
		void ImportDrawingCore(XmlReader reader, string contentFileName) {
			if (!ReadToRootElement(reader, "graphic", DrawingMLNamespace))
				return;
			Worksheet sheet = DocumentModel.Sheets.First;
			CurrentSheet = sheet;
			CurrentDrawingObjectsContainer = sheet;
			try {
				GraphicDestination destination = new GraphicDestination(this, CreateDrawingObject(sheet));
				destination.ProcessElementOpen(reader);
				ImportContent(reader, destination, contentFileName);
			}
			finally {
				// Runs even when parsing throws, so cached images, streams and the current sheet
				// never outlive this drawing.
				PackageImages.Clear();
				PackageFileStreams.Clear();
				CurrentSheet = null;
				CurrentDrawingObjectsContainer = null;
			}
		}
		DrawingObject CreateDrawingObject(InternalSheetBase sheet) {
			return new DrawingObject(sheet);
		}
		void ImportClipboardTheme() {
			// Only the first theme relation is imported; the return below ends the loop.
			foreach (OpenXmlRelation relation in DocumentRelations) {
				if (relation.Type == RelsThemeNamespace) {
					string contentFileName = CalculateRelationTargetCore(relation, DocumentRootFolder, string.Empty);
					string relationsFileName = Path.GetDirectoryName(contentFileName) + "/_rels/" + Path.GetFileName(contentFileName) + ".rels";
					OpenXmlRelationCollection relations = GetRelations(relationsFileName);
					// An empty set is not pushed, and the same flag guards the pop, which keeps
					// the stack balanced.
					bool areRelationsUsed = relations.Count > 0;
					if (areRelationsUsed)
						DocumentRelationsStack.Push(relations);
					try {
						XmlReader reader = GetPackageFileXmlReader(contentFileName);
						if (reader != null) {
							if (ReadToRootElement(reader, "clipboardTheme", DrawingMLNamespace))
								ImportThemeCore(reader, contentFileName);
						}
					}
					finally {
						if (areRelationsUsed)
							DocumentRelationsStack.Pop();
					}
					return;
				}
			}
		}
	}
}
