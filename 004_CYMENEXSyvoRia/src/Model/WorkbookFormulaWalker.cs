using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model.Drawing;
using CYMENEX.SyvoRia.Model.Formulas;
using CYMENEX.SyvoRia.Model.Internal;

namespace CYMENEX.SyvoRia.Model {
	public abstract class WorkbookFormulaWalker : ReplaceThingsPRNVisitor, IWorkBookCellsWalker, IDrawingObjectVisitor {

		protected WorkbookFormulaWalker(WorkbookDataContext context)
			: base(context) {
		}

		#region IWorkBookCellsWalker
		public virtual void Walk(DocumentModel workBook) {
			// Worksheets
			workBook.Sheets.ForEach(Walk);

			// Chartsheets
			workBook.Chartsheets.ForEach(Walk);

			// DefineNames
			ProcessDefinedNameCollection(workBook.DefinedNames.GetDefinedNamesForWorkbook());

			// Pivot Caches
			foreach (PivotCache item in workBook.PivotCaches)
				Walk(item);
		}
		public virtual void Walk(Worksheet sheet) {

			// Popped in finally so the current worksheet is restored even when a visitor throws.
			// Sheet-scoped names, drawings and tables are walked while this sheet is current.
			DataContext.PushCurrentWorksheet(sheet);
			try {
				// Cells
				sheet.Rows.ForEach(Walk);

				// DefineNames
				ProcessDefinedNameCollection(sheet.Workbook.DefinedNames.GetDefinedNamesForSheet(sheet.SheetId));

				// Pictures and charts
				ProcessDrawings(sheet.DrawingObjects);

				// Tables
				ProcessTables(sheet.Tables);
			}
			finally {
				DataContext.PopCurrentWorksheet();
			}
		}

		public virtual void Walk(Chartsheet chartsheet) {
		}

		public virtual void Walk(Row row) {
			row.Cells.ForEach(Walk);
		}
        public virtual void Walk(ICell cell) {

            // Cells without a formula hold nothing to rewrite.
            if (!cell.HasFormula)
                return;

            FormulaBase formula = cell.GetFormula();
            formula.UpdateFormula(this, cell);
        }
        public virtual void Walk(DefinedName definedName) {
            definedName.UpdateExpression(this as ReplaceThingsPRNVisitor); //keep this cast!
        }
		public virtual void Walk(PivotCache cache) {
			cache.Source.UpdateExpression(this, DataContext.Workbook);
		}
		#endregion

		public virtual void ProcessDefinedNameCollection(IEnumerable<DefinedName> collection) {
			foreach (var item in collection)
				Walk(item);
		}

		#region Tables
		public void ProcessTables(TableCollection tables) {
			tables.ForEach(Walk);
		}

		public void Walk(Table table) {
			table.Columns.ForEach(Walk);
		}

		public void Walk(TableColumn column) {
			column.ColumnFormulaProvider.UpdateFormula(this);
			column.TotalsRowFormulaProvider.UpdateFormula(this);
		}
		#endregion

		#region DrawingObjects
		private void ProcessDrawings(DrawingObjectsCollection drawings) {
			foreach (IDrawingObject item in drawings)
				item.Visit(this);
		}
		#endregion

		#region IDrawingObjectVisitor
		public virtual void Visit(Picture picture) {
		}
		public virtual void Visit(Chart chart) {
		}
		public virtual void Visit(ModelShape shape) {
		}
		public virtual void Visit(GroupShape groupShape) {
			// Recurse so drawings nested in groups at any depth are visited.
			ProcessDrawings(groupShape.DrawingObjects);
		}
		public virtual void Visit(ConnectionShape connectionShape) {
		}
		public virtual void Visit(FormControlBase formControl) {
			// not need to process, becauase data is not formula!
		}
		public virtual void Visit(SmartArtDiagram smartArt) {
			// not need process becuase it does not have formuals and/or connection
		}
		public virtual void Visit(SlicerFloatingObject slicerFloatingObject) {
		}
		public virtual void Visit(TimelineFloatingObject timelineFloatingObject) {
		}
		public virtual void Visit(ChartEx chartEx) {
			// not need to process
		}
		public virtual void Visit(SimpleTextBox simpleTextBox)
		{
			// not need to process
		}
		#endregion
	}

	public class WorkbookFormulaWalkerDataModelCase : WorkbookFormulaWalker {

		public WorkbookFormulaWalkerDataModelCase(WorkbookDataContext context)
			: base(context) {
		}

		protected bool DataModelDefinedName { get; set; }

