/*
 * Text indent kinds: Normal 0, Pivot 1 and Icon 2.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public enum DisplayTextIndentType {
		Normal = 0,
		Pivot = 1,
		Icon = 2,
	}
}
