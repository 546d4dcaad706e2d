/*
 * Format modifier with an index, a type and a range, applied to a modifier collection.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IRangeFormatModifier {
		int Index { get; }
		RangeFormatModifierType Type { get; }
		CellRange Range { get; }
		void Apply(RangeFormatModifierCollection modifiers);
	}
}
