/*
 * Names the R-tree node-split seed strategies: linear, quadratic or R*-style.
 */
namespace CYMENEX.SyvoRia.Utils.Trees {
	public enum RTreeSeedPickMethod {
		Linear, Quadratic, RStar
	}
}
