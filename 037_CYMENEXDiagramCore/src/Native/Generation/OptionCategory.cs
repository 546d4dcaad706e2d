/*
 * Categories that group options: view, behavior, connector, several layout kinds, export and
 * protection.
 */
namespace CYMENEX.Diagram.Core.Native.Generation {
	public enum OptionCategory {
		Default,
		View,
		Behavior,
		Connector,
		TreeLayout,
		SugiyamaLayout,
		TipOverTreeLayout,
		CircularLayout,
		MindMapTreeLayout,
		OrgChartLayout,
		Export,
		Protection
	}
}
