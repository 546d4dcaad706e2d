/*
 * The BIFF2 formula-reading context. It creates its own BinaryRPNReaderXlsBiff2, bound to itself
 * and the content builder, and reports whether an expression contains sheet tokens.
 */
using System.Linq;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the BIFF2 RPN context <see cref="CYMENEX.SyvoRia.Import.Xls.XlsRPNContext"/>.</para>
	/// </summary>
	public class XlsBiff2RPNContext : XlsRPNContext {
		internal XlsContentBuilder ContentBuilder { get; }
		
		public XlsBiff2RPNContext(WorkbookDataContext workbookContext, XlsContentBuilder contentBuilder) : base(workbookContext) {
			ContentBuilder = contentBuilder;
			BinaryRPNReader = new BinaryRPNReaderXlsBiff2(ContentBuilder, this);
		}
		/// <summary>
		/// Returns false for a null or empty expression, and true when any token is a sheet or
		/// end-sheet token.
		/// </summary>
		public override bool HasSheetParsedThings(ParsedExpression expression) {
			if(ParsedExpression.IsNullOrEmpty(expression))
				return false;
			return Enumerable.Any<IParsedThing>(expression, ptg => ptg is ParsedThingSheet || ptg is ParsedThingEndSheet);
		}
	}
}
