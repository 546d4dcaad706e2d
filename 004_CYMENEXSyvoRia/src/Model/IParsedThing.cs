/*
 * Cloneable element of a parsed formula with a settable operand data type. Its operations take
 * stacks owned by the caller and a WorkbookDataContext. Building text uses an int stack and two
 * StringBuilders, evaluation uses a VariantValue stack, and gathering involved ranges uses a
 * CellRangeList stack.
 */
using System.Collections.Generic;
using System.Text;
using CYMENEX.SyvoRia.Model.FunctionLibrary;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	public interface IParsedThing : CYMENEX.Office.ICloneable<IParsedThing> {
		OperandDataType DataType { get; set; }
		void Visit(IParsedThingVisitor visitor);
		void BuildExpressionString(Stack<int> stack, StringBuilder builder, StringBuilder spacesBuilder, WorkbookDataContext context);
		void Evaluate(Stack<VariantValue> stack, WorkbookDataContext context);
		bool EvaluateGatheringReferences(Stack<VariantValue> stack, WorkbookDataContext context, Stack<bool> areVolatileStack, ICell currentCell);
		void GetInvolvedCellRanges(Stack<CellRangeList> stack, WorkbookDataContext context);
		bool IsEqual(IParsedThing obj);
		/// <summary>
		/// Compares against an element from another workbook, so each side gets its own context.
		/// </summary>
		bool IsEqualDiffWorkbook(IParsedThing obj, WorkbookDataContext thatContext, WorkbookDataContext anotherContext);
	}
}
