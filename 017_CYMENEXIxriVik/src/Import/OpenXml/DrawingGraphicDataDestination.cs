/*
 * Handles graphicData content by creating drawing models for the run being imported, and reads
 * hyperlink properties. DrawingGraphicDataDestination extends the shared picture, shape, group and
 * chart handlers with canvas and locked canvas handlers. Each of these creates its model, hands it
 * to the run import info through a DrawingObjectSetterVisitor and returns a destination for its
 * children. HyperlinkPropertiesDestination copies attributes and a resolved relationship target
 * onto a HyperlinkProperties object.
 */
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class DrawingGraphicDataDestination : ContainerDrawingObjectDestination {
		#region StaticMembers
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			// Starts from a fresh table built by the base method, so adding wpc and lockedCanvas
			// here leaves the base class table without them.
			ElementHandlerTable result = ContainerDrawingObjectDestination.CreateSimpleDrawingObjectHandlers();
			result.Add("wpc", OnWordProcessingCanvas);
			result.Add("lockedCanvas", OnWordProcessingLockedCanvas);
			return result;
		}
		static DrawingGraphicDataDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingGraphicDataDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		static Destination OnWordProcessingCanvas(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			Model.ModelCanvas canvas = new Model.ModelCanvas(importer.PieceTable);
			DrawingObjectSetterVisitor visitor = new DrawingObjectSetterVisitor(canvas);
			GetThis(importer).Container.Visit(visitor);
			return new DrawingCanvasDestination(importer, canvas);
		}
		static Destination OnWordProcessingLockedCanvas(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			Model.ModelLockedCanvas lockedCanvas = new Model.ModelLockedCanvas(importer.PieceTable);
			DrawingObjectSetterVisitor visitor = new DrawingObjectSetterVisitor(lockedCanvas);
			GetThis(importer).Container.Visit(visitor);
			return new DrawingLockedCanvasDestination(importer, lockedCanvas);
		}
		#endregion
		readonly Model.DrawingObjectRunImportInfo drawingObjectImportInfo;
		public DrawingGraphicDataDestination(WordProcessingMLBaseImporter importer, Model.DrawingObjectRunImportInfo drawingObjectImportInfo) : base(importer) {
			Guard.ArgumentNotNull(drawingObjectImportInfo, "drawingObjectImportInfo");
			this.drawingObjectImportInfo = drawingObjectImportInfo;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// The run import info is the container that receives every object these handlers create.
		/// </summary>
		protected override Model.IDrawingObjectContainerAcceptor Container { get { return drawingObjectImportInfo; } }
	}
	public class HyperlinkPropertiesDestination : LeafElementDestination {
		readonly Model.HyperlinkProperties hyperlinkProperties;
		public HyperlinkPropertiesDestination(WordProcessingMLBaseImporter importer, Model.HyperlinkProperties hyperlinkProperties) : base(importer) {
			this.hyperlinkProperties = hyperlinkProperties;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			string tooltipStr = reader.GetAttribute("tooltip");
			if (!string.IsNullOrEmpty(tooltipStr))
				hyperlinkProperties.Tooltip = tooltipStr;
			// The r:id attribute is resolved through the document relationships; an id with no
			// matching relation is ignored.
			string relId = reader.GetAttribute("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			if (!string.IsNullOrEmpty(relId)) {
				var rel = Importer.DocumentRelations.LookupRelationById(relId);
				if (rel != null) {
					var navigateUri = rel.Target;
					// External targets become NavigateUri; any other target is treated as a
					// bookmark anchor with leading '#' characters removed, so "#Intro" becomes
					// "Intro".
					if (rel.TargetMode == "External")
						hyperlinkProperties.NavigateUri = navigateUri;
					else
						hyperlinkProperties.Anchor = navigateUri.TrimStart('#');
				}
			}
			string invalidUrlStr = reader.GetAttribute("invalidUrl");
			if (!string.IsNullOrEmpty(invalidUrlStr))
				hyperlinkProperties.InvalidUrl = invalidUrlStr;
			string actionStr = reader.GetAttribute("action");
			if (!string.IsNullOrEmpty(actionStr))
				hyperlinkProperties.Action = actionStr;
			string targetFrameStr = reader.GetAttribute("tgtFrame");
			if (!string.IsNullOrEmpty(targetFrameStr))
				hyperlinkProperties.TargetFrame = targetFrameStr;
			// Each flag here is only ever set to true. history is true when the attribute is
			// absent or on, while highlightClick and endSnd need an explicit on value. An off
			// value leaves the existing property unchanged.
			if (Importer.GetOnOffValue(reader, "history", true))
				hyperlinkProperties.History = true;
			if (Importer.GetOnOffValue(reader, "highlightClick", false))
				hyperlinkProperties.HighlightClick = true;
			if (Importer.GetOnOffValue(reader, "endSnd", false))
				hyperlinkProperties.EndSound = true;
		}
	}
}
