/*
 * Rewrites parsed BIFF2 formulas by replacing each ParsedThingFuncCE token with a
 * ParsedThingFuncVar.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the <see cref="CYMENEX.SyvoRia.Model.ReplaceThingsPRNVisitor"/> Biff2 visitor.</para>
	/// </summary>
	public class XlsBiff2FormulaPtgVisitor : ReplaceThingsPRNVisitor {
		public XlsBiff2FormulaPtgVisitor(WorkbookDataContext dataContext) : base(dataContext) {
		}
		
		/// <summary>
		/// The function code gets bit 15 set, so 0x12 becomes 0x8012. The parameter count and data
		/// type are kept.
		/// </summary>
		public override void Visit(ParsedThingFuncCE thing) {
			ParsedThingFuncVar result = new ParsedThingFuncVar(thing.FuncCode | 0x8000, thing.ParamCount, thing.DataType);
			ReplaceCurrentExpression(result);
		}
	}
}
