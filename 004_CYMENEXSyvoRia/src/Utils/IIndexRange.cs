/*
 * Declares a read-only range described by start and end indexes.
 */
namespace CYMENEX.SyvoRia.Utils {
	using CYMENEX.SyvoRia.Utils.Trees;

	public interface IIndexRange {
		int StartIndex { get; }
		int EndIndex { get; }
	}
}
