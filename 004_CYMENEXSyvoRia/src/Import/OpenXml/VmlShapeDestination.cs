/*
 * Turns VML drawing elements met during a spreadsheet import into shape and text box objects, with
 * one destination class per XML element. The shape destinations differ only in which shape object
 * GetShapeInstance creates for the shared base class to fill. For a text box, the chain runs from
 * the text box destination to a div destination, then to a font destination, and all three write
 * into the same VmlTextBox. The font destination reads color, size and face once, turns formatting
 * child elements into flags on the box, and appends text runs to its Text. The static handlers
 * find their instance through the importer's PeekDestination, so they assume the destination that
 * owns the handler table is on top.
 */
using System;
using System.Drawing;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Core;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.OpenXml.Office.VmlDrawing;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Structures;
using CYMENEX.Office.Services;
using CYMENEX.Office.Model;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Import.History;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Import.History;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region VmlShapeDestination
	public class VmlShapeDestination : VmlShapeDestinationBase<VmlShape> {
		#region Initialization
		public VmlShapeDestination(SpreadsheetMLBaseImporter importer, VmlShapeCollection shapes, int index)
			: base(importer, shapes, index) {
		}
		#endregion
		/// <summary>
		/// Called by the base destination to create the shape object it fills; each subclass here
		/// returns a different VmlShape type.
		/// </summary>
		protected override VmlShape GetShapeInstance(InternalSheetBase sheet) {
			return new VmlShape(sheet);
		}
	}
	#endregion
	#region VmlRectangleDestination
	public class VmlRectangleDestination : VmlShapeDestinationBase<VmlRectangle> {
		#region Initialization
		public VmlRectangleDestination(SpreadsheetMLBaseImporter importer, VmlShapeCollection shapes, int index)
			: base(importer, shapes, index) {
		}
		#endregion
		protected override VmlRectangle GetShapeInstance(InternalSheetBase sheet) {
			return new VmlRectangle(sheet);
		}
	}
	#endregion
	#region VmlRoundRectangleDestination
	public class VmlRoundRectangleDestination : VmlRectangleDestination {
		#region Initialization
		public VmlRoundRectangleDestination(SpreadsheetMLBaseImporter importer, VmlShapeCollection shapes, int index)
			: base(importer, shapes, index) {
		}
		#endregion
		/// <summary>
		/// The cast holds because GetShapeInstance below creates a VmlRoundRectangle for this
		/// destination.
		/// </summary>
		VmlRoundRectangle Shape { get { return (VmlRoundRectangle)base.Shape; } }
		protected override VmlRectangle GetShapeInstance(InternalSheetBase sheet) {
			return new VmlRoundRectangle(sheet);
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// Base processing runs first, then the rounded-rectangle-only arcsize attribute is
			// added on top of the rectangle attributes.
			base.ProcessElementOpen(reader);
			// A missing arcsize attribute yields the 0.2 default.
			Shape.ArcSize = VmlDrawingImportHelper.GetWpSTFloatOrVulgarFractionValue(reader, "arcsize", 0.2f, 65536f);
		}
		#endregion
	}
	#endregion
	#region VmlLockShapeDestination
	/// <summary>
	/// Handles the lock element, from which only the aspectratio attribute is read.
	/// </summary>
	public class VmlLockShapeDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly VmlShape shape;
		public VmlLockShapeDestination(SpreadsheetMLBaseImporter importer, VmlShape shape)
			: base(importer) {
			this.shape = shape;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			shape.LockAspectRatio = Importer.GetOnOffValue(reader, "aspectratio", false);
		}
	}
	#endregion
	#region VmlTextBoxDestination
	public class VmlTextBoxDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static Members
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add(OpenXmlExporter.StrDiv, OnDiv);
			return result;
		}
		#endregion
		#region GetThis (static)
		/// <summary>
		/// Static handlers have no instance, so they recover it from the importer; the cast fails
		/// if another destination type is on top.
		/// </summary>
		static VmlTextBoxDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (VmlTextBoxDestination)importer.PeekDestination();
		}
		#endregion
		#region Fields
		readonly VmlTextBox textBox;
		#endregion
		#region Initialization
		public VmlTextBoxDestination(SpreadsheetMLBaseImporter importer, VmlTextBox textBox)
			: base(importer) {
			this.textBox = textBox;
		}
		#endregion
		#region Properties
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		#endregion
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			textBox.Style = Importer.ReadAttribute(reader, "style");
			// The raw inset text is handed to VmlInsetHelper together with the document model.
			textBox.Inset = VmlInsetHelper.Parse(Importer.ReadAttribute(reader, "inset"), Importer.DocumentModel);
		}
		#endregion
		#region OnDiv (static)
		static Destination OnDiv(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// The div content destination gets the same VmlTextBox, so text and font data read
			// deeper down land on this box.
			return new VmlTextBoxHtmlContentDestination(importer, GetThis(importer).textBox);
		}
		#endregion
		/// <summary>
		/// Built once by the static initializer and shared by every instance.
		/// </summary>
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
	#region VmlTextBoxHtmlContentDestination
	public class VmlTextBoxHtmlContentDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static Members
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add(OpenXmlExporter.StrFont, OnFont);
			return result;
		}
		#endregion
		#region GetThis (static)
		static VmlTextBoxHtmlContentDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (VmlTextBoxHtmlContentDestination)importer.PeekDestination();
		}
		#endregion
		#region Fields
		readonly VmlTextBox textBox;
		#endregion
		#region Initialization
		public VmlTextBoxHtmlContentDestination(SpreadsheetMLBaseImporter importer, VmlTextBox textBox)
			: base(importer) {
			this.textBox = textBox;
		}
		#endregion
		#region Properties
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		#endregion
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// This is the style of the div element, kept in TextStyle apart from the box's own
			// Style.
			textBox.TextStyle = Importer.ReadAttribute(reader, "style");
		}
		#endregion
		#region OnFont (static)
		static Destination OnFont(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			VmlTextBox textBox = GetThis(importer).textBox;
			// HasFont is set as soon as a font element appears, even if it carries no attributes.
			textBox.HasFont = true;
			return new VmlTextBoxFontDestination(importer, textBox);
		}
		#endregion
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
	#region VmlTextBoxFontDestination
	public class VmlTextBoxFontDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static Members
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add(OpenXmlExporter.StrB, OnBold);
			result.Add(OpenXmlExporter.StrI, OnItalic);
			result.Add(OpenXmlExporter.StrU, OnUnderline);
			result.Add(OpenXmlExporter.StrS, OnStrikeThrough);
			result.Add(OpenXmlExporter.StrSup, OnSuperscript);
			result.Add(OpenXmlExporter.StrSub, OnSubscript);
			result.Add(OpenXmlExporter.StrBr, OnNewParagraph);
			return result;
		}
		#endregion
		#region Fields
		readonly VmlTextBox textBox;
		/// <summary>
		/// Set at the end of the first ProcessElementOpen. The formatting handlers return this same
		/// instance for their child elements, so any later call returns early and cannot overwrite
		/// color, size and face.
		/// </summary>
		bool processed;
		/// <summary>
		/// Once a br element sets this flag it stays set, so each later text run is preceded by
		/// CRLF.
		/// </summary>
		bool newParagraph;
		#endregion
		#region Initialization
		public VmlTextBoxFontDestination(SpreadsheetMLBaseImporter importer, VmlTextBox textBox)
			: base(importer) {
			this.textBox = textBox;
		}
		#endregion
		#region Properties
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		#endregion
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			if (processed)
				return;
			string colorText = Importer.ReadAttribute(reader, "color");
			int paletteIndex;
			// A purely numeric color is taken as a palette index, so color="8" reads Palette[8].
			// Any other text is parsed as a VML color, and black is used when that parse falls
			// back.
			if (Int32.TryParse(colorText, out paletteIndex))
				textBox.FontColor = Importer.DocumentModel.StyleSheet.Palette[paletteIndex];
			else
				textBox.FontColor = Importer.ParseVmlSTColor(colorText, DXColor.Black);
			// The size attribute is divided by 20, so size="220" gives a font size of 11.
			textBox.FontSize = Importer.GetWpSTFloatValue(reader, "size", 0f) / 20f;
			// A zero result means the size was missing or zero; the Normal cell style's font size
			// is used instead.
			if (textBox.FontSize == 0f)
				textBox.FontSize = (float)Importer.DocumentModel.StyleSheet.CellStyles.Normal.Font.Size;
			textBox.FontFace = Importer.ReadAttribute(reader, "face");
			// A missing or empty face falls back to the Normal cell style's font name.
			if (String.IsNullOrEmpty(textBox.FontFace))
				textBox.FontFace = Importer.DocumentModel.StyleSheet.CellStyles.Normal.Font.Name;
			processed = true;
		}
		#endregion
		#region ProcessText
		public override bool ProcessText(XmlReader reader) {
			string str = reader.Value;
			// CR LF separates paragraphs within the accumulated Text.
			if (newParagraph)
				textBox.Text += "\r\n";
			// Each text run is normalized and then appended, so text split by formatting elements
			// joins in document order.
			textBox.Text += NormalizeText(str);
			return true;
		}
		#endregion
		#region OnBold (static)
		static Destination OnBold(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			VmlTextBox textBox = GetThis(importer).textBox;
			textBox.FontBold = true;
			// Returning this same destination sends text inside the b element to this ProcessText.
			// The bold flag applies to the whole text box, not just to this run.
			return GetThis(importer);
		}
		#endregion
		#region OnItalic (static)
		static Destination OnItalic(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			VmlTextBox textBox = GetThis(importer).textBox;
			textBox.FontItalic = true;
			return GetThis(importer);
		}
		#endregion
		#region OnUnderline (static)
		static Destination OnUnderline(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			VmlTextBox textBox = GetThis(importer).textBox;
			textBox.FontUnderline = true;
			return GetThis(importer);
		}
		#endregion
		#region OnStrikeThrough (static)
		static Destination OnStrikeThrough(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			VmlTextBox textBox = GetThis(importer).textBox;
			textBox.FontStrikethrough = true;
			return GetThis(importer);
		}
		#endregion
		#region OnSuperscript (static)
		static Destination OnSuperscript(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			VmlTextBox textBox = GetThis(importer).textBox;
			textBox.FontSuperscript = true;
			return GetThis(importer);
		}
		#endregion
		#region OnSubscript (static)
		static Destination OnSubscript(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			VmlTextBox textBox = GetThis(importer).textBox;
			textBox.FontSubscript = true;
			return GetThis(importer);
		}
		#endregion
		#region OnNewParagraph (static)
		/// <summary>
		/// Marks a paragraph break; the CRLF itself is written by ProcessText when the next text
		/// arrives.
		/// </summary>
		static Destination OnNewParagraph(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			VmlTextBoxFontDestination destination = GetThis(importer);
			destination.newParagraph = true;
			return destination;
		}
		#endregion
		/// <summary>
		/// Collapses line breaks in a text run into single spaces. Pieces are split on LF with
		/// empty pieces dropped, each piece is trimmed, and the pieces are joined with a space; for
		/// example "Total\n  due\n" becomes "Total due". A piece holding only spaces trims to an
		/// empty string but is still joined.
		/// </summary>
		static string NormalizeText(string source) {
			string[] words = source.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < words.Length; i++) {
				words[i] = words[i].Trim();
			}
			return String.Join(" ", words);
		}
		#region GetThis (static)
		static VmlTextBoxFontDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (VmlTextBoxFontDestination)importer.PeekDestination();
		}
		#endregion
		/// <summary>
		/// Static field initializer that creates the table mapping each formatting child element to
		/// its handler.
		/// </summary>
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
}
