/*
 * Tells whether vertex x depends on vertex y in a graph.
 */
namespace CYMENEX.SyvoRia.Model {
	#region IGraphVertexDependencyCalculator
	public interface IGraphVertexDependencyCalculator<TVertexKey> {
		bool IsDependOn(TVertexKey x, TVertexKey y);
	}
	#endregion
}
