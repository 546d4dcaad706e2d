/*
 * Base for functions that take one argument, where evaluation passes only arguments[0] to the
 * subclass.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public abstract class WorksheetFunctionSingleArgumentBase : WorksheetFunctionBase {
		#region Methods
		protected abstract VariantValue EvaluateArgument(VariantValue argument, WorkbookDataContext context);
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			// Entries after the first are ignored.
			return EvaluateArgument(arguments[0], context);
		}
		#endregion
	}
}
