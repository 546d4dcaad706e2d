/*
 * Declares a read-only accessor that exposes which repeated area type applies.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IRepeatedAreaInfo {
		RepeatedAreaType Type { get; }
	}
}
