/*
 * Routes a text shape's child elements to the matching parts of the shape. "txBody" fills the
 * shape's TextProperties and "xfrm" fills its Transform2D, both reached through the
 * IDrawingMLTextShape interface. SimpleTextShapeDestination keeps that routing and, when the
 * element closes, calls EndUpdate on the text box's DrawingObject.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class TextShapeDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly IDrawingMLTextShape textShape;

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			handlerTable.Add("txBody", OnShapeTextBody);
			handlerTable.Add("xfrm", OnXfrm);
			return handlerTable;
		}

		public TextShapeDestination(SpreadsheetMLBaseImporter importer, IDrawingMLTextShape textShape)
			: base(importer) {
			this.textShape = textShape;
		}

		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

		/// <summary>
		/// Valid only while this destination is on top of the importer's stack, which holds while
		/// its handlers run.
		/// </summary>
		static TextShapeDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (TextShapeDestination)importer.PeekDestination();
		}
		static Destination OnShapeTextBody(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// Writes straight into the shape's own TextProperties object, so nothing has to be
			// copied back afterwards.
			return new TextPropertiesDestination(importer, GetThis(importer).textShape.TextProperties);
		}
		static Destination OnXfrm(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new XfrmDestination(importer, GetThis(importer).textShape.Transform2D);
		}
	}
	public class SimpleTextShapeDestination : TextShapeDestination {
		/// <summary>
		/// Kept as a SimpleTextBox, beside the base's interface reference, so that its
		/// DrawingObject can be reached on close.
		/// </summary>
		readonly SimpleTextBox simpleTextBox;

		public SimpleTextShapeDestination(SpreadsheetMLBaseImporter importer, SimpleTextBox simpleTextBox)
			: base(importer, simpleTextBox) {
			this.simpleTextBox = simpleTextBox;
		}
		public override void ProcessElementClose(XmlReader reader) {
			// Runs once the element and all its children are parsed, so EndUpdate comes after text
			// and transform are set.
			simpleTextBox.DrawingObject.EndUpdate();
		}
	}
}
