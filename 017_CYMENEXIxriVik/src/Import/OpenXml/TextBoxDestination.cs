/*
 * Imports a shape's text box. The outer destination attaches a fresh ShapeTextBox to the shape and
 * makes the text box's piece table the importer's current one. Paragraphs, tables and other body
 * content read by the inner content destination are then written into the text box. On close the
 * outer destination finishes that piece table and pops it. The push in the constructor and the pop
 * on close must stay paired so the importer returns to the enclosing piece table.
 */
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region TextBoxDestination
	public class TextBoxDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly ModelShape shape;
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("txbxContent", new ElementHandler(OnTextBoxContent));
			return result;
		}
		public TextBoxDestination(WordProcessingMLBaseImporter importer, ModelShape shape)
			: base(importer) {
			Guard.ArgumentNotNull(shape, "shape");
			this.shape = shape;
			// Any text box already on the shape is replaced, so merely constructing this
			// destination changes the shape before any content is read.
			shape.TextBox = new ShapeTextBox(importer.DocumentModel);
			Importer.PushCurrentPieceTable(shape.TextBox.Content.PieceTable);
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#endregion
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			// These finishing steps run before PopCurrentPieceTable so they act while the text
			// box's piece table is still the pushed one; moving the pop earlier would apply them
			// to whatever piece table was current before.
			Importer.PieceTable.CheckIntegrity();
			Importer.PieceTable.FixLastParagraph();
			Importer.InsertBookmarks();
			Importer.InsertRangePermissions();
			Importer.InsertMoveFromRevisionBookmarks();
			Importer.InsertMoveToRevisionBookmarks();
			Importer.PieceTable.FixTables();
			Importer.PieceTable.CalculateRunsWithSurrogateHyperlinkStyle();
			Importer.PopCurrentPieceTable();
		}
		static Destination OnTextBoxContent(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new TextBoxContentDestination(importer);
		}
	}
	#endregion
	#region TextBoxContentDestination
	public class TextBoxContentDestination : BodyDestinationBase {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("p", new ElementHandler(OnParagraph));
			result.Add("tbl", new ElementHandler(OnTable));
			result.Add("bookmarkStart", new ElementHandler(OnBookmarkStart));
			result.Add("bookmarkEnd", new ElementHandler(OnBookmarkEnd));
			result.Add("permStart", new ElementHandler(OnRangePermissionStart));
			result.Add("permEnd", new ElementHandler(OnRangePermissionEnd));
			result.Add("sdt", new ElementHandler(OnStructuredDocument));
			result.Add("oMathPara", new ElementHandler(OnMathParagraph));
			result.Add("oMath", new ElementHandler(OnMath));
			result.Add("altChunk", new ElementHandler(OnAltChunk));
			result.Add("customXml", new ElementHandler(OnCustomXml));
			result.Add("del", new ElementHandler(OnDeleted));
			result.Add("ins", new ElementHandler(OnInserted));
			return result;
		}
		public TextBoxContentDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#endregion
		/// <summary>
		/// Paragraph destinations come from the importer's factory method rather than being built
		/// here.
		/// </summary>
		static Destination OnParagraph(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return importer.CreateParagraphDestination();
		}
		static Destination OnAltChunk(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new AltChunkDestination(importer, true);
		}
	}
	#endregion
}
