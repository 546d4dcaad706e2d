/*
 * Reads a locked canvas element into a LockedCanvas group shape. Its handler table joins the
 * group-shape property handlers, the common drawing-object handlers and a "txSp" handler. That
 * handler adds a SimpleTextBox to the canvas and returns a SimpleTextShapeDestination to fill it.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class LockedCanvasDestination : GroupShapeDestinationBase<LockedCanvas> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			AddGroupShapePropertiesHandlers(handlerTable);
			CommonDrawingObjectsDestination.AddCommonHandlers(handlerTable);
			handlerTable.Add("txSp", OnTextShape);
			return handlerTable;
		}

		public LockedCanvasDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObject)
			: base(importer, drawingObject) {
		}

		protected override LockedCanvas CreateInstance(DrawingObject drawingObject) {
			return new LockedCanvas(drawingObject);
		}

		static LockedCanvasDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (LockedCanvasDestination)importer.PeekDestination();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable {
			get { return handlerTable; }
		}

		public override void ProcessElementOpen(XmlReader reader) {
			// Set before the base processes the element, so the graphic frame's transform is kept
			// from the start.
			GroupShape.KeepGraphicFrameTransform();
			base.ProcessElementOpen(reader);
		}

		static Destination OnTextShape(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// GetThis gives the canvas destination on top of the stack; the new text box shares
			// its DrawingObject.
			LockedCanvas canvas = GetThis(importer).GroupShape;
			SimpleTextBox textBox = new SimpleTextBox(GetThis(importer).DrawingObject);
			// The box joins the canvas before its contents are parsed; the returned destination
			// then fills it in place.
			canvas.DrawingObjects.Add(textBox);
			return new SimpleTextShapeDestination(importer, textBox);
		}
	}
}
