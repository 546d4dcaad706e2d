/*
 * Flags that switch which comparisons a filter allows, its default top-10 behavior and whole-day
 * dates.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IFilteringBehaviour {
		bool AllowsNumericAndWildcardComparison { get; }
		bool AllowsErrorComparison { get; }
		bool DefaultTop10Behaviour { get; }
		bool AllowsStringComparison { get; }
		bool UseWholeDay { get; }
	}
}
