/*
 * Reads a math border box and its properties into a BorderBox object. BorderBoxDestination creates
 * the BorderBox and routes r and e children to shared paragraph handlers. Its borderBoxPr child
 * opens BorderBoxPropertiesDestination on the same object. That destination maps each hide and
 * strike flag to a small destination that writes one boolean into the BorderBox when its element
 * opens.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region BorderBoxDestination
	public class BorderBoxDestination : MathParagraphDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("r", new ElementHandler(MathParagraphDestination.OnRun));
			result.Add("e", new ElementHandler(MathParagraphDestination.OnBaseElement));
			// GetThis depends on the BorderBoxDestination being the importer's top destination
			// when borderBoxPr starts; the properties destination then targets that BorderBox.
			result.Add("borderBoxPr", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new BorderBoxPropertiesDestination(importer, GetThis(importer).BorderBoxMathObject); });
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected BorderBox BorderBoxMathObject { get { return (BorderBox)mathObject; } }
		public BorderBoxDestination(WordProcessingMLBaseImporter importer) : base(importer) {
			// Every borderBox element gets a new BorderBox, held in the inherited mathObject field
			// that BorderBoxMathObject casts back.
			this.mathObject = new BorderBox(importer.PieceTable);
		}
		static BorderBoxDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (BorderBoxDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region BorderBoxPropertiesDestination
	public class BorderBoxPropertiesDestination : MathObjectPropertiesDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("ctrlPr", MathObjectPropertiesDestination.OnCtrlPr);
			// All eight flag handlers follow one pattern: each fetches the current properties
			// destination and passes its BorderBox, so every flag writes into the same object.
			result.Add("hideBot", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new HideBottomDestination(importer, GetThis(importer).borderBoxMathObject); });
			result.Add("hideLeft", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new HideLeftDestination(importer, GetThis(importer).borderBoxMathObject); });
			result.Add("hideRight", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new HideRightDestination(importer, GetThis(importer).borderBoxMathObject); });
			result.Add("hideTop", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new HideTopDestination(importer, GetThis(importer).borderBoxMathObject); });
			result.Add("strikeBLTR", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new StrikeBottomLeftTopRightDestination(importer, GetThis(importer).borderBoxMathObject); });
			result.Add("strikeH", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new StrikeHorizontalDestination(importer, GetThis(importer).borderBoxMathObject); });
			result.Add("strikeV", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new StrikeVerticalDestination(importer, GetThis(importer).borderBoxMathObject); });
			result.Add("strikeTLBR", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new StrikeTopLeftBottomRightDestination(importer, GetThis(importer).borderBoxMathObject); });
			return result;
		}
		/// <summary>
		/// Typed reference that the flag handlers pass on; it is set once in the constructor.
		/// </summary>
		readonly BorderBox borderBoxMathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public BorderBoxPropertiesDestination(WordProcessingMLBaseImporter importer, BorderBox borderBoxMathObject)
			: base(importer, borderBoxMathObject) {
			this.borderBoxMathObject = borderBoxMathObject;
		}
		/// <summary>
		/// Casts the top destination, so the flag handlers work only while this destination is on
		/// top; anything else there makes the cast throw.
		/// </summary>
		static BorderBoxPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (BorderBoxPropertiesDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region HideBottomDestination
	public class HideBottomDestination : LeafElementDestination {
		readonly BorderBox borderBoxMathObject;
		public HideBottomDestination(WordProcessingMLBaseImporter importer, BorderBox borderBoxMathObject) : base(importer) {
			this.borderBoxMathObject = borderBoxMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// true is passed as the default, so a hideBot element with no val sets HideBottom to
			// true; each occurrence overwrites the previous value.
			borderBoxMathObject.HideBottom = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
	#region HideTopDestination
	public class HideTopDestination : LeafElementDestination {
		readonly BorderBox borderBoxMathObject;
		public HideTopDestination(WordProcessingMLBaseImporter importer, BorderBox borderBoxMathObject) : base(importer) {
			this.borderBoxMathObject = borderBoxMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Same rule as for the bottom edge: a hideTop element with no val sets HideTop to
			// true.
			borderBoxMathObject.HideTop = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
}
