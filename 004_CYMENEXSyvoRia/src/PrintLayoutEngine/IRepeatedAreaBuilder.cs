/*
 * Declares a factory that produces a repeated area from a page set.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IRepeatedAreaBuilder {
		RepeatedArea Create(IPageSet collection);
	}
}
