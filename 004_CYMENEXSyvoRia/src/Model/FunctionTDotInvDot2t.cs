/*
 * Inverse for T.INV.2T: accepts probabilities strictly between 0 and 2, halves them for the
 * FunctionTDotInv calculation, and negates its result.
 */
namespace CYMENEX.SyvoRia.Model {
	#region FunctionTDotInvDot2t
	public class FunctionTDotInvDot2t : FunctionTDotInv {
		public override string Name { get { return "T.INV.2T"; } }
		public override int Code { get { return 16482; } }
		protected override bool CheckInvalidProbability(double probability) {
			return probability <= 0 || probability >= 2;
		}
		protected override double GetResult(double probability, double degFreedom) {
			// For example, a probability of 0.1 is passed to the base calculation as 0.05.
			return -base.GetResult(probability / 2, degFreedom);
		}
	}
	#endregion
}
