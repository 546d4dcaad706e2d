/*
 * Destinations that rebuild a SmartArt diagram from its package parts.
 * DiagramRelationshipsDestination reads four relation ids and creates a SmartArtDiagram in the
 * current container. It then resolves each id to a part path and records the set of paths against
 * the diagram in SmartArtRelations. The colors, layout, styles and data-model-extension
 * destinations each store their element's raw outer XML on the diagram.
 * DiagramDataModelDestination copies child elements into DataParts, then steps through extLst, ext
 * and dataModelExt, which records the extension's minimum version and maps its relation path to
 * the diagram.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class DiagramRelationshipsDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly DrawingObject drawingObject;

		/// <summary>
		/// A cast, so this destination only works when the importer is a RelationBasedImporter; any
		/// other type throws InvalidCastException on first use.
		/// </summary>
		internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }

		public DiagramRelationshipsDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObject)
			: base(importer) {
			this.drawingObject = drawingObject;
		}

		public override void ProcessElementOpen(XmlReader reader) {
			string colorsRelId = Importer.ReadAttribute(reader, "cs", Importer.RelationsNamespace);
			string stylesRelId = Importer.ReadAttribute(reader, "qs", Importer.RelationsNamespace);
			string layoutRelId = Importer.ReadAttribute(reader, "lo", Importer.RelationsNamespace);
			string dataRelId = Importer.ReadAttribute(reader, "dm", Importer.RelationsNamespace);
			// All four ids are required; if any one is missing the file is rejected before a
			// diagram is created.
			if (string.IsNullOrEmpty(colorsRelId) || string.IsNullOrEmpty(stylesRelId) ||
				string.IsNullOrEmpty(layoutRelId) || string.IsNullOrEmpty(dataRelId))
				Importer.ThrowInvalidFile("Part of SmartArt is absent");
			SmartArtDiagram smartArt = new SmartArtDiagram(drawingObject);
			// The diagram joins the current container before its parts are read, so the part
			// destinations fill an object already in the model.
			Importer.CurrentDrawingObjectsContainer.DrawingObjects.Add(smartArt);
			// Ids are resolved against the relations on top of the stack and the current root
			// folder, so this must run while the owning part's relations are pushed.
			string colorsPath = Importer.LookupRelationTargetById(Importer.DocumentRelations, colorsRelId, Importer.DocumentRootFolder, string.Empty);
			string stylesPath = Importer.LookupRelationTargetById(Importer.DocumentRelations, stylesRelId, Importer.DocumentRootFolder, string.Empty);
			string layoutPath = Importer.LookupRelationTargetById(Importer.DocumentRelations, layoutRelId, Importer.DocumentRootFolder, string.Empty);
			string dataPath = Importer.LookupRelationTargetById(Importer.DocumentRelations, dataRelId, Importer.DocumentRootFolder, string.Empty);
			// The four-argument constructor leaves the extension path null, so equal keys need
			// these four paths to match.
			SmartArtPartsImportExportInfo partsInfo = new SmartArtPartsImportExportInfo(colorsPath, stylesPath, layoutPath, dataPath);
			Importer.SmartArtRelations.Add(partsInfo, smartArt);
		}
	}

	public class SmartArtColorsPartDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly SmartArtDiagram smartArt;

		public SmartArtColorsPartDestination(SpreadsheetMLBaseImporter importer, SmartArtDiagram smartArt)
			: base(importer) {
			this.smartArt = smartArt;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// ReadOuterXml consumes the whole element and moves the reader past it; the same holds
			// for the other part destinations.
			smartArt.ColorsPart = reader.ReadOuterXml();
		}
	}
	public class SmartArtLayoutPartDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly SmartArtDiagram smartArt;

		public SmartArtLayoutPartDestination(SpreadsheetMLBaseImporter importer, SmartArtDiagram smartArt)
			: base(importer) {
			this.smartArt = smartArt;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			smartArt.LayoutPart = reader.ReadOuterXml();
		}
	}
	public class SmartArtStylesPartDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly SmartArtDiagram smartArt;

		public SmartArtStylesPartDestination(SpreadsheetMLBaseImporter importer, SmartArtDiagram smartArt)
			: base(importer) {
			this.smartArt = smartArt;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			smartArt.StylesPart = reader.ReadOuterXml();
		}
	}
	public class SmartArtDataModelExtensionPartDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly SmartArtDiagram smartArt;

		public SmartArtDataModelExtensionPartDestination(SpreadsheetMLBaseImporter importer, SmartArtDiagram smartArt)
			: base(importer) {
			this.smartArt = smartArt;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			smartArt.DataModelExtensionPart = reader.ReadOuterXml();
		}
	}
	public class DiagramDataModelDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly SmartArtDiagram smartArt;

		public DiagramDataModelDestination(SpreadsheetMLBaseImporter importer, SmartArtDiagram smartArt)
			: base(importer) {
			this.smartArt = smartArt;
		}
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			// Each ReadOuterXml moves the reader to the next sibling, so every child is stored
			// under its local name until the reader reaches a dataModel node or extLst. For
			// children ptLst, cxnLst and bg, three entries are added before the loop stops.
			while (reader.LocalName != "dataModel" && reader.LocalName != "extLst")
				smartArt.DataParts.Add(reader.LocalName, reader.ReadOuterXml());
			// Only an extLst leads on to the extension destinations; stopping on dataModel returns
			// null and ends the descent.
			return reader.LocalName == "extLst" ? new DiagramExtensionsDestination(Importer, smartArt) : null;
		}
	}
	public class DiagramExtensionsDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly SmartArtDiagram smartArt;

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			handlerTable.Add("ext", OnExt);
			return handlerTable;
		}

		public DiagramExtensionsDestination(SpreadsheetMLBaseImporter importer, SmartArtDiagram smartArt)
			: base(importer) {
			this.smartArt = smartArt;
		}

		static DiagramExtensionsDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (DiagramExtensionsDestination)importer.PeekDestination();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable {
			get { return handlerTable; }
		}
		static Destination OnExt(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// Each ext child gets its own destination, but all of them fill the same diagram.
			return new DiagramExtensionDestination(importer, GetThis(importer).smartArt);
		}
	}
	public class DiagramExtensionDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly SmartArtDiagram smartArt;

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			handlerTable.Add("dataModelExt", OnDataModelExt);
			return handlerTable;
		}

		public DiagramExtensionDestination(SpreadsheetMLBaseImporter importer, SmartArtDiagram smartArt)
			: base(importer) {
			this.smartArt = smartArt;
		}

		static DiagramExtensionDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (DiagramExtensionDestination)importer.PeekDestination();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable {
			get { return handlerTable; }
		}
		static Destination OnDataModelExt(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// The diagram is passed down one more level, so the extension found here is tied to
			// the diagram from the data model.
			return new DiagramDataModelExtensionDestination(importer, GetThis(importer).smartArt);
		}
	}
	public class DiagramDataModelExtensionDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly SmartArtDiagram smartArt;

		internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }

		public DiagramDataModelExtensionDestination(SpreadsheetMLBaseImporter importer, SmartArtDiagram smartArt)
			: base(importer) {
			this.smartArt = smartArt;
		}

		public override void ProcessElementOpen(XmlReader reader) {
			// The minimum version is stored even when there is no relId.
			smartArt.DataModelExtensionMinVersion = Importer.ReadAttribute(reader, "minVer");
			string relId = Importer.ReadAttribute(reader, "relId");
			// A missing relId, or one not found in SmartArtDataModelExtensionRelations, is skipped
			// without error, and no extension path is then recorded.
			if (!string.IsNullOrEmpty(relId)) {
				string path;
				if (Importer.SmartArtDataModelExtensionRelations.TryGetValue(relId, out path))
					Importer.SmartArtDataModelExtensionPaths.Add(path, smartArt);
			}
		}
	}
}
