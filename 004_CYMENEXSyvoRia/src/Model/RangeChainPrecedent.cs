/*
 * Leaf precedents that each stand for a whole cell range, one for an array formula and one for an
 * ordinary range. The file also holds a range and precedent pair, with an equality comparer for
 * hashing such pairs. Leaves cannot merge: AllowsMerging is false and MergeWith throws, so groups
 * keep them as separate members. Marking for recalculation and collecting cells both walk only the
 * existing cells of the range. Equality depends on the concrete type and on the range position.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace CYMENEX.SyvoRia.Model {
	public class ArrayFormulaRangeChainPrecedent : IChainPrecedent, IEquatable<IChainPrecedent> {
		public CellRange Range { get; set; }
		public ArrayFormulaRangeChainPrecedent(CellRange range) {
			Range = range;
		}
		public bool AllowsMerging { get { return false; } }
		void IChainPrecedent.Visit(IChainPrecedentVisitor visitor) {
			visitor.Visit(this);
		}
		/// <summary>
		/// Marks only existing cells that are ICell and have a formula. Empty positions and cells
		/// without a formula are skipped.
		/// </summary>
		public void MarkUpForRecalculation() {
			foreach (ICellBase cellBase in Range.GetExistingCellsEnumerable()) {
				ICell cell = cellBase as ICell;
				if (cell != null && cell.HasFormula)
					cell.FormulaInfo.MarkUpForRecalculationCalcChain();
			}
		}
		/// <summary>
		/// Callers must check AllowsMerging first, because merging into this leaf always throws
		/// InvalidOperationException.
		/// </summary>
		public bool MergeWith(IChainPrecedent item) {
			throw new InvalidOperationException();
		}
		/// <summary>
		/// Adds every existing ICell in Range, with or without a formula. Neither affectedRange nor
		/// ranges is consulted.
		/// </summary>
		public void AddItemsTo(ICollection<ICell> where, ISheetPosition affectedRange, ISet<int> ranges) {
			foreach (ICellBase cellBase in Range.GetExistingCellsEnumerable()) {
				ICell cell = cellBase as ICell;
				if (cell != null)
					where.Add(cell);
			}
		}
		public void AddItemsTo(IList<ISheetPosition> where, ISheetPosition affectedRange) {
			where.Add(Range);
		}
		public bool Remove(IChainPrecedent cell) {
			return false;
		}
		public CellRangeBase ToRange(ISheetPosition affectedRange) {
			return Range.Clone();
		}
		/// <summary>
		/// Returns an empty list when Range is set. Otherwise it returns one message, such as
		/// "IChainPrecedent (ArrayFormulaRangeChainPrecedent) has null range ".
		/// </summary>
		public List<string> FullIntegrityCheck(CheckIntegrityFlags checkFlags) {
			List<string> result = new List<string>(1);
			StringBuilder sb = new StringBuilder();
			if (Range == null)
				sb.Append("has null range ");
			if (sb.Length > 0) {
				sb.Insert(0, "IChainPrecedent (ArrayFormulaRangeChainPrecedent) ");
				result.Add(sb.ToString());
			}
			return result;
		}
		public IChainPrecedent Simplify() {
			return this;
		}
		/// <summary>
		/// Because of the as-cast, a RangeChainPrecedent over the same range is unequal to this
		/// one, since EqualsCore then receives null.
		/// </summary>
		public bool Equals(IChainPrecedent obj) {
			return EqualsCore(obj as ArrayFormulaRangeChainPrecedent);
		}
		public override bool Equals(object obj) {
			return EqualsCore(obj as ArrayFormulaRangeChainPrecedent);
		}
		bool EqualsCore(ArrayFormulaRangeChainPrecedent other) {
			if (other == null) return false;
			return Range.EqualsPosition(other.Range);
		}
		public override int GetHashCode() {
			return Range.GetHashCode();
		}
	}
	public class RangeChainPrecedent : IChainPrecedent, IEquatable<IChainPrecedent> {
		public CellRange Range { get; set; }
		public RangeChainPrecedent(CellRange range) {
			Range = range;
		}
		public bool AllowsMerging { get { return false; } }
		void IChainPrecedent.Visit(IChainPrecedentVisitor visitor) {
			visitor.Visit(this);
		}
		/// <summary>
		/// Same walk as the array-formula leaf: only existing cells that have a formula are marked.
		/// </summary>
		public void MarkUpForRecalculation() {
			foreach (ICellBase cellBase in Range.GetExistingCellsEnumerable()) {
				ICell cell = cellBase as ICell;
				if (cell != null && cell.HasFormula)
					cell.FormulaInfo.MarkUpForRecalculationCalcChain();
			}
		}
		public bool MergeWith(IChainPrecedent item) {
			throw new InvalidOperationException();
		}
		/// <summary>
		/// Collects every existing ICell in the range and ignores the affected range and the ranges
		/// set.
		/// </summary>
		public void AddItemsTo(ICollection<ICell> where, ISheetPosition affectedRange, ISet<int> ranges) {
			foreach (ICellBase cellBase in Range.GetExistingCellsEnumerable()) {
				ICell cell = cellBase as ICell;
				if (cell != null)
					where.Add(cell);
			}
		}
		public void AddItemsTo(IList<ISheetPosition> where, ISheetPosition affectedRange) {
			where.Add(Range);
		}
		public bool Remove(IChainPrecedent cell) {
			return false;
		}
		public CellRangeBase ToRange(ISheetPosition affectedRange) {
			return Range.Clone();
		}
		/// <summary>
		/// With a null Range the single message reads "IChainPrecedent (RangeChainPrecedent) has
		/// null Range ".
		/// </summary>
		public List<string> FullIntegrityCheck(CheckIntegrityFlags checkFlags) {
			List<string> result = new List<string>(1);
			StringBuilder sb = new StringBuilder();
			if (Range == null)
				sb.Append("has null Range ");
			if (sb.Length > 0) {
				sb.Insert(0, "IChainPrecedent (RangeChainPrecedent) ");
				result.Add(sb.ToString());
			}
			return result;
		}
		public IChainPrecedent Simplify() {
			return this;
		}
		public bool Equals(IChainPrecedent obj) {
			return EqualsCore(obj as RangeChainPrecedent);
		}
		public override bool Equals(object obj) {
			return EqualsCore(obj as RangeChainPrecedent);
		}
		/// <summary>
		/// Equal only to another RangeChainPrecedent whose Range matches by EqualsPosition. An
		/// ArrayFormulaRangeChainPrecedent never matches.
		/// </summary>
		bool EqualsCore(RangeChainPrecedent other) {
			if (other == null) return false;
			return Range.EqualsPosition(other.Range);
		}
		public override int GetHashCode() {
			return Range.GetHashCode();
		}
	}
	/// <summary>
	/// Couples a cell range with a chain precedent. ToString gives "range, precedent".
	/// </summary>
	public class PrecedentPair {
		public CellRange Range { get; set; }
		public IChainPrecedent Precedent { get; set; }
		public PrecedentPair(CellRange range, IChainPrecedent precedent) {
			Range = range;
			Precedent = precedent;
		}
		public override string ToString() {
			return Range.ToString() + ", " + Precedent.ToString();
		}
	}
	/// <summary>
	/// Equality for PrecedentPair. Two pairs match when their ranges match by EqualsPosition and
	/// their precedents match by Equals, and two nulls count as equal.
	/// </summary>
	public class PrecedentPairEqualityComparer : IEqualityComparer<PrecedentPair> {
		public bool Equals(PrecedentPair x, PrecedentPair y) {
			if (x == null && y == null)
				return true;
			else
				return x != null && x.Range.EqualsPosition(y.Range) && x.Precedent.Equals(y.Precedent);
		}
		/// <summary>
		/// Adds the hash of the range returned by GetWithModifiedPositionType(PositionType.TopLeft)
		/// to the precedent's hash. In an unchecked context an overflowing sum wraps around.
		/// </summary>
		public int GetHashCode(PrecedentPair precedentPair) {
			return precedentPair.Range.GetWithModifiedPositionType(PositionType.TopLeft).GetHashCode() + precedentPair.Precedent.GetHashCode();
		}
	}
}
