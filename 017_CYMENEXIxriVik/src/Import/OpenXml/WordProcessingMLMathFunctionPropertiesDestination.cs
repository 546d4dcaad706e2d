/*
 * Reads a funcPr element, for which only ctrlPr is handled, through the inherited handler. Also
 * creates a WpModel.FunctionName on the piece table for each fName element and leaves its content
 * to BaseElementDestination.
 */
using CYMENEX.IxriVik.Export.OpenXml;
using WpModel = CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region FunctionPropertiesDestination
	public class FunctionPropertiesDestination : MathObjectPropertiesDestination {
		#region Static Member
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("ctrlPr", OnCtrlPr);
			return result;
		}
		#endregion
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// The parameter named IntegralMathObject is typed as Function and is passed to the base as
		/// MathObject.
		/// </summary>
		public FunctionPropertiesDestination(WordProcessingMLBaseImporter importer, WpModel.Function IntegralMathObject)
			: base(importer, IntegralMathObject) {
		}
	}
	#endregion
	#region FunctionNameDestination
	public class FunctionNameDestination : BaseElementDestination {
		public FunctionNameDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new WpModel.FunctionName(importer.PieceTable);
		}
	}
	#endregion
}
