/*
 * Registers F.INV.RT under code 16483, inheriting all evaluation from FunctionFInv.
 */
namespace CYMENEX.SyvoRia.Model {
	#region FunctionFDotInvDotRt
	public class FunctionFDotInvDotRt : FunctionFInv {
		public override string Name { get { return "F.INV.RT"; } }
		public override int Code { get { return 16483; } }
	}
	#endregion
}
