/*
 * Declares creation of run property mergers for text runs and line-number runs.
 */
using CYMENEX.IxriVik.Layout;

namespace CYMENEX.IxriVik.Model {
	public interface IMergerFactory {
		IRunPropertiesMerger CreateRunPropertiesMerger(TextRunBase run);
		IRunPropertiesMerger CreateLineNumberRunPropertiesMerger(LineNumberCommonRun run);
	}
}