		public override void Walk(DefinedName definedName) {
			// The flag is true only while this one name is walked, and finally resets it so it
			// never carries over to the next name.
			DataModelDefinedName = definedName.IsHidden && definedName.Name.StartsWithInvariantCultureIgnoreCase("_xlcn.WorksheetConnection_");
			try {
				base.Walk(definedName);
			}
			finally {
				DataModelDefinedName = false;
			}
		}
	}

	/// <summary>
	/// This is a specialized class for visiting formulas and recording
	/// all functions that behind used in that formula with
	/// their default params ( how much params they can get, mustbe
	/// all of them to be filled or not). 
	/// </summary>

	public abstract class FormulaFunctionsVisitor {

		/// <summary>
		/// Is called when a new function is processed
		/// level - is a depth of function nesting. 
		/// For instance:
		/// for first, outermost function processing, it will be 1.
		/// Next level will have 2, etc. 
		/// </summary>
		protected abstract void ProcessFunction(ParsedThingFunc thing, int level);

		protected void Process(ParsedExpression expression) {
			Stack<int> stack = new Stack<int>();
			int countDeltaToCompleteFunction = 0; // value 0 - means completehensive list of parameters for fnction is already got, 1 or more - we still need to count much parameters for function
			int functionLevel = 0; // level of function nesting ( "max" included "min" will have 2 level)
			// Tokens are in postfix order, so a function token follows its arguments. Scanning
			// backwards meets the outer function first, e.g. 1 2 3 MIN MAX reports MAX at level 1,
			// then MIN at level 2.
			for (int i = expression.Count - 1; i >= 0; i--) {
				IParsedThing item = expression[i];
				bool shouldPop = false;
				if (IsFunction(item)) {
					// Save the enclosing function's remaining operand count; it is restored when
					// this function's operands are all consumed.
					stack.Push(countDeltaToCompleteFunction);
					countDeltaToCompleteFunction = GetFuncParamCount(item);
					functionLevel++;
					ProcessFunction(item as ParsedThingFunc, functionLevel);
					shouldPop = true;
				}
				else {
					if (countDeltaToCompleteFunction > 0) {
						countDeltaToCompleteFunction += GetCountDelta(item);
						// Clamp so that surplus tokens cannot drive the count negative and block
						// the pop loop.
						if (countDeltaToCompleteFunction < 0)
							countDeltaToCompleteFunction = 0;
						shouldPop = true;
					}
				}
				if (shouldPop)
					while (countDeltaToCompleteFunction == 0 && functionLevel > 0) {
						countDeltaToCompleteFunction = stack.Pop();
						functionLevel--;
						// The finished function is itself one operand of its parent.
						if (countDeltaToCompleteFunction > 0)
							countDeltaToCompleteFunction--;
					}
			}
		}

		int GetFuncParamCount(IParsedThing thing) {
			ParsedThingFuncVar funcVar = thing as ParsedThingFuncVar;
			if (funcVar != null)
				return funcVar.ParamCount;
			else {
				return (thing as ParsedThingFunc).Function.Parameters.Count;
			}
		}

		int GetCountDelta(IParsedThing thing) {
			if (IsFunction(thing))
				return GetFuncParamCount(thing) - 1; // -1 because in thing of expression, the function already is complete .. For example functon with 2 parameters will have: parameter1, parameter2, function( -1 = 1 ) 
			else if (IsBinaryOperator(thing))
				return 1;
			else if (IsUnaryOperator(thing) || IsAttribute(thing) || IsMemToken(thing) || IsDisplayToken(thing) || IsControlToken(thing))
				return 0;

			// Any plain operand fills one pending parameter slot.
			return -1;
		}

		bool IsFunction(IParsedThing thing) {
			return thing is ParsedThingFunc;
		}

		bool IsBinaryOperator(IParsedThing thing) {
			return thing is BinaryParsedThing;
		}
		bool IsUnaryOperator(IParsedThing thing) {
			return thing is UnaryParsedThing;
		}
		bool IsControlToken(IParsedThing thing) {
			return thing is ParsedThingAttrIf || thing is ParsedThingAttrChoose || thing is ParsedThingAttrGoto || thing is ParsedThingAttrIfError;
		}
		bool IsAttribute(IParsedThing thing) {
			return thing is ParsedThingAttrBase;
		}

		bool IsDisplayToken(IParsedThing thing) {
			return thing is ParsedThingAttrSpaceBase || thing is ParsedThingParentheses;
		}
		bool IsMemToken(IParsedThing thing) {
			return thing is ParsedThingMemBase;
		}
	}
}
