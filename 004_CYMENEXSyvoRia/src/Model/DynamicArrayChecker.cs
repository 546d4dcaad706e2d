/*
 * Decides whether a parsed formula, given as a postfix token list, produces a range rather than a
 * single value. It visits each token while keeping a stack of Dimension values. Literals and
 * single-cell references push Single, while arrays, areas and tables push Range. Operators pop
 * their operands, and known functions compute their own result dimension from their argument
 * dimensions. A shared flag marks detection and stops the walk early. Defined names are expanded
 * recursively on the same stack, using the workbook context's processing stack to keep a name from
 * expanding into itself.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Compatibility;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model {
	#region DynamicArrayChecker
	public class DynamicArrayChecker : ParsedThingVisitor {
		readonly WorkbookDataContext context;
		/// <summary>
		/// Created on the first Check and kept for later calls. It holds one Dimension per
		/// evaluated subexpression.
		/// </summary>
		Stack<Dimension> stack;
		/// <summary>
		/// Set once any operator or function result proves to involve a range. CalculateDimension
		/// checks it after every token to stop early.
		/// </summary>
		bool isDetected = false;
		public DynamicArrayChecker(WorkbookDataContext context) {
			this.context = context;
		}
		/// <summary>
		/// A unary operator on a range sets detection and pushes nothing, since the walk stops
		/// after this token. On a single value it pushes Single as the result.
		/// </summary>
		void ProcessUnary() {
			Dimension operand = this.stack.Pop();
			if (operand == Dimension.Range)
				isDetected = true;
			else
				this.stack.Push(Dimension.Single);
		}
		/// <summary>
		/// The right operand is on top of the stack, so it is popped first. For A1+B1:B3, the
		/// reference pushes Single and the area pushes Range, so the addition sets detection.
		/// </summary>
		void ProcessBinary() {
			Dimension operand2 = this.stack.Pop();
			Dimension operand1 = this.stack.Pop();
			if (operand2 == Dimension.Range || operand1 == Dimension.Range)
				isDetected = true;
			else
				this.stack.Push(Dimension.Single);
		}
		/// <summary>
		/// Visits tokens in order and returns the one Dimension left on the stack. When detection
		/// fires, it returns Range at once with dynamicArrayDetected set, leaving later tokens
		/// unvisited. isDetected is not reset here, so a detection inside a name expansion also
		/// stops the outer walk.
		/// </summary>
		Dimension CalculateDimension(ParsedThingList things, out bool dynamicArrayDetected) {
			dynamicArrayDetected = false;
			foreach (IParsedThing thing in things) {
				thing.Visit(this);
				if (isDetected) {
					dynamicArrayDetected = true;
					return Dimension.Range;
				}
			}
			return stack.Pop();
		}
		/// <summary>
		/// Arguments are popped last-first and each is inserted at the front, so the list ends up
		/// in call order. For SUM(A1, B1:B2), the Range on top becomes the last entry. A Range
		/// result sets detection but is still pushed.
		/// </summary>
		void ProcessFunction(ISpreadsheetFunction function, int parametersCount) {
			FunctionParameterCollection parameters = function.Parameters;
			List<Dimension> arguments = new List<Dimension>();
			for (int i = 0; i < parametersCount; i++)
				arguments.Insert(0, this.stack.Pop());
			Dimension resultDimension = function.EvaluateDimension(arguments);
			if (resultDimension == Dimension.Range)
				isDetected = true;
			this.stack.Push(resultDimension);
		}
		/// <summary>
		/// Unknown, custom and ParsedThingFuncCE tokens consume their arguments unchecked and count
		/// as a single value.
		/// </summary>
		void ProcessUnknownFunction(ParsedThingFuncVar thing) {
			for (int i = 0; i < thing.ParamCount; i++)
				this.stack.Pop();
			this.stack.Push(Dimension.Single);
		}
		/// <summary>
		/// Returns null when the context has no such name, when the name is inner, or when it is
		/// already being expanded further up. A null result makes the name count as Single, and it
		/// stops a self-referring name from recursing without end.
		/// </summary>
		DefinedNameBase GetDefinedName(ParsedThingName thing, WorkbookDataContext context) {
			DefinedNameBase definedName = context.GetDefinedName(thing.DefinedName);
			if (definedName == null)
				return null;
			if (definedName.IsInner)
				return null;
			if (context.DefinedNameProcessingStack.Contains(definedName))
				return null;
			return definedName;
		}
		#region IParsedThingVisitor methods
		#region Tokens
		public override void Visit(ParsedThingMissingArg thing) => stack.Push(Dimension.Single);
		public override void Visit(ParsedThingStringValue thing) => stack.Push(Dimension.Single);
		public override void Visit(ParsedThingError thing) => stack.Push(Dimension.Single);
		public override void Visit(ParsedThingNumeric thing) => stack.Push(Dimension.Single);
		public override void Visit(ParsedThingInteger thing) => stack.Push(Dimension.Single);
		public override void Visit(ParsedThingBoolean thing) => stack.Push(Dimension.Single);
		public override void Visit(ParsedThingVariantValue thing) => stack.Push(Dimension.Single);
		/// <summary>
		/// Array constants count as ranges.
		/// </summary>
		public override void Visit(ParsedThingArray thing) => stack.Push(Dimension.Range);
		#endregion
		#region Unary
		public override void Visit(ParsedThingUnaryPlus thing) => ProcessUnary();
		public override void Visit(ParsedThingUnaryMinus thing) => ProcessUnary();
		public override void Visit(ParsedThingPercent thing) => ProcessUnary();
		#endregion
		#region Binary
		public override void Visit(ParsedThingAdd thing) => ProcessBinary();
		public override void Visit(ParsedThingSubtract thing) => ProcessBinary();
		public override void Visit(ParsedThingMultiply thing) => ProcessBinary();
		public override void Visit(ParsedThingDivide thing) => ProcessBinary();
		public override void Visit(ParsedThingPower thing) => ProcessBinary();
		public override void Visit(ParsedThingConcat thing) => ProcessBinary();
		public override void Visit(ParsedThingLess thing) => ProcessBinary();
		public override void Visit(ParsedThingLessEqual thing) => ProcessBinary();
		public override void Visit(ParsedThingEqual thing) => ProcessBinary();
		public override void Visit(ParsedThingGreaterEqual thing) => ProcessBinary();
		public override void Visit(ParsedThingGreater thing) => ProcessBinary();
		public override void Visit(ParsedThingNotEqual thing) => ProcessBinary();
		/// <summary>
		/// Intersection, union and range operators set detection directly without touching the
		/// stack, so the walk ends after them.
		/// </summary>
		public override void Visit(ParsedThingIntersect thing) => isDetected = true;
		public override void Visit(ParsedThingUnion thing) => isDetected = true;
		public override void Visit(ParsedThingRange thing) => isDetected = true;
		#endregion
		#region Reference
		public override void Visit(ParsedThingRef thing) => stack.Push(Dimension.Single);
		public override void Visit(ParsedThingRef3d thing) => stack.Push(Dimension.Single);
		public override void Visit(ParsedThingRefRel thing) => stack.Push(Dimension.Single);
		public override void Visit(ParsedThingRef3dRel thing) => stack.Push(Dimension.Single);
		public override void Visit(ParsedThingRefErr thing) => stack.Push(Dimension.Single);
		public override void Visit(ParsedThingErr3d thing) => stack.Push(Dimension.Single);
		/// <summary>
		/// Area references, including the error forms below, push Range.
		/// </summary>
		public override void Visit(ParsedThingArea thing) => stack.Push(Dimension.Range);
		public override void Visit(ParsedThingArea3d thing) => stack.Push(Dimension.Range);
		public override void Visit(ParsedThingAreaN thing) => stack.Push(Dimension.Range);
		public override void Visit(ParsedThingArea3dRel thing) => stack.Push(Dimension.Range);
		public override void Visit(ParsedThingAreaErr thing) => stack.Push(Dimension.Range);
		public override void Visit(ParsedThingAreaErr3d thing) => stack.Push(Dimension.Range);
		#endregion
		#region Function
		public override void Visit(ParsedThingFunc thing) {
			ISpreadsheetFunction function = thing.Function;
			ProcessFunction(function, function.Parameters.Count);
		}
		public override void Visit(ParsedThingFuncVar thing) => ProcessFunction(thing.Function, thing.ParamCount);
		public override void Visit(ParsedThingUnknownFunc thing) => ProcessUnknownFunction(thing);
		public override void Visit(ParsedThingCustomFunc thing) => ProcessUnknownFunction(thing);
		public override void Visit(ParsedThingFuncCE thing) => ProcessUnknownFunction(thing);
		#endregion
		#region Null thing
		/// <summary>
		/// Table references are treated as ranges.
		/// </summary>
		public override void Visit(ParsedThingTable thing) => stack.Push(Dimension.Range);
		#endregion
		#region Name
		/// <summary>
		/// Expands the name's expression in place: its tokens run on the shared stack, and the
		/// dimension they produce is pushed as the name's value.
		/// </summary>
		public override void Visit(ParsedThingName thing) {
			DefinedNameBase definedName = GetDefinedName(thing, context);
			if(definedName == null) {
				stack.Push(Dimension.Single);
				return;
			}
			bool dynamicArrayDetected = false;
			Dimension loopResult;
			// The name is pushed before expanding and popped in finally, so it leaves the
			// processing stack even if the expansion throws.
			context.DefinedNameProcessingStack.Push(definedName);
			try {
				loopResult = CalculateDimension(definedName.Expression, out dynamicArrayDetected);
			}
			finally {
				context.DefinedNameProcessingStack.Pop();
			}
			// On detection nothing is pushed, because the outer CalculateDimension sees isDetected
			// still set and stops as well.
			if(dynamicArrayDetected)
				return;
			stack.Push(loopResult);
		}
		#endregion
		#endregion
		/// <summary>
		/// Resets detection and evaluates the list. It returns true if a range was detected
		/// mid-walk or if the whole formula evaluates to a range. For example, =A1:A3 gives true
		/// through its Range result, while =A1+1 gives false.
		/// </summary>
		public bool Check(ParsedThingList things) {
			this.stack = this.stack ?? new Stack<Dimension>();
			isDetected = false;
			bool dynamicArrayDetected = false;
			Dimension dimension = CalculateDimension(things, out dynamicArrayDetected);
			return dynamicArrayDetected || dimension == Dimension.Range;
		}
	}
	#endregion
}
