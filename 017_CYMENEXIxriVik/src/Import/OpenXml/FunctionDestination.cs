/*
 * Imports a function element into a WpModel.Function created per instance on the importer's piece
 * table. The e body goes to the inherited base-element handler. funcPr gets a properties
 * destination bound to this Function, which it finds on top of the importer's stack. fName gets a
 * new FunctionNameDestination that has no reference to this one.
 */
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using WpModel = CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region FunctionDestination
	public class FunctionDestination : MathParagraphDestination {
		#region Static Member
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("e", OnBaseElement);
			result.Add("funcPr", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new FunctionPropertiesDestination(importer, GetThis(importer).FunctionMathObject); });
			result.Add("fName", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new FunctionNameDestination(importer); });
			return result;
		}
		#endregion
		public FunctionDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// FunctionMathObject casts this field back to Function, so it must stay a Function.
			mathObject = new WpModel.Function(importer.PieceTable);
		}
		static FunctionDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (FunctionDestination)importer.PeekDestination();
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected WpModel.Function FunctionMathObject { get { return (WpModel.Function)mathObject; } }
	}
	#endregion
}
