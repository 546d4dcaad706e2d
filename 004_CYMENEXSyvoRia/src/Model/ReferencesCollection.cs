/*
 * Maintains the workbook's formula dependency index, which records the cells each formula reads,
 * split into six collections: absolute and relative static references (each with a crossing twin),
 * shared and array formula references, and volatile references. A StaticReferencesVisitor parses a
 * cell's or defined name's expression into CellrangeReferenceWrapper entries. Its
 * VolatileReferences flag, read right after each parse, decides whether dependents are marked for
 * recalculation. Before/After notification pairs for formula, defined-name and range edits
 * unregister references under the old state and register them under the new one, and they pass
 * state such as cellsUsingChangingDefinedName and removedStaticReferences from the first call to
 * the second. Range insertion and removal shift stored regions through modifier objects, record
 * history items, and collect the cells whose formulas must be renewed.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model {
	#region ReferencesCollection
	/// <summary>
	/// Routes each query or change to every collection it concerns. The defined-name pair is
	/// strict: OnAfterDefinedNameExpressionChanged throws unless
	/// OnBeforeDefinedNameExpressionChanged ran first and left its cell set behind.
	/// </summary>
	public class ReferencesCollection {
		#region Fields
		readonly DocumentModel workbook;
		/// <summary>
		/// RegisterStaticReference picks between this collection and its crossing twin from the
		/// wrapper's HasCrossing flag. The relative pair below is chosen the same way when
		/// Corners.IsRelative is set.
		/// </summary>
		readonly StaticReferencesCollection staticReferencesCollection;
		readonly StaticReferencesCollection staticReferencesWithCrossingCollection;
		readonly StaticRelativeReferencesCollection staticRelativeReferencesCollection;
		readonly StaticRelativeReferencesCollection staticRelativeReferencesWithCrossingCollection;
		readonly VolatileReferencesCollection volatileReferencesCollection;
		readonly SharedAndArrayFormulaReferencesCollection sharedAndArrayFormulaReferencesCollection;
		/// <summary>
		/// A single visitor serves every parse. Its VolatileReferences property reflects only the
		/// most recent ProcessExpression call, so each caller reads it immediately after
		/// GetStaticReferences.
		/// </summary>
		readonly StaticReferencesVisitor staticReferencesVisitor;
		/// <summary>
		/// StoreRemovedStaticReferences fills this before a removal, OnRangeRemoving hands it to
		/// the history item and then sets it to null, and the insertion path resets it to an empty
		/// list.
		/// </summary>
		List<RemovedReferenceWrapper> removedStaticReferences;
		/// <summary>
		/// Set by OnBeforeDefinedNameExpressionChanged and consumed and nulled by
		/// OnAfterDefinedNameExpressionChanged. A null value at the After call raises
		/// InvalidOperationException.
		/// </summary>
		HashSet<ICell> cellsUsingChangingDefinedName;
		/// <summary>
		/// Holds shared formulas whose re-registration was deferred during some range operation
		/// states. ProcessRangeInsertion and ProcessRangeRemoval drain it before shifting any
		/// regions.
		/// </summary>
		readonly Queue<SharedFormula> sharedFormulasToProcess;
		/// <summary>
		/// Every setter below keeps this equal to enabled &amp;&amp; gatherVolatileReferences.
		/// </summary>
		bool volatileReferencesEnabled = false;
		bool enabled = false;
		#endregion
		#region Static Methods
		/// <summary>
		/// Returns true in two cases. The first is a region one column wide, with cellOutside's row
		/// inside Top..Bottom and equal to cellInside's row. The second is a region one row high,
		/// with cellOutside's column inside Left..Right and equal to cellInside's column. Example:
		/// Width 1, Top 2, Bottom 5, with both cells in row 4, gives true. If cellInside is in row
		/// 3 instead, the result is false unless the Height test matches.
		/// </summary>
		public static bool HasCrossing(CellKey cellOutside, CellKey cellInside, RegionBounds notSingleCellRegion) {
			if (notSingleCellRegion.Width == 1) {
				if (cellOutside.RowIndex >= notSingleCellRegion.Top && cellOutside.RowIndex <= notSingleCellRegion.Bottom) {
					if (cellOutside.RowIndex == cellInside.RowIndex)
						return true;
				}
			}
			if (notSingleCellRegion.Height == 1) {
				if (cellOutside.ColumnIndex >= notSingleCellRegion.Left && cellOutside.ColumnIndex <= notSingleCellRegion.Right) {
					if (cellOutside.ColumnIndex == cellInside.ColumnIndex)
						return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Converts the range to RegionBounds and applies the two-argument test below.
		/// </summary>
		public static bool HasCrossing(CellKey cell, CellRange range) {
			return HasCrossing(cell, new RegionBounds(range));
		}
		/// <summary>
		/// Unlike the three-argument overload, this has no second cell to match. A one-column
		/// region crosses any cell whose row lies in Top..Bottom, whatever its column. Example:
		/// Width 1 with rows 2 to 5, and a cell in row 3, gives true. A cell in row 6 gives false
		/// unless Height is 1 and its column lies in Left..Right.
		/// </summary>
		public static bool HasCrossing(CellKey cell, RegionBounds region) {
			if (region.Width == 1) {
				if (cell.RowIndex >= region.Top && cell.RowIndex <= region.Bottom)
					return true;
			}
			if (region.Height == 1) {
				if (cell.ColumnIndex >= region.Left && cell.ColumnIndex <= region.Right)
					return true;
			}
			return false;
		}
		#endregion
		/// <summary>
		/// This field has an initializer, so it is already true when the constructor body derives
		/// volatileReferencesEnabled from it.
		/// </summary>
		bool gatherVolatileReferences = true;
		/// <summary>
		/// The boolean passed to each static and relative collection marks it as the crossing
		/// variant (true) or the plain one (false).
		/// </summary>
		public ReferencesCollection(DocumentModel workbook, bool enabled) {
			this.workbook = workbook;
			this.enabled = enabled;
			this.volatileReferencesEnabled = enabled && gatherVolatileReferences;
			this.staticReferencesCollection = new StaticReferencesCollection(this, false);
			this.staticReferencesWithCrossingCollection = new StaticReferencesCollection(this, true);
			this.staticRelativeReferencesCollection = new StaticRelativeReferencesCollection(this, false);
			this.staticRelativeReferencesWithCrossingCollection = new StaticRelativeReferencesCollection(this, true);
			this.volatileReferencesCollection = new VolatileReferencesCollection(this, false);
			this.sharedAndArrayFormulaReferencesCollection = new SharedAndArrayFormulaReferencesCollection(this);
			this.staticReferencesVisitor = new StaticReferencesVisitor();
			this.sharedFormulasToProcess = new Queue<SharedFormula>();
			if (!enabled)
				volatileReferencesEnabled = false;
		}
		#region Properties
		public List<RemovedReferenceWrapper> RemovedStaticReferences { get { return removedStaticReferences; } set { removedStaticReferences = value; } }
		/// <summary>
		/// Sums the stored entries across all six collections, including shared/array and volatile.
		/// </summary>
		public int EntriesCount {
			get {
				return this.staticReferencesCollection.EntriesCount +
					this.staticReferencesWithCrossingCollection.EntriesCount +
					this.staticRelativeReferencesCollection.EntriesCount +
					this.staticRelativeReferencesWithCrossingCollection.EntriesCount +
					this.sharedAndArrayFormulaReferencesCollection.EntriesCount +
					this.volatileReferencesCollection.EntriesCount;
			}
		}
		/// <summary>
		/// Counts absolute references only, in the plain and crossing collections.
		/// </summary>
		public int AbsoluteStaticReferencesCount {
			get {
				return this.staticReferencesCollection.ReferencesCount + this.staticReferencesWithCrossingCollection.ReferencesCount;
			}
		}
		/// <summary>
		/// Counts relative references only, in the plain and crossing collections.
		/// </summary>
		public int RelativeStaticReferencesCount {
			get {
				return this.staticRelativeReferencesCollection.ReferencesCount + this.staticRelativeReferencesWithCrossingCollection.ReferencesCount;
			}
		}
		/// <summary>
		/// Covers static references outside shared and array formulas, absolute plus relative.
		/// </summary>
		public int NonsharedorarrayStaticReferencesCount {
			get {
				return this.AbsoluteStaticReferencesCount + this.RelativeStaticReferencesCount;
			}
		}
		public int VolatileReferencesCount {
			get {
				return this.volatileReferencesCollection.ReferencesCount;
			}
		}
		/// <summary>
		/// Adds volatile references to the non-shared static total.
		/// </summary>
		public int TotalNonsharedorarrayReferencesCount {
			get {
				return this.NonsharedorarrayStaticReferencesCount + this.VolatileReferencesCount;
			}
		}
		public int SharedOrArrayReferencesCount {
			get {
				return this.sharedAndArrayFormulaReferencesCollection.ReferencesCount;
			}
		}
		public DocumentModel Workbook { get { return workbook; } }
		public CalculationChain CalculationChain { get { return workbook.CalculationChain; } }
		/// <summary>
		/// The setter ignores the assigned value and recomputes the flag from enabled and
		/// gatherVolatileReferences.
		/// </summary>
		public bool VolatileReferencesEnabled { get { return volatileReferencesEnabled; } internal set { volatileReferencesEnabled = enabled && gatherVolatileReferences; } }
		internal bool GatherVolatileReferences {
			get { return gatherVolatileReferences; }
			// Changing this updates volatileReferencesEnabled at once, so the two never diverge.
			set {
				gatherVolatileReferences = value;
				volatileReferencesEnabled = enabled && gatherVolatileReferences;
			}
		}
		/// <summary>
		/// Assigning Enabled also recomputes volatileReferencesEnabled. Turning it off therefore
		/// disables volatile handling too.
		/// </summary>
		public bool Enabled { get { return enabled; } internal set { enabled = value; volatileReferencesEnabled = enabled && gatherVolatileReferences; } }
		public StaticReferencesCollection StaticReferencesCollection { get { return staticReferencesCollection; } }
		public StaticReferencesCollection StaticReferencesWithCrossingCollection { get { return staticReferencesWithCrossingCollection; } }
		public StaticRelativeReferencesCollection StaticRelativeReferencesCollection { get { return staticRelativeReferencesCollection; } }
		public StaticRelativeReferencesCollection StaticRelativeReferencesWithCrossingCollection { get { return staticRelativeReferencesWithCrossingCollection; } }
		public VolatileReferencesCollection VolatileReferencesCollection { get { return volatileReferencesCollection; } }
		public SharedAndArrayFormulaReferencesCollection SharedAndArrayFormulaReferencesCollection { get { return sharedAndArrayFormulaReferencesCollection; } }
		#endregion
		#region Reference handling
		/// <summary>
		/// Only cells with a Normal formula are parsed; other cells return false and register
		/// nothing. The return value reports whether the formula is volatile, even when volatile
		/// handling is disabled. Marking dependents and setting HasVolatileReference happen only
		/// when it is enabled.
		/// </summary>
		public bool RegisterStaticReferences(ICell cell) {
			bool volatileReferences = false;
			if (cell.HasFormula && cell.FormulaInfo.FormulaType == FormulaType.Normal) {
				List<CellrangeReferenceWrapper> staticReferences = GetStaticReferences(cell, true);
				// Must be read after the parse above, because the shared visitor holds the result
				// of its latest call.
				volatileReferences = this.staticReferencesVisitor.VolatileReferences;
				if (staticReferences != null && staticReferences.Count > 0) {
					foreach (CellrangeReferenceWrapper refer in staticReferences)
						RegisterStaticReference(cell, refer);
				}
			}
			if (volatileReferences && volatileReferencesEnabled) {
				this.CalculationChain.CalculationLogic.MarkupDependentsForRecalculation(cell);
				cell.FormulaInfo.HasVolatileReference = true;
			}
			return volatileReferences;
		}
		/// <summary>
		/// Parses the name's expression once. For each cell using the name, relative references are
		/// re-anchored at that cell's key, so one parse serves every user. A null cell set skips
		/// the parse entirely and returns false.
		/// </summary>
		public bool RegisterStaticReferencesFromDefinedName(IEnumerable<ICell> cells, DefinedNameBase nameBase) {
			bool volatileReferences = false;
			if (cells != null) {
				List<CellrangeReferenceWrapper> staticReferences = GetStaticReferences(nameBase, true);
				volatileReferences = this.staticReferencesVisitor.VolatileReferences;
				if (staticReferences != null && staticReferences.Count > 0) {
					foreach (ICell cell in cells) {
						foreach (CellrangeReferenceWrapper refer in staticReferences)
							RegisterStaticReference(cell, refer.GetShiftedCopyIfRelative(cell.Key));
					}
				}
				if (volatileReferences && volatileReferencesEnabled)
					MarkUpCells(cells);
			}
			return volatileReferences;
		}
		/// <summary>
		/// Walks every area and every existing cell. Cells without a Normal formula are filtered
		/// inside RegisterStaticReferences.
		/// </summary>
		public void RegisterStaticReferencesFromRange(CellRangeBase rangeBase) {
			foreach (CellRange range in rangeBase.GetAreasEnumerable()) {
				foreach (ICell cell in range.GetExistingCellsEnumerable())
					RegisterStaticReferences(cell);
			}
		}
		/// <summary>
		/// Registers nothing unless the range's worksheet is a Worksheet. Each area of a multi-area
		/// range becomes its own volatile entry.
		/// </summary>
		public void RegisterVolatileReference(ICell cell, CellRangeBase rangeBase) {
			if (rangeBase.Worksheet is Worksheet) {
				foreach (CellRange range in rangeBase.GetAreasEnumerable())
					volatileReferencesCollection.RegisterReference(cell, range);
			}
		}
		/// <summary>
		/// Shared formulas resolve their involved ranges through the supplied context, which lets
		/// OnRegenerate pass a snapshot. Each precedent/range pair is stored in the shared/array
		/// collection.
		/// </summary>
		void RegisterSharedFormulaReferences(SharedFormula formula, WorkbookDataContext context) {
			List<PrecedentPair> involvedRanges = null;
			// The flag pushed here is popped in the finally block, so the context's stack stays
			// balanced even when GetInvolvedCellRanges throws.
			context.PushUseSavedDataForExpressions(context.CurrentInvolvedRangesCalculationOrder);
			try {
				involvedRanges = formula.GetInvolvedCellRanges(context);
			} finally {
				context.PopUseSavedDataForExpressions();
			}
			if (involvedRanges != null && involvedRanges.Count > 0) {
				foreach (PrecedentPair pair in involvedRanges) {
					// Ranges on sheets other than regular worksheets are not indexed.
					if (pair.Range.Worksheet.SheetType == SheetType.RegularWorksheet)
						sharedAndArrayFormulaReferencesCollection.RegisterReference(pair.Precedent, pair.Range);
				}
			}
		}
		/// <summary>
		/// References come from parsing the formula's anchor cell, but they are registered against
		/// the ArrayFormula object itself. Volatility marks the anchor cell's dependents and sets
		/// its HasVolatileReference.
		/// </summary>
		bool RegisterArrayFormulaReferences(ArrayFormula formula) {
			bool volatileReferences = false;
			List<CellrangeReferenceWrapper> staticReferences = GetStaticReferences(formula.Cell, true);
			volatileReferences = this.staticReferencesVisitor.VolatileReferences;
			if (staticReferences != null && staticReferences.Count > 0) {
				foreach (CellrangeReferenceWrapper refer in staticReferences)
					sharedAndArrayFormulaReferencesCollection.RegisterReference(formula, refer.Range);
			}
			if (volatileReferences && volatileReferencesEnabled) {
				ICell cell = formula.Cell;
				this.CalculationChain.CalculationLogic.MarkupDependentsForRecalculation(cell);
				cell.FormulaInfo.HasVolatileReference = true;
			}
			return volatileReferences;
		}
		/// <summary>
		/// Registration is false here, as in the array-formula unregister.
		/// Volatile entries are dropped whenever the formula had any, regardless of
		/// volatileReferencesEnabled.
		/// </summary>
		bool UnregisterStaticReferences(ICell cell) {
			bool volatileReferences = false;
			// Cells without a Normal formula leave every collection unchanged and return false.
			if (cell.HasFormula && cell.FormulaInfo.FormulaType == FormulaType.Normal) {
				List<CellrangeReferenceWrapper> staticReferences = GetStaticReferences(cell, false);
				volatileReferences = this.staticReferencesVisitor.VolatileReferences;
				if (staticReferences != null && staticReferences.Count > 0) {
					foreach (CellrangeReferenceWrapper refer in staticReferences)
						UnregisterStaticReference(cell, refer);
				}
				if (volatileReferences)
					UnregisterVolatileReferences(cell);
			}
			return volatileReferences;
		}
		/// <summary>
		/// The expression parsed is whatever nameBase holds at call time. That is why
		/// OnBeforeDefinedNameExpressionChanged calls this before the change takes effect.
		/// </summary>
		bool UnregisterStaticReferencesFromDefinedName(IEnumerable<ICell> cells, DefinedNameBase nameBase) {
			bool volatileReferences = false;
			if (cells != null) {
				List<CellrangeReferenceWrapper> staticReferences = GetStaticReferences(nameBase, false);
				volatileReferences = this.staticReferencesVisitor.VolatileReferences;
				if (staticReferences != null && staticReferences.Count > 0) {
					foreach (ICell cell in cells) {
						foreach (CellrangeReferenceWrapper refer in staticReferences)
							UnregisterStaticReference(cell, refer.GetShiftedCopyIfRelative(cell.Key));
					}
				}
				if (volatileReferences && volatileReferencesEnabled)
					MarkUpCells(cells);
			}
			return volatileReferences;
		}
		/// <summary>
		/// Entries that are not ICell, or have no formula, are skipped.
		/// </summary>
		void UnregisterStaticReferencesFromRange(CellRangeBase rangeBase) {
			foreach (ICellBase cell in rangeBase.GetExistingCellsEnumerable()) {
				ICell c = cell as ICell;
				if (c != null && c.HasFormula)
					UnregisterStaticReferences(c);
			}
		}
		/// <summary>
		/// Cells belonging to another workbook are ignored.
		/// </summary>
		public void UnregisterVolatileReferences(ICell cell) {
			if (cell.Worksheet.Workbook == workbook)
				volatileReferencesCollection.UnregisterReferences(cell);
		}
		void UnregisterSharedFormulaReferences(SharedFormula formula) {
			// Pushes the negation of the current ordering flag, the opposite of the registration
			// path, and resolves ranges with a null context. The finally block pops it in every
			// case.
			workbook.DataContext.PushUseSavedDataForExpressions(!workbook.DataContext.CurrentInvolvedRangesCalculationOrder);
			List<PrecedentPair> involvedRanges = null;
			try {
				involvedRanges = formula.GetInvolvedCellRanges(null);
			} finally {
				workbook.DataContext.PopUseSavedDataForExpressions();
			}
			if (involvedRanges != null && involvedRanges.Count > 0) {
				foreach (PrecedentPair pair in involvedRanges) {
					if (pair.Range.Worksheet.SheetType == SheetType.RegularWorksheet)
						sharedAndArrayFormulaReferencesCollection.UnregisterReference(pair.Precedent, pair.Range);
				}
			}
		}
		/// <summary>
		/// Passes registration = false to the visitor, unlike registration, and never
		/// marks cells for recalculation.
		/// </summary>
		bool UnregisterArrayFormulaReferences(ArrayFormula formula) {
			bool volatileReferences = false;
			List<CellrangeReferenceWrapper> staticReferences = GetStaticReferences(formula.Cell, false);
			volatileReferences = this.staticReferencesVisitor.VolatileReferences;
			if (staticReferences != null && staticReferences.Count > 0) {
				foreach (CellrangeReferenceWrapper refer in staticReferences)
					sharedAndArrayFormulaReferencesCollection.UnregisterReference(formula, refer.Range);
			}
			return volatileReferences;
		}
		/// <summary>
		/// Drains the volatile collection's pending queue only while volatile handling is enabled;
		/// otherwise the queue is left as is.
		/// </summary>
		public void ProcessVolatileReferences() {
			if (VolatileReferencesEnabled)
				volatileReferencesCollection.ProcessReferencesQueue();
		}
		#endregion
		#region Dependents Methods
		/// <summary>
		/// Appends dependents from all six collections into the caller's collection. A cell found
		/// by several collections appears once only if the collection itself removes duplicates,
		/// such as a HashSet. A null collection throws ArgumentNullException.
		/// </summary>
		public void GetDependents(CellKey cellKey, ICollection<ICell> dependents) {
			if (dependents == null)
				throw new ArgumentNullException(null, "Error in ReferencesCollection: attempt to get dependents to an unexisting hashset.");
			this.staticReferencesCollection.GetDependents(cellKey, dependents);
			this.staticReferencesWithCrossingCollection.GetDependents(cellKey, dependents);
			this.staticRelativeReferencesCollection.GetDependents(cellKey, dependents);
			this.staticRelativeReferencesWithCrossingCollection.GetDependents(cellKey, dependents);
			this.sharedAndArrayFormulaReferencesCollection.GetDependents(cellKey, dependents);
			this.volatileReferencesCollection.GetDependents(cellKey, dependents);
		}
		/// <summary>
		/// Range form of the query above. Results are typed as IChainPrecedent, so shared or array
		/// formulas can be returned alongside cells.
		/// </summary>
		public void GetDependents(CellRange range, ICollection<IChainPrecedent> dependents) {
			if (dependents == null)
				throw new ArgumentNullException(null, "Error in ReferencesCollection: attempt to get dependents to an unexisting hashset.");
			this.staticReferencesCollection.GetDependents(range, dependents);
			this.staticReferencesWithCrossingCollection.GetDependents(range, dependents);
			this.staticRelativeReferencesCollection.GetDependents(range, dependents);
			this.staticRelativeReferencesWithCrossingCollection.GetDependents(range, dependents);
			this.sharedAndArrayFormulaReferencesCollection.GetDependents(range, dependents);
			this.volatileReferencesCollection.GetDependents(range, dependents);
		}
		/// <summary>
		/// Cells without FormulaInfo are skipped, because the dependents are stored on that object.
		/// </summary>
		public void AddDependents(ICell cell) {
			if (cell.FormulaInfo != null) {
				this.staticReferencesCollection.AddDependents(cell);
				this.staticReferencesWithCrossingCollection.AddDependents(cell);
				this.staticRelativeReferencesCollection.AddDependents(cell);
				this.staticRelativeReferencesWithCrossingCollection.AddDependents(cell);
				this.volatileReferencesCollection.AddDependents(cell);
				this.sharedAndArrayFormulaReferencesCollection.AddDependents(cell);
			}
		}
		/// <summary>
		/// Renews only cells that exist in the range; each one is filtered further by the
		/// single-cell overload.
		/// </summary>
		public void RenewDependents(CellRange range) {
			foreach (ICell cell in range.GetExistingCellsEnumerable())
				RenewDependents(cell);
		}
		/// <summary>
		/// Clearing before adding drops dependents left over from references the formula no longer
		/// has. Cells without a formula are left untouched.
		/// </summary>
		public void RenewDependents(ICell cell) {
			if (cell.HasFormula) {
				cell.FormulaInfo.ClearDependents();
				AddDependents(cell);
			}
		}
		public void Clear() {
			this.staticReferencesCollection.Clear();
			this.staticReferencesWithCrossingCollection.Clear();
			this.staticRelativeReferencesCollection.Clear();
			this.staticRelativeReferencesWithCrossingCollection.Clear();
			this.sharedAndArrayFormulaReferencesCollection.Clear();
		}
		#endregion
		#region DebugViewer help methods
		/// <summary>
		/// The shared/array figure uses EntriesCount, while the other figures use ReferencesCount.
		/// </summary>
		public override string ToString() {
			return string.Format("Static references {0}, with crossing {1}, relative {2}, with crossing {3}, shared and array references {4}, volatile references {5}.", this.staticReferencesCollection.ReferencesCount, this.staticReferencesWithCrossingCollection.ReferencesCount, this.staticRelativeReferencesCollection.ReferencesCount, this.staticRelativeReferencesWithCrossingCollection.ReferencesCount, this.sharedAndArrayFormulaReferencesCollection.EntriesCount, this.VolatileReferencesCount);
		}
		#region Strings for StaticReferencesViewer
		/// <summary>
		/// The list returned by the first collection is extended in place. The order is absolute,
		/// absolute with crossing, relative, then relative with crossing.
		/// </summary>
		public List<string> GetAllStaticReferencesAsStringList() {
			List<string> result = this.staticReferencesCollection.GetAllReferencesAsStringList();
			result.AddRange(this.staticReferencesWithCrossingCollection.GetAllReferencesAsStringList());
			result.AddRange(this.staticRelativeReferencesCollection.GetAllReferencesAsStringList());
			result.AddRange(this.staticRelativeReferencesWithCrossingCollection.GetAllReferencesAsStringList());
			return result;
		}
		public List<string> GetAllSharedFormulaReferencesAsStringList() {
			return this.sharedAndArrayFormulaReferencesCollection.GetAllReferencesAsStringList();
		}
		public List<string> GetAllVolatileReferencesAsStringList() {
			List<string> result = this.volatileReferencesCollection.GetAllReferencesAsStringList();
			return result;
		}
		#endregion
		#endregion
		#region ForControllers
		/// <summary>
		/// Each call starts a new list. The four static collections then append the entries they
		/// hold for rangeBase on sheetId.
		/// </summary>
		public void StoreRemovedStaticReferences(int sheetId, CellRangeBase rangeBase) {
			this.removedStaticReferences = new List<RemovedReferenceWrapper>();
			this.staticReferencesCollection.StoreRemovedReferences(sheetId, rangeBase, this.removedStaticReferences);
			this.staticReferencesWithCrossingCollection.StoreRemovedReferences(sheetId, rangeBase, this.removedStaticReferences);
			this.staticRelativeReferencesCollection.StoreRemovedReferences(sheetId, rangeBase, this.removedStaticReferences);
			this.staticRelativeReferencesWithCrossingCollection.StoreRemovedReferences(sheetId, rangeBase, this.removedStaticReferences);
		}
		/// <summary>
		/// Each stored entry is re-registered in the collection matching its IsRelative and
		/// Crossing flags. For example, a relative entry with crossing goes to the
		/// relative-with-crossing collection together with its Corners. The list is then replaced
		/// by an empty one, including when it was null.
		/// </summary>
		void RestoreRemovedStaticReferences(int sheetId) {
			if (removedStaticReferences != null && removedStaticReferences.Count > 0) {
				foreach (RemovedReferenceWrapper refer in removedStaticReferences) {
					ICell cell = refer.GetCell(workbook);
					Rectangle region = new Rectangle(refer.Region);
					Corners corners = refer.Corners;
					if (!refer.IsRelative) {
						if (refer.Crossing)
							staticReferencesWithCrossingCollection.RegisterReference(cell, sheetId, region, null, workbook);
						else
							staticReferencesCollection.RegisterReference(cell, sheetId, region, null, workbook);
					}
					else {
						if (refer.Crossing)
							staticRelativeReferencesWithCrossingCollection.RegisterReference(cell, sheetId, region, corners, null, workbook);
						else
							staticRelativeReferencesCollection.RegisterReference(cell, sheetId, region, corners, null, workbook);
					}
				}
			}
			removedStaticReferences = new List<RemovedReferenceWrapper>();
		}
		/// <summary>
		/// Joins the messages from the collections queried here, in the order shown.
		/// </summary>
		public List<string> FullIntegrityCheck(CheckIntegrityFlags checkFlags) {
			List<string> result = new List<string>();
			result.AddRange(this.staticReferencesCollection.FullIntegrityCheck(checkFlags));
			result.AddRange(this.staticRelativeReferencesCollection.FullIntegrityCheck(checkFlags));
			result.AddRange(this.volatileReferencesCollection.FullIntegrityCheck(checkFlags));
			return result;
		}
		void MarkUpCells(IEnumerable<ICell> cells) {
			foreach (ICell cell in cells)
				MarkUpCell(cell);
		}
		void MarkUpRange(CellRange range) {
			foreach (ICell cell in range.GetExistingCellsEnumerable())
				MarkUpCell(cell);
		}
		/// <summary>
		/// Every mark-up helper ends here. It delegates to the calculation logic, which flags the
		/// cell's dependents for recalculation.
		/// </summary>
		void MarkUpCell(ICell cell) {
			this.CalculationChain.CalculationLogic.MarkupDependentsForRecalculation(cell);
		}
		/// <summary>
		/// Only regular worksheet ranges are stored. Corners.IsRelative selects the relative or
		/// absolute pair, and HasCrossing selects the plain or crossing member. A crossing
		/// reference that is 3D is not stored in any collection.
		/// </summary>
		void RegisterStaticReference(ICell cell, CellrangeReferenceWrapper staticReference) {
			if (staticReference.Range.Worksheet.SheetType == SheetType.RegularWorksheet) {
				if (staticReference.Corners.IsRelative) {
					if (!staticReference.HasCrossing)
						staticRelativeReferencesCollection.RegisterReference(cell, staticReference.Range, staticReference.Corners);
					else {
						if (!staticReference.Is3D)
							staticRelativeReferencesWithCrossingCollection.RegisterReference(cell, staticReference.Range, staticReference.Corners);
					}
				}
				else {
					if (!staticReference.HasCrossing)
						staticReferencesCollection.RegisterReference(cell, staticReference.Range);
					else {
						if (!staticReference.Is3D)
							staticReferencesWithCrossingCollection.RegisterReference(cell, staticReference.Range);
					}
				}
			}
		}
		/// <summary>
		/// Uses the same routing as registration but without the Is3D test. It returns the owning
		/// collection's result, or false for other sheet types.
		/// </summary>
		bool UnregisterStaticReference(ICell cell, CellrangeReferenceWrapper staticReference) {
			if (staticReference.Range.Worksheet.SheetType == SheetType.RegularWorksheet) {
				if (staticReference.Corners.IsRelative) {
					if (staticReference.HasCrossing)
						return staticRelativeReferencesWithCrossingCollection.UnregisterReference(cell, staticReference.Range, staticReference.Corners);
					else
						return staticRelativeReferencesCollection.UnregisterReference(cell, staticReference.Range, staticReference.Corners);
				}
				else {
					if (staticReference.HasCrossing)
						return staticReferencesWithCrossingCollection.UnregisterReference(cell, staticReference.Range);
					else
						return staticReferencesCollection.UnregisterReference(cell, staticReference.Range);
				}
			}
			return false;
		}
		/// <summary>
		/// The registration flag tells the visitor whether this parse is for adding or removing
		/// references.
		/// </summary>
		List<CellrangeReferenceWrapper> GetStaticReferences(ICell cell, bool registration) {
			return staticReferencesVisitor.ProcessExpression(cell, workbook.DataContext, registration);
		}
		List<CellrangeReferenceWrapper> GetStaticReferences(DefinedNameBase nameBase, bool registration) {
			return staticReferencesVisitor.ProcessExpression(nameBase, workbook.DataContext, registration);
		}
		/// <summary>
		/// Collects cells that use the name directly, then recurses into names that use it.
		/// processedNames stops cycles. Example: with A used by B and B used by A, A adds B and
		/// recurses; B then adds A and recurses once; in that pass B is already processed, so
		/// recursion ends. A's cells are unioned twice, which the HashSet absorbs.
		/// </summary>
		void AddAllCellsUsingDefinedName(HashSet<ICell> hashset, DefinedNameBase nameBase, List<DefinedNameBase> processedNames) {
			if (nameBase != null && hashset != null) {
				hashset.UnionWith(nameBase.CellsUsingThis);
				foreach (DefinedNameBase defName in nameBase.DefinedNamesUsingThis)
					if (!object.ReferenceEquals(defName, nameBase) && !processedNames.Contains(defName)) {
						processedNames.Add(defName);
						AddAllCellsUsingDefinedName(hashset, defName, processedNames);
					}
			}
		}
		/// <summary>
		/// Volatile entries are removed before anything else, whatever the formula's type, and then
		/// the normal pre-change path runs.
		/// </summary>
		public void OnBeforeCellFormulaReplacedByValue(ICell cell) {
			this.volatileReferencesCollection.UnregisterReferences(cell);
			OnBeforeCellFormulaChanged(cell);
		}
		public void OnBeforeCellFormulaChanged(ICell cell) {
			// A formula that had volatile references is marked for recalculation, because its
			// volatile entries are gone.
			if (UnregisterStaticReferences(cell))
				((IChainPrecedent)cell).MarkUpForRecalculation();
		}
		public void OnAfterCellFormulaChanged(ICell cell) {
			// Dependents are renewed before the new references are registered.
			RenewDependents(cell);
			RegisterStaticReferences(cell);
		}
		public void OnAfterCellValueReplacedByFormula(ICell cell) {
			OnAfterCellFormulaChanged(cell);
		}
		/// <summary>
		/// Removes the formula's precedent entries first. If the formula is volatile, every
		/// existing cell in its range is then marked.
		/// </summary>
		public void OnBeforeSharedFormulaChanged(SharedFormula formula) {
			UnregisterSharedFormulaReferences(formula);
			if (formula.HasVolatileReference)
				MarkUpRange(formula.Range);
		}
		public void OnAfterSharedFormulaChanged(SharedFormula formula) {
			// Registration runs now when no range operation is in progress, or when the Insertion
			// or Removal flag is set. In any other state the formula is queued until the next
			// ProcessRangeInsertion or ProcessRangeRemoval.
			if (this.workbook.CalculationChain.IsRangeInsertingOrRemoving == CalculationChain.IsRangeInsertionOrRemoval.None || (this.workbook.CalculationChain.IsRangeInsertingOrRemoving & (CalculationChain.IsRangeInsertionOrRemoval.Insertion | CalculationChain.IsRangeInsertionOrRemoval.Removal)) > 0)
				ProcessRenewedSharedFormula(formula);
			else
				this.sharedFormulasToProcess.Enqueue(formula);
		}
		/// <summary>
		/// Registers the formula's references with the live context, renews the dependents of its
		/// cells, and marks its range again if it is volatile.
		/// </summary>
		void ProcessRenewedSharedFormula(SharedFormula formula) {
			RegisterSharedFormulaReferences(formula, workbook.DataContext);
			RenewDependents(formula.Range);
			if (formula.HasVolatileReference)
				MarkUpRange(formula.Range);
		}
		public void OnBeforeArrayFormulaChanged(ArrayFormula formula) {
			UnregisterArrayFormulaReferences(formula);
		}
		public void OnAfterArrayFormulaChanged(ArrayFormula formula) {
			// Dependents are renewed before the array formula's references are registered again.
			RenewDependents(formula.Range);
			RegisterArrayFormulaReferences(formula);
		}
		public void OnBeforeRangeInserted(int sheetId, CellRangeBase rangeBase, InsertCellMode mode) {
		}
		/// <summary>
		/// ShiftCellsRight shifts horizontally; every other mode shifts vertically. Regions are
		/// shifted with saveCellsForRenew on and no modified regions. Cells found by the static
		/// modifiers, by the shared/array collection and inside the extended range all receive the
		/// notification. removedStaticReferences is then reset to an empty list.
		/// </summary>
		public void OnRangeInserting(InsertRangeNotificationContext context) {
			Axis axis = context.Mode == InsertCellMode.ShiftCellsRight ? Axis.Horizontal : Axis.Vertical;
			HashSet<ICell> cellsToRenew = ProcessRangeInsertion(context.Range, axis, null, true);
			// The history item records the sheet, axis and inserted range.
			this.workbook.History.Add(new Model.History.ReferencesCollectionRangeInsertionHistoryItem(workbook.Sheets.GetById(context.Range.SheetId), axis, context.Range));
			CellRange affectedRange = context.Range.ExtendOnInsertion(context.Mode);
			sharedAndArrayFormulaReferencesCollection.GetAffectedCells(affectedRange, cellsToRenew);
			foreach (ICell cell in affectedRange.GetExistingCellsEnumerable())
				cellsToRenew.Add(cell);
			foreach (ICell cell in cellsToRenew)
				cell.OnRangeInserting(context);
			removedStaticReferences = new List<RemovedReferenceWrapper>();
		}
		/// <summary>
		/// Cells in the inserted range are registered, then references kept from an earlier removal
		/// are restored. Finally, dependents are renewed over each area extended along the shift
		/// axis.
		/// </summary>
		public void OnAfterRangeInserted(int sheetId, CellRangeBase rangeBase, InsertCellMode mode) {
			this.RegisterStaticReferencesFromRange(rangeBase);
			this.RestoreRemovedStaticReferences(sheetId);
			foreach (CellRange range in rangeBase.GetAreasEnumerable())
				this.RenewDependents(range.ExtendAlongAxis(mode == InsertCellMode.ShiftCellsRight ? Axis.Horizontal : Axis.Vertical));
		}
		/// <summary>
		/// The cells being removed lose their own references first, and only then are the
		/// references stored.
		/// </summary>
		public void OnBeforeRangeRemoved(int sheetId, CellRangeBase rangeBase, RemoveCellMode mode) {
			this.UnregisterStaticReferencesFromRange(rangeBase);
			this.StoreRemovedStaticReferences(sheetId, rangeBase);
		}
		/// <summary>
		/// ShiftCellsLeft shifts horizontally; every other mode shifts vertically. The regions
		/// changed by the static modifier are collected into modifiedRegions for the history item.
		/// </summary>
		public void OnRangeRemoving(RemoveRangeNotificationContext context) {
			List<ModifiedRegionWrapper> modifiedRegions = new List<ModifiedRegionWrapper>();
			Axis axis = context.Mode == RemoveCellMode.ShiftCellsLeft ? Axis.Horizontal : Axis.Vertical;
			HashSet<ICell> cellsToRenew = ProcessRangeRemoval(context.Range, axis, modifiedRegions, true);
			CellRange affectedRange = context.Range.ExtendOnRemoval(context.Mode);
			sharedAndArrayFormulaReferencesCollection.GetAffectedCells(affectedRange, cellsToRenew);
			foreach (ICell cell in affectedRange.GetExistingCellsEnumerable())
				cellsToRenew.Add(cell);
			foreach (ICell cell in cellsToRenew) {
				cell.OnRangeRemoving(context);
			}
			// An empty list replaces null, so the history item always receives a list.
			if (this.removedStaticReferences == null)
				this.removedStaticReferences = new List<RemovedReferenceWrapper>(0);
			Worksheet sheet = workbook.Sheets.GetById(context.Range.SheetId);
			this.workbook.History.Add(new Model.History.ReferencesCollectionRangeRemovalHistoryItem(sheet, context.Range, axis, removedStaticReferences, modifiedRegions));
			// Nulled after the handoff, so the history item owns the stored references.
			this.removedStaticReferences = null;
		}
		/// <summary>
		/// Passes the no-shift notification to each cell in the calculation chain; no stored
		/// regions are shifted here.
		/// </summary>
		public void OnRangeRemovingNoShift(RemoveRangeNotificationContext context) {
			this.CalculationChain.PerformOperationOnCellChain((cell) => cell.OnRangeRemovingNoShift(context));
		}
		/// <summary>
		/// Mirrors OnAfterRangeInserted without any re-registration. Only dependents along the
		/// shift axis are renewed.
		/// </summary>
		public void OnAfterRangeRemoved(int sheetId, CellRangeBase rangeBase, RemoveCellMode mode) {
			foreach (CellRange range in rangeBase.GetAreasEnumerable())
				this.RenewDependents(range.ExtendAlongAxis(mode == RemoveCellMode.ShiftCellsLeft ? Axis.Horizontal : Axis.Vertical));
		}
		/// <summary>
		/// Acts only when the table has a totals row and the inserted range starts on the table's
		/// bottom row. Only the four static collections are adjusted.
		/// </summary>
		public void OnHorizontalRangeInsertionIntoTable(Table table, CellRange range) {
			CellRange tableRange = table.Range;
			if (table.TotalsRowCreated && range.TopRowIndex == tableRange.BottomRowIndex) {
				this.staticReferencesCollection.OnHorizontalRangeInsertionIntoTable(table, range);
				this.staticReferencesWithCrossingCollection.OnHorizontalRangeInsertionIntoTable(table, range);
				this.staticRelativeReferencesCollection.OnHorizontalRangeInsertionIntoTable(table, range);
				this.staticRelativeReferencesWithCrossingCollection.OnHorizontalRangeInsertionIntoTable(table, range);
			}
		}
		/// <summary>
		/// Skipped while a range insertion or removal is in progress, as is the matching After
		/// call. Gathers every cell reaching the name, including through other names, and removes
		/// the references built from the old expression.
		/// </summary>
		public void OnBeforeDefinedNameExpressionChanged(DefinedNameBase nameBase) {
			if (this.CalculationChain.IsRangeInsertingOrRemoving == CalculationChain.IsRangeInsertionOrRemoval.None) {
				cellsUsingChangingDefinedName = new HashSet<ICell>();
				List<DefinedNameBase> processedDefNames = new List<DefinedNameBase>();
				AddAllCellsUsingDefinedName(cellsUsingChangingDefinedName, nameBase, processedDefNames);
				UnregisterStaticReferencesFromDefinedName(cellsUsingChangingDefinedName, nameBase);
			}
		}
		/// <summary>
		/// Registers the new expression's references for the saved cells. Every saved cell is then
		/// marked, whether or not anything is volatile.
		/// </summary>
		public void OnAfterDefinedNameExpressionChanged(DefinedNameBase nameBase) {
			if (this.CalculationChain.IsRangeInsertingOrRemoving == CalculationChain.IsRangeInsertionOrRemoval.None) {
				if (cellsUsingChangingDefinedName != null) {
					RegisterStaticReferencesFromDefinedName(cellsUsingChangingDefinedName, nameBase);
					MarkUpCells(cellsUsingChangingDefinedName);
				}
				else
					throw new InvalidOperationException("Error in ReferencesCollection: attemp to register unprepared list of cells, referencing changed defined name.");
				// Cleared so that a later After call without a Before call throws.
				cellsUsingChangingDefinedName = null;
			}
		}
		/// <summary>
		/// Cells are gathered before the name disappears. They are marked whenever volatile
		/// handling is enabled, even if the name's expression has no volatile part.
		/// </summary>
		public void OnBeforeDefinedNameRemoved(DefinedNameBase nameBase) {
			HashSet<ICell> cells = GetAllCellsUsingDefinedName(nameBase);
			UnregisterStaticReferencesFromDefinedName(cells, nameBase);
			if (volatileReferencesEnabled)
				MarkUpCells(cells);
		}
		/// <summary>
		/// Cells are marked only when the revived expression is volatile and volatile handling is
		/// enabled.
		/// </summary>
		public void OnAfterDefinedNameRevived(DefinedNameBase nameBase) {
			HashSet<ICell> cells = GetAllCellsUsingDefinedName(nameBase);
			if (RegisterStaticReferencesFromDefinedName(cells, nameBase) && volatileReferencesEnabled)
				MarkUpCells(cells);
		} 
		HashSet<ICell> GetAllCellsUsingDefinedName(DefinedNameBase nameBase) {
			HashSet<ICell> cells = new HashSet<ICell>();
			List<DefinedNameBase> processedDefNames = new List<DefinedNameBase>();
			AddAllCellsUsingDefinedName(cells, nameBase, processedDefNames);
			return cells;
		}
		/// <summary>
		/// Rebuilds the index from nothing. A background task registers shared formulas against a
		/// snapshot of the data context, while this thread registers each cell in the calculation
		/// chain. Array formulas are registered only after the task has finished.
		/// </summary>
		public void OnRegenerate() {
			this.Clear();
			WorkbookDataContext context = this.workbook.DataContext.CreateSnapshot();
			System.Threading.Tasks.Task task = System.Threading.Tasks.Task.Run(() => {
				foreach (Worksheet sheet in this.workbook.Sheets.InnerList) {
					foreach (SharedFormula formula in sheet.SharedFormulas) {
						RegisterSharedFormulaReferences(formula, context);
					}
				}
			});
			foreach (ICell cell in this.CalculationChain.CellsChain)
				this.RegisterStaticReferences(cell);
			task.Wait();
			foreach (Worksheet sheet in this.workbook.Sheets.InnerList) {
				foreach (ArrayFormula formula in sheet.ArrayFormulas)
					RegisterArrayFormulaReferences(formula);
			}
		}
		/// <summary>
		/// Delta is the inserted extent along the axis; for example, inserting three columns gives
		/// delta 3. Queued shared formulas are registered first, so their references are shifted
		/// together with all others. The cells to renew come from both modifiers.
		/// </summary>
		public HashSet<ICell> ProcessRangeInsertion(CellRange range, Axis axis, List<ModifiedRegionWrapper> modifiedRegions, bool saveCellsForRenew) {
			int delta = (axis == Axis.Horizontal) ? range.Width : range.Height;
			while (sharedFormulasToProcess.Count > 0)
				ProcessRenewedSharedFormula(sharedFormulasToProcess.Dequeue());
			// Volatile users of the range, extended along the axis, are marked because their
			// results can change after the shift.
			foreach (ICell cell in this.volatileReferencesCollection.GetAffectedCellsEnumerable(range.ExtendAlongAxis(axis)))
				MarkUpCell(cell);
			// When modifiedRegions is supplied, the absolute collections bracket the shift with
			// Begin/EndRestoreModifiedRegions.
			if (modifiedRegions != null && modifiedRegions.Count > 0) {
				this.staticReferencesCollection.BeginRestoreModifiedRegions(range.SheetId, modifiedRegions);
				this.staticReferencesWithCrossingCollection.BeginRestoreModifiedRegions(range.SheetId, modifiedRegions);
			}
			RangeInsertModifierForStaticReferences staticModifier = new RangeInsertModifierForStaticReferences(axis, delta, saveCellsForRenew);
			RegionBounds rectangle = new RegionBounds(range);
			this.staticReferencesCollection.OnRangeInsert(range.SheetId, rectangle, axis, staticModifier);
			this.staticReferencesWithCrossingCollection.OnRangeInsert(range.SheetId, rectangle, axis, staticModifier);
			HashSet<ICell> cellsToRenew = staticModifier.CellsToRenew;
			// Relative references are shifted with their own modifier, which also receives the
			// inserted rectangle.
			RangeInsertModifierForRelativeReferences relativeModifier = new RangeInsertModifierForRelativeReferences(axis, delta, rectangle, saveCellsForRenew);
			this.staticRelativeReferencesCollection.OnRangeInsert(range.SheetId, relativeModifier);
			this.staticRelativeReferencesWithCrossingCollection.OnRangeInsert(range.SheetId, relativeModifier);
			cellsToRenew.UnionWith(relativeModifier.CellsToRenews);
			if (modifiedRegions != null && modifiedRegions.Count > 0) {
				this.staticReferencesCollection.EndRestoreModifiedRegion();
				this.staticReferencesWithCrossingCollection.EndRestoreModifiedRegion();
			}
			return cellsToRenew;
		}
		/// <summary>
		/// Uses the same order as insertion: drain queued shared formulas, mark volatile users,
		/// then shift absolute and relative references. The regions changed by the static modifier
		/// are appended to modifiedRegions when one is given.
		/// </summary>
		public HashSet<ICell> ProcessRangeRemoval(CellRange range, Axis axis, List<ModifiedRegionWrapper> modifiedRegions, bool saveCellsForRenew) {
			int delta = (axis == Axis.Horizontal) ? range.Width : range.Height;
			while (sharedFormulasToProcess.Count > 0)
				ProcessRenewedSharedFormula(sharedFormulasToProcess.Dequeue());
			foreach (ICell cell in this.volatileReferencesCollection.GetAffectedCellsEnumerable(range.ExtendAlongAxis(axis)))
				MarkUpCell(cell);
			RegionBounds rectangle = new RegionBounds(range);
			RangeRemoveModifierForStaticReferences staticModifier = new RangeRemoveModifierForStaticReferences(axis, delta, rectangle, saveCellsForRenew, false);
			this.staticReferencesCollection.OnRangeRemove(range.SheetId, rectangle, axis, staticModifier);
			this.staticReferencesWithCrossingCollection.OnRangeRemove(range.SheetId, rectangle, axis, staticModifier);
			HashSet<ICell> cellsToRenew = staticModifier.CellsToRenew;
			RangeRemoveModifierForRelativeReferences relativeModifier = new RangeRemoveModifierForRelativeReferences(axis, delta, rectangle, saveCellsForRenew);
			this.staticRelativeReferencesCollection.OnRangeRemove(range.SheetId, relativeModifier);
			this.staticRelativeReferencesWithCrossingCollection.OnRangeRemove(range.SheetId, relativeModifier);
			cellsToRenew.UnionWith(relativeModifier.CellsToRenews);
			if (modifiedRegions != null)
				modifiedRegions.AddRange(staticModifier.ModifiedRegions);
			// The relative modifier's cells were merged into the set taken from
			// staticModifier.CellsToRenew.
			return staticModifier.CellsToRenew;
		}
	  #endregion
	}
	#endregion
}
