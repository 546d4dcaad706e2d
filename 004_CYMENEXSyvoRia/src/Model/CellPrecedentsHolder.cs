/*
 * Pairs an affected sheet position with the precedents that feed it, and exposes them through one
 * enumeration whatever their storage. The abstract base fixes the position at construction. Each
 * subclass decides how GetPrecedents produces its items, either from a list the caller supplies or
 * from a single precedent.
 */
namespace CYMENEX.SyvoRia.Model {
	public abstract class CellPrecedentsHolderBase {
		readonly ISheetPosition affectedRange;
		protected CellPrecedentsHolderBase(ISheetPosition affectedRange) {
			this.affectedRange = affectedRange;
		}
		public ISheetPosition AffectedRange { get { return affectedRange; } }
		public abstract System.Collections.Generic.IEnumerable<IChainPrecedent> GetPrecedents();
	}
	public class CellPrecedentsHolderList : CellPrecedentsHolderBase {
		readonly System.Collections.Generic.IList<IChainPrecedent> precedents;
		public CellPrecedentsHolderList(ISheetPosition affectedRange, System.Collections.Generic.IList<IChainPrecedent> precedents)
			: base(affectedRange) {
			this.precedents = precedents;
		}
		public override System.Collections.Generic.IEnumerable<IChainPrecedent> GetPrecedents() {
			// Returns the caller's list object itself, so later changes to that list show through
			// this holder.
			return precedents;
		}
	}
	public class CellPrecedentsHolderSingle : CellPrecedentsHolderBase {
		readonly IChainPrecedent precedent;
		public CellPrecedentsHolderSingle(ISheetPosition affectedRange, IChainPrecedent precedent)
			: base(affectedRange) {
			this.precedent = precedent;
		}
		public override System.Collections.Generic.IEnumerable<IChainPrecedent> GetPrecedents() {
			// The iterator yields exactly one item, even when precedent is null, and runs only
			// when enumerated.
			yield return precedent;
		}
	}
}
