/*
 * Conditional formatting value object in the binary format: it carries a type and a numeric Value,
 * serializes through Write with GetSize reporting its size, and exposes a formula read through an
 * IContentBuilder and stored with an XlsRPNContext.
 */
#region Using Directives

using System.IO;

using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region ICFValueObject
	public interface ICFValueObject {
		ConditionalFormattingValueObjectType ObjectType { get; set; }
		double Value { get; set; }
		void Write(BinaryWriter writer);
		int GetSize();
		ParsedExpression GetFormula(IContentBuilder contentBuilder);
		void SetFormula(ParsedExpression parsedExpression, XlsRPNContext context);
	}
	#endregion
}
