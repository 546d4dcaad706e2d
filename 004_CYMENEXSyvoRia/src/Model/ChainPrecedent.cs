/*
 * Declares the contract for an item in a chain of precedents, plus a visitor with one Visit
 * overload for each of seven kinds. Code can then dispatch on an item's kind through Visit rather
 * than through type checks.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using CYMENEX.Office.Internal;
	using CYMENEX.SyvoRia.Diagnostics;
	using CYMENEX.SyvoRia.Model.Internal;
	public interface IChainPrecedent : IEquatable<IChainPrecedent> {
		bool AllowsMerging { get; }
		void MarkUpForRecalculation();
		bool MergeWith(IChainPrecedent item);
		/// <summary>
		/// Both overloads take the affected range. This one writes cells into a collection and also
		/// receives a set of ints, while the other writes positions into a list.
		/// </summary>
		void AddItemsTo(ICollection<ICell> where, ISheetPosition affectedRange, ISet<int> ranges);
		void AddItemsTo(IList<ISheetPosition> where, ISheetPosition affectedRange);
		bool Remove(IChainPrecedent cell);
		void Visit(IChainPrecedentVisitor visitor);
		IChainPrecedent Simplify();
		CellRangeBase ToRange(ISheetPosition affectedRange);
		List<string> FullIntegrityCheck(CheckIntegrityFlags checkFlags);
	}
	public interface IChainPrecedentVisitor {
		void Visit(ChainPrecedentList list);
		void Visit(ChainPrecedentHashSet hashSet);
		void Visit(SharedFormulaEnlargedRangeChainPrecedent sharedFormulaEnlargedRangeChainPrecedent);
		void Visit(ArrayFormulaRangeChainPrecedent arrayFormulaRangeChainPrecedent);
		void Visit(RangeChainPrecedent rangeChainPrecedent);
		void Visit(ICell cell);
		void Visit(SharedFormula sharedFormula);
	}
}
