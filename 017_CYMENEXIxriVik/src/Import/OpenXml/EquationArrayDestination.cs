/*
 * Imports an equation array element into a WpModel.EquationArray that each instance creates on the
 * importer's piece table. Each e child is handed to the inherited base-element handler. An eqArrPr
 * child gets a properties destination that writes straight into this instance's EquationArray,
 * which it reaches through the destination on top of the importer's stack.
 */
using System.Xml;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Export.OpenXml;
using WpModel = CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region EquationArrayDestination
	public class EquationArrayDestination : MathParagraphDestination {
		#region Static Member
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("e", OnBaseElement);
			// The model object is read from the destination on top of the stack when the delegate
			// runs, so its properties land on the array that is being built.
			result.Add("eqArrPr", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new EquationArrayPropertiesDestination(importer, GetThis(importer).EquationArrayMathObject); });
			return result;
		}
		#endregion
		public EquationArrayDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new WpModel.EquationArray(importer.PieceTable);
		}
		static EquationArrayDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (EquationArrayDestination)importer.PeekDestination();
		}
		#region Properties
		protected WpModel.EquationArray EquationArrayMathObject { get { return (WpModel.EquationArray)mathObject; } }
		#endregion
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
	}
	#endregion
}
