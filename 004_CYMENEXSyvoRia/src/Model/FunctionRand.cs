/*
 * Implements RAND, which takes no parameters and is flagged volatile. Each evaluation takes the
 * next double from the workbook's RandomSource.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionRand : WorksheetParameterlessFunctionBase {
		public override string Name { get { return "RAND"; } }
		public override int Code { get { return 63; } }

		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

		public override bool IsVolatile { get { return true; } }

		protected override VariantValue GetResult(WorkbookDataContext context) {
			return context.Workbook.RandomSource.NextDouble();
		}
	}
}
