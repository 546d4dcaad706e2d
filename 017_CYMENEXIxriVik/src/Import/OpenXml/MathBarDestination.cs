/*
 * Reads a math bar element into a BarObject. BarDestination creates the object and routes r and e
 * children to shared paragraph handlers. Its barPr child opens BarPropertiesDestination on the
 * same object, which handles control properties and the bar position through shared handlers in
 * MathObjectPropertiesDestination.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region BarDestination
	public class BarDestination : MathParagraphDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("r", new ElementHandler(MathParagraphDestination.OnRun));
			result.Add("e", new ElementHandler(MathParagraphDestination.OnBaseElement));
			// GetThis peeks the importer's stack, so this works only while the BarDestination is
			// on top; the properties destination then writes into that BarObject.
			result.Add("barPr", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new BarPropertiesDestination(importer, GetThis(importer).BarMathObject); });
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected BarObject BarMathObject { get { return (BarObject)mathObject; } }
		public BarDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// Every bar element gets its own BarObject, stored in the inherited mathObject field
			// that BarMathObject casts back.
			this.mathObject = new BarObject(importer.PieceTable);
		}
		static BarDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (BarDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region BarPropertiesDestination
	public class BarPropertiesDestination : MathObjectPropertiesDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("ctrlPr", MathObjectPropertiesDestination.OnCtrlPr);
			result.Add("pos", MathObjectPropertiesDestination.OnBarPos);
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public BarPropertiesDestination(WordProcessingMLBaseImporter importer, BarObject barMathObject) : base(importer, barMathObject) {
		}
	}
	#endregion
}
