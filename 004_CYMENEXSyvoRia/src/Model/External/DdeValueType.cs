/*
 * DDE value kinds numbered 0 to 4, from Nil to String.
 */
namespace CYMENEX.SyvoRia.Model.External {
	public enum DdeValueType {
		Nil = 0,
		Boolean = 1,
		RealNumber = 2,
		Error = 3,
		String = 4
	}
}
