/*
 * Marks a chain-precedent list as crossing by overriding Crossing to return true.
 */
namespace CYMENEX.SyvoRia.Model {
    public class ChainPrecedentListWithCrossing : ChainPrecedentList {
		public ChainPrecedentListWithCrossing(IChainPrecedent firstItem) : base(firstItem) { }
		public override bool Crossing { get { return true; } }
	}
}
