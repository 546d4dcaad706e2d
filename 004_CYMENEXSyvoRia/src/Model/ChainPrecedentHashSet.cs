/*
 * Groups chain precedents into a set that itself acts as one precedent, so a group can be nested
 * and handled like a single entry. Each IChainPrecedent operation is passed on to every member.
 * Merging just adds to the set, so members that are equal by their own Equals and GetHashCode are
 * stored once. Simplify collapses the group back to null or to its only member.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public class ChainPrecedentHashSet : HashSet<IChainPrecedent>, IChainPrecedent, IEquatable<IChainPrecedent> {
		public ChainPrecedentHashSet() {
		}
		public ChainPrecedentHashSet(List<IChainPrecedent> list) : base(list) {
		}
		public ChainPrecedentHashSet(IChainPrecedent firstItem) {
			MergeWith(firstItem);
		}
		public ChainPrecedentHashSet(IChainPrecedent item1, IChainPrecedent item2) {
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
		/// Returns false when an equal item is already present, where the list variant always
		/// accepts the item.
		/// </summary>
		public bool MergeWith(IChainPrecedent item) {
			return Add(item);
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
		/// Folds the member ranges pairwise through MergeRanges, starting from null, so an empty
		/// set gives null.
		/// </summary>
		public CellRangeBase ToRange(ISheetPosition affectedRange) {
			CellRangeBase result = null;
			foreach (IChainPrecedent item in this)
				result = CellRangeBase.MergeRanges(result, item.ToRange(affectedRange));
			return result;
		}
		public List<string> FullIntegrityCheck(CheckIntegrityFlags checkFlags) {
			List<string> result = new List<string>(Count);
			foreach (IChainPrecedent item in this) {
				result.AddRange(item.FullIntegrityCheck(checkFlags));
			}
			return result;
		}
		/// <summary>
		/// Zero members give null, one member A gives A, and two or more give this set.
		/// </summary>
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
		/// Items A and B give "HashSet:{A, B}" once the trailing separator is trimmed, and an empty
		/// set gives "HashSet:{}".
		/// </summary>
		public override string ToString() {
			string result = "HashSet:{";
			foreach (IChainPrecedent item in this)
				result += item.ToString() + ", ";
			if (result.EndsWith(", "))
				result = result.Substring(0, result.Length - 2);
			return result + "}";
		}
	}
}
