/*
 * Imports a fraction element into a WpModel.Fraction created per instance on the importer's piece
 * table. The fPr child is bound to this Fraction through the destination on top of the importer's
 * stack, so the fraction type and control properties are stored on it. The num and den children
 * each get a new destination with no reference to this one, and each builds its own model object.
 */
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using WpModel = CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region FractionDestination
	public class FractionDestination : MathParagraphDestination {
		#region Static Member
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("r", OnRun);
			// DelimeterMathObject casts the shared mathObject field to Fraction, and that holds
			// because the constructor always stores a Fraction there.
			result.Add("fPr", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new FractionPropertiesDestination(importer, GetThis(importer).DelimeterMathObject); });
			result.Add("num", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new NumenatorDestination(importer); });
			result.Add("den", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new DenominatorDestination(importer); });
			return result;
		}
		#endregion
		public FractionDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new WpModel.Fraction(importer.PieceTable);
		}
		static FractionDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (FractionDestination)importer.PeekDestination();
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected WpModel.Fraction DelimeterMathObject { get { return (WpModel.Fraction)mathObject; } }
	}
	#endregion
}
