/*
 * Marks a chain-precedent hash set as crossing by overriding Crossing to return true.
 */
namespace CYMENEX.SyvoRia.Model {
    public class ChainPrecedentHashSetWithCrossing : ChainPrecedentHashSet {
		public ChainPrecedentHashSetWithCrossing(IChainPrecedent firstItem) : base(firstItem) { }
		public override bool Crossing { get { return true; } }
	}
}
