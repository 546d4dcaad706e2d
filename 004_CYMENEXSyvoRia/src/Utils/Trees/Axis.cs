/*
 * Lists the two tree axes, X and Y; X is the default value.
 */
namespace CYMENEX.SyvoRia.Utils.Trees {
	public enum Axis {
		X,
		Y
	}
}
