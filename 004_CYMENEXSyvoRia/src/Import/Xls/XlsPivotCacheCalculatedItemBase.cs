/*
 * Converts a stored calculated-item formula into a model expression, then hands each
 * ParsedThingSxName token of the result to a subclass hook before returning it.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	public abstract class XlsPivotCacheCalculatedItemBase {
		private readonly ParsedExpression expression;

		protected XlsPivotCacheCalculatedItemBase(ParsedExpression expression) {
			Guard.ArgumentNotNull(expression, "expression");
			this.expression = expression;
		}

		public ParsedExpression PrepareModelExpression(XlsRPNContext context) {
			ParsedExpression modelExpression = XlsParsedThingConverter.ToModelExpression(expression, context);
			// Non-name tokens are skipped; the hook runs once per name token, in token order.
			foreach (IParsedThing token in modelExpression) {
				ParsedThingSxName ptgSxName = token as ParsedThingSxName;
				if (ptgSxName == null)
					continue;
				SetupParsedThing(ptgSxName);
			}
			return modelExpression;
		}

		protected abstract void SetupParsedThing(ParsedThingSxName ptgSxName);
	}
}
