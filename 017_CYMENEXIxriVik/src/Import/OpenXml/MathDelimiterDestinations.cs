/*
 * Reads a math delimiter and its properties into a Delimiter object. DelimiterDestination creates
 * the Delimiter and routes r and e children to shared handlers. Its dPr child opens
 * DelimiterPropertiesDestination on the same object. That destination sends begChr, endChr and
 * sepChr to one character destination each, grow to a shared handler and shp to
 * MathObjectShapeDestination. The character destinations share one base that reads val; they
 * differ only in which property SetChar writes.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DelimiterDestination
	public class DelimiterDestination : MathParagraphDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("r", new ElementHandler(MathParagraphDestination.OnRun));
			result.Add("e", new ElementHandler(MathParagraphDestination.OnBaseElement));
			// GetThis requires the DelimiterDestination to be the importer's top destination when
			// dPr starts; its Delimiter becomes the target of every property read below.
			result.Add("dPr", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new DelimiterPropertiesDestination(importer, GetThis(importer).DelimeterMathObject); });
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected Delimiter DelimeterMathObject { get { return (Delimiter)mathObject; } }
		public DelimiterDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// Each d element gets a new Delimiter in the inherited mathObject field, read back
			// through DelimeterMathObject.
			this.mathObject = new Delimiter(importer.PieceTable);
		}
		static DelimiterDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DelimiterDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region DelimiterPropertiesDestination
	public class DelimiterPropertiesDestination : MathObjectPropertiesDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("ctrlPr", MathObjectPropertiesDestination.OnCtrlPr);
			// The three character handlers fetch the current properties destination and hand its
			// Delimiter to the matching subclass, so begin, end and separator characters all land
			// on one object.
			result.Add("begChr", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new DelimiterBeginCharDestination(importer, GetThis(importer).DelimeterMathObject); });
			result.Add("endChr", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new DelimiterEndCharDestination(importer, GetThis(importer).DelimeterMathObject); });
			result.Add("sepChr", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new DelimiterSepCharDestination(importer, GetThis(importer).DelimeterMathObject); });
			result.Add("grow", MathObjectPropertiesDestination.OnGrow);
			result.Add("shp", OnShape);
			return result;
		}
		/// <summary>
		/// Relies on the base class's MathObject being the Delimiter passed to the constructor;
		/// unlike the other property destinations, there is no separate field here.
		/// </summary>
		Delimiter DelimeterMathObject { get { return (Delimiter)MathObject; } }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public DelimiterPropertiesDestination(WordProcessingMLBaseImporter importer, Delimiter delimiterMathObject)
			: base(importer, delimiterMathObject) {
		}
		static DelimiterPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DelimiterPropertiesDestination)importer.PeekDestination();
		}
		static Destination OnShape(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// MathObjectShapeDestination takes a Delimiter, so the current destination's Delimiter
			// is passed directly.
			return new MathObjectShapeDestination(importer, GetThis(importer).DelimeterMathObject);
		}
	}
	#endregion
	#region DelimiterCharacterDestination
	public abstract class DelimiterCharacterDestination : ElementDestination {
		readonly Delimiter delimeterMathObject;
		/// <summary>
		/// Each subclass writes the character into a different Delimiter property; the base decides
		/// which character to pass.
		/// </summary>
		protected abstract void SetChar(char c);
		/// <summary>
		/// A new empty table per access, so no child of these elements has a handler here.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		protected Delimiter DelimeterMathObject { get { return delimeterMathObject; } }
		protected DelimiterCharacterDestination(WordProcessingMLBaseImporter importer, Delimiter delimeterMathObject)
			: base(importer) {
			this.delimeterMathObject = delimeterMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string value = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			// Only the first character is used; for example, val "|" gives '|'. A missing or empty
			// val passes '\0', so the property is overwritten rather than kept, unlike the accent
			// character.
			if (!string.IsNullOrEmpty(value))
				SetChar(value[0]);
			else
				SetChar('\0');
		}
	}
	#endregion
	#region DelimiterBeginCharDestination
	public class DelimiterBeginCharDestination : DelimiterCharacterDestination {
		public DelimiterBeginCharDestination(WordProcessingMLBaseImporter importer, Delimiter delimeterMathObject) : base(importer, delimeterMathObject) {
		}
		protected override void SetChar(char c) {
			DelimeterMathObject.BeginChar = c;
		}
	}
	#endregion
	#region DelimiterEndCharDestination
	public class DelimiterEndCharDestination : DelimiterCharacterDestination {
		public DelimiterEndCharDestination(WordProcessingMLBaseImporter importer, Delimiter delimeterMathObject) : base(importer, delimeterMathObject) {
		}
		protected override void SetChar(char c) {
			DelimeterMathObject.EndChar = c;
		}
	}
	#endregion
	#region DelimiterSepCharDestination
	public class DelimiterSepCharDestination : DelimiterCharacterDestination {
		public DelimiterSepCharDestination(WordProcessingMLBaseImporter importer, Delimiter delimeterMathObject) : base(importer, delimeterMathObject) {
		}
		protected override void SetChar(char c) {
			DelimeterMathObject.SepChar = c;
		}
	}
	#endregion
	#region MathObjectGrowDestination
	public class MathObjectGrowDestination : ElementDestination {
		/// <summary>
		/// Typed as IGrowPr, so this destination serves any math object exposing Grow, not only
		/// delimiters.
		/// </summary>
		readonly IGrowPr mathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public MathObjectGrowDestination(WordProcessingMLBaseImporter importer, IGrowPr mathObject)
			: base(importer) {
			this.mathObject = mathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// true is passed as the default, so a grow element with no val sets Grow to true.
			mathObject.Grow = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
	#region MathObjectShapeDestination
	public class MathObjectShapeDestination : ElementDestination {
		readonly Delimiter delimiter;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public MathObjectShapeDestination(WordProcessingMLBaseImporter importer, Delimiter delimiter)
			: base(importer) {
			this.delimiter = delimiter;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string value = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			// A missing or empty val leaves ShapeType as it was.
			if (!string.IsNullOrEmpty(value)) {
				// The lookup uses the exporter's delimiter shape table, so import and export use
				// the same names; Centered is the fallback value passed to the lookup.
				delimiter.ShapeType = Importer.GetWpEnumValueCore<MathDelimiterShapeType>(value, WordProcessingMLBaseExporter.mathDelimiterShapeTypeTable.Value, MathDelimiterShapeType.Centered);
			}
		}
	}
	#endregion
}
