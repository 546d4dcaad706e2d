/*
 * Three flow values: Break 0, Continue 1 and Fail 2.
 */
namespace CYMENEX.SyvoRia.Model {
	public enum TriStateFlowControlValue {
		Break, Continue, Fail
	}
}
