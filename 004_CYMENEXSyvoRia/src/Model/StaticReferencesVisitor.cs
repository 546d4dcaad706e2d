/*
 * Walks the parsed formula of a cell or of a defined name and collects each area or cell reference
 * it meets as a CellrangeReferenceWrapper. Each ProcessExpression call replaces the shared info
 * state, visits every parsed thing, and returns the collected list. Ranges, unions, intersections,
 * mem areas and reference-returning functions only set the volatile flag. Defined names are
 * followed recursively with CurrentDefinedName set. Depending on Registration, the current cell or
 * name is added to or removed from the name's user lists. Because info is instance state, one
 * visitor cannot run two walks at once.
 */
#region USINGS
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Drawing;
using System.Collections;
using CYMENEX.SyvoRia.Utils.Commands;
using CYMENEX.SyvoRia.Model.Internal;
using CYMENEX.SyvoRia.Utils.Internal;
using Res = CYMENEX.SyvoRia.Model.Localization;
#endregion
namespace CYMENEX.SyvoRia.Model {
	#region StaticReferencesVisitor
	public class StaticReferencesVisitor : ParsedThingVisitor {
		/// <summary>
		/// A mutable struct held as a field, so assignments such as info.VolatileReferences = true
		/// update it in place. Copying it to a local would lose those updates.
		/// </summary>
		StaticReferencesContextInfo info;
		public WorkbookDataContext Context {
			get { return info.Context; }
		}
		public bool VolatileReferences {
			get { return info.VolatileReferences; }
		}
		/// <summary>
		/// Returns null when the cell has no formula or no parsed expression; otherwise it returns
		/// the list, which may be empty.
		/// </summary>
		public List<CellrangeReferenceWrapper> ProcessExpression(ICell cell, WorkbookDataContext context, bool registration) {
			if (!cell.HasFormula)
				return null;
			ParsedExpression expression = cell.Formula.Expression;
			if (expression == null)
				return null;
			info = new StaticReferencesContextInfo(registration, cell, context, false, null, cell.Worksheet);
			// The cell is pushed so relative locations resolve against it. The finally block pops
			// it even if a visit throws.
			context.PushCurrentCell(cell);
			try {
				ProcessExpressionCore(expression);
			}
			finally {
				context.PopCurrentCell();
			}
			// The flag is only ever set to true here, never cleared.
			if (info.VolatileReferences)
				cell.FormulaInfo.HasVolatileReference = true;
			return info.StaticReferences;
		}
		/// <summary>
		/// No cell is pushed on the context and no current sheet is set, unlike the cell overload.
		/// </summary>
		public List<CellrangeReferenceWrapper> ProcessExpression(DefinedNameBase nameBase, WorkbookDataContext context, bool registration) {
			ParsedExpression expression = nameBase.Expression;
			if (expression == null)
				return null;
			info = new StaticReferencesContextInfo(registration, null, context, false, nameBase, null);
			ProcessExpressionCore(expression);
			if (info.VolatileReferences)
				nameBase.HasVolatileReference = true;
			return info.StaticReferences;
		}
		void ProcessExpressionCore(ParsedExpression expression) {
			if (expression != null) {
				foreach (IParsedThing thing in expression)
					thing.Visit(this);
			}
		}
		/// <summary>
		/// Crossing and corners come from GetCrossingAndCorners, which applies different rules
		/// inside a defined name.
		/// </summary>
		void ProcessArea(OperandDataType type, CellPosition topLeft, CellPosition bottomRight, IWorksheet sheet, bool is3D) {
			CellRange range = new CellRange(sheet, topLeft, bottomRight);
			bool hasCrossing;
			Corners corners = GetCrossingAndCorners(out hasCrossing, type, range);
			this.info.StaticReferences.Add(new CellrangeReferenceWrapper(range, hasCrossing, corners, is3D));
		}
		public override void Visit(ParsedThingArea thing) {
			ProcessArea(thing.DataType, thing.TopLeft, thing.BottomRight, info.CurrentSheet, false);
		}
		public override void Visit(ParsedThingAreaN thing) {
			// Relative locations are resolved through the context, that is, against the cell
			// pushed by ProcessExpression.
			CellPosition topLeft = thing.First.ToCellPosition(this.Context);
			CellPosition bottomRight = thing.Last.ToCellPosition(this.Context);
			ProcessArea(thing.DataType, topLeft, bottomRight, info.CurrentSheet, false); 
		}
		public override void Visit(ParsedThingArea3d thing) {
			// Yields one wrapper per sheet; Is3D is true only for sheets from a multi-sheet span.
			foreach (WorksheetWithBoolWrapper wrapper in GetSheetsFromDefinitionEnumerable(thing.SheetDefinitionIndex))
				ProcessArea(thing.DataType, thing.TopLeft, thing.BottomRight, wrapper.Sheet, wrapper.Is3D);
		}
		public override void Visit(ParsedThingArea3dRel thing) {
			CellPosition topLeft = thing.First.ToCellPosition(this.Context);
			CellPosition bottomRight = thing.Last.ToCellPosition(this.Context);
			foreach (WorksheetWithBoolWrapper wrapper in GetSheetsFromDefinitionEnumerable(thing.SheetDefinitionIndex))
				ProcessArea(thing.DataType, topLeft, bottomRight, wrapper.Sheet, wrapper.Is3D);
		}
		/// <summary>
		/// A single cell is crossing only when it comes from a 3D span with Value or Array type. An
		/// absolute cell gets empty corners; a relative one gets corners built from the range and
		/// whether a defined name is being walked.
		/// </summary>
		void ProcessRef(OperandDataType type, CellPosition position, IWorksheet sheet, bool is3D) {
			CellRange range = new CellRange(sheet, position, position);
			bool hasCrossing = false;
			if (is3D && (type == OperandDataType.Value || type == OperandDataType.Array))
				hasCrossing = true;
			Corners corners;
			if(range.IsAbsolute())
				corners = new Corners(null, null);
			else
				corners = new Corners(range, info.CurrentDefinedName != null);
			CellrangeReferenceWrapper referenceWrapper = new CellrangeReferenceWrapper(
				range,
				hasCrossing,
				corners,
				is3D);
			info.StaticReferences.Add(referenceWrapper);
		}
		public override void Visit(ParsedThingRef thing) {
			ProcessRef(thing.DataType, thing.Position, info.CurrentSheet, false);
		}
		public override void Visit(ParsedThingRefRel thing) {
			CellPosition position = thing.Location.ToCellPosition(this.Context);
			ProcessRef(thing.DataType, position, info.CurrentSheet, false);
		}
		public override void Visit(ParsedThingRef3d thing) {
			foreach (WorksheetWithBoolWrapper wrapper in GetSheetsFromDefinitionEnumerable(thing.SheetDefinitionIndex))
				ProcessRef(thing.DataType, thing.Position, wrapper.Sheet, wrapper.Is3D);
		}
		public override void Visit(ParsedThingRef3dRel thing) {
			CellPosition position = thing.Location.ToCellPosition(this.Context);
			foreach (WorksheetWithBoolWrapper wrapper in GetSheetsFromDefinitionEnumerable(thing.SheetDefinitionIndex))
				ProcessRef(thing.DataType, position, wrapper.Sheet, wrapper.Is3D);
		}
		protected internal void ProcessDefinedName(DefinedNameBase definedName, ParsedThingBase thing) {
			if (definedName != null) {
				// ProcessedDefinedNames lets each name be walked once per call. If name A refers
				// to B and B refers back to A, the second visit of A is skipped, so the recursion
				// ends.
				if (!info.ProcessedDefinedNames.Contains(definedName)) {
					if (info.Registration)
						if(info.CurrentDefinedName == null)
							definedName.CellsUsingThis.Add(info.CurrentCell);
						else
							definedName.DefinedNamesUsingThis.Add(info.CurrentDefinedName);
					else {
						if (info.CurrentDefinedName == null)
							definedName.CellsUsingThis.Remove(info.CurrentCell);
						else
							definedName.DefinedNamesUsingThis.Remove(info.CurrentDefinedName);
					}
					// A name used as a Reference marks the result volatile, but its expression is
					// still walked.
					if (thing.DataType == OperandDataType.Reference)
						info.VolatileReferences = true;
					info.ProcessedDefinedNames.Add(definedName);
					ParsedExpression expression = definedName.Expression;
					// CurrentDefinedName is saved and restored around the nested walk. Names
					// inside it record the inner name as their user, and later siblings see the
					// outer one again.
					DefinedNameBase tempCurrentDefinedName = info.CurrentDefinedName;
					info.CurrentDefinedName = definedName;
					ProcessExpressionCore(expression);
					info.CurrentDefinedName = tempCurrentDefinedName;
				}
			}
		}
		public override void Visit(ParsedThingName thing) {
			DefinedNameBase definedName = Context.GetDefinedName(thing.DefinedName);
			ProcessDefinedName(definedName, thing);
		}
		public override void Visit(ParsedThingNameX thing) {
			SheetDefinition definition = Context.GetSheetDefinition(thing.SheetDefinitionIndex);
			// Names are looked up only through valid, non-external sheet definitions.
			if (definition.ValidReference && (!definition.IsExternalReference)) {
				DefinedNameBase definedName = Context.GetDefinedName(thing.DefinedName, definition);
				ProcessDefinedName(definedName, thing);
			}
		}
		/// <summary>
		/// These operators, and the mem area below, only set the volatile flag; no reference is
		/// collected for them.
		/// </summary>
		public override void Visit(ParsedThingRange thing) {
			info.VolatileReferences = true;
		}
		public override void Visit(ParsedThingUnion thing) {
			info.VolatileReferences = true;
		}
		public override void Visit(ParsedThingIntersect thing) {
			info.VolatileReferences = true;
		}
		public override void Visit(ParsedThingMemArea thing) {
			info.VolatileReferences = true;
		}
		/// <summary>
		/// Only functions and arrays whose result type is Reference set the volatile flag.
		/// </summary>
		void CheckIfReturnsReference(ParsedThingBase thing) {
			if (thing.DataType == OperandDataType.Reference)
				info.VolatileReferences = true;
		}
		public override void Visit(ParsedThingFunc thing) {
			CheckIfReturnsReference(thing);
		}
		public override void Visit(ParsedThingCustomFunc thing) {
			CheckIfReturnsReference(thing);
		}
		public override void Visit(ParsedThingAddinFunc thing) {
			CheckIfReturnsReference(thing);
		}
		public override void Visit(ParsedThingArray thing) {
			CheckIfReturnsReference(thing);
		}
		public override void Visit(ParsedThingMemFunc thing) {
			CheckIfReturnsReference(thing);
		}
		void ProcessTableThing(ParsedThingTable thing) {
			// The table reference is pre-evaluated and turned into a plain expression. Visiting
			// that expression collects the table's resolved range as an ordinary area or ref.
			VariantValue value = thing.PreEvaluate(Context);
			ProcessExpressionCore(BasicExpressionCreator.CreateExpressionForVariantValue(value, thing.DataType, Context));
		}
		public override void Visit(ParsedThingTable thing) {
			ProcessTableThing(thing);
		}
		/// <summary>
		/// Inside a defined name, crossing holds for Array type, or for Reference type when the
		/// name's expression has exactly one thing. Outside a name, only Value type gives crossing;
		/// for example, =SUM(A1:A3) with A1:A3 as Reference has none.
		/// </summary>
		Corners GetCrossingAndCorners(out bool hasCrossing, OperandDataType dataType, CellRange range) {
			Corners corners;
			bool inDefinedName = info.CurrentDefinedName != null;
			if (inDefinedName) {
				bool isInnerRelativeDefinedName = dataType == OperandDataType.Reference && info.CurrentDefinedName.Expression.Count == 1;
				hasCrossing = dataType == OperandDataType.Array || isInnerRelativeDefinedName;
			}
			else
				hasCrossing = dataType == OperandDataType.Value;
			corners = new Corners(range, inDefinedName);
			return corners;
		}
		/// <summary>
		/// Invalid or external definitions yield nothing. A 3D definition yields each of its sheets
		/// with Is3D true, or none if the list is null. Otherwise it yields the single sheet named
		/// by SheetNameStart with Is3D false.
		/// </summary>
		IEnumerable<WorksheetWithBoolWrapper> GetSheetsFromDefinitionEnumerable(int definitionIndex) {
			SheetDefinition definition = Context.GetSheetDefinition(definitionIndex);
			if (definition.ValidReference && (!definition.IsExternalReference))
				if (definition.Is3DReference) {
					List<IWorksheet> sheetList = definition.GetSheetsFor3DReference(Context);
					if (sheetList != null) {
						foreach (IWorksheet sheet in sheetList)
							yield return new WorksheetWithBoolWrapper(sheet, true);
					}
				}
				else
					yield return new WorksheetWithBoolWrapper(info.Context.Workbook.GetSheetByName(definition.SheetNameStart), false);
		}
		public override string ToString() {
			return $"Static references visitor, in defined name {info.ProcessedDefinedNames}, reference is volatile {info.VolatileReferences}";
		}
	}
	#endregion
	#region StaticReferencesContextInfo
	public struct StaticReferencesContextInfo {
		WorkbookDataContext context;
		List<CellrangeReferenceWrapper> staticReferences;
		DefinedNameBase currentDefinedName;
		HashSet<DefinedNameBase> processedDefinedNames;
		bool registration;
		bool volatileReferences;
		IWorksheet currentSheet;
		ICell currentCell;
		/// <summary>
		/// Allocates a fresh set and list, so each walk starts with no names seen and no references
		/// collected.
		/// </summary>
		public StaticReferencesContextInfo(bool registration, ICell cell, WorkbookDataContext context, bool volatileReferences, DefinedNameBase currentName, IWorksheet currentSheet) {
			this.registration = registration;
			this.currentCell = cell;
			this.context = context;
			this.processedDefinedNames = new HashSet<DefinedNameBase>();
			this.staticReferences = new List<CellrangeReferenceWrapper>();
			this.volatileReferences = volatileReferences;
			this.currentDefinedName = currentName;
			this.currentSheet = currentSheet;
		}
		public WorkbookDataContext Context { get { return context; } set { context = value; } }
		public HashSet<DefinedNameBase> ProcessedDefinedNames { get { return processedDefinedNames; } set { processedDefinedNames = value; } }
		public List<CellrangeReferenceWrapper> StaticReferences { get { return staticReferences; } set { staticReferences = value; } }
		public DefinedNameBase CurrentDefinedName { get { return currentDefinedName; } set { currentDefinedName = value; } }
		public bool Registration { get { return registration; } set { registration = value; } }
		public bool VolatileReferences { get { return volatileReferences; } set { volatileReferences = value; } }
		public IWorksheet CurrentSheet { get { return currentSheet; } set { currentSheet = value; } }
		public ICell CurrentCell { get { return currentCell; } set { currentCell = value; } }
	}
	#endregion
	#region WrappedReferencesComparer
	/// <summary>
	/// Equality and hashing use the same three members: range, crossing and relativity. Corners and
	/// Is3D do not distinguish wrappers, so two relative references to one range with different
	/// corners compare equal.
	/// </summary>
	class WrappedReferencesComparer : IEqualityComparer<CellrangeReferenceWrapper> {
		public bool Equals(CellrangeReferenceWrapper x, CellrangeReferenceWrapper y) {
			return
				x.Range.Equals(y.Range) &&
				x.HasCrossing == y.HasCrossing &&
				x.IsRelative == y.IsRelative;
		}
		public int GetHashCode(CellrangeReferenceWrapper obj) {
			return CYMENEX.Utils.HashCodeHelper.Calculate(
				obj.Range.GetHashCode(),
				obj.HasCrossing.GetHashCode(),
				obj.IsRelative.GetHashCode()
			);
		}
	}
	#endregion
}
