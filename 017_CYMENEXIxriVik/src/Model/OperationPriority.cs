/*
 * Five priority levels numbered 0 (Lowest) to 4 (Highest), so numeric comparison orders them.
 */
namespace CYMENEX.IxriVik.Model {
	public enum OperationPriority {
		Lowest,
		Low,
		Medium,
		High,
		Highest
	}
}
