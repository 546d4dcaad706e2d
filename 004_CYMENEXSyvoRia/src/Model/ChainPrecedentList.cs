/*
 * An ordered counterpart of the hash-set group. It is a list of chain precedents that acts as one
 * precedent and passes each operation to its members in insertion order. Merging always appends
 * and reports success, so duplicates are kept. Simplify collapses an empty list to null and a
 * one-item list to that item.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public class ChainPrecedentList : List<IChainPrecedent>, IChainPrecedent, IEquatable<IChainPrecedent> {
		public ChainPrecedentList() {
		}
		/// <summary>
		/// Each item goes through MergeWith, not the base list constructor, so every entry takes
		/// the same append path.
		/// </summary>
		public ChainPrecedentList(List<IChainPrecedent> list) : this() {
			foreach (IChainPrecedent item in list)
				MergeWith(item);
		}
		public ChainPrecedentList(IChainPrecedent firstItem)
			: this() {
			MergeWith(firstItem);
		}
		public ChainPrecedentList(IChainPrecedent item1, IChainPrecedent item2) : this() {
			MergeWith(item1);
			MergeWith(item2);
		}
		public virtual bool Crossing { get { return false; } }
		public void MarkUpForRecalculation() {
			foreach (IChainPrecedent item in this)
				item.MarkUpForRecalculation();
		}
		void IChainPrecedent.Visit(IChainPrecedentVisitor visitor) {
			visitor.Visit(this);
		}
		public bool AllowsMerging { get { return true; } }
		/// <summary>
		/// Never rejects an item. Adding A twice leaves two entries, where the hash-set variant
		/// keeps one.
		/// </summary>
		public bool MergeWith(IChainPrecedent item) {
			Add(item);
			return true;
		}
		public void AddItemsTo(ICollection<ICell> where, ISheetPosition affectedRange, ISet<int> ranges) {
			foreach (IChainPrecedent item in this)
				item.AddItemsTo(where, affectedRange, ranges);
		}
		public void AddItemsTo(IList<ISheetPosition> where, ISheetPosition affectedRange) {
			foreach (IChainPrecedent item in this)
				item.AddItemsTo(where, affectedRange);
		}
		/// <summary>
		/// An empty list gives null. Otherwise the member ranges are merged left to right with
		/// MergeRanges.
		/// </summary>
		public CellRangeBase ToRange(ISheetPosition affectedRange) {
			CellRangeBase result = null;
			foreach (IChainPrecedent item in this)
				result = CellRangeBase.MergeRanges(result, item.ToRange(affectedRange));
			return result;
		}
		public List<string> FullIntegrityCheck(CheckIntegrityFlags checkFlags) {
			List<string> result = new List<string>(Count);
			// The guard only skips the loop, so an empty list still returns an empty, non-null
			// result.
			if (Count > 0) {
				foreach (IChainPrecedent item in this) {
					result.AddRange(item.FullIntegrityCheck(checkFlags));
				}
			}
			return result;
		}
		public IChainPrecedent Simplify() {
			if (Count == 0) return null;
			if (Count == 1) {
				foreach (IChainPrecedent item in this) return item;
			}
			return this;
		}
		public new bool Equals(IChainPrecedent other) {
			return base.Equals(other);
		}
		/// <summary>
		/// Items A and B produce "List:{A, B}", and an empty list produces "List:{}".
		/// </summary>
		public override string ToString() {
			string result = "List:{";
			foreach (IChainPrecedent item in this)
				result += item.ToString() + ", ";
			if (result.EndsWith(", "))
				result = result.Substring(0, result.Length - 2);
			return result + "}";
		}
	}
}
